/*
 * Stand-in for the Java VM: a table of Java objects, each reached by one handle (0 is null).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Android.Runtime;

namespace StandIn
{
    /// <summary>A Java object; Call runs its Java method of the given name.</summary>
    public class JavaObject
    {
        internal IntPtr Handle;

        internal global::Java.Lang.Object Peer;

        internal virtual object Call(string name, object[] args)
        {
            if (name == "<init>")
                return null;
            throw new MissingMethodException(GetType().Name, name);
        }
    }

    sealed class JavaClass(string name) : JavaObject
    {
        internal JavaObject NewInstance()
        {
            if (name == "com/google/android/gms/vision/barcode/BarcodeDetector$Builder")
                return new JavaBuilder();
            throw new TypeLoadException(name);
        }
    }

    public static class JavaVM
    {
        static readonly List<JavaObject> objects = new List<JavaObject>();

        internal static IntPtr NewRef(JavaObject value)
        {
            if (value == null)
                return IntPtr.Zero;
            lock (objects)
            {
                // An object keeps one handle for good and table entries are never removed, so the
                // same object always yields the same handle; JNI instead returns a new reference
                // each time, to be deleted when done.
                if (value.Handle == IntPtr.Zero)
                {
                    objects.Add(value);
                    value.Handle = objects.Count;
                }
                return value.Handle;
            }
        }

        /// <summary>Java's call, with ints and handles; a managed subclass's override is reached by its Register connector.</summary>
        public static IntPtr Call(IntPtr self, string name, string signature, params object[] args)
        {
            var target = Get(self);
            var peer = target.Peer;
            if (peer != null && peer.GetType() != peer.JniPeerMembers.ManagedPeerType)
            {
                foreach (var method in peer.GetType().GetMethods().Select(m => m.GetBaseDefinition()))
                {
                    var register = method.GetCustomAttribute<RegisterAttribute>();
                    if (register?.Name == name && register.Signature == signature && !string.IsNullOrEmpty(register.Connector))
                    {
                        var connector = method.DeclaringType.GetMethod(register.Connector, BindingFlags.Static | BindingFlags.NonPublic);
                        var handler = (Delegate)connector.Invoke(null, null);
                        return (IntPtr)handler.DynamicInvoke(new object[] { IntPtr.Zero, self }.Concat(args).ToArray());
                    }
                }
            }
            return NewRef((JavaObject)target.Call(name, args.Select(a => a is IntPtr handle ? Get(handle) : a).ToArray()));
        }

        internal static JavaObject Get(IntPtr handle)
        {
            if (handle == IntPtr.Zero)
                return null;
            lock (objects)
                return objects[(int)handle - 1];
        }
    }
}
