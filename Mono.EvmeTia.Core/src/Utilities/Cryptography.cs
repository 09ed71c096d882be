/*
 * Offers AES encrypt and decrypt entry points that pass the bytes, password and salt to generic
 * overloads with AesManaged as the algorithm type.
 */
using System.Security.Cryptography;
using System.Text;

namespace Mono.EvmeTia.Core.Utilities
{
    public static partial class Cryptography
    {
        private const int Iterations = 3869;
        private const int KeySize = 256;

        public static byte[] Encrypt(byte[] valueBytes, string password, byte[] saltBytes)
        {
            return Encrypt<AesManaged>(valueBytes, password, saltBytes);
        }

        /// <summary>
        /// Creates a fresh encoding of type T and returns that encoding's bytes for the string; for
        /// example, UTF8Encoding turns "ab" into 0x61, 0x62.
        /// </summary>
        private static byte[] GetBytes<T>(string vector) where T :Encoding, new()
        {
            return new T().GetBytes(vector);
        }

        #region Decrypt

        public static byte[] Decrypt(byte[] value, string password, byte[] saltBytes)
        {
            return Decrypt<AesManaged>(value, password, saltBytes);
        }

        #endregion
    }
}
