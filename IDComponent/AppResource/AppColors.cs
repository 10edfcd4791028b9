using System.Drawing;

namespace IDComponent.AppResource
{
    /// <summary>The colours the product's windows share.</summary>
    public static class AppColors
    {
        /// <summary>The background of the windows.</summary>
        public static readonly Color APP_BACKGRND = Color.White;

        /// <summary>The border of the pop-up windows.</summary>
        public static readonly Color POPUP_BORDER = Color.FromArgb(160, 160, 160);
    }
}
