/*
 * Event whose args reuse the base Message and Chat unchanged.
 */
namespace Mono.EvmeTia.Core.BL.Events
{
    public class MessageDeliveredEventArgs : MessageBaseEventArgs
    {
    }

    public class MessageDeliveredEvent : CryEvent<MessageDeliveredEventArgs>
    {
    }
}
