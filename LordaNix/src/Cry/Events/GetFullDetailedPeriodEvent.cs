/*
 * RPC event carrying a GetFullDetailedPeriod request, with no behavior beyond GeneralEvent.
 */
using LordaNix.Dto.Sync;

namespace LordaNix.Cry.Events
{
    class GetFullDetailedPeriodEvent : GeneralEvent<GetFullDetailedPeriod>
    {
        public GetFullDetailedPeriodEvent(ClientNode client, string methodName)
            : base(client, methodName)
        {
        }
    }
}
