using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace Mono.EvmeTia.Core.Utilities
{
    /// <summary>
    /// Password encryption: key and IV are derived from the password and the salt with PBKDF2
    /// (Iterations rounds), the cipher runs in CBC mode with PKCS7 padding.
    /// </summary>
    public static partial class Cryptography
    {
        public static byte[] Encrypt<T>(byte[] valueBytes, string password, byte[] saltBytes)
            where T : SymmetricAlgorithm, new()
        {
            using (var cipher = CreateCipher<T>(password, saltBytes))
            using (var encryptor = cipher.CreateEncryptor())
            using (var output = new MemoryStream())
            {
                using (var crypto = new CryptoStream(output, encryptor, CryptoStreamMode.Write))
                {
                    crypto.Write(valueBytes, 0, valueBytes.Length);
                    crypto.FlushFinalBlock();
                }
                return output.ToArray();
            }
        }

        /// <summary>
        /// A wrong password mostly breaks the padding; that case gives an empty array. When the
        /// padding happens to fit, the garbage comes back and the caller's checksum has to catch it.
        /// </summary>
        public static byte[] Decrypt<T>(byte[] value, string password, byte[] saltBytes)
            where T : SymmetricAlgorithm, new()
        {
            try
            {
                using (var cipher = CreateCipher<T>(password, saltBytes))
                using (var decryptor = cipher.CreateDecryptor())
                using (var input = new MemoryStream(value))
                using (var crypto = new CryptoStream(input, decryptor, CryptoStreamMode.Read))
                using (var output = new MemoryStream())
                {
                    crypto.CopyTo(output);
                    return output.ToArray();
                }
            }
            catch (CryptographicException)
            {
                return new byte[0];
            }
        }

        private static T CreateCipher<T>(string password, byte[] saltBytes) where T : SymmetricAlgorithm, new()
        {
            var cipher = new T();
            cipher.KeySize = KeySize;
            var keyLength = KeySize / 8;
            var derived = Rfc2898DeriveBytes.Pbkdf2(password, saltBytes, Iterations, HashAlgorithmName.SHA1,
                                                    keyLength + cipher.BlockSize / 8);
            cipher.Key = derived.Take(keyLength).ToArray();
            cipher.IV = derived.Skip(keyLength).ToArray();
            cipher.Mode = CipherMode.CBC;
            cipher.Padding = PaddingMode.PKCS7;
            return cipher;
        }
    }
}
