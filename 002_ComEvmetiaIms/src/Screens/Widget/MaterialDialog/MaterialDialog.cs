using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;

namespace Com.Evmetia.Ims.Screens.Widget.MaterialDialog
{
	/// <summary>
	/// A material dialog: the state its list adapter and button callbacks read (items, list type,
	/// selection, font, row selector), kept in the Builder it was made from.
	/// </summary>
	public class MaterialDialog : Dialog
	{
		/// <summary>
		/// What the dialog is made from.
		/// </summary>
		public class Builder
		{
			public readonly Context context;
			public string[] items;
			public int selectedIndex = -1;
			public Typeface regularFont;
			public Drawable listSelector;

			public Builder(Context context)
			{
				this.context = context;
			}
		}

		internal readonly Builder _builder;
		internal ListType listType;
		internal int defaultItemColor = Color.Black.ToArgb();
		internal readonly List<int> selectedIndicesList = new List<int>();

		public MaterialDialog(Builder builder) : base(builder.context)
		{
			_builder = builder;
		}

		/// <summary>
		/// A null font keeps the view's own.
		/// </summary>
		public void SetTypeface(TextView textView, Typeface typeface)
		{
			if (typeface != null)
			{
				textView.Typeface = typeface;
			}
		}

		public void SetBackgroundCompat(View view, Drawable drawable)
		{
			view.SetBackgroundDrawable(drawable);
		}

		/// <summary>
		/// Background of a list row; null leaves rows without one.
		/// </summary>
		public Drawable GetSelector()
		{
			return _builder.listSelector;
		}
	}
}
