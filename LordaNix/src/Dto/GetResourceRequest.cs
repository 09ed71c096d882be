using System;
using System.Collections;
using System.Collections.Generic;
using LordaNix.Communication;

namespace LordaNix.Dto
{
    /// <summary>
    /// Get, update or remove the profile image of a user. ImageContent is sent only for UPDATE,
    /// CurrentPhotoId only for GET (the server may then skip the bytes when they did not change).
    /// </summary>
    public class GetResourceRequest : ICrySerializable
    {
        #region Public enums.

        public enum Types : byte
        {
            GET = 0,
            UPDATE = 1,
            REMOVE = 2
        }

        #endregion Public enums.

        #region Public properties.

        public long UserId { get; set; }
        public Types Type { get; set; }
        public byte[] ImageContent { get; set; }
        public string CurrentPhotoId { get; set; }

        #endregion Public properties.

        #region ICrySerializable

        public void FromDictionary(IDictionary d)
        {
            UserId = (long) d["U"];
            Type = (Types) Enum.ToObject(typeof (Types), d["T"]);
            if (d.Contains("C"))
                ImageContent = (byte[]) d["C"];
            if (d.Contains("I"))
                CurrentPhotoId = (string) d["I"];
        }

        public IDictionary ToDictionary()
        {
            var dictionary = new Dictionary<string, object>();
            dictionary["U"] = UserId;
            dictionary["T"] = (byte) Type;
            if (ImageContent != null)
                dictionary["C"] = ImageContent;
            if (!string.IsNullOrEmpty(CurrentPhotoId))
                dictionary["I"] = CurrentPhotoId;
            return dictionary;
        }

        #endregion ICrySerializable
    }
}
