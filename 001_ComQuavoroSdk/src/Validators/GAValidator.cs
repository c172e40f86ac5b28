/*
 * Lets C# code call a Java class's static validation methods through JNI, plus a constructor for
 * instances. Each static method turns its arguments into JNI values: strings become Java String
 * local references, string arrays become Java arrays, wrapper objects pass their handles, and
 * primitives pass unchanged. It then invokes the Java method named by a name-plus-signature key
 * and turns the result into a bool or a ValidationResult wrapper. A finally block deletes the
 * local references made for the call, keeps wrapper arguments reachable and copies array contents
 * back. The one piece of shared state is the static _members table, which every member uses to
 * find the Java class and its methods.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Quavoro.Sdk.Validators {
  /// <summary>
  /// Binds this class to the Java class at that JNI path. DoNotGenerateAcw=true means no Java
  /// wrapper class is produced for it, so the Java class must already exist on the Java side, and
  /// every call below resolves against it.
  /// </summary>
  [global::Android.Runtime.Register ("com/quavoro/sdk/validators/GAValidator", DoNotGenerateAcw=true)]
  public class GAValidator : global::Java.Lang.Object {
    /// <summary>
    /// Shared lookup table for the Java class and its methods, used by the properties, the
    /// constructor and every static method. The typeof argument pairs the Java class with this
    /// managed type so the runtime knows which managed type stands for it.
    /// </summary>
    static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/quavoro/sdk/validators/GAValidator", typeof (GAValidator));

    /// <summary>
    /// Raw JNI handle of the Java class. It hides the base member of the same name, so code reading
    /// GAValidator.class_ref gets this class rather than java.lang.Object.
    /// </summary>
    internal static new global::System.IntPtr class_ref {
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
    protected override global::System.IntPtr ThresholdClass {
      get { return _members.JniPeerType.PeerReference.Handle; }
    }

    [global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
    [global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
    protected override global::System.Type ThresholdType {
      get { return _members.ManagedPeerType; }
    }

    /// <summary>
    /// Wraps a Java object that already exists; the runtime uses this form when a handle of this
    /// Java type has to be represented in managed code. The transfer value says whether the new
    /// wrapper takes ownership of the reference or leaves it with the caller.
    /// </summary>
    protected GAValidator (global::System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

    /// <summary>
    /// Maps to the Java no-argument constructor; ()V in JNI means no parameters and a void return.
    /// </summary>
    [global::Android.Runtime.Register (".ctor", "()V", "")]
    public unsafe GAValidator () : base (global::System.IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
    {
      // The base call leaves the handle at zero. If a handle is already present at this point,
      // this peer is already attached to a Java object, and creating a second one would leave the
      // first unattached, so the constructor stops here.
      if (Handle != global::System.IntPtr.Zero)
        return;

      // Passing GetType() rather than typeof(GAValidator) lets a managed subclass have its own
      // Java type created. The result is a JNI local reference.
      global::Java.Interop.JniObjectReference __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
      // TransferLocalRef gives this peer ownership of the local reference, so nothing here deletes
      // it. The call sits between the start and finish steps so the Java object and this wrapper
      // are linked before construction completes.
      SetHandle (__r.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
      // Finishes construction with the same ()V signature on the object this peer now holds.
      _members.InstanceMethods.FinishCreateInstance ("()V", this, null);
    }
    
    /// <summary>
    /// Java signature: wrappers for GAAdAction and GAAdType plus two Strings go in, and a
    /// ValidationResult comes out. The Register signature, the encoded key at the invoke and the
    /// order of the argument slots must all agree.
    /// </summary>
    [global::Android.Runtime.Register ("validateAdEvent", "(Lcom/quavoro/sdk/GAAdAction;Lcom/quavoro/sdk/GAAdType;Ljava/lang/String;Ljava/lang/String;)Lcom/quavoro/sdk/validators/ValidationResult;", "")]
    public static unsafe global::Com.Quavoro.Sdk.Validators.ValidationResult ValidateAdEvent (global::QuavoRoSDK.Internal._GAAdAction p0, global::QuavoRoSDK.Internal._GAAdType p1, string p2, string p3)
    {
      // Both strings become Java String local references before the try. Deleting them in the
      // finally keeps repeated calls from building up local references.
      IntPtr native_p2 = Android.Runtime.JNIEnv.NewString (p2);
      IntPtr native_p3 = Android.Runtime.JNIEnv.NewString (p3);
      try {
        // The argument slots live on the stack, which is why the method is marked unsafe. The
        // count of 4 must equal the number of parameters in the signature, and each index must be
        // that parameter's position.
        var __args = stackalloc Java.Interop.JniArgumentValue [4];
        // A null wrapper is sent as a zero handle, which Java receives as null. Otherwise the cast
        // to Java.Lang.Object exposes the handle of the wrapped Java object.
        __args [0] = new Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
        __args [1] = new Java.Interop.JniArgumentValue ((p1 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p1).Handle);
        __args [2] = new Java.Interop.JniArgumentValue (native_p2);
        __args [3] = new Java.Interop.JniArgumentValue (native_p3);
        // The key is the Java method name, a dot and its JNI signature. _members looks up the
        // static method by this key, so a mismatch shows up only when the method is called.
        var __rm = _members.StaticMethods.InvokeObjectMethod ("validateAdEvent.(Lcom/quavoro/sdk/GAAdAction;Lcom/quavoro/sdk/GAAdType;Ljava/lang/String;Ljava/lang/String;)Lcom/quavoro/sdk/validators/ValidationResult;", __args);
        // The returned local reference is wrapped as a ValidationResult that takes ownership of
        // it, so it is not deleted here. A zero handle, meaning Java returned null, gives null.
        return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Validators.ValidationResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
      } finally {
        // The String references are deleted whether the Java call returned normally or threw.
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
        // Keeps both wrapper objects reachable until the Java call has finished, so collection
        // cannot release their Java objects while the handles passed in slots 0 and 1 are still in
        // use.
        global::System.GC.KeepAlive (p0);
        global::System.GC.KeepAlive (p1);
      }
    }
    
    /// <summary>
    /// Takes a boxed java.lang.Integer rather than a C# int, so null can be passed and reaches Java
    /// as null. The trailing Z means the Java method returns boolean, which InvokeBooleanMethod
    /// turns into bool.
    /// </summary>
    [global::Android.Runtime.Register ("validateAppBuild", "(Ljava/lang/Integer;)Z", "")]
    public static unsafe bool ValidateAppBuild (global::Java.Lang.Integer p0)
    {
      // p0 already wraps a Java object, so no local reference is created, and the finally only
      // keeps the wrapper alive.
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [1];
        __args [0] = new Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
        return _members.StaticMethods.InvokeBooleanMethod ("validateAppBuild.(Ljava/lang/Integer;)Z", __args);
      } finally {
        global::System.GC.KeepAlive (p0);
      }
    }
    
    /// <summary>
    /// One String in, boolean out. The same steps, create the String, call, then delete the String,
    /// recur in most single-string methods below, with only the key changing.
    /// </summary>
    [global::Android.Runtime.Register ("validateAppSignature", "(Ljava/lang/String;)Z", "")]
    public static unsafe bool ValidateAppSignature (string p0)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [1];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        return _members.StaticMethods.InvokeBooleanMethod ("validateAppSignature.(Ljava/lang/String;)Z", __args);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
      }
    }
    
    /// <summary>
    /// Same single-String shape as ValidateAppSignature; only the Java method named in the key
    /// differs.
    /// </summary>
    [global::Android.Runtime.Register ("validateAppVersion", "(Ljava/lang/String;)Z", "")]
    public static unsafe bool ValidateAppVersion (string p0)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [1];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        return _members.StaticMethods.InvokeBooleanMethod ("validateAppVersion.(Ljava/lang/String;)Z", __args);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
      }
    }
    
    /// <summary>
    /// Decoding the signature: J and J are the longs p0 and p1, Z is the bool p2, then a String and
    /// a String array, and Z again for the boolean return. So slots 0 to 4 hold p0, p1, p2, the
    /// String reference and the array reference, in that order.
    /// </summary>
    [global::Android.Runtime.Register ("validateArrayOfStrings", "(JJZLjava/lang/String;[Ljava/lang/String;)Z", "")]
    public static unsafe bool ValidateArrayOfStrings (long p0, long p1, bool p2, string p3, params string[] p4)
    {
      IntPtr native_p3 = Android.Runtime.JNIEnv.NewString (p3);
      // Copies the managed string array into a new Java String array, held as a local reference.
      IntPtr native_p4 = Android.Runtime.JNIEnv.NewArray (p4);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [5];
        // Primitive values go straight into their slots, with no reference to create or delete.
        __args [0] = new Java.Interop.JniArgumentValue (p0);
        __args [1] = new Java.Interop.JniArgumentValue (p1);
        __args [2] = new Java.Interop.JniArgumentValue (p2);
        __args [3] = new Java.Interop.JniArgumentValue (native_p3);
        __args [4] = new Java.Interop.JniArgumentValue (native_p4);
        return _members.StaticMethods.InvokeBooleanMethod ("validateArrayOfStrings.(JJZLjava/lang/String;[Ljava/lang/String;)Z", __args);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
        // When p4 is null there is no managed array to copy into, so the copy-back and delete are
        // skipped.
        if (p4 != null) {
          // Copies the Java array's elements back into p4, so any element the Java side replaced
          // is visible to the caller. For example, if Java stored a new string at index 0, p4[0]
          // holds it after this line.
          global::Android.Runtime.JNIEnv.CopyArray (native_p4, p4);
          global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p4);
        }
        // Keeps p4 reachable through the copy-back above.
        global::System.GC.KeepAlive (p4);
      }
    }
    
    [global::Android.Runtime.Register ("validateBuild", "(Ljava/lang/String;)Z", "")]
    public static unsafe bool ValidateBuild (string p0)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [1];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        return _members.StaticMethods.InvokeBooleanMethod ("validateBuild.(Ljava/lang/String;)Z", __args);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
      }
    }
    
    /// <summary>
    /// Single String in, boolean out, following the same create, call and delete order.
    /// </summary>
    [global::Android.Runtime.Register ("validateBundleID", "(Ljava/lang/String;)Z", "")]
    public static unsafe bool ValidateBundleID (string p0)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [1];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        return _members.StaticMethods.InvokeBooleanMethod ("validateBundleID.(Ljava/lang/String;)Z", __args);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
      }
    }
    
    /// <summary>
    /// Signature: a String, a long, then six Strings, returning a ValidationResult. The long p1
    /// goes into slot 1 unchanged, which is why there is no native_p1; seven String references are
    /// created for the eight slots.
    /// </summary>
    [global::Android.Runtime.Register ("validateBusinessEvent", "(Ljava/lang/String;JLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Lcom/quavoro/sdk/validators/ValidationResult;", "")]
    public static unsafe global::Com.Quavoro.Sdk.Validators.ValidationResult ValidateBusinessEvent (string p0, long p1, string p2, string p3, string p4, string p5, string p6, string p7)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      IntPtr native_p2 = Android.Runtime.JNIEnv.NewString (p2);
      IntPtr native_p3 = Android.Runtime.JNIEnv.NewString (p3);
      IntPtr native_p4 = Android.Runtime.JNIEnv.NewString (p4);
      IntPtr native_p5 = Android.Runtime.JNIEnv.NewString (p5);
      IntPtr native_p6 = Android.Runtime.JNIEnv.NewString (p6);
      IntPtr native_p7 = Android.Runtime.JNIEnv.NewString (p7);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [8];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        __args [1] = new Java.Interop.JniArgumentValue (p1);
        __args [2] = new Java.Interop.JniArgumentValue (native_p2);
        __args [3] = new Java.Interop.JniArgumentValue (native_p3);
        __args [4] = new Java.Interop.JniArgumentValue (native_p4);
        __args [5] = new Java.Interop.JniArgumentValue (native_p5);
        __args [6] = new Java.Interop.JniArgumentValue (native_p6);
        __args [7] = new Java.Interop.JniArgumentValue (native_p7);
        // Same key format as the other object-returning calls; GetObject on the next line takes
        // ownership of the result.
        var __rm = _members.StaticMethods.InvokeObjectMethod ("validateBusinessEvent.(Ljava/lang/String;JLjava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Lcom/quavoro/sdk/validators/ValidationResult;", __args);
        return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Validators.ValidationResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
      } finally {
        // One delete per String parameter. Adding a string parameter means adding both a NewString
        // before the try and a matching delete here.
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p4);
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p5);
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p6);
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p7);
      }
    }
    
    /// <summary>
    /// One String in, boolean out; nothing but the key differs from the methods above.
    /// </summary>
    [global::Android.Runtime.Register ("validateChannelId", "(Ljava/lang/String;)Z", "")]
    public static unsafe bool ValidateChannelId (string p0)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [1];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        return _members.StaticMethods.InvokeBooleanMethod ("validateChannelId.(Ljava/lang/String;)Z", __args);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
      }
    }
    
    /// <summary>
    /// Only a long is passed, as the (J)Z signature shows, so there is no reference to release and
    /// no finally block. The value reaches Java unchanged.
    /// </summary>
    [global::Android.Runtime.Register ("validateClientTs", "(J)Z", "")]
    public static unsafe bool ValidateClientTs (long p0)
    {
      var __args = stackalloc Java.Interop.JniArgumentValue [1];
      __args [0] = new Java.Interop.JniArgumentValue (p0);
      return _members.StaticMethods.InvokeBooleanMethod ("validateClientTs.(J)Z", __args);
    }
    
    /// <summary>
    /// Same String-in, boolean-out steps; the local reference is released in the finally.
    /// </summary>
    [global::Android.Runtime.Register ("validateConnectionType", "(Ljava/lang/String;)Z", "")]
    public static unsafe bool ValidateConnectionType (string p0)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [1];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        return _members.StaticMethods.InvokeBooleanMethod ("validateConnectionType.(Ljava/lang/String;)Z", __args);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
      }
    }
    
    /// <summary>
    /// Same single-String shape; only the Java method name in the key changes.
    /// </summary>
    [global::Android.Runtime.Register ("validateCurrency", "(Ljava/lang/String;)Z", "")]
    public static unsafe bool ValidateCurrency (string p0)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [1];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        return _members.StaticMethods.InvokeBooleanMethod ("validateCurrency.(Ljava/lang/String;)Z", __args);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
      }
    }
    
    /// <summary>
    /// Takes a Java String array. Calling with no arguments sends an array of length zero, and
    /// after the call the elements are copied back into p0, as in ValidateArrayOfStrings.
    /// </summary>
    [global::Android.Runtime.Register ("validateCustomDimensions", "([Ljava/lang/String;)Z", "")]
    public static unsafe bool ValidateCustomDimensions (params string[] p0)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewArray (p0);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [1];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        return _members.StaticMethods.InvokeBooleanMethod ("validateCustomDimensions.([Ljava/lang/String;)Z", __args);
      } finally {
        if (p0 != null) {
          global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
          global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
        }
        global::System.GC.KeepAlive (p0);
      }
    }
    
    /// <summary>
    /// Returns a ValidationResult rather than a bool. As in the other object-returning methods, the
    /// wrapper takes ownership of the returned reference.
    /// </summary>
    [global::Android.Runtime.Register ("validateDesignEvent", "(Ljava/lang/String;)Lcom/quavoro/sdk/validators/ValidationResult;", "")]
    public static unsafe global::Com.Quavoro.Sdk.Validators.ValidationResult ValidateDesignEvent (string p0)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [1];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        var __rm = _members.StaticMethods.InvokeObjectMethod ("validateDesignEvent.(Ljava/lang/String;)Lcom/quavoro/sdk/validators/ValidationResult;", __args);
        return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Validators.ValidationResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
      }
    }
    
    /// <summary>
    /// ValidateDimension01, 02 and 03 have identical bodies; the only difference is which Java
    /// method the key names.
    /// </summary>
    [global::Android.Runtime.Register ("validateDimension01", "(Ljava/lang/String;)Z", "")]
    public static unsafe bool ValidateDimension01 (string p0)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [1];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        return _members.StaticMethods.InvokeBooleanMethod ("validateDimension01.(Ljava/lang/String;)Z", __args);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
      }
    }
    
    [global::Android.Runtime.Register ("validateDimension02", "(Ljava/lang/String;)Z", "")]
    public static unsafe bool ValidateDimension02 (string p0)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [1];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        return _members.StaticMethods.InvokeBooleanMethod ("validateDimension02.(Ljava/lang/String;)Z", __args);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
      }
    }
    
    [global::Android.Runtime.Register ("validateDimension03", "(Ljava/lang/String;)Z", "")]
    public static unsafe bool ValidateDimension03 (string p0)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [1];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        return _members.StaticMethods.InvokeBooleanMethod ("validateDimension03.(Ljava/lang/String;)Z", __args);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
      }
    }
    
    /// <summary>
    /// Single String in, boolean out; the String reference is deleted after the call.
    /// </summary>
    [global::Android.Runtime.Register ("validateEngineVersion", "(Ljava/lang/String;)Z", "")]
    public static unsafe bool ValidateEngineVersion (string p0)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [1];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        return _members.StaticMethods.InvokeBooleanMethod ("validateEngineVersion.(Ljava/lang/String;)Z", __args);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
      }
    }
    
    /// <summary>
    /// p0 wraps the Java GAErrorSeverity type. It is sent as its handle, or as null when p0 is
    /// null, and is kept alive in the finally; only p1 becomes a String reference.
    /// </summary>
    [global::Android.Runtime.Register ("validateErrorEvent", "(Lcom/quavoro/sdk/GAErrorSeverity;Ljava/lang/String;)Lcom/quavoro/sdk/validators/ValidationResult;", "")]
    public static unsafe global::Com.Quavoro.Sdk.Validators.ValidationResult ValidateErrorEvent (global::QuavoRoSDK.Internal._GAErrorSeverity p0, string p1)
    {
      IntPtr native_p1 = Android.Runtime.JNIEnv.NewString (p1);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [2];
        __args [0] = new Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
        __args [1] = new Java.Interop.JniArgumentValue (native_p1);
        var __rm = _members.StaticMethods.InvokeObjectMethod ("validateErrorEvent.(Lcom/quavoro/sdk/GAErrorSeverity;Ljava/lang/String;)Lcom/quavoro/sdk/validators/ValidationResult;", __args);
        return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Validators.ValidationResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
        global::System.GC.KeepAlive (p0);
      }
    }
    
    /// <summary>
    /// One String in, boolean out. Only the key separates this method from ValidateEventIdLength
    /// below.
    /// </summary>
    [global::Android.Runtime.Register ("validateEventIdCharacters", "(Ljava/lang/String;)Z", "")]
    public static unsafe bool ValidateEventIdCharacters (string p0)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [1];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        return _members.StaticMethods.InvokeBooleanMethod ("validateEventIdCharacters.(Ljava/lang/String;)Z", __args);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
      }
    }
    
    /// <summary>
    /// Same shape as ValidateEventIdCharacters, calling a separate Java method.
    /// </summary>
    [global::Android.Runtime.Register ("validateEventIdLength", "(Ljava/lang/String;)Z", "")]
    public static unsafe bool ValidateEventIdLength (string p0)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [1];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        return _members.StaticMethods.InvokeBooleanMethod ("validateEventIdLength.(Ljava/lang/String;)Z", __args);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
      }
    }
    
    /// <summary>
    /// Same String-in, boolean-out steps as the two event id methods above.
    /// </summary>
    [global::Android.Runtime.Register ("validateEventPartCharacters", "(Ljava/lang/String;)Z", "")]
    public static unsafe bool ValidateEventPartCharacters (string p0)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [1];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        return _members.StaticMethods.InvokeBooleanMethod ("validateEventPartCharacters.(Ljava/lang/String;)Z", __args);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
      }
    }
    
    /// <summary>
    /// The signature (Ljava/lang/String;Z)Z means a String and a boolean in and a boolean out. The
    /// bool p1 goes straight into slot 1, so only the String needs releasing. ValidateMediumString,
    /// ValidateShortString and ValidateString follow this same shape.
    /// </summary>
    [global::Android.Runtime.Register ("validateEventPartLength", "(Ljava/lang/String;Z)Z", "")]
    public static unsafe bool ValidateEventPartLength (string p0, bool p1)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [2];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        __args [1] = new Java.Interop.JniArgumentValue (p1);
        return _members.StaticMethods.InvokeBooleanMethod ("validateEventPartLength.(Ljava/lang/String;Z)Z", __args);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
      }
    }
    
    /// <summary>
    /// p2 wraps the Java org.json.JSONObject type and is passed as its handle. The two Strings take
    /// slots 0 and 1 and the object takes slot 2, matching the signature order.
    /// </summary>
    [global::Android.Runtime.Register ("validateImpressionEvent", "(Ljava/lang/String;Ljava/lang/String;Lorg/json/JSONObject;)Lcom/quavoro/sdk/validators/ValidationResult;", "")]
    public static unsafe global::Com.Quavoro.Sdk.Validators.ValidationResult ValidateImpressionEvent (string p0, string p1, global::Org.Json.JSONObject p2)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      IntPtr native_p1 = Android.Runtime.JNIEnv.NewString (p1);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [3];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        __args [1] = new Java.Interop.JniArgumentValue (native_p1);
        __args [2] = new Java.Interop.JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
        var __rm = _members.StaticMethods.InvokeObjectMethod ("validateImpressionEvent.(Ljava/lang/String;Ljava/lang/String;Lorg/json/JSONObject;)Lcom/quavoro/sdk/validators/ValidationResult;", __args);
        return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Validators.ValidationResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
        // Only p2 needs to be kept alive; the strings travel as native_p0 and native_p1, which are
        // deleted above.
        global::System.GC.KeepAlive (p2);
      }
    }
    
    /// <summary>
    /// Two Strings in, boolean out. Both references are created before the try, so the finally
    /// deletes both.
    /// </summary>
    [global::Android.Runtime.Register ("validateKeys", "(Ljava/lang/String;Ljava/lang/String;)Z", "")]
    public static unsafe bool ValidateKeys (string p0, string p1)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      IntPtr native_p1 = Android.Runtime.JNIEnv.NewString (p1);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [2];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        __args [1] = new Java.Interop.JniArgumentValue (native_p1);
        return _members.StaticMethods.InvokeBooleanMethod ("validateKeys.(Ljava/lang/String;Ljava/lang/String;)Z", __args);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
      }
    }
    
    /// <summary>
    /// String and boolean in, boolean out, with the same slot layout as ValidateEventPartLength.
    /// </summary>
    [global::Android.Runtime.Register ("validateMediumString", "(Ljava/lang/String;Z)Z", "")]
    public static unsafe bool ValidateMediumString (string p0, bool p1)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [2];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        __args [1] = new Java.Interop.JniArgumentValue (p1);
        return _members.StaticMethods.InvokeBooleanMethod ("validateMediumString.(Ljava/lang/String;Z)Z", __args);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
      }
    }
    
    /// <summary>
    /// The signature starts with GAProgressionStatus, so the wrapper p0 takes slot 0 and the three
    /// Strings follow in slots 1 to 3. Only p0 is kept alive, because the Strings are separate
    /// local references.
    /// </summary>
    [global::Android.Runtime.Register ("validateProgressionEvent", "(Lcom/quavoro/sdk/GAProgressionStatus;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Lcom/quavoro/sdk/validators/ValidationResult;", "")]
    public static unsafe global::Com.Quavoro.Sdk.Validators.ValidationResult ValidateProgressionEvent (global::QuavoRoSDK.Internal._GAProgressionStatus p0, string p1, string p2, string p3)
    {
      IntPtr native_p1 = Android.Runtime.JNIEnv.NewString (p1);
      IntPtr native_p2 = Android.Runtime.JNIEnv.NewString (p2);
      IntPtr native_p3 = Android.Runtime.JNIEnv.NewString (p3);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [4];
        __args [0] = new Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
        __args [1] = new Java.Interop.JniArgumentValue (native_p1);
        __args [2] = new Java.Interop.JniArgumentValue (native_p2);
        __args [3] = new Java.Interop.JniArgumentValue (native_p3);
        var __rm = _members.StaticMethods.InvokeObjectMethod ("validateProgressionEvent.(Lcom/quavoro/sdk/GAProgressionStatus;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;)Lcom/quavoro/sdk/validators/ValidationResult;", __args);
        return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Validators.ValidationResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
        global::System.GC.KeepAlive (p0);
      }
    }
    
    /// <summary>
    /// Same params array handling as ValidateCustomDimensions: build the Java array, pass it, copy
    /// it back, then delete it.
    /// </summary>
    [global::Android.Runtime.Register ("validateResourceCurrencies", "([Ljava/lang/String;)Z", "")]
    public static unsafe bool ValidateResourceCurrencies (params string[] p0)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewArray (p0);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [1];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        return _members.StaticMethods.InvokeBooleanMethod ("validateResourceCurrencies.([Ljava/lang/String;)Z", __args);
      } finally {
        if (p0 != null) {
          global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
          global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
        }
        global::System.GC.KeepAlive (p0);
      }
    }
    
    /// <summary>
    /// The signature mixes a GAResourceFlowType wrapper, a String, a long and two Strings. The long
    /// p2 lands in slot 2 unchanged, so String references exist only for p1, p3 and p4.
    /// </summary>
    [global::Android.Runtime.Register ("validateResourceEvent", "(Lcom/quavoro/sdk/GAResourceFlowType;Ljava/lang/String;JLjava/lang/String;Ljava/lang/String;)Lcom/quavoro/sdk/validators/ValidationResult;", "")]
    public static unsafe global::Com.Quavoro.Sdk.Validators.ValidationResult ValidateResourceEvent (global::QuavoRoSDK.Internal._GAResourceFlowType p0, string p1, long p2, string p3, string p4)
    {
      IntPtr native_p1 = Android.Runtime.JNIEnv.NewString (p1);
      IntPtr native_p3 = Android.Runtime.JNIEnv.NewString (p3);
      IntPtr native_p4 = Android.Runtime.JNIEnv.NewString (p4);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [5];
        __args [0] = new Java.Interop.JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
        __args [1] = new Java.Interop.JniArgumentValue (native_p1);
        __args [2] = new Java.Interop.JniArgumentValue (p2);
        __args [3] = new Java.Interop.JniArgumentValue (native_p3);
        __args [4] = new Java.Interop.JniArgumentValue (native_p4);
        var __rm = _members.StaticMethods.InvokeObjectMethod ("validateResourceEvent.(Lcom/quavoro/sdk/GAResourceFlowType;Ljava/lang/String;JLjava/lang/String;Ljava/lang/String;)Lcom/quavoro/sdk/validators/ValidationResult;", __args);
        return global::Java.Lang.Object.GetObject<global::Com.Quavoro.Sdk.Validators.ValidationResult> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p3);
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p4);
        global::System.GC.KeepAlive (p0);
      }
    }
    
    /// <summary>
    /// String array in, boolean out; like the other array methods, it skips the copy-back and
    /// delete when p0 is null.
    /// </summary>
    [global::Android.Runtime.Register ("validateResourceItemTypes", "([Ljava/lang/String;)Z", "")]
    public static unsafe bool ValidateResourceItemTypes (params string[] p0)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewArray (p0);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [1];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        return _members.StaticMethods.InvokeBooleanMethod ("validateResourceItemTypes.([Ljava/lang/String;)Z", __args);
      } finally {
        if (p0 != null) {
          global::Android.Runtime.JNIEnv.CopyArray (native_p0, p0);
          global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
        }
        global::System.GC.KeepAlive (p0);
      }
    }
    
    /// <summary>
    /// Two Strings and three wrappers for Java types from the events package. Each wrapper becomes
    /// a handle, or null, and all three are kept alive in the finally, since no local references
    /// were made for them.
    /// </summary>
    [global::Android.Runtime.Register ("validateSdkErrorEvent", "(Ljava/lang/String;Ljava/lang/String;Lcom/quavoro/sdk/events/EGASdkErrorCategory;Lcom/quavoro/sdk/events/EGASdkErrorArea;Lcom/quavoro/sdk/events/EGASdkErrorAction;)Z", "")]
    public static unsafe bool ValidateSdkErrorEvent (string p0, string p1, global::Com.Quavoro.Sdk.Events.EGASdkErrorCategory p2, global::Com.Quavoro.Sdk.Events.EGASdkErrorArea p3, global::Com.Quavoro.Sdk.Events.EGASdkErrorAction p4)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      IntPtr native_p1 = Android.Runtime.JNIEnv.NewString (p1);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [5];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        __args [1] = new Java.Interop.JniArgumentValue (native_p1);
        __args [2] = new Java.Interop.JniArgumentValue ((p2 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p2).Handle);
        __args [3] = new Java.Interop.JniArgumentValue ((p3 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p3).Handle);
        __args [4] = new Java.Interop.JniArgumentValue ((p4 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p4).Handle);
        return _members.StaticMethods.InvokeBooleanMethod ("validateSdkErrorEvent.(Ljava/lang/String;Ljava/lang/String;Lcom/quavoro/sdk/events/EGASdkErrorCategory;Lcom/quavoro/sdk/events/EGASdkErrorArea;Lcom/quavoro/sdk/events/EGASdkErrorAction;)Z", __args);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p1);
        global::System.GC.KeepAlive (p2);
        global::System.GC.KeepAlive (p3);
        global::System.GC.KeepAlive (p4);
      }
    }
    
    /// <summary>
    /// Single String in, boolean out; the reference is released whether or not the call throws.
    /// </summary>
    [global::Android.Runtime.Register ("validateSdkWrapperVersion", "(Ljava/lang/String;)Z", "")]
    public static unsafe bool ValidateSdkWrapperVersion (string p0)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [1];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        return _members.StaticMethods.InvokeBooleanMethod ("validateSdkWrapperVersion.(Ljava/lang/String;)Z", __args);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
      }
    }
    
    /// <summary>
    /// Same String-and-boolean shape as ValidateMediumString above; only the key differs.
    /// </summary>
    [global::Android.Runtime.Register ("validateShortString", "(Ljava/lang/String;Z)Z", "")]
    public static unsafe bool ValidateShortString (string p0, bool p1)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [2];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        __args [1] = new Java.Interop.JniArgumentValue (p1);
        return _members.StaticMethods.InvokeBooleanMethod ("validateShortString.(Ljava/lang/String;Z)Z", __args);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
      }
    }
    
    /// <summary>
    /// String and boolean in, boolean out; the bool goes to Java unchanged in slot 1.
    /// </summary>
    [global::Android.Runtime.Register ("validateString", "(Ljava/lang/String;Z)Z", "")]
    public static unsafe bool ValidateString (string p0, bool p1)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [2];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        __args [1] = new Java.Interop.JniArgumentValue (p1);
        return _members.StaticMethods.InvokeBooleanMethod ("validateString.(Ljava/lang/String;Z)Z", __args);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
      }
    }
    
    /// <summary>
    /// Single String in, boolean out, with the same steps as the other single-string methods.
    /// </summary>
    [global::Android.Runtime.Register ("validateUserId", "(Ljava/lang/String;)Z", "")]
    public static unsafe bool ValidateUserId (string p0)
    {
      IntPtr native_p0 = Android.Runtime.JNIEnv.NewString (p0);
      try {
        var __args = stackalloc Java.Interop.JniArgumentValue [1];
        __args [0] = new Java.Interop.JniArgumentValue (native_p0);
        return _members.StaticMethods.InvokeBooleanMethod ("validateUserId.(Ljava/lang/String;)Z", __args);
      } finally {
        global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p0);
      }
    }
    
  }
}
