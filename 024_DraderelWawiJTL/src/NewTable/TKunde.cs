/*
 * Maps rows of the table tkunde onto a WawiTable subclass and converts them into the spKunde input
 * row types. Each typed property reads and writes the base indexer by a slot number taken from the
 * private Columns enum, and RegisterColumns ties each slot number to a column name. The enum
 * order, the registrations and the properties must therefore stay aligned. Static helpers fetch
 * one row by ID or by e-mail and compute the next Debitorennr. The convert methods turn single
 * rows or lists into delete, data-delete, insert and update inputs. The insert and update methods
 * first set Erstellt to DateTime.Now when it is null, which changes the TKunde itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TKunde : WawiTable
    {
        #region Properties

        /// <summary>
        /// Hands typeof(Columns) to the WawiTable base; the slot numbers used by every property
        /// below are the values of that enum.
        /// </summary>
        public TKunde()
            : base(typeof(Columns))
        { }

        public override string TableName => "tkunde";

        #endregion

        #region Datenbankfelder tKunde

        public int InetKunde
        {
            // Value-type columns are read through GetValue<T> with the enum slot cast to int,
            // while string columns such as KundenNr below cast the indexer result directly.
            get => GetValue<int>((int)Columns.InetKunde);
            set => this[(int)Columns.InetKunde] = value;
        }

        public int KundenKategorie
        {
            get => GetValue<int>((int)Columns.KundenKategorie);
            set => this[(int)Columns.KundenKategorie] = value;
        }

        /// <summary>
        /// Die (ändbare) Kundennummer des Kunden
        /// </summary>
        public string KundenNr
        {
            get => (string)this[(int)Columns.KundenNr];
            set => this[(int)Columns.KundenNr] = value;
        }

        public string Firma
        {
            get => (string)this[(int)Columns.Firma];
            set => this[(int)Columns.Firma] = value;
        }

        /// <summary>
        /// Die Anrede des Kunden
        /// </summary>
        public string Anrede
        {
            get => (string)this[(int)Columns.Anrede];
            set => this[(int)Columns.Anrede] = value;
        }

        /// <summary>
        /// Ein möglicher Titel des Kunden
        /// </summary>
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

        /// <summary>
        /// Postleitzahl des Kunden
        /// </summary>
        public string PLZ
        {
            get => (string)this[(int)Columns.PLZ];
            set => this[(int)Columns.PLZ] = value;
        }

        /// <summary>
        /// Stadt des Kunden
        /// </summary>
        public string Ort
        {
            get => (string)this[(int)Columns.Ort];
            set => this[(int)Columns.Ort] = value;
        }

        /// <summary>
        /// Land des Kunden
        /// </summary>
        public string Land
        {
            get => (string)this[(int)Columns.Land];
            set => this[(int)Columns.Land] = value;
        }

        /// <summary>
        /// Telefonnummer des Kunden
        /// </summary>
        public string Tel
        {
            get => (string)this[(int)Columns.Tel];
            set => this[(int)Columns.Tel] = value;
        }

        /// <summary>
        /// Faxnummer des Kunden
        /// </summary>
        public string Fax
        {
            get => (string)this[(int)Columns.Fax];
            set => this[(int)Columns.Fax] = value;
        }

        /// <summary>
        /// Die E-Mail des Kunden
        /// </summary>
        public string EMail
        {
            get => (string)this[(int)Columns.EMail];
            set => this[(int)Columns.EMail] = value;
        }

        /// <summary>
        /// Erstellungsdatum
        /// </summary>
        public DateTime? Erstellt
        {
            // Erstellt is the only column read with GetValueOrNull, so an unset creation date
            // comes back as null. The insert and update convert methods test for that null before
            // filling in DateTime.Now.
            get => GetValueOrNull<DateTime>((int)Columns.Erstellt);
            set => this[(int)Columns.Erstellt] = value;
        }

        /// <summary>
        /// Mobilnummer des Kunden
        /// </summary>
        public string Mobil
        {
            get => (string)this[(int)Columns.Mobil];
            set => this[(int)Columns.Mobil] = value;
        }

        /// <summary>
        /// Haendler is registered as cHaendler, but neither the spKundeBase nor the spKundeInsert
        /// input type copies it.
        /// </summary>
        public string Haendler
        {
            get => (string)this[(int)Columns.Haendler];
            set => this[(int)Columns.Haendler] = value;
        }

        /// <summary>
        /// Rabatt des Kunden (decimal)
        /// </summary>
        public decimal Rabatt
        {
            get => GetValue<decimal>((int)Columns.Rabatt);
            set => this[(int)Columns.Rabatt] = value;
        }

        /// <summary>
        /// Umsatzsteuer-ID des Kunden
        /// </summary>
        public string USTID
        {
            get => (string)this[(int)Columns.USTID];
            set => this[(int)Columns.USTID] = value;
        }

        /// <summary>
        /// Newsletterabbonnement des Kunden
        /// </summary>
        public string Newsletter
        {
            get => (string)this[(int)Columns.Newsletter];
            set => this[(int)Columns.Newsletter] = value;
        }

        /// <summary>
        /// Zusatz zur Adresse des Kunden
        /// </summary>
        public string Zusatz
        {
            get => (string)this[(int)Columns.Zusatz];
            set => this[(int)Columns.Zusatz] = value;
        }

        /// <summary>
        /// ZHaenden, like Haendler, is left out of the spKundeBase and spKundeInsert input types.
        /// </summary>
        public string ZHaenden
        {
            get => (string)this[(int)Columns.ZHaenden];
            set => this[(int)Columns.ZHaenden] = value;
        }

        /// <summary>
        /// Name des Ebay-Kunden
        /// </summary>
        public string EbayName
        {
            get => (string)this[(int)Columns.EbayName];
            set => this[(int)Columns.EbayName] = value;
        }

        /// <summary>
        /// Die ID des Buyers
        /// </summary>
        public int Buyer
        {
            get => GetValue<int>((int)Columns.Buyer);
            set => this[(int)Columns.Buyer] = value;
        }

        public string AdressZusatz
        {
            get => (string)this[(int)Columns.AdressZusatz];
            set => this[(int)Columns.AdressZusatz] = value;
        }

        /// <summary>
        /// Geburtstag des Kunden
        /// </summary>
        public string Geburtstag
        {
            get => (string)this[(int)Columns.Geburtstag];
            set => this[(int)Columns.Geburtstag] = value;
        }

        /// <summary>
        /// Website des Kunden
        /// </summary>
        public string WWW
        {
            get => (string)this[(int)Columns.WWW];
            set => this[(int)Columns.WWW] = value;
        }

        /// <summary>
        /// Kunde gesperrt ja/nein
        /// </summary>
        public string Sperre
        {
            get => (string)this[(int)Columns.Sperre];
            set => this[(int)Columns.Sperre] = value;
        }

        public string PostID
        {
            get => (string)this[(int)Columns.PostID];
            set => this[(int)Columns.PostID] = value;
        }

        /// <summary>
        /// ID (FK)
        /// </summary>
        public int KundenGruppe
        {
            get => GetValue<int>((int)Columns.KundenGruppe);
            set => this[(int)Columns.KundenGruppe] = value;
        }

        /// <summary>
        /// Zahlungsziel
        /// </summary>
        public int Zahlungsziel
        {
            get => GetValue<int>((int)Columns.Zahlungsziel);
            set => this[(int)Columns.Zahlungsziel] = value;
        }

        /// <summary>
        /// ID (FK)
        /// </summary>
        public int Sprache
        {
            get => GetValue<int>((int)Columns.Sprache);
            set => this[(int)Columns.Sprache] = value;
        }

        /// <summary>
        /// Länderkürzel auf 2 Stellen (ISO Kürzel)
        /// </summary>
        public string ISO
        {
            get => (string)this[(int)Columns.ISO];
            set => this[(int)Columns.ISO] = value;
        }

        /// <summary>
        /// Bundesland
        /// </summary>
        public string Bundesland
        {
            get => (string)this[(int)Columns.Bundesland];
            set => this[(int)Columns.Bundesland] = value;
        }

        /// <summary>
        /// Herkunft des Kunden
        /// </summary>
        public string Herkunft
        {
            get => (string)this[(int)Columns.Herkunft];
            set => this[(int)Columns.Herkunft] = value;
        }

        public string KassenKunde
        {
            get => (string)this[(int)Columns.KassenKunde];
            set => this[(int)Columns.KassenKunde] = value;
        }

        /// <summary>
        /// Handelsregisternummer
        /// </summary>
        public string HRNr
        {
            get => (string)this[(int)Columns.HRNr];
            set => this[(int)Columns.HRNr] = value;
        }

        /// <summary>
        /// ID (FK)
        /// </summary>
        public int Zahlungsart
        {
            get => GetValue<int>((int)Columns.Zahlungsart);
            set => this[(int)Columns.Zahlungsart] = value;
        }

        /// <summary>
        /// Debitorennummer des Kunden
        /// </summary>
        public int Debitorennr
        {
            get => GetValue<int>((int)Columns.Debitorennr);
            set => this[(int)Columns.Debitorennr] = value;
        }

        /// <summary>
        /// Steuernummer
        /// </summary>
        public string SteuerNr
        {
            get => (string)this[(int)Columns.SteuerNr];
            set => this[(int)Columns.SteuerNr] = value;
        }

        /// <summary>
        /// Kreditlimit des Kunden
        /// </summary>
        public int Kreditlimit
        {
            get => GetValue<int>((int)Columns.Kreditlimit);
            set => this[(int)Columns.Kreditlimit] = value;
        }

        public int KundenDrucktext
        {
            get => GetValue<int>((int)Columns.KundenDrucktext);
            set => this[(int)Columns.KundenDrucktext] = value;
        }

        /// <summary>
        /// Kunde nicht mahnen Ja/Nein
        /// </summary>
        public byte Mahnstopp
        {
            // Mahnstopp is the only byte column; the input types widen it to the int property
            // nMahnstopp.
            get => GetValue<byte>((int)Columns.Mahnstopp);
            set => this[(int)Columns.Mahnstopp] = value;
        }

        /// <summary>
        /// wie oft der Kunde gemahnt wird
        /// </summary>
        public int Mahnrhytmus
        {
            // The property is spelled Mahnrhytmus but registered as column nMahnrhythmus; other
            // code refers to both spellings exactly as written.
            get => GetValue<int>((int)Columns.Mahnrhytmus);
            set => this[(int)Columns.Mahnrhytmus] = value;
        }

        /// <summary>
        /// FirmaId is registered as column kFirma, and the input types copy it into their kFirma
        /// property.
        /// </summary>
        public int FirmaId
        {
            get => GetValue<int>((int)Columns.FirmaId);
            set => this[(int)Columns.FirmaId] = value;
        }

        /// <summary>
        /// Provision
        /// </summary>
        public decimal Provision
        {
            get => GetValue<decimal>((int)Columns.Provision);
            set => this[(int)Columns.Provision] = value;
        }

        /// <summary>
        /// Vertreter
        /// </summary>
        public int Vertreter
        {
            get => GetValue<int>((int)Columns.Vertreter);
            set => this[(int)Columns.Vertreter] = value;
        }

        /// <summary>
        /// Skonto
        /// </summary>
        public decimal Skonto
        {
            get => GetValue<decimal>((int)Columns.Skonto);
            set => this[(int)Columns.Skonto] = value;
        }

        /// <summary>
        /// Skonto in Tagen
        /// </summary>
        public int SkontoInTagen
        {
            get => GetValue<int>((int)Columns.SkontoInTagen);
            set => this[(int)Columns.SkontoInTagen] = value;
        }

        #endregion

        #region Columns tKunde

        /// <summary>
        /// Each member's ordinal is its slot number: ID is 0, InetKunde is 1, and so on up to
        /// SkontoInTagen at 50, for 51 slots in all. Inserting a member in the middle shifts every
        /// later number. Adding a column therefore means adding a member here, a RegisterColumn
        /// call at the same position, and a property.
        /// </summary>
        private enum Columns
        {
            /// <summary>
            /// ID has no typed property in this class; it is registered as kKunde and is the filter
            /// used by GetById.
            /// </summary>
            ID,
            InetKunde,
            KundenKategorie,
            KundenNr,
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
            Fax,
            EMail,
            Erstellt,
            Mobil,
            Haendler,
            Rabatt,
            USTID,
            Newsletter,
            Zusatz,
            ZHaenden,
            EbayName,
            Buyer,
            AdressZusatz,
            Geburtstag,
            WWW,
            Sperre,
            PostID,
            KundenGruppe,
            Zahlungsziel,
            Sprache,
            ISO,
            Bundesland,
            Herkunft,
            KassenKunde,
            HRNr,
            Zahlungsart,
            Debitorennr,
            SteuerNr,
            Kreditlimit,
            KundenDrucktext,
            Mahnstopp,
            Mahnrhytmus,
            FirmaId,
            Provision,
            Vertreter,
            Skonto,
            SkontoInTagen
        }

        #endregion

        #region Queries

        /// <summary>
        /// Pairs each slot number with its column name. Most names are the property name with a
        /// one-letter prefix; the exceptions are ID as kKunde, FirmaId as kFirma and Mahnrhytmus as
        /// nMahnrhythmus.
        /// </summary>
        protected override void RegisterColumns()
        {
            // Das muss exakt in die oben aufgeführte Enum-Reihenfolge
            RegisterColumn((int)Columns.ID, "kKunde");
            RegisterColumn((int)Columns.InetKunde, "kInetKunde");
            RegisterColumn((int)Columns.KundenKategorie, "kKundenKategorie");
            RegisterColumn((int)Columns.KundenNr, "cKundenNr");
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
            RegisterColumn((int)Columns.Fax, "cFax");
            RegisterColumn((int)Columns.EMail, "cEMail");
            RegisterColumn((int)Columns.Erstellt, "dErstellt");
            RegisterColumn((int)Columns.Mobil, "cMobil");
            RegisterColumn((int)Columns.Haendler, "cHaendler");
            RegisterColumn((int)Columns.Rabatt, "fRabatt");
            RegisterColumn((int)Columns.USTID, "cUSTID");
            RegisterColumn((int)Columns.Newsletter, "cNewsletter");
            RegisterColumn((int)Columns.Zusatz, "cZusatz");
            RegisterColumn((int)Columns.ZHaenden, "cZHaenden");
            RegisterColumn((int)Columns.EbayName, "cEbayName");
            RegisterColumn((int)Columns.Buyer, "kBuyer");
            RegisterColumn((int)Columns.AdressZusatz, "cAdressZusatz");
            RegisterColumn((int)Columns.Geburtstag, "cGeburtstag");
            RegisterColumn((int)Columns.WWW, "cWWW");
            RegisterColumn((int)Columns.Sperre, "cSperre");
            RegisterColumn((int)Columns.PostID, "cPostID");
            RegisterColumn((int)Columns.KundenGruppe, "kKundenGruppe");
            RegisterColumn((int)Columns.Zahlungsziel, "nZahlungsziel");
            RegisterColumn((int)Columns.Sprache, "kSprache");
            RegisterColumn((int)Columns.ISO, "cISO");
            RegisterColumn((int)Columns.Bundesland, "cBundesland");
            RegisterColumn((int)Columns.Herkunft, "cHerkunft");
            RegisterColumn((int)Columns.KassenKunde, "cKassenKunde");
            RegisterColumn((int)Columns.HRNr, "cHRNr");
            RegisterColumn((int)Columns.Zahlungsart, "kZahlungsart");
            RegisterColumn((int)Columns.Debitorennr, "nDebitorennr");
            RegisterColumn((int)Columns.SteuerNr, "cSteuerNr");
            RegisterColumn((int)Columns.Kreditlimit, "nKreditlimit");
            RegisterColumn((int)Columns.KundenDrucktext, "kKundenDrucktext");
            RegisterColumn((int)Columns.Mahnstopp, "nMahnstopp");
            RegisterColumn((int)Columns.Mahnrhytmus, "nMahnrhythmus");
            RegisterColumn((int)Columns.FirmaId, "kFirma");
            RegisterColumn((int)Columns.Provision, "fProvision");
            RegisterColumn((int)Columns.Vertreter, "nVertreter");
            RegisterColumn((int)Columns.Skonto, "fSkonto");
            RegisterColumn((int)Columns.SkontoInTagen, "nSkontoInTagen");
        }

        /// <summary>
        /// Filters on the ID slot, registered as kKunde, with a long value and takes the first row
        /// the query yields.
        /// </summary>
        public static TKunde GetById(DatabaseConnector wawi, long kundeId)
        {
            return wawi.Select<TKunde>().Where(Columns.ID, kundeId).ExecuteFirst();
        }

        /// <summary>
        /// Returns only the first row whose EMail matches, so when several customers share an
        /// address, the others are not returned.
        /// </summary>
        public static TKunde GetByEmail(DatabaseConnector wawi, string email)
        {
            return wawi.Select<TKunde>().Where(Columns.EMail, email).ExecuteFirst();
        }

        public static long GetNextFreeDebitorennr(DatabaseConnector wawi)
        {
            // Takes the current maximum Debitorennr through a WithoutCache aggregate and adds 1; a
            // maximum of 10045, for example, gives 10046. The result is a long, while the
            // Debitorennr property is an int.
            return wawi.AggregateFunction<TKunde>().WithoutCache().Max(Columns.Debitorennr).Execute() + 1;
        }

        #endregion

        #region spKundeDelete

        /// <summary>
        /// A null list gives null and an empty list gives an empty list. Otherwise it returns one
        /// delete input per TKunde in list order; a null element throws when its instance method is
        /// called.
        /// </summary>
        public static List<JtlDbType_spKundeDelete_Input> ConvertToSpKundeDelete_Input(List<TKunde> tKundeList)
        {
            if (tKundeList is null)
            {
                return null;
            }
            return tKundeList.Select(tKunde => tKunde.ConvertToSpKundeDelete_Input()).ToList();
        }

        /// <summary>
        /// The constructor copies only the key, through (int)Id.
        /// </summary>
        public JtlDbType_spKundeDelete_Input ConvertToSpKundeDelete_Input()
        {
            return new JtlDbType_spKundeDelete_Input(this);
        }

        #endregion

        #region spKundenDatenDelete

        /// <summary>
        /// Uses the same null and empty handling as ConvertToSpKundeDelete_Input; every row it
        /// builds has the three option bytes at 0.
        /// </summary>
        public static List<JtlDbType_spKundenDatenDelete_Input> ConvertToSpKundenDatenDelete_Input(List<TKunde> tKundeList)
        {
            if (tKundeList is null)
            {
                return null;
            }
            return tKundeList.Select(tKunde => tKunde.ConvertToSpKundenDatenDelete_Input()).ToList();
        }

        public JtlDbType_spKundenDatenDelete_Input ConvertToSpKundenDatenDelete_Input()
        {
            return new JtlDbType_spKundenDatenDelete_Input(this);
        }

        #endregion

        #region spKundeInsert

        /// <summary>
        /// Unlike the list converters, this has no null check, so a null dictionary makes Select
        /// throw ArgumentNullException. Each key becomes the row's InternalId: {7: a, 9: b} yields
        /// two rows with InternalId 7 and 9. Each TKunde whose Erstellt is null gets DateTime.Now
        /// written into it.
        /// </summary>
        public static List<JtlDbType_spKundeInsert_Input> ConvertToSpKundeInsert_Input(Dictionary<int, TKunde> tInternalIdKundeList)
        {
            return tInternalIdKundeList.Select(tKunde => tKunde.Value.ConvertToSpKundeInsert_Input(tKunde.Key)).ToList();
        }

        /// <summary>
        /// Without an argument internalId is 1, so rows built one by one this way all carry
        /// InternalId 1.
        /// </summary>
        public JtlDbType_spKundeInsert_Input ConvertToSpKundeInsert_Input(int internalId = 1)
        {
            //Falls kein Erstellungsdatum gesetzt, aktuelles Datum setzen
            if (Erstellt is null)
            {
                // DateTime.Now is local time. The assignment goes through the Erstellt setter, so
                // the date stays on this TKunde after the call returns.
                Erstellt = DateTime.Now;
            }
            
            return new JtlDbType_spKundeInsert_Input(internalId, this);
        }

        /// <summary>
        /// Works like ConvertToSpKundeInsert_Input, including the Erstellt fill-in, but returns the
        /// variant whose InternalId is marked IdentityColumn.
        /// </summary>
        public JtlDbType_spKundeInsert_Input_Identity ConvertToSpKundeInsert_Input_Identity(int internalId = 1)
        {
            //Falls kein Erstellungsdatum gesetzt, aktuelles Datum setzen
            if (Erstellt is null)
            {
                Erstellt = DateTime.Now;
            }
            
            return new JtlDbType_spKundeInsert_Input_Identity(internalId, this);
        }

        #endregion

        #region spKundeUpdate

        /// <summary>
        /// A null list gives null. Each TKunde in the list may get Erstellt set as a side effect of
        /// the conversion.
        /// </summary>
        public static List<JtlDbType_spKundeUpdate_Input> ConvertToSpKundeUpdate_Input(List<TKunde> tKundeList)
        {
            if (tKundeList is null)
            {
                return null;
            }
            return tKundeList.Select(tKunde => tKunde.ConvertToSpKundeUpdate_Input()).ToList();
        }

        public JtlDbType_spKundeUpdate_Input ConvertToSpKundeUpdate_Input()
        {
            //Falls kein Erstellungsdatum gesetzt, aktuelles Datum setzen
            if (Erstellt is null)
            {
                Erstellt = DateTime.Now;
            }

            // The Erstellt check runs first, so a TKunde with no date reaches the constructor
            // already holding DateTime.Now.
            return new JtlDbType_spKundeUpdate_Input(this);
        }

        #endregion
    }
}
