/*
 * Wraps a routed packet in a fixed 9-byte header: the source user id goes in bytes 0-3, the
 * destination user id in bytes 4-7 and the type in byte 8, and the payload follows. One
 * constructor puts the header in front of a payload for sending. The other splits a received block
 * back into addresses, type and payload.
 */
using System;
using Brunet.Util;
using LordaNix.Cry;

namespace LordaNix.Communication
{
    public class CryPacket : NetworkPacket
    {
        public enum Types : int
        {
            GetMappingRequest = 1,
            GetMappingResponse = 2,
            Ping = 3,
            Chat = 4,
            GroupChat = 5,
            Presence = 6,
            Subscription = 7,
        }

        protected const int HeaderLength = 9;

        public readonly Types Type;
        public readonly CryTransportAddress SourceAddress;
        public readonly CryTransportAddress DestinationAddress;

        public CryPacket(Types type, CryTransportAddress sourceAddress, CryTransportAddress destinationAddress, ICopyable payload)
        {
            Type = type;
            SourceAddress = sourceAddress;
            DestinationAddress = destinationAddress;
            var header = new byte[HeaderLength];
            NumberSerializer.WriteInt((int) sourceAddress.UserId, header, 0);
            NumberSerializer.WriteInt((int) destinationAddress.UserId, header, 4);
            // Only the low byte of the enum value is stored, and every Types member fits; Chat,
            // for example, becomes 4.
            header[8] = (byte) type;
            var mHeader = MemBlock.Reference(header);
            _packetCopyable = new CopyList(mHeader, payload);
            _payloadCopyable = payload;
        }

        public CryPacket(MemBlock block)
        {
            // A block of exactly 9 bytes parses with an empty payload, and a shorter block throws.
            if (block.Length < HeaderLength)
            {
                throw new Exception("Faild to parse memblock.");
            }

            _packetCopyable = _packet = block;
            SourceAddress = new CryTransportAddress(NumberSerializer.ReadInt(block, 0));
            DestinationAddress = new CryTransportAddress(NumberSerializer.ReadInt(block, 4));
            Type = (Types) block[8];
            _payloadCopyable = _payload = block.Slice(HeaderLength);
        }
    }
}
