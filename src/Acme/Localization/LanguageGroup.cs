/*
 * A serializable pairing of the languages in Desire with the single Substitution language used in
 * their place.
 */
using System;
using UnityEngine;
using Acme.Localization.Enums;

namespace Acme.Localization
{
    [Serializable]
    public class LanguageGroup
    {
        public Language[] Desire;
        public Language Substitution;
    }
}
