/*
 * Declares the three delegate types that child controls use to open the scheduler, refresh its
 * list of backup sets or switch views. It also reads the helper file names from the resource
 * dictionary once, when the type is first used. The designer fields for the home tiles and the
 * child controls follow. Each tile is a panel with a title, one or two description labels, and a
 * Backup and a Restore button. Hovering swaps the labels for the buttons, and a click hands off to
 * the matching child control.
 */
using System;
using System.Windows.Forms;

using IDComponent.AppResource;

namespace AdvanceBackup
{
    public partial class AdvancedBackup : UserControl
    {
        #region Delegates

        /// <summary>
        /// Raised by a child control when its backup set is saved and the scheduler should open on it.
        /// </summary>
        public delegate void LaunchScheduleHandler(ScheduleEventArgs e);

        /// <summary>
        /// Raised by a child control when the scheduler's list of backup sets has changed.
        /// </summary>
        public delegate void RefreshScheduleHandler();

        /// <summary>
        /// Raised when the view changes between the home tiles and a child control.
        /// </summary>
        public delegate void ScreenNavigationHandler(NavigationEventArgs e);

        #endregion Delegates

        #region Resource strings

        // File names of the helper programs each tile needs beside the application (CheckForAdvanceComponents).
        private static string IB_ID_SQLBACKUPEXE = ResourceDictionary.Resources.GetResource("IB_ID_SQLBACKUPEXE");
        /// <summary>
        /// CheckForAdvanceComponents requires this file together with SQLSrvBackup.dll and
        /// IB_ID_SQLBACKUPEXE before the SQL tile opens.
        /// </summary>
        private static string IB_ID_SQLDBLISTEXE = ResourceDictionary.Resources.GetResource("IB_ID_SQLDBLISTEXE");
        /// <summary>
        /// The SharePoint tile needs this file together with SharepointLib.dll.
        /// </summary>
        private static string IB_ID_SHAREPOINTEXE = ResourceDictionary.Resources.GetResource("IB_ID_SHAREPOINTEXE");
        /// <summary>
        /// All four Exchange helper names, from here through IB_ID_EXCHBKPEXE, must be present
        /// along with four DLLs. If any one is missing, the Exchange tile is blocked.
        /// </summary>
        private static string IB_ID_EXCHBKP64EXE = ResourceDictionary.Resources.GetResource("IB_ID_EXCHBKP64EXE");
        private static string IB_ID_EXCHBKP2010EXE = ResourceDictionary.Resources.GetResource("IB_ID_EXCHBKP2010EXE");
        private static string IB_ID_EXCHBKP2013EXE = ResourceDictionary.Resources.GetResource("IB_ID_EXCHBKP2013EXE");
        private static string IB_ID_EXCHBKPEXE = ResourceDictionary.Resources.GetResource("IB_ID_EXCHBKPEXE");
        /// <summary>
        /// The brick level tile checks this file and ELMERA_BRIVEDOR_REGEXE, after Redemption.dll,
        /// Interop.CDO.dll and Interop.CDOEXM.dll.
        /// </summary>
        private static string IB_ID_EXCHBRICKEXE = ResourceDictionary.Resources.GetResource("IB_ID_EXCHBRICKEXE");
        private static string ELMERA_BRIVEDOR_REGEXE = ResourceDictionary.Resources.GetResource("ELMERA_BRIVEDOR_REGEXE");
        /// <summary>
        /// This is the only file the system state tile checks.
        /// </summary>
        private static string IB_ID_SYSTEMBKPEXE = ResourceDictionary.Resources.GetResource("IB_ID_SYSTEMBKPEXE");

        #endregion Resource strings

        #region Designer fields

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// ShowControl hides this panel when a child control is shown. The brick level and system
        /// state handlers also set its Visible property to false themselves before raising
        /// Navigated.
        /// </summary>
        private UserControls.BufferedPanel pnlHomeScreen;
        private System.Windows.Forms.TableLayoutPanel tbl_AdvBkpPnls;
        /// <summary>
        /// A tile panel's Name must match its case in AllPanelsMouseOvr. The hover colour is (187,
        /// 209, 221), and DefaultPanelSettings restores the idle colour (217, 233, 242).
        /// </summary>
        private UserControls.BufferedPanel pnlOffice365;
        private System.Windows.Forms.Label lblOffice365Title;
        private System.Windows.Forms.Label lblOffice365Desc2;
        private System.Windows.Forms.Label lblOffice365Desc1;
        private UserControls.CustomButton btnOffice365Restore_AdvBkpfrm;
        private UserControls.CustomButton btnOffice365Backup_AdvBkpfrm;
        private UserControls.BufferedPanel pnlVMWare;
        private System.Windows.Forms.Label lblVMWareTitle;
        private System.Windows.Forms.Label lblVMWareDesc2;
        private System.Windows.Forms.Label lblVMWareDesc1;
        private UserControls.CustomButton btnVMWareRestore_AdvBkpfrm;
        private UserControls.CustomButton btnVMWareBackup_AdvBkpfrm;
        private UserControls.BufferedPanel pnlHyperV;
        private System.Windows.Forms.Label lblHyperVTitle;
        private System.Windows.Forms.Label lblHyperVDesc2;
        private System.Windows.Forms.Label lblHyperVDesc1;
        private UserControls.CustomButton btnHyperVRestore_AdvBkpfrm;
        private UserControls.CustomButton btnHyperVBackup_AdvBkpfrm;
        private UserControls.BufferedPanel pnlSysState;
        private System.Windows.Forms.Label lblSyaStateTitle;
        /// <summary>
        /// This is the system state tile's only description label. On hover it is hidden alone,
        /// unlike the pairs on the other tiles.
        /// </summary>
        private System.Windows.Forms.Label lblSysState;
        private UserControls.CustomButton btnSysStateRestore_AdvBkpfrm;
        private UserControls.CustomButton btnSysStateBackup_AdvBkpfrm;
        private UserControls.BufferedPanel pnlOracleServer;
        private System.Windows.Forms.Label lblOracleTitle;
        private System.Windows.Forms.Label lblOracleDesc2;
        private System.Windows.Forms.Label lblOracleDesc1;
        /// <summary>
        /// In the Oracle click handler, a sender equal to the backup button means backup. Any other
        /// sender, including this restore button, opens restore.
        /// </summary>
        private UserControls.CustomButton btnOraclekRestore_AdvBkpfrm;
        private UserControls.CustomButton btnOraclekBackup_AdvBkpfrm;
        private UserControls.BufferedPanel pnlSQLServer;
        private System.Windows.Forms.Label lblSQLTitle;
        private System.Windows.Forms.Label lblSQLDesc2;
        private System.Windows.Forms.Label lblSQLDesc1;
        private UserControls.CustomButton btnSQLRestore_AdvBkpfrm;
        private UserControls.CustomButton btnSQLBackup_AdvBkpfrm;
        private UserControls.BufferedPanel pnlExchBrick;
        private System.Windows.Forms.Label lblBrickTitle;
        private System.Windows.Forms.Label lblBrickDesc2;
        private System.Windows.Forms.Label lblBrickDesc1;
        private UserControls.CustomButton btnExchBrickRestore_AdvBkpfrm;
        private UserControls.CustomButton btnExchBrickBackup_AdvBkpfrm;
        private UserControls.BufferedPanel pnlExchServer;
        private System.Windows.Forms.Label lblExchTitle;
        private System.Windows.Forms.Label lblExchDesc2;
        private System.Windows.Forms.Label lblExchDesc1;
        private UserControls.CustomButton btnExchRestore_AdvBkpfrm;
        private UserControls.CustomButton btnExchBackup_AdvBkpfrm;
        private UserControls.BufferedPanel pnlSharePtServer;
        private System.Windows.Forms.Label lblSharePtTitle;
        private System.Windows.Forms.Label lblSharePtDesc2;
        private System.Windows.Forms.Label lblSharePtDesc1;
        private UserControls.CustomButton btnSharePtRestore_AdvBkpfrm;
        private UserControls.CustomButton btnSharePtBackup_AdvBkpfrm;
        /// <summary>
        /// Before Launch, each click handler gives its child control ApplicationDetails and
        /// subscribes to its events by removing each handler and then adding it again. Only the SQL
        /// control also gets StopServicePolling.
        /// </summary>
        private AdvanceBackup.SQLServer.SQLServerControl sqlServerControl;
        private AdvanceBackup.Oracle.OracleServerControl oracleServerControl1;
        private AdvanceBackup.Exchange.ExchangeServerControl exchangeServerControl;
        private AdvanceBackup.Exchange.ExchBrickControl exchBrickControl1;
        private AdvanceBackup.SharePoint.SharePointControl sharePointControl1;
        private AdvanceBackup.SystemState.SystemStateControl systemStateControl1;
        private AdvanceBackup.HyperV.HyperVControl hyperVControl1;
        private AdvanceBackup.VMWare.VMwareControl vMwareControl1;
        private AdvanceBackup.Office365.Office365Control office365Control1;

        #endregion Designer fields
    }
}
