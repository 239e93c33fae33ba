/*
 * Wraps one Java object so that callers reach its instance methods and fields through
 * INativeBridge. NativeSdk uses it for the ad proxy.
 */
using UnityEngine;

namespace Tortabex.Bridge
{
    /// <summary>
    /// Класс обеспечивает доступ к методам в java
    /// </summary>
    public class AndroidBridge : INativeBridge
    {
        private readonly AndroidJavaObject _proxy;

        public AndroidBridge(AndroidJavaObject proxy)
        {
            _proxy = proxy;
        }

        public AndroidJavaObject GetObject()
        {
            return _proxy;
        }
        
        /// <summary>
        /// Chosen over the params overload when no arguments follow the method name.
        /// </summary>
        public void Invoke(string method)
        {
            _proxy.Call(method);
        }

        /// <summary>
        /// Any extra arguments are passed to Java together as an object array.
        /// </summary>
        public void Invoke(string method, params object[] value)
        {
            _proxy.Call(method, value);
        }

        public T Invoke<T>(string method)
        {
            return _proxy.Call<T>(method);
        }

        /// <summary>
        /// For example, NativeSdk's Invoke&lt;string&gt;("getAd", _last) passes one boxed int and
        /// expects a Java string back.
        /// </summary>
        public T Invoke<T>(string method, params object[] value)
        {
            return _proxy.Call<T>(method, value);
        }

        /// <summary>
        /// Reads a field of the Java object.
        /// </summary>
        public T Get<T>(string field)
        {
            return _proxy.Get<T>(field);
        }
    }
}
