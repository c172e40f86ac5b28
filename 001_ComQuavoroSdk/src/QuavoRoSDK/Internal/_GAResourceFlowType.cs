/*
 * Maps the Java enum com/quavoro/sdk/GAResourceFlowType to the managed wrapper
 * _GAResourceFlowType. Each static property looks up its Java static field by name and descriptor
 * through _members and wraps the returned local reference, which the wrapper then owns. Every read
 * repeats that lookup.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace QuavoRoSDK.Internal {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.quavoro.sdk']/class[@name='GAResourceFlowType']"
	[global::Android.Runtime.Register ("com/quavoro/sdk/GAResourceFlowType", DoNotGenerateAcw=true)]
	public sealed class _GAResourceFlowType : global::Java.Lang.Enum {

		/// <summary>
		/// The key keeps the Java class path without the underscore, since JNI resolves it against
		/// the Java class, not the managed name.
		/// </summary>
		[Register ("Sink")]
		public static global::QuavoRoSDK.Internal._GAResourceFlowType Sink {
			get {
				// TransferLocalRef hands the local reference to GetObject, which releases it.
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAResourceFlowType>(_members.StaticFields.GetObjectValue ("Sink.Lcom/quavoro/sdk/GAResourceFlowType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("Source")]
		public static global::QuavoRoSDK.Internal._GAResourceFlowType Source {
			get {
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAResourceFlowType>(_members.StaticFields.GetObjectValue ("Source.Lcom/quavoro/sdk/GAResourceFlowType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("Undefined")]
		public static global::QuavoRoSDK.Internal._GAResourceFlowType Undefined {
			get {
				return global::Java.Lang.Object.GetObject<global::QuavoRoSDK.Internal._GAResourceFlowType>(_members.StaticFields.GetObjectValue ("Undefined.Lcom/quavoro/sdk/GAResourceFlowType;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Class handle held by _members; callers use it in JNI calls but do not own it.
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
		/// Internal entry point for wrapping an existing Java reference; transfer tells the base
		/// how to treat its ownership.
		/// </summary>
		internal _GAResourceFlowType (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{}

		/// <summary>
		/// Created once at type initialization, before any property reads it; its class path must
		/// match the Register attribute.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quavoro/sdk/GAResourceFlowType", typeof (_GAResourceFlowType));
	}
}
