using System;

namespace IDComponent.Utility
{
    /// <summary>
    /// The enums and small records that belong to Util.
    /// </summary>
    public partial class Util
    {
        /// <summary>How the backup views are laid out.</summary>
        public enum BackupControlAlign
        {
            OriginalAlignment,
            Full,
            Left,
            Right,
            centerRight,
            AllControl,
            OnlyOneControl,
            BackupOnly,
            AlignForBackup,
            AlignLocalBackupset,
            AlignMappedDrive,
            OnlineBackupControl,
            LocalBackupControl,
            LocalBackupEventControl,
            NetworkBackupControl
        }

        /// <summary>Which backup view a control is.</summary>
        public enum BackupControlType
        {
            Default = 0,
            Online = 1,
            OnlineBackup = Online,
            OnlineBkp = Online,
            Local = 2,
            LocalBackup = Local,
            LocalBkp = Local,
            MappedDrive = 3,
            Network = MappedDrive,
            NetworkBackup = MappedDrive,
            PortableHardDisk = 4,
            Scheduler = 5
        }

        /// <summary>The operation a "nothing selected" message is about.</summary>
        public enum MessageBoxOperation
        {
            SHOW_NOT_SELECTED,
            restore,
            Delete,
            Share,
            MOVE,
            MsgClearCache
        }

        /// <summary>The kind of VMware host a login goes to.</summary>
        public enum VMwareHostType
        {
            Esx = 0,
            EsxServer = Esx,
            VMWARE_ESX_SERVER = Esx,
            VCenter = 1,
            vCenterServer = VCenter,
            VMWARE_VCENTER_SERVER = VCenter,
            VMWARE_FT = 2
        }

        /// <summary>The VMware server of a VMware backup set.</summary>
        public class VMServerDetails
        {
            public string Server;
            public string Port;
            public string Username;
            public string Password;
            public string BackupPath;
            public string LoginType;
            public string VMVersion;
        }

        /// <summary>One virtual machine of a VMware backup set.</summary>
        public class VMListDeatils
        {
            public string vm_datacentre;
            public string vm_ip;
            public string vm_name;
            public string vm_vmxpath;
            public string vm_size;
            public VMServerDetails vmSrvDetails;
        }

        /// <summary>One disk of a disk image backup set.</summary>
        public class DiskImageDetails
        {
            public string SourceDiveLetter;
            public string DestinationPath;
        }

        /// <summary>The progress a backup view shows.</summary>
        public class ProgressStateEventArgs : EventArgs
        {
            public ProgressStateEventArgs(string progrsPercentage, bool isLabelVisible)
            {
                ProgrsPercentage = progrsPercentage;
                bIsLabelVisible = isLabelVisible;
            }

            public string ProgrsPercentage { get; private set; }

            public bool bIsLabelVisible { get; private set; }
        }

        /// <summary>The account signed in changed.</summary>
        public class UserChangedEventArgs : EventArgs
        {
            public UserChangedEventArgs(string prevUserName, string currentUser)
            {
                PrevUserName = prevUserName;
                CurrentUser = currentUser;
            }

            public string PrevUserName { get; private set; }

            public string CurrentUser { get; private set; }
        }

        /// <summary>A status: "1" to stop polling the service, "0" to go on.</summary>
        public class StatusEventArgs : EventArgs
        {
            public StatusEventArgs(string status)
            {
                Status = status;
            }

            public string Status { get; private set; }
        }

        /// <summary>Whether a save succeeded.</summary>
        public class UpdateStatusEventArgs : EventArgs
        {
            public UpdateStatusEventArgs(bool isSuccess)
            {
                IsSuccess = isSuccess;
            }

            public bool IsSuccess { get; private set; }
        }
    }
}
