using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Views;
using Android.Views.InputMethods;
using Com.Evmetia.Ims.Acra;
using Com.Evmetia.Ims.Actions;
using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.Notifications;
using Com.Evmetia.Ims.Push;
using Com.Evmetia.Ims.Screens.Util;
using Com.Evmetia.Ims.Services;
using Com.Evmetia.Ims.Sounds;
using Com.Evmetia.Ims.SyncAdapter.Contact;
using Com.Evmetia.Ims.UserSettings;
using Com.Evmetia.Ims.Utilities.FileUtilities;
using Com.Evmetia.Ims.Utilities.LoggerUtils;
using LordaNix.Dto;
using Mono.EvmeTia.Core;
using Mono.EvmeTia.Core.BL.Events;
using Org.Acra;
using Org.Acra.Annotation;

namespace Com.Evmetia.Ims
{
	/// <summary>
	/// The application object: owns the core and the app-wide managers, tracks whether a screen is
	/// in front, and passes the connection state of the service on to the screens.
	/// </summary>
	[Application]
	[ReportsCrashes(FormKey = "")]
	public class EvmeTiaApplication : Application, Application.IActivityLifecycleCallbacks
	{
		/// <summary>
		/// Shipped in the app's assets; holds the core's settings (login server, node type, ...).
		/// </summary>
		private const string SettingsAssetName = "settings.xml";
		private const string DeviceIdKey = "install_device_id";

		private static readonly EvmeTiaLogger InsightsLogger = EvmetiaLoggerFactory.CreateLogger("Insights");

		public static EvmeTiaApplication App { get; private set; }

		public event Action<bool> ServiceStatusChanged = connected => {};
		public event Action<bool> ForegroundChange = isOnForeground => {};
		public event Action WakeupAlarm = () => {};
		public event Action ConfigurationChange = () => {};

		private EvmeTiaLogger _logger;
		private UpgradeManager _upgradeManager;
		private int _startedActivitiesCount;
		private bool _contactSyncStarted;

		public EvmeTiaApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		#region Properties

		public IPublicCore Core { get; private set; }

		public AccountSettings AccountSettings { get; private set; }

		public bool IsTablet { get; private set; }

		public ImageLoader ImageLoader { get; private set; }

		public CacheManager CacheManager { get; private set; }

		public EvmeTiaNotificationManager NotificationManager { get; private set; }

		public EvmeTiaSoundManager SoundManager { get; private set; }

		public PushManager PushManager { get; private set; }

		public EvmeTiaServiceDiscoveryAsync EvmeTiaServiceDiscoveryAsync { get; private set; }

		public bool IsOnForeground
		{
			get { return _startedActivitiesCount > 0; }
		}

		public bool IsServiceConnected { get; private set; }

		public Dictionary<string, string> DeviceInfo { get; private set; }

		public string VersionName
		{
			get { return PackageManager.GetPackageInfo(PackageName, 0).VersionName; }
		}

		public int DeviceWidth
		{
			get { return Resources.DisplayMetrics.WidthPixels; }
		}

		public int DeviceHeight
		{
			get { return Resources.DisplayMetrics.HeightPixels; }
		}

		/// <summary>
		/// Largest width and height of a chat balloon's preview: two thirds of the shorter screen
		/// side, square, so it fits in either orientation.
		/// </summary>
		public Tuple<int, int> ChatBalloonMaxSize
		{
			get
			{
				var side = Math.Min(DeviceWidth, DeviceHeight) * 2 / 3;
				return new Tuple<int, int>(side, side);
			}
		}

		#endregion

		#region Lifecycle

		public override void OnCreate()
		{
			base.OnCreate();
			App = this;
			InitAcra();

			_logger = EvmetiaLoggerFactory.CreateLogger("EvmeTiaApplication");
			// The pool starts its worker threads now, before any manager posts to them.
			HandlerPool.Instance.GetHandler(HandlerPool.Type.UI);

			IsTablet = UIUtils.IsTablet(this);
			Core = new Mono.EvmeTia.Core.Core(LoadSettings());
			// The managers below use the core and the settings, so these two come first.
			AccountSettings = AccountSettings.GetInstance(this);
			DeviceInfo = CreateDeviceInfo();

			CacheManager = new CacheManager();
			ImageLoader = new ImageLoader(this);
			SoundManager = EvmeTiaSoundManager.GetInstance(this);
			NotificationManager = EvmeTiaNotificationManager.GetInstance(this);
			PushManager = new PushManager(this);
			_upgradeManager = new UpgradeManager(this, IsAppUpgraded());
			EvmeTiaServiceDiscoveryAsync = new EvmeTiaServiceDiscoveryAsync(this);

			Core.Subscribe<ContactChangeEvent, ContactChangeEventArgs>(OnContactChange);
			ServiceStatusChanged += OnServiceConnected;

			RegisterActivityLifecycleCallbacks(this);
			_logger.I("Application created, version " + VersionName);
		}

		public override void OnConfigurationChanged(Configuration newConfig)
		{
			base.OnConfigurationChanged(newConfig);
			ConfigurationChange();
		}

		#endregion

		#region Start-up

		/// <summary>
		/// ACRA collects crashes and hands them to AcraReportSender, which mails them.
		/// </summary>
		private void InitAcra()
		{
			ACRA.Init(this);
			var errorReporter = ACRA.ErrorReporter;
			if (errorReporter != null)
			{
				errorReporter.SetReportSender(new AcraReportSender(this));
			}
		}

		/// <summary>
		/// Reads the core's settings from the asset: every element of the root with a "key" and a
		/// "value" attribute gives one entry.
		/// </summary>
		private Dictionary<string, string> LoadSettings()
		{
			var settings = new Dictionary<string, string>();
			using (var stream = Resources.Assets.Open(SettingsAssetName))
			{
				var document = XDocument.Load(stream);
				foreach (var element in document.Root.Elements())
				{
					var key = (string)element.Attribute("key");
					if (!string.IsNullOrEmpty(key))
					{
						settings[key] = (string)element.Attribute("value") ?? element.Value;
					}
				}
			}
			return settings;
		}

		/// <summary>
		/// True on the first start after the installed version changed; the new version is then
		/// stored.
		/// </summary>
		private bool IsAppUpgraded()
		{
			var versionCode = PackageManager.GetPackageInfo(PackageName, 0).VersionCode;
			var storedVersionCode = AccountSettings.VersionCode;
			AccountSettings.VersionCode = versionCode;
			return storedVersionCode != 0 && storedVersionCode != versionCode;
		}

		private Dictionary<string, string> CreateDeviceInfo()
		{
			return new Dictionary<string, string>
			{
				{ "DeviceId", GetDeviceId() },
				{ "DeviceModel", Build.Model },
				{ "OsVersion", Build.VERSION.Release },
				{ "AppVersion", VersionName }
			};
		}

		#endregion

		#region Account

		/// <summary>
		/// Identifies this device; it also keys the stored container config. Without an Android id
		/// a random id is made once and kept in the app preferences.
		/// </summary>
		public string GetDeviceId()
		{
			var androidId = Settings.Secure.GetString(ContentResolver, Settings.Secure.AndroidId);
			if (!string.IsNullOrEmpty(androidId))
			{
				return androidId;
			}

			var deviceId = AccountSettings.GetStringValue(DeviceIdKey, null, false);
			if (string.IsNullOrEmpty(deviceId))
			{
				deviceId = Guid.NewGuid().ToString("N");
				AccountSettings.SetValue(DeviceIdKey, deviceId, false);
			}
			return deviceId;
		}

		/// <summary>
		/// Given to sign-in and sign-up, which call it with the user's database name and password.
		/// </summary>
		public void CreateDatabase(string name, string password)
		{
			var databasePath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), FileUtils.EvmetiaDir, FileUtils.DbDir);
			Core.CreateDatabase(databasePath, name, password);
		}

		/// <summary>
		/// Closes every screen and stops the service.
		/// </summary>
		public void Exit(Activity activity)
		{
			SendBroadcast(new Intent(EvmeTiaActions.ActionFinish));
			EvmeTiaService.Shutdown(this);
			activity.Finish();
		}

		#endregion

		#region Service state

		/// <summary>
		/// Called by EvmeTiaService when the node connects or loses its connection.
		/// </summary>
		public void OnServiceStatusChanged(bool connected)
		{
			if (IsServiceConnected == connected)
			{
				return;
			}

			IsServiceConnected = connected;
			ServiceStatusChanged(connected);
		}

		/// <summary>
		/// Called by AlarmReceiver when the hourly wake-up alarm fires.
		/// </summary>
		public void OnWakeupAlarm()
		{
			WakeupAlarm();
		}

		#endregion

		#region Contact sync

		/// <summary>
		/// Accepted contacts of the roster stand as raw contacts in the device's address book, with
		/// their name and photo kept up to date.
		/// </summary>
		private void OnContactChange(ContactChangeEventArgs args)
		{
			var contact = args.Obj;
			if (args.Action == ContactChangeEventArgs.ChangeAction.Delete || contact.Subscription != (int)SubscriptionType.Both)
			{
				return;
			}

			ContactSyncManager.Instance.AddContact(contact);
			ContactSyncManager.Instance.UpdateContact(contact);
			if (!string.IsNullOrEmpty(contact.IconNameID))
			{
				ContactSyncManager.Instance.AddAvatar(contact.UserId, contact.IconNameID);
			}
		}

		/// <summary>
		/// The first connection after sign-in finds the user's settings, the database and the sync
		/// account ready: from then on the contact sync follows the contact-book setting, and with
		/// the setting on the phone book is sent now.
		/// </summary>
		private void OnServiceConnected(bool connected)
		{
			if (!connected || _contactSyncStarted)
			{
				return;
			}

			_contactSyncStarted = true;
			var contactSync = ContactSyncManager.Instance;
			if (AccountSettings.EnableContactBookSync)
			{
				contactSync.SyncContactsManually(false);
			}
		}

		#endregion

		#region UI helpers

		public void HideKeyboard(View view)
		{
			if (view == null)
			{
				return;
			}

			var inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
			inputMethodManager.HideSoftInputFromWindow(view.WindowToken, HideSoftInputFlags.None);
		}

		public void ShowKeyboard(View view)
		{
			if (view == null)
			{
				return;
			}

			view.RequestFocus();
			var inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
			inputMethodManager.ToggleSoftInputFromWindow(view.ApplicationWindowToken, ShowSoftInputFlags.Forced, HideSoftInputFlags.None);
		}

		public bool IsInPortraitMode()
		{
			return Resources.Configuration.Orientation == Orientation.Portrait;
		}

		#endregion

		#region Insights

		/// <summary>
		/// Analytics hooks; events and reports go to the log.
		/// </summary>
		public static void InsightsTrack(string trackEvent)
		{
			InsightsLogger.I(trackEvent);
		}

		public static void InsightsReport(Exception exception)
		{
			InsightsLogger.E(exception.ToString());
		}

		#endregion

		#region IActivityLifecycleCallbacks

		/// <summary>
		/// The app is in front while at least one of its activities is started.
		/// </summary>
		public void OnActivityStarted(Activity activity)
		{
			_startedActivitiesCount++;
			if (_startedActivitiesCount == 1)
			{
				ForegroundChange(true);
			}
		}

		public void OnActivityStopped(Activity activity)
		{
			_startedActivitiesCount--;
			if (_startedActivitiesCount == 0)
			{
				ForegroundChange(false);
			}
		}

		public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
		{
		}

		public void OnActivityDestroyed(Activity activity)
		{
		}

		public void OnActivityPaused(Activity activity)
		{
		}

		public void OnActivityResumed(Activity activity)
		{
		}

		public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
		{
		}

		#endregion
	}
}
