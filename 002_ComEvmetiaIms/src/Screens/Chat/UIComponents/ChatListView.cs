namespace Com.Evmetia.Ims.Screens.Chat.UIComponents
{
    using System;

    using Android.Content;
    using Android.Graphics;
    using Android.Graphics.Drawables;
    using Android.OS;
    using Android.Util;
    using Android.Views;
    using Android.Widget;

    using Com.Evmetia.Ims.Screens.Widget;
    using Com.Evmetia.Ims.Utilities;

    /// <summary>
    /// A list view which supports following of new bindings, contains a new message indicator
    /// and is capable of jumping to the end of list on a click on the new message indicator
    /// or backspace key.
    /// 
    /// The size of this list view is dependant on the scaling of the window. When IME becomes 
    /// shown or hidden the view is snapped to it's correct position without animation.
    /// 
    /// To add this list view as context menu on the list items call 
    /// RegisterForContextMenu(listItemView) for each item.
    /// </summary>
    [Obsolete]
    public class ChatListView : BaseListView, GestureDetector.IOnGestureListener
    {
        public event Action IndicatorClickAction
        {
            add
            {
                Action previous;
                var current = _indicatorClickAction;
                // Lock-free update. The loop retries until no other thread has swapped the
                // delegate between the read and the CompareExchange.
                do
                {
                    previous = current;
                    var combined = (Action)Delegate.Combine(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _indicatorClickAction, combined, previous);
                } while ((object)current != (object)previous);
            }

            remove
            {
                Action previous;
                var current = _indicatorClickAction;
                do
                {
                    previous = current;
                    var reduced = (Action)Delegate.Remove(previous, value);
                    current = System.Threading.Interlocked.CompareExchange(ref _indicatorClickAction, reduced, previous);
                } while ((object)current != (object)previous);
            }
        }

        private Action _indicatorClickAction = delegate { };

        /// <summary>
        /// The size of the new message indicator.
        /// </summary>
        private static int IndicatorSize = ImageUtils.GetPixelsFromDips(33);

        /// <summary>
        /// The padding of the new message indicator to the top right corner.
        /// </summary>
        private static int IndicatorPadding = ImageUtils.GetPixelsFromDips(5);

        /// <summary>
        /// All inner services are stopped on the first layouting, but on further layoutings 
        /// most of services should works. The only exception is snapping to the bottom item. 
        /// See GUI-701 for an exaple.
        /// </summary>
        private Action StopScrollOnLyoutAction;

        /// <summary>
        /// Action after disabling the arrow.
        /// </summary>
        private Action EnableArrowAction;

        /// <summary>
        /// The action to scroll to bottom of message list without animation.
        /// </summary>
        private Action SetSelectionAction;

        /// <summary>
        /// State set for invisible state.
        /// </summary>
        private int[] stateInvisible = new[] { Resource.Attribute.state_invisible };

        /// <summary>
        /// State set for visible state.
        /// </summary>
        private int[] stateVisible = new[] { Resource.Attribute.state_visible };

        /// <summary>
        /// The drawable for the new message indicator.
        /// </summary>
        private Drawable _newMessageIndicator;

        /// <summary>
        /// Flag, indicating whether message list has any new messages, while user scrolled up.
        /// </summary>
        private bool _hasNewMessages = false;
        
        /// <summary>
        /// Flag, indicatin whether list view scrolling indicator should be hidden.
        /// </summary>
        private bool _disableArrowFlag;

        /// <summary>
        /// The start poisition to scroll when positions are correcting on layouting.
        /// </summary>
        private int _positionToScrollOnLayout = -1;

        /// <summary>
        /// Scrolling is started when flag is true.
        /// </summary>
        private bool _scrollOnLayoutStarted;

        

        /// <summary>
        /// The gesture detector to determine special events.
        /// </summary>
        private GestureDetector _detector;

        /// <summary>
        /// Used by the runtime when wrapping an existing Java peer. Init is not called here, so the
        /// indicator, detector and actions stay null on this path.
        /// </summary>
        public ChatListView(IntPtr handle, Android.Runtime.JniHandleOwnership transfer)
            : base(handle, transfer)
        {
        }

        public ChatListView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Init(context);
        }

        public ChatListView(Context context, IAttributeSet attrs, int defStyle)
            : base(context, attrs, defStyle)
        {
            Init(context);
        }

        /// <summary>
        /// Initializes all necessary fields.
        /// </summary>
        /// <param name="context"></param>
        private void Init(Context context)
        {
            _newMessageIndicator = context.Resources.GetDrawable(Resource.Drawable.ChatNewMessageIndicator);

            // Resets the layout-snap state so later layouts no longer force the selection.
            StopScrollOnLyoutAction = delegate
            {
                _scrollOnLayoutStarted = false;
                _positionToScrollOnLayout = -1;
            };

            EnableArrowAction = delegate
            {
                // Posted callbacks can run after teardown, so each one checks the peer handles
                // first.
                if (!EnsureNotDestroyed)
                {
                    return;
                }

                _disableArrowFlag = false;
                if (!IsBottomItemReached)
                {
                    Invalidate();
                }
            };
            this.SetSelectionAction = delegate
            {
                if (this.EnsureNotDestroyed)
                {
                    this.SetSelectionFromTop(this.Adapter.Count - 1, 0);
                }
            };
            _detector = new GestureDetector(context, this);
        }

        /// <summary>
        /// Registers the gestures touch event on the new message indicator.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public override bool OnTouchEvent(MotionEvent e)
        {
            _detector.OnTouchEvent(e);
            // The detector only observes. The list always receives the event, so scrolling keeps
            // working even when the indicator is tapped.
            return base.OnTouchEvent(e);
        }

        // overrides of IOnGestureListener
        public bool OnDown(MotionEvent e)
        {
            // Returning true on down is required, otherwise GestureDetector never reports the
            // single tap.
            return true;
        }

        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            return false;
        }

        public void OnLongPress(MotionEvent e)
        {
        }
        
        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            return false;
        }

        public void OnShowPress(MotionEvent e)
        {
        }

        public bool OnSingleTapUp(MotionEvent e)
        {
            int x = (int)e.GetX();
            int y = (int)e.GetY();

            // if clicked on the new message indicator scroll to end now
            if (_newMessageIndicator.Bounds.Contains(x, y))
            {
                // Never null: the field starts as an empty delegate, and the add and remove
                // accessors only combine with or remove from it.
                _indicatorClickAction();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Corrects the position relatively to the currently visible bottom item
        /// and positions the new message indicator.
        /// 
        /// Additional to the hen and chicken problem we have to deal with paging which
        /// could cause scroll bounch in upper direction.
        /// </summary>
        /// <param name="w"></param>
        /// <param name="h"></param>
        /// <param name="oldw"></param>
        /// <param name="oldh"></param>
        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            CorrectPossitionOnSizeChange(h, oldh);

            // Pinned to the top-right corner: 33 units square, inset by 5 units. The bounds are in
            // view coordinates, the same space as the tap test in OnSingleTapUp.
            _newMessageIndicator.Bounds = new Rect(w - IndicatorSize - IndicatorPadding, IndicatorPadding, w - IndicatorPadding, IndicatorPadding + IndicatorSize);
        }

        /// <summary>
        /// Corrects the position on layouting, fixes the scolling to the bottom on incoming 
        /// or outgoing messages and scrolling from the bottom in reverse order.
        /// </summary>
        protected override void LayoutChildren()
        {
            // Starts the timed window only once per request. Further layouts inside that window
            // keep snapping to the stored position until StopScrollOnLyoutAction clears it 300 ms
            // later.
            if (!_scrollOnLayoutStarted && _positionToScrollOnLayout >= 0)
            {
                _scrollOnLayoutStarted = true;
                this.PostDelayed(StopScrollOnLyoutAction, 300);
            }

            if (_positionToScrollOnLayout >= 0)
            {
                // Runs before base.LayoutChildren so the base layout pass positions the children
                // from the requested selection.
                this.SetSelectionFromTop(_positionToScrollOnLayout, 0);
            }

            base.LayoutChildren();
        }

        /// <summary>
        /// Draws the new message indicator when necessary.
        /// </summary>
        /// <param name="canvas"></param>
        public override void Draw(Canvas canvas)
        {
            base.Draw(canvas);

            if (this.Adapter != null && this.Adapter.Count > 0
                && !IsBottomItemReached && !_disableArrowFlag)
            {
                // Drawn after the children so it sits on top. Whether it actually shows depends on
                // the drawable state set in SetHasNewMessages.
                _newMessageIndicator.Draw(canvas);
            }
            else if (IsBottomItemReached && _hasNewMessages)
            {
                // to hide blue circle when it would't disappear from in some cases.
                SetHasNewMessages(false);
            }
        }

        /// <summary>
        /// Corrects the position considering the paging.
        /// </summary>
        /// <param name="h">Height of lately visible size.</param>
        /// <param name="oldh">Height of now visible size.</param>
        private void CorrectPossitionOnSizeChange(int h, int oldh)
        {
            // nothing to do on empty list
            if (this.ChildCount == 0)
            {
                return;
            }

            // get bottom item
            var bottomChild = this.GetChildAt(this.ChildCount - 1);

            if (bottomChild == null)
            {
                return;
            }

            // calculate offset
            int top = oldh - bottomChild.Top;

            int position = this.GetPositionForView(bottomChild);

            // Position 0 is excluded, so a list whose bottom visible view is the first item is
            // left where it is.
            if (position > 0)
            {
                this.SetSelectionFromTop(position, h - top);
            }
        }

        /// <summary>
        /// Corrects the position after loading.
        /// </summary>
        public void CorrectPossitionOnLoad()
        {
            // nothing to do on empty list
            if (this.ChildCount == 0 || this.Adapter == null)
            {
                return;
            }

            // get bottom item
            var bottomChild = this.GetChildAt(this.ChildCount - 1);

            if (bottomChild == null)
            {
                return;
            }

            // The tag holds the adapter item id of the bottom view. It is located again by id
            // because loading older messages shifts the positions.
            var bottomItemTag = bottomChild.GetTag(Resource.Id.BaseList_Adapter_Item_Tag_Id);

            if (bottomItemTag == null)
            {
                return;
            }

            int itemId = (int)bottomItemTag;
            int top = bottomChild.Top;

            // locate the id
            int count = this.Adapter.Count;
            int position = -1;
            // Linear search over the whole adapter. If the id is gone after loading, the position
            // is left unchanged.
            for (int i = 0; i < count; i++)
            {
                if (this.Adapter.GetItemId(i) == itemId)
                {
                    position = i;
                    break;
                }
            }

            if (position != -1)
            {
                // Reuses the old Top so the same message stays at the same on-screen offset after
                // items are inserted above it.
                this.SetSelectionFromTop(position, top);
            }
        }

        /// <summary>
        /// Call this method to scroll and correct possition on layouting.
        /// </summary>
        /// <param name="position">Start position to scroll.</param>
        public void CorrectPossitionOnLayout(int position)
        {
            // Clears the started flag and drops a pending stop, so a new request always gets a
            // full 300 ms window and is never cut short by an older timer.
            _scrollOnLayoutStarted = false;
            _positionToScrollOnLayout = position;

            RemoveCallbacks(StopScrollOnLyoutAction);
            RequestLayout();
        }

        /// <summary>
        /// Gets whether first item at the bottom of ListView is currently visible.
        /// </summary>
        public bool IsBottomItemReached
        {
            get
            {
                // Compares the last visible position with the last non-footer adapter position.
                // With 20 adapter items and 1 footer, the bottom counts as reached once position
                // 18 or later is visible. Both this and the adapter must be set, since Adapter is
                // read without a null check.
                return ChildCount > 0 && LastVisiblePosition >= this.Adapter.Count - this.FooterViewsCount - 1;
            }
        }

        /// <summary>
        /// Gets whether bottom item is currently visible that it's view bottom fits the
        /// view area.
        /// </summary>
        /// <param name="fault">The acceptable error.</param>
        /// <returns></returns>
        public bool IsBottomReached(int fault = 0)
        {
            // Uses ChildCount - 1 as the child index, so this checks the last attached child view,
            // not an adapter position.
            return IsBottomItemReached && IsPositionReached(ChildCount - 1, fault);
        }

        /// <summary>
        /// Gets whether item at the given position is currently visible that it's view 
        /// bottom fits the view area with possible fault.
        /// </summary>
        /// <param name="pos">The item position.</param>
        /// <param name="fault">The acceptable error.</param>
        /// <returns></returns>
        public bool IsPositionReached(int pos, int fault = 0)
        {
            // Measures against this.Height, which is in the same view coordinates as the child
            // Bottom, so the result does not depend on where this view sits in its parent.
            return GetChildAt(pos) != null && Math.Abs(this.Height - GetChildAt(pos).Bottom) <= fault;
        }

        /// <summary>
        /// Scrolls to the botton position without animation.
        /// </summary>
        /// <param name="checkIfBottomReached">Check whether bottom is reached when scrolling.</param>
        public void ScrollToBottom(bool checkIfBottomReached, bool post)
        {
            if (this.Adapter != null && this.Adapter.Count > 0)
            {
                if (!checkIfBottomReached
                    || (checkIfBottomReached && IsBottomReached(30)))
                {
                    if (post)
                    {
                        // The posted action checks EnsureNotDestroyed first, because the view or
                        // adapter may be released before it runs.
                        Post(SetSelectionAction);
                    }
                    else
                    {
                        this.SetSelectionFromTop(this.Adapter.Count - 1, 0);
                    }
                }
            }
        }

        /// <summary>
        /// Temporarry disables the scroll indicator.
        /// </summary>
        public void TemporaryDisableArrow()
        {
            // Arrow suppression only applies while the bottom is visible. It stops the indicator
            // from flashing during the brief moment a new item pushes the bottom out of view.
            if (!IsBottomItemReached)
            {
                return;
            }

            _disableArrowFlag = true;
            // After 100 ms the arrow is allowed again. It redraws only if the bottom has been
            // left, so the indicator appears when needed.
            PostDelayed(EnableArrowAction, 100);
        }

        /// <summary>
        /// Sets the has new messages property for the new messages indicator.
        /// </summary>
        /// <param name="hasNewMassages">The new value.</param>
        public void SetHasNewMessages(bool hasNewMassages)
        {
            if (_hasNewMessages != hasNewMassages)
            {
                _hasNewMessages = hasNewMassages;
                // Switches the drawable state list between its visible and invisible states.
                _newMessageIndicator.SetState(_hasNewMessages ? stateVisible : stateInvisible);
                _newMessageIndicator.InvalidateSelf();
            }
        }

        private bool EnsureNotDestroyed
        {
            get
            {
                // Both native handles must still exist; a zero handle means the Java peer was
                // disposed. The adapter is cast without a null check.
                return this.Handle != IntPtr.Zero && ((Android.Runtime.IJavaObject)this.Adapter).Handle != IntPtr.Zero;
            }
        }

        /// <summary>
        /// Will be called after the containing fragment is destroyed and when listview shouldn't do anything anymore.
        /// </summary>
        public void OnDestroyView()
        {
            // remove all 'pending' calls
            RemoveCallbacks(StopScrollOnLyoutAction);
            // Removes all pending posts so none run against a torn-down view.
            RemoveCallbacks(EnableArrowAction);
            RemoveCallbacks(SetSelectionAction);
        }
    }
}
