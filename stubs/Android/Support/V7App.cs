// Part of the stand-in of the Android support library v7 appcompat (host): AppCompatActivity and
// its action bar. The action bar keeps its title and home button; the console prints the title.
using System;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V7.App
{
	public class ActionBar : Java.Lang.Object
	{
		readonly Android.App.Activity activity;
		string title;

		internal ActionBar(Android.App.Activity activity)
		{
			this.activity = activity;
			IsShowing = true;
		}

		/// <summary>Without a title of its own the bar shows the activity's.</summary>
		public string Title { get { return title ?? activity.Title; } set { title = value; } }
		public bool IsShowing { get; private set; }
		public bool HomeAsUp { get; private set; }
		public bool ShowTitle { get; private set; } = true;
		public View CustomView { get; private set; }

		public void SetTitle(int resId) { Title = activity.GetString(resId); }
		public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) { HomeAsUp = showHomeAsUp; }
		/// <summary>
		/// Ignored in this stub; in Android these change the bar's home button, indicator,
		/// background and icon.
		/// </summary>
		public void SetHomeButtonEnabled(bool enabled) { }
		public void SetDisplayShowTitleEnabled(bool showTitle) { ShowTitle = showTitle; }
		public void SetHomeAsUpIndicator(int resId) { }
		public void SetHomeAsUpIndicator(Drawable indicator) { }
		public void SetBackgroundDrawable(Drawable d) { }
		public void SetIcon(int resId) { }
		public void SetCustomView(View view) { CustomView = view; }
		public void SetCustomView(int resId) { CustomView = LayoutInflater.From(activity).Inflate(resId, null); }
		public void Show() { IsShowing = true; }
		public void Hide() { IsShowing = false; }
	}

	public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
	{
		ActionBar actionBar;

		public AppCompatActivity()
		{
		}

		protected AppCompatActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Never null in this stub; Android gives null when the theme has no action bar.
		/// </summary>
		public ActionBar SupportActionBar { get { return actionBar ?? (actionBar = new ActionBar(this)); } }

		public override MenuInflater MenuInflater { get { return new MenuInflater(this); } }

	}

	[Obsolete("Use AppCompatActivity")]
	public class ActionBarActivity : AppCompatActivity
	{
		public ActionBarActivity()
		{
		}

		protected ActionBarActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
	}
}
