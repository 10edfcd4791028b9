using System;
using System.Globalization;
using System.IO;
using System.Threading;

using IDComponent.AppResource;
using IDComponent.Utility;

namespace Client.Utility
{
    /// <summary>
    /// Client-side helpers: folder sizes, the mail program folders, and the quota listing of
    /// accounts whose used space is counted from the local database.
    /// </summary>
    public class Clientutil
    {
        public string sUsername = "";
        public string sLogPath = "";
        public string sEXEPath = "";

        /// <summary>
        /// Server profile key that holds when the listing was last recalculated (yyyy/MM/dd).
        /// </summary>
        private const string RECALC_LISTING_DATE = "RecalcListingDate";

        private string IBWINSERVERINI;
        private string ELMERAIDRIVE;
        private string IBCOMMON;

        public Clientutil()
        {
            sUsername = UserDetails.GetUserDetailsObj().sUsername;
            sLogPath = UserDetails.GetUserDetailsObj().sLogPath;
            sEXEPath = UserDetails.GetUserDetailsObj().sEXEPath;
            IBWINSERVERINI = ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
            ELMERAIDRIVE = ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
            IBCOMMON = ResourceDictionary.Resources.GetResource("IBCOMMON");
        }

        /// <summary>
        /// Total size in bytes of the files under a folder and its subfolders. Folders that
        /// cannot be read are skipped.
        /// </summary>
        public long CalculateSize(string folderpath)
        {
            long size = 0;
            try
            {
                DirectoryInfo dir = new DirectoryInfo(folderpath);
                foreach (FileInfo file in dir.GetFiles())
                {
                    size += file.Length;
                }
                foreach (DirectoryInfo sub in dir.GetDirectories())
                {
                    size += CalculateSize(sub.FullName);
                }
            }
            catch (UnauthorizedAccessException)
            {
            }
            catch (IOException)
            {
            }
            return size;
        }

        /// <summary>
        /// Where the mail programs keep their data: "MSOutLook", "WindowsMail" or
        /// "OutLookExpress". The path is left as it was for any other name.
        /// </summary>
        public void GetSpecialFolderPaths(string sFolderName, ref string sPath)
        {
            string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            switch (sFolderName)
            {
                case "MSOutLook":
                    sPath = Path.Combine(Path.Combine(localAppData, "Microsoft"), "Outlook");
                    break;
                case "WindowsMail":
                    sPath = Path.Combine(Path.Combine(localAppData, "Microsoft"), "Windows Mail");
                    break;
                case "OutLookExpress":
                    sPath = Path.Combine(Path.Combine(localAppData, "Identities"), "Outlook Express");
                    break;
            }
        }

        /// <summary>
        /// sStatus is "1" when the user's local database listing exists, so the used space can be
        /// counted from it, and "0" while it is still missing; iDays is the number of days since
        /// the listing was last recalculated (0 when never).
        /// </summary>
        public void GetDBStatusAndDate(string sUserName, ref string sStatus, ref int iDays)
        {
            try
            {
                Util objUtil = new Util(sLogPath, sEXEPath);
                string ldbPath = sLogPath + IBCOMMON + "\\" + sUserName + "\\LDBNEW\\" + Util.StripSpecialChars(UserDetails.GetUserDetailsObj().sProfilename);
                sStatus = Directory.Exists(ldbPath) && Directory.GetFiles(ldbPath, "*", SearchOption.AllDirectories).Length > 0 ? "1" : "0";

                string sDate = string.Empty;
                objUtil.ReadUserProfile(sLogPath + IBCOMMON + "\\" + sUserName + "\\", IBWINSERVERINI, ELMERAIDRIVE, RECALC_LISTING_DATE, ref sDate);
                DateTime recalculated;
                iDays = DateTime.TryParseExact(sDate, "yyyy/MM/dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out recalculated)
                    ? (int)(DateTime.Today - recalculated).TotalDays : 0;
            }
            catch (Exception)
            {
                sStatus = "0";
                iDays = 0;
            }
        }

        /// <summary>
        /// Counts the used space again from the local database and shows it ("Login" at sign-in,
        /// "Quota" when the quota is clicked). The main window shows "calculating" meanwhile.
        /// </summary>
        public void RecalculateListing(string sSource)
        {
            try
            {
                Util objUtil = new Util(sLogPath, sEXEPath);
                objUtil.Write_Trace("RecalculateListing from " + sSource);
                objUtil.WriteUserProfile(sLogPath + IBCOMMON + "\\" + sUsername + "\\", IBWINSERVERINI, ELMERAIDRIVE, RECALC_LISTING_DATE, DateTime.Today.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture));
                Thread thread = new Thread(() =>
                {
                    ClientEVSOperations.EVSGetQuota getQuota = new ClientEVSOperations.EVSGetQuota();
                    getQuota.RSyncQuotaDisplay("DisplayCalculating", string.Empty);
                    getQuota.RSyncQuotaDisplay("CalculateAndDisplay", string.Empty);
                });
                thread.IsBackground = true;
                thread.Start();
            }
            catch (Exception)
            {
            }
        }
    }
}
