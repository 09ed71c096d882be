using Brunet.Util;

namespace LordaNix.Communication
{
    /// <summary>
    /// Caches a contiguous MemBlock view of a packet that may be held as any ICopyable.
    /// </summary>
    public abstract class DataPacket
    {
        protected ICopyable _icpacket;
        protected MemBlock _packet;

        public ICopyable ICPacket
        {
            get { return _icpacket; } 
        }

        public MemBlock Packet
        {
            get
            {
                // The copy happens at most once. Later calls return the cached block, so changes
                // made to _icpacket afterwards are not reflected.
                if (null == _packet)
                {
                    // When the source is already a MemBlock it is reused without copying.
                    _packet = _icpacket as MemBlock;
                    if (null == _packet)
                    {
                        byte[] buff = new byte[_icpacket.Length];
                        _icpacket.CopyTo(buff, 0);
                        _packet = MemBlock.Reference(buff);
                    }
                }
                return _packet;
            }
        }
    }

    /// <summary>
    /// Adds a payload with the same lazy, copy-once caching as Packet.
    /// </summary>
    public abstract class NetworkPacket : DataPacket
    {
        protected ICopyable _icpayload;
        protected MemBlock _payload;

        public ICopyable ICPayload
        {
            get { return _icpayload; }
        }

        public MemBlock Payload
        {
            get
            {
                if (null == _payload)
                {
                    if (_icpayload is MemBlock)
                    {
                        _payload = (MemBlock)_icpayload;
                    }
                    else
                    {
                        byte[] buff = new byte[_icpayload.Length];
                        _icpayload.CopyTo(buff, 0);
                        _payload = MemBlock.Reference(buff);
                    }
                }
                return _payload;
            }
        }
    }
}
