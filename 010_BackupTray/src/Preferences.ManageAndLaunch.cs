/*
 * Handles tray menu actions on the Preferences form: refreshing and showing the schedule manager
 * window, launching the app, opening the web home page, working out login state, and deciding
 * whether upgrade controls appear. All of these read per-user profile values from files under
 * LOCALPATH + IBCOMMON. mnuManageAllSchJob_Click reloads the schedule list. When bFromMainUI is
 * set, it centers the window over the main product window, which it finds by title, and then
 * resets bFromMainUI. The website handler calls CheckforAppLogin to choose between a logged-in
 * link and a localized public home link. IsShowUpgrade returns a flag and also sets the visibility
 * and position of the upgrade controls as a side effect.
 */
using System;
using System.Windows.Forms;
using System.Web;
using System.Runtime.InteropServices;
using IDComponent;
using IDComponent.Utility;
using System.Diagnostics;
using System.Timers;
using System.Net.NetworkInformation;
using UserControls.Utility;
using System.Drawing;

namespace BackupTray
{
    public partial class Preferences : Form
    {
        #region Private Methods
        //mnuManageAllSchJob_Click: This method is used to handle the click event of Manage All Sch jobs.
        private void mnuManageAllSchJob_Click(object sender, EventArgs e)
        {
            // GetWindowRect fills this only when the main window is found; otherwise it stays
            // zeroed and unused.
            UtilDeclare.RECT rectParent = new UtilDeclare.RECT();


            try
            {
                // Nothing is shown when frm_ManageSch is null, but bFromMainUI is still reset
                // below.
                if (frm_ManageSch != null)
                {
                    // Controls are re-localized and the schedule rows reloaded on every open; the
                    // list is cleared first so the reload starts empty.
                    LocalizationUtility.RenderControls(frm_ManageSch);
                    frm_ManageSch.ManageSch.Sch_list_lv.Items.Clear();
                    frm_ManageSch.ManageSch.ReadSchData(false, true);

                    if (bFromMainUI)
                    {
                        // FindWindow looks up a top-level window by its exact title; 0 means no
                        // such window exists.
                        Int32 hWndValue = FindWindow(null, Util.ProductName);
                        if (hWndValue != 0)
                        {
                            // HandleRef keeps this form reachable for the duration of the native
                            // GetWindowRect call.
                            HandleRef hWnd = new HandleRef(this, (IntPtr)hWndValue);
                            frm_ManageSch.StartPosition = FormStartPosition.Manual;

                            // Any exception while reading the rectangle or showing the window is
                            // caught and ignored; control then continues to BringToFront below.
                            try
                            {
                                if (UtilDeclare.GetWindowRect(hWnd, ref rectParent))
                                {
                                    int nWidth = rectParent.Right - rectParent.Left;
                                    int nHeight = rectParent.Bottom - rectParent.Top;
                                    // Centers the form over the main window. For example, Left=100
                                    // and Right=900 give a width of 800; with a form width of 400,
                                    // x = 100+400-200 = 300. The vertical position is computed the
                                    // same way.
                                    frm_ManageSch.Location = new Point(rectParent.Left + nWidth / 2 - frm_ManageSch.Width / 2, rectParent.Top + nHeight / 2 - frm_ManageSch.Height / 2);
                                }
                                // Shown modeless with the main window as owner, so it stays above
                                // that window. If GetWindowRect failed, the form opens at its
                                // previous Location because StartPosition is already Manual.
                                frm_ManageSch.Show(new WindowWrapper((IntPtr)hWndValue));
                            }
                            catch
                            {

                            }
                        }
                        else
                        {
                            // The main window was not found, so the form opens modally; the calls
                            // below run only after it closes.
                            frm_ManageSch.ShowDialog();
                        }
                    }
                    else
                    {
                        frm_ManageSch.Show();
                    }
                    frm_ManageSch.BringToFront();
                    // Selection is initialized after the window is visible, then
                    // SetForegroundWindow brings it to focus.
                    frm_ManageSch.IntializeSelectedRecord();
                    SetForegroundWindow((int)frm_ManageSch.Handle);
                }
                // Resetting here means the next click that does not come from the main UI uses a
                // plain Show.
                bFromMainUI = false;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("mnuScheduler_Click: " + ex.Message);
            }
        }

        //mnuLaunchBriveDor_Click: This method is used to handle the click event of Launch BriveDor.
        private void mnuLaunchBriveDor_Click(object sender, EventArgs e)
        {
            LaunchBriveDor();
        }

        //mnuBriveDorWebsite_Click: This method is used to handle the click event of BriveDor website.
        private void mnuBriveDorWebsite_Click(object sender, EventArgs e)
        {
            try
            {
                if (CheckforAppLogin())
                {
                    // sUserName here is the class field, not the local variable that
                    // CheckforAppLogin reads and discards.
                    CallBriveDorWebLinks("home", sUserName);
                }
                else
                {
                    // HomeLink is used as a format string, with {0} filled by the current language
                    // code; nothing opens when the resource is empty.
                    if (IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HomeLink").Length > 0)
                        System.Diagnostics.Process.Start(string.Format(IDComponent.AppResource.ResourceDictionary.Resources.GetResource("HomeLink"), strCurLanguageCode));
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("mnuBriveDorWebsite_Click: " + ex.Message);
            }
        }

        //CheckforAppLogin: This method is used to Check for App Login.
        public bool CheckforAppLogin()
        {
            // These locals shadow the class field sUserName, so the values read here are never
            // stored on the form.
            string sStatusKey = string.Empty;
            string sLoggedIn = string.Empty;
            string sUserName = string.Empty;
            string sPwd = string.Empty;

            try
            {
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref sUserName);
                // The password file is named after the trimmed user name inside that user's
                // folder. It is read and decrypted before the emptiness check, so this runs even
                // when the name is empty.
                objUtil.Read_File(LOCALPATH + IBCOMMON + "\\" + sUserName.Trim() + "\\", sUserName.Trim() + ".txt", ref sPwd);
                sPwd = Util.DecryptPwd(sPwd);
                // The name is compared untrimmed, so a whitespace-only name counts as present.
                if (sUserName == "" || sPwd == "")
                {
                    return false;
                }
                else
                {
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "StatusKey", ref sStatusKey);
                    objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "Loggedin", ref sLoggedIn);

                    // Decision: StatusKey "1" returns true; neither StatusKey nor Loggedin "1"
                    // returns false; Loggedin "1" alone returns true only while the GUI exe is
                    // running.
                    if (sStatusKey == "1")
                    {
                        return true;
                    }
                    else
                    {
                        // StatusKey is already known not to be "1" here, so only Loggedin decides
                        // this branch.
                        if (sStatusKey != "1" && sLoggedIn != "1")
                        {
                            return false;
                        }
                        else
                        {
                            if (sStatusKey != "1" && sLoggedIn == "1" && !Util.IsExeRunning(BRIVEDOR_GUI_EXE_NAME,false))
                                return false;
                            else
                                return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any read or decrypt failure is treated as not logged in.
                objUtil.Write_Trace("CheckforAppLogin: " + ex.Message);

                return false;
            }
        }

        //IsShowUpgrade: This method is used to check if the upgrade link need to be shown.
        private bool IsShowUpgrade()
        {
            string sUserName = string.Empty;
            string sPlan = string.Empty;
            string sUsedSpace = string.Empty;
            string sProductQuota = string.Empty;
            string sIsSubUser = string.Empty;
            string sAccType = string.Empty;
            string strValue = string.Empty;
            double lUsedSpace = 0;
            double lProductQuota = 0;
            try
            {
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\", IBWINIDRIVEINI, ELMERAIDRIVE, "UserName", ref sUserName);
                // With no stored user name, true is returned without touching any controls.
                if (String.IsNullOrEmpty(sUserName))
                {
                    return true;
                }
                sUserName = sUserName.Trim();
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "SUBACC", ref sIsSubUser);
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "ACCTYPE", ref sAccType);
                // Sub-accounts and the "braberix" account type never get upgrade controls. The
                // change-password label is moved to the right edge the button would have used.
                if ((sIsSubUser.Trim().ToLowerInvariant() == "true") || (sAccType.Trim().ToLowerInvariant() == "braberix"))
                {
                    mnuQuotaUpgrade.Visible = false;
                    mnuReferral.Visible = false;
                    toolStripMenuItem5.Visible = false;
                    btnUpgrade.Hide();
                    // Right-aligns the label to where the hidden button ended.
                    lblChangePswd.Left = btnUpgrade.Right - lblChangePswd.Width;                    
                    return false;
                }
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "PLAN", ref sPlan);
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "USPACEBYTES", ref sUsedSpace);
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "TQUOTA", ref sProductQuota);
                objUtil.ReadUserProfile(LOCALPATH + IBCOMMON + "\\" + sUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, "DATACENTER", ref strValue);
                // Empty values become "0" so Convert.ToInt64 does not throw; a non-numeric value
                // still throws and falls to the catch, which returns true.
                if (sUsedSpace == "")
                {
                    sUsedSpace = "0";
                }
                if (sProductQuota == "")
                {
                    sProductQuota = "0";
                }
                lUsedSpace = Convert.ToInt64(sUsedSpace);
                lProductQuota = Convert.ToInt64(sProductQuota);
                // BUSINESS plans and PRIVATECLOUD data centers show the upgrade controls but
                // return false. The label is placed 10 pixels left of the button.
                if ((sPlan.Trim().ToLowerInvariant() == "BUSINESS".ToLowerInvariant()) || (strValue.ToUpper() == "PRIVATECLOUD"))
                {
                    lblChangePswd.Left = (btnUpgrade.Left - lblChangePswd.Width) - 10;
                    this.mnuQuotaUpgrade.Visible = true;
                    this.mnuQuotaUpgrade.Enabled = true;
                    btnUpgrade.Enabled = true;
                    btnUpgrade.Visible = true;
                    return false;
                }
                else
                {
                    // Personal or Paid with quota remaining shows the controls and returns false.
                    // For example, TQUOTA 10000 and USPACEBYTES 4000 end here.
                    if (sPlan.Trim().ToLowerInvariant() == "Personal".ToLowerInvariant() || sPlan.Trim().ToLowerInvariant() == "Paid".ToLowerInvariant())
                    {
                        if (lProductQuota > lUsedSpace)
                        {
                            lblChangePswd.Left = (btnUpgrade.Left - lblChangePswd.Width) - 10;
                            this.mnuQuotaUpgrade.Enabled = true;
                            this.mnuQuotaUpgrade.Visible = true;
                            btnUpgrade.Enabled = true;
                            btnUpgrade.Visible = true;
                            return false;
                        }
                    }
                    // Paid at or over quota returns true. For example, TQUOTA 10000 and
                    // USPACEBYTES 10000 end here. Personal at or over quota instead reaches the
                    // final return true without changing any controls.
                    if (sPlan.Trim().ToLowerInvariant() == "Paid".ToLowerInvariant() && lProductQuota <= lUsedSpace)
                    {
                        lblChangePswd.Left = (btnUpgrade.Left - lblChangePswd.Width) - 10;
                        this.mnuQuotaUpgrade.Enabled = true;
                        this.mnuQuotaUpgrade.Visible = true;
                        btnUpgrade.Enabled = true;
                        btnUpgrade.Visible = true;
                        return true;
                    }
                    // Unpaid plans always show the controls and return true, whatever the usage.
                    if (sPlan.Trim().ToLowerInvariant() == "Unpaid".ToLowerInvariant())
                    {
                        lblChangePswd.Left = (btnUpgrade.Left - lblChangePswd.Width) - 10;
                        this.mnuQuotaUpgrade.Enabled = true;
                        this.mnuQuotaUpgrade.Visible = true;
                        btnUpgrade.Enabled = true;
                        btnUpgrade.Visible = true;
                        return true;
                    }
                    // Any other plan value returns true and leaves control visibility as it was.
                    return true;
                }
            }
            catch (Exception)
            {
                // Any failure, including unparsable numbers, returns true with controls left in
                // their current state.
                return true;
            }
        }      

        //check for schedule jobstatus is enable/disable
        private string GetSchedulejobStatus()
        {
            try
            {
                // ContainsKey is checked first so a missing key does not throw; only the exact
                // value "1" counts as disabled.
                if ((IniParams.ContainsKey("DisableAllSchdulers")) && (IniParams["DisableAllSchdulers"] == "1"))
                {
                    return LocalizationUtility.GetLocalizedMessage("MSG_DISABLEDALLSCHJOBS");
                }
                else
                {
                    // An empty string means schedulers are not globally disabled, and it is also
                    // the value returned on error.
                    return "";
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in GetSchedulejobStatus, Reason: " + ex.ToString());
                return "";
            }
        }

        #endregion
    }

}
