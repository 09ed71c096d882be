/*
 * Keeps named locks in memory, each mapped to the UTC time it was taken, and logs every acquire
 * and release to the console. Once a transport is registered, file-state events from its client
 * drive the locks: an added file state acquires one and a removed file state releases it. The lock
 * name is built from the event itself, so an add and a later remove for the same file meet on the
 * same key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mono.EvmeTia.Core.BL.Transport;
using Mono.EvmeTia.Core.DAL;
using LordaNix.Cry.Senders;

namespace Mono.EvmeTia.Core.BL.Managers
{
    public class LockManager : ILockCore, ILockPublicCore, ITransportCore, IDisposable
    {
        /// <summary>
        /// Maps each lock name to its UTC acquire time; the dictionary is also the monitor for
        /// every access to it.
        /// </summary>
        private readonly IDictionary<string, DateTime> _locks = new Dictionary<string, DateTime>();
        private const string FilestatemanagerOutputfilestateTag = "FileStateManager.OutputFileState";
        private const string FilestatemanagerInputfilestateTag = "FileStateManager.InputFileState";
        private CryTransport _transport;

        public LockManager(ICore core, Dao dao)
        {
            
        }

        /// <summary>
        /// A name that is already held still returns true but keeps its first timestamp, so the
        /// duration is counted from the first acquire; only a null name gives false.
        /// </summary>
        public bool AcquireLock(string name)
        {
            if (name == null)
                return false;

            lock (_locks)
            {
                if (_locks.ContainsKey(name))
                    return true;

                DateTime now = DateTime.UtcNow;
                Log(String.Format("{0}  : {2} :  Acquire lock for \"{1}\"", now, name, GetType().Name));
                _locks[name] = now;
            }

            return true;
        }

        /// <summary>
        /// Returns false for null or for a name that is not held. A lock taken 2.5 seconds earlier
        /// logs "duration: 2.5s".
        /// </summary>
        public bool ReleaseLock(string name)
        {
            if (name == null)
                return false;

            DateTime started;
            lock (_locks)
            {
                if (!_locks.TryGetValue(name, out started))
                    return false;

                _locks.Remove(name);
                DateTime now = DateTime.UtcNow;
                Log(String.Format("{0}  : {3} :  Release lock for \"{1}\" [duration: {2}s]", now, name, (now - started).TotalSeconds, GetType().Name));
            }

            return true;
        }

        /// <summary>
        /// Logs every held lock with its age, or a not-locked line, before answering.
        /// </summary>
        public bool IsLocked()
        {
            lock (_locks)
            {
                DateTime now = DateTime.UtcNow;

                if (_locks.Any())
                {
                    Log(String.Format("{0}  : {1} :", now, GetType().Name));

                    foreach (KeyValuePair<string, DateTime> pair in _locks)
                        Log(String.Format("....{0}  : {1} : Lock (\"{2}\") - [duration: {3}s]", pair.Value, GetType().Name, pair.Key, (now - pair.Value).TotalSeconds));

                    return true;
                }

                Log(String.Format("{0}  : {1} : Status - Not Locked.", now, GetType().Name));
            }

            return false;
        }

        public void RegisterTransport(CryTransport transport)
        {
            _transport = transport;
            _transport.Client.FileStateAdded += ClientOnFileStateAdded;
            _transport.Client.FileStateRemoved += ClientOnFileStateRemoved;
        }

        /// <summary>
        /// Detaches from the client stored by RegisterTransport, so it must run while that
        /// transport is still set.
        /// </summary>
        public void UnregisterTransport()
        {
            _transport.Client.FileStateAdded -= ClientOnFileStateAdded;
            _transport.Client.FileStateRemoved -= ClientOnFileStateRemoved;
            _transport = null;
        }

        private void ClientOnFileStateRemoved(object sender, TransmitionFileStateArgs eventArgs)
        {
            string s = GenerateMessageFromTransmissionEventArgs(eventArgs);
            ReleaseLock(s);
        }

        private void ClientOnFileStateAdded(object sender, TransmitionFileStateArgs eventArgs)
        {
            string lockMsg = GenerateMessageFromTransmissionEventArgs(eventArgs);
            AcquireLock(lockMsg);
        }

        private static string GenerateMessageFromTransmissionEventArgs(TransmitionFileStateArgs eventArgs)
        {
            // Any direction but Input gives a key of tag and hash only; input keys also carry user
            // id and address, so one hash from two senders holds two locks.
            if (eventArgs.Direction != TransmitionFileStateArgs.TransmitionDirection.Input)
            {
                return String.Format("{0}:[hash: {1}]",
                                     FilestatemanagerOutputfilestateTag,
                                     eventArgs.FileHash);
            }
            return String.Format("{0}:[hash: {1}, userId: {2}, addr: {3}]",
                                 FilestatemanagerInputfilestateTag,
                                 eventArgs.FileHash, eventArgs.UserId, eventArgs.Address);
        }

        private static void Log(string msg)
        {
            Console.WriteLine(msg);
        }

        /// <summary>
        /// Drops held locks without logging any release.
        /// </summary>
        public void Dispose()
        {
            lock (_locks)
                _locks.Clear();
        }
    }
}
