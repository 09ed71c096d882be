/*
 * Sends a file to a peer block by block and raises progress notifications through StatusEvent.
 * SendFile parses the destination address and wraps the open stream in an InputFileStateMulti. It
 * registers that state with the client's FileManager and then starts sending. Every block goes out
 * through HandleMgrWrapper under this event's one-byte alias rather than its method name.
 */
using System;
using System.Collections;
using System.IO;
using Brunet;
using LordaNix.Communication;
using LordaNix.Cry.Handlers;
using LordaNix.Cry.Senders;
using LordaNix.Dto;
using Brunet.Messaging;
using Brunet.Util;
using System.Security.Cryptography;

namespace LordaNix.Cry.Events
{
    class FileEvent : GeneralEvent<ArrayList>, IAliaceAble
    {
        public event Action<FileEventArgs> StatusEvent;

        public void OnHandleCompleteEvent(FileEventArgs obj)
        {
            // The delegate is copied first, so a handler removed on another thread between the
            // check and the call cannot cause a null invocation.
            var eve = StatusEvent;
            if (eve != null) eve(obj);
        }

        private readonly byte _aliace;
        public FileEvent(ClientNode node, string name, byte aliace)
            : base(node, name)
        {
            _aliace = aliace;
        }

        public void SendFile(long to, string address, int fileHash, FileStream inputStream, int uniqueId, long offset)
        {
            var destAdr = AddressParser.Parse(address);
            var sender = Client.GetSender(destAdr);
            var state = new InputFileStateMulti(Client, inputStream, fileHash, GetSendAction(sender), to, destAdr, offset, uniqueId);
            Client.FileManager.AddState(state);
            state.ProcessSendding();
        }

        private Action<int, ushort, ushort, MemBlock> GetSendAction(ISender sender)
        {
            // Each block is sent as the list [file hash, block, order, data] in that order, so the
            // receiving side must read these positions.
            return (hash, block, order, data) => Client.HandleMgrWrapper.Send(sender, Aliace, new ArrayList { hash, block, order, data });
        }

        public byte Aliace
        {
            get { return _aliace; }
        }
    }
}
