/*
 * Generic base for one named client RPC method. It owns a receive handler and the ReceiveAction
 * event for incoming T. It also offers ways to send a T to a user id, a direct address or the
 * server. Every outgoing payload first passes through ConvertTo, then through GetParams, which
 * puts the local user id in front. Subclasses adjust behavior through ConvertTo/ConvertFrom,
 * ResponedToRequest and SendPushMsg.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Brunet;
using LordaNix.Communication;
using LordaNix.Cry.Handlers;
using LordaNix.Cry.Senders.Converters;
using LordaNix.Dto;
using System.Security.Cryptography;
using Brunet.Concurrent;
using Brunet.Messaging;
using LordaNix.Dto.Sync;

namespace LordaNix.Cry.Events
{
    class GeneralEvent<T> : IRpcEvent, ICEvent
        where T : new()

    {
        public string MethodName { get; private set; }

        public event Action<TransMsg<T>> ReceiveAction;

        public ICRpcHandler Handler { get; set; }

        /// <summary>
        /// Read only by the callback-taking SendRPC overloads. When it is false and a callback is
        /// given, they print a warning but still send.
        /// </summary>
        public bool ResponedToRequest { get; set; }

        public virtual void OnReceiveAction(TransMsg<T> obj)
        {
            var eve = ReceiveAction;
            if (eve != null) eve(obj);
        }

        public readonly ClientNode Client;

        public GeneralEvent(ClientNode client, string methodName)
        {
            Client = client;
            MethodName = methodName;
            // Default receive handler; subclasses can replace it through the public setter.
            Handler = new GeneralEventHandler<T>();
            ResponedToRequest = false;
            // Runs inside the base constructor, so a derived constructor that assigns ConvertTo or
            // ConvertFrom overrides this choice, as ChatDetailsEvent does.
            GenerateConverter();
        }

        private void GenerateConverter()
        {
            if (typeof(ICrySerializable).IsAssignableFrom(typeof(T)))
            {
                ConvertTo = CrySerializabelTo;
                ConvertFrom = CrySerializabelFrom;
            }
            else
            {
                ConvertTo = NotNeed;
                ConvertFrom = NotNeedFrom;
            }
        }

        /// <summary>
        /// Resolves the user's addresses asynchronously and sends to each one. Outcomes come back
        /// only through a private Channel, which is never awaited, so results are visible only
        /// through the two logging hooks.
        /// </summary>
        protected void SendNotGuaranteed(long userId, T objToSend)
        {
            Channel c = new Channel();
            // Fires per enqueued item and takes one item each time. A string goes to
            // PringLogSuccess, an Exception to PringLogFailed, and anything else is ignored.
            c.EnqueueEvent += (sender, args) =>
            {
                Channel channel = (Channel)sender;
                if (channel.Count <= 0)
                {
                    Console.WriteLine("Failed to dequeue SendNotGuaranteed result obj.");
                    return;
                }
                object o = channel.Dequeue();
                string serverAdr = o as string;
                if (serverAdr != null)
                {
                    PringLogSuccess(userId, objToSend, serverAdr);
                    return;
                }
                Exception ex = o as Exception;
                if (ex == null) return;
                PringLogFailed(userId, objToSend, ex);
            };
            var sendAction = GenerateSendAction(objToSend);
            var callBack = Client.ConvertToResolveCallback(sendAction, c);
            Client.ResolveAsync(userId, callBack);
        }

        /// <summary>
        /// Empty hooks, so by default neither success nor failure of SendNotGuaranteed is recorded
        /// anywhere.
        /// </summary>
        protected virtual void PringLogFailed(long userId, T objToSend, Exception ex)
        {
        }

        protected virtual void PringLogSuccess(long userId, T objToSend, string address)
        {
        }

        /// <summary>
        /// Converts and packs the payload once per call of the returned action, then sends the same
        /// params to every address. With two addresses, two sends happen and two address strings
        /// are enqueued before Close.
        /// </summary>
        protected virtual Action<IEnumerable<AddressInfo>, Channel> GenerateSendAction(T objToSend)
        {
            return (addresses, channel) =>
            {
                object[] rpcParams = GetParams(ConvertTo(objToSend));
                foreach (var addressInfo in addresses)
                {
                    var sender = Client.GetSender(addressInfo.Address);
                    Client.HandleMgrWrapper.Send(sender, MethodName, rpcParams);
                    if (channel != null)
                        try
                        {
                            channel.Enqueue(addressInfo.ToString());
                        }
                        catch (Exception)
                        {
                        }        
                }
                if (channel == null) return;
                // Closed once after the loop, even when the address list is empty.
                channel.Close();
            };
        }

        public void SendRPC(long userId, T objToSend)
        {
            Client.SendRpcToClient(userId, new CrySenderConverter(Client.GetSender), this, (Channel)null, GetParams(ConvertTo(objToSend)));
        }

        public void SendRPC(long userId, T objToSend, SendCallback sc)
        {
            // The warning is advisory only; the send proceeds either way.
            if (sc != null && !ResponedToRequest)
            {
                Console.WriteLine(@"WARNING {0}: pass send callback without response!", MethodName);
            }
            Client.SendRpcToClient(userId, new CrySenderConverter(Client.GetSender), this, sc, GetParams(ConvertTo(objToSend)));
        }

        public void SendRPC(string address, T objToSend, SendCallback co = null)
        {
            if (co != null && !ResponedToRequest)
            {
                Console.WriteLine(@"WARNING {0}: pass send callback without response!", MethodName);
            }
            var destAdr = AddressParser.Parse(address);
            var sender = Client.GetSender(destAdr);
            // Direct-address sends need the "Evmetia." prefix on the method name.
            Client.SendRpc(sender, "Evmetia." + MethodName, co, GetParams(ConvertTo(objToSend)));
        }

        public void SendRPCToServer(T objToSend)
        {
            Client.SendRpcToServer(MethodName, null, GetParams(ConvertTo(objToSend)));
        }

        public R SendRPCToServerSync<R>(T objToSend, Func<IList, R> conv)
        {
            object result = Client.SendRpcToServerSync(new CrySenderConverter(Client.GetSender),
                MethodName, GetParams(ConvertTo(objToSend)));
            // The raw reply is wrapped in a one-element array, so conv reads it as args[0], the
            // same shape ConvertFrom expects.
            return conv(new[] {result});
        }

        /// <summary>
        /// Builds [local user id, payload]. With user id 42 and payload 5 it gives {42, 5}. A null
        /// converted payload still gives {42, null}, because an argument of type object is wrapped
        /// by params.
        /// </summary>
        protected object[] GetParams(params object[] obj)
        {
            ArrayList returnList = new ArrayList { Client._localUser.UserId };
            if (obj != null)
            {
                returnList.AddRange(obj);
            }
            return returnList.ToArray();
        }

        #region Function convertors
        /// <summary>
        /// Converter To
        /// </summary>
        public Func<T, object> ConvertTo;


        /// <summary>
        /// Converter From
        /// </summary>
        public Func<IList, T> ConvertFrom;

        /// <summary>
        /// Pass-through converters for a T that is not ICrySerializable. NotNeedFrom casts the
        /// first element, so a reply of another type throws InvalidCastException.
        /// </summary>
        public object NotNeed(T o)
        {
            return o;
        }
        public T NotNeedFrom(IList o)
        {
            return (T)o[0];
        }

        /// <summary>
        /// Public and static so other events can encode with it directly. It throws
        /// InvalidCastException if T is not ICrySerializable.
        /// </summary>
        public static object CrySerializabelTo(T o)
        {
            return ((ICrySerializable)o).ToDictionary();
        }

        /// <summary>
        /// A null or non-dictionary first element yields default(T) instead of throwing. For a
        /// reference type T, default is null, so a new T is created and filled from the dictionary.
        /// </summary>
        public static T CrySerializabelFrom(IList o)
        {
            IDictionary dicTemp = o[0] as IDictionary;
            if (dicTemp == null)
            {
                return default(T);
            }
            T returnVal = default(T);
            if (returnVal == null)
                returnVal = new T();
            ((ICrySerializable)returnVal).FromDictionary(dicTemp);
            return returnVal;
        }
        #endregion

        /// <summary>
        /// Set by subclasses such as CanRestoreEvent and GetFileEvent; only PreSend reads it.
        /// </summary>
        protected bool SendPushMsg;

        /// <summary>
        /// Returning true lets the send go ahead. With SendPushMsg set and the address in push
        /// mode, it instead sends a PushAwakeEvent to the server for that user and returns false.
        /// </summary>
        public virtual bool PreSend(AddressInfo addrInfo)
        {
            if (!SendPushMsg || !addrInfo.InPushMode) return true;
            Client.HandlerMgr.GetEvent<PushAwakeEvent>().SendRPCToServer(addrInfo.UserId);
            return false;
        }
    }
}
