using System;
using Android.Runtime;

namespace Com.Google.Code.Microlog4android.Repository {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.google.code.microlog4android.repository']/interface[@name='LoggerRepository']"
	[Register ("com/google/code/microlog4android/repository/LoggerRepository", "", "")]
	public interface ILoggerRepository : global::Android.Runtime.IJavaObject {
	}
}
