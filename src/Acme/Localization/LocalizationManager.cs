/*
 * Implements ILocalizationLanguage over one field, reading the detector only at construction, so a
 * later system-language change does not alter it; the setter is the one place that fires the
 * signal.
 */
using Acme.Localization.Enums;
using Acme.Localization.Interfaces;
using Acme.Localization.Signals;

namespace Acme.Localization
{
    /// <summary>
    /// Holds the current language, which starts as the detected one. Setting another language
    /// fires OnLanguageChanged.
    /// </summary>
    public class LocalizationManager : ILocalizationLanguage
    {
        private readonly LocalizationSignal.OnLanguageChanged _onLanguageChanged;
        private Language _currentLanguage;

        public LocalizationManager(LanguageDetector detector, LocalizationSignal.OnLanguageChanged onLanguageChanged)
        {
            _currentLanguage = detector.Detect();
            _onLanguageChanged = onLanguageChanged;
        }

        public Language CurrentLanguage
        {
            get => _currentLanguage;
            set
            {
                // Assigning the current language again returns here, so listeners hear only real
                // changes.
                if (_currentLanguage == value) return;
                _currentLanguage = value;
                _onLanguageChanged.Fire();
            }
        }
    }
}
