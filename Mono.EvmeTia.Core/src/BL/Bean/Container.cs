/*
 * Holds a database password and a second PIN, and converts them to and from a dictionary for
 * ICrySerializable. FromDictionary reads the same "d" and "p" keys that ToDictionary writes.
 */
using System.Collections;
using System.Collections.Specialized;

namespace Mono.EvmeTia.Core.BL.Bean
{
    public class Container : LordaNix.Communication.ICrySerializable
    {
        public System.DateTime Version { get; set; }
        public string DbPassword { get; set; }
        public int Pin2 { get; set; }

        public void FromDictionary(IDictionary d)
        {
            DbPassword = (string)d["d"];
            // This unboxing cast needs a boxed int under "p"; a value of any other type throws
            // InvalidCastException.
            Pin2 = (int)d["p"];
        }

        public IDictionary ToDictionary()
        {
            var dic = new ListDictionary();
            dic.Add("d", DbPassword);
            dic.Add("p", Pin2);
            return dic;
        }
    }
}
