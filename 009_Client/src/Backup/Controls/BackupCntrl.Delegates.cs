/*
 * Declares the backup set name predicates and the delegate types used by the partial BackupCntrl
 * class for its callbacks. Two predicates compare a candidate string with the selected
 * backupSetName field, and one matches the per-profile name built from the default set name.
 */
namespace Backup.Controls
{
    using System;
    using System.Windows.Forms;
    using System.Security;
    using System.Runtime.InteropServices;

    using IDComponent;
    using IDComponent.Utility;
    using Newtonsoft.Json.Linq;
    using Microsoft.Win32;
    using System.Management.Automation;
    using System.Management.Automation.Runspaces;
    using System.Resources;

    public partial class BackupCntrl : UserControl
    {
        /// <summary>
        /// Compares with string.Equals, so the match is ordinal and case-sensitive, and a null k
        /// throws because Equals is called on it.
        /// </summary>
        private bool CheckBackupSetName(string k)
        {
            return k.Equals(this.backupSetName);
        }

        /// <summary>
        /// Lowercases both sides with the invariant culture, so the result does not depend on the
        /// machine's culture; for example, "Default_Work" matches when the constant lowercases to
        /// "default" and the profile name to "work".
        /// </summary>
        private bool IsCustomSetForOldProfiles(string s)
        {
            return (s.ToLowerInvariant() == (DEFAULT_BKPSET.ToLowerInvariant() + "_" + Util.GetCurrentProfilename().ToLowerInvariant()));
        }

        /// <summary>
        /// Uses the same ordinal comparison against backupSetName as CheckBackupSetName.
        /// </summary>
        private bool CheckMappedBackupsetExists(string k)
        {
            return k.Equals(this.backupSetName);
        }

        public delegate void AlignCtrlHandler(Util.BackupControlAlign BkpControlAlign);
        private delegate void PauseDelegate(bool bpause);
        public delegate void BackupTypeChangedHandler(bool isOnline);
        public delegate void SelectedIndexChangedHandler();
        private delegate void ShowBackupProgressDelegate(bool bShowProgress);
        private delegate void ShowProgressPnl();
        /// <summary>
        /// isForceRestart defaults to false, so callers can omit it.
        /// </summary>
        public delegate bool LaunchBackupHandler(string backupLocation, Util.BackupControlType backuptype, bool isForceRestart = false);
        public delegate void LaunchScheduleHandler(String e);
        public delegate void RefreshQuotaHandler();
        public delegate void QuotaUpdate();
        public delegate void BackupsetupdateHandler(string backupsetname);
        public delegate void BackupsetrenameeHandler(string prevbkpset, string updatedbkpset);
        private delegate void delegateLoadBkSet();
        public delegate void LaunchAdvanceBkpHandler();
        public delegate void MappedbkpsetExistsHandler(bool mappedSetExists);
        public delegate void ReloadNetworkBackupsetHandler();
    }
}
