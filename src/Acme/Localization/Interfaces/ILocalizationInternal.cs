using Acme.Localization.Enums;
using Acme.Localization.Signals;

namespace Acme.Localization.Interfaces
{
    /// <summary>
    /// Texts of the localization keys in the current language.
    /// </summary>
    public interface ILocalizationInternal
    {
        LocalizationSignal.OnLanguageChanged OnLanguageChanged { get; }
        string GetById(string id);
        string Get(string domainKey);
        string Get(string domain, string key, bool ignoreExeption = false);
        string Get(string domain, string key, Language language);
        string Id(string domain, string key);
    }
}
