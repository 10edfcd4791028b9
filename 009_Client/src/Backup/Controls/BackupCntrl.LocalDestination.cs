/*
 * Lets the user choose where local (portable) backups go, and switches the control between online
 * and local backup modes. The drive browse dialog returns a drive. For Wi‑Fi and MTP devices, one
 * of the two ConnectToWifi overloads authenticates, mounts a shared folder on a free drive letter,
 * falls back to the WifiLogin dialog when needed, and saves the mapping through objUtil. The
 * chosen drive must then be ready and writable under the portable folder. After that it becomes
 * SelectedDrive, a worker thread runs GetPortableQuato, SelectedDriveChanged is raised and a
 * ConnectWiFi TCP command carries the drive name. The remaining handlers adjust layout, open modal
 * settings dialogs and toggle progress and multi-backup-set panels.
 */
using Backup.Forms;
using Client;
using Client.ClientEVSOperations;
using Client.Utility;
using IDComponent;
using IDComponent.TCP;
using IDComponent.Utility;
using IDComponent.Wifi;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using NetworkResourceEnumerator;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Threading;
using System.Windows.Forms;
using UserControls;
using UserControls.Utility;
using ConnectionStatus = NetworkResourceEnumerator.ConnectionStatus;
namespace Backup.Controls
{
    /// <summary>
    /// Contains Backup, BackupSettings, BackupSet and Profiles containers.
    /// </summary>
    public partial class BackupCntrl : UserControl
    {
        #region "Get Wifi Drive Details"

        //this method used when USB is WIFI
        private DriveDetails ConnectToWifi(WifiDetails wifidevice, DriveDetails drivedetails)
        {
            // Turns a connected Wi‑Fi storage device into a mapped drive. It returns null when no
            // Wi‑Fi connection exists, when the user cancels the login dialog or when no drive
            // letter was settled. On success it returns a Wifi-type DriveDetails whose path is the
            // mapped letter.
            string name = string.Empty;
            WifiDetails wifi = wifidevice;
            // The live connection from WifiManager replaces the passed-in device, so the SSID and
            // gateway used below always describe the current connection.
            wifi = WifiManager.Instance.GetConnectedWifiDetails();
            if (wifi == null)
                return null;
            name = @"\\" + wifi.GatewayIP;
            bool bFailure = false;
            bool bSelect = false;
            List<string> folders = new List<string>();
            string mapdrive = string.Empty;
            string remotePath = string.Empty;
            string username = string.Empty;
            string password = string.Empty;
            // Credentials saved by an earlier connection. They are reused only when their
            // LocalPath holds the current SSID, which is how the record is written further down.
            MapDetails mapDetails = objUtil.GetWifiDetails();
            // The first attempt uses empty credentials; on return, folders holds the share list
            // that later steps mount.
            NetworkResourceEnumerator.ConnectionStatus status = WifiManager.Instance.AuthenicateWifiDevice(name, username, password, out folders);
            if (status == NetworkResourceEnumerator.ConnectionStatus.UnAuthorized || status == NetworkResourceEnumerator.ConnectionStatus.IncorrectPassword)
            {
                // Retry rule: use the saved user and password when the stored SSID matches
                // case-insensitively, otherwise user "admin" with an empty password.
                if (mapDetails != null && mapDetails.LocalPath.Equals(wifi.SSID, StringComparison.InvariantCultureIgnoreCase))
                {
                    username = mapDetails.UserName;
                    password = mapDetails.Password;
                }
                else
                {
                    username = "admin";
                }
                status = WifiManager.Instance.AuthenicateWifiDevice(name, username, password, out folders);
            }
            MapDetails mapinfo;
            switch (status)
            {
                case NetworkResourceEnumerator.ConnectionStatus.Success:
                    {
                        // A successful login that lists no folders is treated as a failure, so the
                        // login dialog opens.
                        if (folders.Count > 0)
                        {
                            // With exactly one folder the drive letter is chosen here: the last
                            // free letter, so free letters D through Z give "Z:". This needs at
                            // least one free letter. With several folders mapdrive stays empty
                            // until the dialog picks one.
                            if (folders.Count == 1)
                            {
                                List<char> driveletters = Util.GetFreeDriveLetters();
                                mapdrive = driveletters[driveletters.Count - 1] + ":";
                                remotePath = folders[0];

                            }
                            // The loop stops at the first folder whose mount gives an
                            // authorization answer, success or Unknown; other statuses move on to
                            // the next folder.
                            foreach (string folder in folders)
                            {
                                bool bDisplay = false;
                                ConnectionStatus connstatus = WifiManager.Instance.MountWifiDevice(mapdrive, folder, username, password);

                                // On an auth failure the credentials fall back to the saved or
                                // "admin" pair before the mount below runs again.
                                if (connstatus == ConnectionStatus.UnAuthorized || connstatus == ConnectionStatus.IncorrectPassword)
                                {
                                    if (mapDetails != null && mapDetails.LocalPath.Equals(wifi.SSID, StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        username = mapDetails.UserName;
                                        password = mapDetails.Password;
                                    }
                                    else
                                    {
                                        username = "admin";
                                    }
                                }
                                connstatus = WifiManager.Instance.MountWifiDevice(mapdrive, folder, username, password);
                                // Auth failure opens the login dialog. Success or Unknown stops
                                // the loop, and with more than one folder it also asks the user to
                                // pick one.
                                switch (connstatus)
                                {
                                    case ConnectionStatus.UnAuthorized:
                                    case ConnectionStatus.IncorrectPassword:
                                        bFailure = true;
                                        bDisplay = true;
                                        break;
                                    case ConnectionStatus.Success:
                                    case ConnectionStatus.Unknown:
                                        if (folders.Count > 1)
                                        {
                                            bSelect = true;
                                        }
                                        bDisplay = true;
                                        break;
                                }
                                if (bDisplay)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            bFailure = true;
                        }
                    }
                    break;
                // Top-level auth failure skips mounting and goes straight to the login dialog.
                case ConnectionStatus.UnAuthorized:
                case ConnectionStatus.IncorrectPassword:
                    bFailure = true;
                    break;
                // NotAnETCloud, Timeout and Failure only show a message; mapdrive stays empty, so
                // the method returns null further down.
                case ConnectionStatus.NotAnETCloud:
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_WIFI_NOT_A_STORAGE"));
                    break;

                case ConnectionStatus.Timeout:
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_WIFI_CANNOT_ACCESS"));
                    break;
                case ConnectionStatus.Failure:
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_WIFI_CONNECT_ERROR"));
                    break;
            }
            // The dialog opens prefilled with the last credentials tried. When bSelect is set it
            // also offers the folder list. OK replaces drive, remote path and credentials; any
            // other result returns null.
            if (bFailure || bSelect)
            {
                WifiLogin loginwindow = new WifiLogin(name, bSelect, folders);
                //if UserName is null...by default it will be fill with admin
                loginwindow.UserName = username;
                loginwindow.Password = password;

                if (loginwindow.ShowDialog() == DialogResult.OK)
                {
                    mapdrive = loginwindow.MappedDrive;
                    remotePath = loginwindow.RemotePath;
                    username = loginwindow.UserName;
                    password = loginwindow.Password;
                }
                else
                {
                    return null;
                }
            }
            // Reached with an empty drive when several folders were listed but none mounted with a
            // usable answer.
            if (string.IsNullOrEmpty(mapdrive))
            {
                return null;
            }
            // The mapping is saved twice. First it is keyed by drive letter, for example "Z:".
            // Then it is keyed by SSID so that the next call can find these credentials.
            mapinfo = new MapDetails();
            mapinfo.Autenticate = 1;
            // Only the first character of the drive is kept, so both "Z:" and "Z:\" become "Z:".
            mapinfo.LocalPath = mapdrive[0] + ":";
            mapinfo.RemotePath = remotePath;
            mapinfo.UserName = username;
            mapinfo.Password = password;
            objUtil.SaveMapDriveDetails(mapinfo);
            if (wifi != null)
            {
                mapinfo.LocalPath = wifi.SSID;
                objUtil.SaveWifiDetails(mapinfo);
            }
            // The display name gets the letter appended; for example, device "Storage" mapped to
            // "Z:" becomes "Storage [Z]".
            return new DriveDetails(string.Format("{0} [{1}]", drivedetails.DisplayName, mapdrive[0].ToString()), mapdrive, DriveConnectionType.Wifi);
        }

        //this method used when USB is MTP
        private DriveDetails ConnectToWifi(DriveDetails drivedetails, Dictionary<string, string> dictMappedPaths)
        {
            // MTP variant: the device path itself is the UNC name, and saved credentials are
            // matched against the device's display name instead of an SSID. Each folder tried gets
            // its own free drive letter. Any existing mapping of that share is released first. The
            // wait cursor set during mounting is reset to default on every return that follows it.
            string name = string.Empty;
            name = drivedetails.Path;
            bool bFailure = false;
            bool bSelect = false;
            List<string> folders = new List<string>();
            string mapdrive = string.Empty;
            string remotePath = string.Empty;
            string username = string.Empty;
            string password = string.Empty;
            int nDriveIndex = 0;
            MapDetails mapDetails = objUtil.GetWifiDetails();
            // The first attempt uses empty credentials, like the Wi‑Fi overload.
            NetworkResourceEnumerator.ConnectionStatus status = WifiManager.Instance.AuthenicateWifiDevice(name, "", "", out folders);
            if (status == NetworkResourceEnumerator.ConnectionStatus.UnAuthorized || status == NetworkResourceEnumerator.ConnectionStatus.IncorrectPassword)
            {
                // The saved record is matched on DisplayName, which is the key this method writes
                // at the end.
                if (mapDetails != null && mapDetails.LocalPath.Equals(drivedetails.DisplayName, StringComparison.InvariantCultureIgnoreCase))
                {
                    username = mapDetails.UserName;
                    password = mapDetails.Password;
                }
                else
                {
                    username = "admin";
                }
                // ConnectToWifiDevice runs before the authenticated retry; only the status of the
                // retry decides the switch below.
                status = WifiManager.Instance.ConnectToWifiDevice(name);
                status = WifiManager.Instance.AuthenicateWifiDevice(name, username, password, out folders);
            }
            MapDetails mapinfo;
            switch (status)
            {
                case NetworkResourceEnumerator.ConnectionStatus.Success:
                    {
                        if (folders.Count > 0)
                        {
                            // Free letters are read once, before the loop, so each folder's letter
                            // comes from this single snapshot.
                            List<char> driveletters = Util.GetFreeDriveLetters();
                            remotePath = folders[0];
                            
                            this.Cursor = Cursors.WaitCursor;
                            foreach (string folder in folders)
                            {
                                bool bDisplay = false;
                                // The pre-increment walks backwards from the end: with free
                                // letters X, Y, Z, the first folder gets "Z:", the second "Y:" and
                                // the third "X:". There must be at least as many free letters as
                                // folders tried.
                                mapdrive = driveletters[driveletters.Count - ++nDriveIndex] + ":";

                                // dictMappedPaths maps drive letter to share path. If this folder
                                // is already mapped, the first matching letter is disconnected and
                                // its share connection closed before the new mount.
                                if (dictMappedPaths.Values.Any(item => item == folder))
                                {
                                    NetResourceEnum netresource = new NetResourceEnum();
                                    netresource.DisconnectMappedDrive(dictMappedPaths.Where(item => item.Value == folder).First().Key);
                                    netresource.CloseSharedPathConnection(dictMappedPaths.Where(item => item.Value == folder).First().Value);
                                }
                                ConnectionStatus connstatus = WifiManager.Instance.MountWifiDevice(mapdrive, folder, username, password);

                                if (connstatus == ConnectionStatus.UnAuthorized || connstatus == ConnectionStatus.IncorrectPassword)
                                {
                                    if (mapDetails != null && mapDetails.LocalPath.Equals(drivedetails.DisplayName, StringComparison.InvariantCultureIgnoreCase))
                                    {
                                        username = mapDetails.UserName;
                                        password = mapDetails.Password;
                                    }
                                    else
                                    {
                                        username = "admin";
                                    }
                                    // Here the second mount only happens after an auth failure on
                                    // the first.
                                    connstatus = WifiManager.Instance.MountWifiDevice(mapdrive, folder, username, password);
                                }
                                // The status rules are the same as in the Wi‑Fi overload: auth
                                // failure opens the login dialog, success or Unknown ends the
                                // loop, and other statuses try the next folder.
                                switch (connstatus)
                                {
                                    case ConnectionStatus.UnAuthorized:
                                    case ConnectionStatus.IncorrectPassword:
                                        bFailure = true;
                                        bDisplay = true;
                                        break;
                                    case ConnectionStatus.Success:
                                    case ConnectionStatus.Unknown:
                                        if (folders.Count > 1)
                                        {
                                            bSelect = true;
                                        }
                                        bDisplay = true;
                                        break;
                                }
                                if (bDisplay)
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {
                            bFailure = true;
                        }
                    }
                    break;
                case ConnectionStatus.UnAuthorized:
                case ConnectionStatus.IncorrectPassword:
                    bFailure = true;
                    break;
                case ConnectionStatus.NotAnETCloud:
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_WIFI_NOT_A_STORAGE"));
                    break;

                case ConnectionStatus.Timeout:
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_WIFI_CANNOT_ACCESS"));
                    break;
                case ConnectionStatus.Failure:
                    MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_WIFI_CONNECT_ERROR"));
                    break;
            }
            if (bFailure || bSelect)
            {
                // The same login dialog as the Wi‑Fi path, keyed by the device path instead of a
                // gateway address.
                WifiLogin loginwindow = new WifiLogin(name, bSelect, folders);
                //if UserName is null...by default it will be fill with admin
                loginwindow.UserName = username;
                loginwindow.Password = password;

                if (loginwindow.ShowDialog() == DialogResult.OK)
                {
                    mapdrive = loginwindow.MappedDrive;
                    remotePath = loginwindow.RemotePath;
                    username = loginwindow.UserName;
                    password = loginwindow.Password;
                }
                else
                {
                    this.Cursor = Cursors.Default;
                    return null;
                }
            }
            if (string.IsNullOrEmpty(mapdrive))
            {
                this.Cursor = Cursors.Default;
                return null;
            }
            // The mapping is saved by drive letter and then by the device's display name, so the
            // lookup at the top finds it next time.
            mapinfo = new MapDetails();
            mapinfo.Autenticate = 1;
            mapinfo.LocalPath = mapdrive[0] + ":";
            mapinfo.RemotePath = remotePath;
            mapinfo.UserName = username;
            mapinfo.Password = password;
            objUtil.SaveMapDriveDetails(mapinfo);
            mapinfo.LocalPath = drivedetails.DisplayName;
            objUtil.SaveWifiDetails(mapinfo);
            this.Cursor = Cursors.Default; 
            return new DriveDetails(string.Format("{0} [{1}]", drivedetails.DisplayName, mapdrive[0].ToString()), mapdrive, DriveConnectionType.Wifi);
        }

        #endregion "Get Wifi Drive Details"

        public void AlignCtrls()
        {
        }

        private void cstbtnDriveBrowse_Click(object sender, EventArgs e)
        {
            ShowDriveBrowseWindow();
        }

        /// <summary>
        /// Updates the Local Backup Location label
        /// </summary>
        /// <param name="location">Location to be displayed.</param>
        public void UpdateLocalBackupLocation(string location)
        {
            txtBackupLocation.Text = location;
        }

        /// <summary>
        /// Rebuilds SelectedDrive from a bare drive letter. The label comes from the drive type;
        /// for example, removable drive "E" gives "RemovableDisk [E]" with path "E:". Types other
        /// than fixed, network and removable keep an empty label and the Fixed connection type.
        /// </summary>
        public void UpdateLocalBackupLocationFromRestore(string drive)
        {
            string driveType = "";
            DriveConnectionType drivetype = DriveConnectionType.Fixed;
            txtBackupLocation.Text = drive;
            DriveInfo info = new DriveInfo(drive);
            switch (info.DriveType)
            {
                case DriveType.Fixed:
                    driveType = "Local Disk";
                    drivetype = DriveConnectionType.Fixed;
                    break;
                case DriveType.Network:
                    driveType = "NetworkDrive";
                    drivetype = DriveConnectionType.Network;
                    break;
                case DriveType.Removable:
                    driveType = "RemovableDisk";
                    drivetype = DriveConnectionType.Removable;
                    break;
            }
            SelectedDrive = new DriveDetails(string.Format("{0} [{1}]", driveType, drive), drive + ":", drivetype);
            // The quota is computed on a separate thread, so SelectedDriveChanged is raised
            // without waiting for it.
            new System.Threading.Thread(GetPortableQuato).Start();
            if (SelectedDriveChanged != null)
            {
                SelectedDriveChanged();
            }
        }

        /// <summary>
        /// Shows the modal drive browser and applies the chosen drive. It returns false on cancel
        /// or when the drive is not ready or not writable. It returns true otherwise, including
        /// when a Wi‑Fi or MTP connection produced no drive.
        /// </summary>
        private bool ShowDriveBrowseWindow()
        {
            DriveBrowse browse = new DriveBrowse();
            DriveDetails browsedrive = null;
            if (browse.ShowDialog() == DialogResult.OK)
            {
                // Snapshot of the current network drive mappings, letter to share path, that the
                // MTP path uses to release shares before remounting them.
                System.Collections.Generic.Dictionary<string, string> dictMappedPaths = new System.Collections.Generic.Dictionary<string, string>();
                foreach (string driveletter in browse.NetworkDrivesList)
                {
                    dictMappedPaths.Add(driveletter, NetworkResourceEnumerator.NetResourceEnum.GetNetworkSharePathofDrive(driveletter));
                }
                if (browse.SelectedDrive != null)
                {
                    WifiDetails wifidevice = browse.WifiDevice;
                    // WifiDevice selections and MTP selections each go through their own
                    // ConnectToWifi overload; any other selection is used as returned by the
                    // dialog.
                    if (browse.SelectedDrive.DriveConnectionType == DriveConnectionType.WifiDevice)
                    {
                        browsedrive = ConnectToWifi(wifidevice, browse.SelectedDrive);
                    }
                    else if (browse.SelectedDrive.DriveConnectionType == DriveConnectionType.MTP)
                    {
                        browsedrive = ConnectToWifi(browse.SelectedDrive, dictMappedPaths);

                    }
                    else
                    {
                        browsedrive = browse.SelectedDrive;
                    }
                }
                if (browsedrive != null)
                {
                    // A drive that is not ready, such as a disconnected share, stops here with a
                    // message naming the display name.
                    if (!new DriveInfo(browsedrive.Path).IsReady)
                    {
                        if (browsedrive.DriveConnectionType == DriveConnectionType.Wifi)
                        {
                            MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_SELECT_WIFI_NOT_CONNECTED"), browsedrive.DisplayName), "", MessageBoxFormButtons.Ok);
                        }
                        else
                        {
                            MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_SELECT_DRIVE_NOT_CONNECTED"), browsedrive.DisplayName), "", MessageBoxFormButtons.Ok);
                        }
                        return false;
                    }
                    // Write access is checked on the portable folder under the drive root, for
                    // example "Z:" + "\" + strPortablePath + "\".
                    if (!objUtil.ChkforWriteAccess_Folder(browsedrive.Path + "\\" + UserDetails.strPortablePath + "\\"))
                    {
                        if (browsedrive.DriveConnectionType == DriveConnectionType.Wifi)
                        {
                            displaydrivename = browsedrive.DisplayName;
                        }
                        else
                        {
                            // Drives other than Wi-Fi are named by their bare letter, so "E:\"
                            // becomes "E".
                            displaydrivename = browsedrive.Path.TrimEnd('\\', ':');
                        }
                        MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_PERMISSONDENIED"), (displaydrivename)), "", MessageBoxFormButtons.Ok);
                        return false;
                    }
                    // The drive only changes, and the quota thread and SelectedDriveChanged only
                    // run, when the display name differs case-insensitively from the current one.
                    // Reselecting the same drive skips all three.
                    if (SelectedDrive == null || string.Compare(SelectedDrive.DisplayName, browsedrive.DisplayName, true) != 0)
                    {
                        SelectedDrive = browsedrive;
                        new System.Threading.Thread(GetPortableQuato).Start();
                        if (SelectedDriveChanged != null)
                        {
                            SelectedDriveChanged();
                        }
                    }
                    // The ConnectWiFi command is sent on every accepted selection, even an
                    // unchanged one. It carries the display name for Wi‑Fi drives and the bare
                    // letter otherwise.
                    if (browsedrive != null)
                    {
                        string drivename = string.Empty;

                        //Check drives whether local/removable/wifi/network
                        if (SelectedDrive.DriveConnectionType == DriveConnectionType.Wifi)
                        {
                            drivename = browsedrive.DisplayName;
                        }
                        else
                        {
                            drivename = browsedrive.Path.TrimEnd('\\', ':');
                        }
                        TCPClient Instance = TCPClientWrapper.Instance;
                        TCPCommand cmd_Portable = new TCPCommand(Commands.ConnectWiFi, drivename);
                        cmd_Portable.IsProfileSpecific = false;
                        Instance.SendMessage(cmd_Portable);
                    }
                    return true;

                }

                return true;
            }

            return false;
        }
        /// <summary>
        /// Variant for callers that show the DriveBrowse dialog themselves: it applies the dialog's
        /// selection without opening it. It returns the drive name sent in the ConnectWiFi command,
        /// or an empty string when nothing was selected or a check failed.
        /// </summary>
        public string ShowDriveBrowseWindow(DriveBrowse drivebrowsedialog)
        {
            DriveDetails browsedrive = null;
            System.Collections.Generic.Dictionary<string, string> dictMappedPaths = new System.Collections.Generic.Dictionary<string, string>();
            foreach (string driveletter in drivebrowsedialog.NetworkDrivesList)
            {
                dictMappedPaths.Add(driveletter, NetworkResourceEnumerator.NetResourceEnum.GetNetworkSharePathofDrive(driveletter));
            }
            // This overload can run before objUtil is set, so it builds one on demand before the
            // Wi-Fi connect paths and the write check below use it.
            if (objUtil == null)
            {
                GlobalOperation objGlobalOperation = new GlobalOperation();
                objUtil = new Util(objGlobalOperation.sLogPath, objGlobalOperation.sEXEPath);
            }
            if (drivebrowsedialog.SelectedDrive != null)
            {
                WifiDetails wifidevice = drivebrowsedialog.WifiDevice;
                if (drivebrowsedialog.SelectedDrive.DriveConnectionType == DriveConnectionType.WifiDevice)
                {
                    browsedrive = ConnectToWifi(wifidevice, drivebrowsedialog.SelectedDrive);
                }
                else if (drivebrowsedialog.SelectedDrive.DriveConnectionType == DriveConnectionType.MTP)
                {
                    browsedrive = ConnectToWifi(drivebrowsedialog.SelectedDrive, dictMappedPaths);

                }
                else
                {
                    browsedrive = drivebrowsedialog.SelectedDrive;
                }
            }
            if (browsedrive != null)
            {
                // Not-ready drives show a message and return an empty string instead of false.
                if (!new DriveInfo(browsedrive.Path).IsReady)
                {
                    if (browsedrive.DriveConnectionType == DriveConnectionType.Wifi)
                    {
                        MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_SELECT_WIFI_NOT_CONNECTED"), browsedrive.DisplayName), "", MessageBoxFormButtons.Ok);
                    }
                    else
                    {
                        MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_SELECT_DRIVE_NOT_CONNECTED"), browsedrive.DisplayName), "", MessageBoxFormButtons.Ok);
                    }
                    return "";
                }
                // Same write-access check on the portable folder as the parameterless overload.
                if (!objUtil.ChkforWriteAccess_Folder(browsedrive.Path + "\\" + UserDetails.strPortablePath + "\\"))
                {
                    if (browsedrive.DriveConnectionType == DriveConnectionType.Wifi)
                    {
                        displaydrivename = browsedrive.DisplayName;
                    }
                    else
                    {
                        displaydrivename = browsedrive.Path.TrimEnd(new char[] { '\\', ':' });
                    }
                    MessageBoxForm.Show(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_PERMISSONDENIED"), (displaydrivename)), "", MessageBoxFormButtons.Ok);
                    return "";
                }
                if (SelectedDrive == null || string.Compare(SelectedDrive.DisplayName, browsedrive.DisplayName, true) != 0)
                {
                    new System.Threading.Thread(GetPortableQuato).Start();
                    SelectedDrive = browsedrive;
                    if (SelectedDriveChanged != null)
                    {
                        SelectedDriveChanged();
                    }

                }
                if (browsedrive != null)
                {
                    string drivename = string.Empty;

                    if (SelectedDrive.DriveConnectionType == DriveConnectionType.Wifi)
                    {
                        drivename = browsedrive.DisplayName;
                    }
                    else
                    {
                        drivename = browsedrive.Path.TrimEnd('\\', ':');
                    }
                    TCPClient Instance = TCPClientWrapper.Instance;
                    TCPCommand cmd_Portable = new TCPCommand(Commands.ConnectWiFi, drivename);
                    cmd_Portable.IsProfileSpecific = false;
                    Instance.SendMessage(cmd_Portable);
                    // The caller gets the same name that was sent, for example "E" for drive
                    // "E:\".
                    return drivename;
                }
                else
                {
                    return "";
                }


            }
            return "";
        }

        private void LocalBackup_Resize(object sender, EventArgs e)
        {
            AlignLocalBackupControls();
        }

        #region Events

        /// <summary>
        /// Raised at the end of each radio-button change, with true for online backup and false for
        /// local.
        /// </summary>
        public event BackupTypeChangedHandler BackupTypeChanged;
        /// <summary>
        /// Selected Index got changed. Changed by User.
        /// </summary>
        /// <param name="sender">sender object.</param>
        /// <param name="e">event arguments.</param>
        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Handles the switch between online and local backup. It is ignored while bLoading is
            // set and handles only RadioButton senders.
            GlobalOperation sendPat = new GlobalOperation();
            string drive = string.Empty;
            if (bLoading)
            {
                return;
            }
            if (sender is RadioButton)
            {
                pnl_BackupDetails.Controls.Clear();
                // Online mode: the combo box handler is detached while the index is reset to 0 so
                // that the reset does not fire it. After it is reattached, selecting prevbkpset
                // does fire it.
                if (BackupControlType == Util.BackupControlType.OnlineBkp)
                {
                    cstmdtgdBkpSetContent.SelectedBackupSetType = BackupSetType.Inclusive;
                    backupsetType = BackupSetType.Inclusive;
                    cmbbox_BackupsetName.SelectedIndexChanged -= new EventHandler(cmbbox_BackupsetName_SelectedIndexChanged);

                    cmbbox_BackupsetName.SelectedIndex = 0;
                    backupSetName = prevbkpset;
                    cmbbox_BackupsetName.SelectedIndexChanged += new EventHandler(cmbbox_BackupsetName_SelectedIndexChanged);
                    cmbbox_BackupsetName.SelectedIndex = cmbbox_BackupsetName.Items.IndexOf(backupSetName);
                }
                else if (BackupControlType == Util.BackupControlType.LocalBkp)
                {
                    // Local mode: the current backup set name is kept in prevbkpset so that
                    // switching back to online can restore it.
                    cstmdtgdBkpSetContent.SelectedBackupSetType = BackupSetType.Local;
                    if (cmbbox_BackupsetName.SelectedItem != null)
                    {
                        prevbkpset = cmbbox_BackupsetName.SelectedItem.ToString();
                    }
                    cstmdtgdBkpSetContent.DataGridView.Columns[1].HeaderText = LocalizationUtility.GetLocalizedMessage("MAINUI_LOCALTV_COLUMN_SELECTEDFILESFORBKP");
                    if (cmbbox_BackupsetName.SelectedItem != null)
                    {
                        prevbkpset = cmbbox_BackupsetName.SelectedItem.ToString();
                    }
                    lblBackupLocation_BkpCtrl.Visible = true;
                    if (pnlBackupButtons.Controls.Contains(fpnl_MultiBkpSet))
                    {
                        pnlBackupButtons.Controls.Remove(fpnl_MultiBkpSet);
                    }
                    // The saved portable drive letter comes from the INI profile under the log
                    // path. When none is saved, the browse dialog must succeed or the handler
                    // returns before the backup set is set up.
                    objUtil.ReadUserProfile(sendPat.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref drive);
                    if (!string.IsNullOrEmpty(drive))
                    {
                        string drivetype = string.Empty;
                        objUtil.ReadUserProfile(sendPat.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableNameAndType", ref drivetype);
                        // The saved letter gets a colon appended; for example, "E" and its stored
                        // name and type become a DriveDetails with path "E:".
                        SelectedDrive = DriveDetails.ParseDriveString(drive + ":", drivetype);
                    }
                    else if (!ShowDriveBrowseWindow())
                    {
                        bLoading = true;
                        
                        bLoading = false;
                        return;
                    }
                    backupsetType = BackupSetType.Local;
                    backupSetName = "LocalBackupSet_";
                    if (cstbtnBackupNow.HasToolTip)
                    {
                        cstbtnBackupNow.ToolTipText = LocalizationUtility.GetLocalizedMessage("TT_MSG_LOCAL_BACKUPNOW");
                    }
                    if (!pnl_BkpProgress_BkpCtrl.Visible)
                    {
                        ShowBackupProgress(false);
                    }
                    new System.Threading.Thread(GetPortableQuato).Start();
                }

                if (BackupControlType == Util.BackupControlType.LocalBkp)
                {
                    // Local set names are the prefix plus the current profile name; for example,
                    // profile "Home" gives "LocalBackupSet_Home".
                    backupSetName = backupSetName + Util.GetCurrentProfilename();
                }

                
               
                // The sender is first made bold and blue. The unchecked button of the pair reverts
                // to regular black below, so only the checked one stays highlighted.
                RadioButton rdbtn = (RadioButton)sender;
                rdbtn.Font = new Font(rdbtn.Font, FontStyle.Bold);
                rdbtn.ForeColor = Color.FromArgb(0, 113, 188);
                if (rdbtn.Checked)
                {   
                    // Only the newly checked button rearranges the layout and reinitializes the
                    // control.
                    ArrangeControls(BackupControlType == Util.BackupControlType.OnlineBkp);
                    InitializeBackupControl();
                }
                else
                {
                    rdbtn.Font = new Font(rdbtn.Font, FontStyle.Regular);
                    rdbtn.ForeColor = Color.Black;
                }

                if (BackupTypeChanged != null)
                {
                    BackupTypeChanged.Invoke(BackupControlType == Util.BackupControlType.OnlineBkp);
                }
                // Archive cleanup is offered in the content grid only in online mode.
                cstmdtgdBkpSetContent.DisplayArchiveCleanup = BackupControlType == Util.BackupControlType.OnlineBkp;
            }
        }
        /// <summary>
        /// Runs on a worker thread. It asks EVSGetFolderSize for the size of "/" and passes it to
        /// SetLocalQuota, with "0 KB" when the result is empty. Any exception is swallowed, so a
        /// failure just leaves the quota untouched.
        /// </summary>
        private void GetPortableQuato()
        {

            EVSGlobals emailObj = new EVSGlobals();
            string sizeInKB1 = "";
            try
            {
                EVSGetFolderSize objEvsGF = new EVSGetFolderSize("/", emailObj, true);
                sizeInKB1 = objEvsGF.cont_GetFolderSize(false);
                if (sizeInKB1 == "")
                    sizeInKB1 = "0 KB";
                SetLocalQuota(sizeInKB1);
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Online mode hides the browse button and space label and stretches the location box to
        /// the button's right edge. Local mode shrinks the box by the button width plus 5; for
        /// example, 300 minus 30 minus 5 gives 265. Each local call shrinks it again, so calls must
        /// alternate between the two modes to keep the width stable.
        /// </summary>
        private void ArrangeControls(bool isOnlineBackup)
        {
            cstbtnDriveBrowse.Visible = !isOnlineBackup;
            lblSpaceUsed_BkpCtrl.Visible = !isOnlineBackup;
            if (isOnlineBackup)
            {
                txtBackupLocation.Width += cstbtnDriveBrowse.Right - txtBackupLocation.Right;
            }
            else
            {
                txtBackupLocation.Width = txtBackupLocation.Width - cstbtnDriveBrowse.Width - 5;
            }
        }

        private void cstbtnBkpSettings_Click(object sender, EventArgs e)
        {
            if (ShowBackupSettings != null)
                ShowBackupSettings(sender, e);
        }

        /// <summary>
        /// Opens error reporting. If the preferences window is not found by its title, the tray
        /// executable is started with the "senderr" argument, provided the file exists. Otherwise
        /// the window is asked over TCP to show the error report and is brought to the front.
        /// Exceptions are only traced.
        /// </summary>
        private void cstbtnSendErrReport_Click(object sender, EventArgs e)
        {
            try
            {
                GlobalOperation objGlobalOperation = new GlobalOperation();
                int hWnd = 0;
                string sExeName = "";

                hWnd = UtilDeclare.FindWindow(null, UserDetails.strPrefWindow);

                sExeName = UserDetails.strTrayExeName;

                if (hWnd == 0)
                {
                    if (File.Exists(objGlobalOperation.sEXEPath + sExeName))
                        Process.Start((objGlobalOperation.sEXEPath + sExeName).Replace('\\', Path.DirectorySeparatorChar), "senderr");
                }
                else
                {
                    // When the service is stopped, HandleServiceStopped is raised and no TCP
                    // message is sent.
                    if (Util.IsServiceStopped())
                    {
                        if (HandleServiceStopped != null)
                        {
                            HandleServiceStopped(this, new EventArgs());
                        }
                        return;
                    }

                    TCPClientWrapper.Instance.SendMessage(new TCPCommand(Commands.BringToFront, "WM_ERR_REP"));
                    UtilDeclare.SetForegroundWindow(hWnd);
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in cstbtnSendErrReport_Click: " + ex.Message);
            }
        }

        public bool IsProgressShown
        {
            get
            {
                // Tag must hold a bool; any other value, including null, makes this getter throw.
                return (bool)pic_ShowBkPrgs.Tag;
            }
        }

        public event EventHandler ShowProgressPanel;
        /// <summary>
        /// Tag is flipped only when it already holds a bool. The progress panel is hidden and the
        /// buttons shown either way, then ShowProgressPanel is raised.
        /// </summary>
        private void pic_ShowBkPrgs_Click(object sender, EventArgs e)
        {
            if (pic_ShowBkPrgs.Tag is bool)
            {
                bool bShowPrgs = (bool)pic_ShowBkPrgs.Tag;
                pic_ShowBkPrgs.Tag = !bShowPrgs;
            }
            pnl_BkpProgress_BkpCtrl.Visible = false;
            pnlBackupButtons.Visible = true;
            if (ShowProgressPanel != null)
            {
                ShowProgressPanel(sender, e);
            }
        }
        /// <summary>
        /// Refreshes the local backup controls.
        /// </summary>
        /// <param name="selectedDrive">Index to be selected.</param>
        public void RefreshLocalBackupControls(string selectedDrive)
        {
            // Acts only in local mode while the location box is enabled. It reloads the saved
            // drive letter and its name and type from the INI profile, rebuilds SelectedDrive and
            // recomputes the quota on a worker thread.
            if (BackupControlType == Util.BackupControlType.LocalBkp && txtBackupLocation.Enabled)
            {
                GlobalOperation objGlobalOperation = new GlobalOperation();
                string sDrvLtr = string.Empty;
                objUtil.ReadUserProfile(objGlobalOperation.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref sDrvLtr);
                string sDrv = string.Empty;
                objUtil.ReadUserProfile(objGlobalOperation.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableNameAndType", ref sDrv);
                DriveDetails drive = DriveDetails.ParseDriveString(sDrvLtr, sDrv);
                SelectedDrive = drive;
                new System.Threading.Thread(GetPortableQuato).Start();
            }
        }
        #endregion Events

        private void pnl_BackupDetails_Paint(object sender, PaintEventArgs e)
        {

        }

        private void cstBtnBandwidthThrottle_Click(object sender, EventArgs e)
        {
            // The settings dialog is disposed once its modal run ends.
            BandwidthSettingsForm objBandwidthSettingsForm = new BandwidthSettingsForm();
            objBandwidthSettingsForm.ShowDialog();
            objBandwidthSettingsForm.Dispose();
        }

        private void cstBtnViewExcludeList_Click(object sender, EventArgs e)
        {
            // The exclude list dialog is disposed once its modal run ends.
            ExcludeList excludelist = new ExcludeList();
            excludelist.ShowDialog();
            excludelist.Dispose();
        }

        /// <summary>
        /// click event to show the multi backuset controls
        /// </summary>
        /// <param name="sender">event sender.</param>
        /// <param name="e">event args.</param>
        private void cstbtnMultiBkpset_Click(object sender, EventArgs e)
        {
            // Switches to the multi-backup-set panel. The stats label moves 66 px right and
            // narrows to 140; for example, Left 100 becomes 166.
            try
            {
                cstbtnMultiBkpset.Hide();
                pnl_MultelmeRaset.Show();
                int backupStsLeft = lblBkpSetStats_BkpCtrl.Left;
                lblBkpSetStats_BkpCtrl.Width = 140;
                lblBkpSetStats_BkpCtrl.Left = backupStsLeft + 66;
            }
            catch
            {
            }
        }

        /// <summary>
        ///  click event to show the single backuset controls
        /// </summary>
        /// <param name="sender">event sender.</param>
        /// <param name="e">event args.</param>
        private void pic_MultipleBkpset_Click(object sender, EventArgs e)
        {
            // Reverses the multi-set layout: the label moves 66 px back and widens to 205, so 166
            // returns to 100. Exceptions in either handler are ignored.
            try
            {
                cstbtnMultiBkpset.Show();
                pnl_MultelmeRaset.Hide();
                int backupStsLeft = lblBkpSetStats_BkpCtrl.Left;
                lblBkpSetStats_BkpCtrl.Width = 205;
                lblBkpSetStats_BkpCtrl.Left = backupStsLeft - 66;
            }
            catch
            {
            }
        }
    }
}
