// Stand-in for Unity's AndroidJavaObject/AndroidJavaClass (the phone's Java side): each call is logged and
// answers its type's default; an object asked for (GetStatic/Call<AndroidJavaObject>) is another logged stand-in.
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        readonly string _name;

        public AndroidJavaObject(string className, params object[] args)
        {
            _name = className;
            Debug.Log("java new " + className);
        }

        public void Call(string method, params object[] args)
        {
            Debug.Log("java " + _name + "." + method + "(" + string.Join(", ", args) + ")");
        }

        public T Call<T>(string method, params object[] args)
        {
            Call(method, args);
            return Answer<T>(_name + "." + method);
        }

        public T GetStatic<T>(string field)
        {
            Debug.Log("java " + _name + "." + field);
            return Answer<T>(_name + "." + field);
        }

        static T Answer<T>(string name)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject(name);
            }
            return default(T);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
