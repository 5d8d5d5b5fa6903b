/*
 * Maps one row of the tBestellungDokument table to typed properties. The constructor hands the
 * Columns enum to the WawiTable base, and RegisterColumns binds each enum member to its SQL column
 * name. Each property reads or writes the base indexer using that member's ordinal.
 */
using System;
using System.Data;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// Dokumente einer Bestellung.
    /// </summary>
    [Serializable]
    public sealed class TBestellungDokument : WawiTable
    {
        public TBestellungDokument()
            : base(typeof(Columns))
        {
        }

        /// <summary>
        /// Member order defines the indexes the properties use; inserting or reordering a member
        /// shifts every index after it, so the literal numbers below must change with it.
        /// </summary>
        private enum Columns
        {
            ID,
            Bestellung,
            Dokument,
            DokumentTyp,
            Dateigroesse,
            Dateierweiterung,
            Erstellt,
            Aenderung
        }

        public override string TableName => "tBestellungDokument";

        public int Bestellung
        {
            get { return this.GetValue<int>(1); }
            set { this[1] = value; }
        }

        /// <summary>
        /// Dokument and Dateigroesse are set independently; assigning new bytes here does not
        /// update the size column.
        /// </summary>
        public byte[] Dokument
        {
            get { return (byte[])this[2]; }
            set { this[2] = value; }
        }

        /// <summary>
        /// Stored as an int; the enum cast does not validate, so an undefined number from the
        /// database still round-trips unchanged.
        /// </summary>
        public BestellungDokumentTyp DokumentTyp
        {
            get { return (BestellungDokumentTyp)this.GetValue<int>(3); }
            set { this[3] = (int)value; }
        }

        public int Dateigroesse
        {
            get { return this.GetValue<int>(4); }
            set { this[4] = value; }
        }

        public string Dateierweiterung
        {
            get { return (string)this[5]; }
            set { this[5] = value; }
        }

        public DateTime Erstellt
        {
            get { return (DateTime)this[6]; }
            set { this[6] = value; }
        }

        public DateTime? Aenderung
        {
            get { return (DateTime?)this[7]; }
            set { this[7] = value; }
        }

        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.ID, "kBestellungDokument");
            this.RegisterColumn((int)Columns.Bestellung, "kBestellung");
            this.RegisterColumn((int)Columns.Dokument, "bDokument");
            this.RegisterColumn((int)Columns.DokumentTyp, "nDokumentTyp");
            this.RegisterColumn((int)Columns.Dateigroesse, "nDateigroesse");
            this.RegisterColumn((int)Columns.Dateierweiterung, "cDateierweiterung");
            this.RegisterColumn((int)Columns.Erstellt, "dErstellt");
            this.RegisterColumn((int)Columns.Aenderung, "dAenderung");
        }
    }
}
