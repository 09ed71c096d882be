/*
 * Handles a remote cancel of a file transfer by asking the file manager to cancel the download
 * from the sender's node.
 */
using LordaNix.Cry.Events;
using LordaNix.Communication;
using Brunet;

namespace LordaNix.Cry.Handlers
{
	class CancelFileHandler : GeneralEventHandler<int> 
	{
        protected override void PostHandler(GeneralEvent<int> curEvent, TransMsg<int> trans)
        {
            ClientNode client = curEvent.Client;
            bool result = client.FileManager.CancelFileDownload(trans.WrapMessage, trans.UserId, AddressParser.Parse(trans.NodeAddress));
            // When the manager reports false, a Cancel completion with zero sizes is raised for
            // the received value; subscribers of this event are never called.
            if (result) return;
            client.HandlerMgr.GetEvent<FileEvent>().OnHandleCompleteEvent(new FileEventArgs(trans.WrapMessage, 0, 0L, FileStatusType.Cancel, 0L));
        }
	}
}
