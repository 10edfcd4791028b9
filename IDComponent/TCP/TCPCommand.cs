using System;
using System.Collections.Generic;
using BriveDor.DiskImageBackup;
using IDComponent.AppResource;
using IDComponent.MFTEnumeration;

namespace IDComponent.TCP
{
    /// <summary>A command with a text argument.</summary>
    public class TCPCommand : TCPMessage
    {
        public TCPCommand(IDComponent.TCP.Commands command, string contents)
        {
            Command = command;
            Contents = contents;
        }

        /// <summary>The command.</summary>
        public IDComponent.TCP.Commands Command { get; set; }
    }

    /// <summary>
    /// Tells the service and the tray which user is logged in. It travels as the tray's
    /// WM_LOGIN_CHANGE command with the user name as its contents.
    /// </summary>
    public class LoginCommand : TCPCommand
    {
        public LoginCommand(bool isNewLogin, string userName, string previousUser)
            : base(IDComponent.TCP.Commands.WM_LOGIN_CHANGE, userName)
        {
            IsNewLogin = isNewLogin;
            PreviousUser = previousUser;
        }

        /// <summary>True right after a sign-in, false when a running window reconnects.</summary>
        public bool IsNewLogin { get; set; }

        /// <summary>The user logged in before.</summary>
        public string PreviousUser { get; set; }
    }

    /// <summary>Pause ("1") or resume ("0") of a running job.</summary>
    public class PauseCommand : TCPMessage
    {
        public PauseCommand(PauseType pauseType, string userName, string contents)
        {
            Pausetype = pauseType;
            UserName = userName;
            Contents = contents;
        }

        public PauseType Pausetype { get; set; }

        public string UserName { get; set; }
    }

    /// <summary>Stop ("1") of a backup or a restore, or its reset ("0").</summary>
    public class BkpRestStopCommand : TCPMessage
    {
        public BkpRestStopCommand(string userName, bool isBackup, string contents)
        {
            UserName = userName;
            IsBackup = isBackup;
            Contents = contents;
        }

        public string UserName { get; set; }

        /// <summary>True for a backup, false for a restore.</summary>
        public bool IsBackup { get; set; }
    }

    /// <summary>
    /// Progress of a running job. Contents are "kind::data", the kind a <see cref="ProgressType"/>
    /// number and the data the engine's progress record.
    /// </summary>
    public class ProgressResponse : TCPMessage
    {
        public ProgressResponse(string clientID, string contents, OpType opType, string userName, string profileName)
        {
            ClientID = clientID;
            Contents = contents;
            OpType = opType;
            UserName = userName;
            ProfileName = profileName;
        }

        public override MessageType Type
        {
            get { return MessageType.Progress; }
        }

        /// <summary>The program the job was started from; empty for a scheduled job.</summary>
        public string ClientID { get; set; }

        public OpType OpType { get; set; }

        public string UserName { get; set; }

        /// <summary>True when the service repeats the last progress to a client that just came.</summary>
        public bool IsCached { get; set; }
    }

    /// <summary>The end of a backup, restore or disk image job.</summary>
    public class BackupRestoreResult : TCPMessage
    {
        public override MessageType Type
        {
            get { return MessageType.BackupRestoreResult; }
        }

        /// <summary>"Backup", "Restore", "SchBackup" or an <see cref="IDComponent.TCP.OpType"/> name.</summary>
        public string OpType { get; set; }

        /// <summary>True when the job succeeded.</summary>
        public bool Result { get; set; }

        /// <summary>The engine's error text; empty on success.</summary>
        public string Errors { get; set; }

        public string UserName { get; set; }

        /// <summary>The session log of the job, under the profile's Session folder.</summary>
        public string SessionFile { get; set; }

        public bool IsSchedule { get; set; }

        public bool IsLocalBackup { get; set; }
    }

    /// <summary>A request to run a job in the service. Contents carry the job's parameters.</summary>
    public class ApplicationCommand : TCPMessage
    {
        public ApplicationCommand(string applicationName, ApplicationCommands command, string contents)
            : this(applicationName, command, contents, 0, string.Empty, string.Empty)
        {
        }

        public ApplicationCommand(string applicationName, ApplicationCommands command, string contents, int processId)
            : this(applicationName, command, contents, processId, string.Empty, string.Empty)
        {
        }

        public ApplicationCommand(string applicationName, ApplicationCommands command, string contents, int processId, string backupSetName)
            : this(applicationName, command, contents, processId, string.Empty, backupSetName)
        {
        }

        public ApplicationCommand(string applicationName, ApplicationCommands command, string contents, int processId, string userName, string backupSetName)
        {
            ApplicationName = applicationName;
            Command = command;
            Contents = contents;
            ProcessId = processId;
            UserName = userName;
            BackupSetName = backupSetName;
        }

        /// <summary>The program the job is run for (MAINUI).</summary>
        public string ApplicationName { get; set; }

        public ApplicationCommands Command { get; set; }

        /// <summary>The process that asked; 0 when none.</summary>
        public int ProcessId { get; set; }

        /// <summary>The Windows user that asked.</summary>
        public string UserName { get; set; }

        public string BackupSetName { get; set; }
    }

    /// <summary>Asks the service to delete entries of the local database.</summary>
    public class DeleteDBEntriesApplicationCommand : ApplicationCommand
    {
        public DeleteDBEntriesApplicationCommand(string applicationName, object deleteRequest, ApplicationCommands command, string contents, int processId)
            : base(applicationName, command, contents, processId)
        {
            DeleteRequest = deleteRequest;
        }

        /// <summary>What to delete.</summary>
        public object DeleteRequest { get; set; }
    }

    /// <summary>The content of a backup set changed; the service enumerates it again.</summary>
    public class BackupSetContentChanged : TCPMessage
    {
        public BackupSetContentChanged(string userName, string backupSetName, bool isProfileSpecific, BackupSetChangeType changeType, List<string> items, string contents, EnumRequestSource source)
        {
            UserName = userName;
            BackupSetName = backupSetName;
            IsProfileSpecific = isProfileSpecific;
            ChangeType = changeType;
            Items = items;
            Contents = contents;
            Source = source;
        }

        public string UserName { get; set; }

        public string BackupSetName { get; set; }

        public BackupSetChangeType ChangeType { get; set; }

        /// <summary>The items added or removed.</summary>
        public List<string> Items { get; set; }

        public EnumRequestSource Source { get; set; }
    }

    /// <summary>Items were added to a backup set from the Explorer context menu.</summary>
    public class BackupSetChangedFromContextMenu : TCPMessage
    {
        public BackupSetChangedFromContextMenu(string backupSetName, List<string> contents, string profileName, string userName)
        {
            BackupSetName = backupSetName;
            Contents = string.Join(Environment.NewLine, contents ?? new List<string>());
            ProfileName = profileName;
            UserName = userName;
        }

        public string BackupSetName { get; set; }

        public string UserName { get; set; }
    }

    /// <summary>Asks for the enumeration state of a backup set.</summary>
    public class EnumOperationStatusRequest : TCPMessage
    {
        public EnumOperationStatusRequest(string backupSetName)
        {
            Contents = backupSetName;
        }
    }

    /// <summary>The enumeration state of a backup set.</summary>
    public class BackupSetEnumOperationStatusMessage : TCPMessage
    {
        public string BackupSetName { get; set; }

        public EnumOperationType Status { get; set; }
    }

    /// <summary>Asks the service for the backup statistics of folders that could not be read (answered by SnapshotFolderStatsMessage).</summary>
    public class GetPermissionDeniedFoldersStats : TCPMessage
    {
        public GetPermissionDeniedFoldersStats(List<string> permissionDeniedItems)
        {
            PermissionDeniedItems = permissionDeniedItems;
        }

        public List<string> PermissionDeniedItems { get; set; }
    }

    /// <summary>Totals found so far by the enumeration of a backup set (Contents is the set).</summary>
    public class BackupEnumerationStats : TCPMessage
    {
        public long FileCount { get; set; }

        public long FileSize { get; set; }

        public bool IsMFTScanningProgressData { get; set; }

        public string MFTFileFolderName { get; set; }
    }

    /// <summary>Totals of one backup set.</summary>
    public class BackupSetEnumData
    {
        public long TotalFileCount { get; set; }

        public long TotalFileSize { get; set; }
    }

    /// <summary>Totals of every backup set, by set name.</summary>
    public class BackupSetDetailsResponse : TCPMessage
    {
        public Dictionary<string, BackupSetEnumData> BkpSetDetails { get; set; }
    }

    /// <summary>The statistics of a backup set must be read again.</summary>
    public class UpdateEnumerationStatistics : TCPMessage
    {
        public string UserName { get; set; }

        public string BackupSetName { get; set; }
    }

    /// <summary>The statistics shown must be cleared.</summary>
    public class ClearEnumerationStatistics : TCPMessage
    {
    }

    /// <summary>Sizes of the folders the snapshot could not read, by folder.</summary>
    public class SnapshotFolderStatsMessage : TCPMessage
    {
        public Dictionary<string, long> snapshotFolderStats { get; set; }
    }

    /// <summary>A backup is due after the given wait.</summary>
    public class StartAutoBkpTimerMessage : TCPMessage
    {
        public TimeSpan WaitingTime { get; set; }
    }

    /// <summary>The pending backup of a set no longer waits.</summary>
    public class StopAutoBkpTimerMessage : TCPMessage
    {
        public string BackupsetName { get; set; }
    }

    /// <summary>Restart ("true") or plain notice of a running backup whose excludes changed.</summary>
    public class RestartBackupMessage : TCPMessage
    {
        public RestartBackupMessage(bool restart, string userName, string profileName, string backupSetName, string contents)
        {
            Restart = restart;
            UserName = userName;
            ProfileName = profileName;
            BackupSetName = backupSetName;
            Contents = contents;
        }

        public bool Restart { get; set; }

        public string UserName { get; set; }

        public string BackupSetName { get; set; }
    }

    /// <summary>The user list of the machine changed.</summary>
    public class UpdateUsersInfoCommand : TCPMessage
    {
    }

    /// <summary>New CPU limit for the engine, in percent.</summary>
    public class ThrottleCPUUsageCommand : TCPMessage
    {
        public ThrottleCPUUsageCommand(int value)
        {
            Value = value;
            Contents = value.ToString();
        }

        public int Value { get; set; }
    }

    /// <summary>New nick name of the computer.</summary>
    public class UpdateNickName : TCPMessage
    {
        public UpdateNickName(string userName, string nickName, string contents)
        {
            UserName = userName;
            NickName = nickName;
            Contents = contents;
        }

        public string UserName { get; set; }

        public string NickName { get; set; }
    }

    /// <summary>The network-resource optimisation setting changed.</summary>
    public class LSOstatusChangedCommand : TCPMessage
    {
        public LSOstatusChangedCommand(string userName, string profileName, string contents)
        {
            UserName = userName;
            ProfileName = profileName;
            Contents = contents;
        }

        public string UserName { get; set; }
    }

    /// <summary>Asks the service to rebuild the database after an archive cleanup.</summary>
    public class StartArchiveCleanupDBRecreationCommand : TCPMessage
    {
        public StartArchiveCleanupDBRecreationCommand(string userName, string profileName, string backupSetName, string contents)
        {
            UserName = userName;
            ProfileName = profileName;
            BackupSetName = backupSetName;
            Contents = contents;
        }

        public string UserName { get; set; }

        public string BackupSetName { get; set; }
    }

    /// <summary>Whether the database rebuild is offered to a user.</summary>
    public class DBRecreationStatus
    {
        public bool IsEnabled { get; set; }

        public string UserName { get; set; }
    }

    /// <summary>Carries the <see cref="DBRecreationStatus"/>.</summary>
    public class ArchiveCleanupDBRecreationStatusResponse : TCPMessage
    {
        public DBRecreationStatus Response { get; set; }
    }

    /// <summary>Shows or hides the check-disk notice; it ends a disk image job like a result.</summary>
    public class ChkdskOpMessage : TCPMessage
    {
        public override MessageType Type
        {
            get { return MessageType.BackupRestoreResult; }
        }

        public bool bShow { get; set; }
    }

    /// <summary>Shows or hides a notice about the system partition restore.</summary>
    public class SystemPartitionRestoreMessage : TCPMessage
    {
        public string Message { get; set; }

        public bool Show { get; set; }
    }

    /// <summary>Shows or hides the placeholder while a disk image backup starts.</summary>
    public class DummyProgressMessage : TCPMessage
    {
        public bool Show { get; set; }
    }

    /// <summary>The disks of the machine.</summary>
    public class DiskListResponse : TCPMessage
    {
        public List<RestoreUtil.DiskData> DiskList { get; set; }
    }
}
