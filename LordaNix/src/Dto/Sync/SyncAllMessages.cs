using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using LordaNix.Communication;

namespace LordaNix.Dto.Sync {
  /// <summary>
  /// Sync offer for a time range: one hash per day in Period lets the peer spot which days differ.
  /// </summary>
  public class SyncAllMessages : ICrySerializable {
    /// <summary>
    /// Guid of chat.
    /// if NULL, it means all conversations.
    /// </summary>
    public Guid? ChatGuid { get; set; } //g

    /// <summary>
    /// Next STartDateTime will pulled from ModificationDateTime of last SyncPeriodByDate(in Period).
    /// </summary>
    public DateTime StartDateTime { get; set; } //s

    /// <summary>
    /// EndDateTime in not included in Sync period.
    /// </summary>
    public DateTime EndDateTime { get; set; } //e

    /// <summary>
    /// Measured to days
    /// </summary>
    public IList<SyncPeriodByDate> Period { get; set; } //p

    public ChatType ChatType { get; set; }//t

    public SyncAllMessages(Guid? chatGuid, IList<SyncPeriodByDate> period) {
      ChatGuid = chatGuid;
      Period = period;
    }
    public SyncAllMessages(IDictionary d) {
      FromDictionary(d);
    }

    public SyncAllMessages() {
    }

    public void FromDictionary(IDictionary d) {
      StartDateTime = new DateTime((long)d["s"]);
      EndDateTime = new DateTime((long)d["e"]);
      // A missing or null "g" leaves ChatGuid null, meaning all conversations.
      var c = d["g"];
      if(c != null) {
        ChatGuid = new Guid((byte[]) c);
      }
      // Period is required; a null "p" throws.
      Period = ((IEnumerable) d["p"]).Cast<IDictionary>().Select(dic => new SyncPeriodByDate(dic)).ToList();
      ChatType = (ChatType) Enum.ToObject(typeof(ChatType), (byte)d["t"]);
    }

    public IDictionary ToDictionary() {
      var d = new ListDictionary {
        {"s", StartDateTime.Ticks},
        {"e", EndDateTime.Ticks},
        {"g", ChatGuid == null ? null : ChatGuid.Value.ToByteArray()},
        {"p", Period.Select(p => p.ToDictionary()).ToList()},
        {"t", (byte)ChatType}
      };
      return d;
    }

    public override string ToString() {
      return string.Format("ChatGuid: {0}, StartDateTime: {1}, EndDateTime: {2}, Period: {3}, ChatType: {4}", ChatGuid, StartDateTime, EndDateTime, Period, ChatType);
    }
  }
}
