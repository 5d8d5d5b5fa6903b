/*
 * Maps rows of tEigenschaftWertSprache, which hold one name per pair of property-value key and
 * language key, onto indexed column slots, and adds two static helpers. GetName reads only the
 * name column, optionally narrowed to one language. InsertOrUpdateEigenschaftWert first resolves
 * the language through TSpracheUsed and reads the matching row without the cache. It then inserts
 * a new row, or, when allowed, updates the found row by its two key columns.
 */
using System;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Logging;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TEigenschaftWertSprache : WawiTable
    {
        /// <summary>
        /// The numeric values double as the slot indices used by the properties and by
        /// RegisterColumns, so inserting or reordering a member shifts every mapping.
        /// </summary>
        private enum Columns
        {
            EigenschaftWert = 0,
            Sprache,
            Name
        }
        
        public override string TableName => "tEigenschaftWertSprache";
        /// <summary>
        /// With no id column, a row is identified by the pair EigenschaftWert and Sprache, which is
        /// why the update below filters on both.
        /// </summary>
        public override bool HasId => false;
        
        public TEigenschaftWertSprache() : base(typeof(Columns)) { }
        
        public int EigenschaftWert
        {
            get => GetValue<int>(0);
            set => this[0] = value;
        }
        public int Sprache
        {
            get => GetValue<int>(1);
            set => this[1] = value;
        }
        public string Name
        {
            get => (string)this[2];
            set => this[2] = value;
        }
        
        protected override void RegisterColumns()
        {
            RegisterColumn(0, "kEigenschaftWert");
            RegisterColumn(1, "kSprache");
            RegisterColumn(2, "cName");
        }

        public static string GetName(DatabaseConnector wawi, long eigenschaftWertId,
            long? spracheId = null)
        {
            if (eigenschaftWertId <= 0) return null;

            var action = wawi
                .Select<TEigenschaftWertSprache>()
                .ExplicitColumns(Columns.Name)
                .Where(Columns.EigenschaftWert, eigenschaftWertId);

            // Without a language, the first matching row of any language supplies the name.
            if (spracheId != null) action.Where(Columns.Sprache, spracheId);

            return CachedExecuteFirst(wawi, action)
                ?.Name;
        }
        public static void InsertOrUpdateEigenschaftWert(DatabaseConnector wawi, int tEigenschaftWertId,
            Sprache sprache, string text, bool allowUpdate = false)
        {
            try
            {
                sprache = TSpracheUsed.GetByIso(wawi, sprache);

                // Read without the cache, so the insert-or-update decision rests on the current
                // table contents.
                var wertSprache = wawi
                    .Select<TEigenschaftWertSprache>()
                    .WithoutCache()
                    .Where(Columns.EigenschaftWert, tEigenschaftWertId)
                    .Where(Columns.Sprache, sprache.WawiId)
                    .ExecuteFirst();

                if (wertSprache != null)
                {
                    wertSprache.Name = text;

                    // When allowUpdate is false, an existing row is left unchanged in the database
                    // and the new Name stays only on the in-memory object.
                    if (allowUpdate)
                        wawi.Update(wertSprache)
                            .Where(Columns.EigenschaftWert, wertSprache.EigenschaftWert)
                            .Where(Columns.Sprache, wertSprache.Sprache)
                            .Execute();
                }
                else
                {
                    wertSprache = new TEigenschaftWertSprache
                    {
                        EigenschaftWert = tEigenschaftWertId,
                        Sprache = Convert.ToInt32(sprache.WawiId),
                        Name = text
                    };
                    wawi.Insert(wertSprache);
                }
            }
            catch (Exception e)
            {
                // Any failure, including one in the language lookup, is logged as a warning and
                // swallowed, so callers get no signal that nothing was written.
                Log.Warning(e);
            }
        }
    }
}
