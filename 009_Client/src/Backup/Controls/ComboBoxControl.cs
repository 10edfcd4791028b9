/*
 * Wraps a flat, list-only ComboBox with a button laid over its right edge that opens the
 * drop-down. On Load the combo is stretched to the control's width and the button is moved to sit
 * on it. ComboboxCtrl exposes the inner box so callers can fill and read it.
 */
namespace Backup.Controls
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using IDComponent.Utility;
    using IDComponent;


    public partial class ComboBoxControl : UserControl
    {
        public ComboBoxControl()
        {
            this.InitializeComponent();
        }

        private void InitializeArrowPicture()
        {
            try
            {
                m_Cmbbox.Width = this.Width;
                // Aligns the button's right edge with the combo's right edge and raises it 4
                // pixels.
                btn_Arrow.Location = new Point(m_Cmbbox.Right - btn_Arrow.Width, -4);

                // In single-set mode the button takes the icon's width and the combo's height
                // minus one. For example, with the combo's right edge at 115 and a 20-pixel icon,
                // the button lands at x = 100.
                if (IsMultipleBackupset == false)
                {
                    btn_Arrow.Height = m_Cmbbox.Height - 1;
                    btn_Arrow.Width = Properties.Resources.ib_ico_bsetarrow.Width;
                    btn_Arrow.Location = new Point(m_Cmbbox.Right - btn_Arrow.Width + 5, 0);
                }                
            }
            catch { }
        }

        [System.ComponentModel.Category("Boolean")]
        [System.ComponentModel.DefaultValue(false)]
        [System.ComponentModel.Description("Mirror and Multiple backupset toggle")]
        public bool IsMultipleBackupset { get; set; }




        public ComboBox ComboboxCtrl
        {
            get { return m_Cmbbox; }
        }

        private void btn_Arrow_Click(object sender, EventArgs e)
        {
            // Setting DroppedDown opens the list, the same as clicking the combo's own arrow.
            this.m_Cmbbox.DroppedDown = true;
        }

        private void ComboBoxControl_Load(object sender, EventArgs e)
        {
            // Runs on Load rather than in the constructor, so the Width set after construction is
            // the one used.
            this.InitializeArrowPicture();
        }
    }
}
