using System;
using Android.Accounts;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Com.Evmetia.Ims.Actions;
using Com.Evmetia.Ims.Managers;
using Com.Evmetia.Ims.Screen.BaseComponents;
using Com.Evmetia.Ims.Screens.Authorization.Fragments;
using Com.Evmetia.Ims.Screens.Chats;
using Com.Evmetia.Ims.Screens.Widget.MaterialDialog;
using Com.Evmetia.Ims.Services;
using Com.Evmetia.Ims.SyncAdapter.Authenticator;
using Com.Evmetia.Ims.Utilities.FileUtilities;

namespace Com.Evmetia.Ims.Screens.Authorization
{
	/// <summary>
	/// The launcher: sign-in, registration and password restore. After a sign-in the service is
	/// started and the first-launch steps or the recent chats follow. Opened by the sync
	/// framework (AUTH_SYNC), it reports the account back instead.
	/// </summary>
	[Activity(Label = "@string/app_title", MainLauncher = true, Theme = "@style/Theme.EvmeTia.NoActionBar", WindowSoftInputMode = SoftInput.AdjustResize)]
	[IntentFilter(new[] { EvmeTiaActions.ActionAuthorization }, Categories = new[] { "android.intent.category.DEFAULT" })]
	[IntentFilter(new[] { EvmeTiaActions.ActionAuthSync }, Categories = new[] { "android.intent.category.DEFAULT" })]
	public class AuthorizationActivity : CloseableFragmentActivity, IAuthListener
	{
		private const string AuthorizationFragmentTag = "authorization_fragment";
		private const string AccountAuthenticatorResponseExtra = "accountAuthenticatorResponse";

		/// <summary>
		/// Set once the logo has moved to its place, so later sign-in screens skip the entry
		/// animation.
		/// </summary>
		public static bool _isApearAnimationShown;

		private AuthorizationFragment _authorizationFragment;
		private View _authorizationContainer;
		private View _blockView;

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.authorization_activity);
			_authorizationContainer = FindViewById(Resource.Id.auth_fragment_container);
			_blockView = FindViewById(Resource.Id.auth_block_view);

			// The container kept by the last sign-in opens the user's database without the form,
			// until the form or an upgrade deletes it.
			var app = EvmeTiaApplication.App;
			var dbPassword = app.Core.Account.GetContainerPasswordByConfig(app.GetDeviceId(), FileUtils.GetContainerConfigInfo());
			if (dbPassword != null)
			{
				if (!app.Core.IsDatabaseCreated)
					app.CreateDatabase(app.AccountSettings.UserId.ToString(), dbPassword);
				StartApp();
				return;
			}

			// The sign-in form is a framework fragment; registration and restore are support
			// fragments stacked in their own container above it.
			_authorizationFragment = (AuthorizationFragment)FragmentManager.FindFragmentByTag(AuthorizationFragmentTag);
			if (_authorizationFragment == null)
			{
				_authorizationFragment = AuthorizationFragment.NewInstance();
				FragmentManager.BeginTransaction()
					.Add(Resource.Id.auth_fragment_container, _authorizationFragment, AuthorizationFragmentTag)
					.Commit();
			}
			UpdateAuthorizationVisibility();
		}

		public override void OnBackPressed()
		{
			if (SupportFragmentManager.BackStackEntryCount > 0)
			{
				base.OnBackPressed();
				UpdateAuthorizationVisibility();
				return;
			}

			if (_authorizationFragment.HandleBackPressed())
			{
				return;
			}
			base.OnBackPressed();
		}

		#region Navigation

		public void ShowRegistrationFragment()
		{
			ShowFragment(RegistrationFragment.NewInstance());
		}

		public void ShowRestorePasswordFragment(string login)
		{
			var fragment = RestorePasswordFragment.NewInstance();
			var arguments = new Bundle();
			arguments.PutString(RestorePasswordFragment.LoginExtra, login);
			fragment.Arguments = arguments;
			ShowFragment(fragment);
		}

		private void ShowFragment(Android.Support.V4.App.Fragment fragment)
		{
			SupportFragmentManager.BeginTransaction()
				.Replace(Resource.Id.auth_support_container, fragment)
				.AddToBackStack(null)
				.Commit();
			_authorizationContainer.Visibility = ViewStates.Gone;
		}

		/// <summary>
		/// The sign-in form shows only while no support fragment is stacked above it.
		/// </summary>
		private void UpdateAuthorizationVisibility()
		{
			_authorizationContainer.Visibility = SupportFragmentManager.BackStackEntryCount == 0 ? ViewStates.Visible : ViewStates.Gone;
		}

		/// <summary>
		/// The user is signed in and the database is open: the node is started and the app goes
		/// on to its first screen.
		/// </summary>
		private void StartApp()
		{
			RemoveBlockView();
			var app = EvmeTiaApplication.App;
			if (!Authenticator.HasAccount(this))
			{
				Authenticator.CreateAccount(this, app.AccountSettings.Email, null);
			}
			EvmeTiaService.Restore(this);

			var response = Intent.GetParcelableExtra(AccountAuthenticatorResponseExtra) as AccountAuthenticatorResponse;
			if (EvmeTiaActions.ActionAuthSync.Equals(Intent.Action) && response != null)
			{
				var result = new Bundle();
				result.PutString(AccountManager.KeyAccountName, app.AccountSettings.Email);
				result.PutString(AccountManager.KeyAccountType, Authenticator.AccountType);
				response.OnResult(result);
			}
			else if (app.AccountSettings.FirstLaunch)
			{
				FirstLaunchActivity.Open(this);
			}
			else
			{
				ChatsActivity.Open(this);
			}
			Finish();
		}

		private void ShowMessage(string title, string message)
		{
			new MaterialCompatBuilder(this)
				.SetTitle(title)
				.SetMessage(message)
				.SetPositiveButton(GetString(Resource.String.dialog_ok), (dialog, which) => dialog.Dismiss())
				.Create().Show();
		}

		#endregion

		#region IAuthListener

		public void OnAuthorizationFinished()
		{
			StartApp();
		}

		/// <summary>
		/// Sign-up reports from the worker thread.
		/// </summary>
		public void OnRegistrationFinished()
		{
			RunOnUiThread(StartApp);
		}

		public void OnRegistrationEdit(Bundle regParams)
		{
			var fragment = RegistrationEditFragment.NewInstance();
			fragment.Arguments = regParams;
			ShowFragment(fragment);
		}

		public void OnRegistrationError(string errorMessage)
		{
			RunOnUiThread(() =>
			{
				RemoveBlockView();
				ShowMessage(GetString(Resource.String.something_wrong), errorMessage);
			});
		}

		public void OnAuthorizationError(string errorMessage)
		{
			RemoveBlockView();
			ShowMessage(GetString(Resource.String.something_wrong), errorMessage);
		}

		public void OnShowHint(string hint)
		{
			ShowMessage(GetString(Resource.String.msg_your_hint), hint);
		}

		/// <summary>
		/// Input is blocked while the action runs on the transport thread; the result callbacks
		/// (or RemoveBlockView) lift the block.
		/// </summary>
		public void DoWorkAction(Action action)
		{
			_blockView.Visibility = ViewStates.Visible;
			HandlerPool.Instance.GetHandler(HandlerPool.Type.Transport).Post(action);
		}

		public void RemoveBlockView()
		{
			_blockView.Visibility = ViewStates.Gone;
		}

		#endregion
	}
}
