/*
 * Offers the same INativeBridge calls as AndroidBridge, but on a Java class's static methods and
 * fields. NativeSdk calls its getInstance to obtain the proxy object that AndroidBridge then
 * wraps.
 */
using UnityEngine;

namespace Tortabex.Bridge
{
    /// <summary>
    /// Класс обеспечивает доступ к методам в java
    /// </summary>
    public class AndroidStaticBridge : INativeBridge
    {
        private readonly AndroidJavaClass _staticAndroidJavaClass;

        public AndroidStaticBridge(string objectName)
        {
            _staticAndroidJavaClass = new AndroidJavaClass(objectName);
        }

        /// <summary>
        /// AndroidJavaClass derives from AndroidJavaObject, so the class handle itself is returned.
        /// </summary>
        public AndroidJavaObject GetObject()
        {
            return _staticAndroidJavaClass;
        }
        
        public void Invoke(string method) 
        {
            _staticAndroidJavaClass.CallStatic(method);
        }

        public void Invoke(string method, params object[] value) 
        {
            _staticAndroidJavaClass.CallStatic(method, value);
        }

        public T Invoke<T>(string method)
        {
            // Calls a static Java method by name.
            return _staticAndroidJavaClass.CallStatic<T>(method);
        }

        /// <summary>
        /// Reads a static field. The type argument must match the Java field's type.
        /// </summary>
        public T Get<T>(string field)
        {
            return _staticAndroidJavaClass.GetStatic<T>(field);
        }

        public T Invoke<T>(string method, params object[] value)
        {
            return _staticAndroidJavaClass.CallStatic<T>(method, value);
        }
    }
}
