/*
 * Tracks articles deleted in a Wawi shop, per Unicorn shop, in tWawiDeletion, one row per Wawi
 * shop id, Wawi id and Unicorn shop id. Insert records or refreshes a deletion, then queues
 * removal of the matching UArtikel and, for a child article, the matching UVariant using
 * UDeletionQueue and CheckAction with ActionValue.Del. Delete removes the record and, by default,
 * reverses the queueing with DeleteManually and ActionValue.Add. The static Locker covers only the
 * tWawiDeletion reads and writes; the UArtikel and UVariant steps run after it is released.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;

namespace Draderel.Common.Database.Unicorn
{
    [Serializable()]
    public class UWawiDeletion : UnicornTable
    {
        public override string TableName { get { return "tWawiDeletion"; } }

        public UWawiDeletion() : base(typeof(Columns))
        {
        }

        /// <summary>
        /// Holds the Wawi shop id, while UnicornShopId holds uShop.Id. Both are private and set
        /// only in Insert.
        /// </summary>
        long ShopId
        {
            get { return GetValue<long>((int)Columns.ShopId); }
            set { this[(int)Columns.ShopId] = value; }
        }

        public long WawiId
        {
            get { return GetValue<long>((int)Columns.WawiId); }
            set { this[(int)Columns.WawiId] = value; }
        }

        public string ArtNr
        {
            get { return GetValue<string>((int)Columns.ArtNr); }
            set { this[(int)Columns.ArtNr] = value; }
        }

        public DateTime DeletionDate
        {
            get { return (DateTime)this[(int) Columns.DeletionDate]; }
            set { this[(int)Columns.DeletionDate] = value; }
        }

        long UnicornShopId
        {
            get { return GetValue<long>((int)Columns.UnicornShopId); }
            set { this[(int)Columns.UnicornShopId] = value; }
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.ID, "kId");
            RegisterColumn((int)Columns.ShopId, "kShopId");
            RegisterColumn((int) Columns.WawiId, "kWawiId");
            RegisterColumn((int)Columns.ArtNr, "cArtNr");
            RegisterColumn((int)Columns.DeletionDate, "dDeletionDate");
            RegisterColumn((int)Columns.UnicornShopId, "kUnicornShopId");
        }

        private static readonly object Locker = new object();
        /// <summary>
        /// Returns deletions older than one hour by server time. For example, a deletion recorded
        /// at 10:00 is returned only once GETDATE() is past 11:00. Only kWawiId and cArtNr are
        /// selected, so each Artikel carries just WawiId and ArtikelNummer. The WhereRaw text
        /// starts with AND because it is appended to the preceding Where conditions.
        /// </summary>
        public static List<Artikel> GetDeletedArticles(DatabaseConnector unicorn, WawiShop wawiShop, long unicornShopId)
        {
            List<Artikel> list = new List<Artikel>();
            lock (Locker)
            {
                list = unicorn.Select<UWawiDeletion>().ExplicitColumns(Columns.WawiId, Columns.ArtNr).Where(Columns.ShopId, wawiShop.WawiId).Where(Columns.UnicornShopId, unicornShopId).WhereRaw("AND GETDATE() > DATEADD(hour, 1, dDeletionDate)")
                    .Execute()
                    .ConvertAll(x => new Artikel
                    {
                        WawiId = x.WawiId,
                        ArtikelNummer = x.ArtNr
                    });
            }

            return list;
        }

        /// <summary>
        /// Unlike the other overload, this applies no one-hour delay and returns UWawiDeletion
        /// rows. orderByColum must name a Columns member, such as "ArtNr" or "DeletionDate".
        /// Enum.Parse matches case-sensitively and throws ArgumentException for any other name,
        /// though it also accepts a numeric string such as "3".
        /// </summary>
        public static List<UWawiDeletion> GetDeletedArticles(DatabaseConnector unicorn, long wawiShopId, long unicornShopId,
            string orderByColum, bool asc = true, string pattern = "")
        {
            SelectAction<UWawiDeletion> selectAction = unicorn.Select<UWawiDeletion>().WithoutCache()
                .Where(Columns.ShopId, wawiShopId).Where(Columns.UnicornShopId, unicornShopId);
            Columns orderBy = (Columns)Enum.Parse(typeof(Columns), orderByColum);
            if (asc)
            {
                selectAction.OrderBy(orderBy);
            }
            else
            {
                selectAction.OrderByDesc(orderBy);
            }

            if (pattern.HasContent())
            {
                // The pattern is trimmed, its apostrophes are doubled so it stays inside the
                // quoted literal, and it is wrapped in % for a substring match. For example, "
                // ab'c " becomes LIKE '%ab''c%'. Any % or _ typed in the pattern keeps its LIKE
                // meaning.
                selectAction.WhereRaw("AND cArtNr LIKE '%" + pattern.Trim().Replace("'", "''") + "%'");
            }
            return selectAction.Execute();
        }

        /// <summary>
        /// Removes the record for this Wawi shop, article and Unicorn shop. When setAddInUArtikel
        /// is true (the default) and a UArtikel exists for the article, it leaves the deletion
        /// queue and CheckAction marks it with ActionValue.Add.
        /// </summary>
        public static void Delete(DatabaseConnector unicorn, WawiShop wawiShop, Artikel artikel, UShop uShop,
            HashSet<Features> supportedFeatures, bool setAddInUArtikel = true)
        {
            lock (Locker)
            {
                unicorn.Delete<UWawiDeletion>().Where(Columns.ShopId, wawiShop.WawiId).Where(Columns.WawiId, artikel.WawiId).Where(Columns.UnicornShopId, uShop.Id).Execute();
            }

            if (setAddInUArtikel)
            {
                UArtikel uArtikel = UArtikel.GetFromWawiId(unicorn, uShop, artikel);
                if (uArtikel != null)
                {
                    UDeletionQueue.DeleteManually(unicorn, uShop, uArtikel);
                    UArtikel.CheckAction(unicorn, uShop, artikel, false, ActionValue.Add, true, false,
                        supportedFeatures, true, uArtikel, "UWawiDeletion", true, false);
                }
            }
        }

        public static void Insert(DatabaseConnector unicorn, long wawishopId, Artikel artikel, UShop uShop, HashSet<Features> supportedFeatures)
        {
            lock (Locker)
            {
                // An existing row is reused, so a repeated deletion updates ArtNr and DeletionDate
                // instead of adding a second row. Setting DeletionDate to DateTime.Now restarts
                // the one-hour wait in the first GetDeletedArticles overload.
                UWawiDeletion uWawiDeletion = unicorn.Select<UWawiDeletion>().Where(Columns.ShopId, wawishopId)
                    .Where(Columns.WawiId, artikel.WawiId).Where(Columns.UnicornShopId, uShop.Id).ExecuteFirst();
                if (uWawiDeletion == null)
                {
                    uWawiDeletion = new UWawiDeletion();
                    uWawiDeletion.ShopId = wawishopId;
                    uWawiDeletion.WawiId = artikel.WawiId;
                    uWawiDeletion.UnicornShopId = uShop.Id;
                }
                uWawiDeletion.ArtNr = artikel.ArtikelNummer;
                uWawiDeletion.DeletionDate = DateTime.Now;
                unicorn.Save(uWawiDeletion);
            }
            UArtikel uArtikel = UArtikel.GetFromWawiId(unicorn, uShop, artikel);
            if (uArtikel != null)
            {
                UDeletionQueue.InsertManually(unicorn, uShop, uArtikel);
                UArtikel.CheckAction(unicorn, uShop, artikel, false, ActionValue.Del, true, false, supportedFeatures, true, uArtikel, "UWawiDeletion", true, false);
            }
            // Runs only for an article whose parent has a positive WawiId. A VakoArtikel built
            // from the parent, carrying the article's own WawiId, is used to find the UVariant,
            // which is then queued for deletion.
            if (artikel.Parent != null && artikel.Parent.WawiId > 0)
            {
                VakoArtikel subArtikel = new VakoArtikel(artikel.Parent) {WawiId = artikel.WawiId};
                UVariant variant = UVariant.GetFromWawiId(unicorn, uShop, subArtikel);
                if (variant != null)
                {
                    UDeletionQueue.InsertManually(unicorn, uShop, variant);
                    UVariant.CheckAction(unicorn, uShop, subArtikel, ActionValue.Del, false, true);
                }
            }
        }

        /// <summary>
        /// Slot order shared by the properties and RegisterColumns. GetDeletedArticles also parses
        /// orderByColum against these names.
        /// </summary>
        private enum Columns
        {
            ID,
            ShopId,
            WawiId,
            ArtNr,
            DeletionDate,
            UnicornShopId
        }
    }
}
