using System;
using System.Web;
using IDComponent.AppResource;
using IDComponent.Utility;

namespace IDComponent.Connect
{
    /// <summary>What a sign-in gives back besides the account settings; the callers keep it only.</summary>
    public class SyncLoginOutData
    {
    }

    /// <summary>
    /// Signs an account in at the cloud server and keeps the account's settings.
    /// </summary>
    /// <remarks>
    /// The sign-in is a POST to the resource "ServerName" + "AuthPath" with the form fields
    /// uid, pwd, mode (AppLogin, Quota, ...), and sync=1 / auto=1 when set. The server answers
    /// with one "KEY=VALUE" a line; every pair is written into the account INI
    /// (IBCOMMON\user\IBWINSERVERINI, section ELMERAIDRIVE), where the programs read the
    /// account's servers, plan and status. A line "ERROR=text" refuses the
    /// sign-in: the text, a message key optionally followed by "::" arguments, is handed back.
    /// </remarks>
    public class Authentication
    {
        private readonly string m_AppPath;
        private readonly string m_ExePath;

        public Authentication(string appPath, string exePath)
        {
            m_AppPath = appPath ?? string.Empty;
            m_ExePath = exePath ?? string.Empty;
        }

        /// <summary>True when the sign-in is made by the program itself.</summary>
        public bool IsAutoLogin { get; set; }

        /// <summary>True when the account is signed in for the sync location.</summary>
        public bool bSync { get; set; }

        /// <summary>
        /// Signs the account in; false with the server's error (or "sendfailure" when the server
        /// could not be reached) in <paramref name="sError"/>.
        /// </summary>
        public bool Cont_login(string sUserName, string sPassword, bool bProxy, ref string sError, ref SyncLoginOutData objLoginData, string sMode)
        {
            string fields = "uid=" + HttpUtility.UrlEncode(sUserName) + "&pwd=" + HttpUtility.UrlEncode(sPassword) + "&mode=" + HttpUtility.UrlEncode(sMode);
            if (bSync)
            {
                fields += "&sync=1";
            }
            if (IsAutoLogin)
            {
                fields += "&auto=1";
            }

            HttpConnect http = new HttpConnect(m_AppPath, m_ExePath);
            string response;
            if (!http.ExecutePost(ResourceDictionary.Resources.GetResource("ServerName"), ResourceDictionary.Resources.GetResource("AuthPath"), fields, bProxy, "POST", out response, "application/x-www-form-urlencoded"))
            {
                sError = "sendfailure";
                return false;
            }

            Util util = new Util(m_AppPath, m_ExePath);
            string userFolder = util.APPDATA_PATH + Util.IBCOMMON + "\\" + sUserName.Trim() + "\\";
            foreach (string line in response.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int separator = line.IndexOf('=');
                if (separator <= 0)
                {
                    continue;
                }
                string key = line.Substring(0, separator).Trim();
                string value = line.Substring(separator + 1).Trim();
                if (key == "ERROR")
                {
                    sError = value;
                    return false;
                }
                util.WriteUserProfile(userFolder, Util.IBWINSERVERINI, Util.ELMERAIDRIVE, key, value);
            }
            return true;
        }
    }
}
