/*
 * Maps rows of the return-position view RM.lvRetourePosition onto read-only properties, loads all
 * positions of one return, and turns a position into a shared Artikel object. ToArtikel combines
 * the row's own article data with barcode and manufacturer number from VStandardArtikel. When the
 * position names a parent article, it attaches that parent too. Lookup failures are logged instead
 * of thrown: a failing parent lookup leaves a bare parent holding just its id, and any other
 * failure makes the method return null.
 */
using System;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Logging;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public class VLvRetourePosition : WawiTable

    {
        public override string TableName => "RM.lvRetourePosition";

        public VLvRetourePosition() : base(typeof(Columns))
        {
        }

        /// <summary>
        /// Ordinals follow the order listed here, and each member is bound to its view column by
        /// name in RegisterColumns.
        /// </summary>
        private enum Columns
        {
            ArtNr,
            VaterArtikel,
            Name,
            LieferscheinNr,
            TageSeitVersand,
            Anzahl,
            Versendet,
            Artikel,
            Retoure,
            RetourePos,
            LieferscheinPos,
            GrundKommentar,
            ZustandKommentar,
            Gutgeschrieben,
            AnzahlLieferschein,
            ZustandString,
            Zustand,
            Grund,
            Status,
            ReturnItemId,
            LagerAktiv,
            Ungebucht
        }

        /// <summary>
        /// The properties have getters only; nothing in this class writes a row.
        /// </summary>
        public string ArtNr => GetValue<string>((int)Columns.ArtNr);
        public long VaterArtikel => GetValue<long>((int)Columns.VaterArtikel);
        public string Name => GetValue<string>((int)Columns.Name);
        public string LieferscheinNr => GetValue<string>((int)Columns.LieferscheinNr);
        public long TageSeitVersand => GetValue<long>((int)Columns.TageSeitVersand);
        public decimal Anzahl => GetValue<decimal>((int)Columns.Anzahl);
        /// <summary>
        /// Versendet uses GetValueOrNull, which gives null where the view holds no date instead of
        /// a default DateTime.
        /// </summary>
        public DateTime? Versendet => GetValueOrNull<DateTime>((int)Columns.Versendet);
        public long Artikel => GetValue<long>((int)Columns.Artikel);
        public long Retoure => GetValue<long>((int)Columns.Retoure);
        public long RetourePos => GetValue<long>((int)Columns.RetourePos);
        public long LieferscheinPos => GetValue<long>((int)Columns.LieferscheinPos);
        public string GrundKommentar => GetValue<string>((int)Columns.GrundKommentar);
        public string ZustandKommentar => GetValue<string>((int)Columns.ZustandKommentar);
        public long Zustand => GetValue<long>((int)Columns.Zustand);
        /// <summary>
        /// Gutgeschrieben and Ungebucht are turned from integer columns into bool by the base
        /// class's DecodeIntBool.
        /// </summary>
        public bool Gutgeschrieben => DecodeIntBool((int)Columns.Gutgeschrieben);
        public decimal AnzahlLieferschein => GetValue<decimal>((int)Columns.AnzahlLieferschein);
        public string ZustandString => GetValue<string>((int)Columns.ZustandString);
        public string Grund => GetValue<string>((int)Columns.Grund);
        public string Status => GetValue<string>((int)Columns.Status);
        public string ReturnItemId => GetValue<string>((int)Columns.ReturnItemId);
        public string LagerAktiv => GetValue<string>((int)Columns.LagerAktiv);
        public bool Ungebucht => DecodeIntBool((int)Columns.Ungebucht);

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ArtNr, "cArtNr");
            RegisterColumn((int)Columns.VaterArtikel, "kVaterArtikel");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.LieferscheinNr, "cLieferscheinNr");
            RegisterColumn((int)Columns.TageSeitVersand, "TageSeitVersand");
            RegisterColumn((int)Columns.Anzahl, "fAnzahl");
            RegisterColumn((int)Columns.Versendet, "dVersendet");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Retoure, "kRMRetoure");
            RegisterColumn((int)Columns.RetourePos, "kRMRetourePos");
            RegisterColumn((int)Columns.LieferscheinPos, "kLieferscheinPos");
            RegisterColumn((int)Columns.GrundKommentar, "cGrundKommentar");
            RegisterColumn((int)Columns.ZustandKommentar, "cZustandKommentar");
            RegisterColumn((int)Columns.Zustand, "kZustand");
            RegisterColumn((int)Columns.Gutgeschrieben, "nGutgeschrieben");
            RegisterColumn((int)Columns.AnzahlLieferschein, "fAnzahlLieferschein");
            RegisterColumn((int)Columns.ZustandString, "ZustandString");
            RegisterColumn((int)Columns.Grund, "Grund");
            RegisterColumn((int)Columns.Status, "Status");
            RegisterColumn((int)Columns.ReturnItemId, "cReturnItemId");
            RegisterColumn((int)Columns.LagerAktiv, "cLagerAktiv");
            RegisterColumn((int)Columns.Ungebucht, "Ungebucht");
        }

        /// <summary>
        /// Filters on kRMRetoure, so all positions of that return come back.
        /// </summary>
        public static List<VLvRetourePosition> GetByRetoureId(DatabaseConnector wawi, long retoureId)
        {
            return wawi.Select<VLvRetourePosition>()
                .Where(Columns.Retoure, retoureId)
                .Execute();
        }

        /// <summary>
        /// Ean is taken from Barcode and Mpn from HAN only when the article lookup finds a row;
        /// otherwise both stay unset.
        /// </summary>
        public Draderel.Common.Artikel ToArtikel(DatabaseConnector wawi)
        {
            try
            {
                var result = new Draderel.Common.Artikel
                {
                    WawiId = Artikel,
                    ArtikelNummer = ArtNr,
                    Name = Name
                };
                var articleInfo = VStandardArtikel.GetFromWawiIdSingle(wawi, Artikel);
                if (articleInfo != null)
                {
                    result.Ean = articleInfo.Barcode;
                    result.Mpn = articleInfo.HAN;
                }
                // A VaterArtikel of zero or less means no parent lookup is made, and Parent stays
                // unset.
                if (VaterArtikel > 0)
                {
                    try
                    {
                        // Reuses articleInfo for the parent. If this lookup returns null, Parent
                        // stays unset, unlike in the exception path below.
                        articleInfo = VStandardArtikel.GetFromWawiIdSingle(wawi, VaterArtikel);
                        if (articleInfo != null)
                        {
                            result.Parent = articleInfo.ToArtikel(true);
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                        // The fallback parent carries only the WawiId; all its other fields keep
                        // their defaults.
                        result.Parent = new Draderel.Common.Artikel {WawiId = VaterArtikel};
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                // Any failure outside the parent lookup, including one in the first
                // VStandardArtikel call, ends in null after being logged.
                Log.Warning(e);
            }
            return null;
        }
    }
}
