using Brunet.Messaging;
using LordaNix.Communication;
using LordaNix.Cry.Events;
using System.Collections;

namespace LordaNix.Cry.Handlers
{
    /// <summary>
    /// Handles payloads that come from the server: they carry no sender id in front, so the
    /// whole argument list is the message. A missing or empty payload raises nothing.
    /// </summary>
    class ServerEventHandler<T> : GeneralEventHandler<T>
        where T : new()
    {
        public override void Handle(GeneralEvent<T> curEvent, ISender caller, IList args)
        {
            var trans = new TransMsg<T>
                {
                    WrapMessage = curEvent.ConvertFrom(args),
                    NodeAddress = GetAddressAsString(caller),
                };
            if (trans.WrapMessage == null)
                return;
            PostHandler(curEvent, trans);
        }
    }
}
