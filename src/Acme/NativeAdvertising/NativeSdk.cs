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
        /// <summary>
        /// Java class of the SDK's proxy.
        /// </summary>
        private const string ProxyClass = "com.acme.ads.NativeAdsProxy";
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
            _proxy = new AndroidStaticBridge(ProxyClass).Invoke<AndroidJavaObject>("getInstance");
            _bridge = new AndroidBridge(_proxy);
            Call("initialize");
            Refresh();
        }

        public bool IsInitialized => _bridge != null && Get<bool>("isInitialized");

        /// <summary>
        /// The SDK has ads to give.
        /// </summary>
        public bool IsAvailable => Get<int>("getAvailable") > 0;

        public int Available
        {
            get => _available;
        }

        /// <summary>
        /// Возвращает текущее время как TimeStamp
        /// </summary>
        private static long GetTimestamp() => DateTime.UtcNow.ToFileTime() / TimeSpan.TicksPerSecond; //-> long (c#) | int (java)


        /// <summary>
        /// Hands out the cached ads in turn, asking the SDK for new ones once they run out or are
        /// older than TimeToLive seconds. Null when the SDK has none.
        /// </summary>
        public NativeAdvertiseData Get()
        {
            if (_used >= _advertise.Count || GetTimestamp() - _lastRequest > TimeToLive)
                Refresh();
            return _used < _advertise.Count ? _advertise[_used++] : null;
        }

        public void Click(int index)
        {
            Call("click", index);
        }

        public void ItVisible(int index)
        {
            Call("visible", index);
        }

        /// <summary>
        /// Replaces the cache with up to Cache new ads from the SDK.
        /// </summary>
        private void Refresh()
        {
            _advertise.Clear();
            _used = 0;
            _lastRequest = GetTimestamp();
            _available = Get<int>("getAvailable");
            for (var i = Math.Min(Cache, _available); i > 0; i--)
                _advertise.Add(GetNew());
        }

        /// <summary>
        /// The SDK's next ad; its Id is the number the SDK knows it by.
        /// </summary>
        private NativeAdvertiseData GetNew()
        {
            var data = JsonUtility.FromJson<NativeAdvertiseData>(_bridge.Invoke<string>("getAd", _last));
            data.Id = _last++;
            return data;
        }

        private void Call<T>(string name, T value)
        {
            _bridge.Invoke(name, value);
        }

        private void Call(string name)
        {
            _bridge.Invoke(name);
        }

        /// <summary>
        /// Получить данные с java
        /// </summary>
        /// <param name="name">Метод</param>
        /// <typeparam name="T"></typeparam>
        private T Get<T>(string name)
        {
            // Passes the call to the bridge, which Initialize sets.
            return _bridge.Invoke<T>(name);
        }
    }
}
