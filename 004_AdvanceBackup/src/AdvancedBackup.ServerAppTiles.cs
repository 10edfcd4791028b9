/*
 * Runs the home-screen tiles of the advanced backup control. Each of nine server tiles is a panel.
 * When the mouse hovers over it, the panel is recoloured and its description labels are swapped
 * for a Backup and a Restore button. Hovering over a panel, a description label or any label
 * inside a panel is routed to AllPanelsMouseOvr, which resets every tile through
 * DefaultPanelSettings, highlights one and records its name in strMouseHoverPanel. Six click
 * handlers open a tile's component control in the same order: stop if the service is stopped, stop
 * if CheckForAdvanceComponents finds a required file missing, disable the clicked button,
 * re-subscribe the child's events, launch in backup or restore mode, then show the home screen or
 * the child.
 */
#region Related namespaces

using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

using IDComponent.AppResource;
using IDComponent.Utility;
using UserControls.Utility;
using UserControls;
using System.Drawing;

#endregion Related namespaces

namespace AdvanceBackup
{
    public partial class AdvancedBackup : UserControl
    {
        /// <summary>
        /// Hover handler for the tile panels themselves. The sender is cast to Panel and its
        /// trimmed Name selects the tile. A sender of any other type makes the cast throw, which
        /// the empty catch swallows, so no tile changes.
        /// </summary>
        private void pnlAdvBackupMouseHover(object sender, EventArgs e)
        {
            try
            {
                AllPanelsMouseOvr(((Panel)sender).Name.Trim());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Highlights one tile by its panel name. DefaultPanelSettings runs first so that the
        /// previously hovered tile loses its colour and buttons; without it, two tiles could show
        /// their buttons at once. A name matching no case leaves every tile in its idle look and
        /// strMouseHoverPanel empty, because DefaultPanelSettings clears it.
        /// </summary>
        private void AllPanelsMouseOvr(string strPnlName)
        {
            try
            {
                DefaultPanelSettings();

                // Case labels must equal the panel Name values exactly, since the string switch is
                // case-sensitive; pnlAdvBackupMouseHover trims the name before passing it, and
                // lblDesc_MouseHover passes literals.
                switch (strPnlName)
                {
                    case "pnlSQLServer":
                        // RGB 187,209,221 is the hover colour used by every case here, while
                        // DefaultPanelSettings restores 217,233,242, so a colour change has to be
                        // made in all nine cases and in that method.
                        pnlSQLServer.BackColor = Color.FromArgb(187, 209, 221);
                        btnSQLBackup_AdvBkpfrm.Show();
                        btnSQLRestore_AdvBkpfrm.Show();
                        lblSQLDesc1.Hide();
                        lblSQLDesc2.Hide();
                        // The hovered panel's name stays in strMouseHoverPanel until the next
                        // DefaultPanelSettings call sets it back to empty.
                        strMouseHoverPanel = "pnlSQLServer";
                        // AlignBkpRstButtons is called only after the two buttons have been shown
                        // and the labels hidden, the same order used for every tile.
                        AlignBkpRstButtons();
                        break;

                    case "pnlExchServer":
                        pnlExchServer.BackColor = Color.FromArgb(187, 209, 221);
                        btnExchBackup_AdvBkpfrm.Show();
                        btnExchRestore_AdvBkpfrm.Show();
                        lblExchDesc1.Hide();
                        lblExchDesc2.Hide();
                        strMouseHoverPanel = "pnlExchServer";
                        AlignBkpRstButtons();
                        break;

                    case "pnlSharePtServer":
                        pnlSharePtServer.BackColor = Color.FromArgb(187, 209, 221);
                        btnSharePtBackup_AdvBkpfrm.Show();
                        btnSharePtRestore_AdvBkpfrm.Show();
                        lblSharePtDesc1.Hide();
                        lblSharePtDesc2.Hide();
                        strMouseHoverPanel = "pnlSharePtServer";
                        AlignBkpRstButtons();
                        break;

                    case "pnlExchBrick":
                        pnlExchBrick.BackColor = Color.FromArgb(187, 209, 221);
                        btnExchBrickBackup_AdvBkpfrm.Show();
                        btnExchBrickRestore_AdvBkpfrm.Show();
                        lblBrickDesc1.Hide();
                        lblBrickDesc2.Hide();
                        strMouseHoverPanel = "pnlExchBrick";
                        AlignBkpRstButtons();
                        break;

                    case "pnlOracleServer":
                        pnlOracleServer.BackColor = Color.FromArgb(187, 209, 221);
                        btnOraclekBackup_AdvBkpfrm.Show();
                        btnOraclekRestore_AdvBkpfrm.Show();
                        lblOracleDesc1.Hide();
                        lblOracleDesc2.Hide();
                        strMouseHoverPanel = "pnlOracleServer";
                        AlignBkpRstButtons();
                        break;

                    case "pnlSysState":
                        pnlSysState.BackColor = Color.FromArgb(187, 209, 221);
                        btnSysStateBackup_AdvBkpfrm.Show();
                        btnSysStateRestore_AdvBkpfrm.Show();
                        // The system state tile has a single description label, lblSysState, so
                        // only one label is hidden here, unlike the two-label tiles.
                        lblSysState.Hide();
                        strMouseHoverPanel = "pnlSysState";
                        AlignBkpRstButtons();
                        break;

                    case "pnlHyperV":
                        pnlHyperV.BackColor = Color.FromArgb(187, 209, 221);
                        btnHyperVBackup_AdvBkpfrm.Show();
                        btnHyperVRestore_AdvBkpfrm.Show();
                        lblHyperVDesc1.Hide();
                        lblHyperVDesc2.Hide();
                        strMouseHoverPanel = "pnlHyperV";
                        AlignBkpRstButtons();
                        break;

                    case "pnlVMWare":
                        pnlVMWare.BackColor = Color.FromArgb(187, 209, 221);
                        btnVMWareBackup_AdvBkpfrm.Show();
                        btnVMWareRestore_AdvBkpfrm.Show();
                        lblVMWareDesc1.Hide();
                        lblVMWareDesc2.Hide();
                        strMouseHoverPanel = "pnlVMWare";
                        AlignBkpRstButtons();
                        break;

                    case "pnlOffice365":
                        pnlOffice365.BackColor = Color.FromArgb(187, 209, 221);
                        btnOffice365Backup_AdvBkpfrm.Show();
                        btnOffice365Restore_AdvBkpfrm.Show();
                        lblOffice365Desc1.Hide();
                        lblOffice365Desc2.Hide();
                        strMouseHoverPanel = "pnlOffice365";
                        AlignBkpRstButtons();
                        break;                        
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Maps a hovered description label to the panel it belongs to and highlights that panel.
        /// Both labels of a tile map to the same name, for example lblSQLDesc1 and lblSQLDesc2 both
        /// give pnlSQLServer. A label name not listed falls through the switch and nothing changes;
        /// a non-Label sender throws on the cast and is swallowed.
        /// </summary>
        private void lblDesc_MouseHover(object sender, EventArgs e)
        {
            try
            {
                switch (((Label)sender).Name.Trim())
                {
                    case "lblSQLDesc1":
                    case "lblSQLDesc2":
                        AllPanelsMouseOvr("pnlSQLServer");
                        break;

                    case "lblBrickDesc1":
                    case "lblBrickDesc2":
                        AllPanelsMouseOvr("pnlExchBrick");
                        break;

                    case "lblOracleDesc1":
                    case "lblOracleDesc2":
                        AllPanelsMouseOvr("pnlOracleServer");
                        break;

                    case "lblHyperVDesc1":
                    case "lblHyperVDesc2":
                        AllPanelsMouseOvr("pnlHyperV");
                        break;

                    case "lblExchDesc1":
                    case "lblExchDesc2":
                        AllPanelsMouseOvr("pnlExchServer");
                        break;

                    case "lblSharePtDesc1":
                    case "lblSharePtDesc2":
                        AllPanelsMouseOvr("pnlSharePtServer");
                        break;

                    case "lblVMWareDesc1":
                    case "lblVMWareDesc2":
                        AllPanelsMouseOvr("pnlVMWare");
                        break;

                    // lblSysState is the only label for its tile, so it has a single case instead
                    // of a pair.
                    case "lblSysState":
                        AllPanelsMouseOvr("pnlSysState");
                        break;

                    case "lblOffice365Desc1":
                    case "lblOffice365Desc2":
                        AllPanelsMouseOvr("pnlOffice365");
                        break;
                }
            }
            catch
            {
            }
        }
        #region Private methods
        /// <summary>
        /// Check Idriveservice is running
        /// </summary>
        /// <returns>true or false</returns>
        private bool IsServiceRunning()
        {
            try
            {
                // The process name checked comes from the resource key SERVICEEXE; when it is not
                // running, HandleServiceStopped is raised before false is returned, so subscribers
                // learn of it.
                if (!Util.IsExeRunning(ResourceDictionary.Resources.GetResource("SERVICEEXE"), false))
                {
                    if (HandleServiceStopped != null)
                    {
                        HandleServiceStopped(this, new EventArgs());
                    }
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
                // If the check itself throws, false is returned without raising
                // HandleServiceStopped.
                return false;
            }
        }

        #endregion Private methods


        /// <summary>
        /// Fires when user clicks the 'Backup' button for SQL server component
        /// </summary>
        private void btnSqlBackup_Click(object sender, EventArgs e)
        {
            try
            {
                // The service state is checked before anything else, so while it is stopped no
                // file check, message box or button change happens; subscribers are told through
                // HandleServiceStopped instead.
                if (Util.IsServiceStopped())
                {
                    if (HandleServiceStopped != null)
                    {
                        HandleServiceStopped(this, new EventArgs());
                    }
                    return;
                }

                // A missing required file is reported by CheckForAdvanceComponents itself;
                // returning here leaves the button enabled because it has not yet been disabled.
                if (!CheckForAdvanceComponents(BackupSetType.SQLDatabase))
                    return;

                Button currentBtn = null;

                if (sender is Button)
                {
                    currentBtn = (Button)sender;
                    // The clicked button is disabled for the whole of the launch and navigation
                    // below and re-enabled afterwards; a sender that is not a Button skips both
                    // steps.
                    currentBtn.Enabled = false;
                }

                // ApplicationDetails is handed to the SQL control before Launch is called.
                sqlServerControl.ApplicationDetails = ApplicationDetails;

                // Each subscription is removed before it is added, so the handlers stay attached
                // once however often this tile is clicked.
                sqlServerControl.LaunchSchedulerScreen -= new AdvancedBackup.LaunchScheduleHandler(Control_LaunchSchedulerScreen);
                sqlServerControl.LaunchSchedulerScreen += new AdvancedBackup.LaunchScheduleHandler(Control_LaunchSchedulerScreen);
                sqlServerControl.RefreshSchedulerScreen -= new AdvancedBackup.RefreshScheduleHandler(Control_RefreshSchedulerScreen);
                sqlServerControl.RefreshSchedulerScreen += new AdvancedBackup.RefreshScheduleHandler(Control_RefreshSchedulerScreen);
                sqlServerControl.VersionInfoVisibleChanged -= new System.EventHandler<VersionInfoArgs>(Control_VersionInfoVisibleChanged);
                sqlServerControl.VersionInfoVisibleChanged += new System.EventHandler<VersionInfoArgs>(Control_VersionInfoVisibleChanged);
                // Only the SQL control also has StopServicePolling forwarded; the other handlers
                // here wire just the two scheduler events and the version-info event.
                sqlServerControl.StopServicePolling -= new System.EventHandler<Util.StatusEventArgs>(Control1_StopServicePolling);
                sqlServerControl.StopServicePolling += new System.EventHandler<Util.StatusEventArgs>(Control1_StopServicePolling);

                // Backup mode is chosen only when the sender is the SQL Backup button itself; the
                // Restore button, or any other sender, launches restore mode.
                bool isBackup = sender.Equals(btnSQLBackup_AdvBkpfrm);
                // CurrentScreen is set before Launch, so it already holds SqlBackup or SqlRestore
                // while the child control starts.
                CurrentScreen = isBackup ? AdvanceScreen.SqlBackup : AdvanceScreen.SqlRestore;

                // Launch receives the mode and IsFromLocalBackup and reports whether the control
                // could start; false sends the view back to the home screen.
                bool isControlLaunched = sqlServerControl.Launch(isBackup, IsFromLocalBackup);

                if (!isControlLaunched)
                {
                    ShowControl(ControlNames.HomeScreen);
                }
                else if (Navigated != null)
                {
                    // The SQL control is shown only when Navigated has a subscriber; a successful
                    // launch with no subscriber shows neither this control nor the home screen.
                    ShowControl(ControlNames.SQLServerControl);
                    strResourceValue = LocalizationUtility.GetLocalizationString("SQLSERVER_BKP_RST");
                    // An empty or null localized string falls back to the English header, for
                    // example a missing SQLSERVER_BKP_RST entry gives "SQL Server backup /
                    // restore".
                    strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "SQL Server backup / restore" : strResourceValue;
                    // The header text travels in NavigationEventArgs with FromHomeScreen set to
                    // true, so the subscriber receives both the header and the fact that
                    // navigation started on the home screen.
                    Navigated(new NavigationEventArgs { FromHomeScreen = true, HeaderText = strResourceValue });
                }

                if (currentBtn != null)
                {
                    // The button is re-enabled after either branch above; if an exception is
                    // thrown after it was disabled, the catch below only writes a trace and the
                    // button stays disabled.
                    currentBtn.Enabled = true;
                }

                if (VersionInfoVisibleChanged != null)
                {
                    // On the normal path the click ends by raising VersionInfoVisibleChanged with
                    // false, whether the control launched or the home screen was shown.
                    VersionInfoVisibleChanged(this, new VersionInfoArgs(false));
                }
            }
            catch (Exception ex)
            {
                // Errors are written only to the trace through a Util built from the local path
                // and startup path; no message is shown to the user.
                new Util(Util.GetLocalPath(), Application.StartupPath).Write_Trace("Error in AdvancedBackup.btnSqlBackup_Click: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Fires when user clicks the 'Backup' button for Exchange server component
        /// </summary>
        private void btnExchBackup_Click(object sender, EventArgs e)
        {
            try
            {
                // The same guard order as the SQL handler applies here: the service state comes
                // first, then the Exchange Server file list.
                if (Util.IsServiceStopped())
                {
                    if (HandleServiceStopped != null)
                    {
                        HandleServiceStopped(this, new EventArgs());
                    }
                    return;
                }

                if (!CheckForAdvanceComponents(BackupSetType.ExchangeServer))
                    return;

                Button currentBtn = null;

                if (sender is Button)
                {
                    currentBtn = (Button)sender;
                    currentBtn.Enabled = false;
                }

                // As for the SQL tile, ApplicationDetails is passed and the scheduler and
                // version-info events are re-subscribed before Launch. StopServicePolling is not
                // wired for this control.
                exchangeServerControl.ApplicationDetails = ApplicationDetails;
                exchangeServerControl.LaunchSchedulerScreen -= new AdvancedBackup.LaunchScheduleHandler(Control_LaunchSchedulerScreen);
                exchangeServerControl.LaunchSchedulerScreen += new AdvancedBackup.LaunchScheduleHandler(Control_LaunchSchedulerScreen);
                exchangeServerControl.RefreshSchedulerScreen -= new AdvancedBackup.RefreshScheduleHandler(Control_RefreshSchedulerScreen);
                exchangeServerControl.RefreshSchedulerScreen += new AdvancedBackup.RefreshScheduleHandler(Control_RefreshSchedulerScreen);
                exchangeServerControl.VersionInfoVisibleChanged -= new System.EventHandler<VersionInfoArgs>(Control_VersionInfoVisibleChanged);
                exchangeServerControl.VersionInfoVisibleChanged += new System.EventHandler<VersionInfoArgs>(Control_VersionInfoVisibleChanged);

                // Only the Exchange Backup button selects backup mode; the Restore button or any
                // other sender selects restore.
                bool isBackup = sender.Equals(btnExchBackup_AdvBkpfrm);
                CurrentScreen = isBackup ? AdvanceScreen.ExchangeBackup : AdvanceScreen.ExchangeRestore;

                bool isControlLaunched = exchangeServerControl.Launch(isBackup, IsFromLocalBackup);

                if (!isControlLaunched)
                {
                    ShowControl(ControlNames.HomeScreen);
                }
                else if (Navigated != null)
                {
                    // As in the SQL handler, the Exchange control is shown only when Navigated has
                    // a subscriber.
                    ShowControl(ControlNames.ExchangeServerControl);
                    strResourceValue = LocalizationUtility.GetLocalizationString("EXCHANGE_BKP_RST");
                    strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Exchange Server backup / restore" : strResourceValue;
                    Navigated(new NavigationEventArgs { FromHomeScreen = true, HeaderText = strResourceValue });
                }

                if (currentBtn != null)
                {
                    currentBtn.Enabled = true;
                }
                if (VersionInfoVisibleChanged != null)
                {
                    VersionInfoVisibleChanged(this, new VersionInfoArgs(false));
                }
            }
            catch (Exception ex)
            {
                // The trace text names the handler, so the log shows which tile's click failed.
                new Util(Util.GetLocalPath(), Application.StartupPath).Write_Trace("Error in AdvancedBackup.btnExchBackup_Click: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Opens the Oracle tile's control with the same guard, launch and navigation order as the
        /// SQL handler. The only required file is OracleLib.dll, and ApplicationDetails is assigned
        /// after the events are wired, still before Launch.
        /// </summary>
        private void btnOraclekBackup_Click(object sender, EventArgs e)
        {
            try
            {
                if (Util.IsServiceStopped())
                {
                    if (HandleServiceStopped != null)
                    {
                        HandleServiceStopped(this, new EventArgs());
                    }
                    return;
                }

                if (!CheckForAdvanceComponents(BackupSetType.OracleDatabase))
                    return;

                Button currentBtn = null;

                if (sender is Button)
                {
                    currentBtn = (Button)sender;
                    currentBtn.Enabled = false;
                }

                oracleServerControl1.LaunchSchedulerScreen -= new AdvancedBackup.LaunchScheduleHandler(Control_LaunchSchedulerScreen);
                oracleServerControl1.LaunchSchedulerScreen += new AdvancedBackup.LaunchScheduleHandler(Control_LaunchSchedulerScreen);
                oracleServerControl1.RefreshSchedulerScreen -= new AdvancedBackup.RefreshScheduleHandler(Control_RefreshSchedulerScreen);
                oracleServerControl1.RefreshSchedulerScreen += new AdvancedBackup.RefreshScheduleHandler(Control_RefreshSchedulerScreen);
                oracleServerControl1.VersionInfoVisibleChanged -= new System.EventHandler<VersionInfoArgs>(Control_VersionInfoVisibleChanged);
                oracleServerControl1.VersionInfoVisibleChanged += new System.EventHandler<VersionInfoArgs>(Control_VersionInfoVisibleChanged);

                // Backup mode only for btnOraclekBackup_AdvBkpfrm; every other sender gives
                // OracleRestore.
                bool isBackup = sender.Equals(btnOraclekBackup_AdvBkpfrm);
                CurrentScreen = isBackup ? AdvanceScreen.OracleBackup : AdvanceScreen.OracleRestore;

                oracleServerControl1.ApplicationDetails = ApplicationDetails;
                bool isControlLaunched = oracleServerControl1.Launch(isBackup, IsFromLocalBackup);

                if (!isControlLaunched)
                {
                    ShowControl(ControlNames.HomeScreen);
                }
                else if (Navigated != null)
                {
                    // The Oracle control is shown only inside the Navigated check, so with no
                    // subscriber a successful launch changes no visible screen here.
                    ShowControl(ControlNames.OracleServerControl);
                    strResourceValue = LocalizationUtility.GetLocalizationString("ORACLE_SERVER_BKP_RST");
                    strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Oracle Server backup / restore" : strResourceValue;
                    Navigated(new NavigationEventArgs { FromHomeScreen = true, HeaderText = strResourceValue });                    
                }

                if (currentBtn != null)
                {
                    currentBtn.Enabled = true;
                }

                if (VersionInfoVisibleChanged != null)
                {
                    VersionInfoVisibleChanged(this, new VersionInfoArgs(false));
                }
            }
            catch (Exception ex)
            {
                // The exception message alone is traced, not the stack, so the log line carries
                // only the message text.
                new Util(Util.GetLocalPath(), Application.StartupPath).Write_Trace("Error in AdvancedBackup.btnOraclekBackup_Click: " + ex.Message.ToString());
            }
        }
        /// <summary>
        /// Handles both Exchange brick-level buttons. Unlike the SQL, Exchange, Oracle and
        /// SharePoint handlers, it shows the brick control whenever Launch succeeds. It hides
        /// pnlHomeScreen and raises Navigated only when Navigated has a subscriber.
        /// </summary>
        private void btnExchBrickBackupRestore_Click(object sender, EventArgs e)
        {
            try
            {
                if (Util.IsServiceStopped())
                {
                    if (HandleServiceStopped != null)
                    {
                        HandleServiceStopped(this, new EventArgs());
                    }
                    return;
                }

                // The brick-level list requires Redemption.dll, two Interop assemblies and the
                // files named by IB_ID_EXCHBRICKEXE and ELMERA_BRIVEDOR_REGEXE in the startup
                // folder.
                if (!CheckForAdvanceComponents(BackupSetType.ExchangeBrickLevel))
                    return;

                Button currentBtn = null;

                if (sender is Button)
                {
                    currentBtn = (Button)sender;
                    currentBtn.Enabled = false;
                }
                // Backup is chosen only when the sender is btnExchBrickBackup_AdvBkpfrm; otherwise
                // the control is launched for restore.
                bool isBrickBackup = sender.Equals(btnExchBrickBackup_AdvBkpfrm);

                // For this tile CurrentScreen takes the DataBackup or DataRestore value, and it is
                // set before the events are wired and Launch runs.
                CurrentScreen = isBrickBackup ? AdvanceScreen.DataBackup : AdvanceScreen.DataRestore;

                exchBrickControl1.LaunchSchedulerScreen -= new AdvancedBackup.LaunchScheduleHandler(Control_LaunchSchedulerScreen);
                exchBrickControl1.LaunchSchedulerScreen += new AdvancedBackup.LaunchScheduleHandler(Control_LaunchSchedulerScreen);
                exchBrickControl1.RefreshSchedulerScreen -= new AdvancedBackup.RefreshScheduleHandler(Control_RefreshSchedulerScreen);
                exchBrickControl1.RefreshSchedulerScreen += new AdvancedBackup.RefreshScheduleHandler(Control_RefreshSchedulerScreen);
                exchBrickControl1.VersionInfoVisibleChanged -= new System.EventHandler<VersionInfoArgs>(Control_VersionInfoVisibleChanged);
                exchBrickControl1.VersionInfoVisibleChanged += new System.EventHandler<VersionInfoArgs>(Control_VersionInfoVisibleChanged);
                exchBrickControl1.ApplicationDetails = ApplicationDetails;
                bool isControlLaunched = exchBrickControl1.Launch(isBrickBackup, IsFromLocalBackup);

                if (isControlLaunched)
                {
                    // ShowControl runs before the Navigated check, so the brick control appears
                    // even when nobody listens for navigation.
                    ShowControl(ControlNames.BrickControl);

                    if (Navigated != null)
                    {
                        // pnlHomeScreen is hidden explicitly after ShowControl, and only when
                        // Navigated has a subscriber.
                        pnlHomeScreen.Visible = false;
                        strResourceValue = LocalizationUtility.GetLocalizationString("EXCH_BRICK_BKP_RST");
                        strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Exchange Brick Level backup / restore" : strResourceValue;
                        Navigated(new NavigationEventArgs { FromHomeScreen = true, HeaderText = strResourceValue });
                    }
                }
                else
                {
                    // A failed launch returns to the home screen; the button is still re-enabled
                    // below.
                    ShowControl(ControlNames.HomeScreen);
                }

                if (currentBtn != null)
                {
                    currentBtn.Enabled = true;
                }
                if (VersionInfoVisibleChanged != null)
                {
                    VersionInfoVisibleChanged(this, new VersionInfoArgs(false));
                }
            }
            catch (Exception ex)
            {
                new Util(Util.GetLocalPath(), Application.StartupPath).Write_Trace("Error in AdvancedBackup.btnExchBrickBackupRestore_Click: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Fires when user clicks the 'Backup' button for Sharepoint component
        /// </summary>
        private void btnSharePtBackupRestore_Click(object sender, EventArgs e)
        {
            try
            {
                if (Util.IsServiceStopped())
                {
                    if (HandleServiceStopped != null)
                    {
                        HandleServiceStopped(this, new EventArgs());
                    }
                    return;
                }

                // The SHAREPOINT set requires SharepointLib.dll and the file named by
                // IB_ID_SHAREPOINTEXE.
                if (!CheckForAdvanceComponents(BackupSetType.SHAREPOINT))
                    return;
                Button currentBtn = null;

                if (sender is Button)
                {
                    currentBtn = (Button)sender;
                    currentBtn.Enabled = false;
                }

                // Backup only for btnSharePtBackup_AdvBkpfrm; the Restore button launches restore.
                bool isSPBackup = sender.Equals(btnSharePtBackup_AdvBkpfrm);

                // For this tile CurrentScreen takes ShadowBackup or ShadowRestore.
                CurrentScreen = isSPBackup ? AdvanceScreen.ShadowBackup : AdvanceScreen.ShadowRestore;

                sharePointControl1.LaunchSchedulerScreen -= new AdvancedBackup.LaunchScheduleHandler(Control_LaunchSchedulerScreen);
                sharePointControl1.LaunchSchedulerScreen += new AdvancedBackup.LaunchScheduleHandler(Control_LaunchSchedulerScreen);
                sharePointControl1.RefreshSchedulerScreen -= new AdvancedBackup.RefreshScheduleHandler(Control_RefreshSchedulerScreen);
                sharePointControl1.RefreshSchedulerScreen += new AdvancedBackup.RefreshScheduleHandler(Control_RefreshSchedulerScreen);
                sharePointControl1.VersionInfoVisibleChanged -= new System.EventHandler<VersionInfoArgs>(Control_VersionInfoVisibleChanged);
                sharePointControl1.VersionInfoVisibleChanged += new System.EventHandler<VersionInfoArgs>(Control_VersionInfoVisibleChanged);
                sharePointControl1.ApplicationDetails = ApplicationDetails;

                bool isControlLaunched = sharePointControl1.Launch(isSPBackup, IsFromLocalBackup);

                if (isControlLaunched)
                {
                    if (Navigated != null)
                    {
                        // As with the SQL tile, the SharePoint control is shown only when
                        // Navigated has a subscriber.
                        ShowControl(ControlNames.SharePointControl);
                        strResourceValue = LocalizationUtility.GetLocalizationString("SHAREPOINT_BKP_RST");
                        strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "SharePoint backup / restore" : strResourceValue;
                        Navigated(new NavigationEventArgs { FromHomeScreen = true, HeaderText = strResourceValue });
                    }
                }
                else
                {
                    ShowControl(ControlNames.HomeScreen);
                }

                if (currentBtn != null)
                {
                    currentBtn.Enabled = true;
                }
                if (VersionInfoVisibleChanged != null)
                {
                    VersionInfoVisibleChanged(this, new VersionInfoArgs(false));
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, a failure here also shows the localized
                // MSG_SHP_INSTLD message after writing the trace.
                new Util(Util.GetLocalPath(), Application.StartupPath).Write_Trace("Error in AdvancedBackup.btnSharePtBackupRestore_Click: " + ex.Message.ToString());
                MessageBoxForm.Show(LocalizationUtility.GetLocalizedMessage("MSG_SHP_INSTLD"));
                // Chained assignment: true is first assigned to the Restore button's Enabled, and
                // that result is then assigned to the Backup button's, so whichever button was
                // disabled above is usable again.
                btnSharePtBackup_AdvBkpfrm.Enabled = btnSharePtRestore_AdvBkpfrm.Enabled = true;
            }
        }

        /// <summary>
        /// Fires when user clicks the 'Backup' button for System state component
        /// </summary>
        private void btnSysStateBackupRestore_Click(object sender, EventArgs e)
        {
            try
            {
                if (Util.IsServiceStopped())
                {
                    if (HandleServiceStopped != null)
                    {
                        HandleServiceStopped(this, new EventArgs());
                    }
                    return;
                }

                // The SYSTEMSTATE set requires only the file named by IB_ID_SYSTEMBKPEXE.
                if (!CheckForAdvanceComponents(BackupSetType.SYSTEMSTATE))
                    return;

                Button currentBtn = null;

                if (sender is Button)
                {
                    currentBtn = (Button)sender;
                    currentBtn.Enabled = false;
                }
                bool isSysStateBackup = sender.Equals(btnSysStateBackup_AdvBkpfrm);

                // For this tile CurrentScreen takes SystemImageBackup or SystemImageRestore.
                CurrentScreen = isSysStateBackup ? AdvanceScreen.SystemImageBackup : AdvanceScreen.SystemImageRestore;

                systemStateControl1.LaunchSchedulerScreen -= new AdvancedBackup.LaunchScheduleHandler(Control_LaunchSchedulerScreen);
                systemStateControl1.LaunchSchedulerScreen += new AdvancedBackup.LaunchScheduleHandler(Control_LaunchSchedulerScreen);
                systemStateControl1.RefreshSchedulerScreen -= new AdvancedBackup.RefreshScheduleHandler(Control_RefreshSchedulerScreen);
                systemStateControl1.RefreshSchedulerScreen += new AdvancedBackup.RefreshScheduleHandler(Control_RefreshSchedulerScreen);
                systemStateControl1.VersionInfoVisibleChanged -= new System.EventHandler<VersionInfoArgs>(Control_VersionInfoVisibleChanged);
                systemStateControl1.VersionInfoVisibleChanged += new System.EventHandler<VersionInfoArgs>(Control_VersionInfoVisibleChanged);
                systemStateControl1.ApplicationDetails = ApplicationDetails;
                bool isControlLaunched = systemStateControl1.Launch(isSysStateBackup, IsFromLocalBackup);

                if (isControlLaunched)
                {
                    // As in the brick handler, the system state control is shown on any successful
                    // launch, and the home panel is hidden only when Navigated has a subscriber.
                    ShowControl(ControlNames.SystemStateControl);

                    if (Navigated != null)
                    {
                        pnlHomeScreen.Visible = false;
                        strResourceValue = LocalizationUtility.GetLocalizationString("SYS_STATE_BKP_RST");
                        strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "System state backup / restore" : strResourceValue;
                        Navigated(new NavigationEventArgs { FromHomeScreen = true, HeaderText = strResourceValue });
                    }
                }
                else
                {
                    ShowControl(ControlNames.HomeScreen);
                }

                if (currentBtn != null)
                {
                    currentBtn.Enabled = true;
                }
                if (VersionInfoVisibleChanged != null)
                {
                    VersionInfoVisibleChanged(this, new VersionInfoArgs(false));
                }
            }
            catch (Exception ex)
            {
                // Only a trace is written; the clicked button is not re-enabled on this path.
                new Util(Util.GetLocalPath(), Application.StartupPath).Write_Trace("Error in AdvancedBackup.btnSysStateBackupRestore_Click: " + ex.Message.ToString());
            }
        }

        /// <summary>
        /// Relays a child control's version-info event to this control's own subscribers. It keeps
        /// the child as the sender and passes the same VersionInfoArgs. With no subscribers it does
        /// nothing, and any exception a subscriber throws is swallowed.
        /// </summary>
        private void Control_VersionInfoVisibleChanged(object sender, VersionInfoArgs e)
        {
            try
            {
                if (VersionInfoVisibleChanged != null)
                {
                    VersionInfoVisibleChanged(sender, e);
                }
            }
            catch
            {
            }
        }

      
        /// <summary>
        /// Triggers for label MouseHover event
        /// </summary>
        private void labelMouseHover(object sender, EventArgs e)
        {
            try
            {
                if (sender is Label)
                {
                    Label lblSender = sender as Label;
                    // Only a label whose direct parent is a Panel triggers a hover, so a label
                    // nested inside another container, or with a non-Panel parent, does nothing.
                    // The EventArgs passed on is null because pnlAdvBackupMouseHover does not read
                    // it.
                    if (lblSender != null && (lblSender.Parent is Panel))
                    {
                        pnlAdvBackupMouseHover(lblSender.Parent, null);
                    }
                }
            }
            catch
            {
            }
        }
     

        /// <summary>
        /// Returns all nine tiles to their idle look: background RGB 217,233,242, Backup and
        /// Restore buttons hidden and description labels shown. strMouseHoverPanel is cleared last,
        /// so if an earlier step throws, the empty catch leaves the later tiles and the stored name
        /// unchanged.
        /// </summary>
        private void DefaultPanelSettings()
        {
            try
            {
                pnlSQLServer.BackColor = Color.FromArgb(217,233,242);
                btnSQLBackup_AdvBkpfrm.Hide();
                btnSQLRestore_AdvBkpfrm.Hide();
                lblSQLDesc1.Show();
                lblSQLDesc2.Show();
                
                pnlExchServer.BackColor = Color.FromArgb(217, 233, 242);
                btnExchBackup_AdvBkpfrm.Hide();
                btnExchRestore_AdvBkpfrm.Hide();
                lblExchDesc1.Show();
                lblExchDesc2.Show();

                pnlSharePtServer.BackColor = Color.FromArgb(217, 233, 242);
                btnSharePtBackup_AdvBkpfrm.Hide();
                btnSharePtRestore_AdvBkpfrm.Hide();
                lblSharePtDesc1.Show();
                lblSharePtDesc2.Show();

                pnlExchBrick.BackColor = Color.FromArgb(217, 233, 242);
                btnExchBrickBackup_AdvBkpfrm.Hide();
                btnExchBrickRestore_AdvBkpfrm.Hide();
                lblBrickDesc1.Show();
                lblBrickDesc2.Show();

                pnlOracleServer.BackColor = Color.FromArgb(217, 233, 242);
                btnOraclekBackup_AdvBkpfrm.Hide();
                btnOraclekRestore_AdvBkpfrm.Hide();
                lblOracleDesc1.Show();
                lblOracleDesc2.Show();

                pnlSysState.BackColor = Color.FromArgb(217, 233, 242);
                btnSysStateBackup_AdvBkpfrm.Hide();
                btnSysStateRestore_AdvBkpfrm.Hide();
                // The system state tile restores its single label, matching the single label
                // hidden in AllPanelsMouseOvr.
                lblSysState.Show();

                pnlHyperV.BackColor = Color.FromArgb(217, 233, 242);
                btnHyperVBackup_AdvBkpfrm.Hide();
                btnHyperVRestore_AdvBkpfrm.Hide();
                lblHyperVDesc1.Show();
                lblHyperVDesc2.Show();

                pnlVMWare.BackColor = Color.FromArgb(217, 233, 242);
                btnVMWareBackup_AdvBkpfrm.Hide();
                btnVMWareRestore_AdvBkpfrm.Hide();
                lblVMWareDesc1.Show();
                lblVMWareDesc2.Show();
            
                pnlOffice365.BackColor = Color.FromArgb(217, 233, 242);
                btnOffice365Backup_AdvBkpfrm.Hide();
                btnOffice365Restore_AdvBkpfrm.Hide();
                lblOffice365Desc1.Show();
                lblOffice365Desc2.Show();
                // Clearing the name here is what makes an unmatched name in AllPanelsMouseOvr
                // leave no tile recorded as hovered.
                strMouseHoverPanel = string.Empty;
            }
            catch
            {
            }

        }


        /// <summary>
        /// Get Installed Dll's info and check existance of dlls.
        /// </summary>
        /// <param name="bkpsetType">Backupsettype</param>
        private bool CheckForAdvanceComponents(BackupSetType bkpsetType)
        {
            // The Util is created before the try so that the catch can still write to the trace.
            var objUtil = new Util(Util.GetLocalPath(), Application.StartupPath);
            try
            {
                // Holds the file names required for the chosen set type. A type with no case
                // leaves the list empty, so the loop below checks nothing and the method returns
                // true.
                List<string> lstReqInstalledBinaries = new List<string>();
                switch (bkpsetType)
                {
                    case BackupSetType.SQLDatabase:
                        {
                            // Literal names and the IB_ID_ constants alike are looked up as bare
                            // file names in the application's startup folder below.
                            lstReqInstalledBinaries.AddRange(new string[] { "SQLSrvBackup.dll",
                                                             IB_ID_SQLBACKUPEXE, IB_ID_SQLDBLISTEXE });
                            break;
                        }
                    case BackupSetType.OracleDatabase:
                        {
                            lstReqInstalledBinaries.AddRange(new string[] { "OracleLib.dll" });
                            break;
                        }
                    case BackupSetType.SHAREPOINT:
                        {
                            lstReqInstalledBinaries.AddRange(new string[] { "SharepointLib.dll",
                                                             IB_ID_SHAREPOINTEXE});
                            break;
                        }
                    case BackupSetType.ExchangeServer:
                        {
                            // The Exchange Server set lists eight names, four DLLs and four
                            // executable constants, and every one must exist before the Exchange
                            // tile can open.
                            lstReqInstalledBinaries.AddRange(new string[] { "ExchangeAPI.dll", 
                                                               "ExchangeAPI64.dll",
                                                               "ExchangeRestore.dll",
                                                               "ExchangeRestore64.dll",
                                                               IB_ID_EXCHBKP64EXE, IB_ID_EXCHBKP2010EXE, IB_ID_EXCHBKP2013EXE, IB_ID_EXCHBKPEXE });
                            break;
                        }
                    case BackupSetType.ExchangeBrickLevel:
                        {
                            lstReqInstalledBinaries.AddRange(new string[] { "Redemption.dll",
                                                               "Interop.CDO.dll",
                                                               "Interop.CDOEXM.dll",
                                                               IB_ID_EXCHBRICKEXE, ELMERA_BRIVEDOR_REGEXE });
                            break;
                        }
                    case BackupSetType.SYSTEMSTATE:
                        {
                            lstReqInstalledBinaries.AddRange(new string[] { IB_ID_SYSTEMBKPEXE });
                            break;
                        }
                    // HyperV, VMware and Office365 have file lists here, although the click
                    // handlers above pass only the other six types.
                    case BackupSetType.HyperV:
                        {
                            lstReqInstalledBinaries.AddRange(new string[] { "HyperVBackup.exe" });
                            break;
                        }
                    case BackupSetType.VMware:
                        {
                            lstReqInstalledBinaries.AddRange(new string[] { "VMWareBackup.exe" });
                            break;
                        }
                    case BackupSetType.Office365:
                        {
                            lstReqInstalledBinaries.AddRange(new string[] { "office365bkp.exe",
                                                                            "office365lib.dll",
                                                                            "DotNetZip.dll"});
                            break;
                        } 
                 
                }

                FileInfo fileInfo;
                // Files are checked in list order and the first missing one ends the check. For
                // example, with SQLDatabase, if SQLSrvBackup.dll is absent, the message names it
                // and the two executables after it are never examined.
                foreach (string lstInstalledBinaries in lstReqInstalledBinaries)
                {
                    // Each name is joined to Application.StartupPath with a backslash, so the list
                    // must hold file names relative to that folder.
                    fileInfo = new FileInfo(Application.StartupPath + "\\" + lstInstalledBinaries);
                    if (!fileInfo.Exists)
                    {
                        objUtil.Write_Trace(string.Format("Component '{0}' is missing.", lstInstalledBinaries));
                        // The localized MSG_ADV_COMP_MISSING text is used as a format string, with
                        // the missing file name passed as its only argument, and the trace line
                        // above records the same name.
                        MessageBoxForm.Show(string.Format(LocalizationUtility.GetLocalizedMessage("MSG_ADV_COMP_MISSING"), 
                                                          lstInstalledBinaries));
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception is traced with its full text and treated as a failed check, so the
                // caller aborts the click, but no message box is shown on this path.
                objUtil.Write_Trace(String.Format("CheckForAdvanceComponents. Reason : " + ex.ToString()));
                return false;
            }
        }
    }
}
