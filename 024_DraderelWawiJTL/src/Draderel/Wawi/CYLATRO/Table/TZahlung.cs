/*
 * Maps the tZahlung table onto a WawiTable record with no logic beyond column access. Each
 * property reads or writes one Columns slot through the base indexer, and RegisterColumns binds
 * the same slots to database names. The enum, the properties and the registration must therefore
 * stay in step.
 */
#region Namespaces

using System;
using Draderel.Common.Database;
using Draderel.Common.Interface;

#endregion

namespace Draderel.Wawi.CYLATRO.Table
{
    /// <summary>
    /// Bezahlvorgang für einen Auftrag.
    /// Tabelle: 'tZahlung'
    /// </summary>
    [Serializable]
    public sealed class TZahlung : WawiTable
    {
        #region Enums

        /// <summary>
        /// Slots run from 0 to 10 without gaps. ID has no property and is only registered as
        /// kZahlung.
        /// </summary>
        public enum Columns
        {
            ID = 0,
            Name = 1,
            Datum = 2,
            Betrag = 3,
            Bestellung = 4,
            Benutzer = 5,
            Anzahlung = 6,
            Hinweis = 7,
            Zahlungsart = 8,
            KeinExport = 9,
            SKRManuell = 10
        }

        #endregion

        #region Constructors

        public TZahlung() : base(typeof(Columns))
        {
        }

        #endregion

        #region Properties

        public override string TableName => "tZahlung";

        public string Name
        {
            get => (string)this[(int)Columns.Name];
            set => this[(int)Columns.Name] = value;
        }

        /// <summary>
        /// Cast straight from the indexer, so a null value comes back as null.
        /// </summary>
        public DateTime? Datum
        {
            get => (DateTime?)this[(int)Columns.Datum];
            set => this[(int)Columns.Datum] = value;
        }

        public decimal Betrag
        {
            get => GetValue<decimal>((int)Columns.Betrag);
            set => this[(int)Columns.Betrag] = value;
        }

        public int Bestellung
        {
            get => GetValue<int>((int)Columns.Bestellung);
            set => this[(int)Columns.Bestellung] = value;
        }

        public int Benutzer
        {
            get => GetValue<int>((int)Columns.Benutzer);
            set => this[(int)Columns.Benutzer] = value;
        }

        /// <summary>
        /// Anzahlung and KeinExport are byte values read through GetValue, not bools.
        /// </summary>
        public byte Anzahlung
        {
            get => GetValue<byte>((int)Columns.Anzahlung);
            set => this[(int)Columns.Anzahlung] = value;
        }

        public string Hinweis
        {
            get => (string)this[(int)Columns.Hinweis];
            set => this[(int)Columns.Hinweis] = value;
        }

        /// <summary>
        /// Holds a kZahlungsart key of tZahlungsart; TZahlungsart.GetZahlungsart turns such a key
        /// into the Zahlungsart enum.
        /// </summary>
        public int Zahlungsart
        {
            get => GetValue<int>((int)Columns.Zahlungsart);
            set => this[(int)Columns.Zahlungsart] = value;
        }

        public byte KeinExport
        {
            get => GetValue<byte>((int)Columns.KeinExport);
            set => this[(int)Columns.KeinExport] = value;
        }

        /// <summary>
        /// A plain string cast from the indexer, so null stays null.
        /// </summary>
        public string SKRManuell
        {
            get => (string)this[(int)Columns.SKRManuell];
            set => this[(int)Columns.SKRManuell] = value;
        }

        #endregion

        #region Methods

        protected override void RegisterColumns()
        {
            // The column name prefixes follow the property types: k for keys, c for text, d for
            // the date, f for the amount and n for the byte flags.
            RegisterColumn((int)Columns.ID, "kZahlung");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Datum, "dDatum");
            RegisterColumn((int)Columns.Betrag, "fBetrag");
            RegisterColumn((int)Columns.Bestellung, "kBestellung");
            RegisterColumn((int)Columns.Benutzer, "kBenutzer");
            RegisterColumn((int)Columns.Anzahlung, "nAnzahlung");
            RegisterColumn((int)Columns.Hinweis, "cHinweis");
            RegisterColumn((int)Columns.Zahlungsart, "kZahlungsart");
            RegisterColumn((int)Columns.KeinExport, "nKeinExport");
            RegisterColumn((int)Columns.SKRManuell, "cSKRManuell");
        }

        #endregion
    }
}
