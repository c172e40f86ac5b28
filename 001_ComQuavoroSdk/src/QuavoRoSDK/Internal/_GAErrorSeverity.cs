/*
 * Exposes the Java enum class com/quavoro/sdk/GAErrorSeverity to managed code as a sealed
 * Java.Lang.Enum wrapper. Every member goes through the shared static _members table, which binds
 * the JNI class name to this managed type. The six static properties read the Java enum constants
 * by static-field lookup. ValueOf and Values call the Java static methods of the same names. Each
 * Java reference returned is wrapped with JniHandleOwnership.TransferLocalRef, so the wrapper
 * takes over the local reference that the JNI call produced.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace QuavoRoSDK.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.quavoro.sdk']/class[@name='GAErrorSeverity']"
	[global::Android.Runtime.Register ("com/quavoro/sdk/GAErrorSeverity", DoNotGenerateAcw=true)]
	public sealed class _GAErrorSeverity : global::Java.Lang.Enum {

		// Metadata.xml XPath field reference: path="/api/package[@name='com.quavoro.sdk']/class[@name='GAErrorSeverity']/field[@name='Critical']"
		[Register ("Critical")]
		public static global::QuavoRoSDK.Internal._GAErrorSeverity Critical {
			get {
				// The key joins the Java field name with its JNI type descriptor, so it must match
				// the Java field exactly. The static field is read through JNI each time this
				// getter runs, and the five other constants follow the same pattern.
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAErrorSeverity>(_members.StaticFields.GetObjectValue ("Critical.Lcom/quavoro/sdk/GAErrorSeverity;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.quavoro.sdk']/class[@name='GAErrorSeverity']/field[@name='Debug']"
		[Register ("Debug")]
		public static global::QuavoRoSDK.Internal._GAErrorSeverity Debug {
			get {
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAErrorSeverity>(_members.StaticFields.GetObjectValue ("Debug.Lcom/quavoro/sdk/GAErrorSeverity;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.quavoro.sdk']/class[@name='GAErrorSeverity']/field[@name='Error']"
		[Register ("Error")]
		public static global::QuavoRoSDK.Internal._GAErrorSeverity Error {
			get {
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAErrorSeverity>(_members.StaticFields.GetObjectValue ("Error.Lcom/quavoro/sdk/GAErrorSeverity;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.quavoro.sdk']/class[@name='GAErrorSeverity']/field[@name='Info']"
		[Register ("Info")]
		public static global::QuavoRoSDK.Internal._GAErrorSeverity Info {
			get {
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAErrorSeverity>(_members.StaticFields.GetObjectValue ("Info.Lcom/quavoro/sdk/GAErrorSeverity;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.quavoro.sdk']/class[@name='GAErrorSeverity']/field[@name='Undefined']"
		[Register ("Undefined")]
		public static global::QuavoRoSDK.Internal._GAErrorSeverity Undefined {
			get {
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAErrorSeverity>(_members.StaticFields.GetObjectValue ("Undefined.Lcom/quavoro/sdk/GAErrorSeverity;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath field reference: path="/api/package[@name='com.quavoro.sdk']/class[@name='GAErrorSeverity']/field[@name='Warning']"
		[Register ("Warning")]
		public static global::QuavoRoSDK.Internal._GAErrorSeverity Warning {
			get {
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAErrorSeverity>(_members.StaticFields.GetObjectValue ("Warning.Lcom/quavoro/sdk/GAErrorSeverity;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		internal static IntPtr class_ref {
			get {
				// Raw handle of the Java class reference held by _members, for code inside this
				// assembly that needs the class pointer itself.
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Hands the base Java.Lang.Object machinery the same static _members table used by
			// every member here.
			get { return _members; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// Returns the same class handle as class_ref, taken from _members.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// The managed type registered in _members, which is _GAErrorSeverity itself.
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Builds a wrapper around an existing Java reference, with transfer deciding how ownership
		/// of that handle passes to the new object.
		/// </summary>
		internal _GAErrorSeverity (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk']/class[@name='GAErrorSeverity']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("valueOf", "(I)Lcom/quavoro/sdk/GAErrorSeverity;", "")]
		public static unsafe global::QuavoRoSDK.Internal._GAErrorSeverity ValueOf (int p0)
		{
			// The id pairs the Java method name with its JNI signature: one int argument (I)
			// returning a GAErrorSeverity.
			const string __id = "valueOf.(I)Lcom/quavoro/sdk/GAErrorSeverity;";
			try {
				// The single argument slot lives on the stack, so nothing has to be released
				// afterwards.
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// The returned local reference is handed to the wrapper through TransferLocalRef.
				// How an int with no matching constant is handled is decided by the Java valueOf.
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAErrorSeverity> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk']/class[@name='GAErrorSeverity']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/quavoro/sdk/GAErrorSeverity;", "")]
		public static unsafe global::QuavoRoSDK.Internal._GAErrorSeverity ValueOf (string p0)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/quavoro/sdk/GAErrorSeverity;";
			// p0 is copied into a new Java string local reference before the call, and it must
			// stay valid until InvokeObjectMethod returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAErrorSeverity> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Because this runs in finally, the string reference is released whether the call
				// returns normally or the Java method throws.
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk']/class[@name='GAErrorSeverity']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/quavoro/sdk/GAErrorSeverity;", "")]
		public static unsafe global::QuavoRoSDK.Internal._GAErrorSeverity[] Values ()
		{
			const string __id = "values.()[Lcom/quavoro/sdk/GAErrorSeverity;";
			try {
				// values() takes no arguments, so a null argument pointer is passed.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// JNIEnv.GetArray builds a managed _GAErrorSeverity array from the returned Java
				// array and takes over that array's local reference.
				return (global::QuavoRoSDK.Internal._GAErrorSeverity[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (global::QuavoRoSDK.Internal._GAErrorSeverity));
			} finally {
			}
		}

		/// <summary>
		/// Created once for the type. Every property and method above reads its JNI class, static
		/// fields and static methods through this table.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quavoro/sdk/GAErrorSeverity", typeof (_GAErrorSeverity));
	}
}
