using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using IDComponent.AppResource;
using IDComponent.Utility;

namespace BrimeRel
{
    /// <summary>
    /// The service's own daily uploads for each signed-in account: its backup and restore logs
    /// (to the server folder backup_restore_logs_do_not_delete) and small thumbnails of the
    /// pictures in its default backup sets (to IBThumbImages), which the web views show. Both
    /// folders are hidden from the restore views.
    /// </summary>
    class UtilityLogThumbBackup
    {
        private const string LOG_FOLDER = "backup_restore_logs_do_not_delete";
        private const string THUMB_FOLDER = "IBThumbImages";
        private const int THUMB_SIZE = 128;
        private static readonly string[] ImageExtensions = { ".jpg", ".jpeg", ".png", ".bmp", ".gif" };

        private string APPPATH = string.Empty;
        private string EXEPATH = string.Empty;
        private string IBCOMMON = string.Empty;
        private string ELMERAIDRIVE = string.Empty;
        private string IBWINSERVERINI = string.Empty;
        private Util objUtil;

        public UtilityLogThumbBackup(string localPath, string exePath)
        {
            APPPATH = localPath;
            EXEPATH = exePath;
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            objUtil = new Util(APPPATH, EXEPATH);
        }

        /// <summary>
        /// Uploads the session logs (in the profiles' Session folders) of every signed-in account,
        /// ten minutes after the start and then every 24 hours, while the service runs.
        /// </summary>
        public void StartUtilityBackup(string guid)
        {
            RunDaily(guid, 10, username =>
            {
                List<string> logs = new List<string>();
                foreach (string profile in objUtil.GetLoggedInProfileUsers().Where(p => string.Equals(p.Value, username, StringComparison.OrdinalIgnoreCase)).Select(p => p.Key))
                {
                    objUtil.GetListofFolders(APPPATH + IBCOMMON + "\\" + profile + "\\Session\\", true, ref logs);
                }
                return logs;
            }, LOG_FOLDER);
        }

        /// <summary>
        /// Makes thumbnails of the pictures changed since the last run in the default backup sets
        /// of every signed-in account and uploads them, fifteen minutes after the start and then
        /// every 24 hours, while the service runs.
        /// </summary>
        public void StartThumbBackup(string guid)
        {
            RunDaily(guid, 15, MakeThumbnails, THUMB_FOLDER);
        }

        private void RunDaily(string guid, int firstDelayMinutes, Func<string, List<string>> collectFiles, string serverFolder)
        {
            int waitIntervalInMillSecs = firstDelayMinutes * 60 * 1000;
            try
            {
                while (guid.ToLowerInvariant() == "brimerel")
                {
                    Thread.Sleep(waitIntervalInMillSecs);
                    waitIntervalInMillSecs = 24 * 60 * 60 * 1000;
                    foreach (string username in objUtil.GetLoggedInProfileUsers().Values.Distinct(StringComparer.OrdinalIgnoreCase))
                    {
                        List<string> files = collectFiles(username);
                        if (files.Count > 0)
                        {
                            Upload(username, files, serverFolder);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("Error in UtilityLogThumbBackup (" + serverFolder + ")->" + ex.ToString());
            }
        }

        /// <summary>
        /// Writes thumbnails of the pictures modified since the last run into
        /// IBCOMMON\user\IBThumbImages\, one folder per drive letter ("C:\a\b.jpg" gives
        /// IBThumbImages\C\a\b.jpg), and returns them.
        /// </summary>
        private List<string> MakeThumbnails(string username)
        {
            List<string> thumbnails = new List<string>();
            string lastRun = string.Empty;
            string userFolder = APPPATH + IBCOMMON + "\\" + username + "\\";
            objUtil.ReadUserProfile(userFolder, IBWINSERVERINI, ELMERAIDRIVE, "LastThumbBackup", ref lastRun);
            long lastRunTicks;
            DateTime since = long.TryParse(lastRun, out lastRunTicks) ? new DateTime(lastRunTicks) : DateTime.MinValue;
            DateTime startedAt = DateTime.Now;

            List<string> backupSets = new List<string>();
            objUtil.ReadXMLBackupset(username, ref backupSets, (int)BackupSetType.Default);
            foreach (string backupSet in backupSets)
            {
                List<string> items = new List<string>();
                objUtil.ReadBackupSetContent(backupSet, username, ref items);
                foreach (string item in items)
                {
                    List<string> pictures = new List<string>();
                    if (Directory.Exists(item))
                    {
                        objUtil.GetListofFolders(item, true, ref pictures);
                    }
                    else if (File.Exists(item))
                    {
                        pictures.Add(item);
                    }
                    foreach (string picture in pictures.Where(p => ImageExtensions.Contains(Path.GetExtension(p).ToLowerInvariant()) && File.GetLastWriteTime(p) > since))
                    {
                        string thumbnail = (userFolder + THUMB_FOLDER + "\\" + picture.Replace(":", string.Empty).TrimStart('\\', '/')).Replace('\\', Path.DirectorySeparatorChar);
                        try
                        {
                            Directory.CreateDirectory(Path.GetDirectoryName(thumbnail));
                            using (Image image = Image.FromFile(picture))
                            {
                                double scale = Math.Min(1.0, (double)THUMB_SIZE / Math.Max(image.Width, image.Height));
                                using (Image small = image.GetThumbnailImage(Math.Max(1, (int)(image.Width * scale)), Math.Max(1, (int)(image.Height * scale)), () => false, IntPtr.Zero))
                                {
                                    small.Save(thumbnail, ImageFormat.Jpeg);
                                }
                            }
                            thumbnails.Add(thumbnail);
                        }
                        catch (Exception ex)
                        {
                            objUtil.Write_Trace("Thumbnail of " + picture + " failed: " + ex.Message);
                        }
                    }
                }
            }
            objUtil.WriteUserProfile(userFolder, IBWINSERVERINI, ELMERAIDRIVE, "LastThumbBackup", startedAt.Ticks.ToString());
            return thumbnails;
        }

        /// <summary>Backs the files up through the engine into the account's server folder.</summary>
        private void Upload(string username, List<string> files, string serverFolder)
        {
            string password = string.Empty, pvtKey = string.Empty, errors = string.Empty;
            objUtil.ReadEvsEncPswdPvtKey(username, false, ref password, ref pvtKey);
            string listFile = APPPATH + IBCOMMON + "\\" + username + "\\" + serverFolder + "_list.txt";
            File.WriteAllLines(listFile, files.ToArray(), new UTF8Encoding(false));
            IDComponent.BackupRestore.Backup backup = new IDComponent.BackupRestore.Backup();
            if (!backup.StartBackup(APPPATH, EXEPATH, username, password, pvtKey, listFile, "/" + serverFolder + "/", objUtil.GetDeviceInfo(username).DeviceID, objUtil.GetProxyStatus(), ref errors))
            {
                objUtil.Write_Trace("Upload to " + serverFolder + " for " + username + " failed: " + errors);
            }
        }
    }
}
