using System;
using System.Drawing;

namespace UserControls
{
    /// <summary>
    /// EndPoint1 and EndPoint2 are pixel widths of the two colour segments used when HasMultiColor
    /// is true, not gradient stops; colours left unset stay at their default value.
    /// </summary>
    public class CustomButtonStyle
    {
        /// <summary>
        /// Normal Background color.
        /// </summary>
        public Color NormalColor { get; set; }

        /// <summary>
        /// On Mouse Hover Border Color.
        /// </summary>
        public Color MouseHoverBorderColor { get; set; }
        
        /// <summary>
        /// On Button Click Backgoud Color.
        /// </summary>
        public Color ClickColor { get; set; }

        /// <summary>
        /// Button Keyboard Selection BackGround Color.
        /// </summary>
        public Color SelectionColor { get; set; }

        /// <summary>
        /// If Button has Muti Color then vlue is True else False.
        /// </summary>
        public Boolean HasMultiColor { get; set; }

        /// <summary>
        /// Button First Color.
        /// </summary>
        public Color Color1 { get; set; }

        /// <summary>
        /// End Point of Gradiant.
        /// </summary>
        public int EndPoint1 { get; set; }

        /// <summary>
        /// Button Second Color.
        /// </summary>
        public Color Color2 { get; set; }

        /// <summary>
        /// End Point of Gradiant.
        /// </summary>
        public int EndPoint2 { get; set; }
  
        /// <summary>
        /// On Button Click Border color.
        /// </summary>
        public Color ClickBorderColor { get; set; }

        /// <summary>
        /// Button BOrde color
        /// </summary>
        public Color BorderColor { get; set; }

        /// <summary>
        /// On Mouse Hover BackGround color.
        /// </summary>
        public Color MouseHoverColor { get; set; }

    }
}
