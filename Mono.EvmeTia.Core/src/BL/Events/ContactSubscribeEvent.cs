/*
 * Event type whose args carry a Contact in the inherited Obj property, with nothing added.
 */
using Mono.EvmeTia.Core.BL.Models;

namespace Mono.EvmeTia.Core.BL.Events
{
    public class ContactSubscribeEventArgs : GenericCryEventArgs<Contact>
    {
    }

    public class ContactSubscribeEvent : CryEvent<ContactSubscribeEventArgs>
    {
    }
}
