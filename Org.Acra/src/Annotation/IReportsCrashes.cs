using System;
using Android.Runtime;

namespace Org.Acra.Annotation {
	// Metadata.xml XPath interface reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']"
	[Register ("org/acra/annotation/ReportsCrashes", "", "Org.Acra.Annotation.IReportsCrashesInvoker")]
	public interface IReportsCrashes : global::Java.Lang.Annotation.IAnnotation {

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='additionalDropBoxTags' and count(parameter)=0]"
		[Register ("additionalDropBoxTags", "()[Ljava/lang/String;", "GetAdditionalDropBoxTagsHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		string[] AdditionalDropBoxTags ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='additionalSharedPreferences' and count(parameter)=0]"
		[Register ("additionalSharedPreferences", "()[Ljava/lang/String;", "GetAdditionalSharedPreferencesHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		string[] AdditionalSharedPreferences ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='applicationLogFile' and count(parameter)=0]"
		[Register ("applicationLogFile", "()Ljava/lang/String;", "GetApplicationLogFileHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		string ApplicationLogFile ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='applicationLogFileLines' and count(parameter)=0]"
		[Register ("applicationLogFileLines", "()I", "GetApplicationLogFileLinesHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		int ApplicationLogFileLines ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='connectionTimeout' and count(parameter)=0]"
		[Register ("connectionTimeout", "()I", "GetConnectionTimeoutHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		int ConnectionTimeout ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='customReportContent' and count(parameter)=0]"
		[Register ("customReportContent", "()[Lorg/acra/ReportField;", "GetCustomReportContentHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		global::Org.Acra.ReportField[] CustomReportContent ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='deleteOldUnsentReportsOnApplicationStart' and count(parameter)=0]"
		[Register ("deleteOldUnsentReportsOnApplicationStart", "()Z", "GetDeleteOldUnsentReportsOnApplicationStartHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		bool DeleteOldUnsentReportsOnApplicationStart ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='deleteUnapprovedReportsOnApplicationStart' and count(parameter)=0]"
		[Register ("deleteUnapprovedReportsOnApplicationStart", "()Z", "GetDeleteUnapprovedReportsOnApplicationStartHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		bool DeleteUnapprovedReportsOnApplicationStart ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='disableSSLCertValidation' and count(parameter)=0]"
		[Register ("disableSSLCertValidation", "()Z", "GetDisableSSLCertValidationHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		bool DisableSSLCertValidation ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='dropboxCollectionMinutes' and count(parameter)=0]"
		[Register ("dropboxCollectionMinutes", "()I", "GetDropboxCollectionMinutesHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		int DropboxCollectionMinutes ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='excludeMatchingSettingsKeys' and count(parameter)=0]"
		[Register ("excludeMatchingSettingsKeys", "()[Ljava/lang/String;", "GetExcludeMatchingSettingsKeysHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		string[] ExcludeMatchingSettingsKeys ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='excludeMatchingSharedPreferencesKeys' and count(parameter)=0]"
		[Register ("excludeMatchingSharedPreferencesKeys", "()[Ljava/lang/String;", "GetExcludeMatchingSharedPreferencesKeysHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		string[] ExcludeMatchingSharedPreferencesKeys ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='forceCloseDialogAfterToast' and count(parameter)=0]"
		[Register ("forceCloseDialogAfterToast", "()Z", "GetForceCloseDialogAfterToastHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		bool ForceCloseDialogAfterToast ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='formKey' and count(parameter)=0]"
		[Register ("formKey", "()Ljava/lang/String;", "GetFormKeyHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		string FormKey ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='formUri' and count(parameter)=0]"
		[Register ("formUri", "()Ljava/lang/String;", "GetFormUriHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		string FormUri ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='formUriBasicAuthLogin' and count(parameter)=0]"
		[Register ("formUriBasicAuthLogin", "()Ljava/lang/String;", "GetFormUriBasicAuthLoginHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		string FormUriBasicAuthLogin ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='formUriBasicAuthPassword' and count(parameter)=0]"
		[Register ("formUriBasicAuthPassword", "()Ljava/lang/String;", "GetFormUriBasicAuthPasswordHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		string FormUriBasicAuthPassword ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='googleFormUrlFormat' and count(parameter)=0]"
		[Register ("googleFormUrlFormat", "()Ljava/lang/String;", "GetGoogleFormUrlFormatHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		string GoogleFormUrlFormat ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='httpMethod' and count(parameter)=0]"
		[Register ("httpMethod", "()Lorg/acra/sender/HttpSender$Method;", "GetHttpMethodHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		global::Org.Acra.Sender.HttpSender.Method HttpMethod ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='includeDropBoxSystemTags' and count(parameter)=0]"
		[Register ("includeDropBoxSystemTags", "()Z", "GetIncludeDropBoxSystemTagsHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		bool IncludeDropBoxSystemTags ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='logcatArguments' and count(parameter)=0]"
		[Register ("logcatArguments", "()[Ljava/lang/String;", "GetLogcatArgumentsHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		string[] LogcatArguments ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='logcatFilterByPid' and count(parameter)=0]"
		[Register ("logcatFilterByPid", "()Z", "GetLogcatFilterByPidHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		bool LogcatFilterByPid ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='mailTo' and count(parameter)=0]"
		[Register ("mailTo", "()Ljava/lang/String;", "GetMailToHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		string MailTo ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='maxNumberOfRequestRetries' and count(parameter)=0]"
		[Register ("maxNumberOfRequestRetries", "()I", "GetMaxNumberOfRequestRetriesHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		int MaxNumberOfRequestRetries ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='mode' and count(parameter)=0]"
		[Register ("mode", "()Lorg/acra/ReportingInteractionMode;", "GetModeHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		global::Org.Acra.ReportingInteractionMode Mode ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='reportType' and count(parameter)=0]"
		[Register ("reportType", "()Lorg/acra/sender/HttpSender$Type;", "GetReportTypeHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		global::Org.Acra.Sender.HttpSender.Type ReportType ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='resDialogCommentPrompt' and count(parameter)=0]"
		[Register ("resDialogCommentPrompt", "()I", "GetResDialogCommentPromptHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		int ResDialogCommentPrompt ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='resDialogEmailPrompt' and count(parameter)=0]"
		[Register ("resDialogEmailPrompt", "()I", "GetResDialogEmailPromptHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		int ResDialogEmailPrompt ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='resDialogIcon' and count(parameter)=0]"
		[Register ("resDialogIcon", "()I", "GetResDialogIconHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		int ResDialogIcon ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='resDialogOkToast' and count(parameter)=0]"
		[Register ("resDialogOkToast", "()I", "GetResDialogOkToastHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		int ResDialogOkToast ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='resDialogText' and count(parameter)=0]"
		[Register ("resDialogText", "()I", "GetResDialogTextHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		int ResDialogText ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='resDialogTitle' and count(parameter)=0]"
		[Register ("resDialogTitle", "()I", "GetResDialogTitleHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		int ResDialogTitle ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='resNotifIcon' and count(parameter)=0]"
		[Register ("resNotifIcon", "()I", "GetResNotifIconHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		int ResNotifIcon ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='resNotifText' and count(parameter)=0]"
		[Register ("resNotifText", "()I", "GetResNotifTextHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		int ResNotifText ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='resNotifTickerText' and count(parameter)=0]"
		[Register ("resNotifTickerText", "()I", "GetResNotifTickerTextHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		int ResNotifTickerText ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='resNotifTitle' and count(parameter)=0]"
		[Register ("resNotifTitle", "()I", "GetResNotifTitleHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		int ResNotifTitle ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='resToastText' and count(parameter)=0]"
		[Register ("resToastText", "()I", "GetResToastTextHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		int ResToastText ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='sendReportsInDevMode' and count(parameter)=0]"
		[Register ("sendReportsInDevMode", "()Z", "GetSendReportsInDevModeHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		bool SendReportsInDevMode ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='sharedPreferencesMode' and count(parameter)=0]"
		[Register ("sharedPreferencesMode", "()I", "GetSharedPreferencesModeHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		int SharedPreferencesMode ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='sharedPreferencesName' and count(parameter)=0]"
		[Register ("sharedPreferencesName", "()Ljava/lang/String;", "GetSharedPreferencesNameHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		string SharedPreferencesName ();

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.annotation']/interface[@name='ReportsCrashes']/method[@name='socketTimeout' and count(parameter)=0]"
		[Register ("socketTimeout", "()I", "GetSocketTimeoutHandler:Org.Acra.Annotation.IReportsCrashesInvoker, Acra")]
		int SocketTimeout ();

	}
}
