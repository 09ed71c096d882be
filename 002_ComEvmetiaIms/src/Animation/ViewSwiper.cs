/*
 * Lets the user drag list rows sideways between a closed position at translationX 0 and an open
 * one at Offset pixels, then snaps the row to one of them with an overshoot animation on release.
 * Acting as the touch listener of each row and the scroll listener of the list, it keeps
 * per-gesture state (start translation, down X, touched position, velocity tracker) in fields
 * shared by the Down, Move and Up cases. Down must come first, since Move and Up do nothing while
 * the velocity tracker is null. A left drag on a closed row goes to the OppositeSwipe event
 * instead, and a finished open or close is reported through Callback.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Animation;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

namespace Com.Evmetia.Ims.Animation
{
	/// <summary>
	/// View swiper.
	/// </summary>
    public class ViewSwiper : Java.Lang.Object, View.IOnTouchListener, AbsListView.IOnScrollListener	
	{
		#region Delegates

		/// <summary>
		/// Receives the row's list position, plus true when the row ended at translationX 0 and
		/// false when it ended at Offset.
		/// </summary>
		public delegate void AnimationFinishedDelegate(int pos, bool isClosed);

		#endregion	

		#region Hidden Members

		/// <summary>
		/// Translation in pixels of the open position; it also sets the open/close threshold
		/// (Offset/8) and scales the alpha ratio.
		/// </summary>
		public readonly int Offset;
		private readonly Context context;
		private VelocityTracker mVelocityTracker;
		private View _swipedView;
		private readonly View _alphaView;
		private int mAlphaViewId = -1;
		private readonly ListView listView;
		private View.IOnClickListener ItemClickListener;
		private readonly TranslationAnimator _animator;
		private int touchedListPosition = -1;
		/// <summary>
		/// _downX is the raw screen X at Down; _startX is the row's translation at Down, and on Up
		/// it is overwritten with the target translation.
		/// </summary>
		private float _downX, _startX;
		/// <summary>
		/// System touch slop in pixels: movement past it starts a swipe, and a left drag on a
		/// closed row must exceed three times it.
		/// </summary>
		private readonly int _slop;
		public readonly int _animationTime;
		/// <summary>
		/// isPaused blocks gestures; isTouched and isSwiping stop a second Down from starting while
		/// a gesture is in progress.
		/// </summary>
		private bool isPaused;
		private bool isTouched;
		private bool isSwiping;
		// one callback for both types of swipe

		public AnimationFinishedDelegate Callback;

		#endregion 

		#region Public Properties

		public TranslationAnimator Animator
		{
			get
			{
				return _animator;
			}
		}

	    public int FirstVisibleListPosition { get; set; }
	    public int LastVisibleListPosition { get; set; }
	    public int VisibleItemCount { get; set; }

		#endregion

		#region Events

		/// <summary>
		/// Starts as an empty anonymous delegate that outside code cannot remove, so it can be
		/// invoked without a null check.
		/// </summary>
		private Action<View, int> oppositeSwipe = delegate { };
        public event Action<View, int> OppositeSwipe
		{
			add
		    {
		        // Lock-free add: it builds the combined delegate from the value read and swaps it
		        // in only if the field still holds that value, otherwise it retries, so a
		        // concurrent subscription is not lost.
		        Action<View, int> expected;
                Action<View, int> current = oppositeSwipe;
				do
				{
                    expected = current;
                    Action<View, int> combined = (Action<View, int>)Delegate.Combine(expected, value);
					current = Interlocked.CompareExchange(ref oppositeSwipe, combined, expected);
				}while (current != expected);
			}
			remove
		    {
		        // Same compare-and-swap loop as add, using Delegate.Remove.
		        Action<View, int> expected;
                Action<View, int> current = oppositeSwipe;
				do
				{
                    expected = current;
                    Action<View, int> combined = (Action<View, int>)Delegate.Remove(expected, value);
					current = Interlocked.CompareExchange(ref oppositeSwipe, combined, expected);
				}while (current != expected);
			}
		}

		#endregion

		#region Constructor's

		/// <summary>
		/// Initializes a new instance of the <see cref="ViewSwiper"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="listview">Listview.</param>
		public ViewSwiper(Context context, ListView listview) : this(context, listview, 0)
		{ }

		/// <summary>
		/// Initializes a new instance of the <see cref="ViewSwiper"/> class.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <param name="listview">Listview.</param>
		/// <param name="offset">Offset.</param>
		public ViewSwiper(Context context, ListView listview, int offset)
		{
			this.context = context;
            listView = listview;
			Offset = offset;

			_animator = new TranslationAnimator();

			// Touch slop and the short animation duration come from the list's context, so they
			// follow the device's system settings.
			ViewConfiguration vc = ViewConfiguration.Get(listview.Context);
			_slop = vc.ScaledTouchSlop;

			_animationTime = listview.Context.Resources.GetInteger(Android.Resource.Integer.ConfigShortAnimTime);


		}

		#endregion

		#region Public Members

		public void SetAplhaViewId(int id)
		{
			mAlphaViewId = id;
		}

		public void ChangeSwipingState(bool isEnabled)
		{
			// Disabling stops Down from starting a gesture and makes Move and Up ignore one
			// already in progress.
			isPaused = !isEnabled;
		}

		/// <summary>
		/// Shows the view and fades it between the two alphas; FillAfter keeps the final alpha
		/// after the animation ends.
		/// </summary>
		public void StartAplhaAnimation(View animatedView, float fromAlpha, float toAlpha, int duration)
		{
				animatedView.Visibility = ViewStates.Visible;
				var va = new AlphaAnimation(fromAlpha,toAlpha);
				va.Duration = duration;
				va.FillAfter = true;
				animatedView.StartAnimation(va);
		}
		/// <summary>
		/// Sets the item click listener.
		/// </summary>
		/// <param name="ItemClickListener">Item click listener.</param>
		public void SetItemClickListener(View.IOnClickListener ItemClickListener)
		{
			this.ItemClickListener = ItemClickListener;
		}

		/// <summary>
		/// Sets the enabled.
		/// </summary>
		/// <param name="enabled">If set to <c>true</c> enabled.</param>
		public void SetEnabled(bool enabled)
		{
		}

		#endregion

		#region Implemented Intefaces

		#region IOnScrollListener implementation

		void AbsListView.IOnScrollListener.OnScroll(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount)
		{
			FirstVisibleListPosition = firstVisibleItem;
			// Inclusive index of the last visible row; for example, first 5 with 4 visible gives
			// 8.
			LastVisibleListPosition = firstVisibleItem + visibleItemCount - 1;
			VisibleItemCount = visibleItemCount;
		}

		void AbsListView.IOnScrollListener.OnScrollStateChanged(AbsListView absListView, ScrollState scrollState)
		{
			SetEnabled(scrollState != ScrollState.TouchScroll);
			// Any scroll state change clears isTouched, so a gesture interrupted by scrolling does
			// not block the next Down.
			isTouched = false;
		}

		#endregion

		#region IOnTouchListener implementation

		/// <summary>
		/// Raises the touch event.
		/// </summary>
		/// <param name="v">V.</param>
		/// <param name="e">E.</param>
		bool View.IOnTouchListener.OnTouch(View v, MotionEvent e)
		{
			switch (e.ActionMasked)
			{
				case MotionEventActions.Down:
					{
						// Only one row gesture runs at a time; returning false leaves the event to
						// other handlers.
						if (isPaused || isTouched || isSwiping)
                            return false;
                        
						isTouched = true;

						_swipedView = v;
						// Recorded so Up can tell whether the row started closed (0) or open
						// (Offset).
						_startX = _swipedView.TranslationX;
						touchedListPosition = listView.GetPositionForView(_swipedView);
						_downX = e.RawX;

						mVelocityTracker = VelocityTracker.Obtain();
						mVelocityTracker.AddMovement(e);
						// The row's own touch handling also receives the Down; returning true asks
						// for the rest of the gesture.
						_swipedView.OnTouchEvent(e);

						return true;
					}
				case MotionEventActions.Up:
					{
						if (mVelocityTracker != null)
						{
							if(!isPaused){
								bool moveToNewPos = false;
								float deltaX = e.RawX - _downX;
								mVelocityTracker.AddMovement(e);
								mVelocityTracker.ComputeCurrentVelocity(1000);

								// Offset/8 is integer division. With Offset 400 the threshold is
								// 50, so a closed row dragged right by 60 targets 400 and an open
								// row dragged left by 60 targets 0, while a 30 pixel drag snaps
								// back to where it started.
								if ((_startX == 0f && deltaX > Offset/8) || (_startX == Offset && deltaX < 0f && Math.Abs(deltaX) > Offset/8)) {
									moveToNewPos = true;
									_startX = (_startX == 0f) ? Offset : 0;
								} 


								// Copied into locals because the fields are reset below and may be
								// reused by the next gesture before the animation ends.
								var swipedView = _swipedView;
								var swipedPosition = touchedListPosition;
								var endX = _startX;
								// This local animator, not the _animator field, drives the snap to
								// the target translation.
								var _animator = ObjectAnimator.OfFloat(_swipedView, "translationX", _startX).SetDuration(_animationTime);
								_animator.SetInterpolator(new OvershootInterpolator());

								// When the animation ends, the click listener is restored, and
								// Callback fires only if the row changed state.
								_animator.AnimationEnd += (sender, args) => {
									_animator.RemoveAllListeners();
									if (ItemClickListener != null){ 
										swipedView.SetOnClickListener(ItemClickListener);
									}

									if(Callback != null && moveToNewPos)
										Callback(swipedPosition, endX == 0f);
								};
								_animator.Start();

								// After a swipe the click listener is cleared, so the row's own
								// handling of this release, which runs because the method returns
								// false, does not fire an item click. The animation-end handler
								// puts it back.
								if (isSwiping) {
									if (ItemClickListener != null) {
										_swipedView.SetOnClickListener(null);
									}
								}

								// With the tracker cleared, Move and Up ignore events until the
								// next Down.
								isTouched = false;
								mVelocityTracker = null;
								_downX = 0f;
								isSwiping = false;
							}
						}
						break;
					}
				case MotionEventActions.Move:
					{
						if (mVelocityTracker != null)
					    {
					        if (!isPaused)
					        {
					            var deltaX = e.RawX - _downX;

					            // A leftward drag on a closed row is not a swipe. Past three times
					            // the slop it is handed to OppositeSwipe, the row stays at 0, and
					            // isTouched is released.
					            if (_swipedView.TranslationX == 0 && _startX == 0 && deltaX < 0)
					            {
					                if (Math.Abs(deltaX) > 3*_slop)
					                {
					                    listView.RequestDisallowInterceptTouchEvent(true);
					                    _swipedView.TranslationX = 0;
					                    oppositeSwipe(_swipedView, touchedListPosition);
					                    isTouched = false;
					                    return false;
					                }
					            }
					            else
					            {
					                mVelocityTracker.AddMovement(e);

					                // Past the slop, the list is stopped from intercepting and is
					                // sent a copy of the event as Cancel, so it drops its own
					                // handling; the pointer index stays in bits 8 and up of the
					                // action.
					                if (Math.Abs(deltaX) > _slop)
					                {
					                    isSwiping = true;
					                    listView.RequestDisallowInterceptTouchEvent(true);
					                    var cancelEvent = MotionEvent.Obtain(e);
					                    cancelEvent.Action = (MotionEventActions) ((int) MotionEventActions.Cancel |
					                                                               (e.ActionIndex << 8));
					                    listView.OnTouchEvent(cancelEvent);
					                }

					                if (isSwiping)
					                {
					                    // The row follows the finger from where it started; for
					                    // example, open at 400 and dragged left 100 gives 300.
					                    _swipedView.TranslationX = _startX + deltaX;
					                    Log.Debug("Swype", "deltaX= " + deltaX);
					                    // The alpha values are only computed in portrait, when the
					                    // app reports a width smaller than its height.
					                    if (EvmeTiaApplication.App.DeviceWidth < EvmeTiaApplication.App.DeviceHeight)
					                    {
					                        if (_alphaView != null)
					                        {
					                            // Dragged share of Offset, doubled and capped at 1:
					                            // with Offset 400, a 100 pixel drag gives 0.5.
					                            var alpha = Math.Min(1, 2*Math.Abs(deltaX)/Offset);
					                            // A closed row dragged left keeps 1, a closed row
					                            // dragged right gets 1 - alpha, an open row gets
					                            // alpha, and an open row dragged right is forced to
					                            // 0.
					                            var toAlpha = (deltaX <= 0 && _startX == 0)
					                                ? 1
					                                : (_startX == 0)
					                                    ? 1 - alpha
					                                    : alpha;
					                            if (_startX == Offset && deltaX >= 0)
					                            {
					                                toAlpha = 0;
					                            }
					                            Log.Debug("Swype", "alpha= " + alpha);
					                            Log.Debug("toAlpha", "toAlpha= " + toAlpha);
					                        }
					                    }
					                    return true;
					                }
					            }
					        }
					        else
					            return false;
					    }
					    return false;
					}
				// Cancel and every other action are not handled and leave the gesture state
				// unchanged.
				default:
					{

						return false;
					}
			}
			return false;
		}

		#endregion

		#endregion 
	}
}
