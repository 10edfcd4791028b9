/*
 * Holds process-wide string constants: field names, status codes, channel names and one five-entry
 * array per name in SUB through CDSUB, next to plain OLD* names. The static fields are filled once
 * at type initialization, which also looks up several resource values and builds a Util from the
 * local path and the entry assembly's folder. ConvertToOldAPI overwrites most scalar fields with
 * readable words. Because the fields are static and nothing sets the coded values back, that
 * switch affects every later reader in the process.
 */
using System.IO;
using IDComponent.Utility;

namespace RemoteManagement.RemoteManageUtil
{
    public class WebManageConstants
    {
        static string op;

        /// <summary>
        /// Static initializers run in textual order on first use of the class, so APPPATH and
        /// EXEPATH are set before objUtil is built from them; an exception in any of them makes the
        /// whole type unusable.
        /// </summary>
        private static string ELMERAIDRIVE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("ELMERAIDRIVE");
        private static string IBCOMMON = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBCOMMON");
        private static string SCHDATAFILE = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("schDataFile");
        private static string IBWINIDRIVEINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINIDRIVEINI");
        private static string IBWINSERVERINI = IDComponent.AppResource.ResourceDictionary.Resources.GetResource("IBWINSERVERINI");
        private static string APPPATH = Util.GetLocalPath();
        private static string EXEPATH = Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);
        private static Util objUtil = new Util(APPPATH, EXEPATH);
        /// <summary>
        /// Each of these seven arrays holds five entries, and ConvertToOldAPI leaves them and the
        /// OLD* names below unchanged.
        /// </summary>
        public static string[] SUB = { "0299c40a", "30f2e0dc", "0d0e9b99", "c25f681c", "1cb9507c" };
        public static string[] PUSH = { "a03262dd", "bb252e62", "d9097d87", "68c58ddf", "059d7271" };                
        public static string[] CLEAR = { "9f98b117", "0c4ef7ed", "b68ef7cd", "c4df551b", "e784621b" };
        public static string[] WEBSOCK = { "37d20745", "e6557388", "607f840f", "6b94d97e", "ffab19c6" };
        public static string[] WEBSOCKR = { "868cf509", "8de216e2", "ece09029", "884d05b8", "40695fea" };
        public static string[] CDPUSH = { "b91a5fa7", "0fb5c12c", "65638d73", "ab51f0f7", "dade6bc8" };
        public static string[] CDSUB = { "241e51ad", "7e1bd751", "33107d7d", "89534c4d", "aacdfb59" };

        public static string OLDSUB = "sub";
        public static string OLDPUSH = "push";
        public static string OLDWEBSOCK = "websock";
        public static string OLDWEBSOCKR = "websockr";
        public static string OLDCDPUSH = "cdpush";
        public static string OLDCDSUB = "cdsub";
        public static string OLDCLEAR = "clear";
        /// <summary>
        /// Status values start as four-digit codes and ConvertToOldAPI replaces them with readable
        /// messages, so a comparison against a literal would match in only one mode; comparing
        /// against the field works in both.
        /// </summary>
        public static string USER_AUTHENTICATION_FAILED = "4001";
        public static string CONTENT_IS_TOO_LONG = "4006";
        public static string CONTENT_IS_EMPTY = "4007";
        public static string NOOP = "4008";
        /// <summary>
        /// ENTRYPOINT, API_ID, RESET and BROWSERCHANNEL keep the same value in both modes.
        /// </summary>
        public static string ENTRYPOINT = "jskjclya";
        public static string API_ID = "886d569a";
        public static string CNAME = "7c17b74a";
        public static string PNAME = "c2f96738";
        public static string HNAME = "39c08e3a";
        public static string ANAME = "17e52710";
        public static string NNAME = "575c23a5";
        public static string GID = "qwerty";
        public static string ST = "uiop";
        public static string SEQ = "7a36226d";
        public static string TOKEN = "e1bd86d3";
        public static string VER = "16e1d5f3";
        public static string MID = "8758c69c";
        public static string TYPE = "870a8a4e";
        public static string PS = "0e76bef0";
        public static string CL = "a914d97f";
        public static string CON = "bea1ed03";
        public static string AT = "3e1aa2a3";
        public static string DC = "1a29f78d";
        public static string LBS = "b81466f2";
        public static string AS = "c8bc110a";
        public static string LA = "f29f461e";
        public static string PTV = "cc9fe8ff";
        public static string CONTENT = "730c560e";
        public static string OK = "cff2ca4a";
        public static string CONTENT_STORED = "f7f3b865";
        public static string DATA = "35fabc48";
        public static string OLDDATA = "data";
        public static string RESET = "00000000";
        public static string BROWSERCHANNEL = "_browser";

        /// <summary>
        /// Reassigns 29 static fields, from USER_AUTHENTICATION_FAILED through DATA, to readable
        /// names; a second call changes nothing further. DATA ends up equal to OLDDATA.
        /// </summary>
        public static void ConvertToOldAPI()
        {
            USER_AUTHENTICATION_FAILED = "user authentication failed";
            CONTENT_IS_TOO_LONG = "content is too long";
            CONTENT_IS_EMPTY = "content is empty";
            NOOP = "noop";
            CNAME = "cname";
            PNAME = "pname";
            HNAME = "hname";
            ANAME = "aname";
            NNAME = "nname";
            GID = "gid";
            ST = "st";
            SEQ = "seq";
            TOKEN = "token";
            VER = "ver";
            MID = "mid";
            TYPE = "type";
            PS = "ps";
            CL = "cl";
            CON = "con";
            AT = "at";
            DC = "dc";
            LBS = "lbs";
            AS = "as";
            LA = "la";
            PTV = "ptv";
            CONTENT = "content";
            OK = "ok";
            CONTENT_STORED = "content stored";
            DATA = "data";
        }

        /// <summary>
        /// Not reassigned by ConvertToOldAPI, so it reads "channel" in both modes.
        /// </summary>
        public static string CHANNEL = "channel";
    }
}
