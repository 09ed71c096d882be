/*
 * Maps the restore answer to and from a dictionary with the one-letter keys H, R, C and the
 * optional M.
 */
using System.Collections;
using System.Collections.Specialized;
using LordaNix.Communication;

namespace LordaNix.Dto
{
    /// <summary>
    /// Answer to a CanRestoreRequest; Reason is optional and left out when null.
    /// </summary>
    public class CanRestoreResponse : ICrySerializable
    {
        public int FileHash { get; set; }
        public bool Result { get; set; }
        public string Reason { get; set; }
        public bool IsCanceled { get; set; }

        #region ICrySerializable Members

        public void FromDictionary(IDictionary d)
        {
            // H, R and C must be present with exactly these boxed types, or the cast throws. A
            // missing M leaves Reason unchanged, which is null on a fresh object.
            FileHash = (int)d["H"];
            Result = (bool)d["R"];
            IsCanceled = (bool)d["C"];
            if (d.Contains("M"))
                Reason = (string)d["M"];
        }

        public IDictionary ToDictionary()
        {
            var d = new ListDictionary
                        {
                            {"H", FileHash},
                            {"R", Result},
                            {"C", IsCanceled}
                        };
            // Without M, a reader's FromDictionary keeps its own Reason instead of storing null.
            if (Reason != null)
                d["M"] = Reason;
            return d;
        }

        #endregion

        public override string ToString()
        {
            return string.Format("FileHash: {0}, Result: {1}, Reason: {2}, IsCanceled: {3}", FileHash, Result, Reason, IsCanceled);
        }
    }
}
