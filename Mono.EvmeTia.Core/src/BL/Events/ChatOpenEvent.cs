/*
 * Event type whose args carry a Chat in the inherited Obj property.
 */
using Mono.EvmeTia.Core.BL.Models;
using LordaNix;

namespace Mono.EvmeTia.Core.BL.Events
{
    public class ChatOpenEventArgs : GenericCryEventArgs<Chat>
    {
    }

    public class ChatOpenEvent : CryEvent<ChatOpenEventArgs>
    {
    }
}
