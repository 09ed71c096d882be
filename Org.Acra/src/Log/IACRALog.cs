using System;
using Android.Runtime;

namespace Org.Acra.Log {
	// Metadata.xml XPath interface reference: path="/api/package[@name='org.acra.log']/interface[@name='ACRALog']"
	[Register ("org/acra/log/ACRALog", "", "Org.Acra.Log.IACRALogInvoker")]
	public interface IACRALog : global::Android.Runtime.IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.log']/interface[@name='ACRALog']/method[@name='d' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("d", "(Ljava/lang/String;Ljava/lang/String;)I", "GetD_Ljava_lang_String_Ljava_lang_String_Handler:Org.Acra.Log.IACRALogInvoker, Acra")]
		int D (string p0, string p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.log']/interface[@name='ACRALog']/method[@name='d' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.Throwable']]"
		[Register ("d", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)I", "GetD_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_Handler:Org.Acra.Log.IACRALogInvoker, Acra")]
		int D (string p0, string p1, global::Java.Lang.Throwable p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.log']/interface[@name='ACRALog']/method[@name='e' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("e", "(Ljava/lang/String;Ljava/lang/String;)I", "GetE_Ljava_lang_String_Ljava_lang_String_Handler:Org.Acra.Log.IACRALogInvoker, Acra")]
		int E (string p0, string p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.log']/interface[@name='ACRALog']/method[@name='e' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.Throwable']]"
		[Register ("e", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)I", "GetE_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_Handler:Org.Acra.Log.IACRALogInvoker, Acra")]
		int E (string p0, string p1, global::Java.Lang.Throwable p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.log']/interface[@name='ACRALog']/method[@name='getStackTraceString' and count(parameter)=1 and parameter[1][@type='java.lang.Throwable']]"
		[Register ("getStackTraceString", "(Ljava/lang/Throwable;)Ljava/lang/String;", "GetGetStackTraceString_Ljava_lang_Throwable_Handler:Org.Acra.Log.IACRALogInvoker, Acra")]
		string GetStackTraceString (global::Java.Lang.Throwable p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.log']/interface[@name='ACRALog']/method[@name='i' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("i", "(Ljava/lang/String;Ljava/lang/String;)I", "GetI_Ljava_lang_String_Ljava_lang_String_Handler:Org.Acra.Log.IACRALogInvoker, Acra")]
		int I (string p0, string p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.log']/interface[@name='ACRALog']/method[@name='i' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.Throwable']]"
		[Register ("i", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)I", "GetI_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_Handler:Org.Acra.Log.IACRALogInvoker, Acra")]
		int I (string p0, string p1, global::Java.Lang.Throwable p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.log']/interface[@name='ACRALog']/method[@name='v' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("v", "(Ljava/lang/String;Ljava/lang/String;)I", "GetV_Ljava_lang_String_Ljava_lang_String_Handler:Org.Acra.Log.IACRALogInvoker, Acra")]
		int V (string p0, string p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.log']/interface[@name='ACRALog']/method[@name='v' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.Throwable']]"
		[Register ("v", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)I", "GetV_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_Handler:Org.Acra.Log.IACRALogInvoker, Acra")]
		int V (string p0, string p1, global::Java.Lang.Throwable p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.log']/interface[@name='ACRALog']/method[@name='w' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[Register ("w", "(Ljava/lang/String;Ljava/lang/String;)I", "GetW_Ljava_lang_String_Ljava_lang_String_Handler:Org.Acra.Log.IACRALogInvoker, Acra")]
		int W (string p0, string p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.log']/interface[@name='ACRALog']/method[@name='w' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String'] and parameter[3][@type='java.lang.Throwable']]"
		[Register ("w", "(Ljava/lang/String;Ljava/lang/String;Ljava/lang/Throwable;)I", "GetW_Ljava_lang_String_Ljava_lang_String_Ljava_lang_Throwable_Handler:Org.Acra.Log.IACRALogInvoker, Acra")]
		int W (string p0, string p1, global::Java.Lang.Throwable p2);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.log']/interface[@name='ACRALog']/method[@name='w' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.Throwable']]"
		[Register ("w", "(Ljava/lang/String;Ljava/lang/Throwable;)I", "GetW_Ljava_lang_String_Ljava_lang_Throwable_Handler:Org.Acra.Log.IACRALogInvoker, Acra")]
		int W (string p0, global::Java.Lang.Throwable p1);

	}
}
