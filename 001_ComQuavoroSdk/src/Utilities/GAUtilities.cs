/*
 * Binds a Java class of static helpers that take Android contexts, strings, byte arrays and lists
 * of JSON objects and return identifiers, flags, compressed bytes, strings or a time value. Every
 * method follows the same path. It turns managed arguments into JNI values (new Java strings,
 * copied arrays, a list handle or an existing object handle). It then calls the Java static method
 * through the shared _members table by its name-plus-signature key and converts the result back.
 * Finally, a finally block releases the local references it created. Apart from _members, no state
 * is kept between calls, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Java.Interop;
using Org.Json;

namespace Com.Quavoro.Sdk.Utilities {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.quavoro.sdk.utilities']/class[@name='GAUtilities']"
	[global::Android.Runtime.Register ("com/quavoro/sdk/utilities/GAUtilities", DoNotGenerateAcw=true)]
	public partial class GAUtilities : global::Java.Lang.Object {
		// Metadata.xml XPath field reference: path="/api/package[@name='com.quavoro.sdk.utilities']/class[@name='GAUtilities']/field[@name='GAID_PACKAGE_NAME']"
		[Android.Runtime.Register ("GAID_PACKAGE_NAME")]
		public const string GaidPackageName = "com.google.android.gms.ads.identifier";
		// Metadata.xml XPath field reference: path="/api/package[@name='com.quavoro.sdk.utilities']/class[@name='GAUtilities']/field[@name='OAID_PACKAGE_NAME']"
		[Android.Runtime.Register ("OAID_PACKAGE_NAME")]
		public const string OaidPackageName = "com.huawei.hms.ads.identifier";

		/// <summary>
		/// JNI class handle read from the shared _members table; it is the same handle that
		/// ThresholdClass reports.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Returns the shared table so the base class resolves members through the same lookups as
		/// the methods below.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Reports the bound Java class to the base Java.Lang.Object machinery.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Reports the managed type registered with _members.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps an existing Java object; transfer decides whether this
		/// wrapper takes ownership of javaReference.
		/// </summary>
		protected GAUtilities (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Created once per class and keyed by the Java class name; every static call below is
		/// resolved through it.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =  new global::Android.Runtime.XAPeerMembers ("com/quavoro/sdk/utilities/GAUtilities", typeof (global::Com.Quavoro.Sdk.Utilities.GAUtilities));
		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.quavoro.sdk.utilities']/class[@name='GAUtilities']/constructor[@name='GAUtilities' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe GAUtilities () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already set means the Java object exists, so the constructor stops
			// here and does not create another.
			if (this.Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The wrapper takes ownership of the new local reference before FinishCreateInstance
			// runs, which needs the handle in place.
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk.utilities']/class[@name='GAUtilities']/method[@name='dictionary' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("dictionary", "(Ljava/lang/String;)Lorg/json/JSONObject;", "")]
		public static unsafe global::Org.Json.JSONObject? Dictionary (string? p0)
		{
			// NewString makes a Java string local reference from p0, and the finally block deletes
			// it even when the call throws.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				var __a = stackalloc global::Java.Interop.JniArgumentValue [1];
				__a [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				// The key is the Java method name and its JNI signature joined by a dot; if it
				// does not match the Java method exactly, the lookup fails at run time.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("dictionary.(Ljava/lang/String;)Lorg/json/JSONObject;", __a);
				// GetObject wraps the returned JSONObject and takes over its local reference; a
				// null Java result gives null.
				return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk.utilities']/class[@name='GAUtilities']/method[@name='getGAID' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("getGAID", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string? GetGAID (global::Android.Content.Context? p0)
		{
			try {
				var __a = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null context is passed to Java as IntPtr.Zero; otherwise the wrapper's
				// existing handle is used and no new reference is made.
				__a [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getGAID.(Landroid/content/Context;)Ljava/lang/String;", __a);
				// GetString converts the Java string and releases its local reference because of
				// TransferLocalRef.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// No local reference was created for the context, so the only cleanup needed is
				// keeping its wrapper alive until the call has returned.
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk.utilities']/class[@name='GAUtilities']/method[@name='getOAID' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("getOAID", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string? GetOAID (global::Android.Content.Context? p0)
		{
			try {
				var __a = stackalloc global::Java.Interop.JniArgumentValue [1];
				// Same argument path as GetGAID: a null context becomes a null Java reference.
				__a [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getOAID.(Landroid/content/Context;)Ljava/lang/String;", __a);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk.utilities']/class[@name='GAUtilities']/method[@name='gzipCompress' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("gzipCompress", "(Ljava/lang/String;)[B", "")]
		public static unsafe byte[]? GzipCompress (string? p0)
		{
			// The string is copied into a new Java string here; it is deleted in the finally block
			// below.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				var __a = stackalloc global::Java.Interop.JniArgumentValue [1];
				__a [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("gzipCompress.(Ljava/lang/String;)[B", __a);
				// GetArray copies the Java byte[] into a new managed byte[]; the cast is needed
				// because GetArray returns a general Array.
				return (byte[]?) global::Android.Runtime.JNIEnv.GetArray (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk.utilities']/class[@name='GAUtilities']/method[@name='gzipDecompress' and count(parameter)=1 and parameter[1][@type='byte[]']]"
		[global::Android.Runtime.Register ("gzipDecompress", "([B)Ljava/lang/String;", "")]
		public static unsafe string? GzipDecompress (byte[]? p0)
		{
			// NewArray copies the managed bytes into a new Java byte array, so Java works on that
			// copy and not on p0 itself.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			try {
				var __a = stackalloc global::Java.Interop.JniArgumentValue [1];
				__a [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("gzipDecompress.([B)Ljava/lang/String;", __a);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// After the call the Java array is copied back into p0, so any change the Java
				// side made appears in the caller's array; when p0 is null both the copy and the
				// delete are skipped.
				if (p0 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk.utilities']/class[@name='GAUtilities']/method[@name='hmac' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='byte[]']]"
		[global::Android.Runtime.Register ("hmac", "(Ljava/lang/String;[B)Ljava/lang/String;", "")]
		public static unsafe string? Hmac (string? p0, byte[]? p1)
		{
			// Both arguments get their own local references, a string and an array copy, and both
			// are released in the finally block.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewArray (p1);
			try {
				var __a = stackalloc global::Java.Interop.JniArgumentValue [2];
				__a [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__a [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("hmac.(Ljava/lang/String;[B)Ljava/lang/String;", __a);
				// The returned Java string is converted and its local reference released in one
				// step.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				if (p1 != null) {
					// Any change the Java side made to the byte array is copied back into p1
					// before that array's reference is deleted.
					global::Android.Runtime.JNIEnv.CopyArray (native_p1, p1);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				}
				global::System.GC.KeepAlive (p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk.utilities']/class[@name='GAUtilities']/method[@name='isLimitAdTrackingEnabled' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("isLimitAdTrackingEnabled", "(Ljava/lang/String;Landroid/content/Context;)Ljava/lang/Boolean;", "")]
		public static unsafe global::Java.Lang.Boolean? IsLimitAdTrackingEnabled (string? p0, global::Android.Content.Context? p1)
		{
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				var __a = stackalloc global::Java.Interop.JniArgumentValue [2];
				__a [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				// Argument order follows the Java signature: the string first, then the context
				// handle (null becomes IntPtr.Zero).
				__a [1] = new global::Java.Interop.JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("isLimitAdTrackingEnabled.(Ljava/lang/String;Landroid/content/Context;)Ljava/lang/Boolean;", __a);
				// The result is a boxed Java Boolean, so there are three outcomes: true, false or
				// null.
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Boolean> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Only the string reference was created here; the context needs KeepAlive instead
				// of a delete.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::System.GC.KeepAlive (p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk.utilities']/class[@name='GAUtilities']/method[@name='isZeroId' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("isZeroId", "(Ljava/lang/String;)Z", "")]
		public static unsafe bool IsZeroId (string? p0)
		{
			// The string reference is deleted in the finally block after the boolean has been
			// read.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				var __a = stackalloc global::Java.Interop.JniArgumentValue [1];
				__a [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				// InvokeBooleanMethod returns a primitive, so there is no result reference to
				// convert or release.
				return _members.StaticMethods.InvokeBooleanMethod ("isZeroId.(Ljava/lang/String;)Z", __a);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk.utilities']/class[@name='GAUtilities']/method[@name='joinStringArray' and count(parameter)=2 and parameter[1][@type='java.lang.String[]'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("joinStringArray", "([Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
		public static unsafe string? JoinStringArray (string?[]? p0, string? p1)
		{
			// The managed string array is copied into a new Java String[]; its entries may be
			// null.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			try {
				var __a = stackalloc global::Java.Interop.JniArgumentValue [2];
				__a [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__a [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				// The signature lists the array before the separator string, matching the order of
				// the argument slots.
				var __rm = _members.StaticMethods.InvokeObjectMethod ("joinStringArray.([Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", __a);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				if (p0 != null) {
					// The copy-back runs after the call, so any element the Java side replaced
					// appears in p0.
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk.utilities']/class[@name='GAUtilities']/method[@name='jsonString' and count(parameter)=1 and parameter[1][@type='java.util.ArrayList&lt;org.json.JSONObject&gt;']]"
		[global::Android.Runtime.Register ("jsonString", "(Ljava/util/ArrayList;)Ljava/lang/String;", "")]
		public static unsafe string? JsonString (global::System.Collections.Generic.IList<global::Org.Json.JSONObject?>? p0)
		{
			// ToLocalJniHandle builds a Java list local reference from the managed IList; the Java
			// signature expects java.util.ArrayList.
			IntPtr native_p0 = global::Android.Runtime.JavaList<global::Org.Json.JSONObject?>.ToLocalJniHandle (p0);
			try {
				var __a = stackalloc global::Java.Interop.JniArgumentValue [1];
				__a [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("jsonString.(Ljava/util/ArrayList;)Ljava/lang/String;", __a);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Deletes the list reference made above; KeepAlive then keeps the managed list
				// reachable until this point.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk.utilities']/class[@name='GAUtilities']/method[@name='stringArrayContainsString' and count(parameter)=2 and parameter[1][@type='java.lang.String[]'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("stringArrayContainsString", "([Ljava/lang/String;Ljava/lang/String;)Z", "")]
		public static unsafe bool StringArrayContainsString (string?[]? p0, string? p1)
		{
			// Same conversion as JoinStringArray: a Java String[] copy of p0 plus a new Java
			// string for p1.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewArray (p0);
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			try {
				var __a = stackalloc global::Java.Interop.JniArgumentValue [2];
				__a [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__a [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				// The boolean is returned straight from the call; the finally block still runs and
				// releases both references.
				return _members.StaticMethods.InvokeBooleanMethod ("stringArrayContainsString.([Ljava/lang/String;Ljava/lang/String;)Z", __a);
			} finally {
				if (p0 != null) {
					// The array copy is written back into p0 even though only a boolean comes out.
					global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				global::System.GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk.utilities']/class[@name='GAUtilities']/method[@name='stringMatch' and count(parameter)=2 and parameter[1][@type='java.lang.String'] and parameter[2][@type='java.lang.String']]"
		[global::Android.Runtime.Register ("stringMatch", "(Ljava/lang/String;Ljava/lang/String;)Z", "")]
		public static unsafe bool StringMatch (string? p0, string? p1)
		{
			// Both strings become separate Java local references, and both are deleted once the
			// call finishes.
			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			try {
				var __a = stackalloc global::Java.Interop.JniArgumentValue [2];
				__a [0] = new global::Java.Interop.JniArgumentValue (native_p0);
				__a [1] = new global::Java.Interop.JniArgumentValue (native_p1);
				return _members.StaticMethods.InvokeBooleanMethod ("stringMatch.(Ljava/lang/String;Ljava/lang/String;)Z", __a);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk.utilities']/class[@name='GAUtilities']/method[@name='timeIntervalSince1970' and count(parameter)=0]"
		[global::Android.Runtime.Register ("timeIntervalSince1970", "()J", "")]
		public static unsafe long TimeIntervalSince1970 ()
		{
			// There are no arguments, so null is passed for the argument buffer, and the Java long
			// comes back as a managed long.
			return _members.StaticMethods.InvokeInt64Method ("timeIntervalSince1970.()J", null);
		}

	}
}
