using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Alachisoft.GardaRia.Common
{
    /// <summary>
    /// Encrypts the credentials the tools and the manager send to a cache server, which decrypts
    /// them with the same key.
    /// </summary>
    public static class EncryptionUtil
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("GardaRia.Management.Credentials!");
        private static readonly byte[] IV = Encoding.ASCII.GetBytes("GardaRia.Mgmt.IV");

        /// <summary>Null stays null.</summary>
        public static byte[] Encrypt(string text)
        {
            if (text == null) return null;
            using (Aes aes = Aes.Create())
            using (ICryptoTransform encryptor = aes.CreateEncryptor(Key, IV))
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                return encryptor.TransformFinalBlock(plain, 0, plain.Length);
            }
        }

        /// <summary>Null stays null.</summary>
        public static string Decrypt(byte[] data)
        {
            if (data == null) return null;
            using (Aes aes = Aes.Create())
            using (ICryptoTransform decryptor = aes.CreateDecryptor(Key, IV))
            {
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }
    }
}
