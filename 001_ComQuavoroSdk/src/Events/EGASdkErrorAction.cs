/*
 * Exposes the constants of a Java enum class to C# as static properties. Each property asks the
 * shared _members table for the value of a Java static field, identified by name and type
 * descriptor. It then wraps the returned local JNI reference in an EGASdkErrorAction that takes
 * over that reference. No value is cached, so each read goes back through JNI. The members after
 * the constants tell the Java.Lang.Object base which Java class and managed type this wrapper
 * stands for, and the internal constructor lets the runtime wrap a reference it already holds.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Quavoro.Sdk.Events {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.quavoro.sdk.events']/class[@name='EGASdkErrorAction']"
	[global::Android.Runtime.Register ("com/quavoro/sdk/events/EGASdkErrorAction", DoNotGenerateAcw=true)]
	public sealed class EGASdkErrorAction : global::Java.Lang.Enum {

		/// <summary>
		/// The Register name, the C# property name and the string passed to GetObjectValue are
		/// separate copies, and only the string drives the lookup. It is the Java field name, a
		/// dot, and the JNI descriptor of the enum type, so InvalidAmount resolves to the field
		/// InvalidAmount of type com/quavoro/sdk/events/EGASdkErrorAction. A misspelt name or
		/// descriptor still compiles and fails only when the property is read.
		/// </summary>
		[Register ("InvalidAmount")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorAction InvalidAmount {
			get {
				// GetObjectValue yields a local reference; TransferLocalRef hands it to GetObject,
				// which becomes responsible for releasing it, so the handle must not be freed
				// again here.
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorAction>(_members.StaticFields.GetObjectValue ("InvalidAmount.Lcom/quavoro/sdk/events/EGASdkErrorAction;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("InvalidCurrency")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorAction InvalidCurrency {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorAction>(_members.StaticFields.GetObjectValue ("InvalidCurrency.Lcom/quavoro/sdk/events/EGASdkErrorAction;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("InvalidEventIdCharacters")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorAction InvalidEventIdCharacters {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorAction>(_members.StaticFields.GetObjectValue ("InvalidEventIdCharacters.Lcom/quavoro/sdk/events/EGASdkErrorAction;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("InvalidEventIdLength")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorAction InvalidEventIdLength {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorAction>(_members.StaticFields.GetObjectValue ("InvalidEventIdLength.Lcom/quavoro/sdk/events/EGASdkErrorAction;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("InvalidEventPartCharacters")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorAction InvalidEventPartCharacters {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorAction>(_members.StaticFields.GetObjectValue ("InvalidEventPartCharacters.Lcom/quavoro/sdk/events/EGASdkErrorAction;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("InvalidEventPartLength")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorAction InvalidEventPartLength {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorAction>(_members.StaticFields.GetObjectValue ("InvalidEventPartLength.Lcom/quavoro/sdk/events/EGASdkErrorAction;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("InvalidReceipt")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorAction InvalidReceipt {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorAction>(_members.StaticFields.GetObjectValue ("InvalidReceipt.Lcom/quavoro/sdk/events/EGASdkErrorAction;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("InvalidString")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorAction InvalidString {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorAction>(_members.StaticFields.GetObjectValue ("InvalidString.Lcom/quavoro/sdk/events/EGASdkErrorAction;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("InvalidType")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorAction InvalidType {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorAction>(_members.StaticFields.GetObjectValue ("InvalidType.Lcom/quavoro/sdk/events/EGASdkErrorAction;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("NotFoundInAvailableCurrencies")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorAction NotFoundInAvailableCurrencies {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorAction>(_members.StaticFields.GetObjectValue ("NotFoundInAvailableCurrencies.Lcom/quavoro/sdk/events/EGASdkErrorAction;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("NotFoundInAvailableItemTypes")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorAction NotFoundInAvailableItemTypes {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorAction>(_members.StaticFields.GetObjectValue ("NotFoundInAvailableItemTypes.Lcom/quavoro/sdk/events/EGASdkErrorAction;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Undefined is read exactly like the other constants; nothing in this type substitutes it
		/// for a missing or null value.
		/// </summary>
		[Register ("Undefined")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorAction Undefined {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorAction>(_members.StaticFields.GetObjectValue ("Undefined.Lcom/quavoro/sdk/events/EGASdkErrorAction;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("WrongProgressionOrder")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorAction WrongProgressionOrder {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorAction>(_members.StaticFields.GetObjectValue ("WrongProgressionOrder.Lcom/quavoro/sdk/events/EGASdkErrorAction;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// JNI class handle held by _members; callers may pass it to JNI calls but do not own it
		/// and must not delete it.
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
		/// Wraps an existing Java reference, with transfer stating whether the wrapper takes over,
		/// copies or leaves the handle's ownership. It is internal, so it is not part of the public
		/// surface, and other code obtains values through the static properties.
		/// </summary>
		internal EGASdkErrorAction (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{}

		/// <summary>
		/// Static readonly, so it is built during type initialization, before any property above
		/// can use it. The class name is in JNI slash form and must match the Register attribute on
		/// the class.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quavoro/sdk/events/EGASdkErrorAction", typeof (EGASdkErrorAction));
	}
}
