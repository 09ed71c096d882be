using System.Collections;
using System.Collections.Generic;
using LordaNix.Communication;

namespace LordaNix.Dto
{
    /// <summary>
    /// Users found by a FindRequest, each as a nested roster item map under "I".
    /// </summary>
    public class FindResponse : ICrySerializable
    {
        #region Public properties.

        public IList<RosterItemTO> Items { get; set; }

        #endregion Public properties.

        public FindResponse()
        {
            Items = new List<RosterItemTO>();
        }

        #region ICrySerializable

        public void FromDictionary(IDictionary d)
        {
            // A missing "I" key yields an empty list.
            Items = new List<RosterItemTO>();
            if (d.Contains("I"))
            {
                foreach (IDictionary dic in (IEnumerable) d["I"])
                    Items.Add(new RosterItemTO(dic));
            }
        }

        public IDictionary ToDictionary()
        {
            var items = new ArrayList();
            if (Items != null)
            {
                foreach (var item in Items)
                    items.Add(item.ToDictionary());
            }
            var d = new Dictionary<string, object>();
            d["I"] = items;
            return d;
        }

        #endregion ICrySerializable
    }
}
