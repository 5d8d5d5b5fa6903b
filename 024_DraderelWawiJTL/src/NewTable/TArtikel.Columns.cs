using System;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// The columns of tArtikel: constructor, table name, the column names and the accessors the
    /// article code reads and writes. The Columns enum stands in TArtikel.TaxAndColumnsEnum.cs.
    /// </summary>
    public partial class TArtikel
    {
        /// <summary>
        /// The Columns enum type gives the base class the column indices that the accessors and
        /// RegisterColumns use.
        /// </summary>
        public TArtikel() : base(typeof(Columns))
        {
        }

        public override string TableName => "tArtikel";

        public string ArtNr
        {
            // Text columns are cast directly, so a null cell gives a null string.
            get => (string)this[(int)Columns.ArtNr];
            set => this[(int)Columns.ArtNr] = value;
        }

        public decimal VKNetto
        {
            // Number columns are read through GetValue, which yields a plain decimal or int, not a
            // nullable.
            get => GetValue<decimal>((int)Columns.VKNetto);
            set => this[(int)Columns.VKNetto] = value;
        }

        public decimal UVP
        {
            get => GetValue<decimal>((int)Columns.UVP);
            set => this[(int)Columns.UVP] = value;
        }

        public bool Aktiv
        {
            // The c-prefixed flags are stored as text and converted here. VStandardArtikel filters
            // cAktiv with "Y".
            get => DecodeStringBool((int)Columns.Aktiv);
            set => EncodeStringBool((int)Columns.Aktiv, value);
        }

        public decimal Mindestbestellmaenge
        {
            get => GetValue<decimal>((int)Columns.Mindestbestellmaenge);
            set => this[(int)Columns.Mindestbestellmaenge] = value;
        }

        public string Barcode
        {
            get => (string)this[(int)Columns.Barcode];
            set => this[(int)Columns.Barcode] = value;
        }

        public bool TopArtikel
        {
            get => DecodeStringBool((int)Columns.TopArtikel);
            set => EncodeStringBool((int)Columns.TopArtikel, value);
        }

        public decimal Gewicht
        {
            get => GetValue<decimal>((int)Columns.Gewicht);
            set => this[(int)Columns.Gewicht] = value;
        }

        public bool LagerAktiv
        {
            get => DecodeStringBool((int)Columns.LagerAktiv);
            set => EncodeStringBool((int)Columns.LagerAktiv, value);
        }

        public bool LagerKleinerNull
        {
            get => DecodeStringBool((int)Columns.LagerKleinerNull);
            set => EncodeStringBool((int)Columns.LagerKleinerNull, value);
        }

        public decimal EKNetto
        {
            get => GetValue<decimal>((int)Columns.EKNetto);
            set => this[(int)Columns.EKNetto] = value;
        }

        public bool LagerVariation
        {
            get => DecodeStringBool((int)Columns.LagerVariation);
            set => EncodeStringBool((int)Columns.LagerVariation, value);
        }

        public DateTime? Mod
        {
            // Date columns can be empty, so they are read as nullable.
            get => GetValueOrNull<DateTime>((int)Columns.Mod);
            set => this[(int)Columns.Mod] = value;
        }

        public bool VPE
        {
            // nVPE is a number flag, unlike the text flags above, so it needs the int encoding.
            // Swapping the two would misread the column.
            get => DecodeIntBool((int)Columns.VPE);
            set => EncodeIntBool((int)Columns.VPE, value);
        }

        public string Suchbegriffe
        {
            get => (string)this[(int)Columns.Suchbegriffe];
            set => this[(int)Columns.Suchbegriffe] = value;
        }

        public string Taric
        {
            get => (string)this[(int)Columns.Taric];
            set => this[(int)Columns.Taric] = value;
        }

        public string Herkunftsland
        {
            get => (string)this[(int)Columns.Herkunftsland];
            set => this[(int)Columns.Herkunftsland] = value;
        }

        /// <summary>
        /// A k-prefixed column holds the id of a row in another table, read as int.
        /// </summary>
        public int Steuerklasse
        {
            get => GetValue<int>((int)Columns.Steuerklasse);
            set => this[(int)Columns.Steuerklasse] = value;
        }

        public DateTime? Erscheinungsdatum
        {
            get => GetValueOrNull<DateTime>((int)Columns.Erscheinungsdatum);
            set => this[(int)Columns.Erscheinungsdatum] = value;
        }

        public int Versandklasse
        {
            get => GetValue<int>((int)Columns.Versandklasse);
            set => this[(int)Columns.Versandklasse] = value;
        }

        public decimal ArtGewicht
        {
            get => GetValue<decimal>((int)Columns.ArtGewicht);
            set => this[(int)Columns.ArtGewicht] = value;
        }

        public string HAN
        {
            get => (string)this[(int)Columns.HAN];
            set => this[(int)Columns.HAN] = value;
        }

        public string ISBN
        {
            get => (string)this[(int)Columns.ISBN];
            set => this[(int)Columns.ISBN] = value;
        }

        public string ASIN
        {
            get => (string)this[(int)Columns.ASIN];
            set => this[(int)Columns.ASIN] = value;
        }

        /// <summary>
        /// Matches TEigenschaftKombiWert.EigenschaftKombi, which lists this child's property
        /// values.
        /// </summary>
        public int EigenschaftKombi
        {
            get => GetValue<int>((int)Columns.EigenschaftKombi);
            set => this[(int)Columns.EigenschaftKombi] = value;
        }

        public int VaterArtikel
        {
            // VStandardArtikel treats 0 as "no parent" and anything above 0 as the parent's id.
            get => GetValue<int>((int)Columns.VaterArtikel);
            set => this[(int)Columns.VaterArtikel] = value;
        }

        public decimal Abnahmeintervall
        {
            get => GetValue<decimal>((int)Columns.Abnahmeintervall);
            set => this[(int)Columns.Abnahmeintervall] = value;
        }

        public int Stueckliste
        {
            get => GetValue<int>((int)Columns.Stueckliste);
            set => this[(int)Columns.Stueckliste] = value;
        }

        public string UPC
        {
            get => (string)this[(int)Columns.UPC];
            set => this[(int)Columns.UPC] = value;
        }

        public int Puffer
        {
            get => GetValue<int>((int)Columns.Puffer);
            set => this[(int)Columns.Puffer] = value;
        }

        public int Hersteller
        {
            // Here the manufacturer is an id. VStandardArtikel.Hersteller holds the name from
            // cHersteller.
            get => GetValue<int>((int)Columns.Hersteller);
            set => this[(int)Columns.Hersteller] = value;
        }

        public int LieferStatus
        {
            get => GetValue<int>((int)Columns.LieferStatus);
            set => this[(int)Columns.LieferStatus] = value;
        }

        public int MassEinheit
        {
            get => GetValue<int>((int)Columns.MassEinheit);
            set => this[(int)Columns.MassEinheit] = value;
        }

        public decimal MassMenge
        {
            get => GetValue<decimal>((int)Columns.MassMenge);
            set => this[(int)Columns.MassMenge] = value;
        }

        public int GrundPreisEinheit
        {
            get => GetValue<int>((int)Columns.GrundPreisEinheit);
            set => this[(int)Columns.GrundPreisEinheit] = value;
        }

        public decimal GrundpreisMenge
        {
            get => GetValue<decimal>((int)Columns.GrundpreisMenge);
            set => this[(int)Columns.GrundpreisMenge] = value;
        }

        public int LiefertageWennAusverkauft
        {
            get => GetValue<int>((int)Columns.LiefertageWennAusverkauft);
            set => this[(int)Columns.LiefertageWennAusverkauft] = value;
        }

        public int VerkaufsEinheit
        {
            get => GetValue<int>((int)Columns.VerkaufsEinheit);
            set => this[(int)Columns.VerkaufsEinheit] = value;
        }

        public int Bearbeitungszeit
        {
            get => GetValue<int>((int)Columns.Bearbeitungszeit);
            set => this[(int)Columns.Bearbeitungszeit] = value;
        }

        public int Zustand
        {
            get => GetValue<int>((int)Columns.Zustand);
            set => this[(int)Columns.Zustand] = value;
        }

        /// <summary>
        /// Maps each Columns index to its database column name. Members without an accessor, such
        /// as Lagerbestand, Name or Erstelldatum, are mapped as well, so each member keeps its
        /// column.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kArtikel");
            RegisterColumn((int)Columns.ArtNr, "cArtNr");
            RegisterColumn((int)Columns.VKNetto, "fVKNetto");
            RegisterColumn((int)Columns.UVP, "fUVP");
            RegisterColumn((int)Columns.Anmerkung, "cAnmerkung");
            RegisterColumn((int)Columns.Preisliste, "cPreisliste");
            RegisterColumn((int)Columns.Aktiv, "cAktiv");
            RegisterColumn((int)Columns.Lagerbestand, "nLagerbestand");
            RegisterColumn((int)Columns.Mindestbestellmaenge, "nMindestbestellmaenge");
            RegisterColumn((int)Columns.Barcode, "cBarcode");
            RegisterColumn((int)Columns.TopArtikel, "cTopArtikel");
            RegisterColumn((int)Columns.Inet, "cInet");
            RegisterColumn((int)Columns.DelInet, "cDelInet");
            RegisterColumn((int)Columns.Gewicht, "fGewicht");
            RegisterColumn((int)Columns.Neu, "cNeu");
            RegisterColumn((int)Columns.LagerArtikel, "cLagerArtikel");
            RegisterColumn((int)Columns.Teilbar, "cTeilbar");
            RegisterColumn((int)Columns.LagerAktiv, "cLagerAktiv");
            RegisterColumn((int)Columns.LagerKleinerNull, "cLagerKleinerNull");
            // The column name is spelled as in the database and must stay as it is.
            RegisterColumn((int)Columns.Midestbestand, "nMidestbestand");
            RegisterColumn((int)Columns.EKNetto, "fEKNetto");
            RegisterColumn((int)Columns.EbayPreis, "fEbayPreis");
            RegisterColumn((int)Columns.LagerVariation, "cLagerVariation");
            RegisterColumn((int)Columns.Delete, "nDelete");
            // dMod backs the nullable Mod property.
            RegisterColumn((int)Columns.Mod, "dMod");
            RegisterColumn((int)Columns.Packeinheit, "fPackeinheit");
            // The int-encoded flag, see VPE above.
            RegisterColumn((int)Columns.VPE, "nVPE");
            RegisterColumn((int)Columns.VPEWert, "fVPEWert");
            RegisterColumn((int)Columns.Suchbegriffe, "cSuchbegriffe");
            RegisterColumn((int)Columns.Taric, "cTaric");
            RegisterColumn((int)Columns.Herkunftsland, "cHerkunftsland");
            RegisterColumn((int)Columns.Steuerklasse, "kSteuerklasse");
            RegisterColumn((int)Columns.Erstelldatum, "dErstelldatum");
            RegisterColumn((int)Columns.Erscheinungsdatum, "dErscheinungsdatum");
            RegisterColumn((int)Columns.Sort, "nSort");
            RegisterColumn((int)Columns.Versandklasse, "kVersandklasse");
            RegisterColumn((int)Columns.ArtGewicht, "fArtGewicht");
            RegisterColumn((int)Columns.HAN, "cHAN");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.ISBN, "cISBN");
            RegisterColumn((int)Columns.UNNummer, "cUNNummer");
            RegisterColumn((int)Columns.Gefahrnr, "cGefahrnr");
            RegisterColumn((int)Columns.ASIN, "cASIN");
            RegisterColumn((int)Columns.EigenschaftKombi, "kEigenschaftKombi");
            RegisterColumn((int)Columns.VaterArtikel, "kVaterArtikel");
            RegisterColumn((int)Columns.IstVater, "nIstVater");
            RegisterColumn((int)Columns.IstMindestbestand, "nIstMindestbestand");
            RegisterColumn((int)Columns.Abnahmeintervall, "fAbnahmeintervall");
            RegisterColumn((int)Columns.Stueckliste, "kStueckliste");
            RegisterColumn((int)Columns.UPC, "cUPC");
            RegisterColumn((int)Columns.Warengruppe, "kWarengruppe");
            RegisterColumn((int)Columns.EPID, "cEPID");
            RegisterColumn((int)Columns.MHD, "nMHD");
            RegisterColumn((int)Columns.Charge, "nCharge");
            RegisterColumn((int)Columns.NichtBestellbar, "nNichtBestellbar");
            RegisterColumn((int)Columns.AmazonVK, "fAmazonVK");
            RegisterColumn((int)Columns.PufferTyp, "nPufferTyp");
            RegisterColumn((int)Columns.Puffer, "nPuffer");
            RegisterColumn((int)Columns.ProzentualePreisStaffelAktiv, "nProzentualePreisStaffelAktiv");
            RegisterColumn((int)Columns.SeriennummernVerfolgung, "nSeriennummernVerfolgung");
            RegisterColumn((int)Columns.Hersteller, "kHersteller");
            RegisterColumn((int)Columns.LieferStatus, "kLieferStatus");
            RegisterColumn((int)Columns.MassEinheit, "kMassEinheit");
            RegisterColumn((int)Columns.MassMenge, "fMassMenge");
            RegisterColumn((int)Columns.GrundPreisEinheit, "kGrundPreisEinheit");
            RegisterColumn((int)Columns.GrundpreisMenge, "fGrundpreisMenge");
            RegisterColumn((int)Columns.Breite, "fBreite");
            RegisterColumn((int)Columns.Hoehe, "fHoehe");
            RegisterColumn((int)Columns.Laenge, "fLaenge");
            RegisterColumn((int)Columns.VPEEinheit, "cVPEEinheit");
            RegisterColumn((int)Columns.LiefertageWennAusverkauft, "nLiefertageWennAusverkauft");
            RegisterColumn((int)Columns.VerkaufsEinheit, "kVerkaufsEinheit");
            RegisterColumn((int)Columns.Bearbeitungszeit, "nBearbeitungszeit");
            RegisterColumn((int)Columns.ZulaufVerfuegbarAm, "dZulaufVerfuegbarAm");
            RegisterColumn((int)Columns.AutomatischeLiefertageberechnung, "nAutomatischeLiefertageberechnung");
            RegisterColumn((int)Columns.LetzterEK, "fLetzterEK");
            RegisterColumn((int)Columns.DLetzterEK, "dLetzterEK");
            RegisterColumn((int)Columns.BenutzerLetzteAenderung, "kBenutzerLetzteAenderung");
            RegisterColumn((int)Columns.ZulaufVerfuegbarMenge, "fZulaufVerfuegbarMenge");
            RegisterColumn((int)Columns.NeuImSortiment, "nNeuImSortiment");
            RegisterColumn((int)Columns.EbayAbgleich, "nEbayAbgleich");
            RegisterColumn((int)Columns.AmazonFNSKU, "cAmazonFNSKU");
            RegisterColumn((int)Columns.Zustand, "kZustand");
            RegisterColumn((int)Columns.Jfsku, "cJfsku");
            RegisterColumn((int)Columns.Definition, "nDefinition");
            RegisterColumn((int)Columns.Sondertyp, "nSondertyp");
            RegisterColumn((int)Columns.NichtRabattfaehig, "nNichtRabattfaehig");
            RegisterColumn((int)Columns.LabelNamen, "cLabelNamen");
            RegisterColumn((int)Columns.IstTeilmengenArtikel, "nIstTeilmengenArtikel");
        }
    }
}
