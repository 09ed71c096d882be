/*
 * Event args that add a File to the inherited Message and Chat.
 */
using Mono.EvmeTia.Core.BL.Models;

namespace Mono.EvmeTia.Core.BL.Events
{
    public class MessageArivedEventArgs : MessageBaseEventArgs
    {
        #region Properties

        public File File { get; set; }

        #endregion
    }

    public class MessageAriveEvent : CryEvent<MessageArivedEventArgs>
    {
    }
}
