/*
 * Connects the app's account to Android's contacts sync framework. The three-argument constructor
 * and SetSyncOptions mark the account syncable for the contacts authority, and SetSyncOptions also
 * turns on automatic and periodic sync. OnPerformSync and the cancel callbacks only log, and
 * cancellation with a thread is passed on to the base class.
 */
using System;
using System.Collections.Generic;
using Android.Accounts;
using Android.Content;
using Android.OS;
using Android.Provider;
using Android.Util;
using Mono.EvmeTia.Core.BL.Models;
using Com.Evmetia.Ims.SyncAdapter.Contact;

namespace Com.Evmetia.Ims.SyncAdapter
{
	public class AccountSyncAdapter : AbstractThreadedSyncAdapter
	{
		#region Members

		private const string TAG = "AccountSyncAdapter";

		private Context _context;
		private ContentResolver _contentResolver;
		private ContactSyncManager _contactSyncManager;

        /// <summary>
        /// Poll frequency for AddPeriodicSync, which the Android API reads in seconds, so 15 asks
        /// for a sync every 15 seconds.
        /// </summary>
        private const long SYNC_INTERVAL = 15;

		#endregion

		#region Constructors

		public AccountSyncAdapter (Context context, bool autoInitialize) : base(context, autoInitialize)
		{
			Logger ("AccountSyncAdapter: autoInitialize=" + autoInitialize);

			_contentResolver = context.ContentResolver;
			_contactSyncManager = ContactSyncManager.Instance;
		}

		public AccountSyncAdapter (Context context, bool autoInitialize, bool allowParallelSyncs) : base(context, autoInitialize, allowParallelSyncs)
		{
			Logger ("AccountSyncAdapter: autoInitialize=" + autoInitialize + " allowParallelSyncs=" + allowParallelSyncs);

			_contentResolver = context.ContentResolver;
			_contactSyncManager = ContactSyncManager.Instance;

			// Unlike the two-argument constructor, this one marks the app's account syncable (1)
			// for the contacts authority as soon as the adapter is built.
			ContentResolver.SetIsSyncable (Authenticator.Authenticator.GetAccount (context), ContactsContract.Authority, 1);
		}

		#endregion

		#region Operational

		public override void OnPerformSync (Account account, Bundle extras, string authority, ContentProviderClient provider, SyncResult syncResult)
		{
			Logger ("OnPerformSync");
		}

		/// <summary>
		/// Sends the whole list to the contacts provider as one batch through the application's
		/// resolver. A null list is logged and skipped, and any exception is logged and swallowed,
		/// so callers get no signal of a failure.
		/// </summary>
		private static void ApplyBatch(IList<ContentProviderOperation> operations) {
			if (operations == null) {
				Logger ("ApplyBatch operations is null");
				return;
			}

			Logger ("ApplyBatch operations.Count=" + operations.Count);

			try {
				EvmeTiaApplication.App.ContentResolver.ApplyBatch (ContactsContract.Authority, operations);
			} catch (Exception e) {
				Log.Error(TAG, "Exception encountered while inserting contact: " + e);
			}
		}

		#endregion

		#region AbstractThreadedSyncAdapter

		public override void OnSyncCanceled() {
			Logger ("OnSyncCanceled");
		}

		public override void OnSyncCanceled(Java.Lang.Thread thread) {
			Logger ("OnSyncCanceled thread");

			base.OnSyncCanceled(thread);
		}

		#endregion

		#region Setup methods

		/// <summary>
		/// The account must be syncable before automatic and periodic sync take effect, so the
		/// three calls run in this order; the periodic request uses empty extras.
		/// </summary>
		public static void SetSyncOptions(Android.Accounts.Account account) {
			ContentResolver.SetIsSyncable(account, ContactsContract.Authority, 1);
			ContentResolver.SetSyncAutomatically (account, ContactsContract.Authority, true);
			ContentResolver.AddPeriodicSync (account, ContactsContract.Authority, new Bundle (), SYNC_INTERVAL);
		}
		#endregion

		private static void Logger(string message) {
			Android.Util.Log.Debug (TAG, message);
		}
	}
}
