/*
 * Carries file hash, CRC and length and converts them to and from a dictionary under the keys H, C
 * and L. The parameterless constructor plus FromDictionary rebuild an instance.
 */
using System.Collections;
using System.Collections.Specialized;
using LordaNix.Communication;

namespace LordaNix.Dto
{
    /// <summary>
    /// CRC and length of the part of a file one side holds, for the other side to compare.
    /// </summary>
    public class CheckCrcTO : ICrySerializable
    {
        public int FileHash { get; set; }
        public uint Crc { get; set; }
        public long Length { get; set; }

        public CheckCrcTO(){}

        public CheckCrcTO(int fileHash, uint crc, long length)
        {
            FileHash = fileHash;
            Crc = crc;
            Length = length;
        }

        #region ICrySerializable Members

        public void FromDictionary(IDictionary d)
        {
            FileHash = (int)d["H"];
            // Unboxing needs the exact stored type: C must be a uint and L a long, so a value read
            // back as an int throws InvalidCastException.
            Crc = (uint)d["C"];
            Length = (long)d["L"];
        }

        public IDictionary ToDictionary()
        {
            return new ListDictionary
                       {
                           {"H", FileHash},
                           {"C", Crc},
                           {"L", Length}
                       };
        }

        #endregion

        public override string ToString()
        {
            return string.Format("FileHash: {0}, Crc: {1}, Length: {2}", FileHash, Crc, Length);
        }
    }
}
