/*
 * Serves a file's bytes through Callback from a fresh copy in Unity's temporary cache, else
 * downloads and stores them; Callback must be set before the Load coroutine runs.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

namespace Acme.FilesCache
{
    /// <summary>
    /// Gives a file's bytes to Callback: the kept copy while it is younger than the item's
    /// Lifetime, else a fresh download, which is kept.
    /// </summary>
    public class FileLoader
    {
        private readonly FileItem _item;

        public FileLoader(FileItem item)
        {
            _item = item;
        }

        public Action<byte[]> Callback;

        public IEnumerator Load()
        {
            // Version is in the name, so a new Version misses older copies.
            var path = Path.Combine(Application.temporaryCachePath, Uri.EscapeDataString(_item.Url) + "." + _item.Version);
            // With Lifetime 3600, a copy written 600 seconds ago is served; Lifetime 0 or less
            // always downloads.
            if (File.Exists(path) && (DateTime.UtcNow - File.GetLastWriteTimeUtc(path)).TotalSeconds < _item.Lifetime)
            {
                Callback(File.ReadAllBytes(path));
                yield break;
            }

            using (var request = UnityWebRequest.Get(_item.Url))
            {
                yield return request.SendWebRequest();
                if (request.result != UnityWebRequest.Result.Success)
                {
                    Debug.LogErrorFormat("[{0}] Load| url={1}. error={2}", GetType(), _item.Url, request.error);
                    // A failed request calls no Callback and stores nothing.
                    yield break;
                }

                File.WriteAllBytes(path, request.downloadHandler.data);
                Callback(request.downloadHandler.data);
            }
        }
    }
}
