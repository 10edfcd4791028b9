using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CsharpAes
{
    /// <summary>
    /// AES (CBC, PKCS7 padding) with a caller-given key and IV; the key length picks AES-128,
    /// 192 or 256.
    /// </summary>
    public class SimpleAes
    {
        private readonly byte[] m_Key;
        private readonly byte[] m_IV;

        public SimpleAes(byte[] key, byte[] iv)
        {
            m_Key = key;
            m_IV = iv;
        }

        /// <summary>
        /// Encrypts the UTF-8 bytes of the text.
        /// </summary>
        public byte[] Encrypt(string plainText)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = m_Key;
                aes.IV = m_IV;
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                using (MemoryStream output = new MemoryStream())
                {
                    using (CryptoStream crypto = new CryptoStream(output, encryptor, CryptoStreamMode.Write))
                    {
                        byte[] plain = Encoding.UTF8.GetBytes(plainText);
                        crypto.Write(plain, 0, plain.Length);
                    }
                    return output.ToArray();
                }
            }
        }
    }
}
