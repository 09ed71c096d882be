using Mono.EvmeTia.Core.BL.Models;

namespace Mono.EvmeTia.Core.BL.Events
{
    /// <summary>
    /// Describes an edit or a deletion of a message. ModifiedByMe tells local changes apart from
    /// remote ones.
    /// </summary>
    public class MessageModificationEventArgs : MessageBaseEventArgs
    {
        #region Properties

        /// <summary>
        /// Тип модификации
        /// </summary>
        public enum MessageAction
        {
            /// <summary>
            /// Сообщение отредактировано
            /// </summary>
            Edited,
            /// <summary>
            /// Сообщение удалено
            /// </summary>
            Deleted
        }

        /// <summary>
        /// Тип модификации
        /// </summary>
        public MessageAction Action { get; set; }

        /// <summary>
        /// Свойство указывает, была ли, сообщение, переданное в событии, модифицированно мной в текущий момент
        /// </summary>
        public bool ModifiedByMe { get; set; }

        #endregion
    }

    /// <summary>
    /// Raised after a message is edited or deleted.
    /// </summary>
    public class MessageModificationEvent : CryEvent<MessageModificationEventArgs>
    {
    }
}
