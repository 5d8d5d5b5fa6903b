using System;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Enums;
using Draderel.Common.Logging;

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// Die Bilder eines Artikels ohne die Bilddaten (tArtikelBild), für Listenabfragen. Die
    /// Bilddaten selbst liest <see cref="TArtikelBildContent"/> einzeln.
    /// </summary>
    [Serializable]
    public sealed class TArtikelBild : WawiTable
    {
        public enum Columns
        {
            ID,
            Artikel,
            Path,
            Size,
            Nr,
            Mod,
            MainArtikelBild
        }

        public TArtikelBild() : base(typeof(Columns))
        {
        }

        public override string TableName => "tArtikelBild";

        public int Artikel
        {
            get => GetValue<int>((int)Columns.Artikel);
            set => this[(int)Columns.Artikel] = value;
        }

        public string Path
        {
            get => (string)this[(int)Columns.Path];
            set => this[(int)Columns.Path] = value;
        }

        public int Size
        {
            get => GetValue<int>((int)Columns.Size);
            set => this[(int)Columns.Size] = value;
        }

        public byte Nr
        {
            get => GetValue<byte>((int)Columns.Nr);
            set => this[(int)Columns.Nr] = value;
        }

        /// <summary>
        /// dMod is mapped as a string, as in TArtikelBildFull.
        /// </summary>
        public string Mod
        {
            get => (string)this[(int)Columns.Mod];
            set => this[(int)Columns.Mod] = value;
        }

        public int MainArtikelBild
        {
            get => GetValue<int>((int)Columns.MainArtikelBild);
            set => this[(int)Columns.MainArtikelBild] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kArtikelBild");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Path, "cPath");
            RegisterColumn((int)Columns.Size, "nSize");
            RegisterColumn((int)Columns.Nr, "nNr");
            RegisterColumn((int)Columns.Mod, "dMod");
            RegisterColumn((int)Columns.MainArtikelBild, "kMainArtikelBild");
        }

        /// <summary>
        /// Number of the article's images with this id.
        /// </summary>
        public static long GetCountByArtikelId(DatabaseConnector wawi, long artikelId, long artikelBildId)
        {
            return wawi.AggregateFunction<TArtikelBild>(0L)
                .Count(Columns.ID)
                .Where(Columns.Artikel, artikelId)
                .Where(Columns.ID, artikelBildId)
                .Execute();
        }

        /// <summary>
        /// Number of the article's images with this id that refer to this main image (0: images
        /// of their own).
        /// </summary>
        public static long GetCountByArtikelId(DatabaseConnector wawi, long artikelId, long mainArtikelBildId, long artikelBildId)
        {
            return wawi.AggregateFunction<TArtikelBild>(0L)
                .Count(Columns.ID)
                .Where(Columns.Artikel, artikelId)
                .Where(Columns.MainArtikelBild, mainArtikelBildId)
                .Where(Columns.ID, artikelBildId)
                .Execute();
        }

        /// <summary>
        /// Adds the article's first images in their order (nNr), at most its MaxArtikelBilderCount, to
        /// the article, without the image data. A failing URL lookup only logs; the image is still added.
        /// </summary>
        public static void AddImages(DatabaseConnector unicorn, DatabaseConnector wawi, Artikel artikel)
        {
            if (artikel.WawiId <= 0)
                return;

            var imgDate = DateTime.Now;
            foreach (var bild in wawi.Select<TArtikelBild>().Top(artikel.MaxArtikelBilderCount).Where(Columns.Artikel, artikel.WawiId).OrderBy(Columns.Nr).Execute())
            {
                var img = new ArtikelBild
                {
                    WawiId = bild.Id,
                    ArtikelWawiId = artikel.WawiId,
                    TimeStamp = imgDate,
                    AutoVisible = true,
                    Size = bild.Size,
                    Hash = bild.Path,
                    Position = bild.Nr,
                    Source = ArtikelBildSource.Wawi
                };

                try
                {
                    img.Url = Draderel.Common.Database.Unicorn.UStorage.GetUrl(unicorn, img.WawiId, img.Size);
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }

                if (bild.Mod != null && DateTime.TryParse(bild.Mod, out DateTime modDate))
                    img.LastChange = modDate;

                artikel.ArtikelBilder.Add(img);
            }
        }
    }
}
