/*
 * Packet carrying an array of Hashtable mappings, serialized with AdrConverter when it is built
 * and deserialized when it is received.
 */
using System.Collections;
using System.IO;
using System.Linq;
using Brunet;
using Brunet.Util;

namespace LordaNix.Communication
{
    public class GetMappingResponse : DataPacket
    {
        public readonly object[] mapping;

        public GetMappingResponse(object[] mapping)
        {
            this.mapping = mapping;

            using (var ms = new MemoryStream())
            {
                // Each element of mapping must be a Hashtable, or the cast throws during ToArray.
                AdrConverter.Serialize(mapping.Cast<Hashtable>().ToArray(), ms);
                _packetCopyable = _packet = MemBlock.Reference(ms.ToArray());
            }
        }

        public GetMappingResponse(MemBlock packet)
        {
            // Keeps a clone of the received block instead of the caller's instance.
            _packetCopyable = _packet = (MemBlock) packet.Clone();
            var obj = AdrConverter.Deserialize(_packet);
            var ar = ((IEnumerable) obj).Cast<Hashtable>();
            var ht = ar.ToArray();
            this.mapping = ht;
        }
    }
}
