/*
 * Reads articles from the Wawi database and turns them into exchange Artikel objects for a shop.
 * Update and GetEan first compare the database version with JtlConnector.MinVersion and hand older
 * databases to TArtikel2. Update fills in the names and values of variant properties for each
 * language, and GetEan returns either the UPC or the barcode. GetMinArtikels builds one Artikel
 * per id with tax, stock, special price, categories and shops. It works out the tax zone once, and
 * GetSteuerNew reuses that zone for every article's tax rate.
 */
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;
using Draderel.Wawi.JTL.Table;
using Draderel.Wawi.JTL.Views;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Wawi.JTL.NewTable
{
    public partial class TArtikel : WawiTable
    {
        public static void Update(DatabaseConnector wawi, UShop shop, Artikel artikel)
        {
            // Databases older than MinVersion are handled entirely by TArtikel2, and nothing below
            // runs for them.
            if (TVersion.GetVersion(wawi, shop) < JtlConnector.MinVersion)
            {
                TArtikel2.Update(wawi, shop, artikel);
                return;
            }

            // Plain Eigenschaften get the standard language, while the multi-language entries
            // below carry their own language.
            var standardSprache = Table.TSpracheUsed.GetSpracheStandard(wawi);

            // Distinct drops entries that are equal by the type's own equality, so each property
            // across all VakoArtikel is looked up only once.
            foreach (var eigenschaft in artikel.VakoArtikel.SelectMany(x => x.Eigenschaften).Distinct())
                UpdateWertEigenschaft(wawi, eigenschaft, standardSprache);

            foreach (var (sprache, eigenschaften) in artikel.VakoArtikel.SelectMany(x => x.EigenschaftenMultiLanguage))
                foreach (var eigenschaft in eigenschaften)
                    UpdateWertEigenschaft(wawi, eigenschaft, sprache);
        }

        /// <summary>
        /// Changes the passed property in place. If the property id is not in the database, nothing
        /// changes. If only the value id is missing, the name is set but the value text and
        /// language stay as they were.
        /// </summary>
        private static void UpdateWertEigenschaft(DatabaseConnector wawi, WertEigenschaft eigenschaft, Sprache sprache)
        {
            var eigenschaftId = eigenschaft.WawiId;

            if (!TEigenschaft.Exists(wawi, eigenschaftId))
                return;

            // The requested language's name comes first, then the first stored name in any
            // language, and the result can still be null.
            var name = TEigenschaftSprache.GetNameByIds(wawi, eigenschaftId, sprache.WawiId) ?? TEigenschaftSprache.GetFirstNameByEigenschaftId(wawi, eigenschaftId);

            eigenschaft.Name = name;
            var eigenschaftswertId = eigenschaft.Wert.WawiId;

            if (!TEigenschaftwert.Exists(wawi, eigenschaftswertId))
                return;

            // The value text is the value's own name in the language, else its first stored name.
            eigenschaft.Wert.Wert = TEigenschaftWertSprache.GetName(wawi, eigenschaftswertId, sprache.WawiId) ?? TEigenschaftWertSprache.GetName(wawi, eigenschaftswertId);
            eigenschaft.Wert.Sprache = sprache;
        }

        public static Option<string> GetEan(DatabaseConnector wawi, UShop shop, Artikel artikel, ShopSettings settings)
        {
            if (TVersion.GetVersion(wawi, shop) < JtlConnector.MinVersion)
                return TArtikel2.GetEan(wawi, artikel, settings);

            // GetById's row is wrapped in an Option, and UseUpcInsteadEan decides which of its two
            // code columns is mapped out.
            Option<TArtikel> result = Option<TArtikel>.Create(TArtikel.GetById(wawi, artikel.WawiId, false));
            return settings.UseUpcInsteadEan ? result.Map(x => x.UPC) : result.Map(x => x.Barcode);
        }

        public static List<Artikel> GetMinArtikels(DatabaseConnector wawi, ApplicationSettings appSettings, long shopId, ShopSettings shopSettings, List<long> artikelIds,
            HashSet<Features> supportedFeatures, Land steuerRelevantesLand, List<Sprache> allowedLanguages, List<FilterArtikel> filterArtikels)
        {
            // These two steps change the caller's list and Sprache objects. An empty list gets the
            // standard language added, and if no entry is marked Standard, the first one is
            // flagged.
            if (!allowedLanguages.Any())
                allowedLanguages.Add(TSpracheUsed.GetStandard(wawi));

            if (!allowedLanguages.Any(x => x.Standard))
                allowedLanguages.First().Standard = true;

            // Settings and features are read once here, so the loop below does not touch the
            // settings objects again.
            long globalPuffer = appSettings.GlobalPuffer;
            bool considerStockPolicy = shopSettings.ConsiderStockPolicy;
            var articleDetailsFromShop = Convert.ToInt32(shopSettings.ArticleDetailsFromShop);
            var mandantJTL = shopSettings.JtlAccess.Company;
            bool useUpcInsteadEan = shopSettings.UseUpcInsteadEan;
            bool switchKurzBeschreibungToBeschreibung = shopSettings.SwitchKurzBeschreibungToBeschreibung;
            bool noIsbn = shopSettings.NoIsbn;
            bool noEan = shopSettings.NoEan;
            bool noHan = shopSettings.NoHan;
            long preisAusKundengruppe = shopSettings.PreisAusKundengruppe;
            bool useKategorieSort = shopSettings.UseKategorieSort;
            bool autoEan13 = supportedFeatures.Contains(Features.AutoEan13);
            bool autoEan14 = supportedFeatures.Contains(Features.AutoEan14);

            Dictionary<long, decimal> lagerbestaende = null;

            // With more than 99 ids, all stock levels are loaded at once into a dictionary keyed
            // by article id. For example, 100 ids cost one bulk query, while 99 ids cost 99 single
            // queries in the loop.
            if (artikelIds.Count > 99)
                lagerbestaende = VLagerbestandEx.GetLagerbestaende(wawi);

            // The tax zone depends only on the company and the tax country, so it is the same for
            // every article.
            long steuerzone = GetSteuerZoneNew(wawi, (int)mandantJTL, steuerRelevantesLand);
            long? kundenGruppenId = TKundenGruppe.GetOrStandard(wawi, preisAusKundengruppe)?.Id;
            // The currency stays 0 unless the default currency has an EAMapping that MapFromIso
            // can read.
            Waehrung waehrung = 0;
            string currency = TWaehrung.GetDefault(wawi)?.EAMapping;
            if (currency != null)
                waehrung = WaehrungsUtil.MapFromIso(currency);


            var artikels = new List<Artikel>();
            foreach (var artikel in TArtikel.GetByIds(wawi, artikelIds))
            {
                var artikelId = artikel.Id;
                Steuer steuer = GetSteuerNew(wawi, steuerzone, artikel.Steuerklasse);

                string lieferStatus = string.Empty;

                // The delivery status name is loaded only when some filter is of type
                // Lieferstatus; otherwise it stays empty.
                if (filterArtikels.Any(x => x.Type == FilterArtikel.Lieferstatus))
                    lieferStatus = TLieferStatus.GetName(wawi, artikel.LieferStatus);

                Hersteller hersteller = THersteller.GetHersteller(wawi, artikel.Hersteller);

                // VersandKlasse is at least 1, so a stored 0 becomes 1. For Ean, noEan wins over
                // useUpcInsteadEan.
                Artikel jArtikel = new Artikel
                {
                    WawiId = artikelId,
                    ArtikelNummer = artikel.ArtNr,
                    Hersteller = hersteller,
                    Taric = artikel.Taric,
                    Herkunftsland = artikel.Herkunftsland,
                    ArtikelGewicht = (float)artikel.ArtGewicht,
                    VersandGewicht = (float)artikel.Gewicht,
                    VersandKlasse = Math.Max(artikel.Versandklasse, 1),
                    Ean = noEan ? string.Empty : useUpcInsteadEan ? artikel.UPC : artikel.Barcode,
                    Isbn = noIsbn ? string.Empty : artikel.ISBN,
                    Mpn = noHan ? string.Empty : artikel.HAN,
                    Lieferstatus = lieferStatus,
                    MwSt = steuer,

                    Bearbeitungszeit = artikel.Bearbeitungszeit,
                    Beschaffungszeit = artikel.LiefertageWennAusverkauft,

                    MaxArtikelBilderCount = 10,
                    GlobalPuffer = globalPuffer,

                    StockPolicyWawi = considerStockPolicy && !TShopUeberverkaeufeMoeglich.IsUeberverkaufErlaubt(wawi, (int)artikelId, articleDetailsFromShop)
                };

                // Descriptions must be filled in before the swap below, because the swap works on
                // these fields.
                TArtikelBeschreibung.UpdateBeschreibung(wawi, jArtikel, allowedLanguages, articleDetailsFromShop);

                if (switchKurzBeschreibungToBeschreibung)
                    SwitchKurzBeschreibungToBeschreibung(jArtikel);

                // Both paddings can run in turn. For example, "12345" becomes 13 digits first and
                // then "00000000012345" with 14.
                if (autoEan13)
                    AutoConvertEan13(jArtikel);

                if (autoEan14)
                    AutoConvertEan14(jArtikel);

                artikels.Add(jArtikel);

                decimal lagerbestand;

                if (lagerbestaende != null)
                    lagerbestand = lagerbestaende[artikelId];
                else
                    lagerbestand = VLagerbestandEx.GetLagerbestand(wawi, jArtikel); ;

                // Negative stock is reported as 0, so -3 becomes 0, and this clamped value is also
                // used to pick the special price.
                lagerbestand = Math.Max(0, lagerbestand);

                try
                {
                    // The last stock change is the later of the last incoming and last outgoing
                    // date. Errors here are only logged and do not stop the article.
                    if (!jArtikel.LagerbestandLetzteAenderung.HasValue)
                    {
                        jArtikel.LagerbestandLetzteAenderung = TWarenLagerEingang.GetLastChangedDateByArtikel(wawi, jArtikel.WawiId);
                        DateTime? lastChangeOut = TWarenLagerAusgang.GetLastChangedDateByArtikel(wawi, jArtikel.WawiId);

                        if (lastChangeOut != null && lastChangeOut > jArtikel.LagerbestandLetzteAenderung)
                            jArtikel.LagerbestandLetzteAenderung = lastChangeOut;
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }

                jArtikel.LagerbestandWawi = lagerbestand;

                // This gross price is replaced at the end of the loop by GetBruttoPreisNachRabatt,
                // which gets the article after its categories are added.
                jArtikel.Preis = Steuer.CalcBrutto(artikel.VKNetto, jArtikel.MwSt);

                if (kundenGruppenId != null)
                {
                    // A special price applies only when a customer group was found, and it is
                    // chosen by article, clamped stock, shop and group.
                    var validByArtikelIdLagerbestand = TArtikelSonderpreis.GetValidByArtikelIdLagerbestand(wawi, artikelId, lagerbestand, shopId, kundenGruppenId.Value);

                    if (validByArtikelIdLagerbestand != null)
                    {
                        var netttoPreis = TSonderpreise.GetNetttoPreis(wawi, validByArtikelIdLagerbestand.Id, shopId, kundenGruppenId.Value);

                        if (netttoPreis != null)
                        {
                            jArtikel.SonderpreisDatum = null;
                            // A net special price under 0.01 gives a reduced price of 0. For
                            // example, 0.005 gives 0, while 0.01 is converted to gross with the
                            // article's tax.
                            jArtikel.PreisReduziert = netttoPreis >= 0.01m ? CalcBrutto(netttoPreis.Value, steuer) : 0;

                            try
                            {
                                if (validByArtikelIdLagerbestand.IstDatum)
                                {
                                    // An end at midnight becomes one second before the next
                                    // midnight, so the whole last day counts. SonderpreisDatum
                                    // stays null when there is no end, while SonderpreisEnde falls
                                    // back to one day from now minus a second.
                                    jArtikel.SonderpreisDatum = validByArtikelIdLagerbestand.Ende?.AddDays(1).AddSeconds(-1);
                                    jArtikel.SonderpreisStart = validByArtikelIdLagerbestand.Start ?? DateTime.Now;
                                    jArtikel.SonderpreisEnde = validByArtikelIdLagerbestand.Ende ?? DateTime.Now.AddDays(1).AddSeconds(-1);
                                }
                            }
                            catch (Exception e)
                            {
                                Log.Warning(e);
                            }
                        }
                    }
                }

                jArtikel.OriginalWaehrung = waehrung;

                List<long> kateogrieIds = TKategorieartikel.GetKategorieIdsByArtikelId(wawi, artikelId);

                List<TKategorie> kategorien;
                // With category sorting, categories come from the VKategorieStruktur view and are
                // converted to TKategorie. Otherwise they are loaded directly by id.
                if (useKategorieSort)
                    kategorien = VKategorieStruktur.GetMultipleKategorien(wawi, kateogrieIds).ConvertAll(x => x.ToTKategorie());
                else
                    kategorien = TKategorie.GetByIds(wawi, kateogrieIds);

                foreach (var kategorie in kategorien)
                {
                    Kategorie jKategorie = new Kategorie { WawiId = kategorie.Id };
                    jArtikel.Kategorien.Add(jKategorie);
                }

                jArtikel.Preis = TPreise.GetBruttoPreisNachRabatt(wawi, shopSettings, jArtikel);

                jArtikel.Shops = TArtikelShop.GetShopsByArtikel(wawi, jArtikel);
            }

            return artikels;
        }

        /// <summary>
        /// Finds the tax zone for the target country among the zones of the company's country. A
        /// missing country falls back to DE, and a result of 0 or less falls back to zone 1.
        /// </summary>
        public static long GetSteuerZoneNew(DatabaseConnector wawi, int firmaId, Land steuerRelevantesLand)
        {
            var firmaIso = TFirma.GetLandIso(wawi, firmaId);
            string targetIso = steuerRelevantesLand?.Iso2 ?? Land.DE.Iso2;

            var steuerzones = TSteuerzone.GetSteuerzonen(wawi, firmaId, firmaIso);
            long steuerzone = TSteuerzoneLand.GetSteuerzone(wawi, targetIso, steuerzones);
            if (steuerzone <= 0)
                steuerzone = 1;

            return steuerzone;
        }

        /// <summary>
        /// Looks up the rate for zone and tax class, then turns it into a Steuer value.
        /// </summary>
        private static Steuer GetSteuerNew(DatabaseConnector wawi, long steuerzone, int steuerklasse)
            => Steuer.GetSteuer(TSteuersatz.GetSteuersatz(wawi, steuerzone, steuerklasse));

        /// <summary>
        /// The main long and short texts are always swapped. Per language, a swap happens only
        /// where the short text has content and a long text entry exists. The old long texts are
        /// collected first and written back after the loop, so KurzBeschreibungen is not changed
        /// while it is being enumerated.
        /// </summary>
        private static void SwitchKurzBeschreibungToBeschreibung(Artikel artikel)
        {
            if (artikel == null)
                throw new ArgumentNullException(nameof(artikel));

            string beschreibung = artikel.Beschreibung;
            artikel.Beschreibung = artikel.KurzBeschreibung;
            artikel.KurzBeschreibung = beschreibung;

            if (artikel.KurzBeschreibungen == null || artikel.Beschreibungen == null)
                return;

            Dictionary<Sprache, string> changes = new Dictionary<Sprache, string>();

            foreach (var kurzBeschreibung in artikel.KurzBeschreibungen.Where(x => x.Value.HasContent()))
            {
                var sprache = kurzBeschreibung.Key;

                beschreibung = artikel.Beschreibungen.Get(sprache);
                if (beschreibung != null)
                {
                    artikel.Beschreibungen[sprache] = kurzBeschreibung.Value;
                    changes[sprache] = beschreibung;
                }
            }

            foreach (var (sprache, value) in changes)
                artikel.KurzBeschreibungen[sprache] = value;
        }

        /// <summary>
        /// Pads with leading zeros, so "12345678" becomes "0000012345678". Empty codes and codes of
        /// 13 or more characters stay unchanged.
        /// </summary>
        private static void AutoConvertEan13(Artikel artikel)
        {
            if (artikel == null)
                throw new ArgumentNullException(nameof(artikel));

            if (artikel.Ean.HasContent() && artikel.Ean.Length < 13)
                artikel.Ean = artikel.Ean.PadLeft(13, '0');
        }

        /// <summary>
        /// Same as the 13-digit version, but pads to 14, so a 13-digit code gets one leading zero.
        /// </summary>
        private static void AutoConvertEan14(Artikel artikel)
        {
            if (artikel == null)
                throw new ArgumentNullException(nameof(artikel));

            if (artikel.Ean.HasContent() && artikel.Ean.Length < 14)
                artikel.Ean = artikel.Ean.PadLeft(14, '0');
        }

        /// <summary>
        /// A static entry point that passes every argument except the article itself to the
        /// article's own CreateMinimumArtikel.
        /// </summary>
        public static Artikel CreateMinimumArtikel
        (
            DatabaseConnector wawi,
            DatabaseConnector unicorn,
            UShop shop,
            TArtikel artikel,
            List<Sprache> supportedLanguages,
            HashSet<Features> supportedFeatures,
            int maxPictures,
            Land steuerRelevantesLand,
            bool calledFromGui
        )
            => artikel.CreateMinimumArtikel(
                wawi, unicorn, shop,
                supportedLanguages, supportedFeatures, maxPictures,
                steuerRelevantesLand, calledFromGui
            );
    }
}
