using System;
using Android.Runtime;

namespace Com.Google.Code.Microlog4android.Appender {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.code.microlog4android.appender']/interface[@name='Appender']"
	[Register ("com/google/code/microlog4android/appender/Appender", "", "")]
	public interface IAppender : global::Android.Runtime.IJavaObject {
	}
}
