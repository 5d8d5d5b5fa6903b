namespace Draderel.Wawi.JTL.NewTable
{
    using System;

    using Draderel.Common.Database;
    using Draderel.Common.Exchange;
    using Draderel.Common.Interface;
    using Draderel.Utils;

    /// <summary>
    /// Repräsentiert einen Wawi Lieferadresse Eintrag.
    /// </summary>
    [Serializable]
    public sealed class TLieferadresse : WawiTable, ITransformable<Anschrift>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TLieferadresse"/> class.
        /// </summary>
        public TLieferadresse()
            : base(typeof(Columns))
        {
        }

        /// <inheritdoc/>
        public override string TableName => "tlieferadresse";

        /// <summary>
        /// Gets or sets the Kunde.
        /// </summary>
        public int Kunde
        {
            // kKunde is stored as int, so the long kundeId is narrowed by the Build methods.
            get => GetValue<int>((int)Columns.Kunde);
            set => this[(int)Columns.Kunde] = value;
        }

        /// <summary>
        /// Gets or sets the Firma.
        /// </summary>
        public string Firma
        {
            get => (string)this[(int)Columns.Firma];
            set => this[(int)Columns.Firma] = value;
        }

        /// <summary>
        /// Gets or sets the Anrede.
        /// </summary>
        public string Anrede
        {
            get => (string)this[(int)Columns.Anrede];
            set => this[(int)Columns.Anrede] = value;
        }

        /// <summary>
        /// Gets or sets the Titel.
        /// </summary>
        public string Titel
        {
            get => (string)this[(int)Columns.Titel];
            set => this[(int)Columns.Titel] = value;
        }

        /// <summary>
        /// Gets or sets the Vorname.
        /// </summary>
        public string Vorname
        {
            get => (string)this[(int)Columns.Vorname];
            set => this[(int)Columns.Vorname] = value;
        }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        public string Name
        {
            get => (string)this[(int)Columns.Name];
            set => this[(int)Columns.Name] = value;
        }

        /// <summary>
        /// Gets or sets the Strasse.
        /// </summary>
        public string Strasse
        {
            get => (string)this[(int)Columns.Strasse];
            set => this[(int)Columns.Strasse] = value;
        }

        /// <summary>
        /// Gets or sets the PLZ.
        /// </summary>
        public string PLZ
        {
            get => (string)this[(int)Columns.PLZ];
            set => this[(int)Columns.PLZ] = value;
        }

        /// <summary>
        /// Gets or sets the Ort.
        /// </summary>
        public string Ort
        {
            get => (string)this[(int)Columns.Ort];
            set => this[(int)Columns.Ort] = value;
        }

        /// <summary>
        /// Gets or sets the Land.
        /// </summary>
        public string Land
        {
            get => (string)this[(int)Columns.Land];
            set => this[(int)Columns.Land] = value;
        }

        /// <summary>
        /// Gets or sets the Tel.
        /// </summary>
        public string Tel
        {
            get => (string)this[(int)Columns.Tel];
            set => this[(int)Columns.Tel] = value;
        }

        /// <summary>
        /// Gets or sets the Zusatz.
        /// </summary>
        public string Zusatz
        {
            get => (string)this[(int)Columns.Zusatz];
            set => this[(int)Columns.Zusatz] = value;
        }

        /// <summary>
        /// Gets or sets the AdressZusatz.
        /// </summary>
        public string AdressZusatz
        {
            get => (string)this[(int)Columns.AdressZusatz];
            set => this[(int)Columns.AdressZusatz] = value;
        }

        /// <summary>
        /// Gets or sets the PostID.
        /// </summary>
        public string PostID
        {
            get => (string)this[(int)Columns.PostID];
            set => this[(int)Columns.PostID] = value;
        }

        /// <summary>
        /// Gets or sets the Mobil.
        /// </summary>
        public string Mobil
        {
            get => (string)this[(int)Columns.Mobil];
            set => this[(int)Columns.Mobil] = value;
        }

        /// <summary>
        /// Gets or sets the Mail.
        /// </summary>
        public string Mail
        {
            get => (string)this[(int)Columns.Mail];
            set => this[(int)Columns.Mail] = value;
        }

        /// <summary>
        /// Gets or sets the Fax.
        /// </summary>
        public string Fax
        {
            get => (string)this[(int)Columns.Fax];
            set => this[(int)Columns.Fax] = value;
        }

        /// <summary>
        /// Gets or sets the Bundesland.
        /// </summary>
        public string Bundesland
        {
            get => (string)this[(int)Columns.Bundesland];
            set => this[(int)Columns.Bundesland] = value;
        }

        /// <summary>
        /// Gets or sets the ISO.
        /// </summary>
        public string ISO
        {
            get => (string)this[(int)Columns.ISO];
            set => this[(int)Columns.ISO] = value;
        }

        /// <inheritdoc/>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kLieferAdresse");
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
        }

        /// <summary>
        /// Erstellt ein <see cref="TLieferadresse"/> aus einem <see cref="Kunde"/>.
        /// </summary>
        /// <param name="kundeId">Die kunde Id für FK.</param>
        /// <param name="kunde">Der Kunde.</param>
        /// <returns>A <see cref="TLieferadresse"/>.</returns>
        public static TLieferadresse Build(long kundeId, Kunde kunde)
        {
            // Only kunde is checked. A null kunde.Adresse makes the adresse accesses below throw.
            if (kunde == null)
            {
                throw new ArgumentNullException(nameof(kunde));
            }

            Adresse adresse = kunde.Adresse;
            // A null Anrede becomes an empty string, while the other name and contact fields pass
            // through as they are, nulls included.
            return new TLieferadresse()
            {
                Kunde = (int)kundeId,
                Firma = kunde.Firma,
                Zusatz = kunde.FirmenZusatz,
                Titel = kunde.Titel,
                Anrede = kunde.Anrede ?? string.Empty,
                Vorname = kunde.Vorname,
                Name = kunde.Nachname,
                Tel = kunde.Telefon,
                Mobil = kunde.Mobil,
                Fax = kunde.Fax,
                Mail = kunde.Email,
                Strasse = ((adresse.Straße ?? string.Empty) + " " + (adresse.Hausnummer ?? string.Empty)).Trim(),
                PLZ = adresse.PLZ,
                Ort = adresse.Ort,
                Bundesland = adresse.Bundesland,
                Land = adresse.Land?.Deutsch,
                ISO = adresse.Land?.Iso2,
                AdressZusatz = adresse.Anmerkung?.Replace(";", ",")
            };
        }

        /// <summary>
        /// Erzeugt aus Kunde und Anschrift eine neue <see cref="TLieferadresse"/> oder <c>null</c>.
        /// </summary>
        /// <param name="kundeId">Die KundeId für den Fremdschlüssel zu Kunde.</param>
        /// <param name="anschrift">Die <see cref="Anschrift"/>.</param>
        /// <param name="kunde">Der <see cref="Kunde"/>.</param>
        /// <returns>Gibt die erzeugte <see cref="TLieferadresse"/> bzw. <c>null</c> zurück.</returns>
        public static TLieferadresse Build(long kundeId, Anschrift anschrift, Kunde kunde)
        {
            if (anschrift == null)
            {
                throw new ArgumentNullException(nameof(anschrift));
            }

            if (kunde == null)
            {
                throw new ArgumentNullException(nameof(kunde));
            }

            // Unlike the single-argument Build, both addresses are read with ?., so a null Adresse
            // on either side is tolerated.
            Adresse lieferAdresse = anschrift.Adresse;
            Adresse kundenAdresse = kunde.Adresse;

            // The contact and name fields come from the Anschrift only. The Kunde is used purely
            // as a fallback for mail, country and remark.
            TLieferadresse lieferadresse = new TLieferadresse() { Kunde = (int)kundeId, Firma = anschrift.Firma, Zusatz = anschrift.FirmenZusatz, Titel = anschrift.Titel };
            lieferadresse.Anrede = anschrift.Anrede ?? string.Empty;
            lieferadresse.Vorname = anschrift.Vorname;
            lieferadresse.Name = anschrift.Nachname;
            lieferadresse.Tel = anschrift.Telefon;
            lieferadresse.Mobil = anschrift.Mobil;
            lieferadresse.Fax = anschrift.Fax;
            // Mail falls back to the customer's email and then to an empty string, so it is never
            // null here.
            lieferadresse.Mail = anschrift.Email ?? kunde.Email ?? string.Empty;
            // Street and house number are joined with a space and trimmed, so "Hauptstr" plus "5"
            // becomes "Hauptstr 5", and with both empty the result is "".
            lieferadresse.Strasse = ((lieferAdresse?.Straße ?? string.Empty) + " " + (lieferAdresse?.Hausnummer ?? string.Empty)).Trim();
            lieferadresse.PLZ = anschrift.Adresse?.PLZ;
            lieferadresse.Ort = anschrift.Adresse?.Ort;
            lieferadresse.Bundesland = anschrift.Adresse?.Bundesland;
            // Country name and ISO fall back separately. A delivery country with a null Deutsch
            // but a set Iso2 can mix the customer's name with the delivery ISO.
            lieferadresse.Land = lieferAdresse?.Land?.Deutsch ?? kundenAdresse?.Land?.Deutsch ?? string.Empty;
            lieferadresse.ISO = lieferAdresse?.Land?.Iso2 ?? kundenAdresse?.Land?.Iso2 ?? string.Empty;
            // Semicolons are turned into commas. The first non-null of delivery remark, Zhd and
            // customer remark is used, and an empty but non-null string stops the chain.
            lieferadresse.AdressZusatz = lieferAdresse?.Anmerkung?.Replace(";", ",")
                   ?? anschrift.Zhd?.Replace(";", ",")
                   ?? kundenAdresse?.Anmerkung?.Replace(";", ",")
                   ?? string.Empty;

            return lieferadresse;
        }

        /// <summary>
        /// Gets a TLieferadresse with passed wawi id or null.
        /// </summary>
        /// <param name="wawi">The <see cref="DatabaseConnector"/>.</param>
        /// <param name="id">The wawi id.</param>
        /// <param name="bWithoutCache">Set <c>true</c> to avoid caching.</param>
        /// <returns>A <see cref="TLieferadresse"/> or null.</returns>
        public static TLieferadresse GetById(DatabaseConnector wawi, long id, bool bWithoutCache = false)
        {
            // Ids of zero or below skip the query and return null.
            if (id <= 0)
            {
                return null;
            }

            SelectAction<TLieferadresse> selectAction = wawi.Select<TLieferadresse>()
                                                            .Where(TLieferadresse.Columns.ID, id);

            if (bWithoutCache)
            {
                // WithoutCache is called without reassignment, so this relies on it changing
                // selectAction itself.
                selectAction.WithoutCache();
            }

            return selectAction.ExecuteFirst();
        }

        /// <summary>
        /// Returns the Anschrift with supplied id.
        /// </summary>
        /// <param name="wawi">The <see cref="DatabaseConnector"/>.</param>
        /// <param name="id">The Anschrift Id.</param>
        /// <returns>An <see cref="Anschrift"/>, else a new empty <see cref="Anschrift"/>.</returns>
        public static Anschrift GetAnschrift(DatabaseConnector wawi, long id)
        {
            // An unknown id yields an Anschrift built from an empty row rather than null.
            return (GetById(wawi, id) ?? new TLieferadresse()).Convert();
        }

        /// <summary>
        /// Konvertiert diese Instanz nach <see cref="ITransformable{OUT}"/>
        /// </summary>
        /// <returns>Das Objekt nach der Konvertierung.</returns>
        public Anschrift Convert()
        {
            // Strasse is passed through whole into Straße, with no Hausnummer, and Titel, Mobil
            // and Fax are not mapped. ConvertKosi differs on these points.
            return new Anschrift()
            {
                Firma = Firma,
                Anrede = Anrede,
                Vorname = Vorname,
                Nachname = Name,
                Telefon = Tel,
                Email = Mail,
                Adresse = new Adresse()
                {
                    Anmerkung = AdressZusatz,
                    Straße = Strasse,
                    Ort = Ort,
                    PLZ = PLZ,
                    Bundesland = Bundesland,
                    Land = Draderel.Common.Interface.Land.GetLand(Land),
                }
            };
        }

        /// <summary>
        /// Konvertiert diese Instanz nach <see cref="Anschrift"/> in einer KOSI kompatiblen weise.
        /// </summary>
        /// <returns>Das Objekt nach der Konvertierung.</returns>
        public Anschrift ConvertKosi()
        {
            // The stored street is split back into street and house number, reversing the
            // concatenation done in Build.
            StrHnr strnr = AddressUtils.TrenneStrasseHausnummer(Strasse);

            return new Anschrift()
            {
                Firma = Firma,
                Anrede = Anrede,
                Titel = Titel,
                Vorname = Vorname,
                Nachname = Name,
                Zhd = Zusatz,
                Email = Mail,

                Telefon = Tel,
                Fax = Fax,
                Mobil = Mobil,
                Adresse = new Adresse()
                {
                    Anmerkung = AdressZusatz,
                    Straße = strnr.Str,
                    Hausnummer = strnr.Hnr,
                    PLZ = PLZ,
                    Ort = Ort,
                    Bundesland = Bundesland,
                    Land = Draderel.Common.Interface.Land.GetLand(Land),
                },
            };
        }

        /// <summary>
        /// Enthält die Spalten.
        /// </summary>
        private enum Columns
        {
            /// <summary>
            /// Entspricht der Spalte "kLieferAdresse".
            /// </summary>
            ID = 0,

            /// <summary>
            /// Entspricht der Spalte "kKunde".
            /// </summary>
            Kunde = 1,

            /// <summary>
            /// Entspricht der Spalte "cFirma".
            /// </summary>
            Firma = 2,

            /// <summary>
            /// Entspricht der Spalte "cAnrede".
            /// </summary>
            Anrede = 3,

            /// <summary>
            /// Entspricht der Spalte "cTitel".
            /// </summary>
            Titel = 4,

            /// <summary>
            /// Entspricht der Spalte "cVorname".
            /// </summary>
            Vorname = 5,

            /// <summary>
            /// Entspricht der Spalte "cName".
            /// </summary>
            Name = 6,

            /// <summary>
            /// Entspricht der Spalte "cStrasse".
            /// </summary>
            Strasse = 7,

            /// <summary>
            /// Entspricht der Spalte "cPLZ".
            /// </summary>
            PLZ = 8,

            /// <summary>
            /// Entspricht der Spalte "cOrt".
            /// </summary>
            Ort = 9,

            /// <summary>
            /// Entspricht der Spalte "cLand".
            /// </summary>
            Land = 10,

            /// <summary>
            /// Entspricht der Spalte "cTel".
            /// </summary>
            Tel = 11,

            /// <summary>
            /// Entspricht der Spalte "cZusatz".
            /// </summary>
            Zusatz = 12,

            /// <summary>
            /// Entspricht der Spalte "cAdressZusatz".
            /// </summary>
            AdressZusatz = 13,

            /// <summary>
            /// Entspricht der Spalte "cPostID".
            /// </summary>
            PostID = 14,

            /// <summary>
            /// Entspricht der Spalte "cMobil".
            /// </summary>
            Mobil = 15,

            /// <summary>
            /// Entspricht der Spalte "cMail".
            /// </summary>
            Mail = 16,

            /// <summary>
            /// Entspricht der Spalte "cFax".
            /// </summary>
            Fax = 17,

            /// <summary>
            /// Entspricht der Spalte "cBundesland".
            /// </summary>
            Bundesland = 18,

            /// <summary>
            /// Entspricht der Spalte "cISO".
            /// </summary>
            ISO = 19
        }
    }
}
