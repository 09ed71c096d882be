using Android.Content;
using Com.Evmetia.Ims.Actions;
using LordaNix.Communication;

namespace Com.Evmetia.Ims.Services
{
	/// <summary>
	/// Sends the user's presence ("env packet") to the network and keeps the chosen status.
	/// Called off the UI thread.
	/// </summary>
	public class EvmeTiaServiceDiscoveryAsync
	{
		private readonly EvmeTiaApplication _app;

		public EvmeTiaServiceDiscoveryAsync(EvmeTiaApplication app)
		{
			_app = app;
		}

		/// <summary>
		/// status is a ShowTypes value. An unavailable user goes offline but the chosen status is
		/// kept for the next time; unless silent, the screens are told the status changed.
		/// </summary>
		public void SetEnvPacket(bool available, bool silent, int status)
		{
			var showType = (ShowTypes)status;
			_app.AccountSettings.UserStatus = showType;
			_app.Core.Account.SetStatus(available ? showType : ShowTypes.Offline);

			if (!silent)
			{
				_app.SendBroadcast(new Intent(EvmeTiaActions.ActionStatusChanged));
			}
		}
	}
}
