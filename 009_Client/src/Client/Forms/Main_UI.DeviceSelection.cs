/*
 * Manages how the main window picks a backup device, called a bucket, and builds the remote
 * restore tree for it. Device lists are parsed from text files in one of three formats into
 * ComboBoxItemDeviceID nodes. Each parser wraps the raw device ID in the same fixed prefix and
 * suffix that RequestForNewBucket uses, so IDs from every source compare equal.
 * FillComboDeviceList shows those nodes, and cmbbox_DeviceList_SelectedIndexChanged points
 * TreeView_Remote at the chosen device. GetDeviceListandInitialiseRemoteTreeAndGetLastIndex runs
 * the startup order: show the list, fetch devices, attach the selection handler, build the tree
 * through InitializeRemoteTree and LoadRestoreSet, then refresh the stored file index.
 * EnableControls, ResetBckupRestoreControls and TerminateAllOperations share the form's
 * running-operation flags and its folder model m_FBModel.
 */
using Backup;
using Backup.Controls;
using Backup.Forms;
using CircularProgressBar;
using Client.Utility;
using IDComponent;
using IDComponent.BackupRestore;
using IDComponent.Deduplication;
using IDComponent.Deduplication.Indexing;
using IDComponent.MFTEnumeration;
using IDComponent.TCP;
using IDComponent.Utility;
using IDComponent.AppResource;
using Microsoft.Win32;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using System.Reflection;
using System.ServiceProcess;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Xml;
using TreeView.Controls.Tree;
using UserControls;
using UserControls.Utility;   //Added namespace for wait cursor

namespace Client.Forms
{
    using System.IO.Pipes;

    public partial class Main_UI : System.Windows.Forms.Form
    {
        /// <summary>
        /// Requests a new bucket for this computer on the server.
        /// </summary>
        /// <returns> New Bucket ID</returns>
        private string RequestForNewBucket(List<ComboBoxItemDeviceID> deviceIDNodes, GlobalOperation GlobalOp, Util utility)
        {
            // The API receives the application user name (GlobalOp.sUsername), while
            // BucketManagement on the next line is built with the operating-system user name. Both
            // must be in place before the creation call.
            string strmyComputerName = utility.GetCompName(GlobalOp.sUsername);
            BucketManagement objbktmanage = new BucketManagement(Environment.UserName);
            BucketInfo objbktinfo = new BucketInfo();
            string strbktid = "";
            // errorReason starts at the enum's zero value and changes only if CreateNewBucket_API
            // writes it through the ref parameter. The private-key check below reads it whether or
            // not creation succeeded.
            BucketCreationError errorReason = default(BucketCreationError);
            string strOSVersion = Util.GetOperatingSystem();
            if (objbktmanage.CreateNewBucket_API(GlobalOp.sUsername, strmyComputerName, strOSVersion, GlobalOp.sprofilename, ref objbktinfo, ref errorReason))
            {
                // The new device ID gets the same prefix and suffix as IDs read by the output-file
                // parsers. This lets FillComboDeviceList match it by plain string equality. For
                // example, DeviceId "42" becomes "5c0b424b5z".
                strbktid = "5c0b" + objbktinfo.DeviceId + "4b5z";
                // The node is appended to the caller's list, so the caller sees the new bucket
                // without re-reading the device list.
                deviceIDNodes.Add(new ComboBoxItemDeviceID() { NickName = objbktinfo.NickName, DeviceID = strbktid });
                TCPClient client = TCPClientWrapper.Instance;

                // Announces over the shared TCP client that the default backup set was inserted
                // for the new bucket. The file list and the extra string argument are sent empty.
                BackupSetContentChanged message = new BackupSetContentChanged(GlobalOp.sUsername, DEFAULT_BKPSET,
                    false, BackupSetChangeType.Insert, new List<string>(), string.Empty, EnumRequestSource.DEFAULT);
                // The profile name is passed through StripSpecialChars before it is sent, so the
                // message carries the cleaned form of the current profile name.
                message.ProfileName = Util.StripSpecialChars(Util.GetCurrentProfilename());
                client.SendMessage(message);
            }
            // This block runs even after a successful creation call, because it depends only on
            // the error value returned through ref.
            if (errorReason == BucketCreationError.PrivateKeyVerificationFailed)
            {
                string status = string.Empty;
                // StatusKey is read from the per-user INI under the log path. Its value decides
                // the third flag passed to ShowPrivateKeyScreen below.
                objUtil.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "StatusKey", ref status);
                objUtil.Write_Trace("CreateNewLocation:Pvt Key Verification Failed");
                // A value of "1", an empty string, or null, meaning the key was never written, all
                // choose the true flag. Any other stored value chooses false.
                if (status == "1" || status == "" || status == null)
                {
                    ShowPrivateKeyScreen(frmLogin, GlobalOp.sUsername, GlobalOp.sPassword, true, true);
                }
                else
                {
                    ShowPrivateKeyScreen(frmLogin, GlobalOp.sUsername, GlobalOp.sPassword, false, true);
                }

                // This message appears after the private key screen has been shown.
                UserControls.MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_PVTKEYVERIFICATIONFAILED"), "", MessageBoxFormButtons.Ok);
                try
                {
                    // The direct cast returns null when no "AdoptPCHome" form is open. In that
                    // case it is skipped and the other two forms are still hidden.
                    AdoptPCHome oldAdoptPCForm = (AdoptPCHome)Application.OpenForms["AdoptPCHome"];
                    // The adoption forms may be touched from a worker thread. In that case each
                    // Hide is marshalled to the form's UI thread through Invoke; otherwise it is
                    // called directly.
                    if (oldAdoptPCForm != null && oldAdoptPCForm.InvokeRequired)
                    {
                        oldAdoptPCForm.Invoke(new MethodInvoker(delegate
                        {
                            oldAdoptPCForm.Hide();
                        }));
                    }
                    else if (oldAdoptPCForm != null)
                    {
                        oldAdoptPCForm.Hide();
                    }
                    // The nickname form and the AdoptPC form are looked up by name in the same
                    // way. Each one is hidden only if it is open, so any subset of the three forms
                    // can be present.
                    AdoptPCNickName adoptPCNickname = (AdoptPCNickName)Application.OpenForms["AdoptPCNickName"];
                    if (adoptPCNickname != null)
                    {
                        if (adoptPCNickname.InvokeRequired)
                        {
                            adoptPCNickname.Invoke(new MethodInvoker(delegate
                            {
                                adoptPCNickname.Hide();
                            }));
                        }
                        else
                        {
                            adoptPCNickname.Hide();
                        }

                    }
                    AdoptPC adoptPCForm = (AdoptPC)Application.OpenForms["AdoptPC"];
                    if (adoptPCForm != null)
                    {
                        if (adoptPCForm.InvokeRequired)
                        {
                            adoptPCForm.Invoke(new MethodInvoker(delegate
                            {
                                adoptPCForm.Hide();
                            }));
                        }
                        else
                        {
                            adoptPCForm.Hide();
                        }
                    }
                }
                catch (Exception ex) { objUtil.Write_Trace("Error in RequestForNewBucket" + ex.ToString()); }
            }
            // Returns the wrapped device ID on success. On failure it returns an empty string,
            // which is also the case after a private-key verification failure.
            return strbktid;
        }

        /// <summary>
        /// When an AdoptPCHome form is already open, it is only brought forward, and the passed
        /// device list is not applied to it. Otherwise a new form is filled and shown modally. Both
        /// paths return true.
        /// </summary>
        private bool AdoptPC(List<ComboBoxItemDeviceID> deviceIDNodes, bool isLoginAdoption = false)
        {
            var adoptPcForm = (AdoptPCHome)Application.OpenForms["AdoptPCHome"];
            if (adoptPcForm != null)
            {

                adoptPcForm.BringToFront();
                return true;
            }
            AdoptPCHome frm = new AdoptPCHome();
            // The device details must be filled before ShowDialog, because ShowDialog blocks this
            // method until the user closes the form.
            frm.FillPCDetails(deviceIDNodes);
            frm.BringToFront();
            frm.ShowDialog(this);
            return true;
        }
        public void EnableDisableRefreshButton(bool isEnable)
        {
            // When called from a worker thread, the method calls itself again on the UI thread and
            // returns, so the button is only ever changed on the UI thread.
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(delegate { EnableDisableRefreshButton(isEnable); }));
                return;
            }
            pic_Refresh.Enabled = isEnable;
        }

        private void FillComboDeviceList(List<ComboBoxItemDeviceID> deviceIDNodes, string deviceID)
        {
            // Only the dedup server uses the device combo. On other servers the combo is left
            // exactly as it was.
            if (UtilDedup.Instance.IsDedupServer)
            {
                cmbbox_DeviceList.DisplayMember = "NickName";
                cmbbox_DeviceList.ValueMember = "DeviceID";
                cmbbox_DeviceList.Items.Clear();
                // The combo stays disabled during the rebuild and is enabled again only when at
                // least one node was added. An empty list leaves it cleared and disabled.
                cmbbox_DeviceList.Enabled = false;
                if (deviceIDNodes.Count > 0)
                {
                    foreach (ComboBoxItemDeviceID node in deviceIDNodes)
                    {
                        // The entry for this computer is copied with a " (this computer)" suffix,
                        // so the caller's node keeps its plain nickname. Placing the copy at index
                        // 0 makes it the default selection below.
                        if (node.DeviceID == deviceID)
                        {
                            var thisBoxItemDeviceID = new ComboBoxItemDeviceID
                            {
                                NickName = node.NickName + " (this computer)",
                                DeviceID = node.DeviceID,
                                BucketCreationTime = node.BucketCreationTime,
                                IpAddress = node.IpAddress,
                                Location = node.Location,
                                OperatingSystem = node.OperatingSystem,
                                ServerRoot = node.ServerRoot
                            };
                            cmbbox_DeviceList.Items.Insert(0, thisBoxItemDeviceID);
                        }
                        else
                        {
                            cmbbox_DeviceList.Items.Add(node);
                        }
                    }
                    // Index 0 is this computer if it was in the list, otherwise the first node in
                    // list order. If a SelectedIndexChanged handler is attached, this assignment
                    // fires it.
                    cmbbox_DeviceList.SelectedIndex = 0;
                    cmbbox_DeviceList.Enabled = true;
                }
            }
        }

        public bool ReadOutputFileContent_REST(string path, ref List<ComboBoxItemDeviceID> deviceIDList)
        {
            // Returns false only when the file is missing. A file with no usable items still
            // returns true and leaves the list unchanged.
            if (!File.Exists(path))
            {
                return false;
            }

            using (StreamReader sr = new StreamReader(path))
            {
                string fileContent = sr.ReadToEnd();
                // Newlines are removed so each element reads as one continuous string. Splitting
                // on '<' then leaves one piece per tag, starting with the tag name. For example,
                // <item server_root="r" device_id="7" nick_name="PC"/> becomes the piece item
                // server_root="r" device_id="7" nick_name="PC"/>.
                fileContent = fileContent.Replace("\n", "");
                string[] xmlcontents = fileContent.Split(new char[] { '<' }, StringSplitOptions.RemoveEmptyEntries);
                if (xmlcontents.Length >= 0)
                {
                    foreach (string str in xmlcontents)
                    {
                        // Only pieces that start with "item" are parsed. Closing tags such as
                        // "/item>" start with '/' and are skipped.
                        if (!string.IsNullOrEmpty(str) && str.StartsWith("item"))
                        {
                            try
                            {
                                string serverRoot = Util.GetAttributeValue("server_root=\"", str.ToString());
                                // For the example piece above, device_id "7" becomes the ID
                                // "5c0b74b5z".
                                string deviceID = "5c0b" + Util.GetAttributeValue("device_id=\"", str.ToString()) + "4b5z";
                                string nickName = Util.GetAttributeValue("nick_name=\"", str.ToString());
                                string operatingSystem = Util.GetAttributeValue("os=\"", str.ToString());
                                string location = Util.GetAttributeValue("loc=\"", str.ToString());
                                string ipAddress = Util.GetAttributeValue("ip=\"", str.ToString());
                                string bucketCreationTime = Util.GetAttributeValue("bucket_ctime=\"", str.ToString());
                                string bucketType = Util.GetAttributeValue("bucket_type=\"", str.ToString());
                                string uid = Util.GetAttributeValue("uid=\"", str.ToString());

                                // Items without a server root or a nickname are dropped. An
                                // exception from one piece only skips that piece, and the rest of
                                // the file is still read.
                                if (!string.IsNullOrEmpty(serverRoot) && !string.IsNullOrEmpty(deviceID) && !string.IsNullOrEmpty(nickName))
                                {
                                    // Only this REST format carries bucket_type and uid.
                                    // IsDesktopBucket is true only when bucket_type is exactly
                                    // "D".
                                    deviceIDList.Add(new ComboBoxItemDeviceID() { ServerRoot = serverRoot, DeviceID = deviceID, NickName = nickName, OperatingSystem = operatingSystem, Location = location, IpAddress = ipAddress, BucketCreationTime = bucketCreationTime, IsDesktopBucket = bucketType == "D", UID = uid });
                                }
                            }
                            catch (Exception e)
                            {
                            }
                        }
                    }
                }
            }

            return true;
        }

        public bool ReadOutputFileContent(string path, ref List<ComboBoxItemDeviceID> deviceIDList)
        {
            // Same contract as the REST parser: false when the file is missing, true otherwise,
            // even if no line produced a device.
            if (!File.Exists(path))
            { 
                return false;
            }

            using (StreamReader sr = new StreamReader(path))
            {
                // The path parameter is reused to hold each line read. This format expects one
                // complete <item .../> element per line.
                while ((path = sr.ReadLine()) != null)
                {
                    if (!string.IsNullOrEmpty(path) && path.StartsWith("<"))
                    {
                        try
                        {
                            XmlDocument document = new XmlDocument();
                            // With no resolver set, XmlDocument does not fetch external DTDs or
                            // entities while loading the line.
                            document.XmlResolver = null;
                            document.LoadXml(path);
                            // The root element must be named "item" and must carry all seven
                            // attributes. Any missing one makes GetNamedItem return null, and the
                            // catch then skips that line.
                            string serverRoot = document.SelectSingleNode("item").Attributes.GetNamedItem("server_root").Value;
                            string deviceID = "5c0b" + document.SelectSingleNode("item").Attributes.GetNamedItem("device_id").Value + "4b5z";
                            string nickName = document.SelectSingleNode("item").Attributes.GetNamedItem("nick_name").Value;
                            string operatingSystem = document.SelectSingleNode("item").Attributes.GetNamedItem("os").Value;
                            string location = document.SelectSingleNode("item").Attributes.GetNamedItem("loc").Value;
                            string ipAddress = document.SelectSingleNode("item").Attributes.GetNamedItem("ip").Value;
                            string bucketCreationTime = document.SelectSingleNode("item").Attributes.GetNamedItem("bucket_ctime").Value;
                            deviceIDList.Add(new ComboBoxItemDeviceID() { ServerRoot = serverRoot, DeviceID = deviceID, NickName = nickName, OperatingSystem = operatingSystem, Location = location, IpAddress = ipAddress, BucketCreationTime = bucketCreationTime });
                        }
                        catch (Exception e)
                        {
                        }
                    }
                }
            }
            return true;
        }

        public void ReadOutputFileContentforLocalBkp(string path, ref List<ComboBoxItemDeviceID> deviceIDList)
        {
            // There is no existence check here, so a missing file makes the StreamReader
            // constructor throw to the caller. There is also no return value to test.
            using (StreamReader sr = new StreamReader(path))
            {
                while ((path = sr.ReadLine()) != null)
                {
                    // Every non-empty line is parsed, not only lines starting with '<'. Lines that
                    // are not XML fail inside the try block and are skipped.
                    if (!string.IsNullOrEmpty(path))
                    {
                        try
                        {
                            XmlDocument document = new XmlDocument();
                            document.XmlResolver = null;
                            document.LoadXml(path);
                            // Local backup lines use a "dbpathinfo" root with lower-case attribute
                            // names. Only the device ID, nickname and server root are filled in.
                            string deviceID = "5c0b" + document.SelectSingleNode("dbpathinfo").Attributes.GetNamedItem("deviceid").Value + "4b5z";
                            string nickName = document.SelectSingleNode("dbpathinfo").Attributes.GetNamedItem("nickname").Value;
                            string serverRoot = document.SelectSingleNode("dbpathinfo").Attributes.GetNamedItem("serverroot").Value;

                            deviceIDList.Add(new ComboBoxItemDeviceID() { DeviceID = deviceID, NickName = nickName, ServerRoot = serverRoot });
                        }
                        catch (Exception e)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Create unique output,error and args file
        /// </summary>
        private static void CreateOutPutAndErrorFiles(Client.Utility.GlobalOperation GlobalOp, Util utility, string guid)
        {
            // The ref variable is cleared to "" before each call so that a value from the previous
            // file name is not passed into the next call.
            string namewithguid = string.Empty;
            // Output, args and error file names include the given guid, so concurrent device-list
            // requests get distinct files.
            utility.VerifyAndReassignFileName(GlobalOp.sAppPath, "Outfile_DeviceList_" + guid, ".txt", ref namewithguid);
            GlobalOp.sOutputLog = namewithguid;
            namewithguid = "";
            utility.VerifyAndReassignFileName(GlobalOp.sAppPath, "DeviceList_Args_" + guid, ".txt", ref namewithguid);
            GlobalOp.sArgsFile = namewithguid;
            namewithguid = "";
            utility.VerifyAndReassignFileName(GlobalOp.sAppPath, "ErrorFile_Devicelist_" + guid, ".txt", ref namewithguid);
            GlobalOp.sErrorLog = namewithguid;
            namewithguid = "";
            // The terminate file is named after the current user instead of the guid, so every
            // request by the same user shares one terminate file name.
            utility.VerifyAndReassignFileName(GlobalOp.sAppPath, "devicelist_term_" + Util.CurrentUser(GlobalOp.sAppPath), ".txt", ref namewithguid);
            GlobalOp.sTerminateFile = namewithguid;
        }

        #region Event Handlers
        /// <summary>
        /// Handles the SelectedIndexChanged event of the cmbbox_DeviceList control.
        /// </summary>
        /// <param name="sender">Source object.</param>
        /// <param name="e">Event arguments.</param>
        private void cmbbox_DeviceList_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Restore selections and version history belong to the previously selected device,
                // so they are cleared before the tree switches to the new one.
                DeleteAllRestoreItems(false, false);
                CloseVersionHistory();
                ComboBoxItemDeviceID deviceItem = (ComboBoxItemDeviceID)cmbbox_DeviceList.SelectedItem;

                // The selected device is applied only when a node is selected and the remote tree
                // and its root exist. Otherwise the handler does nothing beyond the clearing
                // above.
                if (deviceItem != null && TreeView_Remote != null && TreeView_Remote.m_treeViewAdv != null && TreeView_Remote.m_treeViewAdv.Root != null)
                {
                    // DeviceID and DiskID, which is the node's server root, are the values the
                    // remote tree uses when it reads children for the new device.
                    TreeView_Remote.m_treeViewAdv.DeviceID = deviceItem.DeviceID;
                    TreeView_Remote.m_treeViewAdv.DiskID = deviceItem.ServerRoot;
                    // The refresh and auth-list flags are marked complete before the tree is
                    // collapsed and its children re-read for the new device.
                    bRefreshCompleted = true;
                    m_OperComplete.IsAuthlistComplete = true;
                    CollapseTree_ReadChilds(_treeView_Remote);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("cmbbox_DeviceList_SelectedIndexChanged: " + ex.Message);
            }
            finally
            {
                // bRefreshLock is released in every case, including when nothing was selected or
                // an exception was logged.
                bRefreshLock = false;
            }
        }

        private void NickNameUpdatedEventHandler(object sender, EventArgs e)
        {
        }

        private void pictRefreshDeviceList_Click(object sender, EventArgs e)
        {
            try
            {
                this.UseWaitCursor = true;
                pnl_DeviceList.Enabled = false;
                // GetDeviceList(false) runs on a worker thread. This handler pumps messages in
                // 100 ms pauses until the thread finishes, so the panel stays disabled while the
                // list is loading.
                Thread devicelistthread = new Thread(() => GetDeviceList(false));
                devicelistthread.Start();
                while (devicelistthread.IsAlive)
                {
                    Application.DoEvents();
                    Thread.Sleep(100);
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // The finally block re-enables the panel and clears the wait cursor even if
                // starting or polling the thread throws.
                pnl_DeviceList.Enabled = true;
                this.UseWaitCursor = false;
                //Cursor Flickering Issue Fixed
                Cursor.Position = Cursor.Position;

            }
        }
        #endregion

        #region Miscellaneous functions
        private void StartPortableLDBMergeThread(bool bStartStop)
        {
            try
            {
                // The portable helper is created once and then reused, so stopping later reaches
                // the same instance that started the monitor.
                if (objPortableLDBUtil == null)
                {
                    objPortableLDBUtil = new Util(UserDetails.GetUserDetailsObj().sAppPath, UserDetails.GetUserDetailsObj().sEXEPath);

                }
                // When starting, the monitor thread is created first, StopPortableLDBMerge is then
                // called with the same flag, and only then does the thread start. When stopping,
                // only StopPortableLDBMerge(false) runs and no thread is created.
                if (bStartStop)
                {
                    LDBMerge_thread = new Thread(() => objPortableLDBUtil.MonitorPortableBackupLDBMerge(UserDetails.GetUserDetailsObj().sAppPath, UserDetails.GetUserDetailsObj().sEXEPath));
                }
                objPortableLDBUtil.StopPortableLDBMerge(bStartStop);
                if (bStartStop)
                {
                    LDBMerge_thread.Start();
                }

            }
            catch (Exception ex)
            {

                Write_Trace("StartPortableLDBMergeThread: " + ex.Message);
            }
        }

        /// <summary>
        /// Used to clear Filebrowser tracetile and Remote Tracefile on logout.
        /// </summary>
        private void ClearLogs(string sUserName)
        {
            try
            {
                // A fresh GlobalOperation supplies the log and executable paths. The Util built
                // from them truncates the local Tracefile.txt and the remote trace.
                Client.Utility.GlobalOperation GlobalOp = new Client.Utility.GlobalOperation();
                Util uttil = new Util(GlobalOp.sLogPath, GlobalOp.sEXEPath, Util.CurrentUser(GlobalOp.sLogPath));
                uttil.TruncateLogTrace("Tracefile.txt");
                uttil.TruncateRemoteTrace();
            }
            catch (Exception ex)
            {
                Write_Trace("ClearLogs: " + ex.Message);
            }

        }

        public Boolean TerminateAllOperations()
        {

            Boolean bResult = true;
            try
            {
                // && binds tighter than ||. The check passes when a manual, non-scheduled backup
                // is running, a manual restore is running, any disk-image operation is active, or
                // a local backup has not finished.
                if (bBackupIsRunning && !bSchBackupIsRunning || bRestoreIsRunning && !bSchRestoreIsRunning || diskImageForm.DiskImageControl.bDiskImageRunning != DiskImageOpType.None || !m_OperComplete.IsLocalBackupComplete)
                {
                    CheckSchBkpStatus();
                    // The user is asked to confirm only when the running backup or restore belongs
                    // to the current profile. If the user declines, the method returns false
                    // before the tree or the folder cache is touched.
                    if (bckuprunningforprofile == UserDetails.GetUserDetailsObj().sProfilename || restrunningforprofile == UserDetails.GetUserDetailsObj().sProfilename)
                    {
                        bResult = BackupRestoreTerminationMsg();
                        if (!bResult)
                        {
                            return bResult;
                        }
                    }
                }

                // Collapsing the first root child and dropping the folder cache and model is the
                // teardown step. InitializeRemoteTree later creates a new FolderBrowserModel.
                if (_treeView_Remote.Root.Children.Count > 0)
                {
                    _treeView_Remote.Root.Children[0].Collapse();
                }

                m_FBModel._cache.Clear();
                m_FBModel = null;

            }
            catch (Exception ex)
            {
                Write_Trace("ClearLogs: " + ex.Message);
                // Any exception during the checks or the teardown makes the method report false to
                // its caller.
                return false;
            }

            return bResult;
        }

        /// <summary>
        /// Sets the user name on label.
        /// </summary>
        /// <param name="strUserName">User name.</param>
        public void SetUserName(string strUserName)
        {
            try
            {
                lbl_UserName.Text = strUserName;
            }
            catch (Exception ex)
            {
                Write_Trace("SetUserName: " + ex.Message);
            }
        }

        public void EnableControls(bool bEnable)
        {
            try
            {
                // Disabling resets the window: it selects the first tab, clears the restore set
                // list and the backup set combo, zeroes the quota bar and hides the multi-PC
                // controls.
                if (!bEnable)
                {
                    tab_MainTabCntrl.SelectTab(0);
                    UpdateBackupTabPage();
                    Sch_LV_Restoreset.Items.Clear();
                    bShowQuotaExceed = true;
                    prgs_Quota.Value = 0;
                    prgs_Quota.ProgressText = "0%";
                    lbl_MPC.Visible = false;
                    pictEditMPC.Visible = false;
                    pnl_MultelmeRaset.Visible = false;
                    cmbbox_BackupsetName.Items.Clear();
                    cmbbox_BackupsetName.Text = "";
                    // The multiple backup set icon is hidden only when the application type value
                    // is 4.
                    if (UserDetails.IDRIVEAPPLICATION == 4)
                    {
                        pic_MultipleBackupset.Visible = false;
                    }
                    // When a quota request is still running, "3" is written to GetQuota_term.txt.
                    // Running state is then cleared by ResetBckupRestoreControls, so a later
                    // TerminateAllOperations finds nothing to confirm.
                    if (!m_OperComplete.IsGetQuatoComplete)
                    {
                        WriteTerminateFile("GetQuota_term.txt", "3");
                        Sch_LV_Restoreset_Ctrl.Cursor = Cursors.Default;
                    }
                    ResetBckupRestoreControls();
                }
                if (bEnable)
                {
                    // On enable, the main progress panel is shown for a running or unfinished
                    // backup only when the online backup control is not already showing its own
                    // progress.
                    if (bBackupIsRunning || !m_OperComplete.IsLocalBackupComplete)
                    {
                        pnl_BkpMainUI_Progress.Visible = !OnlineBackupControl.IsProgressShown;
                        pnl_Verificationprogress.Visible = false;
                    }
                }
                cmbbox_PortableDrive.Enabled = bEnable;
                OnlineBackupControl.Enabled = LocalBackupControl.Enabled = NetworkBackupControl.Enabled = bEnable;

                pnl_NetworkBackupStrip.Enabled = bEnable;
                TreeView_Remote.Enabled = bEnable;
                btnBackupNow_Mainfrm.Enabled = bEnable;
                btnRestoreNow_MainUI_Rstfrm.Enabled = bEnable;
                pnl_Upgrade.Enabled = bEnable;
                prgs_Quota.Enabled = bEnable;
                pnl_NextSchTime.Enabled = bEnable;
                pnl_SchBackup.Enabled = bEnable;
                // The search bar text is refreshed only when the "UpdateSearchBarText" resource is
                // non-empty.
                if (ResourceDictionary.Resources.GetResource("UpdateSearchBarText").Length > 0)
                {
                    UpdateSearchBarText(GetSearchDeviceKey());
                }
                if (bEnable)
                {
                    OnlineBackupControl.Focus();
                }
                // The snapshots icon follows the enable state only on the dedup server. On other
                // servers its visibility is left unchanged.
                if (UtilDedup.Instance.IsDedupServer)
                {
                    pic_Snapshots.Visible = bEnable;
                }
                pic_MultipleBackupset.Enabled = bEnable;
                pnl_BackupLocation.Enabled = bEnable;
                fpnl_BackupRadioButtons.Enabled = bEnable;
                
                // The portable merge monitor is started or stopped together with the controls, but
                // only for application type values 2 and 3.
                if(UserDetails.IDRIVEAPPLICATION == 2  ||UserDetails.IDRIVEAPPLICATION ==3)
                {
                    StartPortableLDBMergeThread(bEnable);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("EnableControls: " + ex.Message);
            }
        }

        /// <summary>
        /// Reset Backup/Restore controls on mainUI.
        /// </summary>
        private void ResetBckupRestoreControls()
        {
            try
            {
                // Every running and show-progress flag is cleared, along with both running-profile
                // names. These are the fields TerminateAllOperations tests, so after this reset it
                // neither prompts nor finds a running operation.
                pnl_BkpMainUI_Progress.Visible = false;
                bBackupIsRunning = false;
                bBackupShowProgreesPanel = false;
                BackupEnd();
                OnlineBackupControl.BackupEnd();
                pnl_MainUI_ProgRest.Visible = false;
                bRestoreIsRunning = false;
                bRestoreShowProgreesPanel = false;
                bSchBackupIsRunning = false;
                bSchRestoreIsRunning = false;
                bShowBckupProgressClicked = false;
                bckuprunningforprofile = string.Empty;
                restrunningforprofile = string.Empty;
                // DiskImageEnd has no try block of its own. Its exceptions are caught and logged
                // by this method.
                DiskImageEnd();
            }
            catch (Exception ex)
            {
                Write_Trace("ResetBckupRestoreControls: " + ex.Message);
            }
        }

        /// <summary>
        /// Resets DiskImage controls.
        /// </summary>
        private void DiskImageEnd()
        {
            // Sets bDiskImageRunning to None, the value TerminateAllOperations treats as no
            // disk-image operation. It also hides the disk-image progress panel and turns off its
            // progress controls.
            pnl_DiskImgProgress.Hide();
            bShowDiskImgProgressClicked = false;
            diskImageForm.DiskImageControl.BackupProgressCtrl(false);
            diskImageForm.DiskImageControl.RestoreProgressCtrl(false);
            diskImageForm.DiskImageControl.EnableDisableCtrls(true);
            diskImageForm.DiskImageControl.bDiskImageRunning = DiskImageOpType.None;
            diskImageForm.DiskImageControl.Launched = false;
        }

        /// <summary>
        /// Gets device list for user from the server using appropiate
        /// commands and initaites to get the last index from the server
        /// </summary>
        private void GetDeviceListandInitialiseRemoteTreeAndGetLastIndex()
        {
            try
            {
                // This method may run off the UI thread. Each block that touches controls
                // therefore checks InvokeRequired and marshals through Invoke.
                Client.Utility.GlobalOperation GlobalOp = new Client.Utility.GlobalOperation();
                if (UtilDedup.Instance.IsDedupServer)
                {
                    if (_treeView_Remote.InvokeRequired)
                    {
                        this.Invoke(new MethodInvoker(delegate
                        {
                            ShowProcessing(true, LocalizationUtility.GetLocalizedMessage("MSG_LSTNG"));
                            m_FBModel = new Client.Utility.FolderBrowserModel(0, "Remote");
                            _treeView_Remote.Model = new SortedTreeModel(m_FBModel);
                        }));
                    }
                    else
                    {
                        ShowProcessing(true, LocalizationUtility.GetLocalizedMessage("MSG_LSTNG"));
                        m_FBModel = new Client.Utility.FolderBrowserModel(0, "Remote");
                        _treeView_Remote.Model = new SortedTreeModel(m_FBModel);
                    }
                }
                if (UtilDedup.Instance.IsDedupServer)
                {
                    // The selection handler is attached only after GetDeviceList(true) returns, so
                    // selection changes made while the list is loading do not invoke it.
                    EnableDeviceList(true);
                    GetDeviceList(true);
                    cmbbox_DeviceList.SelectedIndexChanged += new EventHandler(cmbbox_DeviceList_SelectedIndexChanged);
                }
                else
                {
                    EnableDeviceList(false);
                }
                // The tree is initialized on every server type. On non-dedup servers the device
                // and disk IDs stay empty because the device list is hidden.
                InitializeRemoteTree();
                string lastindex = string.Empty;
                // FileIndexNumber is read from the per-user server INI under the application data
                // path. An empty value means no last index has been saved yet.
                objUtil.ReadUserProfile(objUtil.APPDATA_PATH + IDComponent.Utility.Util.IBCOMMON + "\\" + GlobalOp.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "FileIndexNumber", ref lastindex);
                if (UtilDedup.Instance.IsDedupServer)
                {
                    // When the user changed or no index is stored, the dedup server refreshes user
                    // info, both over TCP and locally, and then finds and saves the last file
                    // index for this user.
                    if (frmLogin.IsUserChanged || string.IsNullOrEmpty(lastindex))
                    {
                        TCPClientWrapper.Instance.SendMessage(new UpdateUsersInfoCommand());
                        UtilDedup.Instance.UpdateUsersInfo();
                        LastIndexFinder lastIdxFinderObj = new LastIndexFinder();
                        lastIdxFinderObj.FindLastIndexAndSave(GlobalOp.sUsername);
                    }
                }
            }
            catch (Exception ex)
            {
               Write_Trace("Error in GetDeviceListandInitialiseRemoteTreeAndGetLastIndex: " +  ex.ToString());
            }
        }

        private void EnableDeviceList(Boolean isShow)
        {
            try
            {
                // Only the combo's Visible property changes, set through Invoke when called off
                // the UI thread. Its Enabled state is left to FillComboDeviceList.
                if (cmbbox_DeviceList.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        cmbbox_DeviceList.Visible = isShow;
                    }));
                }
                else
                {
                    cmbbox_DeviceList.Visible = isShow;
                }
            }
            catch (Exception ex)
            {
               Write_Trace("Error in EnableDeviceList: " +  ex.ToString());
            }
        }
        /// <summary>
        /// Initialize remote tree display with devices of the user.
        /// </summary>
        private void InitializeRemoteTree()
        {

            // Both IDs start empty and stay empty unless a dedup server has a selected device. The
            // tree then gets empty device and disk IDs.
            string deviceId = string.Empty;
            string diskId = "";
            Client.Utility.GlobalOperation GlobalOp = new Client.Utility.GlobalOperation();

            if (UtilDedup.Instance.IsDedupServer)
            {
                try
                {
                    if (cmbbox_DeviceList.InvokeRequired)
                    {
                        // Invoke runs the delegate synchronously on the UI thread, so the captured
                        // locals are assigned before they are copied into the tree below.
                        this.Invoke(new MethodInvoker(delegate
                        {
                            if (cmbbox_DeviceList.SelectedItem != null)
                            {
                                deviceId = (cmbbox_DeviceList.SelectedItem as ComboBoxItemDeviceID).DeviceID;
                                diskId = (cmbbox_DeviceList.SelectedItem as ComboBoxItemDeviceID).ServerRoot;
                            }
                        }));
                    }
                    else
                    {
                        if (cmbbox_DeviceList.SelectedItem != null)
                        {
                            deviceId = (cmbbox_DeviceList.SelectedItem as ComboBoxItemDeviceID).DeviceID;
                            diskId = (cmbbox_DeviceList.SelectedItem as ComboBoxItemDeviceID).ServerRoot;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception while reading the selection is logged with an extra note when
                    // no device ID had been captured yet.
                    if (deviceId == string.Empty)
                    {
                        Write_Trace("InitializeRemoteTree: " + "empty device ID");
                    }

                    Write_Trace("InitializeRemoteTree: " + ex.Message);
                }
            }
            TreeView_Remote.m_treeViewAdv.DeviceID = deviceId;
            TreeView_Remote.m_treeViewAdv.DiskID = diskId;
            try
            {
                // A fresh folder model replaces any previous one, for example the one nulled by
                // TerminateAllOperations. The saved restore set is loaded onto the tree before
                // traverse walks it.
                if (_treeView_Remote.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        TreeView_Remote.m_treeViewAdv.Enabled = true;
                        ShowProcessing(true, LocalizationUtility.GetLocalizedMessage("MSG_LSTNG"));
                        m_FBModel = new Client.Utility.FolderBrowserModel(0, "Remote");
                        _treeView_Remote.Model = new SortedTreeModel(m_FBModel);
                        LoadRestoreSet();
                        traverse(_treeView_Remote);
                    }));
                }
                else
                {
                    TreeView_Remote.m_treeViewAdv.Enabled = true;
                    ShowProcessing(true, LocalizationUtility.GetLocalizedMessage("MSG_LSTNG"));
                    m_FBModel = new Client.Utility.FolderBrowserModel(0, "Remote");
                    _treeView_Remote.Model = new SortedTreeModel(m_FBModel);
                    LoadRestoreSet();
                    traverse(_treeView_Remote);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("InitializeRemoteTree: " + ex.Message);
            }
            try
            {
                // The snapshots icon is re-enabled last. Any failure here is ignored, so it cannot
                // undo the tree setup above.
                if (pic_Snapshots.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate
                    {
                        pic_Snapshots.Enabled = true;
                    }));
                }
                else
                {
                    pic_Snapshots.Enabled = true;
                }
            }
            catch { }
        }

        /// <summary>
        /// Load user restore set, which is saved in file in previous instance of app.
        /// </summary>
        public void LoadRestoreSet()
        {
            try
            {
                // During a snapshot search the current restore selection is kept, and nothing is
                // cleared or reloaded.
                if (IsSnapshotSearch)
                {
                    return;
                }
                ClearRestoreTreeView();
                TVControl.EnumRstSet.Clear();
                TVControl.EnumRstSetTmp.Clear();
                Sch_LV_Restoreset.Items.Clear();

                Client.Utility.GlobalOperation GlobalOp = new Client.Utility.GlobalOperation();
                Util utility = new Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
                string readvalue = "";

                // The remote tree reads the restore set file named by the "RestoresetFileName"
                // resource, while the local tree always uses LocalRestoreSet.txt. Both live under
                // sAppPath\IBCOMMON\<user>\.
                string strResult = ResourceDictionary.Resources.GetResource("RestoresetFileName");
                if (IsLocalTreeview)
                {
                    strResult = "LocalRestoreSet.txt";
                }
                if (File.Exists(GlobalOp.sAppPath + "\\IBCOMMON\\" + GlobalOp.sUsername + "\\" + strResult))
                {
                    if (utility.Read_File(GlobalOp.sAppPath + "\\IBCOMMON\\" + GlobalOp.sUsername + "\\", strResult, ref readvalue))
                    {
                        // Leading backspace characters and trailing CR/LF are stripped. Splitting
                        // on NewLine with empty entries removed then yields one stored path per
                        // line.
                        if (readvalue.StartsWith("\b"))
                        {
                            readvalue = readvalue.TrimStart(new char[] { '\b' });
                        }
                        if (readvalue.EndsWith("\r\n"))
                        {
                            readvalue = readvalue.TrimEnd(new char[] { '\r', '\n' });
                        }
                        foreach (string filename in readvalue.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries).ToList())
                        {
                            // EnumRstSet keeps each entry exactly as stored, including any size
                            // suffix. Only the list view shows the shortened name.
                            TVControl.EnumRstSet.Add(filename);
                            // Entries ending in "/" are folders. They are inserted at the top with
                            // image 1, while files are appended with image 0.
                            if (filename.EndsWith("/"))
                            {
                                ListViewItem lstViewItem = new ListViewItem(filename, 1);
                                Sch_LV_Restoreset.Items.Insert(0, lstViewItem);
                            }
                            else
                            {
                                var fsize = String.Empty;
                                string fileName = filename;
                                // The text after the last ':' is taken as the file size and
                                // removed from the displayed name. For example, "D:/x/a.txt:512"
                                // yields the size text "512" and the display name "D:/x/a.txt".
                                var sizeIndex = fileName.LastIndexOf(':');
                                ListViewItem lstViewItem;
                                if (sizeIndex >= 0)
                                {
                                    string temp = fileName.Substring(sizeIndex + 1);
                                    long size = long.Parse(Util.ConvertToType("int64", temp));
                                    fsize = Util.FormatSize(size);
                                    fileName = fileName.Remove(sizeIndex);
                                }
                                lstViewItem = new ListViewItem(fileName, 0);
                                Sch_LV_Restoreset.Items.Add(lstViewItem);
                            }
                        }

                        // The watermark label shows whenever the list ends up empty: an empty
                        // file, a failed read or a missing file. Otherwise it is hidden.
                        if (Sch_LV_Restoreset.Items.Count == 0)
                        {
                            lbl_WaterMarkRstset_Mainfrm.Visible = true;
                            lbl_WaterMarkRstset_Mainfrm.BringToFront();
                        }
                        else
                        {
                            lbl_WaterMarkRstset_Mainfrm.Visible = false;
                        }
                    }
                    else
                    {
                        lbl_WaterMarkRstset_Mainfrm.Visible = true;
                        lbl_WaterMarkRstset_Mainfrm.BringToFront();
                    }
                }
                else
                {
                    lbl_WaterMarkRstset_Mainfrm.Visible = true;
                    lbl_WaterMarkRstset_Mainfrm.BringToFront();
                }
                // traverse runs after any branch above that completes normally, so the tree is
                // walked against the restore set just loaded, even when that set is empty.
                traverse(_treeView_Remote);
            }
            catch (Exception ex)
            {
                Write_Trace("LoadRestoreSet: " + ex.Message);
            }
        }
        #endregion
    }
}
