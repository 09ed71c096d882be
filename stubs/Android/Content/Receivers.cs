// Part of the stand-in of Mono.Android (host): Android.Content.BroadcastReceiver, dialog interfaces,
// and the small Content types (sync adapter, exceptions).
using System;
using Android.Accounts;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
	public abstract class BroadcastReceiver : Java.Lang.Object
	{
		protected BroadcastReceiver()
		{
		}

		protected BroadcastReceiver(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public abstract void OnReceive(Context context, Intent intent);

		/// <summary>Set during an ordered broadcast to keep it from the receivers after this one.</summary>
		internal bool Aborted { get; set; }

		internal bool Ordered { get; set; }

		public void AbortBroadcast()
		{
			Aborted = true;
		}

		public int ResultCode { get; set; }
		public string ResultData { get; set; }

	}

	public class DialogClickEventArgs : EventArgs
	{
		public DialogClickEventArgs(int which)
		{
			Which = which;
		}

		public int Which { get; private set; }
	}

	public interface IDialogInterface : IJavaObject, IDisposable
	{
		void Cancel();
		void Dismiss();
	}

	public static class DialogInterface
	{
		public const int ButtonPositive = -1;
		public const int ButtonNegative = -2;
		public const int ButtonNeutral = -3;
	}

	public interface IDialogInterfaceOnClickListener : IJavaObject, IDisposable
	{
		void OnClick(IDialogInterface dialog, int which);
	}

	public interface IDialogInterfaceOnCancelListener : IJavaObject, IDisposable
	{
		void OnCancel(IDialogInterface dialog);
	}

	public interface IDialogInterfaceOnDismissListener : IJavaObject, IDisposable
	{
		void OnDismiss(IDialogInterface dialog);
	}

	public class ActivityNotFoundException : Java.Lang.RuntimeException
	{
		public ActivityNotFoundException()
		{
		}

		public ActivityNotFoundException(string message) : base(message)
		{
		}
	}

	public class OperationApplicationException : Java.Lang.Exception
	{
		public OperationApplicationException()
		{
		}

		public OperationApplicationException(string message) : base(message)
		{
		}
	}

	public class SyncResult : Java.Lang.Object
	{
	}

	/// <summary>The provider a sync adapter is handed; the host passes the contacts provider's resolver.</summary>
	public class ContentProviderClient : Java.Lang.Object
	{
		public bool Release()
		{
			return true;
		}
	}

	/// <summary>
	/// A sync adapter. The host has no sync framework timer; a sync runs when the app requests it
	/// (ContentResolver.RequestSync) or a periodic sync falls due, on a thread of its own.
	/// </summary>
	public abstract class AbstractThreadedSyncAdapter : Java.Lang.Object
	{
		readonly Context context;

		protected AbstractThreadedSyncAdapter(Context context, bool autoInitialize)
		{
			this.context = context;
		}

		protected AbstractThreadedSyncAdapter(Context context, bool autoInitialize, bool allowParallelSyncs) : this(context, autoInitialize)
		{
		}

		public Context Context { get { return context; } }

		public abstract void OnPerformSync(Account account, Bundle extras, string authority, ContentProviderClient provider, SyncResult syncResult);

		public virtual void OnSyncCanceled()
		{
		}

		public virtual void OnSyncCanceled(Java.Lang.Thread thread)
		{
		}

		/// <summary>The binder a sync service returns from OnBind; the host performs syncs through it.</summary>
		public IBinder SyncAdapterBinder { get { return new SyncBinder(this); } }

		internal class SyncBinder : Binder
		{
			public SyncBinder(AbstractThreadedSyncAdapter adapter)
			{
				Adapter = adapter;
			}

			public AbstractThreadedSyncAdapter Adapter { get; private set; }
		}
	}
}
