using System.Collections;
using System.Collections.Generic;
using LordaNix.Communication;

namespace LordaNix.Dto
{
    /// <summary>
    /// The server's answer to a GetResourceRequest: the image id and, when asked for, its bytes.
    /// A null map (no image) leaves both null.
    /// </summary>
    public class GetResourceResponse : ICrySerializable
    {
        #region Public properties.

        public string PhotoId { get; set; }
        public byte[] ImageContent { get; set; }

        #endregion Public properties.

        public GetResourceResponse()
        {
        }

        public GetResourceResponse(IDictionary d)
        {
            FromDictionary(d);
        }

        #region ICrySerializable

        public void FromDictionary(IDictionary d)
        {
            if (d == null)
                return;
            if (d.Contains("I"))
                PhotoId = (string) d["I"];
            if (d.Contains("C"))
                ImageContent = (byte[]) d["C"];
        }

        public IDictionary ToDictionary()
        {
            var dictionary = new Dictionary<string, object>();
            if (PhotoId != null)
                dictionary["I"] = PhotoId;
            if (ImageContent != null)
                dictionary["C"] = ImageContent;
            return dictionary;
        }

        #endregion ICrySerializable
    }
}
