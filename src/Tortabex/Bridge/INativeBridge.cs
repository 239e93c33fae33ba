using UnityEngine;

namespace Tortabex.Bridge
{
    /// <summary>
    /// Access to the methods and fields of a Java object or class.
    /// </summary>
    public interface INativeBridge
    {
        AndroidJavaObject GetObject();
        void Invoke(string method);
        void Invoke(string method, params object[] value);
        T Invoke<T>(string method);
        T Invoke<T>(string method, params object[] value);
        T Get<T>(string field);
    }
}
