/*
 * Stand-in for the Java VM: a table of Java objects, each reached by one handle (0 is null).
 */
using System;
using System.Collections.Generic;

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

    sealed class JavaClass : JavaObject
    {
        readonly string name;

        internal JavaClass(string name)
        {
            this.name = name;
        }

        internal JavaObject NewInstance()
        {
            if (name == "com/google/android/gms/vision/barcode/BarcodeDetector$Builder")
                return new JavaBuilder();
            throw new TypeLoadException(name);
        }

        public override string ToString() => name;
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
                if (value.Handle == IntPtr.Zero)
                {
                    objects.Add(value);
                    value.Handle = objects.Count;
                }
                return value.Handle;
            }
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
