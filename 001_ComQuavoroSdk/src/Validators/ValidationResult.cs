/*
 * Managed peer for the Java class com/quavoro/sdk/validators/ValidationResult, with no members of
 * its own beyond the JNI plumbing. A static XAPeerMembers, built from the JNI type name and the
 * managed type, backs every property here. The class handle, the threshold class and the threshold
 * type all read from it. Instances only wrap Java objects that already exist, through the handle
 * constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Quavoro.Sdk.Validators {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.quavoro.sdk.validators']/class[@name='ValidationResult']"
	[global::Android.Runtime.Register ("com/quavoro/sdk/validators/ValidationResult", DoNotGenerateAcw=true)]
	public class ValidationResult : global::Java.Lang.Object {

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference; transfer says whether this peer takes over the JNI
		/// handle.
		/// </summary>
		protected ValidationResult (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quavoro/sdk/validators/ValidationResult", typeof (ValidationResult));
	}
}
