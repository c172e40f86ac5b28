/*
 * Exposes the constants of the Java enum com/quavoro/sdk/events/EGASdkErrorArea to C# as a sealed
 * wrapper class instead of a C# enum. Each static property reads the matching static field of the
 * Java class through JNI and wraps the returned reference in a managed peer. ValueOf and Values
 * call the Java class's static methods of those names. Every one of these lookups goes through the
 * single shared _members object, so the Java class must be loadable at run time before any member
 * here is used.
 */
using System;
using Java.Interop;
using Android.Runtime;

namespace Com.Quavoro.Sdk.Events
{
	/// <summary>
	/// DoNotGenerateAcw=true stops the build from generating an Android Callable Wrapper, because
	/// the Java class already exists and this type only mirrors it. Being sealed with an internal
	/// constructor, the type gets its instances only from references handed back by Java.
	/// </summary>
	[Register ("com/quavoro/sdk/events/EGASdkErrorArea", DoNotGenerateAcw=true)]
	public sealed class EGASdkErrorArea : Java.Lang.Enum
	{
		
		/// <summary>
		/// Each constant property follows the same pattern. The key is the field name, a dot, then
		/// the field's JNI type signature. GetObject with TransferLocalRef takes over the local
		/// reference returned by the field read, so the caller gets a managed peer and no JNI local
		/// reference is left behind. Nothing here caches the result, so every read performs a fresh
		/// field lookup.
		/// </summary>
		[Register ("AdEvent")]
		public static EGASdkErrorArea AdEvent {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorArea>(_members.StaticFields.GetObjectValue ("AdEvent.Lcom/quavoro/sdk/events/EGASdkErrorArea;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		/// <summary>
		/// The key string must match the Java field name and signature exactly. A mismatch is
		/// caught only at run time, when the field lookup fails, not at compile time.
		/// </summary>
		[Register ("AddDimensions")]
		public static EGASdkErrorArea AddDimensions {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorArea>(_members.StaticFields.GetObjectValue ("AddDimensions.Lcom/quavoro/sdk/events/EGASdkErrorArea;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		[Register ("AddEventsToStore")]
		public static EGASdkErrorArea AddEventsToStore {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorArea>(_members.StaticFields.GetObjectValue ("AddEventsToStore.Lcom/quavoro/sdk/events/EGASdkErrorArea;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		[Register ("AddFields")]
		public static EGASdkErrorArea AddFields {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorArea>(_members.StaticFields.GetObjectValue ("AddFields.Lcom/quavoro/sdk/events/EGASdkErrorArea;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		[Register ("BusinessEvent")]
		public static EGASdkErrorArea BusinessEvent {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorArea>(_members.StaticFields.GetObjectValue ("BusinessEvent.Lcom/quavoro/sdk/events/EGASdkErrorArea;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		[Register ("DesignEvent")]
		public static EGASdkErrorArea DesignEvent {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorArea>(_members.StaticFields.GetObjectValue ("DesignEvent.Lcom/quavoro/sdk/events/EGASdkErrorArea;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		[Register ("EnsurePersistedStates")]
		public static EGASdkErrorArea EnsurePersistedStates {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorArea>(_members.StaticFields.GetObjectValue ("EnsurePersistedStates.Lcom/quavoro/sdk/events/EGASdkErrorArea;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		[Register ("ErrorEvent")]
		public static EGASdkErrorArea ErrorEvent {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorArea>(_members.StaticFields.GetObjectValue ("ErrorEvent.Lcom/quavoro/sdk/events/EGASdkErrorArea;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		[Register ("EventsHttp")]
		public static EGASdkErrorArea EventsHttp {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorArea>(_members.StaticFields.GetObjectValue ("EventsHttp.Lcom/quavoro/sdk/events/EGASdkErrorArea;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		[Register ("ImpressionEvent")]
		public static EGASdkErrorArea ImpressionEvent {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorArea>(_members.StaticFields.GetObjectValue ("ImpressionEvent.Lcom/quavoro/sdk/events/EGASdkErrorArea;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		[Register ("InitHttp")]
		public static EGASdkErrorArea InitHttp {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorArea>(_members.StaticFields.GetObjectValue ("InitHttp.Lcom/quavoro/sdk/events/EGASdkErrorArea;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		[Register ("InitRequest")]
		public static EGASdkErrorArea InitRequest {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorArea>(_members.StaticFields.GetObjectValue ("InitRequest.Lcom/quavoro/sdk/events/EGASdkErrorArea;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		[Register ("InitialInit")]
		public static EGASdkErrorArea InitialInit {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorArea>(_members.StaticFields.GetObjectValue ("InitialInit.Lcom/quavoro/sdk/events/EGASdkErrorArea;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		[Register ("JsonStringToMap")]
		public static EGASdkErrorArea JsonStringToMap {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorArea>(_members.StaticFields.GetObjectValue ("JsonStringToMap.Lcom/quavoro/sdk/events/EGASdkErrorArea;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		[Register ("ProcessEvents")]
		public static EGASdkErrorArea ProcessEvents {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorArea>(_members.StaticFields.GetObjectValue ("ProcessEvents.Lcom/quavoro/sdk/events/EGASdkErrorArea;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		[Register ("ProgressionEvent")]
		public static EGASdkErrorArea ProgressionEvent {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorArea>(_members.StaticFields.GetObjectValue ("ProgressionEvent.Lcom/quavoro/sdk/events/EGASdkErrorArea;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		[Register ("ResourceEvent")]
		public static EGASdkErrorArea ResourceEvent {
			get {
				// Qualifying _members with the full type name reaches the same static field that
				// the shorter form in the other properties uses, so the lookup and the result are
				// the same.
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorArea>(global::Com.Quavoro.Sdk.Events.EGASdkErrorArea._members.StaticFields.GetObjectValue ("ResourceEvent.Lcom/quavoro/sdk/events/EGASdkErrorArea;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		[Register ("SendEvents")]
		public static EGASdkErrorArea SendEvents {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorArea>(_members.StaticFields.GetObjectValue ("SendEvents.Lcom/quavoro/sdk/events/EGASdkErrorArea;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		[Register ("SessionEnd")]
		public static EGASdkErrorArea SessionEnd {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorArea>(_members.StaticFields.GetObjectValue ("SessionEnd.Lcom/quavoro/sdk/events/EGASdkErrorArea;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		[Register ("SessionStart")]
		public static EGASdkErrorArea SessionStart {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorArea>(_members.StaticFields.GetObjectValue ("SessionStart.Lcom/quavoro/sdk/events/EGASdkErrorArea;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		[Register ("Sql")]
		public static EGASdkErrorArea Sql {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorArea>(_members.StaticFields.GetObjectValue ("Sql.Lcom/quavoro/sdk/events/EGASdkErrorArea;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		/// <summary>
		/// Undefined is fetched the same way as every other constant, and this wrapper gives it no
		/// special handling.
		/// </summary>
		[Register ("Undefined")]
		public static EGASdkErrorArea Undefined {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorArea>(global::Com.Quavoro.Sdk.Events.EGASdkErrorArea._members.StaticFields.GetObjectValue ("Undefined.Lcom/quavoro/sdk/events/EGASdkErrorArea;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		/// <summary>
		/// Returns the raw JNI handle of the Java class held by _members, for binding code in the
		/// assembly that needs the class reference directly. The handle belongs to _members, so
		/// callers must not delete it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base class the same peer-member table that the static members use, so
		/// instance-level calls from Java.Lang.Object and Java.Lang.Enum resolve against this Java
		/// class.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Mirror type for Java type")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}
		/// <summary>
		/// ThresholdClass and ThresholdType give the base class the Java class and the managed type
		/// of this binding. The base type compares against them when it decides how to dispatch
		/// calls on an instance.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Mirror type for Java type")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Mirror type for Java type")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get {
				return _members.ManagedPeerType;
			}
		}

		/// <summary>
		/// The runtime calls this when GetObject needs a new managed wrapper for a Java reference.
		/// The transfer value tells the base constructor whether to take ownership of the incoming
		/// handle.
		/// </summary>
		internal EGASdkErrorArea (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk.events']/class[@name='EGASdkErrorArea']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("valueOf", "(I)Lcom/quavoro/sdk/events/EGASdkErrorArea;", "")]
		public static unsafe global::Com.Quavoro.Sdk.Events.EGASdkErrorArea ValueOf (int p0)
		{
			// The id is the Java method name, a dot, then its JNI signature: one int argument,
			// returning this enum type. The Java method decides which integer maps to which
			// constant; nothing here does.
			const string __id = "valueOf.(I)Lcom/quavoro/sdk/events/EGASdkErrorArea;";
			
			// stackalloc keeps the single argument on the stack for the call, which is why the
			// method is marked unsafe. The buffer is no longer valid once the method returns.
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
		
		var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
		// If the Java method returns null, the handle is zero and GetObject yields null, so
		// callers should check the result.
		return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorArea> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk.events']/class[@name='EGASdkErrorArea']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/quavoro/sdk/events/EGASdkErrorArea;", "")]
		public static unsafe global::Com.Quavoro.Sdk.Events.EGASdkErrorArea ValueOf (string p0)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/quavoro/sdk/events/EGASdkErrorArea;";
			// The C# string is copied into a new Java string as a local reference. The finally
			// block deletes that reference whether the call returns or throws, so repeated calls
			// do not fill the JNI local reference table.
			var p0_ = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0_);
			
			// A Java enum's valueOf(String) throws for a name that matches no constant exactly,
			// case included, and that exception surfaces from this call.
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorArea> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (p0_);
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk.events']/class[@name='EGASdkErrorArea']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/quavoro/sdk/events/EGASdkErrorArea;", "")]
		public static unsafe global::Com.Quavoro.Sdk.Events.EGASdkErrorArea[] Values ()
		{
			// Calls the Java enum's values method, which returns a fresh array in Java declaration
			// order. That order need not match the order of the properties in this class.
			const string __id = "values.()[Lcom/quavoro/sdk/events/EGASdkErrorArea;";
		
		var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
		// JNIEnv.GetArray copies the Java array into a managed array of EGASdkErrorArea wrappers
		// and, under TransferLocalRef, releases the local array reference. Changing the returned
		// array does not change anything on the Java side.
		return (Com.Quavoro.Sdk.Events.EGASdkErrorArea[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (Com.Quavoro.Sdk.Events.EGASdkErrorArea));
		}
		
		/// <summary>
		/// The single binding table for the Java class, keyed by its JNI name, through which every
		/// property and method above looks up fields and methods. Because it is a static readonly
		/// initializer, it is set before any static member here first touches it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quavoro/sdk/events/EGASdkErrorArea", typeof (EGASdkErrorArea));
	}
}
