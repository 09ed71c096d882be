/*
 * Carries one step of phone verification as a three-key dictionary: a phone number, a confirmation
 * code and a response code. ResponseCode is a plain byte that is compared against the static
 * constants declared here. Both directions read or write all three keys without conditions.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using LordaNix.Communication;

namespace LordaNix.Dto
{
    public class PhoneVerificationTO : ICrySerializable
    {
        #region Public static properties.

        /// <summary>
        /// Response codes 0 to 4. Because they are static readonly and not const, they are read at
        /// run time and cannot be used as switch case labels.
        /// </summary>
        public static readonly byte ResponseNone = 0;
        public static readonly byte ResponseOk = 1;
        public static readonly byte ResponseSmsSent = 2;
        public static readonly byte ResponseError = 3;
        public static readonly byte ResponseCodeError = 4;

        #endregion Public static properties.

        #region Public properties.

        public byte ResponseCode { get; set; }
        public string PhoneNumber { get; set; }
        public string ConfirmationCode { get; set; }

        #endregion Public properties.

        public PhoneVerificationTO()
        {
        }

        public PhoneVerificationTO(IDictionary d)
        {
            FromDictionary(d);
        }

        #region ICrySerializable

        public void FromDictionary(IDictionary d)
        {
            PhoneNumber = (string) d["p"];
            ConfirmationCode = (string)d["c"];
            // All three keys are required here. ToDictionary writes them even when the strings are
            // null, so null strings come back as null after a round trip, and "r" must arrive as a
            // boxed byte.
            ResponseCode = (byte) d["r"];
        }

        public IDictionary ToDictionary()
        {
            return new ListDictionary
            {
                { "p", PhoneNumber },
                { "c", ConfirmationCode },
                { "r", ResponseCode }
            };
        }

        #endregion ICrySerializable

        public override string ToString()
        {
            return string.Format("ResponseCode: {0}, PhoneNumber: {1}, ConfirmationCode: {2}", ResponseCode, PhoneNumber, ConfirmationCode);
        }
    }
}
