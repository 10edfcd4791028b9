/*
 * Builds a borderless popup, placed near the bottom-right of the primary screen's working area,
 * that shows backup or restore counts, storage quota, error text, schedule status and a sync
 * progress strip. Settings come from objUtil.ReadUserProfile, which reads a shared profile file
 * under LOCALPATH + IBCOMMON and a per-user file in a subfolder named after strUserName. A caller
 * sets the user with SetUserName and then calls InitialPanelSettings with "errornotification",
 * "desktopnotification" or "status"; that method picks the visible panels, stacks them downward
 * from the logo and sizes the form to the last one. SetErrorMessage fills the error text, and the
 * ProgressType setter, also run from VisibleChanged, decides whether the sync strip is added
 * below. InitialPanelSettings, Load and the ProgressType setter finish by pinning the form 10
 * pixels in from the working area's right and bottom edges.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace BackupTray
{
    /// <summary>
    /// Desktop notification popup shown from the tray
    /// </summary>
    public partial class DesktopNotify : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set by InitialPanelSettings from CheckforMobileOnlyAcc. DesktopNotify_Load reads it to
        /// skip GetQuotaValue, but if the form loads before InitialPanelSettings has run, it is
        /// still false at that point.
        /// </summary>
        private bool bIsMobileOnlyAcc;
        /// <summary>
        /// Sending WM_NCLBUTTONDOWN with HT_CAPTION right after ReleaseCapture makes Windows treat
        /// a press on the form body or the user name label as a press on a title bar. This starts a
        /// normal window drag, so the borderless form can still be moved.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;
        public const int WM_SCH = 0x5ABC;

        /// <summary>
        /// Replaced by a fresh Util in ChangeDisplayTextToRestore, DesktopNotify_Load,
        /// GetQuotaValue and lblMore_Click, while InitialPanelSettings creates one only when none
        /// exists yet. The catch blocks log through this field.
        /// </summary>
        private IDComponent.Utility.Util objUtil;
        /// <summary>
        /// LOCALPATH and FILEPATHNAME are filled by reference from
        /// FileReadWrite.GetLocalandAppDataPath. When LOCALPATH comes back empty, several methods
        /// fall back to the executable's folder plus a trailing separator. Every profile path below
        /// is built as LOCALPATH + IBCOMMON + separator, with the per-user reads adding strUserName
        /// + separator.
        /// </summary>
        private string LOCALPATH = "";
        private string FILEPATHNAME = "";
        /// <summary>
        /// IBCOMMON is used as a folder name under LOCALPATH. IBWINSERVERINI is the file name for
        /// per-user reads and IBWINIDRIVEINI the file name for shared reads. ELMERAIDRIVE is passed
        /// as the third ReadUserProfile argument, where the sync lookups pass "Sync" instead. All
        /// four are loaded from the resource dictionary in the constructor.
        /// </summary>
        private string IBCOMMON = "";
        private string IBWINSERVERINI = "";
        private string IBWINIDRIVEINI = "";
        private string ELMERAIDRIVE = "";
        /// <summary>
        /// File name of the GUI executable, taken from the "GUI_EXE_NAME" resource.
        /// lnklbl_Sch_LinkClicked joins it to FILEPATHNAME and also checks it with IsExeRunning.
        /// </summary>
        private string BRIVEDOR_GUI_EXE_NAME = string.Empty;

        /// <summary>
        /// Set only by SetUserName. Until then it is empty, so the per-user profile path collapses
        /// to LOCALPATH + IBCOMMON followed by two separators.
        /// </summary>
        private string strUserName = "";
        public string g_strWinType = "";
        /// <summary>
        /// Both flags are read by OnPaintBackground. The divider under the logo is drawn only while
        /// both are false. InitialPanelSettings sets them as it shows or hides the upgrade panel.
        /// </summary>
        bool g_bQuotaExceed;
        bool g_bShowUpgrade;
        /// <summary>
        /// Holds used bytes times 100, as computed by the latest GetQuotaValue call. The
        /// "desktopnotification" case shows the quota label again only when this is above zero, so
        /// zero means no usage figure was known.
        /// </summary>
        double dTempUQValue = 0;

        //Vernier
        private ProgressType m_progressType;
        private System.Resources.ResourceManager resourceManager = Properties.Resources.ResourceManager;
        /// <summary>
        /// Taken with Monitor.TryEnter in UpgradeAccount, so a click that arrives while an upgrade
        /// call is running, or within the second after it, is dropped rather than queued.
        /// </summary>
        private object lockUpgradeButton = new object();
        //Constructor
        public DesktopNotify()
        {
            try
            {
                // Must run first because every later line touches designer-created controls.
                // Localization runs last, once all control texts exist to be replaced.
                InitializeComponent();
                // Replaces the icon loaded from the designer's resource file with the one from the
                // project resources.
                this.Icon = Properties.Resources.form_icon;
                // These resource keys must be loaded before any profile read, because every
                // ReadUserProfile path and file argument is built from them.
                IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
                IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
                ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
                IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
                BRIVEDOR_GUI_EXE_NAME = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("GUI_EXE_NAME");
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                //Double Buffer the Form
                this.DoubleBuffered = true;

                //, enable resizing refreshes the client area of the form by invalidating it		
                //Need to set this one to be able to paint the background in OnPaintBackground method
                this.SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
                //OptimizedDoubleBuffer -> if true paint to off-screen bitmap, not actual form first and then to actual form (interacting with the user)
                this.SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
                //default true for AllPaintingInWmPaint
                this.SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.SupportsTransparentBackColor | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint, true);

                // Applies localized texts to the form's controls after styles are set. Later
                // methods still overwrite individual label texts with their own
                // GetLocalizedMessage calls.
                UserControls.Utility.LocalizationUtility.RenderControls(this);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Tray - Error in DesktopNotify, Reason: " + ex.ToString());
            }



        }



        /// <summary>
        /// Draws the 1-pixel green outline around the sync strip. The fill colour is Transparent,
        /// so the panel's BackColor shows through.
        /// </summary>
        private void pnlSyncProgress_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            try
            {
                System.Drawing.Graphics g = e.Graphics;
                // The rectangle starts one pixel outside the panel and is one pixel wider and
                // taller. DrawRoundedRectangle then shrinks it by the pen width of 1. For a 418×61
                // panel, (-1,-1,419,62) becomes (0,0,417,60), so the outline sits exactly on the
                // panel's last row and column of pixels.
                System.Drawing.Rectangle r = new Rectangle(-1, -1, pnlSyncProgress.Width + 1, pnlSyncProgress.Height + 1);
                System.Drawing.Pen bp1 = new System.Drawing.Pen(System.Drawing.Color.FromArgb(148, 196, 191));
                DrawRoundedRectangle(g, r, 1, bp1, Color.Transparent);
                bp1.Dispose();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DesktopNotify.pnlSyncProgress_Paint: " + ex.Message);
            }

        }


        //Set the User
        public void SetUserName(string strUsrName)
        {
            // Stores the name used for per-user profile paths and shows it in lblUnameTitle.
            // InitialPanelSettings reads that label for the mobile-only and backup-set checks, and
            // UpgradeAccount reads it as the account to upgrade, so this call should come before
            // either.
            try
            {
                strUserName = strUsrName;
                lblUnameTitle.Text = strUsrName;
                // Hides the re-activate link, so a cancelled-account notice shown earlier does not
                // stay visible until the next layout decides otherwise.
                lnklbl_Reactivate_DNFrm.Visible = false;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DesktopNotify.SetUserName: " + ex.Message);
            }
        }
        // Change Text to Restore
        public void ChangeDisplayTextToRestore()
        {
            // Rebuilds objUtil and sets the caption labels for the current job type. Restore
            // wording is used when the shared SCH_JOBTYPE is "2" and backup wording otherwise. For
            // backups to a local set, two captions change again.
            try
            {
                string strSchType = string.Empty;
                FileReadWrite objFile1 = new FileReadWrite();
                objFile1.GetLocalandAppDataPath(ref LOCALPATH, ref FILEPATHNAME);
                // GetLocalandAppDataPath can leave LOCALPATH empty. In that case the executable's
                // folder is used so the profile paths still have a root.
                if (LOCALPATH == "")
                {
                    LOCALPATH = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) +
                        System.IO.Path.DirectorySeparatorChar;
                }
                this.objUtil = new IDComponent.Utility.Util(LOCALPATH, FILEPATHNAME);

                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + System.IO.Path.DirectorySeparatorChar,
                   IBWINIDRIVEINI, ELMERAIDRIVE, "SCH_JOBTYPE", ref strSchType);

                // Only the exact string "2" selects restore captions. An empty, missing or any
                // other value falls through to the backup captions.
                if (strSchType.Equals("2"))
                {
                    lblConsidered_DNFrm.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_FILES_CONS_RESTORE");
                    lblInError_DNFrm.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_FILES_FAIL_RESTORE");
                    lblBackedUp_DNFrm.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_FILES_NOW_RESTORE");
                    lblInSync_DNFrm.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_FILES_PRESENT_LOC");
                    lblBackupStatus_DNFrm.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_RESTORE_STATUS"); //"Restore status";
                }
                else
                {
                    lblConsidered_DNFrm.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_FILES_CONS_BACKUP");
                    lblInError_DNFrm.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_FILES_FAIL_BACKUP");
                    lblBackedUp_DNFrm.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_FILES_NOW_BACKUP");
                    lblInSync_DNFrm.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_FILES_PRESENT_ACC");
                    lblBackupStatus_DNFrm.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BACKUP_STATUS"); //"Backup Status";

                    string strLastBackupset = string.Empty;
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + System.IO.Path.DirectorySeparatorChar,
                       IBWINIDRIVEINI, ELMERAIDRIVE, "LastSchBkpset", ref strLastBackupset);

                    // Without a last scheduled backup set, or without a CURRBACC value, the
                    // generic backup captions stay in place.
                    if (!string.IsNullOrEmpty(strLastBackupset))
                    {
                        string strHelath = string.Empty;
                        objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + System.IO.Path.DirectorySeparatorChar,
                           IBWINIDRIVEINI, ELMERAIDRIVE, "CURRBACC", ref strHelath);
                        if (!string.IsNullOrEmpty(strHelath))
                        {
                            IDComponent.Utility.BackupSetType? bkpsetType = objUtil.GetBackupsetType(strLastBackupset, strHelath);
                            // A set counts as local when GetBackupsetType returns Local or its
                            // name ends in "[local]" in any letter case. For example, "Docs
                            // [Local]" lowercases to "docs [local]" and matches even if the type
                            // lookup returns null.
                            if (bkpsetType == IDComponent.Utility.BackupSetType.Local || strLastBackupset.ToLowerInvariant().EndsWith("[local]"))
                            {
                                lblInSync_DNFrm.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_FILES_PRESENT_DEVC");
                                lblBackupStatus_DNFrm.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_LOCAL_BKP_STATUS");
                            }
                        }
                    }


                }

            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DesktopNotify.ChangeDisplayTextToRestore: " + ex.Message);
            }
        }

        //Initial Panel Settings based on condition
        public void InitialPanelSettings(string strWinType, Int64 nTotCnt,
            Int64 nTotSyncCnt, Int64 nTotErrCnt, Int64 nTotBkdCnt, string strNextTransferTime, bool bShowUpgrade, bool bShowUpgrade1)
        {
            // strCutOffMsg stays empty unless the scheduled job's abort reason is "1". bCutabort
            // then enlarges the notification panel for the extra line of text.
            string strAbortReason = string.Empty;
            string strCutOffMsg = string.Empty;
            string strCutAbortMsg = string.Empty;
            bool bCutabort = false;
            bool bsubacc = false;
            string isacccanceled = string.Empty;
            // objUtil may still be null when this runs before the form has loaded, because
            // DesktopNotify_Load is where it is normally created.
            if (this.objUtil == null)
            {
                FileReadWrite objFile1 = new FileReadWrite();
                objFile1.GetLocalandAppDataPath(ref LOCALPATH, ref FILEPATHNAME);
                if (LOCALPATH == "")
                {
                    LOCALPATH = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) +
                        System.IO.Path.DirectorySeparatorChar;
                }
                this.objUtil = new IDComponent.Utility.Util(LOCALPATH, FILEPATHNAME);
            }

            // Keys off the label text rather than strUserName, so SetUserName must already have
            // put the name there.
            bIsMobileOnlyAcc = objUtil.CheckforMobileOnlyAcc(lblUnameTitle.Text.Trim());
            string strSubAccValue = string.Empty;
            // SUBACC comes from the per-user file. A value of "true" after trimming and
            // lowercasing hides the quota bar throughout this method and in GetQuotaValue.
            objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + System.IO.Path.DirectorySeparatorChar +
                strUserName + System.IO.Path.DirectorySeparatorChar,
                IBWINSERVERINI, ELMERAIDRIVE, "SUBACC", ref strSubAccValue);

            string lastBackupPath = string.Empty;
            // This compares the raw argument, before the trim and lowercase at the switch.
            // "status" skips the read and leaves the path empty, while "Status" still reads
            // LastSchBkpset but later matches the "status" case.
            if (strWinType != "status")
            {
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + System.IO.Path.DirectorySeparatorChar,
                  IBWINIDRIVEINI, ELMERAIDRIVE, "LastSchBkpset", ref lastBackupPath);
            }

            IDComponent.Utility.BackupSetType? bkpsetType1 = objUtil.GetBackupsetType(lastBackupPath, lblUnameTitle.Text.Trim());
            // The same local-set test as in ChangeDisplayTextToRestore. Here the second
            // GetBackupsetType argument is the user name label rather than CURRBACC. A local set
            // lets a mobile-only account see the normal panels.
            if (bkpsetType1 == IDComponent.Utility.BackupSetType.Local || lastBackupPath.ToLowerInvariant().EndsWith("[local]"))
            {
                bsubacc = true;
            }
            // For a mobile-only account without a local set, only the upgrade panel is shown, with
            // the mobile-only text, 10 pixels under the logo. The form is sized to it and the
            // method returns early, so the switch and the ProgressType choice below do not run.
            if ((bIsMobileOnlyAcc) && (!bsubacc))
            {
                pnl_DesktopNotify.Hide();
                pnl_Error.Hide();
                pnl_Status.Hide();
                pnlSyncProgress.Hide();
                lblMoreSpace_DNFrm.Hide();
                this.lblQuota_DNFrm.Hide();
                this.prgs_Quota.Hide();
                pnl_Upgrade.Top = pict_Logo.Bottom + 10;
                pnl_Upgrade.Show();
                lblUpto5GB_DNFrm.Font = new System.Drawing.Font("Arial", 18, System.Drawing.FontStyle.Regular,
                    System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
                lblUpto5GB_DNFrm.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_ACCT_MOBILE_ONLY");
                // The form width is fixed at 453 pixels everywhere in this class. Only the height
                // follows the bottom panel, plus a 10-pixel margin.
                this.Size = new System.Drawing.Size(453, pnl_Upgrade.Bottom + 10);
                // Pins the form to the bottom-right. With a working area whose Right is 1920 and a
                // width of 453, Left becomes 1920 - 453 - 10 = 1457.
                this.Left = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Right - this.Width - 10;
                this.Top = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Bottom - this.Height - 10;
                return;
            }
            else
            {
                // Shows again the panels that a previous mobile-only call on this same form
                // instance had hidden. The switch then hides whichever panels its case does not
                // use.
                pnl_DesktopNotify.Show();
                pnl_Error.Show();
                pnl_Status.Show();
                pnlSyncProgress.Show();
                lblMoreSpace_DNFrm.Show();
                this.lblQuota_DNFrm.Show();
                if (strSubAccValue.Trim().ToLowerInvariant() == "true")
                {
                    this.prgs_Quota.Hide();
                }
                else
                {
                    this.prgs_Quota.Show();
                }
                lblUpto5GB_DNFrm.Font = new System.Drawing.Font("Arial", 21, System.Drawing.FontStyle.Regular,
                       System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
            }
            try
            {
                // Resets the captions and recreates objUtil before any counts are written.
                // GetQuotaValue refreshes dTempUQValue, which the "desktopnotification" case
                // relies on, and the upgrade panel texts.
                this.ChangeDisplayTextToRestore();
                // A window type that matches no case leaves every panel shown as set above. The
                // sync-strip choice and the repositioning after the switch still run.
                strWinType = strWinType.Trim().ToLowerInvariant();
                GetQuotaValue();
                switch (strWinType)
                {
                    // The error panel's height follows the wrapped message label, which
                    // SetErrorMessage should already have filled. With the upgrade offer, the
                    // error panel goes 10 pixels below the upgrade panel. Without it, the error
                    // panel goes under the logo and the re-activate link is placed under the
                    // message.
                    case "errornotification":
                        pnl_DesktopNotify.Visible = false;
                        pnl_Status.Visible = false;
                        pnl_Error.Visible = true;
                        pnl_Error.Height = lblErrorMessage_DNFrm.Bottom + 5;
                        this.pnl_Upgrade.Top = pict_Logo.Bottom + 20;
                        if (bShowUpgrade)
                        {
                            this.pnl_Upgrade.Visible = true;
                            this.pnl_Error.Top = pnl_Upgrade.Bottom + 10;
                            g_bShowUpgrade = true;

                        }
                        else
                        {
                            this.pnl_Upgrade.Visible = false;
                            this.pnl_Error.Top = pict_Logo.Bottom + 20;
                            // Adding the link to pnl_Error's Controls moves it out of its previous
                            // parent, so the Location set next is relative to the error panel.
                            pnl_Error.Controls.Add(lnklbl_Reactivate_DNFrm);
                            lnklbl_Reactivate_DNFrm.Location = new System.Drawing.Point(lblErrorMessage_DNFrm.Left, lblErrorMessage_DNFrm.Bottom + 5);
                            lnklbl_Reactivate_DNFrm.BringToFront();
                            // The panel grows to 5 pixels below the link, and the form height is
                            // then set from this new panel bottom.
                            pnl_Error.Height = lnklbl_Reactivate_DNFrm.Bottom + 5;
                        }
                        this.Size = new System.Drawing.Size(453, pnl_Error.Bottom + 10);
                        break;
                    case "desktopnotification":
                        if (bIsMobileOnlyAcc)
                        {
                            this.lblQuota_DNFrm.Hide();
                            this.prgs_Quota.Hide();
                            this.lblMoreSpace_DNFrm.Hide();
                            // Reached only by mobile-only accounts with a local backup set, which
                            // passed the early-return check. The quota display is hidden and the
                            // upgrade offer is forced on with the notification-specific mobile
                            // message.
                            bShowUpgrade = true;
                            lblUpto5GB_DNFrm.Font = new System.Drawing.Font("Arial", 18, System.Drawing.FontStyle.Regular,
                               System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
                            lblUpto5GB_DNFrm.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_ACCT_MOBILE_ONLY_NOTIFIC");
                        }
                        else
                        {
                            // The quota label is shown again only when GetQuotaValue found used
                            // space above zero. Otherwise its hidden state and the calculate-quota
                            // link stay as GetQuotaValue left them.
                            if (dTempUQValue > 0)
                            {
                                this.lblQuota_DNFrm.Show();
                                if (strSubAccValue.Trim().ToLowerInvariant() == "true")
                                {
                                    this.prgs_Quota.Hide();
                                }
                                else
                                {
                                    this.prgs_Quota.Show();
                                }

                            }
                            this.lblMoreSpace_DNFrm.Show();
                            lblUpto5GB_DNFrm.Font = new System.Drawing.Font("Arial", 21, System.Drawing.FontStyle.Regular,
                               System.Drawing.GraphicsUnit.Pixel, ((byte)(0)));
                        }
                        lnklbl_Reactivate_DNFrm.Visible = false;
                        this.pnl_Status.Visible = false;
                        this.pnl_DesktopNotify.Visible = true;
                        this.pnl_Error.Visible = false;
                        this.pnl_Upgrade.Top = pict_Logo.Bottom + 20;
                        // A total of zero or less hides both the "considered" caption and its
                        // count. The other counts are always written, even when they are zero.
                        if (nTotCnt > 0)
                        {
                            this.lblConsideredCount_DNFrm.Visible = true;
                            this.lblConsideredCount_DNFrm.Text = System.Convert.ToString(nTotCnt);
                            lblConsidered_DNFrm.Visible = true;
                        }
                        else
                        {
                            this.lblConsideredCount_DNFrm.Visible = false;
                            lblConsidered_DNFrm.Visible = false;
                        }
                        this.lblInSyncCount_DNFrm.Text = System.Convert.ToString(nTotSyncCnt);
                        this.lblInErrorCount_DNFrm.Text = System.Convert.ToString(nTotErrCnt);
                        this.lblBackedUpCount_DNFrm.Text = System.Convert.ToString(nTotBkdCnt);
                        // ABORT_REASON_sch is read from the shared file. The value "1" triggers a
                        // read of CUTOFFTIME_ABORT from the per-user file, and the schedule text
                        // is then prefixed with the localized cut-off message, that value and a
                        // newline.
                        objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + System.IO.Path.DirectorySeparatorChar,
                                               IBWINIDRIVEINI, ELMERAIDRIVE, "ABORT_REASON_sch", ref strAbortReason);
                        if ((!string.IsNullOrEmpty(strAbortReason)) && (strAbortReason == "1"))
                        {
                            objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + System.IO.Path.DirectorySeparatorChar +
                            strUserName + System.IO.Path.DirectorySeparatorChar,
                            IBWINSERVERINI, ELMERAIDRIVE, "CUTOFFTIME_ABORT", ref strCutAbortMsg);
                            strCutOffMsg = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_CUTOFFTIME_LOG") + strCutAbortMsg + System.Environment.NewLine;
                            bCutabort = true;
                        }

                        lblNextSchedule_DNFrm.Text = strCutOffMsg + strNextTransferTime;
                        // The rows are restacked 10 pixels apart below the "considered" caption,
                        // and the error row appears only when there are errors. With
                        // lblConsidered_DNFrm.Bottom at 38 and 15-pixel labels, in-sync gets Top
                        // 48, error Top 73 and backed-up Top 98. Without errors, backed-up moves
                        // up to 73.
                        if (nTotErrCnt > 0)
                        {
                            lblInError_DNFrm.Visible = true;
                            lblInErrorCount_DNFrm.Visible = true;
                            lblInSync_DNFrm.Top = lblConsidered_DNFrm.Bottom + 10;
                            lblInSyncCount_DNFrm.Top = lblInSync_DNFrm.Top;
                            lblInError_DNFrm.Top = lblInSync_DNFrm.Bottom + 10;
                            lblInErrorCount_DNFrm.Top = lblInError_DNFrm.Top;
                            lblBackedUp_DNFrm.Top = lblInError_DNFrm.Bottom + 10;
                            lblBackedUpCount_DNFrm.Top = bufferedPanel1.Top;
                            bufferedPanel1.Top = lblBackedUp_DNFrm.Top + 10;
                        }
                        else
                        {
                            lblInError_DNFrm.Visible = false;
                            lblInErrorCount_DNFrm.Visible = false;
                            lblInSync_DNFrm.Top = lblConsidered_DNFrm.Bottom + 10;
                            lblInSyncCount_DNFrm.Top = lblInSync_DNFrm.Top;
                            lblBackedUp_DNFrm.Top = lblInSync_DNFrm.Bottom + 10;
                            bufferedPanel1.Top = lblBackedUp_DNFrm.Top;
                        }
                        lblMore_DNFrm.Top = lblBackedUp_DNFrm.Top;
                        // The schedule text sits 20 pixels under the backed-up row. Its bottom
                        // later decides the notification panel's height.
                        lblNextSchedule_DNFrm.Top = lblBackedUp_DNFrm.Bottom + 20;

                        // With the upgrade offer, the notification panel is pushed 5 pixels below
                        // the upgrade panel.
                        if (bShowUpgrade)
                        {
                            this.pnl_Upgrade.Visible = true;
                            this.pnl_DesktopNotify.Top = pnl_Upgrade.Bottom + 5;
                            g_bShowUpgrade = true;
                            // bShowUpgrade1 takes effect only together with bShowUpgrade. It hides
                            // all count rows and the [more] link, sets g_bQuotaExceed, switches
                            // the upgrade texts to the used-up wording and moves the schedule text
                            // up to the first row.
                            if (bShowUpgrade1) //if 100% and Account is cancelled...
                            {
                                lblConsidered_DNFrm.Hide();
                                lblInSync_DNFrm.Hide();
                                lblInError_DNFrm.Hide();
                                lblBackedUp_DNFrm.Hide();

                                lblConsideredCount_DNFrm.Hide();
                                lblInSyncCount_DNFrm.Hide();
                                lblInErrorCount_DNFrm.Hide();
                                lblBackedUpCount_DNFrm.Hide();

                                lblMore_DNFrm.Hide();
                                g_bQuotaExceed = true;
                                lblUpto5GB_DNFrm.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_USED_ALLOWED_SPACE");//"You have already used up to the allowed storage space";
                                lblMoreSpace_DNFrm.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_FUTHER_BACKUP_UPGRADE");//"In order to perform further backup, please upgrade";
                                lblMoreSpace_DNFrm.Font = new System.Drawing.Font(Program.strFontName, 9.5f, FontStyle.Bold);
                                lblNextSchedule_DNFrm.Top = lblConsidered_DNFrm.Top;
                            }

                        }
                        else
                        {
                            this.pnl_DesktopNotify.Top = pict_Logo.Bottom + 20;
                            this.pnl_Upgrade.Visible = false;
                            this.Size = new System.Drawing.Size(453, pnl_DesktopNotify.Bottom + 10);
                            g_bShowUpgrade = false;
                        }

                        // The panel is fitted to 10 pixels below the schedule text and the form to
                        // 10 pixels below the panel. This overrides the size set in the no-upgrade
                        // branch above.
                        this.pnl_DesktopNotify.Size = new System.Drawing.Size(418, lblNextSchedule_DNFrm.Bottom + 10);
                        this.Size = new System.Drawing.Size(453, pnl_DesktopNotify.Bottom + 10);
                        // When the cut-off prefix was added, the panel gets a fixed height of 170
                        // and the schedule label gains 15 pixels for the extra line.
                        if (bCutabort)
                        {
                            this.pnl_DesktopNotify.Size = new System.Drawing.Size(418, 170);
                            lblNextSchedule_DNFrm.Size = new System.Drawing.Size(lblNextSchedule_DNFrm.Width, lblNextSchedule_DNFrm.Height + 15);
                            this.Size = new System.Drawing.Size(453, pnl_DesktopNotify.Bottom + 10);
                        }
                        break;
                    case "status":
                        this.pnl_DesktopNotify.Visible = false;
                        this.pnl_Status.Visible = true;
                        this.pnl_Error.Visible = false;
                        // The next-transfer text is written first. It may be replaced below by the
                        // cancelled-account or no-jobs message.
                        this.lblNextSchStatus_DNFrm.Text = strNextTransferTime;
                        this.prgs_Quota.ProgressText = "0%";
                        // Quota is read again after the progress text is reset, so the bar shows
                        // fresh figures for the status view.
                        GetQuotaValue();
                        this.pnl_Upgrade.Top = pict_Logo.Bottom + 20;


                        isacccanceled = string.Empty;
                        lblNextSchStatus_DNFrm.Font = new System.Drawing.Font(Program.strFontName, 9.5f, FontStyle.Regular);
                        lnklbl_Reactivate_DNFrm.Visible = false;

                        // Only a flag of "C" or "E" from CheckForCancelAccount triggers the
                        // cancelled-account layout: bold notice, re-activate link inside the
                        // status panel, and no upgrade offer. With any other flag returned
                        // alongside true, none of the sizing in this case is applied.
                        if (objUtil.CheckForCancelAccount(strUserName, "", ref isacccanceled))
                        {
                            if ((!string.IsNullOrEmpty(isacccanceled)) && ((isacccanceled == "C") || (isacccanceled == "E")))
                            {
                                bShowUpgrade = false;
                                lblNextSchStatus_DNFrm.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_ACCOUNT_CANC");
                                lblNextSchStatus_DNFrm.Font = new System.Drawing.Font(Program.strFontName, 10.5f, FontStyle.Bold);
                                pnl_Status.Controls.Add(lnklbl_Reactivate_DNFrm);
                                lnklbl_Reactivate_DNFrm.Visible = true;
                                lnklbl_Reactivate_DNFrm.BringToFront();
                                // The link has just been added to pnl_Status, so this point is
                                // relative to the status panel, directly under the notice.
                                lnklbl_Reactivate_DNFrm.Location = new System.Drawing.Point(lblNextSchStatus_DNFrm.Left, lblNextSchStatus_DNFrm.Bottom + 5);
                                pnl_Status.Top = pict_Logo.Bottom + 20;
                                pnl_Status.Height = lnklbl_Reactivate_DNFrm.Bottom + 5;
                                this.pnl_Upgrade.Visible = false;
                                this.Size = new System.Drawing.Size(453, pnl_Status.Bottom + 10);
                                g_bShowUpgrade = false;
                            }
                        }
                        else
                        {
                            // Matches English phrases in the incoming text and replaces them with
                            // the localized "no jobs" message. The schedule link is placed 5
                            // pixels under the message, and the panel grows to include it.
                            if (strNextTransferTime.Contains("No scheduled backup job") || strNextTransferTime.Contains("no scheduled jobs"))
                            {
                                lblNextSchStatus_DNFrm.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_NOT_SCH_ANY_JOBS");
                                // The status label auto-sizes within a 400-pixel maximum width, so
                                // its wrapped height is measured explicitly before the panel
                                // height is derived from it.
                                lblNextSchStatus_DNFrm.Height = this.CalcLabelHeight(lblNextSchStatus_DNFrm);
                                lnklbl_Sch_DNFrm.Left = lblNextSchStatus_DNFrm.Left;
                                lnklbl_Sch_DNFrm.Top = lblNextSchStatus_DNFrm.Bottom + 5;
                                pnl_Status.Height = lnklbl_Sch_DNFrm.Bottom + 5;
                            }
                            else
                            {
                                lblNextSchStatus_DNFrm.Height = this.CalcLabelHeight(lblNextSchStatus_DNFrm);
                                pnl_Status.Height = lblNextSchStatus_DNFrm.Bottom + 5;
                                lnklbl_Sch_DNFrm.Visible = false;
                            }

                            // Showing the upgrade offer sets both flags, which also stops
                            // OnPaintBackground from drawing the divider under the logo.
                            if (bShowUpgrade)
                            {
                                this.pnl_Upgrade.Visible = true;
                                this.pnl_Status.Top = pnl_Upgrade.Bottom + 5;
                                this.Size = new System.Drawing.Size(453, pnl_Status.Bottom + 10);
                                g_bShowUpgrade = true;
                                g_bQuotaExceed = true;
                            }
                            else
                            {
                                this.pnl_Status.Top = pict_Logo.Bottom + 20;
                                this.pnl_Upgrade.Visible = false;
                                this.Size = new System.Drawing.Size(453, pnl_Status.Bottom + 10);
                                g_bShowUpgrade = false;
                            }
                        }
                        break;
                }
                // After the switch, the sync strip is chosen the same way as in
                // DesktopNotify_VisibleChanged. It shows only when the shared profile's Username
                // equals strUserName and that user's Sync/SyncEnabled value is "1".
                string checkedSyncEnabled = string.Empty;
                string lastLoggedInUser = string.Empty;
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + System.IO.Path.DirectorySeparatorChar + strUserName + System.IO.Path.DirectorySeparatorChar,
                                      IBWINSERVERINI, "Sync", "SyncEnabled", ref checkedSyncEnabled);
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + System.IO.Path.DirectorySeparatorChar,
                                      IBWINIDRIVEINI, ELMERAIDRIVE, "Username", ref lastLoggedInUser);
                // If the last user is "a" and strUserName is "a" with SyncEnabled "1", the result
                // is BriveDorSync. SyncEnabled "0", or a different last user, gives BriveDor.
                // Assigning the property runs the setter's layout code.
                ProgressType = lastLoggedInUser == strUserName ? (checkedSyncEnabled.Equals("1") ? ProgressType.BriveDorSync : ProgressType.BriveDor) : ProgressType.BriveDor;
                // Pins the form again, because the ProgressType setter may have changed its
                // height.
                this.Left = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Right - this.Width - 10;
                this.Top = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Bottom - this.Height - 10;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DesktopNotify.InitialPanelSettings: " + ex.Message);
            }

        }


        #region Vernier Progress

        /// <summary>
        /// The setter stores the value and relayouts the bottom of the form. Its control changes go
        /// through Invoke when called off the UI thread, and Invoke waits for the UI thread to
        /// finish each change.
        /// </summary>
        public ProgressType ProgressType
        {
            get { return m_progressType; }
            set
            {
                try
                {
                    m_progressType = value;
                    int formHeight = this.Height;
                    switch (m_progressType)
                    {
                        // Any value other than BriveDorSync takes this branch. It hides the strip
                        // and sets the form height to 5 pixels below the first visible panel,
                        // checking status, then notification, then error. If none is visible, the
                        // height stays as it is.
                        case ProgressType.BriveDor:
                        default:
                            // InvokeRequired lets the setter be called from a background thread.
                            // Each control change is marshalled to the thread that owns the
                            // control.
                            if (pnlSyncProgress.InvokeRequired)
                            {
                                pnlSyncProgress.Invoke((MethodInvoker)(() => { pnlSyncProgress.Hide(); }));
                            }
                            else
                            {
                                pnlSyncProgress.Hide();
                            }
                            if (pnl_Status.Visible) formHeight = pnl_Status.Bottom + 5;
                            else if (pnl_DesktopNotify.Visible) formHeight = pnl_DesktopNotify.Bottom + 5;
                            else if (pnl_Error.Visible) formHeight = pnl_Error.Bottom + 5;
                            if (this.InvokeRequired)
                            {
                                this.Invoke((MethodInvoker)(() => { this.Height = formHeight; }));
                            }
                            else
                            {
                                this.Height = formHeight;
                            }
                            break;
                        // Shows the strip 5 pixels below the first visible panel, checking status,
                        // notification and error in that order, and falling back to the upgrade
                        // panel. For a status panel ending at 300, the strip's Top is 305; with
                        // its height of 61, its bottom is 366 and the form becomes 453×371.
                        case ProgressType.BriveDorSync:
                            if (pnlSyncProgress.InvokeRequired)
                            {
                                pnlSyncProgress.Invoke((MethodInvoker)(() => { pnlSyncProgress.Show(); }));
                            }
                            else
                            {
                                pnlSyncProgress.Show();
                            }
                            // Kept in a local variable so the lambda passed to Invoke uses the
                            // position computed here.
                            int syncPnlTop;

                            if (pnl_Status.Visible) syncPnlTop = pnl_Status.Bottom + 5;
                            else if (pnl_DesktopNotify.Visible) syncPnlTop = pnl_DesktopNotify.Bottom + 5;
                            else if (pnl_Error.Visible) syncPnlTop = pnl_Error.Bottom + 5;
                            else syncPnlTop = pnl_Upgrade.Bottom + 5;

                            if (pnlSyncProgress.InvokeRequired)
                            {
                                pnlSyncProgress.Invoke((MethodInvoker)(() => { pnlSyncProgress.Top = syncPnlTop; }));
                            }
                            else
                            {
                                pnlSyncProgress.Top = syncPnlTop;
                            }

                            if (this.InvokeRequired)
                            {
                                this.Invoke((MethodInvoker)(() => { this.Size = new Size(453, pnlSyncProgress.Bottom + 5); }));
                            }
                            else
                            {
                                this.Size = new Size(453, pnlSyncProgress.Bottom + 5);
                            }
                            break;
                    }

                    // The form height may have changed, so it is pinned to the bottom-right again,
                    // inside a single Invoke when off the UI thread.
                    if (this.InvokeRequired)
                    {
                        this.Invoke((MethodInvoker)(() => { this.Left = Screen.PrimaryScreen.WorkingArea.Right - this.Width - 10;
                        this.Top = Screen.PrimaryScreen.WorkingArea.Bottom - this.Height - 10; }));
                    }
                    else
                    {
                        this.Left = Screen.PrimaryScreen.WorkingArea.Right - this.Width - 10;
                        this.Top = Screen.PrimaryScreen.WorkingArea.Bottom - this.Height - 10;
                    }
                }
                catch (Exception ex)
                {
                    objUtil.Write_Trace("Error in ProgressType.Setter :" + ex.ToString());
                }
            }
        }
        #endregion
        #region Label calculate the height
        /// <summary>
        /// Returns the height a label needs for its text to wrap at its current client width.
        /// Height is unbounded, breaks follow word boundaries, and the result includes the label's
        /// vertical padding. It is never less than one line of the font, and 0 if measuring throws.
        /// </summary>
        public int CalcLabelHeight(System.Windows.Forms.Label lbl)
        {
            try
            {
                System.Drawing.Size MaxSize = new System.Drawing.Size(lbl.ClientSize.Width, Int32.MaxValue);
                System.Drawing.Size TxtSize = global::System.Windows.Forms.TextRenderer.MeasureText(lbl.Text, lbl.Font,
                    MaxSize, global::System.Windows.Forms.TextFormatFlags.TextBoxControl |
                    System.Windows.Forms.TextFormatFlags.WordBreak);
                int textHeight = TxtSize.Height;
                // Empty text can measure shorter than a line. With a font whose Height is 15, a
                // measured 0 becomes 15. Text wrapping onto two such lines gives 30, plus padding.
                if (textHeight < lbl.Font.Height)
                {
                    textHeight = lbl.Font.Height;
                }
                return textHeight + lbl.Padding.Vertical;
            }
            catch
            {
                return 0;
            }
        }
        #endregion


        //method to draw round corner text box for alert message
        private void DrawRoundedRectangle(System.Drawing.Graphics gfx, System.Drawing.Rectangle Bounds, int CornerRadius, System.Drawing.Pen DrawPen, System.Drawing.Color FillColor)
        {


            try
            {
                // With a 1-pixel pen the bounds shrink by 1 on every side, which cancels the
                // callers' -1 origin and +1 size.
                int strokeOffset = Convert.ToInt32(Math.Ceiling(DrawPen.Width));
                Bounds = Rectangle.Inflate(Bounds, -strokeOffset, -strokeOffset);
                // This sets caps on the caller's own pen object. The callers dispose that pen
                // right after the call.
                DrawPen.StartCap = DrawPen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                System.Drawing.Drawing2D.GraphicsPath gfxPath = new System.Drawing.Drawing2D.GraphicsPath();
                // The arcs go clockwise from the top-left (180°), top-right (270°), bottom-right
                // (0°) and bottom-left (90°). CloseAllFigures then joins them with the straight
                // edges.
                gfxPath.AddArc(Bounds.X, Bounds.Y, CornerRadius, CornerRadius, 180, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y, CornerRadius, CornerRadius, 270, 90);
                gfxPath.AddArc(Bounds.X + Bounds.Width - CornerRadius, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 0, 90);
                gfxPath.AddArc(Bounds.X, Bounds.Y + Bounds.Height - CornerRadius, CornerRadius, CornerRadius, 90, 90);
                gfxPath.CloseAllFigures();
                using (System.Drawing.SolidBrush fillBrush = new System.Drawing.SolidBrush(FillColor))
                {
                    gfx.FillPath(fillBrush, gfxPath);
                }
                gfx.DrawPath(DrawPen, gfxPath);
                gfxPath.Dispose();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DesktopNotify.DrawRoundedRectangle: " + ex.Message);
            }
        }

        /// <summary>
        /// Draws a divider 2 pixels under the row holding the backed-up count and [more], then
        /// outlines the panel. The line starts at the panel's Left value inside the panel's own
        /// coordinates and ends 15 pixels short of its width.
        /// </summary>
        private void pnl_DesktopNotify_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            try
            {
                System.Drawing.Graphics g = e.Graphics;
                System.Drawing.Pen p = new System.Drawing.Pen(Color.FromArgb(197, 212, 221));
                g.DrawLine(p, pnl_DesktopNotify.Left, bufferedPanel1.Bottom + 2, pnl_DesktopNotify.Width - 15, bufferedPanel1.Bottom + 2);
                p.Dispose();

                System.Drawing.Rectangle r = new Rectangle(-1, -1, pnl_DesktopNotify.Width + 1, pnl_DesktopNotify.Height + 1);
                System.Drawing.Pen p1 = new System.Drawing.Pen(Color.FromArgb(132, 190, 231));
                DrawRoundedRectangle(g, r, 1, p1, Color.Transparent);
                p1.Dispose();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DesktopNotify.pnl_DesktopNotify_Paint: " + ex.Message);
            }
        }



        /// <summary>
        /// Paints a vertical gradient over the client area, from near-white at the top to light
        /// blue at the bottom, then a 1-pixel outline around the form. Unless the upgrade offer is
        /// showing or the quota is marked exceeded, it also draws a divider 10 pixels under the
        /// logo.
        /// </summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
            try
            {
                //refreshes and repaints the client area of the form
                System.Drawing.Rectangle strcR = new System.Drawing.Rectangle(0, 0, this.ClientRectangle.Width, this.ClientRectangle.Height);

                System.Drawing.Rectangle strBottomRect = new Rectangle(0, this.Height - 1, this.Width, 1);

                System.Drawing.Rectangle strLeftRect = new Rectangle(0, 0, 1, this.Height);

                System.Drawing.Rectangle strTopRect = new Rectangle(0, 0, this.Width, 1);

                System.Drawing.Rectangle strRightRect = new Rectangle(this.Width - 1, 0, 1, this.Height);
                // LinearGradientBrush cannot be built on a rectangle with zero width or height. A
                // minimized or zero-sized client area therefore skips the fill.
                if (strcR.Width > 0 && strcR.Height > 0)
                {
                    using (System.Drawing.Drawing2D.LinearGradientBrush RectangleBrush = new System.Drawing.Drawing2D.LinearGradientBrush(strcR, Color.FromArgb(255, 251, 253, 254), Color.FromArgb(255, 210, 226, 238), System.Drawing.Drawing2D.LinearGradientMode.Vertical))
                    {
                        e.Graphics.FillRectangle(RectangleBrush, strcR);
                    }
                }


                System.Drawing.Graphics g = e.Graphics;
                System.Drawing.Rectangle r = new Rectangle(-1, -1, this.Width + 1, this.Height + 1);
                System.Drawing.Pen p = new System.Drawing.Pen(Color.FromArgb(120, 150, 166));
                // The logo divider is drawn through this separately created Graphics, not
                // e.Graphics, and it is disposed at the end of the method.
                System.Drawing.Graphics gr = this.CreateGraphics();
                DrawRoundedRectangle(g, r, 1, p, Color.Transparent);
                p.Dispose();



                if ((!g_bQuotaExceed) && (!g_bShowUpgrade))
                {
                    p = new System.Drawing.Pen(Color.FromArgb(197, 212, 221));
                    // The divider runs from x = 26 to x = 426, at 10 pixels below the logo's
                    // bottom edge.
                    int l = pict_Logo.Bottom + 10;
                    gr.DrawLine(p, 26, l, 426, l);
                }
                p.Dispose();
                gr.Dispose();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DesktopNotify.OnPaintBackground: " + ex.Message);
            }
        }
        //to move the position of desktop notify 
        private void DesktopNotify_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // Ends the mouse capture that the click started, so the message sent next can
                // begin a window drag instead.
                ReleaseCapture();
                SendMessage(this.Handle, DesktopNotify.WM_NCLBUTTONDOWN, DesktopNotify.HT_CAPTION, 0);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DesktopNotify.DesktopNotify_MouseDown: " + ex.Message);
            }
        }

        //to hide the form on clicking the close button
        private void pic_Close_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Hides rather than closes, so the same instance can be reconfigured with
                // InitialPanelSettings and shown again.
                this.Hide();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DesktopNotify.pic_Close_Click: " + ex.Message);
            }
        }
        //Set Error Message to Desplay from given output
        public void SetErrorMessage(string strMessage)
        {
            try
            {
                // Resets the link area to zero length before new text is set, so no part of the
                // message is a link unless a rule below marks one.
                this.lblErrorMessage_DNFrm.LinkArea = new LinkArea(0, 0);
                this.lblErrorMessage_DNFrm.Text = "";
                this.lblErrorMessage_DNFrm.Text = strMessage;
                lblErrorMessage_DNFrm.Font = new System.Drawing.Font(Program.strFontName, 9.5f, FontStyle.Regular);
                lnklbl_Reactivate_DNFrm.Visible = false;
                // Turns the phrase "error report" (12 characters) into the link. In "See error
                // report" it starts at index 4, so characters 4 to 15 become clickable. A phrase
                // at index 0 is not linked.
                if (this.lblErrorMessage_DNFrm.Text.Contains("error report"))
                {

                    int linkstart = 0;
                    linkstart = this.lblErrorMessage_DNFrm.Text.IndexOf("error report");
                    if ((linkstart > 0))
                    {
                        lblErrorMessage_DNFrm.LinkArea = new LinkArea(linkstart, 12);
                    }
                }
                // A message containing both "account" and "cancelled" is shown bold, with the
                // re-activate link placed 10 pixels under it. DoEvents processes pending messages
                // before the link area is set.
                if (this.lblErrorMessage_DNFrm.Text.Contains("account") && this.lblErrorMessage_DNFrm.Text.Contains("cancelled"))
                {
                    lblErrorMessage_DNFrm.Font = new System.Drawing.Font(Program.strFontName, 10.5f, FontStyle.Bold);
                    int strindex = 0;
                    strindex = this.lblErrorMessage_DNFrm.Text.IndexOf("\n");
                    lnklbl_Reactivate_DNFrm.Location = new System.Drawing.Point(lblErrorMessage_DNFrm.Left, lblErrorMessage_DNFrm.Bottom + 10);
                    lnklbl_Reactivate_DNFrm.Visible = true;
                    System.Windows.Forms.Application.DoEvents();

                    // Everything after the first newline becomes the link. In "Your account
                    // cancelled\nContact us", the newline is at index 22, so the link starts at 23
                    // with length 33 - 22 - 1 = 10. Text without a newline, or with one at index
                    // 0, gets no link from this rule.
                    if (strindex > 0)
                        lblErrorMessage_DNFrm.LinkArea = new LinkArea(strindex + 1, lblErrorMessage_DNFrm.Text.Length - strindex - 1);

                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DesktopNotify.SetErrorMessage: " + ex.Message);
            }
        }
        //Check for Quota Exceed
        private bool CheckforQuotaExceed(string strUserName)
        {
            string strDQValue = "";
            string strUName = "";
            try
            {
                FileReadWrite objFile1 = new FileReadWrite();
                objFile1.GetLocalandAppDataPath(ref LOCALPATH, ref FILEPATHNAME);
                if (LOCALPATH == "")
                {
                    LOCALPATH = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) +
                        System.IO.Path.DirectorySeparatorChar;
                }
                // This local Util hides the objUtil field inside the try block. The catch block
                // below therefore logs through the field, not this instance.
                IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(LOCALPATH, FILEPATHNAME);
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + System.IO.Path.DirectorySeparatorChar,
                              IBWINIDRIVEINI, ELMERAIDRIVE, "PLAN", ref strUName);


                strDQValue = "";
                if (strUName.Trim().ToLowerInvariant() == "Unpaid".ToLowerInvariant())
                {
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + System.IO.Path.DirectorySeparatorChar +
                            strUserName + System.IO.Path.DirectorySeparatorChar,
                            IBWINSERVERINI, ELMERAIDRIVE, "QUOTALIMIT", ref strDQValue);

                    if (strDQValue.Trim() == "1")
                        return true;
                    else
                        return false;
                }
                return false;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DesktopNotify.CheckforQuotaExceed: " + ex.Message);
                return false;
            }
        }





        /// <summary>
        /// Runs when the form is first loaded. It creates objUtil from the app paths, without the
        /// empty-path fallback used elsewhere, swaps in the logo image, loads quota unless the
        /// account is already known to be mobile-only, and pins the form to the bottom-right.
        /// </summary>
        private void DesktopNotify_Load(object sender, System.EventArgs e)
        {

            try
            {
                FileReadWrite objFile = new FileReadWrite();
                objFile.GetLocalandAppDataPath(ref LOCALPATH, ref FILEPATHNAME);
                objUtil = new IDComponent.Utility.Util(LOCALPATH, FILEPATHNAME);
                string strCurrLang = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("Id");
                pict_Logo.Image = Properties.Resources.preference_logo;
                if (!bIsMobileOnlyAcc)
                {
                    GetQuotaValue();
                }
                this.Left = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Right - this.Width - 10;
                this.Top = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Bottom - this.Height - 10;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DesktopNotify.DesktopNotify_Load: " + ex.Message);
            }
        }

        //Get Quota Value and set the display of progress bar
        private void GetQuotaValue()
        {
            string strRefVer;
            string strDiskQuotaValue;

            int iProgressValue = 0;


            double dUsedSpace = 0;
            string strUsedSpace = "";
            FileReadWrite objFile1 = new FileReadWrite();

            try
            {

                objFile1.GetLocalandAppDataPath(ref LOCALPATH, ref FILEPATHNAME);
                objUtil = new IDComponent.Utility.Util(LOCALPATH, FILEPATHNAME);

                strRefVer = "";
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + System.IO.Path.DirectorySeparatorChar +
                   strUserName.Trim() + System.IO.Path.DirectorySeparatorChar,
                   IBWINSERVERINI, ELMERAIDRIVE, "TQUOTA", ref strRefVer);
                if (strRefVer.Trim() == "")
                {
                    strRefVer = "0";
                }

                strUsedSpace = "";
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + System.IO.Path.DirectorySeparatorChar + strUserName.Trim() + System.IO.Path.DirectorySeparatorChar,
                    IBWINSERVERINI, ELMERAIDRIVE, "USPACEBYTES", ref strUsedSpace);

                if (strUsedSpace.Trim() == "")
                {
                    strUsedSpace = "0";
                }

                // The percentage is used*100/total, truncated toward zero. With 1,000,000 used of
                // 5,000,000, dUsedSpace is 100,000,000 and iProgressValue is 20, shown as "20%". A
                // value that is not numeric throws here, and the whole update is skipped into the
                // catch.
                dUsedSpace = System.Convert.ToDouble(strUsedSpace) * 100;
                dTempUQValue = dUsedSpace;
                iProgressValue = (int)(dUsedSpace / System.Convert.ToDouble(strRefVer));
                strDiskQuotaValue = "";

                string strSubAccValue = string.Empty;
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + System.IO.Path.DirectorySeparatorChar +
                    strUserName + System.IO.Path.DirectorySeparatorChar,
                    IBWINSERVERINI, ELMERAIDRIVE, "SUBACC", ref strSubAccValue);
                // For a sub-account the bar is hidden and only used space is shown. The label's
                // Left is set to bar Left - label width + 60, so it extends over the hidden bar's
                // place. For a normal account, a label 198 wide beside a bar at 370 gets Left 370
                // - 198 - 10 = 162.
                if (strSubAccValue.Trim().ToLowerInvariant() == "true")
                {
                    prgs_Quota.Hide();
                    lblQuota_DNFrm.Text = "Space used " + IDComponent.Utility.Util.FormatSize(System.Convert.ToInt64(strUsedSpace));
                    lblQuota_DNFrm.Left = prgs_Quota.Left - lblQuota_DNFrm.Width + 60;
                }
                else
                {
                    lblQuota_DNFrm.Text = String.Format(UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_OF_USED"),
                        IDComponent.Utility.Util.FormatSize(System.Convert.ToInt64(strUsedSpace)),
                        IDComponent.Utility.Util.FormatSize(System.Convert.ToInt64(strRefVer)));
                    lblQuota_DNFrm.Left = prgs_Quota.Left - lblQuota_DNFrm.Width - 10;
                }
                // Clamps to 0–100 so usage over the quota still shows a full bar at "100%".
                if (iProgressValue > 100)
                {
                    iProgressValue = 100;
                }
                else if (iProgressValue < 0)
                {
                    iProgressValue = 0;
                }
                this.prgs_Quota.Value = iProgressValue;
                this.prgs_Quota.ProgressText = iProgressValue.ToString() + "%";
                // With the quota exceeded, the upgrade texts switch to the used-up wording.
                // Otherwise they show the total protected size and the generic upgrade prompt with
                // a larger font.
                if (CheckforQuotaExceed(strUserName.Trim()))
                {
                    lblUpto5GB_DNFrm.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_USED_ALLOWED_SPACE"); //"You have already used up to the allowed storage space";
                    lblMoreSpace_DNFrm.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_FUTHER_BACKUP_UPGRADE"); //"In order to perform further backup, please upgrade";
                    lblMoreSpace_DNFrm.Font = new System.Drawing.Font(Program.strFontName, 9.5f, FontStyle.Bold);
                }
                else
                {
                    lblUpto5GB_DNFrm.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_DATA_PROTECTED_UPTO")
                        + IDComponent.Utility.Util.FormatSize(System.Convert.ToInt64(strRefVer));
                    lblMoreSpace_DNFrm.Text = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_MORE_SPACE"); //"For more space,Click Upgrade Now";
                    lblMoreSpace_DNFrm.Font = new System.Drawing.Font(Program.strFontName, 13.5f, FontStyle.Bold);
                }
                // The upgrade headline has a 280-pixel maximum width, and its wording changes
                // above, so its height is measured again for the new text.
                lblUpto5GB_DNFrm.Height = this.CalcLabelHeight(lblUpto5GB_DNFrm);
                // No recorded usage, including a missing value, hides the quota label and bar and
                // shows the calculate-quota link at the label's height. Its Left is shifted by the
                // bar's width unless SUBACC is "true".
                if (dUsedSpace <= 0)
                {
                    this.lblQuota_DNFrm.Visible = false;
                    this.prgs_Quota.Visible = false;
                    picCalcQuota.Visible = true;
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + System.IO.Path.DirectorySeparatorChar +
                                   strUserName + System.IO.Path.DirectorySeparatorChar,
                                   IBWINSERVERINI, ELMERAIDRIVE, "SUBACC", ref strSubAccValue);
                    if (strSubAccValue.Trim().ToLowerInvariant() == "true")
                    {
                        picCalcQuota.Left = lblQuota_DNFrm.Left;
                    }
                    else
                    {
                        picCalcQuota.Left = lblQuota_DNFrm.Left + prgs_Quota.Width;
                    }
                    picCalcQuota.Top = lblQuota_DNFrm.Top;
                }
                else
                {
                    this.lblQuota_DNFrm.Visible = true;

                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + System.IO.Path.DirectorySeparatorChar +
                                   strUserName + System.IO.Path.DirectorySeparatorChar,
                                   IBWINSERVERINI, ELMERAIDRIVE, "SUBACC", ref strSubAccValue);
                    if (strSubAccValue.Trim().ToLowerInvariant() == "true")
                    {
                        prgs_Quota.Visible = false;
                    }
                    else
                    {
                        prgs_Quota.Visible = true;
                    }
                    picCalcQuota.Visible = false;

                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DesktopNotify.GetQuotaValue: " + ex.Message);
            }
        }
        //to open the error report form on linkclick
        private void lblErrorMessage_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The click opens the error report window only while the message still contains
                // the phrase that SetErrorMessage turned into the link.
                if (lblErrorMessage_DNFrm.Text.Contains("error report"))
                {
                    BackupTray.SendErrorReport objSendErrorReport = new BackupTray.SendErrorReport("");
                    objSendErrorReport.Show();
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DesktopNotify.lblErrorMessage_LinkClicked: " + ex.Message);
            }
        }
        //to move the position of desktop notify 
        private void lblUnameTitle_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                ReleaseCapture();
                SendMessage(this.Handle, DesktopNotify.WM_NCLBUTTONDOWN, DesktopNotify.HT_CAPTION, 0);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DesktopNotify.lblUnameTitle_MouseDown: " + ex.Message);
            }
        }
        //To open the jobstatus path
        private void lblMore_Click(object sender, System.EventArgs e)
        {


            // Opens the file named by the shared SessionFile entry in Notepad. An empty or
            // whitespace value does nothing.
            string strSessionFilepath = "";
            try
            {
                objUtil = new IDComponent.Utility.Util(LOCALPATH, FILEPATHNAME);
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + System.IO.Path.DirectorySeparatorChar,
                    IBWINIDRIVEINI, ELMERAIDRIVE, "SessionFile", ref strSessionFilepath);

                if (strSessionFilepath.Trim() != "")
                {
                    System.Diagnostics.Process.Start("notepad.exe", strSessionFilepath.Trim());
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DesktopNotify.lblMore_Click: " + ex.Message);
            }


        }

        //Open Scheduler screen on link click


        private void lnklbl_Sch_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {

            try
            {
                int iRecvHWndApp = 0;
                // FindWindow returns 0 when no top-level window has exactly this title, and that 0
                // selects the launch branch below.
                iRecvHWndApp = BackupTray.DesktopNotify.FindWindow(null, "BriveDor");
                // The scheduling tab is opened by starting the GUI with "schtab", but only when no
                // window titled "BriveDor" is found or the GUI process is not running. Otherwise
                // the existing window is brought to the front.
                if ((iRecvHWndApp == 0) || (!IDComponent.Utility.Util.IsExeRunning(BRIVEDOR_GUI_EXE_NAME, false)))
                {
                    // Nothing happens if the GUI executable is not in the exe folder.
                    if (System.IO.File.Exists(FILEPATHNAME + BRIVEDOR_GUI_EXE_NAME))
                    {
                        System.Diagnostics.Process.Start((FILEPATHNAME + BRIVEDOR_GUI_EXE_NAME).Replace('\\', System.IO.Path.DirectorySeparatorChar), "schtab");
                    }
                }
                else
                {
                    // Brings the existing window forward. DoEvents then lets this form process its
                    // pending messages.
                    DesktopNotify.SetForegroundWindow(iRecvHWndApp);
                    Application.DoEvents();
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DesktopNotify.lnklbl_Sch_LinkClicked: " + ex.Message);
            }
        }
        //Mouse hover tooltip for close button
        private void pic_Close_MouseHover(object sender, System.EventArgs e)
        {
            try
            {
                // The tooltip text is set on each hover from localized resources. The designer
                // sets ShowAlways, so the tip also appears when the form is not active.
                toolTips.SetToolTip(this.pic_Close, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_CLOSE"));
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DesktopNotify.pic_Close_MouseHover: " + ex.Message);
            }
        }
        //Mouse hover tooltip for Progress bar
        private void prgs_Quota_MouseHover(object sender, System.EventArgs e)
        {
            try
            {
                this.toolTips.SetToolTip(this.prgs_Quota, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_TOTSTORAGESPACEUSED"));
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DesktopNotify.prgs_Quota_MouseHover: " + ex.Message);
            }
        }
        //Mouse hover tooltip for Quota label value
        private void lblQuota_MouseHover(object sender, System.EventArgs e)
        {
            try
            {
                this.toolTips.SetToolTip(this.lblQuota_DNFrm, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_TOTSTORAGESPACEUSED"));
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DesktopNotify.lblQuota_MouseHover: " + ex.Message);
            }
        }

        /// <summary>
        /// Same outline technique as the other panels, with a reddish pen that matches the upgrade
        /// panel's pink background.
        /// </summary>
        private void pnl_Upgrade_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            try
            {
                System.Drawing.Graphics g = e.Graphics;
                System.Drawing.Rectangle r = new Rectangle(-1, -1, pnl_Upgrade.Width + 1, pnl_Upgrade.Height + 1);
                System.Drawing.Pen p = new System.Drawing.Pen(Color.FromArgb(223, 183, 183));
                DrawRoundedRectangle(g, r, 1, p, Color.Transparent);
                p.Dispose();
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DesktopNotify.pnl_DesktopNotify_Paint: " + ex.Message);
            }
        }

        /// <summary>
        /// Event for the link to re-activate a cancelled account
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Opens the "ReActivateLink" resource with the user name appended unencoded,
                // through the shell's default handler.
                System.Diagnostics.Process.Start(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ReActivateLink") + strUserName);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in DesktopNotify.linkLabel1_LinkClicked: " + ex.Message);
            }
        }

        #region Update from Main App Sync Progress
        /// <summary>
        /// Normalizes quotes, then sets the sync label text from any thread. Runs of doubled double
        /// quotes are collapsed repeatedly, then every double quote becomes a single quote. For
        /// example, a""""b becomes a""b, then a"b, then a'b.
        /// </summary>
        public void UpdateSyncProgress(string progress)
        {
            try
            {
                if (progress.Contains("\"\""))
                {
                    while (progress.Contains("\"\""))
                    {
                        progress = progress.Replace("\"\"", "\"");
                    }
                }
                progress = progress.Replace("\"", "'");
            }
            catch { }

            // Locking on the label serializes concurrent callers, so the text is set by one caller
            // at a time. A caller on a background thread then hands the text to the UI thread
            // through Invoke.
            lock (lblSyncProgress_DNFrm)
            {
                try
                {
                    if (lblSyncProgress_DNFrm.InvokeRequired)
                    {
                        lblSyncProgress_DNFrm.Invoke((MethodInvoker)(() => { lblSyncProgress_DNFrm.Text = progress; }));
                    }
                    else
                    {
                        lblSyncProgress_DNFrm.Text = progress;
                    }
                }
                catch (Exception ex)
                {
                    objUtil.Write_Trace("Error in UpdateSyncProgress : " + ex.ToString());
                }
            }
        }
        #endregion

        #region Panel paint method
        //method to draw round corner text box for alert message
        private void Panels_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Shared by pnl_Status and pnl_Error. The sender supplies the panel size, and any
            // drawing error is swallowed.
            try
            {
                System.Drawing.Rectangle r = new Rectangle(-1, -1, (sender as Panel).Width + 1, (sender as Panel).Height + 1);
                System.Drawing.Pen p = new System.Drawing.Pen(Color.FromArgb(132, 190, 231));
                DrawRoundedRectangle(e.Graphics, r, 1, p, Color.Transparent);
                p.Dispose();
            }
            catch { }
        }
        #endregion

        /// <summary>
        /// Replaces the in-sync caption. ChangeDisplayTextToRestore rewrites that caption during
        /// InitialPanelSettings, so this call has to come after InitialPanelSettings for the text
        /// to stay.
        /// </summary>
        internal void SetSyncCaption(string sSyncCaption)
        {
            try
            {
                lblInSync_DNFrm.Text = sSyncCaption;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in SetSyncCaption: " + ex.Message);
            }
        }


        /// <summary>
        /// Each time the form becomes visible, the sync strip is chosen again with the same user
        /// and SyncEnabled rule as in InitialPanelSettings. Hiding the form changes nothing.
        /// </summary>
        private void DesktopNotify_VisibleChanged(object sender, EventArgs e)
        {
            try
            {
                if (this.Visible)
                {
                    string checkedSyncEnabled = string.Empty;
                    string lastLoggedInUser = string.Empty;
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + System.IO.Path.DirectorySeparatorChar + strUserName + System.IO.Path.DirectorySeparatorChar,
                        IBWINSERVERINI, "Sync", "SyncEnabled", ref checkedSyncEnabled);
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + System.IO.Path.DirectorySeparatorChar,
                                          IBWINIDRIVEINI, ELMERAIDRIVE, "Username", ref lastLoggedInUser);
                    ProgressType = lastLoggedInUser == strUserName ? (checkedSyncEnabled.Equals("1") ? ProgressType.BriveDorSync : ProgressType.BriveDor) : ProgressType.BriveDor;

                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace(" Error in DesktopNotify_VisibleChanged : " + ex.ToString());
            }
        }

        /// <summary>
        /// Win32 SendMessage, used only to send the caption-drag message built from the constants
        /// above.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage")]
        public static extern int SendMessage(IntPtr hWnd, // handle to destination window
        int Msg, // message
        int wParam, // first message parameter
        int lParam // second message parameter
        );


        /// <summary>
        /// Win32 FindWindow. The handle comes back as an int, and 0 means no match.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "FindWindow")]
        //to find the handle of the window by its title
        public static extern int FindWindow(string lpClassName, string lpWindowName);

        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetForegroundWindow", SetLastError = true)]
        //to bring the window to the foreground
        static extern bool SetForegroundWindow(int hWnd);

        /// <summary>
        /// Win32 ReleaseCapture, called just before the drag message so the press is not kept by
        /// this form's capture.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
        //to release pointer movements
        public static extern bool ReleaseCapture();


        /// <summary>
        /// Runs the upgrade on a new thread so the click handler returns at once. UpgradeAccount's
        /// lock drops repeated clicks.
        /// </summary>
        private void btnUpgradeNow_Click(object sender, System.EventArgs e) { new Thread(new ThreadStart(UpgradeAccount)).Start(); }
        private void UpgradeAccount()
        {
            // TryEnter does not wait. If another upgrade thread holds the lock, this thread ends
            // without doing anything.
            if (Monitor.TryEnter(lockUpgradeButton))
            {
                string strUserName = "";
                try
                {
                    // Uses the name shown in the title label. Only if it is empty does it fall
                    // back to the shared profile's "UserName". The call then goes through the open
                    // form named "Preferences".
                    if (!string.IsNullOrEmpty(lblUnameTitle.Text))
                    {
                        strUserName = lblUnameTitle.Text.Trim();
                    }
                    else
                    {
                        objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + System.IO.Path.DirectorySeparatorChar,
                        IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref strUserName);
                    }

                    ((Preferences)Application.OpenForms["Preferences"]).CallBriveDorWebLinks("upgrade", strUserName);
                }
                catch (Exception ex)
                {
                    objUtil.Write_Trace("Error in DesktopNotify.btnUpgradeNow_Click: " + ex.Message);
                }
                // The lock is held one more second after the call, even after an error, which the
                // catch has already logged. Monitor.Exit is always reached, so later clicks work
                // again.
                Thread.Sleep(1000);
                Monitor.Exit(lockUpgradeButton);
            }
        }

        private void picCalcQuota_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // Shows a wait cursor while the quota is fetched on this thread. Both the success
                // and error paths put the default cursor back.
                this.Cursor = Cursors.WaitCursor;
                FileReadWrite objFile1 = new FileReadWrite();
                objFile1.GetLocalandAppDataPath(ref LOCALPATH, ref FILEPATHNAME);
                if (LOCALPATH == "")
                {
                    LOCALPATH = System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath) +
                        System.IO.Path.DirectorySeparatorChar;
                }
                Forms.EVSGetTrayQuota objGetQuota = new Forms.EVSGetTrayQuota(this.strUserName,
                    LOCALPATH, FILEPATHNAME);
                // Asks EVSGetTrayQuota to fetch the quota for the current user. GetQuotaValue then
                // reads the profile values again and redraws the quota display.
                objGetQuota.cont_GetQuota(true);
                GetQuotaValue();
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                this.Cursor = Cursors.Default;
                objUtil.Write_Trace("Error in DesktopNotify.picCalcQuota_Click: " + ex.Message);
            }
        }

        private void picCalcQuota_MouseHover(object sender, EventArgs e)
        {
            try
            {
                // The hand cursor is set on the first hover and stays set afterwards.
                this.picCalcQuota.Cursor = Cursors.Hand;
            }
            catch { }
        }

        private void fpnl_SyncProgress_SizeChanged(object sender, EventArgs e)
        {
            try
            {
                // The inner flow panel grows and shrinks with the progress text, and the strip
                // follows it with a 5-pixel bottom margin. A flow panel at Top 30 and 25 high ends
                // at 55, so the strip becomes 60 high.
                pnlSyncProgress.Height = fpnl_SyncProgress.Bottom + 5;
            }
            catch { }
        }
    }
}
