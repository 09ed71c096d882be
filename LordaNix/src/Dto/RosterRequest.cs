/*
 * Asks for a user's roster, either as a sync or as a plain get, together with a version number.
 * The value constructors fill some or all fields, and FromDictionary treats all three keys as
 * required. Version stays 0 when the two-argument constructor is used.
 */
using System.Collections;
using System.Collections.Generic;
using LordaNix.Communication;

namespace LordaNix.Dto
{
    public class RosterRequest : ICrySerializable
    {
        #region Public enums.

        /// <summary>
        /// Byte-backed, so the (byte)Type cast in ToDictionary carries the full value.
        /// </summary>
        public enum Types : byte
        {
            Sync = 0,
            Get = 1
        }

        #endregion Public enums.

        #region Public properties.

        public int Version { get; set; }
        public long UserId { get; set; }
        public Types Type { get; set; }

        #endregion Public properties.

        public RosterRequest(long userId, Types type)
        {
            UserId = userId;
            Type = type;
        }

        public RosterRequest(long userId, int version, Types type)
        {
            Version = version;
            UserId = userId;
            Type = type;
        }

        public RosterRequest(IDictionary req)
        {
            FromDictionary(req);
        }

        public RosterRequest()
        {
        }

        #region ICrySerializable

        public void FromDictionary(IDictionary req)
        {
            UserId = (long) req["U"];
            // Enum.ToObject accepts the boxed byte that ToDictionary writes and also other
            // integral types, so "T" does not have to be exactly a byte.
            Type = (Types) System.Enum.ToObject(typeof (Types), req["T"]);
            Version = (int) req["V"];
        }

        public IDictionary ToDictionary()
        {
            var dictionary = new Dictionary<string, object>();
            dictionary["U"] = UserId;
            dictionary["T"] = (byte) Type;
            dictionary["V"] = Version;

            return dictionary;
        }

        #endregion ICrySerializable
    }
}
