/*
 * Confirms, runs and reports the engine's archive cleanup across three screens. Start switches to
 * the progress screen and runs RunArchiveCleanup on a background thread. That method fills a
 * GlobalOperation with the output, error, argument and item file names, writes the item list, and
 * passes the operation to ExecuteThread.ThreadInterface. On success it counts fname records in the
 * output file to build the result text. A false return, a verification message or an exception
 * yields a failure text instead, which is handed back to the UI thread through BeginInvoke.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Client.ClientEVSOperations;
using Client.Utility;
using IDComponent.Utility;
using static IDComponent.Utility.GlobalType;

namespace Client.Forms
{
    /// <summary>
    /// Archive cleanup of the online backup: removes from the account the backed-up files that
    /// are no longer on this computer. The engine's archive cleanup runs over the items chosen in
    /// the backup set (lstSelArchiveItems), or over the whole backup set ("/") when none are.
    /// The caller clears Main_UI.m_OperComplete.IsSyncComplete before showing the form; it is set
    /// again when the form closes.
    /// </summary>
    public class SyncDeleteForm : Form
    {
        /// <summary>
        /// The backup set items to clean up; empty for the whole backup set.
        /// </summary>
        public List<string> lstSelArchiveItems = new List<string>();

        /// <summary>
        /// True for the local (portable drive) backup, false for the online backup.
        /// </summary>
        protected bool bIsLocalBackup = false;

        /// <summary>
        /// Filled by ThreadInterface through ref. Any non-empty text counts as failure and is
        /// appended to the failure message.
        /// </summary>
        private string sVerificationCheck = string.Empty;

        public SyncDeleteForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows one of the form's screens: "syncmessage" (what the cleanup does, Start/Cancel),
        /// "syncprogress" (running) or "syncresult" (the outcome).
        /// </summary>
        public void ShowSyncScreen(string sScreen)
        {
            // A screen name other than the three hides every panel and Start, and leaves Cancel
            // enabled with the text "Cancel".
            pnlSyncMessage.Visible = sScreen == "syncmessage";
            pnlSyncProgress.Visible = sScreen == "syncprogress";
            pnlSyncResult.Visible = sScreen == "syncresult";
            btnSyncStart.Visible = sScreen == "syncmessage";
            btnSyncCancel.Text = sScreen == "syncresult" ? "Close" : "Cancel";
            // Cancel is disabled only on the progress screen.
            btnSyncCancel.Enabled = sScreen != "syncprogress";
        }

        private void btnSyncStart_Click(object sender, EventArgs e)
        {
            ShowSyncScreen("syncprogress");
            // The cleanup runs off the UI thread so the marquee keeps moving. IsBackground lets
            // the process exit without waiting for it.
            Thread cleanup = new Thread(RunArchiveCleanup);
            cleanup.IsBackground = true;
            cleanup.Start();
        }

        /// <summary>
        /// Runs the engine's archive cleanup and shows how many items it removed.
        /// </summary>
        private void RunArchiveCleanup()
        {
            GlobalOperation m_GlobalOp = new GlobalOperation();
            Util objUtil = new Util(m_GlobalOp.sLogPath, m_GlobalOp.sEXEPath);
            string sResult;
            DateTime startTime = DateTime.Now;
            try
            {
                m_GlobalOp.OpType = "archive cleanup";
                m_GlobalOp.bIsLocalBackup = bIsLocalBackup;
                m_GlobalOp.sLocalTemp = Util.CurrentUser(m_GlobalOp.sAppPath) + "\\IDTEMP";
                string filename = "";
                // filename is reset to empty before each call because it is passed by ref.
                objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "OutputFile_ArchiveCleanup", ".txt", ref filename);
                m_GlobalOp.sOutputLog = filename;
                filename = "";
                objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "ErrorFile_ArchiveCleanup", ".txt", ref filename);
                m_GlobalOp.sErrorLog = filename;
                filename = "";
                objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "ArchiveCleanup_Args", ".txt", ref filename);
                m_GlobalOp.sArgsFile = filename;
                filename = "";
                objUtil.VerifyAndReassignFileName(m_GlobalOp.sAppPath, "ArchiveCleanupFile", ".txt", ref filename);
                m_GlobalOp.sFilesFrom = filename;
                m_GlobalOp.sTerminateFile = "delete_term_" + Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename) + ".txt";
                m_GlobalOp.nTotRetryCount = 4;
                m_GlobalOp.deviceID = objUtil.GetDeviceInfo(m_GlobalOp.sUsername).DeviceID;
                // With no selection, whether null or empty, the single item "/" stands for the
                // whole backup set. Otherwise each item goes on its own line, so two chosen
                // folders give two lines.
                string items = lstSelArchiveItems != null && lstSelArchiveItems.Count > 0 ? string.Join(Environment.NewLine, lstSelArchiveItems) : "/";
                // The item list goes into the sFilesFrom file inside the sAppPath plus sLocalTemp
                // folder.
                objUtil.WriteintoUTF8file(m_GlobalOp.sAppPath + "\\" + m_GlobalOp.sLocalTemp, m_GlobalOp.sFilesFrom, items, true);

                ExecuteThread clsThread = new ExecuteThread();
                // Success needs both a true return and an empty verification string.
                if (clsThread.ThreadInterface(m_GlobalOp, new SearchMethods(), new RenameDetail(), ref sVerificationCheck, false) && sVerificationCheck == "")
                {
                    // The count is read from the output log in the same folder the item list was
                    // written to.
                    int nDeleted = CountRecords(m_GlobalOp.sAppPath + "\\" + m_GlobalOp.sLocalTemp + "\\" + m_GlobalOp.sOutputLog);
                    // A count of 0 gives the "no files" text. For example, 3 gives "3 item(s) that
                    // are no longer on this computer were deleted from the backup."
                    sResult = nDeleted == 0 ? "Your backup holds no files that were deleted from this computer." : nDeleted + " item(s) that are no longer on this computer were deleted from the backup.";
                    // The operation log is written only on the success path.
                    new WriteLog().OperationWriteLog(objUtil, m_GlobalOp, startTime, null, null);
                }
                else
                {
                    // The failure text ends with whatever verification message ThreadInterface
                    // returned.
                    sResult = "Archive cleanup could not be completed. " + sVerificationCheck;
                }
            }
            catch (Exception ex)
            {
                // The exception is only traced. The generic failure text is still shown on the
                // result screen.
                objUtil.Write_Trace("Error in SyncDeleteForm.RunArchiveCleanup: " + ex.Message);
                sResult = "Archive cleanup could not be completed.";
            }
            // The result labels belong to the UI thread, so the update is posted there rather than
            // set from the worker thread.
            this.BeginInvoke(new Action(() =>
            {
                lblSyncResult.Text = sResult;
                ShowSyncScreen("syncresult");
            }));
        }

        /// <summary>
        /// The number of records (lines with an fname) in the engine's output file.
        /// </summary>
        private static int CountRecords(string sOutputFile)
        {
            int count = 0;
            if (File.Exists(sOutputFile))
            {
                // Every line containing fname=" counts as one record. A missing output file gives
                // 0, which then reads as "nothing deleted".
                foreach (string line in File.ReadAllLines(sOutputFile))
                {
                    if (line.Contains("fname=\""))
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        private void btnSyncCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void SyncDeleteForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // This is set on every close, whether or not the cleanup was started.
            Main_UI.m_OperComplete.IsSyncComplete = true;
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private Label lblSyncTitle;
        private Panel pnlSyncMessage;
        private Label lblSyncMessage;
        private Panel pnlSyncProgress;
        private Label lblSyncProgress;
        private ProgressBar prgSync;
        private Panel pnlSyncResult;
        private Label lblSyncResult;
        private UserControls.CustomButton btnSyncStart;
        private UserControls.CustomButton btnSyncCancel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblSyncTitle = new System.Windows.Forms.Label();
            this.pnlSyncMessage = new System.Windows.Forms.Panel();
            this.lblSyncMessage = new System.Windows.Forms.Label();
            this.pnlSyncProgress = new System.Windows.Forms.Panel();
            this.lblSyncProgress = new System.Windows.Forms.Label();
            this.prgSync = new System.Windows.Forms.ProgressBar();
            this.pnlSyncResult = new System.Windows.Forms.Panel();
            this.lblSyncResult = new System.Windows.Forms.Label();
            this.btnSyncStart = new UserControls.CustomButton();
            this.btnSyncCancel = new UserControls.CustomButton();
            this.pnlSyncMessage.SuspendLayout();
            this.pnlSyncProgress.SuspendLayout();
            this.pnlSyncResult.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblSyncTitle
            // 
            this.lblSyncTitle.Font = new System.Drawing.Font("Arial", 17F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Pixel);
            this.lblSyncTitle.ForeColor = System.Drawing.Color.FromArgb(80, 94, 103);
            this.lblSyncTitle.Location = new System.Drawing.Point(20, 15);
            this.lblSyncTitle.Name = "lblSyncTitle";
            this.lblSyncTitle.Size = new System.Drawing.Size(460, 25);
            this.lblSyncTitle.TabIndex = 0;
            this.lblSyncTitle.Text = "Archive cleanup";
            // 
            // pnlSyncMessage
            // 
            this.pnlSyncMessage.Controls.Add(this.lblSyncMessage);
            this.pnlSyncMessage.Location = new System.Drawing.Point(20, 50);
            this.pnlSyncMessage.Name = "pnlSyncMessage";
            this.pnlSyncMessage.Size = new System.Drawing.Size(460, 80);
            this.pnlSyncMessage.TabIndex = 1;
            // 
            // lblSyncMessage
            // 
            this.lblSyncMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSyncMessage.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblSyncMessage.ForeColor = System.Drawing.Color.FromArgb(80, 94, 103);
            this.lblSyncMessage.Name = "lblSyncMessage";
            this.lblSyncMessage.TabIndex = 0;
            this.lblSyncMessage.Text = "Archive cleanup deletes from your backup the files and folders that have been deleted from this computer. Deleted data cannot be restored afterwards. Do you want to start?";
            // 
            // pnlSyncProgress
            // 
            this.pnlSyncProgress.Controls.Add(this.lblSyncProgress);
            this.pnlSyncProgress.Controls.Add(this.prgSync);
            this.pnlSyncProgress.Location = new System.Drawing.Point(20, 50);
            this.pnlSyncProgress.Name = "pnlSyncProgress";
            this.pnlSyncProgress.Size = new System.Drawing.Size(460, 80);
            this.pnlSyncProgress.TabIndex = 2;
            this.pnlSyncProgress.Visible = false;
            // 
            // lblSyncProgress
            // 
            this.lblSyncProgress.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblSyncProgress.ForeColor = System.Drawing.Color.FromArgb(80, 94, 103);
            this.lblSyncProgress.Location = new System.Drawing.Point(0, 0);
            this.lblSyncProgress.Name = "lblSyncProgress";
            this.lblSyncProgress.Size = new System.Drawing.Size(460, 25);
            this.lblSyncProgress.TabIndex = 0;
            this.lblSyncProgress.Text = "Cleaning up...";
            // 
            // prgSync
            // 
            this.prgSync.Location = new System.Drawing.Point(0, 35);
            this.prgSync.MarqueeAnimationSpeed = 30;
            this.prgSync.Name = "prgSync";
            this.prgSync.Size = new System.Drawing.Size(460, 18);
            this.prgSync.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.prgSync.TabIndex = 1;
            // 
            // pnlSyncResult
            // 
            this.pnlSyncResult.Controls.Add(this.lblSyncResult);
            this.pnlSyncResult.Location = new System.Drawing.Point(20, 50);
            this.pnlSyncResult.Name = "pnlSyncResult";
            this.pnlSyncResult.Size = new System.Drawing.Size(460, 80);
            this.pnlSyncResult.TabIndex = 3;
            this.pnlSyncResult.Visible = false;
            // 
            // lblSyncResult
            // 
            this.lblSyncResult.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSyncResult.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.lblSyncResult.ForeColor = System.Drawing.Color.FromArgb(80, 94, 103);
            this.lblSyncResult.Name = "lblSyncResult";
            this.lblSyncResult.TabIndex = 0;
            // 
            // btnSyncStart
            // 
            this.btnSyncStart.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnSyncStart.Location = new System.Drawing.Point(290, 145);
            this.btnSyncStart.Name = "btnSyncStart";
            this.btnSyncStart.Size = new System.Drawing.Size(90, 30);
            this.btnSyncStart.TabIndex = 4;
            this.btnSyncStart.Text = "Start";
            this.btnSyncStart.Click += new System.EventHandler(this.btnSyncStart_Click);
            // 
            // btnSyncCancel
            // 
            this.btnSyncCancel.Font = new System.Drawing.Font("Arial", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.btnSyncCancel.Location = new System.Drawing.Point(390, 145);
            this.btnSyncCancel.Name = "btnSyncCancel";
            this.btnSyncCancel.Size = new System.Drawing.Size(90, 30);
            this.btnSyncCancel.TabIndex = 5;
            this.btnSyncCancel.Text = "Cancel";
            this.btnSyncCancel.Click += new System.EventHandler(this.btnSyncCancel_Click);
            // 
            // SyncDeleteForm
            // 
            this.BackColor = System.Drawing.Color.FromArgb(251, 253, 254);
            this.ClientSize = new System.Drawing.Size(500, 190);
            this.Controls.Add(this.lblSyncTitle);
            this.Controls.Add(this.pnlSyncMessage);
            this.Controls.Add(this.pnlSyncProgress);
            this.Controls.Add(this.pnlSyncResult);
            this.Controls.Add(this.btnSyncStart);
            this.Controls.Add(this.btnSyncCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SyncDeleteForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Archive cleanup";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.SyncDeleteForm_FormClosed);
            this.pnlSyncMessage.ResumeLayout(false);
            this.pnlSyncProgress.ResumeLayout(false);
            this.pnlSyncResult.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }

    /// <summary>
    /// Archive cleanup of the local (portable drive) backup; the same screens as the online one.
    /// </summary>
    public class frm_PortableSyncDelete : SyncDeleteForm
    {
        public frm_PortableSyncDelete()
        {
            // The base constructor has already built the controls. The flag is read only later,
            // when Start launches the cleanup.
            bIsLocalBackup = true;
            this.Name = "frm_PortableSyncDelete";
        }
    }
}
