using Android.Runtime;

namespace Org.Acra.Jraf.Android.Util.Activitylifecyclecallbackscompat {
	// Metadata.xml XPath interface reference: path="/api/package[@name='org.acra.jraf.android.util.activitylifecyclecallbackscompat']/interface[@name='ActivityLifecycleCallbacksCompat']"
	[Register ("org/acra/jraf/android/util/activitylifecyclecallbackscompat/ActivityLifecycleCallbacksCompat", "", "Org.Acra.Jraf.Android.Util.Activitylifecyclecallbackscompat.IActivityLifecycleCallbacksCompatInvoker")]
	public interface IActivityLifecycleCallbacksCompat : global::Android.Runtime.IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.jraf.android.util.activitylifecyclecallbackscompat']/interface[@name='ActivityLifecycleCallbacksCompat']/method[@name='onActivityCreated' and count(parameter)=2 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='android.os.Bundle']]"
		[Register ("onActivityCreated", "(Landroid/app/Activity;Landroid/os/Bundle;)V", "GetOnActivityCreated_Landroid_app_Activity_Landroid_os_Bundle_Handler:Org.Acra.Jraf.Android.Util.Activitylifecyclecallbackscompat.IActivityLifecycleCallbacksCompatInvoker, Acra")]
		void OnActivityCreated (global::Android.App.Activity p0, global::Android.OS.Bundle p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.jraf.android.util.activitylifecyclecallbackscompat']/interface[@name='ActivityLifecycleCallbacksCompat']/method[@name='onActivityDestroyed' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Register ("onActivityDestroyed", "(Landroid/app/Activity;)V", "GetOnActivityDestroyed_Landroid_app_Activity_Handler:Org.Acra.Jraf.Android.Util.Activitylifecyclecallbackscompat.IActivityLifecycleCallbacksCompatInvoker, Acra")]
		void OnActivityDestroyed (global::Android.App.Activity p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.jraf.android.util.activitylifecyclecallbackscompat']/interface[@name='ActivityLifecycleCallbacksCompat']/method[@name='onActivityPaused' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Register ("onActivityPaused", "(Landroid/app/Activity;)V", "GetOnActivityPaused_Landroid_app_Activity_Handler:Org.Acra.Jraf.Android.Util.Activitylifecyclecallbackscompat.IActivityLifecycleCallbacksCompatInvoker, Acra")]
		void OnActivityPaused (global::Android.App.Activity p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.jraf.android.util.activitylifecyclecallbackscompat']/interface[@name='ActivityLifecycleCallbacksCompat']/method[@name='onActivityResumed' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Register ("onActivityResumed", "(Landroid/app/Activity;)V", "GetOnActivityResumed_Landroid_app_Activity_Handler:Org.Acra.Jraf.Android.Util.Activitylifecyclecallbackscompat.IActivityLifecycleCallbacksCompatInvoker, Acra")]
		void OnActivityResumed (global::Android.App.Activity p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.jraf.android.util.activitylifecyclecallbackscompat']/interface[@name='ActivityLifecycleCallbacksCompat']/method[@name='onActivitySaveInstanceState' and count(parameter)=2 and parameter[1][@type='android.app.Activity'] and parameter[2][@type='android.os.Bundle']]"
		[Register ("onActivitySaveInstanceState", "(Landroid/app/Activity;Landroid/os/Bundle;)V", "GetOnActivitySaveInstanceState_Landroid_app_Activity_Landroid_os_Bundle_Handler:Org.Acra.Jraf.Android.Util.Activitylifecyclecallbackscompat.IActivityLifecycleCallbacksCompatInvoker, Acra")]
		void OnActivitySaveInstanceState (global::Android.App.Activity p0, global::Android.OS.Bundle p1);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.jraf.android.util.activitylifecyclecallbackscompat']/interface[@name='ActivityLifecycleCallbacksCompat']/method[@name='onActivityStarted' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Register ("onActivityStarted", "(Landroid/app/Activity;)V", "GetOnActivityStarted_Landroid_app_Activity_Handler:Org.Acra.Jraf.Android.Util.Activitylifecyclecallbackscompat.IActivityLifecycleCallbacksCompatInvoker, Acra")]
		void OnActivityStarted (global::Android.App.Activity p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='org.acra.jraf.android.util.activitylifecyclecallbackscompat']/interface[@name='ActivityLifecycleCallbacksCompat']/method[@name='onActivityStopped' and count(parameter)=1 and parameter[1][@type='android.app.Activity']]"
		[Register ("onActivityStopped", "(Landroid/app/Activity;)V", "GetOnActivityStopped_Landroid_app_Activity_Handler:Org.Acra.Jraf.Android.Util.Activitylifecyclecallbackscompat.IActivityLifecycleCallbacksCompatInvoker, Acra")]
		void OnActivityStopped (global::Android.App.Activity p0);

	}
}
