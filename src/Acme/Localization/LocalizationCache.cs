/*
 * Memoizes lookups into LocalizationData: domains by dotted path, keys by "domain.key" and keys by
 * id. Find(string) takes the "domain:key" form and splits it on the colon.
 */
using System;
using System.Collections.Generic;
using Zenject;

namespace Acme.Localization
{
    public class LocalizationCache
    {
        private readonly LocalizationData _data;
        private readonly Interfaces.ILocalizationLanguage _language;

        [NonSerialized] private readonly Dictionary<string, Domain> _cachedDomain = new Dictionary<string, Domain>();
        [NonSerialized] private readonly Dictionary<string, Key> _cachedKey = new Dictionary<string, Key>();
        [NonSerialized] private readonly Dictionary<string, Key> _cachedId = new Dictionary<string, Key>();

        [Inject]
        public LocalizationCache(LocalizationData data)
        {
            _data = data;
        }
        
        public Key Find(string search)
        {
            if (_cachedKey.ContainsKey(search)) return _cachedKey[search];
            
            var temp = search.Split(':');
            // A search without a colon makes temp[1] throw IndexOutOfRangeException.
            return Find(temp[0], temp[1]);
        }

        public Key Find(string searchDomain, string searchKey)
        {
            if (_cachedKey.ContainsKey(Concat(searchDomain, searchKey))) return _cachedKey[Concat(searchDomain, searchKey)];
            var dm = FindDomain(searchDomain);
            if (dm != null)
            {
                var k = dm.Find(searchKey);
                if (k != null)
                {
                    // Only keys that were found are cached, so a miss is searched again on every
                    // call.
                    _cachedKey[Concat(searchDomain, searchKey)] = k;
                    return k;
                }
            }
            return null;
        }
        
        /// <summary>
        /// Получить домен по полному пути
        /// </summary>
        public Domain FindDomain(string search)
        {
            if (_cachedDomain.ContainsKey(search)) return _cachedDomain[search];
            // A null result is cached as well, so a domain added to the data later stays missing
            // through this cache. FindById behaves the same way for ids.
            return _cachedDomain[search] = _data.Find(search);
        }
        
        private string Concat(string domain, string key)=>domain + "." + key;

        public Key FindById(string id)
        {
            if(_cachedId.ContainsKey(id)) return _cachedId[id];
            return _cachedId[id] = _data.FindKeyById(id);
        }
    }
}
