/*
 * Binds the Java enum com/quavoro/sdk/GAAdType to the managed type _GAAdType, one static property
 * per constant. A read goes through JNI each time: _members fetches the static field named in the
 * key string, and GetObject wraps the local reference, taking ownership of it. The threshold and
 * member-table overrides point the base class at this Java class and managed type.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace QuavoRoSDK.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.quavoro.sdk']/class[@name='GAAdType']"
	[global::Android.Runtime.Register ("com/quavoro/sdk/GAAdType", DoNotGenerateAcw=true)]
	public sealed class _GAAdType : global::Java.Lang.Enum {

		/// <summary>
		/// Only the key string decides which field is read. The Register value and the property
		/// name are separate copies, so editing one without the others leaves them inconsistent.
		/// </summary>
		[Register ("Banner")]
		public static global::QuavoRoSDK.Internal._GAAdType Banner {
			get {
				// The wrapper receives the local reference through TransferLocalRef and releases
				// it, so nothing here frees it.
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAAdType>(_members.StaticFields.GetObjectValue ("Banner.Lcom/quavoro/sdk/GAAdType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("Interstitial")]
		public static global::QuavoRoSDK.Internal._GAAdType Interstitial {
			get {
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAAdType>(_members.StaticFields.GetObjectValue ("Interstitial.Lcom/quavoro/sdk/GAAdType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("RewardedVideo")]
		public static global::QuavoRoSDK.Internal._GAAdType RewardedVideo {
			get {
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAAdType>(_members.StaticFields.GetObjectValue ("RewardedVideo.Lcom/quavoro/sdk/GAAdType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("Undefined")]
		public static global::QuavoRoSDK.Internal._GAAdType Undefined {
			get {
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAAdType>(_members.StaticFields.GetObjectValue ("Undefined.Lcom/quavoro/sdk/GAAdType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Declaration order here is alphabetical, while Ordinal() is read from Java and reflects
		/// the Java declaration, so Video need not be the last value there.
		/// </summary>
		[Register ("Video")]
		public static global::QuavoRoSDK.Internal._GAAdType Video {
			get {
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAAdType>(_members.StaticFields.GetObjectValue ("Video.Lcom/quavoro/sdk/GAAdType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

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
			// Same handle as class_ref; the base class uses it with ThresholdType when choosing
			// between virtual and non-virtual JNI calls.
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		internal _GAAdType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{}

		/// <summary>
		/// The Java class path differs from the managed name by the leading underscore; the type
		/// builds this table once, before any property can run.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quavoro/sdk/GAAdType", typeof (_GAAdType));
	}
}
