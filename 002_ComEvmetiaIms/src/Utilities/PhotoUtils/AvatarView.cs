/*
 * Shows a shaped avatar image with a presence badge drawn on top. A StatusDrawable created in Init
 * takes its bounds from the image drawable whenever the frame is set. The view paints the badge
 * after the image for as long as showing is on. Status changes are passed to the drawable and
 * invalidate the view.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Android.Views;
using LordaNix.Communication;
using Mono.EvmeTia.Core.BL.Models;
using Java.Lang;

namespace Com.Evmetia.Ims.Utilities.PhotoUtils
{
	public class AvatarView : ShapeView
	{
		private StatusDrawable _statusDrawable;
		private bool _showStatus = true;

		public AvatarView(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) : base(handle, transfer)
		{

		}

		public AvatarView(Context context, IAttributeSet attrs, int defStyle)
			: base(context, attrs, defStyle)
		{
		}

		public AvatarView(Context context, IAttributeSet attrs)
			: base(context, attrs)
		{
		}

		/// <summary>
		/// Runs from ShapeView's Context constructors. Styleable indices 0, 1 and 2 give status
		/// visibility, border visibility and border colour, which default to shown, shown and
		/// white. The typed array is recycled even if a read fails.
		/// </summary>
		protected override void Init(Context context, IAttributeSet attrs)
		{
			base.Init(context, attrs);

			_statusDrawable = new StatusDrawable(context);

			var typedArray = context.ObtainStyledAttributes(attrs, Resource.Styleable.AvatarView);
			try
			{
				_showStatus = typedArray.GetBoolean(0, true);
				_statusDrawable.SetShowBorder(typedArray.GetBoolean(1, true));
				_statusDrawable.SetBorderColor(typedArray.GetColor(2, (int)Color.White));
			}
			finally
			{
				typedArray.Recycle();
			}
		}

		protected override void OnLayout(bool changed, int left, int top, int right, int bottom)
		{
			base.OnLayout(changed, left, top, right, bottom);
		}

		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
		}

		protected override void OnDraw(Canvas canvas)
		{
			base.OnDraw(canvas);

			if (_showStatus)
			{
				_statusDrawable.Draw(canvas);
			}
		}

		/// <summary>
		/// Copying the image drawable's bounds makes the badge recompute its size and position;
		/// with no image, the badge keeps its old bounds.
		/// </summary>
		protected override bool SetFrame(int l, int t, int r, int b)
		{
			var changed = base.SetFrame(l, t, r, b);

			if (Drawable != null)
			{
				_statusDrawable.Bounds = Drawable.Bounds;
			}

			return changed;
		}

		public void SetStatus(Contact contact)
		{
			_statusDrawable.SetStatus(contact);
			Invalidate();
		}

		public void SetStatus(ShowTypes status)
		{
			_statusDrawable.SetStatus(status);
			Invalidate();
		}

		/// <summary>
		/// Redraws only when the setting actually changes.
		/// </summary>
		public void ShowStatus(bool showStatus)
		{
			if (_showStatus != showStatus)
			{
				_showStatus = showStatus;
				Invalidate();
			}
		}

	}
}
