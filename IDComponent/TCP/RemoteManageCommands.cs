namespace IDComponent.TCP
{
    /// <summary>The schedule of a backup set changed, on this machine or from the web console.</summary>
    public class RemoteManageSchCommand : TCPMessage
    {
        public RemoteManageSchCommand(string userName, string backupSetName, string schContent, string profileName, string contents)
        {
            UserName = userName;
            BackupSetName = backupSetName;
            SchContent = schContent;
            ProfileName = profileName;
            Contents = contents;
        }

        public string UserName { get; set; }

        public string BackupSetName { get; set; }

        /// <summary>The schedule record for the web console.</summary>
        public string SchContent { get; set; }
    }

    /// <summary>A backup set changed; Contents carry a drive or a note.</summary>
    public class RemoteManageBkpSetCommand : TCPMessage
    {
        public RemoteManageBkpSetCommand(string userName, string backupSetName, string profileName, string contents)
        {
            UserName = userName;
            BackupSetName = backupSetName;
            ProfileName = profileName;
            Contents = contents;
        }

        public string UserName { get; set; }

        public string BackupSetName { get; set; }
    }

    /// <summary>A backup set was added or removed; Contents name it.</summary>
    public class RemoteManagBkpsetNameCommand : TCPMessage
    {
        public RemoteManagBkpsetNameCommand(string userName, string profileName, bool isBkpsetAdd, string contents)
        {
            UserName = userName;
            ProfileName = profileName;
            IsBkpsetAdd = isBkpsetAdd;
            Contents = contents;
        }

        public string UserName { get; set; }

        public bool IsBkpsetAdd { get; set; }
    }

    /// <summary>The settings of a user changed.</summary>
    public class RemoteManageSettingsCommand : TCPMessage
    {
        public RemoteManageSettingsCommand(string userName, string profileName, string settingName, string settingValue, string contents, bool isMachineNameChanged)
        {
            UserName = userName;
            ProfileName = profileName;
            SettingName = settingName;
            SettingValue = settingValue;
            Contents = contents;
            IsMachineNameChanged = isMachineNameChanged;
        }

        public string UserName { get; set; }

        public string SettingName { get; set; }

        public string SettingValue { get; set; }

        public bool IsMachineNameChanged { get; set; }
    }

    /// <summary>The logs of a user changed.</summary>
    public class RemoteManageLogCommand : TCPMessage
    {
        public RemoteManageLogCommand(string userName, string profileName, string contents)
        {
            UserName = userName;
            ProfileName = profileName;
            Contents = contents;
        }

        public string UserName { get; set; }
    }

    /// <summary>Remote management on ("0") or off; from the service, a status record.</summary>
    public class RemoteManageStatusCommand : TCPMessage
    {
        public RemoteManageStatusCommand(string userName, string contents)
        {
            UserName = userName;
            Contents = contents;
        }

        public string UserName { get; set; }
    }

    /// <summary>The settings lock of a user changed.</summary>
    public class RemoteManageLockCommand : TCPMessage
    {
        public RemoteManageLockCommand(string userName, string contents)
        {
            UserName = userName;
            Contents = contents;
        }

        public string UserName { get; set; }
    }

    /// <summary>A restore was started or ended from the web console.</summary>
    public class RemoteManageRestoreCommand : TCPMessage
    {
        public RemoteManageRestoreCommand(string userName, string profileName, bool refreshAll, string contents)
        {
            UserName = userName;
            ProfileName = profileName;
            RefreshAll = refreshAll;
            Contents = contents;
        }

        public string UserName { get; set; }

        /// <summary>True when every restore control must be refreshed.</summary>
        public bool RefreshAll { get; set; }
    }

    /// <summary>Remote management stops for a user that signed out.</summary>
    public class RemoteManageStopCommand : TCPMessage
    {
        public RemoteManageStopCommand(string userName, string profileName, string contents)
        {
            UserName = userName;
            ProfileName = profileName;
            Contents = contents;
        }

        public string UserName { get; set; }
    }

    /// <summary>The archive cleanup settings changed; Contents carry them.</summary>
    public class RemoteManagArchiveCleanupCommand : TCPMessage
    {
    }

    /// <summary>This computer takes over (adopts) the backups of another one.</summary>
    public class RemoteManageAdoptionRequestCommand : TCPMessage
    {
        public RemoteManageAdoptionRequestCommand(string userName, string currentProfName, string oldMachineProfile, string oldMacID, bool isOldDataRequired, string oldDeviceID, bool isProfileSpecific)
        {
            UserName = userName;
            CurrentProfName = currentProfName;
            OldMachineProfile = oldMachineProfile;
            OldMacID = oldMacID;
            IsOldDataRequired = isOldDataRequired;
            OldDeviceID = oldDeviceID;
            IsProfileSpecific = isProfileSpecific;
        }

        public string UserName { get; set; }

        public string CurrentProfName { get; set; }

        public string OldMachineProfile { get; set; }

        public string OldMacID { get; set; }

        public string OldDeviceID { get; set; }

        /// <summary>True when the old computer's sets, schedules and settings are taken over.</summary>
        public bool IsOldDataRequired { get; set; }
    }
}
