/*
 * Models rows of tLaufendeNummern: for each name and company, a counter nNummer with a prefix and
 * suffix. GetByNameFirmaOr0 looks up the company's row and falls back to company 0. The Prefix and
 * Suffix getters pass the stored templates through FillVariables, which swaps date placeholders
 * for parts of the current date. AllowCaching is false and lookups use plain ExecuteFirst.
 */
using Draderel.Common.Database;
using System;
using System.Linq;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TLaufendeNummern : WawiTable
    {
        public TLaufendeNummern() : base(typeof(Columns))
        {
        }

        /// <summary>
        /// Opts this table out of caching via AllowCaching, unlike lookups elsewhere that go
        /// through CachedExecuteFirst.
        /// </summary>
        public override bool AllowCaching
        {
            get { return false; }
        }

        public override string TableName
        {
            get { return "tLaufendeNummern"; }
        }

        /// <summary>
        /// AutoIncrement is reported true for this table, whose key slot ID is bound to
        /// kLaufendeNummer.
        /// </summary>
        public override bool AutoIncrement
        {
            get { return true; }
        }

        private enum Columns
        {
            ID,
            Name,
            Nummer,
            Prefix,
            Suffix,
            Firma,
            Table,
            Column,
            Anzeigename,
            TypeColumn,
            TypeValue,
        }

        public string Name
        {
            get { return (string)this[(int)Columns.Name]; }
            set { this[(int)Columns.Name] = value; }
        }

        public int Nummer
        {
            get { return GetValue<int>((int)Columns.Nummer); }
            set { this[(int)Columns.Nummer] = value; }
        }

        /// <summary>
        /// Reading expands placeholders afresh on each access, so the value read can differ from
        /// the value set. A null or empty stored prefix reads back as an empty string. Writing
        /// stores the raw template; Suffix works the same way.
        /// </summary>
        public string Prefix
        {
            get { return FillVariables((string)this[(int)Columns.Prefix]); }
            set { this[(int)Columns.Prefix] = value; }
        }

        public string Suffix
        {
            get { return FillVariables((string)this[(int)Columns.Suffix]); }
            set { this[(int)Columns.Suffix] = value; }
        }

        public int Firma
        {
            get { return GetValue<int>((int)Columns.Firma); }
            set { this[(int)Columns.Firma] = value; }
        }

        public string Table
        {
            get { return (string)this[(int)Columns.Table]; }
            set { this[(int)Columns.Table] = value; }
        }

        public string Column
        {
            get { return (string)this[(int)Columns.Column]; }
            set { this[(int)Columns.Column] = value; }
        }

        public string Anzeigename
        {
            get { return (string)this[(int)Columns.Anzeigename]; }
            set { this[(int)Columns.Anzeigename] = value; }
        }

        public string TypeColumn
        {
            get { return (string)this[(int)Columns.TypeColumn]; }
            set { this[(int)Columns.TypeColumn] = value; }
        }

        public string TypeValue
        {
            get { return (string)this[(int)Columns.TypeValue]; }
            set { this[(int)Columns.TypeValue] = value; }
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kLaufendeNummer");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Nummer, "nNummer");
            RegisterColumn((int)Columns.Prefix, "cPrefix");
            RegisterColumn((int)Columns.Suffix, "cSuffix");
            RegisterColumn((int)Columns.Firma, "kFirma");
            RegisterColumn((int)Columns.Table, "cTable");
            RegisterColumn((int)Columns.Column, "cColumn");
            RegisterColumn((int)Columns.Anzeigename, "cAnzeigename");
            RegisterColumn((int)Columns.TypeColumn, "cTypeColumn");
            RegisterColumn((int)Columns.TypeValue, "cTypeValue");
        }

        /// <summary>
        /// Exact match on kFirma and cName. Returns null when no row exists.
        /// </summary>
        private static TLaufendeNummern GetByFirma(DatabaseConnector wawi, String sName, long firmaId)
        {
            return wawi.Select<TLaufendeNummern>().Where(Columns.Firma, firmaId, false).Where(Columns.Name, sName, false).ExecuteFirst();
        }

        /// <summary>
        /// For example, if firmaId 3 has no row named sName, the row of company 0 is returned. If
        /// that row is missing too, the result is null.
        /// </summary>
        public static TLaufendeNummern GetByNameFirmaOr0(DatabaseConnector wawi, String sName, long firmaId)
        {
            return GetByFirma(wawi, sName, firmaId) ?? GetByFirma(wawi, sName, 0);
        }

        /// <summary>
        /// Handles the upper- and lower-case form of each placeholder and leaves all other text
        /// alone. Each replacement reads DateTime.Now on its own. For example,
        /// "NR-&lt;m&gt;/&lt;K&gt;" in month 2 and week 7 becomes "NR-02/07".
        /// </summary>
        public static String FillVariables(String input)
        {
            if (string.IsNullOrEmpty(input))
            {
                return string.Empty;
            }

            // Vollständige Jahreszahl (2010)
            if (input.Contains("<J>") || input.Contains("<j>"))
            {
                input = input.Replace("<J>", DateTime.Now.ToString("yyyy"));
                input = input.Replace("<j>", DateTime.Now.ToString("yyyy"));
            }
            // Monat (02)
            if (input.Contains("<M>") || input.Contains("<m>"))
            {
                input = input.Replace("<M>", DateTime.Now.ToString("MM"));
                input = input.Replace("<m>", DateTime.Now.ToString("MM"));
            }
            // Tag (03)
            if (input.Contains("<T>") || input.Contains("<t>"))
            {
                input = input.Replace("<T>", DateTime.Now.ToString("dd"));
                input = input.Replace("<t>", DateTime.Now.ToString("dd"));
            }
            // Kalenderwoche (15)
            if (input.Contains("<K>") || input.Contains("<k>"))
            {
                // The week number follows the current culture's calendar, week rule and first day
                // of week, so one date can give different numbers under different cultures. The
                // "00" format pads single digits, so 7 becomes 07.
                var currentCult = System.Globalization.CultureInfo.CurrentCulture;
                int weekNum = currentCult.Calendar.GetWeekOfYear(DateTime.Now, currentCult.DateTimeFormat.CalendarWeekRule,
                    currentCult.DateTimeFormat.FirstDayOfWeek);
                input = input.Replace("<K>", weekNum.ToString("00"));
                input = input.Replace("<k>", weekNum.ToString("00"));
            }

            return input;
        }
    }
}
