/*
 * Carries one chat's messages for a time span, along with the requesting user, the chat type and a
 * full-period flag. It converts to and from a dictionary keyed by single letters: times as tick
 * longs, the chat id as 16 Guid bytes, the type as one byte and the messages as a list of nested
 * dictionaries.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Xml.Serialization;
using LordaNix.Communication;

namespace LordaNix.Dto.Sync {
  public class DetailedPeriod : ICrySerializable {
    // Ticks of period start and end not included in range.
    public DateTime StartTime { get; set; } //s
    public DateTime EndTime { get; set; } //e
    public long Requestor { get; set; } //r
    public Guid ChatGuid { get; set; } //g
    public ChatType ChatType { get; set; } //t
    public IList<SyncMessageShort> SyncMessages { get; set; } //m
    public bool IsFullPeriod { get; set; } //f

    public DetailedPeriod(IDictionary d) {
      FromDictionary(d);
    }

    public DetailedPeriod() {
    }

    public void FromDictionary(IDictionary d) {
      // Each value-typed entry must be boxed as exactly the type cast here (long, byte or bool),
      // so a boxed int under s or a long under t throws InvalidCastException.
      StartTime = new DateTime((long)d["s"]);
      EndTime = new DateTime((long)d["e"]);
      ChatGuid = new Guid((byte[]) d["g"]);
      Requestor = (long)d["r"];
      SyncMessages = ((IEnumerable) d["m"]).Cast<IDictionary>().Select(dic => new SyncMessageShort(dic)).ToList();
      ChatType = (ChatType) Enum.ToObject(typeof(ChatType), (byte)d["t"]);
      IsFullPeriod = (bool)d["f"];
    }

    public IDictionary ToDictionary() {
      // SyncMessages must be set before this call, since Select on a null list throws
      // ArgumentNullException.
      var d = new ListDictionary {
        {"s", StartTime.Ticks},
        {"e", EndTime.Ticks},
        {"g", ChatGuid.ToByteArray()},
        {"r", Requestor},
        {"m", SyncMessages.Select(m => m.ToDictionary()).ToList()},
        {"t", (byte) ChatType},
        {"f", IsFullPeriod}
      };
      return d;
    }

    public override string ToString() {
      return string.Format("StartTime: {0}, EndTime: {1}, Requestor: {2}, ChatGuid: {3}, ChatType: {4}, SyncMessages: {5}, IsFullPeriod: {6}", StartTime, EndTime, Requestor, ChatGuid, ChatType, SyncMessages, IsFullPeriod);
    }
  }
}
