/*
 * Handles the airplane mode broadcast: it stores the new state in the application's account
 * settings, logs it and passes it to the NetworkState given at construction.
 */
using System;

using Android.Content;
using Android.Util;

namespace Com.Evmetia.Ims.Utilities.Network
{
	class AirplaneModeChangeReceiver : BroadcastReceiver
	{
		private readonly NetworkState _networkState;

		public AirplaneModeChangeReceiver(NetworkState networkState)
		{
			this._networkState = networkState;
		}

		public override void OnReceive (Context context, Intent intent)
		{
			if ("android.intent.action.AIRPLANE_MODE".Equals(intent.Action)) {

				// A missing "state" extra is read as true, meaning airplane mode is on.
				if (intent.GetBooleanExtra("state", true)) {
					EvmeTiaApplication.App.AccountSettings.AirPlaneMode = true;
				} else {
					EvmeTiaApplication.App.AccountSettings.AirPlaneMode = false;
				}

				Android.Util.Log.Debug("AirplaneModeChangeReceiver", "OnReceive: state=" + EvmeTiaApplication.App.AccountSettings.AirPlaneMode);

				_networkState.NotifyAirPlaneModeStateChange(EvmeTiaApplication.App.AccountSettings.AirPlaneMode);


			}
		}
	}
}
