/*
 * Pre-send event whose args add a File to the inherited Message and Chat.
 */
using Mono.EvmeTia.Core.BL.Models;

namespace Mono.EvmeTia.Core.BL.Events
{
    public class MessagePreSendEventArgs : MessageBaseEventArgs
    {
        #region Properties

        public File File { get; set; }

        #endregion


    }

    public class MessagePreSendEvent : CryEvent<MessagePreSendEventArgs>
    {
    }
}
