/*
 * Carries a PIN and a hint text and maps them to and from a dictionary under the keys P and H.
 */
using System.Collections;
using System.Collections.Specialized;
using LordaNix.Communication;

namespace LordaNix.Dto
{
    /// <summary>
    /// New password hint together with the second pin that protects it.
    /// </summary>
    public class HintEventArgs : ICrySerializable
    {
        #region Public properties.

        public int Pin2 { get; set; }
        public string Hint { get; set; }

        #endregion Public properties.

        #region ICrySerializable

        public void FromDictionary(IDictionary d)
        {
            // P must be a boxed int for the unboxing cast; a null H reads back as a null Hint.
            Pin2 = (int) d["P"];
            Hint = (string) d["H"];
        }

        public IDictionary ToDictionary()
        {
            return new ListDictionary
                {
                    {"P", Pin2},
                    {"H", Hint}
                };
        }

        #endregion ICrySerializable
    }
}
