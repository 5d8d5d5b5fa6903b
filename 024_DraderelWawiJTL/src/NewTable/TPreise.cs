/*
 * Finds an article's net or gross price from the price table, falling back from customer group
 * plus shop, to customer group with shop 0, to customer group 1 with shop 0. GetId resolves each
 * combination to a price row id. It checks a static cache, kept per connection and per article,
 * before querying, and stores misses as placeholders. TPreisDetail then turns the id into a single
 * net price or a dictionary of net prices. When no stored price is found, GetNettoPreisNachRabatt
 * derives the net price from the article's own price minus the larger of the group and category
 * discounts, and the public methods convert net results to gross with the article's tax rate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TPreise : WawiTable
    {
        /// <summary>
        /// Keyed first by wawi.ToString() and then by article id; each list collects rows read by
        /// GetId plus placeholder entries for combinations that had no row. Being static, it is
        /// shared by every caller in the process and is only ever added to.
        /// </summary>
        private static Dictionary<string, Dictionary<long, List<TPreise>>> PreisIdCache = new Dictionary<string, Dictionary<long, List<TPreise>>>();

        /// <summary>
        /// Set only on placeholders built in GetId when the query returns no row, so a later cache
        /// hit can answer null without querying.
        /// </summary>
        private bool WasNullResult;

        public TPreise()
            : base(typeof(Columns))
        {
        }

        /// <summary>
        /// The enum values serve as column indices; RegisterColumns binds each one to its database
        /// column name, so the members and the registrations must stay in step.
        /// </summary>
        private enum Columns
        {
            ID,
            Artikel,
            KundenGruppe,
            Shop,
            Kunde
        }

        public override bool AllowCaching => true;

        public override TimeSpan CacheLifetime => TimeSpan.FromMinutes(60);

        public override string TableName => "tPreis";

        public int Artikel
        {
            get => GetValue<int>((int)Columns.Artikel);
            set => this[(int)Columns.Artikel] = value;
        }

        public int KundenGruppe
        {
            get => GetValue<int>((int)Columns.KundenGruppe);
            set => this[(int)Columns.KundenGruppe] = value;
        }

        public int Shop
        {
            get => GetValue<int>((int)Columns.Shop);
            set => this[(int)Columns.Shop] = value;
        }

        public int Kunde
        {
            get => GetValue<int>((int)Columns.Kunde);
            set => this[(int)Columns.Kunde] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kPreis");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.KundenGruppe, "kKundenGruppe");
            RegisterColumn((int)Columns.Shop, "kShop");
            RegisterColumn((int)Columns.Kunde, "kKunde");
        }

        /// <summary>
        /// Makes sure both dictionary levels exist for this identifier and article, creating an
        /// empty list where needed; existing lists are left untouched, so repeated calls change
        /// nothing.
        /// </summary>
        private static void PrepareCache(string wawiIdentifier, long artikelWawiId)
        {
            try
            {
                if (PreisIdCache == null)
                {
                    PreisIdCache = new Dictionary<string, Dictionary<long, List<TPreise>>>();
                }

                if (!PreisIdCache.ContainsKey(wawiIdentifier))
                {
                    PreisIdCache.Add(wawiIdentifier, new Dictionary<long, List<TPreise>> { { artikelWawiId, new List<TPreise>() } });
                }
                else if (!PreisIdCache[wawiIdentifier].ContainsKey(artikelWawiId))
                {
                    PreisIdCache[wawiIdentifier][artikelWawiId] = new List<TPreise>();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The defaults select customer group 1 and shop 0, the last fallback used by both price
        /// searches; kundenId is fixed at 0, so only rows with kKunde 0 are matched.
        /// </summary>
        private static long? GetId(DatabaseConnector wawi, long artikelWawiId, long kundenGruppenId = 1, long shopId = 0)
        {
            if (wawi == null)
            {
                return null;
            }

            string wawiIdentifier = wawi.ToString();
            int kundenId = 0;

            try
            {
                //Preparation in case it wasn't done before
                PrepareCache(wawiIdentifier, artikelWawiId);

                List<TPreise> list = PreisIdCache[wawiIdentifier][artikelWawiId];

                TPreise result = null;

                try
                {
                    // One article's list can hold entries for several group and shop combinations,
                    // so an entry must match all three keys, not merely be present.
                    result = list.FirstOrDefault(tP => tP != null && tP.KundenGruppe == kundenGruppenId && tP.Shop == shopId && tP.Kunde == kundenId);
                }
                catch (Exception)
                {
                }

                if (result != null)
                {
                    // A placeholder, or any non-positive id, means the database had no row for
                    // this combination, so null is returned without another query.
                    if (result.WasNullResult || result.Id <= 0)
                    {
                        return null;
                    }

                    return result.Id;
                }
            }
            catch (Exception)
            {
            }

            // Reached on a cache miss or when the cache lookup throws; it reads only the ID column
            // of the first matching row.
            TPreise tPreis = wawi.Select<TPreise>()
                .Top(1)
                .ExplicitColumns(Columns.ID)
                .Where(Columns.Artikel, artikelWawiId)
                .Where(Columns.KundenGruppe, kundenGruppenId)
                .Where(Columns.Shop, shopId)
                .Where(Columns.Kunde, kundenId)
                .ExecuteFirst();

            try
            {
                //Preparation in case it wasn't done before
                PrepareCache(wawiIdentifier, artikelWawiId);

                // With no row found, a placeholder with Id -1 and WasNullResult set is stored, so
                // the next lookup for the same article, group and shop stops at the cache.
                if (tPreis == null)
                {
                    tPreis = new TPreise
                    {
                        Artikel = (int)artikelWawiId,
                        KundenGruppe = (int)kundenGruppenId,
                        Shop = (int)shopId,
                        Kunde = kundenId,
                        Id = -1,
                        WasNullResult = true
                    };
                }

                PreisIdCache[wawiIdentifier][artikelWawiId].Add(tPreis);
            }
            catch (Exception)
            {
            }
            
            return tPreis?.Id;
        }

        /// <summary>
        /// The net price, whether stored or discounted, is passed with the article's MwSt to
        /// Steuer.CalcBrutto.
        /// </summary>
        public static decimal GetBruttoPreisNachRabatt(DatabaseConnector wawi, ShopSettings shopSettings, Artikel artikel)
        {
            return Steuer.CalcBrutto(GetNettoPreisNachRabatt(wawi, shopSettings, artikel), artikel.MwSt);
        }

        /// <summary>
        /// Returns an empty dictionary instead of null when the article has no Wawi id or no price
        /// level yields a result; otherwise it keeps each key and converts each net value to gross.
        /// </summary>
        public static Dictionary<int, decimal> GetStaffelpreise(DatabaseConnector wawi, DatabaseConnector unicorn,
            UShop shop, Artikel artikel, int shopId)
        {
            //Werden Preise als null übergeben, ist es auch egal, da es ein wawiobject auch nicht geben kann.
            if (artikel.WawiId == -1)
            {
                return new Dictionary<int, decimal>();
            }

            Dictionary<int, decimal> result = GetStaffel(wawi, unicorn, shop, artikel, shopId);

            if (result == null)
            {
                return new Dictionary<int, decimal>();
            }

            result = result.ToDictionary(k => k.Key, v => Steuer.CalcBrutto(v.Value, artikel.MwSt));

            return result;
        }

        private static decimal GetNettoPreisNachRabatt(DatabaseConnector wawi, ShopSettings shopSettings, Artikel artikel)
        {
            // The group comes from the PreisAusKundengruppe setting through GetOrStandard; if that
            // yields null, the method throws ArgumentException.
            TKundenGruppe gruppe = TKundenGruppe.GetOrStandard(wawi, shopSettings.PreisAusKundengruppe);

            if (gruppe == null)
            {
                throw new ArgumentException();
            }

            int shopId = (int)shopSettings.ArticleDetailsFromShop;
            int artikelWawiId = (int)artikel.WawiId;
            int gruppenId = (int)gruppe.Id;
            decimal? nettoPreis = null;

            // Only positive Wawi ids are searched in the price table; others go straight to the
            // discount calculation.
            if (artikelWawiId > 0)
            {
                #region Preissuche

                // Fallback example for group 3 and shop 2: first (3, 2), then (3, 0), then (1, 0).
                // The first id whose detail lookup returns a value wins, and that price is
                // returned without any discount.
                long? preisIdKunde = GetId(wawi, artikelWawiId, gruppenId, shopId);

                if (preisIdKunde.HasValue)
                {
                    nettoPreis = TPreisDetail.GetNettoPreisByPreisId(wawi, preisIdKunde.Value);
                }

                if (!nettoPreis.HasValue)
                {
                    preisIdKunde = GetId(wawi, artikelWawiId, gruppenId);

                    if (preisIdKunde.HasValue)
                    {
                        nettoPreis = TPreisDetail.GetNettoPreisByPreisId(wawi, preisIdKunde.Value);
                    }
                }

                if (!nettoPreis.HasValue)
                {
                    preisIdKunde = GetId(wawi, artikelWawiId);

                    if (preisIdKunde.HasValue)
                    {
                        nettoPreis = TPreisDetail.GetNettoPreisByPreisId(wawi, preisIdKunde.Value);
                    }
                }

                if (nettoPreis.HasValue)
                {
                    return nettoPreis.Value;
                }

                #endregion
            }

            //Gruppenrabatt
            float rabatt = (float)gruppe.Rabatt;

            //Kategorierabatt
            float kategorieRabatt = (float)TKategorieRabatt.GetRabatt(wawi, artikel.Kategorien, gruppenId, shopId);

            // The larger discount applies, not the sum: a group discount of 5 and a category
            // discount of 8 give 8.
            if (kategorieRabatt > rabatt)
            {
                rabatt = kategorieRabatt;
            }

            // Without a stored price, the article's own Preis is converted to net with its MwSt.
            nettoPreis = Steuer.CalcNetto(artikel.Preis, artikel.MwSt);

            //Wenn der Rabatt 0 is sparen wir uns hier die abfrage des Datenbank artikel und geben einfach den Preis aus der Artikel Ansicht raus
            if (MathUtils.IsApproximatelyEqual(rabatt, 0, 0.0001))
            {
                return nettoPreis.Value;
            }

            // The factor is computed in float and then converted: with a discount of 10, (100 -
            // 10) / 100 gives 0.9, so a net price of 50 becomes 45.
            nettoPreis *= Convert.ToDecimal((100 - rabatt) / 100);
            return nettoPreis.Value;
        }

        /// <summary>
        /// Uses the same three-step fallback as GetNettoPreisNachRabatt, but the customer group
        /// comes from settings loaded from unicorn for the shop, while shopId is supplied by the
        /// caller. Any non-null dictionary, even an empty one, ends the search; null is returned
        /// when no level yields one.
        /// </summary>
        private static Dictionary<int, decimal> GetStaffel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Artikel artikel,
            int shopId)
        {
            //Werden Preise als null übergeben, ist es auch egal, da es ein wawiobject auch nicht geben kann.
            if (artikel.WawiId == -1)
            {
                return new Dictionary<int, decimal>();
            }

            ShopSettings settings = ShopSettings.Load(unicorn, shop);
            TKundenGruppe gruppe = TKundenGruppe.GetOrStandard(wawi, settings.PreisAusKundengruppe);

            if (gruppe == null)
            {
                throw new ArgumentException();
            }

            int artikelWawiId = (int)artikel.WawiId;
            int gruppenId = (int)gruppe.Id;
            Dictionary<int, decimal> result = null;

            #region Preissuche

            long? preisIdKunde = GetId(wawi, artikelWawiId, gruppenId, shopId);

            if (preisIdKunde.HasValue)
            {
                result = TPreisDetail.GetNettoPreise(wawi, preisIdKunde.Value);
            }

            if (result == null)
            {
                preisIdKunde = GetId(wawi, artikelWawiId, gruppenId);

                if (preisIdKunde.HasValue)
                {
                    result = TPreisDetail.GetNettoPreise(wawi, preisIdKunde.Value);
                }
            }

            if (result == null)
            {
                preisIdKunde = GetId(wawi, artikelWawiId);

                if (preisIdKunde.HasValue)
                {
                    result = TPreisDetail.GetNettoPreise(wawi, preisIdKunde.Value);
                }
            }

            #endregion

            return result;
        }
    }
}
