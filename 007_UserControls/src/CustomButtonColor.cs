/*
 * Holds shared color presets for CustomButton; the Default_ set seeds the CustomStyle of each new
 * button.
 */
using System.Drawing;

namespace UserControls
{
    public class CustomButtonColor
    {
        /// <summary>
        /// These static fields are writable; Color is a struct, so changing one affects only
        /// buttons constructed afterwards, not existing styles.
        /// </summary>
        public static Color Default_Normal = Color.FromArgb(22, 144, 196);
        public static Color Default_Selection = Color.FromArgb(15, 119, 177);
        public static Color Default_MouseHoverBorder = Color.FromArgb(0, 53, 96);
        public static Color Default_Click = Color.FromArgb(9, 114, 159);
        public static Color Default_ClickBorder = Color.FromArgb(219, 208, 121);
        public static Color Default_MouseHoverColor = Color.FromArgb(38, 134, 198);

        public static Color Upgrade_Normal = Color.FromArgb(243, 95, 92);
        public static Color Upgrade_Selection = Color.FromArgb(243, 95, 92);
        public static Color Upgrade_MouseOverBorder = Color.FromArgb(234, 183, 28);
        public static Color Upgrade_Click = Color.FromArgb(214, 76, 73);

        public static Color ChangeBkpSet_Normal = Color.FromArgb(83, 145, 194);

    }
}
