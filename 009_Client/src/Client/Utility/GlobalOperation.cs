/*
 * Holds the settings of one operation as public fields that callers fill in and hand on, for
 * example to the parser, which switches on OpType. Construction copies the account's credentials,
 * paths and profile name from the shared UserDetails instance. An instance therefore reflects the
 * account as it was when the instance was created. Working-file names default to fixed relative
 * names. The temp folder and the terminate file are derived from the profile name.
 */
using System.Windows.Forms;
using System.Management.Automation;

namespace Client.Utility
{
    public class GlobalOperation
    {
        public string sCancelFile = "Cancel.txt";
        public string sDestPath = "";
        public string sErrorLog = "ErrorFile.txt";
        public string sErrors = "";
        public string sFilesFrom = "";
        public string sOutputLog = "OutputFile.txt";
        public string sUsername = "";
        public string sPassword = "";
        public string sPvtKey = "";
        public string sPasswordEvsEnc ="";
        public string sPvtKeyEvsEnc="";
        public string sSyncUsername = "";
        public string sSyncPassword = "";
        public string sArgsFile = "args.txt";
        public string sBWfile = "";
        public string sSourcePath = "";
        public string OpType = "";
        public string OpName = "";
        public string sLocalTemp = string.Empty;
        public string sAppPath = "";
        public string sBackupTemp = "Backup";
        public string sTerminateFile = string.Empty;
        public string sLogPath = "";
        public string sEXEPath = "";
        public string sVSSTempPath = "";
        public string sSessionFile = "";
        public int nPortable = 1;
        /// <summary>
        /// Field initializers run before the constructor body and copy the current UserDetails
        /// statics. Later changes to those statics do not reach an existing instance.
        /// </summary>
        public string sValidRefDBName = UserDetails.sValidRefDBName;
        public int nPortableRecoverCnt = UserDetails.nPortableRecoverCnt;
        public string sPortablePath = "";
        public string sNoMirrorPath = "";
        public int nTotRetryCount;
        public long frmHandle;
        public System.Diagnostics.Process pWinProcess;
        public string sBkpsetFile = "";
        public bool bNoMirrorPath;
        public bool bIsRelativePath;
        public string sPortNum;
        public bool bIsLocalBackup;
        public string sSSLExeName = "";
        public string sRestoreVersion = "0";
        public long nFileDelCount;
        public string deviceID = string.Empty;
        public string sprofilename = string.Empty;
        public bool IsSnapShotRestore { get; set; }
        public bool isTrashRestore = false;
        public bool org_loc_restore = false;
        public bool IsMappedDriveBackup;

        public bool IsImpersonationRequired { get; set; }

        /// <summary>
        /// A bool auto-property starts false. DefaultValue only informs designers and serializers
        /// and sets nothing.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        public bool IsMultiEngineBackup { get; set; }        

        public GlobalOperation()
        {
            // The first GetUserDetailsObj call creates and fills the shared instance, and every
            // later call returns that same instance.
            sUsername = UserDetails.GetUserDetailsObj().sUsername;
            sPassword = UserDetails.GetUserDetailsObj().sPassword;
            sPvtKey = UserDetails.GetUserDetailsObj().sPvtKey;
            sAppPath = UserDetails.GetUserDetailsObj().sAppPath;
            sLogPath = UserDetails.GetUserDetailsObj().sLogPath;
            sEXEPath = UserDetails.GetUserDetailsObj().sEXEPath;
            sSyncUsername = UserDetails.GetUserDetailsObj().sSyncUsername;
            sSyncPassword = UserDetails.GetUserDetailsObj().sSyncPassword;
            // For a profile name P, the temp folder is StripSpecialChars(P) followed by \IDTEMP.
            // The terminate file is int_term + StripSpecialChars(P) + .txt.
            sLocalTemp = IDComponent.Utility.Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename) + "\\IDTEMP";
            sTerminateFile = "int_term" + IDComponent.Utility.Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename) + ".txt";
            sprofilename = UserDetails.GetUserDetailsObj().sProfilename;
        }

        public bool GetProxyStatus()
        {
            // Building the Util sits outside the try, so an exception there propagates. An
            // exception from the query itself is reported as false.
            IDComponent.Utility.Util objUtil = new IDComponent.Utility.Util(sLogPath, sEXEPath);
            try
            {
                if (objUtil.GetProxyStatus() == true)
                    return true;
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }
    }
}
