/*
 * Lists phone numbers to add to a phonebook and to remove from it. Each list is optional in both
 * directions. ToDictionary skips a list that is null or empty, and FromDictionary leaves a
 * property null when its key is absent, so an empty list comes back as null after a round trip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using LordaNix.Communication;

namespace LordaNix.Dto
{
    public class PhonebookRequest : ICrySerializable
    {
        #region Public properties.

        public IList<string> PhonesToAdd { get; set; }
        public IList<string> PhonesToRemove { get; set; }

        #endregion Public properties.

        public PhonebookRequest()
        {
        }

        public PhonebookRequest(IDictionary d)
        {
            FromDictionary(d);
        }

        #region ICrySerializable

        public void FromDictionary(IDictionary d)
        {
            // A null dictionary gives a request with both lists left null, and no exception is
            // thrown.
            if (d == null)
                return;

            if (d.Contains("a"))
                PhonesToAdd = ((IEnumerable) d["a"]).Cast<string>().ToList();
            if (d.Contains("r"))
                PhonesToRemove = ((IEnumerable)d["r"]).Cast<string>().ToList();
        }

        public IDictionary ToDictionary()
        {
            var d = new ListDictionary();
            if (PhonesToAdd != null && PhonesToAdd.Any())
                d.Add("a", PhonesToAdd);

            if (PhonesToRemove != null && PhonesToRemove.Any())
                d.Add("r", PhonesToRemove);

            return d;
        }

        #endregion ICrySerializable
    }
}
