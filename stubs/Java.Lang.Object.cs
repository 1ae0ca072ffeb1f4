/*
 * Stand-in for Java.Lang.Object, the managed wrapper of a Java object's handle.
 */
using System;
using System.Reflection;
using Android.Runtime;
using Java.Interop;
using StandIn;

namespace Java.Lang
{
    [global::Android.Runtime.Register("java/lang/Object", DoNotGenerateAcw = true)]
    public class Object
    {
        static readonly JniPeerMembers _members = new XAPeerMembers("java/lang/Object", typeof(Object));

        public Object(IntPtr handle, JniHandleOwnership transfer) => SetHandle(handle, transfer);

        public IntPtr Handle { get; private set; }

        public virtual JniPeerMembers JniPeerMembers => _members;

        protected virtual IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

        protected virtual Type ThresholdType => _members.ManagedPeerType;

        /// <summary>
        /// Keeps the handle as given and ignores transfer, where Xamarin.Android's SetHandle takes
        /// a global reference and deletes a transferred local one.
        /// </summary>
        protected void SetHandle(IntPtr value, JniHandleOwnership transfer)
        {
            Handle = value;
            var target = JavaVM.Get(value);
            if (target != null)
                target.Peer = this;
        }

        public static T GetObject<T>(IntPtr handle, JniHandleOwnership transfer) where T : Object
        {
            var target = JavaVM.Get(handle);
            if (target == null)
                return null;
            if (target.Peer != null)
                return (T)target.Peer;
            return (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { handle, transfer }, null);
        }

        public static T GetObject<T>(IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : Object =>
            GetObject<T>(handle, transfer);

        public override string ToString() => JavaVM.Get(Handle)?.ToString();
    }
}
