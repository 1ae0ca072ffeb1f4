/*
 * The abstract base of the Java detectors: BarcodeDetector overrides its IsOperational, Detect and
 * Release.
 */
using System;
using Android.Runtime;
using Android.Util;

namespace Android.Gms.Vision
{
    [global::Android.Runtime.Register("com/google/android/gms/vision/Detector", DoNotGenerateAcw = true)]
    public abstract class Detector : global::Java.Lang.Object
    {
        protected Detector(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public abstract bool IsOperational { get; }

        public abstract SparseArray Detect(global::Android.Gms.Vision.Frame frame);

        public abstract void Release();
    }
}
