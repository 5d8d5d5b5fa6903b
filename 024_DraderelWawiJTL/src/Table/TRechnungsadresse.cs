/*
 * Maps a billing address row of trechnungsadresse (customer key, name parts, postal address and
 * contact fields) and turns it into a common Kunde with a nested Adresse. RegisterColumns calls
 * base.RegisterColumn to bind each Columns index to its column name. GetKunde loads one row for an
 * order and hands it to Convert. When no row is found it converts a newly created empty instance
 * instead, so the caller gets a Kunde object rather than null.
 */
using System;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.Table
{

    [Serializable]
    public sealed class TRechnungsadresse : WawiTable, ITransformable<Kunde>
    {
        /// <summary>
        /// Public enum; each index must match its base.RegisterColumn call below, for example Kunde
        /// = 1 pairs with kKunde and ZHaenden = 21 with cZHaenden.
        /// </summary>
        public enum Columns : int
        {
            ID = 0,
            Kunde = 1,
            Firma = 2,
            Anrede = 3,
            Titel = 4,
            Vorname = 5,
            Name = 6,
            Strasse = 7,
            PLZ = 8,
            Ort = 9,
            Land = 10,
            Tel = 11,
            Zusatz = 12,
            AdressZusatz = 13,
            PostID = 14,
            Mobil = 15,
            Mail = 16,
            Fax = 17,
            Bundesland = 18,
            ISO = 19,
            KundenNr = 20,
            ZHaenden = 21
        }

        public override string TableName { get { return "trechnungsadresse"; } }

        public TRechnungsadresse() : base(typeof(Columns)) { }

        /// <summary>
        /// Read as long, while most keys in these tables are read as int.
        /// </summary>
        public long Kunde
        {
            get { return (long)this.GetValue<long>((int)Columns.Kunde); }
            set { this[(int)Columns.Kunde] = value; }
        }

        public string Firma
        {
            get { return (string)this[(int)Columns.Firma]; }
            set { this[(int)Columns.Firma] = value; }
        }

        public string Anrede
        {
            get { return (string)this[(int)Columns.Anrede]; }
            set { this[(int)Columns.Anrede] = value; }
        }

        public string Titel
        {
            get { return (string)this[(int)Columns.Titel]; }
            set { this[(int)Columns.Titel] = value; }
        }

        public string Vorname
        {
            get { return (string)this[(int)Columns.Vorname]; }
            set { this[(int)Columns.Vorname] = value; }
        }

        public string Name
        {
            get { return (string)this[(int)Columns.Name]; }
            set { this[(int)Columns.Name] = value; }
        }

        public string Strasse
        {
            get { return (string)this[(int)Columns.Strasse]; }
            set { this[(int)Columns.Strasse] = value; }
        }

        public string PLZ
        {
            get { return (string)this[(int)Columns.PLZ]; }
            set { this[(int)Columns.PLZ] = value; }
        }

        public string Ort
        {
            get { return (string)this[(int)Columns.Ort]; }
            set { this[(int)Columns.Ort] = value; }
        }

        public string Land
        {
            get { return (string)this[(int)Columns.Land]; }
            set { this[(int)Columns.Land] = value; }
        }

        public string Tel
        {
            get { return (string)this[(int)Columns.Tel]; }
            set { this[(int)Columns.Tel] = value; }
        }

        public string Zusatz
        {
            get { return (string)this[(int)Columns.Zusatz]; }
            set { this[(int)Columns.Zusatz] = value; }
        }

        public string AdressZusatz
        {
            get { return (string)this[(int)Columns.AdressZusatz]; }
            set { this[(int)Columns.AdressZusatz] = value; }
        }

        public string PostID
        {
            get { return (string)this[(int)Columns.PostID]; }
            set { this[(int)Columns.PostID] = value; }
        }

        public string Mobil
        {
            get { return (string)this[(int)Columns.Mobil]; }
            set { this[(int)Columns.Mobil] = value; }
        }

        public string Mail
        {
            get { return (string)this[(int)Columns.Mail]; }
            set { this[(int)Columns.Mail] = value; }
        }

        public string Fax
        {
            get { return (string)this[(int)Columns.Fax]; }
            set { this[(int)Columns.Fax] = value; }
        }

        public string Bundesland
        {
            get { return (string)this[(int)Columns.Bundesland]; }
            set { this[(int)Columns.Bundesland] = value; }
        }

        public string ISO
        {
            get { return (string)this[(int)Columns.ISO]; }
            set { this[(int)Columns.ISO] = value; }
        }

        public string KundenNr
        {
            get { return (string)this[(int)Columns.KundenNr]; }
            set { this[(int)Columns.KundenNr] = value; }
        }

        public string ZHaenden
        {
            get { return (string)this[(int)Columns.ZHaenden]; }
            set { this[(int)Columns.ZHaenden] = value; }
        }

        protected override void RegisterColumns()
        {
            base.RegisterColumn((int)Columns.ID, "kRechnungsAdresse");
            base.RegisterColumn((int)Columns.Kunde, "kKunde");
            base.RegisterColumn((int)Columns.Firma, "cFirma");
            base.RegisterColumn((int)Columns.Anrede, "cAnrede");
            base.RegisterColumn((int)Columns.Titel, "cTitel");
            base.RegisterColumn((int)Columns.Vorname, "cVorname");
            base.RegisterColumn((int)Columns.Name, "cName");
            base.RegisterColumn((int)Columns.Strasse, "cStrasse");
            base.RegisterColumn((int)Columns.PLZ, "cPLZ");
            base.RegisterColumn((int)Columns.Ort, "cOrt");
            base.RegisterColumn((int)Columns.Land, "cLand");
            base.RegisterColumn((int)Columns.Tel, "cTel");
            base.RegisterColumn((int)Columns.Zusatz, "cZusatz");
            base.RegisterColumn((int)Columns.AdressZusatz, "cAdressZusatz");
            base.RegisterColumn((int)Columns.PostID, "cPostID");
            base.RegisterColumn((int)Columns.Mobil, "cMobil");
            base.RegisterColumn((int)Columns.Mail, "cMail");
            base.RegisterColumn((int)Columns.Fax, "cFax");
            base.RegisterColumn((int)Columns.Bundesland, "cBundesland");
            base.RegisterColumn((int)Columns.ISO, "cISO");
            base.RegisterColumn((int)Columns.KundenNr, "cKundenNr");
            base.RegisterColumn((int)Columns.ZHaenden, "cZHaenden");
        }

        /// <summary>
        /// The ?? fallback means a missing row still yields a Kunde, so callers cannot detect a
        /// missing billing address by checking for null.
        /// </summary>
        public static Kunde GetKunde( DatabaseConnector wawi, Bestellung bestellung )
        {
            TRechnungsadresse jtlKunde = wawi.Select<TRechnungsadresse>().Where( Columns.ID, bestellung.WawiId, false ).ExecuteFirst() ?? new TRechnungsadresse();
            return jtlKunde.Convert();
        }

        /// <summary>
        /// Copies only some fields: Name becomes Nachname, Tel becomes Telefon, Mail becomes Email
        /// and KundenNr becomes Kundennummer. Titel, Zusatz, PostID, Fax, ISO and ZHaenden are not
        /// carried over.
        /// </summary>
        public Kunde Convert()
        {
            var kunde = new Kunde();

            kunde.Firma = Firma;
            kunde.Anrede = Anrede;
            kunde.Vorname = Vorname;
            kunde.Nachname = Name;
            kunde.Telefon = Tel;
            kunde.Email = Mail;
            kunde.Kundennummer = KundenNr;
            kunde.Mobil = Mobil;

            // A new Adresse is created on each call, so returned customers never share an address
            // object. AdressZusatz ends up as Anmerkung.
            kunde.Adresse = new Adresse();
            kunde.Adresse.Anmerkung = AdressZusatz;
            kunde.Adresse.Straße = Strasse;
            kunde.Adresse.Ort = Ort;
            kunde.Adresse.PLZ = PLZ;
            kunde.Adresse.Bundesland = Bundesland;
            // The full name Common.Interface.Land is needed because inside this class a bare Land
            // refers to the string property. The country text is passed to Land.GetLand, and the
            // cISO column is not used.
            kunde.Adresse.Land = Common.Interface.Land.GetLand( Land );

            return kunde;
        }
    }

}
