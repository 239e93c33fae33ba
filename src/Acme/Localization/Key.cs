/*
 * A named translation entry with an id, holding one Value per language. Get returns an empty
 * string for a language with no Value, and Set appends a new Value when none exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acme.Localization.Enums;

namespace Acme.Localization
{
    [Serializable]
    public class Key
    {
        public string Name;
        public string Id;
        public Value[] Values = new Value[0];

        public bool Exists(Language languageCode) => Values.Any(x => x.Language == languageCode);

        public string Get(Language languageCode)
        {
            // SingleOrDefault throws if two Values share the language.
            var value = Values.SingleOrDefault(x => x.Language == languageCode);
            return value != null ? value.Text : string.Empty;
        }

        public void Set(Language languageCode, string text)
        {
            var value = Values.SingleOrDefault(x => x.Language == languageCode);
            if (value != null)
                value.Text = text;
            else
            {
                // Replaces Values with a new array one element longer, so an array reference taken
                // earlier does not see the added language.
                Values = new List<Value>(Values) {new Value() {Language = languageCode, Text = text}}.ToArray();
            }
        }
    }
}
