/*
 * Lists country dial codes as rows like "+44 Name" and hands filtering to a CodesFilter built over
 * the starting list, which refills this adapter with matches.
 */
using System.Collections.Generic;

using Android.Content;
using Android.Views;
using Android.Widget;

using Java.Lang;

using Com.Evmetia.Ims.Utilities;

namespace Com.Evmetia.Ims.Screens.Authorization
{
	public class CodesAdapter : ArrayAdapter<CountryItem>
	{
		private Filter _filter;

		public CodesAdapter(Context context, int textViewResourceId, List<CountryItem> countryItems)
			: base(context, textViewResourceId, countryItems)
		{
			_filter = new CodesFilter(this, countryItems);
		}

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			if (convertView == null)
			{
				convertView = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.phone_dial_spinner, parent, false);
			}

			// The inflated layout's root must be a TextView; the item is kept in Tag so a chosen
			// row leads back to its CountryItem.
			TextView tv = (convertView as TextView);
			CountryItem countryItem = GetItem(position);
			tv.Tag = countryItem;
			tv.Text = "+" + countryItem.Dial + " " + countryItem.Name;

			return convertView;
		}

		public override Filter Filter
		{
			get
			{
				return _filter;
			}
		}
	}
}
