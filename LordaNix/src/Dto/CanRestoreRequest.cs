using System.Collections;
using System.Collections.Specialized;
using LordaNix.Communication;

namespace LordaNix.Dto
{
    /// <summary>
    /// Asks a peer whether an interrupted transfer of a file can go on; IsOwner tells that the
    /// asking side holds the original.
    /// </summary>
    public class CanRestoreRequest : ICrySerializable
    {
        public int FileHash { get; set; }
        public bool IsOwner { get; set; }

        #region ICrySerializable Members

        public void FromDictionary(IDictionary d)
        {
            FileHash = (int)d["H"];
            IsOwner = (bool)d["O"];
        }

        public IDictionary ToDictionary()
        {
            return new ListDictionary
                       {
                           {"H", FileHash},
                           {"O", IsOwner}
                       };
        }

        #endregion

        public override string ToString()
        {
            return string.Format("FileHash: {0}, IsOwner: {1}", FileHash, IsOwner);
        }
    }
}
