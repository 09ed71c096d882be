/*
 * Implements the system account authenticator for the app's account type and offers static helpers
 * to create, look up and remove those accounts. When the system calls AddAccount, no account is
 * created there; the method returns an intent for the app's authorization screen instead.
 * CreateAccount adds an account explicitly and, on success, sets its sync options, while
 * GetAccount, HasAccount and RemoveAccount query accounts by the type string from resources. The
 * remaining authenticator callbacks only log and return null.
 */
using System;

using Android.Accounts;
using Android.Content;
using Android.OS;
using Android.Util;

namespace Com.Evmetia.Ims.SyncAdapter.Authenticator
{
    public class Authenticator : AbstractAccountAuthenticator
    {

        private const string TAG = "Authenticator";

        /// <summary>
        /// Cached on the first read of AccountType from the application's resources; the static
        /// helpers below read the same resource directly instead.
        /// </summary>
        private static string _accountType;
        public static string AccountType
        {
            get
            {
                if (_accountType == null)
                {
                    _accountType = EvmeTiaApplication.App.GetString(Resource.String.account_type);
                }
                return _accountType;
            }
        }

        public Authenticator(Context context) : base (context)
        {
            
        }

        /// <summary>
        /// The returned bundle carries only an intent under KeyIntent, which the account manager
        /// launches so the user can sign in; the account arguments are not used.
        /// </summary>
        public override Bundle AddAccount (AccountAuthenticatorResponse response, string accountType,
                                           string authTokenType, string[] requiredFeatures, Bundle options)
        {
            Logger("AddAccount");

            var result = new Bundle();

            var intent = Actions.Navigation.IntentFactory.Instance.CreateAuthorizationIntentForSyncAccount(response);

            result.PutParcelable(AccountManager.KeyIntent, intent);
            return result;
        }

        /// <summary>
        /// Returns the base result unchanged; the removal flag is read only for logging, and only
        /// when the bundle holds a boolean result rather than an intent.
        /// </summary>
        public override Bundle GetAccountRemovalAllowed (AccountAuthenticatorResponse response, Account account)
        {
            Logger("GetAccountRemovalAllowed");
            var baseBundle = base.GetAccountRemovalAllowed(response, account);
            if (baseBundle != null && 
                !baseBundle.ContainsKey(AccountManager.KeyIntent) &&
                baseBundle.ContainsKey(AccountManager.KeyBooleanResult))
            {
                var isRemovalAllowed = baseBundle.GetBoolean(AccountManager.KeyBooleanResult);
                Logger ("GetAccountRemovalAllowed isRemovalAllowed=" + isRemovalAllowed);
            } 
            return baseBundle;
        }

        /// <summary>
        /// This callback and the ones below it do nothing beyond logging and return null.
        /// </summary>
        public override Bundle ConfirmCredentials (AccountAuthenticatorResponse response, Account account, Bundle options)
        {
            Logger("ConfirmCredentials");
            return null;
        }

        public override Bundle EditProperties (AccountAuthenticatorResponse response, string accountType)
        {
            Logger("EditProperties");
            return null;
        }

        public override Bundle GetAuthToken (AccountAuthenticatorResponse response, Account account,
                                             string authTokenType, Bundle options)
        {
            Logger("GetAuthToken");
            return null;
        }

        public override string GetAuthTokenLabel (string authTokenType)
        {
            Logger("GetAuthTokenLabel");
            return null;
        }

        public override Bundle HasFeatures (AccountAuthenticatorResponse response, Account account, string[] features)
        {
            Logger("HasFeatures");
            return null;
        }

        public override Bundle UpdateCredentials (AccountAuthenticatorResponse response, Account account,
                                                  string authTokenType, Bundle options)
        {
            Logger("UpdateCredentials");
            return null;
        }

        /**
         * Creates a new Messanger account and corresponding sync adapter account.
         */
        public static bool CreateAccount (Context context, string login, string password)
        {
            // The account is keyed by login and by the type resource, the same type that
            // GetAppAccounts queries.
            var account = new Account (login, context.GetString(Resource.String.account_type));
            AccountManager accountManager = AccountManager.Get(context);

            // AddAccountExplicitly returns false when the account could not be added, for example
            // when one with that name and type already exists; sync options are then left
            // untouched.
            bool accountAdded = accountManager.AddAccountExplicitly (account, password, null);
            Logger("CreateAccount: isAccountAdded=" + accountAdded);
            if (accountAdded)
            {
                AccountSyncAdapter.SetSyncOptions(account);
            }
            return accountAdded;
        }

        /**
         * Return all evmeTia accounts.
         */
        private static Account[] GetAppAccounts(Context context)
        {
            Logger("GetAppAccounts");
            AccountManager accountManager = AccountManager.Get (context);
            return accountManager.GetAccountsByType(context.GetString(Resource.String.account_type));
        }

        /**
         * Checks whether any evmeTia account exists.
         */
        public static bool HasAccount(Context context)
        {
            Account[] accounts = GetAppAccounts(context);
            if (accounts != null && accounts.Length > 0)
            {
                Logger("HasMessangerAccount: true");
                return true;
            }
            Logger("HasMessangerAccount: false");
            return false;
        }

        /**
         * Get evmeTia account.
         * @return evmeTia account or null if it doesn't exist
         */
        public static Account GetAccount(Context context)
        {
            Account[] accounts = GetAppAccounts(context);
            if (accounts != null && accounts.Length > 0)
            {
                Logger("GetAccount: returning app account");
                // When several accounts of this type exist, the first one returned is used.
                return accounts[0];
            }
            Logger("GetAccount: app account doesn't exist");
            return null;
        }

        /**
         * Remove all evmeTia accounts from system.
         */
        public static void RemoveAccount(Context context)
        {
            Logger("RemoveAccount");
            AccountManager accountManager = AccountManager.Get (context);
            Account[] accounts = accountManager.GetAccountsByType(context.GetString(Resource.String.account_type));
            foreach (var account in accounts)
            {
                Logger("RemoveAccount - removing account");
                // Called with no callback or handler, so removal is started for each account
                // without waiting for its result.
                accountManager.RemoveAccount(account, null, null);
            }
        }

        private static void Logger(string message)
        {
            Log.Debug(TAG, message);
        }
    }
}
