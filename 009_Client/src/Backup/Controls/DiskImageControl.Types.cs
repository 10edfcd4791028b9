/*
 * Declares plain data holders for the disk-image feature, none of which contain logic. There is a
 * struct nested in the partial DiskImageControl describing one disk row for a list view, a
 * delegate type that takes one string and returns a bool, a progress response object, and a drive
 * record.
 */
using Microsoft.Win32;
using System;
using System.Windows.Forms;
using Microsoft.Win32.SafeHandles;
using System.IO;
using System.Management;
using IDComponent;
using IDComponent.Utility;

namespace Backup.Controls
{
    public partial class DiskImageControl : UserControl
    {
        public struct DiskImgListViewDetails
        {
            public string Name;
            public string Type;
            public string TotalSize;
            public string FreeSpace;
            public string DiskId;
        }

        public delegate bool LaunchDiskImgHandler(string strBackupOrRestore);

    }

    /// <summary>
    /// Every progress figure, including the percentage and the times, is kept as a string, so
    /// callers must parse it before doing arithmetic.
    /// </summary>
    public class DiskImageParserResponse
    {
        public string ProgressStatus
        {
            get;
            set;
        }

        public string ProgressPercentage
        {
            get;
            set;
        }

        public string TotElapsedTime
        {
            get;
            set;
        }

        public string TotTimeLeft
        {
            get;
            set;
        }

        public string SourceDrive
        {
            get;
            set;
        }

        public string DestinationDrive
        {
            get;
            set;
        }

        /// <summary>
        /// This is the only non-string member of the response.
        /// </summary>
        public bool IsIncrementalBackup
        {
            get;
            set;
        }
    }

    public class DriveInformation
    {
        public string DriveName;
        public string DriveType;
        public string FreeSpace;
        public string ProviderName;
    }
}
