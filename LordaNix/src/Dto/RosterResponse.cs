/*
 * Server reply to a roster request: a status, the roster version, an optional message and the
 * roster items. ToDictionary nests each RosterItemTO as its own dictionary inside an ArrayList
 * under "I". FromDictionary rebuilds the items one at a time through RosterItemTO's dictionary
 * constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LordaNix.Communication;

namespace LordaNix.Dto
{
    public class RosterResponse : ICrySerializable
    {
        #region Public enums.

        public enum Types : byte
        {
            Success = 0,
            Failed = 1,
            Update = 2
        }

        #endregion Public enums.

        #region Public properties.

        public long UserId { get; set; }
        public int Version { get; set; }
        public Types Status { get; set; }
        public string Message { get; set; }
        public IList<RosterItemTO> Items { get; set; }

        #endregion Public properties.

        public RosterResponse()
        {
        }

        public RosterResponse(IDictionary d)
        {
            FromDictionary(d);
        }

        #region ICrySerializable

        public void FromDictionary(IDictionary d)
        {
            UserId   = (long)d["U"];
            Version  = (int)d["V"];
            // Direct unboxing to the byte-backed enum, so "S" must hold a boxed byte, as
            // ToDictionary writes it, or the cast throws.
            Status   = (Types)d["S"];
            if(d.Contains("M"))
                Message = (string)d["M"];

            // Items is replaced with a new empty list before reading, so a response without "I"
            // gives an empty list instead of null or earlier items.
            Items = new List<RosterItemTO>();
            if (d.Contains("I"))
            {
                var elements = (IEnumerable)d["I"];
                // Each element must be an IDictionary; the foreach cast throws
                // InvalidCastException for anything else.
                foreach (IDictionary dic in elements)
                    Items.Add(new RosterItemTO(dic));
            }
        }

        public IDictionary ToDictionary()
        {
            var d = new Dictionary<string, object>();
            d["U"] = UserId;
            d["V"] = Version;
            d["S"] = (byte)Status;
            if (!string.IsNullOrWhiteSpace(Message))
                d["M"] = Message;

            // A null Items leaves out "I", while an empty list writes an empty ArrayList; on read,
            // both come back as an empty list.
            if (Items != null)
            {
                var items = new ArrayList();
                foreach (var item in Items)
                    items.Add(item.ToDictionary());
                d["I"] = items;
            }

            return d;
        }

        #endregion ICrySerializable
    }
}
