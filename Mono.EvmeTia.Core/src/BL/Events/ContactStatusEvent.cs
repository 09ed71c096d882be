/*
 * Event carrying a contact and the show type it had before the change. The current status is read
 * from the Contact itself.
 */
using LordaNix.Communication;
using Mono.EvmeTia.Core.BL.Models;

namespace Mono.EvmeTia.Core.BL.Events
{
    public class ContactStatusEventArgs : ICryEventArgs
    {
        #region Properties

        public ShowTypes OldStatus { get; set; }
        public Contact Contact { get; set; }

        #endregion

        #region Overrides

        public override string ToString()
        {
            // Contact is dereferenced here, so it must be set before EventBus.Publish logs these
            // args.
            return $"OldStatus: {OldStatus}, NewStatus: {Contact.Status}, Name: {Contact.Name}, UserId: {Contact.UserId}";
        }

        #endregion
    }

    public class ContactStatusEvent : CryEvent<ContactStatusEventArgs>
    {
    }
}
