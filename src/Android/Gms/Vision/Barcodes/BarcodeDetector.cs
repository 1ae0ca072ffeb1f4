/*
 * Wraps a Java barcode detector and its builder so managed code can reach their methods through
 * JNI. A caller creates a Builder with a Context, can pass a BarcodeFormat to SetBarcodeFormats,
 * and then calls Build to get a BarcodeDetector. The detector's IsOperational, Detect and Release
 * each forward to the Java method of the same name on the wrapped instance. Each class keeps one
 * static peer-members table, keyed by its Java class name, which serves all method lookups and the
 * handle and type properties. The builder's static n_ methods let Java calls reach managed
 * overrides of Build and SetBarcodeFormats.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Java.Interop;
using Java.Lang;

namespace Android.Gms.Vision.Barcodes
{
    [global::Android.Runtime.Register("com/google/android/gms/vision/barcode/BarcodeDetector", DoNotGenerateAcw = true)]
    public sealed class BarcodeDetector : global::Android.Gms.Vision.Detector
    {

        /// <summary>
        /// Caches the Java class and its method lookups; each call below passes a "name.signature"
        /// key through this table.
        /// </summary>
        static readonly JniPeerMembers _members = new XAPeerMembers("com/google/android/gms/vision/barcode/BarcodeDetector", typeof(BarcodeDetector));

        internal static new IntPtr class_ref
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        public override global::Java.Interop.JniPeerMembers JniPeerMembers
        {
            get
            {
                return _members;
            }
        }

        protected override IntPtr ThresholdClass
        {
            get
            {
                return _members.JniPeerType.PeerReference.Handle;
            }
        }

        protected override global::System.Type ThresholdType
        {
            get
            {
                return _members.ManagedPeerType;
            }
        }

        /// <summary>
        /// Wraps a Java object that already exists; transfer tells the wrapper whether it takes
        /// over the given handle.
        /// </summary>
        internal BarcodeDetector(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public override unsafe bool IsOperational
        {
            [global::Android.Runtime.Register("isOperational", "()Z", "")]
            get
            {
                // A nonvirtual call runs BarcodeDetector's own isOperational; the method takes no
                // arguments, so the argument pointer is null.
                return _members.InstanceMethods.InvokeNonvirtualBooleanMethod("isOperational.()Z", this, null);
            }
        }

        [global::Android.Runtime.Register("detect", "(Lcom/google/android/gms/vision/Frame;)Landroid/util/SparseArray;", "")]
        public sealed override unsafe SparseArray Detect(global::Android.Gms.Vision.Frame frame)
        {
            try
            {
                // A one-slot argument block on the stack; a null frame is sent as a zero handle,
                // which Java receives as null.
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                args[0] = new JniArgumentValue((frame == null) ? IntPtr.Zero : frame.Handle);
                global::Java.Interop.JniObjectReference reference = _members.InstanceMethods.InvokeNonvirtualObjectMethod("detect.(Lcom/google/android/gms/vision/Frame;)Landroid/util/SparseArray;", this, args);
                // TransferLocalRef hands the local reference from the call to the returned
                // wrapper, so it is not leaked.
                return global::Java.Lang.Object.GetObject<global::Android.Util.SparseArray>(reference.Handle, JniHandleOwnership.TransferLocalRef);
            }
            finally
            {
                // Keeps the managed frame reachable until the JNI call returns, so its Java handle
                // cannot be collected while Java is still using it.
                GC.KeepAlive(frame);
            }
        }

        [global::Android.Runtime.Register("release", "()V", "")]
        public sealed override unsafe void Release()
        {
            _members.InstanceMethods.InvokeNonvirtualVoidMethod("release.()V", this, null);
        }

        /// <summary>
        /// Unlike the sealed detector, Builder can be subclassed, and its methods are virtual and
        /// registered with handler names, so Java can dispatch to managed overrides.
        /// </summary>
        [global::Android.Runtime.Register("com/google/android/gms/vision/barcode/BarcodeDetector$Builder", DoNotGenerateAcw = true)]
        public class Builder : global::Java.Lang.Object
        {

            static readonly JniPeerMembers _members = new XAPeerMembers("com/google/android/gms/vision/barcode/BarcodeDetector$Builder", typeof(Builder));

            internal static new IntPtr class_ref
            {
                get
                {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            public override global::Java.Interop.JniPeerMembers JniPeerMembers
            {
                get
                {
                    return _members;
                }
            }

            protected override IntPtr ThresholdClass
            {
                get
                {
                    return _members.JniPeerType.PeerReference.Handle;
                }
            }

            protected override global::System.Type ThresholdType
            {
                get
                {
                    return _members.ManagedPeerType;
                }
            }

            /// <summary>
            /// Used when wrapping a Java builder that already exists, such as the one
            /// SetBarcodeFormats returns.
            /// </summary>
            protected Builder(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
            {
            }

            [global::Android.Runtime.Register(".ctor", "(Landroid/content/Context;)V", "")]
            public unsafe Builder(global::Android.Content.Context context) : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
            {
                // If a Java instance is already attached, no second one is created.
                if (Handle != IntPtr.Zero)
                    return;

                try
                {
                    JniArgumentValue* args = stackalloc JniArgumentValue[1];
                    args[0] = new JniArgumentValue((context == null) ? IntPtr.Zero : context.Handle);
                    // Creation takes two steps: Start allocates the Java object for the runtime
                    // type, which may be a managed subclass; SetHandle binds the object to this
                    // wrapper; Finish completes construction with the same arguments.
                    var reference = _members.InstanceMethods.StartCreateInstance("(Landroid/content/Context;)V", GetType(), args);
                    SetHandle(reference.Handle, JniHandleOwnership.TransferLocalRef);
                    _members.InstanceMethods.FinishCreateInstance("(Landroid/content/Context;)V", this, args);
                }
                finally
                {
                    GC.KeepAlive(context);
                }
            }
            /// <summary>
            /// Built lazily on the first call and reused after that.
            /// </summary>
            static Delegate cb_build;

            static Delegate GetBuildHandler()
            {
                if (cb_build == null)
                    cb_build = JNINativeWrapper.CreateDelegate((_JniMarshal_PP_L)n_Build);
                return cb_build;
            }

            /// <summary>
            /// Entry point from Java: it finds the existing managed wrapper without taking the
            /// handle, runs Build (which may be overridden) and returns a fresh local handle to
            /// Java.
            /// </summary>
            static IntPtr n_Build(IntPtr jnienv, IntPtr native__this)
            {
                return JNIEnv.ToLocalJniHandle(Java.Lang.Object.GetObject<Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).Build());
            }

            [global::Android.Runtime.Register("build", "()Lcom/google/android/gms/vision/barcode/BarcodeDetector;", "GetBuildHandler")]
            public virtual unsafe BarcodeDetector Build()
            {
                // A virtual call, so an override on the Java side is honoured.
                return global::Java.Lang.Object.GetObject<BarcodeDetector>(_members.InstanceMethods.InvokeVirtualObjectMethod("build.()Lcom/google/android/gms/vision/barcode/BarcodeDetector;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
            }

            static Delegate cb_setBarcodeFormats_I;

            static Delegate GetSetBarcodeFormats_IHandler()
            {
                if (cb_setBarcodeFormats_I == null)
                    cb_setBarcodeFormats_I = JNINativeWrapper.CreateDelegate((_JniMarshal_PPI_L)n_SetBarcodeFormats_I);
                return cb_setBarcodeFormats_I;
            }

            static IntPtr n_SetBarcodeFormats_I(IntPtr jnienv, IntPtr native__this, int native_p0)
            {
                // The int from Java is cast straight to the enum, so values that are not listed
                // pass through unchanged; for example, 288 becomes QrCode | Ean13.
                return JNIEnv.ToLocalJniHandle(global::Java.Lang.Object.GetObject<global::Android.Gms.Vision.Barcodes.BarcodeDetector.Builder>(jnienv, native__this, JniHandleOwnership.DoNotTransfer).SetBarcodeFormats((global::Android.Gms.Vision.Barcodes.BarcodeFormat)native_p0));
            }

            [global::Android.Runtime.Register("setBarcodeFormats", "(I)Lcom/google/android/gms/vision/barcode/BarcodeDetector$Builder;", "GetSetBarcodeFormats_IHandler")]
            public virtual unsafe global::Android.Gms.Vision.Barcodes.BarcodeDetector.Builder SetBarcodeFormats(global::Android.Gms.Vision.Barcodes.BarcodeFormat format)
            {
                JniArgumentValue* args = stackalloc JniArgumentValue[1];
                // The enum goes to Java as its int value; for example, QrCode is sent as 256.
                args[0] = new JniArgumentValue((int)format);
                // Returns a wrapper for the builder that Java hands back, which lets calls be
                // chained before Build.
                return global::Java.Lang.Object.GetObject<global::Android.Gms.Vision.Barcodes.BarcodeDetector.Builder>(_members.InstanceMethods.InvokeVirtualObjectMethod("setBarcodeFormats.(I)Lcom/google/android/gms/vision/barcode/BarcodeDetector$Builder;", this, args).Handle, JniHandleOwnership.TransferLocalRef);
            }

        }
    }
}
