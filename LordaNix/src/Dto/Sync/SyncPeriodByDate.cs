/*
 * Pairs one day with an int hash of its messages. It converts both to and from a dictionary, with
 * the day as a tick count under d and the hash as a boxed int under m.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using LordaNix.Communication;

namespace LordaNix.Dto.Sync {
  public class SyncPeriodByDate : ICrySerializable {
    public DateTime Day { get; set; } //d Time without ticks
    public int MessagesHash { get; set; } //m

    public SyncPeriodByDate() {
    }

    public SyncPeriodByDate(DateTime day, int messagesHash) {
      Day = day;
      MessagesHash = messagesHash;
    }

    public SyncPeriodByDate(IDictionary d) {
      FromDictionary(d);
    }

    public void FromDictionary(IDictionary d) {
      // Only the ticks come back, so the result's Kind is Unspecified.
      Day = new DateTime((long)d["d"]);
      MessagesHash = (int)d["m"];
    }

    public IDictionary ToDictionary() {
      var d = new ListDictionary {
        {"d", Day.Ticks},
        {"m", MessagesHash}
      };
      return d;
    }

    public override string ToString() {
      return string.Format("Day: {0}, MessagesHash: {1}", Day, MessagesHash);
    }
  }
}
