/*
 * Presence status message between two user ids. It holds a type, a show state, text, an address, a
 * push-mode flag and an optional username, and converts to and from a dictionary with short string
 * keys. The enum values are written as bytes and read back through their string form.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace LordaNix.Communication
{
    public class Presence : ICrySerializable
    {
        public long From { get; set; }
        public long To { get; set; }
        public string Address { get; set; }
        public Types Type { get; set; }
        public ShowTypes Show { get; set; }
        public string Message { get; set; }
        public bool InPushMode { get; set; }
        public string Username { get; set; }

        public enum Types : byte
        {
            Available = 1,
            Subscribe = 2,
            Subscribed = 3,
            Unavailable = 4,
            Unsubscribe = 5,
            Unsubscribed = 6,
            Error = 7,
            ConnectionLost = 8
        }

        public Presence(long from)
        {
            From = from;
        }

        public void FromDictionary(IDictionary dic)
        {
            // Enum.Parse accepts both names and numeric strings, so a stored byte 3 becomes "3"
            // and parses to Subscribed; T and S must be present.
            Type = (Types)Enum.Parse(typeof(Types), dic["T"].ToString());
            // To and F must be boxed longs; any other numeric type makes the unboxing cast throw.
            To = (long) dic["To"];
            Show = (ShowTypes)Enum.Parse(typeof(ShowTypes), dic["S"].ToString());
            From = (long) dic["F"];
            Message = (string) dic["M"];
            Address = (string) dic["A"];
            // P and U are optional here; ToDictionary always writes P but writes U only when it
            // has non-whitespace text.
            if (dic.Contains("P"))
                InPushMode = (bool) dic["P"];
            if (dic.Contains("U"))
                Username = (string) dic["U"];
        }

        public IDictionary ToDictionary()
        {
            var res = new Dictionary<string, object>();
            res["F"] = From;
            res["To"] = To;
            res["A"] = Address;
            res["T"] = (byte)Type;
            res["S"] = (byte)Show;
            res["M"] = Message;
            res["P"] = InPushMode;
            if (!string.IsNullOrWhiteSpace(Username))
                res["U"] = Username;
            return res;
        }

        public Presence(IDictionary dic)
        {
            FromDictionary(dic);
        }

        public Presence()
        {
        }

        public override string ToString()
        {
            return string.Format("From: {0}, To: {1}, Address: {2}, Type: {3}, Show: {4}, Message: {5}, Username: {6}, InPushMode: {7}", From, To, Address, Type, Show, Message, Username, InPushMode);
        }
    }
}
