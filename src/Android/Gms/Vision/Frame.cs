/*
 * Wraps a Java frame, the image that a detector scans.
 */
using System;
using Android.Runtime;

namespace Android.Gms.Vision
{
    [global::Android.Runtime.Register("com/google/android/gms/vision/Frame")]
    public class Frame : global::Java.Lang.Object
    {
        protected Frame(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
