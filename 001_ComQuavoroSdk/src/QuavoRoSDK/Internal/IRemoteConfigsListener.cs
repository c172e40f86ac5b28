/*
 * Bridges a Java callback with no arguments and no result to a managed EventHandler. The interface
 * maps onRemoteConfigsUpdated, and the implementor creates a Java peer whose callback invokes
 * Handler with the stored sender and a fresh EventArgs.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace QuavoRoSDK.Internal {

	// Metadata.xml XPath interface reference: path="/api/package[@name='com.quavoro.sdk']/interface[@name='IRemoteConfigsListener']"
	[Register ("com/quavoro/sdk/IRemoteConfigsListener")]
	public partial interface IRemoteConfigsListener : IJavaObject {

		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk']/interface[@name='IRemoteConfigsListener']/method[@name='onRemoteConfigsUpdated' and count(parameter)=0]"
		[Register ("onRemoteConfigsUpdated", "()V", "")]
		void OnRemoteConfigsUpdated ();
	}

	[global::Android.Runtime.Register ("mono/com/quavoro/sdk/IRemoteConfigsListenerImplementor")]
	internal sealed partial class IRemoteConfigsListenerImplementor : global::Java.Lang.Object, IRemoteConfigsListener {

		object sender;

		public IRemoteConfigsListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/quavoro/sdk/IRemoteConfigsListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			// Runs the Java no-argument constructor on the object allocated in the base
			// initializer, completing the peer before sender is stored or any callback can use it.
			global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
			this.sender = sender;
		}

#pragma warning disable 0649
		public EventHandler Handler;
#pragma warning restore 0649

		public void OnRemoteConfigsUpdated ()
		{
			// Reading Handler once keeps a concurrent removal between the null check and the call
			// from causing a null dereference.
			var __h = Handler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		internal static bool __IsEmpty (IRemoteConfigsListenerImplementor value)
		{
			return value.Handler == null;
		}
	}
}
