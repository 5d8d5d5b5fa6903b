/*
 * Maps rows of tEigenschaftWert, the selectable values of a property, onto a typed object whose
 * Columns indices RegisterColumns binds to database columns. Convert builds the article model's
 * Eigenschaftswert from a row. It resolves a language id, looks up the name through
 * TEigenschaftWertSprache, and copies the surcharge, article number, stock, barcode and active
 * flag. ConvertWithImage runs Convert and then has TEigenschaftWertPict attach images, which needs
 * the unicorn connector as well as the wawi one. The static methods fetch one value by id or all
 * active values of a property.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// A value of a variation property (tEigenschaftWert) with its surcharge, article number,
    /// barcode and stock.
    /// </summary>
    [Serializable]
    public sealed class TEigenschaftwert : WawiTable
    {
        /// <summary>
        /// The member order gives the column indices used by the properties and by RegisterColumns.
        /// </summary>
        public enum Columns
        {
            ID,
            Eigenschaft,
            Aufpreis,
            ArtNr,
            Sort,
            Lagerbestand,
            Barcode,
            Aktiv,
            Name
        }

        public TEigenschaftwert() : base(typeof(Columns))
        {
        }

        public override string TableName => "tEigenschaftWert";

        public int Eigenschaft
        {
            get => GetValue<int>((int)Columns.Eigenschaft);
            set => this[(int)Columns.Eigenschaft] = value;
        }

        public decimal Aufpreis
        {
            get => GetValue<decimal>((int)Columns.Aufpreis);
            set => this[(int)Columns.Aufpreis] = value;
        }

        public string ArtNr
        {
            get => (string)this[(int)Columns.ArtNr];
            set => this[(int)Columns.ArtNr] = value;
        }

        public int Sort
        {
            get => GetValue<int>((int)Columns.Sort);
            set => this[(int)Columns.Sort] = value;
        }

        public decimal Lagerbestand
        {
            get => GetValue<decimal>((int)Columns.Lagerbestand);
            set => this[(int)Columns.Lagerbestand] = value;
        }

        public string Barcode
        {
            get => (string)this[(int)Columns.Barcode];
            set => this[(int)Columns.Barcode] = value;
        }

        public bool Aktiv
        {
            get => DecodeStringBool((int)Columns.Aktiv);
            set => EncodeStringBool((int)Columns.Aktiv, value);
        }

        /// <summary>
        /// The name in the row itself, as older inventories keep it; newer ones keep it in the
        /// language table, and then it is null.
        /// </summary>
        public string Name
        {
            get => (string)this[(int)Columns.Name];
            set => this[(int)Columns.Name] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kEigenschaftWert");
            RegisterColumn((int)Columns.Eigenschaft, "kEigenschaft");
            RegisterColumn((int)Columns.Aufpreis, "fAufpreis");
            RegisterColumn((int)Columns.ArtNr, "cArtNr");
            RegisterColumn((int)Columns.Sort, "nSort");
            RegisterColumn((int)Columns.Lagerbestand, "fLagerbestand");
            RegisterColumn((int)Columns.Barcode, "cBarcode");
            RegisterColumn((int)Columns.Aktiv, "cAktiv");
            RegisterColumn((int)Columns.Name, "cName");
        }

        /// <summary>
        /// The value as Convert gives it, with the value's images.
        /// </summary>
        public Eigenschaftswert ConvertWithImage(DatabaseConnector unicorn, DatabaseConnector wawi, UShop shop, EigenschaftBase eigenschaftBase, Sprache sprache = null)
        {
            // Images are added only after the name and fields are set, onto the same object that
            // is returned.
            var wert = Convert(wawi, sprache);
            TEigenschaftWertPict.AddImages(unicorn, wawi, eigenschaftBase, wert);
            return wert;
        }

        /// <summary>
        /// The value without images, named in the given language (the standard language when none
        /// is given, then any); the name is null when the language has none.
        /// </summary>
        public Eigenschaftswert Convert(DatabaseConnector wawi, Sprache sprache = null)
        {
            // A requested language is resolved by its ISO code and yields null when the inventory
            // does not use it. Without a requested language, the standard language id is used.
            long? spracheId = sprache != null ? TSpracheUsed.GetIdByIso(wawi, sprache.Iso) : TSpracheUsed.GetIdStandard(wawi);
            // The lookup without a language runs only when no language was requested. Example:
            // with sprache null and no name in the standard language, the name from the overload
            // without a language is used. Example: with a sprache whose ISO is unknown, spracheId
            // is null and the name stays null.
            var name = (spracheId == null ? null : TEigenschaftWertSprache.GetName(wawi, Id, spracheId)) ?? (sprache == null ? TEigenschaftWertSprache.GetName(wawi, Id) : null);
            // Barcode is passed on as Ean, and Sprache stays null when no language was requested.
            return new Eigenschaftswert(Id, name)
            {
                Aktiv = Aktiv,
                Aufpreis = Aufpreis,
                ArtNr = ArtNr,
                Lagerbestand = Lagerbestand,
                Ean = Barcode,
                Sprache = sprache
            };
        }

        #region static methods

        public static TEigenschaftwert GetById(DatabaseConnector wawi, long id)
        {
            // There is no cAktiv filter here, unlike GetAktiveByEigenschaftId, so inactive values
            // are returned as well.
            return wawi.Select<TEigenschaftwert>().Where(Columns.ID, id).ExecuteFirst();
        }

        public static bool Exists(DatabaseConnector wawi, long id)
        {
            // This is also true for inactive values.
            return wawi.ExistsFunction<TEigenschaftwert>().Where(Columns.ID, id).Execute();
        }

        /// <summary>
        /// The property's active values in their sort order.
        /// </summary>
        public static List<TEigenschaftwert> GetAktiveByEigenschaftId(DatabaseConnector wawi, long eigenschaftId)
        {
            // Filters on cAktiv = "Y" and orders by nSort, in the same way
            // TEigenschaft.GetAktiveByArtikelId treats properties.
            return wawi.Select<TEigenschaftwert>()
                .Where(Columns.Eigenschaft, eigenschaftId)
                .Where(Columns.Aktiv, "Y")
                .OrderBy(Columns.Sort)
                .Execute();
        }

        #endregion
    }
}
