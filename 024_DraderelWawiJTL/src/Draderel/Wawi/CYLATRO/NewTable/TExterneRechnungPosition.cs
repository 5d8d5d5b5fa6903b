/*
 * Maps Verkauf.tExterneRechnungPosition, the positions of an external invoice, each linked to its
 * invoice by kExterneRechnung and optionally to kExterneRechnungPositionVater, an article, an
 * order position and a kAmazonVCSBestellungPos key. A row carries order data, transaction and
 * position type codes, quantity, tax rate, gross, net and tax sums with matching discount sums,
 * and location fields for the shipping and delivery addresses. Every property reads and writes a
 * slot indexed by the Columns enum, and RegisterColumns binds those slots to column names. String
 * setters apply fixed length limits through Cut, while numbers and dates are stored unchanged.
 */
namespace Draderel.Wawi.CYLATRO.NewTable {
    using System;
    using Draderel.Common.Database;
    
    [Serializable()]
    public sealed class TExterneRechnungPosition : WawiTable {
        
        /// <summary>
        /// Enum members are numbered by their position, so inserting a member in the middle shifts
        /// every later slot index, and RegisterColumns must be kept in step with the enum.
        /// </summary>
        public TExterneRechnungPosition() : 
                base(typeof(Columns)) {
        }
        
        public override string TableName {
            get {
                return "Verkauf.tExterneRechnungPosition";
            }
        }
        
        /// <summary>
        /// The setter accepts null; the getter goes through GetValue&lt;int&gt; and converts that
        /// int into the nullable return type.
        /// </summary>
        public Nullable<int> ExterneRechnungPositionVater {
            get {
                return this.GetValue<int>(((int)(Columns.ExterneRechnungPositionVater)));
            }
            set {
                this[((int)(Columns.ExterneRechnungPositionVater))] = value;
            }
        }
        
        public int ExterneRechnung {
            get {
                return this.GetValue<int>(((int)(Columns.ExterneRechnung)));
            }
            set {
                this[((int)(Columns.ExterneRechnung))] = value;
            }
        }
        
        public DateTime AuftragszeitpunktUtc {
            get {
                // The cast unboxes the slot directly, so the slot must hold a DateTime before this
                // getter is called; a null slot makes the unboxing cast throw.
                return ((DateTime)(this[((int)(Columns.AuftragszeitpunktUtc))]));
            }
            set {
                this[((int)(Columns.AuftragszeitpunktUtc))] = value;
            }
        }
        
        public string Auftragsnr {
            get {
                return ((string)(this[((int)(Columns.Auftragsnr))]));
            }
            set {
                // Stores the result of Cut(50), with an empty string in place of a null result, so
                // this setter never writes null.
                this[((int)(Columns.Auftragsnr))] = (value.Cut(50) ?? string.Empty);
            }
        }
        
        public string AuftragswaehrungISO {
            get {
                return ((string)(this[((int)(Columns.AuftragswaehrungISO))]));
            }
            set {
                // The currency code goes through Cut(3); a null result becomes an empty string.
                this[((int)(Columns.AuftragswaehrungISO))] = (value.Cut(3) ?? string.Empty);
            }
        }
        
        public Nullable<DateTime> VersandzeitpunktUtc {
            get {
                // Unlike AuftragszeitpunktUtc, this cast targets Nullable<DateTime>, so a null
                // slot reads back as null instead of throwing.
                return ((Nullable<DateTime>)(this[((int)(Columns.VersandzeitpunktUtc))]));
            }
            set {
                this[((int)(Columns.VersandzeitpunktUtc))] = value;
            }
        }
        
        /// <summary>
        /// Transaktionstyp and Positionstyp are plain int codes stored as given; no set of allowed
        /// values is checked in this class.
        /// </summary>
        public int Transaktionstyp {
            get {
                return this.GetValue<int>(((int)(Columns.Transaktionstyp)));
            }
            set {
                this[((int)(Columns.Transaktionstyp))] = value;
            }
        }
        
        public int Positionstyp {
            get {
                return this.GetValue<int>(((int)(Columns.Positionstyp)));
            }
            set {
                this[((int)(Columns.Positionstyp))] = value;
            }
        }
        
        /// <summary>
        /// Same nullable pattern as ExterneRechnungPositionVater: null can be written, and reads
        /// pass through GetValue&lt;int&gt;.
        /// </summary>
        public Nullable<int> Artikel {
            get {
                return this.GetValue<int>(((int)(Columns.Artikel)));
            }
            set {
                this[((int)(Columns.Artikel))] = value;
            }
        }
        
        public string ArtNr {
            get {
                return ((string)(this[((int)(Columns.ArtNr))]));
            }
            set {
                // ArtNr goes through Cut(100), and here a null result is stored as null instead of
                // being replaced by an empty string.
                this[((int)(Columns.ArtNr))] = (value.Cut(100) ?? null);
            }
        }
        
        public string Transaktionstext {
            get {
                return ((string)(this[((int)(Columns.Transaktionstext))]));
            }
            set {
                // Transaktionstext is stored without a length limit or null replacement.
                this[((int)(Columns.Transaktionstext))] = value;
            }
        }
        
        public decimal Anzahl {
            get {
                // The quantity is stored as given; no sign or range check is made here.
                return this.GetValue<decimal>(((int)(Columns.Anzahl)));
            }
            set {
                this[((int)(Columns.Anzahl))] = value;
            }
        }
        
        public DateTime SteuerberechnungszeitpunktUtc {
            get {
                // Same direct DateTime unboxing as AuftragszeitpunktUtc, so this slot must also be
                // set before it is read.
                return ((DateTime)(this[((int)(Columns.SteuerberechnungszeitpunktUtc))]));
            }
            set {
                this[((int)(Columns.SteuerberechnungszeitpunktUtc))] = value;
            }
        }
        
        public decimal Steuersatz {
            get {
                return this.GetValue<decimal>(((int)(Columns.Steuersatz)));
            }
            set {
                this[((int)(Columns.Steuersatz))] = value;
            }
        }
        
        /// <summary>
        /// The six sum properties are independent slots: nothing in this class derives Netto from
        /// Brutto and Steuersatz or checks that Brutto equals Netto plus Steuer, so callers must
        /// write consistent values themselves.
        /// </summary>
        public decimal SummeBrutto {
            get {
                return this.GetValue<decimal>(((int)(Columns.SummeBrutto)));
            }
            set {
                this[((int)(Columns.SummeBrutto))] = value;
            }
        }
        
        public decimal SummeNetto {
            get {
                return this.GetValue<decimal>(((int)(Columns.SummeNetto)));
            }
            set {
                this[((int)(Columns.SummeNetto))] = value;
            }
        }
        
        public decimal SummeSteuer {
            get {
                return this.GetValue<decimal>(((int)(Columns.SummeSteuer)));
            }
            set {
                this[((int)(Columns.SummeSteuer))] = value;
            }
        }
        
        public decimal SummeRabattBrutto {
            get {
                return this.GetValue<decimal>(((int)(Columns.SummeRabattBrutto)));
            }
            set {
                this[((int)(Columns.SummeRabattBrutto))] = value;
            }
        }
        
        public decimal SummeRabattNetto {
            get {
                return this.GetValue<decimal>(((int)(Columns.SummeRabattNetto)));
            }
            set {
                this[((int)(Columns.SummeRabattNetto))] = value;
            }
        }
        
        public decimal SummeRabattSteuer {
            get {
                return this.GetValue<decimal>(((int)(Columns.SummeRabattSteuer)));
            }
            set {
                this[((int)(Columns.SummeRabattSteuer))] = value;
            }
        }
        
        public string VersandadresseOrt {
            get {
                return ((string)(this[((int)(Columns.VersandadresseOrt))]));
            }
            set {
                // Ort has no length limit, but null becomes an empty string; Region just below is
                // stored as given, null included.
                this[((int)(Columns.VersandadresseOrt))] = (value ?? string.Empty);
            }
        }
        
        public string VersandadresseRegion {
            get {
                return ((string)(this[((int)(Columns.VersandadresseRegion))]));
            }
            set {
                this[((int)(Columns.VersandadresseRegion))] = value;
            }
        }
        
        public string VersandadresseLandISO {
            get {
                return ((string)(this[((int)(Columns.VersandadresseLandISO))]));
            }
            set {
                // The country code goes through Cut(3), and a null result becomes an empty string.
                this[((int)(Columns.VersandadresseLandISO))] = (value.Cut(3) ?? string.Empty);
            }
        }
        
        public string VersandadressePLZ {
            get {
                return ((string)(this[((int)(Columns.VersandadressePLZ))]));
            }
            set {
                // The postal code goes through Cut(10), and a null result becomes an empty string.
                this[((int)(Columns.VersandadressePLZ))] = (value.Cut(10) ?? string.Empty);
            }
        }
        
        public string VersandadresseSteuercode {
            get {
                return ((string)(this[((int)(Columns.VersandadresseSteuercode))]));
            }
            set {
                // Steuercode goes through Cut(30) and may stay null, unlike the address fields
                // that fall back to an empty string.
                this[((int)(Columns.VersandadresseSteuercode))] = (value.Cut(30) ?? null);
            }
        }
        
        public string LieferadresseOrt {
            get {
                return ((string)(this[((int)(Columns.LieferadresseOrt))]));
            }
            set {
                // The Lieferadresse setters follow the same rules as their Versandadresse
                // counterparts: null Ort becomes empty, Region is unchanged, LandISO uses Cut(3),
                // PLZ uses Cut(10), and Steuercode uses Cut(30) while still allowing null.
                this[((int)(Columns.LieferadresseOrt))] = (value ?? string.Empty);
            }
        }
        
        public string LieferadresseRegion {
            get {
                return ((string)(this[((int)(Columns.LieferadresseRegion))]));
            }
            set {
                this[((int)(Columns.LieferadresseRegion))] = value;
            }
        }
        
        public string LieferadresseLandISO {
            get {
                return ((string)(this[((int)(Columns.LieferadresseLandISO))]));
            }
            set {
                this[((int)(Columns.LieferadresseLandISO))] = (value.Cut(3) ?? string.Empty);
            }
        }
        
        public string LieferadressePLZ {
            get {
                return ((string)(this[((int)(Columns.LieferadressePLZ))]));
            }
            set {
                this[((int)(Columns.LieferadressePLZ))] = (value.Cut(10) ?? string.Empty);
            }
        }
        
        public string LieferadresseSteuercode {
            get {
                return ((string)(this[((int)(Columns.LieferadresseSteuercode))]));
            }
            set {
                this[((int)(Columns.LieferadresseSteuercode))] = (value.Cut(30) ?? null);
            }
        }
        
        public int? AmazonVCSBestellungPos {
            get {
                // The two optional keys at the end call GetValue without the this prefix but
                // behave like the other nullable int properties.
                return GetValue<int>(((int)(Columns.AmazonVCSBestellungPos)));
            }
            set {
                this[((int)(Columns.AmazonVCSBestellungPos))] = value;
            }
        }
        
        public int? AuftragPosition {
            get {
                return GetValue<int>(((int)(Columns.AuftragPosition)));
            }
            set {
                this[((int)(Columns.AuftragPosition))] = value;
            }
        }
        
        /// <summary>
        /// Binds all 33 slots, one RegisterColumn call per Columns member, with the ID slot mapped
        /// to kExterneRechnungPosition.
        /// </summary>
        protected override void RegisterColumns() {
            this.RegisterColumn(((int)(Columns.ID)), "kExterneRechnungPosition");
            this.RegisterColumn(((int)(Columns.ExterneRechnungPositionVater)), "kExterneRechnungPositionVater");
            this.RegisterColumn(((int)(Columns.ExterneRechnung)), "kExterneRechnung");
            this.RegisterColumn(((int)(Columns.AuftragszeitpunktUtc)), "dAuftragszeitpunktUtc");
            this.RegisterColumn(((int)(Columns.Auftragsnr)), "cAuftragsnr");
            this.RegisterColumn(((int)(Columns.AuftragswaehrungISO)), "cAuftragswaehrungISO");
            this.RegisterColumn(((int)(Columns.VersandzeitpunktUtc)), "dVersandzeitpunktUtc");
            this.RegisterColumn(((int)(Columns.Transaktionstyp)), "nTransaktionstyp");
            this.RegisterColumn(((int)(Columns.Positionstyp)), "nPositionstyp");
            this.RegisterColumn(((int)(Columns.Artikel)), "kArtikel");
            this.RegisterColumn(((int)(Columns.ArtNr)), "cArtNr");
            this.RegisterColumn(((int)(Columns.Transaktionstext)), "cTransaktionstext");
            this.RegisterColumn(((int)(Columns.Anzahl)), "fAnzahl");
            this.RegisterColumn(((int)(Columns.SteuerberechnungszeitpunktUtc)), "dSteuerberechnungszeitpunktUtc");
            this.RegisterColumn(((int)(Columns.Steuersatz)), "fSteuersatz");
            this.RegisterColumn(((int)(Columns.SummeBrutto)), "fSummeBrutto");
            this.RegisterColumn(((int)(Columns.SummeNetto)), "fSummeNetto");
            this.RegisterColumn(((int)(Columns.SummeSteuer)), "fSummeSteuer");
            this.RegisterColumn(((int)(Columns.SummeRabattBrutto)), "fSummeRabattBrutto");
            this.RegisterColumn(((int)(Columns.SummeRabattNetto)), "fSummeRabattNetto");
            this.RegisterColumn(((int)(Columns.SummeRabattSteuer)), "fSummeRabattSteuer");
            this.RegisterColumn(((int)(Columns.VersandadresseOrt)), "cVersandadresseOrt");
            this.RegisterColumn(((int)(Columns.VersandadresseRegion)), "cVersandadresseRegion");
            this.RegisterColumn(((int)(Columns.VersandadresseLandISO)), "cVersandadresseLandISO");
            this.RegisterColumn(((int)(Columns.VersandadressePLZ)), "cVersandadressePLZ");
            this.RegisterColumn(((int)(Columns.VersandadresseSteuercode)), "cVersandadresseSteuercode");
            this.RegisterColumn(((int)(Columns.LieferadresseOrt)), "cLieferadresseOrt");
            this.RegisterColumn(((int)(Columns.LieferadresseRegion)), "cLieferadresseRegion");
            this.RegisterColumn(((int)(Columns.LieferadresseLandISO)), "cLieferadresseLandISO");
            this.RegisterColumn(((int)(Columns.LieferadressePLZ)), "cLieferadressePLZ");
            this.RegisterColumn(((int)(Columns.LieferadresseSteuercode)), "cLieferadresseSteuercode");
            this.RegisterColumn(((int)(Columns.AmazonVCSBestellungPos)), "kAmazonVCSBestellungPos");
            this.RegisterColumn(((int)(Columns.AuftragPosition)), "kAuftragPosition");
        }
        
        public enum Columns {
            /// <summary>
            /// Member order fixes the slot numbers: ID is 0 and AuftragPosition is 32.
            /// </summary>
            ID,
            ExterneRechnungPositionVater,
            ExterneRechnung,
            AuftragszeitpunktUtc,
            Auftragsnr,
            AuftragswaehrungISO,
            VersandzeitpunktUtc,
            Transaktionstyp,
            Positionstyp,
            Artikel,
            ArtNr,
            Transaktionstext,
            Anzahl,
            SteuerberechnungszeitpunktUtc,
            Steuersatz,
            SummeBrutto,
            SummeNetto,
            SummeSteuer,
            SummeRabattBrutto,
            SummeRabattNetto,
            SummeRabattSteuer,
            VersandadresseOrt,
            VersandadresseRegion,
            VersandadresseLandISO,
            VersandadressePLZ,
            VersandadresseSteuercode,
            LieferadresseOrt,
            LieferadresseRegion,
            LieferadresseLandISO,
            LieferadressePLZ,
            LieferadresseSteuercode,
            AmazonVCSBestellungPos,
            AuftragPosition,
        }
    }
}
