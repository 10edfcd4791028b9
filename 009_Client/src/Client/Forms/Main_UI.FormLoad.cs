/*
 * Builds the main window's startup state and wires the backup, restore and schedule controls to
 * this form's handlers. Form1_Load runs the layout steps and reads saved settings, choosing the
 * portable drive, restore destination, backup version count and retry count; any missing values
 * are written back as defaults. A MAINUI_LOADING profile flag is set to "1" at the start and back
 * to "0" near the end. The three backup controls share one set of handlers;
 * localBackupCtrl_LaunchBackup tells their requests apart by BackupControlType and starts an
 * online, mapped-drive or local backup. The drive handlers keep the drive combo box and the
 * restore tree's local-device entry in step with the PortableDrive profile value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;
using System.Security.AccessControl;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using System.Threading;
using System.Security.Principal;
using Microsoft.Win32;
using IDComponent.Utility;
using IDComponent;
using Client.ClientEVSOperations;
using UserControls;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using IDComponent.Scheduler;
using Client.Utility;
using Backup;
using UserControls.Utility;
using IDComponent.TCP;



namespace Client.Forms
{
    public partial class Main_UI : Form
    {
        /// <summary>
        /// Runs the load steps in a fixed order inside one try block, so an exception at any step
        /// skips every later step and is only traced. In that case the MAINUI_LOADING flag written
        /// as "1" below is left at "1", because the reset to "0" sits near the end.
        /// </summary>
        void Form1_Load(object sender, EventArgs e)
        {
            string remotelogout = string.Empty;
            string strUsername = string.Empty;
            try
            {   
                GlobalOperation GlobalOp = new GlobalOperation();
                
                LoadFormSizePosition();             
                
                // This Util writes to the log path, while several later methods build their own
                // Util on the app path. Each call below passes the folder it needs explicitly.
                Util util = new Util(GlobalOp.sLogPath, GlobalOp.sEXEPath, IDComponent.Utility.Util.StripSpecialChars(GlobalOp.sprofilename));

                EnableControls(false);
                util.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "MAINUI_LOADING", "1");

                // Right-aligns the user name so it ends 2 pixels left of the drop-down arrow. For
                // example, an arrow at X=800 and a label 120 wide put the label's Left at 678.
                lbl_UserName.Left = pic_UsernameDownArrow.Location.X -2- lbl_UserName.Width;
                // The transparent drag strip lbl_Maximize lies above them and would take their clicks.
                pic_UsernameDownArrow.BringToFront();
                lbl_UserName.BringToFront();
                // The quota label's right edge meets the upgrade panel's left edge. The
                // sub-account label ends 10 pixels before where the view-logs icon's width is
                // taken off the panel's right edge.
                lbl_Quota.Left = pnl_Upgrade.Left - lbl_Quota.Width;
                lblSubAcc.Left = pnl_Upgrade.Right - pic_ViewLogs.Width - lblSubAcc.Width - 10;

                // Re-parenting these panels onto the blue strip makes their transparent areas draw
                // over the strip rather than over the form.
                pnl_Sync.Parent = pnl_BlueStrip;
                pnl_BriveDorSync.Parent = pnl_BlueStrip;                
                pnl_RestoreSch.Parent = pnl_BlueStrip;
                pnlChooseLanguage.Parent = pnl_BlueStrip;
                newWndProc = new Win32WndProc(fWindowProc); // keep the callback alive by keeping it in


                pHook();

                // Stretches the restore destination box to fill what is left after the buttons,
                // the label and a 250-pixel margin. The local-restore button is then placed 5
                // pixels to the right of it.
                txtbox_RestoreDestination.Width = Restoretabpage.Width - btnRestoreNow_MainUI_Rstfrm.Width - pnl_RestoreDestSelect.Left
                                                    - lbl_RestoreLocation_MainUIRstfrm.Width - btnRestoreLocal.Width - 250;
                btnRestoreLocal.Location = new Point(txtbox_RestoreDestination.Right + 5, btnRestoreLocal.Top);

                // For application types 2 and 3 the server tab is removed. Type 1 keeps the tab
                // but, like 2 and 3, hides the multiple-backup-set icon.
                if (UserDetails.IDRIVEAPPLICATION == 2 || UserDetails.IDRIVEAPPLICATION == 3)
                {
                    tab_MainTabCntrl.TabPages.Remove(Servertabpage);
                    pic_MultipleBackupset.Visible = false;
                }
                else if (UserDetails.IDRIVEAPPLICATION == 1)
                {
                    pic_MultipleBackupset.Visible = false;
                }
                lbl_VisualHelp.Location = new Point(60, this.Height - 30);

                if (UserDetails.IDRIVEAPPLICATION == 2 || UserDetails.IDRIVEAPPLICATION == 3)
                {
                    pic_StopOperartion.Hide();
                    AddDrivestocombobox();
                    // Restores the saved portable drive letter. Only the first character of the
                    // stored value is used, so a stored "F:\" becomes "F".
                    if (cmbbox_PortableDrive.Items.Count > 0)
                    {
                        string tempStr = "";
                        util.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive",
                                    ref tempStr);
                        try
                        {
                            if (string.IsNullOrEmpty(tempStr) == false)
                            {
                                tempStr = tempStr[0].ToString();
                                if (cmbbox_PortableDrive.Items.Contains(tempStr))
                                {
                                    // GetAccessControl throws when the drive cannot be read, so
                                    // its result serves only as a check. On failure the selection
                                    // falls back to the executable's drive letter, and the profile
                                    // is not rewritten.
                                    try
                                    {
                                        DirectoryInfo dinfo = new DirectoryInfo(tempStr + @":\");
                                        DirectorySecurity dsec = dinfo.GetAccessControl();
                                        cmbbox_PortableDrive.Text = tempStr;
                                    }
                                    catch
                                    {
                                        cmbbox_PortableDrive.Text = Path.GetPathRoot(GlobalOp.sEXEPath)[0].ToString();
                                    }
                                }
                                else
                                {
                                    // A saved letter that is no longer in the list is replaced by
                                    // the executable's drive letter, and that letter is saved so
                                    // later reads agree.
                                    string sdrive = Path.GetPathRoot(GlobalOp.sEXEPath);
                                    cmbbox_PortableDrive.Text = sdrive[0].ToString();
                                    util.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive",
                                                          cmbbox_PortableDrive.Text);
                                }
                            }
                            else
                            {
                                cmbbox_PortableDrive.Text = Path.GetPathRoot(GlobalOp.sEXEPath)[0].ToString();
                                util.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive",
                                                      cmbbox_PortableDrive.Text);
                            }
                        }
                        catch
                        {
                            // Any other failure here, such as an empty path root from GetPathRoot,
                            // falls back to the first drive in the list.
                            cmbbox_PortableDrive.SelectedIndex = 0;
                        }
                    }
                    // Places the drive selector 50 pixels left of the Backup Now button and 2
                    // pixels above its top edge.
                    pnl_SelectDrive.Location = new Point(btnBackupNow_Mainfrm.Left - pnl_SelectDrive.Width - 50,
                                                         btnBackupNow_Mainfrm.Top - 2);
                }

                MakeVisualHelpTransperanet();

                // The user name read here picks the per-user folder holding the server profile. If
                // the name is empty, the path collapses to the common folder.
                util.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref strUsername);
                util.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\" + strUsername + "\\", IBWINSERVERINI,
                                     ELMERAIDRIVE, "RemoteLogout", ref remotelogout);

                // Any RemoteLogout value other than "1", including an empty one, leads to the
                // automatic login.
                if (remotelogout != "1")
                {
                    AutoLogin(util, GlobalOp);
                }
                else
                {
                    //reset 2FA value
                    util.Set2FAValue(strUsername, "1");
                    // After a remote logout, the 2FA value is reset and the restore count cleared
                    // before the user is disconnected. The form therefore opens logged out.
                    restoreCount = 0;
                    DisconnectUser();
                }

                BindLanguages();
                IsShowUpgrade();

                // Centres the quota text, with a 12-pixel shift left so the label itself sits near
                // the middle and does not start there.
                prgs_Quota.ProgressTextLocation = new Point((prgs_Quota.Width / 2) - 12, 2);

                GlobalOp = new GlobalOperation();

                FilterLogFiles.SelectedIndex = 0;

                string Destntext = "";

                // Restores the last restore destination from a text file. If there is none, it
                // uses the user's Documents folder and saves it in Unicode so the next load reads
                // it back.
                util.Read_File(GlobalOp.sAppPath + IBCOMMON + "\\", "RestoreDestination.txt", ref Destntext);

                if (Destntext != "")
                {
                    txtbox_RestoreDestination.Text = Destntext;
                }
                else
                {
                    txtbox_RestoreDestination.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                    util.WriteFile(GlobalOp.sAppPath + IBCOMMON + "\\", "RestoreDestination.txt", txtbox_RestoreDestination.Text, Encoding.Unicode);
                }


                // Fits the schedule control inside the tab area to the right of the tab headers,
                // with equal margins on both sides and a further 95 pixels held back.
                schControl.Width = tab_MainTabCntrl.Width - tab_MainTabCntrl.HeaderWidth - schControl.Left * 2 -95;
                pnl_RestoreDestSelect.Location = new Point(7, btnBackupNow_Mainfrm.Top + 5);

                lbl_Version_MainUI.Text = LocalizationUtility.GetLocalizedMessage("LBL_MAINUI_VERSION") + "  " + Util.GetAppVersion();

                if (UserDetails.IDRIVEAPPLICATION != 1)
                {
                    DisplayMPCname();
                }

                // FindWindow returns 0 when no window has the title in strPrefWindow. The
                // load-complete message is sent only when that window exists.
                int hWnd2 = 0;
                hWnd2 = FindWindow(null, UserDetails.strPrefWindow);

                if (hWnd2 != 0)
                {
                    SendMessage(new System.IntPtr(hWnd2), WM_MAINUI_LOADCOMPLETE, 0, 0);
                }

                string strVal = string.Empty;

                util.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "RESTORELOC", ref strVal);

                // Only an exact "1" (after trimming) hides the restore location. An empty or
                // missing value shows it.
                if (strVal.Trim() == "1")
                {
                    bShowRestoreLoc = false;
                }
                else
                {
                    bShowRestoreLoc = true;
                }

                ShowHideRestoreLoc();

                // The backup location panel is moved onto the backup tab and anchored to its
                // bottom, left and right, so it stretches with the tab. It sits 10 pixels right of
                // the multiple-backup-set icon.
                Backuptabpage.Controls.Add(pnl_BackupLocation);
                pnl_BackupLocation.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
                pnl_BackupLocation.Location = new Point(pic_MultipleBackupset.Right + 10, pic_MultipleBackupset.Top);
               
                util.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "MAINUI_LOADING", "0");
                pnl_BackupSyncSwitch.Visible = false;

                if (UserDetails.IDRIVEAPPLICATION == 1 || UserDetails.IDRIVEAPPLICATION == 4)
                {
                    textBox_MPC.Visible = true;
                    HideMPCTextBox();
                }

                pic_DiskImage.Location = new Point(CSIDL_MYVIDEO, pnl_NextSchTime.Top - pic_DiskImage.Height - 10);

                // All three backup controls share the same scheduler, launch, progress and
                // drive-change handlers. The launch handler tells them apart by the
                // BackupControlType it receives.
                OnlineBackupControl.LaunchSchedulerScreen += new Backup.Controls.BackupCntrl.LaunchScheduleHandler(BackupCtrl_LaunchSchedulerScreen);
                LocalBackupControl.LaunchSchedulerScreen +=new Backup.Controls.BackupCntrl.LaunchScheduleHandler(BackupCtrl_LaunchSchedulerScreen);
                NetworkBackupControl.LaunchSchedulerScreen += new Backup.Controls.BackupCntrl.LaunchScheduleHandler(BackupCtrl_LaunchSchedulerScreen);
                
                // Fills the restore tree type's second entry with the current local drive before
                // the first entry is selected.
                SetLocalDriveinRestoreTree();
                
                // The selection is set before SelectedIndexChanged is subscribed, so this initial
                // choice does not run the tree-type handler during load.
                cmbbox_RestoreTreeType.SelectedIndex = 0;

                cmbbox_RestoreTreeType.SelectedIndexChanged += new EventHandler(cmbbox_RestoreTreeType_SelectedIndexChanged);
                cmbbox_RestoreTreeType.DropDown += new EventHandler(cmbbox_RestoreTreeType_DropDown);

                OnlineBackupControl.LaunchBackup += new Backup.Controls.BackupCntrl.LaunchBackupHandler(localBackupCtrl_LaunchBackup);
                OnlineBackupControl.ShowProgressPanel += new EventHandler(backupControl_ShowProgressPanel);
                OnlineBackupControl.SelectedDriveChanged += new Backup.Controls.BackupCntrl.SelectedIndexChangedHandler(backupControl_SelectedDriveChanged);


                LocalBackupControl.LaunchBackup += new Backup.Controls.BackupCntrl.LaunchBackupHandler(localBackupCtrl_LaunchBackup);
                LocalBackupControl.ShowProgressPanel += new EventHandler(backupControl_ShowProgressPanel);
                LocalBackupControl.SelectedDriveChanged += new Backup.Controls.BackupCntrl.SelectedIndexChangedHandler(backupControl_SelectedDriveChanged);

                NetworkBackupControl.LaunchBackup += new Backup.Controls.BackupCntrl.LaunchBackupHandler(localBackupCtrl_LaunchBackup);
                NetworkBackupControl.ShowProgressPanel += new EventHandler(backupControl_ShowProgressPanel);
                NetworkBackupControl.SelectedDriveChanged += new Backup.Controls.BackupCntrl.SelectedIndexChangedHandler(backupControl_SelectedDriveChanged);


                schControl.SchUpgradeClick += new SchControl.SchUpgradeAcc(schControl_SchUpgradeClick);
                schControl.ScheduleDataChanged += new SchControl.SchDataChanged(schControl_ScheduleDataChanged);

                string strBkpVersions = string.Empty;
                // If the maximum server backup version count is missing, it defaults to "3" and
                // that default is saved.
                util.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON, "\\" + IBWINIDRIVEINI, ELMERAIDRIVE, "ServerBackupMaxVer", ref strBkpVersions);

                if (!string.IsNullOrEmpty(strBkpVersions))
                {
                    cmbbox_AdvBkpVersions.Text = strBkpVersions.Trim();
                }
                else
                {
                    cmbbox_AdvBkpVersions.Text = "3";
                    util.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON, @"\" + IBWINIDRIVEINI, ELMERAIDRIVE, "ServerBackupMaxVer", "3");
                }
                // Subscribed only after the initial text is set, so the value just loaded is not
                // written straight back by the change handler.
                cmbbox_AdvBkpVersions.SelectedIndexChanged += new EventHandler(cmbbox_AdvBkpVersions_SelectedIndexChanged);

                string strRetryCnt = string.Empty;
                // The retry count is stored per user under a key of "PTRY_" followed by the user
                // name. If the entry is empty, nPvtRetryCnt keeps its current value.
                util.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PTRY_" + GlobalOp.sUsername, ref strRetryCnt);

                if (!string.IsNullOrEmpty(strRetryCnt))
                {
                    nPvtRetryCnt = Convert.ToInt16(Util.ConvertToType("int16", strRetryCnt));
                }

                var sUsername = GlobalOp.sUsername;
                // During installation, if the profile is shared by several users, the modal
                // warning is shown first. The previous user's record is then removed on a separate
                // thread so the UI thread is not held during the deletion.
                if (bIsInstallation)
                {
                    SchBackup objSch = new SchBackup(GlobalOp.sAppPath, GlobalOp.sEXEPath);
                    // Falls back to the user name saved in the profile when none is held in
                    // memory.
                    if (string.IsNullOrEmpty(sUsername))
                    {
                        util.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref sUsername);
                    }
                    if (!string.IsNullOrEmpty(sUsername) && objSch.IsMultiUserforProfile(sUsername, IDComponent.Utility.Util.StripSpecialChars(GlobalOp.sprofilename)))
                    {
                            MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_USER_DETAILS_REMOVE_WARNING"), ELMERAIDRIVE), "", MessageBoxFormButtons.OK);
                            Thread t = new Thread(delegate()
                            {
                                objSch.DeletePrevUserRecord(sUsername, IDComponent.Utility.Util.StripSpecialChars(GlobalOp.sprofilename));
                            });
                            t.Start();
                    }
                }
                // Align layout of restore panel buttons as per localization 
                AlignRestorePanel();
                // Widens the drive list on Windows versions 6.2 and later. For example, 6.1 gives
                // 75/66, while 6.2 and 10.0 give 99/90.
                if (Environment.OSVersion.Version.Major > 6 || ((Environment.OSVersion.Version.Major == 6) && Environment.OSVersion.Version.Minor >= 2))
                {
                    cmbbox_drivelist.Width = 99;
                    cmbbox_drivelist.DropDownWidth = 90;
                }
                else
                {
                    cmbbox_drivelist.Width = 75;
                    cmbbox_drivelist.DropDownWidth = 66;
                }

                // A transparent one-pixel-high spacer fills row 7, column 0 of the backup tab
                // layout. DoEvents then lets the layout settle before the backup controls are
                // initialised.
                pnl_dummy7.BackColor = Color.Transparent;
                pnl_dummy7.Size = new Size(700, 1);
                pnl_dummy7.Dock = DockStyle.Fill;
                tableLayout_Backuptab.Controls.Add(pnl_dummy7, 0, 7);
                Application.DoEvents();

                // Each of the three backup controls is initialised only after its handlers above
                // are attached.
                OnlineBackupControl.InitializeBackupControl();
                LocalBackupControl.InitializeBackupControl();
                NetworkBackupControl.InitializeBackupControl();
                rdbLocalBackup.Checked = true;
                rdbOnlineBackup.Checked = true;
                // Rsync users keep the table's current Top and take nearly the whole tab height.
                // Other users are moved to the top with a 10-pixel margin at the bottom.
                if (UserDetails.GetUserDetailsObj().bIsRsyncUser)
                {
                    tableLayout_Backuptab.Height = Backuptabpage.Height - 5;//other options will be hidden
                }
                else
                {
                    tableLayout_Backuptab.Top = 0;            
                    tableLayout_Backuptab.Height = Backuptabpage.Height - 10;
                }                
            }
            catch (Exception ex)
            {
                Write_Trace("Form1_Load: " + ex.Message);
            }
        }

        #region Backup
       
        /// <summary>
        /// Puts the backup message 10 pixels left of the progress icon, shows the progress panel
        /// and clears the flag that records a click on the progress icon.
        /// </summary>
        void backupControl_ShowProgressPanel(object sender, EventArgs e)
        {
            lbl_BkpMsgDisplay.Left = pic_ShowBkPrgs.Left - lbl_BkpMsgDisplay.Width - 10;
            pnl_BkpMainUI_Progress.Visible = true;
            bShowBckupProgressClicked = false;
        }
        /// <summary>
        /// Sends the changed schedule for the schedule control's current backup set to the
        /// connected service, together with the user name and profile name. A send failure is only
        /// traced, so the local change stays even if the remote side never receives it.
        /// </summary>
        private void schControl_ScheduleDataChanged(string content,string schdata)
        {
            try
            {
                TCPClientWrapper.Instance.SendMessage(new RemoteManageSchCommand(UserDetails.GetUserDetailsObj().sUsername, schControl.CurrentBackupsetName, content, UserDetails.GetUserDetailsObj().sProfilename,schdata));
            }
            catch(Exception ex)
            {
                Write_Trace("schControl_ScheduleDataChanged: " + ex.Message);
            }
        }

        /// <summary>
        /// Returns true only when the drive letter taken from the path is ready and the folder
        /// passes the write-access check. For example, "D:\Data" checks drive D on that path, "E"
        /// is widened to "E:\", and an empty string returns false at once. A null path throws
        /// inside the try block and also yields false.
        /// </summary>
        public bool CheckForPermission(string strSelectedPath)
        {
            GlobalOperation GlobalOp = new GlobalOperation();
            Util util = new Util(GlobalOp.sLogPath, GlobalOp.sEXEPath);
            bool bHasPermission = false;
            string strDrive = "";
            try
            {
                if (strSelectedPath.Length > 1)
                {
                    strDrive = strSelectedPath.Substring(0, 1);
                }
                else if (strSelectedPath.Length == 1)
                {
                    strDrive = strSelectedPath;
                    strSelectedPath += ":\\";
                }
                else
                {
                    return false;
                }

                DriveInfo driveInfo = new DriveInfo(strDrive);
                bHasPermission = driveInfo.IsReady;
                if (bHasPermission)
                {
                    bHasPermission = util.ChkforWriteAccess_Folder(strSelectedPath);
                }
                return bHasPermission;
            }
            catch (Exception ex)
            {
                util.Write_Trace("Error in MainUI.CheckForPermission: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Forwards the schedule control's upgrade request to the account upgrade flow.
        /// </summary>
        private void schControl_SchUpgradeClick()
        {
            UpgradeAccount();
        }

        /// <summary>
        /// Runs when a backup control's drive changes. It refreshes the restore tree label, then
        /// rebuilds the drive list from the logical drives, trimmed to letters, so "C:\" becomes
        /// "C".
        /// </summary>
        private void backupControl_SelectedDriveChanged()
        {
            try
            {
                SetLocalDriveinRestoreTree();
                string[] drives = Environment.GetLogicalDrives();
                cmbbox_drivelist.Items.Clear();
                foreach (string drive in drives)
                {
                    cmbbox_drivelist.Items.Add(drive.TrimEnd('\\', ':'));
                }

                string strDrive = "";
                // This reads PortableDrive from the app-path profile, whereas Form1_Load reads it
                // from the log path. If it is empty, the system drive letter is used.
                objUtil.ReadUserProfile(UserDetails.GetUserDetailsObj().sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref strDrive);
                if (string.IsNullOrEmpty(strDrive))
                {
                    strDrive = Path.GetPathRoot(Environment.SystemDirectory)[0].ToString();
                }

                DriveInfo driveInfo = new DriveInfo(strDrive);
                // The saved drive is selected only if it is listed and ready. Otherwise the system
                // drive is selected, and if that is missing too, IndexOf returns -1 and the
                // selection is cleared.
                if (cmbbox_drivelist.Items.Contains(strDrive) && driveInfo.IsReady)
                {
                    cmbbox_drivelist.SelectedIndex = cmbbox_drivelist.Items.IndexOf(strDrive);
                }
                else
                {
                    cmbbox_drivelist.SelectedIndex = cmbbox_drivelist.Items.IndexOf(Path.GetPathRoot(Environment.SystemDirectory)[0].ToString());
                }

                // When the restore tree is showing the local view, it is reloaded for the new
                // drive by calling the tree-type handler directly.
                if (IsLocalTreeview)
                {
                    cmbbox_RestoreTreeType_SelectedIndexChanged(null, null);
                }
            }
            catch (Exception ex)
            {
                Write_Trace("localBackupCtrl_SelectedDriveChanged: " + ex.Message);
            }
        }

        /// <summary>
        /// Rewrites the restore tree type's second entry as the localized local-device text plus a
        /// bracketed drive. For example, drive "E" gives "&lt;local device&gt; [E:\]". For a Wi-Fi
        /// drive, its display name goes in the brackets instead.
        /// </summary>
        private void SetLocalDriveinRestoreTree()
        {
            string strDrive = string.Empty;
            GlobalOperation GlobalOp = new GlobalOperation();
            Util util = new Util(GlobalOp.sAppPath, GlobalOp.sEXEPath, IDComponent.Utility.Util.StripSpecialChars(GlobalOp.sprofilename));
            try
            {
                util.ReadUserProfile(GlobalOp.sAppPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableDrive", ref strDrive);
                string strNameAndType = string.Empty;
                util.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "PortableNameAndType", ref strNameAndType);
                // The drive details are parsed before the empty-drive fallback below, so an empty
                // saved drive is parsed as empty. The fallback letter is used only for the text.
                DriveDetails driveDetails = DriveDetails.ParseDriveString(strDrive, strNameAndType);
                if (string.IsNullOrEmpty(strDrive))
                {
                    strDrive = Path.GetPathRoot(Environment.SystemDirectory)[0].ToString();
                }

                string strItemText = string.Empty;
                string strLocalDevice = LocalizationUtility.GetLocalizedMessage("MSG_LOCAL_DEVICE");
                if (driveDetails.DriveConnectionType == DriveConnectionType.WiFiNetwork)
                {
                    strItemText = strLocalDevice + " [" + driveDetails.DisplayName + "]";
                }
                else
                {
                    strItemText = strLocalDevice + " [" + strDrive + ":\\]";
                }
                // Needs at least two items; with fewer, the assignment throws and the method only
                // traces the error.
                cmbbox_RestoreTreeType.Items[1] = strItemText;
                cmbbox_RestoreTreeType.Refresh();
            }
            catch (Exception ex)
            {
                Write_Trace("SetLocalDriveinRestoreTree: " + ex.Message);
            }
        }

        /// <summary>
        /// Refreshes the local-device entry each time the list opens, unless the local tree is
        /// already in use.
        /// </summary>
        private void cmbbox_RestoreTreeType_DropDown(object sender, EventArgs e)
        {
            try
            {
                if (!IsLocalTreeview)
                {
                    SetLocalDriveinRestoreTree();
                }
            }
            catch (Exception ex)
            {
                Write_Trace("cmbbox_RestoreTreeType_DropDown: " + ex.Message);
            }
        }

        /// <summary>
        /// Saves the chosen maximum backup version count to the app-path profile each time the
        /// selection changes.
        /// </summary>
        private void cmbbox_AdvBkpVersions_SelectedIndexChanged(object sender, EventArgs e)
        {
            GlobalOperation GlobalOp = new GlobalOperation();
            Util util = new Util(GlobalOp.sAppPath, GlobalOp.sEXEPath);
            try
            {
                util.WriteUserProfile(GlobalOp.sAppPath + IBCOMMON, "\\" + IBWINIDRIVEINI, ELMERAIDRIVE, "ServerBackupMaxVer", cmbbox_AdvBkpVersions.Text);
            }
            catch (Exception ex)
            {
                Write_Trace("cmbbox_AdvBkpVersions_SelectedIndexChanged: " + ex.Message);
            }
        }
        #endregion

        #region Operations
       
        /// <summary>
        /// Starts the backup that a backup control asks for. It returns false if reindexing is
        /// still running, if the user answers No to the drive warning, or on any exception, and
        /// true otherwise. backupLocation is set before anything else, so it keeps the requested
        /// drive even when the backup is refused.
        /// </summary>
        private bool localBackupCtrl_LaunchBackup(string sPortableDrive, Util.BackupControlType backuptype,bool isForcerestart=false)
        {
            GlobalOperation GlobalOp = new GlobalOperation();
            Util util = new Util(GlobalOp.sAppPath, GlobalOp.sEXEPath);
            string strBackupDriveDisplayMsg = string.Empty;
            backupLocation = sPortableDrive;

            try
            {
                Application.DoEvents();
                // Online and mapped-drive backups set the backup set and backup type, then go
                // through the Backup Now click handler. Only local backups take the warning and
                // reindexing checks below.
                if (backuptype == Util.BackupControlType.Online)
                {
                    // When APP_ID is "1", the default backup set is used; otherwise the online
                    // control's selected set is used.
                    if (APP_ID == "1")
                    {
                        m_CurrentBackupSet = DEFAULT_BKPSET;
                    }
                    else
                    {
                        m_CurrentBackupSet = OnlineBackupControl.BackupSetName;
                    }
                    OnlineBackupControl.ShowProgress = true;
                    bkptype = BackupType.USERINITIATED;
                    btnBackupNow_Click(this, null);
                }
                else if (backuptype == Util.BackupControlType.MappedDrive)
                {
                    m_CurrentBackupSet = MAPPED_DRIVE_BACKUPSET_NAME;
                    NetworkBackupControl.ShowProgress = true;
                    bkptype = BackupType.MAPPED_DRIVE;
                    btnBackupNow_Click(this, null);
                }
                else
                {
                    if (!m_OperComplete.IsReindexingComplete)
                    {
                        MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_REINDEXINGUNDERWAY"), "", MessageBoxFormButtons.OK);
                        return false;
                    }
                    util.ReadUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "BkpDriveDstnMsgShow", ref strBackupDriveDisplayMsg);

                    // The drive warning is shown only while BkpDriveDstnMsgShow is "0" or empty,
                    // and never on a forced restart. Ticking the box stores "1", which suppresses
                    // it from then on.
                    if (strBackupDriveDisplayMsg == "0" || string.IsNullOrEmpty(strBackupDriveDisplayMsg))
                    {
                        if (!isForcerestart)
                        {
                            MessageBoxForm msgbox = new MessageBoxForm();

                            var strFormat = util.GetDriveFormat(sPortableDrive);

                            // For Wi-Fi drives the Wi-Fi warning is set; other drives get the
                            // drive warning. Both then open the dialog.
                            if (util.PortableDriveType == DriveConnectionType.WiFiNetwork)
                            {
                                if (strFormat.ToLowerInvariant() == "fat32")
                                {
                                    msgbox.SetMessage(LocalizationUtility.GetLocalizedMessage("MSG_WIFI_BKP_WARNING") + LocalizationUtility.GetLocalizedMessage("MSG_SELECTEDFORLOCALBKP_FAT32"), strDonotShowAgain);
                                }
                                else
                                {
                                    msgbox.SetMessage(LocalizationUtility.GetLocalizedMessage("MSG_WIFI_BKP_WARNING"), strDonotShowAgain);
                                }
                            }
                            else
                            {
                                // Removable drives get the plain drive message and other drives
                                // the warning text. A FAT32 file system, compared
                                // case-insensitively, adds the FAT32 note in each case.
                                if (util.IsRemovableDrive(sPortableDrive))
                                {
                                    if (strFormat.ToLowerInvariant() == "fat32")
                                    {
                                        msgbox.SetMessage(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_SELECTEDFORLOCALBKP") + LocalizationUtility.GetLocalizedMessage("MSG_SELECTEDFORLOCALBKP_FAT32"), sPortableDrive), strDonotShowAgain);
                                    }
                                    else
                                    {
                                        msgbox.SetMessage(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_SELECTEDFORLOCALBKP"), sPortableDrive), strDonotShowAgain);
                                    }
                                }
                                else
                                {
                                    if (strFormat.ToLowerInvariant() == "fat32")
                                    {
                                        msgbox.SetMessage(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_SELECTEDFORLOCALBKP_WARNING") + LocalizationUtility.GetLocalizedMessage("MSG_SELECTEDFORLOCALBKP_FAT32"), sPortableDrive), strDonotShowAgain);
                                    }
                                    else
                                    {
                                        msgbox.SetMessage(Util.GetMsg(LocalizationUtility.GetLocalizedMessage("MSG_SELECTEDFORLOCALBKP_WARNING"), sPortableDrive), strDonotShowAgain);
                                    }
                                }
                            }

                            var dlg = msgbox.ShowDialog();

                            // The checkbox state is saved before the answer is checked, so ticking
                            // it also takes effect when the user answers No.
                            string strCheck = msgbox.IsChecked ? "1" : "0";
                            msgbox.Dispose();
                            util.WriteUserProfile(GlobalOp.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "BkpDriveDstnMsgShow", strCheck);
                            // Only No cancels; any other dialog result goes on to the local
                            // backup.
                            if (dlg == DialogResult.No)
                            {
                                return false;
                            }
                        }
                    }

                    m_CurrentBackupSet = LOCALBKPSET_NAME;

                    LocalBackupControl.ShowProgress = true;
                    StartLocalBackup();
                }
                return true;
            }
            catch (Exception ex)
            {
                Write_Trace("localBackupCtrl_LaunchLocalBackup: " + ex.Message);
                return false;
            }
        }
        #endregion

       

        /// <summary>
        /// Starts a local backup tied to this window's handle. Completion is first marked false and
        /// any running transfer is stopped, then the dummy progress is reset. Both handlers are
        /// attached before cont_Backup so that events raised during the run reach this form.
        /// </summary>
        private void StartLocalBackup()
        {
            try
            {
                UILocalBackup objLocalBackup = new UILocalBackup((long)this.Handle, "");
                objLocalBackup.LocalBckupStatChngd += new UpdateBackupStatus(m_Backup_LocalBckupStatChngd);
                m_OperComplete.IsLocalBackupComplete = false;
                StopBackupTransfer(false);
                BACKUP_DUMMY_PROGRESS = 0.0;
                objLocalBackup.ViewLog += new UILocalBackup.ShowLogHandler(m_Backup_ViewLog);
                objLocalBackup.cont_Backup();
            }
            catch (Exception ex)
            {
                Write_Trace("Error in StartLocalBackup:" + ex.Message);
            }
        }

        void m_Backup_LocalBckupStatChngd(string status)
        {
        }

        /// <summary>
        /// Opens the log view when the local backup asks for it.
        /// </summary>
        void m_Backup_ViewLog()
        {
            ShowLog();
        }

    }
}
