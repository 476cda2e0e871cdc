// Stand-in for Unity's Android bridge (AndroidJavaObject, AndroidJavaClass): there is no Java side; each call logs
// "[device] …" and answers the default of its type (a Java object reference answers a stand-in object).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        private readonly string _className;

        public AndroidJavaObject(string className, params object[] args)
        {
            _className = className;
            Debug.Log("[device] new " + className + _Args(args));
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("[device] " + _className + "." + methodName + _Args(args));
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Debug.Log("[device] " + _className + "." + methodName + _Args(args) + " -> default");
            return _Default<T>(_className + "." + methodName);
        }

        public T GetStatic<T>(string fieldName)
        {
            Debug.Log("[device] " + _className + "." + fieldName + " -> default");
            return _Default<T>(_className + "." + fieldName);
        }

        /// <summary>
        /// Dispose releases nothing here, unlike Unity, which frees the Java object reference the
        /// wrapper holds.
        /// </summary>
        public void Dispose()
        {
        }

        private static T _Default<T>(string source)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(source);
            return default(T);
        }

        private static string _Args(object[] args)
        {
            return args == null || args.Length == 0 ? "()" : "(" + string.Join(", ", args) + ")";
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
