/*
 * Maps rows of the tArtikelbildPlattform table to typed properties and provides helpers for
 * product images: finding the picture id behind a row, ordering an article's image list, and
 * loading image bytes into an ArtikelBild. LoadImageData turns a row id into a picture id through
 * GetBildIdById, then fetches the bytes from TBildContent and re-encodes non-JPEG pictures when
 * transparency removal is requested. SortImages changes DefaultImage and Sort on the same
 * ArtikelBild objects it receives, so callers also see those changes on their input items.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TArtikelBildContent : WawiTable
    {
        public TArtikelBildContent()
            : base(typeof (Columns))
        {}

        public override string TableName => "tArtikelbildPlattform";

        /// <summary>
        /// The enum ordinals are the column indexes used by the base indexer and GetValue, and
        /// RegisterColumns binds each one to a database column name, so the two must stay in step.
        /// </summary>
        private enum Columns
        {
            Id,
            Bild,
            Artikel,
            Plattform,
            Shop,
            Nr,
            Inet
        }

        public int Bild
        {
            get => GetValue<int>((int)Columns.Bild);

            set => this[(int)Columns.Bild] = value;
        }

        public int Artikel
        {
            get => GetValue<int>((int)Columns.Artikel);

            set => this[(int)Columns.Artikel] = value;
        }

        public int Plattform
        {
            get => GetValue<int>((int)Columns.Plattform);

            set => this[(int)Columns.Plattform] = value;
        }

        public int Shop
        {
            get => GetValue<int>((int)Columns.Shop);

            set => this[(int)Columns.Shop] = value;
        }

        public int Nr
        {
            get => GetValue<int>((int)Columns.Nr);

            set => this[(int)Columns.Nr] = value;
        }

        public byte Inet
        {
            get => GetValue<byte>((int)Columns.Inet);

            set => this[(int)Columns.Inet] = value;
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
        }

        /// <summary>
        /// Reads only the Bild column of the row whose primary key equals id, through the cached
        /// query path, and returns null when no row matches.
        /// </summary>
        public static int? GetBildIdById(DatabaseConnector wawi, long id)
        {
            SelectAction<TArtikelBildContent> select = wawi.Select<TArtikelBildContent>().ExplicitColumns(Columns.Bild).Where(Columns.Id, id, false);

            TArtikelBildContent result = CachedExecuteFirst<TArtikelBildContent>(wawi, select);

            return result?.Bild;
        }

        /// <summary>
        /// Returns the input unchanged when it is null or has fewer than two items. Otherwise it
        /// builds a parent group and a variation group, keeps only images with a positive WawiId
        /// that JtlConnector.HasImage confirms, and orders each group with the default image first,
        /// then by Sort.
        /// </summary>
        public static List<ArtikelBild> SortImages(DatabaseConnector wawi, UShop shop, ShopSettings shopSettings, List<ArtikelBild> bilderUnsorted, Artikel artikel)
        {
            if (bilderUnsorted == null || bilderUnsorted.Count < 2)
            {
                return bilderUnsorted;
            }

            // With a known parent article, parent images are those whose ArtikelWawiId equals the
            // parent's id. Without one, any image whose Source is Wawi counts as a parent image.
            long parentWawiId = 0;
            if (artikel.Parent != null && artikel.Parent.WawiId > 0)
            {
                parentWawiId = artikel.Parent.WawiId;
            }

            // These queries are deferred, so HasImage runs only when the Union below enumerates
            // them.
            IOrderedEnumerable<ArtikelBild> bilderMutter = bilderUnsorted.Where(b =>
                    (b.WawiId > 0)
                    && ((parentWawiId > 0)
                        ? (b.ArtikelWawiId == parentWawiId)
                        : (b.Source == ArtikelBildSource.Wawi))
                    && JtlConnector.HasImage(wawi, shop, artikel, b))
                .OrderByDescending(b => b.DefaultImage)
                .ThenBy(b => b.Sort);

            IOrderedEnumerable<ArtikelBild> bilderKind = bilderUnsorted.Where(b =>
                    (b.WawiId > 0)
                    && ((b.Source == ArtikelBildSource.WawiVariationKind)
                        || (b.Source == ArtikelBildSource.WawiVariationsVater))
                    && JtlConnector.HasImage(wawi, shop, artikel, b))
                .OrderByDescending(b => b.DefaultImage)
                .ThenBy(b => b.Sort);

            List<ArtikelBild> result;
            // The shop setting decides which group comes first. Any other setting value throws.
            switch (shopSettings.VarkombiBildReihenfolge)
            {
                case ShopSettings.VarkombiBildReihenfolgeEnum.VaterKindVater:
                    result = bilderMutter.Union(bilderKind).ToList();
                    break;
                case ShopSettings.VarkombiBildReihenfolgeEnum.KindVaterKind:
                    result = bilderKind.Union(bilderMutter).ToList();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // If the filters removed every image, the unsorted input is used instead, so the
            // renumbering below still runs and the article keeps its images.
            if (result.Count == 0)
            {
                result.AddRange(bilderUnsorted);
            }

            // sortierung wieder herstellen
            result = result.DistinctBy(x => x.WawiId).ToList();
            // Renumbering follows deduplication by WawiId. For three images, the first gets
            // DefaultImage true and Sort 1, and the others get Sort 2 and 3.
            for (int i = 0; i < result.Count; i++)
            {
                result[i].DefaultImage = (i == 0);
                result[i].Sort = i + 1;
            }

            return result;
        }

        /// <summary>
        /// Below JtlConnector.MinVersion, the work goes to Table.TArtikelBildContent. Otherwise
        /// nothing is loaded when marketplace upload is on and a URL exists, when bytes are already
        /// present, or when WawiId is not positive.
        /// </summary>
        public static void LoadImageData(DatabaseConnector wawi, UShop shop, ArtikelBild artikelBild, long artikelWawiId, bool marketplaceUseImageUpload = false, bool removeTransparency = true)
        {
            if (TVersion.GetVersion(wawi, shop) < JtlConnector.MinVersion)
            {
                Table.TArtikelBildContent.LoadImageData(wawi, artikelBild, marketplaceUseImageUpload, removeTransparency);
                return;
            }

            if (marketplaceUseImageUpload && artikelBild.Url.HasContent(false))
            {
                return;
            }

            if ((artikelBild.Image != null) && (artikelBild.Image.Length > 0))
            {
                return;
            }

            if (artikelBild.WawiId <= 0)
            {
                return;
            }

            // The picture id is looked up before the ShopId update, so that update still runs when
            // no picture row is found.
            int? bildId = GetBildIdById(wawi, artikelBild.WawiId);

            // A ShopId carrying the "ArtikelBild-" prefix is replaced by the shop article id
            // stored in the Unicorn database for this article and image, when such a record
            // exists.
            if (artikelBild.ShopId.StartsWith("ArtikelBild-") && artikelWawiId > 0)
            {
                DatabaseConnector.DoWithUnicorn(delegate (DatabaseConnector unicorn) {
                    UArtikel artikel = UArtikel.GetByWawiId(unicorn, shop.Id, artikelWawiId, artikelBild.WawiId, "ArtikelBild");
                    if (artikel != null)
                    {
                        artikelBild.ShopId = artikel.ShopArtId;
                    }
                });
            }

            if (!bildId.HasValue)
            {
                return;
            }

            byte[] imageData = TBildContent.GetBildById(wawi, bildId.Value);

            if ((imageData == null) || (imageData.Length == 0))
            {
                return;
            }

            // Pictures whose Hash ends in .jpg or .jpeg keep their bytes. Others are decoded,
            // flattened and re-encoded as JPEG. An InvalidOperationException leaves Image unset,
            // and the finally block disposes the decoded image in every case.
            if (removeTransparency)
            {
                if (artikelBild.Hash.EndsWith(".jpg") || artikelBild.Hash.EndsWith(".jpeg"))
                {
                    artikelBild.Image = imageData;
                    return;
                }

                Image image = null;
                try
                {
                    image = imageData.TryToImage(true);
                    image = image.RemoveTransparencyAndChangeToJpeg(true);
                    artikelBild.Image = ImageUtils.ImageToByteArray(image);
                }
                catch (InvalidOperationException)
                {
                    return;
                }
                finally
                {
                    image?.Dispose();
                }
            }
            else
            {
                artikelBild.Image = imageData;
            }
        }
    }
}
