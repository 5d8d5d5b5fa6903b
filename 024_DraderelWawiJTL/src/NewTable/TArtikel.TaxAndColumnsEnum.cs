/*
 * Looks up an article's display name and its tax (Steuer) from the Wawi database, and lists the
 * article table's columns. The tax lookup runs through the GetSteuerWithFallbackDe overloads. The
 * settings overload opens its own connection and resolves the company's country. The Artikel
 * overload picks the article's tax class. The tax-class overload maps the countries to a tax zone
 * and that zone to a rate. At each stage the code falls back to defaults: country "DE", zone 1,
 * tax class 1, and 19 passed to the rate lookup.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Utils;
using Draderel.Wawi.JTL.Attributes;
using Draderel.Wawi.JTL.Table;
using Draderel.Wawi.JTL.Views;

namespace Draderel.Wawi.JTL.NewTable
{
    public partial class TArtikel : WawiTable
    {
        public static string GetName(long wawiId, DatabaseConnector wawi, ShopSettings shopSettings)
        {
            // Builds a throwaway Artikel with only WawiId set, so UpdateBeschreibung can fill in
            // its description fields. The empty language list and the ArticleDetailsFromShop
            // setting, converted to int, are passed straight through. The name is returned with
            // "unknown" as the WithFallback value.
            Artikel a = new Artikel() { WawiId = wawiId };
            List<Sprache> sprachs = new List<Sprache>();
            TArtikelBeschreibung.UpdateBeschreibung(wawi, a, sprachs, Convert.ToInt32(shopSettings.ArticleDetailsFromShop), false);
            return a.Name.WithFallback("unknown");
        }

        private static Steuer GetSteuerWithFallbackDe(UShop shop, ShopSettings shopSettings, Land steuerRelevantesLand, int artikelSteuerklasse)
        {
            // Stays Steuer.Undefined when anything in the try block throws, because the exception
            // is only logged as a warning.
            Steuer steuer = Steuer.Undefined;
            try
            {
                // The company id from the access settings is used for both the company-country
                // lookup and the zone lookup.
                int firma = (int)shopSettings.JtlAccess.Company;
                using (DatabaseConnector wawi = new DatabaseConnector(shopSettings.JtlAccess))
                {
                    // The shipping-from country is the company's country ISO code, with "DE" given
                    // as the default argument.
                    Land versandAusLand = Land.GetLandFromIso(TFirma.GetLandIso(wawi, firma, "DE"));
                    // A null destination country or a null Iso2 is treated as "DE".
                    Land lieferNachLand = Land.GetLandFromIso(steuerRelevantesLand?.Iso2 ?? "DE");
                    steuer = GetSteuerWithFallbackDe(wawi, shop, firma, versandAusLand, lieferNachLand, artikelSteuerklasse);
                }
            }
            catch (Exception e)
            {
                Log.Warning(e, shop);
            }

            return steuer;
        }

        private static Steuer GetSteuerWithFallbackDe(DatabaseConnector wawi, UShop shop, int firma, Land versandAusLand, Land lieferNachLand, int artikelSteuerklasse)
        {
            // -1 means no zone found. It remains -1 if the lambda never assigns it. Any value of 0
            // or less is then replaced by zone 1.
            long steuerzone = -1;
            ExceptionUtils.DoCatched(() =>
            {
                List<long> versandAusLandSteuerzonen = TSteuerzone.GetSteuerzonen(wawi, firma, versandAusLand.Iso2);
                steuerzone = TSteuerzoneLand.GetSteuerzone(wawi, shop, lieferNachLand, versandAusLandSteuerzonen);
            });
            if (steuerzone <= 0)
            {
                steuerzone = 1;
            }

            // Example: the zone lookup yields 0, so zone 1 is used. For tax class 2, this calls
            // GetSteuersatz(wawi, 1, 2, 19m), and the result is wrapped by Steuer.GetSteuer.
            return Steuer.GetSteuer(TSteuersatz.GetSteuersatz(wawi, steuerzone, artikelSteuerklasse, 19m));
        }

        private static Steuer GetSteuerWithFallbackDe(DatabaseConnector wawi, UShop shop, int firma, Land versandAusLand, Land lieferNachLand, Artikel artikel)
        {
            // Databases older than JtlConnector.MinVersion take the TArtikel2 path, which uses
            // neither firma nor versandAusLand.
            if (TVersion.GetVersion(wawi, shop) < JtlConnector.MinVersion)
                return TArtikel2.GetSteuer(wawi, shop, lieferNachLand, artikel);
            int artikelSteuerklasse = -1;
            // When no row exists for the article's WawiId, the class stays -1. It is then replaced
            // by the standard tax class, or by 1 when no standard is found.
            TArtikel artikelSteuerklasseObject = wawi.Select<TArtikel>().Where(TArtikel.Columns.ID, artikel.WawiId).ExecuteFirst();
            if (artikelSteuerklasseObject != null)
                artikelSteuerklasse = artikelSteuerklasseObject.Steuerklasse;
            if (artikelSteuerklasse < 0)
            {
                TSteuerklasse standartSteuerklasse = TSteuerklasse.GetIdFromStandard(wawi);
                artikelSteuerklasse = standartSteuerklasse == null ? 1 : (int)standartSteuerklasse.Id;
            }
            return GetSteuerWithFallbackDe(wawi, shop, firma, versandAusLand, lieferNachLand, artikelSteuerklasse);
        }

        public static Steuer GetSteuer(DatabaseConnector wawi, UShop shop, Land lieferland, Land versandland, Artikel artikel, int firma)
        {
            // The parameter order changes here: versandland becomes versandAusLand and lieferland
            // becomes lieferNachLand.
            return GetSteuerWithFallbackDe(wawi, shop, firma, versandland, lieferland, artikel);
        }

        /// <summary>
        /// Column identifiers for the query builder, as used in Where(TArtikel.Columns.ID, ...).
        /// </summary>
        public enum Columns
        {
            // ReSharper disable InconsistentNaming
            ID,
            ArtNr,
            VKNetto,
            UVP,
            Anmerkung,
            Preisliste,
            Aktiv,
            Lagerbestand,
            Mindestbestellmaenge,
            /// <summary>
            /// Barcode is the only member with a Column attribute, set to EmptyStringValue.AsNull.
            /// </summary>
            [Column(EmptyStringValue.AsNull)] Barcode,
            TopArtikel,
            Inet,
            DelInet,
            Gewicht,
            Neu,
            LagerArtikel,
            Teilbar,
            LagerAktiv,
            LagerKleinerNull,
            Midestbestand,
            EKNetto,
            EbayPreis,
            LagerVariation,
            Delete,
            Mod,
            Packeinheit,
            VPE,
            VPEWert,
            Suchbegriffe,
            Taric,
            Herkunftsland,
            Steuerklasse,
            Erstelldatum,
            Erscheinungsdatum,
            Sort,
            Versandklasse,
            ArtGewicht,
            HAN,
            Name,
            ISBN,
            UNNummer,
            Gefahrnr,
            ASIN,
            EigenschaftKombi,
            VaterArtikel,
            IstVater,
            IstMindestbestand,
            Abnahmeintervall,
            Stueckliste,
            UPC,
            Warengruppe,
            EPID,
            MHD,
            Charge,
            NichtBestellbar,
            AmazonVK,
            PufferTyp,
            Puffer,
            ProzentualePreisStaffelAktiv,
            SeriennummernVerfolgung,
            Hersteller,
            LieferStatus,
            MassEinheit,
            MassMenge,
            GrundPreisEinheit,
            GrundpreisMenge,
            Breite,
            Hoehe,
            Laenge,
            VPEEinheit,
            LiefertageWennAusverkauft,
            VerkaufsEinheit,
            Bearbeitungszeit,
            ZulaufVerfuegbarAm,
            AutomatischeLiefertageberechnung,
            LetzterEK,
            DLetzterEK,
            BenutzerLetzteAenderung,
            ZulaufVerfuegbarMenge,
            NeuImSortiment,
            EbayAbgleich,
            AmazonFNSKU,
            Zustand,
            Jfsku,
            Definition,
            Sondertyp,
            NichtRabattfaehig,
            LabelNamen,
            IstTeilmengenArtikel,
            // ReSharper restore InconsistentNaming
        }

        /// <summary>
        /// Prints an empty prefix followed by the id and article number, for example " (ID:5,
        /// ArtNr:A-1)".
        /// </summary>
        public override string ToString() => $"{string.Empty} (ID:{Id}, ArtNr:{ArtNr})";

        public static void Save(DatabaseConnector wawi, TArtikel tArtikel)
        {
            // Hands the whole row to the connector's Save.
            wawi.Save(tArtikel);
        }
    }
}
