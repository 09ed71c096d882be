/*
 * Shared base for message event args, carrying a Message and a Chat.
 */
using Mono.EvmeTia.Core.BL.Models;

namespace Mono.EvmeTia.Core.BL.Events
{
    public class MessageBaseEventArgs : ICryEventArgs
    {
        #region Properties

        public Message Message { get; set; }
        public Chat Chat { get; set; }

        #endregion
    }
}
