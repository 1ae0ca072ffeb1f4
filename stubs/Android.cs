/*
 * Stand-in for the Android classes that the binding takes and returns: Context and SparseArray.
 */
using System;
using Android.Runtime;
using StandIn;

namespace Android.Content
{
    public class Context : global::Java.Lang.Object
    {
        /// <summary>
        /// Android's Context is abstract; this one can be made with new.
        /// </summary>
        public Context() : base(JavaVM.NewRef(new JavaObject()), JniHandleOwnership.TransferLocalRef)
        {
        }
    }
}

namespace Android.Util
{
    public class SparseArray : global::Java.Lang.Object
    {
        protected SparseArray(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public int Size() => (int)JavaVM.Get(Handle).Call("size", new object[0]);

        public global::Java.Lang.Object ValueAt(int index)
        {
            var value = (JavaObject)JavaVM.Get(Handle).Call("valueAt", new object[] { index });
            return GetObject<global::Java.Lang.Object>(JavaVM.NewRef(value), JniHandleOwnership.TransferLocalRef);
        }
    }
}
