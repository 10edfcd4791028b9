using System.Collections.Generic;
using System.IO;
using System.Linq;
using IDComponent.MFTEnumeration;
using IDComponent.Utility;

namespace BrimeRel
{
    /// <summary>
    /// Checks a backup set's selection against the disk: items that no longer exist are traced,
    /// and the set is enumerated again so its file list matches what is there.
    /// </summary>
    class BackupSetVerifier
    {
        private static BackupSetVerifier instance = new BackupSetVerifier();

        public static BackupSetVerifier Instance
        {
            get { return instance; }
        }

        private BackupSetVerifier()
        {
        }

        /// <summary>
        /// Verifies the set named in the request; with bFullScan the enumeration walks every item
        /// again rather than only the changes.
        /// </summary>
        public void VerifySelection(EnumReqeuestData requestData, bool bFullScan)
        {
            Util objUtil = new Util(Util.GetLocalPath(), null, requestData.ProfileName);
            List<string> items = new List<string>();
            objUtil.ReadBackupSetContent(requestData.BackupSetName, requestData.UserName, ref items);
            List<string> missing = items.Where(item => !File.Exists(item) && !Directory.Exists(item)).ToList();
            if (missing.Count > 0)
            {
                objUtil.Write_Trace("VerifySelection: " + requestData.BackupSetName + " has " + missing.Count + " missing item(s): " + string.Join(", ", missing.ToArray()));
            }
            FileEnumHandler.Instance.EnqueueRequest(new FileEnumRequest(requestData.BackupSetName, requestData.UserName, requestData.ProfileName,
                false, BackupSetChangeType.Default, missing, bFullScan, EnumRequestSource.DEFAULT));
        }
    }
}
