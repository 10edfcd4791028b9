/*
 * Shows a borderless dialog in one of two modes chosen by the constructor: it either asks for a
 * new backup set name or shows a mirror-path or relative-path help image with an Enable button. In
 * name mode, Save (or Enter in the text box) checks the name against forbidden characters,
 * reserved names, default set names and the list passed in. Only a valid name sets DialogResult to
 * OK; the caller then reads BackupsetName. OnPaintBackground draws the fill, the outer border and
 * a header bar through DrawRoundedRectangle. Mouse-down on the form or the name panel lets the
 * captionless window be dragged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using Client.Utility;
using UserControls;
using UserControls.Utility;
using System.Threading;
using IDComponent.Localization;
using System.Globalization;

namespace Client.Forms
{
    public partial class frmMultipleBackupset : Form
    {
        /// <summary>
        /// Records which mode the constructor picked.
        /// </summary>
        bool bForMulBkSet = false;
        /// <summary>
        /// Existing backup set names, assigned only in name mode; the duplicate check in
        /// btn_Save_Click compares against them without regard to case.
        /// </summary>
        System.Collections.Generic.List<string> m_lstBackupsetname;

        /// <summary>
        /// Sending WM_NCLBUTTONDOWN with HT_CAPTION makes Windows treat a click in the client area
        /// as a click on a title bar, which the form lacks.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1; // To drag form
        public const int HT_CAPTION = 0x2;// To drag form

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd,
                       int Msg,
                       int wParam,
                       int lParam);
        //To drag form
        [DllImportAttribute("user32.dll")]
        public static extern bool ReleaseCapture();

        private System.Resources.ResourceManager resourceManager = Backup.Properties.Resources.ResourceManager;
      
        /// <summary>
        /// The designer places both panels on a 414x420 surface. Each mode moves its panel to
        /// (2,2), hides the other panel and shrinks the form to fit.
        /// </summary>
        public frmMultipleBackupset(System.Collections.Generic.List<string> stringlist, bool bMultipleBkpSet, string strMirrorRelative)
        {
            InitializeComponent();
            this.Icon = Backup.Properties.Resources.form_icon;
          
            bForMulBkSet = bMultipleBkpSet;
            if (bMultipleBkpSet)
            {
                m_lstBackupsetname = stringlist;
                pnlMultipleBkpSet.Location = new Point(2, 2);
                pnlMultipleBkpSet.Show();
                pnlMirrorRelative.Hide();
                this.Size = new Size(310, 165);
            }
            else
            {
                pnlMirrorRelative.Location = new Point(2, 2);
                pnlMultipleBkpSet.Hide();
                pnlMirrorRelative.Show();

                // Trimmed and lowercased, so " Mirror " also matches. Any other value shows the
                // relative-path help. In this mode strMirrorRelative must not be null, because
                // Trim is called on it.
                if (strMirrorRelative.Trim().ToLowerInvariant().Equals("mirror"))
                {
                    lblMirrRelativeTitle.Text = "Mirror Path";
                    pictMirrorRelative.Image = Backup.Properties.Resources.ib_help_mirrorpath;
                    this.Size = new Size(405, 228);
                }
                else
                {
                    lblMirrRelativeTitle.Text = "Relative Path";
                    // Rsync users get a different relative-path image.
                    if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                    {
                        pictMirrorRelative.Image = Backup.Properties.Resources.ib_help_relativepath_RSync;
                    }
                    else
                    {
                        pictMirrorRelative.Image = Backup.Properties.Resources.ib_help_relativepath;
                    }

                    this.Size = new Size(405, 228);
                }
            }
            // Runs after the mode-specific title and size are set, so RenderControls sees the
            // final controls.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(LocalizationResourceManager.Instance.UserChosenLanguage);
            LocalizationUtility.RenderControls(this);
        }
        
        /// <summary>
        /// Returns the text as typed, without trimming, although Save validates the trimmed value.
        /// </summary>
        public string BackupsetName
        {
            get
            {
                return txt_BackupsetName.Text;
            }
        }

        /// <summary>
        /// Any exception while painting is ignored.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            try
            {
                var rectangle = new Rectangle(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);

                // Skips the fill when the client area has no size, for example while minimized.
                if (rectangle.Width > 0 && rectangle.Height > 0)
                {
                    using (SolidBrush brush = new SolidBrush(Color.FromArgb(251, 253, 254)))
                    {
                        e.Graphics.FillRectangle(brush, rectangle);
                    }
                }

                // Border
                Graphics graphics = e.Graphics;
                // DrawRoundedRectangle shrinks the bounds by the pen width (1), so (-1,-1,W+1,H+1)
                // becomes (0,0,W-1,H-1) and the outline falls on the form's edge pixels.
                Rectangle r = new Rectangle(-1, -1, (this.Width + 1), (this.Height + 1));
                Pen pen = new Pen(Color.FromArgb(120, 150, 166));
                this.DrawRoundedRectangle(graphics, r, 1, pen, Color.Transparent);

               // Border
                r = new Rectangle(0, 40, this.Width, 4); //Left, Top, Width, Height)
                pen.Dispose();
                // The header bar (0,40,W,4) shrinks to (1,41,W-2,2) and is filled with the same
                // colour as its outline, which draws a solid strip under the title.
                pen = new Pen(Color.FromArgb(146, 192, 222));

                // Fill
                this.DrawRoundedRectangle(graphics, r, 1, pen, Color.FromArgb(146, 192, 222));
                pen.Dispose();
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// AddArc takes a bounding box, so CornerRadius acts as the arc's diameter; with 1, as both
        /// callers pass, the corners are close to square. The path is filled first and then
        /// stroked, so the outline sits on top of the fill.
        /// </summary>
        private void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor)
        {
            try
            {
                int strokeOffset = Convert.ToInt32(Math.Ceiling(DrawPen.Width));
                Bounds = Rectangle.Inflate(Bounds, -strokeOffset, -strokeOffset);

                DrawPen.EndCap = DrawPen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                System.Drawing.Drawing2D.GraphicsPath gfxPath = new System.Drawing.Drawing2D.GraphicsPath();
                gfxPath.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90);
                gfxPath.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);
                gfxPath.CloseAllFigures();

                using (SolidBrush fillBrush = new SolidBrush(FillColor))
                {
                    gfx.FillPath(fillBrush, gfxPath);
                }
                gfx.DrawPath(DrawPen, gfxPath);
                gfxPath.Dispose();
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Also wired to the pic_Close image. Setting DialogResult closes a modally shown form.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            try
            {
                this.DialogResult = DialogResult.Cancel;
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// The checks run in this order: forbidden characters, empty name, reserved names, default
        /// set names, then duplicates. Each failure shows a localized message and leaves the dialog
        /// open.
        /// </summary>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            try
            {
            // Checked on the untrimmed text. This catches characters such as ? * : | " and pasted
            // text that the KeyPress filter does not block.
            if (!txt_BackupsetName.Text.Contains('<') && !txt_BackupsetName.Text.Contains('>') && !txt_BackupsetName.Text.Contains('/') && !txt_BackupsetName.Text.Contains('\\') && !txt_BackupsetName.Text.Contains('\x000F') && !txt_BackupsetName.Text.Contains("\"") && !txt_BackupsetName.Text.Contains('?') && !txt_BackupsetName.Text.Contains('*') && !txt_BackupsetName.Text.Contains(':') && !txt_BackupsetName.Text.Contains('|'))
                {
                    // Reserved names are matched exactly and case-insensitively. The SQL and
                    // Office 365 names are matched by case-sensitive prefix instead.
                    List<string> dBkpSetNames = new List<string>() { IDComponent.Utility.Constants.EXCH_BKPSET.ToUpper(), IDComponent.Utility.Constants.EXCH_BRICK_BKPSET_FOLDER.ToUpper(), IDComponent.Utility.Constants.ORACLE_BKPSET_NAME.ToUpper(), IDComponent.Utility.Constants.SHP_BKPSET.ToUpper(), IDComponent.Utility.Constants.SYSST_BKPSET.ToUpper(), IDComponent.Utility.Constants.HYPERV_BKPSET.ToUpper(), IDComponent.Utility.Constants.VMWARE_BKPSET.ToUpper() };
                    string bkpName = txt_BackupsetName.Text.Trim();
                    // Whitespace-only input is cleared before the message is shown.
                    if (txt_BackupsetName.Text.Trim() == string.Empty)
                    {
                        txt_BackupsetName.Text = string.Empty;
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPS_EMPTY_NAME"), string.Empty);
                        txt_BackupsetName.Focus();
                        return;
                    }
                    else if (dBkpSetNames.Contains(bkpName.ToUpper()) || bkpName.StartsWith(IDComponent.Utility.Constants.SQL_BKPSET) || bkpName.StartsWith(IDComponent.Utility.Constants.OFFICE365_BKPSET))
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPS_RESVRD_NAME"));
                        txt_BackupsetName.Focus();
                        return;
                    }
                    else if (bkpName.ToLowerInvariant() == ("LocalBackupset_" + IDComponent.Utility.Util.GetCurrentProfilename()).ToLowerInvariant() || bkpName.ToLowerInvariant() == ("MappeddriveBackupset_Online_" + IDComponent.Utility.Util.GetCurrentProfilename()).ToLowerInvariant() || bkpName.ToLowerInvariant() == ("IBMachineBkSet").ToLowerInvariant() || bkpName.ToLowerInvariant() == ("IBMachineBkSet[Local]").ToLowerInvariant())
                    {
                        // Default set names include the current profile name. For profile "Work",
                        // "localbackupset_work" is rejected.
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPS_DEFAULT_SETS"));
                        txt_BackupsetName.Focus();
                        return;
                    }
                    else if (m_lstBackupsetname.Any(s => s.ToLowerInvariant() == this.BackupsetName.Trim().ToLowerInvariant()))
                    {
                        // Compared in lowercase against the trimmed text, so "Docs " clashes with
                        // an existing "docs".
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPS_DUPLICATE_NAME"), string.Empty);
                    }
                    else
                    {
                        // The only branch that accepts the name.
                        this.DialogResult = DialogResult.OK;
                    }
                }
                else
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_NO_SPL_CHARS"), string.Empty);
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// In path mode, Enable simply confirms the dialog.
        /// </summary>
        private void btnEnable_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Enter runs the same validation as the Save button. The null arguments are unused by that
        /// handler.
        /// </summary>
        void txt_BackupsetName_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.KeyData == Keys.Enter)
                {
                    btn_Save_Click(null, null);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Blocks &lt; &gt; / \ and space, plus character 15, while typing. Because
        /// ShortcutsEnabled is false in the designer, pasting through shortcuts is also
        /// unavailable.
        /// </summary>
        private void txt_BackupsetName_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '<' || e.KeyChar == '>' || e.KeyChar == '/' || e.KeyChar == '\\' || e.KeyChar == ' ')
            {
                e.Handled = true;
            }
            if (e.KeyChar == (char)15)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// ReleaseCapture drops the mouse capture taken by the click so that Windows can start its
        /// own move loop.
        /// </summary>
        private void frmMultipleBackupset_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same drag handling for clicks that land on the name panel rather than the form.
        /// </summary>
        private void pnlMultipleBkpSet_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
            catch
            {
            }
        }
    }
}
