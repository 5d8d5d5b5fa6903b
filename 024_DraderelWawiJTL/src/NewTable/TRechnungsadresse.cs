/*
 * Maps rows of the tRechnungsadresse table onto typed properties by column index, loads a row by
 * its key, and turns it into the shared Kunde model. Columns and RegisterColumns together define
 * the index-to-column mapping that every property accessor relies on. GetKunde combines GetById
 * with Convert, so callers receive a Kunde object even when no row exists.
 */
using System;
using System.Data;
using Draderel.Common.Database;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TRechnungsadresse : WawiTable, ITransformable<Kunde>
    {
        public TRechnungsadresse() : base(typeof(Columns))
        {
        }

        public override string TableName => "trechnungsadresse";

        /// <summary>
        /// The customer key is read through GetValue&lt;int&gt;, while the text properties below
        /// cast the raw cell to string directly.
        /// </summary>
        public int Kunde
        {
            get => GetValue<int>((int)Columns.Kunde);
            set => this[(int)Columns.Kunde] = value;
        }

        public string Firma
        {
            get => (string)this[(int)Columns.Firma];
            set => this[(int)Columns.Firma] = value;
        }

        public string Anrede
        {
            get => (string)this[(int)Columns.Anrede];
            set => this[(int)Columns.Anrede] = value;
        }

        public string Titel
        {
            get => (string)this[(int)Columns.Titel];
            set => this[(int)Columns.Titel] = value;
        }

        public string Vorname
        {
            get => (string)this[(int)Columns.Vorname];
            set => this[(int)Columns.Vorname] = value;
        }

        public string Name
        {
            get => (string)this[(int)Columns.Name];
            set => this[(int)Columns.Name] = value;
        }

        public string Strasse
        {
            get => (string)this[(int)Columns.Strasse];
            set => this[(int)Columns.Strasse] = value;
        }

        public string PLZ
        {
            get => (string)this[(int)Columns.PLZ];
            set => this[(int)Columns.PLZ] = value;
        }

        public string Ort
        {
            get => (string)this[(int)Columns.Ort];
            set => this[(int)Columns.Ort] = value;
        }

        public string Land
        {
            get => (string)this[(int)Columns.Land];
            set => this[(int)Columns.Land] = value;
        }

        public string Tel
        {
            get => (string)this[(int)Columns.Tel];
            set => this[(int)Columns.Tel] = value;
        }

        public string Zusatz
        {
            get => (string)this[(int)Columns.Zusatz];
            set => this[(int)Columns.Zusatz] = value;
        }

        public string AdressZusatz
        {
            get => (string)this[(int)Columns.AdressZusatz];
            set => this[(int)Columns.AdressZusatz] = value;
        }

        public string PostID
        {
            get => (string)this[(int)Columns.PostID];
            set => this[(int)Columns.PostID] = value;
        }

        public string Mobil
        {
            get => (string)this[(int)Columns.Mobil];
            set => this[(int)Columns.Mobil] = value;
        }

        public string Mail
        {
            get => (string)this[(int)Columns.Mail];
            set => this[(int)Columns.Mail] = value;
        }

        public string Fax
        {
            get => (string)this[(int)Columns.Fax];
            set => this[(int)Columns.Fax] = value;
        }

        public string Bundesland
        {
            get => (string)this[(int)Columns.Bundesland];
            set => this[(int)Columns.Bundesland] = value;
        }

        public string ISO
        {
            get => (string)this[(int)Columns.ISO];
            set => this[(int)Columns.ISO] = value;
        }

        public string KundenNr
        {
            get => (string)this[(int)Columns.KundenNr];
            set => this[(int)Columns.KundenNr] = value;
        }

        public string ZHaenden
        {
            get => (string)this[(int)Columns.ZHaenden];
            set => this[(int)Columns.ZHaenden] = value;
        }

        /// <summary>
        /// Public so callers can use it in Where filters, as GetById does. Each value is the index
        /// that RegisterColumns binds to a column and that the properties read and write, so a new
        /// member needs a matching registration.
        /// </summary>
        public enum Columns
        {
            ID,
            Kunde,
            Firma,
            Anrede,
            Titel,
            Vorname,
            Name,
            Strasse,
            PLZ,
            Ort,
            Land,
            Tel,
            Zusatz,
            AdressZusatz,
            PostID,
            Mobil,
            Mail,
            Fax,
            Bundesland,
            ISO,
            KundenNr,
            ZHaenden
        }

        protected override void RegisterColumns()
        {
            // kRechnungsAdresse is the key column that GetById filters on through Columns.ID.
            RegisterColumn((int)Columns.ID, "kRechnungsAdresse");
            RegisterColumn((int)Columns.Kunde, "kKunde");
            RegisterColumn((int)Columns.Firma, "cFirma");
            RegisterColumn((int)Columns.Anrede, "cAnrede");
            RegisterColumn((int)Columns.Titel, "cTitel");
            RegisterColumn((int)Columns.Vorname, "cVorname");
            RegisterColumn((int)Columns.Name, "cName");
            RegisterColumn((int)Columns.Strasse, "cStrasse");
            RegisterColumn((int)Columns.PLZ, "cPLZ");
            RegisterColumn((int)Columns.Ort, "cOrt");
            RegisterColumn((int)Columns.Land, "cLand");
            RegisterColumn((int)Columns.Tel, "cTel");
            RegisterColumn((int)Columns.Zusatz, "cZusatz");
            RegisterColumn((int)Columns.AdressZusatz, "cAdressZusatz");
            RegisterColumn((int)Columns.PostID, "cPostID");
            RegisterColumn((int)Columns.Mobil, "cMobil");
            RegisterColumn((int)Columns.Mail, "cMail");
            RegisterColumn((int)Columns.Fax, "cFax");
            RegisterColumn((int)Columns.Bundesland, "cBundesland");
            RegisterColumn((int)Columns.ISO, "cISO");
            RegisterColumn((int)Columns.KundenNr, "cKundenNr");
            RegisterColumn((int)Columns.ZHaenden, "cZHaenden");
        }

        /// <summary>
        /// Ids of zero or below return null without touching the database; when bWithoutCache is
        /// set, WithoutCache is called on the select action before it runs.
        /// </summary>
        public static TRechnungsadresse GetById(DatabaseConnector wawi, long id, bool bWithoutCache = false)
        {
            if (id <= 0)
            {
                return null;
            }

            SelectAction<TRechnungsadresse> action = wawi.Select<TRechnungsadresse>().Where(Columns.ID, id);

            if (bWithoutCache)
            {
                action.WithoutCache();
            }

            return action.ExecuteFirst();
        }

        public static Kunde GetKunde(DatabaseConnector wawi, long id)
        {
            // When GetById gives null, an empty instance is converted instead, so the result is a
            // Kunde with unset fields rather than null.
            return (GetById(wawi, id) ?? new TRechnungsadresse()).Convert();
        }

        /// <summary>
        /// Copies names, contact data, customer number and address into a new Kunde. Name becomes
        /// Nachname, Tel becomes Telefon, Mail becomes Email and AdressZusatz becomes the address
        /// Anmerkung, while the Land text is resolved through Land.GetLand. Titel, Zusatz, PostID,
        /// Fax, ISO, ZHaenden and the Kunde key are not carried over.
        /// </summary>
        public Kunde Convert()
        {
            return new Kunde
            {
                Firma = Firma,
                Anrede = Anrede,
                Vorname = Vorname,
                Nachname = Name,
                Telefon = Tel,
                Email = Mail,
                Kundennummer = KundenNr,
                Mobil = Mobil,
                Adresse = new Adresse
                {
                    Anmerkung = AdressZusatz,
                    Straße = Strasse,
                    Ort = Ort,
                    PLZ = PLZ,
                    Bundesland = Bundesland,
                    Land = Draderel.Common.Interface.Land.GetLand(Land)
                }
            };
        }
    }
}
