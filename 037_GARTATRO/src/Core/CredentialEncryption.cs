using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace GARTATRO
{
    /// <summary>
    /// The key that stored credentials (scan credentials, mail passwords) are encrypted with. The key
    /// is kept in App_Data/credentials.key and made there on first use; credentialEncryptionHash
    /// identifies it, and is stored with each encrypted value (the KeyHash columns).
    /// </summary>
    public class CredentialEncryption
    {
        private readonly byte[] key;

        public CredentialEncryption()
        {
            string path = Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data", "credentials.key");
            if (File.Exists(path))
            {
                key = Convert.FromBase64String(File.ReadAllText(path).Trim());
            }
            else
            {
                key = new byte[32];
                using (RandomNumberGenerator random = RandomNumberGenerator.Create())
                {
                    random.GetBytes(key);
                }
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                File.WriteAllText(path, Convert.ToBase64String(key));
            }
            using (SHA256 sha = SHA256.Create())
            {
                credentialEncryptionHash = BitConverter.ToInt32(sha.ComputeHash(key), 0);
            }
        }

        /// <summary>Identifies the key; values stored under another hash were encrypted with another key.</summary>
        public int? credentialEncryptionHash { get; private set; }

        internal CredentialCipher GetCipher()
        {
            return new Cipher(key, credentialEncryptionHash);
        }

        internal CredentialCipher GetCredentialCipher()
        {
            return GetCipher();
        }

        internal CredentialCipher GetCredentialEncryption()
        {
            return GetCipher();
        }

        internal CredentialCipher GetSavedService()
        {
            return GetCipher();
        }

        /// <summary>
        /// AES-256 (CBC): a stored value is Base64 of the random IV followed by the ciphertext.
        /// </summary>
        private class Cipher : CredentialCipher
        {
            private readonly byte[] key;
            private readonly int? hash;

            public Cipher(byte[] key, int? hash)
            {
                this.key = key;
                this.hash = hash;
            }

            /// <summary>Encrypts a value to store; null stays null.</summary>
            public string Transform(string value)
            {
                if (value == null)
                {
                    return null;
                }
                using (Aes aes = Aes.Create())
                {
                    aes.Key = key;
                    aes.GenerateIV();
                    byte[] plain = Encoding.UTF8.GetBytes(value);
                    byte[] encrypted = aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                    byte[] stored = new byte[aes.IV.Length + encrypted.Length];
                    aes.IV.CopyTo(stored, 0);
                    encrypted.CopyTo(stored, aes.IV.Length);
                    return Convert.ToBase64String(stored);
                }
            }

            /// <summary>
            /// Decrypts a stored value, given the key hash stored with it. A value stored under
            /// another key can't be read.
            /// </summary>
            public string Transform(string value, int? keyHash)
            {
                if (string.IsNullOrEmpty(value))
                {
                    return value;
                }
                if (keyHash.HasValue && keyHash != hash)
                {
                    throw new CryptographicException("The value was encrypted with another key.");
                }
                byte[] stored = Convert.FromBase64String(value);
                using (Aes aes = Aes.Create())
                {
                    aes.Key = key;
                    byte[] iv = new byte[aes.BlockSize / 8];
                    Array.Copy(stored, iv, iv.Length);
                    aes.IV = iv;
                    byte[] plain = aes.CreateDecryptor().TransformFinalBlock(stored, iv.Length, stored.Length - iv.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }
    }
}

/// <summary>
/// The names the callers use for CredentialCipher's two transforms.
/// </summary>
internal static class CredentialCipherCalls
{
    /// <summary>Encrypts a value to store.</summary>
    public static string Encrypt(this CredentialCipher cipher, string value)
    {
        return cipher.Transform(value);
    }

    /// <summary>Decrypts a stored value, given the key hash stored with it.</summary>
    public static string Decrypt(this CredentialCipher cipher, string value, int? keyHash)
    {
        return cipher.Transform(value, keyHash);
    }
}
