/*
 * Shows a borderless progress popup in the bottom-right corner of the primary screen's working
 * area, for a backup or restore and, optionally, a sync. Callers push data in through
 * UpdateProgressBar, SetProgressBarValue, SetTitle, UpdateSyncProgress and the visibility setters,
 * and several of these marshal onto the UI thread with Invoke. User actions go out in two ways:
 * pause, stop and bandwidth changes are written to INI-style profile settings or a termination
 * file under the local path, and the PauseResUpdated and SyncPauseUpdated events notify
 * subscribers. A one-second timer moves a placeholder value through the bar until real percentages
 * arrive. The ProgressType property picks which panels show, then resizes and re-anchors the form.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using UserControls;
using UserControls.Utility;
using IDComponent;
using IDComponent.AppResource;
using IDComponent.Localization;
using IDComponent.Utility;

namespace BackupTray
{
    public class frmbkpProgress : Form
    {
        #region Constructor

        /// <summary>
        /// Static, so every instance of this form shares one counter. The timer tick advances it,
        /// it wraps to 0 once the bar reaches 100, and UpdateProgressBar resets it when real
        /// progress replaces the placeholder animation.
        /// </summary>
        private static double BACKUP_DUMMY_PROGRESS = 0;

        /// <summary>
        /// These two Win32 values are sent together in frmbkpProgress_MouseDown. They tell the
        /// window that the left button went down on its caption, so the system starts a normal
        /// window drag even though the form has no border or title bar.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        /// <summary>
        /// Used only to post WM_NCLBUTTONDOWN to this form's own handle when a drag starts.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// Must run before SendMessage: it frees the mouse capture taken by the control that got
        /// the click, so the caption-drag message can take over the mouse.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Current backup pause state as the button shows it. The click handler flips it and
        /// SetRestPauseStatus sets it from outside. The hover and leave handlers read it to choose
        /// between the pause and resume icons and tooltips.
        /// </summary>
        public bool bPauseBkp = false;
        /// <summary>
        /// Created in the constructor from LOCALPATH and FILEPATHNAME. Every catch block and every
        /// profile read or write goes through it.
        /// </summary>
        Util objUtil;
        string strData;

        /// <summary>
        /// Write-only. It stores the sync pause flag and swaps the sync icon, showing the resume
        /// icon while paused. It sets the PictureBox directly without Invoke, so callers must be on
        /// the UI thread. frmbkpProgress_Load repeats the icon choice in case this runs before the
        /// form loads.
        /// </summary>
        public bool PauseSync
        {
            set
            {
                m_bIsSyncPaused = value;

                if (value)
                    pic_SyncPause.Image = Properties.Resources.ide_ico_resume_nor;
                else
                    pic_SyncPause.Image = Properties.Resources.ide_ico_pause_nor;
            }
        }

        // Resource Variables
        string LOCALPATH = string.Empty;
        string FILEPATHNAME = string.Empty;
        string IBCOMMON = string.Empty;
        /// <summary>
        /// In every profile call below, the first argument is the folder LOCALPATH + IBCOMMON +
        /// "\", IBWINIDRIVEINI or IBWINSERVERINI is the file, and ELMERAIDRIVE (or
        /// "AUTOPAUSE"/"Sync") is the section.
        /// </summary>
        string IBWINSERVERINI = string.Empty;
        string IBWINIDRIVEINI = string.Empty;
        string ELMERAIDRIVE = string.Empty;
        string AppID = string.Empty;
        /// <summary>
        /// File names that pictBkpstop_Click writes into: the first for a backup stop and the
        /// second for a restore stop.
        /// </summary>
        string SCH_TERM_FILE = string.Empty;
        string SCH_RESTORE_TERM_FILE = string.Empty;

        string sOpName = "";

        System.Resources.ResourceManager resourceManager = Properties.Resources.ResourceManager;

        /// <summary>
        /// The order of steps matters. Controls must exist before anything touches them, and both
        /// paths must be filled before Util is built. The UI culture must be set before
        /// RerenderWindow so the localized strings it loads use the user's chosen language.
        /// </summary>
        public frmbkpProgress()
        {
            InitializeComponent();
            this.Icon = Properties.Resources.form_icon;

            IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");

            AppID = ResourceDictionary.Resources.GetResource("Id");
            SCH_TERM_FILE = ResourceDictionary.Resources.GetResource("scheduletermfile");
            SCH_RESTORE_TERM_FILE = ResourceDictionary.Resources.GetResource("schedulerestoretermfile");

            FileReadWrite FRW = new FileReadWrite();
            // Fills LOCALPATH and FILEPATHNAME through ref. Every later settings path starts with
            // LOCALPATH.
            FRW.GetLocalandAppDataPath(ref LOCALPATH, ref FILEPATHNAME);

            objUtil = new Util(LOCALPATH, FILEPATHNAME);
            // Without a frame, the custom gradient and 1 px border drawn in OnPaintBackground make
            // up the whole window edge, and dragging depends on the MouseDown handler.
            this.FormBorderStyle = FormBorderStyle.None;

            this.DoubleBuffered = true;
            // ResizeRedraw makes the gradient repaint over the full client area each time the
            // ProgressType setter changes the height. Without it, only the newly exposed strip
            // would be painted.
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.SupportsTransparentBackColor, true);

            LocalizationResourceManager.Instance.ConfigureLocalizationLanguage();
            // Sets the culture for the thread that runs the constructor, normally the UI thread.
            // SetRestPauseStatus sets it again on each call.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(LocalizationResourceManager.Instance.UserChosenLanguage);

            RerenderWindow();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Backing field. Only the setter below lays out panels and sizes the form. Reading the
        /// property does nothing else.
        /// </summary>
        ProgressType m_progressType;
        public ProgressType ProgressType
        {
            get
            {
                return m_progressType;
            }

            set
            {
                try
                {
                    m_progressType = value;
                    // Starts from the current height, so a value that matches no case leaves the
                    // size unchanged but still re-anchors the form.
                    int formHeight = this.Height;

                    switch (m_progressType)
                    {
                        // Backup only. With the designer sizes, the hide button's bottom is 4 + 10
                        // = 14, so the panel top is 15 and its bottom is 15 + 223 = 238. The form
                        // height becomes 240.
                        case ProgressType.BriveDor:
                            {
                                panelBackupProg.Show();
                                panelBackupProg.Top = pictBkpHide.Bottom + 1;
                                pnlSyncProgress.Hide();

                                formHeight = panelBackupProg.Bottom + 2;
                            }
                            break;

                        // Sync only. The sync panel takes the backup panel's slot just under the
                        // hide button, and the form shrinks to fit it.
                        case ProgressType.Sync:
                            {
                                panelBackupProg.Hide();
                                pnlSyncProgress.Show();
                                pnlSyncProgress.Top = pictBkpHide.Bottom + 1;

                                formHeight = pnlSyncProgress.Bottom + 2;
                            }
                            break;

                        // Both panels are stacked, backup above sync. With the sizes above, sync
                        // top = 238 + 2 = 240 and bottom = 240 + 78 = 318, so the form height is
                        // 320.
                        case ProgressType.BriveDorSync:
                            {
                                panelBackupProg.Show();
                                pnlSyncProgress.Show();

                                panelBackupProg.Top = pictBkpHide.Bottom + 1;
                                pnlSyncProgress.Top = panelBackupProg.Bottom + 2;

                                formHeight = pnlSyncProgress.Bottom + 2;
                            }
                            break;
                    }

                    // Only the height and position are marshalled. The Show, Hide and Top changes
                    // above run on the calling thread.
                    if (this.InvokeRequired)
                    {
                        this.Invoke(new MethodInvoker(() =>
                        {
                            this.Height = formHeight;

                            // Reset on height change
                            this.Left = Screen.PrimaryScreen.WorkingArea.Right - this.Width - 10;
                            // Re-anchoring after the height changes keeps the form's bottom-right
                            // corner 10 px inside the working area. Otherwise it would grow or
                            // shrink from the top edge and could run off the screen.
                            this.Top = Screen.PrimaryScreen.WorkingArea.Bottom - this.Height - 10;
                        }));
                    }
                    else
                    {
                        this.Height = formHeight;

                        // Reset on height change
                        this.Left = Screen.PrimaryScreen.WorkingArea.Right - this.Width - 10;
                        this.Top = Screen.PrimaryScreen.WorkingArea.Bottom - this.Height - 10;
                    }

                }
                catch (Exception ex)
                {
                    objUtil.Write_Trace("Error in ProgressTpe.Setter : " + ex.ToString());
                }
            }
        }

        /// <summary>
        /// Draws the thin separator at the top of the sync panel. Its width follows the form, not
        /// the panel. For a 439 px form the rect is (13,10,404,2). After DrawRoundedRectangle
        /// shrinks it by the 1 px pen on each side it becomes (14,11,402,0), so the pen stroke
        /// alone draws a line about one pixel high.
        /// </summary>
        private void pnlSyncProgress_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                Graphics g = e.Graphics;
                Rectangle rect = new Rectangle(13, 10, this.Width - 35, 2);
                Pen p = new Pen(Color.FromArgb(120, 150, 166));
                DrawRoundedRectangle(g, rect, 1, p, Color.FromArgb(120, 150, 166));
                // The pen belongs to this handler, and DrawRoundedRectangle changes its caps. Any
                // drawing error is swallowed here without being logged.
                p.Dispose();
            }
            catch
            {

            }
        }

        /// <summary>
        /// CornerRadius is passed to AddArc as the arc's box width and height, so it acts as the
        /// corner diameter. The path is filled first and then stroked, so the outline sits on top
        /// of the fill. The method sets round caps on the caller's pen but never disposes it.
        /// </summary>
        private void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor)
        {
            try
            {
                // Shrinks the bounds by the pen width rounded up, so the stroke stays inside the
                // given rectangle. A 1 px pen pulls each edge in by 1 px.
                int strokeOffset = Convert.ToInt32(Math.Ceiling(DrawPen.Width));
                Bounds = Rectangle.Inflate(Bounds, -strokeOffset, -strokeOffset);


                DrawPen.StartCap = LineCap.Round;
                DrawPen.EndCap = LineCap.Round;

                GraphicsPath gfxPath = new GraphicsPath();
                // The four corner arcs run clockwise from top-left (180°), top-right (270°),
                // bottom-right (0°) to bottom-left (90°). CloseAllFigures then joins them with
                // straight sides.
                gfxPath.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90);
                gfxPath.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);
                gfxPath.CloseAllFigures();

                using (SolidBrush fillBrush = new SolidBrush(FillColor))
                    gfx.FillPath(fillBrush, gfxPath);

                gfx.DrawPath(DrawPen, gfxPath);
                gfxPath.Dispose();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.DrawRoundedRectangle: " + ex.Message);
            }
        }

        /// <summary>
        /// Paints the whole background here: a vertical gradient from near white to light blue,
        /// then a 1 px border. The base implementation is not called.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            try
            {
                var rect0 = new Rectangle(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);

                // LinearGradientBrush throws on an empty rectangle, so a minimized or zero-size
                // form skips the gradient and still draws the border.
                if (rect0.Width > 0 && rect0.Height > 0)
                {
                    var gradient = new LinearGradientBrush(rect0,
                                                           Color.FromArgb(255, 251, 253, 254),
                                                           Color.FromArgb(255, 210, 226, 238),
                                                           LinearGradientMode.Vertical);
                    e.Graphics.FillRectangle(gradient, rect0);
                    gradient.Dispose();
                }

                Graphics g = e.Graphics;
                // The rectangle starts one pixel outside the form so the 1 px inflation in
                // DrawRoundedRectangle lands on the outermost ring of pixels. For width 439 it
                // becomes (0,0,438,…), so the border's right edge is the last pixel column.
                Rectangle bound = new Rectangle(-1, -1, this.Width + 1, this.Height + 1);
                Pen p = new Pen(Color.FromArgb(120, 150, 166), 1);

                // A transparent fill means only the outline is visible over the gradient painted
                // above.
                DrawRoundedRectangle(g, bound, 1, p, Color.Transparent);

                p.Dispose();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.OnPaintBackground: " + ex.Message);
            }
        }

        /// <summary>
        /// Finds the height a label needs to show all its text wrapped at its current width. Height
        /// is left unlimited for the measurement, the result is never less than one line of the
        /// font, and the label's vertical padding is added. For example, text that measures 45 px
        /// with a 15 px font and padding 2+2 gives 49. Any exception returns 0.
        /// </summary>
        public int CalcLabelHeight(Label lbl)
        {
            try
            {
                // Make a copy of the proposed size (major hack)...
                Size proposedSize = new Size(lbl.ClientSize.Width, int.MaxValue);

                // Okay now determine how big the string is going to be...
                proposedSize = TextRenderer.MeasureText(lbl.Text,
                                                        lbl.Font,
                                                        proposedSize,
                                                        TextFormatFlags.WordBreak
                                                        | TextFormatFlags.TextBoxControl);
                int retVal = proposedSize.Height;

                if (retVal < lbl.Font.Height)
                    retVal = lbl.Font.Height;

                // Make sure to include any padding that might be around the outside edges of the
                // label...
                return retVal + lbl.Padding.Vertical;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Prepares the bar for a new run. It shows the bar and clears its overlay text. A bar left
        /// full at 100 or more is reset to 0 and a lower value is kept.
        /// </summary>
        private void BeginProgressBar()
        {
            try
            {
                progressBarBkp.Show();
                progressBarBkp.ProgressText = string.Empty;
                if (progressBarBkp.Value >= 100)
                    progressBarBkp.Value = 0;
                Thread.Sleep(2);

            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.BeginProgressBar: " + ex.Message);
            }
        }

        /// <summary>
        /// Prefixes the backup type message to the file name
        /// </summary>
        /// <param name="filename">Filename/Filepath</param>
        /// <param name="type">
        /// 1-Full backup
        /// 2-Incremental backup
        /// </param>
        /// <returns></returns>
        private string FormatFileName(string filename, string type)
        {
            try
            {
                // A null or unknown type code falls to the default case and returns the name with
                // no prefix. An exception while reading the localized prefix is logged and gives
                // an empty string.
                switch (type)
                {
                    case "1":
                        return LocalizationUtility.GetLocalizationString("MSG_FULLBKP") + filename;
                    case "2":
                        return LocalizationUtility.GetLocalizationString("MSG_INCRMTLBKP") + filename;
                    default:
                        return filename;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.FormatFileName: " + ex.Message);
                return "";
            }
        }

        public string FormatSize(double bytes)
        {
            string[] Suffix = { "B", "KB", "MB", "GB", "TB" };
            int i;
            double dblSByte = bytes;
            try
            {
                // Divides by 1024 while at least one whole unit of the next size remains, counting
                // the steps in i. For 1536 the loop runs once: dblSByte = 1.5 and i = 1, giving
                // "1.50 KB". For 500 it never runs, giving "500.00 B". Values of 1024 TB or more
                // push i to 5, past the suffix array, and the catch returns "". The number format
                // follows the current culture.
                for (i = 0; (int)(bytes / 1024) > 0; i++, bytes /= 1024)
                    dblSByte = bytes / 1024.0;
                return string.Format("{0:0.00} {1}", dblSByte, Suffix[i]);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.FormatSize: " + ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Sets the detail label directly without Invoke, so it must be called on the UI thread.
        /// SetLablebox does the same thing.
        /// </summary>
        public void SetDesc(string strDesc)
        {
            try
            {
                lblFilePath.Text = strDesc;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.SetDesc: " + ex.Message);
            }
        }

        /// <summary>
        /// Applies one progress record. It stops the placeholder animation, sets the bar from the
        /// percentage, and fills the name, size, time and rate labels. It then picks the name
        /// format and panel visibility by operation type and shows or hides the user name. Only the
        /// bar value has an Invoke path and every other control is set directly. A parse failure
        /// partway through is logged, which can leave the bar updated but the labels stale.
        /// </summary>
        public void UpdateProgressBar(AttributeDetails outAttrib, int optType)
        {
            try
            {
                // Real data has arrived, so the placeholder animation stops. The bar and the
                // shared counter go back to 0 so the real percentage is not mixed with the
                // animated value.
                if (timer_BkpProgress.Enabled)
                {
                    progressBarBkp.Value = 0;
                    timer_BkpProgress.Enabled = false;
                    BACKUP_DUMMY_PROGRESS = 0;
                }
                // An empty percentage leaves the bar where it is and hides the percentage label
                // further down. A value such as "42.7" is parsed in the current culture and
                // truncated, so the bar shows 42.
                if (outAttrib.fTotpercentage != "")
                {
                    if (progressBarBkp.InvokeRequired)
                    {
                        progressBarBkp.Invoke(new MethodInvoker(() =>
                        {
                            progressBarBkp.Value = (int)Convert.ToDouble(outAttrib.fTotpercentage);
                        }));
                    }
                    else
                    {
                        progressBarBkp.Value = (int)Convert.ToDouble(outAttrib.fTotpercentage);
                    }
                }

                // The display name is the file name, four spaces and the bracketed human-readable
                // size. fSize must convert to an Int64, or the exception ends the update here.
                string fileName = outAttrib.fName + "    [" + Util.FormatSize(Int64.Parse(Util.ConvertToType("int64", outAttrib.fSize))) + "]";

                if (outAttrib.fTotpercentage != "")
                {
                    lblProgPerc.Visible = true;
                    lblProgPerc.Text = outAttrib.fTotpercentage + "%";
                }
                else
                {
                    lblProgPerc.Visible = false;
                }

                lblTimeElapsedVal.Text = outAttrib.fTotelapse;
                lblTimeLeftVal.Text = outAttrib.fTotleft;

                progressBarBkp.ProgressText = "";

                Util.ConvertToType("Double", outAttrib.fCumSize);
                long cumSize = Int64.Parse(Util.ConvertToType("int64", outAttrib.fCumSize));
                long totTrfrate = Int64.Parse(Util.ConvertToType("int64", outAttrib.fTottrfrate));
                // Clamps the transferred amount to the total so the text never shows more done
                // than there is. For example, cumulative 1200 with total 1000 shows "1000 out of
                // 1000".
                if (cumSize > totTrfrate)
                {
                    cumSize = totTrfrate;
                }
                lblProgressText.Text = Util.FormatSize(cumSize) + LocalizationUtility.GetLocalizationString("MSG_OUTOF") + Util.FormatSize(totTrfrate) + "       (" + outAttrib.fTrfrate + ")";

                // Backup and the general operation type get the full/incremental prefix, and
                // restore shows the bare name. Any other type leaves the label unchanged.
                if (optType == (int)Constants.OPT_PROGRESS_IDENTIFIER.BACKUP_PROGRESS
                    || optType == (int)Constants.OPT_PROGRESS_IDENTIFIER.OPT_PROGRESS)
                    lblFilePath.Text = FormatFileName(fileName, outAttrib.fType);
                else if (optType == (int)Constants.OPT_PROGRESS_IDENTIFIER.RESTORE_PROGRESS)
                    lblFilePath.Text = fileName;

                // The bandwidth panel is hidden for the general operation type and left as it is
                // for restore. Every other type shows it.
                if (optType == (int)Constants.OPT_PROGRESS_IDENTIFIER.OPT_PROGRESS)
                    bufferedPanel1.Visible = false;
                else if (optType != (int)Constants.OPT_PROGRESS_IDENTIFIER.RESTORE_PROGRESS)
                    bufferedPanel1.Visible = true;

                if (!string.IsNullOrEmpty(outAttrib.fUserName))
                {
                    lblUserName_frmBkpProgress.Visible = true;
                    lblUserName_frmBkpProgress.Text = outAttrib.fUserName;
                    // Right-aligns the name against the pause/stop panel. With the designer sizes
                    // the panel's right edge is 362 + 52 = 414, so a 65 px label goes to Left 354.
                    lblUserName_frmBkpProgress.Left = bufPanel_PauseStop.Right - lblUserName_frmBkpProgress.Width + 5;
                }
                else
                {
                    lblUserName_frmBkpProgress.Visible = false;
                    lblUserName_frmBkpProgress.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.UpdateProgressBar: " + ex.Message);
            }
        }

        private void pictBkpstop_Click(object sender, EventArgs e)
        {
            try
            {
                string Msg = string.Empty;

                // The operation is treated as a restore when the lowercased title contains the
                // localized restore word. Otherwise it is a backup. That word is also put into the
                // confirmation message.
                if (lblBkpRestProg.Text.ToLowerInvariant().Contains(LocalizationUtility.GetLocalizationString("MSG_OPTIT_REST")))
                    Msg = LocalizationUtility.GetLocalizationString("MSG_OPTIT_REST");
                else
                    Msg = LocalizationUtility.GetLocalizationString("MSG_OPTIT_BKP");

                if (MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_STOPSCHEDULEDBKP"), Msg),
                    string.Empty, MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                {
                    // On Yes, "3" goes into the backup or restore termination file under
                    // LOCALPATH, chosen by the word picked above. On No, nothing is written and
                    // the form stays visible.
                    if (Msg == LocalizationUtility.GetLocalizationString("MSG_OPTIT_BKP"))
                        objUtil.WriteintoUTF8file(LOCALPATH, SCH_TERM_FILE, "3", true);
                    else
                        objUtil.WriteintoUTF8file(LOCALPATH, SCH_RESTORE_TERM_FILE, "3", true);

                    // Blocks the UI thread for one second before the form hides.
                    Thread.Sleep(1000);
                    Hide();
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.pictBkpstop_Click: " + ex.Message);
            }

        }

        /// <summary>
        /// Raised after each pause toggle from the button. The argument is "1" when the backup has
        /// just been paused and "0" when it has been resumed.
        /// </summary>
        public event EventHandler<Util.StatusEventArgs> PauseResUpdated;

        /// <summary>
        /// Toggles the pause state. It saves PAUSEBACKUP_SCH, swaps the icon and then raises
        /// PauseResUpdated. Because the setting is written before the event fires, a handler that
        /// reads it sees the new value. The icon shows the action the next click will take: resume
        /// while paused, pause while running.
        /// </summary>
        private void pictBkpPauseRes_Click(object sender, EventArgs e)
        {
            try
            {
                if (bPauseBkp)
                {
                    bPauseBkp = false;
                    objUtil.WriteUserProfile(LOCALPATH + @IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "PAUSEBACKUP_SCH", "0");

                    pictBkpPauseRes.Image = Properties.Resources.ide_main_ico_pause;

                    if (PauseResUpdated != null)
                        PauseResUpdated(this, new Util.StatusEventArgs("0"));

                }
                else
                {
                    bPauseBkp = true;
                    objUtil.WriteUserProfile(LOCALPATH + @IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "PAUSEBACKUP_SCH", "1");

                    pictBkpPauseRes.Image = Properties.Resources.ide_main_ico_resume;

                    if (PauseResUpdated != null)
                        PauseResUpdated(this, new Util.StatusEventArgs("1"));
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.pictBkpPauseRes_Click: " + ex.Message);
            }
        }

        private void pictBkpHide_Click(object sender, EventArgs e)
        {
            try
            {
                // Only hides the form. The instance and its state stay in place, and
                // VisibleChanged runs.
                this.Hide();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.pictBkpHide_Click: " + ex.Message);
            }
        }

        /// <summary>
        /// Wired to the form and the backup panel, so a press on either starts a window drag.
        /// </summary>
        private void frmbkpProgress_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.frmbkpProgress_MouseDown: " + ex.Message);
            }
        }




        private void frmbkpProgress_Load(object sender, EventArgs e)
        {
            try
            {
                // Places the form 10 px inside the bottom-right corner of the primary working
                // area. The ProgressType setter repeats this whenever the height changes.
                this.Left = Screen.PrimaryScreen.WorkingArea.Right - this.Width - 10;
                this.Top = Screen.PrimaryScreen.WorkingArea.Bottom - this.Height - 10;

                // PauseSync may have been set before the form loaded, so the icon is re-synced
                // from the stored flag here.
                if (m_bIsSyncPaused)
                    pic_SyncPause.Image = Properties.Resources.ide_ico_resume_nor;
                else
                    pic_SyncPause.Image = Properties.Resources.ide_ico_pause_nor;

                AlignControls();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.frmbkpProgress_Load: " + ex.Message);
            }
        }

        #endregion

        #region Common Helpers

        /// <summary>
        /// Public, so it can run again after construction. Each call reapplies RenderControls, the
        /// title rule for AppID "4", and the control alignment.
        /// </summary>
        public void RerenderWindow()
        {
            this.RenderControls();
            if (AppID == "4")
                lblBkpRestProg.Text = LocalizationUtility.GetLocalizationString("MSG_IB_BKP_PROG");

            AlignControls();
        }

        /// <summary>
        /// Chains the controls left to right with 2 px gaps, and each position depends on the one
        /// before. For example, lblBWUsage ending at 109 puts the slider at 111, and a 221 px
        /// slider puts the help icon at 334. The sync pause icon follows the sync status label the
        /// same way.
        /// </summary>
        private void AlignControls()
        {
            sliderBandwidth.Left = lblBWUsage.Right + 2;
            pic_BWHelp.Left = sliderBandwidth.Right + 2;
            pic_AutoPauseHelp.Left = pic_BWHelp.Right + 2;
            pic_SyncPause.Left = lblSyncStatus.Right + 2;
        }
        /// <summary>
        /// Runs every 1000 ms while enabled, adding 1 to the shared counter each tick, so a full
        /// sweep takes about 100 seconds. At 100 or more the bar and counter go back to 0 and this
        /// tick sets them to 1.
        /// </summary>
        private void timer_BkpProgress_Tick(object sender, EventArgs e)
        {
            try
            {
                progressBarBkp.ProgressText = "";
                if (progressBarBkp.Value >= 100)
                {
                    progressBarBkp.Value = 0;
                    BACKUP_DUMMY_PROGRESS = 0;
                }
                BACKUP_DUMMY_PROGRESS++;
                progressBarBkp.Value = (int)BACKUP_DUMMY_PROGRESS;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.timer_BkpProgress_Tick: " + ex.Message);
            }
        }

        public void SetLablebox(string strLableText)
        {
            try
            {
                lblFilePath.Text = strLableText;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.SetLablebox: " + ex.Message);
                // If the detail label cannot be set, the title label is cleared.
                lblBkpRestProg.Text = "";
            }
        }

        /// <summary>
        /// Builds the title from the product name, the operation name and the localized "progress"
        /// suffix. It then picks what to show. A restore hides both the bandwidth panel and the
        /// pause button. A local backup hides only the bandwidth panel, and any other operation
        /// shows both. A null name still gets a title, but ToLowerInvariant then throws and the
        /// visibility step is skipped and logged.
        /// </summary>
        public void SetTitle(string sSchOpName)
        {
            string text = "";
            try
            {
                text = Util.ProductName + " - ";

                lblBkpRestProg.Text = text + sSchOpName + LocalizationUtility.GetLocalizationString("MSG_PGRS");

                // The restore check lowercases only the operation name. The local-backup check
                // lowercases both sides before comparing.
                if (sSchOpName.ToLowerInvariant() == LocalizationUtility.GetLocalizationString("MSG_OPTIT_REST"))
                {
                    bufferedPanel1.Visible = false;
                    pictBkpPauseRes.Visible = false;
                }
                else if (sSchOpName.ToLowerInvariant() == LocalizationUtility.GetLocalizationString("MSG_LOCALBKP").ToLowerInvariant())
                {
                    bufferedPanel1.Visible = false;
                    pictBkpPauseRes.Visible = true;
                }
                else
                {
                    bufferedPanel1.Visible = true;
                    pictBkpPauseRes.Visible = true;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.SetTitle: " + ex.Message);
            }
        }

        public void EnableDisableTimer(bool bEnable)
        {
            try
            {
                // The timer drives the placeholder animation in timer_BkpProgress_Tick. If setting
                // it fails, it is forced off.
                timer_BkpProgress.Enabled = bEnable;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.EnableDesableTimer: " + ex.Message);
                timer_BkpProgress.Enabled = false;
            }
        }

        /// <summary>
        /// Shows or hides the detail controls together, marshalling each one separately. Hiding
        /// also starts the placeholder timer, so the bar keeps moving while the details are gone.
        /// Returns true when every step ran and false after a logged exception.
        /// </summary>
        public bool SetResetBkpProgressctl(bool bVisible)
        {

            try
            {
                if (lblProgPerc.InvokeRequired)
                {
                    lblProgPerc.Invoke(new MethodInvoker(() =>
                    {
                        lblProgPerc.Visible = bVisible;
                    }));
                }
                else
                {
                    lblProgPerc.Visible = bVisible;
                }
                if (flowSchBkpTimeElapsed.InvokeRequired)
                {
                    flowSchBkpTimeElapsed.Invoke(new MethodInvoker(() =>
                    {
                        flowSchBkpTimeElapsed.Visible = bVisible;
                    }));
                }
                else
                {
                    flowSchBkpTimeElapsed.Visible = bVisible;
                }
                if (flowSchBkpTimeEstimated.InvokeRequired)
                {
                    flowSchBkpTimeEstimated.Invoke(new MethodInvoker(() =>
                    {
                        flowSchBkpTimeEstimated.Visible = bVisible;
                    }));
                }
                else
                {
                    flowSchBkpTimeEstimated.Visible = bVisible;
                }
                // On the UI thread, the pause button stays hidden for a restore whatever bVisible
                // is. The marshalled branch applies bVisible as given.
                if (pictBkpPauseRes.InvokeRequired)
                {
                    pictBkpPauseRes.Invoke(new MethodInvoker(() =>
                    {
                        pictBkpPauseRes.Visible = bVisible;
                    }));
                }
                else if (lblBkpRestProg.Text.ToLowerInvariant().Contains(LocalizationUtility.GetLocalizationString("MSG_OPTIT_REST")))
                {
                    pictBkpPauseRes.Visible = false;
                }
                else
                {
                    pictBkpPauseRes.Visible = bVisible;
                }
                if (lblProgressText.InvokeRequired)
                {
                    lblProgressText.Invoke(new MethodInvoker(() =>
                    {
                        lblProgressText.Visible = bVisible;
                    }));
                }
                else
                {
                    lblProgressText.Visible = bVisible;
                }
                if (pictBkpstop.InvokeRequired)
                {
                    pictBkpstop.Invoke(new MethodInvoker(() =>
                    {
                        pictBkpstop.Visible = bVisible;
                    }));
                }
                else
                {
                    pictBkpstop.Visible = bVisible;
                }
                if (bVisible == false)
                {
                    EnableDisableTimer(true);
                }

                return true;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.SetResetBkpProgressctl: " + ex.Message);
                return false;
            }
        }

        public void SetProgressBarValue(int nValue)
        {
            try
            {
                // Marshals to the bar's thread when needed, so this can be called from a worker
                // thread.
                if (progressBarBkp.InvokeRequired)
                {
                    progressBarBkp.Invoke(new MethodInvoker(() =>
                    {
                        progressBarBkp.Value = nValue;
                    }));
                }
                else
                {
                    progressBarBkp.Value = nValue;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.SetProgressBarValue: " + ex.Message);
            }
        }

        private void pictBkpPauseRes_MouseHover(object sender, EventArgs e)
        {
            try
            {
                // Sets the hover icon and tooltip for the current state: resume while paused,
                // pause otherwise. MouseLeave puts back the matching normal icon.
                if (bPauseBkp)
                {
                    pictBkpPauseRes.Image = Properties.Resources.ide_ico_resume_ovr;
                    toolTips.SetToolTip(pictBkpPauseRes, ToolTips.GetLocalizationString("TT_RESUMESCHBACKUP"));
                }
                else
                {
                    pictBkpPauseRes.Image = Properties.Resources.ide_ico_pause_ovr;
                    toolTips.SetToolTip(pictBkpPauseRes, ToolTips.GetLocalizationString("TT_PAUSESCHBACKUP"));
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.pictBkpPauseRes_MouseHover: " + ex.Message);
            }
        }

        private void pictBkpHide_MouseHover(object sender, EventArgs e)
        {
            try
            {
                toolTips.SetToolTip(pictBkpHide, ToolTips.GetLocalizationString("TT_HIDEPROGRESS"));
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.pictBkpHide_MouseHover: " + ex.Message);
            }

        }

        private void pictBkpstop_MouseHover(object sender, EventArgs e)
        {
            try
            {
                string Msg = string.Empty;

                // Uses the same restore-or-backup test as the click handler, so the tooltip names
                // the operation the click would stop.
                if (lblBkpRestProg.Text.ToLowerInvariant().Contains(LocalizationUtility.GetLocalizationString("MSG_OPTIT_REST")))
                    Msg = LocalizationUtility.GetLocalizationString("MSG_OPTIT_REST");
                else
                    Msg = LocalizationUtility.GetLocalizationString("MSG_OPTIT_BKP");

                pictBkpstop.Image = Properties.Resources.ide_ico_stop_ovr;
                toolTips.SetToolTip(pictBkpstop, Util.GetMsg(ToolTips.GetLocalizationString("TT_STOPSCHBACKUP"), Msg));
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.pictBkpstop_MouseHover: " + ex.Message);
            }
        }

        //delegate declaration
        private delegate void delSetRestorepauseStatus(object bPause);
        //method that pause/resume the backup progress.
        public void SetRestPauseStatus(object bPause)
        {
            // Re-invokes itself on the UI thread with the same argument and returns, so the body
            // always runs there. bPause must be a boxed bool, or the cast throws and is logged.
            // Unlike the click handler, this only updates the state, icon and tooltip: it writes
            // no setting and raises no event.
            if (this.InvokeRequired)
            {
                this.Invoke(new delSetRestorepauseStatus(SetRestPauseStatus), new object[] { bPause });
                return;
            }
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(LocalizationResourceManager.Instance.UserChosenLanguage);
                bPauseBkp = (bool)bPause;
                // Defaults to the paused look (resume icon and tooltip) and switches to the pause
                // look only when bPause is false.
                string toolTipMsg = ToolTips.GetLocalizationString("TT_RESUMESCHBACKUP");
                Image img = Properties.Resources.ide_main_ico_resume;
                if (!(bool)bPause)
                {
                    toolTipMsg = ToolTips.GetLocalizationString("TT_PAUSESCHBACKUP");
                    img = Properties.Resources.ide_main_ico_pause;
                }

                if (pictBkpPauseRes.InvokeRequired)
                {
                    pictBkpPauseRes.Invoke(new MethodInvoker(() =>
                    {
                        toolTips.SetToolTip(pictBkpPauseRes, toolTipMsg);
                        pictBkpPauseRes.Image = img;
                    }));
                }
                else
                {
                    toolTips.SetToolTip(pictBkpPauseRes, toolTipMsg);
                    pictBkpPauseRes.Image = img;
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.SetRestPauseStatus: " + ex.Message);
            }
        }

        private void pictBkpstop_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                // The stop icon has three looks: normal on leave and mouse-up, pressed on
                // mouse-down, and highlighted on hover.
                pictBkpstop.Image = Properties.Resources.ide_ico_stop_nor;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.pictBkpstop_MouseLeave: " + ex.Message);
            }
        }

        private void pictBkpstop_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                pictBkpstop.Image = Properties.Resources.ide_ico_stop_clk;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.pictBkpstop_MouseDown: " + ex.Message);
            }
        }

        private void pictBkpstop_MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                pictBkpstop.Image = Properties.Resources.ide_ico_stop_nor;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.pictBkpstop_MouseUp: " + ex.Message);
            }
        }

        private void pictBkpPauseRes_MouseLeave(object sender, EventArgs e)
        {
            try
            {
                // Restores the normal icon that matches the pause state, undoing the hover
                // highlight.
                if (bPauseBkp)
                    pictBkpPauseRes.Image = Properties.Resources.ide_ico_resume_nor;
                else
                    pictBkpPauseRes.Image = Properties.Resources.ide_ico_pause_nor;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.pictBkpPauseRes_MouseLeave: " + ex.Message);
            }
        }

        #endregion

        #region EVENTS

        /// <summary>
        /// Scroll is raised by user moves only, not by code that sets Value, so only a drag or key
        /// press saves a new bandwidth. With auto-pause on ("1" after trimming), the value goes to
        /// AUTOPAUSE/BANDWIDTHPAUSE. Otherwise it goes to BANDWIDTH in the main section.
        /// </summary>
        private void sliderBandwidth_Scroll(object sender, EventArgs e)
        {
            string autoPause = "";
            try
            {
                lbl_BWPercentage.Text = sliderBandwidth.Value.ToString() + "%";

                objUtil.ReadUserProfile(LOCALPATH + @IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "AUTOPAUSECHECK", ref autoPause);

                if (autoPause.Trim() == "1")
                {
                    objUtil.WriteUserProfile(LOCALPATH + @IBCOMMON + @"\", IBWINIDRIVEINI, "AUTOPAUSE", "BANDWIDTHPAUSE", sliderBandwidth.Value.ToString());
                }
                else
                {
                    objUtil.WriteUserProfile(LOCALPATH + @IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "BANDWIDTH", sliderBandwidth.Value.ToString());
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preference sliderBandwidth_Scroll: " + ex.Message);
            }
        }

        /// <summary>
        /// Runs on both show and hide. With auto-pause on, it only refreshes the alert icon and
        /// leaves the slider as it is. Otherwise it loads the saved bandwidth, defaulting to 100
        /// when empty. A saved value outside the slider's 1–100 range makes the assignment throw,
        /// which also skips the layout step below.
        /// </summary>
        private void frmbkpProgress_VisibleChanged(object sender, EventArgs e)
        {
            string bwString = "";
            try
            {
                string autoPause = string.Empty;
                objUtil.ReadUserProfile(LOCALPATH + @IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "AUTOPAUSECHECK", ref autoPause);

                if (autoPause == "1")
                {
                    sliderBandwidth_ValueChanged(null, null);
                }
                else
                {
                    objUtil.ReadUserProfile(LOCALPATH + @IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "BANDWIDTH", ref bwString);
                    if (bwString != "")
                    {
                        lbl_BWPercentage.Text = bwString + "%";
                        // Setting Value in code raises ValueChanged, which refreshes the
                        // auto-pause alert, but not Scroll, so nothing is written back.
                        sliderBandwidth.Value = (short)Int16.Parse(Util.ConvertToType("int16", bwString));
                    }
                    else
                    {
                        lbl_BWPercentage.Text = "100%";
                        sliderBandwidth.Value = 100;
                    }
                }

                // Sync is shown only when the displayed user matches the saved UserName and that
                // user's server settings have SyncEnabled "1". This handler never picks the
                // sync-only layout.
                if (this.Visible)
                {
                    string isSyncEnabled = string.Empty;
                    string user = string.Empty;

                    objUtil.ReadUserProfile(LOCALPATH + @IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref user);
                    if (user == lblUserName_frmBkpProgress.Text.Trim())
                    {
                        objUtil.ReadUserProfile(LOCALPATH + @IBCOMMON + @"\" + lblUserName_frmBkpProgress.Text.Trim() + @"\", IBWINSERVERINI, "Sync", "SyncEnabled", ref isSyncEnabled);

                        ProgressType = (isSyncEnabled.Equals("1")) ? ProgressType.BriveDorSync : ProgressType.BriveDor;
                    }
                    else
                    {
                        ProgressType = ProgressType.BriveDor;
                    }
                }


            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Prefernce frmbkpProgress_VisibleChanged: " + ex.Message);
            }
        }

        /// <summary>
        /// Applies a bandwidth percent pushed from outside, marshalling when needed. A value of 0
        /// or less is ignored. A value over 100 throws inside the slider and is logged. Since
        /// Scroll is not raised, nothing is saved.
        /// </summary>
        public void SetBWValue(string nValue)
        {
            try
            {
                int val = Convert.ToInt32(Util.ConvertToType("int32", nValue));

                if (val <= 0)
                    return;

                if (sliderBandwidth.InvokeRequired)
                {
                    sliderBandwidth.Invoke(new MethodInvoker(() =>
                    {
                        sliderBandwidth.Value = val;
                        lbl_BWPercentage.Text = val.ToString() + "%";
                    }));
                }
                else
                {
                    sliderBandwidth.Value = val;
                    lbl_BWPercentage.Text = val.ToString() + "%";
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in frmbkpProgress.SetBWValue: " + ex.Message);
            }
        }

        /// <summary>
        /// Ignores its arguments and the slider's value, so VisibleChanged can call it with nulls.
        /// With auto-pause on, the alert icon is hidden only when both thresholds exceed 90. For
        /// example, bandwidth 95 with idle-PC 80 shows it. With auto-pause off, it is always
        /// hidden.
        /// </summary>
        private void sliderBandwidth_ValueChanged(object sender, EventArgs e)
        {
            string autoPause = "";
            string pcNotInUse = "";
            string bandwidthPause = "";
            try
            {
                objUtil.ReadUserProfile(LOCALPATH + @IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "AUTOPAUSECHECK", ref autoPause);

                if (autoPause == "1")
                {
                    objUtil.ReadUserProfile(LOCALPATH + @IBCOMMON + @"\", IBWINIDRIVEINI, "AUTOPAUSE", "PCNOTINUSE", ref pcNotInUse);
                    objUtil.ReadUserProfile(LOCALPATH + @IBCOMMON + @"\", IBWINIDRIVEINI, "AUTOPAUSE", "BANDWIDTHPAUSE", ref bandwidthPause);

                    short bw = Int16.Parse(Util.ConvertToType("int16", bandwidthPause));
                    int nopc = Int16.Parse(Util.ConvertToType("int16", pcNotInUse));

                    if (bw > 90 && nopc > 90)
                        pic_AutoPauseHelp.Hide();
                    else
                        pic_AutoPauseHelp.Show();

                }
                else
                {
                    pic_AutoPauseHelp.Hide();
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Preference sliderBandwidth_ValueChanged: " + ex.Message);
            }
        }

        private void pic_BWHelp_Click(object sender, EventArgs e)
        {
            // The tooltip is set on click, so it appears on the next hover of the icon.
            // Panels_MouseHover clears it again.
            toolTips.SetToolTip(pic_BWHelp, ToolTips.GetLocalizationString("TT_REGULATEBANDWIDTH"));
            Thread.Sleep(10);
        }

        private void pic_AutoPauseHelp_Click(object sender, EventArgs e)
        {
            toolTips.SetToolTip(pic_AutoPauseHelp, ToolTips.GetLocalizationString("TT_AUTOPAUSE"));
            Thread.Sleep(10);
        }

        /// <summary>
        /// Marshals to the label's thread when needed, so a sync worker can call this directly.
        /// </summary>
        public void UpdateSyncProgress(string progress)
        {
            if (lblSyncProgress.InvokeRequired)
            {
                lblSyncProgress.Invoke(new MethodInvoker(() => { lblSyncProgress.Text = progress; }));
                return;
            }
            else
                lblSyncProgress.Text = progress;
        }
        #endregion
        string m_username = string.Empty;
        /// <summary>
        /// Setting the name always makes the label visible and right-aligns it against the
        /// pause/stop panel, the same way UpdateProgressBar does. The setter touches the label
        /// directly, so it must run on the UI thread.
        /// </summary>
        public string UserName
        {
            get
            {
                return m_username;
            }

            set
            {
                m_username = value;
                lblUserName_frmBkpProgress.Text = value;
                lblUserName_frmBkpProgress.Visible = true;
                lblUserName_frmBkpProgress.Left = bufPanel_PauseStop.Right - lblUserName_frmBkpProgress.Width + 5;
            }
        }

        /// <summary>
        /// Written only through PauseSync. It is read when the form loads and when the sync icon is
        /// hovered.
        /// </summary>
        bool m_bIsSyncPaused=false;
        public delegate void SyncPause();
        public event SyncPause SyncPauseUpdated;
        /// <summary>
        /// Only raises SyncPauseUpdated. The flag and icon change only when PauseSync is set.
        /// </summary>
        private void pic_SyncPause_Click(object sender, EventArgs e)
        {
            try
            {
                if (SyncPauseUpdated != null)
                    SyncPauseUpdated();
            }
            catch(Exception ex)
            {
                objUtil.Write_Trace("Error in pic_SyncPause_Click: " + ex.Message);
            }
        }

        private void pic_SyncPause_MouseHover(object sender, EventArgs e)
        {
            try
            {
                // Picks the tooltip from the stored sync pause flag.
                toolTips.SetToolTip(pic_SyncPause, (m_bIsSyncPaused) ? ToolTips.GetLocalizationString("MSG_ID_SYNC_PAUSE") : ToolTips.GetLocalizationString("MSG_ID_SYNC_RESUME"));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Hovering empty space in either panel removes every tooltip from the shared ToolTip. The
        /// icons add theirs back on their own hover, but the two help icons do so only on click.
        /// </summary>
        private void Panels_MouseHover(object sender, EventArgs e)
        {
            try
            {
                toolTips.RemoveAll();
            }
            catch
            {
            }
        }
        /// <summary>
        /// The components container owns the timer and the ToolTip, which are created with it in
        /// InitializeComponent. Child controls are disposed through the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Holds the non-visual parts (timer and ToolTip) so Dispose can release them together.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panelBackupProg;
        private BufferedPanel bufPanel_PauseStop;
        private System.Windows.Forms.PictureBox pictBkpPauseRes;
        private System.Windows.Forms.PictureBox pictBkpstop;
        /// <summary>
        /// A UserControls progress bar with ProgressText and RedEnd. Value is written from several
        /// places above and sometimes marshalled.
        /// </summary>
        private UserControls.ProgressBar progressBarBkp;
        private System.Windows.Forms.Label lblTimeLeft;
        private System.Windows.Forms.Label lblTimeElapsed;
        private System.Windows.Forms.Label lblProgPerc;
        private System.Windows.Forms.Label lblFilePath;
        private System.Windows.Forms.Label lblBkpRestProg;
        private System.Windows.Forms.Label lblProgressText;
        /// <summary>
        /// Starts disabled with a 1000 ms interval. EnableDisableTimer, SetResetBkpProgressctl and
        /// UpdateProgressBar turn it on and off.
        /// </summary>
        private System.Windows.Forms.Timer timer_BkpProgress;
        private System.Windows.Forms.ToolTip toolTips;
        private UserControls.BufferedFlowLayoutPanel bufferedPanel1;
        private System.Windows.Forms.Label lbl_BWPercentage;
        private System.Windows.Forms.Label lblBWUsage;
        /// <summary>
        /// Range 1–100, starting at 100. Scroll saves the value and ValueChanged refreshes the
        /// auto-pause alert.
        /// </summary>
        private System.Windows.Forms.TrackBar sliderBandwidth;
        private System.Windows.Forms.PictureBox pic_AutoPauseHelp;
        private System.Windows.Forms.PictureBox pic_BWHelp;
        private System.Windows.Forms.Label lblUserName_frmBkpProgress;
        private System.Windows.Forms.Panel pnlSyncProgress;
        private System.Windows.Forms.Label lblSyncProgress;
        private System.Windows.Forms.Label lblSyncStatus;
        private System.Windows.Forms.PictureBox pictBkpHide;
        private System.Windows.Forms.PictureBox pic_SyncPause;
        private System.Windows.Forms.Label lblTimeLeftVal;
        private System.Windows.Forms.Label lblTimeElapsedVal;
        private System.Windows.Forms.FlowLayoutPanel flowSchBkpTimeEstimated;
        private System.Windows.Forms.FlowLayoutPanel flowSchBkpTimeElapsed;

        /// <summary>
        /// Builds the control tree inside suspended layout. The backup panel holds the file,
        /// progress, bandwidth and time rows. The sync panel holds the status, progress text and
        /// pause icon. The hide button sits directly on the form. The time rows, percentage label,
        /// user name and alert icon start hidden, and the form is 439×331 with no border or taskbar
        /// entry.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmbkpProgress));
            this.panelBackupProg = new System.Windows.Forms.Panel();
            this.flowSchBkpTimeEstimated = new System.Windows.Forms.FlowLayoutPanel();
            this.lblTimeLeft = new System.Windows.Forms.Label();
            this.lblTimeLeftVal = new System.Windows.Forms.Label();
            this.flowSchBkpTimeElapsed = new System.Windows.Forms.FlowLayoutPanel();
            this.lblTimeElapsed = new System.Windows.Forms.Label();
            this.lblTimeElapsedVal = new System.Windows.Forms.Label();
            this.lblUserName_frmBkpProgress = new System.Windows.Forms.Label();
            this.bufferedPanel1 = new UserControls.BufferedFlowLayoutPanel();
            this.lblBWUsage = new System.Windows.Forms.Label();
            this.sliderBandwidth = new System.Windows.Forms.TrackBar();
            this.pic_BWHelp = new System.Windows.Forms.PictureBox();
            this.lbl_BWPercentage = new System.Windows.Forms.Label();
            this.pic_AutoPauseHelp = new System.Windows.Forms.PictureBox();
            this.lblProgressText = new System.Windows.Forms.Label();
            this.progressBarBkp = new UserControls.ProgressBar();
            this.lblProgPerc = new System.Windows.Forms.Label();
            this.lblFilePath = new System.Windows.Forms.Label();
            this.lblBkpRestProg = new System.Windows.Forms.Label();
            this.timer_BkpProgress = new System.Windows.Forms.Timer(this.components);
            this.toolTips = new System.Windows.Forms.ToolTip(this.components);
            this.pnlSyncProgress = new System.Windows.Forms.Panel();
            this.pic_SyncPause = new System.Windows.Forms.PictureBox();
            this.lblSyncProgress = new System.Windows.Forms.Label();
            this.lblSyncStatus = new System.Windows.Forms.Label();
            this.pictBkpHide = new System.Windows.Forms.PictureBox();
            this.bufPanel_PauseStop = new BufferedPanel();
            this.pictBkpPauseRes = new System.Windows.Forms.PictureBox();
            this.pictBkpstop = new System.Windows.Forms.PictureBox();
            this.panelBackupProg.SuspendLayout();
            this.flowSchBkpTimeEstimated.SuspendLayout();
            this.flowSchBkpTimeElapsed.SuspendLayout();
            this.bufferedPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sliderBandwidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_BWHelp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_AutoPauseHelp)).BeginInit();
            this.pnlSyncProgress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_SyncPause)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBkpHide)).BeginInit();
            this.bufPanel_PauseStop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBkpPauseRes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBkpstop)).BeginInit();
            this.SuspendLayout();
            // 
            // panelBackupProg
            // 
            this.panelBackupProg.BackColor = System.Drawing.Color.Transparent;
            this.panelBackupProg.Controls.Add(this.flowSchBkpTimeEstimated);
            this.panelBackupProg.Controls.Add(this.flowSchBkpTimeElapsed);
            this.panelBackupProg.Controls.Add(this.lblUserName_frmBkpProgress);
            this.panelBackupProg.Controls.Add(this.bufferedPanel1);
            this.panelBackupProg.Controls.Add(this.lblProgressText);
            this.panelBackupProg.Controls.Add(this.bufPanel_PauseStop);
            this.panelBackupProg.Controls.Add(this.progressBarBkp);
            this.panelBackupProg.Controls.Add(this.lblProgPerc);
            this.panelBackupProg.Controls.Add(this.lblFilePath);
            this.panelBackupProg.Controls.Add(this.lblBkpRestProg);
            this.panelBackupProg.Location = new System.Drawing.Point(4, 19);
            this.panelBackupProg.Name = "panelBackupProg";
            this.panelBackupProg.Size = new System.Drawing.Size(432, 223);
            this.panelBackupProg.TabIndex = 30;
            this.panelBackupProg.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmbkpProgress_MouseDown);
            this.panelBackupProg.MouseHover += new System.EventHandler(this.Panels_MouseHover);
            // 
            // flowSchBkpTimeEstimated
            // 
            this.flowSchBkpTimeEstimated.Controls.Add(this.lblTimeLeft);
            this.flowSchBkpTimeEstimated.Controls.Add(this.lblTimeLeftVal);
            this.flowSchBkpTimeEstimated.Location = new System.Drawing.Point(198, 192);
            this.flowSchBkpTimeEstimated.Name = "flowSchBkpTimeEstimated";
            this.flowSchBkpTimeEstimated.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.flowSchBkpTimeEstimated.Size = new System.Drawing.Size(231, 24);
            this.flowSchBkpTimeEstimated.TabIndex = 58;
            this.flowSchBkpTimeEstimated.Visible = false;
            // 
            // lblTimeLeft
            // 
            this.lblTimeLeft.AutoSize = true;
            this.lblTimeLeft.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTimeLeft.Location = new System.Drawing.Point(3, 5);
            this.lblTimeLeft.Name = "lblTimeLeft";
            this.lblTimeLeft.Size = new System.Drawing.Size(100, 15);
            this.lblTimeLeft.TabIndex = 4;
            this.lblTimeLeft.Text = "Estimated Time: ";
            // 
            // lblTimeLeftVal
            // 
            this.lblTimeLeftVal.AutoSize = true;
            this.lblTimeLeftVal.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTimeLeftVal.Location = new System.Drawing.Point(109, 5);
            this.lblTimeLeftVal.Name = "lblTimeLeftVal";
            this.lblTimeLeftVal.Size = new System.Drawing.Size(55, 15);
            this.lblTimeLeftVal.TabIndex = 56;
            this.lblTimeLeftVal.Text = "00:00:15";
            // 
            // flowSchBkpTimeElapsed
            // 
            this.flowSchBkpTimeElapsed.Controls.Add(this.lblTimeElapsed);
            this.flowSchBkpTimeElapsed.Controls.Add(this.lblTimeElapsedVal);
            this.flowSchBkpTimeElapsed.Location = new System.Drawing.Point(3, 192);
            this.flowSchBkpTimeElapsed.Name = "flowSchBkpTimeElapsed";
            this.flowSchBkpTimeElapsed.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.flowSchBkpTimeElapsed.Size = new System.Drawing.Size(192, 24);
            this.flowSchBkpTimeElapsed.TabIndex = 57;
            this.flowSchBkpTimeElapsed.Visible = false;
            // 
            // lblTimeElapsed
            // 
            this.lblTimeElapsed.AutoSize = true;
            this.lblTimeElapsed.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTimeElapsed.Location = new System.Drawing.Point(3, 5);
            this.lblTimeElapsed.Name = "lblTimeElapsed";
            this.lblTimeElapsed.Size = new System.Drawing.Size(90, 15);
            this.lblTimeElapsed.TabIndex = 3;
            this.lblTimeElapsed.Text = "Time Elapsed: ";
            // 
            // lblTimeElapsedVal
            // 
            this.lblTimeElapsedVal.AutoSize = true;
            this.lblTimeElapsedVal.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblTimeElapsedVal.Location = new System.Drawing.Point(99, 5);
            this.lblTimeElapsedVal.Name = "lblTimeElapsedVal";
            this.lblTimeElapsedVal.Size = new System.Drawing.Size(55, 15);
            this.lblTimeElapsedVal.TabIndex = 55;
            this.lblTimeElapsedVal.Text = "00:00:15";
            // 
            // lblUserName_frmBkpProgress
            // 
            this.lblUserName_frmBkpProgress.AutoSize = true;
            this.lblUserName_frmBkpProgress.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblUserName_frmBkpProgress.Location = new System.Drawing.Point(350, 9);
            this.lblUserName_frmBkpProgress.Name = "lblUserName_frmBkpProgress";
            this.lblUserName_frmBkpProgress.Size = new System.Drawing.Size(65, 15);
            this.lblUserName_frmBkpProgress.TabIndex = 54;
            this.lblUserName_frmBkpProgress.Text = "username";
            this.lblUserName_frmBkpProgress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.lblUserName_frmBkpProgress.Visible = false;
            // 
            // bufferedPanel1
            // 
            this.bufferedPanel1.Controls.Add(this.lblBWUsage);
            this.bufferedPanel1.Controls.Add(this.sliderBandwidth);
            this.bufferedPanel1.Controls.Add(this.lbl_BWPercentage);
            this.bufferedPanel1.Controls.Add(this.pic_BWHelp);
            this.bufferedPanel1.Controls.Add(this.pic_AutoPauseHelp);
            this.bufferedPanel1.Location = new System.Drawing.Point(3, 150);
            this.bufferedPanel1.Name = "bufferedPanel1";
            this.bufferedPanel1.Size = new System.Drawing.Size(426, 39);
            this.bufferedPanel1.TabIndex = 53;
            // 
            // lblBWUsage
            // 
            this.lblBWUsage.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblBWUsage.Location = new System.Drawing.Point(1, 5);
            this.lblBWUsage.Margin = new System.Windows.Forms.Padding(1, 5, 0, 0);
            this.lblBWUsage.MinimumSize = new System.Drawing.Size(108, 0);
            this.lblBWUsage.Name = "lblBWUsage";
            this.lblBWUsage.Size = new System.Drawing.Size(108, 31);
            this.lblBWUsage.TabIndex = 54;
            this.lblBWUsage.Text = "Bandwidth Usage:";
            this.lblBWUsage.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // sliderBandwidth
            // 
            this.sliderBandwidth.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sliderBandwidth.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(233)))), ((int)(((byte)(242)))));
            this.sliderBandwidth.Location = new System.Drawing.Point(109, 3);
            this.sliderBandwidth.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.sliderBandwidth.Maximum = 100;
            this.sliderBandwidth.Minimum = 1;
            this.sliderBandwidth.MinimumSize = new System.Drawing.Size(0, 21);
            this.sliderBandwidth.Name = "sliderBandwidth";
            this.sliderBandwidth.Size = new System.Drawing.Size(221, 30);
            this.sliderBandwidth.TabIndex = 56;
            this.sliderBandwidth.TickStyle = System.Windows.Forms.TickStyle.None;
            this.sliderBandwidth.Value = 100;
            this.sliderBandwidth.Scroll += new System.EventHandler(this.sliderBandwidth_Scroll);
            this.sliderBandwidth.ValueChanged += new System.EventHandler(this.sliderBandwidth_ValueChanged);
            // 
            // pic_BWHelp
            // 
            this.pic_BWHelp.Image = Properties.Resources.ide_help12_1;
            this.pic_BWHelp.Location = new System.Drawing.Point(372, 7);
            this.pic_BWHelp.Margin = new System.Windows.Forms.Padding(3, 7, 3, 3);
            this.pic_BWHelp.Name = "pic_BWHelp";
            this.pic_BWHelp.Size = new System.Drawing.Size(12, 12);
            this.pic_BWHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pic_BWHelp.TabIndex = 58;
            this.pic_BWHelp.TabStop = false;
            this.pic_BWHelp.Click += new System.EventHandler(this.pic_BWHelp_Click);
            // 
            // lbl_BWPercentage
            // 
            this.lbl_BWPercentage.AutoSize = true;
            this.lbl_BWPercentage.Location = new System.Drawing.Point(330, 5);
            this.lbl_BWPercentage.Margin = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lbl_BWPercentage.Name = "lbl_BWPercentage";
            this.lbl_BWPercentage.Size = new System.Drawing.Size(39, 15);
            this.lbl_BWPercentage.TabIndex = 55;
            this.lbl_BWPercentage.Text = "100%";
            // 
            // pic_AutoPauseHelp
            // 
            this.pic_AutoPauseHelp.Image = Properties.Resources.ide_ico_alert12;
            this.pic_AutoPauseHelp.Location = new System.Drawing.Point(390, 7);
            this.pic_AutoPauseHelp.Margin = new System.Windows.Forms.Padding(3, 7, 3, 3);
            this.pic_AutoPauseHelp.Name = "pic_AutoPauseHelp";
            this.pic_AutoPauseHelp.Size = new System.Drawing.Size(12, 12);
            this.pic_AutoPauseHelp.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pic_AutoPauseHelp.TabIndex = 59;
            this.pic_AutoPauseHelp.TabStop = false;
            this.pic_AutoPauseHelp.Visible = false;
            this.pic_AutoPauseHelp.Click += new System.EventHandler(this.pic_AutoPauseHelp_Click);
            // 
            // lblProgressText
            // 
            this.lblProgressText.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblProgressText.Location = new System.Drawing.Point(53, 130);
            this.lblProgressText.Name = "lblProgressText";
            this.lblProgressText.Size = new System.Drawing.Size(301, 17);
            this.lblProgressText.TabIndex = 14;
            this.lblProgressText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // progressBarBkp
            // 
            this.progressBarBkp.BackColor = System.Drawing.Color.Transparent;
            this.progressBarBkp.Font = new System.Drawing.Font("Arial", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.progressBarBkp.Location = new System.Drawing.Point(53, 101);
            this.progressBarBkp.Name = "progressBarBkp";
            this.progressBarBkp.ProgressTextLocation = new System.Drawing.Point(0, 0);
            this.progressBarBkp.RedEnd = false;
            this.progressBarBkp.Size = new System.Drawing.Size(301, 19);
            this.progressBarBkp.TabIndex = 10;
            // 
            // lblProgPerc
            // 
            this.lblProgPerc.AutoSize = true;
            this.lblProgPerc.Font = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblProgPerc.Location = new System.Drawing.Point(15, 102);
            this.lblProgPerc.Name = "lblProgPerc";
            this.lblProgPerc.Size = new System.Drawing.Size(30, 16);
            this.lblProgPerc.TabIndex = 2;
            this.lblProgPerc.Text = "0 %";
            this.lblProgPerc.Visible = false;
            // 
            // lblFilePath
            // 
            this.lblFilePath.BackColor = System.Drawing.Color.Transparent;
            this.lblFilePath.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFilePath.Location = new System.Drawing.Point(19, 41);
            this.lblFilePath.Name = "lblFilePath";
            this.lblFilePath.Size = new System.Drawing.Size(394, 45);
            this.lblFilePath.TabIndex = 1;
            // 
            // lblBkpRestProg
            // 
            this.lblBkpRestProg.AutoSize = true;
            this.lblBkpRestProg.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblBkpRestProg.Location = new System.Drawing.Point(13, 9);
            this.lblBkpRestProg.Name = "lblBkpRestProg";
            this.lblBkpRestProg.Size = new System.Drawing.Size(147, 15);
            this.lblBkpRestProg.TabIndex = 0;
            this.lblBkpRestProg.Text = "BriveDor - Backup progress";
            // 
            // timer_BkpProgress
            // 
            this.timer_BkpProgress.Interval = 1000;
            this.timer_BkpProgress.Tick += new System.EventHandler(this.timer_BkpProgress_Tick);
            // 
            // toolTips
            // 
            this.toolTips.ShowAlways = true;
            // 
            // pnlSyncProgress
            // 
            this.pnlSyncProgress.BackColor = System.Drawing.Color.Transparent;
            this.pnlSyncProgress.Controls.Add(this.pic_SyncPause);
            this.pnlSyncProgress.Controls.Add(this.lblSyncProgress);
            this.pnlSyncProgress.Controls.Add(this.lblSyncStatus);
            this.pnlSyncProgress.Location = new System.Drawing.Point(4, 247);
            this.pnlSyncProgress.Name = "pnlSyncProgress";
            this.pnlSyncProgress.Size = new System.Drawing.Size(432, 78);
            this.pnlSyncProgress.TabIndex = 31;
            this.pnlSyncProgress.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlSyncProgress_Paint);
            this.pnlSyncProgress.MouseHover += new System.EventHandler(this.Panels_MouseHover);
            // 
            // pic_SyncPause
            // 
            this.pic_SyncPause.Image = Properties.Resources.ide_main_ico_pause;
            this.pic_SyncPause.Location = new System.Drawing.Point(96, 22);
            this.pic_SyncPause.Name = "pic_SyncPause";
            this.pic_SyncPause.Size = new System.Drawing.Size(18, 18);
            this.pic_SyncPause.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pic_SyncPause.TabIndex = 14;
            this.pic_SyncPause.TabStop = false;
            this.pic_SyncPause.Click += new System.EventHandler(this.pic_SyncPause_Click);
            this.pic_SyncPause.MouseHover += new System.EventHandler(this.pic_SyncPause_MouseHover);
            // 
            // lblSyncProgress
            // 
            this.lblSyncProgress.AutoSize = true;
            this.lblSyncProgress.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSyncProgress.Location = new System.Drawing.Point(13, 47);
            this.lblSyncProgress.Name = "lblSyncProgress";
            this.lblSyncProgress.Size = new System.Drawing.Size(124, 15);
            this.lblSyncProgress.TabIndex = 4;
            this.lblSyncProgress.Text = "All files are up to date";
            // 
            // lblSyncStatus
            // 
            this.lblSyncStatus.AutoSize = true;
            this.lblSyncStatus.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.lblSyncStatus.Location = new System.Drawing.Point(13, 24);
            this.lblSyncStatus.Name = "lblSyncStatus";
            this.lblSyncStatus.Size = new System.Drawing.Size(74, 15);
            this.lblSyncStatus.TabIndex = 1;
            this.lblSyncStatus.Text = "Sync status";
            // 
            // pictBkpHide
            // 
            this.pictBkpHide.BackColor = System.Drawing.Color.Transparent;
            this.pictBkpHide.Image = Properties.Resources.ide_pic_Close;
            this.pictBkpHide.Location = new System.Drawing.Point(425, 4);
            this.pictBkpHide.Name = "pictBkpHide";
            this.pictBkpHide.Size = new System.Drawing.Size(9, 10);
            this.pictBkpHide.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictBkpHide.TabIndex = 32;
            this.pictBkpHide.TabStop = false;
            this.pictBkpHide.Click += new System.EventHandler(this.pictBkpHide_Click);
            // 
            // bufPanel_PauseStop
            // 
            this.bufPanel_PauseStop.BackColor = System.Drawing.Color.Transparent;
            this.bufPanel_PauseStop.Controls.Add(this.pictBkpPauseRes);
            this.bufPanel_PauseStop.Controls.Add(this.pictBkpstop);
            this.bufPanel_PauseStop.Location = new System.Drawing.Point(362, 95);
            this.bufPanel_PauseStop.Name = "bufPanel_PauseStop";
            this.bufPanel_PauseStop.Size = new System.Drawing.Size(52, 28);
            this.bufPanel_PauseStop.TabIndex = 13;
            // 
            // pictBkpPauseRes
            // 
            this.pictBkpPauseRes.Image = Properties.Resources.ide_main_ico_pause;
            this.pictBkpPauseRes.Location = new System.Drawing.Point(4, 5);
            this.pictBkpPauseRes.Name = "pictBkpPauseRes";
            this.pictBkpPauseRes.Size = new System.Drawing.Size(18, 18);
            this.pictBkpPauseRes.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictBkpPauseRes.TabIndex = 13;
            this.pictBkpPauseRes.TabStop = false;
            this.pictBkpPauseRes.Click += new System.EventHandler(this.pictBkpPauseRes_Click);
            this.pictBkpPauseRes.MouseLeave += new System.EventHandler(this.pictBkpPauseRes_MouseLeave);
            this.pictBkpPauseRes.MouseHover += new System.EventHandler(this.pictBkpPauseRes_MouseHover);
            // 
            // pictBkpstop
            // 
            this.pictBkpstop.Image = Properties.Resources.ide_main_ico_stop;
            this.pictBkpstop.Location = new System.Drawing.Point(28, 5);
            this.pictBkpstop.Name = "pictBkpstop";
            this.pictBkpstop.Size = new System.Drawing.Size(18, 18);
            this.pictBkpstop.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictBkpstop.TabIndex = 14;
            this.pictBkpstop.TabStop = false;
            this.pictBkpstop.Click += new System.EventHandler(this.pictBkpstop_Click);
            this.pictBkpstop.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictBkpstop_MouseDown);
            this.pictBkpstop.MouseLeave += new System.EventHandler(this.pictBkpstop_MouseLeave);
            this.pictBkpstop.MouseHover += new System.EventHandler(this.pictBkpstop_MouseHover);
            this.pictBkpstop.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictBkpstop_MouseUp);
            // 
            // frmbkpProgress
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(439, 331);
            this.ControlBox = false;
            this.Controls.Add(this.pictBkpHide);
            this.Controls.Add(this.pnlSyncProgress);
            this.Controls.Add(this.panelBackupProg);
            this.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmbkpProgress";
            this.ShowInTaskbar = false;
            this.Text = "Backup - Progress";
            this.Load += new System.EventHandler(this.frmbkpProgress_Load);
            this.VisibleChanged += new System.EventHandler(this.frmbkpProgress_VisibleChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.frmbkpProgress_MouseDown);
            this.panelBackupProg.ResumeLayout(false);
            this.panelBackupProg.PerformLayout();
            this.flowSchBkpTimeEstimated.ResumeLayout(false);
            this.flowSchBkpTimeEstimated.PerformLayout();
            this.flowSchBkpTimeElapsed.ResumeLayout(false);
            this.flowSchBkpTimeElapsed.PerformLayout();
            this.bufferedPanel1.ResumeLayout(false);
            this.bufferedPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sliderBandwidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_BWHelp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pic_AutoPauseHelp)).EndInit();
            this.pnlSyncProgress.ResumeLayout(false);
            this.pnlSyncProgress.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_SyncPause)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBkpHide)).EndInit();
            this.bufPanel_PauseStop.ResumeLayout(false);
            this.bufPanel_PauseStop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictBkpPauseRes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictBkpstop)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }// end of the class
}// end of the NameSpace
