namespace Acme.Localization.Enums
{
    /// <summary>
    /// The game's languages. Assets store them as numbers, so new ones go at the end.
    /// </summary>
    public enum Language
    {
        English,
        Belarusian,
        Bulgarian,
        Catalan,
        Czech,
        Danish,
        Dutch,
        Estonian,
        Finnish,
        French,
        German,
        Greek,
        Italian,
        Japanese,
        Korean,
        Latvian,
        Norwegian,
        Polish,
        Portuguese,
        Russian,
        SerboCroatian,
        Slovak,
        Slovenian,
        Spanish,
        Swedish,
        Thai,
        Turkish,
        Ukrainian,
        Vietnamese,
        ChineseSimplified,
        ChineseTraditional
    }
}
