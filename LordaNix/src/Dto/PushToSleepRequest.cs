/*
 * Carries a device registration id and device type under keys "rid" and "dt". The type has only
 * the implicit parameterless constructor, so FromDictionary fills an instance that already exists,
 * with direct casts that throw on a missing key.
 */
using System.Collections;
using System.Collections.Specialized;
using LordaNix.Communication;

namespace LordaNix.Dto
{
    public class PushToSleepRequest : ICrySerializable
    {
        #region Public properties.

        public string RegId { get; set; }
        public int DeviceType { get; set; }
        #endregion Public properties.

        public void FromDictionary(IDictionary d)
        {
            RegId = (string)d["rid"];
            DeviceType = (int)d["dt"];
        }

        public IDictionary ToDictionary()
        {
            return new ListDictionary
                {
                    {"rid", RegId},
                    {"dt",(int)DeviceType}
                };
        }
    }
}
