/*
 * A LinearLayout that, after inflation, finds four EditText children and moves focus between them
 * as their text changes, then joins their text into one code. Each focus move is posted to the
 * target view's queue rather than made inside the TextChanged handler.
 */
using System;
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Widget;

namespace Com.Evmetia.Ims.Screens.Widget
{
    /// <summary>
    /// Enables a pin entry of 4 digits.
    /// Idea from: http://stackoverflow.com/questions/10397121/how-to-code-five-edittext-to-receive-single-digit-in-each-and-automatically-mov
    /// </summary>
    public class PinViewController : LinearLayout
    {
        EditText _pin1;
        EditText _pin2;
        EditText _pin3;
        EditText _pin4;

        public PinViewController(Context context) : base(context)
        {}

        public PinViewController(Context context, IAttributeSet attrs) : base(context, attrs)
        {}

        public PinViewController(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {}


        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            // The four child ids must exist in the inflated layout for the handlers below to
            // attach.
            _pin1 = FindViewById<EditText>(Resource.Id.pin1_editText);
            _pin2 = FindViewById<EditText>(Resource.Id.pin2_editText);
            _pin3 = FindViewById<EditText>(Resource.Id.pin3_editText);
            _pin4 = FindViewById<EditText>(Resource.Id.pin4_editText);

            _pin1.TextChanged += (sender, e) =>
            {
                // AfterCount is the number of characters this change inserted, so typing one digit
                // gives 1 and focus moves to the next box.
                if (e.AfterCount == 1)
                {
                    _pin2.Post(() => _pin2.RequestFocusFromTouch());
                }
            };
            _pin2.TextChanged += (sender, e) =>
            {
                if (e.AfterCount == 1)
                {
                    _pin3.Post(() => _pin3.RequestFocusFromTouch());
                }
                else
                {
                    // Any other change in a middle box, such as deleting its digit (AfterCount 0),
                    // sends focus back one box.
                    _pin1.Post(() => _pin1.RequestFocusFromTouch());
                }
            };
            _pin3.TextChanged += (sender, e) =>
            {
                if (e.AfterCount == 1)
                {
                    _pin4.Post(() => _pin4.RequestFocusFromTouch());
                }
                else
                {
                    _pin2.Post(() => _pin2.RequestFocusFromTouch());
                }
            };
            _pin4.TextChanged += (sender, e) =>
            {
                // The last box only moves focus back when its digit is deleted; a typed digit
                // keeps focus here.
                if (e.AfterCount == 0)
                {
                    _pin3.Post(() => _pin3.RequestFocusFromTouch());
                }
            };
        }

        public String PinCode
        {
            // Boxes holding 1, 2, 3 and 4 give "1234". An empty box adds nothing, so the result
            // can be shorter than four characters.
            get{ return _pin1.Text + _pin2.Text + _pin3.Text + _pin4.Text; }
        }
    }
}
