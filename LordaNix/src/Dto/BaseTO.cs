/*
 * Carries the message type of every login and listener DTO and round-trips it as an int under "T".
 * Subclass constructors call a base constructor first, and subclass ToDictionary overrides add
 * their own keys to the dictionary built here.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace LordaNix.Dto
{
    /// <summary>
    /// Base of the listener DTOs: the message type travels as an int under "T"; subclasses add
    /// their own keys to the dictionary of this base.
    /// </summary>
    public abstract class BaseTO
    {
        #region Public enums.

        /// <summary>
        /// These numbers are sent on the wire. Each request is even and its response is the next
        /// odd number.
        /// </summary>
        public enum Types
        {
            VERSION_CHECK_REQUEST = 0,
            VERSION_CHECK_RESPONSE = 1,
            UPDATE_CONTAINER_REQUEST = 2,
            UPDATE_CONTAINER_RESPONSE = 3,
            SIGN_IN_REQUEST = 4,
            SIGN_IN_RESPONSE = 5,
            SIGN_UP_REQUEST = 6,
            SIGN_UP_RESPONSE = 7,
            HINT_REQUEST = 8,
            HINT_RESPONSE = 9,
            PIN_ON_EMAIL_REQUEST = 10,
            PIN_ON_EMAIL_RESPONSE = 11,
            CHANGE_PASSWORD_REQUEST = 12,
            CHANGE_PASSWORD_RESPONSE = 13
        }

        #endregion Public enums.

        #region Public properties.

        public Types Type { get; private set; }

        #endregion Public properties.

        protected BaseTO(Types type)
        {
            Type = type;
        }

        protected BaseTO(IDictionary dic)
        {
            // Enum.ToObject takes whatever boxed integer type the decoder produced. An undefined
            // number still becomes a Types value instead of failing.
            Type = (Types) Enum.ToObject(typeof (Types), dic["T"]);
        }

        public virtual IDictionary ToDictionary()
        {
            var dictionary = new Dictionary<string, object>();
            dictionary["T"] = (int) Type;
            return dictionary;
        }
    }
}
