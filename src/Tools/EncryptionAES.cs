using System;
using System.Security.Cryptography;
using System.Text;

namespace Tools
{
    /// <summary>
    /// AES of the project files (.sbm, .td) and of stored resource paths: Base64 text out, text in.
    /// The key (and the iv, where one is given) are taken as UTF-8 bytes, zero-padded or cut to
    /// 32 (16) bytes; without an iv the mode is ECB, with one it is CBC.
    /// </summary>
    public static class EncryptionAES
    {
        public static string AESEncrypts(string plain, string key)
        {
            return AESEncrypts(plain, key, null);
        }

        public static string AESEncrypts(string plain, string key, string iv)
        {
            byte[] data = Encoding.UTF8.GetBytes(plain);
            using (ICryptoTransform encryptor = Create(key, iv).CreateEncryptor())
            {
                return Convert.ToBase64String(encryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string AESDecrypts(string cipher, string key)
        {
            return AESDecrypts(cipher, key, null);
        }

        public static string AESDecrypts(string cipher, string key, string iv)
        {
            byte[] data = Convert.FromBase64String(cipher);
            using (ICryptoTransform decryptor = Create(key, iv).CreateDecryptor())
            {
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
            }
        }

        internal static byte[] Transform(byte[] data, string key, bool encrypt)
        {
            Aes aes = Create(key, null);
            using (ICryptoTransform transform = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
            {
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }

        private static Aes Create(string key, string iv)
        {
            Aes aes = Aes.Create();
            aes.Key = Fit(key, 32);
            if (iv == null)
            {
                aes.Mode = CipherMode.ECB;
            }
            else
            {
                aes.Mode = CipherMode.CBC;
                aes.IV = Fit(iv, 16);
            }
            aes.Padding = PaddingMode.PKCS7;
            return aes;
        }

        private static byte[] Fit(string text, int size)
        {
            byte[] result = new byte[size];
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
            Array.Copy(bytes, result, Math.Min(bytes.Length, size));
            return result;
        }
    }
}
