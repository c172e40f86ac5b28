/*
 * Makes the constants of the Java enum com/quavoro/sdk/GAProgressionStatus readable from C# as
 * _GAProgressionStatus properties. Each getter reads its Java static field through the shared
 * _members table and wraps the returned local reference, handing its ownership to the wrapper.
 * Since nothing is cached, repeated reads repeat the JNI lookup, so reading a value once into a
 * local avoids that in loops.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace QuavoRoSDK.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.quavoro.sdk']/class[@name='GAProgressionStatus']"
	[global::Android.Runtime.Register ("com/quavoro/sdk/GAProgressionStatus", DoNotGenerateAcw=true)]
	public sealed class _GAProgressionStatus : global::Java.Lang.Enum {

		/// <summary>
		/// Key format is the field name, a dot, and the JNI descriptor of the enum type; a mismatch
		/// with the Java field shows up only when the getter runs.
		/// </summary>
		[Register ("Complete")]
		public static global::QuavoRoSDK.Internal._GAProgressionStatus Complete {
			get {
				// TransferLocalRef makes GetObject responsible for releasing the local reference.
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAProgressionStatus>(_members.StaticFields.GetObjectValue ("Complete.Lcom/quavoro/sdk/GAProgressionStatus;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("Fail")]
		public static global::QuavoRoSDK.Internal._GAProgressionStatus Fail {
			get {
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAProgressionStatus>(_members.StaticFields.GetObjectValue ("Fail.Lcom/quavoro/sdk/GAProgressionStatus;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("Start")]
		public static global::QuavoRoSDK.Internal._GAProgressionStatus Start {
			get {
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAProgressionStatus>(_members.StaticFields.GetObjectValue ("Start.Lcom/quavoro/sdk/GAProgressionStatus;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("Undefined")]
		public static global::QuavoRoSDK.Internal._GAProgressionStatus Undefined {
			get {
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAProgressionStatus>(_members.StaticFields.GetObjectValue ("Undefined.Lcom/quavoro/sdk/GAProgressionStatus;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// JNI class handle, owned by _members, for callers making their own JNI calls.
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
		/// Wraps an existing Java reference; transfer states whether ownership moves, is copied or
		/// stays with the caller.
		/// </summary>
		internal _GAProgressionStatus (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{}

		/// <summary>
		/// Built during type initialization; every getter, class_ref and the threshold members
		/// depend on it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quavoro/sdk/GAProgressionStatus", typeof (_GAProgressionStatus));
	}
}
