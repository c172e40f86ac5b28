// Stands in for Java.Lang.Object and the few Java and Android types of Mono.Android that the binding names
// (Enum, Integer, Boolean, HttpURLConnection, ICallable, JSONObject, Context). A peer holds a handle to its
// Java-side object; one Java object keeps one peer.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
	public class Object : IJavaObject
	{
		static readonly ConditionalWeakTable<object, Object> peers = new ConditionalWeakTable<object, Object> ();
		static readonly JniPeerMembers members = new XAPeerMembers ("java/lang/Object", typeof (Object));

		public Object (IntPtr handle, JniHandleOwnership transfer) { SetHandle (handle, transfer); }

		public IntPtr Handle { get; private set; }

		public JniObjectReference PeerReference => new JniObjectReference (Handle);

		public virtual JniPeerMembers JniPeerMembers => members;

		protected virtual IntPtr ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;

		protected virtual Type ThresholdType => JniPeerMembers.ManagedPeerType;

		// The peer keeps a reference of its own unless it is handed the local one.
		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			var java = JNIEnv.Resolve (value);
			Handle = transfer == JniHandleOwnership.TransferLocalRef ? value : JNIEnv.NewRef (java);
			if (java == null)
				return;
			peers.AddOrUpdate (java, this);
			if (java is CallableWrapper wrapper)
				wrapper.Peer = this;
		}

		internal static object GetObject (object java, Type type)
		{
			if (java == null)
				return null;
			if (peers.TryGetValue (java, out var peer) && type.IsInstanceOfType (peer))
				return peer;
			return Activator.CreateInstance (type, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
				new object [] { JNIEnv.NewRef (java), JniHandleOwnership.TransferLocalRef }, null);
		}

		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject =>
			(T) GetObject (JNIEnv.Take (handle, transfer), typeof (T));

		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject =>
			GetObject<T> (handle, transfer);

		public void Dispose ()
		{
			JNIEnv.DeleteLocalRef (Handle);
			Handle = IntPtr.Zero;
		}

		public override string ToString () => JNIEnv.ToJavaString (JNIEnv.Resolve (Handle));

		public static implicit operator Object (string value) => value == null ? null : new Object (JNIEnv.NewString (value), JniHandleOwnership.TransferLocalRef);

		public static implicit operator Object (double value) => new Object (JNIEnv.NewRef (value), JniHandleOwnership.TransferLocalRef);
	}

	public abstract class Enum : Object
	{
		protected Enum (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}
	}

	public sealed class Integer : Object
	{
		public Integer (int value) : base (JNIEnv.NewRef (value), JniHandleOwnership.TransferLocalRef) {}
	}

	public sealed class Boolean : Object
	{
		Boolean (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}
	}
}

namespace Java.Net
{
	public class HttpURLConnection : Java.Lang.Object
	{
		protected HttpURLConnection (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}
	}
}

namespace Java.Util.Concurrent
{
	public interface ICallable : IJavaObject
	{
		Java.Lang.Object Call ();
	}
}

namespace Org.Json
{
	public class JSONObject : Java.Lang.Object
	{
		protected JSONObject (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}
	}
}

namespace Android.Content
{
	// A device is not rebuilt: the context holds the fixed ids its caller sets, and the Java side reads them.
	public class Context : Java.Lang.Object
	{
		public Context () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer) { SetHandle (JNIEnv.NewRef (this), JniHandleOwnership.TransferLocalRef); }

		public string AndroidId { get; set; }
		public string MacAddress { get; set; }
		// Advertising ids by the package name of the service that gives them, and the packages whose user limits ad tracking.
		public IDictionary<string, string> AdvertisingIds { get; } = new Dictionary<string, string> ();
		public ISet<string> LimitAdTracking { get; } = new HashSet<string> ();
	}
}
