// Stand-in for the Java side of the native-ads SDK, which runs on an Android device: reached only
// through the stand-in AndroidJavaObject and AndroidJavaClass. It serves the ads of the JSON file
// that AdsFile names (the NativeAdvertiseDataList form), by id in turn, and records the clicks and
// impressions that it is told of.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace com.acme.ads
{
    public class NativeAdsProxy
    {
        private static readonly NativeAdsProxy Instance = new NativeAdsProxy();

        /// <summary>The setting that names the ads' file; none when null.</summary>
        public static string AdsFile;

        private string[] _ads;

        public List<int> Clicks { get; } = new List<int>();
        public List<int> Impressions { get; } = new List<int>();

        public static NativeAdsProxy getInstance() => Instance;

        /// <summary>Starts the SDK afresh: reads the ads and forgets what it was told before.</summary>
        public void initialize()
        {
            _ads = AdsFile == null ? new string[0]
                : JsonDocument.Parse(File.ReadAllText(AdsFile)).RootElement.GetProperty("List").EnumerateArray().Select(ad => ad.GetRawText()).ToArray();
            Clicks.Clear();
            Impressions.Clear();
        }

        public bool isInitialized() => _ads != null;

        public int getAvailable() => _ads.Length;

        public string getAd(int id) => _ads[id % _ads.Length];

        public void click(int id) => Clicks.Add(id);

        public void visible(int id) => Impressions.Add(id);
    }
}
