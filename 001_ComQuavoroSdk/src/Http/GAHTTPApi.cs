/*
 * Lets managed code call a Java HTTP API object, and lets Java reach managed overrides of its
 * virtual methods. Each public virtual method turns its arguments into JNI values and packs them
 * into a stack array. It calls the Java method through the shared _members table, using a
 * "name.signature" string, then converts the result back and frees its local references in
 * finally. The static Get…Handler and n_… pairs work the other way: each handler builds and caches
 * a delegate to its n_ method. The n_ method rebuilds managed values from the raw handles and
 * calls the virtual method. The nested pair type reads and writes two Java instance fields and is
 * built from an outer instance.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Quavoro.Sdk.Http {

	[global::Android.Runtime.RegisterAttribute ("com/quavoro/sdk/http/GAHTTPApi", DoNotGenerateAcw=true)]
	public class GAHTTPApi : global::Java.Lang.Object {

		/// <summary>
		/// Marshaling delegates, one per overridable Java method. They stay null until the matching
		/// Get…Handler method is first called and are then reused.
		/// </summary>
		static Delegate cb_createPayloadData_Ljava_lang_String_Z;
		static Delegate cb_requestInitReturningDict_Ljava_lang_String_;
		static Delegate cb_sendEventsInArray_Ljava_util_ArrayList_;
		static Delegate cb_sendSdkErrorEvent_Lcom_quavoro_sdk_events_EGASdkErrorCategory_Lcom_quavoro_sdk_events_EGASdkErrorArea_Lcom_quavoro_sdk_events_EGASdkErrorAction_Lcom_quavoro_sdk_events_EGASdkErrorParameter_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		static Delegate cb_sendSdkErrorEvent_Lcom_quavoro_sdk_events_EGASdkErrorCategory_Lcom_quavoro_sdk_events_EGASdkErrorArea_Lcom_quavoro_sdk_events_EGASdkErrorAction_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		static Delegate cb_setBaseUrl_Ljava_lang_String_;
#pragma warning disable 1591

		/// <summary>
		/// Binds the Java class name to this managed type. Every member lookup below goes through
		/// this table with a "name.signature" string, so each string must match the Java
		/// declaration exactly or the lookup fails when the call is made.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quavoro/sdk/http/GAHTTPApi", typeof (GAHTTPApi));

		/// <summary>
		/// Raw handle of the Java class reference held by _members.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			// Returns the same shared table so the base class resolves members against this Java
			// class.
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			// This handle and ThresholdType below both come from _members. The base class compares
			// them with the runtime type to tell an instance of exactly this type from one of a
			// managed subclass.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object. transfer says whether this wrapper takes over the given
		/// reference or leaves it with the caller.
		/// </summary>
		protected GAHTTPApi (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Calls the static Java getInstance on every read, with no managed caching.
		/// TransferLocalRef lets GetObject take over and release the local reference it receives.
		/// </summary>
		public static unsafe global::Com.Quavoro.Sdk.Http.GAHTTPApi Instance {
			[Register ("getInstance", "()Lcom/quavoro/sdk/http/GAHTTPApi;", "")]
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Http.GAHTTPApi> (_members.StaticMethods.InvokeObjectMethod ("getInstance.()Lcom/quavoro/sdk/http/GAHTTPApi;", null).Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Lazily creates the delegate for n_CreatePayloadData. Its name is the third argument of
		/// the Register attribute on CreatePayloadData, which ties the two together.
		/// </summary>
		static Delegate GetCreatePayloadData_Ljava_lang_String_ZHandler ()
		{
			if (cb_createPayloadData_Ljava_lang_String_Z == null)
				cb_createPayloadData_Ljava_lang_String_Z = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLZ_L) n_CreatePayloadData_Ljava_lang_String_Z);
			return cb_createPayloadData_Ljava_lang_String_Z;
		}

		/// <summary>
		/// Entry point when Java calls createPayloadData. The handles belong to the calling JNI
		/// frame, hence DoNotTransfer. The managed byte[] result goes back to Java as a new Java
		/// array.
		/// </summary>
		static IntPtr n_CreatePayloadData_Ljava_lang_String_Z (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, bool p1)
		{
			global::Com.Quavoro.Sdk.Http.GAHTTPApi __this = global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Http.GAHTTPApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.NewArray (__this.CreatePayloadData (p0, p1));
		}

		/// <summary>
		/// The signature "(Ljava/lang/String;Z)[B" takes a String and a boolean and returns a byte
		/// array. It matches the two argument slots filled at 76 and 77.
		/// </summary>
		[Register ("createPayloadData", "(Ljava/lang/String;Z)[B", "GetCreatePayloadData_Ljava_lang_String_ZHandler")]
		public virtual unsafe byte[] CreatePayloadData (string p0, bool p1)
		{
			// Creates a new Java string local reference. The finally at 81 deletes it even when
			// the Java call throws.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [2];
				__args [0] = new JniArgumentValue (native_p0);
				__args [1] = new JniArgumentValue (p1);
				// InvokeVirtual… calls the Java method virtually when this is exactly this type.
				// From a managed subclass it calls the Java implementation directly, so a base
				// call from an override does not loop back into the override.
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("createPayloadData.(Ljava/lang/String;Z)[B", this, __args);
				// Copies the returned Java byte[] into a managed array and releases the returned
				// local reference.
				return (byte[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Lazily creates and caches the delegate for n_RequestInitReturningDict, named in the
		/// Register attribute at 99.
		/// </summary>
		static Delegate GetRequestInitReturningDict_Ljava_lang_String_Handler ()
		{
			if (cb_requestInitReturningDict_Ljava_lang_String_ == null)
				cb_requestInitReturningDict_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_RequestInitReturningDict_Ljava_lang_String_);
			return cb_requestInitReturningDict_Ljava_lang_String_;
		}

		static IntPtr n_RequestInitReturningDict_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Quavoro.Sdk.Http.GAHTTPApi __this = global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Http.GAHTTPApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			// ToLocalJniHandle hands Java a local reference to the pair object returned by the
			// override.
			return JNIEnv.ToLocalJniHandle (__this.RequestInitReturningDict (p0));
		}

		/// <summary>
		/// The method takes one String and returns the nested pair type, whose Java name is written
		/// with a '$' between outer and nested class names.
		/// </summary>
		[Register ("requestInitReturningDict", "(Ljava/lang/String;)Lcom/quavoro/sdk/http/GAHTTPApi$GAHTTPApiResponseJSONObjectPair;", "GetRequestInitReturningDict_Ljava_lang_String_Handler")]
		public virtual unsafe global::Com.Quavoro.Sdk.Http.GAHTTPApi.GAHTTPApiResponseJSONObjectPair RequestInitReturningDict (string p0)
		{
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("requestInitReturningDict.(Ljava/lang/String;)Lcom/quavoro/sdk/http/GAHTTPApi$GAHTTPApiResponseJSONObjectPair;", this, __args);
				// A zero handle from Java comes back as null; otherwise the result is wrapped as
				// the nested pair type.
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Http.GAHTTPApi.GAHTTPApiResponseJSONObjectPair> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Lazily creates and caches the delegate for n_SendEventsInArray. It uses the same
		/// one-reference-in, reference-out delegate shape as the init request handler.
		/// </summary>
		static Delegate GetSendEventsInArray_Ljava_util_ArrayList_Handler ()
		{
			if (cb_sendEventsInArray_Ljava_util_ArrayList_ == null)
				cb_sendEventsInArray_Ljava_util_ArrayList_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_L) n_SendEventsInArray_Ljava_util_ArrayList_);
			return cb_sendEventsInArray_Ljava_util_ArrayList_;
		}

		static IntPtr n_SendEventsInArray_Ljava_util_ArrayList_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Quavoro.Sdk.Http.GAHTTPApi __this = global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Http.GAHTTPApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// Wraps the incoming Java list handle as an IList of JSONObject without taking
			// ownership of it.
			var p0 = global::Android.Runtime.JavaList<global::Org.Json.JSONObject>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			return JNIEnv.ToLocalJniHandle (__this.SendEventsInArray (p0));
		}

		/// <summary>
		/// The Java parameter is declared as java.util.ArrayList, so p0 is converted to a Java list
		/// handle before the call rather than passed as a managed list.
		/// </summary>
		[Register ("sendEventsInArray", "(Ljava/util/ArrayList;)Lcom/quavoro/sdk/http/GAHTTPApi$GAHTTPApiResponseJSONObjectPair;", "GetSendEventsInArray_Ljava_util_ArrayList_Handler")]
		public virtual unsafe global::Com.Quavoro.Sdk.Http.GAHTTPApi.GAHTTPApiResponseJSONObjectPair SendEventsInArray (global::System.Collections.Generic.IList<global::Org.Json.JSONObject>? p0)
		{
			// Gets a local JNI reference for the list. It is deleted in the finally at 137.
			IntPtr native_p0 = global::Android.Runtime.JavaList<global::Org.Json.JSONObject>.ToLocalJniHandle (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				var __rm = _members.InstanceMethods.InvokeVirtualObjectMethod ("sendEventsInArray.(Ljava/util/ArrayList;)Lcom/quavoro/sdk/http/GAHTTPApi$GAHTTPApiResponseJSONObjectPair;", this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Http.GAHTTPApi.GAHTTPApiResponseJSONObjectPair> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
				// Keeps p0 reachable until the Java call returns, so its Java peer is not
				// collected while Java still uses the handle.
				GC.KeepAlive (p0);
			}
		}

		/// <summary>
		/// Handler for the seven-argument sendSdkErrorEvent overload. It has its own cache field
		/// and handler name because Java tells the two overloads apart only by signature.
		/// </summary>
		static Delegate GetSendSdkErrorEvent_Lcom_quavoro_sdk_events_EGASdkErrorCategory_Lcom_quavoro_sdk_events_EGASdkErrorArea_Lcom_quavoro_sdk_events_EGASdkErrorAction_Lcom_quavoro_sdk_events_EGASdkErrorParameter_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_sendSdkErrorEvent_Lcom_quavoro_sdk_events_EGASdkErrorCategory_Lcom_quavoro_sdk_events_EGASdkErrorArea_Lcom_quavoro_sdk_events_EGASdkErrorAction_Lcom_quavoro_sdk_events_EGASdkErrorParameter_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_sendSdkErrorEvent_Lcom_quavoro_sdk_events_EGASdkErrorCategory_Lcom_quavoro_sdk_events_EGASdkErrorArea_Lcom_quavoro_sdk_events_EGASdkErrorAction_Lcom_quavoro_sdk_events_EGASdkErrorParameter_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLLLLL_V) n_SendSdkErrorEvent_Lcom_quavoro_sdk_events_EGASdkErrorCategory_Lcom_quavoro_sdk_events_EGASdkErrorArea_Lcom_quavoro_sdk_events_EGASdkErrorAction_Lcom_quavoro_sdk_events_EGASdkErrorParameter_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_sendSdkErrorEvent_Lcom_quavoro_sdk_events_EGASdkErrorCategory_Lcom_quavoro_sdk_events_EGASdkErrorArea_Lcom_quavoro_sdk_events_EGASdkErrorAction_Lcom_quavoro_sdk_events_EGASdkErrorParameter_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Rebuilds the four enum-like objects as wrappers and the three strings as managed
		/// strings, then calls the seven-argument overload. The void result needs no conversion.
		/// </summary>
		static void n_SendSdkErrorEvent_Lcom_quavoro_sdk_events_EGASdkErrorCategory_Lcom_quavoro_sdk_events_EGASdkErrorArea_Lcom_quavoro_sdk_events_EGASdkErrorAction_Lcom_quavoro_sdk_events_EGASdkErrorParameter_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4, IntPtr native_p5, IntPtr native_p6)
		{
			global::Com.Quavoro.Sdk.Http.GAHTTPApi __this = global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Http.GAHTTPApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorCategory> (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorArea> (native_p1, JniHandleOwnership.DoNotTransfer);
			var p2 = global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorAction> (native_p2, JniHandleOwnership.DoNotTransfer);
			var p3 = global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter> (native_p3, JniHandleOwnership.DoNotTransfer);
			string p4 = JNIEnv.GetString (native_p4, JniHandleOwnership.DoNotTransfer);
			string p5 = JNIEnv.GetString (native_p5, JniHandleOwnership.DoNotTransfer);
			string p6 = JNIEnv.GetString (native_p6, JniHandleOwnership.DoNotTransfer);
			__this.SendSdkErrorEvent (p0, p1, p2, p3, p4, p5, p6);
		}

		/// <summary>
		/// Slots 0–3 take the four object arguments and slots 4–6 the three strings: seven entries,
		/// matching the stackalloc at 169.
		/// </summary>
		[Register ("sendSdkErrorEvent", "(Lcom/quavoro/sdk/events/EGASdkErrorCategory;Lcom/quavoro/sdk/events/EGASdkErrorArea;Lcom/quavoro/sdk/events/EGASdkErrorAction;Lcom/quavoro/sdk/events/EGASdkErrorParameter;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetSendSdkErrorEvent_Lcom_quavoro_sdk_events_EGASdkErrorCategory_Lcom_quavoro_sdk_events_EGASdkErrorArea_Lcom_quavoro_sdk_events_EGASdkErrorAction_Lcom_quavoro_sdk_events_EGASdkErrorParameter_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void SendSdkErrorEvent (global::Com.Quavoro.Sdk.Events.EGASdkErrorCategory? p0, global::Com.Quavoro.Sdk.Events.EGASdkErrorArea? p1, global::Com.Quavoro.Sdk.Events.EGASdkErrorAction? p2, global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter? p3, string? p4, string? p5, string? p6)
		{
			// Only the strings get new local references; the object arguments reuse the handles
			// their wrappers already hold.
			IntPtr native_p4 = JNIEnv.NewString (p4);
			IntPtr native_p5 = JNIEnv.NewString (p5);
			IntPtr native_p6 = JNIEnv.NewString (p6);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [7];
				// A null wrapper becomes IntPtr.Zero, which Java receives as null. A non-null
				// wrapper passes its existing Handle, so it is not deleted afterwards.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				__args [3] = new JniArgumentValue ((p3 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
				__args [4] = new JniArgumentValue (native_p4);
				__args [5] = new JniArgumentValue (native_p5);
				__args [6] = new JniArgumentValue (native_p6);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("sendSdkErrorEvent.(Lcom/quavoro/sdk/events/EGASdkErrorCategory;Lcom/quavoro/sdk/events/EGASdkErrorArea;Lcom/quavoro/sdk/events/EGASdkErrorAction;Lcom/quavoro/sdk/events/EGASdkErrorParameter;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// Deletes only the three string references created at 165–167; the wrapper handles
				// still belong to their wrappers.
				JNIEnv.DeleteLocalRef (native_p4);
				JNIEnv.DeleteLocalRef (native_p5);
				JNIEnv.DeleteLocalRef (native_p6);
				// The wrapper handles were passed without new references, so the wrappers must
				// stay reachable until the call completes.
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
				GC.KeepAlive (p3);
			}
		}

		/// <summary>
		/// Handler for the six-argument overload, which has no error-parameter object: three
		/// objects followed by three strings.
		/// </summary>
		static Delegate GetSendSdkErrorEvent_Lcom_quavoro_sdk_events_EGASdkErrorCategory_Lcom_quavoro_sdk_events_EGASdkErrorArea_Lcom_quavoro_sdk_events_EGASdkErrorAction_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler ()
		{
			if (cb_sendSdkErrorEvent_Lcom_quavoro_sdk_events_EGASdkErrorCategory_Lcom_quavoro_sdk_events_EGASdkErrorArea_Lcom_quavoro_sdk_events_EGASdkErrorAction_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ == null)
				cb_sendSdkErrorEvent_Lcom_quavoro_sdk_events_EGASdkErrorCategory_Lcom_quavoro_sdk_events_EGASdkErrorArea_Lcom_quavoro_sdk_events_EGASdkErrorAction_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLLLLL_V) n_SendSdkErrorEvent_Lcom_quavoro_sdk_events_EGASdkErrorCategory_Lcom_quavoro_sdk_events_EGASdkErrorArea_Lcom_quavoro_sdk_events_EGASdkErrorAction_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_);
			return cb_sendSdkErrorEvent_Lcom_quavoro_sdk_events_EGASdkErrorCategory_Lcom_quavoro_sdk_events_EGASdkErrorArea_Lcom_quavoro_sdk_events_EGASdkErrorAction_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_;
		}

		/// <summary>
		/// Same conversion as the seven-argument n_ method, but native_p3 here is a string, not a
		/// parameter object.
		/// </summary>
		static void n_SendSdkErrorEvent_Lcom_quavoro_sdk_events_EGASdkErrorCategory_Lcom_quavoro_sdk_events_EGASdkErrorArea_Lcom_quavoro_sdk_events_EGASdkErrorAction_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2, IntPtr native_p3, IntPtr native_p4, IntPtr native_p5)
		{
			global::Com.Quavoro.Sdk.Http.GAHTTPApi __this = global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Http.GAHTTPApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			var p0 = global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorCategory> (native_p0, JniHandleOwnership.DoNotTransfer);
			var p1 = global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorArea> (native_p1, JniHandleOwnership.DoNotTransfer);
			var p2 = global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorAction> (native_p2, JniHandleOwnership.DoNotTransfer);
			string p3 = JNIEnv.GetString (native_p3, JniHandleOwnership.DoNotTransfer);
			string p4 = JNIEnv.GetString (native_p4, JniHandleOwnership.DoNotTransfer);
			string p5 = JNIEnv.GetString (native_p5, JniHandleOwnership.DoNotTransfer);
			__this.SendSdkErrorEvent (p0, p1, p2, p3, p4, p5);
		}

		/// <summary>
		/// Slots 0–2 take the objects and 3–5 the strings, so six entries are stack-allocated at
		/// 215.
		/// </summary>
		[Register ("sendSdkErrorEvent", "(Lcom/quavoro/sdk/events/EGASdkErrorCategory;Lcom/quavoro/sdk/events/EGASdkErrorArea;Lcom/quavoro/sdk/events/EGASdkErrorAction;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", "GetSendSdkErrorEvent_Lcom_quavoro_sdk_events_EGASdkErrorCategory_Lcom_quavoro_sdk_events_EGASdkErrorArea_Lcom_quavoro_sdk_events_EGASdkErrorAction_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Handler")]
		public virtual unsafe void SendSdkErrorEvent (global::Com.Quavoro.Sdk.Events.EGASdkErrorCategory? p0, global::Com.Quavoro.Sdk.Events.EGASdkErrorArea? p1, global::Com.Quavoro.Sdk.Events.EGASdkErrorAction? p2, string? p3, string? p4, string? p5)
		{
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			IntPtr native_p5 = JNIEnv.NewString (p5);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [6];
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
				__args [2] = new JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
				__args [3] = new JniArgumentValue (native_p3);
				__args [4] = new JniArgumentValue (native_p4);
				__args [5] = new JniArgumentValue (native_p5);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("sendSdkErrorEvent.(Lcom/quavoro/sdk/events/EGASdkErrorCategory;Lcom/quavoro/sdk/events/EGASdkErrorArea;Lcom/quavoro/sdk/events/EGASdkErrorAction;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)V", this, __args);
			} finally {
				// Frees the three string references created at 211–213; the object wrappers are
				// kept alive below instead.
				JNIEnv.DeleteLocalRef (native_p3);
				JNIEnv.DeleteLocalRef (native_p4);
				JNIEnv.DeleteLocalRef (native_p5);
				GC.KeepAlive (p0);
				GC.KeepAlive (p1);
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// Lazily creates and caches the delegate for n_SetBaseUrl, named in the Register attribute
		/// at 247.
		/// </summary>
		static Delegate GetSetBaseUrl_Ljava_lang_String_Handler ()
		{
			if (cb_setBaseUrl_Ljava_lang_String_ == null)
				cb_setBaseUrl_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetBaseUrl_Ljava_lang_String_);
			return cb_setBaseUrl_Ljava_lang_String_;
		}

		static void n_SetBaseUrl_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			global::Com.Quavoro.Sdk.Http.GAHTTPApi __this = global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Http.GAHTTPApi> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetBaseUrl (p0);
		}

		[Register ("setBaseUrl", "(Ljava/lang/String;)V", "GetSetBaseUrl_Ljava_lang_String_Handler")]
		public virtual unsafe void SetBaseUrl (string? p0)
		{
			// Creates a Java string local reference for p0, deleted in the finally at 256 once the
			// void call returns.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (native_p0);
				_members.InstanceMethods.InvokeVirtualVoidMethod ("setBaseUrl.(Ljava/lang/String;)V", this, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// Wraps the nested Java class holding two public fields, read and written directly through
		/// JNI field access.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("com/quavoro/sdk/http/GAHTTPApi$GAHTTPApiResponseJSONObjectPair", DoNotGenerateAcw=true)]
		public class GAHTTPApiResponseJSONObjectPair : global::Java.Lang.Object {
			/// <summary>
			/// Each get reads the Java field afresh, so values are not cached on the managed side.
			/// </summary>
			[global::Android.Runtime.RegisterAttribute ("json")]
			public global::Org.Json.JSONObject? Json {
				get {
					return global::Java.Lang.Object.GetObject<global::Org.Json.JSONObject> (_members.InstanceFields.GetObjectValue ("json.Lorg/json/JSONObject;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				// Makes a temporary local reference for the new value and stores it in the Java
				// field. The temporary is then deleted; the field keeps its own reference to the
				// object.
				set {
					var __v = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("json.Lorg/json/JSONObject;", this, new JniObjectReference (__v, JniObjectReferenceType.Invalid));
					} finally {
						JNIEnv.DeleteLocalRef (__v);
					}
				}
			}

			/// <summary>
			/// Same direct field access as Json, for the response field of the Java response type.
			/// </summary>
			[global::Android.Runtime.RegisterAttribute ("response")]
			public global::Com.Quavoro.Sdk.Http.EGAHTTPApiResponse? Response {
				get {
					return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Http.EGAHTTPApiResponse> (_members.InstanceFields.GetObjectValue ("response.Lcom/quavoro/sdk/http/EGAHTTPApiResponse;", this).Handle, JniHandleOwnership.TransferLocalRef);
				}
				set {
					var __v = JNIEnv.ToLocalJniHandle (value);
					try {
						_members.InstanceFields.SetValue ("response.Lcom/quavoro/sdk/http/EGAHTTPApiResponse;", this, new JniObjectReference (__v, JniObjectReferenceType.Invalid));
					} finally {
						JNIEnv.DeleteLocalRef (__v);
					}
				}
			}

			/// <summary>
			/// Hides the outer class_ref. Inside this nested class, _members means the nested
			/// class's own table declared at 336, not the outer one.
			/// </summary>
			internal new static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java pair object; used when a Java reference is converted, as in
			/// RequestInitReturningDict.
			/// </summary>
			protected GAHTTPApiResponseJSONObjectPair (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

			/// <summary>
			/// The Java constructor takes the outer instance, so a pair is always created against a
			/// particular outer object, or null if __self is null.
			/// </summary>
			[global::Android.Runtime.RegisterAttribute (".ctor", "(Lcom/quavoro/sdk/http/GAHTTPApi;)V", "")]
			public unsafe GAHTTPApiResponseJSONObjectPair (global::Com.Quavoro.Sdk.Http.GAHTTPApi? __self) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Builds the constructor signature from the JNI name of the declaring (outer)
				// type: "(L" + that name + ";)V".
				string __id = "(L" + global::Android.Runtime.JNIEnv.GetJniName (GetType ().DeclaringType) + ";)V";
				// If a handle is already set, a Java object already backs this wrapper, so no
				// second one is created.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((__self == null) ? IntPtr.Zero : __self.Handle);
					// Creation runs in two steps. The new handle is attached between them so the
					// wrapper is registered before FinishCreateInstance runs.
					var __r = _members.InstanceMethods.StartCreateInstance (__id, this.GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
				} finally {
					// Keeps the outer wrapper reachable until creation finishes, since only its
					// raw handle was passed.
					GC.KeepAlive (__self);
				}
			}

			/// <summary>
			/// Member table for the nested class, initialized with the type before any constructor
			/// or property uses it.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/quavoro/sdk/http/GAHTTPApi$GAHTTPApiResponseJSONObjectPair", typeof (global::Com.Quavoro.Sdk.Http.GAHTTPApi.GAHTTPApiResponseJSONObjectPair));
		}
#pragma warning restore 1591
	}
}
