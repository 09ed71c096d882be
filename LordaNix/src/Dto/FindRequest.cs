/*
 * Carries one search text and maps it to and from a dictionary under the key Q.
 */
using System.Collections;
using System.Collections.Specialized;
using LordaNix.Communication;

namespace LordaNix.Dto
{
    /// <summary>
    /// Directory search: the text to look for among users.
    /// </summary>
    public class FindRequest : ICrySerializable
    {
        #region Public properties.

        public string Query { get; set; }

        #endregion Public properties.

        public FindRequest()
        {
        }

        public FindRequest(string query)
        {
            Query = query;
        }

        #region ICrySerializable

        public void FromDictionary(IDictionary d)
        {
            Query = (string) d["Q"];
        }

        public IDictionary ToDictionary()
        {
            // A null Query is written as a null value under Q and reads back as null.
            return new ListDictionary {{"Q", Query}};
        }

        #endregion ICrySerializable
    }
}
