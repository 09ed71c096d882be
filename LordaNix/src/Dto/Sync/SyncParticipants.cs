/*
 * Holds two dictionary-convertible records. SyncParticipant ties a chat Guid and a requesting user
 * id to a list of ParticipantTO, and each ParticipantTO holds one user's id, added time, action,
 * name and photo id. SyncParticipant nests each participant as its own dictionary under p, so
 * converting the outer object converts every entry in turn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using LordaNix.Cry;
using LordaNix.Communication;

namespace LordaNix.Dto.Sync {
  public class SyncParticipant : ICrySerializable {
    public Guid ChatGuid { get; set; }//g
    public long RequestorUserId { get; set; }//u - in CreateChat - ChatCreator, in AddMembersToChat - Chat Admin
    public IList<ParticipantTO> Participants { get; set; }//p

    public SyncParticipant() {
    }

    public SyncParticipant(IDictionary d) {
      FromDictionary(d);
    }

    public void FromDictionary(IDictionary d) {
      ChatGuid = new Guid((byte[]) d["g"]);
      RequestorUserId = (long) d["u"];
      // Every item under p must itself be an IDictionary, because Cast throws on anything else.
      Participants = ((IEnumerable)d["p"]).Cast<IDictionary>().Select(dic=> new ParticipantTO(dic)).ToList();
    }

    public IDictionary ToDictionary() {
      // Participants must be non-null here, since Select on null throws ArgumentNullException.
      var d = new ListDictionary {
        {"g", ChatGuid.ToByteArray()},
        {"u", RequestorUserId},
        {"p", Participants.Select(p=>p.ToDictionary()).ToList()}
      };
      return d;
    }

    public override string ToString() {
      return string.Format("ChatGuid: {0}, RequestorUserId: {1}, Participants: {2}", ChatGuid, RequestorUserId, Participants);
    }
  }

  public class ParticipantTO : ICrySerializable {
    public long UserId { get; set; }//u
    public DateTime AddedDate { get; set; }//d
    public ChatParticipantActionType Action { get; set; }//a - ADDED, BLOCKED
    public string Name { get; set; }//n
    public string PhotoId { get; set; }//p

    public ParticipantTO() {
    }

    public ParticipantTO(IDictionary d) {
      FromDictionary(d);
    }

    public void FromDictionary(IDictionary d) {
      UserId = (long) d["u"];
      // Only the ticks come back, so the rebuilt DateTime's Kind is Unspecified whatever it was
      // when sent.
      AddedDate = new DateTime((long) d["d"]);
      // Action travels as one byte, and Enum.ToObject accepts any byte, so 5 becomes an undefined
      // ChatParticipantActionType value rather than an error.
      Action = (ChatParticipantActionType) Enum.ToObject(typeof(ChatParticipantActionType), (byte)d["a"]);
      Name = (string) d["n"];
      PhotoId = (string)d["p"];
    }

    public IDictionary ToDictionary() {
      var d = new ListDictionary {
        {"u", UserId},
        {"d", AddedDate.Ticks},
        {"a", (byte)Action},
        {"n", Name},
        {"p", PhotoId}
      };
      return d;
    }

    public override string ToString() {
      return string.Format("UserId: {0}, AddedDate: {1}, Action: {2}, Name: {3}, PhotoId: {4}", UserId, AddedDate, Action, Name, PhotoId);
    }
  }
}
