/*
 * Resolves translated text from a PlainLocalizationData asset for the language reported by
 * ILocalizationLanguage. A lookup goes either by key id (GetById) or by a dotted "domain.key" name
 * built in a shared StringBuilder. GetById and the three Get overloads catch any exception, log it
 * and return the literal "Exception" instead of throwing, while Id lets exceptions reach the
 * caller. The injected language-changed signal is only stored and exposed through
 * OnLanguageChanged, not raised here.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Acme.Analytics;
using Acme.Localization.Enums;
using Acme.Localization.Interfaces;
using Acme.Localization.Signals;
using UnityEngine;

namespace Acme.Localization.Controllers
{
    public class PlainLocalizationProvider : ILocalizationInternal
    {
        private readonly PlainLocalizationData _data;
        private readonly ILocalizationLanguage _language;
        private readonly AnalyticsManager _analytics;

        /// <summary>
        /// Static, so it is shared by every provider instance. Length is reset to 0 before each use
        /// so no text from an earlier lookup ends up in a key.
        /// </summary>
        private static readonly StringBuilder _builder = new StringBuilder();

        [Zenject.Inject]
        public PlainLocalizationProvider(PlainLocalizationData data, ILocalizationLanguage language, LocalizationSignal.OnLanguageChanged onLanguageChanged, AnalyticsManager analytics)
        {
            _data = data;
            _language = language;
            _analytics = analytics;
            OnLanguageChanged = onLanguageChanged;
        }
        
        public LocalizationSignal.OnLanguageChanged OnLanguageChanged { get; private set; }
        
        public string GetById(string id)
        {
            try
            {
                // _data.Get uses Single, so an id with no key throws here. The catch then returns
                // "Exception".
                SendUseKeys(_data.Get(id).Name);
                return _data.Get(id).Get(_language.CurrentLanguage);
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat("[{0}] GetById| id={1}. ex={2}", GetType(), id, ex.Message);
                return "Exception";
            }
        }
        
        public string Get(string domainKey)
        {
            try
            {
                SendUseKeys(domainKey);
                // This check runs after SendUseKeys. With no data or no language source the result
                // is "-".
                if (_data == null || _language == null)
                {
                    return "-";
                }
                _builder.Length = 0;
                var key = _data.Find(domainKey);
                // An unknown name gives "No Translations". A key with no value for the current
                // language gives an empty string through Key.Get.
                return key != null ? key.Get(_language.CurrentLanguage) : "No Translations";
            }
            catch (Exception ex)
            {
                Debug.LogErrorFormat("[{0}] Get| key={1}. ex={2}", GetType(), domainKey, ex.Message);
                return "Exception";
            }
        }
        
        /// <summary>
        /// An unknown name makes Find return null, so .Get throws NullReferenceException, which is
        /// caught. For example, domain "menu" and key "play" look up "menu.play". ignoreExeption
        /// only suppresses the error log; "Exception" is returned either way.
        /// </summary>
        public string Get(string domain, string key, bool ignoreExeption = false)
        {
            try
            {
                SendUseKeys(domain + "." + key);
                _builder.Length = 0;
                return _data.Find(_builder.Append(domain).Append(".").Append(key).ToString()).Get(_language.CurrentLanguage);
            }
            catch(Exception ex)
            {
                if (!ignoreExeption)
                    Debug.LogErrorFormat("[{0}] Get| domain={1}. key={2}. ex={3}", GetType(), domain, key, ex.Message);
                return "Exception";
            }
        }
        
        /// <summary>
        /// Uses the given language instead of the current one. A failure is written with
        /// Debug.LogFormat, not as an error.
        /// </summary>
        public string Get(string domain, string key, Language language)
        {
            try
            {
                SendUseKeys(domain + "." + key);
                _builder.Length = 0;
                return _data.Find(_builder.Append(domain).Append(".").Append(key).ToString()).Get(language);
            }
            catch(Exception)
            {
                Debug.LogFormat("Не найден ключ в локализации domain={0}. key={1}. lang={2}.", domain, key, language.ToString());
                return "Exception";
            }
        }
        
        /// <summary>
        /// Has no try/catch: an unknown "domain.key" makes Find return null and the .Id access
        /// throws to the caller.
        /// </summary>
        public string Id(string domain, string key)
        {
            _builder.Length = 0;
            return _data.Find(_builder.Append(domain).Append(".").Append(key).ToString()).Id;
        }

        private void SendUseKeys(string key)
        {
            
        }
        
        private Dictionary<string, object> GetDictionary(string key, string value)
        {
            return new Dictionary<string, object> {{key, value}};
        }
    }
}
