#if __ANDROID__
using System;
using Android.Accounts;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Views.InputMethods;
using Java.IO;
using Com.Evmetia.Ims.Screens.Util;
using Com.Evmetia.Ims.Utilities.FileUtilities;

namespace Com.Evmetia.Ims.Actions.Navigation
{
    public abstract class IntentFactory
    {
        #region Static

        private static IntentFactory _instance;

        public abstract Intent CreateChatIntentByContactId(Context context, int contactId, bool navigateFromNotification = false);

        public abstract Intent CreateChatIntentByChatId(Context context, int chatId, bool navigateFromNotification = false);

        public abstract Intent OpenProfile(Context context, int currentContactId);
        
        /// <summary>
        /// Instanciate own EvmeTia-Intent Factory
        /// </summary>
        public static IntentFactory Instance
        {
            get { return _instance ?? PrepareInstance(); }
        }

        private static IntentFactory PrepareInstance()
        {
            if (UIUtils.IsTablet(EvmeTiaApplication.App))
            {
                _instance = new TabletIntentFactory();
            }
            else
            {
                _instance = new MobileIntentFactory();
            }
            return _instance;
        }

        protected IntentFactory()
        {
        }

        public Intent CreateAuthorizationIntent()
        {
            return new Intent(EvmeTiaActions.ActionAuthorization);
        }

        public Intent CreateAuthorizationIntentForSyncAccount()
        {
            return new Intent(EvmeTiaActions.ActionCreateSyncAccount);
        }

        public Intent CreateExitAppIntent()
        {
            return new Intent(EvmeTiaActions.ActionFinish);
        }

        public Intent CreateUpdateMenuIntent()
        {
            return new Intent(EvmeTiaActions.ActionMenuContentChanged);

        }

        public Intent CreateAuthorizationIntentForSyncAccount(AccountAuthenticatorResponse response)
        {
            var intent = new Intent(EvmeTiaActions.ActionAuthSync);
            intent.PutExtra("accountAuthenticatorResponse", response);
            return intent;
        }

        public Intent CreateOpenFileIntent(string path, bool isImage = false)
        {
            var file = new File(path);
            var intent = new Intent(Intent.ActionView);
            string mime = FileUtils.GetMimeType(path);
            if (isImage)
            {
                intent.SetDataAndType(Android.Net.Uri.FromFile(file), "image/*");
            }
            else
            {
                intent.SetDataAndType(Android.Net.Uri.FromFile(file), mime);
            }
            intent.SetFlags(ActivityFlags.NewTask);
            return intent;
        }

        public Intent CreateWindowsFocusChangedIntent(bool hasFocus)
        {
            var intent = new Intent(EvmeTiaActions.ActionWindowsFocusChanged);
            intent.PutExtra("window_has_focus_extra", hasFocus);
            return intent;
        }
        #endregion
    }
}
#endif//__ANDROID__
