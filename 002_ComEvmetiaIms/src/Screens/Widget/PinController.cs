using System;
using Android.Views;
using Android.Widget;

namespace Com.Evmetia.Ims.Screens.Widget
{
	/// <summary>
	/// PIN prompt of the sign-in screen. It shows and hides the PinViewController given as the
	/// request view and hands the code on once all four digits are in.
	/// </summary>
	public class PinController
	{
		private const int PinLength = 4;

		private readonly View _pinRequestView;
		private readonly PinViewController _pinView;
		private readonly EditText[] _pinFields;
		private readonly Action<string> _onPinReady;

		public PinController(View pinRequestView, Action<string> onPinReady)
		{
			_pinRequestView = pinRequestView;
			_pinView = (PinViewController)pinRequestView;
			_onPinReady = onPinReady;
			_pinFields = new[]
			{
				pinRequestView.FindViewById<EditText>(Resource.Id.pin1_editText),
				pinRequestView.FindViewById<EditText>(Resource.Id.pin2_editText),
				pinRequestView.FindViewById<EditText>(Resource.Id.pin3_editText),
				pinRequestView.FindViewById<EditText>(Resource.Id.pin4_editText)
			};

			foreach (var pinField in _pinFields)
			{
				pinField.AfterTextChanged += (sender, e) => CheckPin();
			}

			// The prompt is hidden until the sign-in finds no container for the login.
			_pinRequestView.Visibility = ViewStates.Gone;
		}

		public bool IsVisibile
		{
			get { return _pinRequestView.Visibility == ViewStates.Visible; }
		}

		/// <summary>
		/// Showing the prompt starts with empty fields and the focus on the first digit.
		/// </summary>
		public void SetVisibility(bool visible)
		{
			if (!visible)
			{
				_pinRequestView.Visibility = ViewStates.Gone;
				return;
			}

			// Cleared while still hidden, so the emptied fields do not count as an entered code.
			_pinRequestView.Visibility = ViewStates.Gone;
			foreach (var pinField in _pinFields)
			{
				pinField.Text = string.Empty;
			}
			_pinRequestView.Visibility = ViewStates.Visible;
			_pinFields[0].RequestFocus();
		}

		private void CheckPin()
		{
			if (!IsVisibile)
			{
				return;
			}

			var pin = _pinView.PinCode;
			if (pin.Length == PinLength)
			{
				_onPinReady(pin);
			}
		}
	}
}
