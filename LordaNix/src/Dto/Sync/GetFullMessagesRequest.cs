/*
 * Asks for the full messages of one chat by listing their int hashes, together with the requester
 * and the chat type. It converts to and from a dictionary with single-letter keys, holding the
 * Guid as 16 bytes and the type as one byte.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using LordaNix.Communication;

namespace LordaNix.Dto.Sync {
  public class GetFullMessagesRequest : ICrySerializable {
    public long Requestor { get; set; }//r
    public Guid ChatGuid { get; set; }//g
    public IList<int> MessageHashes { get; set; }//m
    public ChatType ChatType { get; set; }//t

    public GetFullMessagesRequest() {
    }

    public GetFullMessagesRequest(IDictionary d) {
      FromDictionary(d);
    }

    public void FromDictionary(IDictionary d) {
      Requestor = (long) d["r"];
      ChatGuid = new Guid((byte[]) d["g"]);
      // Each element must be a boxed int; Cast<int> throws on a boxed long.
      MessageHashes = ((IEnumerable)d["m"]).Cast<int>().ToList();
      ChatType = (ChatType) Enum.ToObject(typeof(ChatType), (byte)d["t"]);
    }

    public IDictionary ToDictionary() {
      // MessageHashes is stored by reference, so later edits to that list show through the
      // dictionary.
      var d = new ListDictionary {
        {"r", Requestor},
        {"g", ChatGuid.ToByteArray()},
        {"m", MessageHashes},
        {"t", (byte)ChatType} //t
      };
      return d;
    }

    public override string ToString() {
      return string.Format("Requestor: {0}, ChatGuid: {1}, MessageHashes: {2}, ChatType: {3}", Requestor, ChatGuid, MessageHashes, ChatType);
    }
  }
}
