/*
 * Lets the user pick a VDDK zip archive and unpacks its bin folder beside the application's
 * executable, into "bin 6.5" or "bin" depending on the vixDiskLib.dll version read from the
 * archive. The initiate button clears any leftover tmp folder and runs UnZip on a worker thread
 * while pumping UI messages. It then copies the matching vmdisk helper exe into the chosen folder.
 * UnZip and the click handler share the vixDiskLibDllVer and strErrMsg fields; the UI thread reads
 * them only after the worker has ended. Success means vixDiskLib.dll exists in the target folder,
 * which closes the form with DialogResult.OK.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Globalization;
using Ionic.Zip;
using UserControls;

namespace AdvanceBackup.VMware
{
    public partial class VDServiceForm : RoundEdgedForm
    {
        /// <summary>
        /// Sent together, this message and hit-test code make a press on the form body act as a
        /// press on the title bar, so the user can drag the form.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();

        public string VMVersion { get; set; }
        /// <summary>
        /// Must be set before UnZip or the initiate click runs, because both build a Util from its
        /// AppDataPath and ExePath.
        /// </summary>
        public AppDetails ApplicationDetails { get; set; }

        #region Variables
        /// <summary>
        /// Holds the last exception message caught in UnZip and is formatted into the failure
        /// message shown after extraction.
        /// </summary>
        string strErrMsg = String.Empty;
        /// <summary>
        /// Version string of vixDiskLib.dll taken from the archive; a "6.5.0" prefix selects "bin
        /// 6.5" and vmdisk6.5.exe, and any other value, including empty, selects "bin" and
        /// vmdisk.exe.
        /// </summary>
        string vixDiskLibDllVer = string.Empty;
        #endregion

        public VDServiceForm()
        {
            InitializeComponent();

            // The UI culture is set before RenderControls so that the localized texts resolve in
            // the user's chosen language.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(IDComponent.Localization.LocalizationResourceManager.Instance.UserChosenLanguage);
            UserControls.Utility.LocalizationUtility.RenderControls(this);

            #region Setting X axis
            // Positions are derived from the label's measured right edge after localization, so
            // the text box starts 3 px after the label and, by the width formula, ends 5 px before
            // the browse button.
            txtVddkFilePath.Left = lblStep22.Right + 3;
            btnBrowseZipFile.Left = this.Right - btnBrowseZipFile.Width - 5;
            txtVddkFilePath.Width = btnBrowseZipFile.Left - lblStep22.Right - 8;
            btnClose.Left = this.Right - btnClose.Width - 5;
            btnInitVDService.Left = this.Right - btnInitVDService.Width - 5;
            #endregion
        }

        #region Events

        private void btnBrowseZipFile_Click(object sender, EventArgs e)
        {
            try
            {
                UserControls.LocalFileBrowseDialog fbd = new UserControls.LocalFileBrowseDialog();
                fbd.Filter = "*.zip";
                fbd.IsMultiSelect = false;
                fbd.IncludeNetworkDrive = false;

                fbd.Caption = "Select VDDK zip file";
                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    // The text box is read-only, so this dialog is the only way a path gets into
                    // it.
                    txtVddkFilePath.Text = fbd.FileName.ToString().Trim();
                }
            }
            catch { }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch { }
        }

        /// <summary>
        /// Runs on a worker thread and touches no controls, reporting failures only through
        /// strErrMsg and the trace. ExtractDir must end with a backslash, because every path here
        /// is built by plain concatenation.
        /// </summary>
        public void UnZip(string DiskLibZipFile, string ExtractDir)
        {
            IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath);

            try
            {
                vixDiskLibDllVer = string.Empty;
                vixDiskLibDllVer = objUtil.GetDllVersion(DiskLibZipFile, ExtractDir);
                objUtil.Write_Trace("VDService.UnZip: vixDiskLib.dll Version - " + vixDiskLibDllVer);


                strErrMsg = string.Empty;
                // Doubled backslashes collapse to single ones before the existence check.
                DiskLibZipFile = DiskLibZipFile.Replace("\\\\", "\\").Trim();
                if (!System.IO.File.Exists(DiskLibZipFile))
                    throw new System.IO.FileNotFoundException();                

                if (!System.IO.Directory.Exists(ExtractDir + "tmp"))
                    System.IO.Directory.CreateDirectory(ExtractDir + "tmp");

                using (ZipFile zip = ZipFile.Read(DiskLibZipFile))
                {
                    foreach (ZipEntry e in zip)
                    {
                        // Only entries whose archive path begins with "bin" are extracted, keeping
                        // their relative paths, so the files land under tmp\bin\; an archive
                        // without such entries makes the next check throw.
                        if (e.FileName.StartsWith("bin"))
                            e.Extract(ExtractDir + "tmp", ExtractExistingFileAction.OverwriteSilently);
                    }
                }

                if (!Directory.Exists(ExtractDir + "tmp\\bin\\"))
                    throw new System.IO.DirectoryNotFoundException();
                if (vixDiskLibDllVer.StartsWith("6.5.0"))
                {
                    if (Directory.Exists(ExtractDir + "bin 6.5\\"))
                        DeleteBackupsetfolder(ExtractDir + "bin 6.5\\");
                    // The old target folder is deleted first so that files from an earlier kit do
                    // not mix with the new ones.
                    objUtil.MoveFiles((ExtractDir + "tmp\\bin\\"), (ExtractDir + "bin 6.5\\"));
                }
                else
                {
                    if (Directory.Exists(ExtractDir + "bin\\"))
                        DeleteBackupsetfolder(ExtractDir + "bin\\");
                    objUtil.MoveFiles((ExtractDir + "tmp\\bin\\"), (ExtractDir + "bin\\"));
                }
                // The tmp folder is removed only when every earlier step succeeds; after an
                // exception it remains, which is why the click handler clears tmp before starting.
                if (System.IO.Directory.Exists(ExtractDir + "tmp\\"))
                    DeleteBackupsetfolder(ExtractDir + "tmp\\");
            }
            catch (System.Exception ee)
            {
                strErrMsg = ee.Message.ToString();
                objUtil.Write_Trace(strErrMsg);
            }
        }

        #region Delete Folder And SubFolders/Files
        /// <summary>
        /// Enumerates directories and files of a specified directory and all subdirectories of the directory.
        /// </summary>
        /// <param name="path">Path to the directory to be deleted</param>
        public static void ForceDeleteDirectory(string path)
        {
            try
            {
                // Walks the tree depth-first with a stack, clearing ReadOnly, Hidden and Archive
                // so that no delete is refused for those attributes, then deletes the root
                // recursively. Every failure is swallowed, so callers must re-check whether the
                // folder still exists.
                var root = new DirectoryInfo(path);
                var stack = new System.Collections.Generic.Stack<DirectoryInfo>();
                stack.Push(root);
                while (stack.Count > 0)
                {
                    var currentDir = stack.Pop();
                    // Remove readonly/hidden/archive attrib                
                    currentDir.Attributes = currentDir.Attributes & ~(FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.Archive);

                    foreach (var dir in currentDir.GetDirectories())
                        stack.Push(dir);
                    foreach (var file in currentDir.GetFiles())
                    {
                        //Remove readonly/hidden/archive attribute of the a file
                        file.Attributes = file.Attributes & ~(FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.Archive);
                        try { file.Delete(); }
                        catch { }
                    }
                }
                try { root.Delete(true); }
                catch { }
            }
            catch { }
        }

        /// <summary>
        /// Deletes the backupset folder.
        /// </summary>
        /// <param name="Folderpath">The folderpath.</param>
        public static void DeleteBackupsetfolder(string Folderpath)
        {
            try
            {
                // Paths of three characters or fewer, such as a drive root like "C:\", are
                // refused.
                if (Folderpath.Length <= 3)
                    return;

                if (!System.IO.Directory.Exists(Folderpath))
                    return;

                try
                {
                    // A non-recursive delete succeeds only on an empty folder; otherwise it
                    // throws, and control falls through to the retry loop.
                    System.IO.Directory.Delete(Folderpath);

                    if (!System.IO.Directory.Exists(Folderpath))
                        return;
                }
                catch { }
                // Counts failed attempts: each attempt sleeps one second and then force-deletes,
                // so after seven failures, roughly seven seconds, it gives up silently.
                int result = 0;
                while (true)
                {
                    try
                    {
                        if (result >= 7)
                            break;
                        System.Threading.Thread.Sleep(1000);
                        ForceDeleteDirectory(Folderpath);
                        if (System.IO.Directory.Exists(Folderpath))
                            result++;
                        else
                            break;
                    }
                    catch
                    {
                        result++;
                    }
                }
            }
            catch
            {
            }
        }

        #endregion

        private void btnInitVDService_Click(object sender, EventArgs e)
        {
            IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(ApplicationDetails.AppDataPath, ApplicationDetails.ExePath); ;
            try
            {
                lblErrorMsg.Text = String.Empty;                

                // The trailing backslash is required because UnZip joins its paths without
                // separators.
                String InstallPath = System.Windows.Forms.Application.StartupPath.ToString().Trim() + "\\";
                String ZipFilePath = txtVddkFilePath.Text.Trim().Replace("\\\\", "\\");

                if (String.IsNullOrEmpty(ZipFilePath)) { MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizationString("VMWARE_BROWSE_VD_KIT")); txtVddkFilePath.Focus(); return; }

                fpnl_Processing.Show();
                btnInitVDService.Enabled = false;
                lblErrorMsg.Text = UserControls.Utility.LocalizationUtility.GetLocalizationString("VMWARE_INITIALIZING_VD_SER");

                try
                {
                    if (Directory.Exists(InstallPath + "tmp\\"))
                        DeleteBackupsetfolder(InstallPath + "tmp\\");
                }
                catch { }

                // The loop polls once a second and calls DoEvents so the form keeps repainting and
                // the processing panel stays visible while the worker extracts; the button is
                // disabled beforehand so a second click cannot start another run.
                Thread th = new Thread(() => UnZip(ZipFilePath, InstallPath));
                th.Start();

                while (th.IsAlive)
                {
                    Thread.Sleep(1000);
                    Application.DoEvents();
                }

                // Reading vixDiskLibDllVer here is consistent because the worker that wrote it has
                // already finished.
                String exe = "vmdisk.exe";
                String sBin = "bin\\";
                if (vixDiskLibDllVer.StartsWith("6.5.0")){ sBin = "bin 6.5\\"; exe = "vmdisk6.5.exe"; }

                try
                {
                    if (System.IO.File.Exists(InstallPath + exe) && System.IO.Directory.Exists(InstallPath + sBin))
                    {
                        // The exe is overwritten and then set to Normal so that a read-only source
                        // attribute is not carried into the bin folder; failures are ignored,
                        // because the outcome is judged by the dll check below.
                        System.IO.File.Copy((InstallPath + exe), (InstallPath + sBin + exe), true);
                        System.IO.File.SetAttributes((InstallPath + sBin + exe), System.IO.FileAttributes.Normal);
                    }
                }
                catch{}

                // Only the presence of vixDiskLib.dll decides success; the failure message embeds
                // strErrMsg, which is empty when UnZip threw nothing.
                if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\" + sBin + "vixDiskLib.dll"))
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                else
                {
                    String sMessage = String.Format(UserControls.Utility.LocalizationUtility.GetLocalizationString("VMWARE_CLD_NOT_START_VDDK_SER"), strErrMsg);
                    MessageBoxForm.Show(sMessage);
                    lblErrorMsg.Text = sMessage;
                }
                fpnl_Processing.Hide();
            }
            catch (System.Exception ex)
            {
                lblErrorMsg.Text = ex.Message.ToString();
                MessageBoxForm.Show(UserControls.Utility.LocalizationUtility.GetLocalizationString("VMWARE_ERR_IN_INI_SER") + ex.Message.ToString());
            }
            // Reached after both success and failure, so the button is usable again unless the
            // form has closed.
            btnInitVDService.Enabled = true;
        }

        private void lnlLblLink_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The link label's own text is the target passed to Process.Start, and both link
                // labels share this handler, so changing a label's text changes what it opens.
                System.Diagnostics.Process.Start((sender as LinkLabel).Text);
            }
            catch { }
        }

        private void pictLoginClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch { }
        }

        private void VDServiceForm_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Mouse capture is released first so the system can take over the drag that the
                // caption message starts.
                ReleaseCapture();
                SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
            catch { }
        }

        #endregion       

        /// <summary>
        /// An immutable pair of source and target paths whose values are fixed by the constructor.
        /// </summary>
        public class Folders
        {
            public string Source { get; private set; }
            public string Target { get; private set; }
            public Folders(string source, string target)
            {
                Source = source;
                Target = target;
            }
        }        
    }
}
