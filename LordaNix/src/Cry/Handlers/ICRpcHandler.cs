/*
 * Handles an RPC event given its calling sender and argument list.
 */
using Brunet.Messaging;
using LordaNix.Cry.Events;
using System.Collections;

namespace LordaNix.Cry.Handlers
{
    public interface ICRpcHandler
    {
        void Handle(IRpcEvent curEvent, ISender caller, IList args);
    }
}
