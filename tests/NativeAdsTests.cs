/*
 * Checks the native ad banner in a started scene, the turn order of ads, the advertising example's
 * sprite, and the file loader's kept copies. Impressions and clicks are read back from
 * NativeAdsProxy's instance.
 */
using System;
using System.IO;
using System.Linq;
using Acme.FilesCache;
using Acme.NativeAdvertising;
using com.acme.ads;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class NativeAdsTests
    {
        [Fact]
        public void BannerShowsTheAdAndTellsItsVisibilityOnceAndEveryPress()
        {
            var slot = Scenes.Start().BannerSlot.transform;
            // The slot must hold exactly one banner child, whose two Text components carry the
            // short and the full title.
            var banner = slot.Cast<Transform>().Single().gameObject;
            var texts = banner.GetComponents<Text>();

            banner.GetComponent<UINativeBanner>().ItVisible();
            banner.GetComponent<UINativeBanner>().OnPointerDown(new PointerEventData());
            banner.GetComponent<UINativeBanner>().OnPointerDown(new PointerEventData());

            Assert.Equal("Fast Cleaner", texts[0].text);
            Assert.Equal("Fast Cleaner - Speed Booster", texts[1].text);
            Assert.Equal(64, banner.GetComponent<RawImage>().texture.width);
            Assert.True(banner.GetComponent<RawImage>().enabled);
            // One visibility report gives one impression entry and the two presses two click
            // entries.
            Assert.Equal(new[] {0}, NativeAdsProxy.getInstance().Impressions);
            Assert.Equal(new[] {0, 0}, NativeAdsProxy.getInstance().Clicks);
        }

        [Fact]
        public void WithNoAdsTheSlotStaysEmpty()
        {
            // With AdsFile null before start, no banner is put in the slot.
            var slot = Scenes.Start(beforeStart: scene => NativeAdsProxy.AdsFile = null).BannerSlot.transform;

            Assert.Empty(slot);
        }

        [Fact]
        public void AdsAreHandedOutInTurnAndNewOnesAskedForWhenTheyRunOut()
        {
            Scenes.Start();
            string Next()
            {
                string title = null;
                // One MoveNext is expected to reach the data callback; each result is the title
                // with the ad's id appended.
                NativeAdvertise.Get(data => title = data.Title + data.Id, texture => { }, () => { }).Load().MoveNext();
                return title;
            }

            Assert.Equal(new[] {"Garden Builder1", "Fast Cleaner2"}, new[] {Next(), Next()});
        }

        [Fact]
        public void AdvertisingTestShowsTheFirstImageOfItsExample()
        {
            var sprite = Scenes.Start().AdvertisingTest.gameObject.GetComponent<SpriteRenderer>().sprite;

            Assert.Equal(32, sprite.rect.width);
            Assert.Equal(32, sprite.texture.height);
        }

        [Fact]
        public void FileLoaderGivesTheKeptCopyUntilItExpires()
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bin");
            // Runs the loader's enumerator to its end and returns what its callback got; the file
            // is given as a file URL.
            byte[] Load(int version, int lifetime)
            {
                byte[] result = null;
                var loader = new FileLoader(new FileItem {Url = new Uri(file).AbsoluteUri, Version = version, Lifetime = lifetime});
                loader.Callback = data => result = data;
                for (var load = loader.Load(); load.MoveNext();) { }
                return result;
            }

            File.WriteAllBytes(file, new byte[] {1});
            Load(0, 3600);
            File.WriteAllBytes(file, new byte[] {2});

            // The first byte comes back while version and lifetime match; a new version gets the
            // rewritten file, and lifetime 0 expects a fresh read.
            Assert.Equal(new byte[] {1}, Load(0, 3600));
            Assert.Equal(new byte[] {2}, Load(1, 3600));
            Assert.Equal(new byte[] {2}, Load(0, 0));
        }
    }
}
