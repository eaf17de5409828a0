// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass (the engine and the phone can't be had
// here): each call is handed, by class and member name, to the stand-in of the phone's native layer
// (stubs/Native), which answers as the Java side would.
using System;
using Native;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;

        public AndroidJavaObject(string className, params object[] args) : this(className)
        {
            AndroidNative.Invoke(className, "<init>", args);
        }

        internal AndroidJavaObject(string className) { this.className = className; }

        public void Call(string methodName, params object[] args) { AndroidNative.Invoke(className, methodName, args); }

        public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Answer<ReturnType>(methodName, args); }

        public void CallStatic(string methodName, params object[] args) { AndroidNative.Invoke(className, methodName, args); }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Answer<ReturnType>(methodName, args); }

        public FieldType GetStatic<FieldType>(string fieldName) { return Answer<FieldType>(fieldName, new object[0]); }

        public void Dispose() { }

        ReturnType Answer<ReturnType>(string member, object[] args)
        {
            object answer = AndroidNative.Invoke(className, member, args);
            return answer == null ? default(ReturnType) : (ReturnType)answer;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
