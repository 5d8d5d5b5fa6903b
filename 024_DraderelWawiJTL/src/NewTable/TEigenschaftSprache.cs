/*
 * Maps rows of tEigenschaftSprache, which hold one name per property and language. It offers the
 * two lookups that TEigenschaft.Convert chains: first the name in a given language, then the name
 * in the lowest-numbered language as a fallback. Both fetch only the name column and give null
 * when no row matches.
 */
using System;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// Name of a variation property in one language (tEigenschaftSprache). Rows are keyed by
    /// property and language.
    /// </summary>
    [Serializable]
    public sealed class TEigenschaftSprache : WawiTable
    {
        /// <summary>
        /// The member order gives the column indices bound in RegisterColumns.
        /// </summary>
        public enum Columns
        {
            Eigenschaft,
            Sprache,
            Name
        }

        public TEigenschaftSprache() : base(typeof(Columns))
        {
        }

        public override string TableName => "tEigenschaftSprache";

        /// <summary>
        /// The table has no single id column; a row is identified by the pair kEigenschaft and
        /// kSprache.
        /// </summary>
        public override bool HasId => false;

        public int Eigenschaft
        {
            get => GetValue<int>((int)Columns.Eigenschaft);
            set => this[(int)Columns.Eigenschaft] = value;
        }

        public int Sprache
        {
            get => GetValue<int>((int)Columns.Sprache);
            set => this[(int)Columns.Sprache] = value;
        }

        public string Name
        {
            get => (string)this[(int)Columns.Name];
            set => this[(int)Columns.Name] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Eigenschaft, "kEigenschaft");
            RegisterColumn((int)Columns.Sprache, "kSprache");
            RegisterColumn((int)Columns.Name, "cName");
        }

        /// <summary>
        /// The property's name in the language; null when it has none there.
        /// </summary>
        public static string GetNameByIds(DatabaseConnector wawi, long eigenschaftId, long spracheId)
        {
            // Only cName is fetched, so the returned row's Eigenschaft and Sprache stay unfilled;
            // just its Name is read.
            return wawi.Select<TEigenschaftSprache>()
                .ExplicitColumns(Columns.Name)
                .Where(Columns.Eigenschaft, eigenschaftId)
                .Where(Columns.Sprache, spracheId)
                .ExecuteFirst()?.Name;
        }

        /// <summary>
        /// The property's name in whichever language comes first.
        /// </summary>
        public static string GetFirstNameByEigenschaftId(DatabaseConnector wawi, long eigenschaftId)
        {
            // "First" means the lowest kSprache, not the standard language. For example, names in
            // languages 3 and 1 give the one for language 1.
            return wawi.Select<TEigenschaftSprache>()
                .ExplicitColumns(Columns.Name)
                .Where(Columns.Eigenschaft, eigenschaftId)
                .OrderBy(Columns.Sprache)
                .ExecuteFirst()?.Name;
        }
    }
}
