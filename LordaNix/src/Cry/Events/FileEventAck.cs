/*
 * Sends acknowledgements for received file blocks, addressed by this event's one-byte alias
 * instead of its method name.
 */
using System.Collections;
using System.Collections.Generic;
using LordaNix.Dto;
using Brunet.Messaging;

namespace LordaNix.Cry.Events
{
    class FileEventAck : GeneralEvent<ArrayList>, IAliaceAble
    {
        public FileEventAck(ClientNode client, string methodName, byte aliace)
            : base(client, methodName)
        {
            _aliace = aliace;
        }

        private readonly byte _aliace;

        public byte Aliace
        {
            get { return _aliace; }
        }

        /// <summary>
        /// Single-block form: the list is [file hash, order].
        /// </summary>
        public void SendAck(int fileHash, ushort order, ISender sender)
        {
            Client.HandleMgrWrapper.Send(sender, Aliace, new ArrayList { fileHash, order });
        }

        /// <summary>
        /// Batch form: the second element is a ushort-to-ushort map instead of a single order
        /// value, so one message covers many blocks.
        /// </summary>
        public void SendAck(int fileHash, IDictionary<ushort, ushort> blocksPairs, ISender sender)
        {
           Client.HandleMgrWrapper.Send(sender, Aliace, new ArrayList { fileHash, blocksPairs });
        }
    }
}
