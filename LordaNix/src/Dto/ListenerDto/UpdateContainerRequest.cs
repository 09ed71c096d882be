/*
 * Carries a container update to the listener as a flat dictionary. The parameterless constructor
 * tags a new message with its type. ToDictionary adds four short keys after the base entries, and
 * the dictionary constructor reads the same keys back with direct casts, so both sides must use
 * the same keys and value types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace LordaNix.Dto.ListenerDto
{
    public class UpdateContainerRequest : BaseTO
    {
        #region Public properties.

        public DateTime PreviousVersion { get; set; }
        public byte[] Container { get; set; }
        public int Pin2 { get; set; }

        public long UserId { get; set; }

        #endregion Public properties.
        public UpdateContainerRequest(IDictionary dic)
            :base(dic)
        {
            // PreviousVersion is sent as DateTime ticks under "v", which keeps the instant
            // exactly; new DateTime(long) gives Kind Unspecified, so a Utc or Local kind does not
            // survive the round trip.
            PreviousVersion = new DateTime((long)dic["v"]);
            Container = (byte[])dic["c"];
            Pin2 = (int) dic["p"];
            UserId = (long)dic["u"];
        }

        public UpdateContainerRequest()
            :base(Types.UPDATE_CONTAINER_REQUEST)
        {
        }

        public override IDictionary ToDictionary()
        {
            IDictionary dic = base.ToDictionary();
            dic["v"] = PreviousVersion.Ticks;
            dic["c"] = Container;
            dic["p"] = Pin2;
            dic["u"] = UserId;

            return dic;
        }
    }
}
