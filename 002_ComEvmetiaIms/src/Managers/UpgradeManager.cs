/*
 * Makes the app stop when the client version is no longer supported. The constructor picks one of
 * two wirings. If an upgrade request is still stored and the app was not just upgraded, it only
 * waits for the app to reach the foreground and then shows the must-upgrade screen. Otherwise it
 * posts one version check on the first service status change and listens for the core's
 * version-update event. When that event carries version info, OnMustUpgrade tears down services
 * and notifications and stores the request, so that the next construction takes the waiting path.
 */
using System;
using Android.OS;
using Com.Evmetia.Ims.Screens.Authorization;
using Com.Evmetia.Ims.Screens.Util;
using Com.Evmetia.Ims.Services;
using Com.Evmetia.Ims.Utilities.FileUtilities;
using Com.Evmetia.Ims.Utilities.LoggerUtils;
using LordaNix.Cry;
using Mono.EvmeTia.Core.BL.Events;

namespace Com.Evmetia.Ims.Managers
{
	public class UpgradeManager
	{
		/// <summary>
		/// Retry delay when CheckClientVersion throws: 10 * 1000 = 10000 ms, so failed checks
		/// repeat every 10 seconds.
		/// </summary>
		const int CheckVersionTimeOut = 10 * 1000; // millis

		private EvmeTiaApplication _app;
		private EvmeTiaLogger _logger;
		/// <summary>
		/// Cleared on the first status change, so only one check is posted from here; later
		/// attempts come only from the retry in CheckClientVersion.
		/// </summary>
		bool _checkVersionOnConnect = true;
		private Handler _uiHandler;
		private Handler _workerHandler;

		public UpgradeManager (EvmeTiaApplication app, bool appUpgraded)
		{
			_app = app;
			_logger = EvmetiaLoggerFactory.CreateLogger ("UpgradeManager");
			_uiHandler = HandlerPool.Instance.GetHandler (HandlerPool.Type.UI);
			// Version checks run on the pool's Db handler, off the UI handler.
			_workerHandler = HandlerPool.Instance.GetHandler (HandlerPool.Type.Db);

			bool isUpgradeRequested = app.AccountSettings.AppUpgradeRequested;
			_logger.I (string.Format ("UpgradeManager: appUpgraded={0}, isUpgradeRequested={1}", appUpgraded, isUpgradeRequested));
			// A freshly upgraded app drops the stored request, so the must-upgrade screen is not
			// shown again for the new version.
			if (appUpgraded) {
				app.AccountSettings.AppUpgradeRequested = false;
				isUpgradeRequested = false;
			}

			// With a pending request, no version check or event subscription is set up; the
			// manager only waits for the foreground.
			if (isUpgradeRequested) {
					_app.ForegroundChange += OnForegroungChange;
			} else {
				app.ServiceStatusChanged += OnServiceStatusChanged;
				EvmeTiaApplication.App.Core.Subscribe<VersionUpdateEvent, VersionUpdateEventArgs>(OnVersionNeedUpdate);
			}

		}

		/// <summary>
		/// Events without VersionInfo are ignored; otherwise the message for the
		/// ClientVersionNotSupported code is built and handed to OnMustUpgrade.
		/// </summary>
		private void OnVersionNeedUpdate(VersionUpdateEventArgs args)
		{
			if (args.VersionInfo == null)
				return;
			_logger.I ("The app version need to be updated to the latest!!!"); 
			OnMustUpgrade (ErrorMessageConverter.GetMessage(ServiceException.ErrorCodes.ClientVersionNotSupported, _app, null));
		}

        /// <summary>
        /// Unsubscribes on the first foreground change, so each subscription opens the screen at
        /// most once; background changes are only logged.
        /// </summary>
        private void OnForegroungChange(bool isOnForeground) {
			_logger.I (string.Format ("OnForegroungChange: isOnForeground={0}", isOnForeground));
			if (isOnForeground) {
				_app.ForegroundChange -= OnForegroungChange;
				MustUpgradeActivity.Open (_app);
			}
		}

		/// <summary>
		/// The connected value is only logged; any change, connected or not, triggers the single
		/// check.
		/// </summary>
		private void OnServiceStatusChanged(bool connected) {
			_logger.I (string.Format ("OnServiceStatusChanged: connected={0}", connected));
			if (_checkVersionOnConnect) {
				// blocking version check takes place only once
				_checkVersionOnConnect = false;
				_workerHandler.Post (CheckClientVersion );
			}
		}

		/// <summary>
		/// Any exception reposts this method after CheckVersionTimeOut, so attempts continue until
		/// a call returns without throwing; the call's result is not read here.
		/// </summary>
		private void CheckClientVersion() {
			try {
				EvmeTiaApplication.App.Core.Account.CheckClientVersion (EvmeTiaApplication.App.VersionName);
			} catch (Exception) {
				_workerHandler.PostDelayed (CheckClientVersion, CheckVersionTimeOut); 
			}
					
		}

		/// <summary>
		/// The teardown runs before the flag is stored; the stored flag makes a later constructor
		/// take the wait-for-foreground path.
		/// </summary>
		private void OnMustUpgrade(string errorMessage) {

			// Remove cached credentials file
			FileUtils.RemoveContainerConfigInfo ();

			// Close all the corresponding magic and 3g ha connections
			EvmeTiaService.Shutdown (_app);

			// Destroy push manager
			_app.PushManager.OnDestroy ();

			// Stop receive all the internal events sent from evmeTia core and remove all the notification
			_app.NotificationManager.UnSubscribeEvents ();
			_app.NotificationManager.CancelAllNotifications ();

			_app.AccountSettings.AppUpgradeRequested = true;

			// In the foreground the screen opens at once; otherwise a notification is shown and
			// the screen opens on the next foreground change.
			if (_app.IsOnForeground) {
				MustUpgradeActivity.Open (_app);
			} else {
				_app.ForegroundChange += OnForegroungChange;
				_app.NotificationManager.ShowMustUpgradeNotification ();
			}
		}
			
		/// <summary>
		/// Opens the screen without checking the stored request flag.
		/// </summary>
		public void ShowMustUpgradeDialog()
		{
			MustUpgradeActivity.Open (_app);
		}
	}
}
