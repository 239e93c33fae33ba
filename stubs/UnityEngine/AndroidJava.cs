// Stand-in for Unity's Java bridge (AndroidJavaObject, AndroidJavaClass): calls, static calls and
// fields are routed by name to the C# stand-ins of the Java classes (stubs/Android), found by their
// full Java class name.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private readonly object _instance;
        private readonly Type _class;

        internal AndroidJavaObject(object instance, Type javaClass)
        {
            _instance = instance;
            _class = javaClass;
        }

        public void Call(string methodName, params object[] args) => _class.GetMethod(methodName).Invoke(_instance, args);

        public T Call<T>(string methodName, params object[] args) => ToJava<T>(_class.GetMethod(methodName).Invoke(_instance, args));

        public T Get<T>(string fieldName) => ToJava<T>(_class.GetField(fieldName).GetValue(_instance));

        private static T ToJava<T>(object value) =>
            typeof(T) == typeof(AndroidJavaObject) && value != null ? (T) (object) new AndroidJavaObject(value, value.GetType()) : (T) value;
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(null, AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null))
        {
        }

        public void CallStatic(string methodName, params object[] args) => Call(methodName, args);

        public T CallStatic<T>(string methodName, params object[] args) => Call<T>(methodName, args);

        public T GetStatic<T>(string fieldName) => Get<T>(fieldName);
    }
}
