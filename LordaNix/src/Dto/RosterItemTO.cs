/*
 * One contact in a user's roster, converted to and from a dictionary. UserId, Name and
 * Subscription are written every time and required on read. Nick, email, phone, photo and groups
 * are optional: they are sent only when they hold something, and missing keys leave the property
 * at its default. As a result, blank values sent out come back as null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LordaNix.Communication;

namespace LordaNix.Dto
{
    public class RosterItemTO : ICrySerializable
    {
        #region Public properties.

        public long UserId { get; set; }
        public string Name { get; set; }
        public string Nick { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string PhotoId { get; set; }
        public SubscriptionType Subscription { get; set; }
        public IList<string> Groups { get; set; }
        #endregion Public properties.

        public RosterItemTO()
        {
            
        }

        public RosterItemTO(IDictionary d)
        {
            FromDictionary(d);
        }

        #region ICrySerializable

        public void FromDictionary(IDictionary d)
        {
            UserId = (long) d["U"];
            Name = (string) d["N"];
            if (d.Contains("Nk"))
                Nick = (string) d["Nk"];
            if (d.Contains("E"))
                Email = (string) d["E"];
            if (d.Contains("P"))
                Phone = (string) d["P"];
            // The sender stores Subscription as a byte. This direct enum cast works only when the
            // boxed value has the enum's underlying type, unlike the Enum.ToObject route used for
            // other enums in these types.
            Subscription = (SubscriptionType) d["S"];
            if (d.Contains("Ph"))
                PhotoId = (string) d["Ph"];
            if (d.Contains("G"))
            {
                // Groups arrive as any enumerable; Cast<string> copies them into a new list and
                // throws on a non-string element.
                var arrayList = (IEnumerable)d["G"];
                Groups = arrayList.Cast<string>().ToList();
            }
        }

        public IDictionary ToDictionary()
        {
            var dictionary = new Dictionary<string, object>();
            dictionary["U"] = UserId;
            dictionary["N"] = Name;

            // IsNullOrWhiteSpace also drops blank strings. For example, a Nick of "  " is not sent
            // and the receiver keeps Nick null. PhotoId below uses IsNullOrEmpty, so a
            // whitespace-only PhotoId is still sent.
            if (!string.IsNullOrWhiteSpace(Nick))
                dictionary["Nk"] = Nick;
            if (!string.IsNullOrWhiteSpace(Email))
                dictionary["E"] = Email;
            if (!string.IsNullOrWhiteSpace(Phone))
                dictionary["P"] = Phone;
            if (!string.IsNullOrEmpty(PhotoId))
                dictionary["Ph"] = PhotoId;
            dictionary["S"] = (byte) Subscription;
            // An empty Groups list is left out, so the receiver sees Groups as null rather than as
            // an empty list.
            if (Groups != null && Groups.Count > 0)
                dictionary["G"] = Groups;

            return dictionary;
        }

        #endregion ICrySerializable

        public override string ToString()
        {
            return string.Format("UserId: {0}, Name: {1}, Email: {2}, Phone: {3}, PhotoId: {4}, Subscription: {5}", UserId, Name, Email, Phone, PhotoId, Subscription);
        }
    }
}
