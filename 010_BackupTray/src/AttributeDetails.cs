/*
 * Holds the attributes of one status or progress tag as strings, each starting empty.
 * Parser.XMLParser fills them from a tag's attributes and leaves any it does not read as they
 * were.
 */
namespace BackupTray
{
    public class AttributeDetails
    {

        public string fName = string.Empty;
        public string fSize = string.Empty;
        public string frestype = string.Empty;
        public string fMod_Time = string.Empty;
        public string fVersion = string.Empty;
        public string fRefId = string.Empty;
        public string fType = string.Empty;

        /// <summary>
        /// Totals set by XMLParser come from differently named attributes, for example fTottrfrate
        /// from totrfsize and fTotelapse from telapse.
        /// </summary>
        public string fCumSize = string.Empty;
        public string fTottrfrate = string.Empty;
        public string fTrfrate = string.Empty;
        public string fTotpercentage = string.Empty;
        public string fTotelapse = string.Empty;
        public string fTotleft = string.Empty;
        public string fBkupstart = string.Empty;
        public string fDesc = string.Empty;
        public string fCount = string.Empty;
        public string fTotalQuota = string.Empty;
        public string fUsedQuota = string.Empty;
        public string fQuatoError = string.Empty;
        public string fUserName = string.Empty;

    }
}
