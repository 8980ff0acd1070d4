using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Welvevio.DataRecall.BusinessLayer.Security
{
    /// <summary>
    /// Encrypts and decrypts text with AES. The one-argument forms use the built-in key; the
    /// others derive the key from a password. Each key is derived once and kept, because every
    /// read of a field value decrypts.
    /// </summary>
    public static class CryptoHelper
    {
        #region Fields

        private const string DefaultKey = "Welvevio.DataRecall.DefaultKey";

        private static readonly byte[] _salt = Encoding.UTF8.GetBytes("DataRecall.Salt");

        private static readonly Dictionary<string, byte[]> _keys = new Dictionary<string, byte[]>();

        #endregion

        #region Methods

        /// <summary>
        /// Encrypts the text with the built-in key.
        /// </summary>
        public static string Encrypt(string text)
        {
            return Encrypt(text, DefaultKey);
        }

        /// <summary>
        /// Encrypts the text with a key derived from the password (a null password counts as empty).
        /// </summary>
        /// <returns>Base64 of the random IV followed by the ciphertext</returns>
        public static string Encrypt(string text, string password)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = GetKey(password);
                aes.GenerateIV();
                using (MemoryStream ms = new MemoryStream())
                {
                    ms.Write(aes.IV, 0, aes.IV.Length);
                    using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        byte[] plain = Encoding.UTF8.GetBytes(text ?? "");
                        cs.Write(plain, 0, plain.Length);
                    }
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }

        /// <summary>
        /// Decrypts text made by <see cref="Encrypt(string)"/>.
        /// </summary>
        public static string Decrypt(string text)
        {
            return Decrypt(text, DefaultKey);
        }

        /// <summary>
        /// Decrypts text made by <see cref="Encrypt(string, string)"/> with the same password.
        /// </summary>
        /// <returns>The plain text; an empty string for null or empty input, and for input that is
        /// not ciphertext of this key</returns>
        public static string Decrypt(string text, string password)
        {
            if (string.IsNullOrEmpty(text))
                return "";

            try
            {
                byte[] data = Convert.FromBase64String(text);
                using (Aes aes = Aes.Create())
                {
                    byte[] iv = new byte[aes.BlockSize / 8];
                    if (data.Length <= iv.Length)
                        return "";
                    Array.Copy(data, iv, iv.Length);
                    aes.Key = GetKey(password);
                    aes.IV = iv;
                    using (ICryptoTransform decryptor = aes.CreateDecryptor())
                    {
                        byte[] plain = decryptor.TransformFinalBlock(data, iv.Length, data.Length - iv.Length);
                        return Encoding.UTF8.GetString(plain);
                    }
                }
            }
            catch (FormatException)
            {
                return "";
            }
            catch (CryptographicException)
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the 256-bit key for the password, deriving it on first use only.
        /// </summary>
        private static byte[] GetKey(string password)
        {
            password = password ?? "";
            lock (_keys)
            {
                byte[] key;
                if (!_keys.TryGetValue(password, out key))
                {
                    using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(password, _salt, 10000))
                    {
                        key = derive.GetBytes(32);
                    }
                    _keys[password] = key;
                }
                return key;
            }
        }

        #endregion
    }
}
