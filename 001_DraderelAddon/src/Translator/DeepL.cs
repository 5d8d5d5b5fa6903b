using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Licence;
using Draderel.Utils;
using Newtonsoft.Json;

namespace Draderel.Addon.Translator
{
    /// <summary>
    /// The DeepL translation service (DeepLEndpoint, DeepLResponse). SupportedLanguages are the languages DeepL
    /// translates into and from, as the ERP's languages. As an add-on it translates an article's German texts
    /// through the product's DeepL service, which answers with DeepLResponse and bills the licence (licencekey).
    /// </summary>
    public partial class DeepL : AddonConnector
    {
        /// <summary>The product's DeepL service; its endpoints are DeepLEndpoint's names in lower case.</summary>
        public static string Url { get; set; } = "https://deepl.vendor.example";

        private string licenceKey;

        public DeepL(UShop shop, ShopSettings shopSettings) : base(shop, shopSettings)
        {
        }

        /// <summary>
        /// Translates the name and descriptions into each supported language of the article that DeepL serves,
        /// where the article has no text of that language yet.
        /// </summary>
        public override void Apply(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel)
        {
            foreach (var sprache in artikel.SupportedLanguages.Where(s => !Sprache.Deutsch.Equals(s) && SupportedLanguages.Contains(s)))
            {
                Translate(artikel.Bezeichnungen, sprache, artikel.Name);
                Translate(artikel.KurzBeschreibungen, sprache, artikel.KurzBeschreibung);
                Translate(artikel.Beschreibungen, sprache, artikel.Beschreibung);
            }
        }

        private void Translate(Dictionary<Sprache, string> texte, Sprache sprache, string text)
        {
            if (!text.HasContent() || (texte.TryGetValue(sprache, out var vorhanden) && vorhanden.HasContent()))
                return;
            if (licenceKey == null)
                DatabaseConnector.DoWith(licence => licenceKey = Lic.GetLicence(licence), new LicenceLogin());

            var values = new Dictionary<string, object>
            {
                ["licencekey"] = licenceKey, ["source_lang"] = "DE", ["target_lang"] = sprache.Iso2.ToUpper(), ["text"] = text
            };
            var answer = JsonConvert.DeserializeObject<DeepLResponse>(HttpUtils.Post(
                $"{Url}/{DeepLEndpoint.Translation.ToString().ToLower()}", values, v => Uri.EscapeDataString((string)v ?? string.Empty)));
            if (answer?.Type == DeepLType.success && answer.Details?.Text != null)
                texte[sprache] = answer.Details.Text;
            else
                Log.Warning($"DeepL: no {sprache.Iso2} text ({answer?.Details?.Code}: {answer?.Details?.Text})", Shop);
        }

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
