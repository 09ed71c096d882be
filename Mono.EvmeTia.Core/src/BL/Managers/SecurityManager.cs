/*
 * Packs a Container into a versioned, password-encrypted byte array and unpacks it again, and also
 * offers helpers for key pairs, database passwords and certificate validity. EncryptContainer
 * serializes the container, prefixes an XOR checksum byte, encrypts with a fresh random salt, and
 * writes version ticks, salt and ciphertext in that order. OpenCryptoContainer reads back that
 * same layout, so ExtractVersion, SaltSize and the field order must stay in step between the two.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Collections;
using System.IO;
using LordaNix.Cry;
using Brunet.Security;
using Brunet.Util;
using Mono.EvmeTia.Core.BL.Bean;
using Mono.EvmeTia.Core.Utilities;

namespace Mono.EvmeTia.Core.BL.Managers
{
    internal class SecurityManager
    {
        public const int RSA = 1;
        public const int ECC = 2;

        /// <summary>
        /// Returns the public-only CSP blob first and the full private blob second; any other algo
        /// value, including ECC, yields null.
        /// </summary>
        public Tuple<Byte[], Byte[]> GenerateKeyPair(int algo = RSA) {
            switch (algo) {
                case RSA:
                    RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
                    return Tuple.Create(rsa.ExportCspBlob(false), rsa.ExportCspBlob(true));
            }
            return null;
        }

        public static string GenerateDbPassword()
        {
            // The "N" format gives 32 hex digits with no hyphens.
            return Guid.NewGuid().ToString("N");
        }

        private const int SaltSize = 16;

        private static byte[] GenerateSalt()
        {
            RandomNumberGenerator rng = RandomNumberGenerator.Create();
            byte[] salt = new byte[SaltSize];
            rng.GetBytes(salt);
            return salt;
        }

        public DateTime ExtractVersion(byte[] encryptedContainer)
        {
            // Reads the first eight bytes as DateTime ticks, the prefix EncryptContainer writes;
            // the array must hold at least eight bytes.
            var time = BitConverter.ToInt64(encryptedContainer, 0);
            return new DateTime(time);
        }

        public byte[] EncryptContainer(string encryptPass, Container cont)
        {
            byte[] plainContainer;
            using (MemoryStream memoryStreamContainer = new MemoryStream())
            {
                AdrConverter.Serialize(cont.ToDictionary(), memoryStreamContainer);
                plainContainer = memoryStreamContainer.ToArray();
            }
            var checkSum = ComputeCheckSum(plainContainer);
            // Ticks stay unencrypted, so the version can be read without the password.
            var bytesVersion = BitConverter.GetBytes(cont.Version.Ticks);
            // Add a check sum as the first byte of plainContainer
            var tmp = new byte[plainContainer.Length + 1];
            tmp[0] = checkSum;
            Array.Copy(plainContainer, 0, tmp, 1, plainContainer.Length);
            // A new salt on each call means the same container and password give different
            // ciphertext; the salt is stored in clear after the version.
            var salt = GenerateSalt();
           var encryptedContainer=Mono.EvmeTia.Core.Utilities.Cryptography.Encrypt(tmp, encryptPass, salt);

            var result = new List<byte>();
            result.AddRange(bytesVersion);
            result.AddRange(salt);
            result.AddRange(encryptedContainer);

            return result.ToArray();
        }

        private static byte ComputeCheckSum(IEnumerable<byte> data)
        {
            // Folds all bytes with XOR, e.g. 0x01, 0x03, 0x04 gives 0x06; Aggregate throws on an
            // empty sequence.
            Func<byte, byte, byte> xor = (i, o) => (byte)(i ^ o);
            return data.Aggregate(xor);
        }

        public Container OpenCryptoContainer(byte[] container, string password)
        {
            var version = ExtractVersion(container);
            // Expected layout: 8 bytes of ticks, SaltSize bytes of salt, then ciphertext.
            var contEnc = container.Skip(sizeof(long)).ToArray();
            var salt = new byte[SaltSize];
            Array.Copy(contEnc, salt, SaltSize);
            var contSigned = new byte[contEnc.Length - SaltSize];
            Array.Copy(contEnc, SaltSize, contSigned, 0, contSigned.Length);
            var plainCont = Mono.EvmeTia.Core.Utilities.Cryptography.Decrypt(contSigned, password, salt);

            // A failed decryption and a checksum mismatch both surface as the same
            // incorrect-password error.
            if (plainCont == null || plainCont.Length == 0)
                throw new AdrException(ServiceException.ErrorCodes.IncorrectPassword, "Incorrect password");
            var receivedCheckSum = plainCont.First();
            var plainContainer = plainCont.Skip(1).ToArray();
            var actualChecksum = ComputeCheckSum(plainContainer);
            if (actualChecksum != receivedCheckSum)
                throw new AdrException(ServiceException.ErrorCodes.IncorrectPassword, "Incorrect password");
            object obj = AdrConverter.Deserialize((MemBlock) plainContainer);
            Container ret = new Container();
            ret.FromDictionary((IDictionary) obj);
            // The version comes from the clear prefix, not from the serialized dictionary.
            ret.Version = version;
            return ret;
        }

        public bool CheckExpiration(byte[] certificate)
        {
            var can = new Certificate(certificate);
            var now = DateTime.UtcNow;
            // True means the certificate is outside its validity window, checked against UTC now:
            // before ValidFrom, or at or after ValidUntil.
            if (now < can.X509.ValidFrom || now >= can.X509.ValidUntil)
                return true;
            return false;
        }

    }
}
