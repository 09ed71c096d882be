using System;
using System.Collections;
using System.Collections.Generic;
using Brunet;
using Brunet.Concurrent;
using Brunet.Messaging;
using Brunet.Util;
using LordaNix.Communication;
using LordaNix.Cry;
using LordaNix.Dto;

namespace LordaNix.Dht
{
    /// <summary>
    /// Client of the server's directory ("CryDht.Map"): user id -> device addresses. The reply
    /// is a list of maps, one per device: "U" long user id, "A" string node address, "P" bool
    /// push mode.
    /// </summary>
    class DhtClient
    {
        private readonly ClientNode _node;

        public DhtClient(ClientNode node)
        {
            _node = node;
        }

        /// <summary>
        /// Looks the ids up; callback gets the devices found (possibly none) or the error. A
        /// timeout gives a null list and a null error.
        /// </summary>
        public void GetMapping(IList<long> ids, Action<IList<AddressInfo>, Exception> callback)
        {
            var c = new Channel(1);
            c.CloseEvent += (sender, args) =>
            {
                var channel = (Channel)sender;
                if (channel.Count <= 0)
                {
                    callback(null, null);
                    return;
                }
                IList<AddressInfo> result = null;
                Exception error = null;
                try
                {
                    var o = channel.Dequeue();
                    var rpcResult = o as RpcResult;
                    if (rpcResult != null)
                        result = ParseMapping(rpcResult.Result);
                    else
                        error = o as Exception;
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                if (error != null)
                    ProtocolLog.WriteIf(CryLog.ResolverLog, "Failed to get mapping : " + error.Message);
                callback(result, error);
            };
            _node.SendMappingRequest(new GetMappingRequest(ids), c);
        }

        private static IList<AddressInfo> ParseMapping(object response)
        {
            var result = new List<AddressInfo>();
            var list = response as IEnumerable;
            if (list == null)
                return result;
            foreach (IDictionary d in list)
            {
                var address = (string) d["A"];
                if (String.IsNullOrEmpty(address))
                    continue;
                result.Add(new AddressInfo((long) d["U"], AddressParser.Parse(address),
                    d.Contains("P") && (bool) d["P"]));
            }
            return result;
        }
    }
}
