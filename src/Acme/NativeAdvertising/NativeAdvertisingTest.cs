/*
 * Exercises ad image loading in a scene. At Start, the serialized JSON sample is passed to
 * OnLoadJson and parsed as a list of ad data. The first entry's image is then downloaded through
 * FileLoader, decoded, and shown on the SpriteRenderer.
 */
using System;
using System.Collections.Generic;
using Acme.FilesCache;
using UnityEngine;

namespace Acme.NativeAdvertising
{
    public class NativeAdvertisingTest : MonoBehaviour
    {
        [SerializeField] private TextAsset _jsonExample;
        [SerializeField] private SpriteRenderer _spriteRenderer;

        private Action<string> _callback;

        public void Start()
        {
            GetNative(OnLoadJson);
        }

        public void GetNative(Action<string> callback)
        {
            _callback = callback;
            // The callback runs at once, inside this call, and receives the asset's text.
            _callback.Invoke(_jsonExample.text);
        }

        private void OnLoadJson(string value)
        {
            if (String.IsNullOrEmpty(value))
            {
                return;
            }

            // JsonUtility cannot parse a top-level array, so the array text is wrapped as the
            // value of a "List" key to fill NativeAdvertiseDataList.
            var dataList = JsonUtility.FromJson<NativeAdvertiseDataList>("{ \"List\": " + value + "}");
            // Uses only the first entry, so the sample needs at least one.
            LoadImage(dataList.List[0].Image, (texture) =>
            {
                // new Vector2() places the pivot at the bottom-left corner, (0, 0).
                _spriteRenderer.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2());
            });
        }

        private Action<Texture2D> _onTexture;

        private void LoadImage(string url, Action<Texture2D> onComplete)
        {
            // Only the latest callback is kept. If LoadImage is called again before an earlier
            // load finishes, both textures go to the newer callback.
            _onTexture = onComplete;
            var loader = new FileLoader(new FileItem() { Url = url, Version = 0, Lifetime = 3600 });
            loader.Callback = OnLoad;
            StartCoroutine(loader.Load());
        }

        private void OnLoad(byte[] data)
        {
            if (_onTexture != null)
            {
                // A 1x1 texture is made first. LoadImage resizes it to the decoded image, and the
                // callback is skipped and the texture destroyed if decoding fails.
                var texture = new Texture2D(1, 1);

                if (texture.LoadImage(data))
                {
                    _onTexture.Invoke(texture);
                }
                else
                {
                    Destroy(texture);
                }
            }
        }
    }
}
