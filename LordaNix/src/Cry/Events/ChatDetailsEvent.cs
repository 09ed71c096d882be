/*
 * RPC event for a list of Guids that replaces GeneralEvent's converters, so each Guid travels as
 * its 16-byte array and is rebuilt on receipt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LordaNix.Cry.Senders.Converters;

namespace LordaNix.Cry.Events
{
    class ChatDetailsEvent : GeneralEvent<List<Guid>>
    {
        public ChatDetailsEvent(ClientNode client, string methodName) : base(client, methodName)
        {
            ConvertTo = ConvertToObject;
            ConvertFrom = ConvertFromAction;
        }

        private object ConvertToObject(object obj)
        {
            // Element order is kept, so the receiver rebuilds the Guids in the same order.
            return ((List<Guid>) obj).Select(c => c.ToByteArray()).ToList();
        }

        private List<Guid> ConvertFromAction(IList args)
        {
            // args[0] must enumerate byte arrays: another element type makes Cast throw
            // InvalidCastException, and an array that is not 16 bytes makes the Guid constructor
            // throw.
            return ((IEnumerable)(args[0])).Cast<byte[]>().Select(s=> new Guid(s)).ToList();
        }
    }
}
