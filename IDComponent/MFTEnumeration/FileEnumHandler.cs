/*
 * Counts the files and bytes under each item of a backup set on one background thread and keeps
 * the results in EnumerationStatistics. EnqueueRequest drops any waiting request for the same user
 * and set, appends the new one, starts the worker the first time and signals it. Work takes
 * requests from the front of the queue one at a time and waits on the event when the queue is
 * empty. Enumerate marks the set as in progress, stores one Statistics per item and then marks the
 * set completed; Count walks each item recursively and skips excluded paths.
 */
namespace IDComponent.MFTEnumeration
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Threading;
    using IDComponent.Utility;

    /// <summary>
    /// Works off enumeration requests one at a time on its own thread: for each item of the
    /// backup set it counts the files and bytes that are not excluded and keeps them in
    /// <see cref="EnumerationStatistics"/>. A newer request for the same set replaces a waiting one.
    /// </summary>
    public class FileEnumHandler
    {
        private static readonly FileEnumHandler m_Instance = new FileEnumHandler();
        private readonly List<FileEnumRequest> m_Queue = new List<FileEnumRequest>();
        private readonly AutoResetEvent m_Signal = new AutoResetEvent(false);
        private Thread m_Worker;

        public static FileEnumHandler Instance
        {
            get { return m_Instance; }
        }

        /// <summary>Queues the request; the worker starts with the first one.</summary>
        public void EnqueueRequest(FileEnumRequest request)
        {
            lock (m_Queue)
            {
                // Matching ignores case. A request the worker has already taken is no longer in
                // the list, so it still runs to its end.
                m_Queue.RemoveAll(r => string.Equals(r.UserName, request.UserName, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(r.BackupSetName, request.BackupSetName, StringComparison.OrdinalIgnoreCase));
                m_Queue.Add(request);
                if (m_Worker == null)
                {
                    m_Worker = new Thread(Work);
                    m_Worker.IsBackground = true;
                    m_Worker.Name = "FileEnumHandler";
                    m_Worker.Start();
                }
            }
            // The event is set after the lock is released. An AutoResetEvent stays set until a
            // wait consumes it, so a request added between the worker's empty check and its
            // WaitOne is not missed.
            m_Signal.Set();
        }

        /// <summary>Counts the items of the request's set into the statistics.</summary>
        private void Enumerate(FileEnumRequest request)
        {
            EnumerationStatistics stats = EnumerationStatistics.Instance;
            // For Remove the set's content is not read, so only the removed items' counts are
            // dropped and the set is then marked completed.
            List<string> items = request.ChangeType == BackupSetChangeType.Remove ? new List<string>() : ReadBackupSetItems(request);
            if (request.ChangeType == BackupSetChangeType.Remove)
            {
                stats.RemoveStatistics(request.UserName, request.BackupSetName, request.ChangedItems);
            }
            else if (request.ChangedItems.Count > 0 && !request.FullScan)
            {
                items = request.ChangedItems;
            }
            // A null item with false clears the completed flag, so GetStatistics reports the set
            // as still counting until the last call.
            stats.SetStatistics(request.UserName, request.BackupSetName, null, false);
            foreach (string item in items)
            {
                long size = 0, count = 0;
                Count(item, ref size, ref count);
                // Any earlier entry for the same path is replaced, not added to.
                stats.SetStatistics(request.UserName, request.BackupSetName, new Statistics { Path = item, Size = size.ToString(), Count = count.ToString() }, false);
            }
            stats.SetStatistics(request.UserName, request.BackupSetName, null, true);
        }

        private void Work()
        {
            while (true)
            {
                FileEnumRequest request = null;
                lock (m_Queue)
                {
                    if (m_Queue.Count > 0)
                    {
                        request = m_Queue[0];
                        m_Queue.RemoveAt(0);
                    }
                }
                if (request == null)
                {
                    // Sleeps until the next EnqueueRequest sets the event.
                    m_Signal.WaitOne();
                    continue;
                }
                try
                {
                    Enumerate(request);
                }
                catch (Exception)
                {
                    // a failed enumeration leaves the set's last counts
                }
            }
        }

        private static void Count(string sPath, ref long size, ref long count)
        {
            // The exclusion check comes before the existence check, so an excluded folder adds
            // nothing for its whole subtree.
            if (ExcludedItems.Instance.IsExcluded(sPath))
            {
                return;
            }
            if (File.Exists(sPath))
            {
                size += new FileInfo(sPath).Length;
                count++;
                return;
            }
            if (!Directory.Exists(sPath))
            {
                return;
            }
            try
            {
                // Each child folder is counted in its own call with its own catch, so an
                // unreadable subfolder drops only its own entries.
                foreach (string entry in Directory.EnumerateFileSystemEntries(sPath))
                {
                    Count(entry, ref size, ref count);
                }
            }
            catch (UnauthorizedAccessException)
            {
                // a folder that cannot be read adds nothing
            }
        }

        private static List<string> ReadBackupSetItems(FileEnumRequest request)
        {
            List<string> items = new List<string>();
            Util util = new Util(Util.GetAppDataPath(), AppDomain.CurrentDomain.BaseDirectory);
            util.ReadBackupSetContent(request.BackupSetName, request.UserName, ref items);
            return items;
        }
    }
}
