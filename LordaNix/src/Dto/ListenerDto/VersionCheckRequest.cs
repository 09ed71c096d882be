/*
 * Sends the client's version string and device type to the listener on top of the base message.
 * ToDictionary writes them under upper-case "V" and "D", and the dictionary constructor reads them
 * back with direct casts, so a missing "D" or a non-int value throws.
 */
using System.Collections;
using System.Collections.Generic;

namespace LordaNix.Dto.ListenerDto
{
    public class VersionCheckRequest : BaseTO
    {
        #region Public properties.

        public string ClientVersion { get; set; }
        public int DeviceType { get; set; }

        #endregion Public properties.

        public VersionCheckRequest()
            : base(Types.VERSION_CHECK_REQUEST)
        {
        }

        public VersionCheckRequest(IDictionary dic)
            : base(dic)
        {
            ClientVersion = (string)dic["V"];
            DeviceType = (int)dic["D"];
        }

        public override IDictionary ToDictionary()
        {
            var dic = base.ToDictionary();
            dic["V"] = ClientVersion;
            dic["D"] = DeviceType;

            return dic;
        }
    }
}
