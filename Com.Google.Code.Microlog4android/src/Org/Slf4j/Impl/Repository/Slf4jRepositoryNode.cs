/*
 * Exposes a Java repository-node class to managed code through JNI, so C# can create nodes, read a
 * node's logger and parent, set the parent, attach children, look up a child by a string and reset
 * the logger. Each member resolves the Java class reference and its method id on first use, keeps
 * them in static fields, then invokes the Java method on the object's Handle and wraps any
 * returned reference as a managed peer. Calls are virtual when the instance is exactly this type,
 * and nonvirtual against this class when it is a managed subclass. In the other direction, each
 * overridable member has a static handler factory and an n_ callback that the runtime finds by the
 * name given in its Register attribute, so Java can reach a managed override.
 */
using System;
using Android.Runtime;

namespace Org.Slf4j.Impl.Repository {


	// Metadata.xml XPath class reference: path="/api/package[@name='org.slf4j.impl.repository']/class[@name='Slf4jRepositoryNode']"
	[global::Android.Runtime.Register ("org/slf4j/impl/repository/Slf4jRepositoryNode", DoNotGenerateAcw=true)]
	public class Slf4jRepositoryNode : global::Com.Google.Code.Microlog4android.Repository.AbstractRepositoryNode {
		/// <summary>
		/// Java class handle for this type, filled by FindClass on the first read of class_ref; the
		/// new modifier hides the base class's field so this type keeps its own handle.
		/// </summary>
		internal static new IntPtr java_class_handle;
		/// <summary>
		/// Every method-id lookup and every nonvirtual call in this type goes through this
		/// property, which passes the cached handle by reference so the lookup result is stored for
		/// later reads.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("org/slf4j/impl/repository/Slf4jRepositoryNode", ref java_class_handle);
			}
		}

		/// <summary>
		/// Passed as the class argument of each nonvirtual call below, so those calls run this Java
		/// class's implementation rather than whatever the object's runtime class defines.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		/// <summary>
		/// Compared with GetType() in every member: equal means a plain instance of this binding
		/// and a normal virtual call, while any managed subclass differs and takes the nonvirtual
		/// path.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return typeof (Slf4jRepositoryNode); }
		}

		/// <summary>
		/// Wraps an existing Java reference instead of creating a new Java object; transfer tells
		/// the base class how to treat the reference it is given.
		/// </summary>
		protected Slf4jRepositoryNode (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Method id of the Java constructor taking a string and a parent node, resolved on the
		/// first direct construction and reused afterwards.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.slf4j.impl.repository']/class[@name='Slf4jRepositoryNode']/constructor[@name='Slf4jRepositoryNode' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.slf4j.impl.repository.Slf4jRepositoryNode']]"
		[Register (".ctor", "(Ljava/lang/String;Lorg/slf4j/impl/repository/Slf4jRepositoryNode;)V", "")]
		public unsafe Slf4jRepositoryNode (string p0, global::Org.Slf4j.Impl.Repository.Slf4jRepositoryNode p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// The base call leaves Handle at zero for normal construction; a non-zero Handle means
			// the Java object already exists and this managed peer is only being bound to it, so
			// creating a second Java instance must be skipped.
			if (Handle != IntPtr.Zero)
				return;

			// Converts the managed string into a JNI local reference, which is released on both
			// exit paths below once the Java constructor has run.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			// For a managed subclass the Java object must be of the subclass's own Java type so
			// its overrides are reachable from Java, so creation goes by runtime type and
			// signature instead of by the cached constructor id.
			if (GetType () != typeof (Slf4jRepositoryNode)) {
				// Allocation and the constructor call are split into Start and Finish, and
				// SetHandle runs between them, so the managed peer already owns the new object
				// (taking over the local reference) before the Java constructor executes.
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Lorg/slf4j/impl/repository/Slf4jRepositoryNode;)V", new JValue (native_p0), new JValue (p1)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;Lorg/slf4j/impl/repository/Slf4jRepositoryNode;)V", new JValue (native_p0), new JValue (p1));
				// The string reference is only needed during the constructor call; deleting it
				// here keeps each construction from leaving a local reference behind.
				JNIEnv.DeleteLocalRef (native_p0);
				return;
			}

			// Looked up once; every later direct construction with this signature reuses the
			// stored id.
			if (id_ctor_Ljava_lang_String_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Lorg/slf4j/impl/repository/Slf4jRepositoryNode;)V");

			// Same Start, SetHandle, Finish order as the subclass branch, but against this exact
			// class and its cached constructor id.
			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_, new JValue (native_p0), new JValue (p1)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_, new JValue (native_p0), new JValue (p1));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Id of the three-argument Java constructor (string, logger adapter, parent node), cached
		/// the same way as the others.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_Lorg_slf4j_impl_MicrologLoggerAdapter_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.slf4j.impl.repository']/class[@name='Slf4jRepositoryNode']/constructor[@name='Slf4jRepositoryNode' and count(parameter)=3 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.slf4j.impl.MicrologLoggerAdapter'] and parameter[3][@type='org.slf4j.impl.repository.Slf4jRepositoryNode']]"
		[Register (".ctor", "(Ljava/lang/String;Lorg/slf4j/impl/MicrologLoggerAdapter;Lorg/slf4j/impl/repository/Slf4jRepositoryNode;)V", "")]
		public unsafe Slf4jRepositoryNode (string p0, global::Org.Slf4j.Impl.MicrologLoggerAdapter p1, global::Org.Slf4j.Impl.Repository.Slf4jRepositoryNode p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Same early return as the two-argument constructor when this peer is already bound to
			// a Java object.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = JNIEnv.NewString (p0);
			// Only p0 needs converting here; p1 and p2 are managed peers, and JValue passes along
			// their existing Java handles.
			if (GetType () != typeof (Slf4jRepositoryNode)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Lorg/slf4j/impl/MicrologLoggerAdapter;Lorg/slf4j/impl/repository/Slf4jRepositoryNode;)V", new JValue (native_p0), new JValue (p1), new JValue (p2)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;Lorg/slf4j/impl/MicrologLoggerAdapter;Lorg/slf4j/impl/repository/Slf4jRepositoryNode;)V", new JValue (native_p0), new JValue (p1), new JValue (p2));
				JNIEnv.DeleteLocalRef (native_p0);
				return;
			}

			if (id_ctor_Ljava_lang_String_Lorg_slf4j_impl_MicrologLoggerAdapter_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_Lorg_slf4j_impl_MicrologLoggerAdapter_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Lorg/slf4j/impl/MicrologLoggerAdapter;Lorg/slf4j/impl/repository/Slf4jRepositoryNode;)V");

			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Lorg_slf4j_impl_MicrologLoggerAdapter_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_, new JValue (native_p0), new JValue (p1), new JValue (p2)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_Lorg_slf4j_impl_MicrologLoggerAdapter_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_, new JValue (native_p0), new JValue (p1), new JValue (p2));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Id of the Java constructor taking a string and a logger adapter, without a parent
		/// argument.
		/// </summary>
		static IntPtr id_ctor_Ljava_lang_String_Lorg_slf4j_impl_MicrologLoggerAdapter_;
		// Metadata.xml XPath constructor reference: path="/api/package[@name='org.slf4j.impl.repository']/class[@name='Slf4jRepositoryNode']/constructor[@name='Slf4jRepositoryNode' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='org.slf4j.impl.MicrologLoggerAdapter']]"
		[Register (".ctor", "(Ljava/lang/String;Lorg/slf4j/impl/MicrologLoggerAdapter;)V", "")]
		public unsafe Slf4jRepositoryNode (string p0, global::Org.Slf4j.Impl.MicrologLoggerAdapter p1) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Follows the same steps as the other public constructors: skip if already bound,
			// create the string, choose subclass or direct creation, then free the string.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = JNIEnv.NewString (p0);
			if (GetType () != typeof (Slf4jRepositoryNode)) {
				SetHandle (
						JNIEnv.StartCreateInstance (GetType (), "(Ljava/lang/String;Lorg/slf4j/impl/MicrologLoggerAdapter;)V", new JValue (native_p0), new JValue (p1)),
						JniHandleOwnership.TransferLocalRef);
				JNIEnv.FinishCreateInstance (Handle, "(Ljava/lang/String;Lorg/slf4j/impl/MicrologLoggerAdapter;)V", new JValue (native_p0), new JValue (p1));
				JNIEnv.DeleteLocalRef (native_p0);
				return;
			}

			if (id_ctor_Ljava_lang_String_Lorg_slf4j_impl_MicrologLoggerAdapter_ == IntPtr.Zero)
				id_ctor_Ljava_lang_String_Lorg_slf4j_impl_MicrologLoggerAdapter_ = JNIEnv.GetMethodID (class_ref, "<init>", "(Ljava/lang/String;Lorg/slf4j/impl/MicrologLoggerAdapter;)V");

			SetHandle (
					JNIEnv.StartCreateInstance (class_ref, id_ctor_Ljava_lang_String_Lorg_slf4j_impl_MicrologLoggerAdapter_, new JValue (native_p0), new JValue (p1)),
					JniHandleOwnership.TransferLocalRef);
			JNIEnv.FinishCreateInstance (Handle, class_ref, id_ctor_Ljava_lang_String_Lorg_slf4j_impl_MicrologLoggerAdapter_, new JValue (native_p0), new JValue (p1));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Delegate for the getLogger callback, built once by the factory below and then returned
		/// on every request.
		/// </summary>
		static Delegate cb_getLogger;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute on Logger; the runtime looks it up by that name when a
		/// managed subclass overrides the property.
		/// </summary>
		static Delegate GetGetLoggerHandler ()
		{
			if (cb_getLogger == null)
				cb_getLogger = JNINativeWrapper.CreateDelegate ((Func<IntPtr, IntPtr, IntPtr>) n_GetLogger);
			return cb_getLogger;
		}

		/// <summary>
		/// Java calls this for getLogger on a managed subclass instance: it finds the managed peer
		/// for native__this, reads the managed Logger, which may be overridden, and hands back a
		/// new local reference for Java to own.
		/// </summary>
		static IntPtr n_GetLogger (IntPtr jnienv, IntPtr native__this)
		{
			// DoNotTransfer because the this-reference belongs to the calling Java frame and must
			// not be released by the wrapper.
			Org.Slf4j.Impl.Repository.Slf4jRepositoryNode __this = global::Java.Lang.Object.GetObject<Org.Slf4j.Impl.Repository.Slf4jRepositoryNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Logger);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method id of getLogger, resolved on the first read of Logger.
		/// </summary>
		static IntPtr id_getLogger;
		public virtual unsafe global::Org.Slf4j.Impl.MicrologLoggerAdapter Logger {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.slf4j.impl.repository']/class[@name='Slf4jRepositoryNode']/method[@name='getLogger' and count(parameter)=0]"
			[Register ("getLogger", "()Lorg/slf4j/impl/MicrologLoggerAdapter;", "GetGetLoggerHandler")]
			get {
				if (id_getLogger == IntPtr.Zero)
					id_getLogger = JNIEnv.GetMethodID (class_ref, "getLogger", "()Lorg/slf4j/impl/MicrologLoggerAdapter;");
				// A subclass uses a nonvirtual call pinned to this class because a virtual one
				// would reach the subclass's Java override, which calls back into the managed
				// override, so base.Logger called from that override would recurse.
				// TransferLocalRef lets the returned wrapper take over releasing the call's local
				// reference.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Org.Slf4j.Impl.MicrologLoggerAdapter> (JNIEnv.CallObjectMethod (Handle, id_getLogger), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Org.Slf4j.Impl.MicrologLoggerAdapter> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_getLogger), JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Delegate for the getParent callback, created lazily by the factory below.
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
		/// Callback for getParent on a managed subclass: reads the managed Parent and converts the
		/// result to a local reference that Java takes over.
		/// </summary>
		static IntPtr n_GetParent (IntPtr jnienv, IntPtr native__this)
		{
			Org.Slf4j.Impl.Repository.Slf4jRepositoryNode __this = global::Java.Lang.Object.GetObject<Org.Slf4j.Impl.Repository.Slf4jRepositoryNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.Parent);
		}
#pragma warning restore 0169

		/// <summary>
		/// Delegate for the setParent callback; the factory wraps n_SetParent as an Action taking
		/// the environment, this and the argument.
		/// </summary>
		static Delegate cb_setParent_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_;
#pragma warning disable 0169
		static Delegate GetSetParent_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_Handler ()
		{
			if (cb_setParent_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_ == null)
				cb_setParent_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_SetParent_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_);
			return cb_setParent_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_;
		}

		/// <summary>
		/// Java calls this for setParent on a managed subclass instance and expects no return
		/// value.
		/// </summary>
		static void n_SetParent_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Org.Slf4j.Impl.Repository.Slf4jRepositoryNode __this = global::Java.Lang.Object.GetObject<Org.Slf4j.Impl.Repository.Slf4jRepositoryNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The argument is borrowed with DoNotTransfer, as Java still owns that reference for
			// the duration of the callback.
			Org.Slf4j.Impl.Repository.Slf4jRepositoryNode p0 = global::Java.Lang.Object.GetObject<Org.Slf4j.Impl.Repository.Slf4jRepositoryNode> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Goes through the managed setter, so a subclass override of Parent receives the
			// value.
			__this.Parent = p0;
		}
#pragma warning restore 0169

		/// <summary>
		/// The getter and setter keep separate ids, each resolved on the first use of its own
		/// accessor.
		/// </summary>
		static IntPtr id_getParent;
		static IntPtr id_setParent_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_;
		public virtual unsafe global::Org.Slf4j.Impl.Repository.Slf4jRepositoryNode Parent {
			// Metadata.xml XPath method reference: path="/api/package[@name='org.slf4j.impl.repository']/class[@name='Slf4jRepositoryNode']/method[@name='getParent' and count(parameter)=0]"
			[Register ("getParent", "()Lorg/slf4j/impl/repository/Slf4jRepositoryNode;", "GetGetParentHandler")]
			get {
				if (id_getParent == IntPtr.Zero)
					id_getParent = JNIEnv.GetMethodID (class_ref, "getParent", "()Lorg/slf4j/impl/repository/Slf4jRepositoryNode;");
				// Same virtual or nonvirtual choice as Logger, for the same reason; the result is
				// wrapped with TransferLocalRef.
				if (GetType () == ThresholdType)
					return global::Java.Lang.Object.GetObject<global::Org.Slf4j.Impl.Repository.Slf4jRepositoryNode> (JNIEnv.CallObjectMethod (Handle, id_getParent), JniHandleOwnership.TransferLocalRef);
				else
					return global::Java.Lang.Object.GetObject<global::Org.Slf4j.Impl.Repository.Slf4jRepositoryNode> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_getParent), JniHandleOwnership.TransferLocalRef);
			}
			// Metadata.xml XPath method reference: path="/api/package[@name='org.slf4j.impl.repository']/class[@name='Slf4jRepositoryNode']/method[@name='setParent' and count(parameter)=1 and parameter[1][@type='org.slf4j.impl.repository.Slf4jRepositoryNode']]"
			[Register ("setParent", "(Lorg/slf4j/impl/repository/Slf4jRepositoryNode;)V", "GetSetParent_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_Handler")]
			set {
				if (id_setParent_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_ == IntPtr.Zero)
					id_setParent_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_ = JNIEnv.GetMethodID (class_ref, "setParent", "(Lorg/slf4j/impl/repository/Slf4jRepositoryNode;)V");
				// The new parent is passed through JValue as its Java handle; the nonvirtual
				// branch keeps a base call from a subclass override from looping back into managed
				// code.
				if (GetType () == ThresholdType)
					JNIEnv.CallVoidMethod  (Handle, id_setParent_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_, new JValue (value));
				else
					JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_setParent_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_, new JValue (value));
			}
		}

		/// <summary>
		/// Delegate for the addChild callback, created once and reused.
		/// </summary>
		static Delegate cb_addChild_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_;
#pragma warning disable 0169
		static Delegate GetAddChild_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_Handler ()
		{
			if (cb_addChild_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_ == null)
				cb_addChild_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_AddChild_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_);
			return cb_addChild_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_;
		}

		/// <summary>
		/// Callback for addChild on a managed subclass; both the node and the child are borrowed
		/// references.
		/// </summary>
		static void n_AddChild_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Org.Slf4j.Impl.Repository.Slf4jRepositoryNode __this = global::Java.Lang.Object.GetObject<Org.Slf4j.Impl.Repository.Slf4jRepositoryNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			Org.Slf4j.Impl.Repository.Slf4jRepositoryNode p0 = global::Java.Lang.Object.GetObject<Org.Slf4j.Impl.Repository.Slf4jRepositoryNode> (native_p0, JniHandleOwnership.DoNotTransfer);
			// Dispatches to the managed AddChild, so a subclass override handles children added
			// from the Java side.
			__this.AddChild (p0);
		}
#pragma warning restore 0169

		/// <summary>
		/// Method id of addChild, resolved on its first call.
		/// </summary>
		static IntPtr id_addChild_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.slf4j.impl.repository']/class[@name='Slf4jRepositoryNode']/method[@name='addChild' and count(parameter)=1 and parameter[1][@type='org.slf4j.impl.repository.Slf4jRepositoryNode']]"
		[Register ("addChild", "(Lorg/slf4j/impl/repository/Slf4jRepositoryNode;)V", "GetAddChild_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_Handler")]
		public virtual unsafe void AddChild (global::Org.Slf4j.Impl.Repository.Slf4jRepositoryNode p0)
		{
			if (id_addChild_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_ == IntPtr.Zero)
				id_addChild_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_ = JNIEnv.GetMethodID (class_ref, "addChild", "(Lorg/slf4j/impl/repository/Slf4jRepositoryNode;)V");
			// Exact type calls virtually; a subclass calls this class's Java implementation
			// directly so a base call from an override does not recurse.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_addChild_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_, new JValue (p0));
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_addChild_Lorg_slf4j_impl_repository_Slf4jRepositoryNode_, new JValue (p0));
		}

		/// <summary>
		/// Delegate for the getChildNode callback, created once and reused.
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
		/// Callback for getChildNode on a managed subclass: converts the Java string argument, runs
		/// the managed lookup and returns the node as a local reference.
		/// </summary>
		static IntPtr n_GetChildNode_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			Org.Slf4j.Impl.Repository.Slf4jRepositoryNode __this = global::Java.Lang.Object.GetObject<Org.Slf4j.Impl.Repository.Slf4jRepositoryNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Copies the Java string into a managed string; the reference stays owned by Java.
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			IntPtr __ret = JNIEnv.ToLocalJniHandle (__this.GetChildNode (p0));
			return __ret;
		}
#pragma warning restore 0169

		/// <summary>
		/// Method id of getChildNode, resolved on its first call.
		/// </summary>
		static IntPtr id_getChildNode_Ljava_lang_String_;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.slf4j.impl.repository']/class[@name='Slf4jRepositoryNode']/method[@name='getChildNode' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("getChildNode", "(Ljava/lang/String;)Lorg/slf4j/impl/repository/Slf4jRepositoryNode;", "GetGetChildNode_Ljava_lang_String_Handler")]
		public virtual unsafe global::Org.Slf4j.Impl.Repository.Slf4jRepositoryNode GetChildNode (string p0)
		{
			if (id_getChildNode_Ljava_lang_String_ == IntPtr.Zero)
				id_getChildNode_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "getChildNode", "(Ljava/lang/String;)Lorg/slf4j/impl/repository/Slf4jRepositoryNode;");
			// The Java string is created before the call and deleted after the result is wrapped,
			// so each lookup creates and frees exactly one local reference for its argument.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			global::Org.Slf4j.Impl.Repository.Slf4jRepositoryNode __ret;
			// Same dispatch rule as the other members; the returned local reference passes to the
			// wrapper through TransferLocalRef.
			if (GetType () == ThresholdType)
				__ret = global::Java.Lang.Object.GetObject<global::Org.Slf4j.Impl.Repository.Slf4jRepositoryNode> (JNIEnv.CallObjectMethod (Handle, id_getChildNode_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			else
				__ret = global::Java.Lang.Object.GetObject<global::Org.Slf4j.Impl.Repository.Slf4jRepositoryNode> (JNIEnv.CallNonvirtualObjectMethod (Handle, ThresholdClass, id_getChildNode_Ljava_lang_String_, new JValue (native_p0)), JniHandleOwnership.TransferLocalRef);
			JNIEnv.DeleteLocalRef (native_p0);
			return __ret;
		}

		/// <summary>
		/// Delegate for the resetLogger callback, built lazily by the factory below.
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
		/// Callback for resetLogger on a managed subclass; it only needs the borrowed
		/// this-reference, since the method takes no arguments and returns nothing.
		/// </summary>
		static void n_ResetLogger (IntPtr jnienv, IntPtr native__this)
		{
			Org.Slf4j.Impl.Repository.Slf4jRepositoryNode __this = global::Java.Lang.Object.GetObject<Org.Slf4j.Impl.Repository.Slf4jRepositoryNode> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.ResetLogger ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Method id of resetLogger, resolved on its first call.
		/// </summary>
		static IntPtr id_resetLogger;
		// Metadata.xml XPath method reference: path="/api/package[@name='org.slf4j.impl.repository']/class[@name='Slf4jRepositoryNode']/method[@name='resetLogger' and count(parameter)=0]"
		[Register ("resetLogger", "()V", "GetResetLoggerHandler")]
		public virtual unsafe void ResetLogger ()
		{
			if (id_resetLogger == IntPtr.Zero)
				id_resetLogger = JNIEnv.GetMethodID (class_ref, "resetLogger", "()V");
			// Exact type calls virtually, while a subclass calls this class's Java implementation
			// nonvirtually to avoid re-entering its own override.
			if (GetType () == ThresholdType)
				JNIEnv.CallVoidMethod  (Handle, id_resetLogger);
			else
				JNIEnv.CallNonvirtualVoidMethod  (Handle, ThresholdClass, id_resetLogger);
		}

	}
}
