/*
 * Mirrors the Java enum EGAHTTPApiResponse in C#, one static property per constant. A read fetches
 * the Java static field by name and descriptor through _members and wraps the local reference as a
 * managed object that takes ownership of it; nothing is cached. The remaining members bind the
 * Java.Lang.Object base to the Java class com/quavoro/sdk/http/EGAHTTPApiResponse and to this
 * managed type.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Quavoro.Sdk.Http {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.quavoro.sdk.http']/class[@name='EGAHTTPApiResponse']"
	[global::Android.Runtime.Register ("com/quavoro/sdk/http/EGAHTTPApiResponse", DoNotGenerateAcw=true)]
	public sealed class EGAHTTPApiResponse : global::Java.Lang.Enum {

		/// <summary>
		/// The key is the field name, a dot, and the descriptor of the enum's own type; a wrong
		/// name or descriptor compiles but fails when the property is read.
		/// </summary>
		[Register ("BadRequest")]
		public static global::Com.Quavoro.Sdk.Http.EGAHTTPApiResponse BadRequest {
			get {
				// TransferLocalRef passes the local reference to GetObject, which releases it, so
				// the handle is not freed here.
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Http.EGAHTTPApiResponse>(_members.StaticFields.GetObjectValue ("BadRequest.Lcom/quavoro/sdk/http/EGAHTTPApiResponse;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("JsonDecodeFailed")]
		public static global::Com.Quavoro.Sdk.Http.EGAHTTPApiResponse JsonDecodeFailed {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Http.EGAHTTPApiResponse>(_members.StaticFields.GetObjectValue ("JsonDecodeFailed.Lcom/quavoro/sdk/http/EGAHTTPApiResponse;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("NoResponse")]
		public static global::Com.Quavoro.Sdk.Http.EGAHTTPApiResponse NoResponse {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Http.EGAHTTPApiResponse>(_members.StaticFields.GetObjectValue ("NoResponse.Lcom/quavoro/sdk/http/EGAHTTPApiResponse;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Ok is an enum constant, not a numeric status. Ordinal() gives its position in the Java
		/// declaration, which need not match the alphabetical order used here.
		/// </summary>
		[Register ("Ok")]
		public static global::Com.Quavoro.Sdk.Http.EGAHTTPApiResponse Ok {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Http.EGAHTTPApiResponse>(_members.StaticFields.GetObjectValue ("Ok.Lcom/quavoro/sdk/http/EGAHTTPApiResponse;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("Unauthorized")]
		public static global::Com.Quavoro.Sdk.Http.EGAHTTPApiResponse Unauthorized {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Http.EGAHTTPApiResponse>(_members.StaticFields.GetObjectValue ("Unauthorized.Lcom/quavoro/sdk/http/EGAHTTPApiResponse;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("UnknownResponseCode")]
		public static global::Com.Quavoro.Sdk.Http.EGAHTTPApiResponse UnknownResponseCode {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Http.EGAHTTPApiResponse>(_members.StaticFields.GetObjectValue ("UnknownResponseCode.Lcom/quavoro/sdk/http/EGAHTTPApiResponse;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// JNI class handle held by _members for use in JNI calls; callers do not own it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Lets the runtime wrap a Java reference it already holds, with transfer stating who owns
		/// it; it is internal and not part of the public surface.
		/// </summary>
		internal EGAHTTPApiResponse (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{}

		/// <summary>
		/// Initialized once with the type, before any accessor runs; the JNI class path must match
		/// the Register attribute on the class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quavoro/sdk/http/EGAHTTPApiResponse", typeof (EGAHTTPApiResponse));
	}
}
