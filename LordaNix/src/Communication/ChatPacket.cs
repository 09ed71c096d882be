/*
 * Holds one chat message between two numeric user ids and converts it to and from a dictionary
 * with short string keys. FromDictionary and ToDictionary use the same key set, and the
 * constructors either set fields directly or parse such a dictionary.
 */
using System;
using System.Collections;
using System.Collections.Specialized;

namespace LordaNix.Communication
{
    public class ChatPacket : ICrySerializable
    {
        public long From { get; set; }
        public long To { get; set; }
        public string Name { get; set; }
        public byte ContentType { get; set; }
        public string Body { get; set; }
        public int MessageId { get; set; }
        public DateTime Time { get; set; }
        public Guid? ChatGuid { get; set; }
        public long FileSize { get; set; }

        public ChatPacket(long from, long to)
        {
            From = from;
            To = to;
        }

        public ChatPacket(long from, long to, string subject, byte contentType, string body, int messageId, DateTime time, Guid? chatGuid)
        {
            From = from;
            To = to;
            Name = subject;
            ContentType = contentType;
            Body = body;
            MessageId = messageId;
            Time = time;
            ChatGuid = chatGuid;
        }

        public ChatPacket(IDictionary dic)
        {
            FromDictionary(dic);
        }

        public ChatPacket()
        {
        }

        /// <summary>
        /// Keys f, t, c, b, mid, ti and fs are required, and each is unboxed to its exact type, so
        /// a missing key or, for example, an int stored under c instead of a byte makes the cast
        /// throw; only s and g may be absent.
        /// </summary>
        public void FromDictionary(IDictionary dic)
        {
            From = (long)dic["f"];
            To = (long)dic["t"];
            if (dic.Contains("s"))
                Name = (string)dic["s"];
            ContentType = (byte)dic["c"];
            Body = (string)dic["b"];
            MessageId = (int)dic["mid"];
            // The value is rebuilt from raw ticks, so the DateTime kind is lost: a UTC time comes
            // back with kind Unspecified.
            Time = new DateTime((long) dic["ti"]);
            FileSize = (long) dic["fs"];
            if (dic.Contains("g"))
            {
                ChatGuid = new Guid((byte[]) dic["g"]);
            }
        }

        public IDictionary ToDictionary()
        {
            var res = new ListDictionary();
            res["f"] = From;
            res["t"] = To;
            // An empty Name is left out, so it reads back as null rather than as an empty string.
            if (!String.IsNullOrEmpty(Name))
                res["s"] = Name;
            res["c"] = ContentType;
            res["b"] = Body;
            res["mid"] = MessageId;
            res["ti"] = Time.Ticks;
            // No constructor sets FileSize, so it is written as 0 unless it was assigned.
            res["fs"] = FileSize;
            if (ChatGuid != null)
            {
                res["g"] = ChatGuid.Value.ToByteArray();
            }
            return res;
        }

        public override string ToString()
        {
            return string.Format("From: {0}, To: {1}, Name: {2}, ContentType: {3}, Body: {4}, MessageId: {5}, Time: {6}, ChatGuid: {7}, FileSize: {8}", 
                                 From, To, Name, ContentType, Body, MessageId, Time, ChatGuid, FileSize);
        }
    }
}
