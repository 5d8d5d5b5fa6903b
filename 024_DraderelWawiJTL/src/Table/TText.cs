/*
 * Maps rows of the tText table to typed properties and picks one text row's id for orders. Each
 * property reads and writes a slot of the base row by its Columns index, and RegisterColumns binds
 * those same indexes to the table's column names, so the enum, the properties and the
 * registrations must stay in step. GetAuftragText runs a fixed chain of queries and remembers the
 * id it finds per connection in a static dictionary that every caller shares.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public sealed class TText : WawiTable
    {
        /// <summary>
        /// Enum values are the slot indexes used by both the properties and RegisterColumns; no
        /// property in this class exposes slot 0, which the lookup below reads back through Id.
        /// </summary>
        public enum Columns
        {
            ID = 0,
            Name = 1,
            Text = 2,
            FontSize = 3,
            FontName = 4,
            Type = 5,
            Aktiv = 6
        }

        #region Properties

        public override string TableName
        {
            get { return "tText"; }
        }

        public string Name
        {
            get { return this[(int)Columns.Name] as string; }
            set { this[(int)Columns.Name] = value; }
        }

        public string Text
        {
            get { return this[(int)Columns.Text] as string; }
            set { this[(int)Columns.Text] = value; }
        }

        public byte FontSize
        {
            get { return GetValue<byte>((int)Columns.FontSize); }
            set { this[(int)Columns.FontSize] = value; }
        }

        public string FontName
        {
            get { return this[(int)Columns.FontName] as string; }
            set { this[(int)Columns.FontName] = value; }
        }

        public string Type
        {
            get { return this[(int)Columns.Type] as string; }
            set { this[(int)Columns.Type] = value; }
        }
        
        /// <summary>
        /// Holds a string flag; the lookups below compare it with "Y" and "N".
        /// </summary>
        public string Aktiv
        {
            get { return this[(int)Columns.Aktiv] as string; }
            set { this[(int)Columns.Aktiv] = value; }
        }

        #endregion

        #region ctor

        public TText()
            : base(typeof(Columns))
        {
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kText");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Text, "cText");
            RegisterColumn((int)Columns.FontSize, "nFontSize");
            RegisterColumn((int)Columns.FontName, "cFontName");
            RegisterColumn((int)Columns.Type, "cType");
            RegisterColumn((int)Columns.Aktiv, "cAktiv");
        }

        #endregion Constructors

        /// <summary>
        /// Keyed by the connector's string form, and only ids above zero are stored, so a call with
        /// an empty key never reads or writes the cache.
        /// </summary>
        private static Dictionary<string, long> _cache = new Dictionary<string, long>();

        public static long GetAuftragText(DatabaseConnector wawi)
        {
            try
            {
                // Concatenating with "" turns a null connector into an empty key instead of
                // throwing here; the null connector then fails in the query and ends in the catch
                // below.
                string key = "" + wawi;

                if (key.HasContent() && _cache.ContainsKey(key))
                {
                    long _cachedId = _cache[key];
                    if (_cachedId > 0)
                        return _cachedId;
                }

                long id = 1; // Wenn die Gürnde zurückgehen kann es sonst erhebliche Verarbeitungsstörungen geben

                // Eight queries are tried in order and the first row found wins: name "Bestellung
                // standard", then Type "B", Type " " and Type "A", each with Aktiv "Y" before "N".
                // Each ?? runs the next query only when the previous one returned null.
                TText result = wawi.Select<TText>().Where(Columns.Name, "Bestellung standard")
                                                   .Where(Columns.Aktiv, "Y")
                                                   .ExecuteFirst() ??
                               wawi.Select<TText>().Where(Columns.Name, "Bestellung standard")
                                                   .Where(Columns.Aktiv, "N")
                                                   .ExecuteFirst() ??
                               wawi.Select<TText>().Where(Columns.Type, "B")
                                                   .Where(Columns.Aktiv, "Y")
                                                   .ExecuteFirst() ??
                               wawi.Select<TText>().Where(Columns.Type, "B")
                                                   .Where(Columns.Aktiv, "N")
                                                   .ExecuteFirst() ??
                               wawi.Select<TText>().Where(Columns.Type, " ")
                                                   .Where(Columns.Aktiv, "Y")
                                                   .ExecuteFirst() ??
                               wawi.Select<TText>().Where(Columns.Type, " ")
                                                   .Where(Columns.Aktiv, "N")
                                                   .ExecuteFirst() ??
                               wawi.Select<TText>().Where(Columns.Type, "A")
                                                   .Where(Columns.Aktiv, "Y")
                                                   .ExecuteFirst() ??
                               wawi.Select<TText>().Where(Columns.Type, "A")
                                                   .Where(Columns.Aktiv, "N")
                                                   .ExecuteFirst();

                if (result != null)
                    id = result.Id;

                // Because id starts at 1, a run that finds no row still caches 1, so later calls
                // with the same key return 1 without querying again; nothing in this class removes
                // entries.
                if (key.HasContent() && id > 0)
                    _cache[key] = id;

                return id;
            }
            catch (Exception)
            {
                // Any failure yields the same default 1, and that value is not cached.
                return 1;
            }
        }
    }
}
