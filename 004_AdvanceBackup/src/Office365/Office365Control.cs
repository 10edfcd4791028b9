/*
 * Runs the mailbox backup and restore screen. It has two overlapping panels, and Launch shows one
 * of them after a modal login dialog supplies the mailbox list and credentials. On the backup
 * side, the user checks mailboxes and picks a destination; SaveBackupSet registers the set and
 * writes its _bkpdata.txt, and scheduling raises LaunchSchedulerScreen. On the restore side,
 * btnRestore_Click validates the chosen backup folder, writes the ofc365rst.txt marker and starts
 * bgWorkerRestore. The worker sends a TCP request and polls flags that Instance_MessageReceived
 * sets on the UI thread. Launch must run before any handler, because it creates objUtil, which
 * nearly every handler uses.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Threading;


using static AdvanceBackup.AdvancedBackup;


using System.ComponentModel;
using System.Diagnostics;
using UserControls;
using UserControls.Utility;
using AdvanceBackup.Office365;
using IDComponent.AppResource;
using IDComponent.Utility;
using IDComponent.TCP;

namespace AdvanceBackup.Office365
{
    public partial class Office365Control : UserControl
    {
        #region Variable

        private enum BackupType
        {
            OnlineBackup,
            LocalBackup,
            Both
        }        

        /// <summary>
        /// Carries the restore request off the UI thread: DoWork sends the TCP message and waits,
        /// and RunWorkerCompleted unlocks the restore panel and reports the result.
        /// </summary>
        private BackgroundWorker bgWorkerRestore;

        private String m_strServerName;
        /// <summary>
        /// Filled from the login dialog in Launch, then replaced in SaveBackupSet by the contents
        /// of user.txt and "tenant=" plus tenant.txt. Both values are sent with every
        /// Office365Restore request.
        /// </summary>
        private String m_strUserName;
        private String m_strPassword;
               
        /// <summary>
        /// Created in Launch from ApplicationDetails, so it stays null until Launch has run.
        /// </summary>
        Util objUtil;
        /// <summary>
        /// Replaced with a new dialog on each click of the backup browse button.
        /// </summary>
        LocalFolderBrowseDialog folderBrowserDialog1 = null;

        /// <summary>
        /// Filled by resource lookups in the constructor. A failed lookup leaves the field, and
        /// every later one, at string.Empty, because the catch swallows the error.
        /// </summary>
        string IBWINIDRIVEINI = string.Empty;
        string ELMERAIDRIVE = string.Empty;

        string IBWINSERVERINI = string.Empty;

        string IBCOMMON = string.Empty;

        //Advanced
        string IBIDOFFICE365BACKUP = string.Empty;
        string IBIDOFFICE365RESTORE = string.Empty;

        BackupType BackupTypeValue;

        /// <summary>
        /// Set in Launch by the same account-type and data-center test that hides the backup-type
        /// options.
        /// </summary>
        bool bIsRSyncUser;

        /// <summary>
        /// Outcome of the last Office365Restore response, passed on to the completion handler.
        /// </summary>
        volatile bool bRestoreSucceeded;

        #endregion

        #region Events

        /// <summary>
        /// Raised with "1" when a restore request is sent and with "0" when any
        /// AdvanceBackupResponse arrives. It also relays the login dialog's own event.
        /// </summary>
        public event EventHandler<Util.StatusEventArgs> StopServicePolling;

        /// <summary>
        /// Must be set before Launch, which builds every profile, marker and backup-set path from
        /// its AppDataPath, ExePath and UserName.
        /// </summary>
        public AppDetails ApplicationDetails { get; set; }

        public event LaunchScheduleHandler LaunchSchedulerScreen;

        public event RefreshScheduleHandler RefreshSchedulerScreen;

        /// <summary>
        /// True while a restore runs or while a leftover marker file shows one running;
        /// rbOffice365_CheckedChanged reads it to keep the local-path controls locked.
        /// </summary>
        public bool IsRestoreInProgress { get; set; }
        #endregion
        #region Constructor
        /// <summary>
        /// The worker handlers are wired once here, so repeated Launch calls reuse the same
        /// BackgroundWorker.
        /// </summary>
        public Office365Control()
        {
            InitializeComponent();
            try
            {
                bgWorkerRestore = new BackgroundWorker();
                bgWorkerRestore.DoWork += new DoWorkEventHandler(bgWorkerRestore_DoWork);
                bgWorkerRestore.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWorkerRestore_RunWorkerCompleted);
             

                IBWINIDRIVEINI = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
                ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");

                IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");

                IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");

                //Advanced
                IBIDOFFICE365BACKUP = ResourceDictionary.Resources.GetResource("IBIDOFFICE365BACKUP");
                IBIDOFFICE365RESTORE = ResourceDictionary.Resources.GetResource("IBIDOFFICE365RESTORE");
            }
            catch
            {
            }
        }

        #endregion

        #region TCP client Event Oracle
        /// <summary>
        /// Reset by bgWorkerRestore_DoWork on the worker thread and set by Instance_MessageReceived
        /// on the UI thread; it is the only signal that ends the wait for a response.
        /// </summary>
        public bool bTCPResponceReceived { get; set; }
        /// <summary>
        /// The TCP client raises this on its own thread. The method re-invokes itself on the UI
        /// thread with a blocking Invoke and then returns, so everything below runs on the UI
        /// thread.
        /// </summary>
        private void Instance_MessageReceived(object sender, TCPMessage message)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ParameterizedMethodInvoker(this.Instance_MessageReceived), new object[]
				{
					sender,
					message
				});
                return;
            }
            // Any advance-backup response stops the status polling, but only an Office365Restore
            // response ends the restore wait.
            if (message is AdvanceBackupResponse)
            {
                if (StopServicePolling != null)
                {
                    StopServicePolling(this, new Util.StatusEventArgs("0"));
                }
                AdvanceBackupResponse advanceBackupResponse = message as AdvanceBackupResponse;
                IDComponent.TCP.AdvanceCommands commandType = advanceBackupResponse.CommandType;
                if (commandType == IDComponent.TCP.AdvanceCommands.Office365Restore)
                {                                      
                    // The outcome is stored before the flag that ends the loop in
                    // bgWorkerRestore_DoWork, so the worker picks up this response's result as
                    // e.Result.
                    bRestoreSucceeded = advanceBackupResponse.IsSuccess;
                    bTCPResponceReceived = true;
                    // On failure the service's message is traced and shown here. The worker then
                    // returns false, so the completion handler only unlocks the controls and shows
                    // no completion message.
                    if (!advanceBackupResponse.IsSuccess)
                    {
                        string error = advanceBackupResponse.ErrorMessage.ToString();
                        objUtil.Write_Trace("Office365Restore.Instance_MessageReceived - Error Message: " + error.ToString());
                        MessageBoxForm.Show(error);                        
                        return;
                    }
              }
            }
        }
        #endregion 

        /// <summary>
        /// isBackup chooses the backup or the restore panel, and IsFromLocalBackup preselects local
        /// backup with the portable drive. It returns false when the login is cancelled or anything
        /// throws, and true once the chosen panel is ready.
        /// </summary>
        public bool Launch(bool isBackup, bool IsFromLocalBackup)
        {
            objUtil = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
            
            try
            {

                btnSaveBkpset.Visible = false;
                btnDeleteBkpset.Visible = false;
                Office365Login officeLogin1 = null;
                List<string> mListMailBoxes = new List<string>();
                IsRestoreInProgress = false;

                officeLogin1 = new Office365Login();
                officeLogin1.StopServicePolling += new EventHandler<Util.StatusEventArgs>(office365Login_StopServicePolling); 
                officeLogin1.ApplicationDetails = ApplicationDetails;
                // Processing continues only when the login dialog returns OK. Any other result
                // leaves both panels untouched and returns false, and the finally block still
                // resets the cursor.
                if (officeLogin1.ShowDialog() == DialogResult.OK)
                {
                    mListMailBoxes = officeLogin1.Office365MailBoxes;
                    try
                    {
                        // Sorted with the default string comparer so both list views show the
                        // mailboxes in order. A sort failure is only traced and the unsorted list
                        // is used.
                        if (mListMailBoxes.Count > 1)
                        {
                            mListMailBoxes.Sort();
                        }
                    }
                    catch (Exception ex)
                    {
                        objUtil.Write_Trace("Error in Office365Control sorting." + ex.ToString());
                    }

                    m_strUserName = officeLogin1.UserName;
                    m_strPassword = officeLogin1.Password;
                }
                else
                {
                    return false;
                }
                lvwRstDatabases.m_ListViewControl.HideSelection = false;
                // Removing a new delegate instance works because delegates compare equal when they
                // have the same target and method.
                officeLogin1.StopServicePolling -= new EventHandler<Util.StatusEventArgs>(office365Login_StopServicePolling); 
                // Prepare database listview
                lvwBkpDatabases.chk_Selectall.Visible = true;
                lvwBkpDatabases.m_ListViewControl.CheckBoxes = true;
                lvwBkpDatabases.m_ListViewControl.Columns.Clear();
                // The second column is 1 pixel wide; each item adds an empty sub-item to fill it.
                lvwBkpDatabases.m_ListViewControl.Columns.Add("Microsoft 365 Mailboxes", 550);
                lvwBkpDatabases.m_ListViewControl.Columns.Add(string.Empty, 1);

                lvwRstDatabases.m_ListViewControl.Columns.Clear();
                lvwRstDatabases.m_ListViewControl.Items.Clear();
                // The restore list allows one plain selection with no check boxes, because
                // btnRestore_Click reads SelectedItems[0] as the mailbox to restore.
                lvwRstDatabases.m_ListViewControl.CheckBoxes = false;
                lvwRstDatabases.m_ListViewControl.MultiSelect = false;
                lvwRstDatabases.m_ListViewControl.Columns.Add("Microsoft 365 Mailboxes", 550);
                lvwRstDatabases.m_ListViewControl.Columns.Add(string.Empty, 1);
                
                if (isBackup)
                {
                    string sAccType = string.Empty;
                    // ACCTYPE and DATACENTER come from the per-user profile under AppDataPath +
                    // IBCOMMON + "\" + user name. A missing value leaves the empty string, which
                    // fails both tests below.
                    objUtil.ReadUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + "\\" + ApplicationDetails.UserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref sAccType);

                    string sDataCenter = string.Empty;
                    objUtil.ReadUserProfile(ApplicationDetails.AppDataPath + IBCOMMON + "\\" + ApplicationDetails.UserName.Trim() + "\\", IBWINSERVERINI, ELMERAIDRIVE, "DATACENTER", ref sDataCenter);

                    // When either test matches, the backup-type options are hidden and the
                    // schedule button moves up to sit 15 pixels below their top. Otherwise the
                    // options are shown and the button sits 25 pixels below them.
                    if (sAccType == "IBWIN" || sDataCenter.ToLowerInvariant() == "privatecloud")
                    {
                        bIsRSyncUser = true;
                        this.pnlBackupOptions.Hide();
                        btnOffice365BkpSchNow.Top = this.pnlBackupOptions.Top + 15;

                    }
                    else
                    {
                        bIsRSyncUser = false;
                        this.pnlBackupOptions.Show();
                        btnOffice365BkpSchNow.Top = this.pnlBackupOptions.Bottom + 25;
                    }

                    // The wait cursor set here is reset in the finally block on every exit path.
                    this.Parent.Cursor = Cursors.WaitCursor;
                    pnOffice365Backup.BringToFront();
                    pnOffice365Backup.Visible = true;
                    pnlOffice365Restore.Visible = false;
                    // Lays out the options row from left to right: the help icon 4 pixels after
                    // the online radio, the local radio 120 pixels after that icon, and then the
                    // combo box and its help icon 4 pixels apart.
                    pictOnlineBkpHelp.Left = rbOnlineBackup.Right + 4;
                    rbLocalBackup.Left = pictOnlineBkpHelp.Right + 120;
                    cmbLocalEncrypt.Left = rbLocalBackup.Right + 4;
                    pictLocalBkpHelp.Left = cmbLocalEncrypt.Right + 4;
                    // Index 1 is "Encrypt local backup data". If the index changes,
                    // cmbLocalEncrypt_SelectedIndexChanged clears txtBackupDest; any saved
                    // LocalPath loaded later fills it again.
                    cmbLocalEncrypt.SelectedIndex = 1;
                    
                    // The text box fills the space between the label and the browse button, with
                    // 5-pixel gaps. For example, a list right edge of 690 and a button width of 32
                    // put the button at 658; a label ending at 214 then gives a text box at 219
                    // that is 658 − 219 − 5 = 434 wide.
                    txtBackupDest.Left = lblOffice365LocalBkpPath.Right + 5;
                    btnBrowsePath.Top = txtBackupDest.Top - 1;
                    btnBrowsePath.Left = (this.lvwBkpDatabases.Right - this.btnBrowsePath.Width);
                    txtBackupDest.Width = this.btnBrowsePath.Left - txtBackupDest.Left - 5;
                    btnSaveBkpset.Top = btnDeleteBkpset.Top = btnOffice365BkpSchNow.Top;
                    // Checking the local radio fires rbLocalBackup_CheckedChanged. The code then
                    // reads PortableDrive and keeps its first character as a drive letter, so a
                    // stored value starting with E gives "E:\" and the browse button is disabled.
                    if (IsFromLocalBackup)
                    {
                        rbLocalBackup.Checked = true;
                        string strPath = string.Empty;
                        objUtil.ReadUserProfile(ApplicationDetails.AppDataPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref strPath);
                        if (strPath.Length > 0)
                        {
                            strPath = strPath[0].ToString();
                            txtBackupDest.Text = strPath + @":\";
                            btnBrowsePath.Enabled = false;
                        }
                    }
                    else
                    {
                        rbOnlineBackup.Checked = true;
                    }
                    lvwBkpDatabases.m_ListViewControl.Items.Clear();
                    if (mListMailBoxes != null && mListMailBoxes.Count > 0)
                    {
                        ListViewItem objListViewItem = new ListViewItem();
                        foreach (string sMailbox in mListMailBoxes)
                        {
                            objListViewItem = new ListViewItem();
                            objListViewItem.Text = sMailbox.ToString();
                            objListViewItem.SubItems.Add(string.Empty);
                            lvwBkpDatabases.m_ListViewControl.Items.Add(objListViewItem);
                        }
                        // The saved selection is applied only when the list has items to match it
                        // against.
                        LoadOffice365BkpSetContent(Constants.OFFICE365_BKPSET);
                    }
                    // Called directly with null arguments because a radio that is already checked
                    // raises no CheckedChanged. Each handler acts only when its own radio is
                    // checked, so exactly one of them applies its layout.
                    rbOnlineBackup_CheckedChanged(null, null);
                    rbLocalBackup_CheckedChanged(null, null);
                }
                else
                {
                   
                    // The restore list was already cleared above; the mailboxes go into
                    // lvwRstDatabases on this path.
                    lvwBkpDatabases.m_ListViewControl.Items.Clear();
                    if (mListMailBoxes != null && mListMailBoxes.Count > 0)
                    {
                        ListViewItem objListViewItem = new ListViewItem();                        
                        foreach (string sMailbox in mListMailBoxes)
                        {
                            objListViewItem = new ListViewItem();
                            objListViewItem.Text = sMailbox.ToString();
                            objListViewItem.SubItems.Add(string.Empty);
                            lvwRstDatabases.m_ListViewControl.Items.Add(objListViewItem);
                        }                        
                    }

                    pnlOffice365Restore.BringToFront();
                    pnlOffice365Restore.Visible = true;
                    pnOffice365Backup.Visible = false;
                    rbRestoreOffice365.Checked = true;
                    lblOflFilePath.Text = "Select Microsoft 365 mailbox folder from '" + IBIDOFFICE365BACKUP + "' for restore.";

                    #region Updation Restore Progress On Loading

                    
                    try
                    {
                        // ofc365rst.txt is written by btnRestore_Click and read back here so a
                        // restore still running from an earlier visit shows as in progress.
                        if (File.Exists(ApplicationDetails.AppDataPath
                                   + @"\IBCOMMON\ofc365rst.txt"))
                        {
                            string strRestoreDetails = string.Empty;
                            string strRestorePath = string.Empty;
                            string strRstOption = string.Empty;

                            objUtil.Read_File(ApplicationDetails.AppDataPath + "\\IBCOMMON\\", "ofc365rst.txt", ref strRestoreDetails);
                            // Blank lines are dropped, but a "localpath: " line with no path is
                            // kept. A mailbox restore with no local path therefore still gives the
                            // three entries "online", "onlinepath: X" and "localpath: ".
                            string[] strRestoreVal = strRestoreDetails.Split(new string[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);

                            // Fewer than three entries leave the panel in its normal, unlocked
                            // state.
                            if (strRestoreVal.Length >= 3)
                            {
                                IsRestoreInProgress = true;
                                EnableDisableCtrl(false);
                                lblRestoreProgress.Visible = true;
                                strRstOption = strRestoreVal[0];
                                if (strRstOption.Trim().ToLowerInvariant() == "online")
                                {
                                    rbRestoreOffice365.Checked = true;
                                }
                                else if (strRstOption.Trim().ToLowerInvariant() == "local")
                                {
                                    rbRestoreLocal.Checked = true;
                                }
                                // Removing the key and then trimming also drops the space that
                                // btnRestore_Click writes after each colon.
                                txtOflFilePath.Text = strRestoreVal[1].Replace("onlinepath:", "").Trim();
                                txtRestoreLocalPath.Text = strRestoreVal[2].Replace("localpath:", "").Trim();

                                // Watching runs on a separate thread. ThreadMethod marshals back
                                // onto the UI thread only for the completion handling.
                                Thread threadRestoreRefresh = new Thread(() =>
                                {
                                    ThreadMethod();
                                });
                                // A background thread does not keep the process alive on exit
                                // while it waits for the marker to disappear.
                                threadRestoreRefresh.IsBackground = true;
                                threadRestoreRefresh.Start();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        objUtil.Write_Trace("Error in Office365Control.Launch1. Reason : " + ex.ToString());
                    }
                    #endregion

                }
                this.BringToFront();
                return true;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Office365Control.Launch. Reason : " + ex.ToString());
                return false;
            }
            finally
            {
                // Runs on every return path, including the cancelled login and the exception path.
                this.Parent.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Used with Control.Invoke to run lambdas and the message handler on the UI thread.
        /// </summary>
        public delegate void MethodInvoker();
        public delegate void ParameterizedMethodInvoker(object param, TCPMessage message);
        /// <summary>
        /// Waits until ofc365rst.txt is deleted, then runs the same completion handling as the
        /// background worker. When called off the UI thread, it waits there, checking once per
        /// second, and then runs the completion handling on the UI thread through Invoke.
        /// </summary>
        private void ThreadMethod()
        {
            try
            {

                if (this.InvokeRequired)
                {
                    // The marker is checked once per second. The loop has no time limit and ends
                    // only when the file is gone.
                    while (File.Exists(ApplicationDetails.AppDataPath + @"\IBCOMMON\ofc365rst.txt"))
                    {
                        Thread.Sleep(1000);
                    }
                    // Passing null for the event arguments makes the completion handler skip its
                    // result check, so the completion message is shown whether or not the restore
                    // succeeded.
                    this.Invoke(new MethodInvoker(() => bgWorkerRestore_RunWorkerCompleted(null, null)));
                    return;
                }

                // When the call is already on the UI thread, DoEvents keeps the window responsive
                // between one-second sleeps. Because this is a do-while loop, it always sleeps at
                // least once before it checks the file.
                do
                {
                    Application.DoEvents();
                    Thread.Sleep(1000);
                }
                while (File.Exists(ApplicationDetails.AppDataPath + @"\IBCOMMON\ofc365rst.txt"));

                bgWorkerRestore_RunWorkerCompleted(null, null);
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Office365Control.ThreadMethod: " + ex.ToString());
            }
        }        

        /// <summary>
        /// Passes the login dialog's polling event on to this control's subscribers, with this
        /// control as sender.
        /// </summary>
        void office365Login_StopServicePolling(object sender, Util.StatusEventArgs e)
        {
            if (StopServicePolling != null)
            {
                StopServicePolling(this, e);
            }
        }

        /// <summary>
        /// Applies a saved backup set to the backup list. All items are unchecked first so that
        /// checks from a previously shown set do not remain.
        /// </summary>
        private void LoadOffice365BkpSetContent(string sBkpSetName)
        {
            try
            {
                // Resetting database checkbox
                string strselectall = string.Empty;
                lvwBkpDatabases.m_ListViewControl.Items.Cast<ListViewItem>().ToList().ForEach(item => item.Checked = false);
                // The hashtable from GetSQLBackupsetContent can hold "LocalPath", "SelectAll" and
                // "Databases", the last as a string array. An empty table leaves the list
                // unchecked and the destination unchanged.
                Hashtable hashOffice365Content = objUtil.GetSQLBackupsetContent(ApplicationDetails.UserName, sBkpSetName);

                if (hashOffice365Content.Count > 0)
                {
                    if (hashOffice365Content["LocalPath"] != null)
                    {
                        txtBackupDest.Text = hashOffice365Content["LocalPath"].ToString();
                    }
                    if (hashOffice365Content["SelectAll"] != null)
                    {
                        strselectall = hashOffice365Content["SelectAll"].ToString();
                    }

                    // A select-all flag, compared after trimming and lower-casing, checks every
                    // item and ignores the stored mailbox list.
                    if (strselectall.Trim().ToLower().Equals(Constants.SELECTALLTRUE))
                    {
                        lvwBkpDatabases.chk_Selectall.Checked = true;
                        lvwBkpDatabases.m_ListViewControl.Items.Cast<ListViewItem>().ToList().ForEach(item => item.Checked = true);
                    }
                    else if (hashOffice365Content["Databases"] != null && hashOffice365Content["Databases"] is String[])
                    {                      
                        string[] dbs = (string[])hashOffice365Content["Databases"];
                        foreach (ListViewItem item in lvwBkpDatabases.m_ListViewControl.Items)
                        {
                            // Matching uses List.Contains, so a stored name must equal the item
                            // text exactly, including case.
                            if (new List<string>(dbs).Contains(item.Text))
                            {
                                item.Checked = true;
                            }
                        }
                    }
                }
                // Loading backupset
                List<string> mlistBkpSetNames = new List<string>();
                int iType = Convert.ToInt32(BackupSetType.Office365);

                objUtil.ReadXMLBackupset(ApplicationDetails.UserName, ref mlistBkpSetNames, iType);

                if (mlistBkpSetNames.Count > 0)
                {
                    // The buttons are shown when the base set name exists, whichever name was
                    // loaded. They are hidden in Launch and when the set is deleted, not here.
                    if (mlistBkpSetNames.Contains(Constants.OFFICE365_BKPSET))
                    {
                        btnSaveBkpset.Visible = true;
                        btnDeleteBkpset.Visible = true;
                        
                    }
                }
            }
            catch (Exception er)
            {
                Util objutil = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                objutil.Write_Trace("Error in Office365Control.LoadOffice365BkpSetContent: " + er.ToString());
            }
        }

        /// <summary>
        /// Schedules only after a successful save. The name gets the same suffix rules as
        /// SaveBackupSet: none for online, "[Local]" or "[Both]" otherwise, so the scheduler
        /// receives the name that was just written.
        /// </summary>
        private void btnOffice365BkpSchNow_Click(object sender, EventArgs e)
        {
            try
            {
                if (SaveBackupSet())
                {
                    string backupsetName = Constants.OFFICE365_BKPSET;
                    if (rbLocalBackup.Checked)
                    {
                        backupsetName += "[Local]";
                    }
                    else if (rbBothBackup.Checked)
                    {
                        backupsetName += "[Both]";
                    }
                    if (LaunchSchedulerScreen != null)
                    {
                        LaunchSchedulerScreen(new ScheduleEventArgs() { BackupSet = backupsetName, IsLocalBackup = rbLocalBackup.Checked });
                    }
                }
            }
            catch (Exception er)
            {
                objUtil.Write_Trace("Error in Office365Control.btnOffice365BkpSchNow_Click: " + er.ToString());
            }
        }

        /// <summary>
        /// Writes the current selection as a backup set. Returns true only when every check passes
        /// and both the set XML and the _bkpdata.txt file were written; each failure shows its own
        /// message, except exceptions, which are only traced.
        /// </summary>
        private bool SaveBackupSet()
        {
            string strSelectAll = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(txtBackupDest.Text))
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SEL_OFFICE365"));
                    return false;
                }
                // The drive-not-ready message shows the first three characters of the destination,
                // such as "D:\" for "D:\Backups".
                if (!Util.IsDriveReady(txtBackupDest.Text))
                {
                    MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("DISKIMG_SEL_DRIVE_NOT_READY"), txtBackupDest.Text.ToString().Substring(0, 3)), ELMERAIDRIVE);
                    return false;
                }
                if (lvwBkpDatabases.m_ListViewControl.CheckedItems.Count <= 0)
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_OFFICE365_SEL_DB"));
                    return false;
                }
                List<string> m_HashTable = new List<string>();
                foreach (ListViewItem Item in lvwBkpDatabases.m_ListViewControl.CheckedItems)
                {
                    if (Item != null)
                    {
                        m_HashTable.Add(Item.Text);
                    }
                }
                 // The select-all flag follows the header check box, not a comparison of checked
                 // and total item counts.
                 if (lvwBkpDatabases.chk_Selectall.Checked)
                {
                    strSelectAll = Constants.SELECTALLTRUE;
                }
                else
                {
                    strSelectAll = Constants.SELECTALLFALSE;
                }

                string strBackupsetName = Constants.OFFICE365_BKPSET;
                if (rbLocalBackup.Checked)
                {
                    // With encryption selected, answering No cancels before anything is written.
                    // Index 0 skips the question entirely.
                    if (cmbLocalEncrypt.SelectedIndex == 1 && MessageBoxForm.Show("Would you like to encrypt the local backup data?", MessageBoxFormButtons.YesNo) == DialogResult.No)
                    {
                        return false;
                    }
                    strBackupsetName = strBackupsetName + "[Local]";
                    // Stores the combo index as "0" or "1" in the shared IBCOMMON profile, not the
                    // per-user one.
                    objUtil.WriteUserProfile(ApplicationDetails.AppDataPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "Office365LocalEnc", Convert.ToString(cmbLocalEncrypt.SelectedIndex));
                }
                else if (rbBothBackup.Checked)
                {
                    strBackupsetName = strBackupsetName + "[Both]";
                }

                try
                {
                    // Read failures are swallowed, which leaves the credentials from the login
                    // dialog in place. A successful read replaces the password value with
                    // "tenant=" followed by the file contents.
                    m_strUserName = File.ReadAllText(ApplicationDetails.AppDataPath + @"IBCOMMON\user.txt");
                    m_strPassword = "tenant=" + File.ReadAllText(ApplicationDetails.AppDataPath + @"IBCOMMON\tenant.txt");
                }
                catch { }
                                
                if (string.IsNullOrEmpty(m_strUserName) || string.IsNullOrEmpty(m_strPassword))
                {
                    MessageBoxForm.Show("Unable to get token id.");
                    return false;
                }
                // The set is registered in the backup-set XML before its data file is written. A
                // failure there stops the save with no data file written.
                if (objUtil.WriteBackupSetXML(strBackupsetName, ApplicationDetails.UserName, BackupSetType.Office365))
                {
                    // Builds the file line by line as Server=, Username=, Password= (passed
                    // through Util.EncryptPwd), LocalPath= and SelectAll=, followed by one line
                    // per checked mailbox. Two checked mailboxes a@x and b@x end the file with
                    // those two lines.
                    string strContent = string.Format("Server={0}", m_strServerName);
                    strContent = string.Format("{0}\r\n{1}", strContent, "Username=" + m_strUserName);
                    strContent = string.Format("{0}\r\n{1}", strContent, "Password=" + Util.EncryptPwd(m_strPassword));
                    strContent = string.Format("{0}\r\n{1}", strContent, "LocalPath=" + txtBackupDest.Text);
                    strContent = string.Format("{0}\r\n{1}", strContent, "SelectAll=" + strSelectAll);
                    strContent = string.Format("{0}\r\n{1}", strContent, string.Join(Environment.NewLine, m_HashTable.ToArray()));

                    string FileName = objUtil.GetBackupsetFilename(strBackupsetName, ApplicationDetails.UserName, false);
                    if (!objUtil.WriteFile(ApplicationDetails.AppDataPath + "\\" + "IBCOMMON" + "\\" + ApplicationDetails.UserName + @"\", FileName + "_bkpdata.txt", strContent, Encoding.Unicode))
                    {
                        
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SQL_ERR_BKSET"));
                        return false;
                    }
                }
                else
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SQL_ERR_BKSETXML"));
                    return false;
                }
            }
            catch (Exception er)
            {
                objUtil.Write_Trace("Error in Office365Control.SaveBackupSet: " + er.ToString());
                return false;
            }
            
            return true;
        }

        #region Delete Backup Folder
        /// <summary>
        /// Empties a directory tree without recursion by using an explicit stack. It clears
        /// Archive, ReadOnly and Hidden so that deletes are not refused for read-only files. Every
        /// error is swallowed, so callers learn the outcome only by checking whether the folder
        /// still exists.
        /// </summary>
        public static void ForceDeleteDirectory(string path)
        {
            try
            {

                DirectoryInfo diPath;
                Stack<DirectoryInfo> stackOfDI = new Stack<DirectoryInfo>();

                diPath = new DirectoryInfo(path);

                stackOfDI.Push(diPath);

                while (stackOfDI.Count > 0)
                {

                    DirectoryInfo di = stackOfDI.Pop();
                    // Clearing only these three bits keeps the others; for example, ReadOnly |
                    // Directory becomes Directory.
                    di.Attributes = di.Attributes & ~(FileAttributes.Archive | FileAttributes.ReadOnly | FileAttributes.Hidden);

                    // Child directories are pushed before this level's files are deleted, so every
                    // directory is visited and emptied before the final recursive delete.
                    DirectoryInfo[] dis = di.GetDirectories();
                    foreach (DirectoryInfo directoryInfo in dis)
                    {
                        stackOfDI.Push(directoryInfo);
                    }

                    FileInfo[] files = di.GetFiles();
                    foreach (FileInfo file in files)
                    {
                        file.Attributes = file.Attributes & ~(FileAttributes.Archive | FileAttributes.ReadOnly | FileAttributes.Hidden);
                        try
                        {
                            file.Delete();
                        }
                        catch { }
                    }
                }

                try
                {
                    // By now only empty directories should remain, and the recursive delete
                    // removes them along with the root.
                    diPath.Delete(true);
                }
                catch { }

            }

            catch
            {

            }

        }

        /// <summary>
        /// Removing Backupset folder
        /// </summary>
        /// <param name="Folderpath">Backupset folder.</param>
        public static void DeleteBackupsetfolder(string Folderpath)
        {

            try
            {
                // Paths of three characters or fewer, such as a bare "C:\" root, are never passed
                // to ForceDeleteDirectory. A null path throws here, which the outer catch turns
                // into a silent return.
                if (Folderpath.Length <= 3)
                {
                    return;
                }

                if (!Directory.Exists(Folderpath))
                {
                    return;
                }
                // Makes up to seven attempts, each after a one-second pause, and stops as soon as
                // the folder is gone. A folder that cannot be removed therefore costs about seven
                // seconds before this method gives up.
                int iTest = 0;
                while (true)
                {
                    try
                    {
                        if (iTest >= 7)
                        {
                            break;
                        }

                        System.Threading.Thread.Sleep(1000);
                        ForceDeleteDirectory(Folderpath);
                        if (System.IO.Directory.Exists(Folderpath))
                        {
                            iTest++;
                        }
                        else
                        {
                            break;
                        }

                    }
                    catch
                    {
                        iTest++;
                    }
                }
            }
            catch
            {

            }


        }
        #endregion

        /// <summary>
        /// Validates the chosen backup folder and restore target, locks the panel, writes the
        /// in-progress marker, and hands a three-string parameter list to the worker.
        /// </summary>
        private void btnRestore_Click(object sender, EventArgs e)
        {
            try
            {
                List<string> mParam = new List<string>();
                string ServerPath = string.Empty, BrickPath = string.Empty, RestoreMailBox=string.Empty;

                // While the backup marker ofc365bkp.txt exists, no restore is started.
                if (File.Exists(ApplicationDetails.AppDataPath + @"\IBCOMMON\ofc365bkp.txt"))
                {
                    MessageBoxForm.Show("Microsoft 365 backup is in progress, try later.");                    
                    return;
                }

                if (string.IsNullOrEmpty(txtOflFilePath.Text))
                {
                    MessageBoxForm.Show("Select the Microsoft 365 mailbox folder from '" + IBIDOFFICE365BACKUP + "' for restore");
                    txtOflFilePath.Focus();
                    return;
                }

                ServerPath = txtOflFilePath.Text.Trim();
                string Status = "";
                // Reads the Success value under Backup in the selected folder's backup.ini. Only
                // "true", compared after trimming and lower-casing, lets the restore go ahead; an
                // empty or missing value and any other text are both rejected.
                objUtil.ReadUserProfile(ServerPath, "backup.ini", "Backup", "Success", ref Status);

                if (string.IsNullOrEmpty(Status))
                {
                    string MailboxName = Path.GetFileName(ServerPath);
                    MessageBoxForm.Show("Selected Microsoft 365 mailbox '" + MailboxName + "' is invalid due to incomplete or failed backup. Select a valid Microsoft 365 mailbox.");
                    txtOflFilePath.Focus();
                    return;
                }
                else
                {
                    if(Status.Trim().ToLowerInvariant() != "true")
                    {
                        string MailboxName = Path.GetFileName(ServerPath);
                        MessageBoxForm.Show("Selected Microsoft 365 mailbox '" + MailboxName + "' is invalid due to incomplete or failed backup. Select a valid Microsoft 365 mailbox.");
                        txtOflFilePath.Focus();
                        return;
                    }
                }

                if (rbRestoreOffice365.Checked)
                {
                    if (lvwRstDatabases.m_ListViewControl.SelectedItems.Count <= 0)
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BRICK_SELMAILBOX"));
                        lvwRstDatabases.m_ListViewControl.Focus();
                        return;
                    }
                    RestoreMailBox = lvwRstDatabases.m_ListViewControl.SelectedItems[0].Text.Trim();
                    string strMailBox = RestoreMailBox.Substring(0, RestoreMailBox.IndexOf('@'));
                    BrickPath = ServerPath.Substring(ServerPath.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                    if (strMailBox.Trim().ToLowerInvariant() != BrickPath.Trim().ToLowerInvariant())
                    {
                        MessageBoxForm.Show("Select the same mail box for restore.");
                        return;
                    }
                    // The worker receives the mode, then the target mailbox, then the backup
                    // folder, in that order.
                    mParam.Add("RestoreToOffice365");
                    mParam.Add(RestoreMailBox);
                    mParam.Add(ServerPath);                 
                }
                else if (rbRestoreLocal.Checked)
                {
                    if (string.IsNullOrEmpty(txtRestoreLocalPath.Text))
                    {
                        MessageBoxForm.Show("Select the local path to restore data.");
                        txtRestoreLocalPath.Focus();
                        return;
                    }
                    BrickPath = ServerPath.Substring(ServerPath.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                    try
                    {
                        // Any existing target folder is cleared first. A delete error is only
                        // reported, whereas a create error below stops the restore.
                        if (Directory.Exists(txtRestoreLocalPath.Text + IBIDOFFICE365RESTORE + @"\" + BrickPath))
                        {
                            DeleteBackupsetfolder(txtRestoreLocalPath.Text + IBIDOFFICE365RESTORE + @"\" + BrickPath);
                        }
                    }
                    catch (Exception Er)
                    {
                        MessageBoxForm.Show("Error in Delete folder: " + txtRestoreLocalPath.Text + IBIDOFFICE365RESTORE + @"\" + BrickPath + "\nReason: " + Er.Message.ToString());                        
                    }
                    try
                    {
                        Directory.CreateDirectory(txtRestoreLocalPath.Text + IBIDOFFICE365RESTORE + @"\" + BrickPath);
                    }
                    catch (Exception Er)
                    {
                        MessageBoxForm.Show("Error in Create folder: " + txtRestoreLocalPath.Text + IBIDOFFICE365RESTORE + @"\" + BrickPath + "\nReason: " + Er.Message.ToString());                        
                        return;
                    }
                    // The mode is followed by the local target folder and then the backup folder.
                    mParam.Add("RestoreToLocal");
                    mParam.Add(txtRestoreLocalPath.Text + IBIDOFFICE365RESTORE + @"\" + BrickPath);
                    mParam.Add(ServerPath);
                }

                // The panel is locked before the worker starts and is unlocked only in
                // bgWorkerRestore_RunWorkerCompleted.
                lblRestoreProgress.Visible = true;
                BTNVIEWERRORLOG.Visible = false;
                IsRestoreInProgress = true;
                EnableDisableCtrl(false);
                

                #region Writting Restore into Text file

                
                string strRestoreContent = string.Empty;
                
                if (rbRestoreOffice365.Checked)
                {
                    strRestoreContent = "online";
                }
                else
                {
                    strRestoreContent = "local";
                }

                // Three lines: the mode, "onlinepath: " plus the backup folder, and "localpath: "
                // plus the local path. Launch splits this file on line breaks and strips these
                // prefixes.
                strRestoreContent = strRestoreContent + Environment.NewLine
                                                                 + "onlinepath: " + txtOflFilePath.Text + Environment.NewLine
                                                                 + "localpath: " + txtRestoreLocalPath.Text;

                // Any old marker is removed before the new one is written, so Launch never reads
                // content from an earlier restore.
                Util.DeleteFileEx(ApplicationDetails.AppDataPath
                                   + @"\IBCOMMON\ofc365rst.txt");
                objUtil.WriteFile(ApplicationDetails.AppDataPath
                                  + @"\IBCOMMON\", "ofc365rst.txt",
                                  strRestoreContent, Encoding.Unicode);

                #endregion
                // The list becomes e.Argument; bgWorkerRestore_DoWork acts only when the argument
                // is a List<string>.
                bgWorkerRestore.RunWorkerAsync(mParam);
            }
            catch (Exception Ex)
            {
                objUtil.Write_Trace("Error in Office365Control.btnRestore_Click: "
                                    + Ex.ToString());
            }
        }
      
        /// <summary>
        /// Locks or unlocks every restore input together. Unlocking turns the local-path controls
        /// on whichever restore radio is checked.
        /// </summary>
        private void EnableDisableCtrl(bool bEnable)
        {
            try
            {
                lvwRstDatabases.Enabled = txtOflFilePath.Enabled = bEnable;
                btnRestore.Enabled = btnBrowseOflFile.Enabled = bEnable;
                txtRestoreLocalPath.Enabled = btnRstBrowseLocalPath.Enabled = bEnable;
                rbRestoreOffice365.Enabled = rbRestoreLocal.Enabled = bEnable;                
            }
            catch { }
        }

        /// <summary>
        /// Raised with false when online backup is selected.
        /// </summary>
        public event EventHandler<VersionInfoArgs> VersionInfoVisibleChanged;
        #region GuiEvent
        /// <summary>
        /// CheckedChanged fires on both check and uncheck, so the work is guarded by Checked.
        /// Because the label auto-sizes, its new text changes its width, and the text box is laid
        /// out again from the label's right edge.
        /// </summary>
        private void rbOnlineBackup_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rbOnlineBackup.Checked) //Online
                {
                    cmbLocalEncrypt.Enabled = false;
                    lblOffice365LocalBkpPath.Text = "Microsoft 365 backup temporary path";
                    txtBackupDest.Left = lblOffice365LocalBkpPath.Right + 5;
                    txtBackupDest.Width = this.btnBrowsePath.Left - txtBackupDest.Left - 5;
                    btnBrowsePath.Enabled = true;
                    LoadOffice365BkpSetContent(Constants.OFFICE365_BKPSET);
                    if (VersionInfoVisibleChanged != null)
                    {
                        VersionInfoVisibleChanged(this, new VersionInfoArgs(false));
                    }
                }
            }
            catch (Exception er)
            {
                objUtil.Write_Trace("Error in rbOnlineBackup_CheckedChanged. Reason : " + er.ToString());
            }
        }

        /// <summary>
        /// Wired to both the local and the "Both" radios, but it acts only when the local radio is
        /// checked. It then loads the "[Local]" variant of the set.
        /// </summary>
        private void rbLocalBackup_CheckedChanged(object sender, EventArgs e)
        {
            string strPath = string.Empty;
            try
            {
                if (rbLocalBackup.Checked)
                {
                    cmbLocalEncrypt.Enabled = true;
                    // Index 0 means no encryption: the portable drive becomes the fixed
                    // destination. Any other index clears the destination and lets the user browse
                    // for a temporary path.
                    if (cmbLocalEncrypt.SelectedIndex == 0)
                    {
                        lblOffice365LocalBkpPath.Text = "Microsoft 365 local backup path";
                        objUtil.ReadUserProfile(ApplicationDetails.AppDataPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref strPath);
                        if (strPath.Length > 0)
                        {
                            strPath = strPath[0].ToString();
                            txtBackupDest.Text = strPath + @":\";
                            btnBrowsePath.Enabled = false;
                        }
                    }
                    else
                    {
                        lblOffice365LocalBkpPath.Text = "Microsoft 365 local backup temporary path";
                        txtBackupDest.Text = string.Empty;
                        btnBrowsePath.Enabled = true;
                    }
                    txtBackupDest.Left = lblOffice365LocalBkpPath.Right + 5;
                    txtBackupDest.Width = this.btnBrowsePath.Left - txtBackupDest.Left - 5;
                    LoadOffice365BkpSetContent(Constants.OFFICE365_BKPSET + "[Local]");
                }
            }
            catch (Exception er)
            {
                objUtil.Write_Trace("Error in rbLocalOrBothBackup_CheckedChanged. Reason : " + er.ToString());
                strPath = strPath[0].ToString();
                txtBackupDest.Text = strPath + @":\";
            }
        }

        #endregion


        #region TextBox method
        #region TextBox method
        /// <summary>
        /// The tooltip text is attached only when the icon is clicked. With ShowAlways set, it then
        /// appears whenever the pointer hovers over the icon.
        /// </summary>
        private void pictOnlineBkpHelp_Click(object sender, EventArgs e)
        {
            try
            {
                toolTip1.SetToolTip(pictOnlineBkpHelp, ToolTips.GetLocalizationString("MSG_ADV_ONLINE_BKP"));

            }
            catch
            {
            }
        }

        private void pictLocalBkpHelp_Click(object sender, EventArgs e)
        {
            try
            {
                toolTip1.SetToolTip(pictLocalBkpHelp, ToolTips.GetLocalizationString("MSG_ADV_LOCAL_BKP"));

            }
            catch
            {
            }
        }

        /// <summary>
        /// Keeps reopening the folder dialog until the user picks a folder that passes the
        /// write-access check. Cancelling returns with the destination unchanged, and an empty
        /// selection also reopens the dialog.
        /// </summary>
        private void btnBrowsePath_Click(object sender, EventArgs e)
        {
            try
            {
                folderBrowserDialog1 = new LocalFolderBrowseDialog();
                folderBrowserDialog1.IncludeNetworkDrive = true;
                folderBrowserDialog1.Caption = LocalizationUtility.GetLocalizationString("MSG_SEL_LOCAL_DIR");
                Util objUtil = new Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);
                string mSelectedFolder = string.Empty;
                bool bIsWriteAccess = false;
                do
                {
                    if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                    {
                        mSelectedFolder = folderBrowserDialog1.SelectedFolder;
                        if (!string.IsNullOrEmpty(mSelectedFolder))
                        {
                            bIsWriteAccess = objUtil.ChkforWriteAccess_Folder(mSelectedFolder);
                            if (!bIsWriteAccess)
                            {
                                MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_PERMISSONDENIED"), mSelectedFolder), string.Empty, MessageBoxFormButtons.OK);
                            }
                        }
                    }
                    else
                    {
                        return;
                    }
                } while (!bIsWriteAccess);
                txtBackupDest.Text = mSelectedFolder;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Applies the same destination rules as rbLocalBackup_CheckedChanged for each encryption
        /// choice, whichever backup radio is checked, and then lays out the text box again.
        /// </summary>
        private void cmbLocalEncrypt_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (cmbLocalEncrypt.SelectedIndex == 0)
                {
                    lblOffice365LocalBkpPath.Text = "Microsoft 365 local backup path";
                    string strPath = string.Empty;
                    objUtil.ReadUserProfile(ApplicationDetails.AppDataPath + "IBCOMMON\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref strPath);
                    if (strPath.Length > 0)
                    {
                        strPath = strPath[0].ToString();
                        txtBackupDest.Text = strPath + @":\";
                        btnBrowsePath.Enabled = false;
                    }
                }
                else
                {
                    lblOffice365LocalBkpPath.Text = "Microsoft 365 local backup temporary path";
                    txtBackupDest.Text = string.Empty;
                    btnBrowsePath.Enabled = true;
                }
                txtBackupDest.Left = lblOffice365LocalBkpPath.Right + 5;
                txtBackupDest.Width = this.btnBrowsePath.Left - txtBackupDest.Left - 5;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Accepts a folder only when its grandparent path ends with
        /// Constants.OFFICE365_BKP_FOLDER. Otherwise it shows a hint and reopens the dialog;
        /// cancelling leaves txtOflFilePath unchanged.
        /// </summary>
        private void btnBrowseOflFile_Click(object sender, EventArgs e)
        {
            try
            {
                string strPath = string.Empty;
                string strOfc365bkpfolder = string.Empty;
                LocalFolderBrowseDialog FolderSelectDialog = null;

                do
                {
                    FolderSelectDialog = new LocalFolderBrowseDialog();
                    FolderSelectDialog.IncludeNetworkDrive = true;
                    FolderSelectDialog.Caption = "Select Microsoft 365 mailbox folder from '" + IBIDOFFICE365BACKUP + "' for restore.";

                    if (FolderSelectDialog.ShowDialog() == DialogResult.OK)
                    {
                        // Trailing separators are trimmed so that LastIndexOfAny below finds
                        // the separator before the last folder name, not one at the very end.
                        strPath = FolderSelectDialog.SelectedFolder.TrimEnd(new char[] { '\\', '/' }).Trim();
                        // Paths of three characters or fewer, such as a drive root, skip this step
                        // and keep the previous value, which was already rejected, so the dialog
                        // opens again.
                        if (strPath.Length > 3)
                        {
                            string SubOflPath = strPath.Substring(0, strPath.LastIndexOfAny(new char[] { '\\', '/' }));//\\OL\\mailbox   or  \\OL
                            if (SubOflPath.Length > 3)
                            {
                                SubOflPath = SubOflPath.Substring(0, SubOflPath.LastIndexOfAny(new char[] { '\\', '/' }));
                            }
                            strOfc365bkpfolder = SubOflPath;
                        }
                        if (!strOfc365bkpfolder.EndsWith(Constants.OFFICE365_BKP_FOLDER))
                        {
                            MessageBoxForm.Show("Select the Microsoft 365 mailbox folder from '" + IBIDOFFICE365BACKUP + "' for restore");
                        }
                        FolderSelectDialog.Close();
                        FolderSelectDialog = null;
                    }
                    else
                    {
                        return;
                    }
                } while (!strOfc365bkpfolder.EndsWith(Constants.OFFICE365_BKP_FOLDER));
                txtOflFilePath.Text = strPath.Trim();
            }
            catch { }
        }

        /// <summary>
        /// Wired to both restore radios. The local-path controls are enabled only for a local
        /// restore while no restore is running.
        /// </summary>
        private void rbOffice365_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                if (rbRestoreOffice365.Checked)
                {
                    txtRestoreLocalPath.Enabled = btnRstBrowseLocalPath.Enabled = false;
                }
                else if (rbRestoreLocal.Checked)
                {
                    if(IsRestoreInProgress)
                    {
                        txtRestoreLocalPath.Enabled = btnRstBrowseLocalPath.Enabled = false;
                    }
                    else
                    {
                        txtRestoreLocalPath.Enabled = btnRstBrowseLocalPath.Enabled = true;
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Guarantees exactly one trailing backslash: "D:\" stays "D:\" and "D:\Out" becomes
        /// "D:\Out\". btnRestore_Click appends IBIDOFFICE365RESTORE directly after this path.
        /// </summary>
        private void btnBrowseLocalLoc_Click(object sender, EventArgs e)
        {
            try
            {
                string strPath = string.Empty;
                LocalFolderBrowseDialog FolderSelectDialog = null;
                FolderSelectDialog = new LocalFolderBrowseDialog();
                FolderSelectDialog.IncludeNetworkDrive = true;
                FolderSelectDialog.Caption = "Select the local location to restore Microsoft 365 mailbox";

                if (FolderSelectDialog.ShowDialog() == DialogResult.OK)
                {
                    strPath = FolderSelectDialog.SelectedFolder.TrimEnd(new char[] { '\\' }).Trim() + @"\";
                    FolderSelectDialog.Close();
                    FolderSelectDialog = null;
                }
                else
                {
                    return;
                }
                this.txtRestoreLocalPath.Text = strPath;
            }
            catch { }
        }

        private void pictRestoreOffice365_Click(object sender, EventArgs e)
        {
            try
            {
                toolTip1.SetToolTip(pictRestoreOffice365, "Restore to Microsoft 365 mailbox");
            }
            catch { }
        }

        private void pictRestoreLocal_Click(object sender, EventArgs e)
        {
            try
            {
                toolTip1.SetToolTip(pictRestoreLocal, "Restore of email, calendar, contacts to local location");
            }
            catch { }
        }
        #endregion
        #endregion

        #region Routines

        #region Background Job
        /// <summary>
        /// Called by the worker and by ThreadMethod with null arguments. The panel is always
        /// unlocked first, so it reopens even when the restore failed or the worker threw.
        /// </summary>
        void bgWorkerRestore_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                EnableDisableCtrl(true);
                lblRestoreProgress.Visible = false;
                IsRestoreInProgress = false;
                // With worker arguments, only a Result of true continues. A false result, or one
                // left unset because DoWork threw, returns silently.
                if (e != null && !(e.Result is bool && (bool)e.Result))
                {
                    return;
                }
                if (rbRestoreLocal.Checked)
                {
                    // For a local restore, choosing OK opens the restore folder under the chosen
                    // local path in the shell.
                    if (MessageBoxForm.Show("Microsoft 365 restore completed.", MessageBoxFormButtons.OKOpen) == DialogResult.OK)
                    {
                        Process.Start(txtRestoreLocalPath.Text.Trim() + "\\" + IBIDOFFICE365RESTORE);
                    }
                }
                else
                {
                    MessageBoxForm.Show("Microsoft 365 restore completed.");                    
                }
            }
            catch { }
        }

        /// <summary>
        /// Runs on the worker thread. It re-subscribes to TCP messages, sends the request, stops
        /// status polling and then waits for the response flag.
        /// </summary>
        private void bgWorkerRestore_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {                
                if (e.Argument is List<string>)
                {
                    

                    // Both flags are reset before subscribing, so a late response from an earlier
                    // run cannot end this wait.
                    bTCPResponceReceived = false;
                    bRestoreSucceeded = false;

                    #region 2.16 service TCP client event
                    try
                    {
                        // Removing the handler before adding it keeps exactly one subscription,
                        // even if an earlier run left one in place.
                        IDComponent.TCP.TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(Instance_MessageReceived);
                    }
                    catch
                    { }
                    IDComponent.TCP.TCPClientWrapper.Instance.MessageReceived += new MessageReceivedEventHandler(Instance_MessageReceived);
                    #endregion

                    List<string> RestoreParam = e.Argument as List<string>;
                    IDComponent.TCP.TCPClientWrapper.Instance.SendMessage(new IDComponent.TCP.Office365Restore(RestoreParam,m_strUserName,m_strPassword));

                    #region 2.16 stop Backup Status polling
                    if (StopServicePolling != null)
                    {
                        // Raised from the worker thread, so subscribers receive it on that thread.
                        StopServicePolling(this, new Util.StatusEventArgs("1"));
                    }
                    #endregion

                    #region Waiting for TCP server responce

                    // There is no timeout. The loop ends when an Office365Restore response of any
                    // outcome sets bTCPResponceReceived, or when the service has stopped.
                    do
                    {
                        System.Threading.Thread.Sleep(1000);
                        Application.DoEvents();
                    }
                    while (!bTCPResponceReceived && !Util.IsServiceStopped());
                    // Copies the outcome that Instance_MessageReceived stored. If the wait ended
                    // because the service stopped, the value is still the false set above.
                    e.Result = bRestoreSucceeded;
                    IDComponent.TCP.TCPClientWrapper.Instance.MessageReceived -= new MessageReceivedEventHandler(Instance_MessageReceived);
                    #endregion
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in Office365Control.bgWorkerRestore_DoWork: " + ex.ToString());
            }
            
        }
        #endregion
                
        /// <summary>
        /// Deletes the base set, or its "[Local]" variant when the local radio is checked, but only
        /// after the user confirms with Yes.
        /// </summary>
        private void btnDeleteBkpset_Click(object sender, EventArgs e)
        {
            string strLocalBackup = string.Empty;
            try
            {
                if (rbLocalBackup.Checked)
                {
                    strLocalBackup = "[Local]";
                }
                string sbackupsetname = string.Format("{0}{1}", Constants.OFFICE365_BKPSET, strLocalBackup);
                if (MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_DELETE"), sbackupsetname), string.Empty, MessageBoxFormButtons.YesNo) != DialogResult.Yes)
                {
                    return;
                }

                // The UI is reset and the scheduler refreshed only when the set was removed; the
                // backup job is removed after that.
                if (objUtil.RemoveBackupSet(sbackupsetname, BackupSetType.Office365, ApplicationDetails.UserName))
                {
                    foreach (ListViewItem Item in lvwBkpDatabases.m_ListViewControl.CheckedItems)
                    {
                        if (Item != null)
                            Item.Checked = false;
                    }
                    txtBackupDest.Text = string.Empty;
                    btnDeleteBkpset.Visible = false;
                    btnSaveBkpset.Visible = false;
                    if (RefreshSchedulerScreen != null)
                    {
                        RefreshSchedulerScreen();
                    }
                    objUtil.RemoveBackupJob(sbackupsetname, BackupSetType.Office365, ApplicationDetails.UserName);
                    
                }
            }
            catch (Exception er)
            {
                objUtil.Write_Trace("Error in btnDeleteBkpset_Click. Reason : " + er.ToString());
            }
        }

        /// <summary>
        /// Failures show their messages inside SaveBackupSet, so only the success message is shown
        /// here.
        /// </summary>
        private void btnSaveBkpset_Click(object sender, EventArgs e)
        {
            if (SaveBackupSet())
            {
                MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_SAVE_SUCCESS"));
            }
        }
  
        #endregion              


    }
}
