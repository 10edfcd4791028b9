using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace IDComponent.Utility
{
    /// <summary>
    /// Encodings of stored passwords and of the content sent to the management server.
    /// </summary>
    /// <remarks>
    /// EncryptPwd: the UTF-8 bytes XOR-ed with the repeated key below, then Base64; DecryptPwd
    /// undoes it. EncryptContent / EncryptString: AES-128-CBC with the content key below, the
    /// random IV put before the cipher text, then Base64; DecryptContent undoes it.
    /// </remarks>
    public partial class Util
    {
        private static readonly byte[] s_PwdKey = Encoding.ASCII.GetBytes("IBpwdK3y#2011@Enc");
        private static readonly byte[] s_ContentKey = Encoding.ASCII.GetBytes("WebMng!Content16");

        /// <summary>Encodes a password for a settings file; "" stays "".</summary>
        public static string EncryptPwd(string strPassword)
        {
            if (string.IsNullOrEmpty(strPassword))
            {
                return string.Empty;
            }
            byte[] data = Encoding.UTF8.GetBytes(strPassword);
            for (int i = 0; i < data.Length; i++)
            {
                data[i] ^= s_PwdKey[i % s_PwdKey.Length];
            }
            return Convert.ToBase64String(data);
        }

        /// <summary>Decodes a password written by EncryptPwd; text that is not such a value gives "".</summary>
        public static string DecryptPwd(string strEncoded)
        {
            if (string.IsNullOrEmpty(strEncoded))
            {
                return string.Empty;
            }
            try
            {
                byte[] data = Convert.FromBase64String(strEncoded.Trim().Replace("\0", string.Empty));
                for (int i = 0; i < data.Length; i++)
                {
                    data[i] ^= s_PwdKey[i % s_PwdKey.Length];
                }
                return Encoding.UTF8.GetString(data);
            }
            catch (FormatException)
            {
                return string.Empty;
            }
        }

        /// <summary>Encrypts content for the management server or a settings file.</summary>
        public static string EncryptContent(string strContent)
        {
            if (strContent == null)
            {
                return string.Empty;
            }
            byte[] iv = null;
            return AESEncrypt(Encoding.UTF8.GetBytes(strContent), s_ContentKey, ref iv);
        }

        /// <summary>Decrypts content made by EncryptContent or EncryptString; "" when it is not such content.</summary>
        public static string DecryptContent(string strContent)
        {
            if (string.IsNullOrEmpty(strContent))
            {
                return string.Empty;
            }
            try
            {
                byte[] all = Convert.FromBase64String(strContent.Trim());
                if (all.Length < 32)
                {
                    return string.Empty;
                }
                using (Aes aes = Aes.Create())
                {
                    byte[] iv = new byte[16];
                    Array.Copy(all, iv, 16);
                    aes.Key = s_ContentKey;
                    aes.IV = iv;
                    using (ICryptoTransform decryptor = aes.CreateDecryptor())
                    {
                        byte[] plain = decryptor.TransformFinalBlock(all, 16, all.Length - 16);
                        return Encoding.UTF8.GetString(plain);
                    }
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>Encrypts a text (a password for a settings file, a server answer for the trace).</summary>
        public static string EncryptString(string strValue)
        {
            return EncryptContent(strValue);
        }

        /// <summary>
        /// AES-CBC encryption with the given 16, 24 or 32 byte key. The IV is made on the first
        /// call (when ivKey is null) and handed back for the next; the result is Base64 of the IV
        /// followed by the cipher text.
        /// </summary>
        public static string AESEncrypt(byte[] plainData, byte[] key, ref byte[] ivKey)
        {
            using (Aes aes = Aes.Create())
            {
                if (ivKey == null || ivKey.Length != 16)
                {
                    aes.GenerateIV();
                    ivKey = aes.IV;
                }
                aes.Key = key;
                aes.IV = ivKey;
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    byte[] cipher = encryptor.TransformFinalBlock(plainData, 0, plainData.Length);
                    byte[] all = new byte[ivKey.Length + cipher.Length];
                    Array.Copy(ivKey, all, ivKey.Length);
                    Array.Copy(cipher, 0, all, ivKey.Length, cipher.Length);
                    return Convert.ToBase64String(all);
                }
            }
        }

        /// <summary>The SHA-256 of a text (UTF-8) in lower-case hex; "" for an empty text.</summary>
        public static string CreateChecksumForString(string strValue)
        {
            if (string.IsNullOrEmpty(strValue))
            {
                return string.Empty;
            }
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(strValue));
                StringBuilder hex = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    hex.Append(b.ToString("x2"));
                }
                return hex.ToString();
            }
        }

        /// <summary>The Base64 form of a text's UTF-8 bytes.</summary>
        public static string GetEncodedString(string strValue)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(strValue ?? string.Empty));
        }

        /// <summary>Unpacks Base64 GZip content from the server; content that is not packed comes back as it is.</summary>
        public static string DecompressString(string strContent)
        {
            string result = strContent;
            return DecompressString(strContent, ref result) ? result : strContent;
        }

        /// <summary>Unpacks Base64 GZip content into strResult; false when it is not such content.</summary>
        public static bool DecompressString(string strContent, ref string strResult)
        {
            try
            {
                byte[] packed = Convert.FromBase64String((strContent ?? string.Empty).Trim());
                using (MemoryStream input = new MemoryStream(packed))
                using (GZipStream zip = new GZipStream(input, CompressionMode.Decompress))
                using (StreamReader reader = new StreamReader(zip, Encoding.UTF8))
                {
                    strResult = reader.ReadToEnd();
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
