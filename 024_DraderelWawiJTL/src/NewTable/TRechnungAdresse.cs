/*
 * Maps rows of the invoice address table Rechnung.tRechnungAdresse and writes the address rows for
 * a newly created invoice. Each column is addressed by its position in the Columns enum, and
 * RegisterColumns ties each position to its database column name. Non-null string properties pass
 * through Cut with a per-column limit before being stored. CreateRechnungAdressen writes two rows
 * per invoice: first the billing address (Typ 1), then the delivery address (Typ 0). Each comes
 * from the invoice or, as a fallback, from the order's address, and every insert is recorded in
 * rollupDic. Rollup later deletes rows by invoice id.
 */
namespace Draderel.Wawi.JTL.NewTable
{
    using System;
    using System.Collections.Generic;
    using Draderel.Common.Database;
    using Draderel.Common.Database.Unicorn;
    using Draderel.Common.Interface;
    using Draderel.Common.Logging;
    using Draderel.Utils;
    using Draderel.Wawi.JTL.Utils;

    /// <summary>
    /// Klasse für TRechnungAdresse aus Rechnung.tRechnungAdresse.
    /// </summary>
    [Serializable]
    public sealed class TRechnungAdresse : WawiTable
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TRechnungAdresse"/> class.
        /// </summary>
        public TRechnungAdresse()
            : base(typeof(Columns))
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a value indicating whether the table has an id.
        /// </summary>
        public override bool HasId =>
            false;

        /// <summary>
        /// Gets table name.
        /// </summary>
        public override string TableName =>
            "Rechnung.tRechnungAdresse";

        // Lokale Eigenschaften

        /// <summary>
        /// Gets or sets rechnung-Id.
        /// </summary>
        public int Rechnung
        {
            get
            {
                // Integer columns are read through the typed GetValue<int> helper rather than the
                // raw indexer cast used by the string properties.
                return base.GetValue<int>((int)Columns.Rechnung);
            }

            set
            {
                // Integer ids are stored without any length handling, and the cast to int on the
                // enum picks the column slot.
                this[(int)Columns.Rechnung] = value;
            }
        }

        /// <summary>
        /// Gets or sets kunden-Id.
        /// </summary>
        public int Kunde
        {
            get
            {
                // Customer id is copied from the TRechnung row in both address branches, so
                // billing and delivery rows always carry the same customer.
                return base.GetValue<int>((int)Columns.Kunde);
            }

            set
            {
                this[(int)Columns.Kunde] = value;
            }
        }

        /// <summary>
        /// Gets or sets firma.
        /// </summary>
        public string Firma
        {
            get
            {
                // String getters hand back whatever object sits in the column slot, cast directly
                // to string.
                return (string)this[(int)Columns.Firma];
            }

            set
            {
                // A null value stays null because of the null-conditional, and any other value is
                // passed through Cut with the column limit 128. Every other string setter follows
                // the same pattern with its own limit.
                this[(int)Columns.Firma] = value?.Cut(128);
            }
        }

        /// <summary>
        /// Gets or sets anrede.
        /// </summary>
        public string Anrede
        {
            get
            {
                return (string)this[(int)Columns.Anrede];
            }

            set
            {
                // Limit 30, the same as Tel, Mobil and Fax.
                this[(int)Columns.Anrede] = value?.Cut(30);
            }
        }

        /// <summary>
        /// Gets or sets titel.
        /// </summary>
        public string Titel
        {
            get
            {
                return (string)this[(int)Columns.Titel];
            }

            set
            {
                this[(int)Columns.Titel] = value?.Cut(64);
            }
        }

        /// <summary>
        /// Gets or sets vorname.
        /// </summary>
        public string Vorname
        {
            get
            {
                return (string)this[(int)Columns.Vorname];
            }

            set
            {
                // Vorname, Name, Strasse, Ort, Land, Adresszusatz, PostID, Mail and Bundesland all
                // share the limit 255.
                this[(int)Columns.Vorname] = value?.Cut(255);
            }
        }

        /// <summary>
        /// Gets or sets nachname.
        /// </summary>
        public string Name
        {
            get
            {
                return (string)this[(int)Columns.Name];
            }

            set
            {
                // The property is called Name but it holds the surname, filled from Nachname in
                // the invoice branch.
                this[(int)Columns.Name] = value?.Cut(255);
            }
        }

        /// <summary>
        /// Gets or sets strasse.
        /// </summary>
        public string Strasse
        {
            get
            {
                return (string)this[(int)Columns.Strasse];
            }

            set
            {
                this[(int)Columns.Strasse] = value?.Cut(255);
            }
        }

        /// <summary>
        /// Gets or sets plz.
        /// </summary>
        public string PLZ
        {
            get
            {
                return (string)this[(int)Columns.PLZ];
            }

            set
            {
                // Postal code is limited to 24 characters.
                this[(int)Columns.PLZ] = value?.Cut(24);
            }
        }

        /// <summary>
        /// Gets or sets ort.
        /// </summary>
        public string Ort
        {
            get
            {
                return (string)this[(int)Columns.Ort];
            }

            set
            {
                this[(int)Columns.Ort] = value?.Cut(255);
            }
        }

        /// <summary>
        /// Gets or sets land.
        /// </summary>
        public string Land
        {
            get
            {
                return (string)this[(int)Columns.Land];
            }

            set
            {
                this[(int)Columns.Land] = value?.Cut(255);
            }
        }

        /// <summary>
        /// Gets or sets tel.
        /// </summary>
        public string Tel
        {
            get
            {
                return (string)this[(int)Columns.Tel];
            }

            set
            {
                this[(int)Columns.Tel] = value?.Cut(30);
            }
        }

        /// <summary>
        /// Gets or sets zusatz.
        /// </summary>
        public string Zusatz
        {
            get
            {
                return (string)this[(int)Columns.Zusatz];
            }

            set
            {
                // Zusatz is limited to 60, while Adresszusatz below allows 255. The two hold
                // different data: the company suffix and the address note respectively.
                this[(int)Columns.Zusatz] = value?.Cut(60);
            }
        }

        /// <summary>
        /// Gets or sets adresszusatz.
        /// </summary>
        public string Adresszusatz
        {
            get
            {
                return (string)this[(int)Columns.Adresszusatz];
            }

            set
            {
                this[(int)Columns.Adresszusatz] = value?.Cut(255);
            }
        }

        /// <summary>
        /// Gets or sets post-Id.
        /// </summary>
        public string PostID
        {
            get
            {
                return (string)this[(int)Columns.PostID];
            }

            set
            {
                this[(int)Columns.PostID] = value?.Cut(255);
            }
        }

        /// <summary>
        /// Gets or sets mobil.
        /// </summary>
        public string Mobil
        {
            get
            {
                return (string)this[(int)Columns.Mobil];
            }

            set
            {
                this[(int)Columns.Mobil] = value?.Cut(30);
            }
        }

        /// <summary>
        /// Gets or sets mail.
        /// </summary>
        public string Mail
        {
            get
            {
                return (string)this[(int)Columns.Mail];
            }

            set
            {
                this[(int)Columns.Mail] = value?.Cut(255);
            }
        }

        /// <summary>
        /// Gets or sets fax.
        /// </summary>
        public string Fax
        {
            get
            {
                return (string)this[(int)Columns.Fax];
            }

            set
            {
                this[(int)Columns.Fax] = value?.Cut(30);
            }
        }

        /// <summary>
        /// Gets or sets bundesland.
        /// </summary>
        public string Bundesland
        {
            get
            {
                return (string)this[(int)Columns.Bundesland];
            }

            set
            {
                this[(int)Columns.Bundesland] = value?.Cut(255);
            }
        }

        /// <summary>
        /// Gets or sets iso.
        /// </summary>
        public string ISO
        {
            get
            {
                return (string)this[(int)Columns.ISO];
            }

            set
            {
                // ISO is limited to 5 characters and is filled from the country's two-letter code,
                // or with the empty string when none is available.
                this[(int)Columns.ISO] = value?.Cut(5);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether customs documents are required.
        /// </summary>
        public bool ZolldokumenteErforderlich
        {
            get
            {
                // The flag is stored as an integer in nZolldokumenteErforderlich, and
                // DecodeIntBool and EncodeIntBool convert between that integer and bool.
                return this.DecodeIntBool((int)Columns.ZolldokumenteErforderlich);
            }

            set
            {
                this.EncodeIntBool((int)Columns.ZolldokumenteErforderlich, value);
            }
        }

        /// <summary>
        /// Gets or sets typ (0 = Lieferadresse, 1 = Rechnungsadresse).
        /// </summary>
        public int Typ
        {
            get
            {
                // Typ separates the two rows written per invoice: CreateRechnungAdressen sets 1
                // for the billing address and 0 for the delivery address.
                return base.GetValue<int>((int)Columns.Typ);
            }

            set
            {
                this[(int)Columns.Typ] = value;
            }
        }

        /// <summary>
        /// Registriert die Spalten.
        /// </summary>
        protected override void RegisterColumns()
        {
            // Registration follows the Columns enum order, so the slot index and column name stay
            // paired. A new column needs an enum member, a property and a line here.
            this.RegisterColumn((int)Columns.Rechnung, "kRechnung");
            this.RegisterColumn((int)Columns.Kunde, "kKunde");
            this.RegisterColumn((int)Columns.Firma, "cFirma");
            this.RegisterColumn((int)Columns.Anrede, "cAnrede");
            this.RegisterColumn((int)Columns.Titel, "cTitel");
            this.RegisterColumn((int)Columns.Vorname, "cVorname");
            this.RegisterColumn((int)Columns.Name, "cName");
            this.RegisterColumn((int)Columns.Strasse, "cStrasse");
            this.RegisterColumn((int)Columns.PLZ, "cPLZ");
            this.RegisterColumn((int)Columns.Ort, "cOrt");
            this.RegisterColumn((int)Columns.Land, "cLand");
            this.RegisterColumn((int)Columns.Tel, "cTel");
            this.RegisterColumn((int)Columns.Zusatz, "cZusatz");
            this.RegisterColumn((int)Columns.Adresszusatz, "cAdresszusatz");
            this.RegisterColumn((int)Columns.PostID, "cPostID");
            this.RegisterColumn((int)Columns.Mobil, "cMobil");
            this.RegisterColumn((int)Columns.Mail, "cMail");
            this.RegisterColumn((int)Columns.Fax, "cFax");
            this.RegisterColumn((int)Columns.Bundesland, "cBundesland");
            this.RegisterColumn((int)Columns.ISO, "cISO");
            // The n prefix marks the integer-encoded flag, matching the DecodeIntBool and
            // EncodeIntBool use in the property.
            this.RegisterColumn((int)Columns.ZolldokumenteErforderlich, "nZolldokumenteErforderlich");
            this.RegisterColumn((int)Columns.Typ, "nTyp");
        }

        // STATIC ----------------------------------------------------------------------------------

        /// <summary>
        /// Erstellt die TRechnungAdresse-Objekte für die Rechnung.
        /// </summary>
        /// <param name="wawi">Wawi-Datenbankkonnektor.</param>
        /// <param name="bestellung">Bestellung.</param>
        /// <param name="rechnung">Rechnung.</param>
        /// <param name="tRechnung">TRechnung.</param>
        /// <param name="rollupDic">rollupDic.</param>
        /// <param name="shop">shop.</param>
        /// <returns>Ob alles erstellt werden konnte.</returns>
        public static bool CreateRechnungAdressen(
            DatabaseConnector wawi,
            Bestellung bestellung,
            Rechnung rechnung,
            TRechnung tRechnung,
            ref Dictionary<string, List<long>> rollupDic,
            UShop shop)
        {
            // The outer try turns any exception not caught further in into a logged warning and a
            // false result.
            try
            {
                // The billing address is handled first, then the delivery address. An early return
                // false leaves any row already inserted in the database, but its invoice id has
                // already been added to rollupDic.
                bool rechnungAdresseCreated = false;

                // Both the address record and its Adresse part must be present. Otherwise the
                // invoice data is skipped and the order's billing address is used instead.
                if (rechnung.Rechnungsadresse != null && rechnung.Rechnungsadresse.Adresse != null)
                {
                    // This catch only sees exceptions thrown outside the two inner try blocks,
                    // such as in the constructor. In that case it clears the flag so that the
                    // fallback from the order runs. Failures inside the inner blocks return false
                    // and do not fall back.
                    try
                    {
                        TRechnungAdresse rAdr = new TRechnungAdresse();
                        try
                        {
                            // The invoice id is narrowed to int to fit the kRechnung column, and
                            // it is the key Rollup deletes by.
                            rAdr.Rechnung = (int)tRechnung.Id;
                            rAdr.Kunde = tRechnung.Kunde;
                            rAdr.Firma = rechnung.Rechnungsadresse.Firma;
                            rAdr.Anrede = rechnung.Rechnungsadresse.Anrede;
                            rAdr.Titel = rechnung.Rechnungsadresse.Titel;
                            rAdr.Vorname = rechnung.Rechnungsadresse.Vorname;
                            rAdr.Name = rechnung.Rechnungsadresse.Nachname;
                            rAdr.Strasse = rechnung.Rechnungsadresse.Adresse.StrHr;
                            rAdr.PLZ = rechnung.Rechnungsadresse.Adresse.PLZ;
                            rAdr.Ort = rechnung.Rechnungsadresse.Adresse.Ort;
                            // Land is dereferenced here without a null check, so a missing country
                            // throws. The exception is caught below, and the method returns false
                            // without trying the order address.
                            rAdr.Land = rechnung.Rechnungsadresse.Adresse.Land.Deutsch;
                            rAdr.Tel = rechnung.Rechnungsadresse.Telefon;
                            rAdr.Zusatz = rechnung.Rechnungsadresse.FirmenZusatz;
                            // The address note takes priority over Zhd, and semicolons in either
                            // are replaced by commas. For example, "Hinterhaus; 2. OG" becomes
                            // "Hinterhaus, 2. OG". If both are null, the field is the empty
                            // string.
                            rAdr.Adresszusatz = rechnung.Rechnungsadresse.Adresse.Anmerkung != null ? rechnung.Rechnungsadresse.Adresse.Anmerkung.Replace(";", ",") : rechnung.Rechnungsadresse.Zhd != null ? rechnung.Rechnungsadresse.Zhd.Replace(";", ",") : string.Empty;
                            // Addresses taken from the invoice carry no PostID, while the fallback
                            // path copies it from the order address.
                            rAdr.PostID = string.Empty;
                            rAdr.Mobil = rechnung.Rechnungsadresse.Mobil;
                            rAdr.Mail = rechnung.Rechnungsadresse.Email;
                            rAdr.Fax = rechnung.Rechnungsadresse.Fax;
                            rAdr.Bundesland = rechnung.Rechnungsadresse.Adresse.Bundesland;
                            // Resolves to the two-letter code, or to the empty string when
                            // Adresse, Land or Iso2 is null.
                            rAdr.ISO = rechnung.Rechnungsadresse.Adresse?.Land?.Iso2 ?? string.Empty;
                            // Invoice-sourced addresses never request customs documents. Only the
                            // order-address fallback can carry a true value here.
                            rAdr.ZolldokumenteErforderlich = false;
                            rAdr.Typ = 1;
                        } catch (Exception ex)
                        {
                            Log.Warning(
                                      "Das tRechnungsAdresse-Objekt für die Erzeugung der Rechnungsadresse (für die Rechnungserzeugung) konnte nicht befüllt werden (#1). Genaue Fehlermeldung: " +
                                      ex.Message, shop);
                            return false;
                        }

                        try
                        {
                            // Only after a successful insert is the flag set and the invoice id
                            // recorded under the key TRechnungAdresse. The caller can pass the
                            // collected ids to Rollup to remove these rows again.
                            wawi.Insert(rAdr);
                            rechnungAdresseCreated = true;
                            // The same invoice id is added once per inserted address row, so a
                            // full run adds it twice. Rollup deletes all rows for that id in one
                            // statement, so a repeated id only repeats a delete that finds
                            // nothing.
                            RollupUtils.AddEntry(ref rollupDic, nameof(TRechnungAdresse), rAdr.Rechnung);
                        } catch (Exception ex)
                        {
                            Log.Warning(
                                      "Die Rechnungsadresse (für die Rechnungserzeugung) konnte nicht in die Datenbank eingefügt werden (#1). Genaue Fehlermeldung: " +
                                      ex.Message, shop);
                            return false;
                        }
                    } catch (Exception ex)
                    {
                        Log.Warning(ex, shop);
                        rechnungAdresseCreated = false;
                    }
                }

                // The fallback runs when the invoice had no usable billing address or when the
                // outer catch at the inner level cleared the flag.
                if (!rechnungAdresseCreated)
                {
                    // The billing address is looked up on the order via bestellung.WawiId. If no
                    // order address is found either, the whole method reports failure.
                    TAuftragAdresse vAdr = TAuftragAdresse.GetRechnungsadresseByAuftragId(wawi, bestellung.WawiId, false);
                    if (vAdr == null)
                    {
                        Log.Warning(
                            "Die Rechnungsadresse wurde weder in der Rechnung übergeben, noch konnte diese beim Auftrag erfunden werden.",
                            shop);
                        return false;
                    }

                    // The fallback copies every field one-to-one from the order address, including
                    // PostID and ISO, and only Typ is fixed here.
                    TRechnungAdresse rAdr = new TRechnungAdresse();
                    try
                    {
                        rAdr.Rechnung = (int)tRechnung.Id;
                        rAdr.Kunde = tRechnung.Kunde;
                        rAdr.Firma = vAdr.Firma;
                        rAdr.Anrede = vAdr.Anrede;
                        rAdr.Titel = vAdr.Titel;
                        rAdr.Vorname = vAdr.Vorname;
                        rAdr.Name = vAdr.Name;
                        rAdr.Strasse = vAdr.Strasse;
                        rAdr.PLZ = vAdr.PLZ;
                        rAdr.Ort = vAdr.Ort;
                        rAdr.Land = vAdr.Land;
                        rAdr.Tel = vAdr.Tel;
                        rAdr.Zusatz = vAdr.Zusatz;
                        rAdr.Adresszusatz = vAdr.AdressZusatz;
                        rAdr.PostID = vAdr.PostID;
                        rAdr.Mobil = vAdr.Mobil;
                        rAdr.Mail = vAdr.Mail;
                        rAdr.Fax = vAdr.Fax;
                        rAdr.Bundesland = vAdr.Bundesland;
                        rAdr.ISO = vAdr.ISO;
                        // The order address stores the customs flag as an integer: only the value
                        // 1 gives true, and any other value gives false.
                        rAdr.ZolldokumenteErforderlich = vAdr.ZolldokumentErforderlich == 1;
                        rAdr.Typ = 1;
                    } catch (Exception ex)
                    {
                        Log.Warning(
                                  "Das tRechnungsAdresse-Objekt für die Erzeugung der Rechnungsadresse (für die Rechnungserzeugung) konnte nicht befüllt werden (#2). Genaue Fehlermeldung: " +
                                  ex.Message, shop);
                        return false;
                    }

                    try
                    {
                        wawi.Insert(rAdr);
                        rechnungAdresseCreated = true;
                        RollupUtils.AddEntry(ref rollupDic, nameof(TRechnungAdresse), rAdr.Rechnung);
                    } catch (Exception ex)
                    {
                        Log.Warning(
                                  "Die Rechnungsadresse (für die Rechnungserzeugung) konnte nicht in die Datenbank eingefügt werden (#2). Genaue Fehlermeldung: " +
                                  ex.Message, shop);
                        return false;
                    }
                }

                // The delivery address repeats the billing steps with Typ 0 and its own log texts,
                // marked with #1 for invoice data and #2 for the order fallback.
                bool lieferadresseCreated = false;
                // As with billing, the invoice's delivery address is only used when both the
                // record and its Adresse part are present.
                if (rechnung.Lieferadresse != null && rechnung.Lieferadresse.Adresse != null)
                {
                    try
                    {
                        TRechnungAdresse rAdr = new TRechnungAdresse();
                        try
                        {
                            rAdr.Rechnung = (int)tRechnung.Id;
                            rAdr.Kunde = tRechnung.Kunde;
                            rAdr.Firma = rechnung.Lieferadresse.Firma;
                            rAdr.Anrede = rechnung.Lieferadresse.Anrede;
                            rAdr.Titel = rechnung.Lieferadresse.Titel;
                            rAdr.Vorname = rechnung.Lieferadresse.Vorname;
                            rAdr.Name = rechnung.Lieferadresse.Nachname;
                            rAdr.Strasse = rechnung.Lieferadresse.Adresse.StrHr;
                            rAdr.PLZ = rechnung.Lieferadresse.Adresse.PLZ;
                            rAdr.Ort = rechnung.Lieferadresse.Adresse.Ort;
                            // A null Land throws here as well, and it ends in a logged warning and
                            // false.
                            rAdr.Land = rechnung.Lieferadresse.Adresse.Land.Deutsch;
                            rAdr.Tel = rechnung.Lieferadresse.Telefon;
                            rAdr.Zusatz = rechnung.Lieferadresse.FirmenZusatz;
                            // Same priority as for billing: Anmerkung with semicolons turned into
                            // commas, then Zhd, then the empty string.
                            rAdr.Adresszusatz = rechnung.Lieferadresse.Adresse.Anmerkung != null ? rechnung.Lieferadresse.Adresse.Anmerkung.Replace(";", ",") : rechnung.Lieferadresse.Zhd != null ? rechnung.Lieferadresse.Zhd.Replace(";", ",") : string.Empty;
                            rAdr.PostID = string.Empty;
                            rAdr.Mobil = rechnung.Lieferadresse.Mobil;
                            rAdr.Mail = rechnung.Lieferadresse.Email;
                            rAdr.Fax = rechnung.Lieferadresse.Fax;
                            rAdr.Bundesland = rechnung.Lieferadresse.Adresse.Bundesland;
                            rAdr.ISO = rechnung.Lieferadresse.Adresse?.Land?.Iso2 ?? string.Empty;
                            rAdr.ZolldokumenteErforderlich = false;
                            // Typ 0 marks this row as the delivery address.
                            rAdr.Typ = 0;
                        } catch (Exception ex)
                        {
                            Log.Warning(
                                      "Das tRechnungsAdresse-Objekt für die Erzeugung der Liefersadresse (für die Rechnungserzeugung) konnte nicht befüllt werden (#1). Genaue Fehlermeldung: " +
                                      ex.Message, shop);
                            return false;
                        }

                        try
                        {
                            wawi.Insert(rAdr);
                            lieferadresseCreated = true;
                            // Records the same invoice id again, this time for the delivery row.
                            RollupUtils.AddEntry(ref rollupDic, nameof(TRechnungAdresse), rAdr.Rechnung);
                        } catch (Exception ex)
                        {
                            Log.Warning(
                                      "Die Lieferadresse (für die Rechnungserzeugung) konnte nicht in die Datenbank eingefügt werden (#1). Genaue Fehlermeldung: " +
                                      ex.Message, shop);
                            return false;
                        }
                    } catch (Exception ex)
                    {
                        // Reached only for exceptions outside the two inner blocks. It clears the
                        // flag so that the order's delivery address is tried below.
                        Log.Warning(ex, shop);
                        lieferadresseCreated = false;
                    }
                }

                if (!lieferadresseCreated)
                {
                    // The delivery address is looked up on the order with the same order id as the
                    // billing fallback.
                    TAuftragAdresse vAdr = TAuftragAdresse.GetLieferadresseByAuftragId(wawi, bestellung.WawiId, false);
                    if (vAdr == null)
                    {
                        Log.Warning(
                            "Die Lieferadresse (für die Rechnungserzeugung) wurde weder in der Rechnung übergeben, noch konnte diese beim Auftrag erfunden werden.",
                            shop);
                        return false;
                    }

                    TRechnungAdresse rAdr = new TRechnungAdresse();
                    try
                    {
                        rAdr.Rechnung = (int)tRechnung.Id;
                        rAdr.Kunde = tRechnung.Kunde;
                        rAdr.Firma = vAdr.Firma;
                        rAdr.Anrede = vAdr.Anrede;
                        rAdr.Titel = vAdr.Titel;
                        rAdr.Vorname = vAdr.Vorname;
                        rAdr.Name = vAdr.Name;
                        rAdr.Strasse = vAdr.Strasse;
                        rAdr.PLZ = vAdr.PLZ;
                        rAdr.Ort = vAdr.Ort;
                        rAdr.Land = vAdr.Land;
                        rAdr.Tel = vAdr.Tel;
                        rAdr.Zusatz = vAdr.Zusatz;
                        rAdr.Adresszusatz = vAdr.AdressZusatz;
                        rAdr.PostID = vAdr.PostID;
                        rAdr.Mobil = vAdr.Mobil;
                        rAdr.Mail = vAdr.Mail;
                        rAdr.Fax = vAdr.Fax;
                        rAdr.Bundesland = vAdr.Bundesland;
                        rAdr.ISO = vAdr.ISO;
                        // The integer flag from the order address becomes true only when it equals
                        // 1.
                        rAdr.ZolldokumenteErforderlich = vAdr.ZolldokumentErforderlich == 1;
                        // The fallback delivery row also gets Typ 0, so a later reader cannot tell
                        // from Typ whether the address came from the invoice or from the order.
                        rAdr.Typ = 0;
                    } catch (Exception ex)
                    {
                        Log.Warning(
                                  "Das tRechnungsAdresse-Objekt für die Erzeugung der Lieferadresse (für die Rechnungserzeugung) konnte nicht befüllt werden (#2). Genaue Fehlermeldung: " +
                                  ex.Message, shop);
                        return false;
                    }

                    try
                    {
                        wawi.Insert(rAdr);
                        lieferadresseCreated = true;
                        RollupUtils.AddEntry(ref rollupDic, nameof(TRechnungAdresse), rAdr.Rechnung);
                    } catch (Exception ex)
                    {
                        Log.Warning(
                                  "Die Lieferadresse (für die Rechnungserzeugung) konnte nicht in die Datenbank eingefügt werden (#2). Genaue Fehlermeldung: " +
                                  ex.Message, shop);
                        return false;
                    }
                }

                // Every path that leaves a flag false has already returned, so reaching this line
                // means both rows were inserted.
                return rechnungAdresseCreated && lieferadresseCreated;
            } catch (Exception ex)
            {
                // Any unexpected exception ends up as a warning for the shop and a false result.
                // Rows inserted before it stay in the table.
                Log.Warning(ex, shop);
                return false;
            }
        }

        /// <summary>
        /// Setzt ein Rollup für diese Tabelle ab.
        /// </summary>
        /// <param name="wawi">DB-Verbindung.</param>
        /// <param name="entryIdListToDelete">Liste der Ids, die Gerollupt werden sollen.</param>
        /// <param name="details">Weitere Details für das Rollup-Table-Log.</param>
        public static void Rollup(DatabaseConnector wawi, List<long> entryIdListToDelete, string details = null)
        {
            // Errors are swallowed without logging, both for the whole call and for each id, so
            // the caller gets no signal when a delete fails.
            try
            {
                // A null or empty list means there is nothing to undo, and the method returns
                // without touching the database.
                if (entryIdListToDelete == null || entryIdListToDelete.Count == 0)
                {
                    return;
                }

                // This instance is only used to read the table name and the registered column
                // name, and it is never inserted.
                TRechnungAdresse rAdr = new TRechnungAdresse();
                // Each id is deleted in its own statement and its own try, so one failing delete
                // does not stop the rest.
                foreach (long entryIdToDelete in entryIdListToDelete)
                {
                    try
                    {
                        // Builds the statement from the table name, the column registered for
                        // Columns.Rechnung, and the numeric id. For id 4711 and the column
                        // kRechnung, it becomes DELETE FROM Rechnung.tRechnungAdresse WHERE
                        // kRechnung = 4711. That removes both the billing and the delivery row of
                        // that invoice.
                        string sql = string.Format("DELETE FROM {0} WHERE {1} = {2}", rAdr.TableName, rAdr.GetColumnName(Columns.Rechnung), entryIdToDelete);
                        // The statement runs through the connector's Execute as plain SQL, outside
                        // the typed Delete builder.
                        wawi.Execute(sql);
                    } catch (Exception)
                    {
                    }
                }
            } catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Columns Enum.
        /// </summary>
        public enum Columns
        {
            /// <summary>
            /// Rechnung.
            /// </summary>
            Rechnung,

            /// <summary>
            /// Kunde.
            /// </summary>
            Kunde,

            /// <summary>
            /// Firma.
            /// </summary>
            Firma,

            /// <summary>
            /// Anrede.
            /// </summary>
            Anrede,

            /// <summary>
            /// Titel.
            /// </summary>
            Titel,

            /// <summary>
            /// Vorname.
            /// </summary>
            Vorname,

            /// <summary>
            /// Nachname.
            /// </summary>
            Name,

            /// <summary>
            /// Strasse.
            /// </summary>
            Strasse,

            /// <summary>
            /// PLZ.
            /// </summary>
            PLZ,

            /// <summary>
            /// Ort.
            /// </summary>
            Ort,

            /// <summary>
            /// Land.
            /// </summary>
            Land,

            /// <summary>
            /// Tel.
            /// </summary>
            Tel,

            /// <summary>
            /// Zusatz.
            /// </summary>
            Zusatz,

            /// <summary>
            /// Adresszusatz.
            /// </summary>
            Adresszusatz,

            /// <summary>
            /// PostID.
            /// </summary>
            PostID,

            /// <summary>
            /// Mobil.
            /// </summary>
            Mobil,

            /// <summary>
            /// Mail.
            /// </summary>
            Mail,

            /// <summary>
            /// Fax.
            /// </summary>
            Fax,

            /// <summary>
            /// Bundesland.
            /// </summary>
            Bundesland,

            /// <summary>
            /// ISO.
            /// </summary>
            ISO,

            /// <summary>
            /// Zolldokumente Erforderlich.
            /// </summary>
            ZolldokumenteErforderlich,

            /// <summary>
            /// Typ (0 = Lieferadresse, 1 = Rechnungsadresse).
            /// </summary>
            Typ
        }
    }
}
