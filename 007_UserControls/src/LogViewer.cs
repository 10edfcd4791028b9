/*
 * Fills a details list from the table LogManager returns, one row per operation, and tags each row
 * with the bare file name of its session log; opening and deleting find the log by that name.
 * AppPath, ExePath and UserName must be set before LoadLogs. Errors are written to the trace file,
 * not shown, except when a log to open is gone.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Data;
using IDComponent.Log;
using IDComponent.AppResource;
using IDComponent.Utility;
using UserControls.Utility;

namespace UserControls
{
    /// <summary>
    /// Lists the operations of a user from the operation logs (IBCOMMON\user\Session\LOGXML, read
    /// through LogManager as the service reads them) started within the last days asked for,
    /// newest first. A double click opens the session log of an entry; Delete removes the log and
    /// its entry and raises LogItemDeleted.
    /// </summary>
    public class LogViewer : UserControl
    {
        private BufferdListView lvLogs;
        private ColumnHeader colLogDate;
        private ColumnHeader colLogOperation;
        private ColumnHeader colLogStatus;
        private ColumnHeader colLogFiles;
        private ContextMenuStrip mnuLog;
        private ToolStripMenuItem mnuLogOpen;
        private ToolStripMenuItem mnuLogDelete;
        /// <summary>
        /// Holds the range last passed to LoadLogs, so a deletion reloads the same range; 7 until
        /// LoadLogs is first called.
        /// </summary>
        private int days = 7;

        public event EventHandler LogItemDeleted;

        public LogViewer()
        {
            InitializeComponent();
        }

        public string AppPath { get; set; }

        public string ExePath { get; set; }

        public string UserName { get; set; }

        /// <summary>
        /// Lists the operations that started within the last given number of days.
        /// </summary>
        public void LoadLogs(int days)
        {
            this.days = days;
            // EndUpdate sits in the finally block, so the list redraws after an early return or an
            // exception too.
            lvLogs.BeginUpdate();
            try
            {
                lvLogs.Items.Clear();
                // An empty UserName leaves the list empty. The folder read is built from
                // Util.CurrentUser, not from UserName.
                if (string.IsNullOrEmpty(UserName))
                {
                    return;
                }
                // With days 7, the cutoff is seven days before the current local time.
                DataTable logs = LogManager.Instance.GetLogDetails(LogFolder, DateTime.Now.AddDays(-days), false);
                // The empty filter takes every row; the sort puts the newest operation first.
                foreach (DataRow log in logs.Select(string.Empty, "DateTime DESC"))
                {
                    // Each column is cast to DateTime or string; a value of another type throws,
                    // and the rows added before it stay listed.
                    ListViewItem item = new ListViewItem(((DateTime)log["DateTime"]).ToString(CultureInfo.CurrentCulture));
                    item.SubItems.Add((string)log["OpType"]);
                    item.SubItems.Add(GetStatusText((string)log["Status"]));
                    item.SubItems.Add((string)log["Files"]);
                    // Backslashes become slashes, and Path.GetFileName keeps the last part:
                    // "a\b\c.xml" gives "c.xml".
                    item.Tag = Path.GetFileName(((string)log["FileName"]).Replace('\\', '/'));
                    lvLogs.Items.Add(item);
                }
            }
            catch (Exception ex)
            {
                new Util(AppPath, ExePath).Write_Trace("Error in LogViewer.LoadLogs: " + ex.Message);
            }
            finally
            {
                lvLogs.EndUpdate();
            }
        }

        /// <summary>
        /// Renders the texts in the chosen language and redraws the list.
        /// </summary>
        public void RerenderWindow()
        {
            LocalizationUtility.RenderControls(this);
            LocalizationUtility.RenderContextMenuControls(mnuLog);
            lvLogs.Invalidate();
        }

        /// <summary>
        /// "1" gives Success, "2" Failure, and any other value, empty included, Incomplete.
        /// </summary>
        private static string GetStatusText(string status)
        {
            switch (status)
            {
                case "1":
                    return "Success";
                case "2":
                    return "Failure";
                default:
                    return "Incomplete";
            }
        }

        private string LogFolder
        {
            get
            {
                // Ends with a backslash.
                return AppPath + ResourceDictionary.Resources.GetResource("IBCOMMON") + "\\" + Util.CurrentUser(AppPath) + "\\Session\\LOGXML\\";
            }
        }

        /// <summary>
        /// Finds a session log by its name in the profile's Session folders.
        /// </summary>
        private string FindSessionLog(string fileName)
        {
            string sessionFolder = AppPath + ResourceDictionary.Resources.GetResource("IBCOMMON") + "\\" + Util.CurrentUser(AppPath) + "\\Session";
            if (string.IsNullOrEmpty(fileName) || !Directory.Exists(sessionFolder))
            {
                return null;
            }
            // Searches the Session folder and all folders below it. When several logs share the
            // name, the first one found is opened; none gives null.
            string[] files = Directory.GetFiles(sessionFolder, Path.GetFileName(fileName), SearchOption.AllDirectories);
            return files.Length > 0 ? files[0] : null;
        }

        private void OpenSelectedLog()
        {
            if (lvLogs.SelectedItems.Count == 0)
            {
                return;
            }
            string path = FindSessionLog(lvLogs.SelectedItems[0].Tag as string);
            if (path == null)
            {
                MessageBoxForm.Show("The log file of this operation no longer exists.");
                return;
            }
            try
            {
                // Opens the log with the program Windows associates with its file type; a failure
                // is only traced.
                Process.Start(path);
            }
            catch (Exception ex)
            {
                new Util(AppPath, ExePath).Write_Trace("Error in LogViewer.OpenSelectedLog: " + ex.Message);
            }
        }

        /// <summary>
        /// Deletes the selected operation's session log and its entry in the summary.
        /// </summary>
        private void DeleteSelectedLog()
        {
            if (lvLogs.SelectedItems.Count == 0)
            {
                return;
            }
            string fileName = lvLogs.SelectedItems[0].Tag as string;
            Util util = new Util(AppPath, ExePath);
            try
            {
                // A failed delete is only traced; the list is still reloaded and LogItemDeleted
                // still raised.
                util.DeleteLogItem(Util.CurrentUser(AppPath), fileName);
            }
            catch (Exception ex)
            {
                util.Write_Trace("Error in LogViewer.DeleteSelectedLog: " + ex.Message);
            }
            // Reloading with the remembered range removes the deleted row from the list.
            LoadLogs(days);
            if (LogItemDeleted != null)
            {
                LogItemDeleted(this, EventArgs.Empty);
            }
        }

        private void lvLogs_DoubleClick(object sender, EventArgs e)
        {
            OpenSelectedLog();
        }

        private void mnuLogOpen_Click(object sender, EventArgs e)
        {
            OpenSelectedLog();
        }

        private void mnuLogDelete_Click(object sender, EventArgs e)
        {
            DeleteSelectedLog();
        }

        private void mnuLog_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // With no row selected the menu does not open, so Open and Delete always have a row to
            // act on.
            e.Cancel = lvLogs.SelectedItems.Count == 0;
        }

        private void InitializeComponent()
        {
            this.lvLogs = new BufferdListView();
            this.colLogDate = new ColumnHeader();
            this.colLogOperation = new ColumnHeader();
            this.colLogStatus = new ColumnHeader();
            this.colLogFiles = new ColumnHeader();
            this.mnuLog = new ContextMenuStrip();
            this.mnuLogOpen = new ToolStripMenuItem();
            this.mnuLogDelete = new ToolStripMenuItem();
            this.mnuLog.SuspendLayout();
            this.SuspendLayout();
            // 
            // lvLogs
            // 
            this.lvLogs.Columns.AddRange(new ColumnHeader[] { this.colLogDate, this.colLogOperation, this.colLogStatus, this.colLogFiles });
            this.lvLogs.ContextMenuStrip = this.mnuLog;
            this.lvLogs.Dock = DockStyle.Fill;
            this.lvLogs.FullRowSelect = true;
            this.lvLogs.HideSelection = false;
            this.lvLogs.MultiSelect = false;
            this.lvLogs.Name = "lvLogs";
            this.lvLogs.View = View.Details;
            this.lvLogs.DoubleClick += new EventHandler(this.lvLogs_DoubleClick);
            // 
            // colLogDate
            // 
            this.colLogDate.Name = "colLogDate";
            this.colLogDate.Text = "Date";
            this.colLogDate.Width = 170;
            // 
            // colLogOperation
            // 
            this.colLogOperation.Name = "colLogOperation";
            this.colLogOperation.Text = "Operation";
            this.colLogOperation.Width = 160;
            // 
            // colLogStatus
            // 
            this.colLogStatus.Name = "colLogStatus";
            this.colLogStatus.Text = "Status";
            this.colLogStatus.Width = 110;
            // 
            // colLogFiles
            // 
            this.colLogFiles.Name = "colLogFiles";
            this.colLogFiles.Text = "Files";
            this.colLogFiles.Width = 100;
            // 
            // mnuLog
            // 
            this.mnuLog.Items.AddRange(new ToolStripItem[] { this.mnuLogOpen, this.mnuLogDelete });
            this.mnuLog.Name = "mnuLog";
            this.mnuLog.Opening += new System.ComponentModel.CancelEventHandler(this.mnuLog_Opening);
            // 
            // mnuLogOpen
            // 
            this.mnuLogOpen.Name = "mnuLogOpen";
            this.mnuLogOpen.Text = "Open";
            this.mnuLogOpen.Click += new EventHandler(this.mnuLogOpen_Click);
            // 
            // mnuLogDelete
            // 
            this.mnuLogDelete.Name = "mnuLogDelete";
            this.mnuLogDelete.Text = "Delete";
            this.mnuLogDelete.Click += new EventHandler(this.mnuLogDelete_Click);
            // 
            // LogViewer
            // 
            this.Controls.Add(this.lvLogs);
            this.Font = new Font("Arial", 12F, FontStyle.Regular, GraphicsUnit.Pixel, ((byte)(0)));
            this.Name = "LogViewer";
            this.Size = new Size(600, 340);
            this.mnuLog.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
