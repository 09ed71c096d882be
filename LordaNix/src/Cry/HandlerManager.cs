/*
 * Keeps a registry of RPC events that can be looked up three ways: by static type for local code,
 * and by method name or one-byte alias for incoming calls. Registration fills every map that
 * applies, PublishRpc routes a call to the event's handler, and Subscribe attaches receive
 * callbacks to a registered GeneralEvent. UnregisterAll empties all three maps.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Brunet.Messaging;
using LordaNix.Communication;
using LordaNix.Cry.Events;

namespace LordaNix.Cry
{
	class HandlerManager
	{
        readonly IDictionary<Type, ICEvent> _eventsByType;
        readonly IDictionary<String, IRpcEvent> _eventsByName;
        /// <summary>
        /// Only filled for events that implement IAliaceAble.
        /// </summary>
        readonly Dictionary<byte, IRpcEvent> _eventsByAliace;

        private Object _sync = new Object();

		public HandlerManager()
		{
		    _eventsByName = new Dictionary<string, IRpcEvent>();
            _eventsByType = new Dictionary<Type, ICEvent>();
		    _eventsByAliace = new Dictionary<byte, IRpcEvent>();
		}

		public void RegisterHandler<T>(T ev) where T : IRpcEvent 
		{
            lock (_sync)
            {
                // Keyed by the compile-time T, not the runtime type, so GetEvent must ask for the
                // same type used here; a later registration with the same key replaces the earlier
                // one.
                _eventsByType[typeof(T)] = ev;
                _eventsByName[ev.MethodName] = ev;
                var aliaceAble = ev as IAliaceAble;
                // Events without an alias finish here, after their type and name entries.
                if (aliaceAble == null) return;
                _eventsByAliace[aliaceAble.Aliace] = ev;
            }
		}

        public T GetEvent<T>() where T : ICEvent 
		{
		    ICEvent eve;
            _eventsByType.TryGetValue(typeof(T), out eve);
            // A missing event throws instead of returning null.
            if (eve == null)
            {
                throw new Exception("Failed to find event : " + typeof(T).FullName);
            }
            return (T)eve;
        }

        public bool PublishRpc(byte aliace, ISender caller, IList args)
        {
            IRpcEvent eve;
            if (_eventsByAliace.TryGetValue(aliace, out eve))
            {
                var handler = eve.Handler;
                if (handler != null)
                {
                    handler.Handle(eve, caller, args);
                }
                // True means the alias is known, even when the event has no handler and nothing
                // runs.
                return true;
            }
            return false;
        }

        public bool PublishRpc(string methodName, ISender caller, IList args)
        {
			IRpcEvent eve;
			// Works like the alias overload, but matches on MethodName.
			if (_eventsByName.TryGetValue (methodName, out eve)) 
			{
				var handlerBase = eve.Handler;
			    if (handlerBase != null)
			    {
			        handlerBase.Handle(eve, caller, args);
			    }
				return true;
			}
		    return false;
        }

		public void Subscribe<TEvent,T>(Action<TransMsg<T>> action) 
            where TEvent:GeneralEvent<T> 
		    where T : new()
		{
			var generalEvent = this.GetEvent<TEvent> ();
			if (generalEvent == null) {
				return;
			}
            // Adds to the event's receive delegate; the same action added twice is invoked twice.
            generalEvent.ReceiveAction += action;
        }

		public void UnSubscribe<TEvent,T>(Action<TransMsg<T>> action) 
            where TEvent:GeneralEvent<T> 
            where T : new()
		{
			var generalEvent = this.GetEvent<TEvent> ();
            if (generalEvent == null) {
                return;
			}
            generalEvent.ReceiveAction -= action;
		}

		public void UnregisterAll()
        {
            lock (_sync)
            {
                _eventsByName.Clear();
                _eventsByType.Clear();
                _eventsByAliace.Clear();
            }
        }
	}
}
