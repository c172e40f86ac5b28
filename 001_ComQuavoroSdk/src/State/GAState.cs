/*
 * Exposes the static state and operations of the Java class com/quavoro/sdk/state/GAState to C#
 * through JNI. Each property or method packs its arguments into JniArgumentValue slots, calls the
 * matching static Java method through the shared _members table by its name and JNI signature, and
 * converts the returned reference or primitive back to a managed value. No value is cached on the
 * managed side, so every read is a fresh call into Java. The RemoteConfigs event is the only
 * instance member with behaviour: it attaches managed handlers to a Java listener registered
 * through AddRemoteConfigsListener and RemoveRemoteConfigsListener.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using QuavoRoSDK.Internal;
using Java.Interop;
using Java.Lang;

namespace Com.Quavoro.Sdk.State
{
    /// <summary>
    /// The Register attribute binds this type to the existing Java class named here.
    /// DoNotGenerateAcw marks it as wrapping that class rather than needing its own Java-side
    /// wrapper type.
    /// </summary>
    [Register("com/quavoro/sdk/state/GAState", DoNotGenerateAcw = true)]
    public class GAState : Java.Lang.Object
    {
        /// <summary>
        /// Holds, weakly, the listener implementor that RemoteConfigs shares across its add and
        /// remove calls. Only EventHelper reads or replaces it. Because the reference is weak, this
        /// field alone does not keep the implementor alive.
        /// </summary>
        private WeakReference weak_implementor_AddRemoteConfigsListener;

        /// <summary>
        /// Raw JNI handle of the Java class, taken from the peer type resolved by _members. It is
        /// the same handle ThresholdClass returns.
        /// </summary>
        internal static nint class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Returns the shared static member table, so the base Java.Lang.Object resolves any
        /// instance-level JNI lookups against the same Java class as the static calls below.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        public override JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        /// <summary>
        /// Tells the base class which Java class this binding corresponds to. It must match the
        /// class named in _members, or calls made through the base would target a different class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        protected override nint ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        /// <summary>
        /// Managed counterpart of ThresholdClass. It is the type _members was built with.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never), EditorBrowsable(EditorBrowsableState.Never)]
        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Lets the runtime wrap an existing Java GAState object. The transfer value says whether
        /// the wrapper takes ownership of the reference it is given, for example by releasing a
        /// local reference after taking its own.
        /// </summary>
        protected GAState(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// Pattern for the string getters: InvokeObjectMethod returns a JNI local reference, and
        /// GetString with TransferLocalRef turns it into a managed string and releases that
        /// reference. A Java null comes back as a C# null.
        /// </summary>
        public static unsafe string ABTestingId
        {
            [Register("getABTestingId", "()Ljava/lang/String;", "")]
            get
            {
                // The key "getABTestingId.()Ljava/lang/String;" is the Java method name plus its
                // JNI signature. Both parts must match the Java method exactly, or the lookup
                // fails when the getter first runs.
                return JNIEnv.GetString(_members.StaticMethods.InvokeObjectMethod("getABTestingId.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public static unsafe string ABTestingVariantId
        {
            [Register("getABTestingVariantId", "()Ljava/lang/String;", "")]
            get
            {
                return JNIEnv.GetString(_members.StaticMethods.InvokeObjectMethod("getABTestingVariantId.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// The signature "J" is a Java long, read directly as Int64. A primitive result carries no
        /// reference, so nothing has to be released.
        /// </summary>
        public static unsafe long ClientTsAdjusted
        {
            [Register("getClientTsAdjusted", "()J", "")]
            get
            {
                return _members.StaticMethods.InvokeInt64Method("getClientTsAdjusted.()J", null);
            }
        }

        /// <summary>
        /// The three Dimension getters differ only in the Java method they call. Each read goes to
        /// Java again, so two reads can differ if Java-side state changed between them.
        /// </summary>
        public static unsafe string Dimension01
        {
            [Register("getDimension01", "()Ljava/lang/String;", "")]
            get
            {
                return JNIEnv.GetString(_members.StaticMethods.InvokeObjectMethod("getDimension01.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public static unsafe string Dimension02
        {
            [Register("getDimension02", "()Ljava/lang/String;", "")]
            get
            {
                return JNIEnv.GetString(_members.StaticMethods.InvokeObjectMethod("getDimension02.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public static unsafe string Dimension03
        {
            [Register("getDimension03", "()Ljava/lang/String;", "")]
            get
            {
                return JNIEnv.GetString(_members.StaticMethods.InvokeObjectMethod("getDimension03.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// GetObject wraps the returned local reference in a managed JSONObject and takes ownership
        /// of that reference through TransferLocalRef. A Java null yields null.
        /// </summary>
        public static unsafe Org.Json.JSONObject EventAnnotations
        {
            [Register("getEventAnnotations", "()Lorg/json/JSONObject;", "")]
            get
            {
                return GetObject<Org.Json.JSONObject>(_members.StaticMethods.InvokeObjectMethod("getEventAnnotations.()Lorg/json/JSONObject;", null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public static unsafe string GameKey
        {
            [Register("getGameKey", "()Ljava/lang/String;", "")]
            get
            {
                return JNIEnv.GetString(_members.StaticMethods.InvokeObjectMethod("getGameKey.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// The getter wraps the Java Map in a JavaDictionary view keyed by string. Reads and writes
        /// through that view act on the Java map rather than on a separate managed copy.
        /// </summary>
        public static unsafe IDictionary<string, Java.Lang.Object> GlobalCustomEventFields
        {
            [Register("getGlobalCustomEventFields", "()Ljava/util/Map;", "")]
            get
            {
                return JavaDictionary<string, Java.Lang.Object>.FromJniHandle(_members.StaticMethods.InvokeObjectMethod("getGlobalCustomEventFields.()Ljava/util/Map;", null).Handle, JniHandleOwnership.TransferLocalRef);
            }
            [Register("setGlobalCustomEventFields", "(Ljava/util/Map;)V", "")]
            set
            {
                // Turns the managed dictionary into a Java Map local reference for the call. The
                // matching release happens in the finally block below.
                IntPtr native_value = JavaDictionary<string, Java.Lang.Object>.ToLocalJniHandle(value);
                try
                {
                    JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                    __args[0] = new JniArgumentValue(native_value);
                    _members.StaticMethods.InvokeVoidMethod("setGlobalCustomEventFields.(Ljava/util/Map;)V", __args);
                }
                finally
                {
                    // The local reference is released even if the Java call throws. KeepAlive
                    // stops the managed dictionary from being collected before the call has
                    // finished with its converted form.
                    JNIEnv.DeleteLocalRef(native_value);
                    GC.KeepAlive(value);
                }
            }
        }

        public static unsafe string Identifier
        {
            [Register("getIdentifier", "()Ljava/lang/String;", "")]
            get
            {
                return JNIEnv.GetString(_members.StaticMethods.InvokeObjectMethod("getIdentifier.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public static unsafe Org.Json.JSONObject InitAnnotations
        {
            [Register("getInitAnnotations", "()Lorg/json/JSONObject;", "")]
            get
            {
                return GetObject<Org.Json.JSONObject>(_members.StaticMethods.InvokeObjectMethod("getInitAnnotations.()Lorg/json/JSONObject;", null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// The getter maps to isInitialized and the setter to setInitialized. The bool is passed as
        /// a Java boolean ("Z") in the single argument slot.
        /// </summary>
        public static unsafe bool Initialized
        {
            [Register("isInitialized", "()Z", "")]
            get
            {
                return _members.StaticMethods.InvokeBooleanMethod("isInitialized.()Z", null);
            }
            [Register("setInitialized", "(Z)V", "")]
            set
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.StaticMethods.InvokeVoidMethod("setInitialized.(Z)V", __args);
            }
        }

        /// <summary>
        /// Each of these boolean getters is a single call with no arguments. The null argument
        /// pointer matches the empty "()" in its signature.
        /// </summary>
        public static unsafe bool IsAutoDetectAppVersionEnabled
        {
            [Register("isAutoDetectAppVersionEnabled", "()Z", "")]
            get
            {
                return _members.StaticMethods.InvokeBooleanMethod("isAutoDetectAppVersionEnabled.()Z", null);
            }
        }

        public static unsafe bool IsEnabled
        {
            [Register("isEnabled", "()Z", "")]
            get
            {
                return _members.StaticMethods.InvokeBooleanMethod("isEnabled.()Z", null);
            }
        }

        public static unsafe bool IsEventSubmissionEnabled
        {
            [Register("isEventSubmissionEnabled", "()Z", "")]
            get
            {
                return _members.StaticMethods.InvokeBooleanMethod("isEventSubmissionEnabled.()Z", null);
            }
        }

        public static unsafe bool IsRemoteConfigsReady
        {
            [Register("isRemoteConfigsReady", "()Z", "")]
            get
            {
                return _members.StaticMethods.InvokeBooleanMethod("isRemoteConfigsReady.()Z", null);
            }
        }

        /// <summary>
        /// The setter writes through setNewInstall, so the next read reflects whatever the Java
        /// side now holds.
        /// </summary>
        public static unsafe bool NewInstall
        {
            [Register("isNewInstall", "()Z", "")]
            get
            {
                return _members.StaticMethods.InvokeBooleanMethod("isNewInstall.()Z", null);
            }
            [Register("setNewInstall", "(Z)V", "")]
            set
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(value);
                _members.StaticMethods.InvokeVoidMethod("setNewInstall.(Z)V", __args);
            }
        }

        /// <summary>
        /// Returns the remote configuration content as the Java side renders it to a string.
        /// Nothing is parsed here.
        /// </summary>
        public static unsafe string RemoteConfigsContentAsString
        {
            [Register("getRemoteConfigsContentAsString", "()Ljava/lang/String;", "")]
            get
            {
                return JNIEnv.GetString(_members.StaticMethods.InvokeObjectMethod("getRemoteConfigsContentAsString.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public static unsafe Org.Json.JSONObject SdkErrorEventAnnotations
        {
            [Register("getSdkErrorEventAnnotations", "()Lorg/json/JSONObject;", "")]
            get
            {
                return GetObject<Org.Json.JSONObject>(_members.StaticMethods.InvokeObjectMethod("getSdkErrorEventAnnotations.()Lorg/json/JSONObject;", null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Marshalled like the other string getters, with no managed-side copy kept.
        /// </summary>
        public static unsafe string SecretKey
        {
            [Register("getSecretKey", "()Ljava/lang/String;", "")]
            get
            {
                return JNIEnv.GetString(_members.StaticMethods.InvokeObjectMethod("getSecretKey.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        public static unsafe string SessionId
        {
            [Register("getSessionId", "()Ljava/lang/String;", "")]
            get
            {
                return JNIEnv.GetString(_members.StaticMethods.InvokeObjectMethod("getSessionId.()Ljava/lang/String;", null).Handle, JniHandleOwnership.TransferLocalRef);
            }
        }

        /// <summary>
        /// Signature "I" is a Java int, read as Int32. TransactionNum uses the same form further
        /// down.
        /// </summary>
        public static unsafe int SessionNum
        {
            [Register("getSessionNum", "()I", "")]
            get
            {
                return _members.StaticMethods.InvokeInt32Method("getSessionNum.()I", null);
            }
        }

        /// <summary>
        /// Signature "J" is a Java long, read as Int64.
        /// </summary>
        public static unsafe long SessionStart
        {
            [Register("getSessionStart", "()J", "")]
            get
            {
                return _members.StaticMethods.InvokeInt64Method("getSessionStart.()J", null);
            }
        }

        public static unsafe int TransactionNum
        {
            [Register("getTransactionNum", "()I", "")]
            get
            {
                return _members.StaticMethods.InvokeInt32Method("getTransactionNum.()I", null);
            }
        }

        /// <summary>
        /// Registers a listener on the Java class. Because the call is static, the registration is
        /// class-wide rather than tied to any GAState instance.
        /// </summary>
        [Register("addRemoteConfigsListener", "(Lcom/quavoro/sdk/IRemoteConfigsListener;)V", "")]
        public static unsafe void AddRemoteConfigsListener(IRemoteConfigsListener p0)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                // A null listener is sent as a Java null. Any other value is cast to
                // Java.Lang.Object to reach its JNI handle, so an implementation that does not
                // derive from Java.Lang.Object throws InvalidCastException here.
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((Java.Lang.Object)p0).Handle);
                _members.StaticMethods.InvokeVoidMethod("addRemoteConfigsListener.(Lcom/quavoro/sdk/IRemoteConfigsListener;)V", __args);
            }
            finally
            {
                // Keeps the managed listener alive until the Java call returns, so its handle
                // stays valid while Java still uses it.
                GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// Pattern for the single-string methods: NewString creates a Java string local reference,
        /// it goes into the only argument slot, and the finally block releases it.
        /// </summary>
        [Register("clearProgressionTries", "(Ljava/lang/String;)V", "")]
        public static unsafe void ClearProgressionTries(string p0)
        {
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                _members.StaticMethods.InvokeVoidMethod("clearProgressionTries.(Ljava/lang/String;)V", __args);
            }
            finally
            {
                // The release sits in finally so the reference is freed even when the Java call
                // throws. Otherwise it would stay in the thread's local reference table until the
                // native frame ends.
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// A method with no parameters passes a null argument pointer, which matches "()V".
        /// </summary>
        [Register("endSessionAndStopQueue", "()V", "")]
        public static unsafe void EndSessionAndStopQueue()
        {
            _members.StaticMethods.InvokeVoidMethod("endSessionAndStopQueue.()V", null);
        }

        /// <summary>
        /// The Int32 result is read before the finally block runs, so releasing the argument string
        /// cannot affect the value returned.
        /// </summary>
        [Register("getProgressionTries", "(Ljava/lang/String;)I", "")]
        public static unsafe int GetProgressionTries(string p0)
        {
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                return _members.StaticMethods.InvokeInt32Method("getProgressionTries.(Ljava/lang/String;)I", __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// Both strings are converted before the try. The signature's argument order is kept: p0
        /// goes into slot 0 and p1 into slot 1. The result string's local reference is taken over
        /// by GetString, and both argument references are released in finally.
        /// </summary>
        [Register("getRemoteConfigsStringValue", "(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", "")]
        public static unsafe string GetRemoteConfigsStringValue(string p0, string p1)
        {
            IntPtr native_p0 = JNIEnv.NewString(p0);
            IntPtr native_p1 = JNIEnv.NewString(p1);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(native_p0);
                __args[1] = new JniArgumentValue(native_p1);
                JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod("getRemoteConfigsStringValue.(Ljava/lang/String;Ljava/lang/String;)Ljava/lang/String;", __args);
                return JNIEnv.GetString(__result.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
                JNIEnv.DeleteLocalRef(native_p1);
            }
        }

        /// <summary>
        /// Passes one string and returns the Java boolean result unchanged. The sibling methods for
        /// 02, 03, resource currency and item type follow the same form and differ only in the Java
        /// method called.
        /// </summary>
        [Register("hasAvailableCustomDimensions01", "(Ljava/lang/String;)Z", "")]
        public static unsafe bool HasAvailableCustomDimensions01(string p0)
        {
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                return _members.StaticMethods.InvokeBooleanMethod("hasAvailableCustomDimensions01.(Ljava/lang/String;)Z", __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        [Register("hasAvailableCustomDimensions02", "(Ljava/lang/String;)Z", "")]
        public static unsafe bool HasAvailableCustomDimensions02(string p0)
        {
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                return _members.StaticMethods.InvokeBooleanMethod("hasAvailableCustomDimensions02.(Ljava/lang/String;)Z", __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        [Register("hasAvailableCustomDimensions03", "(Ljava/lang/String;)Z", "")]
        public static unsafe bool HasAvailableCustomDimensions03(string p0)
        {
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                return _members.StaticMethods.InvokeBooleanMethod("hasAvailableCustomDimensions03.(Ljava/lang/String;)Z", __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        [Register("hasAvailableResourceCurrency", "(Ljava/lang/String;)Z", "")]
        public static unsafe bool HasAvailableResourceCurrency(string p0)
        {
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                return _members.StaticMethods.InvokeBooleanMethod("hasAvailableResourceCurrency.(Ljava/lang/String;)Z", __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        [Register("hasAvailableResourceItemType", "(Ljava/lang/String;)Z", "")]
        public static unsafe bool HasAvailableResourceItemType(string p0)
        {
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                return _members.StaticMethods.InvokeBooleanMethod("hasAvailableResourceItemType.(Ljava/lang/String;)Z", __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// Marshalled like ClearProgressionTries but calls incrementProgressionTries. It returns
        /// nothing, so any change is only visible through GetProgressionTries.
        /// </summary>
        [Register("incrementProgressionTries", "(Ljava/lang/String;)V", "")]
        public static unsafe void IncrementProgressionTries(string p0)
        {
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                _members.StaticMethods.InvokeVoidMethod("incrementProgressionTries.(Ljava/lang/String;)V", __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// IncrementSessionNum, IncrementTransactionNum and InternalInitialize each call a
        /// no-argument void Java method and return nothing.
        /// </summary>
        [Register("incrementSessionNum", "()V", "")]
        public static unsafe void IncrementSessionNum()
        {
            _members.StaticMethods.InvokeVoidMethod("incrementSessionNum.()V", null);
        }

        [Register("incrementTransactionNum", "()V", "")]
        public static unsafe void IncrementTransactionNum()
        {
            _members.StaticMethods.InvokeVoidMethod("incrementTransactionNum.()V", null);
        }

        [Register("internalInitialize", "()V", "")]
        public static unsafe void InternalInitialize()
        {
            _members.StaticMethods.InvokeVoidMethod("internalInitialize.()V", null);
        }

        /// <summary>
        /// The mirror of AddRemoteConfigsListener, with the same null handling, the same cast
        /// requirement and the same KeepAlive.
        /// </summary>
        [Register("removeRemoteConfigsListener", "(Lcom/quavoro/sdk/IRemoteConfigsListener;)V", "")]
        public static unsafe void RemoveRemoteConfigsListener(IRemoteConfigsListener p0)
        {
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue((p0 == null) ? IntPtr.Zero : ((Java.Lang.Object)p0).Handle);
                _members.StaticMethods.InvokeVoidMethod("removeRemoteConfigsListener.(Lcom/quavoro/sdk/IRemoteConfigsListener;)V", __args);
            }
            finally
            {
                GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// Takes no arguments and calls resumeSessionAndStartQueue. EndSessionAndStopQueue above is
        /// its counterpart.
        /// </summary>
        [Register("resumeSessionAndStartQueue", "()V", "")]
        public static unsafe void ResumeSessionAndStartQueue()
        {
            _members.StaticMethods.InvokeVoidMethod("resumeSessionAndStartQueue.()V", null);
        }

        /// <summary>
        /// Returns the Java boolean from sessionIsStarted unchanged.
        /// </summary>
        [Register("sessionIsStarted", "()Z", "")]
        public static unsafe bool SessionIsStarted()
        {
            return _members.StaticMethods.InvokeBooleanMethod("sessionIsStarted.()Z", null);
        }

        /// <summary>
        /// The bool goes into the only argument slot as a Java boolean. The other single-bool
        /// setters below follow the same form.
        /// </summary>
        [Register("setAutoDetectAppVersion", "(Z)V", "")]
        public static unsafe void SetAutoDetectAppVersion(bool p0)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            _members.StaticMethods.InvokeVoidMethod("setAutoDetectAppVersion.(Z)V", __args);
        }

        /// <summary>
        /// Pattern for the string-array setters. Because of params,
        /// SetAvailableCustomDimensions01("a", "b") arrives as a two-element array in that order,
        /// and a call with no arguments passes an empty array rather than null.
        /// </summary>
        [Register("setAvailableCustomDimensions01", "([Ljava/lang/String;)V", "")]
        public unsafe static void SetAvailableCustomDimensions01(params string[] p0)
        {
            // NewArray builds a Java String[] local reference holding the managed elements in the
            // same order.
            IntPtr native_p0 = JNIEnv.NewArray(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                _members.StaticMethods.InvokeVoidMethod("setAvailableCustomDimensions01.([Ljava/lang/String;)V", __args);
            }
            finally
            {
                // When p0 is null there is no Java array to copy from or release, so both steps
                // are skipped.
                if (p0 != null)
                {
                    // Copies the Java array's elements back into p0 after the call. Any element
                    // the Java method changed in place is therefore reflected in the caller's
                    // managed array.
                    JNIEnv.CopyArray(native_p0, p0);
                    JNIEnv.DeleteLocalRef(native_p0);
                }

                GC.KeepAlive(p0);
            }
        }

        [Register("setAvailableCustomDimensions02", "([Ljava/lang/String;)V", "")]
        public unsafe static void SetAvailableCustomDimensions02(params string[] p0)
        {
            IntPtr native_p0 = JNIEnv.NewArray(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                _members.StaticMethods.InvokeVoidMethod("setAvailableCustomDimensions02.([Ljava/lang/String;)V", __args);
            }
            finally
            {
                if (p0 != null)
                {
                    JNIEnv.CopyArray(native_p0, p0);
                    JNIEnv.DeleteLocalRef(native_p0);
                }

                GC.KeepAlive(p0);
            }
        }

        [Register("setAvailableCustomDimensions03", "([Ljava/lang/String;)V", "")]
        public unsafe static void SetAvailableCustomDimensions03(params string[] p0)
        {
            IntPtr native_p0 = JNIEnv.NewArray(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                _members.StaticMethods.InvokeVoidMethod("setAvailableCustomDimensions03.([Ljava/lang/String;)V", __args);
            }
            finally
            {
                if (p0 != null)
                {
                    JNIEnv.CopyArray(native_p0, p0);
                    JNIEnv.DeleteLocalRef(native_p0);
                }

                GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// For example, SetAvailableResourceCurrencies("gems", "gold") sends a Java String[2] with
        /// "gems" at index 0 and "gold" at index 1. It then copies that array back into the managed
        /// array and releases it.
        /// </summary>
        [Register("setAvailableResourceCurrencies", "([Ljava/lang/String;)V", "")]
        public unsafe static void SetAvailableResourceCurrencies(params string[] p0)
        {
            IntPtr native_p0 = JNIEnv.NewArray(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                _members.StaticMethods.InvokeVoidMethod("setAvailableResourceCurrencies.([Ljava/lang/String;)V", __args);
            }
            finally
            {
                if (p0 != null)
                {
                    JNIEnv.CopyArray(native_p0, p0);
                    JNIEnv.DeleteLocalRef(native_p0);
                }

                GC.KeepAlive(p0);
            }
        }

        [Register("setAvailableResourceItemTypes", "([Ljava/lang/String;)V", "")]
        public unsafe static void SetAvailableResourceItemTypes(params string[] p0)
        {
            IntPtr native_p0 = JNIEnv.NewArray(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                _members.StaticMethods.InvokeVoidMethod("setAvailableResourceItemTypes.([Ljava/lang/String;)V", __args);
            }
            finally
            {
                if (p0 != null)
                {
                    JNIEnv.CopyArray(native_p0, p0);
                    JNIEnv.DeleteLocalRef(native_p0);
                }

                GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// Sends one string to setBuild and frees its local reference afterwards, as in the other
        /// single-string setters.
        /// </summary>
        [Register("setBuild", "(Ljava/lang/String;)V", "")]
        public static unsafe void SetBuild(string p0)
        {
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                _members.StaticMethods.InvokeVoidMethod("setBuild.(Ljava/lang/String;)V", __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// The custom dimension setters are identical apart from which of the three Java setters
        /// they call.
        /// </summary>
        [Register("setCustomDimension01", "(Ljava/lang/String;)V", "")]
        public static unsafe void SetCustomDimension01(string p0)
        {
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                _members.StaticMethods.InvokeVoidMethod("setCustomDimension01.(Ljava/lang/String;)V", __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        [Register("setCustomDimension02", "(Ljava/lang/String;)V", "")]
        public static unsafe void SetCustomDimension02(string p0)
        {
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                _members.StaticMethods.InvokeVoidMethod("setCustomDimension02.(Ljava/lang/String;)V", __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        [Register("setCustomDimension03", "(Ljava/lang/String;)V", "")]
        public static unsafe void SetCustomDimension03(string p0)
        {
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                _members.StaticMethods.InvokeVoidMethod("setCustomDimension03.(Ljava/lang/String;)V", __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        [Register("setEnableErrorReporting", "(Z)V", "")]
        public static unsafe void SetEnableErrorReporting(bool p0)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            _members.StaticMethods.InvokeVoidMethod("setEnableErrorReporting.(Z)V", __args);
        }

        [Register("setEnableEventSubmission", "(Z)V", "")]
        public static unsafe void SetEnableEventSubmission(bool p0)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            _members.StaticMethods.InvokeVoidMethod("setEnableEventSubmission.(Z)V", __args);
        }

        /// <summary>
        /// Sends two strings in the order p0 then p1. Both local references are released in finally
        /// even if the Java call throws.
        /// </summary>
        [Register("setKeys", "(Ljava/lang/String;Ljava/lang/String;)V", "")]
        public static unsafe void SetKeys(string p0, string p1)
        {
            IntPtr native_p0 = JNIEnv.NewString(p0);
            IntPtr native_p1 = JNIEnv.NewString(p1);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[2];
                __args[0] = new JniArgumentValue(native_p0);
                __args[1] = new JniArgumentValue(native_p1);
                _members.StaticMethods.InvokeVoidMethod("setKeys.(Ljava/lang/String;Ljava/lang/String;)V", __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
                JNIEnv.DeleteLocalRef(native_p1);
            }
        }

        [Register("setManualSessionHandling", "(Z)V", "")]
        public static unsafe void SetManualSessionHandling(bool p0)
        {
            JniArgumentValue* __args = stackalloc JniArgumentValue[1];
            __args[0] = new JniArgumentValue(p0);
            _members.StaticMethods.InvokeVoidMethod("setManualSessionHandling.(Z)V", __args);
        }

        /// <summary>
        /// Marshals the id string the same way as SetBuild.
        /// </summary>
        [Register("setUserId", "(Ljava/lang/String;)V", "")]
        public static unsafe void SetUserId(string p0)
        {
            IntPtr native_p0 = JNIEnv.NewString(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                _members.StaticMethods.InvokeVoidMethod("setUserId.(Ljava/lang/String;)V", __args);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
            }
        }

        /// <summary>
        /// Returns the Java boolean unchanged. UseManualSessionHandling below has the same form.
        /// </summary>
        [Register("useErrorReporting", "()Z", "")]
        public static unsafe bool UseErrorReporting()
        {
            return _members.StaticMethods.InvokeBooleanMethod("useErrorReporting.()Z", null);
        }

        [Register("useManualSessionHandling", "()Z", "")]
        public static unsafe bool UseManualSessionHandling()
        {
            return _members.StaticMethods.InvokeBooleanMethod("useManualSessionHandling.()Z", null);
        }

        /// <summary>
        /// Converts the dictionary to a Java Map, calls the Java method, and wraps the returned
        /// JSONObject. Whatever the Java method does to validate or clean the map decides the
        /// result; nothing here changes its entries.
        /// </summary>
        [Register("validateAndCleanCustomFields", "(Ljava/util/Map;)Lorg/json/JSONObject;", "")]
        public static unsafe Org.Json.JSONObject ValidateAndCleanCustomFields(IDictionary<string, Java.Lang.Object> p0)
        {
            IntPtr native_p0 = JavaDictionary<string, Java.Lang.Object>.ToLocalJniHandle(p0);
            try
            {
                JniArgumentValue* __args = stackalloc JniArgumentValue[1];
                __args[0] = new JniArgumentValue(native_p0);
                JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod("validateAndCleanCustomFields.(Ljava/util/Map;)Lorg/json/JSONObject;", __args);
                // TransferLocalRef hands the returned reference to the JSONObject wrapper. A Java
                // null becomes a C# null.
                return GetObject<Org.Json.JSONObject>(__result.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                JNIEnv.DeleteLocalRef(native_p0);
                GC.KeepAlive(p0);
            }
        }

        /// <summary>
        /// An instance event backed by the class-wide static registration methods. Handlers added
        /// through different GAState instances each get their own implementor, but all of them
        /// register with the same Java class.
        /// </summary>
        public event EventHandler RemoteConfigs
        {
            add
            {
                // EventHelper reuses the implementor held in the weak field when it is still
                // alive. Otherwise it creates one through
                // __CreateIRemoteConfigsListenerImplementor and registers it through
                // AddRemoteConfigsListener, and then the delegate attaches this handler to it.
                EventHelper.AddEventHandler<IRemoteConfigsListener, IRemoteConfigsListenerImplementor>(ref weak_implementor_AddRemoteConfigsListener, __CreateIRemoteConfigsListenerImplementor, AddRemoteConfigsListener, delegate (IRemoteConfigsListenerImplementor __h)
                {
                    __h.Handler += value;
                });
            }
            remove
            {
                // The delegate detaches this handler. Once
                // IRemoteConfigsListenerImplementor.__IsEmpty reports that no handlers remain,
                // EventHelper unregisters the implementor through RemoveRemoteConfigsListener.
                EventHelper.RemoveEventHandler<IRemoteConfigsListener, IRemoteConfigsListenerImplementor>(ref weak_implementor_AddRemoteConfigsListener, IRemoteConfigsListenerImplementor.__IsEmpty, RemoveRemoteConfigsListener, delegate (IRemoteConfigsListenerImplementor __h)
                {
                    __h.Handler -= value;
                });
            }
        }

        /// <summary>
        /// Passes this instance to the new implementor, tying each implementor to the GAState it
        /// was created for.
        /// </summary>
        private IRemoteConfigsListenerImplementor __CreateIRemoteConfigsListenerImplementor()
        {
            return new IRemoteConfigsListenerImplementor(this);
        }

        /// <summary>
        /// The shared JNI member table for every call in the class. Each "name.signature" key used
        /// above is resolved against the Java class named here, and the managed type is recorded
        /// for ThresholdType.
        /// </summary>
        private static readonly JniPeerMembers _members = new XAPeerMembers("com/quavoro/sdk/state/GAState", typeof(GAState));
    }
}
