/*
 * Snapshot of one chat for syncing: its id, name, image, creator, creation and modification times,
 * two hashes and its type. Every field is written on each ToDictionary call and required by
 * FromDictionary. The Guid is sent as its 16-byte array and both times as tick counts.
 */
using System;
using System.Collections;
using LordaNix.Communication;

namespace LordaNix.Dto.Sync
{
    public class ChatTO : ICrySerializable
    {
        #region Public properties.

        public Guid Guid { get; set; }
        public string ImageId { get; set; }
        public string Name { get; set; }
        public long CreatorUserId { get; set; }
        public DateTime CreationTime { get; set; }
        public DateTime ModifiedTime { get; set; }
        public int ParticipantsHash { get; set; }
        public int CurrentHash { get; set; }
        public LordaNix.Dto.Sync.ChatType ChatType { get; set; }

        #endregion Public properties.

        public ChatTO(){}

        public ChatTO(IDictionary d)
        {
            FromDictionary(d);
        }

        #region ICrySerializable

        public void FromDictionary(IDictionary d)
        {
            Guid = new Guid((byte[]) d["G"]);
            // ImageId and Name are read as they are, so a null written by ToDictionary comes back
            // null.
            ImageId = (string) d["i"];
            Name = (string) d["n"];
            CreatorUserId = (long) d["c"];
            // Ticks keep the instant exactly, but new DateTime(long) gives Kind Unspecified, so a
            // Utc or Local kind is not kept.
            CreationTime = new DateTime((long) d["ct"]);
            ModifiedTime = new DateTime((long) d["m"]);
            ParticipantsHash = (int) d["p"];
            CurrentHash = (int) d["ch"];
            // The type is sent as a byte. The (byte) cast needs exactly a boxed byte before
            // Enum.ToObject turns it into the enum.
            ChatType = (LordaNix.Dto.Sync.ChatType) (Enum.ToObject(typeof (LordaNix.Dto.Sync.ChatType),(byte) d["t"]));
        }

        public IDictionary ToDictionary()
        {
            var d = new System.Collections.Specialized.ListDictionary
                {
                    {"G", Guid.ToByteArray()},
                    {"i", ImageId},
                    {"n", Name},
                    {"c", CreatorUserId},
                    {"ct", CreationTime.Ticks},
                    {"m", ModifiedTime.Ticks},
                    {"p", ParticipantsHash},
                    {"ch", CurrentHash},
                    {"t", (byte)ChatType}
                };
            return d;
        }

        #endregion ICrySerializable
    }
}
