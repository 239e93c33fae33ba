/*
 * An asset that picks a language the content actually has for a desired one. Convert maps Unity's
 * SystemLanguage to Language and sends languages without a counterpart to English.
 * FindSubstitution keeps the desired language when it is available. Otherwise it follows group
 * substitutions for up to ten steps and falls back to English.
 */
using System;
using Acme.Localization.Enums;
using UnityEngine;

namespace Acme.Localization
{
    [CreateAssetMenu(menuName = "Acme/Localization/Groups", fileName = "Languages")]
    public class LanguageGroups : ScriptableObject
    {
        /// <summary>
        /// The defaults can be edited in the inspector: Ukrainian and Belarusian fall back to
        /// Russian, and Danish and Dutch fall back to German.
        /// </summary>
        [SerializeField] private LanguageGroup[] _groups = new[]
        {
            new LanguageGroup
            {
                Substitution = Language.Russian,
                Desire = new[]{Language.Ukrainian, Language.Belarusian}
            },
            new LanguageGroup
            {
                Substitution = Language.German,
                Desire = new[]{Language.Danish, Language.Dutch}
            }
        };

        public Language FindSubstitution(Language[] availableLanguages, Language desire)
        {
            if (Array.IndexOf(availableLanguages, desire) != -1)
                return desire;
            
            // Each step replaces desire with its group's substitution, and a language in no group
            // becomes English. With {English, Russian} available, Belarusian returns Russian on
            // the first step. With only {French} available, Danish goes to German and then to
            // English, which stays English. After ten steps the method returns English even though
            // English is not in the list. The cap also ends cycles between groups.
            for (int i = 10; i > 0; i--)
            {
                desire = FindSubstitution(desire);
                if (Array.IndexOf(availableLanguages, desire) != -1)
                    return desire;
            }

            return Language.English;
        }
        
        /// <summary>
        /// The first group whose Desire contains the language wins, so group order matters if a
        /// language is listed twice.
        /// </summary>
        public Language FindSubstitution(Language desire)
        {
            for (int i = 0, n = _groups.Length; i < n; i++)
            {
                if (Array.IndexOf(_groups[i].Desire, desire) != -1)
                    return _groups[i].Substitution;
            }

            return Language.English;
        }

        public static Language Convert(SystemLanguage osLanguage)
        {
            switch (osLanguage)
            {
                // System languages with no matching Language value here map to English.
                case SystemLanguage.Afrikaans: return Language.English;
                case SystemLanguage.Arabic: return Language.English;
                case SystemLanguage.Basque: return Language.English;
                case SystemLanguage.Belarusian: return Language.Belarusian;
                case SystemLanguage.Bulgarian: return Language.Bulgarian;
                case SystemLanguage.Catalan: return Language.Catalan;
                case SystemLanguage.Chinese: return Language.English;
                case SystemLanguage.Czech: return Language.Czech;
                case SystemLanguage.Danish: return Language.Danish;
                case SystemLanguage.Dutch: return Language.Dutch;
                case SystemLanguage.English: return Language.English;
                case SystemLanguage.Estonian: return Language.Estonian;
                case SystemLanguage.Faroese: return Language.English;
                case SystemLanguage.Finnish: return Language.Finnish;
                case SystemLanguage.French: return Language.French;
                case SystemLanguage.German: return Language.German;
                case SystemLanguage.Greek: return Language.Greek;
                case SystemLanguage.Hebrew: return Language.English;
                case SystemLanguage.Hungarian: return Language.English;
                case SystemLanguage.Icelandic: return Language.English;
                case SystemLanguage.Indonesian: return Language.English;
                case SystemLanguage.Italian: return Language.Italian;
                case SystemLanguage.Japanese: return Language.Japanese;
                case SystemLanguage.Korean: return Language.Korean;
                case SystemLanguage.Latvian: return Language.Latvian;
                case SystemLanguage.Lithuanian: return Language.English;
                case SystemLanguage.Norwegian: return Language.Norwegian;
                case SystemLanguage.Polish: return Language.Polish;
                case SystemLanguage.Portuguese: return Language.Portuguese;
                case SystemLanguage.Romanian: return Language.English;
                case SystemLanguage.Russian: return Language.Russian;
                case SystemLanguage.SerboCroatian: return Language.SerboCroatian;
                case SystemLanguage.Slovak: return Language.Slovak;
                case SystemLanguage.Slovenian: return Language.Slovenian;
                case SystemLanguage.Spanish: return Language.Spanish;
                case SystemLanguage.Swedish: return Language.Swedish;
                case SystemLanguage.Thai: return Language.Thai;
                case SystemLanguage.Turkish: return Language.Turkish;
                case SystemLanguage.Ukrainian: return Language.Ukrainian;
                case SystemLanguage.Vietnamese: return Language.Vietnamese;
                case SystemLanguage.ChineseSimplified: return Language.ChineseSimplified;
                case SystemLanguage.ChineseTraditional: return Language.ChineseTraditional;
                case SystemLanguage.Unknown: return Language.English;
                // Unknown and any system language not listed above also map to English.
                default: return Language.English;
            }
        }
    }
}
