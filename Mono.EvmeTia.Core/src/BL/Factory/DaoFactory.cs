using Mono.EvmeTia.Core.DAL;

namespace Mono.EvmeTia.Core.BL.Factory
{
    /// <summary>
    /// Maps each data access interface to its concrete class, all built around the same parent.
    /// </summary>
    internal class DaoFactory
    {
        #region Methods

        public static IContactsDao CreateContactsDao(Dao dao)
        {
            return new ContactDao(dao);
        }

        public static IChatsDao CreateChatsDao(Dao dao)
        {
            return new ChatDao(dao);
        }

        public static IChatsToContactDao CreateChatToContactDao(Dao dao)
        {
            return new ChatToContactRelationDao(dao);
        }

        public static IMessageDao CreateMessageDao(Dao dao)
        {
            return new MessageDao(dao);
        }

        public static IFileDao CreateFileDao(Dao dao)
        {
            return new FileDao(dao);
        }

        public static IKeyValueDao CreateKeyValueDao(Dao dao)
        {
            return new KeyValueDao(dao);
        }

        #endregion
    }
}
