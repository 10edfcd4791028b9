/*
 * Drives the SQL Server, Exchange and System State backup screens through reflection, as if their
 * login and listing steps had run and a button were clicked, then reads back through Util what was
 * saved. Each test instance gets its own temporary folder with a Backups subfolder as the
 * destination. AppDetails points the controls at that folder, and Dispose deletes it. SqlControl
 * builds a SQL Server screen with three databases listed and two checked. Get, Set and Invoke
 * reach private fields and handlers by name, so renaming one in the controls breaks these tests at
 * run time rather than at compile time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AdvanceBackup;
using AdvanceBackup.Exchange;
using AdvanceBackup.SQLServer;
using IDComponent.AppResource;
using IDComponent.Utility;
using UserControls;
using Xunit;

namespace Tests.AdvanceBackup
{
    /// <summary>
    /// The "Schedule" step of the SQL Server and Exchange screens: it saves the backup set in the
    /// files the service's monitor (005 AdvMonitor) reads and opens the scheduler on the set. The
    /// databases and the signed-in server stand where the login and listing steps left them.
    /// </summary>
    public class ServerBackupSetTests : IDisposable
    {
        private const string User = "john";
        /// <summary>
        /// A fresh GUID in "N" form (32 hex digits, no dashes) keeps repeated or parallel runs from
        /// sharing files.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string destination;
        private readonly AppDetails details;

        public ServerBackupSetTests()
        {
            destination = Path.Combine(folder, "Backups");
            Directory.CreateDirectory(destination);
            // AppDataPath ends in a backslash because the tests build folder paths under it by
            // plain concatenation, in the same way they build the common folder in the Exchange
            // test.
            details = new AppDetails { AppDataPath = folder + "\\", ExePath = AppDomain.CurrentDomain.BaseDirectory, UserName = User };
        }

        public void Dispose()
        {
            // The recursive delete removes the destination and everything Util wrote under the
            // folder. The machine INI values the Exchange test reads lie under Util.GetLocalPath()
            // and are not touched here.
            Directory.Delete(folder, true);
        }

        [Fact]
        public void SqlServerSetHoldsServerLoginAndCheckedDatabasesForTheMonitor()
        {
            SQLServerControl control = SqlControl();
            ScheduleEventArgs scheduled = null;
            // The captured args show whether the set was saved and the scheduler was asked for.
            // The Exchange 2007 test relies on this staying null when nothing is saved.
            control.LaunchSchedulerScreen += e => scheduled = e;

            // Invoke passes a null sender and empty EventArgs, so the handler runs without the
            // form being shown.
            Invoke(control, "btnSqlBkpSchNow_Click");

            // The expected name carries the server with its backslash written as "##":
            // HOST\SQLEXPRESS becomes HOST##SQLEXPRESS.
            Assert.Equal("SQLServerBackupSet(HOST##SQLEXPRESS)", scheduled.BackupSet);
            // False because SqlControl leaves only the online option checked.
            Assert.False(scheduled.IsLocalBackup);
            Util util = new Util(details.AppDataPath, details.ExePath);
            // The type is read back from the files kept for the user, so this shows the set was
            // recorded under that user and not only named.
            Assert.Equal(BackupSetType.SQLServer, util.GetBackupsetType(scheduled.BackupSet, User));
            // What AdvMonitor's SQL run reads back (GetSQLBackupsetContent), password decoded.
            Hashtable set = util.GetSQLBackupsetContent(User, scheduled.BackupSet);
            Assert.Equal("HOST\\SQLEXPRESS", set["Server"]);
            Assert.Equal("sa", set["Username"]);
            Assert.Equal("s3cret", set["Password"]);
            // LocalPath is the destination text box's value as typed.
            Assert.Equal(destination, set["LocalPath"]);
            // "diff" follows from rbDiff being checked and rbInc not.
            Assert.Equal("diff", set["BackupType"]);
            // Only checked items appear, in list order; archive is listed but unchecked, so it is
            // left out.
            Assert.Equal(new[] { "master", "sales" }, (string[])set["Databases"]);
        }

        [Fact]
        public void ReopenedSqlServerSetShowsItsDatabasesChecked()
        {
            // The first control saves the set. The second is built with master and sales checked,
            // so every check is cleared before the handler runs, and any check seen afterwards
            // must come from the saved set.
            Invoke(SqlControl(), "btnSqlBkpSchNow_Click");
            SQLServerControl reopened = SqlControl();
            ListView databases = Get<ListViewControl>(reopened, "lvwBkpDatabases").m_ListViewControl;
            databases.Items.Cast<ListViewItem>().ToList().ForEach(item => item.Checked = false);

            // The test relies on this handler putting the saved set's checks back on the list.
            Invoke(reopened, "rbOnlineBackup_CheckedChanged");

            Assert.Equal(new[] { "master", "sales" }, databases.CheckedItems.Cast<ListViewItem>().Select(item => item.Text));
        }

        [Fact]
        public void ExchangeSetListsCheckedDatabasesAndRecordsVersionAndDestinationForTheMonitor()
        {
            // The version field holds a long, and 2010 is set before the click so the list-based
            // store selection is used rather than the tree.
            ExchangeServerControl control = new ExchangeServerControl { ApplicationDetails = details };
            Set(control, "util", new Util(details.AppDataPath, details.ExePath));
            Set(control, "sExchangeVersion", 2010L);
            ListView databases = Get<ListViewControl>(control, "lvwExchBackup").m_ListViewControl;
            // ListView reports items in CheckedItems only while CheckBoxes is on.
            databases.CheckBoxes = true;
            databases.Items.Add("Mailbox Database 01").Checked = true;
            databases.Items.Add("Public Folder Database 01").Checked = true;
            Get<TextBox>(control, "txtTempLocation").Text = destination;
            // All three options are set explicitly, because which one is checked decides whether
            // the set is online, local or both.
            Get<RadioButton>(control, "rbOnlineBackup").Checked = true;
            Get<RadioButton>(control, "rbLocalBackup").Checked = false;
            Get<RadioButton>(control, "rbBothBackup").Checked = false;
            ScheduleEventArgs scheduled = null;
            control.LaunchSchedulerScreen += e => scheduled = e;

            Invoke(control, "btnExchBkpSchNow_Click");

            // The Exchange set has one fixed name from Constants, not a name built from the
            // server.
            Assert.Equal(Constants.EXCH_BKPSET, scheduled.BackupSet);
            Assert.Equal(BackupSetType.Exchange, new Util(details.AppDataPath, details.ExePath).GetBackupsetType(scheduled.BackupSet, User));
            // The list Exch_db.ExchangeDatabaseBackup backs up: names separated by char 8.
            Assert.Equal("Mailbox Database 01\bPublic Folder Database 01", File.ReadAllText(Path.Combine(folder, "IBCOMMON", "TmpExchangeBackupSet.txt")));
            // AdvMonitor sends 2010/2013 sets to Exch_db by the machine INI's ExchVersion.
            string common = Util.GetLocalPath() + ResourceDictionary.Resources.GetResource("IBCOMMON") + "\\";
            string ini = ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
            string section = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            // A second Util rooted at the local path reads the machine INI rather than the test
            // user's files.
            Util machine = new Util(Util.GetLocalPath(), details.ExePath);
            // Both start empty and are filled through ref by ReadUserProfile.
            string version = string.Empty, online = string.Empty;
            machine.ReadUserProfile(common, ini, section, "ExchVersion", ref version);
            machine.ReadUserProfile(common, ini, section, "APIEXCHANGE_ONLINE", ref online);
            Assert.Equal("2010", version);
            // APIEXCHANGE_ONLINE records the destination folder given for the online backup.
            Assert.Equal(destination, online);
        }

        [Fact]
        public void Exchange2007ScheduleWithNoStoreCheckedAsksForOneAndSavesNothing()
        {
            ExchangeServerControl control = new ExchangeServerControl { ApplicationDetails = details };
            Set(control, "util", new Util(details.AppDataPath, details.ExePath));
            // With 2007 the stores come from the tree. It gets one storage group holding one
            // database, neither checked.
            Set(control, "sExchangeVersion", 2007L);
            TreeNode group = Get<System.Windows.Forms.TreeView>(control, "tvExchange").Nodes.Add("SG", "First Storage Group");
            group.Nodes.Add("DB", "Mailbox Database");
            Get<TextBox>(control, "txtTempLocation").Text = destination;
            Get<RadioButton>(control, "rbOnlineBackup").Checked = true;
            Get<RadioButton>(control, "rbLocalBackup").Checked = false;
            Get<RadioButton>(control, "rbBothBackup").Checked = false;
            ScheduleEventArgs scheduled = null;
            control.LaunchSchedulerScreen += e => scheduled = e;
            bool asked = false;

            // The timer is disposed as soon as the click returns, so it only acts while the
            // handler runs.
            using (Timer user = Tests.Client.MainUITests.AnswerEachBox("btnOK", () => asked = true))
            {
                Invoke(control, "btnExchBkpSchNow_Click");
            }

            Assert.True(asked);
            // No scheduler event and no recorded set type: the click saved nothing.
            Assert.Null(scheduled);
            Assert.Null(new Util(details.AppDataPath, details.ExePath).GetBackupsetType(Constants.EXCH_BKPSET, User));
        }

        [Fact]
        public void DeletingTheSystemStateBothSetKeepsTheOnlineSet()
        {
            // Two system-state sets are written first: the plain name and the same name with
            // "[Both]" appended.
            Util util = new Util(details.AppDataPath, details.ExePath);
            util.WriteBackupSetXML(Constants.SYSST_BKPSET, User, BackupSetType.SYSTEMSTATE);
            util.WriteBackupSetXML(Constants.SYSST_BKPSET + "[Both]", User, BackupSetType.SYSTEMSTATE);
            global::AdvanceBackup.SystemState.SystemStateControl control = new global::AdvanceBackup.SystemState.SystemStateControl { ApplicationDetails = details };
            Get<RadioButton>(control, "rbOnlineBackup").Checked = false;
            Get<RadioButton>(control, "rbLocalBackup").Checked = false;
            // With Both checked, the delete handler works on the "[Both]" set.
            Get<RadioButton>(control, "rbBothBackup").Checked = true;

            using (Timer user = Tests.Client.MainUITests.AnswerEachBox("btnYes", () => { }))
            {
                Invoke(control, "btnDeleteBkpset_Click");
            }

            List<string> sets = new List<string>();
            util.ReadXMLBackupset(User, ref sets, -1);
            // Only the plain set may remain after the delete.
            Assert.Equal(new[] { Constants.SYSST_BKPSET }, sets);
        }

        /// <summary>The SQL Server screen signed in to HOST\SQLEXPRESS, master and sales of its three databases checked.</summary>
        private SQLServerControl SqlControl()
        {
            // The server, user name and password fields are filled as the login step would leave
            // them.
            SQLServerControl control = new SQLServerControl { ApplicationDetails = details };
            Set(control, "util", new Util(details.AppDataPath, details.ExePath));
            Set(control, "m_strServerName", "HOST\\SQLEXPRESS");
            Set(control, "m_strUserName", "sa");
            Set(control, "m_strPassword", "s3cret");
            ListView databases = Get<ListViewControl>(control, "lvwBkpDatabases").m_ListViewControl;
            databases.CheckBoxes = true;
            databases.Items.AddRange(new[] { new ListViewItem("master"), new ListViewItem("sales"), new ListViewItem("archive") });
            // The chained assignment checks the first two items and leaves archive unchecked.
            databases.Items[0].Checked = databases.Items[1].Checked = true;
            control.txtBackupDest.Text = destination;
            Get<RadioButton>(control, "rbOnlineBkp").Checked = true;
            Get<RadioButton>(control, "rbLocalBkp").Checked = false;
            Get<RadioButton>(control, "rbBothBackup").Checked = false;
            Get<RadioButton>(control, "rbDiff").Checked = true;
            Get<RadioButton>(control, "rbInc").Checked = false;
            return control;
        }

        private static T Get<T>(object target, string name)
        {
            // GetField with Instance and NonPublic looks only at non-public instance fields of the
            // runtime type. A wrong name yields null, and the GetValue call then throws
            // NullReferenceException.
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        private static void Set(object target, string name, object value)
        {
            target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
        }

        private static void Invoke(object target, string name)
        {
            // GetMethod by name throws AmbiguousMatchException if the handler is overloaded. Every
            // handler is called with a null sender and EventArgs.Empty.
            target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, new object[] { null, EventArgs.Empty });
        }
    }
}
