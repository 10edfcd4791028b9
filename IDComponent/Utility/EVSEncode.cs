using System.Text;

namespace IDComponent.Utility
{
    /// <summary>
    /// Prepares the encoded private key the engine reads for an encrypted account:
    /// IBCOMMON\user\ibwtempenctxt (Constants.enctxtfile) holds the key encoded with
    /// Util.EncryptContent.
    /// </summary>
    public class EVSEncode
    {
        private readonly string m_UserName;
        private readonly string m_Operation;
        private readonly Util m_Util;
        private readonly int m_AppId;
        private readonly bool m_Overwrite;

        public EVSEncode(string strUserName, string strOperation, Util objUtil, int nAppId, bool bOverwrite)
        {
            m_UserName = (strUserName ?? string.Empty).Trim();
            m_Operation = strOperation;
            m_Util = objUtil;
            m_AppId = nAppId;
            m_Overwrite = bOverwrite;
        }

        /// <summary>Writes the encoded key file; traces and does nothing when the account has no key.</summary>
        public void cont_EVSEncode()
        {
            string folder = m_Util.APPDATA_PATH + Util.IBCOMMON + "\\" + m_UserName + "\\";
            string existing = string.Empty;
            if (!m_Overwrite && m_Util.Read_File(folder, Constants.enctxtfile, ref existing) && existing.Trim().Length > 0)
            {
                return;
            }
            string key = string.Empty;
            m_Util.GetPvtKey(m_UserName, ref key);
            if (string.IsNullOrEmpty(key))
            {
                m_Util.Write_Trace("EVSEncode(" + m_Operation + ", app " + m_AppId + "): no private key stored for " + m_UserName);
                return;
            }
            m_Util.WriteFile(folder, Constants.enctxtfile, Util.EncryptContent(key), Encoding.ASCII);
        }
    }
}
