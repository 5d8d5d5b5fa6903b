/*
 * Maps tPreise rows, which hold a net price and five quantity and price tiers per article,
 * customer group and shop, and turns them into gross prices for an article. Get takes the customer
 * group named in the shop settings and prefers a stored shop-0 row with a non-zero net price.
 * Failing that, it builds an unsaved row from the article's own price, reduced by the larger of
 * the group and category discounts. SetPreis and GetStaffelpreise both start from Get and convert
 * net amounts to gross with the article's MwSt through Steuer.CalcBrutto.
 */
using System;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TPreise : WawiTable
    {
        /// <summary>
        /// The enum values are the column indices used by the property accessors and by
        /// RegisterColumns, so a new column needs an entry in both places.
        /// </summary>
        public enum Columns
        {
            KundenGruppe = 0x00,
            Artikel = 0x01,
            Shop = 0x02,
            NettoPreis = 0x03,
            Anzahl1 = 0x04,
            Anzahl2 = 0x05,
            Anzahl3 = 0x06,
            Anzahl4 = 0x07,
            Anzahl5 = 0x08,
            Preis1 = 0x09,
            Preis2 = 0x0A,
            Preis3 = 0x0B,
            Preis4 = 0x0C,
            Preis5 = 0x0D,
            Proz = 0x0E,
            Preis1Proz = 0x0F,
            Preis2Proz = 0x10,
            Preis3Proz = 0x11,
            Preis4Proz = 0x12,
            Preis5Proz = 0x13
        }

        /// <summary>
        /// KundenGruppe, Artikel and Shop are the keys Get filters on. They are read as int, and
        /// Get converts the ids it receives with Convert.ToInt32 when it builds a fallback row.
        /// </summary>
        public int KundenGruppe
        {
            get { return GetValue<int>((int) Columns.KundenGruppe); }
            set { this[(int) Columns.KundenGruppe] = value; }
        }

        public int Artikel
        {
            get { return GetValue<int>((int) Columns.Artikel); }
            set { this[(int) Columns.Artikel] = value; }
        }

        public int Shop
        {
            get { return GetValue<int>((int) Columns.Shop); }
            set { this[(int) Columns.Shop] = value; }
        }

        public decimal NettoPreis
        {
            get { return GetValue<decimal>((int) Columns.NettoPreis); }
            set { this[(int) Columns.NettoPreis] = value; }
        }

        /// <summary>
        /// Anzahl1 to Anzahl5 pair by number with Preis1 to Preis5. GetStaffelpreise uses each
        /// Anzahl as the key for the price with the same number, and an Anzahl of 0 marks that tier
        /// as unused.
        /// </summary>
        public int Anzahl1
        {
            get { return GetValue<int>((int) Columns.Anzahl1); }
            set { this[(int) Columns.Anzahl1] = value; }
        }

        public int Anzahl2
        {
            get { return GetValue<int>((int) Columns.Anzahl2); }
            set { this[(int) Columns.Anzahl2] = value; }
        }

        public int Anzahl3
        {
            get { return GetValue<int>((int) Columns.Anzahl3); }
            set { this[(int) Columns.Anzahl3] = value; }
        }

        public int Anzahl4
        {
            get { return GetValue<int>((int) Columns.Anzahl4); }
            set { this[(int) Columns.Anzahl4] = value; }
        }

        public int Anzahl5
        {
            get { return GetValue<int>((int) Columns.Anzahl5); }
            set { this[(int) Columns.Anzahl5] = value; }
        }

        public decimal Preis1
        {
            get { return GetValue<decimal>((int) Columns.Preis1); }
            set { this[(int) Columns.Preis1] = value; }
        }

        public decimal Preis2
        {
            get { return GetValue<decimal>((int) Columns.Preis2); }
            set { this[(int) Columns.Preis2] = value; }
        }

        public decimal Preis3
        {
            get { return GetValue<decimal>((int) Columns.Preis3); }
            set { this[(int) Columns.Preis3] = value; }
        }

        public decimal Preis4
        {
            get { return GetValue<decimal>((int) Columns.Preis4); }
            set { this[(int) Columns.Preis4] = value; }
        }

        public decimal Preis5
        {
            get { return GetValue<decimal>((int) Columns.Preis5); }
            set { this[(int) Columns.Preis5] = value; }
        }

        public double Proz
        {
            get { return GetValue<double>((int) Columns.Proz); }
            set { this[(int) Columns.Proz] = value; }
        }

        public double Preis1Proz
        {
            get { return GetValue<double>((int) Columns.Preis1Proz); }
            set { this[(int) Columns.Preis1Proz] = value; }
        }

        public double Preis2Proz
        {
            get { return GetValue<double>((int) Columns.Preis2Proz); }
            set { this[(int) Columns.Preis2Proz] = value; }
        }

        public double Preis3Proz
        {
            get { return GetValue<double>((int) Columns.Preis3Proz); }
            set { this[(int) Columns.Preis3Proz] = value; }
        }

        public double Preis4Proz
        {
            get { return GetValue<double>((int) Columns.Preis4Proz); }
            set { this[(int) Columns.Preis4Proz] = value; }
        }

        public double Preis5Proz
        {
            get { return GetValue<double>((int) Columns.Preis5Proz); }
            set { this[(int) Columns.Preis5Proz] = value; }
        }

        public override string TableName => "tPreise";
        public override bool HasId => false;

        public TPreise() : base(typeof(Columns))
        {
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.KundenGruppe, "kKundenGruppe");
            RegisterColumn((int) Columns.Artikel, "kArtikel");
            RegisterColumn((int) Columns.Shop, "kShop");
            RegisterColumn((int) Columns.NettoPreis, "fNettoPreis");
            RegisterColumn((int) Columns.Anzahl1, "nAnzahl1");
            RegisterColumn((int) Columns.Anzahl2, "nAnzahl2");
            RegisterColumn((int) Columns.Anzahl3, "nAnzahl3");
            RegisterColumn((int) Columns.Anzahl4, "nAnzahl4");
            RegisterColumn((int) Columns.Anzahl5, "nAnzahl5");
            RegisterColumn((int) Columns.Preis1, "fPreis1");
            RegisterColumn((int) Columns.Preis2, "fPreis2");
            RegisterColumn((int) Columns.Preis3, "fPreis3");
            RegisterColumn((int) Columns.Preis4, "fPreis4");
            RegisterColumn((int) Columns.Preis5, "fPreis5");
            RegisterColumn((int) Columns.Proz, "fProz");
            RegisterColumn((int) Columns.Preis1Proz, "fPreis1Proz");
            RegisterColumn((int) Columns.Preis2Proz, "fPreis2Proz");
            RegisterColumn((int) Columns.Preis3Proz, "fPreis3Proz");
            RegisterColumn((int) Columns.Preis4Proz, "fPreis4Proz");
            RegisterColumn((int) Columns.Preis5Proz, "fPreis5Proz");
        }

        /// <summary>
        /// Overwrites artikel.Preis with the gross of the net price that was found, and leaves it
        /// unchanged when Get returns null. Get's fallback is derived from artikel.Preis, so
        /// calling this twice on the same discounted article applies the discount twice.
        /// </summary>
        public static void SetPreis(DatabaseConnector wawi, ShopSettings shopSettings, Artikel artikel)
        {
            TPreise preis = Get(wawi, shopSettings, artikel);
            if (preis != null)
                artikel.Preis = Common.Interface.Steuer.CalcBrutto(preis.NettoPreis, artikel.MwSt);
        }


        /// <summary>
        /// Returns pairs of quantity and gross price, and an empty dictionary, never null, when Get
        /// finds no price. Example: Anzahl1 = 10, Anzahl2 = 10 and Anzahl3 = 0 give a single entry,
        /// with 10 mapped to the gross of Preis2.
        /// </summary>
        public static Dictionary<int, decimal> GetStaffelpreise(DatabaseConnector wawi, ShopSettings shopSettings,
            Artikel artikel)
        {
            var result = new Dictionary<int, decimal>();
            var preis = Get(wawi, shopSettings, artikel);
            if (preis == null)
            {
                return result;
            }
            // Tiers are keyed by quantity, so two tiers with the same Anzahl collapse into one
            // entry and the later tier's price wins. Tiers with quantity 0 are unused and skipped,
            // so a computed row from Get adds no entry.
            if (preis.Anzahl1 != 0)
                result[preis.Anzahl1] = Common.Interface.Steuer.CalcBrutto(preis.Preis1, artikel.MwSt);
            if (preis.Anzahl2 != 0)
                result[preis.Anzahl2] = Common.Interface.Steuer.CalcBrutto(preis.Preis2, artikel.MwSt);
            if (preis.Anzahl3 != 0)
                result[preis.Anzahl3] = Common.Interface.Steuer.CalcBrutto(preis.Preis3, artikel.MwSt);
            if (preis.Anzahl4 != 0)
                result[preis.Anzahl4] = Common.Interface.Steuer.CalcBrutto(preis.Preis4, artikel.MwSt);
            if (preis.Anzahl5 != 0)
                result[preis.Anzahl5] = Common.Interface.Steuer.CalcBrutto(preis.Preis5, artikel.MwSt);
            return result;
        }

        /// <summary>
        /// Returns null when the configured customer group does not exist, or when no stored price
        /// applies and the effective discount is about zero. A stored row counts only if it matches
        /// the article, the group and shop 0 and has a non-zero NettoPreis. Otherwise the fallback
        /// below runs even though a row exists.
        /// </summary>
        public static TPreise Get(DatabaseConnector wawi, ShopSettings shopSettings, Artikel artikel)
        {
            // This setting is used directly as the customer group id for TKundenGruppe.Get.
            var preisAusKundengruppeId = shopSettings.PreisAusKundengruppe;
            var kundengruppe = TKundenGruppe.Get(wawi, preisAusKundengruppeId);
            if (kundengruppe == null)
                return null;

            // Shop is fixed at 0, so rows for specific shops are never read here.
            var preis = wawi.Select<TPreise>()
                .Where(Columns.Artikel, artikel.WawiId, false)
                .Where(Columns.KundenGruppe, kundengruppe.Id, false)
                .Where(Columns.Shop, 0, false)
                .ExecuteFirst();
            if (preis != null)
            {
                if (preis.NettoPreis != 0)
                    return preis;
            }

            /*
             * JTL: Rabatt
             * gibt es den Artikel im speziellen Preis nicht
             * wird der allg. Preis genommen und um den Rabatt, welcher in der Kundengruppe hinterlegt ist, reduziert
             */

            var rabatt = kundengruppe.Rabatt;
            // The category discount replaces the group discount only when it is strictly larger;
            // the two are never added together.
            var kategorienRabatt = TKategorieRabatt.GetRabatt(wawi, artikel.Kategorien, kundengruppe);
            if (kategorienRabatt > rabatt)
            {
                rabatt = kategorienRabatt;
            }

            // A discount of about zero ends the lookup with null instead of a row equal to the
            // article's own net price, so SetPreis leaves the article untouched and
            // GetStaffelpreise returns an empty result.
            if (MathUtils.IsApproximatelyEqual(rabatt, 0))
            {
                return null;
            }

            // The net of the article's current gross price is scaled by (100 - rabatt) / 100, the
            // share left after a percentage discount. The resulting row exists only in memory and
            // is not written to the table.
            var calcPrice = Convert.ToDecimal((100 - rabatt) / 100) * Common.Interface.Steuer.CalcNetto(artikel.Preis, artikel.MwSt);
            return new TPreise
            {
                KundenGruppe = Convert.ToInt32(kundengruppe.Id),
                Artikel = Convert.ToInt32(artikel.WawiId),
                Shop = 0,
                NettoPreis = calcPrice
            };
        }
    }
}
