using LordaNix.Dto.Sync;

namespace LordaNix.Cry.Events
{
    /// <summary>
    /// Full sync period data.
    /// </summary>
    class FullDetailedPeriodEvent : GeneralEvent<FullDetailedPeriod>
    {
        public FullDetailedPeriodEvent(ClientNode client, string methodName) : base(client, methodName)
        {
        }
    }
}
