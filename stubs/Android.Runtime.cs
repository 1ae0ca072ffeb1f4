/*
 * Stand-in for the Android runtime's binding attributes and JNI helpers.
 */
using System;
using Java.Interop;

namespace Android.Runtime
{
    public sealed class RegisterAttribute : Attribute
    {
        public RegisterAttribute(string name) => Name = name;

        public RegisterAttribute(string name, string signature, string connector)
        {
            Name = name;
            Signature = signature;
            Connector = connector;
        }

        public string Name { get; }

        public string Signature { get; }

        public string Connector { get; }

        public bool DoNotGenerateAcw { get; set; }
    }

    public enum JniHandleOwnership
    {
        DoNotTransfer,
        TransferLocalRef,
    }

    public class XAPeerMembers : JniPeerMembers
    {
        public XAPeerMembers(string jniPeerTypeName, Type managedPeerType) : base(jniPeerTypeName, managedPeerType)
        {
        }
    }

    public static class JNIEnv
    {
        public static IntPtr ToLocalJniHandle(global::Java.Lang.Object value) => value == null ? IntPtr.Zero : value.Handle;
    }

    public static class JNINativeWrapper
    {
        /// <summary>
        /// Returns the delegate as is; Xamarin.Android wraps it so a managed exception is not
        /// thrown into Java.
        /// </summary>
        public static Delegate CreateDelegate(Delegate dlg) => dlg;
    }
}
