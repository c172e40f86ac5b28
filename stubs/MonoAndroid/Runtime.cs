// Stands in for Android.Runtime of Mono.Android: the Register attribute, JNIEnv and the Java collection
// wrappers. A "JNI handle" is an entry of a table that holds the Java-side object (a string, an array,
// a map, a list, a JSON object or an instance of a class of ../QuavoroSdkJava).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using Java.Interop;

namespace Android.Runtime
{
	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Constructor)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute (string name) { Name = name; }
		public RegisterAttribute (string name, string signature, string connector) : this (name) { Signature = signature; Connector = connector; }
		public string Name { get; }
		public string Signature { get; }
		public string Connector { get; }
		public bool DoNotGenerateAcw { get; set; }
	}

	/// <summary>
	/// Only two values exist here. Mono.Android also has TransferGlobalRef and DoNotRegister.
	/// </summary>
	public enum JniHandleOwnership { DoNotTransfer, TransferLocalRef }

	public interface IJavaObject : IDisposable, IJavaPeerable
	{
		IntPtr Handle { get; }
	}

	public class XAPeerMembers : JniPeerMembers
	{
		public XAPeerMembers (string jniPeerTypeName, Type managedPeerType) : base (jniPeerTypeName, managedPeerType) {}
	}

	public static class JNINativeWrapper
	{
		/// <summary>
		/// Gives the delegate back unchanged. Mono.Android instead wraps it, so that an exception
		/// thrown inside it is passed on to the Java side.
		/// </summary>
		public static Delegate CreateDelegate (Delegate dlg) => dlg;
	}

	public static class JNIEnv
	{
		static readonly Dictionary<IntPtr, object> refs = new Dictionary<IntPtr, object> ();
		static long last;

		internal static IntPtr NewRef (object value)
		{
			if (value == null)
				return IntPtr.Zero;
			lock (refs) {
				var handle = (IntPtr) (++last);
				refs [handle] = value;
				return handle;
			}
		}

		internal static object Resolve (IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				return null;
			lock (refs)
				return refs.TryGetValue (handle, out var value) ? value : throw new ArgumentException ("stale JNI handle " + handle);
		}

		internal static object Take (IntPtr handle, JniHandleOwnership transfer)
		{
			var value = Resolve (handle);
			if (transfer == JniHandleOwnership.TransferLocalRef)
				DeleteLocalRef (handle);
			return value;
		}

		public static void DeleteLocalRef (IntPtr handle)
		{
			lock (refs)
				refs.Remove (handle);
		}

		public static IntPtr NewString (string value) => NewRef (value);

		public static string GetString (IntPtr handle, JniHandleOwnership transfer) => (string) Take (handle, transfer);

		public static IntPtr NewArray (byte[] array) => NewRef (array?.Clone ());

		public static IntPtr NewArray (string[] array) => NewRef (array?.Clone ());

		public static void CopyArray (IntPtr handle, byte[] destination) => ((Array) Resolve (handle)).CopyTo (destination, 0);

		public static void CopyArray (IntPtr handle, string[] destination) => ((Array) Resolve (handle)).CopyTo (destination, 0);

		public static Array GetArray (IntPtr handle, JniHandleOwnership transfer, Type elementType)
		{
			if (Take (handle, transfer) is not Array source)
				return null;
			var result = Array.CreateInstance (elementType, source.Length);
			for (int i = 0; i < source.Length; i++)
				result.SetValue (ToManaged (source.GetValue (i), elementType), i);
			return result;
		}

		public static IntPtr ToLocalJniHandle (IJavaObject value) => value == null ? IntPtr.Zero : NewRef (Resolve (value.Handle));

		public static string GetJniName (Type type) => type?.GetCustomAttribute<RegisterAttribute> (false)?.Name;

		// The Java object of a managed class that Java calls back (its callable wrapper); it has no Java constructor to run.
		public static IntPtr StartCreateInstance (string jniClassName, string signature) => NewRef (new CallableWrapper ());

		/// <summary>
		/// Does nothing here. In Mono.Android this runs the Java constructor of the given signature
		/// on the newly allocated object.
		/// </summary>
		public static void FinishCreateInstance (IntPtr handle, string signature) {}

		internal static object ToManaged (object value, Type type) =>
			value != null && typeof (Java.Lang.Object).IsAssignableFrom (type) ? Java.Lang.Object.GetObject (value, type) : value;

		internal static object ToJava (object value) => value is IJavaObject peer ? Resolve (peer.Handle) : value;

		// Java's toString () of a Java-side object.
		internal static string ToJavaString (object value) => value switch {
			bool b => b ? "true" : "false",
			JsonNode node => node.ToJsonString (),
			IFormattable number => number.ToString (null, CultureInfo.InvariantCulture),
			_ => value?.ToString (),
		};
	}

	// The Java object behind a managed class that implements a Java interface: Java's calls reach the peer's
	// interface method that carries the same [Register] name and signature.
	sealed class CallableWrapper
	{
		internal Java.Lang.Object Peer;

		internal void Call (string name, string signature)
		{
			var method = Peer.GetType ().GetInterfaces ().SelectMany (i => i.GetMethods ())
				.First (m => m.GetCustomAttribute<RegisterAttribute> () is { } r && r.Name == name && r.Signature == signature);
			method.Invoke (Peer, null);
		}
	}

	public class JavaDictionary<K, V>
	{
		public static IDictionary<K, V> FromJniHandle (IntPtr handle, JniHandleOwnership transfer) =>
			(JNIEnv.Take (handle, transfer) as Dictionary<string, object>)?.ToDictionary (e => (K) JNIEnv.ToManaged (e.Key, typeof (K)), e => (V) JNIEnv.ToManaged (e.Value, typeof (V)));

		public static IntPtr ToLocalJniHandle (IDictionary<K, V> dictionary) =>
			JNIEnv.NewRef (dictionary?.ToDictionary (e => (string) JNIEnv.ToJava (e.Key), e => JNIEnv.ToJava (e.Value)));
	}

	public class JavaList<T>
	{
		public static IList<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer) =>
			(JNIEnv.Take (handle, transfer) as List<object>)?.Select (e => (T) JNIEnv.ToManaged (e, typeof (T))).ToList ();

		public static IntPtr ToLocalJniHandle (IList<T> list) => JNIEnv.NewRef (list?.Select (e => JNIEnv.ToJava (e)).ToList ());
	}

	public class JavaArray<T>
	{
		public static IList<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer) => (T[]) JNIEnv.GetArray (handle, transfer, typeof (T));

		public static IntPtr ToLocalJniHandle (IList<T> array) => JNIEnv.NewRef (array?.ToArray ());
	}
}
