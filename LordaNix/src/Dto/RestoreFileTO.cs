/*
 * Marks where a file restore should continue: a file hash, an offset and a unique id, sent under
 * "H", "O" and "U". All three are written every time and all three are required on read.
 */
using System.Collections;
using System.Collections.Specialized;
using LordaNix.Communication;

namespace LordaNix.Dto
{
    public class RestoreFileTO : ICrySerializable
    {
        public int FileHash { get; set; }
        public long Offset { get; set; }
        public int UniqueId { get; set; }

        public RestoreFileTO(){}

        public RestoreFileTO(int fileHash, long offset, int uniqueId)
        {
            FileHash = fileHash;
            Offset = offset;
            UniqueId = uniqueId;
        }

        #region ICrySerializable Members

        public void FromDictionary(IDictionary d)
        {
            FileHash = (int)d["H"];
            // This long unboxing fails if "O" holds a boxed int, so the sender must store a long,
            // as ToDictionary does with Offset.
            Offset = (long)d["O"];
            UniqueId = (int)d["U"];
        }

        public IDictionary ToDictionary()
        {
            return new ListDictionary
                       {
                           {"H", FileHash},
                           {"O", Offset},
                           {"U", UniqueId}
                       };
        }
        #endregion
    }
}
