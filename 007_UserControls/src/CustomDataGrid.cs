/*
 * Shows a backup set's paths in a grid and keeps a list of FileDetails rows (pathcollection) in
 * step with a bound ExtendedList of path strings (_items). Assigning Items subscribes to the
 * list's change events and loads rows for it. Range adds and range removes run on two dedicated
 * BackgroundWorkers, and their completion handlers raise change events and start size work; single
 * adds and removes are handled inline on the calling thread. Each CalculateSize call starts a new
 * worker that fills in row sizes. When the last active worker finishes, the total is rebuilt from
 * the rows' formatted size texts and reported through BackupSetSizeChanged. Drag-drop, paste,
 * delete and context-menu handlers edit Items, and per-type lock flags block key presses, drops
 * and menu edits.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Threading;
using System.Linq;
using IDComponent.Utility;
using UserControls.Utility;
using System.Text;
using IDComponent.MFTEnumeration;
using System.IO;
using UserControls.Properties;
using IDComponent.AppResource;
using IDComponent.Localization;


namespace UserControls
{
    public partial class CustomDataGrid : UserControl
    {
        #region Member Variables
        /// <summary>
        /// True only while LoadItems is adding new rows; SortAccFileType starts its per-type size
        /// workers only while this is set.
        /// </summary>
        private bool onload = false;
        /// <summary>
        /// On a dedup server, setting this to true makes CalculateSize start nothing; when not on a
        /// dedup server the flag has no effect on CalculateSize.
        /// </summary>
        private bool isSizeCalculationStopped = false;
        /// <summary>
        /// Running total in bytes. CalculateBackupsetSize rebuilds it from the rows' Size texts,
        /// ReCalcBackSetSize subtracts one row from it, and HidePnlBckUpSetSize resets it to zero.
        /// </summary>
        private long EstBackupSetSize = 0;
        /// <summary>
        /// Set just after the add or remove worker is started, and cleared by that worker's
        /// completion handler only when the other list worker is idle.
        /// </summary>
        private bool _Isbusy = false;
        private string FilePath = Application.StartupPath + "\\path.txt";
        /// <summary>
        /// When true, WorkerCompleted reports RefreshBoth with an emptied change list, and
        /// RemoveComplete raises neither ItemsChanged nor BackupSetGridChanged.
        /// </summary>
        private bool isItemAddedAndRemoved = false;

        /// <summary>
        /// PasteItem_Click sets this to true when the pasted paths went to the separate
        /// mapped-drive backup set rather than into this grid, and to false when they were added
        /// here.
        /// </summary>
        private bool isMappedDrivePasted = false;

        public bool IsItemAddedAndRemoved
        {

            set { isItemAddedAndRemoved = value; }
        }


        public bool IsMappedDrivePasted
        {
            get
            {
                return isMappedDrivePasted;
            }
            set { isMappedDrivePasted = value; }
        }

        private List<string> splpaths = new List<string>();
        /// <summary>
        /// When this holds entries at the end of a size pass, LoadFileSizeDateItems raises
        /// PermissionDeniedBackupSetAdded with it.
        /// </summary>
        private List<string> permissionDeniedFolderPaths = new List<string>();
        /// <summary>
        /// Row objects shown by the grid, kept ordered as drives, then folders, then files by
        /// SortAccFileType. Several methods replace this list with a new instance, so each of them
        /// rebinds the grid afterwards.
        /// </summary>
        private List<FileDetails> pathcollection = new List<FileDetails>();
        /// <summary>
        /// Size workers started by CalculateSize. A worker leaves this list when it sees a
        /// cancellation or when its completion handler runs; the total is computed only when no
        /// listed worker is still busy without a pending cancel.
        /// </summary>
        private List<BackgroundWorker> bck_wrkers = new List<BackgroundWorker>();
        /// <summary>
        /// Paths added or removed by the latest operation, handed to BackupSetGridChanged. It is
        /// created in the constructor, and the handlers clear or replace it.
        /// </summary>
        private List<string> modifiedBkpSetItems;

        /// <summary>
        /// Handles range additions: AddToGrid runs on it and WorkerCompleted runs when it finishes.
        /// </summary>
        private BackgroundWorker _addworker = new BackgroundWorker();
        /// <summary>
        /// Handles range removals: RemoveFromGrid runs on it and RemoveComplete runs when it
        /// finishes.
        /// </summary>
        private BackgroundWorker _removeworker = new BackgroundWorker();

        public event EventHandler ItemsChanged;
        public event EventHandler<ArchiveCleanupEventArgs> ArchiveCleanupClicked;
        /// <summary>
        /// Raised after the add or remove worker finishes; the flag tells the handler whether the
        /// other list worker is still running.
        /// </summary>
        public event EventHandler<CompletedEventArgs> AllowChangeBackupSet;
        /// <summary>
        /// Carries a display text, such as a calculating message or a formatted total, together
        /// with the backup set name.
        /// </summary>
        public event EventHandler<BackupSetSizeChangedEventArgs> BackupSetSizeChanged;
        public event EventHandler ItemsChanging;
        public event EventHandler ItemsRemoveComplete;
        public event EventHandler DataGridClicked;
        public EventHandler<MouseEventArgs> DataGridMouseDown;
        /// <summary>
        /// Carries the paths affected by an edit and whether they were added, removed or need a
        /// full refresh.
        /// </summary>
        public event EventHandler<BackupSetGridChangedEventArgs> BackupSetGridChanged;
        public event EventHandler<PermissionDeniedBackupSetAddedEventArgs> PermissionDeniedBackupSetAdded;
        public event EventHandler<ItemDragDroppedEventArgs> ItemDragDropped;
        private bool m_showGridHeaders;
        private ExtendedList<string> _items;
        /// <summary>
        /// Used for trace logging, UNC resolution of drive letters, removable-drive checks and
        /// AddToBackupSet.
        /// </summary>
        private IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(IDComponent.Utility.Util.GetLocalPath(), System.Windows.Forms.Application.StartupPath);

        /// <summary>
        /// Sort key and direction reused whenever rows are re-sorted after an edit. The header
        /// click stores the column's DataPropertyName here.
        /// </summary>
        string m_lastSortedColumn;
        SortOrder m_lastSortOrder;
        #endregion

        public string UserName
        {
            get { return sUserName; }
            set { sUserName = value; }
        }
        private string sUserName = string.Empty;

        public bool SizeCalculationStopped
        {
            get { return isSizeCalculationStopped; }
            set { isSizeCalculationStopped = value; }
        }

        private bool _isBkpSizeVisible;

        /// <summary>
        /// Chooses which lock flag applies, online or local, in the key, drop and menu handlers.
        /// </summary>
        public BackupSetType SelectedBackupSetType { get; set; }
        public string BACKUPSET_NAME
        {
            get {  return backupset_Name;  }
            set { backupset_Name = value; }
        }
        private string backupset_Name = string.Empty;
        /// <summary>
        /// Copied into CurrentBackupInformation, together with UserName and IsOnlineBackupRunning,
        /// before asking whether a backup is in progress.
        /// </summary>
        public BackupSetType BackupsetType { get; set; }
        public bool IsOnlineBackupRunning{get; set;}

        /// <summary>
        /// Exposes _Isbusy, which is true while a range add or range remove worker is in progress.
        /// </summary>
        public bool IsBusy
        {
            get {  return _Isbusy;  }
        set {  _Isbusy=value;}
        }

        public DataGridView DataGridView { get { return dataGridView1; } }
        public bool IsOnlineBackupSetLocked { get; set; }
        public bool IsLocalBackupSetLocked { get; set; }
        public bool IsMirrorPath { get; set; }

        /// <summary>
        /// Decides which dropped items are kept, where pasted paths are routed, and whether the
        /// archive cleanup item stays in the menu.
        /// </summary>
        public bool IsMappedDriveDataGrid { get; set;}

        /// <summary>
        /// Write-only. contextMenuStrip2_Opening recomputes this item's visibility each time the
        /// menu opens, so a value set here lasts only until then.
        /// </summary>
        public bool DisplayArchiveCleanup
        {
            set { MNUARCHIVECLEANUP.Visible = value; }
        }

        /// <summary>
        /// Returns the list instance current at call time; methods that replace pathcollection do
        /// not update a reference already handed out.
        /// </summary>
        public List<FileDetails> PathCollection
        {
            get { return pathcollection; }
        }

        #region Constructor

        /// <summary>
        /// Wires the grid handlers, turns off automatic columns, and sets the default sort to Path
        /// ascending. It fills the icon list before any row can ask for an image, then localizes
        /// the menu and the column headers.
        /// </summary>
        public CustomDataGrid()
        {
            InitializeComponent();
            this.Load += new EventHandler(CustomDataGrid_Load);
            dataGridView1.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(dataGridView1_ColumnHeaderMouseClick);
            dataGridView1.CellPainting += new DataGridViewCellPaintingEventHandler(dataGridView1_CellPainting);
            // The designer defines four columns bound by DataPropertyName; with automatic
            // generation on, binding a List<FileDetails> would add extra columns for its
            // properties.
            dataGridView1.AutoGenerateColumns = false;
            // Matches the DataPropertyName of the Path column, so the first rebinds sort by path.
            m_lastSortedColumn = "Path";
            m_lastSortOrder = SortOrder.Ascending;

            dataGridView1.DataError += new DataGridViewDataErrorEventHandler(dataGridView1_DataError);
            // With ShowBorder false the Load handler leaves the control's styling as the designer
            // set it, unless a caller assigns a border style first.
            this.DataGridBorderStyle = new CustomDataGridBorderStyle() { ShowBorder = false };


            // The order of the images added here fixes the indexes used by LoadItems and
            // PathCollectionHelper.
            FillImageList();
            InitializeBackgroundworkers();

            // Localization Code to change string into Localized version
            IDComponent.Localization.LocalizationResourceManager.Instance.ConfigureLocalizationLanguage();
            // The culture is switched before the localized header and menu texts are read, so they
            // come out in the user's chosen language.
            Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(IDComponent.Localization.LocalizationResourceManager.Instance.UserChosenLanguage);
            UserControls.Utility.LocalizationUtility.RenderContextMenuControls(contextMenuStrip1);
            Path.HeaderText = UserControls.Utility.LocalizationUtility.GetLocalizationString("MAINUI_LOCALTV_COLUMN_SELECTEDFILESFORBKP");
            Size_Col.HeaderText = UserControls.Utility.LocalizationUtility.GetLocalizationString("MAINUI_LOCALTV_COLUMN_SIZE");
            Date.HeaderText = UserControls.Utility.LocalizationUtility.GetLocalizationString("MAINUI_LOCALTV_COLUMN_DATEMODIFIED");
            modifiedBkpSetItems = new List<string>();
        }


        /// <summary>
        /// Having a handler here keeps the grid from showing its default data-error dialog; the
        /// error is only written to the trace.
        /// </summary>
        void dataGridView1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e != null)
            {
                objUtil.Write_Trace("dataGridView1_DataError:Exception" + e.Exception.Message + Environment.NewLine + e.Exception.StackTrace + Environment.NewLine + e.Exception.GetType().ToString());
            }
        }

        #endregion

        /// <summary>
        /// With a border requested, the control's own padding and back color show around the docked
        /// grid as the border.
        /// </summary>
        void CustomDataGrid_Load(object sender, EventArgs e)
        {
            if (this.DataGridBorderStyle != null && this.DataGridBorderStyle.ShowBorder)
            {
                this.BorderStyle = BorderStyle.None;
                this.Padding = DataGridBorderStyle.BorderThickness;
                this.BackColor = DataGridBorderStyle.BorderBrush;
            }

        }



        void dataGridView1_MouseDown(object sender, MouseEventArgs e)
        {

            if (DataGridMouseDown != null)
            {
                DataGridMouseDown(sender, e);
            }
        }


        /// <summary>
        /// When the set for the selected type is locked, SuppressKeyPress stops the key before the
        /// grid acts on it. Delete raises DataGridClicked with the key arguments, and the
        /// subscriber decides what to do; other keys pass through untouched.
        /// </summary>
        void dataGridView1_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if ((SelectedBackupSetType == BackupSetType.Online && IsOnlineBackupSetLocked) ||
                    (SelectedBackupSetType == BackupSetType.Local && IsLocalBackupSetLocked))
                {
                    e.SuppressKeyPress = true;
                    return;
                }

                if (e.KeyCode == Keys.Delete)
                {
                    if (DataGridClicked != null)
                    {
                        DataGridClicked(sender, e);
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in dataGridView1_KeyDown. Reason: " + ex.Message);
            }
        }

        /// <summary>
        /// The getter returns the stored value, not the grid's current ColumnHeadersVisible state.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(true)]
        public bool ShowGridHeaders
        {
            get { return m_showGridHeaders; }
            set
            {
                m_showGridHeaders = value;
                dataGridView1.ColumnHeadersVisible = value;
            }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public CustomDataGridBorderStyle DataGridBorderStyle { get; set; }

        #region Grid Adding Functions

        /// <summary>
        /// Runs on the _addworker thread. The argument is an object[] holding the incoming paths at
        /// index 0. It reports progress once at the start and then every 10,000 paths; for 25,000
        /// paths that gives reports at 0, 10,000 and 20,000. Rows are appended through
        /// PathCollectionHelper, the newly added paths are recorded, and BindToGrid marshals the
        /// rebinding to the UI thread. Exceptions are logged and swallowed, so WorkerCompleted
        /// still runs.
        /// </summary>
        private void AddToGrid(Object parameter, DoWorkEventArgs e)
        {
            try
            {
                BackgroundWorker w = parameter as BackgroundWorker;
                // ToList copies the incoming sequence, so the loop indexes a fixed list.
                List<string> items = ((e.Argument as object[])[0] as IEnumerable<string>).ToList();
                w.ReportProgress(0);

                int j = 0;
                // The snapshot is taken before any row is added, so the Except below yields only
                // the paths added now. PathCollectionHelper does not check for duplicates, so a
                // path already present gets a second row but is left out of the result.
                List<string> existingItems = new List<string>(pathcollection.Select(item => item.Path).ToList());

                for (int i = 0; i < items.Count(); i++)
                {
                    string item = items[i];
                    PathCollectionHelper(item);
                    j += 1;

                    if ((j % 10000) == 0)
                    {
                        w.ReportProgress(0);
                    }
                }

                this.modifiedBkpSetItems.Clear();
                // Holds the new paths in the order of pathcollection at this point;
                // WorkerCompleted passes them on as an Add change.
                this.modifiedBkpSetItems = pathcollection.Select(item => item.Path).ToList().Except(existingItems).ToList();
                this.BindToGrid();
                
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Exception in AddToGrid(): " + ex.ToString());

            }
        }

        /// <summary>
        /// Applies externally computed stats to the rows. Missing paths are marked first; then each
        /// stat is matched to a row by exact path. A folder path that no longer exists shows Folder
        /// Missing. Otherwise Size becomes the formatted byte count when the stat's Size parses as
        /// a long, or the stat text as it is, and the Date column shows the formatted Count. A stat
        /// path with no row raises an exception that ends the loop and is logged, so later stats
        /// are not applied.
        /// </summary>
        public void RefreshItems(Object sender, UpdateStatsToMainUIEventArgs e)
        {
            try
            {
                List<string> items = new List<string>(e.stats.Select(item => item.Path).ToList<string>());
                UpdatePathCollection();
                for (int i = 0; i < items.Count(); i++)
                {
                    if (pathcollection.Count > 0)
                    {
                        FileDetails file = pathcollection.Where(item => item.Path == items[i]).FirstOrDefault();
                        if ((file.Path.EndsWith("\\") || file.Path.EndsWith("/")) && !Directory.Exists(file.Path))
                        {
                            file.Date = "Folder Missing";
                            file.Size = "";
                        }
                        else
                        {
                            long size;
                            // A stat Size of "1536" is passed to FormatSize as 1536 bytes; text
                            // that does not parse is shown unchanged.
                            if (long.TryParse(e.stats[i].Size, out size))
                            {

                                file.Size = IDComponent.Utility.Util.FormatSize(size);
                            }
                            else
                            {
                                file.Size = e.stats[i].Size;
                            }
                            // The Date column is reused for the item count here.
                            file.Date = IDComponent.Utility.Util.FormatCount(e.stats[i].Count);
                        }
                    }
                }
                // The rows are edited in place; Refresh repaints them without rebinding.
                this.dataGridView1.SuspendLayout();
                this.dataGridView1.Refresh();
                this.dataGridView1.ResumeLayout();
            }
            catch (Exception ex)
            {

                objUtil.Write_Trace("Exception in RefreshItems()" + ex.ToString());
            }
        }

        /// <summary>
        /// Blanks every row's Size and Date. LoadFileSizeDateItems measures only rows whose Size is
        /// empty, so the next size pass recomputes all of them. The rows are then sorted by path,
        /// and the first row shows Scanning... as a placeholder. An empty list is left as it is.
        /// </summary>
        public void ClearPathCollection()
        {
            try
            {
                foreach (FileDetails file in pathcollection)
                {
                    file.Size = "";
                    file.Date = "";
                }
                if (pathcollection.Count > 0)
                {
                    SortAccFileType(SortOrder.Ascending, "Path");
                    pathcollection[0].Date = "Scanning...";
                }
            }
            catch (Exception ex)
            {

                objUtil.Write_Trace("Exception in ClearPathCollection()" + ex.ToString());
            }
        }

        /// <summary>
        /// Only marks rows whose path is gone; rows that still exist keep their values. A path
        /// ending in a separator is checked as a directory, so a drive root such as C:\ goes to
        /// Directory.Exists; any other path is checked as a file.
        /// </summary>
        public void UpdatePathCollection()
        {
            try
            {
                foreach (FileDetails file in pathcollection)
                {
                    if (file.Path.EndsWith("\\") || file.Path.EndsWith("/"))
                    {
                        if (!Directory.Exists(file.Path))
                        {
                            file.Date = "Folder Missing";
                            file.Size = "";
                        }

                    }
                    else
                    {
                        if (!File.Exists(file.Path))
                        {
                            file.Date = "File Missing";
                            file.Size = "";
                        }

                    }
                }
            }
            catch (Exception ex)
            {

                objUtil.Write_Trace("Exception in UpdatePathCollection()" + ex.ToString());
            }
        }


        /// <summary>
        /// Runs on the UI thread after AddToGrid. It reports the calculating message, then the grid
        /// change, then ItemsChanged. Next it settles the busy state from the remove worker, tells
        /// listeners whether changes may continue, and starts a size pass. The empty catch also
        /// swallows exceptions thrown by subscribers.
        /// </summary>
        void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            bool w_is_busy = false;

            try
            {
                if (BackupSetSizeChanged != null)
                {
                    BackupSetSizeChanged(this, new BackupSetSizeChangedEventArgs(UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_CALCULATING"), backupset_Name));
                }

                // Normally an Add of the paths AddToGrid recorded. When the caller flagged a
                // combined add and remove, RefreshBoth is sent with an empty list instead.
                BackupSetChangeType backupSetChangeType = BackupSetChangeType.Add;

                if (isItemAddedAndRemoved)
                {
                    backupSetChangeType = BackupSetChangeType.RefreshBoth;
                    this.modifiedBkpSetItems.Clear();
                }

                if (BackupSetGridChanged != null)
                {
                    BackupSetGridChanged(this, new BackupSetGridChangedEventArgs(this.modifiedBkpSetItems, backupSetChangeType));
                }

                if (ItemsChanged != null)
                {
                    ItemsChanged(this, new EventArgs());
                }



                // Scroll bars were hidden when the add worker started. They stay hidden and the
                // control stays busy while the remove worker is still running; its completion
                // handler restores them.
                if (_removeworker.IsBusy)
                {
                    w_is_busy = true;
                    _Isbusy = true;
                }
                else
                {
                    dataGridView1.ScrollBars = ScrollBars.Vertical;
                    _Isbusy = false;
                }
                if (AllowChangeBackupSet != null)
                {
                    AllowChangeBackupSet(this, new CompletedEventArgs(w_is_busy));
                }
                // Rows that already have a Size are skipped inside the worker, so this pass
                // measures only the new rows, and its completion updates the total.
                CalculateSize(pathcollection);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Mirror of WorkerCompleted for removals. A Remove change is sent only when RemoveFromGrid
        /// recorded at least one path, and it is passed as a copy because the field is cleared
        /// later. The completing size pass then brings the total down to the remaining rows.
        /// </summary>
        void RemoveComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            bool w_is_busy = false;
            try
            {
                if (!isItemAddedAndRemoved)
                {
                    if (ItemsChanged != null)
                    {
                        ItemsChanged(this, new EventArgs());
                    }

                    if (BackupSetGridChanged != null)
                    {
                        if (this.modifiedBkpSetItems != null && this.modifiedBkpSetItems.Count > 0)
                        {
                            BackupSetGridChanged(this, new BackupSetGridChangedEventArgs(new List<string>(this.modifiedBkpSetItems), BackupSetChangeType.Remove));
                        }
                    }
                }
                else
                {
                    this.modifiedBkpSetItems.Clear();
                }

                // If the add worker is still running, the control stays busy and the scroll bars
                // stay hidden until WorkerCompleted runs.
                if (_addworker.IsBusy)
                {
                    w_is_busy = true;
                    _Isbusy = true;
                }
                else
                {
                    dataGridView1.ScrollBars = ScrollBars.Vertical;
                    _Isbusy = false;
                }
                if (AllowChangeBackupSet != null)
                {
                    AllowChangeBackupSet(this, new CompletedEventArgs(w_is_busy));
                }
                CalculateSize(pathcollection);
            }
            catch
            {
            }
        }


        /// <summary>
        /// Called from worker threads. When off the UI thread it queues itself with BeginInvoke and
        /// returns at once, without waiting for the binding.
        /// </summary>
        private void BindToGrid()
        {
            try
            {
                if (dataGridView1.InvokeRequired)
                {
                    dataGridView1.BeginInvoke(new ItemRangeAddedDelegate(this.BindToGrid));
                }
                else
                {
                    if (pathcollection.Count > 0)
                    {
                        // The icon column starts hidden in the designer and is shown once there
                        // are rows.
                        dataGridView1.Columns[0].Visible = true;
                    }

                    // Binding an empty list first gives DataSource a different instance, so
                    // assigning pathcollection afterwards rebuilds the rows even when
                    // pathcollection was already bound.
                    dataGridView1.DataSource = new List<FileDetails>();
                    dataGridView1.DataSource = pathcollection;
                    this.dataGridView1.Refresh();
                    // Reorders pathcollection in place by the last sort the user chose.
                    SortAccFileType(m_lastSortOrder, m_lastSortedColumn);
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Exception in BindToGrid()" + ex.ToString());

            }
        }


        /// <summary>
        /// Cancels running size workers so they stop writing sizes while rows change. It then hides
        /// the scroll bars, raises ItemsChanging, and hands the paths to _addworker wrapped in an
        /// object[]. RunWorkerAsync throws InvalidOperationException if _addworker is still busy;
        /// the rethrow passes it to whoever changed the list.
        /// </summary>
        void _items_ItemRangeAdded(object sender, ListChangedEventArgs<string> e)
        {
            try
            {
                List<BackgroundWorker> busyworkers = bck_wrkers.Where(wrkr => wrkr.IsBusy).ToList();
                if (busyworkers.Count > 0)
                {
                    busyworkers.ForEach(delegate(BackgroundWorker wrkr)
                    {
                        // CancelAsync only sets CancellationPending; LoadFileSizeDateItems checks
                        // it before each row, so a worker stops after the row it is measuring.
                        wrkr.CancelAsync();
                        wrkr.Dispose();

                    });
                }
                dataGridView1.ScrollBars = ScrollBars.None;

                if (ItemsChanging != null)
                {
                    ItemsChanging(this, e);
                }


                _addworker.RunWorkerAsync(new object[] { e.collection });
                _Isbusy = true;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Icon indexes: 0 is a local drive, 1 a folder, 2 (Leaf) a file, 3 a network drive and 4 a
        /// CD drive.
        /// </summary>
        private void FillImageList()
        {
            imageList1.Images.Add(ImageHelper.MakeTransparent(Resources.idewin_ico_drive));
            imageList1.Images.Add(ImageHelper.MakeTransparent(Resources.Folder));
            imageList1.Images.Add(ImageHelper.MakeTransparent(Resources.Leaf));
            imageList1.Images.Add(ImageHelper.MakeTransparent(Resources.idewin_ico_netdrive));
            imageList1.Images.Add(ImageHelper.MakeTransparent(Resources.idewin_ico_cddrive));
        }

        /// <summary>
        /// Called once from the constructor, so each handler is attached exactly once. Only the add
        /// worker reports progress, and both workers accept cancellation.
        /// </summary>
        private void InitializeBackgroundworkers()
        {
            // Add List Worker
            _addworker.WorkerReportsProgress = true;
            _addworker.DoWork += new DoWorkEventHandler(AddToGrid);
            _addworker.WorkerSupportsCancellation = true;

            _addworker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(WorkerCompleted);
            _addworker.WorkerReportsProgress = true;
            _addworker.ProgressChanged += new ProgressChangedEventHandler(_addworker_ProgressChanged);
            // Remove List Worker
            _removeworker.DoWork += new DoWorkEventHandler(RemoveFromGrid);
            _removeworker.WorkerSupportsCancellation = true;

            _removeworker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(RemoveComplete);

        }
        #endregion


        #region Event Functions
        /// <summary>
        /// Attaches the five handlers to whichever list _items holds at the call. Code that
        /// replaces _items calls this again so the new list is observed.
        /// </summary>
        private void SubscribeForEvents()
        {
            if (_items != null)
            {
                _items.ItemAdded += new EventHandler<ListChangedEventArgs<string>>(_items_ItemAdded);
                _items.ItemRemoved += new EventHandler<ListChangedEventArgs<string>>(paths_ItemRemoved);
                _items.ItemRangeAdded += new EventHandler<ListChangedEventArgs<string>>(_items_ItemRangeAdded);
                _items.ItemRangeRemoved += new EventHandler<ListChangedEventArgs<string>>(_items_ItemRangeRemoved);
                _items.ItemsCleared += new EventHandler<EventArgs>(_items_ItemsCleared);
            }
        }

        /// <summary>
        /// Replaces the row list with a new empty one and binds it; the size panel and the total
        /// are left as they were.
        /// </summary>
        void _items_ItemsCleared(object sender, EventArgs e)
        {
            pathcollection.Clear();
            pathcollection = null;
            pathcollection = new List<FileDetails>();
            dataGridView1.DataSource = pathcollection;

        }

        /// <summary>
        /// Handles a single added path inline on the caller's thread: it appends the row, reapplies
        /// the last sort and raises ItemsChanged. It does not rebind the grid or start size work
        /// itself; the drop handler does both after its edits.
        /// </summary>
        void _items_ItemAdded(object sender, ListChangedEventArgs<string> e)
        {
            try
            {
                PathCollectionHelper(e.item);
                SortAccFileType(m_lastSortOrder, m_lastSortedColumn);
                if (ItemsChanged != null)
                {
                    ItemsChanged(this, new EventArgs());
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// The setter subscribes to the new list and then loads rows only for paths that have no
        /// row yet. Existing rows whose paths are absent from the new list are kept, so callers
        /// that need an exact match reset pathcollection first, as the refresh handler does.
        /// </summary>
        public ExtendedList<string> Items
        {
            get { return this._items; }
            set
            {
                this._items = value;
                this.SubscribeForEvents();
                this.LoadItems();

            }
        }

        /// <summary>
        /// Runs on the _removeworker thread. The join picks the rows whose Path equals one of the
        /// removed strings, and paths with no row are ignored. ItemsRemoveComplete is raised on
        /// this worker thread with the DoWorkEventArgs, so a subscriber that touches controls must
        /// marshal to the UI thread.
        /// </summary>
        private void RemoveFromGrid(Object sender, DoWorkEventArgs e)
        {
            IEnumerable<string> items = (e.Argument as object[])[0] as IEnumerable<string>;

            List<FileDetails> fileDetailsColl = pathcollection.Join(items, fd => fd.Path, strpath => strpath, (fd, strpath) => fd).ToList();
            this.modifiedBkpSetItems.Clear();
            this.modifiedBkpSetItems = fileDetailsColl.Select(item => item.Path).ToList();
            // pathcollection becomes a new list without the removed rows; BindToGrid then binds
            // that new instance.
            pathcollection = pathcollection.Except(fileDetailsColl).ToList();
            this.BindToGrid();

            if (ItemsRemoveComplete != null)
            {
                ItemsRemoveComplete(this, e);
            }
        }

        /// <summary>
        /// Same sequence as the range-add handler, but it raises ItemsChanging before hiding the
        /// scroll bars and gives the paths to _removeworker. A second range removal while the
        /// worker is busy throws from RunWorkerAsync, and the rethrow passes it on.
        /// </summary>
        void _items_ItemRangeRemoved(object sender, ListChangedEventArgs<string> e)
        {

            try
            {


                List<BackgroundWorker> busyworkers = bck_wrkers.Where(wrkr => wrkr.IsBusy).ToList();
                if (busyworkers.Count > 0)
                {
                    busyworkers.ForEach(delegate(BackgroundWorker wrkr)
                    {
                        wrkr.CancelAsync();
                        wrkr.Dispose();

                    });
                }
                if (ItemsChanging != null)
                {
                    ItemsChanging(this, e);
                }
                dataGridView1.ScrollBars = ScrollBars.None;
                _removeworker.RunWorkerAsync(new object[] { e.collection });
                _Isbusy = true;

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Also read by LoadItems, which shows the size panel after loading rows only when this is
        /// true.
        /// </summary>
        [Browsable(true)]
        public bool IsBkpSizeVisible
        {

            get { return this._isBkpSizeVisible; }
            set
            {
                this._isBkpSizeVisible = value;
                pnlbckupsetsz.Visible = value;

            }

        }

        /// <summary>
        /// Returns 0 for an empty list.
        /// </summary>
        double CalcTotal(List<double> sizes)
        {
            double tot_size = 0;
            sizes.ForEach(delegate(double size)
            {
                tot_size += size;
            });
            return tot_size;

        }
        /// <summary>
        /// Rebuilds the total from the rows' display texts rather than from measured bytes. For
        /// each unit it keeps the rows whose Size ends with that unit, cuts the text at its last
        /// space, parses the number, sums the numbers and converts the sum back to bytes with
        /// GetSizeinBytes. Rows showing a message or an empty Size match no unit and add nothing.
        /// For rows of "1.5 GB" and "2.5 GB", gbList is [1.5, 2.5] and their sum, 4, is converted
        /// back to bytes as a GB amount.
        /// </summary>
        public void CalculateBackupsetSize()
        {
            try
            {
                EstBackupSetSize = 0;
                List<double> gbList = pathcollection.Where(fd => !string.IsNullOrEmpty(fd.Size) && fd.Size.EndsWith("GB")).Cast<FileDetails>().Select(fd => (Convert.ToDouble(fd.Size.Remove(fd.Size.LastIndexOf(" "))))).ToList();
                List<double> tbList = pathcollection.Where(fd => !string.IsNullOrEmpty(fd.Size) && fd.Size.EndsWith("TB")).Cast<FileDetails>().Select(fd => (Convert.ToDouble(fd.Size.Remove(fd.Size.LastIndexOf(" "))))).ToList();
                List<double> kbList = pathcollection.Where(fd => !string.IsNullOrEmpty(fd.Size) && fd.Size.EndsWith("KB")).Cast<FileDetails>().Select(fd => (Convert.ToDouble(fd.Size.Remove(fd.Size.LastIndexOf(" "))))).ToList();
                List<double> mbList = pathcollection.Where(fd => !string.IsNullOrEmpty(fd.Size) && fd.Size.EndsWith("MB")).Cast<FileDetails>().Select(fd => (Convert.ToDouble(fd.Size.Remove(fd.Size.LastIndexOf(" "))))).ToList();
                // The leading space keeps "KB", "MB", "GB" and "TB" texts out of the byte list.
                List<double> bytesList = pathcollection.Where(fd => !string.IsNullOrEmpty(fd.Size) && fd.Size.EndsWith(" B")).Cast<FileDetails>().Select(fd => (Convert.ToDouble(fd.Size.Remove(fd.Size.LastIndexOf(" "))))).ToList();

                if (gbList != null && gbList.Count > 0)
                {
                    string sizestr = Convert.ToString(CalcTotal(gbList)) + " GB";
                    EstBackupSetSize += Util.GetSizeinBytes(sizestr);
                }
                if (tbList != null && tbList.Count > 0)
                {
                    string sizestr = Convert.ToString(CalcTotal(tbList)) + "TB";
                    EstBackupSetSize += Util.GetSizeinBytes(sizestr);
                }

                if (kbList != null && kbList.Count > 0)
                {
                    string sizestr = Convert.ToString(CalcTotal(kbList)) + "KB";
                    EstBackupSetSize += Util.GetSizeinBytes(sizestr);
                }
                if (mbList != null && mbList.Count > 0)
                {
                    string sizestr = Convert.ToString(CalcTotal(mbList)) + "MB";
                    EstBackupSetSize += Util.GetSizeinBytes(sizestr);
                }
                if (bytesList != null && bytesList.Count > 0)
                {
                    string sizestr = Convert.ToString(CalcTotal(bytesList)) + "B";
                    EstBackupSetSize += Util.GetSizeinBytes(sizestr);
                }

                // Reports the total formatted again from bytes, together with the set name.
                if (BackupSetSizeChanged != null)
                {
                    BackupSetSizeChanged(this, new BackupSetSizeChangedEventArgs(Util.FormatSize(EstBackupSetSize), this.backupset_Name));
                }


            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Called once the last row is gone. Off the UI thread it queues itself through the grid,
        /// which lives on the same thread as the panel. It hides the panel, zeroes the total,
        /// blanks the label and reports "0.0".
        /// </summary>
        private void HidePnlBckUpSetSize()
        {
            if (pnlbckupsetsz.InvokeRequired)
            {
                dataGridView1.BeginInvoke(new ChangeVisibilityDelegate(this.HidePnlBckUpSetSize));
                return;
            }

            pnlbckupsetsz.Visible = false;
            EstBackupSetSize = 0;
            lblBkpsetSizeValue.Text = " ";
            if (BackupSetSizeChanged != null)
            {
                BackupSetSizeChanged(this, new BackupSetSizeChangedEventArgs("0.0", this.backupset_Name));
            }
        }

        /// <summary>
        /// Removes only the first row whose Path matches exactly; a missing path changes nothing.
        /// Removing the last row hides the size panel.
        /// </summary>
        private void RemoveFromPathCollection(string item)
        {
            try
            {
                FileDetails filedetail = pathcollection.Cast<FileDetails>().Where(fileDetails => fileDetails.Path.Equals(item)).FirstOrDefault();
                if (pathcollection.Contains(filedetail))
                {
                    pathcollection.Remove(filedetail);
                    if (pathcollection.Count == 0)
                    {
                        HidePnlBckUpSetSize();
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Handles a single removed path: it cancels size workers, drops the row and starts a size
        /// pass whose completion brings the total down, then raises ItemsChanged.
        /// </summary>
        private void paths_ItemRemoved(object sender, ListChangedEventArgs<string> e)
        {
            try
            {
                List<BackgroundWorker> busyworkers = bck_wrkers.Where(wrkr => wrkr.IsBusy).ToList();
                if (busyworkers.Count > 0)
                {
                    busyworkers.ForEach(delegate(BackgroundWorker wrkr)
                    {
                        wrkr.CancelAsync();
                        wrkr.Dispose();

                    });
                }
                RemoveFromPathCollection(e.item);
                CalculateSize(pathcollection);
                if (ItemsChanged != null)
                {
                    ItemsChanged(this, new EventArgs());
                }
            }
            catch (UnauthorizedAccessException)
            {
                ReCalcBackSetSize(e.item);
                RemoveFromPathCollection(e.item);
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// Subtracts one row's size from the running total by converting its Size text back to
        /// bytes. The new total is reported only when no size worker is active; otherwise the
        /// completing worker reports a rebuilt total.
        /// </summary>
        private void ReCalcBackSetSize(string item)
        {
            try
            {
                FileDetails filedetail = pathcollection.Cast<FileDetails>().Where(filedetail1 => filedetail1.Path.Equals(item)).FirstOrDefault();
                if (filedetail != null)
                {
                    EstBackupSetSize -= Util.GetSizeinBytes(filedetail.Size);
                }

                List<BackgroundWorker> busyworkers = bck_wrkers.Where(wrkr => wrkr.IsBusy && !wrkr.CancellationPending).ToList();
                if (busyworkers.Count == 0)
                {
                    if (BackupSetSizeChanged != null)
                    {
                        BackupSetSizeChanged(this, new BackupSetSizeChangedEventArgs(Util.FormatSize(EstBackupSetSize), this.backupset_Name));
                    }
                }
            }
            catch
            {
                throw;
            }
        }


        #endregion


        #region Common

        /// <summary>
        /// Updates both size and date of FileDetails Object
        /// </summary>
        /// <param name="fd">Must not be null</param>
        private long GetFileSizeDate(FileDetails fd)
        {
            // Sets the chosen language on this worker thread as well, so the missing-path messages
            // below are localized.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(LocalizationResourceManager.Instance.UserChosenLanguage);
            long sz = 0;
            // FindClose in the finally block receives this invalid-handle value if FindFirstFile
            // is never reached.
            IntPtr handle = new IntPtr(-1);
            UtilDeclare.WIN32_FIND_DATA findData = new UtilDeclare.WIN32_FIND_DATA();
            try
            {
                string longpathprefix = "\\\\?\\";
                // For a folder path ending in a separator this is a pattern for its contents. For
                // a file path the pattern begins with the file's own name, and the find data from
                // this call supplies the size in the file branch below.
                string tempPath = fd.Path + "*.*" + '\0';

                if (tempPath.Length > 240)
                {
                    // Appending\\?\ to path, expands the max char of the path from 260 to 32,000. 
                    handle = UtilDeclare.FindFirstFile(longpathprefix + tempPath, ref findData);
                }
                else
                {
                    handle = UtilDeclare.FindFirstFile(tempPath, ref findData);
                }
                // Branches are tried in order: a relative path, a local drive root, a folder or
                // network-mapped drive, an existing file, and finally a missing file.
                if (!System.IO.Path.IsPathRooted(fd.Path))
                {
                    fd.Date = null;
                    fd.Size = "Invalid Path";
                }
                else if (fd.Type == FileType.Drive && !objUtil.GetUNCPath(fd.Path).StartsWith(@"\\"))
                {
                    if (Directory.Exists(fd.Path))
                    {
                        DriveInfo d = new DriveInfo(fd.Path);
                        // Used space rather than capacity: a drive with 500 GB total and 120 GB
                        // free shows 380 GB.
                        sz = d.TotalSize - d.TotalFreeSpace;
                        fd.Size = Util.FormatSize(sz);
                    }
                    else
                    {
                        fd.Size = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_DRIVE_MISSING");

                    }
                    fd.Date = null;
                }
                else if (fd.Type == FileType.Folder || (fd.Type == FileType.Drive && objUtil.GetUNCPath(fd.Path).StartsWith(@"\\")))
                {
                    if (new DirectoryInfo(fd.Path).Exists)
                    {
                        // Gets the size of the folder also where permission is denied for some files residing in that folder
                        long len = (long)Util.GetWSHFolderSize(fd.Path);
                        // A zero from the first method falls back to a walk of the directory with
                        // the *.* pattern.
                        if (len == 0)
                        {
                            len = Util.GetDirectorySize(fd.Path, "*.*", false);
                        }
                        
                        fd.Size = Util.FormatSize(len);
                        fd.Date = null;
                        sz = len;
                    }
                    else
                    {
                        if (fd.Type == FileType.Folder)
                        {
                            fd.Size = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_FOLDER_MISSING");
                        }
                        else
                        {
                            fd.Size = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_DRIVE_MISSING");
                        }
                        fd.Date = null;
                    }
                }
                else if (Util.FileExists_Long(fd.Path))
                {
                    try
                    {
                        fd.Date = null;// At the moment, we dont have a way to get the Date of the file more than 260 length  
                    }
                    catch (ArgumentOutOfRangeException)
                    {
                        fd.Date = null;
                    }

                    // Joins the two 32-bit halves: a high part of 1 and a low part of 5 give
                    // 4,294,967,301 bytes.
                    long fileSize = ((long)(findData.nFileSizeHigh) << 32) + findData.nFileSizeLow;
                    fd.Size = Util.FormatSize(fileSize);
                    sz = fileSize;
                }
                else
                {
                    fd.Size = UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_FILE_MISSING");
                    fd.Date = null;
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                UtilDeclare.FindClose(handle);
                findData.cAlternate = null;
                findData.cFileName = null;
            }
            // Returns the measured bytes, or 0 for relative, missing or unmeasured paths;
            // LoadFileSizeDateItems fills the rows through fd and does not use this value.
            return sz;
        }

        /// <summary>
        /// Gets BackgroundWorker worker object and the List<FileDetails> object and calls another function to update Size and date property of all FileDetails objects
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoadFileSizeDateItems(Object sender, DoWorkEventArgs e)
        {
            if (e.Argument == null)
            {
                e.Cancel = true;
            }

            BackgroundWorker w = sender as BackgroundWorker;
            List<FileDetails> collection = (e.Argument as object[])[0] as List<FileDetails>;
            int i = 0;

            int j = 0;
            // Progress rhythm: with fewer than 100 rows a report follows every row; with more than
            // 100 rows one follows every quarter. For 400 rows, len is 100 and reports come at
            // rows 100, 200, 300 and 400; with exactly 100 rows neither branch fires.
            int len = (collection.Count * 25) / 100;
            try
            {
                foreach (FileDetails file in collection)
                {
                    i += 1;
                    // Cancellation is checked before each row, so a cancelled worker leaves the
                    // remaining rows unmeasured.
                    if (w.CancellationPending)
                    {
                        e.Cancel = true;
                        bck_wrkers.Remove(w);
                        break;
                    }
                    // Rows that already have a Size, from an earlier pass or from RefreshItems,
                    // are kept as they are.
                    if (string.IsNullOrEmpty(file.Size))
                    {
                        GetFileSizeDate(file);
                    }
                    if (collection.Count < 100)
                    {
                        w.ReportProgress(0);
                    }
                    else if (i == (j + len) && collection.Count > 100)
                    {
                        j = i;
                        w.ReportProgress(0);
                    }
                }

                // Raised on the worker thread after the loop.
                if (permissionDeniedFolderPaths.Count > 0)
                {
                    if (PermissionDeniedBackupSetAdded != null)
                    {
                        PermissionDeniedBackupSetAdded(this, new PermissionDeniedBackupSetAddedEventArgs(permissionDeniedFolderPaths));
                    }
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// On a dedup server, work starts only when size calculation is not stopped and the set
        /// name lacks the default prefix; elsewhere it always starts. Each call adds another
        /// worker, so several can walk overlapping rows at once. The list is copied, so replacing
        /// or clearing pathcollection does not change what this worker walks. The rows are the same
        /// objects as in the grid, though, so sizes written by the worker show in the grid.
        /// </summary>
        private void CalculateSize(List<FileDetails> collection)
        {
            if ((isSizeCalculationStopped == false && !backupset_Name.StartsWith("Default BackupSet_")) || !UtilDedup.Instance.IsDedupServer)
            {
                BackgroundWorker _worker = new BackgroundWorker();
                _worker.WorkerReportsProgress = true;
                _worker.DoWork += new DoWorkEventHandler(LoadFileSizeDateItems);
                _worker.WorkerSupportsCancellation = true;
                _worker.ProgressChanged += new ProgressChangedEventHandler(_worker_ProgressChanged);
                _worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(_worker_RunWorkerCompleted);
                bck_wrkers.Add(_worker);
                _worker.RunWorkerAsync(new object[] { new List<FileDetails>(collection) });
                
            }
        }

        /// <summary>
        /// Repaints so that sizes filled in so far become visible.
        /// </summary>
        void _worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            try
            {
                dataGridView1.Refresh();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Passes the add worker's progress on as ItemsChanging, with the worker as sender.
        /// </summary>
        void _addworker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (ItemsChanging != null)
            {
                ItemsChanging(sender, e);
            }
        }
        /// <summary>
        /// Marshals to the UI thread if needed. It drops the finished worker, makes the bound rows
        /// re-read their values and repaints. Only when no other worker is still active without a
        /// pending cancel does it rebuild the total, show it and rebind.
        /// </summary>
        void _worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (dataGridView1.InvokeRequired)
            {
                dataGridView1.Invoke(new RunWorkerCompletedEventHandler(_worker_RunWorkerCompleted), new object[] { sender, e });                
                return;
            }
            bck_wrkers.Remove(sender as BackgroundWorker);
            CurrencyManager cm = (CurrencyManager)dataGridView1.BindingContext[pathcollection];
            if (cm != null)
            {
                cm.Refresh();
            }
            dataGridView1.Refresh();
            if (bck_wrkers.Any(wrkr => wrkr.IsBusy && !wrkr.CancellationPending) == false)
            {
                CalculateBackupsetSize();
                string lblsize = Util.FormatSize(EstBackupSetSize);
                lblBkpsetSizeValue.Text = lblsize;
                // Binding a new copy forces the grid to rebuild its rows. The grid then shows this
                // copy, so later changes to pathcollection appear only after another rebind.
                dataGridView1.DataSource = new List<FileDetails>(pathcollection);
            }
        }

        /// <summary>
        /// Sorts drives, folders and files separately with the same column and direction, then
        /// refills pathcollection in place in that group order, so the grouping holds whatever
        /// column is chosen. Ascending by Path, rows E:\, D:\b\ and C:\a\ become E:\, C:\a\, D:\b\.
        /// A row whose Type is none of these three is not put back.
        /// </summary>
        private void SortAccFileType(SortOrder sortorder, string sortcolumnstr)
        {
            try
            {
                List<FileDetails> drivecollection = pathcollection.Cast<FileDetails>().Where(filedetail => filedetail.Type == FileType.Drive).ToList();
                List<FileDetails> foldercollection = pathcollection.Cast<FileDetails>().Where(filedetail => filedetail.Type == FileType.Folder).ToList();
                List<FileDetails> filecollection = pathcollection.Cast<FileDetails>().Where(filedetail => filedetail.Type == FileType.File).ToList();

                pathcollection.Clear();
                drivecollection.Sort(new FileDetailsComparer(sortcolumnstr, sortorder));
                pathcollection.AddRange(drivecollection);
                foldercollection.Sort(new FileDetailsComparer(sortcolumnstr, sortorder));
                pathcollection.AddRange(foldercollection);
                filecollection.Sort(new FileDetailsComparer(sortcolumnstr, sortorder));
                pathcollection.AddRange(filecollection);


                // The label shows the calculating text after every sort; the size worker's
                // completion handler later replaces it with the total.
                lblBkpsetSizeValue.Text = UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_CALCULATING");

                // Only during LoadItems; each type list here is a fresh list, so each of the three
                // workers walks its own group of rows.
                if (onload)
                {
                    CalculateSize(filecollection);
                    CalculateSize(drivecollection);
                    CalculateSize(foldercollection);

                }

            }
            catch
            {
                throw;
            }
        }


        #endregion

        #region Items Functions

        /// <summary>
        /// Adds rows for paths in _items that have no row yet; it never removes rows. The icon and
        /// type come from the path's ending: ":\" marks a drive, shown with the network icon when
        /// its UNC form starts with \\. A trailing separator marks a folder, and anything else is a
        /// file. Unlike PathCollectionHelper, this path never uses the CD icon.
        /// </summary>
        private void LoadItems()
        {
            try
            {
                if (_items == null)
                    return;

                List<string> existingpaths = pathcollection.Join(_items, fd => fd.Path, strpath => strpath, (fd, strpath) => fd.Path).ToList();
                // Except yields distinct values, so a path listed twice in _items gets a single
                // row.
                ExtendedList<string> paths = new ExtendedList<string>(_items.Except(existingpaths).ToList());

                if (paths.Count > 0)
                {
                    // The flag is set while rows are added and sorted, which makes SortAccFileType
                    // start the size workers for the new rows.
                    onload = true;
                    foreach (string s in paths)
                    {
                        FileDetails file = new FileDetails();
                        file.Path = s;
                        if (file.Path.EndsWith(":\\"))
                        {
                            if (objUtil.GetUNCPath(file.Path).StartsWith(@"\\"))
                            {
                                file.Img = imageList1.Images[3];
                            }
                            else
                            {
                                file.Img = imageList1.Images[0];
                            }
                            file.Type = FileType.Drive;
                        }
                        else if (file.Path.EndsWith("\\") || file.Path.EndsWith("/"))
                        {
                            file.Img = imageList1.Images[1];
                            file.Type = FileType.Folder;
                        }
                        else
                        {

                            file.Img = imageList1.Images[2];
                            file.Type = FileType.File;
                        }
                        pathcollection.Add(file);
                    }

                    SortAccFileType(SortOrder.Ascending, "Path");

                    // An empty list is bound first so that binding pathcollection afterwards
                    // rebuilds the rows.
                    this.dataGridView1.DataSource = new List<FileDetails>();
                    this.dataGridView1.Refresh();

                    dataGridView1.DataSource = pathcollection;
                    if (pathcollection.Count > 0)
                    {
                        dataGridView1.Columns["Column1"].Visible = true;
                        if (IsBkpSizeVisible)
                        {
                            pnlbckupsetsz.Visible = true;
                        }
                    }


                    this.onload = false;
                }
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Removes every path containing item as a substring, item itself included. For "C:\Data\"
        /// this removes "C:\Data\", "C:\Data\a.txt" and "C:\Data\Sub\", but not "C:\Database\".
        /// _items is replaced by a new list built directly, so no ItemRemoved events fire for these
        /// paths. The new list is resubscribed so later Adds are observed. The grid is not rebound
        /// here.
        /// </summary>
        private void RemoveChildPaths(string item)
        {
            try
            {
                List<string> childpaths = _items.Cast<string>().Where(path => path.Contains(item)).ToList();
                ExtendedList<string> _paths = new ExtendedList<string>(_items.Except(childpaths).ToList());
                List<FileDetails> removedFileCollection = pathcollection.Cast<FileDetails>().Where(filedetail => filedetail.Path.Contains(item)).ToList();
                pathcollection = pathcollection.Except(removedFileCollection).ToList();


                _items = _paths;
                this.SubscribeForEvents();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Builds and appends one row without a duplicate check; AddToGrid calls it on the worker
        /// thread and _items_ItemAdded on the UI thread. For a drive root, DriveInfo picks the
        /// network, CD or plain drive icon.
        /// </summary>
        private void PathCollectionHelper(string item)
        {
            try
            {
                FileDetails file = new FileDetails();
                if (item.EndsWith(":\\"))
                {
                    file.Path = item;
                    file.Type = FileType.Drive;

                    DriveInfo di = new DriveInfo(item);
                    if (di.DriveType == DriveType.Network)
                    {
                        file.Img = imageList1.Images[3];
                    }
                    else if (di.DriveType == DriveType.CDRom)
                    {
                        file.Img = imageList1.Images[4];
                    }
                    else
                    {
                        file.Img = imageList1.Images[0];
                    }
                    
                }
                else if (item.EndsWith("\\") || item.EndsWith("/"))
                {
                    file.Path = item;
                    file.Type = FileType.Folder;
                    file.Img = imageList1.Images[1];
                }
                else
                {
                    file.Path = item;
                    file.Type = FileType.File;
                    file.Img = imageList1.Images[2];
                }

                pathcollection.Add(file);
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region Context Menu Functions
        /// <summary>
        /// Cancels the menu while a list worker is running, or when the grid is empty and the
        /// clipboard holds no paths. The items are still configured after a cancel. The lock for
        /// the selected set type is applied last, so it overrides every enable decided before it.
        /// </summary>
        void contextMenuStrip2_Opening(object sender, CancelEventArgs e)
        {
            if (_addworker.IsBusy || _removeworker.IsBusy)
            {
                e.Cancel = true;
            }
            // An empty grid can still open the menu when the clipboard holds paths, so that Paste
            // is offered.
            if (this.dataGridView1.Rows.Count == 0 && Util.CopyFromClipboard().Count <= 0)
            {
                e.Cancel = true;
            }

            if (this.dataGridView1.Rows.Count == 0)
            {
                mnu_RstsetAllItemsDelete.Visible = false;
                mnu_RstsetSelItemsDelete.Visible = false;
                this.MnuCopy.Visible = false;

            }

            else
            {
                mnu_RstsetAllItemsDelete.Visible = true;
                mnu_RstsetSelItemsDelete.Visible = true;
                MnuCopy.Visible = true;
            }
            if (pathcollection.Count > 0)
            {
                mnu_RstsetAllItemsDelete.Enabled = true;

            }
            else
            {
                mnu_RstsetAllItemsDelete.Enabled = false;
            }
            if (dataGridView1.SelectedRows != null && dataGridView1.SelectedRows.Count > 0)
            {
                mnu_RstsetSelItemsDelete.Enabled = true;
            }
            else
            {
                mnu_RstsetSelItemsDelete.Enabled = false;
            }
            if (dataGridView1.SelectedRows != null && dataGridView1.SelectedRows.Count > 0)
            {
                MnuCopy.Enabled = true;
            }
            else
            {
                MnuCopy.Enabled = false;
            }

            if (Util.CopyFromClipboard().Count > 0)
            {
                this.MnuPaste.Enabled = true;
            }
            else
            {
                this.MnuPaste.Enabled = false;
            }

            // The archive cleanup entry is shown only for a mirror path in an online set.
            MNUARCHIVECLEANUP.Visible = (IsMirrorPath && SelectedBackupSetType == BackupSetType.Online);

            // The designer does not place this item in contextMenuStrip2, so it is appended at the
            // end of the grid's menu here, and taken out again for the mapped-drive grid.
            if (!(IsMappedDriveDataGrid))
            {
                if (!(this.dataGridView1.ContextMenuStrip.Items.Contains(MNUARCHIVECLEANUP)))
                {
                    this.dataGridView1.ContextMenuStrip.Items.Add(MNUARCHIVECLEANUP);
                }
            }
            else
            {
                if (this.dataGridView1.ContextMenuStrip.Items.Contains(MNUARCHIVECLEANUP))
                {
                    this.dataGridView1.ContextMenuStrip.Items.Remove(MNUARCHIVECLEANUP);
                }
            }

            bool isLocked=false;
            if (SelectedBackupSetType == BackupSetType.Online)
            {
                isLocked = IsOnlineBackupSetLocked;
            }
            if (SelectedBackupSetType == BackupSetType.Local)
            {
                isLocked = IsLocalBackupSetLocked;
            }

            // Locked sets keep the items visible but disabled; unlocked sets keep the states
            // chosen above.
            mnu_RstsetSelItemsDelete.Enabled = isLocked ? false : mnu_RstsetSelItemsDelete.Enabled;
            mnu_RstsetAllItemsDelete.Enabled = isLocked ? false : mnu_RstsetAllItemsDelete.Enabled;
            MnuCopy.Enabled = isLocked ? false : MnuCopy.Enabled;
            MnuPaste.Enabled = isLocked ? false : MnuPaste.Enabled;
            // Refresh is enabled whenever the set is unlocked, whether or not there are rows; the
            // line below then hides it for dedup server users.
            LBL_SCHREFRESH_SCHCTRL.Enabled = isLocked ? false : true;

            LBL_SCHREFRESH_SCHCTRL.Visible = IDComponent.Utility.UtilDedup.Instance.IsDedupServerUser(this.UserName) ? false : true;
        }

        private void RemoveSelecteditem_Click(object sender, EventArgs e)
        {
            DeleteItemsFromBackupSet();
        }

        /// <summary>
        /// Toggles the clicked column's direction, re-sorts by its Name and remembers its
        /// DataPropertyName and direction for later rebinds, then rebinds and repaints.
        /// </summary>
        private void dataGridView1_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                string sortcolumnstr = dataGridView1.Columns[e.ColumnIndex].Name;
                SortOrder sortorder = GetSortOrder(e.ColumnIndex);
                SortAccFileType(sortorder, sortcolumnstr);
                m_lastSortedColumn = dataGridView1.Columns[e.ColumnIndex].DataPropertyName;
                m_lastSortOrder = sortorder;
                dataGridView1.Columns[e.ColumnIndex].HeaderCell.SortGlyphDirection = sortorder;
                dataGridView1.DataSource = pathcollection;
                dataGridView1.Refresh();

            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// None or Descending becomes Ascending, and Ascending becomes Descending, so the first
        /// click on a column sorts ascending. Glyphs on other columns are not cleared.
        /// </summary>
        private SortOrder GetSortOrder(int columnIndex)
        {
            try
            {
                if (dataGridView1.Columns[columnIndex].HeaderCell.SortGlyphDirection == SortOrder.None || dataGridView1.Columns[columnIndex].HeaderCell.SortGlyphDirection == SortOrder.Descending)
                {
                    dataGridView1.Columns[columnIndex].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                    return SortOrder.Ascending;

                }
                dataGridView1.Columns[columnIndex].HeaderCell.SortGlyphDirection = SortOrder.Descending;

                return SortOrder.Descending;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Keeps the icon cell white even in a selected row. Row index -1 is the header, which is
        /// excluded.
        /// </summary>
        void dataGridView1_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            try
            {
                if (e.ColumnIndex == 0 && e.RowIndex > -1)
                {
                    DataGridViewCell cell = dataGridView1.Rows[e.RowIndex].Cells["Column1"];
                    cell.Style.BackColor = Color.White;
                    cell.Style.SelectionBackColor = Color.White;
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region Drag/Drop Functions

        /// <summary>
        /// Walks up from the parent folder of the given path. At each ancestor, when the number of
        /// set entries that are direct children of it equals its subfolder and file count on disk,
        /// those children are replaced by the folder itself. For example, C:\A holding B and f.txt,
        /// with C:\A\B\ and C:\A\f.txt in the set, gives 2 equals 2, so both become C:\A\. The walk
        /// goes on to every higher ancestor even when a level does not collapse. It returns true
        /// when a drive root absorbs its children, and false otherwise.
        /// </summary>
        private bool AddIfLastItemToBeAdded(string path)
        {
            try
            {
                string temppath = path;
                temppath = temppath.Remove(temppath.LastIndexOf('\\'));

                string[] foldercomponent = temppath.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);

                for (int i = 0; i < foldercomponent.Length; i++)
                {
                    int parent_path_length = temppath.Length;
                    // A bare drive name such as "C:" gets its separator back; the comparison index
                    // stays at the colon's end, so entries such as "C:\A\" count as direct
                    // children.
                    if (!temppath.Contains("\\"))
                    {
                        temppath += "\\";
                        parent_path_length = temppath.Length - 1;
                    }
                    // Network root paths are skipped.
                    if ((!temppath.StartsWith(@"\\")) || (temppath.LastIndexOf(@"\\")) != 0)
                    {
                        string[] subfolders = Directory.GetDirectories(temppath);
                        string[] files = Directory.GetFiles(temppath);
                        int totalsubfolders = subfolders.Length + files.Length;
                        // A direct child is an entry whose last separator, ignoring a trailing
                        // one, sits where the parent path ends. For "C:\A", "C:\A\B\" trims to
                        // "C:\A\B", whose last separator is at index 4, the length of "C:\A".
                        if (_items.Cast<string>().Where(str => str.Contains(temppath) && str.TrimEnd('\\').LastIndexOf("\\") == parent_path_length).ToList().Count == totalsubfolders)
                        {
                            List<BackgroundWorker> busyworkers = bck_wrkers.Where(wrkr => wrkr.IsBusy).ToList();
                            if (busyworkers.Count > 0)
                            {
                                busyworkers.ForEach(delegate(BackgroundWorker wrkr)
                                {
                                    wrkr.CancelAsync();
                                    wrkr.Dispose();

                                });
                            }


                            // RemoveChildPaths runs first. It swaps in a new _items with the
                            // handlers attached, so the Add below raises ItemAdded on the new list
                            // and gets a row.
                            if (Directory.Exists(temppath) && !temppath.EndsWith(":\\"))
                            {
                                RemoveChildPaths(temppath + "\\");
                                _items.Add(temppath + "\\");
                            }
                            else
                            {
                                RemoveChildPaths(temppath);
                                _items.Add(temppath);
                            }

                            if (temppath.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries).Length == 1)
                            {
                                // Added for the root path. 
                                // Code is added because TreeView loads the root level of the items first , 
                                // then expands others. this results in adding child folders first.
                                return true;

                            }
                        }


                        
                        // Steps up one level: "C:\A" becomes "C:".
                        temppath = temppath.Remove(temppath.LastIndexOf('\\'));
                    }
                }
               
                return false;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Only file-drop data is accepted; anything else shows the no-drop cursor.
        /// </summary>
        void dataGridView1_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                //Set the effect to have Copy shape mouse pointer
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Simply returns a list of valid drag and dropped items based on IsMappedDriveDatagrid property 
        /// </summary>
        /// <param name="items">Paths of the file or folder dropped from Windows Explorer</param>
        /// <returns>List of either valid Mapped drive or Execluded mapped drive paths </returns>
        private List<string> FilterDragAndDroppedItems(List<string> items)
        {
            // Mapped drives are matched by name, such as Z:\, against each dropped item's first
            // three characters. The mapped grid keeps mapped-drive and UNC items, and the local
            // grid keeps the rest. When nothing is left, the user is asked; on OK, ItemDragDropped
            // is raised, with true when local items were dropped on the mapped grid. The returned
            // list is empty in that case, so nothing is added here.
            List<string> mappedDrives = DriveInfo.GetDrives().Where(drive => drive.DriveType == DriveType.Network).Select(drive => drive.Name).ToList();
            List<string> itemsToAdd = new List<string>();
            try
            {
                if (IsMappedDriveDataGrid)
                {
                    itemsToAdd = items.Where(item => (mappedDrives.Any(mappedDriveItem => mappedDriveItem == item.Substring(0, 3))|| (item.StartsWith(@"\\")))).ToList();

                    if (itemsToAdd != null && itemsToAdd.Count == 0)
                    {
                        if (MessageBoxForm.Show("You have selected items from your local machine. Click OK to backup items from your local machine.", MessageBoxFormButtons.OKCancel) == DialogResult.OK)
                        {
                            if (this.ItemDragDropped != null)
                            {
                                ItemDragDroppedEventArgs e = new ItemDragDroppedEventArgs(true);
                                this.ItemDragDropped(this, e);
                            }
                        }
                    }
                }
                else
                {
                    itemsToAdd = items.Where(item => mappedDrives.All(mappedDriveItem => mappedDriveItem != item.Substring(0, 3))  && !item.StartsWith(@"\\")).ToList();

                    if (itemsToAdd != null && itemsToAdd.Count() == 0)
                    {
                        if (MessageBoxForm.Show("You have selected items from mapped / network location. Click OK to backup items from mapped / network location.", MessageBoxFormButtons.OKCancel) == DialogResult.OK)
                        {
                            if (this.ItemDragDropped != null)
                            {
                                 ItemDragDroppedEventArgs e = new ItemDragDroppedEventArgs(false);
                                 this.ItemDragDropped(this, e);
                            }
                        }
                    }
                }
            }
            catch
            {
                throw;
            }

            return itemsToAdd;
        }

        /// <summary>
        /// Ignored when the selected set is locked. Each dropped path becomes a set entry, and
        /// folders get a trailing separator. It is skipped when already present or when an ancestor
        /// is already in the set. A folder absorbs any existing descendants, and each addition may
        /// collapse complete siblings into their parent. Afterwards the rows are re-sorted and
        /// rebound, the set paths not in the pre-drop snapshot are reported as an Add, and a size
        /// pass starts.
        /// </summary>
        void dataGridView1_DragDrop(object sender, DragEventArgs e)
        {
            if ((SelectedBackupSetType == BackupSetType.Local && IsLocalBackupSetLocked) ||
                SelectedBackupSetType == BackupSetType.Online && IsOnlineBackupSetLocked)
            {
                return;
            }

            #region --- List ---

            // Snapshot used at the end to work out which paths this drop added.
            List<string> listPaths = new List<string>(_items);

            #endregion

            List<BackgroundWorker> busyworkers = bck_wrkers.Where(wrkr => wrkr.IsBusy).ToList();
            if (busyworkers.Count > 0)
            {
                busyworkers.ForEach(delegate(BackgroundWorker wrkr)
                {
                    wrkr.CancelAsync();
                    wrkr.Dispose();

                });
            }
            try
            {
                string[] paths = (string[])e.Data.GetData(DataFormats.FileDrop);
                paths = FilterDragAndDroppedItems(paths.ToList()).ToArray();

                String item_to_add = null;

                foreach (string path in paths)
                {
                    bool isfolder = false;
                    bool isroot = false;
                    if (!(path.EndsWith(":\\")))
                    {
                        // Reads the attributes to tell a folder from a file, so that folders are
                        // stored with a trailing separator.
                        isfolder = ((File.GetAttributes(path) & FileAttributes.Directory) == FileAttributes.Directory);
                        if (isfolder)
                        {
                            item_to_add = path + "\\";
                        }
                        else
                        {
                            item_to_add = path;
                        }
                    }
                    else if (path.EndsWith(":\\"))
                    {
                        isroot = true;
                        item_to_add = path;
                    }
                    if (!(_items.Contains(item_to_add)))
                    {
                        string temppath = null;
                        bool ancestorInSet = false;
                        // Each ancestor folder is checked in turn. If one is already in the set,
                        // this item is skipped and the rest of the drop is still processed.
                        if (!(isroot))
                        {
                            // The walk starts at the parent. For "C:\A\B\f.txt" it checks
                            // "C:\A\B\", then "C:\A\", then "C:\", one check per path component.
                            temppath = item_to_add.TrimEnd(@"\".ToCharArray());
                            if (temppath.Contains("\\"))
                            {
                                temppath = temppath.Remove(temppath.LastIndexOf("\\"));
                            }
                            temppath = temppath + @"\";

                            string[] foldercomponent = temppath.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
                            for (int i = 0; i < foldercomponent.Length; i++)
                            {
                                if (_items.Contains(temppath))
                                {
                                    ancestorInSet = true;
                                    break;
                                }
                                temppath = temppath.TrimEnd(@"\".ToCharArray());
                                if (temppath.Contains("\\"))
                                {
                                    temppath = temppath.Remove(temppath.LastIndexOf("\\"));
                                }
                                temppath = temppath + @"\";
                            }

                        }
                        if (ancestorInSet)
                        {
                            continue;
                        }
                        if (isfolder || isroot)
                        {
                            // A substring match finds descendants already in the set; these are
                            // removed before the folder itself is added.
                            if (_items.Any(strpath => strpath.Contains(item_to_add)))
                            {
                                RemoveChildPaths(item_to_add);
                                _items.Add(item_to_add);
                            }
                            else
                            {
                                // The Add raises ItemAdded, which creates the row; the call after
                                // it then checks whether the parent folder is now complete.
                                _items.Add(item_to_add);
                                temppath = item_to_add.TrimEnd(@"\".ToCharArray());
                                temppath = temppath.Remove(temppath.LastIndexOf("\\"));
                                temppath = temppath + @"\";
                                AddIfLastItemToBeAdded(temppath);
                            }
                        }
                        else
                        {
                            if (!(_items.Contains(item_to_add)))
                            {

                                _items.Add(item_to_add);
                                temppath = item_to_add.TrimEnd(@"\".ToCharArray());
                                temppath = temppath.Remove(temppath.LastIndexOf("\\"));
                                temppath = temppath + @"\";
                                // Passing the file path gives the same starting ancestor, the
                                // file's folder, as passing a folder path with a trailing
                                // separator does.
                                AddIfLastItemToBeAdded(item_to_add);
                            }
                        }

                    }
                    

                }
                SortAccFileType(m_lastSortOrder, m_lastSortedColumn);
                // A copy is bound so the grid rebuilds its rows.
                this.dataGridView1.DataSource = new List<FileDetails>(pathcollection);
                dataGridView1.Refresh();
                if (BackupSetSizeChanged != null)
                {
                    BackupSetSizeChanged(this, new BackupSetSizeChangedEventArgs(UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_CALCULATING"), backupset_Name));
                }
                if (BackupSetGridChanged != null)
                {

                    // Collapsed parent folders count as added, but children removed by
                    // RemoveChildPaths are not reported.
                    modifiedBkpSetItems = _items.Except(listPaths).ToList();
                    if (modifiedBkpSetItems != null && modifiedBkpSetItems.Count > 0)
                    {
                        BackupSetGridChanged(this, new BackupSetGridChangedEventArgs(new List<string>(this.modifiedBkpSetItems), BackupSetChangeType.Add));
                        this.modifiedBkpSetItems.Clear();
                    }
                }
                CalculateSize(pathcollection);
            }
            catch
            {
                throw;
            }

        }

        /// <summary>
        /// After confirmation it records every current path as removed, gives _items and
        /// pathcollection fresh empty lists, binds an empty list and reports a zero size. It then
        /// raises ItemsChanged and a Remove change carrying the recorded paths. The finally block
        /// runs whether or not the user confirmed.
        /// </summary>
        private void RemoveAllItems_Click(object sender, EventArgs e)
        {
            try
            {
                if (MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_FULL_BKPSETDEL"), MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                {
                    this.modifiedBkpSetItems = new List<string>(this._items);



                    _items.Clear();
                    _items = null;
                    _items = new ExtendedList<string>();
                    // The new empty list must be subscribed so later additions still create rows.
                    this.SubscribeForEvents();
                    pathcollection.Clear();
                    pathcollection = null;
                    pathcollection = new List<FileDetails>();
                    this.dataGridView1.DataSource = new List<FileDetails>();

                    if (BackupSetSizeChanged != null)
                    {
                        BackupSetSizeChanged(this, new BackupSetSizeChangedEventArgs("0.0 B",this.backupset_Name));
                    }

                    if (ItemsChanged != null)
                    {
                        ItemsChanged(this, e);
                    }

                    if (BackupSetGridChanged != null)
                    {
                        BackupSetGridChanged(this, new BackupSetGridChangedEventArgs(new List<string>(this.modifiedBkpSetItems), BackupSetChangeType.Remove));
                        this.modifiedBkpSetItems.Clear();
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                GC.Collect();
            }
        }
        #endregion


        /// <summary>
        /// While the strip is detached the grid shows no menu on right-click, and the Opening
        /// handler does not run.
        /// </summary>
        public void AddContextMenu(bool isAdd)
        {
            if (isAdd)
            {
                this.dataGridView1.ContextMenuStrip = contextMenuStrip2;
            }
            else
            {
                this.dataGridView1.ContextMenuStrip = null;
            }
        }

        /// <summary>
        /// A right-click on an unselected row selects only that row, so the menu acts on it; a
        /// right-click inside an existing selection keeps the multi-selection.
        /// </summary>
        private void dataGridView1_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.Button == MouseButtons.Right && e.RowIndex > -1)
                {
                    if (!this.dataGridView1.Rows[e.RowIndex].Selected)
                    {
                        this.dataGridView1.ClearSelection();
                        this.dataGridView1.Rows[e.RowIndex].Selected = true;
                        this.dataGridView1.Focus();
                    }
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                // Ignoring this exception
            }
        }

        /// <summary>
        /// Cancels the size workers, then removes the selected rows after confirmation. With
        /// several rows, a dialog lists them. pathcollection is rebuilt from the unselected rows
        /// and Items is set to their paths, so LoadItems finds nothing new to add. With one row,
        /// the path is removed from _items, and paths_ItemRemoved drops the row, starts a size pass
        /// and raises ItemsChanged. Either way the grid is rebound and a new size pass starts.
        /// </summary>
        void DeleteItemsFromBackupSet()
        {

            // Stop background worker from updating the Grid
            List<BackgroundWorker> busyworkers = bck_wrkers.Where(wrkr => wrkr.IsBusy).ToList();
            if (busyworkers.Count > 0)
            {
                busyworkers.ForEach(delegate(BackgroundWorker wrkr)
                {
                    wrkr.CancelAsync();
                    wrkr.Dispose();

                });
            }

            DataGridViewSelectedRowCollection selrows = dataGridView1.SelectedRows;
            // Inserted into the localized confirmation text by Util.GetMsg.
            string rows = "selected";
            bool multipleRemoved = false;

            #region --- To Be Removed ---

            List<FileDetails> lstToBeRemovedPaths = new List<FileDetails>();

            #endregion

            try
            {
                List<FileDetails> items = selrows.Cast<DataGridViewRow>().Select(row => row.DataBoundItem as FileDetails).ToList<FileDetails>();
                // Recorded before any confirmation, so a cancelled delete still replaces this
                // list.
                this.modifiedBkpSetItems = new List<string>(items.Select(node => node.Path).ToList<string>());

                if (selrows.Count > 1)
                {
                    BackupSetDelForm objBackupSetDelForm = new BackupSetDelForm(items);

                    if (objBackupSetDelForm.ShowDialog() == DialogResult.Yes)
                    {
                        if (SelectedBackupSetType == BackupSetType.Online)
                        {
                            CurrentBackupInformation.Instance.BackupsetType = this.BackupsetType;
                            CurrentBackupInformation.Instance.UserName = this.UserName;
                            CurrentBackupInformation.Instance.IsOnlineBackupIsRunning = this.IsOnlineBackupRunning;
                            
                            // For an online set with a backup in progress, answering No to the
                            // restart question abandons the delete; the finally block still runs.
                            if (CurrentBackupInformation.Instance.IsBackupGoingOn())
                            {
                                if (MessageBoxForm.Show("Backupset content is changed during ongoing backup operation. Do you like to restart backup with existing change?", "", MessageBoxFormButtons.YesNo) == DialogResult.No)
                                {
                                    return;
                                }
                            }
                        }

                        // The grid's rows are the same FileDetails objects as in pathcollection,
                        // even when a copy of the list is bound, so Except removes exactly the
                        // selected rows.
                        lstToBeRemovedPaths = pathcollection.Cast<FileDetails>().Except(items).ToList();

                        pathcollection.Clear();
                        pathcollection = null;
                        pathcollection = new List<FileDetails>(lstToBeRemovedPaths);

                        lstToBeRemovedPaths.Clear();
                        lstToBeRemovedPaths = null;

                        List<string> lstComponentPaths = new List<string>(pathcollection.Cast<FileDetails>().Select(fd => fd.Path));
                        // Setting Items resubscribes to the new list; since every remaining path
                        // already has a row, no rows are added.
                        this.Items = new ExtendedList<string>(lstComponentPaths);

                        items.Clear();
                        items = null;
                        lstComponentPaths.Clear();
                        lstComponentPaths = null;
                        selrows = null;
                        multipleRemoved = true;
                        if (this.BackupSetGridChanged != null)
                        {
                            this.BackupSetGridChanged(this, new BackupSetGridChangedEventArgs(new List<string>(this.modifiedBkpSetItems), BackupSetChangeType.Remove));
                            this.modifiedBkpSetItems.Clear();
                        }
                    }
                }
                else
                {
                    if (selrows.Count == 1)
                    {
                        if (MessageBoxForm.Show(Util.GetMsg(UserControls.Utility.LocalizationUtility.GetLocalizedMessage("MSG_DELETEBKPSET"), rows), "", MessageBoxFormButtons.YesNo) == DialogResult.Yes)
                        {
                            if (SelectedBackupSetType == BackupSetType.Online)
                            {
                                CurrentBackupInformation.Instance.BackupsetType = this.BackupsetType;
                                CurrentBackupInformation.Instance.UserName = this.UserName;
                                CurrentBackupInformation.Instance.IsOnlineBackupIsRunning = this.IsOnlineBackupRunning;
                                if (CurrentBackupInformation.Instance.IsBackupGoingOn())
                                {
                                    if (MessageBoxForm.Show("Backupset content is changed during ongoing backup operation. Do you like to restart backup with existing change?", "", MessageBoxFormButtons.YesNo) == DialogResult.No)
                                    {
                                        return;
                                    }
                                }
                            }

                            string removedpath = string.Empty;
                            // Only one row can be selected here, so removedpath ends as that row's
                            // path.
                            foreach (DataGridViewRow row in selrows)
                            {
                                removedpath = row.Cells["Path"].Value.ToString();
                                this._items.Remove(removedpath);
                            }

                            if (this.BackupSetGridChanged != null)
                            {
                                this.BackupSetGridChanged(this, new BackupSetGridChangedEventArgs(new List<string> { removedpath }, BackupSetChangeType.Remove));
                                this.modifiedBkpSetItems.Clear();
                            }

                        }
                    }
                }
                dataGridView1.DataSource = new List<FileDetails>();
                dataGridView1.DataSource = pathcollection;
                if (BackupSetSizeChanged != null)
                {
                    BackupSetSizeChanged(this, new BackupSetSizeChangedEventArgs(UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_CALCULATING"), backupset_Name));
                }

                // The single-row path already raised ItemsChanged through paths_ItemRemoved.
                if (multipleRemoved && this.ItemsChanged != null)
                {
                    this.ItemsChanged(this, new EventArgs());
                }
                CalculateSize(pathcollection);
                return;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Exception : " + ex.Message);
            }
            finally
            {
                GC.Collect();
            }
        }

        /// <summary>
        /// Copies the selected paths both as a list and as text with one path per line.
        /// </summary>
        private void CopySelectedItem_Click(object sender, EventArgs e)
        {
            try
            {
                StringBuilder sbForGeneralUsage = new StringBuilder();

                Util.CopyToClipboard(this.ConstructDataForClipboard(ref sbForGeneralUsage), sbForGeneralUsage.ToString());
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in CopySelectedItem_Click. Reason: " + ex.Message);
            }
        }


        /// <summary>
        /// For an online set with a backup in progress, the user must first agree to restart it.
        /// Clipboard paths are added to this set when they are all mapped and this is the mapped
        /// grid or a local backup set, or all local and this is not the mapped grid. Paths that are
        /// all mapped, pasted into any other grid, go to a separate mapped-drive set instead. A
        /// mixed list passes neither check and nothing happens. An empty list passes both checks.
        /// </summary>
        private void PasteItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (SelectedBackupSetType == BackupSetType.Online)
                {
                    CurrentBackupInformation.Instance.BackupsetType = this.BackupsetType;
                    CurrentBackupInformation.Instance.UserName = this.UserName;
                    CurrentBackupInformation.Instance.IsOnlineBackupIsRunning = this.IsOnlineBackupRunning;
                    if (CurrentBackupInformation.Instance.IsBackupGoingOn())
                    {
                        if (MessageBoxForm.Show("Backupset content is changed during ongoing backup operation. Do you like to restart backup with existing change?", "", MessageBoxFormButtons.YesNo) == DialogResult.No)
                        {
                            return;
                        }
                    }
                }

                List<string> existingItems = new List<string>(this._items);
                List<string> copyFileList = Util.CopyFromClipboard();
                Util.GetNetworkDrivesInfo();

                bool arePathsToAddFromMappedDrive = IsMappedPathCopied(copyFileList);
                bool arePathsToAddFromLocalDrive = IsLocalPathCopied(copyFileList);

                // Mapped drive items are also allowed in a local backup set view.
                if ((arePathsToAddFromMappedDrive && (IsMappedDriveDataGrid || backupset_Name.StartsWith("LocalBackupSet_"))) || (arePathsToAddFromLocalDrive && !IsMappedDriveDataGrid))
                {
                    this.IsMappedDrivePasted = false;
                    // The returned list is the set's new full content, and the grid is reloaded
                    // from it.
                    List<string> newBackupSetCollection = objUtil.AddToBackupSet(copyFileList, backupset_Name, sUserName, true);

                    if (newBackupSetCollection.Count > 0)
                    {
                        LoadToLocalBackupset(newBackupSetCollection);

                        if (BackupSetGridChanged != null)
                        {
                            modifiedBkpSetItems = this._items.Except(existingItems).ToList();

                            this.BackupSetGridChanged(this, new BackupSetGridChangedEventArgs(new List<string>(this.modifiedBkpSetItems), BackupSetChangeType.Add));
                            this.modifiedBkpSetItems.Clear();
                        }

                        System.Threading.Thread.Sleep(10);

                        CalculateSize(pathcollection);
                    }
                }
                else if (arePathsToAddFromMappedDrive && !IsMappedDriveDataGrid)
                {
                    // The target set name is the mapped-drive name from resources, an underscore,
                    // and the current profile name with special characters stripped.
                    string backupSetName = ResourceDictionary.Resources.GetResource("MappedDriveBackupsetName") + "_" + Util.StripSpecialChars(Util.GetCurrentProfilename());
                    objUtil.AddToBackupSet(copyFileList, backupSetName, sUserName, true);
                    this.IsMappedDrivePasted = true;


                    if (BackupSetGridChanged != null)
                    {
                        modifiedBkpSetItems = this._items.Except(existingItems).ToList();

                        this.BackupSetGridChanged(this, new BackupSetGridChangedEventArgs(new List<string>(this.modifiedBkpSetItems), BackupSetChangeType.Add));
                        this.modifiedBkpSetItems.Clear();
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in dataGridView1_KeyDown. Reason: " + ex.Message);
            }
        }

        /// <summary>
        /// Checks if the paths belong to Mapped drive based on GetUNCPath
        /// </summary>
        /// <param name="copyFileList">List of Valid paths copied from Local / Mapped Drive Data grid</param>
        /// <returns>Returns true if all the source paths belong to the Mapped Drive accessible via GetUNCPath method of each DataGrid Class IsMappedDriveDataGrid   </returns>
        private bool IsMappedPathCopied(List<string> copyFileList)
        {
            // An item exactly three characters long, such as a drive root, skips the test. Every
            // other item must resolve to a UNC path or lie on a removable drive, and the first
            // that does neither returns false.
            bool arePathsToAddFromMappedDrive = true;
            foreach (string copieditem in copyFileList)
            {
                if ((copieditem != copieditem.Substring(0, 3)) && (!(objUtil.GetUNCPath(copieditem).StartsWith(@"\\")) && (!(objUtil.IsRemovableDrive(copieditem.Substring(0, 3))))))
                {
                    arePathsToAddFromMappedDrive = false;
                    return arePathsToAddFromMappedDrive;
                }
            }
            return arePathsToAddFromMappedDrive;
        }

        /// <summary>
        /// Checks if the paths belong to local drive based on GetUNCPath
        /// </summary>
        /// <param name="copyFileList">List of Valid paths copied from Local / Mapped Drive Data grid</param>
        /// <returns>Returns true if all the source paths belong to the local drive (GetUNCPath on each path is null)</returns>
        private bool IsLocalPathCopied(List<string> copyFileList)
        {
            // Only each item's three-character root is examined; a network root or a removable
            // drive makes the whole list non-local, so removable-drive items count as mapped for
            // pasting.
            bool arePathsToAddFromLocalDrive = true;
            foreach (string copieditem in copyFileList)
            {
                if (objUtil.GetUNCPath(copieditem.Substring(0, 3)).StartsWith(@"\\") || (objUtil.IsRemovableDrive(copieditem.Substring(0, 3))))
                {
                    arePathsToAddFromLocalDrive = false;
                    return arePathsToAddFromLocalDrive;
                }
            }
            return arePathsToAddFromLocalDrive;
        }

        /// <summary>
        /// Constructs a specific data format to be used for copy paste functionality
        /// </summary>
        /// <param name="sbForGeneralUsage">sbForGeneralUsage is used to perform string builder operation at root level, so the copied string can be pasted in differnet programming language tabs</param>
        /// <returns>List of selected items</returns>
        private List<string> ConstructDataForClipboard(ref StringBuilder sbForGeneralUsage)
        {
            // Each selected row's Path goes into both the returned list and the text buffer.
            List<string> copyFileList = new List<string>();

            foreach (DataGridViewRow eachRow in dataGridView1.SelectedRows)
            {
                sbForGeneralUsage.AppendLine(eachRow.Cells["Path"].Value.ToString());
                copyFileList.Add(eachRow.Cells["Path"].Value.ToString());
            }

            return copyFileList;
        }

        /// <summary>
        /// Ctrl+C matches only when Control is the sole modifier. This shortcut copies even when
        /// the set is locked, while the menu's Copy item is disabled then.
        /// </summary>
        private void dataGridView1_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control && e.KeyCode == Keys.C)
            {
                try
                {
                    CopySelectedItem_Click(sender, EventArgs.Empty);
                    e.Handled = true;
                }
                catch (Exception ex)
                {
                    objUtil.Write_Trace("Error in dataGridView1_KeyUp. Reason: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Assigning Items subscribes to the new list and loads rows for its paths that have none
        /// yet.
        /// </summary>
        private void LoadToLocalBackupset(List<string> backupSetList)
        {
            this._items.Clear();
            this.Items = new ExtendedList<string>(backupSetList);
            if (ItemsChanged != null)
            {
                ItemsChanged(this, new EventArgs());
            }
            this.Refresh();
        }

        /// <summary>
        /// Drops all rows and reloads them from _items, so every row gets an empty Size and is
        /// measured again by the workers that LoadItems starts. When _items is null nothing is
        /// loaded and the grid stays bound to an empty list.
        /// </summary>
        private void refreshToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dataGridView1.DataSource = new List<FileDetails>();
            pathcollection = new List<FileDetails>();

            LoadItems();
            if (this.BackupSetSizeChanged != null && pathcollection.Count>0)
            {
                BackupSetSizeChanged(this, new BackupSetSizeChangedEventArgs(UserControls.Utility.LocalizationUtility.GetLocalizationString("MSG_CALCULATING"),this.backupset_Name));
            }

            // Binds the current list even when LoadItems added nothing and so bound nothing
            // itself.
            dataGridView1.DataSource = pathcollection;
        }

        /// <summary>
        /// Passes the selected rows' paths to the subscriber; nothing is collected when there is no
        /// subscriber.
        /// </summary>
        private void archiveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ArchiveCleanupClicked != null)
            {
                List<string> rowsSelectedToCleanup = dataGridView1.SelectedRows.Cast<DataGridViewRow>().Select(row => row.DataBoundItem as FileDetails).Select(selrow => selrow.Path).ToList<string>();
                ArchiveCleanupClicked(this, new ArchiveCleanupEventArgs(rowsSelectedToCleanup));
            }
        }

        /// <summary>
        /// A click raises DataGridClicked only when the set has no items.
        /// </summary>
        void dataGridView1_Click(object sender, EventArgs e)
        {
            if (Items.Count == 0)
            {
                if (DataGridClicked != null)
                {
                    DataGridClicked(sender, e);
                }
            }
        }

        /// <summary>
        /// Parameterless signatures used to queue BindToGrid and HidePnlBckUpSetSize on the UI
        /// thread.
        /// </summary>
        delegate void ItemRangeAddedDelegate();
        delegate void ChangeVisibilityDelegate();
    }
}
