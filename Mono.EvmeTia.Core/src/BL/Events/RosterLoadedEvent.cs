/*
 * Event with no payload, using EmptyEvent, an args type that holds no data.
 */
namespace Mono.EvmeTia.Core.BL.Events
{
    public class RosterLoadedEvent : CryEvent<EmptyEvent>
    {
    }

    public class EmptyEvent : ICryEventArgs
    {
    }
}
