/*
 * Base handler that turns raw RPC arguments into a TransMsg: the first argument is the sender's
 * user id, and the event converts the rest. It optionally acknowledges the caller, then delivers
 * the message to the event's receive subscribers. Subclasses override PostHandler to change
 * delivery or Handle to change parsing, and any exception is caught and logged at the interface
 * entry point.
 */
using System;
using Brunet.Messaging;
using Brunet.Symphony;
using LordaNix.Communication;
using LordaNix.Cry.Events;
using BrunetDroid.CryId.Leaf;
using System.Collections;

namespace LordaNix.Cry.Handlers
{
	class GeneralEventHandler<T> : ICRpcHandler 
        where T : new()
	{
        public virtual void Handle(GeneralEvent<T> curEvent, ISender caller, IList args)
        {
            // args[0] must be a boxed long.
            var trans = new TransMsg<T>
                {
                    UserId = (long) args[0],
                };
            // Removed so ConvertFrom sees only the payload; args must therefore be a resizable
            // list.
            args.RemoveAt(0);
            trans.WrapMessage = curEvent.ConvertFrom(args);
            trans.NodeAddress = GetAddressAsString(caller);
            // True when the sender is the local account itself, such as another node of the same
            // user.
            trans.IsMyOtherNode = trans.UserId == curEvent.Client._localUser.UserId;

            if (curEvent.ResponedToRequest)
            {
                // The acknowledgement goes out before PostHandler runs, so it is sent even if
                // delivery fails.
                RespondToRequest(curEvent, caller, trans, args);
            }

            PostHandler(curEvent, trans);
        }

        protected virtual void RespondToRequest(GeneralEvent<T> curEvent, ISender caller, TransMsg<T> msg, IList args)
        {
            // The result sent back is null.
            curEvent.Client.RpcExt.SendResult(caller, null);
        }

        protected virtual void PostHandler(GeneralEvent<T> curEvent, TransMsg<T> trans)
        {
            curEvent.OnReceiveAction(trans);
        }

	    public static String GetAddressAsString(ISender sender)
	    {
            Brunet.Address address = GetAddress(sender);
            return address != null ? address.ToString() : null;
        }

        public static Brunet.Address GetAddress(ISender sender)
        {
            // Unwraps nested wrapping senders until an AH or leaf sender is found; any other
            // sender yields null.
            if (sender == null) 
                return null;
            var wrapping = sender as IWrappingSender;
		    if(wrapping != null)
            {
                return GetAddress(wrapping.WrappedSender);
            }
            var ahSender = sender as AHSender;
            if (ahSender != null)
		    {
		        return ahSender.Destination;
		    }
            var leafSender = sender as LeafSender;
            if (leafSender != null) 
                return leafSender.Destination;
            return null;
        }
        #region - Implementation of ICRpcHandler -

        public void Handle(IRpcEvent curEvent, ISender caller, IList args)
        {
            try
            {
                // A failed cast or handler error is logged to the console and not rethrown to
                // PublishRpc.
                this.Handle((GeneralEvent<T>)curEvent, caller, args);
            }catch(Exception ex)
            {
                Console.WriteLine("Failed to handle request : {0} : {1}", curEvent.MethodName, ex);
            }
        }

        #endregion
    }
}
