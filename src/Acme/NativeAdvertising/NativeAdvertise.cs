using System;
using System.Collections;
using System.Collections.Generic;
using Acme.FilesCache;
using UnityEngine;
using Debug = Acme.Utils.Debug;


namespace Acme.NativeAdvertising
{
    public class NativeAdvertise
    {
        private static NativeSdk _sdk;
        private readonly Action<NativeAdvertiseData> _onData;
        private readonly Action<Texture2D> _onTexture;
        private readonly Action _onFailed;
        private FileLoader _fileLoader;
        private NativeAdvertiseData _data;

        public NativeAdvertise(Action<NativeAdvertiseData> onData, Action<Texture2D> onTexture, Action onFailed)
        {
            _onData = onData;
            _onTexture = onTexture;
            _onFailed = onFailed;
        }

        /// <summary>
        /// Инициализирует класс, необходимо для работы 
        /// </summary>
        public static void Initialize()
        {
            _sdk = new NativeSdk();
            _sdk.Initialize();
        }

        /// <summary>
        /// Инициализирован ли 
        /// </summary>
        public static bool IsInitialized
        {
            get => _sdk != null && _sdk.IsInitialized;
        }

        /// <summary>
        /// Возможен показ рекламы
        /// </summary>
        public static bool IsAvailable
        {
            get => IsInitialized && _sdk.IsAvailable;
        }

        public static NativeAdvertise Get(Action<NativeAdvertiseData> onData, Action<Texture2D> onTexture, Action onFailed)
        {
            if (_sdk == null)
            {
                onFailed.Invoke();
                throw new Exception("NativeSdk is not initialized!");
            }

            return new NativeAdvertise(onData, onTexture, onFailed);
        }

        /// <summary>
        /// Takes the SDK's ad and reports its data and texture; an ad's image is loaded once.
        /// </summary>
        public IEnumerator Load()
        {
            _data = _sdk.Get();
            if (_data == null)
            {
                _onFailed.Invoke();
                yield break;
            }

            if (_data.Texture == null)
            {
                _onData.Invoke(_data);
                _fileLoader = new FileLoader(new FileItem() { Url = _data.Image, Version = 0, Lifetime = 3600 });
                _fileLoader.Callback = OnLoad;
                yield return _fileLoader.Load();
                yield break;
            }

            _onData.Invoke(_data);
            _onTexture.Invoke(_data.Texture);
        }

        private void OnLoad(byte[] data)
        {
            var texture = new Texture2D(1, 1);

            if (!texture.LoadImage(data))
            {
                UnityEngine.Object.Destroy(texture);
                _onFailed.Invoke();
                return;
            }

            _data.Texture = texture;
            _onTexture.Invoke(texture);
        }

        /// <summary>
        /// Вызывать при клике на объект, уведомляет SDK.
        /// </summary>
        public void Click()
        {
#if UNITY_ANDROID
            Debug.Log("Click");
            _data.Clicked = true;
            _sdk.Click(_data.Id);
#endif
        }

        /// <summary>
        /// Вызывать когда объект становится видимым
        /// </summary>
        public void ItVisible()
        {
#if UNITY_ANDROID
            if (!_data.Visible)
            {
                _data.Visible = true;
                _sdk.ItVisible(_data.Id);
            }
#endif
        }
    }
}
