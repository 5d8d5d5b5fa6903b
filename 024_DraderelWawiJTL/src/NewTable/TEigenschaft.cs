/*
 * Maps rows of tEigenschaft onto a typed object: each Columns member is an index into the row,
 * RegisterColumns binds that index to its database column, and the properties read and write
 * through it. The static methods query the table by property id or by article id, and filter on
 * cAktiv = "Y" where only active rows are wanted. Convert turns a row into the article model's
 * property type and takes its name from TEigenschaftSprache, not from the row's own cName.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// A variation property of an article (tEigenschaft). cTyp FREIFELD and PFLICHT-FREIFELD are
    /// free-text properties; every other type has values (tEigenschaftWert).
    /// </summary>
    [Serializable]
    public sealed class TEigenschaft : WawiTable
    {
        /// <summary>
        /// The member order gives the column indices used by the properties and by RegisterColumns.
        /// Waehlbar is registered but has no property here.
        /// </summary>
        public enum Columns
        {
            ID,
            Artikel,
            Waehlbar,
            Sort,
            Typ,
            Aktiv,
            Name
        }

        public TEigenschaft() : base(typeof(Columns))
        {
        }

        public override string TableName => "tEigenschaft";

        public int Artikel
        {
            get => GetValue<int>((int)Columns.Artikel);
            set => this[(int)Columns.Artikel] = value;
        }

        public int Sort
        {
            get => GetValue<int>((int)Columns.Sort);
            set => this[(int)Columns.Sort] = value;
        }

        public string Typ
        {
            get => (string)this[(int)Columns.Typ];
            set => this[(int)Columns.Typ] = value;
        }

        public bool Aktiv
        {
            // The static queries below do not use this property; they select active rows by
            // comparing cAktiv with "Y" directly.
            get => DecodeStringBool((int)Columns.Aktiv);
            set => EncodeStringBool((int)Columns.Aktiv, value);
        }

        /// <summary>
        /// Both checks ignore case, and a null Typ makes both false. PFLICHT-FREIFELD counts as
        /// free text too, so Typ "pflicht-freifeld" gives true here and in IstPflichtFreitext.
        /// </summary>
        public bool IstFreitext => "FREIFELD".Equals(Typ, StringComparison.OrdinalIgnoreCase) || IstPflichtFreitext;

        public bool IstPflichtFreitext => "PFLICHT-FREIFELD".Equals(Typ, StringComparison.OrdinalIgnoreCase);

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
            RegisterColumn((int)Columns.ID, "kEigenschaft");
            RegisterColumn((int)Columns.Artikel, "kArtikel");
            RegisterColumn((int)Columns.Waehlbar, "cWaehlbar");
            RegisterColumn((int)Columns.Sort, "nSort");
            RegisterColumn((int)Columns.Typ, "cTyp");
            RegisterColumn((int)Columns.Aktiv, "cAktiv");
            RegisterColumn((int)Columns.Name, "cName");
        }

        /// <summary>
        /// The property as the article model has it: a FreitextEigenschaft for free-text types,
        /// else a WertEigenschaft; named in the inventory's standard language.
        /// </summary>
        public EigenschaftBase Convert(DatabaseConnector wawi)
        {
            // Falls back to language id 1 when the inventory reports no standard language.
            var spracheId = TSpracheUsed.GetIdStandard(wawi) ?? 1;
            // If the standard language has no name, the name from the lowest language id is taken.
            // The result is null when the property has no language rows at all.
            var name = TEigenschaftSprache.GetNameByIds(wawi, Id, spracheId) ?? TEigenschaftSprache.GetFirstNameByEigenschaftId(wawi, Id);
            // Free-text types become a FreitextEigenschaft, with Pflicht taken from the mandatory
            // check. Any other Typ, including null, gives a WertEigenschaft.
            if (IstFreitext)
            {
                return new FreitextEigenschaft { WawiId = Id, Name = name, Pflicht = IstPflichtFreitext };
            }

            return new WertEigenschaft { WawiId = Id, Name = name };
        }

        #region static methods

        public static TEigenschaft GetById(DatabaseConnector wawi, long id, bool nurAktive = true)
        {
            var select = wawi.Select<TEigenschaft>().Where(Columns.ID, id);
            // With the default nurAktive = true, an inactive property is not found. Pass false to
            // read it anyway.
            if (nurAktive)
                select.Where(Columns.Aktiv, "Y");
            return select.ExecuteFirst();
        }

        public static bool Exists(DatabaseConnector wawi, long id)
        {
            // Unlike GetById, there is no cAktiv filter here, so this is also true for inactive
            // properties.
            return wawi.ExistsFunction<TEigenschaft>().Where(Columns.ID, id).Execute();
        }

        public static bool ExistsAnyByArtikelId(DatabaseConnector wawi, long artikelId)
        {
            // This counts active and inactive properties alike.
            return wawi.ExistsFunction<TEigenschaft>().Where(Columns.Artikel, artikelId).Execute();
        }

        public static long CountAktiveByArtikelId(DatabaseConnector wawi, long artikelId)
        {
            // Only active rows are counted, so an article whose properties are all inactive gets 0
            // here but true from ExistsAnyByArtikelId.
            return wawi.AggregateFunction<TEigenschaft>(0L).Count(Columns.ID).Where(Columns.Artikel, artikelId).Where(Columns.Aktiv, "Y").Execute();
        }

        /// <summary>
        /// The article's active properties in their sort order.
        /// </summary>
        public static List<TEigenschaft> GetAktiveByArtikelId(DatabaseConnector wawi, long artikelId)
        {
            // Ordered by nSort, the same key TEigenschaftwert uses to order a property's values.
            return wawi.Select<TEigenschaft>()
                .Where(Columns.Artikel, artikelId)
                .Where(Columns.Aktiv, "Y")
                .OrderBy(Columns.Sort)
                .Execute();
        }

        #endregion
    }
}
