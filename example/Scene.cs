// The start: plays Unity's and Zenject's part and no more. It loads the assets from the data
// folder, makes the scene's objects with their serialized fields, runs the installers in one
// container, injects the scene's MonoBehaviours and calls their OnEnable and Start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using Acme.Localization;
using Acme.Market;
using Acme.Merchant;
using Acme.NativeAdvertising;
using Acme.NativeAdvertising.Installer;
using com.acme.ads;
using Installers;
using Tortabex.InApps.Providers.UnityIap;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Zenject;

namespace Example
{
    public class Scene
    {
        /// <summary>
        /// Shared by every installer and by the injection of the scene's behaviours.
        /// </summary>
        public readonly DiContainer Container = new DiContainer();
        public readonly string Data;
        public readonly UINativeBannerInject BannerSlot;
        public readonly NativeAdvertisingTest AdvertisingTest;
        /// <summary>
        /// Game objects made by Add, walked with their children by Behaviours; the banner built in
        /// the constructor is not among them, so it is neither injected nor started here.
        /// </summary>
        private readonly List<GameObject> _roots = new List<GameObject>();
        /// <summary>
        /// Run in the order added, so the ProjectInstaller's bindings exist before later installers
        /// are injected.
        /// </summary>
        private readonly List<IInstaller> _installers = new List<IInstaller>();

        /// <summary>Loads the assets and makes the objects; the data folder defaults to the one beside the program.</summary>
        public Scene(string data = null)
        {
            Data = data ?? Path.Combine(AppContext.BaseDirectory, "Data");
            // The ads proxy reads this path only in initialize, so it must be set before that is
            // called.
            NativeAdsProxy.AdsFile = Path.Combine(Data, "ads.json");
            // A missing data file throws here, before any installer runs.
            StandInStore.Prices = JsonSerializer.Deserialize<Dictionary<string, ProductMetadata>>(File.ReadAllText(Path.Combine(Data, "prices.json")));

            _installers.Add(Add<ProjectInstaller>("Project"));
            _installers.Add(Set(Add<LocalizationInstaller>("Localization"),
                ("_data", new[] {Load<PlainLocalizationData>("localization")}), ("_groups", Load<LanguageGroups>("languages"))));
            _installers.Add(Set(Add<MarketZenjectInstaller>("Market"),
                ("_goodsDataBase", Load<GoodsDataBase>("goods")), ("_subscriptionsDataBase", Load<SubscriptionsDataBase>("subscriptions")),
                ("_marketUidsDataBase", Load<MarketUidsDataBase>("uids")), ("_validationSettingsDataBase", Load<ValidatorSettingsDataBase>("validator")),
                ("_iaPs", Load<IAPsDataBase>("iaps")), ("_purchases", Load<Purchases>("purchases")), ("_products", Load<Products>("products"))));
            _installers.Add(Add<NativeInstaller>("Native"));

            // The RectTransform becomes the transform; the Text components keep the order given,
            // so texts[0] is the title and texts[1] the description, as Program reads them.
            var banner = new GameObject("Banner", typeof(RectTransform), typeof(UINativeBanner), typeof(RawImage), typeof(Text), typeof(Text));
            var texts = banner.GetComponents<Text>();
            Set(banner.GetComponent<UINativeBanner>(), ("_image", banner.GetComponent<RawImage>()), ("_title", texts[0]), ("_description", texts[1]));
            _installers.Add(Set(ScriptableObject.CreateInstance<NativePrefabInstaller>(), ("_banner", banner.GetComponent<UINativeBanner>())));

            BannerSlot = Add<UINativeBannerInject>("BannerSlot", typeof(RectTransform));
            AdvertisingTest = Add<NativeAdvertisingTest>("AdvertisingTest", typeof(SpriteRenderer));
            Set(AdvertisingTest, ("_jsonExample", new TextAsset(File.ReadAllText(Path.Combine(Data, "ads-example.json")))),
                ("_spriteRenderer", AdvertisingTest.gameObject.GetComponent<SpriteRenderer>()));
        }

        /// <summary>Runs the installers, injects the scene's objects and starts them.</summary>
        public void Start()
        {
            foreach (var installer in _installers)
            {
                Container.Inject(installer);
                installer.InstallBindings();
            }
            // Creates the NonLazy bindings after all installers ran and before any behaviour is
            // injected.
            Container.ResolveRoots();
            // Separate passes keep Unity's order: all injection, then all OnEnable, then all
            // Start. Behaviours is rebuilt per pass, so objects parented in an earlier pass join
            // later passes.
            foreach (var behaviour in Behaviours()) Container.Inject(behaviour);
            foreach (var behaviour in Behaviours()) Call(behaviour, "OnEnable");
            foreach (var behaviour in Behaviours()) Call(behaviour, "Start");
        }

        private T Load<T>(string name) where T : ScriptableObject
        {
            var asset = ScriptableObject.CreateInstance<T>();
            // Fields the JSON does not name keep their constructed values.
            JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(Data, name + ".json")), asset);
            return asset;
        }

        private T Add<T>(string name, params Type[] components) where T : MonoBehaviour
        {
            // T goes after the extra components, so a Transform subclass among them still becomes
            // the transform.
            var gameObject = new GameObject(name, components.Append(typeof(T)).ToArray());
            _roots.Add(gameObject);
            return gameObject.GetComponent<T>();
        }

        /// <summary>Sets serialized fields, as the editor does.</summary>
        private static T Set<T>(T target, params (string Name, object Value)[] fields)
        {
            // Fields are looked up on the static type T: a private field of a base class is not
            // found, and a name not found makes SetValue throw NullReferenceException.
            foreach (var field in fields)
                typeof(T).GetField(field.Name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, field.Value);
            return target;
        }

        /// <summary>
        /// Depth-first: an object's own behaviours come before its children's.
        /// </summary>
        private List<MonoBehaviour> Behaviours() => _roots.SelectMany(root => Behaviours(root.transform)).ToList();

        private static IEnumerable<MonoBehaviour> Behaviours(Transform transform) =>
            transform.gameObject.GetComponents<MonoBehaviour>().Concat(transform.Cast<Transform>().SelectMany(Behaviours));

        /// <summary>As Unity does, a destroyed object is skipped and an exception is logged.</summary>
        private static void Call(MonoBehaviour behaviour, string method)
        {
            try
            {
                // A type without the method is skipped through the null-conditional call.
                if (behaviour) behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
            }
            catch (TargetInvocationException exception)
            {
                // The caught exception wraps the called method's own; Start goes on with the next
                // behaviour.
                Debug.LogException(exception.InnerException);
            }
        }
    }
}
