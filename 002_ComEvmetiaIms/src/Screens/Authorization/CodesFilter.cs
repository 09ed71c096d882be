/*
 * Matches typed text against country dial codes, names and short names, and refills the owning
 * CodesAdapter with the matches. PerformFiltering builds the match list and converts it into Java
 * objects; PublishResults converts them back and replaces the adapter's items.
 */
using System.Collections.Generic;
using System.Linq;

using Android.Widget;

using Com.Evmetia.Ims.Utilities;

using Java.Lang;

namespace Com.Evmetia.Ims.Screens.Authorization
{
	public class CodesFilter : Filter
	{
		private CodesAdapter _adapter;
		private List<CountryItem> _countryItems;
		private List<CountryItem> _suggestions;

		public CodesFilter(CodesAdapter adapter, List<CountryItem> countryItems)
		{
			_adapter = adapter;
			_countryItems = countryItems;
			_suggestions = new List<CountryItem>();
		}

		protected override Filter.FilterResults PerformFiltering(ICharSequence constraint)
		{
			if (constraint != null)
			{
				_suggestions.Clear();

				// Spaces and plus signs are dropped and case is ignored, so "+4 4" becomes "44"
				// and matches any item whose joined dial, name and short name, also stripped of
				// spaces, contain "44".
				string strConstraint = constraint.ToString().Replace(" ", "").Replace("+", "").ToLower();

				if (string.IsNullOrEmpty(strConstraint))
				{
					return new Filter.FilterResults();
				}

				_suggestions.AddRange(_countryItems.Where((item) => (item.Dial + item.Name + item.ShortName).Replace(" ", "").ToLower().Contains(strConstraint)));

				FilterResults filterResults = new FilterResults()
				{
					Values = Java.Lang.Object.FromArray<Java.Lang.Object>(_suggestions.Select((r) => r.ToJavaObject()).ToArray()),
					Count = _suggestions.Count
				};

				return filterResults;
			}

			return new Filter.FilterResults();
		}

		protected override void PublishResults(ICharSequence constraint, Filter.FilterResults results)
		{
			// Empty results, from no matches or a blank constraint, leave the adapter's current
			// items as they are.
			if (results != null && results.Count > 0)
			{
				List<CountryItem> array = (results.Values.ToArray<Java.Lang.Object>()).Select((r) => r.ToNetObject<CountryItem>()).ToList<CountryItem>();

				_adapter.Clear();

				foreach (CountryItem item in array)
				{
					_adapter.Add(item);
				}

				_adapter.NotifyDataSetChanged();
			}
		}
	}
}
