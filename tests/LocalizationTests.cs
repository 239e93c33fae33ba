/*
 * Checks localization end to end: texts from a started scene, the start language and its
 * substitution, language changes, the key databases and their cache, and the market installer's
 * bindings. Scenes.Start builds a scene for a given system language and exposes its container, and
 * the data files sit under Scenes.Data.
 */
using System;
using System.IO;
using Acme.Localization;
using Acme.Localization.Controllers;
using Acme.Localization.Enums;
using Acme.Localization.Interfaces;
using Installers;
using Acme.Market;
using UnityEngine;
using Zenject;
using Xunit;

namespace Tests
{
    public class LocalizationTests
    {
        /// <summary>
        /// FromJsonOverwrite fills only the fields the JSON names; the rest keep the values
        /// CreateInstance gave them.
        /// </summary>
        private static T Load<T>(string json) where T : ScriptableObject
        {
            var asset = ScriptableObject.CreateInstance<T>();
            JsonUtility.FromJsonOverwrite(json, asset);
            return asset;
        }

        [Fact]
        public void SceneGivesTextsInTheDetectedLanguageAndMarkersOnMisses()
        {
            var text = Scenes.Start(SystemLanguage.German).Container.Resolve<PlainLocalizationProvider>();

            // With German detected, the dotted form and the domain-and-name form find the same
            // key, and a language argument reads another language than the current one.
            Assert.Equal("Spielen", text.Get("menu.play"));
            Assert.Equal("Laden", text.Get("menu", "shop"));
            Assert.Equal("Играть", text.Get("menu", "play", Language.Russian));
            Assert.Equal("Xq3LmP8vRt2KwZ9sNd4HyB7c", text.Id("menu", "play"));
            Assert.Equal("Spielen", text.GetById("Xq3LmP8vRt2KwZ9sNd4HyB7c"));
            // Misses give two markers: the dotted form returns No Translations, while the two-part
            // form, an explicit language and an unknown id return Exception.
            Assert.Equal("No Translations", text.Get("menu.none"));
            Assert.Equal("Exception", text.Get("menu", "none"));
            Assert.Equal("Exception", text.Get("menu", "none", Language.English));
            Assert.Equal("Exception", text.GetById("none"));
        }

        [Theory]
        [InlineData(SystemLanguage.Russian, Language.Russian)]
        [InlineData(SystemLanguage.Ukrainian, Language.Russian)]
        [InlineData(SystemLanguage.Dutch, Language.German)]
        [InlineData(SystemLanguage.Japanese, Language.English)]
        public void StartLanguageIsTheSystemOneOrItsSubstitution(SystemLanguage system, Language expected)
        {
            Assert.Equal(expected, Scenes.Start(system).Container.Resolve<ILocalizationLanguage>().CurrentLanguage);
        }

        [Fact]
        public void SubstitutionEndsInEnglishWhenTheChainFindsNothing()
        {
            var groups = Load<LanguageGroups>(File.ReadAllText(Path.Combine(Scenes.Data, "languages.json")));

            Assert.Equal(Language.English, groups.FindSubstitution(new[] {Language.English, Language.Russian}, Language.Dutch));
        }

        [Fact]
        public void SettingTheLanguageChangesTextsAndTellsListenersOnce()
        {
            var scene = Scenes.Start();
            var text = scene.Container.Resolve<PlainLocalizationProvider>();
            var told = 0;
            text.OnLanguageChanged.Listen(() => told++);

            // Told at 1 shows the repeated set of the same language fired nothing.
            scene.Container.Resolve<ILocalizationLanguage>().CurrentLanguage = Language.Russian;
            scene.Container.Resolve<ILocalizationLanguage>().CurrentLanguage = Language.Russian;

            Assert.Equal("Играть", text.Get("menu.play"));
            Assert.Equal(1, told);
        }

        [Fact]
        public void DatabaseAddsKeysWithNewIdsAndRefusesDuplicates()
        {
            // The languages arrive as enum numbers, expected back as English and Russian, in that
            // order, in each new key's values.
            var data = Load<PlainLocalizationData>("{\"_languages\":[0,19],\"_keys\":[]}");

            data.Add("menu.quit");
            var key = data.Find("menu.quit");

            Assert.Equal(24, key.Id.Length);
            Assert.Same(key, data.FindById(key.Id));
            Assert.Equal(new[] {Language.English, Language.Russian}, Array.ConvertAll(key.Values, v => v.Language));
            // Ids must be unique too: a new name with a taken id throws ArgumentException.
            Assert.ThrowsAny<Exception>(() => data.Add("menu.quit"));
            Assert.Throws<ArgumentException>(() => data.Add(new Key {Name = "menu.other", Id = key.Id}));
            Assert.Null(data.FindById("none"));
        }

        [Fact]
        public void LegacyStoreAddsUnderDottedDomainsAndExports()
        {
            var data = Load<LocalizationData>("{\"_languages\":[0,19],\"_domains\":[]}");

            // One top-level domain after adding under ui.menu and ui.options shows dotted domain
            // names are nested; a colon parts the domain path from the key name.
            data.AddKey("ui.menu", "play");
            data.AddKey("ui.menu", "quit");
            data.AddKey("ui.options", "sound");
            var play = data.Get("ui.menu:play");

            Assert.Single(data.Domains);
            Assert.Same(play, data.FindKeyById(play.Id));
            Assert.Equal("sound", data.Get("ui.options", "sound").Name);
            Assert.Null(data.Get("ui.menu:none"));
            // The export has a line per key, in the order added, starting with the full dotted
            // path and the id in brackets.
            Assert.StartsWith("ui.menu.play[" + play.Id + "];;;\nui.menu.quit[", data.Deserialize());
        }

        [Fact]
        public void CacheKeepsHitsAndSearchesMissesAgain()
        {
            var data = Load<LocalizationData>("{\"_languages\":[0],\"_domains\":[]}");
            data.AddKey("ui", "play");
            var cache = new LocalizationCache(data);

            // Play is kept as a hit and later missed; after the domain is emptied and later added,
            // the cache still gives the removed play and finds later anew.
            var play = cache.Find("ui:play");
            Assert.Null(cache.Find("ui", "later"));
            data.Find("ui").Keys.Clear();
            data.AddKey("ui", "later");

            Assert.Same(play, cache.Find("ui:play"));
            Assert.Equal("later", cache.Find("ui", "later").Name);
        }

        [Fact]
        public void MarketSettingsBindsItsAssets()
        {
            var settings = ScriptableObject.CreateInstance<MarketSettings>();
            var goods = Load<GoodsDataBase>(File.ReadAllText(Path.Combine(Scenes.Data, "goods.json")));
            typeof(MarketSettings).GetField("_goods", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(settings, goods);
            var container = new DiContainer();
            // The stub container binds itself when made, so an [Inject] DiContainer field resolves
            // to this container before InstallBindings runs.
            container.Inject(settings);

            settings.InstallBindings();

            Assert.Same(goods, container.Resolve<GoodsDataBase>());
        }
    }
}
