/*
 * Maps rows of tZahlungsart, the payment methods. It provides lookups by id, by name, or by name
 * together with the direct-debit flag, and translates a method into the shared Zahlungsart enum.
 * GetByIdThenName and GetNameById build on GetById, and GetZahlungsart builds on GetNameById, so a
 * change to the id lookup affects all of them. Every lookup returns just the first matching row
 * via ExecuteFirst.
 */
using System;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TZahlungsart : WawiTable
    {
        public enum Columns
        {
            ID,
            Name,
            PrtString,
            Lastschrift,
            PrtStringVor,
            PaymentOption,
            Konto,
            AusliefernVorZahlung,
            Prioritaet,
            MahnwesenAktiv,
            SkontoWert,
            SkontoZeitraum,
            MatchingOptionen,
            IstStandard,
            Aktiv
        }

        public TZahlungsart() : base(typeof(Columns))
        {
        }

        public override string TableName { get { return "tZahlungsart"; } }
        public string Name { get { return (string)this[(int)Columns.Name]; } set { this[(int)Columns.Name] = value; } }
        public string PrtString { get { return (string)this[(int)Columns.PrtString]; } set { this[(int)Columns.PrtString] = value; } }
        /// <summary>
        /// Lastschrift is held as a byte, while GetByNameAndIsLastschrift compares it against the
        /// text "1" or "0".
        /// </summary>
        public byte Lastschrift { get { return GetValue<byte>((int)Columns.Lastschrift); } set { this[(int)Columns.Lastschrift] = value; } }
        public string PrtStringVor { get { return (string)this[(int)Columns.PrtStringVor]; } set { this[(int)Columns.PrtStringVor] = value; } }
        public string PaymentOption { get { return (string)this[(int)Columns.PaymentOption]; } set { this[(int)Columns.PaymentOption] = value; } }
        public string Konto { get { return (string)this[(int)Columns.Konto]; } set { this[(int)Columns.Konto] = value; } }
        public byte AusliefernVorZahlung { get { return GetValue<byte>((int)Columns.AusliefernVorZahlung); } set { this[(int)Columns.AusliefernVorZahlung] = value; } }
        public byte Prioritaet { get { return GetValue<byte>((int)Columns.Prioritaet); } set { this[(int)Columns.Prioritaet] = value; } }
        public byte MahnwesenAktiv { get { return GetValue<byte>((int)Columns.MahnwesenAktiv); } set { this[(int)Columns.MahnwesenAktiv] = value; } }
        public decimal SkontoWert { get { return GetValue<decimal>((int)Columns.SkontoWert); } set { this[(int)Columns.SkontoWert] = value; } }
        public int SkontoZeitraum { get { return GetValue<int>((int)Columns.SkontoZeitraum); } set { this[(int)Columns.SkontoZeitraum] = value; } }
        public int MatchingOptionen { get { return GetValue<int>((int)Columns.MatchingOptionen); } set { this[(int)Columns.MatchingOptionen] = value; } }
        public int IstStandard { get { return GetValue<int>((int)Columns.IstStandard); } set { this[(int)Columns.IstStandard] = value; } }
        public int Aktiv { get { return GetValue<int>((int)Columns.Aktiv); } set { this[(int)Columns.Aktiv] = value; } }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kZahlungsart");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.PrtString, "cPrtString");
            RegisterColumn((int)Columns.Lastschrift, "nLastschrift");
            RegisterColumn((int)Columns.PrtStringVor, "cPrtStringVor");
            RegisterColumn((int)Columns.PaymentOption, "cPaymentOption");
            RegisterColumn((int)Columns.Konto, "cKonto");
            RegisterColumn((int)Columns.AusliefernVorZahlung, "nAusliefernVorZahlung");
            RegisterColumn((int)Columns.Prioritaet, "nPrioritaet");
            RegisterColumn((int)Columns.MahnwesenAktiv, "nMahnwesenAktiv");
            RegisterColumn((int)Columns.SkontoWert, "fSkontoWert");
            RegisterColumn((int)Columns.SkontoZeitraum, "nSkontoZeitraum");
            RegisterColumn((int)Columns.MatchingOptionen, "nMatchingOptionen");
            RegisterColumn((int)Columns.IstStandard, "nIstStandard");
            RegisterColumn((int)Columns.Aktiv, "nAktiv");
        }

        /// <summary>
        /// Filters on kZahlungsart; GetByIdThenName and GetNameById both treat a null result as
        /// "not found".
        /// </summary>
        public static TZahlungsart GetById(DatabaseConnector wawi, long id)
        {
            return wawi.Select<TZahlungsart>().Where(Columns.ID, id).ExecuteFirst();
        }

        /// <summary>
        /// Names need not be unique, so when several rows share a name only the first row the query
        /// yields is returned. It is reached only through GetByIdThenName.
        /// </summary>
        private static TZahlungsart GetFirstByName(DatabaseConnector wawi, string name)
        {
            return wawi.Select<TZahlungsart>().Where(Columns.Name, name).ExecuteFirst();
        }

        /// <summary>
        /// Falls back to the name only when no row has the id. For example, with id 0 and a name
        /// that matches a row, the id lookup yields null and the name lookup's row is returned. If
        /// both lookups miss, the result is null.
        /// </summary>
        public static TZahlungsart GetByIdThenName(DatabaseConnector wawi, long id, string name)
        {
            return GetById(wawi, id) ?? GetFirstByName(wawi, name);
        }

        /// <summary>
        /// Always filters on the name. The flag then narrows the match either to rows whose
        /// nLastschrift is "1", or to rows where it is "0" or has no value.
        /// </summary>
        public static TZahlungsart GetByNameAndIsLastschrift(DatabaseConnector wawi, string name, bool isLastschrift)
        {
            var select = wawi.Select<TZahlungsart>().Where(Columns.Name, name);
            if (isLastschrift)
            {
                select.Where(Columns.Lastschrift, "1");
            }
            else
            {
                // The "AND (" and ")" fragments bracket both Lastschrift tests so that the OR
                // stays inside the name filter: a row matches when it has the name and its
                // nLastschrift is 0 or NULL.
                select.Where("AND (", Columns.Lastschrift, "0")
                    .Where("OR", Columns.Lastschrift, "IS NULL", string.Empty, ")");
            }
            return select.ExecuteFirst();
        }

        /// <summary>
        /// Returns null both when no row has the id and when the row's name itself is null.
        /// </summary>
        public static string GetNameById(DatabaseConnector wawi, long id)
        {
            var result = GetById(wawi, id);
            return result == null ? null : result.Name;
        }

        /// <summary>
        /// Parsing ignores letter case, so a stored name that differs from an enum member only in
        /// case still maps to that member. An unknown id gives a null name and leaves the result at
        /// Unbekannt.
        /// </summary>
        public static Draderel.Common.Interface.Zahlungsart GetZahlungsart(DatabaseConnector wawi, int zahlungsartId)
        {
            var retValue = Draderel.Common.Interface.Zahlungsart.Unbekannt;
            var name = GetNameById(wawi, zahlungsartId);
            // A name that matches no enum member leaves Unbekannt.
            Draderel.Common.Interface.Zahlungsart parsed;
            if (!string.IsNullOrEmpty(name) && Enum.TryParse(name, true, out parsed))
                retValue = parsed;
            return retValue;
        }
    }
}
