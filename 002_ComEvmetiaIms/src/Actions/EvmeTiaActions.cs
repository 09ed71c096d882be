/*
 * Holds string constants used as Intent action names across the application, grouped under a
 * com.evmetia.ims prefix, some with screen-specific sub-paths.
 */
namespace Com.Evmetia.Ims.Actions
{
    /// <summary>
    /// Intent action names used by the application
    /// </summary>
    public static class EvmeTiaActions
    {
        /// <summary>
        /// Android matches Intent actions by exact string comparison, so changing any value here
        /// breaks every sender, receiver or intent filter still using the old text.
        /// </summary>
        public const string ActionContactsMain = "com.evmetia.ims.CONTACTS_MAIN";
        public const string ActionAuthorization = "com.evmetia.ims.ATHORIZATION";
        public const string ActionCreateSyncAccount = "com.evmetia.ims.CREATE_SYNC_ACCOUNT";
        public const string ActionShowInfo = "com.evmetia.ims.SHOW_INFO";
        public const string ActionDefault = "com.evmetia.ims.DEFAULT";
        public const string ActionAddContact = "com.evmetia.ims.ADD_CONTACT_ACTION";
        public const string ActionAddGroup = "com.evmetia.ims.ADD_GROUP_ACTION";
        public const string ActionAddParticipants = "com.evmetia.ims.ADD_PARTICIPANTS";
        public const string ActionAddParticipantsTablet = "com.evmetia.ims.ADD_PARTICIPANTS_TABLET";
        public const string ActionFinish = "com.evmetia.ims.FINISH";
        public const string ActionStatusChanged = "com.evmetia.ims.STATUS_CHANGED";
        public const string ActionMenuContentChanged = "com.evmetia.ims.MENU_CONTENT_CHANGED";
        public const string ActionFirstLaunch = "com.evmetia.ims.FIRST_LAUNCH";
        public const string ActionAuthSync = "com.evmetia.ims.AUTH_SYNC";
        /// <summary>
        /// These later actions add a screens-level segment to the prefix; the full string, not just
        /// the constant name, is what is matched.
        /// </summary>
        public const string ActionOpenSettingsSync = "com.evmetia.ims.screens.sync.SYNC_SETTINGS";
        public const string ActionEditMessage = "com.evmetia.ims.screens.sync.EDIT_MESSAGE";
        public const string ActionBilling = "com.evmetia.ims.screens.billing.BILLING";
        public const string ActionShowMenuNotifications = "com.evmetia.ims.screens.slidingmenu.NOTIFICATIONS";
        public const string ActionWindowsFocusChanged = "com.evmetia.ims.screens.WINDOWFOCUSCHAGED";
    }
}
