/*
 * Describes one chat for syncing by its Guid and two int hashes, one of chat data and one of
 * participants. It converts them to and from a dictionary with keys g, d and p.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using LordaNix.Communication;

namespace LordaNix.Dto.Sync {
  public class SyncChat : ICrySerializable {
    public Guid ChatGuid { get; set; }//g
    public int ChatDataHash { get; set; } //d
    public int ParticipantsHash { get; set; } //p

    public SyncChat() {
    }

    public SyncChat(IDictionary d) {
      FromDictionary(d);
    }

    public void FromDictionary(IDictionary d) {
      ChatGuid = new Guid((byte[])d["g"]);
      // Both hashes must arrive as boxed ints; any other numeric type fails the unboxing cast.
      ChatDataHash = (int)d["d"];
      ParticipantsHash = (int)d["p"];
    }

    public IDictionary ToDictionary() {
      var d = new ListDictionary {
        {"g", ChatGuid.ToByteArray()},
        {"d", ChatDataHash},
        {"p", ParticipantsHash}
      };
      return d;
    }

    public override string ToString() {
      return string.Format("ChatGuid: {0}, ChatDataHash: {1}, ParticipantsHash: {2}", ChatGuid, ChatDataHash, ParticipantsHash);
    }
  }
}
