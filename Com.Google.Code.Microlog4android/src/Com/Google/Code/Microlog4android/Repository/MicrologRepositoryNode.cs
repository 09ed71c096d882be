/*
 * Exposes a Java repository-node class to .NET through JNI, with members for its logger, its
 * parent and its children. The constructors create the matching Java object and attach its handle
 * to the managed wrapper. Each property and method looks up its Java method ID once, caches it in
 * a static field, and then calls into Java. The n_ callbacks and their Get...Handler factories
 * carry calls the other way, from Java into managed overrides. They turn raw JNI pointers back
 * into wrappers. ThresholdType and ThresholdClass decide whether an outgoing call is virtual or
 * non-virtual.
 */
using System;
using System.Text;
using Android.Runtime;

namespace Com.Google.Code.Microlog4android.Repository
{
	/// <java-name>
	/// com/google/code/microlog4android/repository/MicrologRepositoryNode
	/// </java-name>
	[global::Android.Runtime.Register ("com/google/code/microlog4android/repository/MicrologRepositoryNode", DoNotGenerateAcw=true)]
	public class MicrologRepositoryNode : global::Com.Google.Code.Microlog4android.Repository.AbstractRepositoryNode {

		/// <summary>
		/// Cached global reference to the Java class, filled by FindClass the first time class_ref
		/// is read. It is declared new so that this class resolves its own Java class instead of
		/// reusing the base class's handle.
		/// </summary>
		internal static new IntPtr java_class_handle;
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/google/code/microlog4android/repository/MicrologRepositoryNode", ref java_class_handle);
			}
		}

		/// <summary>
		/// Used by every wrapper below. When the runtime type differs from ThresholdType, calls are
		/// made non-virtually against this Java class.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (MicrologRepositoryNode); }
		}

		/// <summary>
		/// Wraps a Java object that already exists. transfer says whether this wrapper takes over
		/// the incoming reference or only borrows it.
		/// </summary>
		protected MicrologRepositoryNode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Method ID of the Java (String, MicrologRepositoryNode) constructor, looked up on first
		/// use and reused afterwards.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.code.microlog4android.repository']/class[@name='MicrologRepositoryNode']/constructor[@name='MicrologRepositoryNode' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.google.code.microlog4android.repository.MicrologRepositoryNode']]"
		[Register (".ctor", "(Ljava/lang/String;Lcom/google/code/microlog4android/repository/MicrologRepositoryNode;)V", "")]
		public unsafe MicrologRepositoryNode (string p0, global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode p1)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero Handle means a Java peer is already attached. Going on would create a
			// second Java object for the same wrapper.
			if (Handle != IntPtr.Zero)
				return;

			// Local Java string for p0. It is deleted after creation on both paths, and only after
			// FinishCreateInstance, because the Java constructor still reads it.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// A managed subclass is created through its own type, so that the Java object is of
			// the subclass's Java type and its overrides reach managed code; the base constructor
			// ID would build a plain base instance.
			if (GetType () != typeof (MicrologRepositoryNode)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Lcom/google/code/microlog4android/repository/MicrologRepositoryNode;)V", new JValue (native_p0), new JValue (p1)),
						JniHandleOwnership.TransferLocalRef);
				// The handle is set between StartCreateInstance and FinishCreateInstance. Any
				// callbacks the Java constructor makes can therefore already find this managed
				// object.
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;Lcom/google/code/microlog4android/repository/MicrologRepositoryNode;)V", new JValue (native_p0), new JValue (p1));
				// Releases only the temporary string reference. The new object itself now belongs
				// to this wrapper through TransferLocalRef.
				JNIEnv.DeleteLocalRef (native_p0);
				return;
			}
			// Exact-type path: the constructor is found once by GetMethodID on class_ref and
			// cached for later instances.
			if (id_ctor_Ljava_lang_String_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Lcom/google/code/microlog4android/repository/MicrologRepositoryNode;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_, new JValue (native_p0), new JValue (p1)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_, new JValue (native_p0), new JValue (p1));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Cached method ID of the three-argument (String, Logger, MicrologRepositoryNode) Java
		/// constructor.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_Lcom_google_code_microlog4android_Logger_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.code.microlog4android.repository']/class[@name='MicrologRepositoryNode']/constructor[@name='MicrologRepositoryNode' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.google.code.microlog4android.Logger'] and parameter[3][@type='com.google.code.microlog4android.repository.MicrologRepositoryNode']]"
		[Register (".ctor", "(Ljava/lang/String;Lcom/google/code/microlog4android/Logger;Lcom/google/code/microlog4android/repository/MicrologRepositoryNode;)V", "")]
		public unsafe MicrologRepositoryNode (string p0, global::Com.Google.Code.Microlog4android.Logger p1, global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode p2)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same single-peer guard as in the two-argument constructor.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The subclass path again, here passing the name, the Logger and the parent node as
			// three JValues in the order of the signature.
			if (GetType () != typeof (MicrologRepositoryNode)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Lcom/google/code/microlog4android/Logger;Lcom/google/code/microlog4android/repository/MicrologRepositoryNode;)V", new JValue (native_p0), new JValue (p1), new JValue (p2)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;Lcom/google/code/microlog4android/Logger;Lcom/google/code/microlog4android/repository/MicrologRepositoryNode;)V", new JValue (native_p0), new JValue (p1), new JValue (p2));
				// The string reference is freed on this early-return path too, so neither branch
				// leaks it.
				JNIEnv.DeleteLocalRef (native_p0);
				return;
			}
			if (id_ctor_Ljava_lang_String_Lcom_google_code_microlog4android_Logger_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_Lcom_google_code_microlog4android_Logger_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Lcom/google/code/microlog4android/Logger;Lcom/google/code/microlog4android/repository/MicrologRepositoryNode;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Lcom_google_code_microlog4android_Logger_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_, new JValue (native_p0), new JValue (p1), new JValue (p2)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_Lcom_google_code_microlog4android_Logger_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_, new JValue (native_p0), new JValue (p1), new JValue (p2));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Cached method ID of the (String, Logger) Java constructor.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_Lcom_google_code_microlog4android_Logger_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.google.code.microlog4android.repository']/class[@name='MicrologRepositoryNode']/constructor[@name='MicrologRepositoryNode' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='com.google.code.microlog4android.Logger']]"
		[Register (".ctor", "(Ljava/lang/String;Lcom/google/code/microlog4android/Logger;)V", "")]
		public unsafe MicrologRepositoryNode (string p0, global::Com.Google.Code.Microlog4android.Logger p1)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = JNIEnv.NewString (p0);
			// The subclass path works as in the other constructors, with only the name and the
			// Logger passed on.
			if (GetType () != typeof (MicrologRepositoryNode)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Lcom/google/code/microlog4android/Logger;)V", new JValue (native_p0), new JValue (p1)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;Lcom/google/code/microlog4android/Logger;)V", new JValue (native_p0), new JValue (p1));
				JNIEnv.DeleteLocalRef (native_p0);
				return;
			}
			if (id_ctor_Ljava_lang_String_Lcom_google_code_microlog4android_Logger_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_Lcom_google_code_microlog4android_Logger_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Lcom/google/code/microlog4android/Logger;)V");
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Lcom_google_code_microlog4android_Logger_, new JValue (native_p0), new JValue (p1)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_Lcom_google_code_microlog4android_Logger_, new JValue (native_p0), new JValue (p1));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Delegate for Java-to-managed calls of getLogger, created once and kept in this static
		/// field so it stays alive.
		/// </summary>
		static Delegate cb_getLogger;
#pragma warning disable 0169
		/// <summary>
		/// The Register attribute on Logger names this method as the source of the native callback.
		/// </summary>
		static Delegate GetGetLoggerHandler ()
		{
			if (cb_getLogger == null)
				cb_getLogger = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLogger);
			return cb_getLogger;
		}

		/// <summary>
		/// Entry point used when Java calls getLogger on an object backed by a managed subclass.
		/// The incoming this reference is borrowed, not owned. The result goes back to Java as a
		/// new local reference.
		/// </summary>
		static IntPtr n_GetLogger (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode __this = global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Logger);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID of Java getLogger.
		/// </summary>
		static IntPtr id_getLogger;
		public unsafe virtual global::Com.Google.Code.Microlog4android.Logger Logger {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.code.microlog4android.repository']/class[@name='MicrologRepositoryNode']/method[@name='getLogger' and count(parameter)=0]"
			[Register ("getLogger", "()Lcom/google/code/microlog4android/Logger;", "GetGetLoggerHandler")]
			get {
				if (id_getLogger == IntPtr.Zero)
					id_getLogger = JNIEnv.GetMethodID (class_ref, "getLogger", "()Lcom/google/code/microlog4android/Logger;");
				// For the exact type, a normal virtual call is made. For a subclass, a virtual
				// call would reach the Java override, which calls back into the managed override
				// and would recurse if that override reads base.Logger. The non-virtual call runs
				// this class's Java getLogger instead.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Logger> (JNIEnv.CallObjectMethod  (Handle, id_getLogger), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Logger> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getLogger), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Cached delegate for Java-to-managed getParent calls.
		/// </summary>
		static Delegate cb_getParent;
#pragma warning disable 0169
		static Delegate GetGetParentHandler ()
		{
			if (cb_getParent == null)
				cb_getParent = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetParent);
			return cb_getParent;
		}

		/// <summary>
		/// Java-side getParent for a managed subclass lands here. It returns the managed Parent as
		/// a fresh local reference.
		/// </summary>
		static IntPtr n_GetParent (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode __this = global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Parent);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for Java-to-managed setParent calls.
		/// </summary>
		static Delegate cb_setParent_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_;
#pragma warning disable 0169
		static Delegate GetSetParent_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_Handler ()
		{
			if (cb_setParent_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_ == null)
				cb_setParent_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetParent_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_);
			return cb_setParent_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_;
		}

		/// <summary>
		/// Both the this reference and the argument come from JNI and are only borrowed
		/// (DoNotTransfer), so the wrapper does not release them.
		/// </summary>
		static void n_SetParent_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode __this = global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.Parent = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// The getter and the setter keep separate cached method IDs, because getParent and
		/// setParent are different Java methods.
		/// </summary>
		static IntPtr id_getParent;
		static IntPtr id_setParent_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_;
		public unsafe virtual global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode Parent {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.code.microlog4android.repository']/class[@name='MicrologRepositoryNode']/method[@name='getParent' and count(parameter)=0]"
			[Register ("getParent", "()Lcom/google/code/microlog4android/repository/MicrologRepositoryNode;", "GetGetParentHandler")]
			get {
				if (id_getParent == IntPtr.Zero)
					id_getParent = JNIEnv.GetMethodID (class_ref, "getParent", "()Lcom/google/code/microlog4android/repository/MicrologRepositoryNode;");
				// The same virtual and non-virtual split as in Logger. The returned local
				// reference is owned by GetObject through TransferLocalRef.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode> (JNIEnv.CallObjectMethod  (Handle, id_getParent), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getParent), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='com.google.code.microlog4android.repository']/class[@name='MicrologRepositoryNode']/method[@name='setParent' and count(parameter)=1 and parameter[1][@type='com.google.code.microlog4android.repository.MicrologRepositoryNode']]"
			[Register ("setParent", "(Lcom/google/code/microlog4android/repository/MicrologRepositoryNode;)V", "GetSetParent_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_Handler")]
			set {
				if (id_setParent_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_ == IntPtr.Zero)
					id_setParent_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_ = JNIEnv.GetMethodID (class_ref, "setParent", "(Lcom/google/code/microlog4android/repository/MicrologRepositoryNode;)V");
				// The setter passes value straight as a JValue. It uses the same dispatch rule, so
				// a managed override of the setter that calls base does not loop.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setParent_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_, new JValue (value));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setParent_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_, new JValue (value));
			}
		}

		/// <summary>
		/// Cached delegate for Java-to-managed addChild calls.
		/// </summary>
		static Delegate cb_addChild_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_;
#pragma warning disable 0169
		static Delegate GetAddChild_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_Handler ()
		{
			if (cb_addChild_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_ == null)
				cb_addChild_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddChild_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_);
			return cb_addChild_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_;
		}

		/// <summary>
		/// Routes a Java addChild call on a managed-backed object to the managed AddChild override.
		/// Both node references are borrowed.
		/// </summary>
		static void n_AddChild_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode __this = global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode p0 = global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.AddChild (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID of Java addChild.
		/// </summary>
		static IntPtr id_addChild_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.code.microlog4android.repository']/class[@name='MicrologRepositoryNode']/method[@name='addChild' and count(parameter)=1 and parameter[1][@type='com.google.code.microlog4android.repository.MicrologRepositoryNode']]"
		[Register ("addChild", "(Lcom/google/code/microlog4android/repository/MicrologRepositoryNode;)V", "GetAddChild_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_Handler")]
		public unsafe virtual void AddChild (global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode p0)
		{
			if (id_addChild_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_ == IntPtr.Zero)
				id_addChild_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_ = JNIEnv.GetMethodID (class_ref, "addChild", "(Lcom/google/code/microlog4android/repository/MicrologRepositoryNode;)V");
			// The same dispatch rule: virtual for the exact type, non-virtual against
			// ThresholdClass for subclasses.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_addChild_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_addChild_Lcom_google_code_microlog4android_repository_MicrologRepositoryNode_, new JValue (p0));
		}

		/// <summary>
		/// Cached delegate for Java-to-managed getChildNode calls.
		/// </summary>
		static Delegate cb_getChildNode_Ljava_lang_String_;
#pragma warning disable 0169
		static Delegate GetGetChildNode_Ljava_lang_String_Handler ()
		{
			if (cb_getChildNode_Ljava_lang_String_ == null)
				cb_getChildNode_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr, IntPtr>) n_GetChildNode_Ljava_lang_String_);
			return cb_getChildNode_Ljava_lang_String_;
		}

		/// <summary>
		/// Turns the Java name into a managed string without taking over the reference. It then
		/// returns the managed result as a new local reference.
		/// </summary>
		static IntPtr n_GetChildNode_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode __this = global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetChildNode (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID of Java getChildNode.
		/// </summary>
		static IntPtr id_getChildNode_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.code.microlog4android.repository']/class[@name='MicrologRepositoryNode']/method[@name='getChildNode' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getChildNode", "(Ljava/lang/String;)Lcom/google/code/microlog4android/repository/MicrologRepositoryNode;", "GetGetChildNode_Ljava_lang_String_Handler")]
		public unsafe virtual global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode GetChildNode (string p0)
		{
			if (id_getChildNode_Ljava_lang_String_ == IntPtr.Zero)
				id_getChildNode_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getChildNode", "(Ljava/lang/String;)Lcom/google/code/microlog4android/repository/MicrologRepositoryNode;");
			// A local reference to a Java string is made for the lookup name. It must be released
			// once the call returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode __ret;
			// The result is wrapped through TransferLocalRef before the string is freed. The
			// wrapper owns the returned reference, and only the argument string remains to
			// release.
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode> (JNIEnv.CallObjectMethod  (Handle, id_getChildNode_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode> (JNIEnv.CallNonvirtualObjectMethod  (Handle, ThresholdClass, id_getChildNode_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			// Deletes the argument string after either branch. Without this, every lookup would
			// leave one local reference behind.
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Cached delegate for Java-to-managed resetLogger calls.
		/// </summary>
		static Delegate cb_resetLogger;
#pragma warning disable 0169
		static Delegate GetResetLoggerHandler ()
		{
			if (cb_resetLogger == null)
				cb_resetLogger = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_ResetLogger);
			return cb_resetLogger;
		}

		/// <summary>
		/// Routes a Java resetLogger call to the managed ResetLogger override, borrowing the this
		/// reference.
		/// </summary>
		static void n_ResetLogger (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode __this = global::Java.Lang.Object.GetObject<global::Com.Google.Code.Microlog4android.Repository.MicrologRepositoryNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ResetLogger ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached method ID of Java resetLogger.
		/// </summary>
		static IntPtr id_resetLogger;
		// Metadata.xml XPath method reference: path="/api/package[@name='com.google.code.microlog4android.repository']/class[@name='MicrologRepositoryNode']/method[@name='resetLogger' and count(parameter)=0]"
		[Register ("resetLogger", "()V", "GetResetLoggerHandler")]
		public unsafe virtual void ResetLogger ()
		{
			if (id_resetLogger == IntPtr.Zero)
				id_resetLogger = JNIEnv.GetMethodID (class_ref, "resetLogger", "()V");
			// The same dispatch rule as the other wrappers. The call takes no arguments, so there
			// are no local references to clean up.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_resetLogger);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_resetLogger);
		}

	}
}
