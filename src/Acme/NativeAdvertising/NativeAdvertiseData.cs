/*
 * Holds one native ad. JsonUtility fills the title, description, image and icon from the SDK's
 * JSON, while the properties carry run-time state that JSON leaves alone. NativeSdk sets Id, and
 * NativeAdvertise caches the loaded image in Texture and sets Clicked and Visible. Test cycles
 * through three fixed sample ads. NativeAdvertiseDataList wraps an array so that a top-level JSON
 * list can be parsed.
 */
using System;
using UnityEngine;

namespace Acme.NativeAdvertising
{
    [Serializable]
    public class NativeAdvertiseData
    {
        [SerializeField] private string title;
        [SerializeField] private string description;
        [SerializeField] private string image;
        [SerializeField] private string icon;
        /// <summary>
        /// Shared by every Test call, so the samples rotate across the whole program rather than
        /// per object.
        /// </summary>
        private static int current;

        public int Id { get; set; } = 0; // Id для отправки аналитики
        public long Timestamp { get; set; } = 0;
        /// <summary>
        /// Set by NativeAdvertise.Click just before the SDK is told about the click.
        /// </summary>
        public bool Clicked { get; set; } = false; // true, если пользователь нажимал на объект
        /// <summary>
        /// NativeAdvertise.ItVisible checks this flag so that the SDK hears about visibility only
        /// once per ad.
        /// </summary>
        public bool Visible { get; set; } = false; // true, если объект видим пользователем
        /// <summary>
        /// Once this is set, NativeAdvertise.Load reports the texture directly instead of
        /// downloading the image again.
        /// </summary>
        public Texture2D Texture { get; set; }


        public string Title => title;
        public string Description => description;
        public string Image => image;
        public string Icon => icon;

        public static NativeAdvertiseData Test()
        {
            // current++ returns the old value. Calls one to three give cases 0, 1 and 2, and the
            // fourth call, with 3 % 3 = 0, starts over at case 0.
            switch (current++ % 3)
            {
                case 0:
                    return new NativeAdvertiseData
                    {
                        Id = 0,
                        title = "Fast Cleaner",
                        description = "Fast Cleaner - Speed Booster",
                        image = "http://dev.example/temp/Native/promo_1.jpeg",
                        icon = "https://appnext.hs.llnwd.net/banner/790QysgGxEVCZ9t_square.png"
                    };
                case 1:
                    return new NativeAdvertiseData
                    {
                        Id = 1,
                        title = "GORDON RAMSAY DASH",
                        description = "Looking for your cool new app? Download me now.",
                        image = "http://dev.example/temp/Native/promo_2.jpg",
                        icon = "http://dev.example/temp/Native/promo_2.jpg"
                    };
                default:
                    return new NativeAdvertiseData
                    {
                        Id = 2,
                        title = "Evolution: Heroes of Utopia",
                        description = "This app will complete your collection!",
                        image = "http://dev.example/temp/Native/promo_3.jpg",
                        icon = "http://dev.example/temp/Native/promo_3.jpg"
                    };
            }
        }

        /// <summary>
        /// Frees memory only when a texture is held. A second call finds null and does nothing.
        /// </summary>
        public void Dispose()
        {
            if (Texture != null)
            {
                UnityEngine.GameObject.Destroy(Texture);
                Texture = null;
                // Runs after the texture has been destroyed and the reference nulled, so this
                // object no longer holds it.
                Resources.UnloadUnusedAssets();
            }

        }
    }

    [Serializable]
    public class NativeAdvertiseDataList
    {
        /// <summary>
        /// Filled from a JSON object of the form { "List": [...] }.
        /// </summary>
        public NativeAdvertiseData[] List;
    }
}
