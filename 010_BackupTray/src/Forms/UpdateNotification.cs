/*
 * Shows a borderless update prompt in the lower right of the primary screen, where the user can
 * put off the next reminder or download and run the new installer. The constructor builds the
 * download link, localizes the text, resolves local paths and fills the reminder choices. Showing
 * the form records tomorrow as the next reminder date, and Close or Update Now replace that date
 * when a longer delay is chosen. Update Now downloads with a WebClient into a writable temporary
 * folder and passes the target path as user state, so the completion handler can launch that file
 * silently and close the form. Stop, Yes and No swap between the progress and confirmation panels
 * and cancel the download while it is still running.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using IDComponent.Utility;
using System.IO;
using System.Runtime.InteropServices;
using BackupTray.Properties;
using IDComponent.AppResource;
using System.Net;
using System.Xml.XPath;
using UserControls;
using System.Net.Security;
using System.Web.Hosting;
using System.Diagnostics;
using System.Drawing;
using UserControls.Utility;
using IDComponent;

namespace BackupTray.Forms
{
    public partial class UpdateNotification : Form
    {
        #region Variables

        /// <summary>
        /// The message and hit-test codes sent by UpdateNotification_MouseDown make a press
        /// anywhere on the form count as a press on a title bar.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        /// <summary>
        /// The form has no border, so these two calls give the user the only way to drag it.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        [DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        public static extern bool ReleaseCapture();

        /// <summary>
        /// Created in the constructor once LOCALPATH and FILEPATHNAME are resolved; every trace and
        /// profile write goes through it.
        /// </summary>
        Util objUtil = null;
        /// <summary>
        /// Stays null until Update Now is clicked, so the close, Stop and Yes handlers check it for
        /// null before asking IsBusy.
        /// </summary>
        WebClient webClient = null;
        /// <summary>
        /// LOCALPATH and FILEPATHNAME are filled by GetLocalandAppDataPath, and FILEPATHNAME is
        /// also passed to the installer as its /dir argument.
        /// </summary>
        string LOCALPATH = string.Empty;
        string FILEPATHNAME = string.Empty;
        string IBCOMMON = string.Empty;
        string IBWINIDRIVEINI = string.Empty;
        string ELMERAIDRIVE = string.Empty;
        /// <summary>
        /// Maps a day count (the combo's ValueMember) to its localized label (the DisplayMember);
        /// SaveAutoUpdateFrequency reads the key back as an int.
        /// </summary>
        Dictionary<int, string> dictAutoUpdateFrequencyItems = null;
        string strUpdateLink = string.Empty;
        string strTempFile = string.Empty;
        #endregion

        public string strSetupName { get; set; }

        #region Functions
        public UpdateNotification(string sVersionNumber, string sSetupName)
        {
            InitializeComponent();
            strSetupName = sSetupName;
            // strSetupName must be assigned first, because GetUpdateLink appends it to the
            // co-brand link.
            strUpdateLink = GetUpdateLink();
            string strBrivedorForWindows = Util.ProductName.Trim();

            LocalizationUtility.RenderControls(this);
            if (Util.IsCoBrandProduct)
            {
                lblBriveDorWin.Text = string.Format("{0} " + LocalizationUtility.GetLocalizedMessage("LBLIDRIVEWIN"), strBrivedorForWindows);
                lblBriveDorWin.Left = pnl_AutoUpdate.Left;
                pict_Logo.Hide();
            }
            else
            {
                pict_Logo.Image = Resources.preference_logo;
                lblBriveDorWin.Text = " " + LocalizationUtility.GetLocalizedMessage("LBLIDRIVEWIN");
                lblBriveDorWin.Left = pict_Logo.Right + 5;
            }
            lblMessage_UPD.Text = string.Format(LocalizationUtility.GetLocalizedMessage("LBLMESSAGE_UPD"), strBrivedorForWindows);
            // LoadAutoUpdateFrequencyComboItems later replaces the designer items with a bound
            // data source, and its first entry (key 1) becomes the selection.
            cmbRemindMeFreq.Text = cmbRemindMeFreq.Items[0].ToString();

            FileReadWrite fileTemp = new FileReadWrite();
            fileTemp.GetLocalandAppDataPath(ref LOCALPATH, ref FILEPATHNAME);
            // When no local path is returned, the executable's folder is used. The trailing
            // backslash matters because the Shown handler appends IBCOMMON directly to LOCALPATH.
            if (LOCALPATH == "")
            {
                LOCALPATH = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + @"\";
            }

            IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            objUtil = new Util(LOCALPATH, FILEPATHNAME);

            this.Icon = Resources.form_icon;
            // Anchors the form 10 px in from the right and bottom edges of the working area; for
            // example, a right edge of 1920 and a width of 453 give Left = 1457.
            Left = Screen.PrimaryScreen.WorkingArea.Right - Width - 10;
            Top = Screen.PrimaryScreen.WorkingArea.Bottom - Height - 10;
            LoadAutoUpdateFrequencyComboItems();
        }

        /// <summary>
        /// Load the AutoUpdateFrequencyComboItems
        /// </summary>
        private void LoadAutoUpdateFrequencyComboItems()
        {
            dictAutoUpdateFrequencyItems = new Dictionary<int, string>();
            string strCmbDaysMultiple = LocalizationUtility.GetLocalizationString("CMB_AUTOUPDATE_FREQ_DAYS");

            dictAutoUpdateFrequencyItems.Add(1, string.Format(LocalizationUtility.GetLocalizationString("CMB_AUTOUPDATE_FREQ_DAY"), 1));
            dictAutoUpdateFrequencyItems.Add(2, string.Format(strCmbDaysMultiple, 2));
            dictAutoUpdateFrequencyItems.Add(4, string.Format(strCmbDaysMultiple, 4));
            dictAutoUpdateFrequencyItems.Add(5, string.Format(strCmbDaysMultiple, 5));
            dictAutoUpdateFrequencyItems.Add(10, string.Format(strCmbDaysMultiple, 10));
            dictAutoUpdateFrequencyItems.Add(15, string.Format(strCmbDaysMultiple, 15));

            cmbRemindMeFreq.DataSource = new BindingSource(dictAutoUpdateFrequencyItems, null);
            cmbRemindMeFreq.DisplayMember = "Value";
            cmbRemindMeFreq.ValueMember = "Key";
        }

        /// <summary>
        /// Runs when DownloadFileAsync finishes. A cancelled download returns silently, because
        /// whoever called CancelAsync closes the form. An error leaves the form open with a failure
        /// message and the percentage hidden. On success, e.UserState holds the full downloaded
        /// path set in btnInstallUpdate_Click.
        /// </summary>
        void webClient_DownloadFileCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            string argument = "/silent /dir=\"" + FILEPATHNAME + "\" autoupdate";
            try
            {
                if (e.Cancelled)
                {
                    return;
                }
                if (e.Error != null)
                {
                    objUtil.Write_Trace("Auto Update : " + e.Error);
                    lblDownloading.Text = LocalizationUtility.GetLocalizedMessage("MSG_UPDATE_DOWNLOAD_FAILED");
                    lblDownloadPerc.Visible = false;
                    return;
                }
                if (e.UserState != null && !String.IsNullOrEmpty(e.UserState.ToString()))
                {
                    strTempFile = e.UserState.ToString();
                    // Starts the downloaded installer with a hidden window and the silent,
                    // directory and autoupdate arguments built above.
                    Process myProcess = new Process();
                    ProcessStartInfo myProcessStartInfo = new ProcessStartInfo();
                    myProcessStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                    myProcessStartInfo.FileName = e.UserState.ToString();
                    myProcessStartInfo.Arguments = argument;
                    myProcess.StartInfo = myProcessStartInfo;
                    try
                    {
                        myProcess.Start();
                    }
                    catch (Exception ex)
                    {
                        objUtil.Write_Trace("webClient_DownloadFileCompleted Process start: " + ex.Message);
                    }
                    // The form closes whether or not the process started; a start failure is only
                    // traced.
                    this.Close();
                }
            }
            catch (Exception Ex)
            {
                objUtil.Write_Trace("webClient_DownloadFileCompleted: " + Ex.Message);
            }
        }

        /// <summary>
        /// This method the find update download url-link
        /// </summary>
        /// <returns>url-link</returns>
        string GetUpdateLink()
        {
            string strUrlToCheckUpdate = ResourceDictionary.Resources.GetResource("CheckForUpdateLink");
            string strAppName = ResourceDictionary.Resources.GetResource("SAppName");

            if (Util.IsCoBrandProduct)
            {
                strAppName = Util.ProductName.Replace(" ", "");
            }

            try
            {
                if (!string.IsNullOrEmpty(strUrlToCheckUpdate) && !string.IsNullOrEmpty(strAppName))
                {
                    bool bIsCustomBuildSetup = Util.IsCustomBuildSetup;
                    if (strAppName.ToLowerInvariant() == "idriveforwinevs")
                    {
                        strUrlToCheckUpdate = string.Format(strUrlToCheckUpdate, "BriveDorWin");
                    }
                    else if (strAppName.ToLowerInvariant() == "braberix")
                    {
                        if (bIsCustomBuildSetup)
                        {
                            strUrlToCheckUpdate = ResourceDictionary.Resources.GetResource("CheckForUpdateLinkCustom");
                        }
                        else
                        {
                            strUrlToCheckUpdate = string.Format(strUrlToCheckUpdate, "ElmeRa"); // For ElmeRaWindows
                        }
                    }
                    else if (strAppName.ToLowerInvariant() == "idriveexpresswin")
                    {
                        strUrlToCheckUpdate = string.Format(strUrlToCheckUpdate, "BriveDorExpress");
                    }
                    else
                    {
                        strUrlToCheckUpdate = string.Format(strUrlToCheckUpdate, strAppName); // For BriveDor By Account Cobrand
                    }
                    if (Util.IsCoBrandProduct && ResourceDictionary.Resources.GetResource("CheckForUpdateLinkCoBrand").Length > 0)
                    {
                        strUrlToCheckUpdate = ResourceDictionary.Resources.GetResource("CheckForUpdateLinkCoBrand") + strSetupName;
                    }
                }
            }
            catch (Exception)
            {
            }

            return strUrlToCheckUpdate;
        }
        #endregion

        #region Events
        private void UpdateNotification_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Releasing mouse capture and sending WM_NCLBUTTONDOWN/HT_CAPTION hands the drag
                // to Windows, which moves the form as if its caption were held.
                UpdateNotification.ReleaseCapture();
                UpdateNotification.SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
            catch
            {
            }
        }

        private void pic_Close_Click(object sender, EventArgs e)
        {
            try
            {
                // While a download is running, the user must confirm. Answering No keeps the form
                // open, and answering Yes cancels the transfer before closing.
                if (webClient != null && webClient.IsBusy)
                {
                    if (MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_PROD_UPDATE_UNDERWAY"), Util.ProductName), MessageBoxFormButtons.YesNo) == DialogResult.No)
                    {
                        return;
                    }
                    else
                    {
                        webClient.CancelAsync();
                    }
                }
                this.Close();
            }
            catch
            {
            }
        }

        private void btnInstallUpdate_Click(object sender, EventArgs e)
        {
            try
            {
                // Saves the chosen reminder delay first, so it is kept even if the download later
                // fails or is stopped.
                SaveAutoUpdateFrequency();
                flowUpdateCloseBtn.Visible = false;
                pnlRemindMe.Hide();
                // Centers the progress row horizontally in the update panel on the reminder row's
                // line; a 414 px panel and a 188 px row give x = 113.
                pnlProgress.Location = new System.Drawing.Point((pnl_AutoUpdate.Width - pnlProgress.Width) / 2, pnlRemindMe.Top);
                pnlProgress.Show();
                // Stops the automatic close timer so the form cannot close mid-download.
                timer_CloseForm.Enabled = false;
                webClient = new WebClient();
                webClient.DownloadFileCompleted += new System.ComponentModel.AsyncCompletedEventHandler(webClient_DownloadFileCompleted);
                webClient.DownloadProgressChanged += new System.Net.DownloadProgressChangedEventHandler(webClient_DownloadProgressChanged);

                // The local file name is the text after the last slash of the link computed in the
                // constructor; a link ending in /Setup.exe gives Setup.exe.
                String sTempPathFile = strUpdateLink.Substring(strUpdateLink.LastIndexOf("/") + 1);
                // Reads the machine-level temp variable. When it is set, the download goes into an
                // ELMERAIDRIVE subfolder of it.
                String sPath = Environment.GetEnvironmentVariable("temp", EnvironmentVariableTarget.Machine);
                if (!string.IsNullOrEmpty(sPath))
                {
                    sPath = sPath + "\\" + ELMERAIDRIVE;

                }
                objUtil.Write_Trace("[TEMPPATH] Before downloading temppath : " + sPath);

                // If the file cannot be written there, it falls back to
                // LOCALPATH\IBCOMMON\ELMERAIDRIVE. If that folder is not writable either, the form
                // closes without downloading.
                if (!objUtil.ChkforWriteAccess_File(sPath + "\\" + sTempPathFile, Encoding.ASCII))
                {
                    sPath = sPath = LOCALPATH + "\\" + IBCOMMON + "\\" + ELMERAIDRIVE;
                    objUtil.Write_Trace("[TEMPPATH] Before downloading temppath, temppath is changed, new one is : " + sPath);
                    if (!objUtil.ChkforWriteAccess_Folder(sPath))
                    {
                        objUtil.Write_Trace("btnInstallUpdate_Click Access: " + sPath);
                        this.Close();
                        return;
                    }
                }

                string strDownloadLink = GetUpdateLink();
                // Removes any earlier copy at the target path before downloading.
                if (File.Exists(string.Format("{0}\\{1}", sPath, sTempPathFile)))
                {
                    File.Delete(string.Format("{0}\\{1}", sPath, sTempPathFile));
                }
                // The same full path is passed as both destination and user state, so the
                // completion handler knows which file to run.
                webClient.DownloadFileAsync(new Uri(strDownloadLink), string.Format("{0}\\{1}", sPath, sTempPathFile), string.Format("{0}\\{1}", sPath, sTempPathFile));
            }
            catch (Exception Exp)
            {
                objUtil.Write_Trace("btnInstallUpdate_Click: " + Exp.Message);
            }
        }

        void webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            try
            {
                // Shows the WebClient's whole-number percentage, e.g. 42 becomes "42%".
                lblDownloadPerc.Text = e.ProgressPercentage + "%";
            }
            catch { }
        }

        private void UpdateNotification_Shown(object sender, EventArgs e)
        {
            try
            {
                // Each time the prompt is shown, the next reminder defaults to one day later. The
                // date is written as dd-MM-yyyy, so the fifth of a month appears as 05.
                DateTime datTomorrowDate = DateTime.Now.AddDays(1);
                objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "AutoUpdateDate", datTomorrowDate.ToString("dd-MM-yyyy").Trim());
            }
            catch { }
        }

        /// <summary>
        /// The designer enables this timer at start with a 36,000,000 ms interval (ten hours), so
        /// an ignored prompt closes itself; Update Now disables it.
        /// </summary>
        private void timer_CloseForm_Tick(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch { }
        }

        /// <summary>
        /// Draws a filled outline with rounded corners. The bounds are first shrunk by the pen
        /// width, rounded up, so the stroke stays inside them. CornerRadius is used as the width
        /// and height of each corner arc's box. The four arcs run clockwise from the top-left
        /// corner (starting at 180, 270, 0 and 90 degrees) and CloseAllFigures joins them. Any
        /// drawing exception is swallowed.
        /// </summary>
        private void DrawRoundedRectangle(Graphics gfx, Rectangle Bounds, int CornerRadius, Pen DrawPen, Color FillColor)
        {
            try
            {
                int strokeOffset = Convert.ToInt32(Math.Ceiling(DrawPen.Width));
                Bounds = Rectangle.Inflate(Bounds, -strokeOffset, -strokeOffset);
                DrawPen.EndCap = DrawPen.StartCap = System.Drawing.Drawing2D.LineCap.Flat;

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
            catch
            {
            }
        }

        private void pnl_AutoUpdate_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Pen p = new Pen(Color.FromArgb(197, 212, 221));
            p.Dispose();
            // With a 1 px pen, the rectangle (-1, -1, W + 1, H + 1) shrinks to (0, 0, W - 1, H -
            // 1), so the border sits exactly on the panel's outermost pixels.
            Rectangle rtg = new Rectangle(-1, -1, pnl_AutoUpdate.Width + 1, pnl_AutoUpdate.Height + 1);
            p = new Pen(Color.FromArgb(132, 190, 231));
            DrawRoundedRectangle(g, rtg, 1, p, Color.Transparent);
            p.Dispose();
        }

        private void UpdateNotification_Paint(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;

            Pen pPrimary = new Pen(Color.FromArgb(197, 212, 221));
            pPrimary.Dispose();

            //Drawing Rectangle
            Rectangle rtg = new Rectangle(-1, -1, this.Width + 1, this.Height + 1);
            Pen pSecondary = new Pen(Color.FromArgb(132, 190, 231));
            DrawRoundedRectangle(g, rtg, 1, pSecondary, System.Drawing.Color.Transparent);
            pSecondary.Dispose();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            SaveAutoUpdateFrequency();
            this.Close();
        }

        /// <summary>
        /// Writes the next reminder date as now plus the selected day count, e.g. 5 days ahead for
        /// "5 days". The 1-day choice writes nothing, because the Shown handler has already stored
        /// tomorrow. A failed cast or write is ignored.
        /// </summary>
        private void SaveAutoUpdateFrequency()
        {
            try
            {
                int iDaysToUpdate = (int)cmbRemindMeFreq.SelectedValue;
                if (iDaysToUpdate != 1)
                {
                    DateTime datTomorrowDate = DateTime.Now.AddDays(iDaysToUpdate);
                    objUtil.WriteUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "AutoUpdateDate", datTomorrowDate.ToString("dd-MM-yyyy").Trim());
                }
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Stop does not cancel right away. While the download runs, it puts the confirmation panel
        /// where the progress row was; if nothing is downloading, it just closes the form.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (webClient != null && webClient.IsBusy)
                {
                    pnlStopMsg.Location = pnlProgress.Location;
                    pnlProgress.Hide();
                    pnlStopMsg.Show();
                }
                else
                {
                    Close();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Confirms the stop: a busy download is cancelled, so its completion handler returns on
        /// the Cancelled flag, and then the form closes.
        /// </summary>
        private void btnYes_Click(object sender, EventArgs e)
        {
            if (webClient != null && webClient.IsBusy)
            {
                webClient.CancelAsync();
            }
            Close();
        }

        /// <summary>
        /// Declines the stop and brings the progress row back while the download continues.
        /// </summary>
        private void btnNo_Click(object sender, EventArgs e)
        {
            pnlProgress.Show();
            pnlStopMsg.Hide();
        }
    }
}
