using System;
using System.Security.Cryptography;
using System.Text;

namespace Tools
{
    /// <summary>
    /// AES of the project files (.sbm, .td) and of stored resource paths: Base64 text out, text in.
    /// The key and the iv are taken as UTF-8 bytes, zero-padded or cut to 32 and 16 bytes (AES-256,
    /// CBC); without an iv it is all zeros, the same as an empty one.
    /// </summary>
    public static class EncryptionAES
    {
        public static string AESEncrypts(string plain, string key)
        {
            return AESEncrypts(plain, key, string.Empty);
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
            return AESDecrypts(cipher, key, string.Empty);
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
            Aes aes = Create(key, string.Empty);
            using (ICryptoTransform transform = encrypt ? aes.CreateEncryptor() : aes.CreateDecryptor())
            {
                return transform.TransformFinalBlock(data, 0, data.Length);
            }
        }

        private static Aes Create(string key, string iv)
        {
            Aes aes = Aes.Create();
            aes.Key = Fit(key, 32);
            aes.IV = Fit(iv, 16);
            aes.Mode = CipherMode.CBC;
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
