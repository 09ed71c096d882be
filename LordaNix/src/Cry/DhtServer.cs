/*
 * Makes every routed lookup go to one fixed server address. The address is the first entry in a
 * caller-supplied list of address strings that parses. The constructor stores the node and the
 * list, then picks that address. UpdateServerList runs the same first-parseable choice again over
 * the stored list. OnConnectionClose takes one item from the Channel that raised it and passes an
 * RpcResult's sender and result to ProcessResponse. Any exception from that point on is logged
 * rather than thrown.
 */
using System;
using System.Collections.Generic;
using Brunet;
using Brunet.Concurrent;
using Brunet.Messaging;
using Brunet.Util;
using BrunetDroid.EvmeTia.Leaf;
using LordaNix.Cry;
using Channel = Brunet.Concurrent.Channel;

namespace LordaNix.Cry
{
    class DhtServer : IStructuredNodeSelector
    {
        /// <summary>
        /// Only the reference is stored, so UpdateServerList sees any later changes the caller
        /// makes to this list.
        /// </summary>
        protected IList<string> _serverList;
        private EvmeTiaNode _node;
        /// <summary>
        /// Stays null if no entry parses during construction, and GetTargetNode then returns null.
        /// </summary>
        public Address ServerAddress { get; private set; }

        public DhtServer(EvmeTiaNode node, IList<string> serverList)
        {
            _node = node;
            _serverList = serverList;
            // The bool result is not checked, so an empty list or one with no valid entries leaves
            // ServerAddress null.
            SetServerAddress();
        }

        /// <summary>
        /// Keeps the first entry that parses; later entries are tried only when earlier ones throw
        /// ParseException. Returns false if none parse, leaving ServerAddress as it was.
        /// </summary>
        private bool SetServerAddress()
        {
            foreach (string serverAdr in _serverList)
            {
                try
                {
                    ServerAddress = AddressParser.Parse(serverAdr);
                    return true;
                }
                catch (ParseException)
                {
                }
            }
            return false;
        }

        /// <summary>
        /// Uses the same choice as SetServerAddress but reports nothing. If the first entry throws
        /// ParseException and the second parses, the second becomes ServerAddress and later entries
        /// are never parsed. If none parse, ServerAddress keeps its previous value.
        /// </summary>
        public void UpdateServerList()
        {
            foreach (string s in _serverList)
            {
                try
                {
                    ServerAddress = AddressParser.Parse(s);
                    return;
                }
                catch (ParseException)
                {
                }
            }
        }

        private void ProcessResponse(ISender resultSender, object response)
        {
        }

        private void OnConnectionClose(object sender, EventArgs eventArgs)
        {
            // The cast is outside the try, so a sender that is not a Channel throws to the caller
            // instead of being logged.
            Channel channel = (Channel)sender;
            try
            {
                object result = channel.Dequeue();
                // Items that are not an RpcResult are dropped without any log entry.
                RpcResult res = result as RpcResult;
                if (res != null)
                {
                    ProcessResponse(res.ResultSender, res.Result);
                }
            }
            catch (Exception exp)
            {
                ProtocolLog.WriteIf(CryLog.ExceptionLog, "Failed to test dht server : " + exp.Message);
            }
        }

        /// <summary>
        /// destAddress is ignored, so every destination maps to the same server address.
        /// </summary>
        public Address GetTargetNode(Address destAddress)
        {
            return ServerAddress;
        }
    }
}
