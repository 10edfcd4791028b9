/*
 * Drives the main window, Main_UI, through start-up, tab navigation, backup-set editing, trash,
 * restore tree and sign-in requests, calling private members by reflection. OpenMainWindow
 * reproduces program start with no saved login, and KeepQuiet stops the window from raising its
 * service-stopped warning or reacting after disposal. AnswerEachBox and the per-test WinForms
 * timers act as the user on dialogs: they tick on the message loop while a handler blocks. WaitFor
 * and PostedIVs let a test wait for asynchronous results or capture a posted request. Tests change
 * shared singletons and static Main_UI fields and put them back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Backup.Controls;
using Client.Forms;
using Client.Utility;
using IDComponent.AppResource;
using IDComponent.TCP;
using IDComponent.Utility;
using Newtonsoft.Json.Linq;
using Tests.UserControls;
using UserControls;
using Xunit;

namespace Tests.Client
{
    /// <summary>
    /// Most tests open their own window with a new unowned Mutex and hide it before the using block
    /// disposes it.
    /// </summary>
    public class MainUITests
    {
        /// <summary>Start-up as Program.Main does it, with no successful login recorded (StatusKey not "1").</summary>
        private static Main_UI OpenMainWindow(Mutex mutex)
        {
            ResourceDictionary.Resources.LoadResources(4);
            Util.SetCurrentProfileUser(Util.GetCurrentProfilename());
            // A new process starts signed out, whatever the tests before this one signed in.
            UserDetails.GetUserDetailsObj().ResetUserDetails();
            UIThread.OfThisTest();
            GlobalOperation global = new GlobalOperation();
            // Any value other than "1" means no saved login; writing "0" explicitly keeps a "1"
            // left by an earlier run from carrying over.
            new Util(global.sLogPath, global.sEXEPath).WriteUserProfile(global.sLogPath + ResourceDictionary.Resources.GetResource("IBCOMMON") + "\\",
                ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI"), ResourceDictionary.Resources.GetResource("ELMERAIDRIVE"), "StatusKey", "0");
            // The caller owns the mutex and disposes it after the window, since both sit in the
            // caller's using blocks.
            Main_UI main = new Main_UI(string.Empty, mutex);
            // Called before Show, so the warning flag is already set by the time the window starts
            // running.
            KeepQuiet(main);
            main.Show();
            // One message-loop pass lets work queued by Show, such as painting and posted start-up
            // messages, run before the test inspects the window.
            Application.DoEvents();
            return main;
        }

        /// <summary>
        /// The service-stopped warning is a modal box opened from the poll timer's thread: a window of these tests never
        /// shows it. A closed window stays subscribed to this process's channel, where each reconnect would arm the warning
        /// again and each Server-tab answer restarts its timer, so once closed it neither polls nor takes reconnects.
        /// </summary>
        internal static void KeepQuiet(Main_UI main)
        {
            typeof(Main_UI).GetField("bIsSvcStopWarningShown", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(main, true);
            // Unsubscribing waits until disposal, so the window keeps its normal behaviour while
            // its own test runs.
            main.Disposed += (sender, e) =>
            {
                // A delegate built from the same target and private method compares equal to the
                // one the window added, so -= removes that exact handler.
                TCPClientWrapper.Instance.clientConnected -= (EventHandler<EventArgs>)Delegate.CreateDelegate(typeof(EventHandler<EventArgs>), main, "client_clientConnected");
                // The System.Timers.Timer raises Elapsed on a pool thread; removing the handler
                // stops the polling even if the timer keeps running.
                Field<System.Timers.Timer>(main, "servicetestertimer").Elapsed -= (System.Timers.ElapsedEventHandler)Delegate.CreateDelegate(typeof(System.Timers.ElapsedEventHandler), main, "servicetestertimer_Elapsed");
            };
        }

        /// <summary>
        /// Looks up a private instance field declared on the owner's runtime type; private fields
        /// of base classes are not found, a wrong name throws NullReferenceException and a wrong T
        /// throws InvalidCastException.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>The user answers each box the window opens with the named button.</summary>
        internal static System.Windows.Forms.Timer AnswerEachBox(string button, Action answered)
        {
            // A WinForms timer ticks on this thread's message loop, which keeps pumping inside a
            // modal box, so it can press the button while the code that opened the box is still
            // blocked; 100 ms between checks.
            System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 100 };
            user.Tick += delegate
            {
                // LastOrDefault takes the most recently opened visible box; hidden boxes still in
                // OpenForms are skipped.
                MessageBoxForm box = Application.OpenForms.OfType<MessageBoxForm>().LastOrDefault(form => form.Visible);
                if (box != null)
                {
                    // answered runs before the click, so a flag it sets is already true when the
                    // blocking call returns; Single throws unless exactly one control of that name
                    // exists.
                    answered();
                    ((Button)box.Controls.Find(button, true).Single()).PerformClick();
                }
            };
            user.Start();
            // The caller owns the timer; disposing it at the end of a using block stops the
            // answering.
            return user;
        }

        /// <summary>
        /// Gives up silently after 30 seconds even if the condition still fails, so each caller
        /// asserts the condition itself afterwards; at 20 ms per pass that is at most about 1500
        /// checks, each after a DoEvents so handlers posted to this thread keep running.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(30))
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>The IVs (first 16 bytes) of the user name and the password that a call posts to the account server as JSON.</summary>
        private static byte[][] PostedIVs(Action call)
        {
            using (HttpListener server = new HttpListener())
            {
                // HttpListener prefixes must end in '/'; the address is the TomcatServerName
                // resource, the server the posting code sends to.
                server.Prefixes.Add(ResourceDictionary.Resources.GetResource("TomcatServerName") + "/");
                server.Start();
                string body = null;
                // Only the first request is taken; the continuation stores its body and closes the
                // response so the call under test can return.
                server.GetContextAsync().ContinueWith(context => { body = new StreamReader(context.Result.Request.InputStream).ReadToEnd(); context.Result.Response.Close(); });
                call();
                JObject fields = JObject.Parse(body);
                // Each field holds Base64 text; the first 16 decoded bytes are returned in the
                // order username, password, so callers compare element 0 with element 1.
                return new[] { "username", "password" }.Select(name => Convert.FromBase64String((string)fields[name]).Take(16).ToArray()).ToArray();
            }
        }

        /// <summary>
        /// Single fails unless exactly one Login form is visible; that form, not the main window,
        /// must carry the "Login" type and show its login panel.
        /// </summary>
        [Fact]
        public void MainWindowShowsTheLoginPanelWhenNoLoginIsSaved()
        {
            using (Mutex mutex = new Mutex(false))
            using (Main_UI main = OpenMainWindow(mutex))
            {
                Login login = Application.OpenForms.OfType<Login>().Single(form => form.Visible);
                Panel loginPanel = (Panel)typeof(Login).GetField("panel_Login_Lgn", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(login);
                Assert.Equal("Login", login.g_strWindowType);
                Assert.True(loginPanel.Visible);
                // Both windows are hidden before the using blocks end; the Login form itself is
                // not disposed here.
                login.Hide();
                main.Hide();
            }
        }

        [Fact]
        public void BeforeSignInTheMenuReturnsToBackupAndAfterSignInItOpensThePage()
        {
            using (Mutex mutex = new Mutex(false))
            using (Main_UI main = OpenMainWindow(mutex))
            {
                TabControl menu = Field<TabControl>(main, "tab_MainTabCntrl");
                TabPage backup = Field<TabPage>(main, "Backuptabpage");
                TabPage restore = Field<TabPage>(main, "Restoretabpage");
                try
                {
                    // Choosing Restore while signed out should snap back to Backup; WaitFor gives
                    // the window's handlers time to switch.
                    menu.SelectedTab = restore;
                    WaitFor(() => menu.SelectedTab == backup);
                    // One more pass lets the page visibility follow the selection change before it
                    // is checked.
                    Application.DoEvents();
                    Assert.Same(backup, menu.SelectedTab);
                    Assert.True(backup.Visible);
                    Assert.False(restore.Visible);

                    // Sets the logged-in flag on the singleton directly instead of signing in;
                    // finally clears it again.
                    UserDetails.GetUserDetailsObj().bLogedin = true;
                    menu.SelectedTab = restore;
                    Application.DoEvents();
                    Assert.Same(restore, menu.SelectedTab);
                    Assert.True(restore.Visible);
                }
                finally
                {
                    UserDetails.GetUserDetailsObj().bLogedin = false;
                    main.Hide();
                }
            }
        }

        [Fact]
        public void TheBackupSetGridTakesAFolderAndAFileChosenInTheTreeAndWritesBothIntoTheSet()
        {
            // The grid's workers report back on the test's thread, as on the program's UI thread.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // A unique temp root holding a docs folder and a.txt; the whole tree is removed in
            // finally.
            string root = Path.Combine(Path.GetTempPath(), "gridset" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "docs"));
            File.WriteAllText(Path.Combine(root, "a.txt"), "a");
            // A folder as this system writes one, with its closing separator, and a file.
            string folder = Path.Combine(root, "docs") + Path.DirectorySeparatorChar;
            string file = Path.Combine(root, "a.txt");
            using (Mutex mutex = new Mutex(false))
            using (Main_UI main = OpenMainWindow(mutex))
            using (System.Windows.Forms.Timer user = new System.Windows.Forms.Timer { Interval = 100 })
            {
                // The set content is read back under this user name, so it is set on the singleton
                // and cleared afterwards.
                UserDetails.GetUserDetailsObj().sUsername = "gridtest";
                try
                {
                    BackupCntrl online = Field<BackupCntrl>(main, "OnlineBackupControl");
                    // A unique set name keeps this run's stored content apart from other runs.
                    online.BackupSetName = "GridSet" + Guid.NewGuid().ToString("N");
                    CustomDataGrid grid = Field<CustomDataGrid>(online, "cstmdtgdBkpSetContent");
                    // Starting from an empty grid means the count of two below comes only from
                    // this selection.
                    grid.Items.Clear();

                    // In the tree the user ticks the folder and the file, then presses OK.
                    user.Tick += delegate
                    {
                        LocalBackupForm tree = Application.OpenForms.OfType<LocalBackupForm>().FirstOrDefault(form => form.Visible);
                        if (tree != null)
                        {
                            // Stops first so a later tick cannot add the two paths again while the
                            // tree form is closing.
                            user.Stop();
                            tree.SelectedFiles.Add(folder);
                            tree.SelectedFiles.Add(file);
                            ((Control)tree.AcceptButton).Enabled = true;
                            // AcceptButton is enabled before the click because Button.PerformClick
                            // does nothing on a control that cannot be selected.
                            tree.AcceptButton.PerformClick();
                        }
                    };
                    user.Start();
                    // OnClick is protected, so reflection raises Click on the grid's inner
                    // DataGridView as a user's click would; the timer above then acts on the tree
                    // form once it is visible.
                    typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Field<DataGridView>(grid, "dataGridView1"), new object[] { EventArgs.Empty });

                    List<string> set = new List<string>();
                    Util util = new Util(new GlobalOperation().sAppPath, string.Empty);
                    // Both the stored set file and the grid's PathCollection must reach two
                    // entries; the list is cleared on each pass before ReadBackupSetContent fills
                    // it again by ref.
                    WaitFor(() => { set.Clear(); util.ReadBackupSetContent(online.BackupSetName, "gridtest", ref set); return set.Count == 2 && grid.PathCollection.Count == 2; });
                    // Both paths share the root, and ordinally "a.txt" sorts before "docs" because
                    // 'a' < 'd', so the file comes first; the folder keeps its trailing separator.
                    Assert.Equal(new[] { file, folder }, set.OrderBy(p => p, StringComparer.Ordinal).ToArray());
                    // Sorting PathCollection by the same ordinal key pairs the types with file
                    // then folder.
                    Assert.Equal(new[] { FileType.File, FileType.Folder }, grid.PathCollection.OrderBy(f => f.Path, StringComparer.Ordinal).Select(f => f.Type).ToArray());
                }
                finally
                {
                    UserDetails.GetUserDetailsObj().sUsername = string.Empty;
                    main.Hide();
                    Directory.Delete(root, true);
                }
            }
        }

        [Fact]
        public void AddingTheMissingDefaultSetStoresItUnderTheNameTheListShows()
        {
            // A unique user name gives this test its own stored set list.
            string user = "defset" + Guid.NewGuid().ToString("N");
            using (Mutex mutex = new Mutex(false))
            using (Main_UI main = OpenMainWindow(mutex))
            {
                UserDetails.GetUserDetailsObj().sUsername = user;
                try
                {
                    // The list lacks the default set, so the add button creates it.
                    BackupCntrl online = Field<BackupCntrl>(main, "OnlineBackupControl");
                    ComboBox sets = Field<ComboBox>(online, "cmbbox_BackupsetName");
                    sets.Items.Clear();
                    // pic_BkpsetAdd_Click is a private handler; null is passed as sender because
                    // no picture box click takes place.
                    typeof(BackupCntrl).GetMethod("pic_BkpsetAdd_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(online, new object[] { null, EventArgs.Empty });

                    List<string> stored = new List<string>();
                    // ReadXMLBackupset fills stored with the user's saved set names; exactly one
                    // must exist, equal to the text the combo box now shows.
                    new Util(new GlobalOperation().sAppPath, string.Empty).ReadXMLBackupset(user, ref stored);
                    Assert.Equal(new[] { sets.Text }, stored.ToArray());
                }
                finally
                {
                    UserDetails.GetUserDetailsObj().sUsername = string.Empty;
                    main.Hide();
                }
            }
        }

        [Fact]
        public void ASetWhoseNameHoldsABraceShowsItsItemsWhenChosen()
        {
            string user = "braceset" + Guid.NewGuid().ToString("N");
            string name = "Docs {home}";
            using (Mutex mutex = new Mutex(false))
            using (Main_UI main = OpenMainWindow(mutex))
            {
                UserDetails.GetUserDetailsObj().sUsername = user;
                try
                {
                    BackupCntrl online = Field<BackupCntrl>(main, "OnlineBackupControl");
                    // BackupCntrl keeps its own private userName, set to the same unique user as
                    // the singleton.
                    typeof(BackupCntrl).GetField("userName", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(online, user);
                    Util util = new Util(new GlobalOperation().sAppPath, string.Empty);
                    // The set's definition and its single content line are written to disk before
                    // the user picks the set.
                    util.WriteBackupSetXML(name, user, BackupSetType.Backup);
                    util.WriteBackupSetContent(name, user, "/home/docs/a.txt");

                    // The user picks the set in the list.
                    ComboBox sets = Field<ComboBox>(online, "cmbbox_BackupsetName");
                    // Items.Add returns the new item's index, so the same statement adds the name
                    // and selects it, raising the selection change.
                    sets.SelectedIndex = sets.Items.Add(name);
                    // The grid must list exactly the one stored path.
                    Assert.Equal(new[] { "/home/docs/a.txt" }, Field<CustomDataGrid>(online, "cstmdtgdBkpSetContent").Items.ToArray());
                }
                finally
                {
                    UserDetails.GetUserDetailsObj().sUsername = string.Empty;
                    main.Hide();
                }
            }
        }

        [Fact]
        public void APortableDriveWhoseRootIsOneOfSeveralEntriesOfTheBackupSetIsRefused()
        {
            using (Mutex mutex = new Mutex(false))
            using (Main_UI main = OpenMainWindow(mutex))
            {
                UserDetails.GetUserDetailsObj().sUsername = "dora";
                GlobalOperation global = new GlobalOperation();
                // The resource path uses backslashes, which are turned into this system's
                // separator so the folder can be created on any platform.
                string folder = (global.sAppPath + ResourceDictionary.Resources.GetResource("IBCOMMON") + "\\dora").Replace('\\', Path.DirectorySeparatorChar);
                Directory.CreateDirectory(folder);
                // Her backup set holds the root of drive E and a folder of drive C, one a line.
                File.WriteAllText(Path.Combine(folder, "BackSetData.txt"), "E:\\\r\nC:\\docs\\");
                ComboBox drives = Field<ComboBox>(main, "cmbbox_PortableDrive");
                try
                {
                    drives.Items.Clear();
                    // Index 1 selects drive E, whose root is one of the set's two entries, so
                    // IsDestPathValid must return false.
                    drives.Items.AddRange(new object[] { "D", "E" });
                    drives.SelectedIndex = 1;
                    Assert.False((bool)typeof(Main_UI).GetMethod("IsDestPathValid", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, null));
                }
                finally
                {
                    // Only the set file is removed; the user's folder is left in place.
                    File.Delete(Path.Combine(folder, "BackSetData.txt"));
                    UserDetails.GetUserDetailsObj().sUsername = string.Empty;
                    main.Hide();
                }
            }
        }

        [Fact]
        public void EmptyTrashHandsTheEngineTheWholeTrashEachTimeItIsPressed()
        {
            using (Mutex mutex = new Mutex(false))
            using (Main_UI main = OpenMainWindow(mutex))
            using (AnswerEachBox("btnYes", delegate { }))
            {
                GlobalOperation global = new GlobalOperation();
                // The engine's input file lives in the current user's IDTEMP folder below the app
                // path; separators are converted for this system.
                string input = (global.sAppPath + Util.CurrentUser(global.sLogPath) + "\\IDTEMP\\InputFile_EmptyTrash.txt").Replace('\\', Path.DirectorySeparatorChar);
                // A dedup account empties its trash through the remote tree; the user answers Yes.
                UtilDedup.Instance.IsDedupServer = true;
                try
                {
                    // Pressing twice checks that the second press again writes "/", the whole
                    // trash, rather than anything left from the first press.
                    for (int i = 0; i < 2; i++)
                    {
                        // Raises Click on the private btn_Empty_Trash through the protected
                        // OnClick; AnswerEachBox presses Yes on the confirmation.
                        typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Field<CustomButton>(main, "btn_Empty_Trash"), new object[] { EventArgs.Empty });
                        Assert.Equal("/", File.ReadAllText(input));
                    }
                }
                finally
                {
                    // Restores the shared dedup flag for later tests.
                    UtilDedup.Instance.IsDedupServer = false;
                    main.Hide();
                }
            }
        }

        [Fact]
        public void PutBackWithNothingTickedAfterAnEarlierPutBackStartsNoMove()
        {
            bool told = false;
            using (Mutex mutex = new Mutex(false))
            using (Main_UI main = OpenMainWindow(mutex))
            using (AnswerEachBox("btnOK", () => told = true))
            {
                GlobalOperation global = new GlobalOperation();
                // The local temp folder under the log path holds both the earlier put back's list
                // and the engine's argument file.
                string temp = Path.Combine(global.sLogPath, global.sLocalTemp).Replace('\\', Path.DirectorySeparatorChar);
                string engineArgs = Path.Combine(temp, "MTO_Args.txt");
                // An earlier put back left its list; now nothing is ticked in the search results and the user reads the message.
                Directory.CreateDirectory(temp);
                File.WriteAllText(Path.Combine(temp, "MTOFile.txt"), "/docs/a.txt");
                // Deleting the argument file first lets the last check tell whether this press
                // wrote a new one.
                File.Delete(engineArgs);
                typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Field<PictureBox>(main, "pic_TrashPutBack"), new object[] { EventArgs.Empty });
                // A box was answered, so the user was told; no argument file appeared, so no move
                // was started.
                Assert.True(told);
                Assert.False(File.Exists(engineArgs));
                main.Hide();
            }
        }

        [Fact]
        public void TheTrashViewOfAnAccountWhoseDatabaseIsNotOptimizedListsHerWholeTrash()
        {
            // The engine stand-in on a cloud data folder of the test's own: a non-dedup account, her database not optimized, with one file in her trash.
            string cloud = Path.Combine(Path.GetTempPath(), "trash_" + Guid.NewGuid().ToString("N"));
            // The trash folder sits under store, the account name, default, trash and a PC1 device
            // folder.
            string trash = Path.Combine(cloud, "store", "nora", "default", "trash", "PC1");
            Directory.CreateDirectory(trash);
            File.WriteAllText(Path.Combine(trash, "old.txt"), "old");
            // One pipe-separated account line for the test account, in the data folder that
            // CLOUD_DATA names below.
            File.WriteAllText(Path.Combine(cloud, "accounts.txt"), "nora@example.com|nora|Secret1|A|DEFAULT|NOT SET||0|1073741824|0\n");
            Environment.SetEnvironmentVariable("CLOUD_DATA", cloud);
            using (Mutex mutex = new Mutex(false))
            using (Main_UI main = OpenMainWindow(mutex))
            {
                // The engine stand-in lies beside the tests, not in the test host's folder.
                string exe = UserDetails.GetUserDetailsObj().sEXEPath;
                // The previous sEXEPath is saved above and restored in finally.
                UserDetails.GetUserDetailsObj().sEXEPath = AppDomain.CurrentDomain.BaseDirectory;
                UserDetails.GetUserDetailsObj().sUsername = "nora";
                UserDetails.GetUserDetailsObj().sPassword = "Secret1";
                UserDetails.GetUserDetailsObj().sPvtKey = "DEFAULTACCOUNT";
                try
                {
                    // The Backup page fills the search box with its placeholder after sign-in; then the user opens Trash.
                    typeof(Main_UI).GetMethod("UpdateUIComponents", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { "Backuptabpage" });
                    // pictureBox1_Click is the private handler that opens the Trash view; it runs
                    // after the Backup page set-up, in that order.
                    typeof(Main_UI).GetMethod("pictureBox1_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { null, EventArgs.Empty });
                    // The listed text is the trash-relative path, the PC1 device folder followed
                    // by the file name.
                    Assert.Equal(new[] { "/PC1/old.txt" }, Field<ListViewControl>(main, "listView_Search").m_ListViewControl.Items.Cast<ListViewItem>().Select(item => item.Text));
                }
                finally
                {
                    UserDetails.GetUserDetailsObj().sEXEPath = exe;
                    UserDetails.GetUserDetailsObj().ResetUserDetails();
                    main.Hide();
                }
            }
        }

        [Fact]
        public void TheRestoreTreeStaysOpenToTheUserOnceItsRootIsListed()
        {
            using (Mutex mutex = new Mutex(false))
            using (Main_UI main = OpenMainWindow(mutex))
            {
                // After sign-in the controls are enabled, then the tree gets its model, as GetDeviceListandInitialiseRemoteTreeAndGetLastIndex gives it.
                main.EnableControls(true);
                // The model is assigned after EnableControls(true), matching the sign-in order;
                // the tree must remain enabled afterwards.
                Field<global::TreeView.Controls.Tree.TreeViewAdv>(main, "_treeView_Remote").Model = new global::TreeView.Controls.Tree.SortedTreeModel(new FolderBrowserModel(0, "Remote"));
                Assert.True(main.TreeView_Remote.Enabled);
                // Controls are disabled again before the window is hidden.
                main.EnableControls(false);
                main.Hide();
            }
        }

        [Fact]
        public void ARefreshPressedWhileTheTreeIsStillListedLeavesTheNextRefreshFreeToListIt()
        {
            using (Mutex mutex = new Mutex(false))
            using (Main_UI main = OpenMainWindow(mutex))
            {
                // The tree lists this machine's folders, so no server is needed for its listing.
                global::TreeView.Controls.Tree.TreeViewAdv tree = Field<global::TreeView.Controls.Tree.TreeViewAdv>(main, "_treeView_Remote");
                // A "Local" FolderBrowserModel lists this machine's folders.
                tree.Model = new global::TreeView.Controls.Tree.SortedTreeModel(new FolderBrowserModel(0, "Local"));
                try
                {
                    // The user presses Refresh while a listing is still under way, and again once it is done.
                    Main_UI.m_OperComplete.IsAuthlistComplete = false;
                    main.RefreshTree(tree);
                    Main_UI.m_OperComplete.IsAuthlistComplete = true;
                    main.RefreshTree(tree);
                    // The first top-level node must have children, showing that the second Refresh
                    // did list the tree.
                    Assert.NotEmpty(tree.Root.Children[0].Children);
                }
                finally
                {
                    // The static flag is set back to true even if the test fails, so other tests
                    // are not held up.
                    Main_UI.m_OperComplete.IsAuthlistComplete = true;
                    main.Hide();
                }
            }
        }

        [Fact]
        public void TheRestorePageIsSetUpWhenARefreshIsPendingBeforeTheTreeIsListed()
        {
            using (Mutex mutex = new Mutex(false))
            using (Main_UI main = OpenMainWindow(mutex))
            {
                // A finished backup asks for a refresh while the restore tree has no top-level node yet; then the user opens Restore.
                Main_UI.m_bRefreshRemoteTree = true;
                try
                {
                    // UpdateRestoreTabPage is private and takes no arguments.
                    typeof(Main_UI).GetMethod("UpdateRestoreTabPage", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, null);
                    // The tree's refresh thread hands its work to this thread.
                    for (int pause = 0; pause < 50; pause++)
                    {
                        Application.DoEvents();
                        Thread.Sleep(20);
                    }
                    // The pending-refresh flag must have been consumed by the set-up.
                    Assert.False(Main_UI.m_bRefreshRemoteTree);
                    // The layout step must have placed splitContainer2 at Top 33.
                    Assert.Equal(33, Field<SplitContainer>(main, "splitContainer2").Top);
                }
                finally
                {
                    Main_UI.m_bRefreshRemoteTree = false;
                    main.Hide();
                }
            }
        }

        [Fact]
        public void ASignInToANonDedupAccountClearsTheDeviceThatAnEarlierDedupSignInLeftOnTheRestoreTree()
        {
            using (Mutex mutex = new Mutex(false))
            using (Main_UI main = OpenMainWindow(mutex))
            {
                // A dedup account signed in first; the second account's sign-in lists its tree anew.
                main.TreeView_Remote.m_treeViewAdv.DeviceID = "5c0b14b5z";
                main.TreeView_Remote.m_treeViewAdv.DiskID = "5c0b14b5z";
                UtilDedup.Instance.IsDedupServer = false;
                // InitializeRemoteTree is private and takes no arguments; with dedup off it must
                // clear both IDs.
                typeof(Main_UI).GetMethod("InitializeRemoteTree", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, null);
                Assert.Equal(string.Empty, main.TreeView_Remote.m_treeViewAdv.DeviceID);
                Assert.Equal(string.Empty, main.TreeView_Remote.m_treeViewAdv.DiskID);
                main.Hide();
            }
        }

        [Fact]
        public void AReindexThatTheEngineRefusesEnds()
        {
            // The engine stand-in lies beside the tests; her password was changed elsewhere, so it refuses the reindex.
            string cloud = Path.Combine(Path.GetTempPath(), "reindex_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(cloud);
            File.WriteAllText(Path.Combine(cloud, "accounts.txt"), "nora@example.com|nora|Secret1|A|DEFAULT|NOT SET||0|1073741824|0\n");
            Environment.SetEnvironmentVariable("CLOUD_DATA", cloud);
            using (Mutex mutex = new Mutex(false))
            using (Main_UI main = OpenMainWindow(mutex))
            {
                string exe = UserDetails.GetUserDetailsObj().sEXEPath;
                UserDetails.GetUserDetailsObj().sEXEPath = AppDomain.CurrentDomain.BaseDirectory;
                UserDetails.GetUserDetailsObj().sUsername = "nora";
                // Before1 does not match the Secret1 on the account line, which gives the refusal.
                UserDetails.GetUserDetailsObj().sPassword = "Before1";
                try
                {
                    // As the Re-index menu does: the rebuild runs on its own thread while the window waits for it.
                    Thread reindex = new Thread(() => new WriteLog().DBRecreation()) { IsBackground = true };
                    reindex.Start();
                    // The thread must end within WaitFor's 30 seconds; the assertion fails if it
                    // is still alive.
                    WaitFor(() => !reindex.IsAlive);
                    Assert.False(reindex.IsAlive);
                }
                finally
                {
                    UserDetails.GetUserDetailsObj().sEXEPath = exe;
                    UserDetails.GetUserDetailsObj().ResetUserDetails();
                    main.Hide();
                }
            }
        }

        [Fact]
        public void TheScheduledProgressWaitsForTheTrayWindowThatOpensAMomentLater()
        {
            bool told = false;
            using (Mutex mutex = new Mutex(false))
            using (Main_UI main = OpenMainWindow(mutex))
            using (Form tray = new Form { Text = UserDetails.strPrefWindow })
            using (System.Windows.Forms.Timer starting = new System.Windows.Forms.Timer { Interval = 300 })
            using (AnswerEachBox("btnOK", () => told = true))
            {
                // The tray opens its window a moment after the request; with no service here, the window answers that it is stopped.
                starting.Tick += delegate { starting.Stop(); tray.Show(); };
                starting.Start();
                // The timer starts first, so pnl_SchBackup_Progress finds no titled window at
                // first and must keep waiting for it.
                typeof(Main_UI).GetMethod("pnl_SchBackup_Progress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, null);
                // told is set only when a box was shown and answered before the call returned.
                Assert.True(told);
                main.Hide();
            }
        }

        [Fact]
        public void TheTrashViewOfANonDedupAccountAsksHerServerForHerTrash()
        {
            // Port 0 lets the system pick a free port; the port is read and the socket released so
            // the HttpListener can take it.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string server = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            using (Mutex mutex = new Mutex(false))
            using (Main_UI main = OpenMainWindow(mutex))
            using (HttpListener listener = new HttpListener())
            {
                // A non-dedup account whose database the engine reports as optimized opens her Trash view.
                listener.Prefixes.Add(server + "/");
                listener.Start();
                string asked = null;
                listener.GetContextAsync().ContinueWith(call => { asked = new StreamReader(call.Result.Request.InputStream).ReadToEnd(); call.Result.Response.Close(); });
                GlobalOperation global = new GlobalOperation();
                // QUOTASERVER in the user's server profile points at that local address.
                new Util(global.sLogPath, global.sEXEPath).WriteUserProfile(global.sAppPath + ResourceDictionary.Resources.GetResource("IBCOMMON") + "\\nora\\",
                    ResourceDictionary.Resources.GetResource("IBWINSERVERINI"), ResourceDictionary.Resources.GetResource("ELMERAIDRIVE"), "QUOTASERVER", server);
                UserDetails.GetUserDetailsObj().sUsername = "nora";
                // Static flags and the window's trash mode are set here and reset in finally.
                UserDetails.IsOptimizedDB = true;
                main.IsTrashSearch = true;
                try
                {
                    FolderBrowserModel model = new FolderBrowserModel(0, "Remote");
                    // The Remote model's root must have exactly one child, which is then listed as
                    // the trash node.
                    object trash = model.GetChildren(global::TreeView.Controls.Tree.TreePath.Empty).Cast<object>().Single();
                    // Listing that node's children sends the request the listener captures.
                    model.GetChildren(new global::TreeView.Controls.Tree.TreePath(new[] { trash }));
                    // The captured body must carry the trash parameter.
                    Assert.Contains("&trash=yes", asked);
                }
                finally
                {
                    main.IsTrashSearch = false;
                    UserDetails.IsOptimizedDB = false;
                    UserDetails.GetUserDetailsObj().sUsername = string.Empty;
                    main.Hide();
                }
            }
        }

        [Fact]
        public void TheTrustedIPCheckAtSignInEncryptsTheNameAndThePasswordEachUnderItsOwnIV()
        {
            using (Mutex mutex = new Mutex(false))
            using (Main_UI main = OpenMainWindow(mutex))
            {
                // IsWhiteListApi is private; it takes two empty strings, the name, the password
                // and null, and posts the JSON that PostedIVs parses.
                byte[][] ivs = PostedIVs(() => typeof(Main_UI).GetMethod("IsWhiteListApi", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, new object[] { string.Empty, string.Empty, "nora", "Secret123", null }));
                Assert.NotEqual(ivs[0], ivs[1]);
                main.Hide();
            }
        }

        [Fact]
        public void TheTrustThisComputerRequestEncryptsTheNameAndThePasswordEachUnderItsOwnIV()
        {
            // No window is opened here, so the test loads resources itself and puts the
            // credentials on the singleton.
            ResourceDictionary.Resources.LoadResources(4);
            UserDetails.GetUserDetailsObj().sUsername = "nora";
            UserDetails.GetUserDetailsObj().sPassword = "Secret123";
            try
            {
                using (Backup.Forms.TrustComputerWnd trust = new Backup.Forms.TrustComputerWnd())
                {
                    // SendOtp(false) posts the request that PostedIVs captures.
                    byte[][] ivs = PostedIVs(() => trust.SendOtp(false));
                    Assert.NotEqual(ivs[0], ivs[1]);
                }
            }
            finally
            {
                // Resets the singleton so later tests start signed out.
                UserDetails.GetUserDetailsObj().ResetUserDetails();
            }
        }
    }
}
