using Mono.EvmeTia.Core.BL.Events;
using Mono.EvmeTia.Core.BL.Managers;
using Mono.EvmeTia.Core.DAL;
using Mono.EvmeTia.Core.BL.Queue;

namespace Mono.EvmeTia.Core.BL.Factory
{
    /// <summary>
    /// Single place that maps each manager interface to its concrete class. Every manager gets the
    /// same core and data access object.
    /// </summary>
    internal class ManagerFactory
    {
        #region Methods

        /// <summary>
        /// The core is passed in so managers can reach each other through it.
        /// </summary>
        public static IContactsCore CreateContactManager(ICore core, Dao dao)
        {
            return new ContactManager(core, dao);
        }

        public static IChatsCore CreateChatsManager(ICore core, Dao dao)
        {
            return new ChatManager(core, dao);
        }

        public static IMessagesCore CreateMessagesManager(ICore core, Dao dao)
        {
            return new MessageManager(core, dao);
        }

        public static IFilesCore CreateFilesManager(ICore core, Dao dao)
        {
            return new FileManager(core, dao);
        }

        public static IFileRestoreCore CreateFilesRestoreManager(ICore core, Dao dao)
        {
            return new FileRestoreManager(core, dao);
        }

        public static IAccountCore CreateAccountManager(ICore core, Dao dao)
        {
            return new AccountManager(core, dao);
        }

        public static IEventCore CreateEventManager(ICore core, Dao dao)
        {
            return new EventManager(core, dao);
        }

        public static ISyncChatCore CreateSyncChatManager(ICore core, Dao dao)
        {
            return new SyncChatManager(core, dao);
        }

        public static ISyncMessageCore CreateSyncMessageManager(ICore core, Dao dao)
        {
            return new SyncMessageManager(core, dao);
        }

        /// <summary>
        /// Needs neither core nor data access, so this one can be built before either exists.
        /// </summary>
        public static ITransportSecureQueue CreateTransportSecureQueue()
        {
            return new TransportSecureQueue();
        }

        public static ILockCore CreateLockManager(ICore core, Dao dao)
        {
            return new LockManager(core, dao);
        }

        public static ITimeCore CreateTimeManager(ICore core, Dao dao)
        {
            return new TimeManager(core, dao);
        }

        #endregion
    }
}
