/*
 * Maps pictures attached to a property value and turns them into ArtikelBild entries. AddImages
 * queries the pictures of one property value and skips those over a size limit. It builds one
 * image per remaining row, with a storage URL and the parsed change time, and appends each to the
 * value's ArtikelBilder list. GetEigenschaftWertById goes the other way, from a picture key to its
 * property value.
 */
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;
using System;

namespace Draderel.Wawi.JTL.Table {
    [System.Serializable]
    public sealed class TEigenschaftWertPict : WawiTable {
        public TEigenschaftWertPict() : base(typeof(Columns)) { }
        public override string TableName => "tEigenschaftWertPict";
        public int EigenschaftWert { get => GetValue<int>((int)Columns.EigenschaftWert); set => this[(int)Columns.EigenschaftWert] = value; }
        public string Path { get => (string)this[(int)Columns.Path]; set => this[(int)Columns.Path] = value; }
        public string Type { get => (string)this[(int)Columns.Type]; set => this[(int)Columns.Type] = value; }
        public int Size { get => GetValue<int>((int)Columns.Size); set => this[(int)Columns.Size] = value; }
        public string DelInet { get => (string)this[(int)Columns.DelInet]; set => this[(int)Columns.DelInet] = value; }
        public string Inet { get => (string)this[(int)Columns.Inet]; set => this[(int)Columns.Inet] = value; }
        public string Mod { get => (string)this[(int)Columns.Mod]; set => this[(int)Columns.Mod] = value; }


        protected override void RegisterColumns() {
            RegisterColumn((int)Columns.ID, "kEigenschaftWertPict");
            RegisterColumn((int)Columns.EigenschaftWert, "kEigenschaftWert");
            RegisterColumn((int)Columns.Path, "cPath");
            RegisterColumn((int)Columns.Type, "cType");
            RegisterColumn((int)Columns.Size, "size");
            RegisterColumn((int)Columns.DelInet, "cDelInet");
            RegisterColumn((int)Columns.Inet, "cInet");
            RegisterColumn((int)Columns.Mod, "dMod");
        }

        public static void AddImages(
            DatabaseConnector unicorn,
            DatabaseConnector wawi,
            EigenschaftBase eigenschaftBase,
            Eigenschaftswert eigenschaftswert
        ) {
            //da JTL Wawi das vom Wert abhängige Bild mit dem Name der Exportvariante exportiert, lesen wir manuell Bilder aus der Datenbank aus.

            var imgDate = DateTime.Now;
            // The extra SQL fragment is appended to the condition and filters on the pict column,
            // which is not among the registered columns. Datalength in bytes divided by 1024.0
            // squared must be at most 2.5, that is 2,621,440 bytes; a 3,000,000-byte picture gives
            // about 2.86 and is skipped. The decimal point keeps the division from being an
            // integer division.
            foreach (
                var pict in wawi.Select<TEigenschaftWertPict>()
                    .Where(Columns.EigenschaftWert, "=", eigenschaftswert.WawiId,
                       " AND (Datalength (pict) / (1024.0 * 1024.0)) <= 2.5")
                    .Execute()
            ) {    
                // Every image from one call shares the imgDate timestamp taken before the query.
                // LastCheck comes from the row's base TimeStamp, and the description joins the
                // property name and the value with a colon.
                ArtikelBild img = new ArtikelBild {
                    WawiId = pict.Id,
                    Beschreibung = string.Format("{0}: {1}", eigenschaftBase.Name, eigenschaftswert.Wert),
                    TimeStamp = imgDate,
                    AutoVisible = true,
                    LastCheck = pict.TimeStamp,
                    Size = pict.Size,
                    Source = ArtikelBildSource.Wawi,
                    FromEigenschaftWertPicT = true
                };

                // A failed URL lookup is only logged; the image is still added, with no Url set.
                try {
                    img.Url = Draderel.Common.Database.Unicorn.UStorage.GetUrl(unicorn, img.WawiId, img.Size);
                } catch (Exception e) {
                    Log.Warning(e);
                }

                try {
                    // A null or unparsable dMod, which is parsed with the current culture, leaves
                    // LastChange unset.
                    if (pict.Mod != null && DateTime.TryParse(pict.Mod, out DateTime modDate)) {
                        img.LastChange = modDate;
                    }
                } catch (Exception e) {
                    Log.Warning(e);
                }

                eigenschaftswert.ArtikelBilder.Add(img);
            }
        }

        /// <summary>
        /// The property value the picture belongs to; null when there is no such picture.
        /// </summary>
        public static long? GetEigenschaftWertById(DatabaseConnector wawi, long id) {
            // Only the kEigenschaftWert column is loaded, and its int value is widened to long.
            return wawi.Select<TEigenschaftWertPict>().ExplicitColumns(Columns.EigenschaftWert).Where(Columns.ID, id).ExecuteFirst()?.EigenschaftWert;
        }

        public enum Columns {
            ID,
            EigenschaftWert,
            Path,
            Type,
            Size,
            DelInet,
            Inet,
            Mod
        }
    }
}
