/*
 * Wraps the Java enum EGASdkErrorParameter so its constants can be read from C# and passed back to
 * Java. Every static property performs the same steps: look up a Java static field by name and
 * descriptor through _members, then wrap the local reference as a managed EGASdkErrorParameter
 * that owns it. The properties are listed alphabetically, and that order has no bearing on the
 * constants' ordinals, which Java.Lang.Enum.Ordinal reads from the Java side. The trailing members
 * bind the base class to this Java class and managed type.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Quavoro.Sdk.Events {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.quavoro.sdk.events']/class[@name='EGASdkErrorParameter']"
	[global::Android.Runtime.Register ("com/quavoro/sdk/events/EGASdkErrorParameter", DoNotGenerateAcw=true)]
	public sealed class EGASdkErrorParameter : global::Java.Lang.Enum {

		/// <summary>
		/// The string handed to GetObjectValue is the field name, a dot, then the descriptor
		/// Lcom/quavoro/sdk/events/EGASdkErrorParameter;. The lookup depends only on this string,
		/// not on the property name or the Register value. Renaming the property therefore leaves
		/// the lookup intact, while editing the string changes which field is read.
		/// </summary>
		[Register ("AdAction")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter AdAction {
			get {
				// TransferLocalRef gives the local reference from GetObjectValue to GetObject,
				// which then releases it; freeing the handle again afterwards would release it
				// twice.
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter>(_members.StaticFields.GetObjectValue ("AdAction.Lcom/quavoro/sdk/events/EGASdkErrorParameter;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Each read repeats the JNI field lookup and returns a wrapper. Code that tests a value
		/// against several constants in a loop can read each property once into a local.
		/// </summary>
		[Register ("AdNetworkName")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter AdNetworkName {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter>(_members.StaticFields.GetObjectValue ("AdNetworkName.Lcom/quavoro/sdk/events/EGASdkErrorParameter;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("AdNetworkVersion")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter AdNetworkVersion {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter>(_members.StaticFields.GetObjectValue ("AdNetworkVersion.Lcom/quavoro/sdk/events/EGASdkErrorParameter;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("AdPlacement")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter AdPlacement {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter>(_members.StaticFields.GetObjectValue ("AdPlacement.Lcom/quavoro/sdk/events/EGASdkErrorParameter;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("AdSdkName")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter AdSdkName {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter>(_members.StaticFields.GetObjectValue ("AdSdkName.Lcom/quavoro/sdk/events/EGASdkErrorParameter;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("AdType")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter AdType {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter>(_members.StaticFields.GetObjectValue ("AdType.Lcom/quavoro/sdk/events/EGASdkErrorParameter;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Amount is a constant of this enum, not a number; Name(), inherited from Java.Lang.Enum,
		/// returns the Java spelling of the constant, here Amount.
		/// </summary>
		[Register ("Amount")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter Amount {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter>(_members.StaticFields.GetObjectValue ("Amount.Lcom/quavoro/sdk/events/EGASdkErrorParameter;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("CartType")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter CartType {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter>(_members.StaticFields.GetObjectValue ("CartType.Lcom/quavoro/sdk/events/EGASdkErrorParameter;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("Currency")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter Currency {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter>(_members.StaticFields.GetObjectValue ("Currency.Lcom/quavoro/sdk/events/EGASdkErrorParameter;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("EventId")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter EventId {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter>(_members.StaticFields.GetObjectValue ("EventId.Lcom/quavoro/sdk/events/EGASdkErrorParameter;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("FlowType")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter FlowType {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter>(_members.StaticFields.GetObjectValue ("FlowType.Lcom/quavoro/sdk/events/EGASdkErrorParameter;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("ImpressionData")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter ImpressionData {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter>(_members.StaticFields.GetObjectValue ("ImpressionData.Lcom/quavoro/sdk/events/EGASdkErrorParameter;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("ItemId")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter ItemId {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter>(_members.StaticFields.GetObjectValue ("ItemId.Lcom/quavoro/sdk/events/EGASdkErrorParameter;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("ItemType")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter ItemType {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter>(_members.StaticFields.GetObjectValue ("ItemType.Lcom/quavoro/sdk/events/EGASdkErrorParameter;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("Message")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter Message {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter>(_members.StaticFields.GetObjectValue ("Message.Lcom/quavoro/sdk/events/EGASdkErrorParameter;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("Progression")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter Progression {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter>(_members.StaticFields.GetObjectValue ("Progression.Lcom/quavoro/sdk/events/EGASdkErrorParameter;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Progression and ProgressionStatus read different fields, each through its own key
		/// string. Copying one accessor to make another requires changing both the Register value
		/// and the field string.
		/// </summary>
		[Register ("ProgressionStatus")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter ProgressionStatus {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter>(_members.StaticFields.GetObjectValue ("ProgressionStatus.Lcom/quavoro/sdk/events/EGASdkErrorParameter;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("Receipt")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter Receipt {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter>(_members.StaticFields.GetObjectValue ("Receipt.Lcom/quavoro/sdk/events/EGASdkErrorParameter;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("Severity")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter Severity {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter>(_members.StaticFields.GetObjectValue ("Severity.Lcom/quavoro/sdk/events/EGASdkErrorParameter;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		[Register ("Store")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter Store {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter>(_members.StaticFields.GetObjectValue ("Store.Lcom/quavoro/sdk/events/EGASdkErrorParameter;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Undefined is fetched like any other constant; no code in this type falls back to it when
		/// a lookup fails.
		/// </summary>
		[Register ("Undefined")]
		public static global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter Undefined {
			get {
				return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Events.EGASdkErrorParameter>(_members.StaticFields.GetObjectValue ("Undefined.Lcom/quavoro/sdk/events/EGASdkErrorParameter;").Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Returned for use in JNI calls; ownership stays with _members, so callers must not delete
		/// it.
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
		/// Entry point for wrapping a Java reference the runtime already has; transfer decides
		/// whether the wrapper owns, copies or merely borrows javaReference. It is internal, so it
		/// is not part of the public surface.
		/// </summary>
		internal EGASdkErrorParameter (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{}

		/// <summary>
		/// Built once when the type is initialized, before any accessor runs. Every property,
		/// class_ref and both threshold members read from it, so the class path here must stay
		/// identical to the one in the Register attribute.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/quavoro/sdk/events/EGASdkErrorParameter", typeof (EGASdkErrorParameter));
	}
}
