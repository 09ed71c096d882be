/*
 * Passes a peer's acknowledgement for a file transfer to the file manager together with the peer's
 * address.
 */
using LordaNix.Cry.Events;

using System.Collections;
using Brunet.Messaging;

namespace LordaNix.Cry.Handlers
{
	class FileHandlerAck : GeneralEventHandler<ArrayList> 
	{
        public override void Handle(GeneralEvent<ArrayList> curEvent, ISender caller, IList args)
        {
            var hash = (int)args[0];
            var bitArray = (IDictionary)args[1];

            // The address is null when the caller is not a wrapping, AH or leaf sender.
            curEvent.Client.FileManager.ProcessAck(hash, bitArray, GetAddress(caller));
        }
	}
}
