// Stands in for the Unity engine: AndroidJavaObject/AndroidJavaClass. There is no Java side: each call is recorded in
// EngineHost.NativeCalls and answers the default value.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className) { this.className = className; }

        void Record(string member, object[] args) =>
            EngineHost.NativeCalls.Add(className + "." + member + "(" + string.Join(", ", (args ?? new object[0]).Select(a => a?.ToString() ?? "null")) + ")");

        public void Call(string methodName, params object[] args) => Record(methodName, args);

        public T Call<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            return default(T);
        }

        public void CallStatic(string methodName, params object[] args) => Record(methodName, args);

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Record(methodName, args);
            return default(T);
        }

        // A static field that holds a Java object (such as the current activity) answers an object of that name.
        public T GetStatic<T>(string fieldName)
        {
            Record(fieldName, null);
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName) : default(T);
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
