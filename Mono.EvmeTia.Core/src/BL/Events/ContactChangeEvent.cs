using Mono.EvmeTia.Core.BL.Models;

namespace Mono.EvmeTia.Core.BL.Events
{
    /// <summary>
    /// Obj holds the affected contact.
    /// </summary>
    public class ContactChangeEventArgs : GenericCryEventArgs<Contact>
    {
        #region Properties

        /// <summary>
        /// Тип изменения контактов
        /// </summary>
        public enum ChangeAction
        {
            /// <summary>
            /// Новый контакт добавлен
            /// </summary>
            Add,
            /// <summary>
            /// Существующий изменен
            /// </summary>
            Update,
            /// <summary>
            /// Удален
            /// </summary>
            Delete,
        }

        /// <summary>
        /// Тип изменения в новом списке контактов
        /// </summary>
        public ChangeAction Action { get; set; }

        /// <summary>
        /// Свойство указывает, был ли, контакт, переданный в событии, создан в текущий момент
        /// </summary>
        public bool IsNewContact { get; set; }
        #endregion
    }

    /// <summary>
    /// Raised when the contact list gains, changes or loses a contact.
    /// </summary>
    public class ContactChangeEvent : CryEvent<ContactChangeEventArgs>
    {

    }
}
