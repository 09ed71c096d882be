/*
 * Base types for packets whose bytes are held either as one contiguous MemBlock or as a composite
 * ICopyable. DataPacket covers the whole packet, and NetworkPacket adds the same lazy handling for
 * the payload. Subclasses set the protected fields in their constructors. The Packet and Payload
 * getters turn a copyable that is not a MemBlock into a flat block only when first read.
 */
using Brunet.Util;

namespace LordaNix.Communication
{
    public abstract class DataPacket
    {
        protected ICopyable _packetCopyable;
        protected MemBlock _packet;

        public ICopyable ICPacket
        {
            get { return _packetCopyable; } 
        }

        public MemBlock Packet
        {
            get
            {
                // The copy happens at most once. Later calls return the cached block, so changes
                // made to _packetCopyable afterwards are not reflected.
                if (null == _packet)
                {
                    // A copyable that is already a MemBlock is reused as it is, and its bytes are
                    // not copied.
                    _packet = _packetCopyable as MemBlock;
                    if (null == _packet)
                    {
                        byte[] buff = new byte[_packetCopyable.Length];
                        _packetCopyable.CopyTo(buff, 0);
                        _packet = MemBlock.Reference(buff);
                    }
                }
                return _packet;
            }
        }
    }

    public abstract class NetworkPacket : DataPacket
    {
        protected ICopyable _payloadCopyable;
        protected MemBlock _payload;

        public ICopyable ICPayload
        {
            get { return _payloadCopyable; }
        }

        public MemBlock Payload
        {
            get
            {
                if (null == _payload)
                {
                    // Follows the same pattern as Packet: an existing MemBlock is reused, and
                    // otherwise the copyable is flattened once and cached.
                    if (_payloadCopyable is MemBlock)
                    {
                        _payload = (MemBlock)_payloadCopyable;
                    }
                    else
                    {
                        byte[] buff = new byte[_payloadCopyable.Length];
                        _payloadCopyable.CopyTo(buff, 0);
                        _payload = MemBlock.Reference(buff);
                    }
                }
                return _payload;
            }
        }
    }
}
