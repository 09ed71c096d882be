/*
 * Sends chat text and file notices to a peer over RPC, requesting a direct connection to the
 * recipient first and optionally echoing the packet to the sender's own nodes. Incoming chat
 * packets are acknowledged to their caller.
 */
using System;
using Brunet.Messaging;
using LordaNix.Cry.Senders;
using LordaNix.Cry.Senders.Converters;
using LordaNix.Communication;

namespace LordaNix.Cry.Events
{

	class RpcChatEvent : GeneralEvent<ChatPacket> 
	{
	    public RpcChatEvent(ClientNode client, string methodName) : base(client, methodName)
	    {
	        ResponedToRequest = true;
	        SendPushMsg = true;
	    }

        public void SendChatMessage(long toId, String msg, String subject, int messageHash, Guid? chatGuid, DateTime time, byte contentType, SendCallback sc)
		{
		    var pack = new ChatPacket(Client._localUser.UserId, toId, subject, contentType, msg, messageHash, time, chatGuid);
		    SendPacket(pack, true, sc);

		}

        public void SendFileMessage(long toId, String fileName, long fileSize, int messageHash, Guid? chatGuid, DateTime time, SendCallback sc)
		{
		    // File notices carry the name and size in Body and FileSize and use the File content
		    // type; they are not replicated.
		    var objects = new ChatPacket(Client._localUser.UserId, toId)
		    {
		        Body = fileName,
                FileSize = fileSize,
                MessageId = messageHash,
		        ContentType = (int) CryXmlContentEnum.File,
		        Time = time,
                ChatGuid = chatGuid
		    };
		    SendPacket(objects, false, sc);
		}

        private void SendPacket(ChatPacket pack, bool replicate, SendCallback sc)
        {
            // One send path serves both targets; only the converter and the callback differ.
            Action<long, CrySenderConverter, SendCallback> sendPackageAction = delegate(long id, CrySenderConverter csc, SendCallback sendCb)
            {
                Client.SendRpcToClient(id, csc, this, sendCb, GetParams(ConvertTo(pack)));
            };
	        // For the recipient, a direct connection is requested for each resolved address before
	        // its sender is fetched.
	        var converter = new CrySenderConverter((addr) =>
                {
                    Client.RequestDirectConnection(addr);
                    return Client.GetSender(addr);
                });
		    sendPackageAction(pack.To, converter, sc);
		
			if (replicate)
            {
                // The copy to the local user's own id uses the plain sender lookup and a null
                // callback, so only the recipient delivery reports to sc.
                sendPackageAction(Client._localUser.UserId, new CrySenderConverter(Client.GetSender), null);
            }
        }

        /// <summary>
        /// Runs the base check but always returns true, whatever the base returned.
        /// </summary>
        public override bool PreSend(Dto.AddressInfo addrInfo)
        {
            base.PreSend(addrInfo);
            return true;
        }
	}
}
