// Stands in for Java.Interop: JniPeerMembers and its method and field tables, object references and
// argument values, and EventHelper. A call names its Java class by JNI name and its member by the binding's
// own "name.signature" string; it runs the member of that name and those parameter types on the Java-side
// class of ../QuavoroSdkJava.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Text.Json.Nodes;
using Android.Runtime;

namespace Java.Interop
{
	public interface IJavaPeerable
	{
		JniObjectReference PeerReference { get; }
	}

	/// <summary>
	/// Only Invalid is defined, and the JniObjectReference constructor drops its type argument.
	/// Java.Interop differs: its JniObjectReference keeps the type in a Type property, and its enum
	/// also has Local, Global and WeakGlobal.
	/// </summary>
	public enum JniObjectReferenceType { Invalid }

	public struct JniObjectReference
	{
		public JniObjectReference (IntPtr handle, JniObjectReferenceType type = JniObjectReferenceType.Invalid) { Handle = handle; }
		public IntPtr Handle { get; }
	}

	// One Java argument: a reference (a handle), a boolean, an int or a long; the signature says which.
	public struct JniArgumentValue
	{
		/// <summary>
		/// Only references, booleans, ints and longs can be passed. Java.Interop differs: its
		/// JniArgumentValue also takes sbyte, char, short, float and double values.
		/// </summary>
		readonly long value;
		public JniArgumentValue (IntPtr value) { this.value = (long) value; }
		public JniArgumentValue (bool value) { this.value = value ? 1 : 0; }
		public JniArgumentValue (int value) { this.value = value; }
		public JniArgumentValue (long value) { this.value = value; }

		internal object ToJava (char kind) => kind switch {
			'Z' => value != 0,
			'I' => (int) value,
			'J' => value,
			_ => JNIEnv.Resolve ((IntPtr) value),
		};
	}

	public class JniType
	{
		internal JniType (Type javaClass) { PeerReference = new JniObjectReference (JNIEnv.NewRef (javaClass)); }
		public JniObjectReference PeerReference { get; }
	}

	public class JniPeerMembers
	{
		static readonly Dictionary<string, Type> builtins = new Dictionary<string, Type> {
			["java/lang/Object"] = typeof (object), ["java/lang/String"] = typeof (string),
			["java/lang/Integer"] = typeof (int?), ["java/lang/Boolean"] = typeof (bool?),
			["java/util/Map"] = typeof (Dictionary<string, object>), ["java/util/ArrayList"] = typeof (List<object>),
			["org/json/JSONObject"] = typeof (JsonObject), ["android/content/Context"] = typeof (Android.Content.Context),
			["java/net/HttpURLConnection"] = typeof (HttpResponseMessage),
		};

		readonly string jniPeerTypeName;
		Type javaClass;
		JniType jniType;

		public JniPeerMembers (string jniPeerTypeName, Type managedPeerType)
		{
			this.jniPeerTypeName = jniPeerTypeName;
			ManagedPeerType = managedPeerType;
			StaticMethods = new JniStaticMethods (this);
			InstanceMethods = new JniInstanceMethods (this);
			StaticFields = new JniStaticFields (this);
			InstanceFields = new JniInstanceFields (this);
		}

		public Type ManagedPeerType { get; }
		public JniType JniPeerType => jniType ??= new JniType (JavaClass);
		public JniStaticMethods StaticMethods { get; }
		public JniInstanceMethods InstanceMethods { get; }
		public JniStaticFields StaticFields { get; }
		public JniInstanceFields InstanceFields { get; }

		Type JavaClass => javaClass ??= FindClass (jniPeerTypeName) ?? throw new TypeLoadException ("no Java class " + jniPeerTypeName);

		// A Java class of the SDK is the type of the same dotted name in this assembly ('$' marks a nested class).
		static Type FindClass (string jniName) =>
			builtins.TryGetValue (jniName, out var type) ? type : typeof (JniPeerMembers).Assembly.GetType (jniName.Replace ('/', '.').Replace ('$', '+'));

		static Type TypeOf (string descriptor) => descriptor [0] switch {
			'Z' => typeof (bool), 'I' => typeof (int), 'J' => typeof (long), 'B' => typeof (byte), 'V' => typeof (void),
			'[' => TypeOf (descriptor.Substring (1)).MakeArrayType (),
			_ => FindClass (descriptor.Substring (1, descriptor.Length - 2)) ?? typeof (object),
		};

		// "(Ljava/lang/String;[BZ)V" gives the descriptors of the parameters and, last, of the result.
		static List<string> Descriptors (string signature)
		{
			var list = new List<string> ();
			for (int i = 1; i < signature.Length; i++) {
				if (signature [i] == ')')
					continue;
				int start = i;
				while (signature [i] == '[')
					i++;
				if (signature [i] == 'L')
					i = signature.IndexOf (';', i);
				list.Add (signature.Substring (start, i - start + 1));
			}
			return list;
		}

		static unsafe object [] Arguments (List<string> parameters, JniArgumentValue* args) =>
			parameters.Select ((d, i) => args [i].ToJava (d [0])).ToArray ();

		static object Run (MethodBase member, object target, object [] arguments)
		{
			try {
				return member.Invoke (target, arguments);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Throw (e.InnerException);
				throw;
			}
		}

		const BindingFlags Members = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.FlattenHierarchy;

		unsafe object Invoke (string encodedMember, object self, JniArgumentValue* args)
		{
			int dot = encodedMember.IndexOf ('.');
			var descriptors = Descriptors (encodedMember.Substring (dot + 1));
			var parameters = descriptors.Take (descriptors.Count - 1).ToList ();
			var type = self?.GetType () ?? JavaClass;
			var method = type.GetMethod (encodedMember.Substring (0, dot), Members, parameters.Select (TypeOf).ToArray ())
				?? throw new MissingMethodException (jniPeerTypeName, encodedMember);
			return Run (method, self, Arguments (parameters, args));
		}

		static object JavaObject (IJavaPeerable self) => JNIEnv.Resolve (self.PeerReference.Handle);

		FieldInfo Field (string encodedMember) =>
			JavaClass.GetField (encodedMember.Substring (0, encodedMember.IndexOf ('.')), Members) ?? throw new MissingFieldException (jniPeerTypeName, encodedMember);

		static JniObjectReference Reference (object value) => new JniObjectReference (JNIEnv.NewRef (value));

		public sealed class JniStaticMethods
		{
			readonly JniPeerMembers members;
			internal JniStaticMethods (JniPeerMembers members) { this.members = members; }
			public unsafe JniObjectReference InvokeObjectMethod (string encodedMember, JniArgumentValue* parameters) => Reference (members.Invoke (encodedMember, null, parameters));
			public unsafe bool InvokeBooleanMethod (string encodedMember, JniArgumentValue* parameters) => (bool) members.Invoke (encodedMember, null, parameters);
			public unsafe int InvokeInt32Method (string encodedMember, JniArgumentValue* parameters) => (int) members.Invoke (encodedMember, null, parameters);
			public unsafe long InvokeInt64Method (string encodedMember, JniArgumentValue* parameters) => (long) members.Invoke (encodedMember, null, parameters);
			public unsafe void InvokeVoidMethod (string encodedMember, JniArgumentValue* parameters) => members.Invoke (encodedMember, null, parameters);
		}

		public sealed class JniInstanceMethods
		{
			readonly JniPeerMembers members;
			internal JniInstanceMethods (JniPeerMembers members) { this.members = members; }

			// Allocates the Java object; FinishCreateInstance then runs its constructor.
			public unsafe JniObjectReference StartCreateInstance (string constructorSignature, Type declaringType, JniArgumentValue* parameters) =>
				Reference (RuntimeHelpers.GetUninitializedObject (members.JavaClass));

			public unsafe void FinishCreateInstance (string constructorSignature, IJavaPeerable self, JniArgumentValue* parameters)
			{
				var descriptors = Descriptors (constructorSignature);
				descriptors.RemoveAt (descriptors.Count - 1);
				var constructor = members.JavaClass.GetConstructor (descriptors.Select (TypeOf).ToArray ())
					?? throw new MissingMethodException (members.jniPeerTypeName, constructorSignature);
				Run (constructor, JavaObject (self), Arguments (descriptors, parameters));
			}

			public unsafe JniObjectReference InvokeVirtualObjectMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
				Reference (members.Invoke (encodedMember, JavaObject (self), parameters));

			public unsafe void InvokeVirtualVoidMethod (string encodedMember, IJavaPeerable self, JniArgumentValue* parameters) =>
				members.Invoke (encodedMember, JavaObject (self), parameters);
		}

		public sealed class JniStaticFields
		{
			readonly JniPeerMembers members;
			internal JniStaticFields (JniPeerMembers members) { this.members = members; }
			public JniObjectReference GetObjectValue (string encodedMember) => Reference (members.Field (encodedMember).GetValue (null));
		}

		public sealed class JniInstanceFields
		{
			readonly JniPeerMembers members;
			internal JniInstanceFields (JniPeerMembers members) { this.members = members; }
			public JniObjectReference GetObjectValue (string encodedMember, IJavaPeerable self) => Reference (members.Field (encodedMember).GetValue (JavaObject (self)));
			public void SetValue (string encodedMember, IJavaPeerable self, JniObjectReference value) => members.Field (encodedMember).SetValue (JavaObject (self), JNIEnv.Resolve (value.Handle));
		}
	}

	public static class EventHelper
	{
		public static void AddEventHandler<TInterface, TImplementor> (ref WeakReference implementor, Func<TImplementor> creator, Action<TInterface> setListener, Action<TImplementor> add)
			where TImplementor : Java.Lang.Object, TInterface
		{
			if (implementor?.Target is not TImplementor impl) {
				impl = creator ();
				implementor = new WeakReference (impl, true);
				setListener (impl);
			}
			add (impl);
		}

		public static void RemoveEventHandler<TInterface, TImplementor> (ref WeakReference implementor, Func<TImplementor, bool> empty, Action<TInterface> unsetListener, Action<TImplementor> remove)
			where TImplementor : Java.Lang.Object, TInterface
		{
			if (implementor?.Target is not TImplementor impl)
				return;
			remove (impl);
			if (empty (impl)) {
				unsetListener (impl);
				implementor = null;
			}
		}
	}
}
