/*
 * Stand-in for Java.Interop's peer tables and JNI calls, working on the handle table in JavaVM.cs.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using StandIn;

namespace Java.Interop
{
    public struct JniObjectReference
    {
        public JniObjectReference(IntPtr handle) => Handle = handle;

        public IntPtr Handle { get; }
    }

    [StructLayout(LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        [FieldOffset(0)] internal int Int;
        [FieldOffset(0)] internal IntPtr Handle;

        public JniArgumentValue(int value) : this() => Int = value;

        public JniArgumentValue(IntPtr value) : this() => Handle = value;
    }

    public sealed class JniType
    {
        /// <summary>
        /// Any name makes a class object here, while Java.Interop's JniType looks the class up and
        /// throws if it is missing; in this stub only NewInstance fails.
        /// </summary>
        internal JniType(string name) => PeerReference = new JniObjectReference(JavaVM.NewRef(new JavaClass(name)));

        public JniObjectReference PeerReference { get; }
    }

    public class JniPeerMembers
    {
        public JniPeerMembers(string jniPeerTypeName, Type managedPeerType)
        {
            JniPeerType = new JniType(jniPeerTypeName);
            ManagedPeerType = managedPeerType;
            InstanceMethods = new JniInstanceMethods(this);
        }

        public JniType JniPeerType { get; }

        public Type ManagedPeerType { get; }

        public JniInstanceMethods InstanceMethods { get; }
    }

    /// <summary>Calls a Java method by "name.signature"; I reads an int argument, L...; a handle.</summary>
    public sealed unsafe class JniInstanceMethods(JniPeerMembers members)
    {
        static object Invoke(string key, global::Java.Lang.Object self, JniArgumentValue* args)
        {
            int dot = key.IndexOf('.');
            string signature = key.Substring(dot + 1);
            var values = new List<object>();
            // Only L...; parameters are read as handles and every other letter as an int, while
            // JNI passes long, float, double and array arguments in their own form.
            for (int i = 1; signature[i] != ')'; i++)
            {
                if (signature[i] == 'L')
                {
                    values.Add(JavaVM.Get(args[values.Count].Handle));
                    i = signature.IndexOf(';', i);
                }
                else
                    values.Add(args[values.Count].Int);
            }
            return JavaVM.Get(self.Handle).Call(key.Substring(0, dot), values.ToArray());
        }

        public JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
        {
            var type = (JavaClass)JavaVM.Get(members.JniPeerType.PeerReference.Handle);
            return new JniObjectReference(JavaVM.NewRef(type.NewInstance()));
        }

        public void FinishCreateInstance(string constructorSignature, global::Java.Lang.Object self, JniArgumentValue* parameters) =>
            Invoke("<init>." + constructorSignature, self, parameters);

        public bool InvokeNonvirtualBooleanMethod(string encodedMember, global::Java.Lang.Object self, JniArgumentValue* parameters) =>
            (bool)Invoke(encodedMember, self, parameters);

        public JniObjectReference InvokeNonvirtualObjectMethod(string encodedMember, global::Java.Lang.Object self, JniArgumentValue* parameters) =>
            new JniObjectReference(JavaVM.NewRef((JavaObject)Invoke(encodedMember, self, parameters)));

        public void InvokeNonvirtualVoidMethod(string encodedMember, global::Java.Lang.Object self, JniArgumentValue* parameters) =>
            Invoke(encodedMember, self, parameters);

        /// <summary>Runs the Java implementation; a managed override is reached only from Java.</summary>
        public JniObjectReference InvokeVirtualObjectMethod(string encodedMember, global::Java.Lang.Object self, JniArgumentValue* parameters) =>
            InvokeNonvirtualObjectMethod(encodedMember, self, parameters);
    }
}
