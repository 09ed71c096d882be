/*
 * Bundles a chat with its participants for sync, nesting each as its own dictionary. The chat goes
 * under "c" through ChatTO, and a list of participant dictionaries goes under "p". Both keys are
 * required when reading.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using LordaNix.Communication;

namespace LordaNix.Dto.Sync
{
    public class SyncChatDetailsTO : ICrySerializable
    {
        #region Public properties.

        public ChatTO Chat { get; set; }
        public IList<ParticipantTO> Participants { get; set; }

        #endregion Public properties.

        public SyncChatDetailsTO()
        {
            // Only the parameterless constructor starts with an empty Participants list; the
            // dictionary constructor sets it from "p" instead.
            Participants = new List<ParticipantTO>();
        }

        public SyncChatDetailsTO(IDictionary dictionary)
        {
            FromDictionary(dictionary);
        }

        #region ICrySerializable

        public void FromDictionary(IDictionary d)
        {
            Chat = new ChatTO((IDictionary) d["c"]);
            // Each element of "p" must be an IDictionary, or Cast throws while the list is built.
            // ToList creates all ParticipantTO objects immediately.
            Participants = ((IEnumerable) d["p"]).Cast<IDictionary>().Select(dic => new ParticipantTO(dic)).ToList();
        }

        public IDictionary ToDictionary()
        {
            // Chat and Participants must both be set before this call, because both are
            // dereferenced directly.
            var d = new ListDictionary
                       {
                           {"c", Chat.ToDictionary()},
                           {"p", Participants.Select(p => p.ToDictionary()).ToList()}
                       };

            return d;

        }

        #endregion ICrySerializable

        public override string ToString()
        {
            // Participants prints as the list's type name and not its contents, since List<T> does
            // not override ToString.
            return string.Format("Chat: {0}, Participants: {1}", Chat, Participants);
        }
    }
}
