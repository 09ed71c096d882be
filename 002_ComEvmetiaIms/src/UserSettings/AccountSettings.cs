#if __ANDROID__
using System;
using System.IO;
using System.Threading;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Net;
using Android.OS;
using Android.Preferences;
using Android.Runtime;
using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.Utilities;
using Com.Evmetia.Ims.Utilities.FileUtilities;
using Com.Evmetia.Ims.Utilities.LoggerUtils;
using Java.Lang;
using LordaNix.Communication;
using Mono.EvmeTia.Core;
using Mono.EvmeTia.Core.BL.Bean;
using Mono.EvmeTia.Core.BL.Events;

namespace Com.Evmetia.Ims.UserSettings
{
	public class AccountSettings : Java.Lang.Object, ISharedPreferencesOnSharedPreferenceChangeListener, Preference.IOnPreferenceClickListener, Preference.IOnPreferenceChangeListener
	{
		private event Action UserPreferenceReady = () => {};

		public event Action<string, Java.Lang.Object> SharedPreferenceChange = (key, value) => {};

		public event Action UserPhotoReady = () => {};

		public const string AppPrefsKey = "app_preferences";
		public const string UserPrefsKey = "user_preferences";
		public const string AirplaneModeKey = "airplane_mode";
		public const string LastUserIdkey = "last_user_id";
		public const string IsRegisteredKey = "is_registered";
		public const string StayLoggedInKey = "stay_logged_in";

		public const string KeyboardHeightPortraitKey = "keyboard_height_portrait";
		public const string KeyboardHeightLandscapeKey = "keyboard_height_landscape";
		public const string ChatMenuStateKey = "chat_menu_state";

		public const string FirstLaunchKey = "first_launch";

		public const string UserIdKey = "user_id";
		public const string ImageIdKey = "image_id";
		public const string UserStatusKey = "user_status";
		public const string RosterVersionKey = "roster_version";
		public const string P2PConfigKey = "p2p_config";

		public const string UsernameKey = "user_name";
		public const string EmailKey = "email";
		public const string PhoneKey = "phone";
		public const string PhoneCodeWithLabelKey = "phone_code_with_label";
		public const string PhoneCodeKey = "phone_code";
		public const string CountryNameKey = "country_name";
		public const string PersonalIdKey = "personal_id";
		public const string UserContainerKey = "user_container_key";

		public const string EnableContactBookSyncKey = "enable_contact_book_sync_key";
		public const string SharePersonalInfoKey = "share_personal_info_key";

		public const string PhoneConfirmedKey = "phone_confirmed_key";
		public const string ContactsHashKey = "contacts_hash_key";
		public const string RosterReadyKey = "roster_ready";
		public const string AppUpgradeRequestedKey = "app_upgrade_key";
		public const string UserPhotoBigThumbPath = "userphotobigthumb.jpg";
		public const string UserPhotoDefaultPath = "userphotodefault.png";
		public const string VersionCodeKey = "version_code_key";

		private const int MaxCountOfUserImageLoad = 10;

		private readonly string _clearCachePreferenceKey;
		private readonly string _historyPerioudKey;

		private static AccountSettings _instance;
		private readonly Context _context;

		private ISharedPreferences _appPrefs;
		private ISharedPreferences _userPrefs;

		private readonly Handler _workerHandler;
		private readonly Handler _uiHandler;

		public AccountSettings(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		private EvmeTiaLogger _logger;

		private Bitmap _userPhotoCachedBitmap;
		private int countOfUserImageLoad;

		private AccountSettings(Context appContext)
		{
			if (appContext == null)
				throw new System.ArgumentException("Value of context cannot be null for current class");

			_instance = this;
			_context = appContext;

			_logger = EvmetiaLoggerFactory.CreateLogger("AccountSettings");
				
			InitializeAppPreferences();
			if(LastUserId != -1)
			{
				InitializeUserPreferences(LastUserId);
			}

			_workerHandler = HandlerPool.Instance.GetHandler(HandlerPool.Type.ImageLoader);
			_uiHandler = HandlerPool.Instance.GetHandler(HandlerPool.Type.UI);

			_clearCachePreferenceKey = _context.GetString(Resource.String.pref_clear_cache_btn);
			_historyPerioudKey = _context.GetString(Resource.String.pref_history_period_list_key);
		}

		public static AccountSettings GetInstance(Context appContext)
		{
			return _instance ?? (new AccountSettings(appContext));
		}

		private void InitializeAppPreferences()
		{
			_appPrefs = _context.GetSharedPreferences(AppPrefsKey, FileCreationMode.Private);
		}

		public bool IsUserPreferencesInitialized
		{
			get { return _userPrefs != null; }
		}

		private void InitializeUserPreferences(long userId)
		{
			if(_userPrefs != null && LastUserId == userId)
				return;

			_userPrefs = _context.GetSharedPreferences(string.Concat(UserPrefsKey, "_", userId), FileCreationMode.Private);
			_userPrefs.RegisterOnSharedPreferenceChangeListener(this);

			// If we change user or reinstall CYRID
			if(LastUserId != userId)
			{
				FileUtils.RemoveFile(FileUtils.CreateFileUri("user", UserPhotoBigThumbPath, false).Path);
				FileUtils.RemoveFile(FileUtils.CreateFileUri("user", UserPhotoDefaultPath, false).Path);
				_userPhotoCachedBitmap = null;
			}

			_logger.D("InitializeUserPreferences" +
					 " UserPreferenceReady delegates count=" + UserPreferenceReady.GetInvocationList().Length);
			LastUserId = userId;
			UserPreferenceReady();
		}


		public void StoreUserCredentials(UserInfo resp)
		{
			InitializeUserPreferences(resp.Profile.UserId);

			if(!IsRosterReady)
				EvmeTiaApplication.App.Core.Subscribe<RosterLoadedEvent, EmptyEvent>(OnRosterReady);

			UserId = resp.Profile.UserId;
			ImageId = resp.Profile.ImageId;
			UserName = resp.Profile.Name;
			PersonalId = resp.Profile.UserId.ToString();
			Registered = true;
			Email = resp.Profile.Email;
			Phone = resp.Profile.Phone;
			CountryName = resp.Profile.PhoneCountryCode;
			PhoneConfirmed = resp.Profile.PhoneConfirmed;
			NodeConfig = LordaNix.SharedUtils.ObjectToStringXml(resp.Config);
			InitUserPhoto();
		}

		private void OnRosterReady(EmptyEvent e)
		{
			EvmeTiaApplication.App.Core.UnSubscribe<RosterLoadedEvent, EmptyEvent>(OnRosterReady);
			_uiHandler.Post(() => IsRosterReady = true);
		}

		public void AddUserPreferenceListener(Action action)
		{
			UserPreferenceReady += action;
			if(IsUserPreferencesInitialized)
			{
				UserPreferenceReady();
			}
		}

		public void RemoveUserPreferenceListener(Action action)
		{
			UserPreferenceReady -= action;
		}

		public void SetValue<T>(string key, T value, bool isUserPrefs)
		{
			var type = typeof(T);
			ISharedPreferencesEditor settings = isUserPrefs ? _userPrefs.Edit() : _appPrefs.Edit();
			if(type == typeof(string))
			{
				settings.PutString(key, (string)(object)value);
			}
			else if(type == typeof(bool))
			{
				settings.PutBoolean(key, (bool)(object)value);
			}
			else if(type == typeof(int))
			{
				settings.PutInt(key, (int)(object)value);
			}
			else if(type == typeof(long))
			{
				settings.PutLong(key, (long)(object)value);
			}
			else if(type == typeof(float))
			{
				settings.PutFloat(key, (float)(object)value);
			}
			else
			{
				throw new System.ArgumentException("Illeagal value for SharedPreferences");
			}

			settings.Commit();
		}

		public string GetStringValue(string key, string defValue, bool isUserPrefs)
		{
			if(!isUserPrefs)
				return _appPrefs.GetString(key, defValue);
			return _userPrefs.GetString(key, defValue);
		}

		public bool GetBooleanValue(string key, bool defValue, bool isUserPrefs)
		{
			if(!isUserPrefs)
				return _appPrefs.GetBoolean(key, defValue);
			return _userPrefs.GetBoolean(key, defValue);
		}

		public int GetIntegerValue(string key, int defValue, bool isUserPrefs)
		{
			if(!isUserPrefs)
				return _appPrefs.GetInt(key, defValue);
			return _userPrefs.GetInt(key, defValue);
		}

		public long GetLongValue(string key, long defValue, bool isUserPrefs)
		{
			if(!isUserPrefs)
				return _appPrefs.GetLong(key, defValue);
			return _userPrefs.GetLong(key, defValue);
		}

		public float GetFloatValue(string key, float defValue, bool isUserPrefs)
		{
			if(!isUserPrefs)
				return _appPrefs.GetFloat(key, defValue);
			return _userPrefs.GetFloat(key, defValue);
		}

		public void StoreUserContainerInfo(string key, string value)
		{
			SetValue(UserContainerKey, key, false);
			SetValue(key, value, false);
		}

		public string GetUserContainerInfo()
		{
			return GetUserContainerInfo(GetStringValue(UserContainerKey, "", false));
		}

		public string GetUserContainerInfo(string key)
		{
			return GetStringValue(key, "", false);
		}

		public int VersionCode
		{
			get { return GetIntegerValue(VersionCodeKey, 0, false); }
			set { SetValue(VersionCodeKey, value, false); }
		}

		public void InitUserPhoto()
		{
			_logger.D("InitUserPhoto:" + "  _userPhotoCachedBitmap is null - " + (_userPhotoCachedBitmap == null));

			if(_userPhotoCachedBitmap == null)
				_workerHandler.Post(() =>
				{
					try
					{
						_userPhotoCachedBitmap = BitmapFactory.DecodeResource(_context.Resources, Resource.Drawable.profile_default_evmetia);
						var root = FileUtils.GetFilesDirectory("user");
						var file = FileUtils.GetFileIfExist(root, UserPhotoBigThumbPath);

						if(file != null)
						{
                            _userPhotoCachedBitmap = ImageUtils.CreateThumbnail(_context, Android.Net.Uri.FromFile(file), ImageUtils.MaxPhotoBigThumbnailWidth, ImageUtils.MaxPhotoBigThumbnailHeight);
							_uiHandler.Post(UserPhotoReady);
						}
						else
						{
							var profile = EvmeTiaApplication.App.Core.Account.GetProfile();

							if(string.IsNullOrWhiteSpace(profile.ImageId))
							{
								return;
							}

							LoadPhotoFromServer();
						}
					}
					catch(NullReferenceException e)
					{
						_logger.D("Sd not found e=" + e.StackTrace);
					}
				});
		}

		private void LoadPhotoFromServer()
		{
			bool toReload = false;
			try
			{
				Interlocked.Increment(ref countOfUserImageLoad);
				var rawPhoto = EvmeTiaApplication.App.Core.File.GetImage(UserId, null);

				Android.Net.Uri d = FileUtils.CreateFileUri("user", UserPhotoDefaultPath, false);
				using (var s = _context.ContentResolver.OpenOutputStream(d))
				{
					s.Write(rawPhoto.Item2, 0, rawPhoto.Item2.Length);
				}

				_userPhotoCachedBitmap = ImageUtils.CreateThumbFromUriAndStore(_context, d,
					FileUtils.CreateFileUri("user", UserPhotoBigThumbPath, false),
					ImageUtils.MaxPhotoBigThumbnailWidth, ImageUtils.MaxPhotoBigThumbnailWidth, true, Bitmap.CompressFormat.Png);
				Interlocked.Exchange(ref countOfUserImageLoad, 0);
				toReload = true;
				_uiHandler.Post(UserPhotoReady);
			}
			catch (System.Exception e)
			{
				_logger.D("ERRRRRRRRRROOOOOOOOOOOOOOOOOORRRRRRRRRRRR!!!!!! ::::::::  " + e.Message);

				if (countOfUserImageLoad < MaxCountOfUserImageLoad && toReload == false)
				{ 
					_workerHandler.PostDelayed(LoadPhotoFromServer, 10000L*countOfUserImageLoad);
				}
			}
		}

		public int KeyboardHeightPortrait
		{
			get { return GetIntegerValue(KeyboardHeightPortraitKey, 0, false); }
			set { SetValue(KeyboardHeightPortraitKey, value, false); }
		}

		public int KeyboardHeightLandscape
		{
			get { return GetIntegerValue(KeyboardHeightLandscapeKey, 0, false); }
			set { SetValue(KeyboardHeightLandscapeKey, value, false); }
		}

		public int ChatMenuState
		{
			get { return GetIntegerValue(ChatMenuStateKey, 1, true); }
			set { SetValue(ChatMenuStateKey, value, true); }
		}

		public long LastUserId
		{
			get { return GetLongValue(LastUserIdkey, -1, false); }
			set { SetValue(LastUserIdkey, value, false); }
		}

		public bool AirPlaneMode
		{
			get { return GetBooleanValue(AirplaneModeKey, false, false); }
			set { SetValue(AirplaneModeKey, value, false); }
		}

		public string UserPrefsName
		{
			get { return string.Concat(UserPrefsKey, "_", LastUserId); }
		}

		public bool Registered
		{
			get { return GetBooleanValue(IsRegisteredKey, false, true); }
			set { SetValue(IsRegisteredKey, value, true); }
		}

		public bool IsRosterReady
		{
			get { return GetBooleanValue(RosterReadyKey, false, true); }
			set { SetValue(RosterReadyKey, value, true); }
		}

		public bool StayedLoggedIn
		{
			get { return GetBooleanValue(StayLoggedInKey, false, true); }
			set { SetValue(StayLoggedInKey, value, true); }
		}

		public bool EnableContactBookSync
		{
			get { return GetBooleanValue(EnableContactBookSyncKey, false, true); }
			set { SetValue(EnableContactBookSyncKey, value, true); }
		}

		public bool SharePersonalInfo
		{
			get { return GetBooleanValue(SharePersonalInfoKey, false, true); }
			set { SetValue(SharePersonalInfoKey, value, true); }
		}

		public bool PhoneConfirmed
		{
			get { return GetBooleanValue(PhoneConfirmedKey, false, true); }
			set { SetValue(PhoneConfirmedKey, value, true); }
		}

		public int ContactsHashCode
		{
			get { return GetIntegerValue(ContactsHashKey, 1, true); }
			set { SetValue(ContactsHashKey, value, true); }
		}

		public string UserName
		{
			get { return GetStringValue(UsernameKey, "", true); }
			set { SetValue(UsernameKey, value, true); }
		}

		public string Email
		{
			get { return GetStringValue(EmailKey, "", true); }
			set { SetValue(EmailKey, value, true); }
		}

		public string Phone
		{
			get { return GetStringValue(PhoneKey, "", true); }
			set { SetValue(PhoneKey, value, true); }
		}

		public string PhoneCodeWithLabel
		{
			get { return GetStringValue(PhoneCodeWithLabelKey, "", true); }
			set { SetValue(PhoneCodeWithLabelKey, value, true); }
		}

		public string PhoneCode
		{
			get { return GetStringValue(PhoneCodeKey, "", true); }
			set { SetValue(PhoneCodeKey, value, true); }
		}

		public string CountryName
		{
			get { return GetStringValue(CountryNameKey, "", true); }
			set { SetValue(CountryNameKey, value, true); }
		}

		public string PersonalId
		{
			get { return GetStringValue(PersonalIdKey, "", true); }
			set { SetValue(PersonalIdKey, value, true); }
		}

		public long UserId
		{
			get { return GetLongValue(UserIdKey, 0, true); }
			set { SetValue(UserIdKey, value, true); }
		}

		public string ImageId
		{
			get { return GetStringValue(ImageIdKey, "", true); }
			set { SetValue(ImageIdKey, value, true); }
		}

		public int RosterVersion
		{
			get { return GetIntegerValue(RosterVersionKey, 0, true); }
			set { SetValue(RosterVersionKey, value, true); }
		}

		public ShowTypes UserStatus
		{
			get { return (ShowTypes)GetIntegerValue(UserStatusKey, 1, true); }
			set { SetValue(UserStatusKey, (int)value, true); }
		}

		public string NodeConfig
		{
			get { return GetStringValue(P2PConfigKey, null, true); }
			set { SetValue(P2PConfigKey, value, true); }
		}

		public bool AppUpgradeRequested
		{
			get { return GetBooleanValue(AppUpgradeRequestedKey, false, false); }
			set { SetValue(AppUpgradeRequestedKey, value, false); }
		}

		public Bitmap UserPhotoCachedBitmap
		{
			get
			{
				if(_userPhotoCachedBitmap == null)
				{
					return BitmapFactory.DecodeResource(_context.Resources, Resource.Drawable.profile_default_evmetia);
				}				
				return _userPhotoCachedBitmap;
			}
			set { _userPhotoCachedBitmap = value; }
		}

		public string ChatTextSize
		{
			get { return GetStringValue(_context.Resources.GetString(Resource.String.pref_message_font_size_key), "16", true); }
		}

		public bool HideSoftInputAfterSendingMsg
		{
			get { return GetBooleanValue(_context.Resources.GetString(Resource.String.pref_hide_keyboard_key), false, true); }
		}

		public bool NotifyAboutContactsAppearing
		{
			get { return GetBooleanValue(_context.Resources.GetString(Resource.String.pref_notify_user_appear_key), false, true); }
		}

		public bool NotifyAboutNewMessage
		{
			get { return GetBooleanValue(_context.Resources.GetString(Resource.String.pref_notification_key), true, true); }
		}

		public bool ShouldPlayNotificationSound
		{
			get { return GetBooleanValue(_context.Resources.GetString(Resource.String.pref_sound_alert_key), true, true); }
		}

		public bool FirstLaunch
		{
			get { return GetBooleanValue(_context.Resources.GetString(Resource.String.pref_first_launch_key), true, false); }
			set { SetValue(_context.Resources.GetString(Resource.String.pref_first_launch_key), value, false); }
		}

		public string HistoryPeriod
		{
			get { return GetStringValue(_historyPerioudKey, "month", true); }
		}

		public void OnSharedPreferenceChanged(ISharedPreferences sharedPreferences, string key)
		{
			_logger.D("OnSharedPreferenceChanged");
			if(_historyPerioudKey != null && _historyPerioudKey.Equals(key))
			{
				Handler dbHandler = HandlerPool.Instance.GetHandler(HandlerPool.Type.Db);
				dbHandler.Post(() =>
				{
					var historyPeriod = HistoryPeriod;
					EvmeTiaApplication.App.Core.Event.SetHistoryPeriod(historyPeriod);
				});
			}
			SharedPreferenceChange(key, null);
		}


		public bool OnPreferenceClick(Preference preference)
		{
			if(preference.Key.Equals(_clearCachePreferenceKey))
			{
				FileUtils.RemoveCache();
				return true;
			}

			return false;
		}

		public bool OnPreferenceChange(Preference preference, Java.Lang.Object newValue)
		{
			if(preference.Key.Equals(_historyPerioudKey))
			{
				SharedPreferenceChange(preference.Key, newValue);
			}
			return true;
		}
	}
}
#endif//__ANDROID__
