/*
 * Declares a managed attribute that marks itself as the counterpart of the Java crash-reporting
 * annotation named in its string. Each setting is a private field behind a public property that
 * only reads or writes it, with no checks, so any null array, odd string or negative number passes
 * through as given. The Register string on each property names the annotation element it maps to.
 * Nothing ties the properties together or fixes an order, and an unset member keeps its C# default
 * of null, 0 or false.
 */
using System;
using Android.Runtime;
using Java.Lang;

namespace Org.Acra.Annotation
{
	/// <summary>
	/// The string is the fully qualified Java annotation name, so renaming or mistyping it breaks
	/// the link between this attribute and that annotation.
	/// </summary>
	[global::Android.Runtime.Annotation ("org.acra.annotation.ReportsCrashes")]
	public class ReportsCrashesAttribute : global::System.Attribute
	{
		/// <summary>
		/// Array settings store the caller's array reference itself, and the getter hands back that
		/// same array, so changing its elements later changes what the attribute holds.
		/// </summary>
		private string[] additionalDropBoxTags;
		[global::Android.Runtime.Register ("additionalDropBoxTags")]
		public string[] AdditionalDropBoxTags { get { return additionalDropBoxTags; } set { additionalDropBoxTags = value; } }

		private string[] additionalSharedPreferences;
		[global::Android.Runtime.Register ("additionalSharedPreferences")]
		public string[] AdditionalSharedPreferences { get { return additionalSharedPreferences; } set { additionalSharedPreferences = value; } }

		/// <summary>
		/// String settings stay null when left unset, because no default text is supplied here.
		/// </summary>
		private string applicationLogFile;
		[global::Android.Runtime.Register ("applicationLogFile")]
		public string ApplicationLogFile { get { return applicationLogFile; } set { applicationLogFile = value; } }

		/// <summary>
		/// Integer settings are stored as given, with no range check; an unset one reads as 0, and
		/// the attribute cannot tell that apart from an explicit 0.
		/// </summary>
		private int applicationLogFileLines;
		[global::Android.Runtime.Register ("applicationLogFileLines")]
		public int ApplicationLogFileLines { get { return applicationLogFileLines; } set { applicationLogFileLines = value; } }

		/// <summary>
		/// No unit or minimum is applied to timeout values here, so a value such as 5000 is kept
		/// and returned unchanged as 5000.
		/// </summary>
		private int connectionTimeout;
		[global::Android.Runtime.Register ("connectionTimeout")]
		public int ConnectionTimeout { get { return connectionTimeout; } set { connectionTimeout = value; } }

		/// <summary>
		/// Boolean switches read false unless they are set to true, so each one is off by default
		/// at this level.
		/// </summary>
		private bool deleteOldUnsentReportsOnApplicationStart;
		[global::Android.Runtime.Register ("deleteOldUnsentReportsOnApplicationStart")]
		public bool DeleteOldUnsentReportsOnApplicationStart { get { return deleteOldUnsentReportsOnApplicationStart; } set { deleteOldUnsentReportsOnApplicationStart = value; } }

		private bool deleteUnapprovedReportsOnApplicationStart;
		[global::Android.Runtime.Register ("deleteUnapprovedReportsOnApplicationStart")]
		public bool DeleteUnapprovedReportsOnApplicationStart { get { return deleteUnapprovedReportsOnApplicationStart; } set { deleteUnapprovedReportsOnApplicationStart = value; } }

		private bool disableSSLCertValidation;
		[global::Android.Runtime.Register ("disableSSLCertValidation")]
		public bool DisableSSLCertValidation { get { return disableSSLCertValidation; } set { disableSSLCertValidation = value; } }

		private int dropboxCollectionMinutes;
		[global::Android.Runtime.Register ("dropboxCollectionMinutes")]
		public int DropboxCollectionMinutes { get { return dropboxCollectionMinutes; } set { dropboxCollectionMinutes = value; } }

		/// <summary>
		/// The patterns in the exclude arrays are only stored here; no matching happens in this
		/// class, so an invalid pattern is not caught when the attribute is applied.
		/// </summary>
		private string[] excludeMatchingSettingsKeys;
		[global::Android.Runtime.Register ("excludeMatchingSettingsKeys")]
		public string[] ExcludeMatchingSettingsKeys { get { return excludeMatchingSettingsKeys; } set { excludeMatchingSettingsKeys = value; } }

		private string[] excludeMatchingSharedPreferencesKeys;
		[global::Android.Runtime.Register ("excludeMatchingSharedPreferencesKeys")]
		public string[] ExcludeMatchingSharedPreferencesKeys { get { return excludeMatchingSharedPreferencesKeys; } set { excludeMatchingSharedPreferencesKeys = value; } }

		private bool forceCloseDialogAfterToast;
		[global::Android.Runtime.Register ("forceCloseDialogAfterToast")]
		public bool ForceCloseDialogAfterToast { get { return forceCloseDialogAfterToast; } set { forceCloseDialogAfterToast = value; } }

		private string formKey;
		[global::Android.Runtime.Register ("formKey")]
		public string FormKey { get { return formKey; } set { formKey = value; } }

		private string formUri;
		[global::Android.Runtime.Register ("formUri")]
		public string FormUri { get { return formUri; } set { formUri = value; } }

		/// <summary>
		/// The login and the password are independent properties, and setting one neither requires
		/// nor sets the other.
		/// </summary>
		private string formUriBasicAuthLogin;
		[global::Android.Runtime.Register ("formUriBasicAuthLogin")]
		public string FormUriBasicAuthLogin { get { return formUriBasicAuthLogin; } set { formUriBasicAuthLogin = value; } }

		private string formUriBasicAuthPassword;
		[global::Android.Runtime.Register ("formUriBasicAuthPassword")]
		public string FormUriBasicAuthPassword { get { return formUriBasicAuthPassword; } set { formUriBasicAuthPassword = value; } }

		private string googleFormUrlFormat;
		[global::Android.Runtime.Register ("googleFormUrlFormat")]
		public string GoogleFormUrlFormat { get { return googleFormUrlFormat; } set { googleFormUrlFormat = value; } }

		private bool includeDropBoxSystemTags;
		[global::Android.Runtime.Register ("includeDropBoxSystemTags")]
		public bool IncludeDropBoxSystemTags { get { return includeDropBoxSystemTags; } set { includeDropBoxSystemTags = value; } }

		/// <summary>
		/// Arguments are kept as an array in the order given, and the attribute neither splits nor
		/// joins them.
		/// </summary>
		private string[] logcatArguments;
		[global::Android.Runtime.Register ("logcatArguments")]
		public string[] LogcatArguments { get { return logcatArguments; } set { logcatArguments = value; } }

		private bool logcatFilterByPid;
		[global::Android.Runtime.Register ("logcatFilterByPid")]
		public bool LogcatFilterByPid { get { return logcatFilterByPid; } set { logcatFilterByPid = value; } }

		private string mailTo;
		[global::Android.Runtime.Register ("mailTo")]
		public string MailTo { get { return mailTo; } set { mailTo = value; } }

		private int maxNumberOfRequestRetries;
		[global::Android.Runtime.Register ("maxNumberOfRequestRetries")]
		public int MaxNumberOfRequestRetries { get { return maxNumberOfRequestRetries; } set { maxNumberOfRequestRetries = value; } }

		/// <summary>
		/// The res-prefixed integers are stored as plain numbers, and nothing here checks that a
		/// value refers to an existing resource.
		/// </summary>
		private int resDialogCommentPrompt;
		[global::Android.Runtime.Register ("resDialogCommentPrompt")]
		public int ResDialogCommentPrompt { get { return resDialogCommentPrompt; } set { resDialogCommentPrompt = value; } }

		private int resDialogEmailPrompt;
		[global::Android.Runtime.Register ("resDialogEmailPrompt")]
		public int ResDialogEmailPrompt { get { return resDialogEmailPrompt; } set { resDialogEmailPrompt = value; } }

		private int resDialogIcon;
		[global::Android.Runtime.Register ("resDialogIcon")]
		public int ResDialogIcon { get { return resDialogIcon; } set { resDialogIcon = value; } }

		private int resDialogOkToast;
		[global::Android.Runtime.Register ("resDialogOkToast")]
		public int ResDialogOkToast { get { return resDialogOkToast; } set { resDialogOkToast = value; } }

		private int resDialogText;
		[global::Android.Runtime.Register ("resDialogText")]
		public int ResDialogText { get { return resDialogText; } set { resDialogText = value; } }

		private int resDialogTitle;
		[global::Android.Runtime.Register ("resDialogTitle")]
		public int ResDialogTitle { get { return resDialogTitle; } set { resDialogTitle = value; } }

		private int resNotifIcon;
		[global::Android.Runtime.Register ("resNotifIcon")]
		public int ResNotifIcon { get { return resNotifIcon; } set { resNotifIcon = value; } }

		private int resNotifText;
		[global::Android.Runtime.Register ("resNotifText")]
		public int ResNotifText { get { return resNotifText; } set { resNotifText = value; } }

		private int resNotifTickerText;
		[global::Android.Runtime.Register ("resNotifTickerText")]
		public int ResNotifTickerText { get { return resNotifTickerText; } set { resNotifTickerText = value; } }

		private int resNotifTitle;
		[global::Android.Runtime.Register ("resNotifTitle")]
		public int ResNotifTitle { get { return resNotifTitle; } set { resNotifTitle = value; } }

		private int resToastText;
		[global::Android.Runtime.Register ("resToastText")]
		public int ResToastText { get { return resToastText; } set { resToastText = value; } }

		private bool sendReportsInDevMode;
		[global::Android.Runtime.Register ("sendReportsInDevMode")]
		public bool SendReportsInDevMode { get { return sendReportsInDevMode; } set { sendReportsInDevMode = value; } }

		/// <summary>
		/// The mode is a bare int, so any number is accepted, not only the values of a particular
		/// set of constants.
		/// </summary>
		private int sharedPreferencesMode;
		[global::Android.Runtime.Register ("sharedPreferencesMode")]
		public int SharedPreferencesMode { get { return sharedPreferencesMode; } set { sharedPreferencesMode = value; } }

		private string sharedPreferencesName;
		[global::Android.Runtime.Register ("sharedPreferencesName")]
		public string SharedPreferencesName { get { return sharedPreferencesName; } set { sharedPreferencesName = value; } }

		/// <summary>
		/// Like the other members, this property has no side effects: reading it returns the
		/// managed field and never consults the Java annotation.
		/// </summary>
		private int socketTimeout;
		[global::Android.Runtime.Register ("socketTimeout")]
		public int SocketTimeout { get { return socketTimeout; } set { socketTimeout = value; } }
	}
}
