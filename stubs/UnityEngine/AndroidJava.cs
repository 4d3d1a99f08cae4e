// Stand-in for the Unity engine: the Java bridge; on a machine with no Java every call answers the type's default.
using System;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public class AndroidJavaObject : IDisposable
    {
        internal AndroidJavaObject(string className) { }

        public void Call(string methodName, params object[] args) { }

        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }

        public IntPtr GetRawObject() { return IntPtr.Zero; }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public void CallStatic(string methodName, params object[] args) { }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return default(ReturnType); }

        public FieldType GetStatic<FieldType>(string fieldName) { return default(FieldType); }
    }
}
