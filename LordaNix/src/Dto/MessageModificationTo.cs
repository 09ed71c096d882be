/*
 * Describes a change to an existing message, found by its hash and optionally by its chat, as a
 * flat dictionary for transport. ToDictionary and FromDictionary mirror each other key for key.
 * The chat id is the one optional entry: it is written only when set and read only when present,
 * so a null ChatGuid stays null on the other side.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using LordaNix.Communication;
using LordaNix.Cry.Events;

namespace LordaNix.Dto
{
    public class MessageModificationTo : ICrySerializable
    {
        public int MessageHash { get; set; }
        public Guid? ChatGuid { get; set; }
        public string Text { get; set; }
        public byte TextVersion { get; set; }
        public MessageStatusType ViewStatus { get; set; }

        public MessageModificationTo()
        {
        }

        public MessageModificationTo(IDictionary d)
        {
            FromDictionary(d);
        }

        public void FromDictionary(IDictionary d)
        {
            MessageHash = (int) d["h"];
            Text = (string) d["t"];
            // The unboxing needs "v" to hold exactly a boxed byte, as ToDictionary writes it; an
            // int stored there would throw InvalidCastException.
            TextVersion = (byte) d["v"];
            // The status is sent as an int and turned back into the enum with Enum.ToObject, which
            // accepts numbers outside the defined members without throwing.
            ViewStatus = (MessageStatusType) Enum.ToObject(typeof (MessageStatusType), (int)d["vs"]);
            if (d.Contains("g"))
                ChatGuid = new Guid((byte[]) d["g"]);
        }

        public IDictionary ToDictionary()
        {
            var d = new ListDictionary
            {
                {"h", MessageHash},
                {"t", Text},
                {"v", TextVersion},
                {"vs", (int) ViewStatus}
            };

            // Leaving out "g" for a null ChatGuid is what makes FromDictionary's Contains check
            // skip it and leave ChatGuid null.
            if (ChatGuid != null)
                d["g"] = ChatGuid.Value.ToByteArray();

            return d;
        }

        public override string ToString()
        {
            return string.Format("MessageHash: {0}, ChatGuid: {1}, Text: {2}, TextVersion: {3}, ViewStatus: {4}", MessageHash, ChatGuid, Text, TextVersion, ViewStatus);
        }
    }
}
