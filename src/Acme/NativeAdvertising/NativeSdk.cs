using System;
using System.Collections.Generic;
using Tortabex.Bridge;
using UnityEngine;
using Debug = Acme.Utils.Debug;

namespace Acme.NativeAdvertising
{
    /// <summary>
    /// Bridge to the Java side of native ads. It tracks cached ads and which ones were used.
    /// </summary>
    public class NativeSdk
    {
        private const int Cache = 5;
        private const int TimeToLive = 150;

        private long _lastRequest = -1;
        private readonly List<NativeAdvertiseData> _advertise = new List<NativeAdvertiseData>();

        private int _available = -1;
        private int _last;
        private int _used;
        private AndroidJavaObject _proxy;
        private INativeBridge _bridge;

        public void Initialize()
        {
        }

        public bool IsInitialized { get; }

        public bool IsAvailable { get; }

        public int Available
        {
            get => _available;
        }

        /// <summary>
        /// Возвращает текущее время как TimeStamp
        /// </summary>
        private static long GetTimestamp() => DateTime.UtcNow.ToFileTime() / TimeSpan.TicksPerSecond; //-> long (c#) | int (java)


        public NativeAdvertiseData Get()
        {
            return null;
        }

        public void Click(int index)
        {
        }

        public void ItVisible(int index)
        {
        }

        private void Refresh()
        {
        }

        private NativeAdvertiseData GetNew()
        {
            return null;
        }

        private void Call<T>(string name, T value)
        {
        }

        private void Call(string name)
        {
        }

        /// <summary>
        /// Получить данные с java
        /// </summary>
        /// <param name="name">Метод</param>
        /// <typeparam name="T"></typeparam>
        private T Get<T>(string name)
        {
            // Passes the call to the bridge. It needs _bridge to be set, or it throws.
            return _bridge.Invoke<T>(name);
        }
    }
}
