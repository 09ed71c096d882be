/*
 * Lists, for one requesting user, a SyncChat entry per chat. It converts to and from a dictionary,
 * with the user id under u and the chats as nested dictionaries under c.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using LordaNix.Communication;

namespace LordaNix.Dto.Sync {
  public class SyncRequest : ICrySerializable {
    public long RequestorUserId { get; set; }//u
    /// <summary>
    /// A public field rather than a property; it must be non-null before ToDictionary, as Select on
    /// null throws.
    /// </summary>
    public IList<SyncChat> ChatTimeStamps;//c
    public int DirectChatId { get; set; }

    public SyncRequest() {
    }

    public SyncRequest(IDictionary d) {
      FromDictionary(d);
    }

    public void FromDictionary(IDictionary d) {
      RequestorUserId = (long)d["u"];
      ChatTimeStamps = ((IEnumerable)d["c"]).Cast<IDictionary>().Select(dic => new SyncChat(dic)).ToList();
    }

    public IDictionary ToDictionary() {
      var d = new ListDictionary {
        {"u", RequestorUserId},
        {"c", ChatTimeStamps.Select(c=>c.ToDictionary()).ToList()}
      };
      return d;
    }

    public override string ToString() {
      return string.Format("ChatTimeStamps: {0}, RequestorUserId: {1}, DirectChatId: {2}", ChatTimeStamps, RequestorUserId, DirectChatId);
    }
  }
}
