using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;
using TQueue = Draderel.Wawi.JTL.NewTable.TQueue;
using WawiProcedures = Draderel.Wawi.JTL.Procedures.Wawi;

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// The shop assignment of articles, as TKategorieShop has it for categories: which articles
    /// a shop carries (cInet 'Y'), which it is to remove (cDelInet 'Y'), and the sync state.
    /// </summary>
    public sealed partial class TArtikelShop
    {
        /// <summary>
        /// Number of article ids passed to one FinishArtikel call.
        /// </summary>
        public const int Chunksize = 50;

        private const int MaximumSelectSize = 120;

        /// <summary>
        /// Whether the shop carries the article: true with cInet 'Y' and no removal pending,
        /// false otherwise, null when the shop has no row for the article.
        /// </summary>
        public static bool? IsShopActive(DatabaseConnector wawi, WawiShop wawiShop, Artikel artikel)
        {
            var row = wawi.Select<TArtikelShop>()
                .Where(Columns.Artikel, artikel.WawiId)
                .Where(Columns.Shop, wawiShop.WawiId)
                .ExecuteFirst();
            if (row == null)
                return null;

            return "Y".Equals(row.Inet, StringComparison.OrdinalIgnoreCase) && !"Y".Equals(row.DelInet, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Lists the article in every valid and active web shop of the inventory
        /// (NewTable.TShop.GetAllValidAndActiveShops) that does not carry it yet, so the inventory
        /// sends it there.
        /// </summary>
        public static void FindAllJTLShopsForArticle(DatabaseConnector wawi, Artikel artikel, ShopSettings conf)
        {
            if (artikel.WawiId <= 0)
                return;

            foreach (var tShop in NewTable.TShop.GetAllValidAndActiveShops(wawi))
                AddRow(wawi, tShop.Id, artikel.WawiId);
        }

        /// <summary>
        /// Puts the article into the shop (cInet 'Y', no removal pending); true when the row is
        /// new or changed.
        /// </summary>
        private static bool AddRow(DatabaseConnector wawi, long shopId, long artikelId)
        {
            var row = wawi.Select<TArtikelShop>()
                .Where(Columns.Artikel, artikelId)
                .Where(Columns.Shop, shopId)
                .ExecuteFirst();
            if (row == null)
            {
                wawi.Insert(new TArtikelShop { Artikel = artikelId, Shop = shopId, Inet = "Y", DelInet = "N" });
                return true;
            }

            if (row.Inet == "Y" && row.DelInet != "Y")
                return false;

            row.Inet = "Y";
            row.DelInet = "N";
            wawi.Update(row)
                .Where(Columns.Shop, shopId)
                .Where(Columns.Artikel, artikelId)
                .Execute();
            return true;
        }

        /// <summary>
        /// Puts the article back into the shop, the counterpart of TQueue.MarkArtikelForDeletion:
        /// removes its deletion record on the Unicorn side, which takes it off the deletion queue and
        /// schedules it to be added again, and writes an article log entry when the shop row changed;
        /// a stock limit above 0 is named in it. A shop id of zero or below does nothing.
        /// </summary>
        public static void AddArtikelToShop(DatabaseConnector wawi, DatabaseConnector unicorn, WawiShop wawiShop, Artikel artikel, Common.Database.Unicorn.UShop uShop, HashSet<Common.Enums.Features> supportedFeatures, int bestandsLimit)
        {
            if (wawiShop.WawiId <= 0)
                return;

            var added = AddRow(wawi, wawiShop.WawiId, artikel.WawiId);
            Common.Database.Unicorn.UWawiDeletion.Delete(unicorn, wawiShop, artikel, uShop, supportedFeatures);
            if (!added)
                return;

            try
            {
                var msg = $"Artikel zu Webshop {wawiShop.Name.WithFallback(wawiShop.MarketplaceName)} (kShop = {wawiShop.WawiId}) hinzugefügt";
                if (bestandsLimit > 0)
                    msg += $"(aktiviert, weil verfügbarer Bestand >= {bestandsLimit})";
                TLog.ArticleChanged(wawi, uShop, artikel, msg);
            }
            catch (Exception ex)
            {
                Log.ReleaseVerbose(ex);
            }
        }

        /// <summary>
        /// Removes the article from the shop, then its queue rows.
        /// </summary>
        public static void DeleteArtikel(DatabaseConnector wawi, long shopId, long artikelId)
        {
            wawi.Delete<TArtikelShop>()
                .Where(Columns.Shop, shopId)
                .Where(Columns.Artikel, artikelId)
                .Execute();

            TQueue.DeleteArtikel(wawi, shopId, artikelId);
        }

        /// <summary>
        /// Removes every article from the shop.
        /// </summary>
        public static void DeleteAllArtikel(DatabaseConnector wawi, NewTable.TShop tShop)
        {
            wawi.Delete<TArtikelShop>()
                .Where(Columns.Shop, tShop.Id)
                .Execute();
        }

        /// <summary>
        /// Number of articles the shop carries.
        /// </summary>
        public static long GetArtikelCount(DatabaseConnector wawi, WawiShop wawiShop)
        {
            return wawi.AggregateFunction<TArtikelShop>(0L)
                .Count(Columns.Artikel)
                .Where(Columns.Shop, wawiShop.WawiId)
                .Where(Columns.Inet, "Y")
                .Execute();
        }

        /// <summary>
        /// Ids of all articles the shop carries.
        /// </summary>
        public static List<long> GetUntrackedArtikelIds(DatabaseConnector wawi, long shopId)
        {
            return wawi.Select<TArtikelShop>()
                .ExplicitColumns(Columns.Artikel)
                .Where(Columns.Shop, shopId)
                .Where(Columns.Inet, "Y")
                .Execute()
                .Select(x => x.Artikel)
                .Distinct()
                .ToList();
        }

        /// <summary>
        /// Marks the articles of the shop to be synced again (cInet 'Y'); the reason is logged.
        /// </summary>
        public static void ReSheduleArtikels(DatabaseConnector wawi, long shopId, List<long> artikelIds, string reason)
        {
            if (shopId < 0 || artikelIds == null || artikelIds.Count == 0)
                return;

            Log.ReleaseVerbose("Reschedule {0} articles of shop {1}: {2}", artikelIds.Count, shopId, reason);
            foreach (List<long> chunk in artikelIds.Distinct().ToList().Split(Chunksize))
            {
                var rows = wawi.Select<TArtikelShop>()
                    .Where(Columns.Shop, shopId)
                    .WhereIn(Columns.Artikel, chunk)
                    .Execute();
                foreach (var row in rows)
                {
                    row.Inet = "Y";
                    wawi.Update(row)
                        .Where(Columns.Shop, shopId)
                        .Where(Columns.Artikel, row.Artikel)
                        .Execute();
                }
            }
        }

        /// <summary>
        /// Marks every article of the shop to be synced again; the reason is logged.
        /// </summary>
        public static void ReSheduleShopAllArtikel(DatabaseConnector wawi, long shopId, string reason)
        {
            ReSheduleArtikels(wawi, shopId, GetUntrackedArtikelIds(wawi, shopId), reason);
        }

        public static void SetFinish(DatabaseConnector wawi, List<long> idList, WawiShop wawiShop)
        {
            if (wawiShop.WawiId < 0)
                return;

            if (idList == null || idList.Count == 0)
                return;

            bool first = true;
            foreach (List<long> chunk in idList.Split(Chunksize))
                try
                {
                    string cut = string.Join(", ", chunk.Distinct());
                    for (int i = 0; i < 10; i++)
                        try
                        {
                            if (!first)
                                Thread.Sleep(1000);

                            WawiProcedures.FinishArtikel(wawi, cut, wawiShop.WawiId);
                            break;
                        }
                        catch (Exception ex)
                        {
                            if (i == 4)
                                Log.Warning(ex);
                        }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }
                finally
                {
                    first = false;
                }
        }
    }
}
