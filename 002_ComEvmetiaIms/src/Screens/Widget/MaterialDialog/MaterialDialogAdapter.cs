/*
 * Builds the rows of a dialog's item list. The base ArrayAdapter inflates or reuses each row.
 * GetView then reads the dialog's list type and selection state, item strings, font and selector
 * to set the row's control, text, color, tag and background.
 */
using System.Linq;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using Com.Evmetia.Ims.Screens.Widget.MaterialDialog.Util;

namespace Com.Evmetia.Ims.Screens.Widget.MaterialDialog
{
	public class MaterialDialogAdapter : ArrayAdapter<string>
	{
		private MaterialDialog materialDialog;
		private Android.Graphics.Color itemColor;

		public MaterialDialogAdapter(Android.Content.Context context, int resource, int textViewResourceId, string[] objects, MaterialDialog materialDialog)
			: base(context, resource, textViewResourceId, objects)
		{
			// Resolved once here from the theme attribute, falling back to the dialog's default
			// item color, so every row shares one color.
			this.itemColor = DialogUtils.ResolveColor(this.Context, Resource.Attribute.md_item_color, materialDialog.defaultItemColor);
			this.materialDialog = materialDialog;
		}

		/// <summary>
		/// Safe to report as stable because GetItemId returns the position itself.
		/// </summary>
		public override bool HasStableIds
		{
			get
			{
				return true;
			}
		}

		public override long GetItemId(int position)
		{
			return position;
		}

		/// <summary>
		/// The checked state is set on every call because a reused convertView still carries the
		/// state of the row it showed before. List types other than Single and Multi leave the
		/// control alone.
		/// </summary>
		public override View GetView(int index, View convertView, ViewGroup parent)
		{
			View view = base.GetView(index, convertView, parent);

			TextView textView = (TextView)view.FindViewById(Resource.Id.title);
			switch (materialDialog.listType)
			{
				case (ListType.Single):
					{
						RadioButton radio = (RadioButton)view.FindViewById(Resource.Id.control);
						radio.Checked = materialDialog._builder.selectedIndex == index;
						break;
					}
				case (ListType.Multi):
					{
						CheckBox checkBox = (CheckBox)view.FindViewById(Resource.Id.control);
						checkBox.Checked = materialDialog.selectedIndicesList.Contains(index);
						break;
					}
			}

			textView.Text = materialDialog._builder.items[index];
			textView.SetTextColor(this.itemColor);
			materialDialog.SetTypeface(textView, materialDialog._builder.regularFont);

			// Tag joins position and text, e.g. index 2 with item "Red" gives "2:Red".
			view.Tag = index + ":" + materialDialog._builder.items[index];

			materialDialog.SetBackgroundCompat(view, materialDialog.GetSelector());

			return view;
		}
	}
}
