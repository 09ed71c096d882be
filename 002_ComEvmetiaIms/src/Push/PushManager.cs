/*
 * Keeps the push-backed transport asleep while the app is in the background and awake when it is
 * needed. Application events (foreground change, service connection, wake-up alarm, core messages)
 * and GCM callbacks from PushHandlerService either wake the transport or schedule a sleep through
 * SleepDelayed. SleepDelayed debounces Sleep on the transport handler. Sleep asks the core to
 * sleep with the registration ID; on success it stops the service on the UI handler and arms a
 * one-hour alarm. Wakeup cancels that alarm and restores the service. Registration runs as a
 * chain: register with GCM, send the ID to the server, then schedule sleep.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.Services;
using Com.Evmetia.Ims.Utilities.LoggerUtils;
using PushSharp.Client;
using Mono.EvmeTia.Core.BL.Events;
using Mono.EvmeTia.Core;

namespace Com.Evmetia.Ims.Push
{
    public class PushManager
    {
        # region Fields
        private readonly EvmeTiaApplication _app;
        private readonly EvmeTiaLogger _logger;
        private readonly Handler _handler;
        private readonly Handler _uiHandler;

        private const string Tag = "PushManager";
        private readonly AlarmManager _alarmManager;
        private readonly PendingIntent _pendingIntent;
        private const int AlarmWakeUpInterval = 3600000; // 1 hour
        private const int PushToSleepDelay = 120000; // Delay before the PUSH sleep message, so a message arriving right after is still handled
        private bool _isGCMSupported = true;

        #endregion

        #region Life circle

        /// <summary>
        /// If the GCM device or manifest check throws, the constructor returns before it subscribes
        /// to events or creates the handlers and the alarm. The methods that check _isGCMSupported
        /// then return at once.
        /// </summary>
        public PushManager(EvmeTiaApplication app)
        {
            _app = app;
            _logger = EvmetiaLoggerFactory.CreateLogger(Tag);

            // Check GCM support for this device
            try
            {
                PushClient.CheckDevice(_app);
                PushClient.CheckManifest(_app);
            }
            catch (Exception)
            {
                _isGCMSupported = false;
                return;
            }

            _app.ForegroundChange += OnForegroungChange;
            _app.WakeupAlarm += OnWakeupAlarm;
            _app.ServiceStatusChanged += OnServiceStatusChanged;
            _app.Core.Subscribe<MessageAriveEvent, MessageArivedEventArgs>(OnMessageArive);

            _logger = EvmetiaLoggerFactory.CreateLogger(Tag);
            _handler = HandlerPool.Instance.GetHandler(HandlerPool.Type.Transport);
            _uiHandler = HandlerPool.Instance.GetHandler(HandlerPool.Type.UI);

            _alarmManager = (AlarmManager)_app.GetSystemService(Context.AlarmService);
            var intent = new Intent(AlarmReceiver.ActionAlarm);

            // This broadcast carries the AlarmReceiver action, and the same instance is used both
            // to set the alarm and to cancel it.
            _pendingIntent = PendingIntent.GetBroadcast(_app, 0, intent, 0);
        }

        

        private void OnMessageArive(MessageArivedEventArgs obj)
        {
            SleepDelayed();
        }

        /// <summary>
        /// On connect, walks the registration chain on the transport handler. Not registered with
        /// GCM leads to Register; registered but not on the server leads to RegisterOnServer; fully
        /// registered schedules sleep. A disconnect does nothing.
        /// </summary>
        private void OnServiceStatusChanged(bool connected)
        {
            if (connected)
            {
                _handler.Post(() =>
                {
                    if (!PushClient.IsRegistered(_app))
                    {
                        Register();
                    }
                    else
                    {
                        if (!PushClient.IsRegisteredOnServer(_app))
                        {
                            RegisterOnServer();
                        }
                        else
                        {
                            SleepDelayed();
                        }
                    }
                });
            }
        }
        #endregion

        #region Push event handlers

        public void OnAppUpgraded()
        {
        }

        /// <summary>
        /// Unregistering leads to OnUnregister, which registers again and so obtains a fresh
        /// registration ID.
        /// </summary>
        public void OnTokenRefresh()
        {
            Unregister();
        }

        public void Register()
        {
            if (!_isGCMSupported)
                return;

            _handler.Post(()=> PushClient.Register(_app, PushHandlerBroadcastReceiver.SENDER_IDS));
        }

        /// <summary>
        /// Sends the current GCM registration ID to the server. Only on success is it marked as
        /// registered on the server and sleep scheduled; a failure is only logged, so the next
        /// service connection tries again.
        /// </summary>
        private void RegisterOnServer()
        {
            _handler.Post(() =>
            {
                EvmeTiaApplication.App.Core.SendOrUpdateRegIdOnServer(PushClient.GetRegistrationId(_app),
                    result =>
                    {
                        _logger.D("Updated regId on server: result = " + result);
                        PushClient.SetRegisteredOnServer(_app, true);
                        SleepDelayed();
                    },
                    ex => { _logger.D("Failed to update regId on server! : " + ex); });
            });
        }

        public void Unregister()
        {
            if (!_isGCMSupported)
                return;

            PushClient.UnRegister(_app);
        }

        public void OnDestroy()
        {
            if (!_isGCMSupported)
                return;

            _app.ForegroundChange -= OnForegroungChange;
            _alarmManager.Cancel(_pendingIntent);
        }

        public void OnUnregister(string registrationId)
        {
            Register();
        }

        /// <summary>
        /// A new registration ID is first marked as not on the server, so a later connect sends it
        /// even if it cannot be uploaded now.
        /// </summary>
        public void OnRegister(string registrationId)
        {
            PushClient.SetRegisteredOnServer(_app, false);
            if (_app.IsServiceConnected)
            {
                RegisterOnServer();
            }
            else
            {
                SleepDelayed();
            }
        }

        /// <summary>
        /// A push restores the service and then schedules sleep again; the push is ignored until
        /// the database exists.
        /// </summary>
        public void OnPushMessage(string message)
        {
            if (_app.Core.IsDatabaseCreated)
            {
                EvmeTiaService.Restore(_app);
                SleepDelayed();
            }
        }

        #endregion

        #region Sleep & Wakeup

        /// <summary>
        /// Debounces Sleep by removing any queued Sleep and posting a new one 120000 ms (2 minutes)
        /// later, so each event restarts the wait. Does nothing while the app is in the foreground.
        /// </summary>
        private void SleepDelayed()
        {
            if (!_isGCMSupported || EvmeTiaApplication.App.IsOnForeground)
                return;

            _handler.RemoveCallbacks(Sleep);
            _handler.PostDelayed(Sleep, PushToSleepDelay);
        }

        private void OnWakeupAlarm()
        {
            Wakeup();
            SleepDelayed();
        }

        /// <summary>
        /// Drops any pending Sleep first. Going to the foreground wakes the transport; going to the
        /// background restarts the sleep countdown.
        /// </summary>
        private void OnForegroungChange(bool isOnForeground)
        {
            _handler.RemoveCallbacks(Sleep);

            if (isOnForeground)
            {
                // Wakeup transport
                Wakeup();
            }
            else
            {
                SleepDelayed();
            }
        }

        /// <summary>
        /// Removes a pending StopService and cancels the wake-up alarm before restoring the
        /// service, so a sleep that has just succeeded cannot shut the service down afterwards.
        /// </summary>
        private void Wakeup()
        {
            EvmeTiaApplication.InsightsTrack("Push.Wakeup");

            _uiHandler.RemoveCallbacks(StopService);

            _alarmManager.Cancel(_pendingIntent);
            EvmeTiaService.Restore(_app);
        }

        private void StopService()
        {
            EvmeTiaService.Shutdown(_app);
                // Arms an ElapsedRealtimeWakeup alarm 3600000 ms (1 hour) from now, which can wake
                // the device. Its broadcast reaches AlarmReceiver.
                _alarmManager.Set(AlarmType.ElapsedRealtimeWakeup,
                    SystemClock.ElapsedRealtime() + AlarmWakeUpInterval,
                    _pendingIntent);
        }

        private void Sleep()
        {
            var isOnForeground = EvmeTiaApplication.App.IsOnForeground;
            var regId = PushClient.GetRegistrationId(_app);

            // Does not sleep in the foreground or without a registration ID, because Core.Sleep is
            // given that ID.
            if (isOnForeground || string.IsNullOrEmpty(regId))
                return;

            // While the core is locked, sleep is put off by another full delay.
            if (_app.Core.Lock.IsLocked())
            {
                _logger.I("Core is locked!");
                SleepDelayed();
                return;
            }

            EvmeTiaApplication.InsightsTrack("Push.Sleep - Trying...");
            // If app is in Sleep, but something goes wrong - we want running service for receiving PUSH
            EvmeTiaApplication.App.Core.Sleep(regId,
                (res) =>
                {
                    if (!res)
                    {
                        // Check forgived to sleep and some error happen (they may have reason do not do this)
                        EvmeTiaApplication.InsightsTrack("Push.Sleep - FAILED!");
                        SleepDelayed();
                        return;
                    }

                    EvmeTiaApplication.InsightsTrack("Push.Sleep - Success.");

                    // The app may have come to the foreground during the call. In that case the
                    // user's status is set again instead of stopping the service.
                    if (EvmeTiaApplication.App.IsOnForeground)
                    {
                        EvmeTiaApplication.App.Core.Account.SetStatus(EvmeTiaApplication.App.AccountSettings.UserStatus);
                    }
                    else
                    {
                        _uiHandler.Post(StopService);
                    }
                }, 
                (e) =>
                {
                    EvmeTiaApplication.InsightsReport(e);
                    SleepDelayed();
                });
        }
        #endregion

    }
}
