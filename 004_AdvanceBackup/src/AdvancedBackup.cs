/*
 * Builds a panel of backup types as a home screen and hosts one child control per type: SQL
 * Server, Exchange, SharePoint, Exchange brick level, Oracle, System State, Hyper-V, VMware and
 * Microsoft 365. ShowControl keeps exactly one of the home panel or the child controls visible.
 * The load handler fills every title and description label from localization keys, falling back to
 * English text. It then sizes and stacks the labels and shows the home screen. The control
 * forwards scheduler events from its children to its own subscribers. CurrentScreen chooses which
 * child answers IsRestoreInProgress, and ResetControls returns everything to the home state.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using AdvanceBackup.Exchange;
using AdvanceBackup.SharePoint;
using AdvanceBackup.SQLServer;
using AdvanceBackup.SystemState;
using AdvanceBackup.Oracle;
using AdvanceBackup.HyperV;
using AdvanceBackup.VMWare;
using AdvanceBackup.Office365;

using IDComponent.Utility;
using UserControls;


namespace AdvanceBackup
{
    public partial class AdvancedBackup : UserControl
    {
        #region enums
        /// <summary>
        /// Identifies which view ShowControl should display. The child screens are numbered 1 to 9
        /// and HomeScreen is 0, so default(ControlNames) and an unset value both mean the home
        /// screen.
        /// </summary>
        public enum ControlNames : int
        {
            SQLServerControl = 1,
            ExchangeServerControl = 2,
            SharePointControl = 3,
            BrickControl = 4,
            OracleServerControl = 5,
            SystemStateControl = 6,
            HyperVControl = 7,
            VMwareControl = 8,
            Office365Control = 9,
            HomeScreen = 0
        }

        #endregion enums

        /// <summary>
        /// Holds the name of the panel whose arrow bullets AllPanels_Paint should skip. While it is
        /// empty it matches no panel name in that switch, so every panel gets its arrows.
        /// </summary>
        string strMouseHoverPanel = string.Empty;
        /// <summary>
        /// Scratch buffer shared by ResetControls and the load handler for the localized text being
        /// applied. Each lookup overwrites it, so it only ever holds the most recent string.
        /// </summary>
        string strResourceValue = string.Empty;

        /// <summary>
        /// Tells CheckIsRestoreInProgress which child control to ask. ResetControls sets it to
        /// AdvanceHome, and any value not handled in that switch makes IsRestoreInProgress report
        /// false.
        /// </summary>
        public AdvanceScreen CurrentScreen { get; set; }
        public AppDetails ApplicationDetails { get; set; }
        public string HeaderText { get; set; }
        /// <summary>
        /// Recomputed on every read from CurrentScreen and the matching child control's own flag;
        /// nothing is cached here.
        /// </summary>
        public bool IsRestoreInProgress
        {
            get
            {
                return CheckIsRestoreInProgress();
            }
        }

        public bool IsFromLocalBackup { get; set; }

        public AdvancedBackup()
        {
            // Creates the panels, labels and child controls that every other method here touches.
            // It must run before anything else in this class uses them.
            InitializeComponent();

            // Puts the home panel on top of the z-order so it covers the child controls before the
            // load handler explicitly hides them. If the load handler fails part way, the home
            // panel is still what the user sees.
            pnlHomeScreen.BringToFront();
        }

        /// <summary>
        /// Reads the home panel's Visible flag directly. ShowControl(HomeScreen) is the path that
        /// makes it true and every other ShowControl case makes it false.
        /// </summary>
        public bool IsHomeScreenVisible
        {
            get
            {
                return pnlHomeScreen.Visible;
            }
        }

        /// <summary>
        /// Returns the control to its starting state. It selects the home screen, resets the child
        /// controls, tells Navigated subscribers about the header change and detaches the
        /// scheduler, version-info and polling handlers. The whole sequence sits in one try block,
        /// so if any step throws, the remaining steps are skipped and the exception is swallowed.
        /// </summary>
        public void ResetControls()
        {
            try
            {
                // Set before anything else so that IsRestoreInProgress already reports false while
                // the rest of the reset runs. AdvanceHome has no case in CheckIsRestoreInProgress
                // and falls through to false.
                this.CurrentScreen = AdvanceScreen.AdvanceHome;

                // Shows the home panel and hides all nine child controls before their Reset calls
                // run.
                ShowControl(ControlNames.HomeScreen);

                // Each Reset call is delegated to the child control itself; this class does not
                // track what state those children hold.
                sqlServerControl.Reset();
                exchangeServerControl.Reset();
                oracleServerControl1.Reset();
                exchBrickControl1.Reset();
                sharePointControl1.Reset();
                systemStateControl1.Reset();
                hyperVControl1.Reset();

                // Moves the SQL Server control to the back of the z-order, behind the home panel
                // and the other children.
                sqlServerControl.SendToBack();


                //change header label
                if (Navigated != null)
                {
                    // Localized header for the top-level screen. If the lookup returns null or
                    // empty, the English literal on the next line is used instead.
                    strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_ADV_BKP_RESTORE");
                    strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Advanced backup / restore" : strResourceValue;

                    // FromHomeScreen is false and HeaderText carries the resolved header, so
                    // subscribers can update the outer window's title.
                    Navigated.Invoke(new NavigationEventArgs() { FromHomeScreen = false, HeaderText = strResourceValue });
                }

                //unregister handlers for kickstart
                sqlServerControl.LaunchSchedulerScreen -= new LaunchScheduleHandler(Control_LaunchSchedulerScreen);
                // Each removal builds a new delegate, but delegate equality compares target and
                // method, so it still matches a handler attached the same way. Removing a handler
                // that was never attached leaves the event unchanged.
                exchangeServerControl.LaunchSchedulerScreen -= new LaunchScheduleHandler(Control_LaunchSchedulerScreen);
                oracleServerControl1.LaunchSchedulerScreen -= new LaunchScheduleHandler(Control_LaunchSchedulerScreen);
                exchBrickControl1.LaunchSchedulerScreen -= new LaunchScheduleHandler(Control_LaunchSchedulerScreen);
                sharePointControl1.LaunchSchedulerScreen -= new LaunchScheduleHandler(Control_LaunchSchedulerScreen);
                systemStateControl1.LaunchSchedulerScreen -= new LaunchScheduleHandler(Control_LaunchSchedulerScreen);
                hyperVControl1.LaunchSchedulerScreen -= new LaunchScheduleHandler(Control_LaunchSchedulerScreen);
                vMwareControl1.LaunchSchedulerScreen -= new LaunchScheduleHandler(Control_LaunchSchedulerScreen);
                office365Control1.LaunchSchedulerScreen -= new LaunchScheduleHandler(Control_LaunchSchedulerScreen);

                // The same detach pattern for the refresh notification, applied to the same nine
                // children as the launch handler above.
                sqlServerControl.RefreshSchedulerScreen -= new RefreshScheduleHandler(Control_RefreshSchedulerScreen);
                exchangeServerControl.RefreshSchedulerScreen -= new RefreshScheduleHandler(Control_RefreshSchedulerScreen);
                oracleServerControl1.RefreshSchedulerScreen -= new RefreshScheduleHandler(Control_RefreshSchedulerScreen);
                exchBrickControl1.RefreshSchedulerScreen -= new RefreshScheduleHandler(Control_RefreshSchedulerScreen);
                sharePointControl1.RefreshSchedulerScreen -= new RefreshScheduleHandler(Control_RefreshSchedulerScreen);
                systemStateControl1.RefreshSchedulerScreen -= new RefreshScheduleHandler(Control_RefreshSchedulerScreen);
                hyperVControl1.RefreshSchedulerScreen -= new RefreshScheduleHandler(Control_RefreshSchedulerScreen);
                vMwareControl1.RefreshSchedulerScreen -= new RefreshScheduleHandler(Control_RefreshSchedulerScreen);
                office365Control1.RefreshSchedulerScreen -= new RefreshScheduleHandler(Control_RefreshSchedulerScreen);

                // Detaches the version-info visibility handler from each child control listed
                // here.
                sqlServerControl.VersionInfoVisibleChanged -= new EventHandler<VersionInfoArgs>(Control_VersionInfoVisibleChanged);
                exchangeServerControl.VersionInfoVisibleChanged -= new EventHandler<VersionInfoArgs>(Control_VersionInfoVisibleChanged);
                oracleServerControl1.VersionInfoVisibleChanged -= new EventHandler<VersionInfoArgs>(Control_VersionInfoVisibleChanged);
                exchBrickControl1.VersionInfoVisibleChanged -= new EventHandler<VersionInfoArgs>(Control_VersionInfoVisibleChanged);
                sharePointControl1.VersionInfoVisibleChanged -= new EventHandler<VersionInfoArgs>(Control_VersionInfoVisibleChanged);
                systemStateControl1.VersionInfoVisibleChanged -= new EventHandler<VersionInfoArgs>(Control_VersionInfoVisibleChanged);
                hyperVControl1.VersionInfoVisibleChanged -= new EventHandler<VersionInfoArgs>(Control_VersionInfoVisibleChanged);
                vMwareControl1.VersionInfoVisibleChanged -= new EventHandler<VersionInfoArgs>(Control_VersionInfoVisibleChanged);

                // Detaches the polling-stop handler from the SQL Server, VMware, Microsoft 365 and
                // Hyper-V controls.
                sqlServerControl.StopServicePolling -= new EventHandler<Util.StatusEventArgs>(Control1_StopServicePolling);

                vMwareControl1.StopServicePolling -= new EventHandler<Util.StatusEventArgs>(Control1_StopServicePolling);
                office365Control1.StopServicePolling -= new EventHandler<Util.StatusEventArgs>(Control1_StopServicePolling);
                hyperVControl1.StopServicePolling -= new EventHandler<Util.StatusEventArgs>(Control1_StopServicePolling);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Relays a child control's request to open the scheduler, passing its ScheduleEventArgs
        /// unchanged to whoever subscribed to this control's LaunchSchedulerScreen. An exception
        /// thrown by a subscriber is swallowed here, so it never reaches the child that raised the
        /// event.
        /// </summary>
        private void Control_LaunchSchedulerScreen(ScheduleEventArgs e)
        {
            try
            {
                // The null check skips the call when nobody has subscribed; invoking an empty
                // event would throw NullReferenceException.
                if (LaunchSchedulerScreen != null)
                {
                    LaunchSchedulerScreen(e);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Raised by ResetControls with the header text to show after returning to the home screen.
        /// </summary>
        public event ScreenNavigationHandler Navigated;
        public event LaunchScheduleHandler LaunchSchedulerScreen;

        /// <summary>
        /// Raised through Control_RefreshSchedulerScreen whenever a child control asks for the
        /// scheduler screen to be refreshed.
        /// </summary>
        public event RefreshScheduleHandler RefreshSchedulerScreen;

        /// <summary>
        /// Forwards a child's refresh request with no arguments. As with the launch relay,
        /// exceptions from subscribers are swallowed.
        /// </summary>
        private void Control_RefreshSchedulerScreen()
        {
            try
            {

                if (RefreshSchedulerScreen != null)
                    RefreshSchedulerScreen();
            }
            catch
            { }
        }
        public event EventHandler HandleServiceStopped;
        public event EventHandler<Util.StatusEventArgs> StopServicePolling;

        /// <summary>
        /// Returns the pixel height a label needs to show all of its text wrapped at its current
        /// client width, including the label's vertical padding. Any exception makes it return 0,
        /// and AlignLabels would then set that label's height to 0.
        /// </summary>
        public int CalcLabelHeight(Label lbl)
        {
            int height = 0;
            try
            {
                // Fixes the width and leaves the height unbounded, so that only the wrapping width
                // limits the measurement.
                Size szProposed = new Size(lbl.ClientSize.Width, Int32.MaxValue);
                // WordBreak wraps at the label's width, and TextBoxControl measures the way a
                // multi-line text box lays out text. Line breaks embedded in the text add lines of
                // their own. For example, at a font height of 16, text that wraps to three lines
                // measures about 48 pixels high.
                Size szText = TextRenderer.MeasureText(lbl.Text, lbl.Font, szProposed, TextFormatFlags.TextBoxControl | TextFormatFlags.WordBreak);
                int contentHeight = szText.Height;
                if (contentHeight < lbl.Font.Height)// If the height is less than the label font height, resize it to label font height
                    contentHeight = lbl.Font.Height;
                // Continuing the example, a label with top and bottom padding of 2 pixels each
                // gets 48 + 4 = 52.
                height = contentHeight + lbl.Padding.Vertical;// Adding Label control paddings, because control height is calculated with paddings
            }
            catch { }
            // Stays 0 when measurement threw, because the assignment above never ran.
            return height;
        }

        /// <summary>
        /// Paint handler shared by the home-screen panels. It identifies the panel by name and
        /// draws a small arrow bullet to the left of each of that panel's description labels,
        /// unless strMouseHoverPanel names that same panel. A sender that is not a Panel becomes
        /// null, its Name access throws, and the catch leaves the panel with no arrows.
        /// </summary>
        private void AllPanels_Paint(object sender, PaintEventArgs e)
        {
            try
            {
                // Resource image drawn as the bullet for every description label.
                Image arrow = Properties.Resources.ib_miniarrow;
                Panel pnl = sender as Panel;

                // Names are compared after trimming surrounding spaces. A panel whose name is not
                // listed below draws nothing.
                switch (pnl.Name.Trim())
                {
                    case "pnlSQLServer":
                        if (strMouseHoverPanel != "pnlSQLServer")
                        {
                            // Each arrow sits 11 pixels left of the label's Left and 3 pixels
                            // below its Top. For a label at Left 40 and Top 60, the arrow is drawn
                            // at (29, 63).
                            e.Graphics.DrawImage(arrow, new Point(lblSQLDesc1.Left - 11, lblSQLDesc1.Top + 3));
                            e.Graphics.DrawImage(arrow, new Point(lblSQLDesc2.Left - 11, lblSQLDesc2.Top + 3));
                        }
                        break;
                    case "pnlExchServer":
                        if (strMouseHoverPanel != "pnlExchServer")
                        {
                            e.Graphics.DrawImage(arrow, new Point(lblExchDesc1.Left - 11, lblExchDesc1.Top + 3));
                            e.Graphics.DrawImage(arrow, new Point(lblExchDesc2.Left - 11, lblExchDesc2.Top + 3));
                        }
                        break;
                    case "pnlSharePtServer":
                        if (strMouseHoverPanel != "pnlSharePtServer")
                        {
                            e.Graphics.DrawImage(arrow, new Point(lblSharePtDesc1.Left - 11, lblSharePtDesc1.Top + 3));
                            e.Graphics.DrawImage(arrow, new Point(lblSharePtDesc2.Left - 11, lblSharePtDesc2.Top + 3));
                        }
                        break;
                    case "pnlExchBrick":
                        if (strMouseHoverPanel != "pnlExchBrick")
                        {
                            e.Graphics.DrawImage(arrow, new Point(lblBrickDesc1.Left - 11, lblBrickDesc1.Top + 3));
                            e.Graphics.DrawImage(arrow, new Point(lblBrickDesc2.Left - 11, lblBrickDesc2.Top + 3));
                        }
                        break;
                    case "pnlOracleServer":
                        if (strMouseHoverPanel != "pnlOracleServer")
                        {
                            e.Graphics.DrawImage(arrow, new Point(lblOracleDesc1.Left - 11, lblOracleDesc1.Top + 3));
                            e.Graphics.DrawImage(arrow, new Point(lblOracleDesc2.Left - 11, lblOracleDesc2.Top + 3));
                        }
                        break;
                    case "pnlSysState":
                        if (strMouseHoverPanel != "pnlSysState")
                        {
                            // The System State panel has a single description label, so it gets
                            // only one arrow.
                            e.Graphics.DrawImage(arrow, new Point(lblSysState.Left - 11, lblSysState.Top + 3));
                        }
                        break;
                    case "pnlHyperV":
                        if (strMouseHoverPanel != "pnlHyperV")
                        {
                            e.Graphics.DrawImage(arrow, new Point(lblHyperVDesc1.Left - 11, lblHyperVDesc1.Top + 3));
                            e.Graphics.DrawImage(arrow, new Point(lblHyperVDesc2.Left - 11, lblHyperVDesc2.Top + 3));
                        }
                        break;
                    case "pnlVMWare":
                        if (strMouseHoverPanel != "pnlVMWare")
                        {
                            e.Graphics.DrawImage(arrow, new Point(lblVMWareDesc1.Left - 11, lblVMWareDesc1.Top + 3));
                            e.Graphics.DrawImage(arrow, new Point(lblVMWareDesc2.Left - 11, lblVMWareDesc2.Top + 3));
                        }
                        break;
                    case "pnlOffice365":
                        if (strMouseHoverPanel != "pnlOffice365")
                        {
                            e.Graphics.DrawImage(arrow, new Point(lblOffice365Desc1.Left - 11, lblOffice365Desc1.Top + 3));
                            e.Graphics.DrawImage(arrow, new Point(lblOffice365Desc2.Left - 11, lblOffice365Desc2.Top + 3));
                        }
                        break;

                }
            }
            catch { }
        }

        //Close VMWare control connection
        public void VMWareControlCloseConnection()
        {
            // Delegates to the VMware child control and swallows any exception, so callers need no
            // error handling of their own.
            try { 
                vMwareControl1.CloseConnections();
            } catch { }
        }

        /// <summary>
        /// Makes the requested view visible and brings it to the front, then hides the other eight
        /// of the nine child controls plus the home panel. The result is that exactly one view is
        /// visible.
        /// </summary>
        private void ShowControl(ControlNames CtrlName)
        {
            // There is no default case, so a value outside the enum, such as (ControlNames)10,
            // changes nothing and leaves the current visibility as it is.
            switch (CtrlName)
            {
                case ControlNames.SQLServerControl:
                    {
                        sqlServerControl.Visible = true;
                        sqlServerControl.BringToFront();

                        exchBrickControl1.Visible = false;
                        oracleServerControl1.Visible = false;
                        hyperVControl1.Visible = false;
                        exchangeServerControl.Visible = false;
                        sharePointControl1.Visible = false;
                        systemStateControl1.Visible = false;
                        pnlHomeScreen.Visible = false;
                        vMwareControl1.Visible = false;
                        office365Control1.Visible = false;

                        break;
                    }
                case ControlNames.BrickControl:
                    {
                        exchBrickControl1.Visible = true;
                        exchBrickControl1.BringToFront();


                        sqlServerControl.Visible = false;
                        oracleServerControl1.Visible = false;
                        hyperVControl1.Visible = false;
                        exchangeServerControl.Visible = false;
                        sharePointControl1.Visible = false;
                        systemStateControl1.Visible = false;
                        pnlHomeScreen.Visible = false;
                        vMwareControl1.Visible = false;
                        office365Control1.Visible = false;

                        break;
                    }
                case ControlNames.OracleServerControl:
                    {
                        oracleServerControl1.Visible = true;
                        oracleServerControl1.BringToFront();

                        sqlServerControl.Visible = false;
                        exchBrickControl1.Visible = false;
                        hyperVControl1.Visible = false;
                        exchangeServerControl.Visible = false;
                        sharePointControl1.Visible = false;
                        systemStateControl1.Visible = false;
                        pnlHomeScreen.Visible = false;
                        vMwareControl1.Visible = false;
                        office365Control1.Visible = false;

                        break;
                    }
                case ControlNames.HyperVControl:
                    {
                        hyperVControl1.Visible = true;
                        hyperVControl1.BringToFront();

                        sqlServerControl.Visible = false;
                        exchBrickControl1.Visible = false;
                        oracleServerControl1.Visible = false;
                        exchangeServerControl.Visible = false;
                        sharePointControl1.Visible = false;
                        systemStateControl1.Visible = false;
                        pnlHomeScreen.Visible = false;
                        vMwareControl1.Visible = false;
                        office365Control1.Visible = false;

                        break;
                    }
                case ControlNames.ExchangeServerControl:
                    {
                        exchangeServerControl.Visible = true;
                        exchangeServerControl.BringToFront();

                        sqlServerControl.Visible = false;
                        exchBrickControl1.Visible = false;
                        oracleServerControl1.Visible = false;
                        hyperVControl1.Visible = false;
                        sharePointControl1.Visible = false;
                        systemStateControl1.Visible = false;
                        pnlHomeScreen.Visible = false;
                        vMwareControl1.Visible = false;
                        office365Control1.Visible = false;
                        break;
                    }
                case ControlNames.SharePointControl:
                    {
                        sharePointControl1.Visible = true;
                        sharePointControl1.BringToFront();

                        sqlServerControl.Visible = false;
                        exchBrickControl1.Visible = false;
                        oracleServerControl1.Visible = false;
                        hyperVControl1.Visible = false;
                        exchangeServerControl.Visible = false;
                        systemStateControl1.Visible = false;
                        pnlHomeScreen.Visible = false;
                        vMwareControl1.Visible = false;
                        office365Control1.Visible = false;
                        break;
                    }
                case ControlNames.SystemStateControl:
                    {
                        systemStateControl1.Visible = true;
                        systemStateControl1.BringToFront();

                        sqlServerControl.Visible = false;
                        exchBrickControl1.Visible = false;
                        oracleServerControl1.Visible = false;
                        hyperVControl1.Visible = false;
                        exchangeServerControl.Visible = false;
                        sharePointControl1.Visible = false;
                        pnlHomeScreen.Visible = false;
                        vMwareControl1.Visible = false;
                        office365Control1.Visible = false;
                        break;
                    }
                case ControlNames.VMwareControl:
                    {
                        vMwareControl1.Visible = true;
                        vMwareControl1.BringToFront();

                        sqlServerControl.Visible = false;
                        exchBrickControl1.Visible = false;
                        oracleServerControl1.Visible = false;
                        hyperVControl1.Visible = false;
                        exchangeServerControl.Visible = false;
                        sharePointControl1.Visible = false;
                        pnlHomeScreen.Visible = false;
                        systemStateControl1.Visible = false;
                        office365Control1.Visible = false;
                        break;
                    }
                case ControlNames.Office365Control:
                    {
                        office365Control1.Visible = true;
                        office365Control1.BringToFront();

                        sqlServerControl.Visible = false;
                        exchBrickControl1.Visible = false;
                        oracleServerControl1.Visible = false;
                        hyperVControl1.Visible = false;
                        exchangeServerControl.Visible = false;
                        sharePointControl1.Visible = false;
                        pnlHomeScreen.Visible = false;
                        systemStateControl1.Visible = false;
                        vMwareControl1.Visible = false;

                        break;
                    }
                // The home case shows pnlHomeScreen and hides all nine child controls. Both
                // ResetControls and the load handler end up here.
                case ControlNames.HomeScreen:
                    {
                        pnlHomeScreen.Visible = true;
                        pnlHomeScreen.BringToFront();

                        sqlServerControl.Visible = false;
                        exchBrickControl1.Visible = false;
                        oracleServerControl1.Visible = false;
                        hyperVControl1.Visible = false;
                        exchangeServerControl.Visible = false;
                        sharePointControl1.Visible = false;
                        vMwareControl1.Visible = false;
                        systemStateControl1.Visible = false;
                        office365Control1.Visible = false;
                        break;
                    }
            }
        }

        /// <summary>
        /// Applies fonts and texts to the home-screen panels, then sizes and stacks the description
        /// labels, then shows the home screen. Text must be set before AlignLabels, because label
        /// heights are measured from the text. An exception anywhere skips everything after it,
        /// including the final ShowControl call.
        /// </summary>
        private void AdvancedBackup_Load(object sender, EventArgs e)
        {
            try
            {
                // One Font instance is shared by all nine title labels through the chained
                // assignment. The size of 20 is in pixels rather than points, so it does not scale
                // with the screen's DPI.
                Font fnt = new Font("Arial", 20f, GraphicsUnit.Pixel);
                this.lblSQLTitle.Font = this.lblBrickTitle.Font = this.lblOracleTitle.Font =
                this.lblHyperVTitle.Font = this.lblExchTitle.Font = this.lblSharePtTitle.Font =
                this.lblSyaStateTitle.Font = this.lblVMWareTitle.Font = this.lblOffice365Title.Font =
                fnt;                

                // Each text follows the same pattern: look up a localization key, and if the
                // result is null or empty, use the English literal that follows.
                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_ADVBKP_SQL_PNL_HEADER");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "MS SQL Server" : strResourceValue;

                this.lblSQLTitle.Text = strResourceValue;

                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_ADVBKP_SQL_PNL_MSG1");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Backup / restore without interrupting database services." : strResourceValue;


                lblSQLDesc1.Text = strResourceValue;

                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_ADVBKP_SQL_PNL_MSG2");
                // The fallback text contains explicit line breaks. These force where the
                // description wraps and add lines to the height that CalcLabelHeight later
                // measures.
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Supports full and transaction log style backup using \n\rSQL Server API technology." : strResourceValue;

                
                lblSQLDesc2.Text = strResourceValue;

                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_ADVBKP_EXCH_PNL_HEADER");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "MS Exchange Server" : strResourceValue;
                this.lblExchTitle.Text = strResourceValue;


                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("EXCH_PNL_MSG1");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Backup / restore the Mailbox / Public Folder Stores \n\r(Storage Groups / Databases)." : strResourceValue;
                lblExchDesc1.Text = strResourceValue;


                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("EXCH_PNL_MSG2");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Supports Exchange Server disaster recovery." : strResourceValue;
                lblExchDesc2.Text = strResourceValue;

                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_ADVBKP_SHAREPOINT_PNL_HEADER");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "MS SharePoint Server" : strResourceValue;
                this.lblSharePtTitle.Text = strResourceValue;

                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_ADVBKP_SHAREPOINT_PNL_MSG1");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Backup entire sites or a specific site." : strResourceValue;
                lblSharePtDesc1.Text = strResourceValue;

                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_ADVBKP_SHAREPOINT_PNL_MSG2");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Restore site collections, individual sites, documents, \n\rlists, contacts etc." : strResourceValue;
                lblSharePtDesc2.Text = strResourceValue;

                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_ADVBKP_BRICK_PNL_HEADER");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Exchange Brick Level" : strResourceValue;
                this.lblBrickTitle.Text = strResourceValue;

                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_ADVBKP_BRICK_PNL_MSG1");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Backup / restore individual Mailboxes without \n\rinterrupting the running MS Exchange Server services." : strResourceValue;
                lblBrickDesc1.Text = strResourceValue;

                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_ADVBKP_BRICK_PNL_MSG2");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Perform granular recovery." : strResourceValue;
                lblBrickDesc2.Text = strResourceValue;


                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_ADVBKP_ORACLE_PNL_HEADER");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Oracle Server" : strResourceValue;
                this.lblOracleTitle.Text = strResourceValue;

                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("ORACLE_PNL_MSG1");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Backup Oracle Server databases without \n\rinterrupting Oracle Server services." : strResourceValue;
                lblOracleDesc1.Text = strResourceValue;

                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("ORACLE_PNL_MSG2");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Supports complete and incomplete recovery." : strResourceValue;
                lblOracleDesc2.Text = strResourceValue;

                // The System State title is set to a literal directly, with no localization
                // lookup.
                strResourceValue = "System State";
                this.lblSyaStateTitle.Text = strResourceValue;

                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_ADVBKP_SYSSTATE_PNL_MSG");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Backup critical System State components like \n\rboot file, COM+ CLASS registration database, \n\rregistry, active directory, system volume etc." : strResourceValue;
                lblSysState.Text = strResourceValue;

                // Sizes the System State label right after its text is set; AlignLabels measures
                // it again later.
                lblSysState.Height = CalcLabelHeight(lblSysState);

                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_ADVBKP_HYPERV_PNL_HEADER");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Hyper - V" : strResourceValue;
                this.lblHyperVTitle.Text = strResourceValue;

                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("HYPERV_PNL_MSG1");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Backup / restore Hyper-V environments of any size." : strResourceValue;
                lblHyperVDesc1.Text = strResourceValue;

                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("HYPERV_PNL_MSG2");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Recover entire Hyper-V virtual machines (VMs) or \n\rindividual files and application items." : strResourceValue;
                lblHyperVDesc2.Text = strResourceValue;

                // Because the buffer is set to empty first, the IsNullOrEmpty test always picks
                // the literal, so this title is always "VMware". The Microsoft 365 title below
                // follows the same pattern.
                strResourceValue = string.Empty;
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "VMware" : strResourceValue;
                this.lblVMWareTitle.Text = strResourceValue;


                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("VMWARE_PNL_MSG1");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Backup / restore ESXi virtual machine of any size." : strResourceValue;
                lblVMWareDesc1.Text = strResourceValue;

                strResourceValue = UserControls.Utility.LocalizationUtility.GetLocalizationString("VMWARE_PNL_MSG2");
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Recover VMware virtual machines(VMs)." : strResourceValue;
                lblVMWareDesc2.Text = strResourceValue;


                strResourceValue = string.Empty;
                strResourceValue = string.IsNullOrEmpty(strResourceValue) ? "Microsoft 365" : strResourceValue;
                this.lblOffice365Title.Text = strResourceValue;


                // These two descriptions are assigned as literals without a localization lookup.
                lblOffice365Desc1.Text = "Backup / restore mulitple mailbox(s) from Microsoft 365 exchange mailbox";
                lblOffice365Desc2.Text = "Backup emails, calendars, contacts and tasks";


                // Runs only after every description text has been assigned, because the heights
                // and stacking depend on the final text.
                AlignLabels();

                // Leaves the control on the home screen once loading completes.
                ShowControl(ControlNames.HomeScreen);

            }
            catch { }
        }

        /// <summary>
        /// Resizes every description label to fit its text, then places each panel's second
        /// description 5 pixels below the first. Any exception stops the remaining steps silently.
        /// </summary>
        private void AlignLabels()
        {
            try
            {
                // All heights are set before any repositioning, because each Bottom used below is
                // Top + Height.
                lblSQLDesc1.Height = CalcLabelHeight(lblSQLDesc1);
                lblSQLDesc2.Height = CalcLabelHeight(lblSQLDesc2);
                lblExchDesc1.Height = CalcLabelHeight(lblExchDesc1);
                lblExchDesc2.Height = CalcLabelHeight(lblExchDesc2);
                lblSharePtDesc1.Height = CalcLabelHeight(lblSharePtDesc1);
                lblSharePtDesc2.Height = CalcLabelHeight(lblSharePtDesc2);
                lblBrickDesc1.Height = CalcLabelHeight(lblBrickDesc1);
                lblBrickDesc2.Height = CalcLabelHeight(lblBrickDesc2);
                lblOracleDesc1.Height = CalcLabelHeight(lblOracleDesc1);
                lblOracleDesc2.Height = CalcLabelHeight(lblOracleDesc2);
                lblHyperVDesc1.Height = CalcLabelHeight(lblHyperVDesc1);
                lblHyperVDesc2.Height = CalcLabelHeight(lblHyperVDesc2);
                lblSysState.Height = CalcLabelHeight(lblSysState);
                lblOffice365Desc1.Height = CalcLabelHeight(lblOffice365Desc1);
                lblOffice365Desc2.Height = CalcLabelHeight(lblOffice365Desc2);
                lblVMWareDesc1.Height = CalcLabelHeight(lblVMWareDesc1);
                lblVMWareDesc2.Height = CalcLabelHeight(lblVMWareDesc2);

                // Example: if lblSQLDesc1 has Top 40 and a measured height of 52, its Bottom is
                // 92, so lblSQLDesc2.Top becomes 97. The System State panel has only one label, so
                // there is nothing to stack there.
                lblSQLDesc2.Top = lblSQLDesc1.Bottom + 5;
                lblExchDesc2.Top = lblExchDesc1.Bottom + 5;
                lblSharePtDesc2.Top = lblSharePtDesc1.Bottom + 5;
                lblBrickDesc2.Top = lblBrickDesc1.Bottom + 5;
                lblOracleDesc2.Top = lblOracleDesc1.Bottom + 5;
                lblHyperVDesc2.Top = lblHyperVDesc1.Bottom + 5;
                lblOffice365Desc2.Top = lblOffice365Desc1.Bottom + 5;
                lblVMWareDesc2.Top = lblVMWareDesc1.Bottom + 5;
            }
            catch { }
        }

        /// <summary>
        /// Asks the child control that matches CurrentScreen whether a restore is running. This
        /// keeps IsRestoreInProgress correct only while callers keep CurrentScreen in step with the
        /// child control actually in use.
        /// </summary>
        private bool CheckIsRestoreInProgress()
        {
            // The mapping follows the code: DataRestore goes to exchBrickControl1, ShadowRestore
            // to sharePointControl1 and SystemImageRestore to systemStateControl1. The remaining
            // cases go to the control named after their screen.
            switch (CurrentScreen)
            {
                case AdvanceScreen.SqlRestore:
                    return sqlServerControl.IsRestoreInProgress;

                case AdvanceScreen.ExchangeRestore:
                    return exchangeServerControl.IsRestoreInProgress;

                case AdvanceScreen.OracleRestore:
                    return oracleServerControl1.IsRestoreInProgress;

                case AdvanceScreen.DataRestore:
                    return exchBrickControl1.IsRestoreInProgress;

                case AdvanceScreen.ShadowRestore:
                    return sharePointControl1.IsRestoreInProgress;

                case AdvanceScreen.SystemImageRestore:
                    return systemStateControl1.IsRestoreInProgress;

                case AdvanceScreen.HyperVRestore:
                    return hyperVControl1.IsRestoreInProgress;

                case AdvanceScreen.VmwareRestore:
                    return vMwareControl1.IsRestoreInProgress;

                case AdvanceScreen.Office365Restore:
                    return office365Control1.IsRestoreInProgress;

                // Office365Backup queries the same Microsoft 365 control flag as Office365Restore.
                case AdvanceScreen.Office365Backup:
                    return office365Control1.IsRestoreInProgress;
            }

            // Reached for AdvanceHome and for any other screen with no case above, so those
            // screens always report that no restore is in progress.
            return false;
        }

    }
}
