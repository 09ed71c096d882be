/*
 * Holds a user's profile and converts it to and from a dictionary keyed by short codes. Only "U"
 * and "pi" are required when reading. The other fields are read only if present, which matches
 * ToDictionary leaving out null strings, and an empty ImageId or Hint is dropped as well. UserId
 * has a private setter, so it can be set only by the userId constructor or by FromDictionary.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using LordaNix.Communication;

namespace LordaNix.Dto
{
    public class ProfileTO : ICrySerializable
    {
        #region Public properties.

        public long UserId { get; private set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string PhoneCountryCode { get; set; }
        public string ImageId { get; set; }
        public int Pin { get; set; }
        public string Hint { get; set; }
        public bool PhoneConfirmed { get; set; }

        #endregion Public properties.

        public ProfileTO()
        {
        }

        public ProfileTO(long userId)
        {
            UserId = userId;
        }

        public ProfileTO(IDictionary d)
        {
            FromDictionary(d);
        }

        #region ICrySerializable

        public void FromDictionary(IDictionary d)
        {
            UserId = (long) d["U"];
            if (d.Contains("N"))
                Name = (string) d["N"];
            if (d.Contains("E"))
                Email = (string) d["E"];
            if (d.Contains("P"))
                Phone = (string) d["P"];
            if (d.Contains("D"))
                PhoneCountryCode = (string)d["D"];
            // PhoneConfirmed is sent as an int 1 or 0. Any value other than 1 reads as false, and
            // a missing "C" leaves the current value unchanged.
            if (d.Contains("C"))
                PhoneConfirmed = ((int) d["C"] == 1);
            if (d.Contains("I"))
                ImageId = (string) d["I"];
            // Pin is required. ToDictionary always writes "pi", and a dictionary without it makes
            // this int unboxing throw.
            Pin = (int)d["pi"];
            if (d.Contains("H"))
                Hint = (string) d["H"];
        }

        public IDictionary ToDictionary()
        {
            var dictionary = new Dictionary<string, object>();
            dictionary["U"] = UserId;
            if (Name != null)
                dictionary["N"] = Name;
            if (Email != null)
                dictionary["E"] = Email;
            if (Phone != null)
                dictionary["P"] = Phone;
            if (PhoneCountryCode != null)
                dictionary["D"] = PhoneCountryCode;
            // Written even when false, unlike the optional strings, so the receiver gets an
            // explicit 0.
            dictionary["C"] = PhoneConfirmed ? 1 : 0;
            // IsNullOrEmpty is used here, not a null check, so an empty ImageId is left out and
            // comes back as null.
            if (!string.IsNullOrEmpty(ImageId))
                dictionary["I"] = ImageId;
            dictionary["pi"] = Pin;
            if (!string.IsNullOrEmpty(Hint))
                dictionary["H"] = Hint;

            return dictionary;
        }

        #endregion ICrySerializable

        public override string ToString()
        {
            return string.Format("UserId: {0}, Name: {1}, Email: {2}, Phone: {3}, PhoneCountryCode: {4}, ImageId: {5}, Pin: {6}, Hint: {7}, PhoneConfirmed: {8}", UserId, Name, Email, Phone, PhoneCountryCode, ImageId, Pin, Hint, PhoneConfirmed);
        }
    }
}
