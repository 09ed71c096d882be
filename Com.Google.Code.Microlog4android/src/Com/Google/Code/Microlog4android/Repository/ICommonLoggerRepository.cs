using System;
using Android.Runtime;

namespace Com.Google.Code.Microlog4android.Repository {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.code.microlog4android.repository']/interface[@name='CommonLoggerRepository']"
	[Register ("com/google/code/microlog4android/repository/CommonLoggerRepository", "", "")]
	public interface ICommonLoggerRepository : global::Android.Runtime.IJavaObject {
	}
}
