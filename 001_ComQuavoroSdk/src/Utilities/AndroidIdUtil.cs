/*
 * Wraps a Java helper class so managed code can fetch a device identifier string for an Android
 * Context. All members work through the one static _members table, which finds the Java class and
 * its methods by JNI name and signature. GetAndroidId puts the context handle into a one-slot
 * argument buffer, calls the static Java method and converts the returned Java string into a
 * managed string. The constructors either adopt an existing Java reference or create a new Java
 * instance.
 */
using System;
using System.Text;

namespace Com.Quavoro.Sdk.Utilities {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.quavoro.sdk.utilities']/class[@name='AndroidIdUtil']"
	[global::Android.Runtime.Register ("com/quavoro/sdk/utilities/AndroidIdUtil", DoNotGenerateAcw=true)]
	public partial class AndroidIdUtil : global::Java.Lang.Object {

		/// <summary>
		/// Raw JNI handle of the Java class, taken from the shared _members table rather than
		/// looked up again.
		/// </summary>
		internal static new IntPtr class_ref {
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
		/// Used when the runtime wraps a Java object that already exists; transfer says whether
		/// this wrapper takes over the given reference.
		/// </summary>
		protected AndroidIdUtil (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// One table per class: every handle, member lookup and invocation in this type goes
		/// through it, keyed by the Java class name given here.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members =  new global::Android.Runtime.XAPeerMembers ("com/quavoro/sdk/utilities/AndroidIdUtil", typeof (global::Com.Quavoro.Sdk.Utilities.AndroidIdUtil));

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe AndroidIdUtil () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle means the Java peer is already in place, so creating a second Java
			// object here is skipped.
			if (this.Handle != IntPtr.Zero)
				return;

			var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
			// TransferLocalRef hands the new local reference to this wrapper, which then owns it;
			// FinishCreateInstance has to come after SetHandle so that the handle is already set.
			SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}
		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk.utilities']/class[@name='AndroidIdUtil']/method[@name='getAndroidId' and count(parameter)=1 and parameter[1][@type='android.content.Context']]"
		[global::Android.Runtime.Register ("getAndroidId", "(Landroid/content/Context;)Ljava/lang/String;", "")]
		public static unsafe string GetAndroidId (global::Android.Content.Context? p0)
		{
			try {
				var __a = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null context reaches Java as a null reference (IntPtr.Zero) rather than
				// failing on the managed side.
				__a [0] = new global::Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod ("getAndroidId.(Landroid/content/Context;)Ljava/lang/String;", __a);
				return global::Android.Runtime.JNIEnv.GetString (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the managed Context wrapper reachable until the Java call returns, so its
				// handle is not released during the call.
				global::System.GC.KeepAlive (p0);
			}
		}

	}
}
