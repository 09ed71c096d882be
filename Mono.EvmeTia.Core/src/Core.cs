/*
 * Builds one facade that creates all the managers over a single shared data access object, hands
 * each of them the same transport, and exposes them through several narrower interfaces. The
 * constructor that takes a map must run first, because it loads configuration and builds the data
 * access object and every manager. CreateDatabase then gives that shared data access object its
 * database. RegisterTransport and UnregisterTransport pass a transport to each manager and the
 * secure queue in a fixed order. Push calls are queued on the secure queue, and event
 * subscriptions are forwarded to the static event bus.
 */
using System;
using System.Collections.Generic;
using LordaNix.Cry.Events;
using Mono.EvmeTia.Core.BL.Events;
using Mono.EvmeTia.Core.BL.Factory;
using Mono.EvmeTia.Core.BL.Queue;
using Mono.EvmeTia.Core.BL.Transport;
using Mono.EvmeTia.Core.DAL;
using Mono.EvmeTia.Core.DL;

namespace Mono.EvmeTia.Core
{
    /// <summary>
    /// Owns the managers, the data access layer and the current transport, and routes transport,
    /// push and event calls to them.
    /// </summary>
    public class Core : IPublicCore, ICore, IDatabaseCore, IPushPublicCore, ITransportCore
    {
        #region Ctor

        /// <summary>
        /// The parameterless constructor leaves every manager and the data access object null,
        /// exactly as a null map does.
        /// </summary>
        public Core()
        {
        }

        /// <summary>
        /// A null map leaves every manager and the data access object null, so other calls will
        /// throw on that instance.
        /// </summary>
        public Core(IDictionary<string, string> prop)
        {
            if (prop == null)
                return;

            // initialization of CryConfig
            CryCoreConfig.Instanse.SetConfigs(prop);
            // Configuration is loaded before the data access object and managers are built.
            _dao = new Dao();

            // Each manager receives this core and the same data access object, so all of them
            // share the one object that CreateDatabase later gives a database to.
            _accountManager = ManagerFactory.CreateAccountManager(this, _dao);
            _contactManager = ManagerFactory.CreateContactManager(this, _dao);
            _fileManager = ManagerFactory.CreateFilesManager(this, _dao);
            _fileRestoreManager = ManagerFactory.CreateFilesRestoreManager(this, _dao);
            _messageManager = ManagerFactory.CreateMessagesManager(this, _dao);
            _eventManager = ManagerFactory.CreateEventManager(this, _dao);
            _chatManager = ManagerFactory.CreateChatsManager(this, _dao);
            _lockManager = ManagerFactory.CreateLockManager(this, _dao);
            _timeManager = ManagerFactory.CreateTimeManager(this, _dao);
            _syncChatManager = ManagerFactory.CreateSyncChatManager(this, _dao);
            _syncMessageManager = ManagerFactory.CreateSyncMessageManager(this, _dao);
            // The secure queue is built without the core or the data access object and gets the
            // transport only through RegisterTransport.
            _secureTransportQueue = ManagerFactory.CreateTransportSecureQueue();
        }

        #endregion

        #region Implementation of IDatabaseCore

        /// <summary>
        /// Tables are created before the data access objects get the database, and the flag is set
        /// only when both steps succeed.
        /// </summary>
        public void CreateDatabase(string path, string name, string pass)
        {
            // If Database.Create or CreateTables throws, SetDatabase is never reached, so the
            // shared data access object is left without this database.
            var database = Database.Create(path, name, pass);
            database.CreateTables();
            _dao.SetDatabase(database);

            IsDatabaseCreated = true;
        }

        /// <summary>
        /// Within this class only CreateDatabase sets this, and nothing resets it to false.
        /// </summary>
        public bool IsDatabaseCreated { get; private set; }

        #endregion

        #region Implementation of ITransportCore

        public void RegisterTransport(CryTransport transport)
        {
            // A transport already attached is stopped and detached before the new one replaces it.
            if (_transport != null)
            {
                UnregisterTransport();
            }

            // It is stored before the managers are told, so UnregisterTransport can later stop and
            // detach this exact instance.
            _transport = transport;

            // The device type is set on the local user before any manager receives the transport.
            transport.Client.LocalUser.DeviceType = CryCoreConfig.Instanse.GetInt("Config.DeviceType");

            // The transport must not be null, since its Client is read just above. Each manager
            // then receives it in turn, with the lock manager reached through its ITransportCore
            // implementation by an explicit cast and the secure queue attached last.
            _accountManager.RegisterTransport(transport);
            _contactManager.RegisterTransport(transport);
            _fileManager.RegisterTransport(transport);
            _fileRestoreManager.RegisterTransport(transport);
            _messageManager.RegisterTransport(transport);
            _eventManager.RegisterTransport(transport);
            _chatManager.RegisterTransport(transport);
            ((ITransportCore)_lockManager).RegisterTransport(transport);
            _timeManager.RegisterTransport(transport);
            _syncChatManager.RegisterTransport(transport);
            _syncMessageManager.RegisterTransport(transport);
            _secureTransportQueue.RegisterTransport(transport);
        }

        /// <summary>
        /// Does nothing when no transport is attached, so calling it twice is harmless.
        /// </summary>
        public void UnregisterTransport()
        {
            if (_transport != null)
            {
                // stop P2P if it's work
                _transport.Stop();
                // The transport is stopped first, and the managers are then detached in the same
                // order they were attached.
                _accountManager.UnregisterTransport();
                _contactManager.UnregisterTransport();
                _fileManager.UnregisterTransport();
                _fileRestoreManager.UnregisterTransport();
                _messageManager.UnregisterTransport();
                _eventManager.UnregisterTransport();
                _chatManager.UnregisterTransport();
                ((ITransportCore)_lockManager).UnregisterTransport();
                _timeManager.UnregisterTransport();
                _syncChatManager.UnregisterTransport();
                _syncMessageManager.UnregisterTransport();
                _secureTransportQueue.UnregisterTransport();
                // Cleared last, which lets RegisterTransport accept a new one.
                _transport = null;
            }
        }

        public void Subscribe<T, TArgs>(Action<TArgs> action) where T : CryEvent<TArgs>, new()
                                                              where TArgs : ICryEventArgs
        {
            // The core keeps no subscription state of its own and only forwards to the static
            // EventBus. T must have a parameterless constructor, and TArgs must implement
            // ICryEventArgs.
            EventBus.Subscribe<T, TArgs>(action);
        }

        public void UnSubscribe<T, TArgs>(Action<TArgs> action) where T : CryEvent<TArgs>, new()
                                                                where TArgs : ICryEventArgs
        {
            // The removal is forwarded to the same static EventBus that Subscribe used.
            EventBus.UnSubscribe<T, TArgs>(action);
        }

        #endregion

        #region Implementation of IPublicCore

        /// <summary>
        /// These properties and the ICore properties below return the same manager objects, only
        /// typed as different interfaces. All of them are null when the constructor got a null map.
        /// </summary>
        public IContactsPublicCore Contact
        {
            get { return _contactManager; }
        }

        public IChatsPublicCore Chat
        {
            get { return _chatManager; }
        }

        public IMessagesPublicCore Message
        {
            get { return _messageManager; }
        }

        public IFilesPublicCore File
        {
            get { return _fileManager; }
        }

        public ILockPublicCore Lock
        {
            get { return _lockManager; }
        }

        public IAccountPublicCore Account
        {
            get { return _accountManager; }
        }

        public IEventPublicCore Event
        {
            get { return _eventManager; }
        }

        public ITimePublicCore Time
        {
            get { return _timeManager; }
        }

        #endregion

        #region Implementation of IDispose

        /// <summary>
        /// The file manager is not disposed in this method.
        /// </summary>
        public void Dispose()
        {
            // Dispose neither stops nor detaches the current transport, and the _transport field
            // keeps its reference afterwards.
            _accountManager.Dispose();
            _chatManager.Dispose();
            _contactManager.Dispose();
            _eventManager.Dispose();
            _messageManager.Dispose();
            _lockManager.Dispose();
            _timeManager.Dispose();
            _fileRestoreManager.Dispose();
            _syncChatManager.Dispose();
            _syncMessageManager.Dispose();
            _secureTransportQueue.Dispose();
        }

        #endregion

        #region Implementation of ICore

        /// <summary>
        /// ICore also exposes the file restore manager, the two sync managers and the secure queue,
        /// none of which IPublicCore offers.
        /// </summary>
        public IContactsCore ContactCore
        {
            get { return _contactManager; }
        }

        public IChatsCore ChatCore
        {
            get { return _chatManager; }
        }

        public IMessagesCore MessageCore
        {
            get { return _messageManager; }
        }

        public IFilesCore FileCore
        {
            get { return _fileManager; }
        }

        public IFileRestoreCore FileRestoreCore
        {
            get { return _fileRestoreManager; }
        }

        public ILockCore LockCore
        {
            get { return _lockManager; }
        }

        public IAccountCore AccountCore
        {
            get { return _accountManager; }
        }

        public IEventCore EventCore
        {
            get { return _eventManager; }
        }

        public ISyncChatCore SyncChatCore
        {
            get { return _syncChatManager; }
        }

        public ISyncMessageCore SyncMessageCore
        {
            get { return _syncMessageManager; }
        }

        /// <summary>
        /// The push methods go through this property, which returns the same queue object held in
        /// the field.
        /// </summary>
        public ITransportSecureQueue SecureTransportQueue
        {
            get { return _secureTransportQueue; }
        }

        public ITimeCore TimeCore
        {
            get { return _timeManager; }
        }

        #endregion

        #region Implementation of IPushesCore / IPushPublicCore

        /// <summary>
        /// regId, onSuccess and onError are passed to the transport unchanged. deviceType is read
        /// from configuration at call time, not when the core was built.
        /// </summary>
        public void SendOrUpdateRegIdOnServer(string regId, Action<bool> onSuccess, Action<Exception> onError)
        {
            var deviceType = CryCoreConfig.Instanse.GetInt("Config.DeviceType");
            // A false result means the action was not queued, and the caller gets an error
            // instead.
            var result = SecureTransportQueue.QueueP2PAction(tr => tr.SendPushRegId(regId, deviceType, onSuccess, onError),
                                                             "Update regId On Server.");

            // On this path onSuccess is never called, so the caller learns of the failure only
            // through onError, and not at all when onError is null.
            if (!result && onError != null)
            {
                onError(new Exception("Transport not available."));
            }
        }

        /// <summary>
        /// The transport's reply is wrapped in a callback, so sleep mode is decided by that reply
        /// rather than by whether the action was queued.
        /// </summary>
        public void Sleep(string regId, Action<bool> onSuccess, Action<Exception> onError)
        {
            var deviceType = CryCoreConfig.Instanse.GetInt("Config.DeviceType");

            // Sleep mode is switched on only after a positive reply and only if a transport is
            // still attached when the reply arrives.
            var result = SecureTransportQueue.QueueP2PAction(tr => tr.SendPushToSleep(regId,
                                                                                      deviceType,
                                                                                      r =>
                                                                                      {
                                                                                          if (r && _transport != null)
                                                                                          {
                                                                                              _transport.EnableSleepMode();
                                                                                          }

                                                                                          // onSuccess receives the reply value even when it is
                                                                                          // false, and runs after sleep mode has been switched
                                                                                          // on for a true reply.
                                                                                          if (onSuccess != null)
                                                                                          {
                                                                                              onSuccess(r);
                                                                                          }
                                                                                      },
                                                                                      e =>
                                                                                      {
                                                                                          // Null callbacks are allowed; their results are then
                                                                                          // dropped.
                                                                                          if (onError != null)
                                                                                          {
                                                                                              onError(e);
                                                                                          }
                                                                                      }),
                                                             "SendPushToSleep");

            // A failed queue reports the same error as SendOrUpdateRegIdOnServer.
            if (!result)
            {
                if (onError != null)
                {
                    onError(new Exception("Transport not available."));
                }
            }
        }

        #endregion

        #region Private in options

        #region Properties

        #region Managers

        /// <summary>
        /// These fields are readonly and set only in the constructor, so a Core built with a null
        /// map can never gain managers later.
        /// </summary>
        private readonly IAccountCore _accountManager;
        private readonly IContactsCore _contactManager;
        private readonly IFilesCore _fileManager;
        private readonly IFileRestoreCore _fileRestoreManager;
        private readonly IMessagesCore _messageManager;
        private readonly IEventCore _eventManager;
        private readonly IChatsCore _chatManager;
        private readonly ILockCore _lockManager;
        private readonly ITimeCore _timeManager;
        private readonly ISyncChatCore _syncChatManager;
        private readonly ISyncMessageCore _syncMessageManager;
        private readonly ITransportSecureQueue _secureTransportQueue;

        #endregion

        /// <summary>
        /// The same data access object is shared by every manager, and within this class only
        /// CreateDatabase gives it a database.
        /// </summary>
        private Dao _dao;
        /// <summary>
        /// This is null whenever no transport is attached, and only RegisterTransport and
        /// UnregisterTransport write it. The Sleep reply callback reads it later, after any change
        /// made in between.
        /// </summary>
        private CryTransport _transport;

        #endregion

        #endregion
    }
}
