/*
 * Wraps a dialog-building delegate in a support-library DialogFragment. Create stores the delegate
 * and an empty Arguments bundle, and OnCreateDialog calls the delegate, falling back to the base
 * dialog when none is set. The delegate lives only in this instance, so a fragment the system
 * rebuilds through the parameterless or JNI constructor shows the base dialog.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;

namespace Com.Evmetia.Ims.Screen.BaseComponents
{
	public class EvmeTiaDialogFragment : Android.Support.V4.App.DialogFragment
	{
		public Func<Dialog> CreateDialog { get; set; }

		public EvmeTiaDialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Private, so callers go through Create, which also sets an empty Arguments bundle.
		/// </summary>
		private EvmeTiaDialogFragment(Func<Dialog> createDialogAction)
		{
			CreateDialog = createDialogAction;
		}

		public EvmeTiaDialogFragment()
		{
		}

		public static EvmeTiaDialogFragment Create(Func<Dialog> createDialogAction)
		{
			return new EvmeTiaDialogFragment(createDialogAction)
			{
				Arguments = new Bundle()
			};
		}

		public override void OnSaveInstanceState(Bundle outState)
		{
			base.OnSaveInstanceState(outState);
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			if (CreateDialog == null)
			{
				return base.OnCreateDialog(savedInstanceState);
			}

			return CreateDialog();
		}

		public override void OnCancel(IDialogInterface dialogInterface)
		{
			base.OnCancel(dialogInterface);			
		}
		
		public override void OnDismiss(IDialogInterface dialogInterface)
		{
			base.OnDismiss(dialogInterface);
		}
	}
}
