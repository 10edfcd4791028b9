/*
 * Declares a delegate for passing back a response string and the set of channel kinds.
 */
using System.Windows.Forms;

namespace RemoteManagement
{
    public delegate void delReturnResponse(string response);

    namespace RemoteManageUtil
    {
        /// <summary>
        /// Members take the implicit values 0 to 14 in order, so inserting or reordering members
        /// shifts any stored numbers.
        /// </summary>
        public enum ChannelType
        {
            scheduler,
            backupset,
            settings,
            treeview,
            log,
            backupstatus,
            restore,
            progress,
            startstop,
            bkpsetnames,
            register,
            archivecleanup,
            adoption,
            defaultbackupset,
            localbackupset
        }
    }
}
