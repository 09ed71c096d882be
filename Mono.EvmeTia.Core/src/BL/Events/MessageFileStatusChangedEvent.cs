/*
 * Event reporting a file transfer for a message, identified by the message hash and chat id. It
 * carries the status, progress, transmission length and speed. ToString lists these fields for the
 * console line that EventBus.Publish writes.
 */
using LordaNix.Cry.Events;

namespace Mono.EvmeTia.Core.BL.Events
{
    public class MessageFileStatusChangedEventArgs : ICryEventArgs
    {
        #region Properties

        public int MessageHash { get; set; }

        public FileStatusType Status { get; set; }

        public int Progress { get; set; }

        public long TransmissionLength { get; set; }

        public long Speed { get; set; }

        public int ChatID { get; set; }


        #endregion

        #region Overrides

        public override string ToString()
        {
            return string.Format("MessageHash: {0}, Status: {1}, Progress: {2}, TransmissionLength: {3}, Speed: {4}, ChatID{5}", MessageHash, Status, Progress, TransmissionLength, Speed, ChatID);
        }
        #endregion

    }

    public class MessageFileStatusChangedEvent : CryEvent<MessageFileStatusChangedEventArgs>
    {
    }
}
