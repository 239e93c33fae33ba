// Starts the scene from the data folder given as the first argument (else the one beside the
// program), with the ad network's content host on loopback, and prints what the scene shows.
using System;
using System.Linq;
using Servers;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var scene = new Scene(args.FirstOrDefault());
            using (ContentServer.Start(scene.Data)) scene.Start();

            foreach (Transform banner in scene.BannerSlot.transform)
            {
                var texts = banner.gameObject.GetComponents<Text>();
                var image = banner.gameObject.GetComponent<RawImage>().texture;
                Console.WriteLine("Banner: {0} | {1} | image {2}x{3}", texts[0].text, texts[1].text, image?.width, image?.height);
            }
            var sprite = scene.AdvertisingTest.gameObject.GetComponent<SpriteRenderer>().sprite;
            Console.WriteLine(sprite == null ? "Sprite: none" : $"Sprite: {sprite.rect.width}x{sprite.rect.height}");
        }
    }
}
