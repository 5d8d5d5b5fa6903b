/*
 * Maps the running-number counters and expands date placeholders in their prefix and suffix. The
 * Prefix and Suffix getters pass the stored text through FillVariables on every read, while the
 * setters store text as given. Reading a value and writing it back therefore stores the expanded
 * text instead of the placeholders.
 */
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using System;
using System.Globalization;

namespace Draderel.Wawi.JTL.Table {
    [System.Serializable]
    public sealed class TLaufendeNummern : WawiTable {
        public TLaufendeNummern() : base(typeof(Columns)) { }
        /// <summary>
        /// Caching is turned off for this table, as it is for TPk.
        /// </summary>
        public override bool AllowCaching => false;
        public override string TableName => "tLaufendeNummern";

        public string Name { get => (string)this[(int)Columns.Name]; set => this[(int)Columns.Name] = value; }
        public int Nummer { get => GetValue<int>((int)Columns.Nummer); set => this[(int)Columns.Nummer] = value; }
        public string Prefix { get => FillVariables((string)this[(int)Columns.Prefix]); set => this[(int)Columns.Prefix] = value; }
        public string Suffix { get => FillVariables((string)this[(int)Columns.Suffix]); set => this[(int)Columns.Suffix] = value; }
        public int Firma { get => GetValue<int>((int)Columns.Firma); set => this[(int)Columns.Firma] = value; }
        public string Table { get => (string)this[(int)Columns.Table]; set => this[(int)Columns.Table] = value; }
        public string Column { get => (string)this[(int)Columns.Column]; set => this[(int)Columns.Column] = value; }

        protected override void RegisterColumns() {
            RegisterColumn((int)Columns.ID, "kLaufendeNummer");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Nummer, "nNummer");
            RegisterColumn((int)Columns.Prefix, "cPrefix");
            RegisterColumn((int)Columns.Suffix, "cSuffix");
            RegisterColumn((int)Columns.Firma, "kFirma");
            RegisterColumn((int)Columns.Table, "cTable");
            RegisterColumn((int)Columns.Column, "cColumn");
        }

        /// <summary>
        /// Replaces each token with a current value: &lt;J&gt; or &lt;j&gt; with the four-digit
        /// year, &lt;M&gt; or &lt;m&gt; with the two-digit month, &lt;T&gt; or &lt;t&gt; with the
        /// two-digit day, and &lt;K&gt; or &lt;k&gt; with the two-digit week. Other text, including
        /// unknown tokens, stays as it is. Null or empty input gives an empty string, so Prefix and
        /// Suffix never return null.
        /// </summary>
        public static string FillVariables(string input) {
            if (string.IsNullOrEmpty(input)) {
                return string.Empty;
            }
            if (input.Contains("<J>") || input.Contains("<j>")) {
                string CurrentYear = DateTime.Now.ToString("yyyy");
                input = input.Replace("<J>", CurrentYear);
                input = input.Replace("<j>", CurrentYear);
            }
            if (input.Contains("<M>") || input.Contains("<m>")) {
                string CurrentMonth = DateTime.Now.ToString("MM");
                input = input.Replace("<M>", CurrentMonth);
                input = input.Replace("<m>", CurrentMonth);
            }
            if (input.Contains("<T>") || input.Contains("<t>")) {
                string CurrentDay = DateTime.Now.ToString("dd");
                input = input.Replace("<T>", CurrentDay);
                input = input.Replace("<t>", CurrentDay);
            }
            if (input.Contains("<K>") || input.Contains("<k>")) {
                // The week number follows the current culture's calendar, week rule and first
                // weekday, so the same day can give different numbers under different cultures.
                // The "00" format writes week 5 as 05.
                CultureInfo myCUI = CultureInfo.CurrentCulture;
                int intWeek = myCUI.Calendar.GetWeekOfYear(DateTime.Now, myCUI.DateTimeFormat.CalendarWeekRule, myCUI.DateTimeFormat.FirstDayOfWeek);
                string CurrentWeek = intWeek.ToString("00");
                input = input.Replace("<K>", CurrentWeek);
                input = input.Replace("<k>", CurrentWeek);
            }

            return input;
        }

        public enum Columns {
            ID,
            Name,
            Nummer,
            Prefix,
            Suffix,
            Firma,
            Table,
            Column
        }
    }
}
