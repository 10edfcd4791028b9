/*
 * Finds the folder where a dragged item was dropped by watching every ready non-CD drive for new
 * files named __DragNDrop__Temp__*.tmp. A file counts only if it appears outside the temp folder
 * while objDragItem is set. OnFileDropPathFound then turns all watchers off, deletes the file,
 * clears objDragItem and raises StartDragDropRestore with the file's folder. The watchers stay off
 * until CreateFileWatchers runs again, which builds them on its first call and re-enables them
 * afterwards.
 */
using System;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using Client.TreeViews;

namespace Client.Utility
{
    public class WatcherSystem
    {
        public const string DRAG_SOURCE_PREFIX = "__DragNDrop__Temp__";
        System.IO.FileSystemWatcher tempDirectoryWatcher;
        public Hashtable watchers = null;
        System.IO.FileSystemWatcher watcher;
        /// <summary>
        /// Must be non-null when the marker file appears, or the drop is ignored. It is cleared
        /// after every found path.
        /// </summary>
        internal object objDragItem = null;
        IDComponent.Utility.Util objUtil;

        public WatcherSystem()
        {
            GlobalOperation GlobalOp = new GlobalOperation();
            objUtil = new IDComponent.Utility.Util(GlobalOp.sAppPath, GlobalOp.sEXEPath);
        }

        /// <summary>
        /// Builds or re-enables the watchers; errors are only traced.
        /// </summary>
        private void TempDirectoryWatcherCreated(object sender, FileSystemEventArgs e)
        {
            try
            {
                CreateFileWatchers();
            }
            catch(Exception ex)
            {
                objUtil.Write_Trace("TempDirectoryWatcherCreated: " + ex.Message);
            }
        }

        public delegate void RestoreStart(string sTargetPath);
        public event RestoreStart StartDragDropRestore;

        private void FileWatcherCreated(object sender, FileSystemEventArgs e)
        {
            try
            {
                // Files under the temp folder are skipped. Contains is case-sensitive, so the temp
                // path must match in case.
                if (!e.FullPath.Contains(Path.GetTempPath()))
                {
                    OnFileDropPathFound(e.FullPath);
                }
            }
            catch(Exception ex)
            {
                objUtil.Write_Trace("FileWatcherCreated: " + ex.Message);
            }
        }

        private void OnFileDropPathFound(String dropedFilePath)
        {
            try
            {
                EnableFileWatchers(false);

                if (dropedFilePath.Trim() != String.Empty && objDragItem != null)
                {
                    if (IDComponent.Utility.Util.FileExists_Long(dropedFilePath))
                    {
                        // A failed delete is traced with the last Win32 error. The event is raised
                        // either way.
                        if (!IDComponent.Utility.Util.DeleteFileEx(dropedFilePath))
                        {
                            objUtil.Write_Trace("Drag file not deleted: " + dropedFilePath + "::" + IDComponent.Utility.UtilDeclare.GetLastError().ToString());
                        }
                        else
                            objUtil.Write_Trace("Drag file deleted: " + dropedFilePath);
                    }
                    else
                    {
                        objUtil.Write_Trace("Drag file not exist: " + dropedFilePath);
                    }
                    if (StartDragDropRestore != null)
                    {
                        // Keeps everything up to and including the last backslash:
                        // D:\Docs\__DragNDrop__Temp__1.tmp gives D:\Docs\. A path with no
                        // backslash gives an empty string.
                        String sPath = dropedFilePath.Substring(0, dropedFilePath.LastIndexOf('\\') + 1);

                        StartDragDropRestore(sPath);
                    }
                }

                // Cleared even when nothing was raised, so each drag needs objDragItem set again.
                objDragItem = null;
            }
            catch (Exception ex)
            {
                objUtil.Write_Trace("OnFileDropPathFound: " + ex.Message);
            }
        }

        public void CreateFileWatchers()
        {
            // Watchers are collected here and published to watchers only when every drive
            // succeeds. On an exception the partial set is disabled and disposed and watchers
            // stays null, so the next call tries again.
            Hashtable tempWatchers = null;
            try
            {
                // Later calls keep the existing set and only re-enable it, so drives attached
                // afterwards get no watcher.
                if (watchers == null)
                {
                    int i = 0;
                    String[] logicalDrives;
                    tempWatchers = new Hashtable();
                    Console.WriteLine("CreateFileWatchers");

                    logicalDrives = Directory.GetLogicalDrives();

                    foreach (String drives in logicalDrives)
                    {
                        DriveInfo info = new DriveInfo(drives);
                        // Drives that aren't ready, such as an empty removable drive, get no
                        // watcher, and neither do CD-ROM drives.
                        if (info.IsReady)
                        {
                            if (info.DriveType != DriveType.CDRom)
                            {
                                if (Directory.Exists(drives))
                                {
                                    watcher = new FileSystemWatcher();

                                    watcher.Filter = String.Format("{0}*.tmp", DRAG_SOURCE_PREFIX);
                                    watcher.NotifyFilter = NotifyFilters.FileName;
                                    watcher.Created += new FileSystemEventHandler(FileWatcherCreated);
                                    watcher.IncludeSubdirectories = true;
                                    watcher.Path = drives;
                                    watcher.EnableRaisingEvents = true;
                                    // i grows only when a watcher is added, so the keys run from
                                    // file_watcher0 to file_watcherN-1 without gaps.
                                    // EnableFileWatchers relies on this.
                                    tempWatchers.Add("file_watcher" + i.ToString(), watcher);
                                    i++;
                                }
                            }
                        }
                    }
                    watchers = tempWatchers;
                    tempWatchers = null;
                }
                else
                    EnableFileWatchers(true);
            }
            catch (Exception e)
            {
                objUtil.Write_Trace("CreateFileWatchers: " + e.Message);
                if (tempWatchers != null)
                {
                    foreach (FileSystemWatcher w in tempWatchers.Values)
                    {
                        w.EnableRaisingEvents = false;
                        w.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Looks up keys by index from 0 to Count-1. Each watcher has its own try, so one failure
        /// doesn't stop the rest. With no watchers it does nothing.
        /// </summary>
        public void EnableFileWatchers(bool bEnable)
        {
            try
            {
                if (watchers != null && watchers.Count > 0)
                {
                    for (int i = 0; i < watchers.Count; i++)
                    {
                        try
                        {
                            ((System.IO.FileSystemWatcher)watchers["file_watcher" + i.ToString()]).EnableRaisingEvents = bEnable;
                        }
                        catch
                        {
                        }
                    }
                }
            }
            catch (Exception e)
            {
                objUtil.Write_Trace("ClearFileWatchers: " + e.Message);
            }
        }
    }
}
