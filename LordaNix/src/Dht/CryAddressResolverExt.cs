/*
 * Answers which device addresses belong to a user id, from an in-memory map kept under one lock;
 * Add and Remove keep the map current. ResolveAsync answers from the map when it knows devices
 * other than this node. Otherwise it queries DhtClient, merges every returned entry through Add
 * and answers from the map again. Removing a user's last device raises MissingMapping after the
 * lock is released.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brunet;
using Brunet.Concurrent;
using Brunet.Util;
using LordaNix.Cry;
using LordaNix.Dto;

namespace LordaNix.Dht
{
    /// <summary>
    /// Keeps user id -> devices as presences announce them (Add/Remove) and asks the directory
    /// (DhtClient) for users it does not know yet.
    /// </summary>
    class CryAddressResolverExt : IAddressResolver
    {
        private readonly DhtClient _dhtClient;
        private readonly ClientNode _node;
        private readonly Dictionary<long, List<AddressInfo>> _mapping;
        private readonly object _sync = new object();

        public event MappingDelegate MissingMapping;

        public CryAddressResolverExt(DhtClient dhtClient, ClientNode node)
        {
            _dhtClient = dhtClient;
            _node = node;
            _mapping = new Dictionary<long, List<AddressInfo>>();
        }

        public IEnumerable<AddressInfo> Resolve(long id)
        {
            lock (_sync)
            {
                List<AddressInfo> list;
                // Returns a copy, so callers can enumerate it without the lock; an unknown id
                // yields an empty list.
                return _mapping.TryGetValue(id, out list) ? list.ToList() : new List<AddressInfo>();
            }
        }

        public bool Check(long id, Address addr)
        {
            lock (_sync)
            {
                List<AddressInfo> list;
                return _mapping.TryGetValue(id, out list) && list.Any(a => a.Address.Equals(addr));
            }
        }

        /// <summary>
        /// Puts one result into c: the list of devices other than this node, or the exception of
        /// a failed lookup.
        /// </summary>
        public void ResolveAsync(long id, Channel c)
        {
            // When only this node's own address is known, that counts as nothing known, so the
            // directory lookup still runs.
            var known = Others(Resolve(id));
            if (known.Count > 0)
            {
                Put(c, known);
                return;
            }
            _dhtClient.GetMapping(new List<long> { id }, (found, ex) =>
            {
                if (found == null)
                {
                    // A null result without an exception becomes a DoesNotExist error, so the
                    // channel still gets one item.
                    Put(c, ex ?? new AddressResolutionException("No reply for user " + id, AddressResolutionException.Issues.DoesNotExist));
                    return;
                }
                foreach (var info in found)
                {
                    // Entries are stored under their own UserId, which may differ from id. The
                    // reply can therefore be an empty list when the directory holds no device of
                    // this user besides this node.
                    Add(info.UserId, info.Address, info.InPushMode);
                }
                Put(c, Others(Resolve(id)));
            });
        }

        private List<AddressInfo> Others(IEnumerable<AddressInfo> addresses)
        {
            var self = _node.AppNode.Node.Address;
            return addresses.Where(a => !a.Address.Equals(self)).ToList();
        }

        private static void Put(Channel c, object result)
        {
            try
            {
                // Enqueue failures are logged and swallowed, so neither ResolveAsync nor its
                // callback throws from here.
                c.Enqueue(result);
            }
            catch (Exception ex)
            {
                ProtocolLog.WriteIf(CryLog.ResolverLog, "Failed to return resolved address : " + ex.Message);
            }
        }

        public void Add(long from, Address addr, bool inPushMode)
        {
            lock (_sync)
            {
                List<AddressInfo> list;
                if (!_mapping.TryGetValue(from, out list))
                {
                    list = new List<AddressInfo>();
                    _mapping[from] = list;
                }
                // A known address only gets its push flag updated, so duplicate entries never
                // build up.
                var info = list.FirstOrDefault(a => a.Address.Equals(addr));
                if (info == null)
                    list.Add(new AddressInfo(from, addr, inPushMode));
                else
                    info.InPushMode = inPushMode;
            }
            ProtocolLog.WriteIf(CryLog.ResolverLog, String.Format("Add mapping {0} -> {1} (push = {2})", from, addr, inPushMode));
        }

        /// <summary>
        /// Raises MissingMapping when the last device of the user is gone.
        /// </summary>
        public void Remove(long from, Address parse, bool inPushMode)
        {
            bool last = false;
            lock (_sync)
            {
                List<AddressInfo> list;
                if (!_mapping.TryGetValue(from, out list))
                    return;
                // Address and push flag must both match. With [A, push=false] stored, Remove(id,
                // A, true) removes nothing and raises no event. Remove(id, A, false) empties the
                // list, drops the id and raises MissingMapping(id, A).
                list.RemoveAll(a => a.Address.Equals(parse) && a.InPushMode == inPushMode);
                if (list.Count == 0)
                {
                    _mapping.Remove(from);
                    last = true;
                }
            }
            ProtocolLog.WriteIf(CryLog.ResolverLog, String.Format("Remove mapping {0} -> {1}", from, parse));
            if (!last) return;
            // Copying the delegate first keeps a concurrent unsubscribe from nulling it between
            // the test and the call.
            var handler = MissingMapping;
            if (handler != null) handler(from, parse);
        }
    }
}
