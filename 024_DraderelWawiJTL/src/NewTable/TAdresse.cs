/*
 * Maps rows of the tadresse table onto typed properties and offers static helpers to build, find
 * and convert address rows. Each property reads and writes through an integer index taken from the
 * Columns enum, and RegisterColumns binds those same indexes to database column names. Build
 * assembles a new TAdresse from an Anschrift and a Kunde. GetId looks for an existing row whose
 * fields equal values derived in much the same way. GetKundeByEmail, GetByKundeId and
 * GetAllByKundeId read rows through the DatabaseConnector query builder. The Convert methods wrap
 * rows into stored-procedure input objects, and caught exceptions are logged as warnings and
 * turned into null or an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Data;

using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.NewTable
{
    /// <summary>
    /// A column is added in three places that must agree: a Columns member, a property indexing by
    /// it, and a RegisterColumn call naming its database column.
    /// </summary>
    [Serializable]
    public sealed class TAdresse : WawiTable
    {
        public TAdresse() : base(typeof(TAdresse.Columns))
        {
        }

        public override string TableName => @"tadresse";
        
        /// <summary>
        /// Numeric properties read through GetValue&lt;T&gt;, while string properties cast the
        /// indexer result directly. The trailing comments record each column's database type and
        /// length.
        /// </summary>
        public int InetAdresse { get { return GetValue<int>((int)Columns.InetAdresse); } set { this[(int)Columns.InetAdresse] = value; } } // int(11)
        public int Kunde { get { return GetValue<int>((int)Columns.Kunde); } set { this[(int)Columns.Kunde] = value; } } // int(11)
        public string Firma { get { return (string)this[(int)Columns.Firma]; } set { this[(int)Columns.Firma] = value; } } // varchar(50)
        public string Anrede { get { return (string)this[(int)Columns.Anrede]; } set { this[(int)Columns.Anrede] = value; } } // varchar(30)
        public string Titel { get { return (string)this[(int)Columns.Titel]; } set { this[(int)Columns.Titel] = value; } } // varchar(30)
        public string Vorname { get { return (string)this[(int)Columns.Vorname]; } set { this[(int)Columns.Vorname] = value; } } // varchar(50)
        public string Name { get { return (string)this[(int)Columns.Name]; } set { this[(int)Columns.Name] = value; } } // varchar(50)
        public string Strasse { get { return (string)this[(int)Columns.Strasse]; } set { this[(int)Columns.Strasse] = value; } } // varchar(50)
        public string PLZ { get { return (string)this[(int)Columns.PLZ]; } set { this[(int)Columns.PLZ] = value; } } // varchar(20)
        public string Ort { get { return (string)this[(int)Columns.Ort]; } set { this[(int)Columns.Ort] = value; } } // varchar(255)
        public string Land { get { return (string)this[(int)Columns.Land]; } set { this[(int)Columns.Land] = value; } } // varchar(60)
        public string Tel { get { return (string)this[(int)Columns.Tel]; } set { this[(int)Columns.Tel] = value; } } // varchar(100)
        public string Zusatz { get { return (string)this[(int)Columns.Zusatz]; } set { this[(int)Columns.Zusatz] = value; } } // varchar(255)
        public string AdressZusatz { get { return (string)this[(int)Columns.AdressZusatz]; } set { this[(int)Columns.AdressZusatz] = value; } } // varchar(50)
        public string PostID { get { return (string)this[(int)Columns.PostID]; } set { this[(int)Columns.PostID] = value; } } // varchar(20)
        public string Mobil { get { return (string)this[(int)Columns.Mobil]; } set { this[(int)Columns.Mobil] = value; } } // varchar(100)
        public string Mail { get { return (string)this[(int)Columns.Mail]; } set { this[(int)Columns.Mail] = value; } } // varchar(100)
        public string Fax { get { return (string)this[(int)Columns.Fax]; } set { this[(int)Columns.Fax] = value; } } // varchar(100)
        public string Bundesland { get { return (string)this[(int)Columns.Bundesland]; } set { this[(int)Columns.Bundesland] = value; } } // varchar(70)
        public string ISO { get { return (string)this[(int)Columns.ISO]; } set { this[(int)Columns.ISO] = value; } } // varchar(3)
        /// <summary>
        /// Standard is a tinyint flag; GetKundeByEmail and GetByKundeId compare it to 1 to prefer
        /// default addresses.
        /// </summary>
        public byte Standard { get { return GetValue<byte>((int)Columns.Standard); } set { this[(int)Columns.Standard] = value; } } // tinyint(1)
        /// <summary>
        /// Typ holds the address type number: the AdresseTyp overloads store the enum's integer
        /// value, and the int overloads default to -1.
        /// </summary>
        public int Typ { get { return GetValue<int>((int)Columns.Typ); } set { this[(int)Columns.Typ] = value; } } // int(11)
        public string UstId { get { return (string)this[(int)Columns.UstId]; } set { this[(int)Columns.UstId] = value; } } // varchar(50)
        
        /// <summary>
        /// Binds each Columns index to its column name; ID maps to kAdresse, which has no typed
        /// property here but is read back as Id in GetId.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID,              @"kAdresse");
            RegisterColumn((int)Columns.InetAdresse,     @"kInetAdresse");
            RegisterColumn((int)Columns.Kunde,           @"kKunde");
            RegisterColumn((int)Columns.Firma,           @"cFirma");
            RegisterColumn((int)Columns.Anrede,          @"cAnrede");
            RegisterColumn((int)Columns.Titel,           @"cTitel");
            RegisterColumn((int)Columns.Vorname,         @"cVorname");
            RegisterColumn((int)Columns.Name,            @"cName");
            RegisterColumn((int)Columns.Strasse,         @"cStrasse");
            RegisterColumn((int)Columns.PLZ,             @"cPLZ");
            RegisterColumn((int)Columns.Ort,             @"cOrt");
            RegisterColumn((int)Columns.Land,            @"cLand");
            RegisterColumn((int)Columns.Tel,             @"cTel");
            RegisterColumn((int)Columns.Zusatz,          @"cZusatz");
            RegisterColumn((int)Columns.AdressZusatz,    @"cAdressZusatz");
            RegisterColumn((int)Columns.PostID,          @"cPostID");
            RegisterColumn((int)Columns.Mobil,           @"cMobil");
            RegisterColumn((int)Columns.Mail,            @"cMail");
            RegisterColumn((int)Columns.Fax,             @"cFax");
            RegisterColumn((int)Columns.Bundesland,      @"cBundesland");
            RegisterColumn((int)Columns.ISO,             @"cISO");
            RegisterColumn((int)Columns.Standard,        @"nStandard");
            RegisterColumn((int)Columns.Typ,             @"nTyp");
            RegisterColumn((int)Columns.UstId,           @"cUSTID");
        }

        /// <summary>
        /// Takes every field from anschrift alone, with kunde used only as the fallback for Mail. A
        /// null anschrift yields empty strings throughout, and UstId is the one field left null
        /// when no UStId is given.
        /// </summary>
        public static TAdresse Build(long kundeId, Anschrift anschrift, Kunde kunde, int iAdresseTyp = -1)
        {
            try
            {
                // adres may be null, and every access below goes through ?. so missing parts
                // become empty strings. Street and house number are joined with a space and
                // trimmed: Straße "Hauptstr." with Hausnummer null gives "Hauptstr. " and then
                // "Hauptstr.", and both null give "". In the address note, semicolons become
                // commas, so "Hof; links" is stored as "Hof, links".
                var adres = anschrift?.Adresse;
                return new TAdresse
                {
                    Kunde = (int)kundeId,
                    InetAdresse = 0,
                    Firma = anschrift?.Firma ?? string.Empty,
                    Zusatz = anschrift?.FirmenZusatz ?? string.Empty,
                    Titel = anschrift?.Titel ?? string.Empty,
                    Anrede = anschrift?.Anrede ?? string.Empty,
                    Vorname = anschrift?.Vorname ?? string.Empty,
                    Name = anschrift?.Nachname ?? string.Empty,
                    Tel = anschrift?.Telefon ?? string.Empty,
                    Mobil = anschrift?.Mobil ?? string.Empty,
                    Fax = anschrift?.Fax ?? string.Empty,
                    Strasse = ((adres?.Straße ?? string.Empty) + @" " + (adres?.Hausnummer ?? string.Empty)).Trim(),
                    PLZ = adres?.PLZ ?? string.Empty,
                    Ort = adres?.Ort ?? string.Empty,
                    Bundesland = adres?.Bundesland ?? string.Empty,
                    Land = adres?.Land?.Deutsch ?? string.Empty,
                    ISO = adres?.Land?.Iso2 ?? string.Empty,
                    AdressZusatz = adres?.Anmerkung?.Replace(@";", @"," ) ?? string.Empty,
                    PostID = string.Empty,
                    Mail = anschrift?.Email ?? kunde?.Email ?? string.Empty,
                    Typ = iAdresseTyp,
                    UstId = anschrift?.UStId,
                };
            }
            catch (Exception e)
            {
                // Any exception while reading the inputs is logged, and the method returns null
                // instead of a partial row.
                Log.Warning(e);
            }
            return null;
        }

        /// <summary>
        /// Fills each personal field from anschrift first, then from kunde, then uses the empty
        /// string. Street is chosen per address object, not per part: if anschrift.Adresse exists
        /// with Straße null and Hausnummer "5", the result is "5" even when the customer's own
        /// address has a street. AdressZusatz likewise uses the anschrift note when it is non-null,
        /// else the customer's note.
        /// </summary>
        public static TAdresse Build(long kundeId, Anschrift anschrift, Kunde kunde, AdresseTyp adresseTyp)
        {
            try
            {
                // standadr is the customer's own address and serves as the fallback for every
                // postal field when anschrift.Adresse is null or lacks a value.
                var standadr = kunde?.Adresse;
                var adres = anschrift?.Adresse;
                // Unlike the int overload, UstId falls back to kunde and then to the empty string,
                // so it is never left null here.
                return new TAdresse
                {
                    Kunde = (int)kundeId,
                    InetAdresse = 0,
                    Firma = anschrift?.Firma ?? kunde?.Firma ?? string.Empty,
                    Zusatz = anschrift?.FirmenZusatz ?? kunde?.FirmenZusatz ?? string.Empty,
                    Titel = anschrift?.Titel ?? kunde?.Titel ?? string.Empty,
                    Anrede = anschrift?.Anrede ?? kunde?.Anrede ?? string.Empty,
                    Vorname = anschrift?.Vorname ?? kunde?.Vorname ?? string.Empty,
                    Name = anschrift?.Nachname ?? kunde?.Nachname ?? string.Empty,
                    Tel = anschrift?.Telefon ?? kunde?.Telefon ?? string.Empty,
                    Mobil = anschrift?.Mobil ?? kunde?.Mobil ?? string.Empty,
                    Fax = anschrift?.Fax ?? kunde?.Fax ?? string.Empty,
                    Strasse =
                        (adres != null
                            ? (((adres?.Straße ?? string.Empty) + @" " + (adres?.Hausnummer ?? string.Empty)).Trim())
                            : ((standadr != null
                                ? (((standadr?.Straße ?? string.Empty) + @" " +
                                    (standadr?.Hausnummer ?? string.Empty)).Trim())
                                : string.Empty))),
                    PLZ = adres?.PLZ ?? standadr?.PLZ ?? string.Empty,
                    Ort = adres?.Ort ?? standadr?.Ort ?? string.Empty,
                    Bundesland = adres?.Bundesland ?? standadr?.Bundesland ?? string.Empty,
                    Land = adres?.Land?.Deutsch ?? standadr?.Land?.Deutsch ?? string.Empty,
                    ISO = adres?.Land?.Iso2 ?? standadr?.Land?.Iso2 ?? string.Empty,
                    AdressZusatz =
                        (adres?.Anmerkung != null
                            ? adres.Anmerkung.Replace(@";", @",")
                            : ((standadr?.Anmerkung?.Replace(@";", @",") ?? string.Empty))),
                    PostID = string.Empty,
                    Mail = (anschrift?.Email ?? kunde?.Email ?? string.Empty),
                    Typ = (int)adresseTyp,
                    UstId = anschrift?.UStId ?? kunde?.UStId ?? string.Empty,
                };
            }
            catch (Exception e)
            {
                // Exceptions are logged and null is returned, matching the int overload.
                Log.Warning(e);
            }
            return null;
        }

        /// <summary>
        /// Returns null when email has no content according to HasContent, before any query runs.
        /// </summary>
        public static int? GetKundeByEmail(DatabaseConnector wawi, string email)
        {
            if (!email.HasContent())
                return null;
            try
            {
                // Six queries run from strictest to loosest, and ?? stops at the first one that
                // finds a row. Each query fetches only the Kunde column and orders by Kunde
                // descending, so the highest customer number wins within a step. The order is: Typ
                // 1, Standard 1 and non-empty Name; then Typ 1 with Name; then any type with Name;
                // then the same three without the Name filter. Example: customer 7 has a Typ 2 row
                // with a name, and customer 9 has a Typ 1 row with an empty name. The third query
                // returns 7 before the fifth could return 9.
                var adres =
                       wawi.Select<TAdresse>().ExplicitColumns(Columns.Kunde).Where(Columns.Mail, email).Where(Columns.Typ, 1).Where(Columns.Standard, 1).Where(Columns.Name, @"!=", @"").OrderByDesc(Columns.Kunde).ExecuteFirst() ??
                       wawi.Select<TAdresse>().ExplicitColumns(Columns.Kunde).Where(Columns.Mail, email).Where(Columns.Typ, 1).Where(Columns.Name, @"!=", @"").OrderByDesc(Columns.Kunde).ExecuteFirst() ??
                       wawi.Select<TAdresse>().ExplicitColumns(Columns.Kunde).Where(Columns.Mail, email).Where(Columns.Name, @"!=", @"").OrderByDesc(Columns.Kunde).ExecuteFirst() ??
                       wawi.Select<TAdresse>().ExplicitColumns(Columns.Kunde).Where(Columns.Mail, email).Where(Columns.Typ, 1).Where(Columns.Standard, 1).OrderByDesc(Columns.Kunde).ExecuteFirst() ??
                       wawi.Select<TAdresse>().ExplicitColumns(Columns.Kunde).Where(Columns.Mail, email).Where(Columns.Typ, 1).OrderByDesc(Columns.Kunde).ExecuteFirst() ??
                       wawi.Select<TAdresse>().ExplicitColumns(Columns.Kunde).Where(Columns.Mail, email).OrderByDesc(Columns.Kunde).ExecuteFirst();
                // Yields the matched row's customer number, or null when all six queries found
                // nothing.
                return adres?.Kunde;
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
            return null;
        }

        /// <summary>
        /// Returns an empty list for kundeId &lt;= 0 without querying.
        /// </summary>
        public static List<TAdresse> GetByKundeId(DatabaseConnector wawi, long kundeId, AdresseTyp adresseTyp = AdresseTyp.Rechnungsadresse, bool onlyStandard = false)
        {
            if (kundeId <= 0)
                return new List<TAdresse>();
            try
            {
                // First fetches the rows of this type flagged Standard = 1, newest ID first. With
                // onlyStandard set, only these rows are returned.
                var iStdAdres = wawi.Select<TAdresse>().Where(Columns.Kunde, kundeId).Where(Columns.Typ, (int)adresseTyp).Where(Columns.Standard, 1).OrderByDesc(Columns.ID).Execute();
                if (onlyStandard) return iStdAdres;
                // Then fetches every row of the type, standard rows included, and appends them.
                // The list therefore starts with the default rows, and those rows appear again in
                // the second part.
                var iAdres = wawi.Select<TAdresse>().Where(Columns.Kunde, kundeId).Where(Columns.Typ, (int)adresseTyp).OrderByDesc(Columns.ID).Execute();
                if (iAdres.Count>0)
                    iStdAdres.AddRange(iAdres);
                return iStdAdres;
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
            return new List<TAdresse>();
        }

        /// <summary>
        /// Collects GetByKundeId results for each AdresseTyp value, in the order Enum.GetValues
        /// returns them, passing onlyStandard through.
        /// </summary>
        public static List<TAdresse> GetAllByKundeId(DatabaseConnector wawi, long kundeId, bool onlyStandard = false)
        {
            if (kundeId <= 0)
                return new List<TAdresse>();
            try
            {
                var iAdresList = new List<TAdresse>();
                var adresTypAll = (AdresseTyp[])Enum.GetValues(typeof(AdresseTyp));
                foreach (var adresTyp in adresTypAll)
                {
                    // Wrapping each type separately means an exception for one type is logged and
                    // the loop continues with the next type.
                    try
                    {
                        var iList = GetByKundeId(wawi, kundeId, adresTyp, onlyStandard);
                        if (iList.Count>0)
                            iAdresList.AddRange(iList);
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }
                }
                return iAdresList;
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
            return new List<TAdresse>();
        }

        /// <summary>
        /// Looks for an existing row of this customer whose fields equal the values the int Build
        /// overload would produce. Land and ISO also fall back to kunde.Adresse here. Standard,
        /// InetAdresse and UstId are not compared, and Typ must equal iAdresseTyp, which defaults
        /// to -1. Only the ID column is fetched, and the first match's Id is returned, or null when
        /// none matches.
        /// </summary>
        public static long? GetId(DatabaseConnector wawi, long kundeId, Anschrift anschrift, Kunde kunde, int iAdresseTyp = -1)
        {
            if (kundeId <= 0)
                return null;
            try
            {
                var adres = anschrift?.Adresse; return (wawi.Select<TAdresse>().ExplicitColumns(Columns.ID).Where(Columns.Kunde, kundeId)
                    .Where(Columns.Firma, (anschrift?.Firma ?? string.Empty))
                    .Where(Columns.Zusatz, (anschrift?.FirmenZusatz ?? string.Empty))
                    .Where(Columns.Anrede, (anschrift?.Anrede ?? string.Empty))
                    .Where(Columns.Titel, (anschrift?.Titel ?? string.Empty))
                    .Where(Columns.Vorname, (anschrift?.Vorname ?? string.Empty))
                    .Where(Columns.Name, (anschrift?.Nachname ?? string.Empty))
                    .Where(Columns.Strasse, ((adres?.Straße ?? string.Empty) + @" " + (adres?.Hausnummer ?? string.Empty)).Trim())
                    .Where(Columns.PLZ, (adres?.PLZ ?? string.Empty))
                    .Where(Columns.Ort, (adres?.Ort ?? string.Empty))
                    .Where(Columns.Bundesland, (adres?.Bundesland ?? string.Empty))
                    .Where(Columns.Land, (adres?.Land?.Deutsch ?? kunde?.Adresse?.Land?.Deutsch ?? string.Empty))
                    .Where(Columns.ISO, (adres?.Land?.Iso2 ?? kunde?.Adresse?.Land?.Iso2 ?? string.Empty))
                    .Where(Columns.Tel, (anschrift?.Telefon ?? string.Empty))
                    .Where(Columns.Mobil, (anschrift?.Mobil ?? string.Empty))
                    .Where(Columns.Fax, (anschrift?.Fax ?? string.Empty))
                    .Where(Columns.AdressZusatz, (adres?.Anmerkung?.Replace(@";", @",") ?? string.Empty))
                    .Where(Columns.PostID, string.Empty)
                    .Where(Columns.Mail, (anschrift?.Email ?? kunde?.Email ?? string.Empty))
                    .Where(Columns.Typ, iAdresseTyp)
                    .ExecuteFirst())?.Id;
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
            return null;
        }

        /// <summary>
        /// Name and company fields fall back from anschrift to kunde, as in the AdresseTyp Build.
        /// Street, PLZ, Ort, Bundesland, Tel, Mobil, Fax and the note come from anschrift only.
        /// Land and ISO fall back to kunde.Adresse, and Typ is compared with the enum's integer
        /// value.
        /// </summary>
        public static long? GetId(DatabaseConnector wawi, long kundeId, Anschrift anschrift, Kunde kunde, AdresseTyp adresseTyp)
        {
            if (kundeId <= 0)
                return null;
            try
            {
                var adres = anschrift?.Adresse; return (wawi.Select<TAdresse>().ExplicitColumns(Columns.ID).Where(Columns.Kunde, kundeId)
                    .Where(Columns.Firma, (anschrift?.Firma ?? kunde?.Firma ?? string.Empty))
                    .Where(Columns.Zusatz, (anschrift?.FirmenZusatz ?? kunde?.FirmenZusatz ?? string.Empty))
                    .Where(Columns.Anrede, (anschrift?.Anrede ?? kunde?.Anrede ?? string.Empty))
                    .Where(Columns.Titel, (anschrift?.Titel ?? kunde?.Titel ?? string.Empty))
                    .Where(Columns.Vorname, (anschrift?.Vorname ?? kunde?.Vorname ?? string.Empty))
                    .Where(Columns.Name, (anschrift?.Nachname ?? kunde?.Nachname ?? string.Empty))
                    .Where(Columns.Strasse, ((adres?.Straße ?? string.Empty) + @" " + (adres?.Hausnummer ?? string.Empty)).Trim())
                    .Where(Columns.PLZ, (adres?.PLZ ?? string.Empty))
                    .Where(Columns.Ort, (adres?.Ort ?? string.Empty))
                    .Where(Columns.Bundesland, (adres?.Bundesland ?? string.Empty))
                    .Where(Columns.Land, (adres?.Land?.Deutsch ?? kunde?.Adresse?.Land?.Deutsch ?? string.Empty))
                    .Where(Columns.ISO, (adres?.Land?.Iso2 ?? kunde?.Adresse?.Land?.Iso2 ?? string.Empty))
                    .Where(Columns.Tel, (anschrift?.Telefon ?? string.Empty))
                    .Where(Columns.Mobil, (anschrift?.Mobil ?? string.Empty))
                    .Where(Columns.Fax, (anschrift?.Fax ?? string.Empty))
                    .Where(Columns.AdressZusatz, (adres?.Anmerkung?.Replace(@";", @",") ?? string.Empty))
                    .Where(Columns.PostID, string.Empty)
                    .Where(Columns.Mail, (anschrift?.Email ?? kunde?.Email ?? string.Empty))
                    .Where(Columns.Typ, (int)adresseTyp)
                    .ExecuteFirst())?.Id;
            }
            catch (Exception e)
            {
                // Query failures are logged and reported as null, the same result as finding no
                // matching row.
                Log.Warning(e);
            }
            return null;
        }

        /// <summary>
        /// A null list gives null through ?., not an empty list. Each row is wrapped in its own
        /// delete input, in list order.
        /// </summary>
        public static List<JtlDbType_spAdresseDelete_Input> ConvertToSpAdresseDelete_Input(List<TAdresse> tAdresseList)
        {
            return tAdresseList?.Select(tAdresse => tAdresse.ConvertToSpAdresseDelete_Input()).ToList();
        }

        public JtlDbType_spAdresseDelete_Input ConvertToSpAdresseDelete_Input()
        {
            return new JtlDbType_spAdresseDelete_Input(this);
        }

        /// <summary>
        /// Each dictionary key is passed as the internalId of the row stored under it, so the keys
        /// identify the rows within the insert batch.
        /// </summary>
        public static List<JtlDbType_spAdresseInsert_Input> ConvertToSpAdresseInsert_Input(Dictionary<int, TAdresse> tInternalIdAdresseList)
        {
            return tInternalIdAdresseList.Select(tAdresse => tAdresse.Value.ConvertToSpAdresseInsert_Input(tAdresse.Key)).ToList();
        }

        /// <summary>
        /// internalId defaults to 1 when a single row is converted on its own.
        /// </summary>
        public JtlDbType_spAdresseInsert_Input ConvertToSpAdresseInsert_Input(int internalId = 1)
        {
            return new JtlDbType_spAdresseInsert_Input(internalId, this);
        }

        /// <summary>
        /// A null list gives null; otherwise each row becomes one update input, in list order.
        /// </summary>
        public static List<JtlDbType_spAdresseUpdate_Input> ConvertToSpAdresseUpdate_Input(List<TAdresse> tAdresseList)
        {
            return tAdresseList?.Select(tAdresse => tAdresse.ConvertToSpAdresseUpdate_Input()).ToList();
        }

        public JtlDbType_spAdresseUpdate_Input ConvertToSpAdresseUpdate_Input()
        {
            return new JtlDbType_spAdresseUpdate_Input(this);
        }

        /// <summary>
        /// Each member's position is the column index that properties, RegisterColumns and the
        /// query Where and OrderByDesc calls share. The values run from ID = 0 to UstId = 23, so
        /// reordering members changes every index.
        /// </summary>
        enum Columns
        {
            /// <summary>
            /// Primary key column kAdresse; GetByKundeId orders by it to list the newest rows
            /// first.
            /// </summary>
            ID,
            InetAdresse,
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
            Standard,
            Typ,
            UstId,
        }
    }
}
