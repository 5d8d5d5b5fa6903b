/*
 * Maps rows of Verkauf.tAuftragAdresse, the delivery and invoice addresses stored per order, to
 * typed properties, and converts between those rows and the Kunde and Anschrift models. The Build
 * methods assemble an unsaved row from a customer, or from an address with the customer as backup.
 * The Get methods load an order's row filtered by Typ. Convert, ConvertKosi and ConvertToKunde
 * turn a row back into a model. Throughout, Typ 0 marks the delivery address and Typ 1 the invoice
 * address, and DeleteByAuftragId removes both kinds at once.
 */
using System;
using Draderel.Common.Exchange;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Common.Interface;
using Draderel.Utils;
using Draderel.Common.Utils;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TAuftragAdresse : WawiTable, ITransformable<Anschrift>
    {
        public TAuftragAdresse() : base(typeof(Columns)) { }

        public override string TableName { get { return "Verkauf.tAuftragAdresse"; } }
        /// <summary>
        /// HasId is false: there is no single key column, so a row is picked by kAuftrag together
        /// with nTyp, as both Get…ByAuftragId methods and Update do.
        /// </summary>
        public override bool HasId { get { return false; } }

        /// <summary>
        /// Each member indexes a value of the row through GetValue or the indexer, and
        /// RegisterColumns ties it to its database column. Adding a column therefore needs an enum
        /// member, a property and a RegisterColumn call.
        /// </summary>
        private enum Columns
        {
            Auftrag,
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
            Typ,       //! 0 Lieferadresse 1 Rechnungsadresse
            ZolldokumentErforderlich
        }

        /// <summary>
        /// Integer columns are read with GetValue&lt;int&gt;, while string columns cast the
        /// indexer's value to string.
        /// </summary>
        public int Auftrag { get { return GetValue<int>((int)Columns.Auftrag); } set { this[(int)Columns.Auftrag] = value; } }
        public int Kunde { get { return GetValue<int>((int)Columns.Kunde); } set { this[(int)Columns.Kunde] = value; } }
        public string Firma { get { return (string)this[(int)Columns.Firma]; } set { this[(int)Columns.Firma] = value; } }
        public string Anrede { get { return (string)this[(int)Columns.Anrede]; } set { this[(int)Columns.Anrede] = value; } }
        public string Titel { get { return (string)this[(int)Columns.Titel]; } set { this[(int)Columns.Titel] = value; } }
        public string Vorname { get { return (string)this[(int)Columns.Vorname]; } set { this[(int)Columns.Vorname] = value; } }
        public string Name { get { return (string)this[(int)Columns.Name]; } set { this[(int)Columns.Name] = value; } }
        public string Strasse { get { return (string)this[(int)Columns.Strasse]; } set { this[(int)Columns.Strasse] = value; } }
        public string PLZ { get { return (string)this[(int)Columns.PLZ]; } set { this[(int)Columns.PLZ] = value; } }
        public string Ort { get { return (string)this[(int)Columns.Ort]; } set { this[(int)Columns.Ort] = value; } }
        public string Land { get { return (string)this[(int)Columns.Land]; } set { this[(int)Columns.Land] = value; } }
        public string Tel { get { return (string)this[(int)Columns.Tel]; } set { this[(int)Columns.Tel] = value; } }
        public string Zusatz { get { return (string)this[(int)Columns.Zusatz]; } set { this[(int)Columns.Zusatz] = value; } }
        public string AdressZusatz { get { return (string)this[(int)Columns.AdressZusatz]; } set { this[(int)Columns.AdressZusatz] = value; } }
        public string PostID { get { return (string)this[(int)Columns.PostID]; } set { this[(int)Columns.PostID] = value; } }
        public string Mobil { get { return (string)this[(int)Columns.Mobil]; } set { this[(int)Columns.Mobil] = value; } }
        public string Mail { get { return (string)this[(int)Columns.Mail]; } set { this[(int)Columns.Mail] = value; } }
        public string Fax { get { return (string)this[(int)Columns.Fax]; } set { this[(int)Columns.Fax] = value; } }
        public string Bundesland { get { return (string)this[(int)Columns.Bundesland]; } set { this[(int)Columns.Bundesland] = value; } }
        public string ISO { get { return (string)this[(int)Columns.ISO]; } set { this[(int)Columns.ISO] = value; } }
        public int Typ { get { return GetValue<int>((int)Columns.Typ); } set { this[(int)Columns.Typ] = value; } } //0 Lieferadresse, 1 Rechnungsadresse
        public int ZolldokumentErforderlich { get { return GetValue<int>((int)Columns.ZolldokumentErforderlich); } set { this[(int)Columns.ZolldokumentErforderlich] = value; } }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Auftrag, "kAuftrag");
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
            RegisterColumn((int)Columns.Typ, "nTyp");
            // The property ZolldokumentErforderlich maps to the column nZolldokumenteErforderlich,
            // so the spelling here follows the column, not the property.
            RegisterColumn((int)Columns.ZolldokumentErforderlich, "nZolldokumenteErforderlich");
        }

        /// <summary>
        /// Builds an unsaved delivery row (Typ 0) only from the customer's own data and address.
        /// kunde.Adresse is read without null checks, so it must be set. Both ids are cast to int,
        /// which wraps values above int.MaxValue when arithmetic is unchecked.
        /// </summary>
        public static TAuftragAdresse BuildLieferadresse(long auftragId, long kundeId, Kunde kunde)
        {
            if (kunde == null)
                throw new ArgumentNullException("kunde");

            var adr = kunde.Adresse;

            // Street and house number are merged and trimmed: "Hauptstr." and "5" give "Hauptstr.
            // 5", a missing number gives "Hauptstr.", and both missing give "". Semicolons in the
            // remark become commas, so "Hof; links" is stored as "Hof, links". Anrede is never
            // null, while Land and ISO stay null when the address has no country.
            var res = new TAuftragAdresse()
            {
                Auftrag = (int)auftragId,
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
                Strasse = ((adr.Straße ?? string.Empty) + " " + (adr.Hausnummer ?? string.Empty)).Trim(),
                PLZ = adr.PLZ,
                Ort = adr.Ort,
                Bundesland = adr.Bundesland,
                Land = adr.Land?.Deutsch,
                ISO = adr.Land?.Iso2,
                AdressZusatz = adr.Anmerkung?.Replace(";", ","),
                Typ = 0,
                ZolldokumentErforderlich = 0
            };

            return res;
        }

        /// <param name="auftragId"></param>
        /// <param name="kundeId"></param>
        /// <param name="anschrift"></param>
        /// <param name="kunde">Wird nur für fehlende Adresseninfos verwendet</param>
        /// <returns></returns>
        public static TAuftragAdresse BuildLieferadresse(long auftragId, long kundeId, Anschrift anschrift, Kunde kunde)
        {
            // Unlike the customer-only overload, this one accepts an Anschrift whose Adresse is
            // null, because every address field is read with ?.; the customer only fills gaps in
            // mail, country and remark.
            if (anschrift == null)
                throw new ArgumentNullException("anschrift");
            if (kunde == null)
                throw new ArgumentNullException("kunde");

            // kundeAdr is also read with ?., so a customer without an address simply removes those
            // fallbacks.
            var adr = anschrift.Adresse;
            var kundeAdr = kunde.Adresse;

            // Fallbacks, traced: Mail takes anschrift.Email, else kunde.Email, else "". Land and
            // ISO take this address's country, else the customer's, else "". AdressZusatz takes
            // this remark, else anschrift.Zhd, else the customer remark, else "", with ';' turned
            // into ','. PLZ, Ort and Bundesland have no fallback. So an Anschrift without Adresse
            // but with Zhd "Lager 3" stores Strasse "", null PLZ, Ort and Bundesland, and
            // AdressZusatz "Lager 3".
            var res = new TAuftragAdresse()
            {
                Auftrag = (int)auftragId,
                Kunde = (int)kundeId,
                Firma = anschrift.Firma,
                Zusatz = anschrift.FirmenZusatz,
                Titel = anschrift.Titel,
                Anrede = anschrift.Anrede ?? string.Empty,
                Vorname = anschrift.Vorname,
                Name = anschrift.Nachname,
                Tel = anschrift.Telefon,
                Mobil = anschrift.Mobil,
                Fax = anschrift.Fax,
                Mail = anschrift.Email ?? kunde.Email ?? string.Empty,
                Strasse = ((adr?.Straße ?? string.Empty) + " " + (adr?.Hausnummer ?? string.Empty)).Trim(),
                PLZ = anschrift.Adresse?.PLZ,
                Ort = anschrift.Adresse?.Ort,
                Bundesland = anschrift.Adresse?.Bundesland,
                Land = adr?.Land?.Deutsch ?? kundeAdr?.Land?.Deutsch ?? string.Empty,
                ISO = adr?.Land?.Iso2 ?? kundeAdr?.Land?.Iso2 ?? string.Empty,
                AdressZusatz = adr?.Anmerkung != null ? adr.Anmerkung.Replace(";", ",") : (anschrift.Zhd != null ? anschrift.Zhd.Replace(";", ",") : (kundeAdr?.Anmerkung != null ? kundeAdr.Anmerkung.Replace(";", ",") : string.Empty)),
                Typ = 0,
                ZolldokumentErforderlich = 0
            };
            return res;
        }

        /// <summary>
        /// Gibt das Lieferadressobject des Auftrags zurück
        /// </summary>
        /// <param name="wawi"></param>
        /// <param name="auftragId"></param>
        /// <returns></returns>
        public static TAuftragAdresse GetLieferadresseByAuftragId(DatabaseConnector wawi, long auftragId, bool bWithoutCache = false)
        {
            // Non-positive ids return null without running a query.
            if (auftragId <= 0)
                return null;

            // The Typ 0 filter keeps the invoice row of the same order out of the result.
            var selectAction = wawi.Select<TAuftragAdresse>()
                .Where(Columns.Auftrag, auftragId)
                .Where(Columns.Typ, 0);

            // WithoutCache is applied only on request; GetLieferadresseAnschriftByAuftragId always
            // passes false.
            if (bWithoutCache)
                selectAction.WithoutCache();

            return selectAction.ExecuteFirst();
        }

        /// <summary>
        /// Gibt die Lieferanschrift eines Auftrags zurück
        /// </summary>
        /// <param name="wawi"></param>
        /// <param name="auftragId"></param>
        /// <returns></returns>
        public static Anschrift GetLieferadresseAnschriftByAuftragId(DatabaseConnector wawi, long auftragId)
        {
            // When no delivery row is found, or the id is not positive, an empty row is converted,
            // so callers get an Anschrift with unset fields instead of null.
            return (GetLieferadresseByAuftragId(wawi, auftragId, false) ?? new TAuftragAdresse()).Convert();
        }

        /// <param name="auftragId"></param>
        /// <param name="kundeId"></param>
        /// <param name="kunde"></param>
        /// <returns></returns>
        public static TAuftragAdresse BuildRechnungsadresse(long auftragId, long kundeId, Kunde kunde)
        {
            // Same mapping as the customer-only BuildLieferadresse but with Typ 1, which makes the
            // row the invoice address; kunde.Adresse must be non-null here too.
            if (kunde == null)
                throw new ArgumentNullException("kunde");

            var adr = kunde.Adresse;

            var res = new TAuftragAdresse()
            {
                Auftrag = (int)auftragId,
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
                Strasse = ((adr.Straße ?? string.Empty) + " " + (adr.Hausnummer ?? string.Empty)).Trim(),
                PLZ = adr.PLZ,
                Ort = adr.Ort,
                Bundesland = adr.Bundesland,
                Land = adr.Land?.Deutsch,
                ISO = adr.Land?.Iso2,
                AdressZusatz = adr.Anmerkung?.Replace(";", ","),
                Typ = 1,
                ZolldokumentErforderlich = 0
            };
            return res;
        }

        /// <param name="auftragId"></param>
        /// <param name="kundeId"></param>
        /// <param name="anschrift"></param>
        /// <param name="kunde">Wird nur für fehlende Adresseninfos verwendet</param>
        /// <returns></returns>
        public static TAuftragAdresse BuildRechnungsadresse(long auftragId, long kundeId, Anschrift anschrift, Kunde kunde)
        {
            // Same checks and fallback chains as the Anschrift overload of BuildLieferadresse;
            // only Typ 1 differs.
            if (anschrift == null)
                throw new ArgumentNullException("anschrift");
            if (kunde == null)
                throw new ArgumentNullException("kunde");

            var adr = anschrift.Adresse;
            var kundeAdr = kunde.Adresse;

            var res = new TAuftragAdresse()
            {
                Auftrag = (int)auftragId,
                Kunde = (int)kundeId,
                Firma = anschrift.Firma,
                Zusatz = anschrift.FirmenZusatz,
                Titel = anschrift.Titel,
                Anrede = anschrift.Anrede ?? string.Empty,
                Vorname = anschrift.Vorname,
                Name = anschrift.Nachname,
                Tel = anschrift.Telefon,
                Mobil = anschrift.Mobil,
                Fax = anschrift.Fax,
                Mail = anschrift?.Email ?? kunde.Email ?? string.Empty,
                Strasse = ((adr?.Straße ?? string.Empty) + " " + (adr?.Hausnummer ?? string.Empty)).Trim(),
                PLZ = anschrift.Adresse?.PLZ,
                Ort = anschrift.Adresse?.Ort,
                Bundesland = anschrift.Adresse?.Bundesland,
                Land = adr?.Land?.Deutsch ?? kundeAdr?.Land?.Deutsch ?? string.Empty,
                ISO = adr?.Land?.Iso2 ?? kundeAdr?.Land?.Iso2 ?? string.Empty,
                AdressZusatz = adr?.Anmerkung != null ? adr.Anmerkung.Replace(";", ",") : (anschrift.Zhd != null ? anschrift.Zhd.Replace(";", ",") : (kundeAdr?.Anmerkung != null ? kundeAdr.Anmerkung.Replace(";", ",") : string.Empty)),
                Typ = 1,
                ZolldokumentErforderlich = 0
            };
            return res;
        }

        /// <summary>
        /// Gibt nur die Rechnungsadresse des Auftrags zurück, wenn die Rechnungsadresse nicht gefunden wird, dann wird NULL zurückgegeben
        /// </summary>
        /// <param name="wawi"></param>
        /// <param name="auftragId"></param>
        /// <returns></returns>
        public static TAuftragAdresse GetRechnungsadresseByAuftragId(DatabaseConnector wawi, long auftragId, bool bWithoutCache = false)
        {
            // Non-positive ids return null; otherwise only the Typ 1 row of the order is selected.
            if (auftragId <= 0)
                return null;

            var selectAction = wawi.Select<TAuftragAdresse>()
                .Where(Columns.Auftrag, auftragId)
                .Where(Columns.Typ, 1);

            if (bWithoutCache)
                selectAction.WithoutCache();

            return selectAction.ExecuteFirst();
        }

        /// <summary>
        /// Gibt nur die Rechnungsadresse des Auftrags zurück, wenn die Rechnungsadresse nicht gefunden wird, dann wird eine leere Adresse zurückgegeben
        /// </summary>
        /// <param name="wawi"></param>
        /// <param name="auftragId"></param>
        /// <returns></returns>
        public static Anschrift GetRechnungsadresseAnschriftByAuftragId(DatabaseConnector wawi, long auftragId)
        {
            // A missing invoice row becomes an empty Anschrift, matching the summary above, rather
            // than null.
            return (GetRechnungsadresseByAuftragId(wawi, auftragId, false) ?? new TAuftragAdresse()).Convert();
        }

        public static Kunde GetKundeFromRechnungsadresseByAuftragId(DatabaseConnector wawi, long auftragId)
        {
            // Uses the default bWithoutCache of false; a missing row yields a Kunde whose fields
            // are unset apart from an empty Kundennummer.
            return (GetRechnungsadresseByAuftragId(wawi, auftragId) ?? new TAuftragAdresse()).ConvertToKunde();
        }

        /// <summary>
        /// Gibt aus Daten der TAuftragAdresse einen Kunde zurück
        /// </summary>
        /// <returns></returns>
        public Kunde ConvertToKunde()
        {
            // Strasse goes whole into Straße and Hausnummer stays unset, unlike ConvertKosi, which
            // splits it. Titel, Fax and Zusatz are not carried over. Land is resolved through
            // Land.GetLand from the stored country text, which the Build methods fill from
            // Land.Deutsch.
            return new Kunde()
            {
                Firma = this.Firma,
                Anrede = this.Anrede,
                Vorname = this.Vorname,
                Nachname = this.Name,
                Telefon = this.Tel,
                Email = this.Mail,
                Kundennummer = "",
                Mobil = this.Mobil,
                Adresse = new Adresse
                {
                    Anmerkung = this.AdressZusatz,
                    Straße = this.Strasse,
                    Ort = this.Ort,
                    PLZ = this.PLZ,
                    Bundesland = this.Bundesland,
                    Land = Draderel.Common.Interface.Land.GetLand(this.Land)
                }
            };
        }

        /// <param name="wawi"></param>
        /// <param name="auftragId"></param>
        public static void DeleteByAuftragId(DatabaseConnector wawi, long auftragId)
        {
            // Removes every row of the order regardless of Typ. No exception leaves the method: a
            // failing select or loop ends in a logged warning, and each single delete runs through
            // ExceptionUtils.DoCatched.
            try
            {
                foreach (var auftragAdresse in wawi.Select<TAuftragAdresse>().Where(Columns.Auftrag, auftragId).Execute())
                {
                    ExceptionUtils.DoCatched(() => wawi.Delete(auftragAdresse).Execute(), false);
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Short mapping: Strasse stays combined, and Titel, Fax, Mobil and Zusatz are dropped.
        /// </summary>
        public Anschrift Convert()
        {
            //Adress-Properties zusammenstellen:
            var anschrift = new Anschrift
            {
                Firma = this.Firma,
                Anrede = this.Anrede,
                Vorname = this.Vorname,
                Nachname = this.Name,
                Telefon = this.Tel,
                Email = this.Mail,
                Adresse = new Adresse
                {
                    Anmerkung = this.AdressZusatz,
                    Straße = this.Strasse,
                    Ort = this.Ort,
                    PLZ = this.PLZ,
                    Bundesland = this.Bundesland,
                    Land = Draderel.Common.Interface.Land.GetLand(this.Land)
                }
            };

            return anschrift;
        }

        /// <summary>
        /// Fuller mapping: AddressUtils.TrenneStrasseHausnummer divides the combined Strasse into
        /// Str and Hnr parts, and Titel, Fax, Mobil and Zusatz are copied. Zusatz lands in Zhd, so
        /// a FirmenZusatz passed to a Build method comes back as Zhd.
        /// </summary>
        public Anschrift ConvertKosi()
        {
            var strHnr = AddressUtils.TrenneStrasseHausnummer(Strasse);

            //Adress-Properties zusammenstellen:
            var anschrift = new Anschrift
            {
                Firma = this.Firma,
                Anrede = this.Anrede,
                Titel = this.Titel,
                Vorname = this.Vorname,
                Nachname = this.Name,
                Zhd = this.Zusatz,
                Email = this.Mail,
                Telefon = this.Tel,
                Fax = this.Fax,
                Mobil = this.Mobil,
                Adresse = new Adresse
                {
                    Anmerkung = this.AdressZusatz,
                    Straße = strHnr.Str,
                    Hausnummer = strHnr.Hnr,
                    PLZ = this.PLZ,
                    Ort = this.Ort,
                    Bundesland = this.Bundesland,
                    Land = Draderel.Common.Interface.Land.GetLand(this.Land)
                }
            };

            return anschrift;
        }

        public bool Update(DatabaseConnector wawi)
        {
            // Without a positive order number there is no row to match, so it returns false
            // without a query.
            if (Auftrag <= 0)
            {
                return false;
            }

            try
            {
                // Rows are matched by this object's Auftrag and current Typ, so changing Typ
                // before calling Update targets the other address row of the order. The affected
                // row count is not checked; true only means Execute did not throw.
                wawi.Update(this).Where(Columns.Auftrag, Auftrag).Where(Columns.Typ, Typ).Execute();
                return true;
            }
            catch (Exception ex)
            {
                // Failures are logged and reported as false instead of being thrown.
                Log.Warning(ex);
                return false;
            }
        }
    }
}
