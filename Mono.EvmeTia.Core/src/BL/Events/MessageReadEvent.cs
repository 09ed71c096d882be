using Mono.EvmeTia.Core.BL.Models;

namespace Mono.EvmeTia.Core.BL.Events
{
    /// <summary>
    /// ReadByMe separates reads by this user from reads by the other side.
    /// </summary>
    public class MessageReadEventArgs : ICryEventArgs
    {
        #region Properties

        public Message Message { get; set; }

        /// <summary>
        /// Свойство указывает, было ли, сообщение, переданное в событии, прочитано мной в текущий момент
        /// </summary>
        public bool ReadByMe { get; set; }

        #endregion
    }

    public class MessageReadEvent : CryEvent<MessageReadEventArgs>
    {
    }
}
