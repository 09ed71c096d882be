using Android.Content;
using Android.OS;
using Android.Support.V7.App;
using Android.Views;
using Com.Evmetia.Ims.Actions;

namespace Com.Evmetia.Ims.Screen.BaseComponents
{
	/// <summary>
	/// Action bar activity that finishes when the app sends the FINISH broadcast on exit. The home
	/// button acts as Back.
	/// </summary>
	public class CloseableFragmentActivity : ActionBarActivity
	{
		private ExitReceiver _exitReceiver;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			_exitReceiver = new ExitReceiver(this);
			RegisterReceiver(_exitReceiver, new IntentFilter(EvmeTiaActions.ActionFinish));
		}

		protected override void OnDestroy()
		{
			UnregisterReceiver(_exitReceiver);
			base.OnDestroy();
		}

		public override bool OnOptionsItemSelected(IMenuItem item)
		{
			if (item.ItemId == Android.Resource.Id.Home)
			{
				OnBackPressed();
				return true;
			}
			return base.OnOptionsItemSelected(item);
		}
	}
}
