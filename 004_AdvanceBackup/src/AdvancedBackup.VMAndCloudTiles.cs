/*
 * Runs the home-screen tiles that open the virtual-machine and cloud-mailbox child controls, and
 * lays out the backup/restore buttons on every tile. Each launch handler follows the same
 * sequence: bail out if the service is stopped or a prerequisite is missing, disable the clicked
 * button, record CurrentScreen, rewire the child's events to this control, pass
 * ApplicationDetails, and call Launch. A successful Launch swaps the visible control and raises
 * Navigated; a failed one returns to the home screen. Child events such as StopServicePolling are
 * re-raised from this control, so the hosting form only ever subscribes here.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.DirectoryServices;
using System.Windows.Forms;
using Microsoft.Win32;
using OracleLib;
using System.Drawing.Text;
using IDComponent.Utility;

using UserControls;
using UserControls.Utility;
using AdvanceBackup.HyperV;
using AdvanceBackup.Office365;
using AdvanceBackup.VMWare;

namespace AdvanceBackup
{
    public partial class AdvancedBackup : UserControl
    {
        #region Fields

        #endregion

        #region Events

        /// <summary>
        /// Raised by this control with a false argument at the end of each launch handler that
        /// completes without an exception. It is not raised when a handler returns early on a
        /// stopped service or a failed prerequisite check.
        /// </summary>
        public event EventHandler<VersionInfoArgs> VersionInfoVisibleChanged;
        #endregion

        #region UI Events

        /// <summary>
        /// Shared by the Hyper-V backup and restore buttons. Which button was clicked decides the
        /// mode passed to hyperVControl1.Launch and the CurrentScreen value.
        /// </summary>
        private void btnHyperVBackupRestore_Click(object sender, EventArgs e)
        {
            try
            {
                // This check comes first, so on a stopped service no button is disabled and
                // CurrentScreen is left unchanged.
                if (IDComponent.Utility.Util.IsServiceStopped())
                {
                    if (HandleServiceStopped != null)
                    {
                        HandleServiceStopped(this, new EventArgs());
                    }
                    return;
                }
                // Returns without any further message from this method when the Hyper-V components
                // check fails.
                if (!CheckForAdvanceComponents(BackupSetType.HyperV))
                {
                    return;
                }
                // The sender may not be a Button, for example when the handler is called directly.
                // senderBtn then stays null and the enable/disable steps are skipped.
                Button senderBtn = null;

                if (sender is Button)
                {
                    senderBtn = sender as Button;
                    // Disabled while Launch runs, so a second click on the same button cannot
                    // start another launch.
                    senderBtn.Enabled = false;
                }

                // Compares by reference: only the backup button selects backup mode, and any other
                // sender, including the restore button, selects restore.
                bool isbackup = sender.Equals(btnHyperVBackup_AdvBkpfrm);
                // Set before Launch and not reset afterwards, so it keeps the Hyper-V value even
                // when Launch fails and the home screen is shown.
                CurrentScreen = isbackup ? AdvanceScreen.HyperVBackup : AdvanceScreen.HyperVRestore;

                // These subscriptions are removed before being added on every click, so each child
                // event reaches this screen once however often the button is clicked. Code that
                // subscribes elsewhere must keep that in mind.
                hyperVControl1.LaunchSchedulerScreen -= Control_LaunchSchedulerScreen;
                hyperVControl1.LaunchSchedulerScreen += Control_LaunchSchedulerScreen;
                hyperVControl1.RefreshSchedulerScreen -= Control_RefreshSchedulerScreen;
                hyperVControl1.RefreshSchedulerScreen += Control_RefreshSchedulerScreen;
                hyperVControl1.VersionInfoVisibleChanged -= Control_VersionInfoVisibleChanged;
                hyperVControl1.VersionInfoVisibleChanged += Control_VersionInfoVisibleChanged;
                hyperVControl1.StopServicePolling -= Control1_StopServicePolling;
                hyperVControl1.StopServicePolling += Control1_StopServicePolling;
                // Assigned before Launch so the child control already has the details when it
                // starts.
                hyperVControl1.ApplicationDetails = ApplicationDetails;

                if (hyperVControl1.Launch(isbackup, this.IsFromLocalBackup))
                {
                    // Shown only when Launch returns true. A false result sends the user back to
                    // the home screen instead.
                    ShowControl(ControlNames.HyperVControl);

                    if (Navigated != null)
                    {
                        // The home panel is hidden and the header changed only when something
                        // listens to Navigated. With no listener, the child control is shown but
                        // the header stays as it was.
                        pnlHomeScreen.Visible = false;
                        HeaderText = "Hyper-V backup / restore";
                        Navigated(new NavigationEventArgs { FromHomeScreen = true, HeaderText = HeaderText });
                    }
                }
                else
                {
                    ShowControl(ControlNames.HomeScreen);
                }

                if (senderBtn != null)
                {
                    // Re-enabled on both the success and the failure path of Launch.
                    senderBtn.Enabled = true;
                }

                //Hide the sticker screen till new version is available
                if(VersionInfoVisibleChanged != null)
                {
                    VersionInfoVisibleChanged(this, new VersionInfoArgs(false));
                }
            }
            catch (Exception ex)
            {
                // Logs the exception message with the method name as a prefix and swallows the
                // exception. An exception thrown after the button was disabled leaves that button
                // disabled.
                new IDComponent.Utility.Util(IDComponent.Utility.Util.GetLocalPath(), Application.StartupPath).Write_Trace("Error in AdvancedBackup.btnHyperVBackupRestore_Click: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Places the SQL pair relative to pnlSQLServer and copies those coordinates to every other
        /// tile's pair. Example: a panel 400 wide and 200 high with 100-wide buttons gives backup
        /// at (90, 100) and restore at (200, 100).
        /// </summary>
        private void AlignBkpRstButtons()
        {
            try
            {
                btnSQLBackup_AdvBkpfrm.Location = new Point(pnlSQLServer.Width / 2 - btnSQLBackup_AdvBkpfrm.Width - 10, pnlSQLServer.Height / 2);
                btnSQLRestore_AdvBkpfrm.Location = new Point(btnSQLBackup_AdvBkpfrm.Right + 10, btnSQLBackup_AdvBkpfrm.Top);
                // Each copied coordinate is relative to its own tile panel, so the layout only
                // lines up when the tile panels match pnlSQLServer in size.
                btnExchBackup_AdvBkpfrm.Location = btnSQLBackup_AdvBkpfrm.Location;
                btnExchRestore_AdvBkpfrm.Location = btnSQLRestore_AdvBkpfrm.Location;
                btnSharePtBackup_AdvBkpfrm.Location = btnSQLBackup_AdvBkpfrm.Location;
                btnSharePtRestore_AdvBkpfrm.Location = btnSQLRestore_AdvBkpfrm.Location;
                btnExchBrickBackup_AdvBkpfrm.Location = btnSQLBackup_AdvBkpfrm.Location;
                btnExchBrickRestore_AdvBkpfrm.Location = btnSQLRestore_AdvBkpfrm.Location;
                btnOraclekBackup_AdvBkpfrm.Location = btnSQLBackup_AdvBkpfrm.Location;
                btnOraclekRestore_AdvBkpfrm.Location = btnSQLRestore_AdvBkpfrm.Location;
                btnSysStateBackup_AdvBkpfrm.Location = btnSQLBackup_AdvBkpfrm.Location;
                btnSysStateRestore_AdvBkpfrm.Location = btnSQLRestore_AdvBkpfrm.Location;
                btnHyperVBackup_AdvBkpfrm.Location = btnSQLBackup_AdvBkpfrm.Location;
                btnHyperVRestore_AdvBkpfrm.Location = btnSQLRestore_AdvBkpfrm.Location;
                btnVMWareBackup_AdvBkpfrm.Location = btnSQLBackup_AdvBkpfrm.Location;
                btnVMWareRestore_AdvBkpfrm.Location = btnSQLRestore_AdvBkpfrm.Location;
                btnOffice365Backup_AdvBkpfrm.Location = btnSQLBackup_AdvBkpfrm.Location;
                btnOffice365Restore_AdvBkpfrm.Location = btnSQLRestore_AdvBkpfrm.Location;
            }
            catch { }
        }

        /// <summary>
        /// Repaints the scrolled panel. A sender that is not a Panel makes the cast yield null, and
        /// the resulting exception is swallowed.
        /// </summary>
        private void AllPanels_Scroll(object sender, ScrollEventArgs e)
        {
            try
            {
                (sender as Panel).Invalidate();
            }
            catch { }
        }

        private void tbl_AdvBkpPnls_MouseLeave(object sender, EventArgs e)
        {
            // Restores the default look of the tiles when the pointer leaves the table.
            DefaultPanelSettings();
        }

        private void tbl_AdvBkpPnls_Resize(object sender, EventArgs e)
        {
            // Recomputes label positions whenever the table is resized.
            AlignLabels();
        }

        /// <summary>
        /// Same sequence as the Hyper-V handler, except there is no CheckForAdvanceComponents step,
        /// so only the service state is checked before launching.
        /// </summary>
        private void btnVMWareBackupRestore_Click(object sender, EventArgs e)
        {
            try
            {
                if (IDComponent.Utility.Util.IsServiceStopped())
                {
                    if (HandleServiceStopped != null)
                    {
                        HandleServiceStopped(this, new EventArgs());
                    }
                    return;
                }
                Button senderBtn = null;

                if (sender is Button)
                {
                    senderBtn = sender as Button;
                    senderBtn.Enabled = false;
                }

                bool isbackup = sender.Equals(btnVMWareBackup_AdvBkpfrm);
                CurrentScreen = isbackup ? AdvanceScreen.VmwareBackup : AdvanceScreen.VmwareRestore;

                vMwareControl1.LaunchSchedulerScreen -= Control_LaunchSchedulerScreen;
                vMwareControl1.LaunchSchedulerScreen += Control_LaunchSchedulerScreen;
                vMwareControl1.RefreshSchedulerScreen -= Control_RefreshSchedulerScreen;
                vMwareControl1.RefreshSchedulerScreen += Control_RefreshSchedulerScreen;
                vMwareControl1.VersionInfoVisibleChanged -= Control_VersionInfoVisibleChanged;
                vMwareControl1.VersionInfoVisibleChanged += Control_VersionInfoVisibleChanged;
                vMwareControl1.StopServicePolling -= Control1_StopServicePolling;
                vMwareControl1.StopServicePolling += Control1_StopServicePolling;
                vMwareControl1.ApplicationDetails = ApplicationDetails;

                if (vMwareControl1.Launch(isbackup, this.IsFromLocalBackup))
                {
                    ShowControl(ControlNames.VMwareControl);

                    if (Navigated != null)
                    {
                        pnlHomeScreen.Visible = false;
                        // The header comes from a localization key, whereas the other two handlers
                        // use fixed English strings.
                        HeaderText = LocalizationUtility.GetLocalizationString("VMWARE_BKP_RST");
                        Navigated(new NavigationEventArgs { FromHomeScreen = true, HeaderText = HeaderText });
                    }
                }
                else
                {
                    ShowControl(ControlNames.HomeScreen);
                }

                if (senderBtn != null)
                {
                    senderBtn.Enabled = true;
                }

                //Hide the sticker screen till new version is available
                if (VersionInfoVisibleChanged != null)
                {
                    VersionInfoVisibleChanged(this, new VersionInfoArgs(false));
                }
            }
            catch (Exception ex)
            {
                new IDComponent.Utility.Util(IDComponent.Utility.Util.GetLocalPath(), Application.StartupPath).Write_Trace("Error in AdvancedBackup.btnVMWareBackupRestore_Click: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Relays a child control's StopServicePolling to this control's listeners, replacing the
        /// sender with this control but passing the same event arguments.
        /// </summary>
        private void Control1_StopServicePolling(object sender, IDComponent.Utility.Util.StatusEventArgs e)
        {
            if (this.StopServicePolling != null)
            {
                this.StopServicePolling(this, e);
            }
        }

        private void btnOffice365BackupRestore_Click(object sender, EventArgs e)
        {
            try
            {
                // The framework version check runs before the service check. A missing framework
                // shows a message box with a download link and stops here, even if the service is
                // also stopped.
                if (!IDComponent.Utility.Util.CheckNet47OrHigh())
                {
                    MessageBoxWithLink.Show(".NET Framework 4.7 or higher must be installed for Microsoft 365 backup / restore.", "Download .NET Framework", "https://dotnet.microsoft.com/en-us/download/dotnet-framework");
                    return;
                }

                if (IDComponent.Utility.Util.IsServiceStopped())
                {
                    if (HandleServiceStopped != null)
                    {
                        HandleServiceStopped(this, new EventArgs());
                    }
                    return;
                }

                // Returns without any further message from this method when the Office 365
                // components check fails.
                if (!CheckForAdvanceComponents(BackupSetType.Office365))
                {
                    return;
                }
                Button senderBtn = null;
                if (sender is Button)
                {
                    senderBtn = sender as Button;
                    senderBtn.Enabled = false;
                }

                bool isbackup = sender.Equals(btnOffice365Backup_AdvBkpfrm);
                CurrentScreen = isbackup ? AdvanceScreen.Office365Backup : AdvanceScreen.Office365Restore;

                office365Control1.LaunchSchedulerScreen -= Control_LaunchSchedulerScreen;
                office365Control1.LaunchSchedulerScreen += Control_LaunchSchedulerScreen;
                office365Control1.RefreshSchedulerScreen -= Control_RefreshSchedulerScreen;
                office365Control1.RefreshSchedulerScreen += Control_RefreshSchedulerScreen;
                office365Control1.VersionInfoVisibleChanged -= Control_VersionInfoVisibleChanged;
                office365Control1.VersionInfoVisibleChanged += Control_VersionInfoVisibleChanged;
                office365Control1.StopServicePolling -= Control1_StopServicePolling;
                office365Control1.StopServicePolling += Control1_StopServicePolling;
                office365Control1.ApplicationDetails = ApplicationDetails;

                if (office365Control1.Launch(isbackup, this.IsFromLocalBackup))
                {
                    ShowControl(ControlNames.Office365Control);
                    if (Navigated != null)
                    {
                        pnlHomeScreen.Visible = false;

                        // Unlike the other two handlers, the header text differs between backup
                        // and restore mode.
                        if (isbackup)
                        {
                            HeaderText = "Microsoft 365 Exchange Mailbox - Backup";
                        }
                        else
                        {
                            HeaderText = "Microsoft 365 Exchange Mailbox - Restore";
                        }
                        Navigated(new NavigationEventArgs {FromHomeScreen = true, HeaderText = HeaderText });

                    }
                }
                else
                {
                    ShowControl(ControlNames.HomeScreen);
                }

                if (senderBtn != null)
                {
                    senderBtn.Enabled = true;
                }

                //Hide the sticker screen till new version is available
                if (VersionInfoVisibleChanged != null)
                {
                    VersionInfoVisibleChanged(this, new VersionInfoArgs(false));
                }
            }
            catch (Exception ex)
            {
                new IDComponent.Utility.Util(IDComponent.Utility.Util.GetLocalPath(), Application.StartupPath).Write_Trace("Error in AdvancedBackup.btnOffice365BackupRestore_Click: " + ex.Message.ToString());
            }
        }

        #endregion

        #region Designer Defined code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer's component container only on an explicit Dispose, not on
            // finalization, and then calls the base class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
