// Part of the stand-in of Mono.Android (host): Android.Accounts. The device's accounts are kept in
// <data folder>/accounts.xml; authenticators are the app's own classes, declared as services with
// the authenticator action and an xml resource naming their account type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.Accounts
{
	public class Account : Java.Lang.Object, IParcelable
	{
		public Account(string name, string type)
		{
			if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(type))
				throw new Java.Lang.IllegalArgumentException("the name and type must not be empty");
			Name = name;
			Type = type;
		}

		public string Name { get; private set; }
		public string Type { get; private set; }

		public override bool Equals(object obj)
		{
			var a = obj as Account;
			return a != null && a.Name == Name && a.Type == Type;
		}

		public override int GetHashCode()
		{
			return Name.GetHashCode() ^ Type.GetHashCode();
		}

		public override string ToString()
		{
			return "Account {name=" + Name + ", type=" + Type + "}";
		}
	}

	public class AccountAuthenticatorResponse : Java.Lang.Object, IParcelable
	{
		/// <summary>
		/// Does nothing in this stub, so the result reaches no caller. On Android it is passed back
		/// to the AccountManager caller that is waiting for it.
		/// </summary>
		public void OnResult(Bundle result)
		{
		}

		/// <summary>
		/// This stub also drops the error, whereas Android reports it to the waiting caller.
		/// </summary>
		public void OnError(int errorCode, string errorMessage)
		{
		}
	}

	public interface IAccountManagerCallback : IJavaObject, IDisposable
	{
		void Run(IAccountManagerFuture future);
	}

	public interface IAccountManagerFuture : IJavaObject, IDisposable
	{
		Java.Lang.Object Result { get; }
		bool IsDone { get; }
	}

	public class AccountManager : Java.Lang.Object
	{
		public const string KeyAccountName = "authAccount";
		public const string KeyAccountType = "accountType";
		public const string KeyBooleanResult = "booleanResult";
		public const string KeyIntent = "intent";

		static AccountManager instance;
		readonly List<Tuple<Account, string>> accounts = new List<Tuple<Account, string>>();
		readonly string path;

		AccountManager(string path)
		{
			this.path = path;
			if (File.Exists(path))
				foreach (var e in XDocument.Load(path).Root.Elements("account"))
					accounts.Add(Tuple.Create(new Account((string)e.Attribute("name"), (string)e.Attribute("type")), (string)e.Attribute("password")));
		}

		public static AccountManager Get(Context context)
		{
			lock (typeof(AccountManager)) {
				var p = Path.Combine(Host.AppHost.Folder(""), "accounts.xml");
				if (instance == null || instance.path != p)
					instance = new AccountManager(p);
				return instance;
			}
		}

		void Save()
		{
			new XDocument(new XElement("accounts", accounts.Select(a => new XElement("account",
				new XAttribute("name", a.Item1.Name), new XAttribute("type", a.Item1.Type), new XAttribute("password", a.Item2 ?? ""))))).Save(path);
		}

		/// <summary>
		/// This stub ignores the userdata argument, unlike Android, which stores it with the new
		/// account.
		/// </summary>
		public bool AddAccountExplicitly(Account account, string password, Bundle userdata)
		{
			if (!Declared(account.Type))
				throw new Java.Lang.SecurityException("caller cannot explicitly add accounts of type: " + account.Type);
			lock (accounts) {
				if (accounts.Any(a => a.Item1.Equals(account)))
					return false;
				accounts.Add(Tuple.Create(account, password));
				Save();
				return true;
			}
		}

		/// <summary>Whether a service of the app declares an authenticator (its action and its xml
		/// metadata) for the account type.</summary>
		static bool Declared(string type)
		{
			const string action = "android.accounts.AccountAuthenticator";
			XNamespace android = Views.LayoutInflater.AndroidNs;
			return Views.LayoutInflater.AppAssembly.GetTypes()
				.Where(t => t.IsDefined(typeof(ServiceAttribute), false) && t.GetCustomAttributes(typeof(IntentFilterAttribute), false).OfType<IntentFilterAttribute>().Any(f => f.Actions.Contains(action)))
				.SelectMany(t => t.GetCustomAttributes(typeof(MetaDataAttribute), false).OfType<MetaDataAttribute>()).Where(m => m.Name == action && m.Resource != null)
				.Any(m => Host.AppHost.Label((string)XDocument.Load(Path.Combine(Views.LayoutInflater.ResourcesDir, m.Resource.Substring(1) + ".xml")).Root.Attribute(android + "accountType")) == type);
		}

		/// <summary>
		/// In this stub a null type matches no account, because every Account has a type. Android
		/// returns all accounts when the type is null.
		/// </summary>
		public Account[] GetAccountsByType(string type)
		{
			lock (accounts)
				return accounts.Where(a => a.Item1.Type == type).Select(a => a.Item1).ToArray();
		}

		/// <summary>Removes the account at once; the callback runs on the handler (or the main thread).</summary>
		public IAccountManagerFuture RemoveAccount(Account account, IAccountManagerCallback callback, Handler handler)
		{
			// This stub never asks the authenticator's GetAccountRemovalAllowed, unlike Android,
			// where the authenticator can refuse the removal. The future's result here is a
			// BoxedValue that holds the bool.
			bool removed;
			lock (accounts) {
				removed = accounts.RemoveAll(a => a.Item1.Equals(account)) > 0;
				Save();
			}
			var future = new Future(new BoxedValue(removed));
			if (callback != null)
				(handler ?? new Handler(Looper.MainLooper)).Post(() => callback.Run(future));
			return future;
		}

		class Future : Java.Lang.Object, IAccountManagerFuture
		{
			public Future(Java.Lang.Object result)
			{
				Result = result;
			}

			public Java.Lang.Object Result { get; private set; }
			public bool IsDone { get { return true; } }
		}
	}

	public abstract class AbstractAccountAuthenticator : Java.Lang.Object
	{
		readonly Context context;

		protected AbstractAccountAuthenticator(Context context)
		{
			this.context = context;
		}

		public IBinder IBinder { get { return new AuthenticatorBinder(this); } }

		internal class AuthenticatorBinder : Binder
		{
			public AuthenticatorBinder(AbstractAccountAuthenticator authenticator)
			{
				Authenticator = authenticator;
			}

			public AbstractAccountAuthenticator Authenticator { get; private set; }
		}

		public abstract Bundle AddAccount(AccountAuthenticatorResponse response, string accountType, string authTokenType, string[] requiredFeatures, Bundle options);
		public abstract Bundle ConfirmCredentials(AccountAuthenticatorResponse response, Account account, Bundle options);
		public abstract Bundle EditProperties(AccountAuthenticatorResponse response, string accountType);
		public abstract Bundle GetAuthToken(AccountAuthenticatorResponse response, Account account, string authTokenType, Bundle options);
		public abstract string GetAuthTokenLabel(string authTokenType);
		public abstract Bundle HasFeatures(AccountAuthenticatorResponse response, Account account, string[] features);
		public abstract Bundle UpdateCredentials(AccountAuthenticatorResponse response, Account account, string authTokenType, Bundle options);

		/// <summary>By default an account may be removed.</summary>
		public virtual Bundle GetAccountRemovalAllowed(AccountAuthenticatorResponse response, Account account)
		{
			var result = new Bundle();
			result.PutBoolean(AccountManager.KeyBooleanResult, true);
			return result;
		}
	}
}
