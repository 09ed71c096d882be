/*
 * Counterpart of GeneralEvent with separate request and response types: it sends a TReq and
 * decodes replies as TResp. At construction each side gets its own converter, using the dictionary
 * form only when that side's type is ICrySerializable. GetCallback turns success and error
 * delegates into a SendCallback that decodes the reply through ConvertFrom. The class has no
 * ResponedToRequest warning. Passing generateDefHandler as false leaves Handler null for the
 * subclass to assign.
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
using LordaNix.Dto.Sync;
using System.Security.Cryptography;

namespace LordaNix.Cry.Events
{
    /// <summary>
    /// Only TResp needs new(), because responses are constructed by CrySerializabelFrom while
    /// requests are only encoded.
    /// </summary>
    abstract class GeneralEventDouble<TReq, TResp> : IRpcEvent, ICEvent
        where TResp : new()
    {
        public string MethodName { get; private set; }
        public event Action<TransMsg<TResp>> ReceiveAction;
        public readonly ClientNode Client;
        public ICRpcHandler Handler { get; set; }

        /// <summary>
        /// On success the result is wrapped as a one-element list for ConvertFrom. A null onSuccess
        /// or onError means that outcome is ignored.
        /// </summary>
        public virtual SendCallback GetCallback(Action<TResp> onSuccess, Action<Exception> onError)
        {
            return (success, result, exception) =>
            {
                if (success)
                {
                    if (onSuccess != null)
                        onSuccess(ConvertFrom((IList)new[] { result }));
                }
                else if (onError != null) onError(exception);
            };
        }

        public virtual void OnReceiveAction(TransMsg<TResp> obj)
        {
            var eve = ReceiveAction;
            if (eve != null) eve(obj);
        }

        protected GeneralEventDouble(ClientNode client, string methodName, bool generateDefHandler = true)
        {
            Client = client;
            MethodName = methodName;
            if (generateDefHandler)
                Handler = new GeneralEventHandler<TResp>();
            GenerateConverter();
        }

        private void GenerateConverter()
        {
            ConvertTo = typeof(ICrySerializable).IsAssignableFrom(typeof(TReq)) ? o => CrySerializabelTo((ICrySerializable)o) : (Func<TReq, object>)NotNeed;
            ConvertFrom = typeof(ICrySerializable).IsAssignableFrom(typeof(TResp)) ? CrySerializabelFrom : (Func<IList, TResp>)NotNeedFrom;
        }

        public void SendRpc(long userId, TReq objToSend)
        {
            Client.SendRpcToClient(userId, new CrySenderConverter(Client.GetSender), this, (Brunet.Concurrent.Channel)null, GetParams(ConvertTo(objToSend)));
        }

        public void SendRpc(long userId, TReq objToSend, SendCallback sc)
        {
            Client.SendRpcToClient(userId, new CrySenderConverter(Client.GetSender), this, sc, GetParams(ConvertTo(objToSend)));
        }

        public void SendRpc(string address, TReq objToSend, SendCallback co = null)
        {
            var destAdr = AddressParser.Parse(address);
            var sender = Client.GetSender(destAdr);
            // As in GeneralEvent, direct-address sends use the method name with the "Evmetia."
            // prefix.
            Client.SendRpc(sender, "Evmetia." + MethodName, co, GetParams(ConvertTo(objToSend)));
        }

        public void SendRpcToServer(TReq objToSend)
        {
            Client.SendRpcToServer(MethodName, null, GetParams(ConvertTo(objToSend)));
        }

        public TResp SendRpcToServerSync(TReq objToSend, Func<IList, TResp> conv)
        {
            object result = Client.SendRpcToServerSync(new CrySenderConverter(Client.GetSender), 
                MethodName, GetParams(ConvertTo(objToSend)));
            return conv(new[] { result });
        }

        /// <summary>
        /// Unlike GeneralEvent.GetParams, a null payload is dropped: user id 42 with null gives
        /// {42}, and with payload p gives {42, p}.
        /// </summary>
        protected object[] GetParams(object obj)
        {
            return (obj != null) ? new[] { Client._localUser.UserId, obj } : new object[] { Client._localUser.UserId };
        }

        #region Function convertors
        /// <summary>
        /// Converter To
        /// </summary>
        public Func<TReq, object> ConvertTo;


        /// <summary>
        /// Converter From
        /// </summary>
        public Func<IList, TResp> ConvertFrom;

        public object NotNeed(TReq o)
        {
            return o;
        }
        public TResp NotNeedFrom(IList o)
        {
            return (TResp)o[0];
        }

        public static object CrySerializabelTo(ICrySerializable o)
        {
            return o.ToDictionary();
        }

        public static TResp CrySerializabelFrom(IList o)
        {
            // There is no fallback here. A non-dictionary first element throws
            // InvalidCastException, and a null one is passed on to FromDictionary as null.
            IDictionary dicTemp = (IDictionary)o[0];
            TResp returnVal = new TResp();
            ((ICrySerializable)returnVal).FromDictionary(dicTemp);
            return returnVal;
        }
        #endregion

        protected bool SendPushMsg;

        /// <summary>
        /// Same push-mode rule as GeneralEvent.PreSend: true lets the send proceed, and false
        /// follows a PushAwakeEvent sent to the server for that user.
        /// </summary>
        public virtual bool PreSend(AddressInfo addrInfo)
        {
            if (!SendPushMsg || !addrInfo.InPushMode) return true;
            Client.HandlerMgr.GetEvent<PushAwakeEvent>().SendRPCToServer(addrInfo.UserId);
            return false;
        }
    }
}
