/*
 * Carries the outcome of a CRC comparison, with file hash and length, and converts it to and from
 * a dictionary under the keys H, S and L.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using LordaNix.Communication;

namespace LordaNix.Dto
{
    /// <summary>
    /// Result of comparing a CheckCrcTO with the local copy; the status travels as an int.
    /// </summary>
    public class CheckFileCrcResponseTO : ICrySerializable
    {
        /// <summary>
        /// These numbers are the wire values in S; for example, Incorrect goes out as 1.
        /// </summary>
        public enum CheckCrcStatus
        {
            Success = 0,
            Incorrect = 1,
            Error = 2
        }

        public int FileHash { get; set; }
        public CheckCrcStatus CrcStatus { get; set; }
        public long Length { get; set; }

        public CheckFileCrcResponseTO(){}

        public CheckFileCrcResponseTO(int fileHash, CheckCrcStatus crcStatus, long length)
        {
            FileHash = fileHash;
            CrcStatus = crcStatus;
            Length = length;
        }

        #region ICrySerializable Members

        public void FromDictionary(IDictionary d)
        {
            FileHash = (int)d["H"];
            // Enum.ToObject accepts any integral boxed type, unlike the direct casts beside it. A
            // number with no named member, such as 7, is kept as that raw value rather than
            // rejected.
            CrcStatus = (CheckCrcStatus)Enum.ToObject(typeof(CheckCrcStatus), d["S"]);
            Length = (long)d["L"];
        }

        public IDictionary ToDictionary()
        {
            return new ListDictionary
                       {
                           {"H", FileHash},
                           {"S", (int)CrcStatus},
                           {"L", Length}
                       };
        }

        #endregion

        public override string ToString()
        {
            return string.Format("FileHash: {0}, CrcStatus: {1}, Length: {2}", FileHash, CrcStatus, Length);
        }
    }
}
