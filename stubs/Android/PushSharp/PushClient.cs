// Part of the stand-in of PushSharp.Client (host): the GCM client for Mono for Android. There is no
// Google push service here: Register does nothing, and registration ids and push messages come only
// as broadcasts (the host's console `broadcast` command); the client keeps the registration id it is
// handed, and UnRegister answers with the "unregistered" callback, as Google's service does. The id
// and the registered-on-server flag are kept in preferences.
using System;
using Android.App;
using Android.Content;

namespace PushSharp.Client
{
	public static class PushClient
	{
		const string Prefs = "com.google.android.gcm";
		const string OnServerKey = "onServer";
		const string RegIdKey = "regId";

		static ISharedPreferences Preferences(Context context)
		{
			return context.GetSharedPreferences(Prefs, FileCreationMode.Private);
		}

		public static void CheckDevice(Context context)
		{
		}

		public static void CheckManifest(Context context)
		{
		}

		public static void Register(Context context, params string[] senderIds)
		{
		}

		public static void UnRegister(Context context)
		{
			SetRegisteredOnServer(context, false);
			var answer = new Intent(PushHandlerServiceBase.IntentFromGcmRegistrationCallback);
			context.SendBroadcast(answer.PutExtra(PushHandlerServiceBase.ExtraUnregistered, context.PackageName));
		}

		public static string GetRegistrationId(Context context)
		{
			return Preferences(context).GetString(RegIdKey, "");
		}

		internal static void SetRegistrationId(Context context, string registrationId)
		{
			Preferences(context).Edit().PutString(RegIdKey, registrationId).Commit();
		}

		public static bool IsRegistered(Context context)
		{
			return GetRegistrationId(context).Length > 0;
		}

		public static bool IsRegisteredOnServer(Context context)
		{
			return Preferences(context).GetBoolean(OnServerKey, false);
		}

		public static void SetRegisteredOnServer(Context context, bool flag)
		{
			Preferences(context).Edit().PutBoolean(OnServerKey, flag).Commit();
		}
	}

	/// <summary>The receiver of GCM intents: it hands each one to the service TService.</summary>
	public abstract class PushHandlerBroadcastReceiverBase<TService> : BroadcastReceiver where TService : PushHandlerServiceBase
	{
		public override void OnReceive(Context context, Intent intent)
		{
			var service = new Intent(intent);
			service.SetClass(context, typeof(TService));
			context.StartService(service);
		}
	}

	/// <summary>Handles GCM intents (registration results and messages) on a worker thread.</summary>
	public abstract class PushHandlerServiceBase : IntentService
	{
		public const string IntentFromGcmRegistrationCallback = "com.google.android.c2dm.intent.REGISTRATION";
		public const string IntentFromGcmMessage = "com.google.android.c2dm.intent.RECEIVE";
		public const string ExtraRegistrationId = "registration_id";
		public const string ExtraUnregistered = "unregistered";
		public const string ExtraError = "error";

		protected PushHandlerServiceBase(params string[] senderIds) : base("GCMIntentService")
		{
			SenderIds = senderIds;
		}

		public string[] SenderIds { get; private set; }

		protected abstract void OnMessage(Context context, Intent intent);
		protected abstract void OnError(Context context, string errorId);
		protected abstract void OnRegistered(Context context, string registrationId);
		protected abstract void OnUnRegistered(Context context, string registrationId);

		protected override void OnHandleIntent(Intent intent)
		{
			var context = ApplicationContext;
			if (intent.Action == IntentFromGcmMessage) {
				OnMessage(context, intent);
				return;
			}
			if (intent.Action != IntentFromGcmRegistrationCallback)
				return;
			var error = intent.GetStringExtra(ExtraError);
			var unregistered = intent.GetStringExtra(ExtraUnregistered);
			if (error != null || (unregistered == null && intent.GetStringExtra(ExtraRegistrationId) == null))
				OnError(context, error);
			else if (unregistered != null) {
				PushClient.SetRegistrationId(context, "");
				OnUnRegistered(context, unregistered);
			} else {
				PushClient.SetRegistrationId(context, intent.GetStringExtra(ExtraRegistrationId));
				OnRegistered(context, intent.GetStringExtra(ExtraRegistrationId));
			}
		}
	}
}
