using Android.App;
using Android.Content;
using Android.OS;
using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.Utilities.LoggerUtils;
using LordaNix.Cry;
using Mono.EvmeTia.Core.BL.Events;
using Mono.EvmeTia.Core.BL.Transport;

namespace Com.Evmetia.Ims.Services
{
	/// <summary>
	/// Keeps the signed-in user's node on the network: while it runs, the core has a transport
	/// built from the stored user. The node's connection state goes to EvmeTiaApplication.
	/// </summary>
	[Service]
	public class EvmeTiaService : Service
	{
		private const string Tag = "EvmeTiaService";

		/// <summary>
		/// The transport outlives a service instance only until that instance's shutdown has run on
		/// the transport thread.
		/// </summary>
		private static CryTransport _transport;

		private EvmeTiaLogger _logger;
		private Handler _transportHandler;

		/// <summary>
		/// Starts the service, or has the running one connect again. Nothing is connected before a
		/// sign-in has opened the database.
		/// </summary>
		public static void Restore(Context context)
		{
			context.StartService(new Intent(context, typeof(EvmeTiaService)));
		}

		public static void Shutdown(Context context)
		{
			context.StopService(new Intent(context, typeof(EvmeTiaService)));
		}

		public override void OnCreate()
		{
			base.OnCreate();
			_logger = EvmetiaLoggerFactory.CreateLogger(Tag);
			_transportHandler = HandlerPool.Instance.GetHandler(HandlerPool.Type.Transport);
			EvmeTiaApplication.App.Core.Subscribe<ServiceStatusEvent, ServiceStatusEventArgs>(OnServiceStatus);
		}

		public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
		{
			_transportHandler.Post(Connect);
			return StartCommandResult.Sticky;
		}

		public override IBinder OnBind(Intent intent)
		{
			return null;
		}

		public override void OnDestroy()
		{
			EvmeTiaApplication.App.Core.UnSubscribe<ServiceStatusEvent, ServiceStatusEventArgs>(OnServiceStatus);
			_transportHandler.Post(Disconnect);
			base.OnDestroy();
		}

		private void Connect()
		{
			var app = EvmeTiaApplication.App;
			if (!app.Core.IsDatabaseCreated)
			{
				_logger.I("Connect: no user signed in");
				StopSelf();
				return;
			}

			if (_transport != null)
			{
				return;
			}

			var settings = app.AccountSettings;
			var user = string.IsNullOrEmpty(settings.NodeConfig)
				? app.Core.Account.GetStoredCryUser(settings.UserStatus, settings.RosterVersion)
				: app.Core.Account.CreateUser(settings.UserStatus, settings.RosterVersion, settings.NodeConfig);
			_transport = new CryTransport(user);
			app.Core.RegisterTransport(_transport);
			_logger.I("Connect: user " + settings.UserId);
			_transport.Connect();
		}

		private void Disconnect()
		{
			if (_transport == null)
			{
				return;
			}

			_logger.I("Disconnect");
			EvmeTiaApplication.App.Core.UnregisterTransport();
			_transport = null;
			EvmeTiaApplication.App.OnServiceStatusChanged(false);
		}

		private void OnServiceStatus(ServiceStatusEventArgs args)
		{
			EvmeTiaApplication.App.OnServiceStatusChanged(args.NewStatus == NodeStatus.Connected);
		}
	}
}
