/*
 * One language's text within a Key; Key.Get returns Text for the matching Language.
 */
using System;
using Acme.Localization.Enums;

namespace Acme.Localization
{
    [Serializable]
    public class Value
    {
        public Language Language;
        public string Text;
    }
}
