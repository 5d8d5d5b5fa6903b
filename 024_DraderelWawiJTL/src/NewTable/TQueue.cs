/*
 * Each tQueue row names an object (cName, kWert) for a shop (kShop) together with an action code.
 * Rows built here use platform JtlConnector.PlatformDraderel. MarkArtikelForDeletion inserts an
 * action-2 row for an article and records the deletion through UWawiDeletion. GetArtikelDeletions
 * and GetKategorieDeletions read the action-2 values back, and the Delete* and
 * ClearUnusedQueueEntries methods remove rows. Deletes and reads of pending deletions are
 * serialized through one static lock, but only within this process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TQueue : WawiTable
    {
        public override string TableName { get; } = "tQueue";

        public TQueue() : base(typeof(Columns))
        {
        }

        /// <summary>
        /// Shared by Delete and GetDelWerte, so reading pending deletions never overlaps a delete
        /// running in the same process. Other processes using the table are not covered.
        /// </summary>
        private static readonly object DeleteLocker = new object();
        /// <summary>
        /// The nAction value written by MarkArtikelForDeletion and filtered on by GetDelWerte.
        /// </summary>
        private const int DELETE_ACTION = 2;

        private enum Columns
        {
            Shop,
            Plattform,
            Name,
            Wert,
            Action,
            Option1,
            Option2,
            InBearbeitung
        }

        /// <summary>
        /// There is no key column and no caching, so rows are only ever matched by their column
        /// filters.
        /// </summary>
        public override bool AllowCaching => false;

        public override bool HasId { get; } = false;

        public int Shop
        {
            get { return GetValue<int>((int)Columns.Shop); }
            set { this[(int)Columns.Shop] = value; }
        }

        public int Plattform
        {
            get { return GetValue<int>((int)Columns.Plattform); }
            set { this[(int)Columns.Plattform] = value; }
        }

        public string Name
        {
            get { return (string)this[(int)Columns.Name]; }
            set { this[(int)Columns.Name] = value; }
        }

        public int Wert
        {
            get { return GetValue<int>((int)Columns.Wert); }
            set { this[(int)Columns.Wert] = value; }
        }

        public int Action
        {
            get { return GetValue<int>((int)Columns.Action); }
            set { this[(int)Columns.Action] = value; }
        }

        public int Option1
        {
            get { return GetValue<int>((int)Columns.Option1); }
            set { this[(int)Columns.Option1] = value; }
        }

        public int Option2
        {
            get { return GetValue<int>((int)Columns.Option2); }
            set { this[(int)Columns.Option2] = value; }
        }

        public byte InBearbeitung
        {
            get { return GetValue<byte>((int)Columns.InBearbeitung); }
            set { this[(int)Columns.InBearbeitung] = value; }
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Shop, "kShop");
            RegisterColumn((int)Columns.Plattform, "kPlattform");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Wert, "kWert");
            RegisterColumn((int)Columns.Action, "nAction");
            RegisterColumn((int)Columns.Option1, "kOption1");
            RegisterColumn((int)Columns.Option2, "kOption2");
            RegisterColumn((int)Columns.InBearbeitung, "nInBearbeitung");
        }

        /// <summary>
        /// Narrows shopId and artikelId to int for the int-typed properties. Option1, Option2 and
        /// InBearbeitung start at 0.
        /// </summary>
        private static TQueue Build(long shopId, string sName, long artikelId, int iAction)
        {
            return new TQueue
            {
                Shop = (int)shopId,
                Plattform = JtlConnector.PlatformDraderel,
                Name = sName,
                Wert = (int)artikelId,
                Action = iAction,
                Option1 = 0,
                Option2 = 0,
                InBearbeitung = 0
            };
        }

        /// <summary>
        /// A non-positive shopId makes the call a no-op. A null sName or wertId widens the filter;
        /// DeleteAll passes both as null and removes every row of the shop. Each statement's
        /// failure is logged verbose and swallowed, so the following statements still run.
        /// </summary>
        private static void Delete(DatabaseConnector wawi, long shopId, string sName, long? wertId, bool delOptions = false)
        {
            if (shopId <= 0)
            {
                return;
            }

            lock (DeleteLocker)
            {
                var delete = wawi.Delete<TQueue>().Where(Columns.Shop, shopId);

                if (sName != null)
                {
                    delete.Where(Columns.Name, sName);
                }

                if (wertId.HasValue)
                {
                    delete.Where(Columns.Wert, wertId.Value);
                }

                try
                {
                    delete.Execute();
                }
                catch (Exception e)
                {
                    Log.Verbose(e);
                }

                // The second and third statements remove rows that point to the same value through
                // kOption1 or kOption2. With a null wertId they would match every row of the shop;
                // DeleteArtikel, the only caller setting delOptions, always passes an id.
                if (delOptions)
                {
                    delete = wawi.Delete<TQueue>().Where(Columns.Shop, shopId);
                    if (wertId.HasValue)
                    {
                        delete.Where(Columns.Option1, wertId.Value);
                    }

                    try
                    {
                        delete.Execute();
                    }
                    catch (Exception e)
                    {
                        Log.Verbose(e);
                    }

                    delete = wawi.Delete<TQueue>().Where(Columns.Shop, shopId);
                    if (wertId.HasValue)
                    {
                        delete.Where(Columns.Option2, wertId.Value);
                    }

                    try
                    {
                        delete.Execute();
                    }
                    catch (Exception e)
                    {
                        Log.Verbose(e);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the distinct kWert values of the shop's rows that have name sName and action 2.
        /// A query error returns an empty list, so callers see a failure as nothing pending.
        /// </summary>
        private static List<int> GetDelWerte(DatabaseConnector wawi, long shopId, string sName)
        {
            lock (DeleteLocker)
            {
                var find = wawi.Select<TQueue>().ExplicitColumns(Columns.Wert).Distinct().Where(Columns.Shop, shopId, false)
                    .Where(Columns.Name, sName, false).Where(Columns.Action, DELETE_ACTION, false);

                try
                {
                    return find.Execute().Select(x => x.Wert).Distinct().ToList();
                }
                catch (Exception e)
                {
                    Log.Verbose(e);
                    return new List<int>();
                }
            }
        }

        public static void DeleteAll(DatabaseConnector wawi, long shopId)
        {
            Delete(wawi, shopId, null, null);
        }

        public static void DeleteKategorie(DatabaseConnector wawi, long shopId, long kategorieId)
        {
            Delete(wawi, shopId, "tkategorie", kategorieId);
        }

        public static void DeleteAllKategorie(DatabaseConnector wawi, long shopId)
        {
            Delete(wawi, shopId, "tkategorie", null);
        }

        /// <summary>
        /// sName is null, so rows of any name whose kWert equals the article id are removed. Rows
        /// that refer to the article through either option column are removed as well.
        /// </summary>
        public static void DeleteArtikel(DatabaseConnector wawi, long shopId, long artikelId)
        {
            Delete(wawi, shopId, null, artikelId, true);
        }

        /// <summary>
        /// Covers every shop whose API key is 'draderel' in one statement, keeping only the
        /// 'tArtikel' rows. Failures are logged as a warning and swallowed.
        /// </summary>
        public static void DeleteAllInsteadOfArtikel(DatabaseConnector wawi)
        {
            try
            {
                wawi.Execute("DELETE FROM tQueue WHERE tQueue.kShop IN (SELECT tShop.kShop FROM tShop WHERE tShop.cAPIKey = 'draderel') AND tQueue.cName != 'tArtikel';");
            }
            catch (Exception e)
            {
                Log.Warning("Error on TQueue.DeleteAllInsteadOfArtikel():\r\n" + e.Message);
            }
        }

        public static void ClearUnusedQueueEntries(DatabaseConnector wawi, long shopId)
        {
            Delete(wawi, shopId, "\u200BConnectorImageMasterDelete", null);
            Delete(wawi, shopId, "\u200BtInetKunde", null);
            Delete(wawi, shopId, "\u200BtBestellung", null);
            Delete(wawi, shopId, "\u200BtLieferschein", null);
            Delete(wawi, shopId, "\u200BtLieferant", null);
            Delete(wawi, shopId, "\u200Btkategorie", null);
            Delete(wawi, shopId, "\u200BtArtikelbildPlattform", null);
            Delete(wawi, shopId, "\u200BtMerkmal", null);
            Delete(wawi, shopId, "\u200BtMerkmalwertBildPlattform", null);
            Delete(wawi, shopId, "\u200BtEigenschaftWertPict", null);
            Delete(wawi, shopId, "\u200BtXSell", null);
        }

        /// <summary>
        /// Pairs each pending article id with its parent whenever TArtikel.GetVaterArtikelIdById
        /// returns one. Ids without a parent are appended afterwards as bare articles. For example,
        /// pending ids 10 and 11, where 10 has parent 5, give [10 with parent 5, 11].
        /// </summary>
        public static List<Artikel> GetArtikelDeletions(DatabaseConnector wawi, long shopId)
        {
            var list = GetDelWerte(wawi, shopId, "tArtikel");
            var artList = new List<Artikel>();
            foreach (var idValue in list)
            {
                var vk = TArtikel.GetVaterArtikelIdById(wawi, idValue);
                if (vk != null)
                {
                    artList.Add(new Artikel { WawiId = idValue, Parent = new Artikel { WawiId = vk.Value } });
                }
            }
            // Ids already paired with a parent are excluded here. Except also drops duplicates,
            // which GetDelWerte has already removed.
            var lostKindList = list.Except(artList.Select(x => (int)x.WawiId));
            foreach (var idValue in lostKindList)
            {
                artList.Add(new Artikel { WawiId = idValue });
            }

            return artList;
        }

        public static List<Kategorie> GetKategorieDeletions(DatabaseConnector wawi, long shopId)
        {
            var kategorieIds = GetDelWerte(wawi, shopId, "tkategorie");
            // Category ids are passed straight to Kategorie.Build, with no parent lookup.
            return Kategorie.Build(kategorieIds);
        }

        /// <summary>
        /// Returns at once when the shop's WawiId is not positive. TArtikelShop.DeleteArtikel runs
        /// outside the try, so its exceptions reach the caller. Failures of the queue insert or the
        /// Unicorn step are only logged, and a failed queue insert also skips the Unicorn step and
        /// the log entry.
        /// </summary>
        public static void MarkArtikelForDeletion(DatabaseConnector unicorn, DatabaseConnector wawi, WawiShop wawiShop, Artikel artikel, UShop uShop, HashSet<Features> supportedFeatures, int? bestandsLimit = null)
        {
            if (wawiShop.WawiId <= 0)
            {
                return;
            }

            TArtikelShop.DeleteArtikel(wawi, wawiShop.WawiId, artikel.WawiId);
            var query = Build(wawiShop.WawiId, "tArtikel", artikel.WawiId, DELETE_ACTION);
            try
            {
                // 1. Delete on Wawi
                wawi.Insert(query);

                // 2. Delete on Unicorn
                UWawiDeletion.Insert(unicorn, wawiShop.WawiId, artikel, uShop, supportedFeatures);

                // 3. Log
                try
                {
                    var msg = $"Artikel aus Webshop {wawiShop.Name.WithFallback(wawiShop.MarketplaceName)} (kShop = {wawiShop.WawiId}) entfernt";
                    // When bestandsLimit is set, the message records the stock threshold that led
                    // to the removal.
                    if (bestandsLimit != null)
                    {
                        msg += $"(deaktiviert, weil verfügbarer Bestand < {bestandsLimit})";
                    }
                    // A failure while writing the article log is logged on its own and does not
                    // undo the two inserts above.
                    TLog.ArticleChanged(wawi, uShop, artikel, msg);
                }
                catch (Exception ex)
                {
                    Log.ReleaseVerbose(ex);
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }
    }
}
