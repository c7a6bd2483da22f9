using System;
using System.Security.Cryptography;
using System.Text;

namespace Crocs_World_Construction_Kit
{
    /// <summary>
    /// Fingerprints of level files: ComputeMD5 gives the hex MD5 of a text, and encrypt turns a
    /// text into a Base64 cipher text with a key made from the salt. Both are deterministic, so the
    /// same text and salt always give the same result.
    /// </summary>
    class Security
    {
        byte[] key, iv;

        public Security(string salt)
        {
            byte[] saltBytes = Encoding.UTF8.GetBytes(salt);
            key = SHA256.HashData(saltBytes);
            iv = new MD5CryptoServiceProvider().ComputeHash(saltBytes);
        }

        public string ComputeMD5(string text)
        {
            byte[] hash = new MD5CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes(text));
            return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
        }

        public string encrypt(string text)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = key;
                return Convert.ToBase64String(aes.EncryptCbc(Encoding.UTF8.GetBytes(text), iv));
            }
        }
    }
}
