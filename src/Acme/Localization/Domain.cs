/*
 * A serializable tree of named domains, each holding keys whose values hold one text per language.
 * Find and FindById search a node's own keys first and then recurse into child domains. Path walks
 * an existing chain of names, while AddPath creates the missing links. Deserialize flattens the
 * subtree into one semicolon-separated text line per key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ModestTree;
using System.Text;
using Acme.Localization.Enums;

namespace Acme.Localization
{
    [Serializable]
    public class Domain
    {
        public string Name;
        public List<Domain> Domains = new List<Domain>();
        public List<Key> Keys = new List<Key>();

        /// <summary>
        /// Searches the whole subtree, so Add rejects a name that any descendant domain already
        /// uses.
        /// </summary>
        public bool Exists(string key) => Keys.Any(x => x.Name == key) || Domains.Any(d => d.Exists(key));

        public Key Find(string key)
        {
            // SingleOrDefault throws InvalidOperationException if two keys here share the name.
            // The search on the next line also throws when more than one child subtree finds it.
            var result = Keys.SingleOrDefault(x => x.Name == key);
            if (result == null)
                result = Domains.Select(d => d.Find(key)).SingleOrDefault(k => k != null);
            return result;
        }

        public Key FindById(string id)
        {
            var result = Keys.SingleOrDefault(x => x.Id == id);
            if (result == null)
                result = Domains.Select(d => d.FindById(id)).SingleOrDefault(k => k != null);
            return result;
        }
        
        public void Add(string name, string id, Language[] languages)
        {
            Assert.That(!Exists(name), "Key \"" + name + "\" already exists");
            var values = new Value[languages.Length];
            for (int i = 0, n = languages.Length; i < n; i++)
            {
                values[i] = new Value() {Language = languages[i], Text = string.Empty};
            }
            Keys.Add(new Key() {Name = name, Id = id, Values = values});
        }

        public Domain Path(params string[] domains)
        {
            // The first name may match this domain itself or one of its direct children. For
            // example, Path("ui","menu") on a domain named "ui" returns its child "menu". The
            // array must not be empty, or domains[0] throws.
            var d = Name == domains[0] ? this : Domains.FirstOrDefault(x => x.Name == domains[0]);
            if (d == null || domains.Length == 1) return d;
            
            // удаляем первый элемент
            var tempDomains = new string[domains.Length - 1];
            for (var i = 1; i < domains.Length; i++)
            {
                tempDomains[i-1] = domains[i];
            }
            
            return d.Path(tempDomains);
        }
        
        public Domain AddPath(params string[] domains)
        {
            // Unlike Path, only children are matched, never this domain's own name. On "ui",
            // AddPath("menu","top") returns ui.menu.top, creating "menu" and "top" if they are
            // absent.
            var d = Domains.FirstOrDefault(x => x.Name == domains[0]);
            if (d == null)
            {
                d = new Domain() {Name = domains[0]};
                Domains.Add(d);
            }

            if (domains.Length == 1) return d;
            
            // удаляем первый элемент
            var tempDomains = new string[domains.Length - 1];
            for (var i = 1; i < domains.Length; i++)
            {
                tempDomains[i-1] = domains[i];
            }
            
            return d.AddPath(tempDomains);
        }

        /// <summary>
        /// Child domains are written before this domain's own keys. A key "play" with id "a1" under
        /// path "ui.menu." and texts "Play" and "Jouer" becomes "ui.menu.play[a1];Play;Jouer;"
        /// followed by a newline.
        /// </summary>
        public void Deserialize(StringBuilder builder, string path)
        {
            foreach (var domain in Domains)
            {
                domain.Deserialize(builder, path + domain.Name + ".");
            }
            
            foreach (var key in Keys)
            {
                builder.Append(path).Append(key.Name).Append("[").Append(key.Id).Append("]").Append(";");
                foreach (var value in key.Values)
                {
                    builder.Append(value.Text).Append(";");
                }
                builder.Append("\n");
            }
        }
    }
}
