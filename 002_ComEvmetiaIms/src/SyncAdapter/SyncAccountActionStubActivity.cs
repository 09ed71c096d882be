/*
 * Handles the view intents that the contacts app sends when one of this app's custom action rows
 * is tapped, and opens the matching screen. OnCreate hands straight to ResolveIntent, which first
 * checks for the open-sync-settings action. It then reads the tapped data row through the intent's
 * Uri, takes the user id from its Data1 column and looks up the app's contact. The intent's mime
 * type then picks either the profile screen or a chat with that contact.
 */
using System;
using Android.App;
using Android.Database;
using Android.Net;
using Android.OS;
using Android.Util;
using Com.Evmetia.Ims.Actions;
using Com.Evmetia.Ims.Actions.Navigation;
using Com.Evmetia.Ims.Screen.BaseComponents;
using Com.Evmetia.Ims.SyncAdapter.Contact;
using Mono.EvmeTia.Core.BL.Models;

namespace Com.Evmetia.Ims.SyncAdapter
{
    /// <summary>
    /// When a contact’s detail page is opened by a evmetia sync adapter, an “action stub activity” is created, which
    /// kicks off your app by routing the user to the appropriate screen based on the data URI passed by a evmetia app.
    /// The activity stub needs to exist only long enough to pull the intent's content into an external activity.
    /// </summary>
    [Activity(Exported = true)]
    [IntentFilter(new[] { "android.intent.action.VIEW" }, Categories = new[] { "android.intent.category.DEFAULT" }, DataMimeType = "vnd.android.cursor.item/vnd.cryidsyncadapter.message")]
    [IntentFilter(new[] { "android.intent.action.VIEW" }, Categories = new[] { "android.intent.category.DEFAULT" }, DataMimeType = "vnd.android.cursor.item/vnd.cryidsyncadapter.profile")]
    public class SyncAccountActionStubActivity : CloseableFragmentActivity
    {
        #region Members

        private const string TAG = "SyncAccountActionStubActivity";

        #endregion

        #region Operations

        #region Lifecycle

        protected override void OnCreate(Bundle bundle) {
            Logger("OnCreate");

            base.OnCreate(bundle);

            ResolveIntent();
        }
        #endregion

        #endregion

        #region Helpers 

        private void ResolveIntent() {
            Logger("ResolveIntent");

			// action sync settings
			if(Intent.Action.Equals(EvmeTiaActions.ActionOpenSettingsSync)) {
				// This action is checked before any query because it is handled without reading a
				// data row; its handler only logs.
				HandleOpenSyncSettings();
				return;
			}

			// Intent.Data is the Uri of the tapped data row, and its Data1 holds the user id that
			// ContactOperations wrote there.
			Android.Database.ICursor contactCursor = ContentResolver.Query (Intent.Data, null, null, null, null);
            Mono.EvmeTia.Core.BL.Models.Contact contact;
			// With no row there is nothing to open, so no other screen is started.
			if (contactCursor.MoveToFirst ()) {
                contact = EvmeTiaApplication.App.Core.Contact.GetContactByUserId(
					contactCursor.GetLong(contactCursor.GetColumnIndex(EvmetiaContactsContract.ContactUserIdData)));
			}
			else {
				Logger ("Error contact not found!");
				return;
			}

            // view profile
            if (Intent.Type == "vnd.android.cursor.item/vnd.cryidsyncadapter.profile") {
                // These strings must match the intent filters above and the mimetypes that
                // ContactOperations writes, or no branch runs and nothing opens.
                HandleOpenContactProfile(contact);
                return;
            }
            // send message
            if (Intent.Type == "vnd.android.cursor.item/vnd.cryidsyncadapter.message")
            {
                HandleOpenChatWithContact(contact);
                return;
            }
        }

		private void HandleOpenSyncSettings() {
			Logger ("handleOpenSyncSettings");
		}

        private void HandleOpenChatWithContact(Mono.EvmeTia.Core.BL.Models.Contact contact) {
            Logger("HandleOpenChatWithContact contact is null=" + (contact == null));
            
            // A null lookup result starts no chat.
            if (contact == null)
                return;

            Logger("HandleOpenChatWithContact create chat with contact id=" + contact.ID);

            // The chat is keyed by the app's contact id, not by the user id read from the row.
            var intent = IntentFactory.Instance.CreateChatIntentByContactId(this, contact.ID, false);
            StartActivity(intent);
        }

        private void HandleOpenContactProfile(Mono.EvmeTia.Core.BL.Models.Contact contact) {
            Logger("HandleOpenContactProfile contact is null=" + (contact == null));

            if (contact == null)
                return;

            StartActivity(IntentFactory.Instance.OpenProfile(this, contact.ID));
        }

        #endregion


        protected override void OnDestroy() {
            Logger("OnDestroy");
            base.OnDestroy();
        }

        private static void Logger(string message) {
            Android.Util.Log.Debug(TAG, message);
        }
    }
}
