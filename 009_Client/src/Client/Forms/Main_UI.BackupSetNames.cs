/*
 * Event handlers for the main form. They cover the inline editor for the computer display name,
 * the auto-pause help icon, the startup work done once the form is shown (including a two-factor
 * check), the combo box of backup set names, and the snapshots toggle. The backup set handlers
 * share the form fields m_CurrentBackupSet, bAddBkpsetFlag, sPrevBkpset and bDefautAdd: adding
 * sets the flag, SaveBkpsetName validates and stores a name and then clears the flag, and
 * SelectedIndexChanged copies the selection into m_CurrentBackupSet and the scheduler control. The
 * entry "Enter backup set name." is treated as an unnamed placeholder, and save, Escape or
 * selecting another entry removes it. Snapshot toggling runs on a worker thread while the UI
 * thread pumps messages, and m_OperComplete.IsSnapshotsComplete keeps a second toggle from
 * starting while one is running.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Client.Forms
{
    public partial class Main_UI : System.Windows.Forms.Form
    {
        /// <summary>
        /// Empties the create-directory text box each time the pointer rests on the menu item, so
        /// it never shows text left from an earlier use; any exception is swallowed.
        /// </summary>
        private void mnu_CreateDir_MouseHover(object sender, EventArgs e)
        {
            try
            {
                mnu_txtBoxCreateDir.Text = "";
            }
            catch
            {
            }
        }
        /// <summary>
        /// The tool tip is attached on click, so its text appears the next time the pointer rests
        /// on the help icon.
        /// </summary>
        private void pic_BWHelp_Click(object sender, EventArgs e)
        {
            toolTips.SetToolTip(pic_BWHelp, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_REGULATEBANDWIDTH"));
        }

        /// <summary>
        /// The slider's own value is never read; this only shows or hides the auto-pause help icon.
        /// The icon is shown when AUTOPAUSECHECK is "1" and at least one of the two auto-pause
        /// bandwidth values is 90 or below. For example, BANDWIDTH 95 and BANDWIDTHPAUSE 80 shows
        /// it, because 80 fails the "&gt; 90" test. With auto-pause off, the icon is always hidden.
        /// </summary>
        private void sliderBandwidth_ValueChanged(object sender, EventArgs e)
        {
            Client.Utility.GlobalOperation globalOperationObj = new Client.Utility.GlobalOperation();
            IDComponent.Utility.Util util = new IDComponent.Utility.Util(globalOperationObj.sAppPath, globalOperationObj.sEXEPath);
            string AutoPauseValue = string.Empty;
            string AutopauseBW = string.Empty;
            string AutopauseBandwidth = string.Empty;
            try
            {
                util.ReadUserProfile(globalOperationObj.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "AUTOPAUSECHECK", ref AutoPauseValue);
                if (AutoPauseValue == "1")
                {
                    util.ReadUserProfile(globalOperationObj.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, "AUTOPAUSE", "BANDWIDTH", ref AutopauseBW);
                    util.ReadUserProfile(globalOperationObj.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, "AUTOPAUSE", "BANDWIDTHPAUSE", ref AutopauseBandwidth);
                    // Int16.Parse throws on text that isn't a number or lies outside
                    // -32768..32767; the catch below traces the error and leaves the icon as it
                    // was.
                    Int16 AutoPauseBandWidth = Int16.Parse(IDComponent.Utility.Util.ConvertToType("int16", AutopauseBW));
                    int intAutopauseBandwidth = Int16.Parse(IDComponent.Utility.Util.ConvertToType("int16", AutopauseBandwidth));
                    if (AutoPauseBandWidth > 90 && intAutopauseBandwidth > 90)
                    {
                        pic_AutoPauseHelp.Hide();
                    }
                    else
                    {
                        pic_AutoPauseHelp.Show();
                    }
                }
                else
                {
                    pic_AutoPauseHelp.Hide();
                }
            }
            catch (Exception ex) { Write_Trace("Error in Mani_UI sliderBandwidth_ValueChanged: " + ex.Message); }
        }

        private void pic_AutoPauseHelp_Click(object sender, EventArgs e)
        {
            toolTips.SetToolTip(pic_AutoPauseHelp, IDComponent.AppResource.ToolTips.GetLocalizationString("TT_AUTOPAUSE"));
        }

        /// <summary>
        /// Toggles an inline text box for editing the computer name. Nothing happens unless the
        /// user is logged in and no backup is running. A scheduled backup for this user shows a
        /// balloon instead, and a second click while the box is open closes it.
        /// </summary>
        private void pictEditMPC_Click(object sender, EventArgs e)
        {
            Client.Utility.GlobalOperation globalOperationObj = new Client.Utility.GlobalOperation();
            IDComponent.Utility.Util util = new IDComponent.Utility.Util(globalOperationObj.sAppPath, globalOperationObj.sEXEPath);
            string compName = string.Empty;
            try
            {
                bool isSchedulerRunning = false;
                if (!Client.Utility.UserDetails.GetUserDetailsObj().bLogedin)
                    return;

                if (bBackupIsRunning)
                    return;

                // A status of 1 counts as a running schedule only when the schedule also belongs
                // to the current user.
                int status = CheckSchBkpStatus();
                if (status == 1 && schControl.IsSchForCurrentUser(globalOperationObj.sUsername))
                    isSchedulerRunning = true;

                if (isSchedulerRunning)
                {
                    string message = "You cannot edit the backup \nlocation as the backup \noperation is in progress. \nTry later.";
                    toolTipBalloon.RemoveAll();
                    // Balloon is placed 20 px left of the icon's centre and its height plus 50 px
                    // above it.
                    toolTipBalloon.Show(message, pictEditMPC, pictEditMPC.Width / 2 - 20, -pictEditMPC.Height - 50);
                    return;
                }

                if (textBox_MPC.Visible)
                {
                    textBox_MPC.Hide();
                    toolTipBalloon.RemoveAll();
                    return;
                }

                compName = util.GetCompName(globalOperationObj.sUsername);
                // The box is placed right after the configured-message prefix as drawn in a 12 px
                // font. For example, a prefix measuring 150 px puts the box at lbl_MPC.Left + 145,
                // with 2 px of lift to line up with the label text.
                System.Drawing.Size sizeMPC = System.Windows.Forms.TextRenderer.MeasureText(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_APPCONFIGURED"), new System.Drawing.Font(Program.strFontName, 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel));
                textBox_MPC.Top = lbl_MPC.Top - 2;
                textBox_MPC.Left = lbl_MPC.Left + sizeMPC.Width - 5;

                // The box width follows the rendered width of the current name, so it covers the
                // label text it replaces.
                sizeMPC = System.Windows.Forms.TextRenderer.MeasureText(compName, new System.Drawing.Font(Program.strFontName, 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel));
                textBox_MPC.Width = sizeMPC.Width - 2;
                pictEditMPC.Left = lbl_MPC.Right + 1;

                textBox_MPC.Text = compName;
                textBox_MPC.Show();
                textBox_MPC.Focus();
                // Hint balloon is centred on the box and raised its height plus 10 px above it;
                // the first key press or click removes it.
                toolTipBalloon.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("TT_CHANGEFOLDERNAME"), textBox_MPC, textBox_MPC.Width / 2, -textBox_MPC.Height - 10);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The edit icon swaps among pressed, hover and normal images; leaving and releasing both
        /// return it to normal.
        /// </summary>
        private void pictEditMPC_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictEditMPC.Image = global::Backup.Properties.Resources.ide_mpc_edit_clk;
        }

        private void pictEditMPC_MouseHover(object sender, EventArgs e)
        {
            pictEditMPC.Image = global::Backup.Properties.Resources.ide_mpc_edit_ovr;
        }

        private void pictEditMPC_MouseLeave(object sender, EventArgs e)
        {
            pictEditMPC.Image = global::Backup.Properties.Resources.ide_mpc_edit_nor;
        }

        private void pictEditMPC_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pictEditMPC.Image = global::Backup.Properties.Resources.ide_mpc_edit_nor;
        }

        /// <summary>
        /// Caps the name at 40 characters. Once the text reaches 40, every key except Delete,
        /// Backspace, Home, End and Shift is suppressed, so the user can only delete or move.
        /// </summary>
        private void textBox_MPC_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (textBox_MPC.Text.Length >= 40)
            {
                if (e.KeyCode != System.Windows.Forms.Keys.Delete && e.KeyCode != System.Windows.Forms.Keys.Back && e.KeyCode != System.Windows.Forms.Keys.Home
                    && e.KeyCode != System.Windows.Forms.Keys.End && e.KeyCode != System.Windows.Forms.Keys.Shift)
                {
                    e.Handled = true;
                    e.SuppressKeyPress = true;
                }
            }
        }

        private void textBox_MPC_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            // Only letters, digits, control characters (such as backspace), '_' and '-' get
            // through; a space or '.' is marked handled and never reaches the box.
            e.Handled = ((!char.IsLetterOrDigit(e.KeyChar)) && (!char.IsControl(e.KeyChar)) && e.KeyChar != '_' && e.KeyChar != '-');
            toolTipBalloon.RemoveAll();
        }

        private void textBox_MPC_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Only Enter closes the box here; the name itself is stored by the Leave handler.
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
                HideMPCTextBox();
        }

        private void textBox_MPC_Click(object sender, EventArgs e)
        {
            toolTipBalloon.RemoveAll();
        }

        /// <summary>
        /// Stores the edited name when focus leaves the box. The name is trimmed and upper-cased,
        /// and a blank entry falls back to the Windows machine name. For example, " my-pc " is
        /// written as "MY-PC" to IBMPC.txt in the user's folder, as UTF-16 (Encoding.Unicode).
        /// Errors are swallowed.
        /// </summary>
        private void textBox_MPC_Leave(object sender, EventArgs e)
        {
            try
            {
                Client.Utility.GlobalOperation globalOperationObj = new Client.Utility.GlobalOperation();
                IDComponent.Utility.Util util = new IDComponent.Utility.Util(globalOperationObj.sAppPath, globalOperationObj.sEXEPath);
                string mpcName = textBox_MPC.Text.Trim().ToUpper();
                if (mpcName == "")
                    mpcName = Environment.MachineName.ToUpper();
                util.WriteFile(globalOperationObj.sAppPath + IBCOMMON + "\\" + globalOperationObj.sUsername + "\\", "IBMPC.txt", mpcName, System.Text.Encoding.Unicode);
                toolTipBalloon.Hide(textBox_MPC);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs after the form is first displayed. It loads the bandwidth settings, checks two
        /// helper executables, resets the MAINUI_LOADING flag to "0" and starts the common worker
        /// when credentials and a login are present. An auto-login may then require OTP
        /// verification, and after an auto-update a notice about the installed version is shown.
        /// </summary>
        private void Main_UI_Shown(object sender, EventArgs e)
        {
            Client.Utility.GlobalOperation globalOperationObj = new Client.Utility.GlobalOperation();
            IDComponent.Utility.Util util = new IDComponent.Utility.Util(globalOperationObj.sAppPath, globalOperationObj.sEXEPath, IDComponent.Utility.Util.StripSpecialChars(globalOperationObj.sprofilename));
            try
            {
                settingsControl.LoadBandwidthSettings();
                IDComponent.Utility.Util.IsExeRunning(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("SSLINT"), true);
                IDComponent.Utility.Util.IsExeRunning(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("SSLRST"), true);
                util.WriteUserProfile(globalOperationObj.sLogPath + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "MAINUI_LOADING", "0");
                string AccountStatus = string.Empty;

                if (globalOperationObj.sUsername != "" && globalOperationObj.sPassword != "" && Client.Utility.UserDetails.GetUserDetailsObj().bLogedin)
                    CommonThreadStart();
                // IsLoadComplete is set before the OTP step, and set again on the failure path
                // before returning.
                IsLoadComplete = true;
                if (isAutoLogin && Client.Utility.UserDetails.GetUserDetailsObj().bLogedin == true)
                {
                    util.ReadUserProfile(globalOperationObj.sLogPath + IBCOMMON + "\\" + globalOperationObj.sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCSTATUS", ref AccountStatus);
                    // The OTP check runs only for an auto-login whose stored ACCSTATUS isn't "C",
                    // and only when the local 2FA value is "1" or missing and the server reports
                    // 2FA as enabled.
                    if (AccountStatus != "C")
                    {
                        Backup.Forms.OTPVerifyWindow otpverify = new Backup.Forms.OTPVerifyWindow(globalOperationObj.sUsername, globalOperationObj.sAppPath, globalOperationObj.sEXEPath);
                        otpverify.userName = globalOperationObj.sUsername;
                        otpverify.password = globalOperationObj.sPassword;
                        string twofavalue = util.Get2FAValue(globalOperationObj.sUsername);
                        if (twofavalue == "1" || string.IsNullOrEmpty(twofavalue))
                        {
                            if (otpverify.Check2FAEnable())
                            {
                                util.Write_Trace("OTP enabled in server ");
                                try
                                {
                                    otpverify.SetPositions();
                                    // Errors from the dialog are swallowed, so the outcome rests
                                    // only on validationSucess; if that is false, the session
                                    // drops back to the login screen and disconnects.
                                    otpverify.ShowDialog(this);
                                }
                                catch { }
                                if (!otpverify.validationSucess)
                                {
                                    ShowLoginScreen("loginusername", string.Empty);
                                    frmLogin.Disconnect(this);
                                    IsLoadComplete = true;
                                    return;
                                }

                            }
                        }
                    }
                }
                if (IsAutoUpdateInstall)
                {
                    string versionUpdateMsg = string.Format(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_INSTALLED_VER"), IDComponent.Utility.Util.ProductName);
                    // The message box runs on its own thread, so this handler finishes without
                    // waiting for OK.
                    new System.Threading.Thread(() =>
                    {
                        UserControls.MessageBoxForm.Show(versionUpdateMsg, UserControls.MessageBoxFormButtons.OK);
                    }).Start();
                }
                // Traces the version of the System.Core assembly this program references; if none
                // were found, First would throw and the catch would trace it.
                Write_Trace("Deployed: " + System.Reflection.Assembly.GetExecutingAssembly().GetReferencedAssemblies().Where(x => x.Name == "System.Core").First().Version.ToString());
            }
            catch (Exception ex) { Write_Trace("Main_UI_Shown: " + ex.Message); }
        }

        /// <summary>
        /// Left-click on the add icon. If no entry matches the default set name (ignoring case),
        /// the default set is recreated first. Otherwise a dialog listing the existing sets asks
        /// for a new name, and the name is added to the combo only when WriteBackupSetXML reports
        /// success.
        /// </summary>
        private void pic_BkpsetAdd_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Client.Utility.GlobalOperation globalOperationObj = new Client.Utility.GlobalOperation();
            IDComponent.Utility.Util util = new IDComponent.Utility.Util(globalOperationObj.sAppPath, globalOperationObj.sEXEPath);
            try
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    pic_BkpsetAdd.Image = Backup.Properties.Resources.ib_ico_bsetadd_nor;
                    bAddBkpsetFlag = true;

                    // Kept so that Escape in the combo can return to the set chosen before Add.
                    sPrevBkpset = cmbbox_BackupsetName.Text;

                    if (!cmbbox_BackupsetName.Items.Cast<string>().ToList().Any(s => s.ToLowerInvariant() == DEFAULT_BKPSET.ToLowerInvariant()))
                    {
                        bDefautAdd = true;
                        // Items.Add returns the new index, and selecting it fires
                        // SelectedIndexChanged. There bDefautAdd is consumed so the scheduler
                        // isn't retargeted, and bAddBkpsetFlag is cleared because the text isn't
                        // the placeholder.
                        cmbbox_BackupsetName.SelectedIndex = cmbbox_BackupsetName.Items.Add(DEFAULT_BKPSET);
                        util.WriteBackupSetXML(DEFAULT_BKPSET, globalOperationObj.sUsername, IDComponent.Utility.BackupSetType.FILE);
                    }
                    else
                    {
                        List<string> arrBkpset = new List<string>();
                        // Reads with a type of -1, unlike the FILE type used by LoadXMLBackupset.
                        util.ReadXMLBackupset(globalOperationObj.sUsername, ref arrBkpset, -1);

                        frmMultipleBackupset mbkpset = new frmMultipleBackupset(arrBkpset, true, string.Empty);

                        Point ptCtrlLoc = GetPositionInForm(pnl_MultelmeRaset);
                        ptCtrlLoc = this.PointToScreen(ptCtrlLoc);
                        // Puts the dialog 1 px right of the backup set panel's left edge, with its
                        // bottom 5 px above the panel's top, in screen coordinates.
                        mbkpset.Location = new Point(ptCtrlLoc.X + 1, ptCtrlLoc.Y - mbkpset.Height - 5);

                        if (mbkpset.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            string strBkpsetName = mbkpset.BackupsetName.Trim();
                            if (util.WriteBackupSetXML(strBkpsetName, globalOperationObj.sUsername, IDComponent.Utility.BackupSetType.FILE))
                            {
                                cmbbox_BackupsetName.SelectedIndex = cmbbox_BackupsetName.Items.Add(strBkpsetName);
                            }
                            // The tree selection buffer is emptied after OK whether or not the
                            // write succeeded, so a new set starts without the previous set's
                            // selections.
                            TVControl.EnumBkupSet.Clear();
                        }
                    }
                }
            }
            catch (Exception ex) { Write_Trace("pic_BkpsetAdd_MouseUp: " + ex.Message); }
        }

        /// <summary>
        /// Saving on focus loss creates a set while an add is pending and renames the current set
        /// otherwise. On success the combo is enabled and shown again.
        /// </summary>
        private void cmbbox_BackupsetName_Leave(object sender, EventArgs e)
        {
            if (SaveBkpsetName(!bAddBkpsetFlag))
            {
                cmbbox_BackupsetName.Enabled = true;
                cmbbox_BackupsetName.Visible = true;
            }
        }

        /// <summary>
        /// Key handling for the editable combo: Enter saves a non-blank name, Escape cancels an add
        /// or rename, and Up/Down are swallowed while an add is pending so they can't change the
        /// selection.
        /// </summary>
        private void cmbbox_BackupsetName_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            try
            {
                // While the default set is current, every key is suppressed before the branches
                // below run, Enter and Escape included, so the default set can't be renamed; a
                // space is never accepted in any set name.
                if (m_CurrentBackupSet.ToLowerInvariant() == DEFAULT_BKPSET.ToLowerInvariant() || e.KeyData == Keys.Space)
                {
                    e.SuppressKeyPress = true;
                    return;
                }

                string strCurBkpsetName = cmbbox_BackupsetName.Text;
                if ((e.KeyData == System.Windows.Forms.Keys.Up || e.KeyData == System.Windows.Forms.Keys.Down))
                {
                    e.Handled = bAddBkpsetFlag;
                }
                if (e.KeyData == System.Windows.Forms.Keys.Return && !string.IsNullOrEmpty(strCurBkpsetName.Trim()))
                {
                    if (SaveBkpsetName(!bAddBkpsetFlag))
                    {
                        cmbbox_BackupsetName.Enabled = true;
                        cmbbox_BackupsetName.Visible = true;
                    }
                }
                if (e.KeyData == System.Windows.Forms.Keys.Escape)
                {
                    string strCurSelectedBkpset = m_CurrentBackupSet;
                    if (bAddBkpsetFlag)
                    {
                        cmbbox_BackupsetName.Enabled = true;
                        cmbbox_BackupsetName.Visible = true;
                    }

                    // If the placeholder is still listed, it is removed and the selection returns
                    // to sPrevBkpset instead of the current set.
                    if (cmbbox_BackupsetName.Items.ContainsString("Enter backup set name.", true))
                    {
                        cmbbox_BackupsetName.Items.RemoveAt(cmbbox_BackupsetName.FindStringExact("Enter backup set name."));
                        strCurSelectedBkpset = sPrevBkpset;
                    }

                    if (cmbbox_BackupsetName.Items.Count > 0)
                    {
                        // FindStringExact gives -1 when the name isn't listed, which leaves
                        // nothing selected; the DropDown style keeps the text editable.
                        cmbbox_BackupsetName.SelectedIndex = cmbbox_BackupsetName.FindStringExact(strCurSelectedBkpset);
                        cmbbox_BackupsetName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
                    }
                    else
                    {
                        cmbbox_BackupsetName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                    }

                    bAddBkpsetFlag = false;
                }
            }
            catch (Exception ex) { Write_Trace("cmbbox_BackupsetName_KeyDown: " + ex.Message); }
        }
        /// <summary>
        /// Validates the combo text and stores it as a new set (isUpdate false) or as a rename of
        /// m_CurrentBackupSet (isUpdate true). It returns true only when the name was stored and
        /// the combo updated. A rename to a blank name or to the current name in any casing returns
        /// false without a message. A blank name while adding reaches the try but fails the
        /// non-empty test and also returns false.
        /// </summary>
        private bool SaveBkpsetName(bool isUpdate)
        {
            // Reserved names are compared in upper case, so any casing of these names is refused;
            // the SQL and Office 365 names are checked as case-sensitive prefixes instead.
            List<string> reservedNameList = new List<string>() { IDComponent.Utility.Constants.EXCH_BKPSET.ToUpper(), IDComponent.Utility.Constants.EXCH_BRICK_BKPSET.ToUpper(), IDComponent.Utility.Constants.ORACLE_BKPSET_NAME.ToUpper(), IDComponent.Utility.Constants.SHP_BKPSET.ToUpper(), IDComponent.Utility.Constants.SYSST_BKPSET.ToUpper() };
            Client.Utility.GlobalOperation loglocation = new Client.Utility.GlobalOperation();
            IDComponent.Utility.Util logUtil = new IDComponent.Utility.Util(loglocation.sLogPath, loglocation.sEXEPath);
            string strBkpsetName = cmbbox_BackupsetName.Text.Trim();
            if (string.IsNullOrEmpty(strBkpsetName) & isUpdate)
            {
                return false;
            }
            if (string.Compare(strBkpsetName, m_CurrentBackupSet, true) == 0 & isUpdate)
            {
                return false;
            }
            try
            {
                loadCancelled = false;
                if (reservedNameList.Contains(strBkpsetName.ToUpper()) || strBkpsetName.StartsWith(IDComponent.Utility.Constants.SQL_BKPSET) || strBkpsetName.StartsWith(IDComponent.Utility.Constants.OFFICE365_BKPSET))
                {
                    UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKPS_RESVRD_NAME"), "", UserControls.MessageBoxFormButtons.OK);
                    return false;
                }

                // Rejects characters that Windows can't use in a file name, such as '\\', ':' or
                // '*'.
                if (strBkpsetName.Trim().IndexOfAny(System.IO.Path.GetInvalidFileNameChars()) != -1)
                {
                    UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKPS_INAVLID_NAME"), "", UserControls.MessageBoxFormButtons.OK);
                    return false;
                }
                // The comparison with the current name is case-sensitive here, so a name that
                // differs only in case from another listed set still reaches the duplicate check
                // below.
                if (!m_CurrentBackupSet.Equals(strBkpsetName) && strBkpsetName != "" && strBkpsetName != "Enter backup set name.")
                {
                    if (cmbbox_BackupsetName.Items.ContainsString(strBkpsetName, true))
                    {
                        UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKPS_DUPLICATE_NAME"), "", UserControls.MessageBoxFormButtons.OK);
                        return false;
                    }
                    if (isUpdate)
                    {
                        // A rename moves the stored set from the old name to the new one; while
                        // adding, a new FILE set is written instead.
                        logUtil.UpdateBackupSetXML(m_CurrentBackupSet, strBkpsetName, loglocation.sUsername);
                    }
                    else
                    {
                        logUtil.WriteBackupSetXML(strBkpsetName, loglocation.sUsername, IDComponent.Utility.BackupSetType.FILE);
                    }

                    // The old name is kept so the rename branch below can remove its combo entry
                    // and move its schedule.
                    sPrevBkpset = m_CurrentBackupSet;

                    // Any items currently selected in the tree are saved as the content of the new
                    // or renamed set.
                    if (TVControl.EnumBkupSet.Count > 0)
                    {
                        logUtil.WriteBackupSetContent(strBkpsetName, loglocation.sUsername, TVControl.EnumBkupSet, 0, false, false);
                    }
                    m_CurrentBackupSet = strBkpsetName;

                    // DropDownList style makes the combo read-only until a selection switches it
                    // back to DropDown.
                    cmbbox_BackupsetName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                    cmbbox_BackupsetName.Items.Remove("Enter backup set name.");
                    if (!(cmbbox_BackupsetName.Items.ContainsString(strBkpsetName, true)))
                    {
                        cmbbox_BackupsetName.Items.Add(strBkpsetName);
                    }
                    // Only for a rename: the old entry is removed and any schedule under the old
                    // name is moved to the new one.
                    if (cmbbox_BackupsetName.Items.Count > 0 && !bAddBkpsetFlag)
                    {
                        cmbbox_BackupsetName.Items.RemoveAt(cmbbox_BackupsetName.FindStringExact(sPrevBkpset));

                        //check for scheduler exist and replace it
                        if (!string.IsNullOrEmpty(sPrevBkpset) && !string.IsNullOrEmpty(strBkpsetName))
                        {
                            schControl.RenameBckSetName(sPrevBkpset, strBkpsetName);
                        }
                    }
                    // Selecting the new name fires SelectedIndexChanged, which updates
                    // m_CurrentBackupSet and the scheduler control's set name.
                    cmbbox_BackupsetName.SelectedIndex = cmbbox_BackupsetName.FindStringExact(strBkpsetName);
                    bAddBkpsetFlag = false;

                    return true;
                }
            }
            catch (Exception ex) { Write_Trace("cmbbox_BackupsetName_Leave: " + ex.Message); }
            return false;
        }

        /// <summary>
        /// Handles a change of selection. While an add is pending, picking any real entry abandons
        /// the add: the placeholder is removed and the flag is cleared. The selected text becomes
        /// the current set, and the combo is made editable so the name can be typed over to rename
        /// it.
        /// </summary>
        private void cmbbox_BackupsetName_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                if (bAddBkpsetFlag && string.Compare(cmbbox_BackupsetName.Text, "Enter backup set name.", true) != 0)
                {
                    if (cmbbox_BackupsetName.Items.ContainsString("Enter backup set name.", true))
                    {
                        cmbbox_BackupsetName.Items.RemoveAt(cmbbox_BackupsetName.FindStringExact("Enter backup set name."));
                    }
                    bAddBkpsetFlag = false;
                }

                m_CurrentBackupSet = cmbbox_BackupsetName.Text;
                if (cmbbox_BackupsetName.DropDownStyle != ComboBoxStyle.DropDown)
                {
                    cmbbox_BackupsetName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
                }
                // bDefautAdd is a one-shot flag from the add handler; it skips the scheduler
                // update only for the selection that added the default set.
                if (bDefautAdd)
                {
                    bDefautAdd = false;
                    return;
                }

                schControl.CurrentBackupsetName = m_CurrentBackupSet;
            }
            catch (Exception ex)
            { Write_Trace("cmbbox_BackupsetName_SelectedIndexChanged: " + ex.Message); }
            finally
            {
                // Restores the cursor in finally, so an exception doesn't leave the wait cursor
                // showing.
                this.Cursor = Cursors.Default;
            }
        }
        #region Xml Backupset
        /// <summary>
        /// Rebuilds the backup set list from storage. It clears both tree selection buffers and the
        /// combo, reads the FILE-type set names and makes sure the default set exists in storage.
        /// The current set is always reset to the default set, which is then selected if it is
        /// listed.
        /// </summary>
        public void LoadXMLBackupset()
        {
            TVControl.EnumBkupSet.Clear();
            TVControl.EnumBkupSetTmp.Clear();
            cmbbox_BackupsetName.Items.Clear();

            Client.Utility.GlobalOperation loglocation = new Client.Utility.GlobalOperation();
            IDComponent.Utility.Util logUtil = new IDComponent.Utility.Util(loglocation.sLogPath, loglocation.sEXEPath);
            List<string> arrBkpset = new List<string>();

            try
            {
                // APP_ID "4" reads the sets stored for the current profile, using its name with
                // special characters stripped.
                if (APP_ID != "4")
                {
                    logUtil.ReadXMLBackupset(loglocation.sUsername, ref arrBkpset, (int)IDComponent.Utility.BackupSetType.FILE);
                }
                else
                {
                    logUtil.ReadXMLBackupsetWithProfile(loglocation.sUsername, ref arrBkpset, (int)IDComponent.Utility.BackupSetType.FILE, IDComponent.Utility.Util.StripSpecialChars(loglocation.sprofilename));
                }

                // The presence test here is case-sensitive. When the default set is missing it is
                // written to storage, but arrBkpset isn't updated, so this load lists only the
                // names that were read.
                if ((!arrBkpset.Any(s => s.Equals(DEFAULT_BKPSET))))
                {
                    logUtil.WriteBackupSetXML(DEFAULT_BKPSET, loglocation.sUsername, IDComponent.Utility.BackupSetType.FILE);
                    m_CurrentBackupSet = DEFAULT_BKPSET;
                }
                else
                {
                    m_CurrentBackupSet = DEFAULT_BKPSET;
                }

                if (arrBkpset.Count > 0)
                {
                    cmbbox_BackupsetName.Items.AddRange(arrBkpset.ToArray());
                    // The index of an exact match is used. For example, with items ["A", X] where
                    // X equals DEFAULT_BKPSET exactly, index 1 is selected; if only a differently
                    // cased X is listed, IndexOf returns -1 and index 0 is selected.
                    if (cmbbox_BackupsetName.Items.Cast<string>().ToList().Any(s => s.ToLowerInvariant() == m_CurrentBackupSet.Trim().ToLowerInvariant()) && cmbbox_BackupsetName.Items.IndexOf(m_CurrentBackupSet) >= 0)
                        cmbbox_BackupsetName.SelectedIndex = cmbbox_BackupsetName.Items.IndexOf(m_CurrentBackupSet);
                    else
                        cmbbox_BackupsetName.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            { Write_Trace("LoadXMLBackupset: " + ex.Message); }
        }
        #endregion

        #region BackupSet Refresh and Remove
        /// <summary>
        /// Deletes the current set after confirmation, on a left click with a selection. The
        /// message mentions a schedule only when one exists for the set. The default set can't be
        /// deleted: any mouse button on it shows a notice instead. Errors are swallowed.
        /// </summary>
        private void pic_BkpsetRemove_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            Client.Utility.GlobalOperation loglocation = new Client.Utility.GlobalOperation();
            IDComponent.Utility.Util logUtil = new IDComponent.Utility.Util(loglocation.sAppPath, loglocation.sEXEPath);

            try
            {
                pic_BkpsetRemove.Image = global::Backup.Properties.Resources.ib_ico_bsetdelete_nor;
                if (e.Button == System.Windows.Forms.MouseButtons.Left && cmbbox_BackupsetName.SelectedIndex >= 0 && m_CurrentBackupSet.ToLowerInvariant() != DEFAULT_BKPSET.ToLowerInvariant())
                {
                    DialogResult dlgResult;
                    if (schControl.IsSchDataAvailable(loglocation.sUsername, m_CurrentBackupSet))
                        dlgResult = UserControls.MessageBoxForm.Show(IDComponent.Utility.Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_DELETE"), m_CurrentBackupSet), "", UserControls.MessageBoxFormButtons.YesNo);
                    else
                        dlgResult = UserControls.MessageBoxForm.Show(IDComponent.Utility.Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_DELETE_WITHOUT_NOTE"), m_CurrentBackupSet), "", UserControls.MessageBoxFormButtons.YesNo);
                    // Any answer other than Yes leaves the set untouched.
                    if (dlgResult != System.Windows.Forms.DialogResult.Yes) return;
                    // The combo entry and schedule record are removed only after the stored set
                    // was removed.
                    if (logUtil.RemoveBackupSet(m_CurrentBackupSet, IDComponent.Utility.BackupSetType.FILE, loglocation.sUsername))
                    {
                        Removebkpsetname(m_CurrentBackupSet);
                    }
                }
                else if (m_CurrentBackupSet.ToLowerInvariant() == DEFAULT_BKPSET.ToLowerInvariant())
                {
                    UserControls.MessageBoxForm.Show(IDComponent.Utility.Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_BKPSET_DEFAULT_DELETE"), m_CurrentBackupSet), "", UserControls.MessageBoxFormButtons.OK);
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Removes a set's combo entry and its schedule record, then selects the entry just before
        /// it. For example, removing index 2 selects index 1, and removing index 0 selects the new
        /// index 0. With no entries left, the combo becomes read-only.
        /// </summary>
        private void Removebkpsetname(string bkpsetname)
        {
            int index = cmbbox_BackupsetName.FindStringExact(bkpsetname);
            cmbbox_BackupsetName.Items.RemoveAt(index);
            schControl.RemoveSchRecord(bkpsetname);
            if (cmbbox_BackupsetName.Items.Count > 0)
            {
                index = (index - 1) >= 0 ? (index - 1) : 0;
                cmbbox_BackupsetName.SelectedIndex = index;
            }
            else
            {
                cmbbox_BackupsetName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            }
            cmbbox_BackupsetName.Refresh();
        }
        #endregion

        private void button1_Click_2(object sender, EventArgs e)
        {
        }

        #region PicSnapshots_MouseDown
        /// <summary>
        /// Starts a snapshot enable or disable on a worker thread and blocks the caller until it
        /// ends. Meanwhile the UI thread pumps messages every 2 ms and shows progress text and a
        /// wait cursor over the remote tree. It returns false when enabling and the server replied
        /// "false" (in any case), or on an exception. It returns true otherwise, including when an
        /// earlier toggle was still running and nothing was started.
        /// </summary>
        private bool SnapshotsThread(bool bRefreshTree)
        {
            try
            {
                if (m_OperComplete.IsSnapshotsComplete)
                {
                    // Cleared first so a reply left from an earlier toggle can't be read as this
                    // one's result.
                    strSnapshotErrorString = string.Empty;
                    System.Threading.Thread Thread_SnapshotsToggle = new System.Threading.Thread(() => SnapShotsToggle(bRefreshTree));
                    Thread_SnapshotsToggle.Start();

                    if (IsSnapshotsEnabled)
                    {
                        ShowProcessing(true, "Snapshots Enabling");
                    }
                    else
                    {
                        ShowProcessing(true, "Snapshots Disabling");
                    }
                    this._treeView_Remote.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    // Application.DoEvents keeps the form painting and responding while it waits,
                    // so other event handlers can run during this loop.
                    while (Thread_SnapshotsToggle.IsAlive)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(2);
                    }
                    this._treeView_Remote.Cursor = System.Windows.Forms.Cursors.Default;
                    ShowProcessing(false, "Snapshots Enabling");

                    if (!string.IsNullOrEmpty(strSnapshotErrorString) && strSnapshotErrorString.ToLowerInvariant() == "false" && IsSnapshotsEnabled)
                    {
                        UserControls.MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_SNAPSHOTS_FAILED"), "", UserControls.MessageBoxFormButtons.OK);
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                Write_Trace("Main_UI_Shown: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Runs on the worker thread. It builds snapshot-only request parameters from the current
        /// credentials, proxy and paths on port 443. IsSnapshotsEnabled is sent as the wanted
        /// state. The server reply is stored for SnapshotsThread, and on "true" the restore tree is
        /// refreshed when asked.
        /// </summary>
        private void SnapShotsToggle(bool bRefreshTree)
        {
            try
            {
                Client.Utility.GlobalOperation globalOperationObj = new Client.Utility.GlobalOperation();
                IDComponent.WebDAV.WebDavOperations webDavObj = new IDComponent.WebDAV.WebDavOperations(globalOperationObj.sAppPath, globalOperationObj.sEXEPath);
                IDComponent.WebDAV.RSyncParameters rSyncParams = new IDComponent.WebDAV.RSyncParameters();
                string strSnapShotData = string.Empty;

                rSyncParams.OpType = new IDComponent.Utility.GlobalType.OperationTypes { snapshots = true };
                rSyncParams.sUsername = globalOperationObj.sUsername;
                rSyncParams.sPassword = globalOperationObj.sPassword;
                rSyncParams.proxy = globalOperationObj.GetProxyStatus();
                rSyncParams.sSourcePath = globalOperationObj.sSourcePath;
                rSyncParams.sDestination = globalOperationObj.sDestPath;
                rSyncParams.sPORT = "443";
                rSyncParams.bSnapEnable = IsSnapshotsEnabled;
                // Marks the toggle as in progress until the finally block, so
                // pic_Snapshots_MouseDown and SnapshotsThread refuse a second toggle meanwhile.
                m_OperComplete.IsSnapshotsComplete = false;
                webDavObj.WebDav_GetData(ref rSyncParams, ref strSnapShotData);
                strSnapshotErrorString = strSnapShotData;
                if (strSnapShotData.ToLowerInvariant() == "true" & bRefreshTree)
                {
                    RefreshClickFromRestoreTabHeader(null, null);
                }
            }
            catch
            {
            }
            finally
            {
                // Set in finally so the in-progress flag is released even when the request throws.
                m_OperComplete.IsSnapshotsComplete = true;
            }
        }

        #endregion
        /// <summary>
        /// Reacts to navigation in the advanced backup view only while the server tab is selected.
        /// The back icon is shown and brought to front when the navigation came from the home
        /// screen, hidden and sent back otherwise, and the header takes the new text.
        /// </summary>
        private void advancedBackup1_Navigated(AdvanceBackup.NavigationEventArgs e)
        {
            if (this.tab_MainTabCntrl.SelectedTab == Servertabpage)
            {
                pic_Back.Visible = e.FromHomeScreen;
                if (pic_Back.Visible)
                    pic_Back.BringToFront();
                else
                    pic_Back.SendToBack();
                lbl_Header.Text = e.HeaderText;
            }
        }

        /// <summary>
        /// A dedup server doesn't toggle snapshots: the user picks a date instead, the range runs
        /// from 1980-01-01 to that date, and SnapshotClick runs unless the picker was cancelled.
        /// The range fields are set even on cancel.
        /// </summary>
        private void pic_Snapshots_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                if (IDComponent.Utility.UtilDedup.Instance.IsDedupServer)
                {
                    Backup.Forms.SnapshotDateTimePicker snapdatetimepicger = new Backup.Forms.SnapshotDateTimePicker();
                    DialogResult dgrSnapshotdate = snapdatetimepicger.ShowDialog();
                    SnapShotStartDate = new DateTime(1980, 1, 1);
                    SnapShotEndDate = snapdatetimepicger.SelectedDateTime;
                    if (dgrSnapshotdate != System.Windows.Forms.DialogResult.Cancel)
                        SnapshotClick();
                    return;
                }
                if (!m_OperComplete.IsSnapshotsComplete)
                    return;
                // The flag and icon are flipped before the request because SnapShotsToggle sends
                // IsSnapshotsEnabled as the wanted state.
                IsSnapshotsEnabled = !IsSnapshotsEnabled;
                if (IsSnapshotsEnabled)
                {
                    pic_Snapshots.Image = global::Backup.Properties.Resources.ib_ico_snapshots_chk;
                }
                else
                {
                    pic_Snapshots.Image = global::Backup.Properties.Resources.ib_ico_snapshots_unchk;
                }

                // A failed toggle flips the flag and icon back, so they match the state the server
                // still holds.
                if (!SnapshotsThread(true))
                {

                    IsSnapshotsEnabled = !IsSnapshotsEnabled;
                    if (IsSnapshotsEnabled)
                    {
                        pic_Snapshots.Image = global::Backup.Properties.Resources.ib_ico_snapshots_chk;
                    }
                    else
                    {
                        pic_Snapshots.Image = global::Backup.Properties.Resources.ib_ico_snapshots_unchk;
                    }
                }
            }
            catch (Exception ex)
            {
                Write_Trace("pic_Snapshots_MouseDown: " + ex.Message);
            }
        }

        /// <summary>
        /// The backup set icon swaps to its pressed image on mouse down and to its hover image
        /// while the pointer rests on it.
        /// </summary>
        private void pic_MultipleBackupset_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            pic_MultipleBackupset.Image = global::Backup.Properties.Resources.ib_btn_backupset_clk;
        }

        private void pic_MultipleBackupset_MouseHover(object sender, EventArgs e)
        {
            pic_MultipleBackupset.Image = global::Backup.Properties.Resources.ib_btn_backupset_ovr;
        }
    }
}
