/*
 * RPC event whose payload is a single int, sent unconverted because int is not ICrySerializable;
 * it adds nothing to GeneralEvent.
 */
using Brunet;
using LordaNix.Communication;
using LordaNix.Cry.Handlers;
using LordaNix.Cry.Senders;
using LordaNix.Dto;
using Brunet.Messaging;
using Brunet.Util;

namespace LordaNix.Cry.Events
{
    class CancelFileEvent : GeneralEvent<int>
    {
        public CancelFileEvent(ClientNode node, string name)
            : base(node, name)
        {
        }
    }
}
