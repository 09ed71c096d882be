using System;
using Android.Runtime;

namespace Org.Slf4j {
	// Metadata.xml XPath interface reference: path="/api/package[@name='org.slf4j']/interface[@name='ILoggerFactory']"
	[Register ("org/slf4j/ILoggerFactory", "", "")]
	public interface ILoggerFactory : global::Android.Runtime.IJavaObject {
	}
}
