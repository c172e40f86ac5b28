/*
 * Wraps a Java utility class whose only static call takes an Android Context and returns a string
 * read on the Java side. Each lookup and invocation goes through the static _members table, keyed
 * by the Java class name and by each method's JNI signature. GetMacAddress passes the context's
 * existing handle, runs the static Java method and converts the returned Java string into a
 * managed one. The constructors either wrap a given Java reference or create a new Java instance.
 */
using System;
using System.Text;

namespace Com.Quavoro.Sdk.Utilities {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.quavoro.sdk.utilities']/class[@name='MacAddressUtil']"
	[global::Android.Runtime.Register ("com/quavoro/sdk/utilities/MacAddressUtil", DoNotGenerateAcw=true)]
	public partial class MacAddressUtil : global::Java.Lang.Object {

		/// <summary>
		/// Handle of the bound Java class, served from _members so the class is resolved only once.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Gives the base class the same member table that GetMacAddress uses.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Bound Java class handle, exposed to the Java.Lang.Object base.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type registered together with the Java class name in _members.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Called by the runtime to wrap a Java object that already exists; transfer sets who owns
		/// javaReference afterwards.
		/// </summary>
		protected MacAddressUtil (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Static and readonly, so all instances and static calls share one set of lookups keyed by
		/// this Java class name.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =  new global::Android.Runtime.XAPeerMembers ("com/quavoro/sdk/utilities/MacAddressUtil", typeof (global::Com.Quavoro.Sdk.Utilities.MacAddressUtil));

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe MacAddressUtil () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// When the handle is already set, the Java object exists and creating another one is
			// skipped.
			if (this.Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// The wrapper now owns the new local reference; FinishCreateInstance runs only after
			// the handle is stored.
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk.utilities']/class[@name='MacAddressUtil']/method[@name='getMacAddress' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("getMacAddress", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetMacAddress (global::Android.Content.Context? p0)
		{
			try {
				var __a = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null context becomes IntPtr.Zero; a non-null one lends its existing handle, so
				// no reference is created or deleted here.
				__a [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getMacAddress.(Landroid/content/Context;)Ljava/lang/String;", __a);
				// GetString converts the Java string and, because of TransferLocalRef, frees the
				// returned local reference.
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the context wrapper reachable until the Java call has finished using its
				// handle.
				global::System.GC.KeepAlive (p0);
			}
		}

	}
}
