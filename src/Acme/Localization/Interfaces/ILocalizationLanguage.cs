using Acme.Localization.Enums;

namespace Acme.Localization.Interfaces
{
    /// <summary>
    /// The language that texts are given in.
    /// </summary>
    public interface ILocalizationLanguage
    {
        Language CurrentLanguage { get; set; }
    }
}
