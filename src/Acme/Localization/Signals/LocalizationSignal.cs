/*
 * Holds OnLanguageChanged, a Zenject signal type that carries no data.
 */
using UnityEngine;
using Zenject;

namespace Acme.Localization.Signals
{
    public class LocalizationSignal
    {
        public class OnLanguageChanged : Signal<OnLanguageChanged>{}
    }
}
