using System.Collections.Generic;
using Draderel.Common.Interface;

namespace Draderel.Addon.Translator
{
    /// <summary>
    /// The DeepL translation service (DeepLEndpoint, DeepLResponse). SupportedLanguages are the languages DeepL
    /// translates into and from, as the ERP's languages.
    /// </summary>
    public partial class DeepL
    {
        public static readonly List<Sprache> SupportedLanguages = new List<Sprache>
        {
            Sprache.Bulgarisch,
            Sprache.Chinesisch,
            Sprache.Daenisch,
            Sprache.Deutsch,
            Sprache.Englisch,
            Sprache.Finnisch,
            Sprache.Franzoesisch,
            Sprache.Griechisch,
            Sprache.Italienisch,
            Sprache.Litauisch,
            Sprache.Niederlaendisch,
            Sprache.Polnisch,
            Sprache.Portugiesisch,
            Sprache.Rumaenisch,
            Sprache.Russisch,
            Sprache.Schwedisch,
            Sprache.Slowakisch,
            Sprache.Slowenisch,
            Sprache.Spanisch,
            Sprache.Tschechisch,
            Sprache.Ungarisch
        };
    }
}
