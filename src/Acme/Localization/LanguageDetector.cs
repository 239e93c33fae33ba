using Acme.Localization.Enums;
using UnityEngine;

namespace Acme.Localization
{
    /// <summary>
    /// Picks the language the game starts in: the system language, or its substitution when the
    /// data lacks it.
    /// </summary>
    public class LanguageDetector
    {
        private readonly LanguageGroups _groups;
        private readonly Language[] _languages;

        public LanguageDetector(LanguageGroups groups, Language[] languages)
        {
            _groups = groups;
            _languages = languages;
        }

        public Language Detect()
        {
            return _groups.FindSubstitution(_languages, LanguageGroups.Convert(Application.systemLanguage));
        }
    }
}
