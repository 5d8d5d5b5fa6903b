/*
 * Maps the tZahlungsart table onto a WawiTable record and converts a stored row into the
 * Zahlungsart enum. GetZahlungsart loads the row by its kZahlungsart key and then parses its Name,
 * each step in its own try block. A failed query and an unparsable name are logged separately, and
 * both leave the result at Unbekannt.
 */
#region Namespaces

using System;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Logging;

#endregion

namespace Draderel.Wawi.CYLATRO.Table
{
    /// <summary>
    /// Zahlungsart.
    /// Tabelle: 'tZahlungsart'
    /// </summary>
    [Serializable]
    public sealed class TZahlungsart : WawiTable
    {
        #region Enums

        /// <summary>
        /// Eight slots, 0 to 7. ID has no property and is bound to kZahlungsart, the key that
        /// GetZahlungsart filters on.
        /// </summary>
        public enum Columns
        {
            ID = 0,
            Name = 1,
            PrtString = 2,
            Lastschrift = 3,
            PrtStringVor = 4,
            PaymentOption = 5,
            Konto = 6,
            AusliefernVorZahlung = 7
        }

        #endregion

        #region Constructors

        public TZahlungsart() : base(typeof(Columns))
        {
        }

        #endregion

        #region Properties

        public override string TableName => "tZahlungsart";

        public string Name
        {
            get => (string)this[(int)Columns.Name];
            set => this[(int)Columns.Name] = value;
        }

        public string PrtString
        {
            get => (string)this[(int)Columns.PrtString];
            set => this[(int)Columns.PrtString] = value;
        }

        /// <summary>
        /// Lastschrift and AusliefernVorZahlung are byte values read through GetValue, not bools.
        /// </summary>
        public byte Lastschrift
        {
            get => GetValue<byte>((int)Columns.Lastschrift);
            set => this[(int)Columns.Lastschrift] = value;
        }

        public string PrtStringVor
        {
            get => (string)this[(int)Columns.PrtStringVor];
            set => this[(int)Columns.PrtStringVor] = value;
        }

        public string PaymentOption
        {
            get => (string)this[(int)Columns.PaymentOption];
            set => this[(int)Columns.PaymentOption] = value;
        }

        public string Konto
        {
            get => (string)this[(int)Columns.Konto];
            set => this[(int)Columns.Konto] = value;
        }

        public byte AusliefernVorZahlung
        {
            get => GetValue<byte>((int)Columns.AusliefernVorZahlung);
            set => this[(int)Columns.AusliefernVorZahlung] = value;
        }

        #endregion

        #region Static

        /// <summary>
        /// Maps a payment method row to the Zahlungsart enum by its name. Returns Zahlungsart.Unbekannt
        /// when the row is missing, the query fails or the name matches no enum member, so callers
        /// never see an exception.
        /// </summary>
        public static Zahlungsart GetZahlungsart(DatabaseConnector wawi, int zahlungsartId)
        {
            Zahlungsart zahlung = Zahlungsart.Unbekannt;

            TZahlungsart data = null;

            try
            {
                // A failing query is only logged; data stays null and the check below returns the
                // default.
                data = wawi.Select<TZahlungsart>().Where(Columns.ID, zahlungsartId).ExecuteFirst();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            if (data == null)
            {
                return zahlung;
            }

            try
            {
                // The match ignores letter case. Enum.Parse also accepts a numeric string, so a
                // Name of "3" yields the value 3 even when no member has it. A null Name throws
                // and is caught below.
                zahlung = (Zahlungsart)Enum.Parse(typeof(Zahlungsart), data.Name, true);
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            return zahlung;
        }

        #endregion

        #region Methods

        protected override void RegisterColumns()
        {
            // Same prefix scheme as tZahlung: k for the key, c for text and n for the byte fields.
            RegisterColumn((int)Columns.ID, "kZahlungsart");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.PrtString, "cPrtString");
            RegisterColumn((int)Columns.Lastschrift, "nLastschrift");
            RegisterColumn((int)Columns.PrtStringVor, "cPrtStringVor");
            RegisterColumn((int)Columns.PaymentOption, "cPaymentOption");
            RegisterColumn((int)Columns.Konto, "cKonto");
            RegisterColumn((int)Columns.AusliefernVorZahlung, "nAusliefernVorZahlung");
        }

        #endregion
    }
}
