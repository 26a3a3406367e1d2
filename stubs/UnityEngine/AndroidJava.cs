// Stand-in for Unity's AndroidJavaObject/AndroidJavaClass (the phone's Java side): each call is logged and
// answers its type's default; an object asked for (GetStatic/Call<AndroidJavaObject>) is another logged stand-in;
// a string asked for (Call<string>("GetUIN")) is what the player told the phone: send Phone Answer GetUIN=n42
// to an object holding AndroidPhone (open UnityEngine.AndroidPhone Phone).
using System;
using System.Collections.Generic;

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
            if (typeof(T) == typeof(string))
            {
                return (T)(object)AndroidPhone.Ask(method);
            }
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

    /// <summary>The phone's answers to the game's questions, each given by the player: send Phone Answer METHOD=VALUE; kept across scenes.</summary>
    public class AndroidPhone : MonoBehaviour
    {
        readonly Dictionary<string, string> _answers = new Dictionary<string, string>();

        void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }

        void Answer(string answer)
        {
            string[] kv = answer.Split('=', 2);
            _answers[kv[0]] = kv[1];
        }

        internal static string Ask(string method)
        {
            AndroidPhone phone = (AndroidPhone)FindObjectOfType(typeof(AndroidPhone));
            string answer = null;
            phone?._answers.TryGetValue(method, out answer);
            return answer;
        }
    }
}
