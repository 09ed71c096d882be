/*
 * RPC event typed to DetailedPeriod, using GeneralEvent's default sending and conversion.
 */
using LordaNix.Dto.Sync;

namespace LordaNix.Cry.Events
{
    class DetailedPeriodEvent : GeneralEvent<DetailedPeriod>
    {
        public DetailedPeriodEvent(ClientNode client, string methodName) : base(client, methodName)
        {
        }
    }
}
