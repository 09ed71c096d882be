/*
 * Event whose args reuse the base Message and Chat unchanged.
 */
namespace Mono.EvmeTia.Core.BL.Events
{
    public class MessageDeliveredFailedEventArgs : MessageBaseEventArgs
    {
    }

    public class MessageDeliveredFailedEvent : CryEvent<MessageDeliveredFailedEventArgs>
    {
    }
}
