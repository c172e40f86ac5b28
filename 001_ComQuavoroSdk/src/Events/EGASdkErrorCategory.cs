/*
 * Wraps the Java enum com/quavoro/sdk/events/EGASdkErrorCategory as a sealed C# class, using the
 * same pattern as the error-area binding. Static properties read the Java enum's static fields
 * through JNI, and ValueOf and Values call its static methods. The shared _members object resolves
 * every field and method. Each read returns a managed peer that takes over the JNI local
 * reference.
 */
using System;
using Java.Interop;
using Android.Runtime;

namespace Com.Quavoro.Sdk.Events
{
	[Register ("com/quavoro/sdk/events/EGASdkErrorCategory", DoNotGenerateAcw=true)]
	public sealed class EGASdkErrorCategory : Java.Lang.Enum
	{
		
		/// <summary>
		/// Database and the other five properties each read the static field named in their key,
		/// which is the field name plus its JNI type signature. A mismatch with the Java class
		/// shows up only at run time, when the lookup fails.
		/// </summary>
		[Register ("Database")]
		public static EGASdkErrorCategory Database {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorCategory>(_members.StaticFields.GetObjectValue ("Database.Lcom/quavoro/sdk/events/EGASdkErrorCategory;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		[Register ("EventValidation")]
		public static EGASdkErrorCategory EventValidation {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorCategory>(_members.StaticFields.GetObjectValue ("EventValidation.Lcom/quavoro/sdk/events/EGASdkErrorCategory;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		[Register ("Http")]
		public static EGASdkErrorCategory Http {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorCategory>(_members.StaticFields.GetObjectValue ("Http.Lcom/quavoro/sdk/events/EGASdkErrorCategory;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		[Register ("Init")]
		public static EGASdkErrorCategory Init {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorCategory>(_members.StaticFields.GetObjectValue ("Init.Lcom/quavoro/sdk/events/EGASdkErrorCategory;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		[Register ("Json")]
		public static EGASdkErrorCategory Json {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorCategory>(_members.StaticFields.GetObjectValue ("Json.Lcom/quavoro/sdk/events/EGASdkErrorCategory;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		[Register ("Undefined")]
		public static EGASdkErrorCategory Undefined {
			get {
				return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorCategory>(_members.StaticFields.GetObjectValue ("Undefined.Lcom/quavoro/sdk/events/EGASdkErrorCategory;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}
		
		/// <summary>
		/// Raw JNI handle of the Java class, which is owned by _members; callers must not delete
		/// it.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Exposes the shared _members to the Java.Interop base class so that instance calls
		/// resolve against this Java class. ThresholdClass and ThresholdType below supply the same
		/// class and the managed type.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "Mirror type for Java type")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}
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
		/// The runtime calls this when it wraps a Java reference. The transfer value says whether
		/// the base constructor takes ownership of the handle.
		/// </summary>
		internal EGASdkErrorCategory (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk.events']/class[@name='EGASdkErrorCategory']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='int']]"
		[Register ("valueOf", "(I)Lcom/quavoro/sdk/events/EGASdkErrorCategory;", "")]
		public static unsafe global::Com.Quavoro.Sdk.Events.EGASdkErrorCategory ValueOf (int p0)
		{
			// The Java valueOf(int) method defines which integer maps to which constant. A null
			// result from Java becomes a null C# reference.
			const string __id = "valueOf.(I)Lcom/quavoro/sdk/events/EGASdkErrorCategory;";
			
			var __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue (p0);
		
		var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
		return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorCategory> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk.events']/class[@name='EGASdkErrorCategory']/method[@name='valueOf' and count(parameter)=1 and parameter[1][@type='java.lang.String']]"
		[Register ("valueOf", "(Ljava/lang/String;)Lcom/quavoro/sdk/events/EGASdkErrorCategory;", "")]
		public static unsafe global::Com.Quavoro.Sdk.Events.EGASdkErrorCategory ValueOf (string p0)
		{
			const string __id = "valueOf.(Ljava/lang/String;)Lcom/quavoro/sdk/events/EGASdkErrorCategory;";
			// The Java string copy is a local reference. It is deleted in the finally block even
			// if valueOf throws, for example when the name matches no constant.
			var p0_ = global::Android.Runtime.JNIEnv.NewString (p0);
			try {
				var __args = stackalloc JniArgumentValue [1];
				__args [0] = new JniArgumentValue (p0_);
			
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
			return global::Java.Lang.Object.GetObject<Com.Quavoro.Sdk.Events.EGASdkErrorCategory> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				JNIEnv.DeleteLocalRef (p0_);
			}
		}
		
		// Metadata.xml XPath method reference: path="/api/package[@name='com.quavoro.sdk.events']/class[@name='EGASdkErrorCategory']/method[@name='values' and count(parameter)=0]"
		[Register ("values", "()[Lcom/quavoro/sdk/events/EGASdkErrorCategory;", "")]
		public static unsafe global::Com.Quavoro.Sdk.Events.EGASdkErrorCategory[] Values ()
		{
			// Each call returns a new managed array copied from the Java array, in the Java enum's
			// declaration order.
			const string __id = "values.()[Lcom/quavoro/sdk/events/EGASdkErrorCategory;";
		
		var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
		return (Com.Quavoro.Sdk.Events.EGASdkErrorCategory[]) JNIEnv.GetArray (__rm.Handle, JniHandleOwnership.TransferLocalRef, typeof (Com.Quavoro.Sdk.Events.EGASdkErrorCategory));
		}
		
		/// <summary>
		/// Static readonly, so it is initialized before any static member of this class first uses
		/// it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quavoro/sdk/events/EGASdkErrorCategory", typeof (EGASdkErrorCategory));
	}
}
