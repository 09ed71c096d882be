// Part of the stand-in of Mono.Android (views), its Android support library v4 part: Android.Support.V4.Widget.DrawerLayout,
// a layout whose first child is the content and whose other children are drawers (by their
// layout_gravity, start or end) that open and close. A closed drawer is hidden.
using System;
using System.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.Widget
{
	using View = Android.Views.View;

	public class DrawerLayout : ViewGroup
	{
		public interface IDrawerListener
		{
			void OnDrawerClosed(View drawerView);
			void OnDrawerOpened(View drawerView);
			void OnDrawerSlide(View drawerView, float slideOffset);
			void OnDrawerStateChanged(int newState);
		}

		public const int LockModeUnlocked = 0;
		public const int LockModeLockedClosed = 1;
		public const int LockModeLockedOpen = 2;
		public const int StateIdle = 0;

		const int Start = 8388611, End = 8388613, Left = 3, Right = 5;

		IDrawerListener _listener;

		public DrawerLayout(Context context) : base(context) { }

		public DrawerLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }

		public DrawerLayout(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }

		protected DrawerLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public int DrawerLockMode { get; private set; }

		public void SetDrawerLockMode(int lockMode)
		{
			DrawerLockMode = lockMode;
			foreach (var drawer in Drawers)
			{
				if (lockMode == LockModeLockedClosed)
					Close(drawer);
				else if (lockMode == LockModeLockedOpen)
					Open(drawer);
			}
		}

		public void SetDrawerListener(IDrawerListener listener) { _listener = listener; }

		public override void AddView(View child, int index, ViewGroup.LayoutParams lp)
		{
			base.AddView(child, index, lp);
			if (IndexOfChild(child) > 0)
				child.Visibility = ViewStates.Gone;
		}

		/// <summary>The drawers: every child but the first (the content).</summary>
		View[] Drawers { get { return Children.Skip(1).ToArray(); } }

		/// <summary>The drawer on the given side (start/left is the first drawer, end/right the last).</summary>
		View DrawerAt(int gravity)
		{
			var drawers = Drawers;
			if (drawers.Length == 0)
				return null;
			string side = gravity == End || gravity == Right ? "end" : "start";
			foreach (var d in drawers)
			{
				var attrs = d.Attributes;
				string g = attrs == null ? null : attrs.GetAttributeValue(LayoutInflater.AndroidNs, "layout_gravity");
				if (g != null && (g.Contains(side) || g.Contains(side == "end" ? "right" : "left")))
					return d;
			}
			// If no drawer's layout_gravity matches, this stub falls back to the first or last
			// drawer. Android's OpenDrawer and CloseDrawer throw an IllegalArgumentException when
			// no drawer has that gravity.
			return side == "end" ? drawers[drawers.Length - 1] : drawers[0];
		}

		public bool IsDrawerOpen(View drawer) { return drawer != null && drawer.Parent == this && drawer.Visibility == ViewStates.Visible; }

		public bool IsDrawerOpen(int drawerGravity) { return IsDrawerOpen(DrawerAt(drawerGravity)); }

		public void OpenDrawer(int gravity) { Open(DrawerAt(gravity)); }

		public void OpenDrawer(View drawer) { Open(drawer); }

		public void CloseDrawer(int gravity) { Close(DrawerAt(gravity)); }

		public void CloseDrawer(View drawer) { Close(drawer); }

		/// <summary>
		/// The change is instant here: the listener gets a single slide at 1, then opened, then
		/// idle. Android animates the drawer, reporting the offsets in between and the dragging or
		/// settling states.
		/// </summary>
		void Open(View drawer)
		{
			if (drawer == null || IsDrawerOpen(drawer))
				return;
			drawer.Visibility = ViewStates.Visible;
			if (_listener != null)
			{
				_listener.OnDrawerSlide(drawer, 1f);
				_listener.OnDrawerOpened(drawer);
				_listener.OnDrawerStateChanged(StateIdle);
			}
		}

		void Close(View drawer)
		{
			if (drawer == null || !IsDrawerOpen(drawer))
				return;
			drawer.Visibility = ViewStates.Gone;
			if (_listener != null)
			{
				_listener.OnDrawerSlide(drawer, 0f);
				_listener.OnDrawerClosed(drawer);
				_listener.OnDrawerStateChanged(StateIdle);
			}
		}
	}
}
