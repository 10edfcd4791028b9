/*
 * Makes the borderless main form resizable, lays out its controls whenever it is resized, and runs
 * the startup auto-login from saved profile settings. WndProc answers WM_NCHITTEST with edge and
 * corner resize codes unless m_WindowMaximized is set, and switches to the schedule tab on the
 * WM_SCH message. Form1_Resize sizes the tab control first and derives the blue strip and most
 * panel positions from it. Along the way it calls MoveTopRightPanel, AlignRestorePanel and
 * AlignRstDestinationPnl. AutoLogin reads a status flag, user name and stored password, then
 * either fills frmLogin and starts its login or falls back to a login screen.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.Remoting.Channels.Ipc;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using AdvanceBackup;
using Client.Utility;
using IDComponent.Utility;
using Microsoft.Win32;
using Newtonsoft.Json;
using UserControls;
using UserControls.Utility;

namespace Client.Forms
{
    public partial class Main_UI : Form
    {  
        #region Public Forms and Visible

        //Resize the borderless form from its edges
        protected override void WndProc(ref Message m)
        {
            // Any exception is logged and swallowed; in that case base.WndProc is not reached for
            // the message.
            try
            {
                // When maximized, every message goes straight to default handling, so no edge or
                // corner acts as a resize grip.
                if (m_WindowMaximized)
                {
                    base.WndProc(ref m);
                    return;
                }

                // 0x84 is WM_NCHITTEST. Returning a hit-test code instead of calling base makes
                // Windows treat that spot as a border, so the borderless form can be resized by
                // dragging it.
                if (m.Msg == 0x84)
                {
                    // The low word is cast to short so a negative screen X keeps its sign, and the
                    // arithmetic shift does the same for Y. The message carries screen
                    // coordinates, which are converted to client coordinates next.
                    Point pos = new Point((short)(m.LParam.ToInt32() & 0xffff), m.LParam.ToInt32() >> 16);
                    pos = PointToClient(pos);

                    // Corners are tested before edges, so a point within cGrip of two sides gets
                    // the corner code. Example: with ClientSize 800x600 and cGrip 16, point (790,
                    // 590) passes both tests and returns 17 (HTBOTTOMRIGHT).
                    if (pos.X >= ClientSize.Width - cGrip)
                    {
                        if (pos.Y >= ClientSize.Height - cGrip)
                        {
                            m.Result = (IntPtr)17;
                            return;
                        }
                    }

                    if (pos.X >= ClientSize.Width - cGrip && pos.Y <= cGrip)
                    {
                        // Top-right corner; the code returned is the value of CSIDL_MYVIDEO.
                        m.Result = (IntPtr)CSIDL_MYVIDEO;
                        return;
                    }

                    if (pos.X <= cGrip && pos.Y <= cGrip)
                    {
                        // 13 is HTTOPLEFT.
                        m.Result = (IntPtr)13;
                        return;
                    }

                    if (pos.X <= cGrip)
                    {
                        if (pos.Y >= ClientSize.Height - cGrip)
                        {
                            // 16 is HTBOTTOMLEFT.
                            m.Result = (IntPtr)16;
                            return;
                        }
                    }

                    // Single edges are checked only after the corners: 11 is right, 10 left, 12
                    // top and 15 bottom. A point outside every band falls through to base.WndProc
                    // and gets the default result.
                    if (pos.X >= ClientSize.Width - cGrip)
                    {
                        m.Result = (IntPtr)11;
                        return;
                    }
                    if (pos.X <= cGrip)
                    {
                        m.Result = (IntPtr)10;
                        return;
                    }
                    if (pos.Y <= cGrip)
                    {
                        m.Result = (IntPtr)12;
                        return;
                    }
                    if (pos.Y >= ClientSize.Height - cGrip)
                    {
                        m.Result = (IntPtr)15;
                        return;
                    }
                }
                else if (m.Msg == WM_SCH)
                {
                    // Custom message: selects Schtabpage, then still passes the message on to
                    // base.
                    tab_MainTabCntrl.SelectedTab = Schtabpage;
                }

                base.WndProc(ref m);
            }
            catch (Exception ex)
            {
                Write_Trace("WndProc: " + ex.Message);
            }
        }
        #endregion

        #region MainMenuEvents & Methods

        // Mouse down Event of Form1
        private void Form1_MouseDown(object sender, MouseEventArgs e)
        {
            FormMouseDown(e);
        }

        // Mouse down Event of Form1
        private void FormMouseDown(MouseEventArgs e)
        {
            // Errors in this first block are ignored without logging, so the login check below
            // still runs.
            try
            {
                toolTipBalloon.RemoveAll();
                if (m_WindowMaximized == false)
                {
                    if (e.Button == MouseButtons.Left)
                    {
                        // The press point is recorded only for the left button on a non-maximized
                        // window; otherwise the old values stay.
                        m_iWindowPosX = e.X;
                        m_iWindowPosY = e.Y;
                    }
                }

            }
            catch 
            {

            }
            try
            {
                // A visible login form in "disconnect" mode is hidden on any click on the main
                // form, using a case-insensitive comparison. A null g_strWindowType throws and is
                // logged.
                if (frmLogin.Visible && frmLogin.g_strWindowType.ToLowerInvariant() == "disconnect")
                {
                    frmLogin.Hide();
                }
            }
            catch (Exception ex)
            {
                Write_Trace("FormMouseDown: " + ex.Message);
            }
        }

        /// <summary>
        /// Method to perform UI alignment for resizing the form
        /// </summary>
        /// <param name="sender">Form1_Resize</param>
        /// <param name="e">Event</param>
        private void Form1_Resize(object sender, EventArgs e)
        {
            try
            {
                // Places the combo box its own width plus 80 px to the right of the header label's
                // right edge, keeping Y.
                cmbbox_RestoreTreeType.Location = new Point(lbl_Header.Right + cmbbox_RestoreTreeType.Width + 80, cmbbox_RestoreTreeType.Location.Y);
                toolTipBalloon.RemoveAll(); //Removing all the tooltips applied to controls

                // The tab control is sized first because every later measure based on
                // pnl_BlueStrip depends on its width. It fills the form, leaving 5 px on the right
                // and 15 px at the bottom.
                tab_MainTabCntrl.Width = this.Width - tab_MainTabCntrl.Location.X - 5;
                tab_MainTabCntrl.Height = this.Height - tab_MainTabCntrl.Location.Y - 15;

                MoveTopRightPanel();

                //Blue Strip Panel
                pnl_BlueStrip.Width = tab_MainTabCntrl.Width - 196;
                // Invalidate forces the strip to repaint at its new width.
                pnl_BlueStrip.Invalidate();

                lbl_TabControlPatch.Size = new Size(pnl_BlueStrip.Width - 8, 5);

                //Changing Position for SearchBar Control
                SearchBar.Location = new Point(pnl_BlueStrip.Left + 5, 38);

                //Progress panel position
                pnl_NextSchTime.Location = new Point(0, this.Height - 100);
                // Both panels share the same spot, 100 px above the form's bottom edge.
                pnl_SchBackup.Location = new Point(0, this.Height - 100);

                // save staus panel position

                pnlSaveStatus.Location = new Point(12, this.Height - 150);

                //Backup Progress panel position
                pnl_MainUI_ProgRest.Top = pnl_BkpMainUI_Progress.Top + 10 + pnl_MainUI_ProgRest.Height;

                // Right-aligned panels use x = strip width - (panel width + margin) - help icon
                // width. Example: strip 1000, pnl_Sync 200 and pictHelp 30 give 1000 - 215 - 30 =
                // 755.
                pnl_Sync.Location = new Point((pnl_BlueStrip.Width - (pnl_Sync.Width + 15)) - pictHelp.Width, 5);
                pnl_RestoreSch.Location = new Point((pnl_BlueStrip.Width - (pnl_RestoreSch.Width + 15)) - pictHelp.Width, 5);

                pnlChooseLanguage.Location = new Point((pnl_BlueStrip.Width - (pnlChooseLanguage.Width + 15))- pictHelp.Width, 5);


                // Placement of the restore icon panel depends on IDRIVEAPPLICATION; other values
                // leave it where it was.
                if (Client.Utility.UserDetails.IDRIVEAPPLICATION == 1)
                {
                    pnl_RestoreIcons.Location = new Point((pnl_BlueStrip.Width - (pnl_RestoreIcons.Width + 10)) -pictHelp.Width, 5);
                }
                else if (Client.Utility.UserDetails.IDRIVEAPPLICATION == 4)
                {
                    if (IsLocalTreeview)
                    {
                        // With value 4 and a local tree view, only Left changes, putting the
                        // panel's right edge 47 px past the strip's width.
                        pnl_RestoreIcons.Left = (pnl_BlueStrip.Width - pnl_RestoreIcons.Width) + 47;
                    }
                    else
                    {
                        // Otherwise it also shifts left by the width of pnl_RestoreSch.
                        pnl_RestoreIcons.Location = new Point((pnl_BlueStrip.Width - (pnl_RestoreIcons.Width + 20)) -pictHelp.Width - (pnl_RestoreSch.Width), 3);
                    }
                }
                if (Client.Utility.UserDetails.IDRIVEAPPLICATION == 2 || Client.Utility.UserDetails.IDRIVEAPPLICATION == 3)
                {
                    pnl_RestorePortable.Location = new Point((pnl_BlueStrip.Width - (pnl_RestorePortable.Width + 20)) - pictHelp.Width, 7);
                }
                pnl_SearchIcons.Location = new Point((pnl_BlueStrip.Width - (pnl_SearchIcons.Width + 20)) - pictHelp.Width, 3);

                // When the empty-trash button is shown, it goes 10 px left of the put-back icon's
                // current Left.
                if (btn_Empty_Trash.Visible)
                {
                    pnl_TrashIcons.Location = new Point((pnl_BlueStrip.Width - (pnl_TrashIcons.Width + 20)) - pictHelp.Width, 3);
                    btn_Empty_Trash.Location = new Point(pic_TrashPutBack.Left - btn_Empty_Trash.Width - 10, 5);
                }
                else
                {
                    pnl_TrashIcons.Location = new Point((pnl_BlueStrip.Width - (pnl_TrashIcons.Width + 20)) -pictHelp.Width, 3);
                }

                // Right-aligns the search page in the current tab with a 10 px margin. A null
                // SelectedTab throws and is logged.
                pnl_SearchPage.Left = tab_MainTabCntrl.SelectedTab.Width - pnl_SearchPage.Width - 10;

                //Login Form
                if (frmLogin != null)
                {
                    if (frmLogin.Visible == true)
                    {
                        // LoginLocation repositions the login form relative to the main form; as
                        // in FormMouseDown, a disconnect window is then hidden.
                        LoginLocation(frmLogin);
                        if (frmLogin.g_strWindowType.ToLowerInvariant() == "disconnect")
                        {
                            frmLogin.Hide();
                        }
                    }
                }

                //Locations for Header buttons
                lbl_Maximize.Width = lbl_UserName.Left - 5;
                // This is sized from the user name label's position, so MoveTopRightPanel, which
                // moves that label, must run before it.
                lbl_Maximize.Height = lbl_UserName.Bottom - 3;

                lbl_VisualHelp.Location = new Point(60, this.Height - 30);

                pnl_RestoreDestSelect.Location = new Point(7, btnBackupNow_Mainfrm.Top + 5);

                // AlignRestorePanel sets the destination text box width, which the next line reads
                // to place btnRestoreLocal 5 px to its right.
                AlignRestorePanel();
                

                btnRestoreLocal.Location = new Point(txtbox_RestoreDestination.Right + 5, btnRestoreLocal.Top);

                // Schedule control width = tab width minus the tab header width, twice its left
                // margin and 95 px.
                schControl.Width = this.tab_MainTabCntrl.Width - tab_MainTabCntrl.HeaderWidth - schControl.Left * 2 - 95;
                // Aligns the search page with the restore destination panel placed above.
                pnl_SearchPage.Top = pnl_RestoreDestSelect.Top;

                pnl_SearchPage.Left = tab_MainTabCntrl.SelectedTab.Width - pnl_SearchPage.Width - 10;

                AlignRstDestinationPnl();

                if (Client.Utility.UserDetails.IDRIVEAPPLICATION == 2 || Client.Utility.UserDetails.IDRIVEAPPLICATION == 3)
                {
                    // The refresh icon sits 10 px in from whichever restore panel the app value
                    // uses. For other values it is not moved.
                    pic_RefreshTooltip.Location = new Point(pnl_RestorePortable.Left + 10, pnl_BlueStrip.Bottom + 30);
                }
                else if (Client.Utility.UserDetails.IDRIVEAPPLICATION == 1)
                {
                    pic_RefreshTooltip.Location = new Point(pnl_RestoreIcons.Left + 10, pnl_BlueStrip.Bottom + 30);
                }

                // Backup location width = backup tab width minus the multiple-backupset icon, the
                // Backup Now button and 80 px; height is kept.
                pnl_BackupLocation.Size = new Size((Backuptabpage.Width - pic_MultipleBackupset.Width) - btnBackupNow_Mainfrm.Width - 80, pnl_BackupLocation.Height);

                // Centres the watermark horizontally in the restore set list and places its top 6
                // px above the vertical middle.
                lbl_WaterMarkRstset_Mainfrm.Location = new Point((Sch_LV_Restoreset_Ctrl.Width / 2) - (lbl_WaterMarkRstset_Mainfrm.Width / 2), (Sch_LV_Restoreset_Ctrl.Height / 2) - 6);

                //Advance backup button
                pnl_AdvBkpVersions.Location = new Point(pnl_BlueStrip.Width - pnl_AdvBkpVersions.Width - pictHelp.Width - 30, lbl_Header.Top - 5);


                HideMPCTextBox();
                // While a restore runs with its progress panel shown, the lower pane keeps 100 px.
                // The height guard keeps SplitterDistance positive.
                if (bRestoreIsRunning || bSchRestoreIsRunning)
                {
                    if (panelRestoreProg.Visible)
                    {
                        if (splitContainer2.Height > 100)
                            splitContainer2.SplitterDistance = splitContainer2.Height - 100;
                    }

                }
               
                // Raised after all moves so overlapping panels do not cover it. DoEvents then
                // pumps pending messages, including repaints, before the handler returns.
                schControl.BringToFront();
                Application.DoEvents();

            }
            catch (Exception ex)
            {
                Write_Trace("Form1_Resize: " + ex.Message);
            }
        }


        /// <summary>
        /// used to enable drive combobox based in Isenable value
        /// </summary>
        /// <param name="isEnable">true to enable the drive combobox</param>
        public void EnableDisableDriveCmbbox(bool isEnable)
        {
            // May be called off the UI thread. It marshals through a blocking Invoke, and the
            // re-entered call sees InvokeRequired false.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => EnableDisableDriveCmbbox(isEnable)));
                return;
            }
            cmbbox_drivelist.Enabled = isEnable;


        }

        /// <summary>
        /// used to align the resoting panel position
        /// </summary>
        void AlignRestorePanel()
        {
            try
            {
                // Example: btnRestoreNow Left 900, panel Left 7 and label width 100 give 900 - 7 -
                // 100 - 250 = 543.
                txtbox_RestoreDestination.Width = btnRestoreNow_MainUI_Rstfrm.Left - pnl_RestoreDestSelect.Left - lbl_RestoreLocation_MainUIRstfrm.Width - 250;
                // A checkbox wider than 175 px shrinks the text box by the excess, and a narrower
                // one widens it. Continuing the example, a 200 px checkbox gives 25, so the width
                // becomes 518.
                float fCheckboxWidth = chkRestoreOrigLoc.Width - 175;
                txtbox_RestoreDestination.Width = txtbox_RestoreDestination.Width - (int)fCheckboxWidth;

                btnRestoreLocal.Left = txtbox_RestoreDestination.Right + 5;
            }
            catch (Exception ex)
            {
                Write_Trace("Error in AlignRestorePanel: " + ex.ToString());
            }

        }

        /// <summary>
        /// used to move on the positions
        /// </summary>
        private void MoveTopRightPanel()
        {
            try
            {
                // Keeps the panel 6 px from the form's right edge.
                pnl_TopRight.Location = new Point(this.Width - (pnl_TopRight.Width + 6), 5);
                // x equals pnl_TopRight.Width + 6, so the arrow lands 20 px left of the panel's
                // left edge.
                int x = this.Width - pnl_TopRight.Location.X;

                pic_UsernameDownArrow.Location = new Point(this.Width - (x + 20), 14);
                // y is the distance from the arrow's left edge to the form's right edge, so the
                // label's right edge meets the arrow's left edge.
                int y = this.Width - pic_UsernameDownArrow.Location.X;
                lbl_UserName.Location = new Point(this.Width - (y + lbl_UserName.Width), lbl_UserName.Location.Y);
                pnl_Upgrade.Location = new Point(this.Width - (pnl_Upgrade.Width + 6), pnl_TopRight.Bottom + 15);
                if (Client.Utility.UserDetails.IDRIVEAPPLICATION == 2 || Client.Utility.UserDetails.IDRIVEAPPLICATION == 3)
                {
                    // Applies only for IDRIVEAPPLICATION 2 or 3; the storage label ends 20 px left
                    // of the icon.
                    pic_BriveDorOnlineBackup.Location = new Point(this.Width - (pic_BriveDorOnlineBackup.Width + 10), pnl_TopRight.Bottom + 20);
                    lblStorageSpace.Location = new Point(pic_BriveDorOnlineBackup.Left - lblStorageSpace.Width - 20, pic_BriveDorOnlineBackup.Top + 6);
                }
                // iTemp places the quota label's right edge at pnl_Upgrade's left edge.
                int iTemp = this.Width - pnl_Upgrade.Left;
                lbl_Quota.Location = new Point(this.Width - (iTemp + lbl_Quota.Width), lbl_Quota.Location.Y);
                // The sub-account label ends 10 px before a gap the width of pic_ViewLogs,
                // measured in from pnl_Upgrade's right edge; its top matches the quota label.
                lblSubAcc.Location = new Point(pnl_Upgrade.Right - pic_ViewLogs.Width - lblSubAcc.Width-10, lbl_Quota.Top);
                
                // Separator is flush right, 6 px below the top-right panel.
                pic_TopSeparator.Location = new Point(this.Width - pic_TopSeparator.Width, pnl_TopRight.Bottom + 6);
            }
            catch (Exception ex)
            {
                Write_Trace("MoveTopRightPanel: " + ex.Message);
            }
        }


        /// <summary>
        /// Method to perform autologin process and check for the drive in USB devices
        /// </summary>
        /// <param name="objUtil">Utilibary common function class object</param>
        /// <param name="GlobalOp">Global Operation class object</param>
        private void AutoLogin(IDComponent.Utility.Util objUtil, GlobalOperation GlobalOp)
        {
            string strTmp = "";
            string emailid = "";
            string user = "";
            string pwd = "";
            string MsgValue = "";
            // Default source; it is replaced only when the auto login below is started.
            currentLoginSource = Login.LoginSource.FROM_LOGIN_BUTTON;
            try
            {
                //Read the status 1-Autologin  2-Manuval Login
                //This is to enable autologin if the is already Login With success.Once he is loged out the value is again change to Manual Login
                objUtil.ReadUserProfile(@"" + GlobalOp.sLogPath + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "StatusKey", ref strTmp);
                if (strTmp == "1")
                {
                    //Reading Email Id
                    emailid = "";
                    objUtil.ReadUserProfile(@"" + GlobalOp.sLogPath + IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "EmailUserName", ref emailid);

                    //Reading UID
                    user = "";
                    objUtil.ReadUserProfile(@"" + GlobalOp.sLogPath+IBCOMMON + @"\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref user);
                    if (user != "")
                    {

                        // Per-user files live in a subfolder named after the trimmed user name. If
                        // AdoptLogout is "1", the user is logged off and no login is attempted.
                        objUtil.ReadUserProfile(@"" + GlobalOp.sLogPath+IBCOMMON + @"\" + user.Trim() + @"\", IBWINSERVERINI, ELMERAIDRIVE, "AdoptLogout", ref MsgValue);
                        if (MsgValue == "1")
                        {
                            LogOffFromAccount();
                            return;
                        }

                        //Reading Password
                        pwd = "";
                        // The password comes from <user>.txt in that folder and is decrypted. With
                        // a blank user name, pwd stays "" and the check below shows the login
                        // screen.
                        objUtil.Read_File(@"" + GlobalOp.sLogPath+IBCOMMON + @"\" + user.Trim() + @"\", user.Trim() + ".txt", ref pwd);
                        pwd = IDComponent.Utility.Util.DecryptPwd(pwd);

                    }

                    // The label text tested here is whatever the label held before this method
                    // sets it below. If it is blank or no password was read, the method resets
                    // user details, creates the default backup set and shows the login screen.
                    if (lbl_UserName.Text.Trim() == "" || pwd == "")
                    {
                        lbl_UserName.Text = LocalizationUtility.GetLocalizedMessage("MSG_LOGIN_URACCT");
                        Client.Utility.UserDetails.GetUserDetailsObj().ResetUserDetails();
                        CreateDefaultBackupset();
                        LoadBackupSet(null);
                        ShowLoginScreen("Login", "");
                        return;
                    }
                    Client.Utility.UserDetails.GetUserDetailsObj().sUsername = user;
                    Client.Utility.UserDetails.GetUserDetailsObj().sPassword = pwd;
                    //Assign the emailid to be filled on Login form.If emailid is not present fill login name itself
                    if (emailid.Trim() != "")
                    {
                        lbl_UserName.Text = emailid;
                    }
                    else
                    {
                        lbl_UserName.Text = user;
                    }
                    // Logs user detail flags only; this does not affect the login.
                    inout("Main User Details",UserLogging.FunctionType.Method);
                    inout("User: " + UserDetails.GetUserDetailsObj()._viewModeIsBackupAccount, UserLogging.FunctionType.Method);
                    inout("User: " + UserDetails.GetUserDetailsObj()._connectionErrorWithGuidToken, UserLogging.FunctionType.Method);
                    inout("User: " + UserDetails.GetUserDetailsObj()._RestoreFromLocation, UserLogging.FunctionType.Method);
                    inout("User: " + UserDetails.GetUserDetailsObj()._AgentDetails, UserLogging.FunctionType.Method);
                    inout("User: " + UserDetails.GetUserDetailsObj()._PublicIP, UserLogging.FunctionType.Method);
                    inout("User: " + UserDetails.GetUserDetailsObj()._Is_Mac_List_Need_To_Check, UserLogging.FunctionType.Method);
                    inout("User: " + UserDetails.GetUserDetailsObj()._AllowAccess, UserLogging.FunctionType.Method);
                    inout("User: " + UserDetails.GetUserDetailsObj()._AppAllowAccess, UserLogging.FunctionType.Method);
                    inout("User: " + UserDetails.GetUserDetailsObj()._ShflRes, UserLogging.FunctionType.Method);
                    inout("User: " + UserDetails.GetUserDetailsObj()._ShflPres, UserLogging.FunctionType.Method);
                    inout("User: " + UserDetails.GetUserDetailsObj()._ResFlag, UserLogging.FunctionType.Method);
                    
                    if (lbl_UserName.Text.Trim() != "" && pwd != "") 

                    {
                        // The fourth argument is true only when the stored email and UID match
                        // after trimming.
                        if (emailid.Trim() == user.Trim())
                        {
                            frmLogin.setLoginDetails(lbl_UserName.Text, pwd, true, true);
                        }
                        else
                        {
                            frmLogin.setLoginDetails(lbl_UserName.Text, pwd, true, false);
                        }
                        // The login is started directly, and the source and isAutoLogin are
                        // recorded after Login_Click returns.
                        frmLogin.Login_Click(Login.LoginSource.FROM_AUTO_LOGIN_OTHERS);
                        currentLoginSource = Login.LoginSource.FROM_AUTO_LOGIN_OTHERS;
                        isAutoLogin = true;
                    }
                    inout("calling from autologin", UserLogging.FunctionType.Method);
                    // A fresh GlobalOperation supplies the paths and user name for
                    // advancedBackup1. This runs whenever the status was "1" and the method did
                    // not return early, whether or not the login call above ran.
                    GlobalOperation GlobalOpAdv = new GlobalOperation();


                    advancedBackup1.ApplicationDetails = new AppDetails() { AppDataPath = GlobalOpAdv.sAppPath, ExePath = GlobalOpAdv.sEXEPath, UserName = GlobalOpAdv.sUsername };

                }
                else
                {
                    lbl_UserName.Text = LocalizationUtility.GetLocalizedMessage("MSG_LOGIN_URACCT");
                    // This branch shows the "LoginUsername" screen, unlike the "Login" screen used
                    // by the other fallbacks.
                    ShowLoginScreen("LoginUsername", "");
                }
            }
            catch
            {
                // Any failure while reading settings or logging in resets state like the
                // empty-credential path, but creates the backup set with
                // CreateDefaultBackupsetforsplfolder.
                lbl_UserName.Text = LocalizationUtility.GetLocalizedMessage("MSG_LOGIN_URACCT");
                Client.Utility.UserDetails.GetUserDetailsObj().ResetUserDetails();
                CreateDefaultBackupsetforsplfolder();
                LoadBackupSet(null);
                ShowLoginScreen("Login", "");
            }
        }

        #endregion
    }
    
}
