/*
 * An obsolete asset holding a tree of domains plus the list of languages every new key gets.
 * Domain paths separate names with "." and the single-string Get uses "domain:key". AddKey creates
 * any missing domains and gives the key a random id that no domain already uses. Deserialize
 * writes the whole tree as text through Domain.Deserialize.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Acme.Localization.Enums;
using Acme.Utils;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Acme.Localization
{
    [CreateAssetMenu(menuName = "Acme/Localization/Data", fileName = "Localization[Obsolete]")]
    [Obsolete]
    public class LocalizationData : ScriptableObject
    {
        [SerializeField] private Language[] _languages;
        [SerializeField] private List<Domain> _domains;

        public Language[] Languages => _languages;
        public List<Domain> Domains => _domains;

        public Key Get(string searchDomain, string searchKey)
        {
            var dm = Find(searchDomain);
            return dm == null ? null : dm.Find(searchKey);
        }
        
        public Key Get(string search)
        {
            // "ui.menu:play" splits into domain "ui.menu" and key "play". A search without a colon
            // throws IndexOutOfRangeException.
            var temp = search.Split(':');
            return Get(temp[0], temp[1]);
        }

        public Domain Find(string domain)
        {
            // A name without dots matches only top-level domains.
            if (!domain.Contains(".")) return Domains.SingleOrDefault(x => x.Name == domain);
            
            var domains = domain.Split('.');
            // Each root's Path is given the full path, so only a root whose own name is the first
            // segment can match. For example, "ui.menu" resolves to the child "menu" of root "ui".
            // SingleOrDefault throws if two roots resolve the path.
            var dm = Domains.SingleOrDefault(x => x.Path(domains) != null);
            return dm == null ? null : dm.Path(domains);
        }
        
        /// <summary>
        /// Returns the top-level domain that holds the id anywhere below it, not the domain that
        /// directly holds the key.
        /// </summary>
        public Domain FindById(string id)
        {
            for (int i = 0, l = Domains.Count; i < l; i++)
            {
                if(Domains[i].FindById(id) != null) return Domains[i];
            }
            return null;
        }
        
        public Key FindKeyById(string id)
        {
            for (int i = 0, l = Domains.Count; i < l; i++)
            {
                var key = Domains[i].FindById(id);
                if (key != null) return key;
            }

            return null;
        }

        public void AddKey(string domain, string key)
        {
            var find = Find(domain);
            if (find == null) find = AddDomain(domain);
            find.Add(key, GenerateId(), _languages);
        }

        public Domain AddDomain(string domain)
        {
            // A name without dots always appends a new root; AddKey only calls this after Find has
            // found nothing.
            if(!domain.Contains(".")) 
            {
                var d = new Domain() {Name = domain};
                Domains.Add(d);
                return d;
            }
            
            var domains = domain.Split('.');
            var result = Find(domains[0]);
            // When the root is missing, the whole chain is built fresh: "ui.menu.top" creates ui,
            // menu and top and returns top.
            if (result == null)
            {
                result = new Domain() {Name = domains[0]};
                Domains.Add(result);
                for (int i = 1, n = domains.Length; i < n; i++)
                {
                    var newChild = new Domain() {Name = domains[i]};
                    result.Domains.Add(newChild);
                    result = newChild;
                }
                return result;
            }
            
            // вырезаем ключ, который мы уже добавили
            var path = new string[domains.Length - 1];
            for (int i = 1, n = domains.Length; i < n; i++)
            {
                path[i - 1] = domains[i];
            }
            
            // When the root exists, AddPath reuses the children that exist and creates the rest.
            return result.AddPath(path);
        }

        private string GenerateId()
        {
            var count = 0;
            while (true)
            {
                var id = StringUtils.Random(24);
                // From the 101st attempt on, ids come from StringUtils.Random(32) instead of
                // StringUtils.Random(24). Uniqueness is checked against all domains through
                // FindById.
                if (++count > 100) id = StringUtils.Random(32);
                if (FindById(id) == null) return id;
            }
        }
        
        /// <summary>
        /// Метод, который используем для материализации ассета
        /// </summary>
        public string Deserialize()
        {
            var builder = new StringBuilder();
            foreach (var domain in _domains)
            {
                // Each root starts its path as "Name.", so lines read like "ui.menu.play[id];…".
                domain.Deserialize(builder, domain.Name + ".");
            }

            return builder.ToString();
        }
    }
}
