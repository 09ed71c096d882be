/*
 * Reports, for one owner, three lists of chat Guids named ok, missed and with-diffs. It converts
 * them to and from a dictionary where each list becomes a list of 16-byte arrays under o, m and f.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using LordaNix.Communication;

namespace LordaNix.Dto.Sync {
  public class SyncResponse : ICrySerializable {
    public long Owner { get; set; } //u
    public IList<Guid> ChatOk { get; set; } //o
    public IList<Guid> ChatMissed { get; set; } //m
    public IList<Guid> ChatWithDiffs { get; set; } //f

    public SyncResponse(IDictionary d) {
      FromDictionary(d);
    }

    public SyncResponse() {
    }


    public void FromDictionary(IDictionary d) {
      Owner = (long)d["u"];
      // Each element must be a byte array of exactly 16 bytes, or the Guid constructor throws
      // ArgumentException; list order is kept.
      ChatOk = ((IEnumerable)d["o"]).Cast<byte[]>().Select(b => new Guid(b)).ToList();
      ChatMissed = ((IEnumerable)d["m"]).Cast<byte[]>().Select(b => new Guid(b)).ToList();
      ChatWithDiffs = ((IEnumerable)d["f"]).Cast<byte[]>().Select(b => new Guid(b)).ToList();
    }

    public IDictionary ToDictionary() {
      var d = new ListDictionary {
        {"u", Owner},
        {"o", ChatOk.Select(g=>g.ToByteArray()).ToList()},
        {"m", ChatMissed.Select(g=>g.ToByteArray()).ToList()},
        {"f", ChatWithDiffs.Select(g=>g.ToByteArray()).ToList()}
      };
      return d;
    }

    public override string ToString() {
      return string.Format("Owner: {0}, ChatOk: {1}, ChatMissed: {2}, ChatWithDiffs: {3}", Owner, ChatOk, ChatMissed, ChatWithDiffs);
    }
  }
}
