/*
 * Exposes the constants of the Java enum com/quavoro/sdk/GAAdAction to C# under the managed name
 * _GAAdAction. Each property reads one Java static field by name and descriptor through _members
 * and wraps the returned local reference in a managed object that takes ownership of it. The
 * Register attribute carries the Java name, so the managed class name can differ from it without
 * affecting the binding.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace QuavoRoSDK.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.quavoro.sdk']/class[@name='GAAdAction']"
	[global::Android.Runtime.Register ("com/quavoro/sdk/GAAdAction", DoNotGenerateAcw=true)]
	public sealed class _GAAdAction : global::Java.Lang.Enum {

		/// <summary>
		/// The field string is the Java name, a dot, then the descriptor
		/// Lcom/quavoro/sdk/GAAdAction;. It keeps the Java class name without the leading
		/// underscore because JNI resolves it against the Java class.
		/// </summary>
		[Register ("Clicked")]
		public static global::QuavoRoSDK.Internal._GAAdAction Clicked {
			get {
				// TransferLocalRef moves ownership of the local reference into the wrapper, which
				// releases it.
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAAdAction>(_members.StaticFields.GetObjectValue ("Clicked.Lcom/quavoro/sdk/GAAdAction;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("FailedShow")]
		public static global::QuavoRoSDK.Internal._GAAdAction FailedShow {
			get {
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAAdAction>(_members.StaticFields.GetObjectValue ("FailedShow.Lcom/quavoro/sdk/GAAdAction;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("RewardReceived")]
		public static global::QuavoRoSDK.Internal._GAAdAction RewardReceived {
			get {
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAAdAction>(_members.StaticFields.GetObjectValue ("RewardReceived.Lcom/quavoro/sdk/GAAdAction;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("Show")]
		public static global::QuavoRoSDK.Internal._GAAdAction Show {
			get {
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAAdAction>(_members.StaticFields.GetObjectValue ("Show.Lcom/quavoro/sdk/GAAdAction;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("Undefined")]
		public static global::QuavoRoSDK.Internal._GAAdAction Undefined {
			get {
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAAdAction>(_members.StaticFields.GetObjectValue ("Undefined.Lcom/quavoro/sdk/GAAdAction;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Class handle owned by _members, for use in JNI calls; callers must not delete it.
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
		/// Internal, so it is not part of the public surface; transfer states who owns
		/// javaReference when an existing reference is wrapped.
		/// </summary>
		internal _GAAdAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{}

		/// <summary>
		/// Uses the Java class path, not the managed name _GAAdAction, and is built at type
		/// initialization, before any property reads it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quavoro/sdk/GAAdAction", typeof (_GAAdAction));
	}
}
