/*
 * Packet carrying a list of user ids. The ids are serialized with AdrConverter into the packet
 * bytes when it is built and read back from a received block.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Brunet.Util;

namespace LordaNix.Communication
{
    public class GetMappingRequest : DataPacket
    {
        public IList<long> RequestIds { get; private set; }
        
        public GetMappingRequest(IList<long> ids)
        {
            RequestIds = ids;
            using (var ms = new MemoryStream())
            {
                AdrConverter.Serialize(RequestIds, ms);
                _packetCopyable = _packet = MemBlock.Reference(ms.ToArray());
            }
        }

        public GetMappingRequest(MemBlock block)
        {
            _packetCopyable = _packet = block;
            var obj = AdrConverter.Deserialize(block);
            var ar = (ArrayList) obj;
            // Each element must be a boxed long, or ToList throws.
            RequestIds = ar.Cast<long>().ToList();
        }
    }
}
