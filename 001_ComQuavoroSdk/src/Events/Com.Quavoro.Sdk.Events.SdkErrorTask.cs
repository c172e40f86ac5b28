/*
 * Wraps the Java class com/quavoro/sdk/events/SdkErrorTask, which implements
 * java.util.concurrent.Callable, so that managed code can create it, read and write its fields,
 * and call its methods through JNI. The constructor builds the Java object from two strings, a
 * byte array and a string. The five protected properties read or write the Java instance fields
 * directly by name and JNI signature. Call forwards to _Call, which runs Java's call() and returns
 * an HttpURLConnection. The static n_ methods, reached through cached delegates, let Java dispatch
 * call() and onPostExecute() into managed subclasses that override them. Every member relies on
 * the static _members table for class, field and method lookup.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

namespace Com.Quavoro.Sdk.Events {

	[global::Android.Runtime.Register ("com/quavoro/sdk/events/SdkErrorTask", DoNotGenerateAcw=true)]
	public class SdkErrorTask : Java.Lang.Object, global::Java.Util.Concurrent.ICallable {
		/// <summary>
		/// Created on the first Get_CallHandler call and reused after that, so only one marshalling
		/// delegate is built for call().
		/// </summary>
		static Delegate cb_call;
		static Delegate cb_onPostExecute_Ljava_net_HttpURLConnection_;
#pragma warning disable 0169
		/// <summary>
		/// Satisfies ICallable.Call by delegating to _Call, so callers receive the
		/// HttpURLConnection typed as Java.Lang.Object.
		/// </summary>
		public Java.Lang.Object Call ()
		{
			return _Call ();
		}
#pragma warning restore 0169
		[global::Android.Runtime.Register ("body")]
		protected string Body {
			get {
				// Each read fetches the field from the Java object again; TransferLocalRef hands
				// the returned local reference to GetString, which releases it after building the
				// managed string.
				return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("body.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// The new Java string is a local reference; once SetValue has stored it in the
				// field, the field keeps its own reference, so the finally block can delete this
				// one even if the store throws.
				IntPtr jnivalue = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("body.Ljava/lang/String;", this, new JniObjectReference (jnivalue));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (jnivalue);
				}
			}
		}

		[global::Android.Runtime.Register ("hashHmac")]
		protected string HashHmac {
			get {
				return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("hashHmac.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr jnivalue = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("hashHmac.Ljava/lang/String;", this, new JniObjectReference (jnivalue));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (jnivalue);
				}
			}
		}

		[global::Android.Runtime.Register ("payloadData")]
		protected IList<byte> PayloadData {
			get {
				// Reads the Java byte[] field "[B" and wraps it as IList<byte>, transferring
				// ownership of the local reference to the wrapper.
				return JavaArray<byte>.FromJniHandle (_members.InstanceFields.GetObjectValue ("payloadData.[B", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				// Turns the managed list into a Java byte[] local reference, which is released in
				// the finally block once the field has been set.
				IntPtr jnivalue = JavaArray<byte>.ToLocalJniHandle (value);
				try {
					_members.InstanceFields.SetValue ("payloadData.[B", this, new JniObjectReference (jnivalue));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (jnivalue);
				}
			}
		}

		[global::Android.Runtime.Register ("type")]
		protected string Type {
			get {
				return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("type.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr jnivalue = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("type.Ljava/lang/String;", this, new JniObjectReference (jnivalue));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (jnivalue);
				}
			}
		}

		[global::Android.Runtime.Register ("url")]
		protected string Url {
			get {
				return global::Android.Runtime.JNIEnv.GetString (_members.InstanceFields.GetObjectValue ("url.Ljava/lang/String;", this).Handle, JniHandleOwnership.TransferLocalRef);
			}
			set {
				IntPtr jnivalue = global::Android.Runtime.JNIEnv.NewString (value);
				try {
					_members.InstanceFields.SetValue ("url.Ljava/lang/String;", this, new JniObjectReference (jnivalue));
				} finally {
					global::Android.Runtime.JNIEnv.DeleteLocalRef (jnivalue);
				}
			}
		}

		/// <summary>
		/// Raw JNI class handle for com/quavoro/sdk/events/SdkErrorTask, taken from the shared
		/// _members lookup.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1908:Avoid type loading related exceptions", Justification = "Unable to find Android.Runtime.DoNotGenerateAcwAttribute. Suppressing warning.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// The runtime uses these members to find the JNI class and the managed type that mark
			// this binding's boundary in method dispatch.
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1908:Avoid type loading related exceptions", Justification = "Unable to find Android.Runtime.DoNotGenerateAcwAttribute. Suppressing warning.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CA1908:Avoid type loading related exceptions", Justification = "Unable to find Android.Runtime.DoNotGenerateAcwAttribute. Suppressing warning.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java object; transfer states whether this
		/// wrapper takes over the given reference.
		/// </summary>
		protected SdkErrorTask (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/String;Ljava/lang/String;[BLjava/lang/String;)V", "")]
		public unsafe SdkErrorTask (string? p0, string? p1, byte[]? p2, string? p3) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero Handle means a Java object is already attached, so no second instance is
			// created.
			if (Handle != IntPtr.Zero)
				return;

			IntPtr native_p0 = global::Android.Runtime.JNIEnv.NewString (p0);
			IntPtr native_p1 = global::Android.Runtime.JNIEnv.NewString (p1);
			IntPtr native_p2 = global::Android.Runtime.JNIEnv.NewArray (p2);
			IntPtr native_p3 = global::Android.Runtime.JNIEnv.NewString (p3);
			const string __id = "(Ljava/lang/String;Ljava/lang/String;[BLjava/lang/String;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [4];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (native_p1);
				__args [2] = new JniArgumentValue (native_p2);
				__args [3] = new JniArgumentValue (native_p3);
				// GetType() is passed so a managed subclass creates its own Java peer class
				// instead of the base class, using the four-argument constructor signature in
				// __id.
				var __r = _members.InstanceMethods.StartCreateInstance (__id, GetType (), __args);
				// The wrapper takes ownership of the new local reference before
				// FinishCreateInstance runs the Java constructor with the same arguments.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
			} finally {
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
				// Copies the Java array back into p2 so that changes made by the Java constructor
				// show up in the caller's array; this runs only when p2 was supplied.
				if (p2 != null) {
					global::Android.Runtime.JNIEnv.CopyArray (native_p2, p2);
					global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
				}
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
				// Keeps p2 reachable until the copy-back has finished.
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Named in the Register attribute on _Call; the runtime calls it when it binds Java's
		/// call() to a managed override.
		/// </summary>
		static Delegate Get_CallHandler ()
		{
			if (cb_call == null)
				cb_call = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n__Call);
			return cb_call;
		}

		static IntPtr n__Call (IntPtr jnienv, IntPtr native__this)
		{
			// Finds the managed peer for the Java receiver without taking ownership, because Java
			// still holds that reference.
			global::Com.Quavoro.Sdk.Events.SdkErrorTask __this = global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.SdkErrorTask> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Dispatches virtually, so an overriding subclass supplies the result, which is
			// returned to Java as a new local reference.
			return JNIEnv.ToLocalJniHandle (__this._Call ());
		}

		[global::Android.Runtime.Register ("call", "()Ljava/net/HttpURLConnection;", "Get_CallHandler")]
		public virtual unsafe global::Java.Net.HttpURLConnection? _Call ()
		{
			// Calls Java's call() virtually; the returned local reference is transferred to
			// GetObject, which wraps it as an HttpURLConnection.
			return global::Java.Lang.Object.GetObject<global::Java.Net.HttpURLConnection> (_members.InstanceMethods.InvokeVirtualObjectMethod ("call.()Ljava/net/HttpURLConnection;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		static Delegate GetOnPostExecute_Ljava_net_HttpURLConnection_Handler ()
		{
			if (cb_onPostExecute_Ljava_net_HttpURLConnection_ == null)
				cb_onPostExecute_Ljava_net_HttpURLConnection_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_OnPostExecute_Ljava_net_HttpURLConnection_);
			return cb_onPostExecute_Ljava_net_HttpURLConnection_;
		}

		/// <summary>
		/// Java-to-managed entry for onPostExecute; both references belong to the Java caller, so
		/// they are wrapped with DoNotTransfer.
		/// </summary>
		static void n_OnPostExecute_Ljava_net_HttpURLConnection_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Quavoro.Sdk.Events.SdkErrorTask __this = global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.SdkErrorTask> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			global::Java.Net.HttpURLConnection? p0 = global::Java.Lang.Object.GetObject<global::Java.Net.HttpURLConnection> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnPostExecute (p0);
		}

		[global::Android.Runtime.Register ("onPostExecute", "(Ljava/net/HttpURLConnection;)V", "GetOnPostExecute_Ljava_net_HttpURLConnection_Handler")]
		protected virtual unsafe void OnPostExecute (global::Java.Net.HttpURLConnection? p0)
		{
			const string __id = "onPostExecute.(Ljava/net/HttpURLConnection;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null p0 is passed to Java as a null reference (IntPtr.Zero).
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				_members.InstanceMethods.InvokeVirtualVoidMethod (__id, this, __args);
			} finally {
				// Keeps p0's wrapper alive so its handle stays valid during the JNI call.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Shared JNI lookup for this class: it resolves the Java class by name and caches the
		/// field and method IDs that every property and method above uses.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quavoro/sdk/events/SdkErrorTask", typeof (SdkErrorTask));
	}
}
