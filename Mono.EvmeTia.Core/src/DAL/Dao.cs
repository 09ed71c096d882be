using Mono.EvmeTia.Core.BL.Factory;
using Mono.EvmeTia.Core.DL;

namespace Mono.EvmeTia.Core.DAL
{
    /// <summary>
    /// Groups one data access object per table and shares them with every manager.
    /// </summary>
    public class Dao : IDatabaseDao
    {
        #region Ctor

        public Dao()
        {
            // Each child gets this instance so it can reach sibling objects, as MessageDao does
            // through File.
            Chat = DaoFactory.CreateChatsDao(this);
            Contact = DaoFactory.CreateContactsDao(this);
            ChatContactRelation = DaoFactory.CreateChatToContactDao(this);
            Message = DaoFactory.CreateMessageDao(this);
            File = DaoFactory.CreateFileDao(this);
            KeyValue = DaoFactory.CreateKeyValueDao(this);
        }

        #endregion

        #region Properties

        public IChatsDao Chat { get; private set; }

        public IContactsDao Contact { get; private set; }

        public IChatsToContactDao ChatContactRelation { get; private set; }

        public IMessageDao Message { get; private set; }

        public IFileDao File { get; private set; }
        public IKeyValueDao KeyValue { get; private set; }

        #endregion

        #region Implementation of IDatabaseDao

        /// <summary>
        /// Children have no database until this runs, and all of them must share the same one.
        /// </summary>
        public void SetDatabase(Database database)
        {
            Chat.SetDatabase(database);
            Contact.SetDatabase(database);
            ChatContactRelation.SetDatabase(database);
            Message.SetDatabase(database);
            File.SetDatabase(database);
            KeyValue.SetDatabase(database);
        }

        #endregion
    }
}
