// Part of the stand-in of Mono.Android (views): Android.Resource, the framework's own resource ids
// (android:id/..., android:layout/...) that the app and its layouts name.
using System.Collections.Generic;

namespace Android
{
	/// <summary>
	/// Framework resource ids, plus layout XML used when the app lacks a framework layout of that
	/// name.
	/// </summary>
	public sealed class Resource
	{
		public sealed class Attribute
		{
			public const int StateFocused = 16842908;
			public const int StatePressed = 16842919;
			public const int StateSelected = 16842913;
			public const int StateEnabled = 16842910;
		}

		public sealed class Id
		{
			public const int Content = 16908290;
			public const int Empty = 16908292;
			public const int List = 16908298;
			public const int Text1 = 16908308;
			public const int Text2 = 16908309;
			public const int Title = 16908310;
			public const int Icon = 16908294;
			public const int Home = 16908332;
			public const int Message = 16908299;
			public const int Checkbox = 16908289;
			public const int Summary = 16908304;
		}

		public sealed class Integer
		{
			public const int ConfigShortAnimTime = 17694720;
			public const int ConfigMediumAnimTime = 17694721;
			public const int ConfigLongAnimTime = 17694722;
		}

		public sealed class Layout
		{
			public const int SimpleListItem1 = 17367043;
			public const int SimpleSpinnerItem = 17367048;
			public const int SimpleDropDownItem1Line = 17367050;
			public const int SimpleSpinnerDropDownItem = 17367049;
		}

		public sealed class Style
		{
			public const int ThemeTranslucentNoTitleBar = 16973840;
		}

		const string Ns = "xmlns:android=\"http://schemas.android.com/apk/res/android\"";

		/// <summary>
		/// Each layout here is a bare TextView with id text1, without Android's padding and text
		/// styling.
		/// </summary>
		const string TextItem = "<TextView " + Ns + " android:id=\"@android:id/text1\" android:layout_width=\"match_parent\" android:layout_height=\"wrap_content\" />";

		/// <summary>The framework layouts, by name, as layout XML.</summary>
		internal static readonly Dictionary<string, string> FrameworkLayouts = new Dictionary<string, string>
		{
			{ "SimpleListItem1", TextItem },
			{ "SimpleSpinnerItem", TextItem },
			{ "SimpleDropDownItem1Line", TextItem },
			{ "SimpleSpinnerDropDownItem", TextItem }
		};
	}
}
