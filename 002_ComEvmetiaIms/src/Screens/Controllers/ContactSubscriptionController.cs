/*
 * Answers a contact join request. Each answer shows a progress dialog on the calling thread, then
 * posts work to the Db handler. That work removes the join notification for the contact's ID and
 * then adds the contact or removes it by user ID. The confirm and decline paths never hide the
 * dialog; DismissProgressDialog is public for that.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.Screens.Util;
using LordaNix.Cry;
using Mono.EvmeTia.Core.BL.Models;
using System;

namespace Com.Evmetia.Ims.Screens.Controllers
{
	public class ContactSubscriptionController
	{
		private Activity _activity;
		private Handler _dbHandler;
		private ProgressDialog _progressDialog;

		public ContactSubscriptionController (Activity activity)
		{
			_activity = activity;
			_dbHandler = HandlerPool.Instance.GetHandler (HandlerPool.Type.Db);
		}

		public void ConfirmContact (Contact contact)
		{
			ShowProgressDialog ();

			// Both steps run off the UI thread, with the notification removed before the core
			// call.
			_dbHandler.Post (() => {
				EvmeTiaApplication.App.NotificationManager.RemoveContactJoinNotification (contact.ID);
				EvmeTiaApplication.App.Core.Contact.AddContact (contact.UserId);
			});
		}

		public void DeclineContact (Contact contact)
		{
			ShowProgressDialog ();

			_dbHandler.Post (() => {
				EvmeTiaApplication.App.NotificationManager.RemoveContactJoinNotification (contact.ID);
				EvmeTiaApplication.App.Core.Contact.RemoveContactByUserId (contact.UserId);
			});
		}

		/// <summary>
		/// The dialog is created once per controller, then reused on later calls.
		/// </summary>
		public void ShowProgressDialog ()
		{
			if (_progressDialog == null) {
				_progressDialog = UIUtils.CreateSimpleProgressDialog (_activity);
			}
			UIUtils.ShowProgressDialog (_progressDialog);
		}

		public void DismissProgressDialog ()
		{
			UIUtils.DismissProgressDialog (_progressDialog);
		}
	}
}
