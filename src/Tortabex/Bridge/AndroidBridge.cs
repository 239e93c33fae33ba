using UnityEngine;

namespace Tortabex.Bridge
{
    /// <summary>
    /// Класс обеспечивает доступ к методам в java
    /// </summary>
    public class AndroidBridge : INativeBridge
    {
        /// <summary>
        /// Java object whose instance methods are called.
        /// </summary>
        private readonly AndroidJavaObject _proxy;

        public AndroidBridge(AndroidJavaObject proxy)
        {}

        public AndroidJavaObject GetObject()
        {
            return null;
        }
        
        public void Invoke(string method)
        {}

        public void Invoke(string method, params object[] value)
        {}

        public T Invoke<T>(string method)
        {
            return default;
        }

        public T Invoke<T>(string method, params object[] value)
        {
            return default;
        }

        public T Get<T>(string method)
        {
            return default;
        }
    }
}
