/*
 * An asset holding a flat list of keys and the languages each new key gets. Keys are found by id
 * or by name. Get throws when the id is missing, while FindById and Find return null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acme.Localization.Enums;
using ModestTree;
using Acme.Utils;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Acme.Localization
{
    [CreateAssetMenu(menuName = "Acme/Localization/Database", fileName = "Localization")]
    public class PlainLocalizationData : ScriptableObject
    {
        [SerializeField] private Language[] _languages;
        [SerializeField] private List<Key> _keys;

        public Language[] Languages => _languages;
        public List<Key> Keys => _keys;

        /// <summary>
        /// Single throws when no key has the id, or when more than one does.
        /// </summary>
        public Key Get(string uid) => _keys.Single(key => key.Id == uid);
        public Key FindById(string uid) => _keys.SingleOrDefault(key => key.Id == uid);
        
        public Key Find(string search)
        {
            return _keys.SingleOrDefault(key => key.Name == search);
        }

        public void Add(Key key)
        {
            // Rejects a duplicate name or a duplicate id with ArgumentException before adding.
            if (Find(key.Name) != null)
                throw new ArgumentException("Key wit name \"" + key.Name + "\" is exists");
            
            if(_keys.Any(k=>k.Id == key.Id)) 
                throw new ArgumentException("Key with id \"" + key.Id + "\" is exists");
            
            _keys.Add(key);
        }

        public void Add(string key)
        {
            Assert.That(Find(key) == null, "Key \"" + key + "\" already exists");
            // The new key gets one empty text for each language in _languages, in that order.
            var values = new Value[_languages.Length];
            for (int i = 0, n = _languages.Length; i < n; i++)
            {
                values[i] = new Value() {Language = _languages[i], Text = string.Empty};
            }
            Keys.Add(new Key() {Name = key, Id = GenerateId(), Values = values});
        }

        private string GenerateId()
        {
            var count = 0;
            while (true)
            {
                var id = StringUtils.Random(24);
                // From the 101st attempt on, ids come from StringUtils.Random(32). Uniqueness is
                // checked only against this asset's keys.
                if (++count > 100) id = StringUtils.Random(32);
                if (FindById(id) == null) return id;
            }
        }
    }
}
