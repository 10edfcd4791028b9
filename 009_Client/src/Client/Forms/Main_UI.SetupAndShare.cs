/*
 * Runs first-login setup for the signed-in user, shares remote files and folders through a
 * form-encoded POST, and handles a few menu and activation events for the main window.
 * DoFirstLogin reads flags from the per-user INI profiles and sends commands through the shared
 * TCP client. On a first login with no schedule it calls CreateDefaultBackupset, which fills
 * TVControl.EnumBkupSet and sets m_CurrentBackupSet before DoFirstLogin names that set in its
 * first-enumeration message. The FirstLogin key written at the end of DoFirstLogin keeps the
 * first-login branch from running again. ShareFilesFolders collects URL-encoded paths from
 * RestoresetData.txt, the search list or the selected remote node, picks the server and fixed
 * fields by APP_ID and account type, and opens a link built from the reply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.InteropServices;
using System.Web;
using Microsoft.Win32;
using System.Management.Automation;
using System.Security.Permissions;
using IDComponent.Utility;
using IDComponent.TCP;
using IDComponent.AppResource;
using IDComponent.Localization;
using IDComponent.Connect;
using IDComponent.MFTEnumeration;
using UserControls;
using UserControls.Utility;
using Client.TreeViews;
using Client.Utility;
using AdvanceBackup;


namespace Client.Forms
{
    public partial class Main_UI : Form
    {
        #region "Members"

        /// <summary>
        /// It does necessary activities related to first login
        /// </summary>
        public void DoFirstLogin()
        {
            // A fresh GlobalOperation supplies the app data path, executable path, user name,
            // password and profile name used throughout this method, and the Util built from it
            // does the profile reads and writes below.
            GlobalOperation objGlob = new GlobalOperation();
            Util objutil = new Util(objGlob.sAppPath, objGlob.sEXEPath);
            // Reused for two reads near the end, ShowRestoreDemo and then ShowLocalBkpDemo, and
            // reset to empty between them.
            string m_ShowVHDList = "";
            try
            {
                // Sends an UpdateUsersInfoCommand through the shared TCP client before the dedup
                // flag below is read and applied locally.
                TCPClientWrapper.Instance.SendMessage(new UpdateUsersInfoCommand());

                string ret = string.Empty;
                // Only the value "1" under IsDedupServer in the user's server INI turns dedup mode
                // on; any other value, an empty read included, turns it off.
                objUtil.ReadUserProfile(Util.GetLocalPath() + IBCOMMON + "\\" + UserDetails.GetUserDetailsObj().sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "IsDedupServer", ref ret);
                if (ret == "1")
                    UtilDedup.Instance.IsDedupServer = true;
                else
                    UtilDedup.Instance.IsDedupServer = false;

                // Runs after IsDedupServer is set, so UtilDedup updates user information with the
                // flag just read.
                UtilDedup.Instance.UpdateUsersInfo();

                // Installation-only work: store the computer name, send OS info on a separate
                // thread so this method does not wait for it, and write masterpropinstall as "new"
                // in the common INI.
                if (bIsInstallation)
                {
                    objutil.UpdateCompName(UserDetails.GetUserDetailsObj().sUsername);
                    // The lambda captures objutil and objGlob; the thread is started and never
                    // joined, so DoFirstLogin continues while the OS info call runs.
                    Thread t1 = new Thread(() => {
                        objutil.SendOSInfoScriptCall(objGlob.sUsername, objGlob.sPassword, objutil.GetCompName(objGlob.sUsername), true, true);
                    });
                    t1.Start();
                    objutil.WriteUserProfile(objGlob.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "masterpropinstall", "new");
                }
                string flgFirstLogin = "";
                // FirstLogin is written as "1" at the end of the try block, so a value of "0" or
                // an empty value means first-login setup has not completed.
                objutil.ReadUserProfile(objGlob.sAppPath + IBCOMMON + "\\" + objGlob.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "FirstLogin", ref flgFirstLogin);

                // Because the flag is written only after every earlier step succeeds, an exception
                // anywhere in the try block leaves it unset and this branch runs again on the next
                // call.
                if (flgFirstLogin == "0" || flgFirstLogin == "")
                {
                    // The schedule text also serves as a test: when it equals the localized
                    // MSG_NO_EVENT text, no schedule exists and the default backup sets are
                    // created.
                    lbl_NxtSchTime.Text = this.schControl.GetNextScheduleTime(true);

                    //if timebased -verify size  is added during the installation, it would be overwritten
                    //so writing this entry is mandatory to avoid dependency on Login() in LoginForm.cs
                    objutil.WriteUserServerProfile("VerifySelectionDuration", "1:00:00", objGlob.sUsername);

                    //write default backup set
                    if (lbl_NxtSchTime.Text == LocalizationUtility.GetLocalizedMessage("MSG_NO_EVENT"))
                    {
                        // Must come first: it sets m_CurrentBackupSet, which the
                        // BackupSetContentChanged messages below name as the set to enumerate.
                        CreateDefaultBackupset();
                        if (UtilDedup.Instance.IsDedupServer)
                        {
                            // Only the IsEnumCompleted value of a new event-args object for this
                            // user and the current set is used; for a dedup user the
                            // first-enumeration message is sent only when it is true.
                            bool IsEnumCompleted = new UpdateStatsToMainUIEventArgs(UserDetails.GetUserDetailsObj().sUsername, m_CurrentBackupSet).IsEnumCompleted;
                            if (IsEnumCompleted)
                            {
                                TCPClient Tclient = TCPClientWrapper.Instance;
                                // NewBackupset with an empty change list, an empty string and
                                // BACKUPSET_FIRST as source requests the first enumeration of the
                                // whole set; ProfileName has special characters stripped before
                                // sending.
                                BackupSetContentChanged objBackupsetcontentchanged = new BackupSetContentChanged(UserDetails.GetUserDetailsObj().sUsername, m_CurrentBackupSet, false, BackupSetChangeType.NewBackupset, new List<string>(), string.Empty, EnumRequestSource.BACKUPSET_FIRST);
                                objBackupsetcontentchanged.ProfileName = Util.StripSpecialChars(Util.GetCurrentProfilename());
                                Tclient.SendMessage(objBackupsetcontentchanged);
                                objutil.Write_Trace("Start first enum for dedup user.");
                            }
                        }
                        else
                        {
                            // Non-dedup users get the same first-enumeration message with no
                            // IsEnumCompleted check.
                            TCPClient Tclient = TCPClientWrapper.Instance;
                            BackupSetContentChanged objBackupsetcontentchanged = new BackupSetContentChanged(UserDetails.GetUserDetailsObj().sUsername, m_CurrentBackupSet, false, BackupSetChangeType.NewBackupset, new List<string>(), string.Empty, EnumRequestSource.BACKUPSET_FIRST);
                            objBackupsetcontentchanged.ProfileName = Util.StripSpecialChars(Util.GetCurrentProfilename());
                            Tclient.SendMessage(objBackupsetcontentchanged);
                            objutil.Write_Trace("Start first enum for non dedup user.");
                        }
                        // Only users who are neither rsync nor private cloud get the local backup
                        // set: its XML, its content as the default folder list joined with CRLF,
                        // and a bkpsetcmd command naming it.
                        if (!UserDetails.GetUserDetailsObj().bIsRsyncUser && !UserDetails.GetUserDetailsObj().bPrivateCloud)
                        {
                            objutil.WriteBackupSetXML(LOCALBKPSET_NAME, objGlob.sUsername, IDComponent.Utility.BackupSetType.LocalBackup);
                            objutil.WriteBackupSetContent(LOCALBKPSET_NAME, objGlob.sUsername, string.Join("\r\n", Util.GetDefaultBackupset().ToArray()));
                            TCPClientWrapper.Instance.SendMessage(new RemoteManageBkpSetCommand(UserDetails.GetUserDetailsObj().sUsername,
                                              LOCALBKPSET_NAME, objGlob.sprofilename, "bkpsetcmd"));
                        }
                        if (!UserDetails.GetUserDetailsObj().bIsRsyncUser)
                        {
                            // Any non-rsync user, private cloud included, gets a bkpsetcmd for
                            // DEFAULT_BKPSET under the current profile name.
                            TCPClientWrapper.Instance.SendMessage(new RemoteManageBkpSetCommand(UserDetails.GetUserDetailsObj().sUsername,
                                                 DEFAULT_BKPSET, objGlob.sprofilename, "bkpsetcmd"));
                        }

                    }

                    // On a fresh install both demo flags are turned on and bIsInstallation is
                    // cleared, so later calls skip both installation blocks.
                    if (this.bIsInstallation)
                    {
                        objutil.WriteUserProfile(objGlob.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "ShowRestoreDemo", "1");
                        this.bShowRestoreDemo = true;
                        this.bShowLocalBkpDemo = true;
                        this.bIsInstallation = false;
                    }
                    // Errors in this timestamp step are swallowed so they cannot skip the rest of
                    // first-login setup.
                    try
                    {
                        string LastSuccBkptime = string.Empty;
                        objutil.ReadUserProfile(objGlob.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "LastSuccBkp_Noti", ref LastSuccBkptime);
                        // When no last-success notification time is stored yet, the current local
                        // time is written instead.
                        if (string.IsNullOrEmpty(LastSuccBkptime))
                        {
                            DateTime m_dateFinish = DateTime.Now;
                            // Each part is zero-padded to a fixed width, a month of 3 becoming 03
                            // and the year taking four digits, giving a 14-digit yyyyMMddHHmmss
                            // string.
                            string strLastSchTime = string.Format("{0:D4}{1:D2}{2:D2}{3:D2}{4:D2}{5:D2}", m_dateFinish.Year, m_dateFinish.Month, m_dateFinish.Day, m_dateFinish.Hour, m_dateFinish.Minute, m_dateFinish.Second);
                            objutil.WriteUserServerProfile("LastSuccBkp_Noti", strLastSchTime, objGlob.sUsername);

                        }
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // On later logins a CreateLocalBkpTemp value of "1" rebuilds the local backup
                    // set from the default folder list and then resets the key to "0", so each
                    // request rebuilds it once.
                    string templocal = string.Empty;
                    objutil.ReadUserProfile(objGlob.sAppPath + IBCOMMON + "\\" + objGlob.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "CreateLocalBkpTemp", ref templocal);
                    if (templocal == "1")
                    {
                        objutil.WriteBackupSetXML(LOCALBKPSET_NAME, objGlob.sUsername, IDComponent.Utility.BackupSetType.LocalBackup);
                        objutil.WriteBackupSetContent(LOCALBKPSET_NAME, objGlob.sUsername, string.Join("\r\n", Util.GetDefaultBackupset().ToArray()));
                        objutil.WriteUserProfile(objGlob.sAppPath + IBCOMMON + "\\" + objGlob.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "CreateLocalBkpTemp", "0");
                    }
                }
                // Dedup users get the scanning controls enabled and a USERADDED command carrying
                // the lower-cased user name; other users only have the pending-backup notification
                // stopped.
                if (UtilDedup.Instance.IsDedupServer)
                {
                    OnlineBackupControl.EnableScanningControls();
                    TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.USERADDED, UserDetails.GetUserDetailsObj().sUsername.ToLowerInvariant()));
                }
                else
                {
                    OnlineBackupControl.StopBkpPendingNotification();
                }
                // ShowRestoreDemo can only set bShowRestoreDemo to true here, never false, while
                // ShowLocalBkpDemo sets its flag either way, replacing the true set during
                // installation with whatever the INI holds.
                objutil.ReadUserProfile(objGlob.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "ShowRestoreDemo", ref m_ShowVHDList);
                if (m_ShowVHDList == "1")
                {
                    this.bShowRestoreDemo = true;
                }

                m_ShowVHDList = "";
                objutil.ReadUserProfile(objGlob.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "ShowLocalBkpDemo", ref m_ShowVHDList);
                if (m_ShowVHDList == "1")
                {
                    this.bShowLocalBkpDemo = true;
                }
                else
                {
                    this.bShowLocalBkpDemo = false;
                }
                // Schedule data is read only when frmLogin.ProceedWithOperation() returns false
                // and the application code is 1 or 4; in every other case the schedule data file
                // under the common folder is deleted.
                if (!this.frmLogin.ProceedWithOperation() && (UserDetails.IDRIVEAPPLICATION == 1 || UserDetails.IDRIVEAPPLICATION == 4))
                {
                    this.schControl.ReadSchData(true, true);
                }
                else
                {
                    Util.Delete(false, objGlob.sAppPath + "\\" + IBCOMMON + "\\" + SCHDATAFILE);
                }
                // Gives the advanced backup control the same data path, executable path and user
                // name used in this method.
                advancedBackup1.ApplicationDetails = new AppDetails() { AppDataPath = objGlob.sAppPath, ExePath = objGlob.sEXEPath, UserName = objGlob.sUsername };


                objutil.WriteUserServerProfile("FirstLogin", "1", objGlob.sUsername);
                // SetEnumerationType runs after the flag is written and still inside the try, so a
                // failure in it is only traced and does not undo the flag.
                SetEnumerationType();
            }
            catch (Exception ex)
            {
                // Failures are only traced and not rethrown, so callers cannot tell whether setup
                // finished.
                Write_Trace("DoFirstLogin: " + ex.Message);
            }
        }

        /// <summary>
        /// It writes default backup settings for first login
        /// </summary>
        private void CreateDefaultBackupset()
        {
            // Candidate folders are gathered here first so empty paths can be dropped before they
            // reach TVControl.EnumBkupSet.
            List<string> sBkupName = new List<string>();

            try
            {

                // When GetVersion(2) is below 6 only Desktop and Personal are used; otherwise
                // Desktop, Music, Pictures, the video folder when found and Personal, in that
                // order.
                if (GetVersion(2) < 6)
                {
                    sBkupName.Add(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
                    sBkupName.Add(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                }
                else
                {
                    sBkupName.Add(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
                    sBkupName.Add(Environment.GetFolderPath(Environment.SpecialFolder.MyMusic));
                    sBkupName.Add(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));

                    // The video folder comes from the shell API into a 260-character buffer; a
                    // result of length 0 or 1 counts as not found and is skipped.
                    StringBuilder builder2 = new StringBuilder(260);
                    SHGetSpecialFolderPath(IntPtr.Zero, builder2, CSIDL_MYVIDEO, false);
                    if (builder2.ToString().Length > 1)
                    {
                        sBkupName.Add(builder2.ToString());
                    }

                    sBkupName.Add(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                }
                // Environment.GetFolderPath returns an empty string for a folder that does not
                // exist, so such entries are removed here.
                sBkupName.RemoveAll(item => string.IsNullOrEmpty(item));
                foreach (var item in sBkupName)
                {
                    // Entries are appended to the shared EnumBkupSet without clearing it first,
                    // and that collection is what WriteBackupSetContent writes below.
                    TVControl.EnumBkupSet.Add(item);
                }

                //Task:Writes the default documents to backuplist
                GlobalOperation objGlob = new GlobalOperation();
                Util obutil = new Util(objGlob.sAppPath, objGlob.sEXEPath);
                // A blank combo box, or one holding its placeholder text compared ignoring case,
                // means no name was entered, so DEFAULT_BKPSET is used; otherwise the entered text
                // names the set.
                if (string.IsNullOrEmpty(cmbbox_BackupsetName.Text.Trim()) || string.Compare(cmbbox_BackupsetName.Text, "Enter backup set name.", true) == 0)
                {
                    obutil.WriteBackupSetXML(DEFAULT_BKPSET, objGlob.sUsername, IDComponent.Utility.BackupSetType.RemoteFile);
                    m_CurrentBackupSet = DEFAULT_BKPSET;
                }
                else
                {
                    obutil.WriteBackupSetXML(cmbbox_BackupsetName.Text, objGlob.sUsername, IDComponent.Utility.BackupSetType.RemoteFile);
                    m_CurrentBackupSet = cmbbox_BackupsetName.Text;
                }
                bAddBkpsetFlag = false;
                // m_CurrentBackupSet is set on both paths above, so the content goes to the same
                // set whose XML was just written.
                obutil.WriteBackupSetContent(m_CurrentBackupSet, objGlob.sUsername, TVControl.EnumBkupSet, 0, false, false);
                // The placeholder entry is removed from the list, then the current set is
                // selected, being added first when it is not yet listed, compared ignoring case.
                if (cmbbox_BackupsetName.Items.ContainsString("Enter backup set name.", true))
                {
                    cmbbox_BackupsetName.Items.RemoveAt(cmbbox_BackupsetName.FindStringExact("Enter backup set name."));
                }
                if (!cmbbox_BackupsetName.Items.ContainsString(m_CurrentBackupSet, true))
                {
                    cmbbox_BackupsetName.SelectedIndex = cmbbox_BackupsetName.Items.Add(m_CurrentBackupSet);
                }
                else
                {
                    cmbbox_BackupsetName.SelectedIndex = cmbbox_BackupsetName.FindStringExact(m_CurrentBackupSet);
                }

            }
            catch (Exception ex)
            {
                Write_Trace("CreateDefaultBackupset: " + ex.Message);
            }
        }

        /// <summary>
        /// Removes empty strings from EnumMyFilesSet, then appends Desktop, Music, Pictures and
        /// Personal to TVControl.EnumBkupSet, or only Desktop and Personal under the same
        /// GetVersion(2) test, without dropping empty paths; the video folder, when found, goes to
        /// EnumMyFilesSet instead, and no XML or combo box is touched.
        /// </summary>
        private void CreateDefaultBackupsetforsplfolder()
        {
            try
            {
                TVControl.EnumMyFilesSet.RemoveAll(x => x == "");

                TVControl.EnumMyFilesSet.Select(X => new ListViewItem(X.ToString(), 1)).ToArray();

                if (GetVersion(2) < 6)
                {
                    TVControl.EnumBkupSet.Add(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
                    TVControl.EnumBkupSet.Add(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                }
                else
                {
                    TVControl.EnumBkupSet.Add(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));
                    TVControl.EnumBkupSet.Add(Environment.GetFolderPath(Environment.SpecialFolder.MyMusic));
                    TVControl.EnumBkupSet.Add(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures));

                    StringBuilder builder2 = new StringBuilder(260);
                    SHGetSpecialFolderPath(IntPtr.Zero, builder2, CSIDL_MYVIDEO, false);
                    if (builder2.ToString().Length > 1)
                    {
                        TVControl.EnumMyFilesSet.Add(builder2.ToString());
                    }

                    TVControl.EnumBkupSet.Add(Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                }

            }
            catch (Exception ex)
            {
                Write_Trace("CreateDefaultBackupset: " + ex.Message);
            }
        }

        /// <summary>
        /// On click of share from treeview menu
        /// </summary>
        private void pictTreeViewShare_Click(object sender, EventArgs e)
        {
            // The tree-view button shares the paths listed in RestoresetData.txt.
            ShareFilesFolders("FromTreeView");
        }

        private void mnuSearchShare_Click(object sender, EventArgs e)
        {
            // Search sharing uses the checked items in the results list, or the selected items
            // when none are checked.
            ShareFilesFolders("FromSearch");
        }

        /// <summary>
        /// It share the selected files/folder from treeview/search
        /// </summary>
        /// <param name="strShareType"></param>
        /// 

        private void ShareFilesFolders(string strShareType)
        {

            // Sharing applies only to the remote tree; while the local tree is shown the method
            // returns without any message.
            if (IsLocalTreeview)
            {
                return;
            }
            GlobalOperation objGlob = new GlobalOperation();

            string strError = "";
            // The form body starts with op_type=share; the file and folder fields and, for dedup
            // accounts, the device id are appended to it before the POST.
            string sParameters = "op_type=share";

            string fileshare = "";
            string foldershare = "";
            string sShareOperType = "";
            string sFileName = "";

            string sBucketNameFields = "";
            bool isProxy = false;
            int syncCount = 0;
            string xkeytype = string.Empty;
            string xservernameACT = string.Empty;
            string xservername = string.Empty;
            string m_accType = string.Empty;
            Util objUtil1 = new Util(objGlob.sLogPath, objGlob.sEXEPath);

            try
            {
                // KEYTYPE and ACCTYPE come from the user's server INI under sLogPath; a KEYTYPE of
                // private, compared ignoring case, stops sharing with a message before the
                // processing indicator is shown.
                objUtil1.ReadUserProfile(objGlob.sLogPath + IBCOMMON + "\\" + objGlob.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "KEYTYPE", ref xkeytype);
                objUtil1.ReadUserProfile(objGlob.sLogPath + IBCOMMON + "\\" + objGlob.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref m_accType);
                isProxy = objGlob.GetProxyStatus();
                if (xkeytype.Trim().ToLowerInvariant() == "PRIVATE".Trim().ToLowerInvariant())
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_PRIVATEKEY"), "", MessageBoxFormButtons.OK);
                    return;
                }

                // Every return after this point turns the processing indicator off first, and so
                // does the catch block.
                ShowProcessing(true, LocalizationUtility.GetLocalizedMessage("MSG_SHARING"));


                switch (strShareType)
                {
                    case "FromTreeView":
                        string content = "";
                        // RestoresetData.txt is read as Unicode with one path per line; both CR
                        // and LF split it and empty lines are dropped.
                        objUtil1.File_ReadLineAll(objGlob.sAppPath + IBCOMMON + "\\" + objGlob.sUsername, "\\RestoresetData.txt", false, Encoding.Unicode, 0, ref content);
                        if (content != "")
                        {
                            string[] strsplitfiles = content.Split(new char[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                            // For rsync users any path that starts with Encrypted_Data/ once
                            // leading slashes are removed aborts the whole share before any field
                            // is built.
                            if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                            {
                                foreach (string path in strsplitfiles)
                                {
                                    if (path.TrimStart(new[] { '/' }).IndexOf("Encrypted_Data/") == 0)
                                    {
                                        ShowProcessing(false, LocalizationUtility.GetLocalizedMessage("MSG_SHARING"));
                                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ENCON_SHARE"), "", MessageBoxFormButtons.OK);
                                        return;
                                    }
                                }

                            }
                            for (int countTV = 0; countTV < strsplitfiles.Length; countTV++)
                            {
                                // A line with a colon is a file and the text before the first
                                // colon is its path, so "/docs/a.txt:1024" gives "/docs/a.txt"; a
                                // line without a colon is used whole as a folder path.
                                if (strsplitfiles[countTV].Contains(":"))
                                {
                                    sFileName = strsplitfiles[countTV].Substring(0, strsplitfiles[countTV].IndexOf(":"));
                                    // Each path is URL-encoded and appended as its own repeated
                                    // field, so three files give
                                    // &filePaths=a&filePaths=b&filePaths=c.
                                    fileshare = fileshare + "&filePaths=" + HttpUtility.UrlEncode(sFileName);
                                }
                                else
                                {
                                    foldershare = foldershare + "&folderPaths=" + HttpUtility.UrlEncode(strsplitfiles[countTV]);
                                }
                                syncCount += 1;
                                // On every tenth path the message loop is pumped with
                                // Application.DoEvents so the window keeps responding during long
                                // lists, and the counter restarts at zero.
                                if (syncCount % 10 == 0)
                                {
                                    Application.DoEvents();
                                    syncCount = 0;
                                }
                            }
                        }
                        break;
                    case "FromSearch":
                        // Checked items take priority over selected ones; each item's trimmed text
                        // is always sent as a file path, never as a folder.
                        if (listView_Search.m_ListViewControl.CheckedItems.Count > 0)
                        {
                            for (int i = 0; i < listView_Search.m_ListViewControl.CheckedItems.Count; i++)
                            {
                                sFileName = listView_Search.m_ListViewControl.CheckedItems[i].Text.Trim();
                                if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                                {
                                    if (sFileName.TrimStart(new[] { '/' }).IndexOf("Encrypted_Data/") == 0)
                                    {
                                        ShowProcessing(false, LocalizationUtility.GetLocalizedMessage("MSG_SHARING"));
                                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ENCON_SHARE"), "", MessageBoxFormButtons.OK);
                                        return;
                                    }
                                }
                                fileshare = fileshare + "&filePaths=" + HttpUtility.UrlEncode(sFileName);
                                syncCount += 1;
                                if (syncCount % 10 == 0)
                                {
                                    Application.DoEvents();
                                    syncCount = 0;
                                }
                            }

                        }
                        else if (listView_Search.m_ListViewControl.SelectedItems.Count > 0)
                        {
                            if (listView_Search.m_ListViewControl.SelectedItems.Count != 0)
                            {
                                for (int i = 0; i < listView_Search.m_ListViewControl.SelectedItems.Count; i++)
                                {
                                    sFileName = listView_Search.m_ListViewControl.SelectedItems[i].Text.Trim();
                                    if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                                    {
                                        if (sFileName.TrimStart(new[] { '/' }).IndexOf("Encrypted_Data/") == 0)
                                        {
                                            ShowProcessing(false, LocalizationUtility.GetLocalizedMessage("MSG_SHARING"));
                                            MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ENCON_SHARE"), "", MessageBoxFormButtons.OK);
                                            return;
                                        }
                                    }
                                    fileshare = fileshare + "&filePaths=" + HttpUtility.UrlEncode(sFileName);
                                    syncCount += 1;
                                    if (syncCount % 10 == 0)
                                    {
                                        Application.DoEvents();
                                        syncCount = 0;
                                    }
                                }

                            }

                        }
                        break;
                    case "FromTreeViewRtClk":
                        // Shares the single selected remote node, with the same Encrypted_Data/
                        // check for rsync users.
                        sFileName = TreeView_Remote.m_treeViewAdv.SelectedNode.ToString();
                        if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                        {
                            if (sFileName.TrimStart(new[] { '/' }).IndexOf("Encrypted_Data/") == 0)
                            {
                                ShowProcessing(false, LocalizationUtility.GetLocalizedMessage("MSG_SHARING"));
                                MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_ENCON_SHARE"), "", MessageBoxFormButtons.OK);
                                return;
                            }

                        }
                        // A leaf node is a file: backslashes become slashes and a leading slash is
                        // added, so "a\b.txt" becomes "/a/b.txt"; a folder also gets a trailing
                        // slash, so "a\b" becomes "/a/b/".
                        if (TreeView_Remote.m_treeViewAdv.SelectedNode.IsLeaf)
                        {
                            sFileName = "/" + sFileName.Replace("\\", "/");
                            fileshare = "&filePaths=" + HttpUtility.UrlEncode(sFileName);
                        }
                        else
                        {
                            sFileName = "/" + sFileName.Replace("\\", "/") + "/";
                            foldershare = "&folderPaths=" + HttpUtility.UrlEncode(sFileName);
                        }
                        break;
                }
                // Nothing gathered from any source means nothing was selected; the user is told
                // and no request is sent.
                if (fileshare == "" && foldershare == "")
                {
                    ShowProcessing(false, LocalizationUtility.GetLocalizedMessage("MSG_SHARING"));
                    ShowNotSelected(Util.MessageBoxOperation.Share);
                    return;
                }

                // For dedup accounts the device goes as name_truncatedId: the local computer name
                // when the tree shows this machine's device id, otherwise the nickname of the
                // device chosen in the combo box.
                if (UtilDedup.Instance.IsDedupServer)
                {
                    string device_id = objUtil1.GetCompName(objGlob.sUsername);
                    if (objUtil1.GetDeviceId(objGlob.sUsername, false) != TreeView_Remote.m_treeViewAdv.DeviceID)
                    {
                        device_id = ((ComboBoxItemDeviceID)cmbbox_DeviceList.SelectedItem).NickName;
                    }
                    // For example a name of PC1 and a truncated id of 42 append &device_id=PC1_42
                    // after the path fields.
                    sParameters = sParameters + fileshare + foldershare + "&device_id=" + device_id + "_" + objUtil1.TruncateDeviceId(TreeView_Remote.m_treeViewAdv.DeviceID);
                }
                else
                {
                    sParameters = sParameters + fileshare + foldershare;
                }

                HttpConnect httpcon = new HttpConnect(objGlob.sLogPath, objGlob.sAppPath);
                // APP_ID picks the server and the fixed fields: "1" uses the TomcatServerName and
                // ServerParameters resources, "4" depends on ACCTYPE, and any other value leaves
                // both empty.
                if (APP_ID == "1")
                {
                    xservername = ResourceDictionary.Resources.GetResource("TomcatServerName");
                    sBucketNameFields = ResourceDictionary.Resources.GetResource("ServerParameters");
                }
                //RSYNC
                else if (APP_ID == "4")
                {
                    // BRABERIX accounts use the ServerName and ServerParametersrsync resources.
                    if (!string.IsNullOrEmpty(m_accType) && m_accType == "BRABERIX")
                    {
                        xservername = ResourceDictionary.Resources.GetResource("ServerName");
                        sBucketNameFields = ResourceDictionary.Resources.GetResource("ServerParametersrsync");
                    }
                    else if (!string.IsNullOrEmpty(m_accType) && m_accType == "IBSYNC")
                    {
                        // IBSYNC accounts take the server from SERVERNAME in the user's INI; when
                        // that value is empty, xservername stays empty.
                        objUtil1.ReadUserProfile(objGlob.sLogPath + IBCOMMON + "\\" + objGlob.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "SERVERNAME", ref xservernameACT);
                        if (!string.IsNullOrEmpty(xservernameACT))
                        {
                            if (xservernameACT.ToLowerInvariant() == "www.share-host.example")
                            {
                                xservername = "www.share-host.example";
                            }
                            else
                            {
                                xservername = xservernameACT;
                            }
                        }

                        sBucketNameFields = ResourceDictionary.Resources.GetResource("ServerParameters");
                    }
                }
                else
                {
                    xservername = "";
                    sBucketNameFields = "";
                }
                // The URL-encoded user name is appended straight after sBucketNameFields, then
                // &pwd= and the encoded password; sParameters goes as the form-encoded body and
                // the reply text comes back in strError.
                if (httpcon.ExecutePost(xservername, sBucketNameFields + HttpUtility.UrlEncode(objGlob.sUsername) + "&pwd=" + HttpUtility.UrlEncode(objGlob.sPassword), sParameters, isProxy, "POST"
                    , out strError, "application/x-www-form-urlencoded"))
                {
                    // Surrounding CR and LF are trimmed and the SUCCESS: marker removed, so a
                    // reply of "SUCCESS:abc" leaves the token "abc" for the link opened below.
                    strError = strError.Trim(new char[] { '\n', '\r' });
                    if (strError.Contains("SUCCESS:"))
                    {
                        strError = strError.Replace("SUCCESS:", "");
                        if (APP_ID == "1")
                        {
                            // The SuccessLink resource is a format string: {0} takes the reply
                            // token and {1} the part of the chosen UI language before the first
                            // hyphen, so en-US gives en.
                            System.Diagnostics.Process.Start(string.Format(ResourceDictionary.Resources.GetResource("SuccessLink"), strError, LocalizationResourceManager.Instance
                                .UserChosenLanguage.Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries)[0]));
                        }
                        else if (APP_ID == "4")
                        {
                            if ((!string.IsNullOrEmpty(m_accType)) && m_accType == "IBSYNC")
                            {
                                System.Diagnostics.Process.Start("https://" + xservername + ResourceDictionary.Resources.GetResource("SuccessLink") + strError);
                            }
                            else if ((!string.IsNullOrEmpty(m_accType)) && m_accType == "BRABERIX")
                            {
                                System.Diagnostics.Process.Start(ResourceDictionary.Resources.GetResource("SuccessLinkrsync") + strError);
                            }
                        }
                    }
                    else
                    {
                        // A reply without SUCCESS:, like a failed POST below, opens the
                        // UpgradeLink resource when it is not empty; no error message is shown to
                        // the user.
                        if (ResourceDictionary.Resources.GetResource("UpgradeLink").Length > 0)
                            System.Diagnostics.Process.Start(ResourceDictionary.Resources.GetResource("UpgradeLink"));
                    }

                }
                else
                {
                    if (ResourceDictionary.Resources.GetResource("UpgradeLink").Length > 0)
                        System.Diagnostics.Process.Start(ResourceDictionary.Resources.GetResource("UpgradeLink"));
                }
                ShowProcessing(false, LocalizationUtility.GetLocalizedMessage("MSG_SHARING"));

            }
            catch (Exception ex)
            {
                ShowProcessing(false, LocalizationUtility.GetLocalizedMessage("MSG_SHARING"));
                Write_Trace("ShareFilesFolders: " + ex.Message);
            }
        }

        #endregion

        #region "Methods"
        /// <summary>
        /// The main_ UI_ activated.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void Main_UI_Activated(object sender, EventArgs e)
        {
            string strInfoType = string.Empty;
            GlobalOperation objGlob = new GlobalOperation();
            Util objUtil1 = new Util(objGlob.sAppPath, objGlob.sEXEPath);
            try
            {

                // When the current user recorded under the app path differs from this form's
                // profile name, the profile name is written as AppProfileUser and the activation
                // is logged; when they match, nothing is written.
                if (Util.CurrentUser(objGlob.sAppPath) != objGlob.sprofilename)
                {
                    objUtil1.WriteUserProfile(objGlob.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "AppProfileUser", objGlob.sprofilename);
                    TCPServer.WriteLog("MainUI Activated " + Environment.NewLine);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("Main_UI_Activated: " + ex.Message);
            }
            
          
        }

        /// <summary>
        /// The mnu delete item_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void mnuDeleteItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Passes false to DeleteBkpRestSet; any exception from it is only traced.
                DeleteBkpRestSet(false);
            }
            catch (Exception ex)
            {
                Write_Trace("mnuDeleteItem_Click: " + ex.Message);
            }
        }

        /// <summary>
        /// To cleaup archive, delete, edit and restore
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuArchiveCleanup_Click(object sender, EventArgs e)
        {
            try
            {
                // Rsync users whose ENCON value in the server INI under sLogPath is "1" are
                // refused archive cleanup with a message.
                if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                {
                    string xEncon = string.Empty;
                    GlobalOperation objGlob = new GlobalOperation();
                    Util objUtil = new Util(objGlob.sAppPath, objGlob.sEXEPath);
                    objUtil.ReadUserProfile(objGlob.sLogPath + IBCOMMON + "\\" + objGlob.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ENCON", ref xEncon);
                    if (xEncon == "1")
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_AC_ENC"), "", MessageBoxFormButtons.OK);
                        return;
                    }
                }
                // Cleanup is also refused while reindexing is not complete; SelArchiveClick runs
                // only after both checks pass, and any exception is dropped without a trace.
                if (!m_OperComplete.IsReindexingComplete)
                {
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_REINDEXINGUNDERWAY"), "", MessageBoxFormButtons.OK);
                    return;
                }
                SelArchiveClick();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The delete back up set confirmation msg.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <returns>The System.Boolean.</returns>
        private bool DeleteBackUpSetConfirmationMsg(string message, bool IsRestore)
        {
            try
            {
                // Starts as Yes, so a path that shows no dialog counts as confirmed: message
                // "selected" with IsRestore false returns true without asking.
                DialogResult fResult = DialogResult.Yes;
                if (message.Equals("selected"))
                {
                    if (IsRestore)
                    {
                        // With more than one selected restore set a BackupSetDeleteForm lists them
                        // for confirmation; with one or none a yes/no box shows MSG_DELETERSTSET
                        // with the message filled in.
                        if (Sch_LV_Restoreset_Ctrl.m_ListViewControl.SelectedItems.Count > 1)
                        {
                            BackupSetDeleteForm objBkupSetDelete = new BackupSetDeleteForm();
                            objBkupSetDelete.DisplayFiles(Sch_LV_Restoreset_Ctrl.m_ListViewControl);
                            fResult = objBkupSetDelete.ShowDialog();
                        }
                        else
                        {
                            fResult = MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_DELETERSTSET"), message), "", MessageBoxFormButtons.YesNo);
                        }

                    }
                }
                else
                    if (!IsRestore)
                    {
                        fResult = MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_FULL_BKPSETDEL"), message), "", MessageBoxFormButtons.YesNo);
                    }
                    else
                    {
                        fResult = MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_FULL_RESSETDEL"), message), "", MessageBoxFormButtons.YesNo);
                    }
                // Only Yes confirms; No or any other dialog result returns false, and an exception
                // also returns false after being traced.
                return fResult.Equals(DialogResult.Yes) ? true : false;
            }
            catch (Exception ex)
            {
                Write_Trace("DeleteBackUpSetConfirmationMsg: " + ex.Message);
                return false;
            }
        }

        private void mnuDeleteAllItems_Click(object sender, EventArgs e)
        {
            try
            {
                DeleteAllBackupSetItems();
            }
            catch (Exception ex)
            {
                Write_Trace("mnuDeleteAllItems_Click: " + ex.Message);
            }
        }
        /// <summary>
        /// The delete all back up set items.
        /// </summary>
        private void DeleteAllBackupSetItems()
        {
        }
        #endregion
    }
}
