/*
 * Dictionary-based transfer types for syncing chat history. SyncMessageShort gives a message's
 * hash with its statuses and data version, and SyncMessageFull carries the whole message,
 * including text, author and time. GetFullDetailedPeriod asks for one chat's messages between two
 * times for listed day numbers. FullDetailedPeriod carries a chat id with a list of full messages,
 * each nested as its own dictionary under "m". Enums are sent as int or byte and rebuilt with
 * Enum.ToObject, and times are sent as ticks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using LordaNix.Communication;

namespace LordaNix.Dto.Sync
{
    /// <summary>
    /// Minimal message state: hash, view status, data version and file status, with all four keys
    /// required on read.
    /// </summary>
    public class SyncMessageShort: ICrySerializable
    {
        public int MessageHash { get; set; }
        public LordaNix.Cry.Events.MessageStatusType MessageStatus { get; set; }
        public byte DataVersion { get; set; }
        public LordaNix.Cry.Events.FileStatusType FileStatus { get; set; }

        #region Constructors

        public SyncMessageShort() { }

        public SyncMessageShort(IDictionary d)
        {
            FromDictionary(d);
        }

        #endregion Constructors

        #region ICrySerializable Implementation

        public void FromDictionary(IDictionary d)
        {
            MessageHash = (int)d["h"];
            // Statuses are sent as ints and rebuilt with Enum.ToObject, which does not check that
            // the number names a defined member.
            MessageStatus = (LordaNix.Cry.Events.MessageStatusType)Enum.ToObject(typeof(LordaNix.Cry.Events.MessageStatusType), (int)d["m"]);
            // DataVersion must arrive as a boxed byte; an int under "d" would make this unboxing
            // throw.
            DataVersion = (byte)d["d"];
            FileStatus = (LordaNix.Cry.Events.FileStatusType) Enum.ToObject(typeof(LordaNix.Cry.Events.FileStatusType), (int)d["f"]);
        }

        public IDictionary ToDictionary()
        {
            return new ListDictionary {
                {"h", MessageHash},
                {"m", (int)MessageStatus},
                {"d", DataVersion},
                {"f", (int)FileStatus}
            };
        }

        #endregion ICrySerializable Implementation

        #region System Object Overrides

        public override string ToString()
        {
            return string.Format("MessageHash: {0}, MessageStatus: {1}, DataVersion: {2}, FileStatus: {3}", MessageHash, MessageStatus, DataVersion, FileStatus);
        }

        #endregion System Object Overrides
    }

    /// <summary>
    /// This FileStatus hides the base property and forwards to it, so the value set through a
    /// SyncFileMessage reference is the one the base serialises.
    /// </summary>
    public class SyncFileMessage : SyncMessageShort
    {
        public new LordaNix.Cry.Events.FileStatusType FileStatus { get { return base.FileStatus; } set { base.FileStatus = value; } }
    }

    /// <summary>
    /// Complete message for sync. The constructor sets Type to 1, and FromDictionary replaces it
    /// only if "y" is present, so a dictionary without "y" yields Type 1.
    /// </summary>
    public class SyncMessageFull: ICrySerializable
    {
        public int MessageHash { get; set; }
        public long Author { get; set; }
        public string Text { get; set; }
        public DateTime Time { get; set; }
        public byte TextVersion { get; set; }
        public int Type { get; set; }
        public LordaNix.Cry.Events.MessageStatusType ViewStatus { get; set; }
        public LordaNix.Cry.Events.FileStatusType FileStatus { get; set; }
        public long? FileLength { get; set; }

        #region Constructors

        public SyncMessageFull()
        {
            Type = 1;
        }

        /// <summary>
        /// Calls the parameterless constructor first so that Type is already 1 before
        /// FromDictionary runs.
        /// </summary>
        public SyncMessageFull(IDictionary d)
            : this()
        {
            FromDictionary(d);
        }

        #endregion Constructors

        #region ICrySerializable Implementation

        public void FromDictionary(IDictionary d)
        {
            MessageHash = (int)d["h"];
            Author = (long)d["a"];
            Text = (string) d["t"];
            Time = new DateTime((long) d["ti"]);
            TextVersion = (byte) d["v"];
            if (d.Contains("y"))
                Type = (int) d["y"];
            ViewStatus = (LordaNix.Cry.Events.MessageStatusType) Enum.ToObject(typeof (LordaNix.Cry.Events.MessageStatusType), (int)d["vs"]);
            FileStatus = (LordaNix.Cry.Events.FileStatusType)Enum.ToObject(typeof(LordaNix.Cry.Events.FileStatusType), (int)d["f"]);
            // FileLength is optional. ToDictionary writes "fl" only when it has a value, and a
            // missing key leaves it null.
            if (d.Contains("fl"))
                FileLength = (long) d["fl"];
        }

        public IDictionary ToDictionary()
        {
            var d = new ListDictionary
            {
                {"h", MessageHash},
                {"a", Author},
                {"t", Text},
                {"ti", Time.Ticks},
                {"v", TextVersion},
                {"y", Type},
                {"vs", (int)ViewStatus},
                {"f", (int)FileStatus}
            };
            if (FileLength != null)
                d["fl"] = FileLength.Value;

            return d;
        }

        #endregion ICrySerializable Implementation

        #region System Object Overrides

        public override string ToString()
        {
            return string.Format("MessageHash: {0}, Author: {1}, Text: {2}, Time: {3}, TextVersion: {4}, ViewStatus: {5}, FileStatus: {6}", MessageHash, Author, Text, Time, TextVersion, ViewStatus, FileStatus);
        }

        #endregion System Object Overrides
    }

    #region Group chats

    #region GetFullDetailedPeriod

    /// <summary>
    /// Request for one chat's messages between StartTime and EndTime, made by Requestor, with a
    /// list of day numbers under "d". Every key is required on read, and the chat id is sent as its
    /// byte array.
    /// </summary>
    public class GetFullDetailedPeriod : ICrySerializable
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        public IList<byte> DaysNumber { get; set; }
        public Guid ChatGuid { get; set; }
        public long Requestor { get; set; }
        public LordaNix.Dto.Sync.ChatType ChatType { get; set; }

        public GetFullDetailedPeriod()
        {
            
        }

        public GetFullDetailedPeriod(IDictionary d)
        {
            FromDictionary(d);
        }

        #region ICrySerializable Implementation

        public void FromDictionary(IDictionary d)
        {
            StartTime = new DateTime((long) d["s"]);
            EndTime = new DateTime((long) d["e"]);
            // Each element of "d" must be a boxed byte for Cast<byte> to succeed. ToDictionary
            // stores the DaysNumber list itself under "d", so a list of bytes survives the round
            // trip.
            DaysNumber = ((IEnumerable) d["d"]).Cast<byte>().ToList();
            ChatGuid = new Guid((byte[]) d["g"]);
            Requestor = (long) d["r"];
            ChatType = (LordaNix.Dto.Sync.ChatType) Enum.ToObject(typeof (LordaNix.Dto.Sync.ChatType), (byte) d["t"]);
        }

        public IDictionary ToDictionary()
        {
            return new ListDictionary
            {               
                {"s", StartTime.Ticks},
                {"e", EndTime.Ticks},
                {"d", DaysNumber},
                {"g", ChatGuid.ToByteArray()},
                {"r", Requestor},
                {"t", (byte)ChatType}
            };
        }

        #endregion ICrySerializable Implementation

        #region System Object Overrides

        public override string ToString()
        {
            // DaysNumber prints as the list's type name rather than its elements.
            return string.Format("StartTime: {0}, EndTime: {1}, DaysNumber: {2}, ChatGuid: {3}, Requestor: {4}, ChatType: {5}", StartTime, EndTime, DaysNumber, ChatGuid, Requestor, ChatType);
        }

        #endregion System Object Overrides
    }

    #endregion GetFullDetailedPeriod

    #region SyncFullDetailedPeriodGroup

    /// <summary>
    /// Carries a chat id, its chat type, a From value and the chat's messages, with each message
    /// nested under "m" as a SyncMessageFull dictionary.
    /// </summary>
    public class FullDetailedPeriod : ICrySerializable
    {
        public Guid ChatGuid { get; set; }
        public long From { get; set; }
        public IList<SyncMessageFull> SyncMessages { get; set; }
        public LordaNix.Dto.Sync.ChatType ChatType { get; set; }

        public FullDetailedPeriod(IDictionary d)
        {
            FromDictionary(d);
        }

        public FullDetailedPeriod() {}

        #region ICrySerializable Implementation

        public void FromDictionary(IDictionary d)
        {
            ChatGuid = new Guid((byte[])d["g"]);
            From = (long)d["f"];
            // ToList runs the Select at once, so each dictionary in "m" is parsed into a
            // SyncMessageFull here, and a bad element throws during FromDictionary rather than
            // later.
            SyncMessages = ((IEnumerable) d["m"]).Cast<IDictionary>().Select(dic => new SyncMessageFull(dic)).ToList();
            ChatType = (LordaNix.Dto.Sync.ChatType) Enum.ToObject(typeof (LordaNix.Dto.Sync.ChatType), (byte) d["t"]);
        }

        public IDictionary ToDictionary()
        {
            // SyncMessages must not be null here because Select is called on it directly, and the
            // parameterless constructor leaves it null.
            return new ListDictionary
            {
                {"g", ChatGuid.ToByteArray()},
                {"f", From},
                {"m", SyncMessages.Select(m => m.ToDictionary()).ToList()},
                {"t", (byte)ChatType}
            };
        }

        #endregion ICrySerializable Implementation

        #region System Object Overrides

        public override string ToString()
        {
            return string.Format("ChatGuid: {0}, From: {1}, SyncMessages: {2}, ChatType: {3}", ChatGuid, From, SyncMessages, ChatType);
        }

        #endregion System Object Overrides
    }

    #endregion SyncFullDetailedPeriodGroup

    #endregion Group chats
}
