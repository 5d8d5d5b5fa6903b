/*
 * Maps tArtikelbildPlattform rows, including the eBay user and picture name columns, and runs the
 * article image queries built on them: counting images, finding row ids for picture ids, clearing
 * the upload flag, and filling an Artikel with ArtikelBild entries. Several queries first filter
 * by shop and, when that returns nothing, repeat without the shop filter. AddImages reads the rows
 * ordered by Nr, loads the matching TBild records, creates an ArtikelBild for each picture found,
 * and then sorts and renumbers the article's whole image list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Logging;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TArtikelbildPlattform : WawiTable
    {
        public TArtikelbildPlattform()
            : base(typeof (Columns))
        {}

        public override string TableName => "tArtikelbildPlattform";

        /// <summary>
        /// Ordinals index the base row storage and must match the registration order in
        /// RegisterColumns.
        /// </summary>
        private enum Columns
        {
            Id,
            Bild,
            Artikel,
            Plattform,
            Shop,
            Nr,
            Inet,
            EbayUser,
            Bildname
        }

        public int Bild
        {
            get => GetValue<int>((int) Columns.Bild);

            set => this[(int) Columns.Bild] = value;
        }

        public int Artikel
        {
            get => GetValue<int>((int) Columns.Artikel);

            set => this[(int) Columns.Artikel] = value;
        }

        public int Plattform
        {
            get => GetValue<int>((int) Columns.Plattform);

            set => this[(int) Columns.Plattform] = value;
        }

        public int Shop
        {
            get => GetValue<int>((int) Columns.Shop);

            set => this[(int) Columns.Shop] = value;
        }

        public int Nr
        {
            get => GetValue<int>((int) Columns.Nr);

            set => this[(int) Columns.Nr] = value;
        }

        public byte Inet
        {
            get => GetValue<byte>((int) Columns.Inet);

            set => this[(int) Columns.Inet] = value;
        }

        public int EbayUser
        {
            get => GetValue<int>((int) Columns.EbayUser);

            set => this[(int) Columns.EbayUser] = value;
        }

        /// <summary>
        /// A plain cast is used here instead of GetValue, so the value is whatever the row holds
        /// for cBildname.
        /// </summary>
        public string Bildname
        {
            get => (string) this[(int) Columns.Bildname];

            set => this[(int) Columns.Bildname] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.Id, "kArtikelbildPlattform");
            RegisterColumn((int) Columns.Bild, "kBild");
            RegisterColumn((int) Columns.Artikel, "kArtikel");
            RegisterColumn((int) Columns.Plattform, "kPlattform");
            RegisterColumn((int) Columns.Shop, "kShop");
            RegisterColumn((int) Columns.Nr, "nNr");
            RegisterColumn((int) Columns.Inet, "nInet");
            RegisterColumn((int) Columns.EbayUser, "kEbayUser");
            RegisterColumn((int) Columns.Bildname, "cBildname");
        }

        /// <summary>
        /// ExecuteFirst yields null when no row has this id, and null is then returned.
        /// </summary>
        public static long? GetArtikelIdById(DatabaseConnector wawi, long id)
        {
            int? artikelId = wawi.Select<TArtikelbildPlattform>().ExplicitColumns(Columns.Artikel).Where(Columns.Id, id, false).ExecuteFirst()?.Artikel;
            if (artikelId == null)
            {
                return null;
            }
            return artikelId.Value;
        }

        /// <summary>
        /// Returns (row id, picture id) pairs ordered by Nr. A null list gives an empty result
        /// without querying. The shop filter and the row limit are applied only when their
        /// arguments are given.
        /// </summary>
        private static List<(long, int)> GetIdBildIdByBildIds(DatabaseConnector wawi, List<int> bildIds, int? iTop, long? iShop)
        {
            if (bildIds == null)
            {
                return new List<(long, int)>();
            }

            SelectAction<TArtikelbildPlattform> select = wawi.Select<TArtikelbildPlattform>().ExplicitColumns(Columns.Id, Columns.Bild).WhereIn(Columns.Bild, bildIds);

            if (iShop != null)
            {
                select.Where(Columns.Shop, (long) iShop, false);
            }
            if (iTop != null)
            {
                select.Top((int) iTop);
            }
            select.OrderBy(Columns.Nr);
            List<(long, int)> result = (from x in CachedExecute<TArtikelbildPlattform>(wawi, @select) select (x.Id, x.Bild)).ToList();
            return result;
        }

        /// <summary>
        /// If a shop was given and matched nothing, the same query runs again for all shops,
        /// keeping the same row limit.
        /// </summary>
        public static List<(long, int)> GetIdBildFromBilds(DatabaseConnector wawi, List<int> bildIds, int? iTop = null, long? iShop = null)
        {
            List<(long, int)> result = GetIdBildIdByBildIds(wawi, bildIds, iTop, iShop);

            if ((result.Count == 0) && (iShop != null))
            {
                result = GetIdBildIdByBildIds(wawi, bildIds, iTop, null);
            }

            return result;
        }

        ///Übertragung-Flag zurücksetzen
        public static void SetUploadCompleted(DatabaseConnector wawi, int shopId)
        {
            // Any database error is logged as a warning and not rethrown, so callers get no signal
            // that the update failed.
            try
            {
                var bBilder = new TArtikelbildPlattform();

                // Only rows of the given shop that currently have Inet = 1 are set to 0.
                wawi.Execute("UPDATE " + bBilder.TableName
                             + " SET " + bBilder.GetColumnName(Columns.Inet) + " = 0 "
                             + string.Format("WHERE {0} = {1} ", bBilder.GetColumnName(Columns.Shop), shopId)
                             + "AND " + bBilder.GetColumnName(Columns.Inet) + " = 1");
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Returns 0 when any argument is null. On old databases it counts every row of the
        /// article.
        /// </summary>
        public static long GetImageCount(DatabaseConnector wawi, UShop shop, Artikel artikel, int wawiShopId)
        {
            long result = 0;
            if ((wawi == null) || (shop == null) || (artikel == null))
            {
                return result;
            }

            if (TVersion.IsOld(wawi, shop.Id))
            {
                // alt
                return TableObject.CachedExecute<TArtikelbildPlattform>(wawi, wawi.AggregateFunction<TArtikelbildPlattform>().Count(Columns.Id).Where(Columns.Artikel, "=", artikel.WawiId, false));
            }

            // neu, mit pro sprache und shop gesondertem artikelbilderplattform
            // shopId muss da sein
            result = TableObject.CachedExecute<TArtikelbildPlattform>(wawi, wawi.AggregateFunction<TArtikelbildPlattform>().Count(Columns.Id).Where(Columns.Artikel, "=", artikel.WawiId, false).Where(Columns.Nr, ">", "0", false).Where(Columns.Shop, wawiShopId, false));
            // When the shop-specific count with Nr > 0 is zero, rows with Plattform 1 and Nr > 0
            // are counted instead.
            if (result <= 0)
            {
                return TableObject.CachedExecute<TArtikelbildPlattform>(wawi, wawi.AggregateFunction<TArtikelbildPlattform>().Count(Columns.Id).Where(Columns.Artikel, "=", artikel.WawiId, false).Where(Columns.Nr, ">", "0", false).Where(Columns.Plattform, 1, false));
            }
            return result;
        }

        /// <summary>
        /// Each argument must be non-null. Below JtlConnector.MinVersion, the work goes to
        /// TArtikelBild.AddImages. Otherwise the article is left unchanged when its WawiId is not
        /// positive or when no rows or pictures are found.
        /// </summary>
        public static void AddImages(DatabaseConnector unicorn, DatabaseConnector wawi, UShop shop, Artikel artikel, int shopId)
        {
            if (unicorn == null)
            {
                throw new ArgumentNullException(nameof(unicorn));
            }

            if (wawi == null)
            {
                throw new ArgumentNullException(nameof(wawi));
            }

            if (shop == null)
            {
                throw new ArgumentNullException(nameof(shop));
            }

            if (artikel == null)
            {
                throw new ArgumentNullException(nameof(artikel));
            }

            if (unicorn == null)
            {
                throw new ArgumentNullException(nameof(unicorn));
            }

            if (TVersion.GetVersion(wawi, shop) < JtlConnector.MinVersion)
            {
                TArtikelBild.AddImages(unicorn, wawi, artikel);
                return;
            }


            long artikelWawiId = artikel.WawiId;
            if (artikelWawiId <= 0)
            {
                return;
            }

            DateTime now = DateTime.Now;
            // The Unix epoch serves as LastCheck for pictures that have no change date.
            DateTime dateTimeUnixtimestamp = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // At most MaxArtikelBilderCount rows are read. Rows for shopId are tried first, and
            // when there are none, the query repeats for any shop.
            int maxBilderCount = artikel.MaxArtikelBilderCount;
            SelectAction<TArtikelbildPlattform> select = wawi.Select<TArtikelbildPlattform>().Top(maxBilderCount)
                .ExplicitColumns(Columns.Id, Columns.Bild, Columns.Nr)
                .Where(Columns.Artikel, artikelWawiId, false)
                .Where(Columns.Shop, shopId, false)
                .OrderBy(Columns.Nr);
                        
            List<(long, int, int)> list = (from x in CachedExecute<TArtikelbildPlattform>(wawi, @select) select (x.Id, x.Bild, x.Nr)).ToList();
            if (list.Count == 0)
            {
                select = wawi.Select<TArtikelbildPlattform>().Top(maxBilderCount)
                    .ExplicitColumns(Columns.Id, Columns.Bild, Columns.Nr)
                    .Where(Columns.Artikel, artikelWawiId, false)
                    .OrderBy(Columns.Nr);

                list = (from x in CachedExecute<TArtikelbildPlattform>(wawi, @select) select (x.Id, x.Bild, x.Nr)).ToList();
            }

            if (list.Count == 0)
            {
                return;
            }

            // Bilder laden
            List<TBild> bilderAll = TBild.GetFromIds(wawi, (from x in list select x.Item2));

            if (bilderAll.Count == 0)
            {
                return;
            }

            // Placeholder images with neither an article id nor an image id are removed, but only
            // once real pictures have been found.
            artikel.ArtikelBilder.RemoveAll(x => (x.ArtikelWawiId == 0) && (x.WawiId == 0));

            // For a variation child, images get Source WawiVariationKind and use the article name
            // as their description.
            ArtikelBildSource source = (artikel.IsVakoChild ? ArtikelBildSource.WawiVariationKind : ArtikelBildSource.Wawi);
            string beschreibung = artikel.IsVakoChild ? artikel.Name : null;

            foreach ((long artikelBildId, int bildId, int nr) in list)
            {
                // A row whose picture did not load from TBild is skipped.
                TBild bild = bilderAll.Find(x => x.Id == bildId);

                if (bild != null)
                {
                    var artikelBild = new ArtikelBild
                    {
                        ArtikelWawiId = artikelWawiId,
                        WawiId = artikelBildId,
                        Beschreibung = beschreibung,
                        TimeStamp = now,
                        DefaultImage = false,
                        AutoVisible = true,
                        LastCheck = bild.Aenderung ?? dateTimeUnixtimestamp,
                        Size = bild.Dateigroesse,
                        Source = source,
                        Position = nr,
                        Hash = bild.Hash,
                        Breite = bild.Breite,
                        Hoehe = bild.Hoehe
                    };

                    // A failed URL lookup is logged, and the image is still added without a URL.
                    try
                    {
                        artikelBild.Url = UStorage.GetUrl(unicorn, bild.Hash);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex);
                    }

                    artikel.ArtikelBilder.Add(artikelBild);
                }
            }

            int numberOfImages = artikel.ArtikelBilder.Count;
            if (numberOfImages > 0)
            {
                // The whole list is sorted, including images that were already present: first by
                // Source enum order, then by Position. The first entry is then marked as the
                // default.
                artikel.ArtikelBilder.Sort((x, y) =>
                {
                    int result = x.Source.CompareTo(y.Source);
                    if (result != 0)
                    {
                        return result;
                    }

                    return x.Position.CompareTo(y.Position);
                });
                artikel.ArtikelBilder[0].DefaultImage = true;

                // sort mit source und nr
                for (int i = 0; i < numberOfImages; i++)
                {
                    // Sort becomes the 1-based position after sorting. For example, three images
                    // get 1, 2 and 3.
                    artikel.ArtikelBilder[i].Sort = i + 1;
                }
            }
        }
    }
}
