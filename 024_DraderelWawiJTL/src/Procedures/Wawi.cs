/*
 * Wraps stored procedures and direct table writes of the Wawi database behind static methods that
 * take a DatabaseConnector and entity objects, map their fields to named, typed parameters, and
 * copy generated keys or return values back onto the objects. Create and change methods route on
 * Id: a positive Id leads to an update and anything else to an insert, and for TAuftrag and
 * TAuftragPosition a recalculation of the TAuftrag Eckdaten follows. Strings bound for the
 * Bestellung procedures get null defaults and pass through Cut with fixed lengths. Attribute
 * methods normalise value lists into sorted, pipe-joined strings and merge them with stored lists.
 * Every call built from a Parameter list passes the shared, lazily read command timeout, while the
 * dictionary-based calls pass 0.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;
using TAdresse = Draderel.Wawi.JTL.NewTable.TAdresse;
using TKunde = Draderel.Wawi.JTL.NewTable.TKunde;
using Draderel.Wawi.CYLATRO.NewTable;
using TAttribut = Draderel.Wawi.JTL.NewTable.TAttribut;
using TSpracheUsed = Draderel.Wawi.JTL.NewTable.TSpracheUsed;

namespace Draderel.Wawi.JTL.Procedures
{
    /// <summary>
    /// Being static, the class has no per-instance state; the cached timeout below is its only
    /// field, so its value is shared by every caller in the process.
    /// </summary>
    public static class Wawi
    {
        #region Procedures

        /// <summary>
        /// Stays null until ApplicationSettings.Load succeeds once, and after that the loaded value
        /// is reused without reading the settings again. If loading throws, the field stays null,
        /// so the next access to _commandTimeout tries the load again.
        /// </summary>
        private static int? _internalCommandTimeout = null;
        /// <summary>
        /// Resolves the timeout for all Parameter-list ExecuteProcedure calls. Example: with a
        /// CommandTimeout of 120 in the settings, the first access stores 120 and every later
        /// access returns it without loading. If Load throws, the warning is logged and 60 is
        /// returned for that access only.
        /// </summary>
        private static int _commandTimeout
        {
            get
            {
                if(!_internalCommandTimeout.HasValue)
                {
                    try
                    {
                        var applicationSettings = ApplicationSettings.Load();
                        _internalCommandTimeout = (int)applicationSettings.CommandTimeout;
                    }
                    catch(Exception ex)
                    {
                        Log.Warning(ex);
                    }
                }

                return _internalCommandTimeout ?? 60;
            }
        }

        /// <summary>
        /// Recomputes the Eckdaten of one Bestellung through spBestellungEckdatenAktualisieren. The
        /// XML list argument is null, so only the single kBestellung identifies the row, and
        /// nKomplettAusgeliefertNichtBerechnen is fixed at 0. This dictionary overload gets 0 as
        /// its last argument instead of _commandTimeout, no output is read, and exceptions reach
        /// the caller.
        /// </summary>
        public static void BestellungEckdatenAktualisieren(DatabaseConnector wawi, long bestellungId)
        {
            var pIn = new Dictionary<string, object>()
            {
                { "xBestellungen", null },
                { "kBestellung", bestellungId },
                { "nKomplettAusgeliefertNichtBerechnen", 0 }
            };

            wawi.ExecuteProcedure("spBestellungEckdatenAktualisieren", pIn, 0);
        }

        /// <summary>
        /// Asks spGetAndUpdatePK for the next key of the named table through its kId output and
        /// returns it as a long. The output starts at 0, so if the procedure leaves it null the
        /// method returns 0. When the returned value cannot be converted, GetNextPk computes a key
        /// from the table's own data instead.
        /// </summary>
        public static long GetAndUpdatePk(DatabaseConnector wawi, string tablename)
        {
            long pk = 0;
            var pIn = new List<Parameter>
            {
                new Parameter()
                {
                    Name = "cName",
                    Value = tablename,
                    Type = SqlDbType.VarChar
                }
            };
            List<Parameter> pOut = new List<Parameter>()
            {
                new Parameter()
                {
                    Name = "kId",
                    Value = pk,
                    Type = SqlDbType.Int
                }
            };

            wawi.ExecuteProcedure("spGetAndUpdatePK", pIn, pOut, _commandTimeout);

            // First cannot fail here because pOut was built with exactly one kId entry; the lookup
            // reads the value the connector wrote back into that entry after the call.
            var tmp = pOut.Where(o => o.Name.Equals("kId")).Select(o => o.Value).First();
            try
            {
                if(tmp != null)
                {
                    // Convert.ToInt64 throws InvalidCastException for a value such as
                    // DBNull.Value, which sends control to the MAX-based fallback. Other
                    // conversion errors, such as FormatException or OverflowException, are not
                    // caught here and reach the caller.
                    pk = Convert.ToInt64(tmp);
                }
            }
            catch(InvalidCastException)
            {
                pk = GetNextPk(wawi, tablename);
            }

            return pk;
        }

        /// <summary>
        /// Fallback key source in two queries: it first finds the primary key column of the table
        /// in INFORMATION_SCHEMA.KEY_COLUMN_USAGE, then returns MAX of that column plus one. It
        /// returns -1 when no primary key column is found. Both queries only read; no counter or
        /// row is written.
        /// </summary>
        private static long GetNextPk(DatabaseConnector wawi, string tablename)
        {
            // Apostrophes in the table name are doubled so the name fits inside the quoted literal
            // of the filter. A null table name becomes an empty string, which finds no column and
            // leads to the -1 return.
            string pkField = wawi.Execute<string>(@"SELECT COLUMN_NAME
            FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE
                WHERE OBJECTPROPERTY(OBJECT_ID(CONSTRAINT_SCHEMA + '.' + QUOTENAME(CONSTRAINT_NAME)), 'IsPrimaryKey') = 1
            AND TABLE_NAME = '"+(tablename ?? string.Empty).Replace("'", "''")+"'", string.Empty);

            if(pkField.IsNullOrEmpty())
            {
                return -1;
            }

            // The -1 passed to Execute is its default value; if Execute returns that default, the
            // method yields 0. Example: a current MAX of 41 gives a result of 42.
            return (wawi.Execute<int>(@"SELECT MAX("+pkField+") FROM " + tablename, -1)) + 1;
        }

        /// <summary>
        /// Reads the row of the table object again from the database into the object.
        /// </summary>
        private static void Load<T>(DatabaseConnector wawi, T table) where T : TableObject, new()
        {
            // Reads the row whose key column, looked up through IdNr, equals table.Id, bypassing
            // the cache so the values come from the database rather than from an earlier read.
            // Every column is then copied by index into the passed object. If no row is found,
            // stored is null, the loop does not run, and the object keeps its current values.
            var stored = wawi.Select<T>().WithoutCache().Where(table.GetColumnKey(table.IdNr), table.Id).ExecuteFirst();
            for(var i = 0; stored != null && i < table.ColumnCount; i++)
            {
                table[i] = stored[i];
            }
        }

        /// <summary>
        /// tAuftrag erzeugen und Eckdaten berechnen
        /// </summary>
        /// <param name="wawi">DatabaseConnector f?r Wawi</param>
        public static void AuftragAnlegen(DatabaseConnector wawi, TAuftrag tAuftrag)
        {
            // A positive Id means the TAuftrag already exists, so the call becomes an update
            // through AuftragAendern with its defaults, which recalculates the Eckdaten and does
            // not reload. Otherwise the row is inserted and then recalculated. AuftragAendern
            // calls back here only for an Id of 0 or below, and this method calls it only for a
            // positive Id, so the two cannot loop.
            try
            {
                if(tAuftrag.Id > 0)
                {
                    AuftragAendern(wawi, tAuftrag);
                    return;
                }

                wawi.Insert(tAuftrag);

                // The recalculation reads tAuftrag.Id, so it depends on Insert having filled in
                // the new key; if the Id is still 0 or below, AuftragEckdatenBerechnen returns -1
                // without calling the procedure, and nothing here checks that result.
                AuftragEckdatenBerechnen(wawi, tAuftrag);
            }
            catch(Exception ex)
            {
                // The exception is logged and thrown again, so the caller still sees the failure;
                // when this method runs inside AuftragAendern, that method logs the same exception
                // a second time before rethrowing it.
                Log.Warning(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Creates a Bestellung by calling spBestellungAnlegen with one parameter per field and
        /// copies the generated kBestellung back into tBestellung.Id. Premium is set to false on
        /// the caller's object before mapping, so nPremium is sent as false and the object keeps
        /// that value afterwards.
        /// </summary>
        public static void BestellungAnlegen(DatabaseConnector wawi, TBestellung tBestellung)
        {
            tBestellung.Premium = false;
            // Parameter rules: nullable strings fall back to a default (empty, "B", "N" or "EUR")
            // and pass through Cut with a fixed length; Erstellt falls back to the current local
            // time; a Firma of 0 or below is sent as 1; fVersandBruttoPreis is fixed at 0 and
            // cOutboundId at null. Example: a null Waehrung is sent as "EUR" after Cut with the
            // length 20. The booleans IstReadOnly and IstExterneRechnung are turned into the int
            // values 1 or 0 for their Bit parameters. Fields such as VersandlandISO or UstId are
            // sent as they are, null included.
            var pIn = new List<Parameter>
            {
                new Parameter()
                {
                    Name = "kRechnung",
                    Value = tBestellung.Rechnung_kRechnung,
                    Type = SqlDbType.Int
                },
                new Parameter()
                {
                    Name = "kBenutzer",
                    Value = tBestellung.Benutzer_kBenutzer,
                    Type = SqlDbType.Int
                },
                new Parameter()
                {
                    Name = "kAdresse",
                    Value = tBestellung.Adresse_kAdresse,
                    Type = SqlDbType.Int
                },
                new Parameter()
                {
                    Name = "kText",
                    Value = tBestellung.Text_kText,
                    Type = SqlDbType.Int
                },
                new Parameter()
                {
                    Name = "kKunde",
                    Value = tBestellung.Kunde_kKunde,
                    Type = SqlDbType.Int
                },
                new Parameter()
                {
                    Name = "cBestellNr",
                    Value = (tBestellung.BestellNr ?? string.Empty).Cut(40, Points.Left, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter()
                {
                    Name = "cType",
                    Value = (tBestellung.Type ?? "B").Cut(1, Points.Left, true),
                    Type = SqlDbType.Char
                },
                new Parameter()
                {
                    Name = "cAnmerkung",
                    Value = (tBestellung.Anmerkung ?? string.Empty).Cut(4500,Points.Right, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter()
                {
                    Name = "dErstellt",
                    Value = tBestellung.Erstellt ?? DateTime.Now,
                    Type = SqlDbType.DateTime
                },
                new Parameter()
                {
                    Name = "nZahlungsziel",
                    Value = tBestellung.Zahlungsziel,
                    Type = SqlDbType.TinyInt
                },
                new Parameter()
                {
                    Name = "kVersandArt",
                    Value = tBestellung.VersandArt_kVersandArt,
                    Type = SqlDbType.Int
                },
                new Parameter()
                {
                    Name = "fVersandBruttoPreis",
                    Value = 0,
                    Type = SqlDbType.Decimal
                },
                new Parameter()
                {
                    Name = "fRabatt",
                    Value = tBestellung.Rabatt,
                    Type = SqlDbType.Decimal
                },
                new Parameter()
                {
                    Name = "kInetBestellung",
                    Value = tBestellung.InetBestellung,
                    Type = SqlDbType.Int
                },
                new Parameter()
                {
                    Name = "cVersandInfo",
                    Value = (tBestellung.VersandInfo ?? string.Empty).Cut(255,Points.Right, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter()
                {
                    Name = "dVersandt",
                    Value = tBestellung.Versandt,
                    Type = SqlDbType.DateTime
                },
                new Parameter()
                {
                    Name = "cIdentCode",
                    Value = (tBestellung.IdentCode ?? string.Empty).Cut(255, Points.Right, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter()
                {
                    Name = "cBeschreibung",
                    Value = (tBestellung.Beschreibung ?? "N").Cut(1,Points.Left, true),
                    Type = SqlDbType.Char
                },
                new Parameter()
                {
                    Name = "cInet",
                    Value = (tBestellung.Inet ?? "N").Cut(1, Points.Left, true),
                    Type = SqlDbType.Char
                },
                new Parameter()
                {
                    Name = "dLieferdatum",
                    Value = tBestellung.Lieferdatum,
                    Type = SqlDbType.DateTime
                },
                new Parameter()
                {
                    Name = "kBestellHinweis",
                    Value = tBestellung.BestellHinweis,
                    Type = SqlDbType.Int
                },
                new Parameter()
                {
                    Name = "cErloeskonto",
                    Value = (tBestellung.Erloeskonto ?? string.Empty).Cut(64, Points.Right, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter()
                {
                    Name = "cWaehrung",
                    Value = (tBestellung.Waehrung ?? "EUR").Cut(20, Points.Right, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter()
                {
                    Name = "fFaktor",
                    Value = tBestellung.Faktor,
                    Type = SqlDbType.Decimal
                },
                new Parameter()
                {
                    Name = "kShop",
                    Value = tBestellung.Shop,
                    Type = SqlDbType.Int
                },
                new Parameter()
                {
                    Name = "kFirma",
                    Value = tBestellung.Firma > 0 ? tBestellung.Firma : 1,
                    Type = SqlDbType.Int
                },
                new Parameter()
                {
                    Name = "kLogistik",
                    Value = tBestellung.Logistik,
                    Type = SqlDbType.Int
                },
                new Parameter()
                {
                    Name = "nPlatform",
                    Value = tBestellung.Platform,
                    Type = SqlDbType.TinyInt
                },
                new Parameter()
                {
                    Name = "kSprache",
                    Value = tBestellung.Sprache,
                    Type = SqlDbType.Int
                },
                new Parameter()
                {
                    Name = "fGutschein",
                    Value = tBestellung.Gutschein,
                    Type = SqlDbType.Decimal
                },
                new Parameter()
                {
                    Name = "dGedruckt",
                    Value = tBestellung.Gedruckt,
                    Type = SqlDbType.DateTime
                },
                new Parameter()
                {
                    Name = "dMailVersandt",
                    Value = tBestellung.MailVersandt,
                    Type = SqlDbType.DateTime
                },
                new Parameter()
                {
                    Name = "cInetBestellnr",
                    Value = (tBestellung.InetBestellNr ?? string.Empty).Cut(50, Points.Left, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter()
                {
                    Name = "kZahlungsArt",
                    Value = tBestellung.ZahlungsArt,
                    Type = SqlDbType.Int
                },
                new Parameter()
                {
                    Name = "kLieferAdresse",
                    Value = tBestellung.LieferAdresse,
                    Type = SqlDbType.Int
                },
                new Parameter()
                {
                    Name = "kRechnungsAdresse",
                    Value = tBestellung.RechnungsAdresse,
                    Type = SqlDbType.Int
                },
                new Parameter()
                {
                    Name = "nIGL",
                    Value = tBestellung.IGL,
                    Type = SqlDbType.TinyInt
                },
                new Parameter()
                {
                    Name = "nUStFrei",
                    Value = (int)tBestellung.UStFrei,
                    Type = SqlDbType.TinyInt
                },
                new Parameter()
                {
                    Name = "cStatus",
                    Value = (tBestellung.Status ?? string.Empty).Cut(255, Points.Right, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter()
                {
                    Name = "dVersandMail",
                    Value = tBestellung.VersandMail,
                    Type = SqlDbType.DateTime
                },
                new Parameter()
                {
                    Name = "dZahlungsMail",
                    Value = tBestellung.ZahlungsMail,
                    Type = SqlDbType.DateTime
                },
                new Parameter()
                {
                    Name = "cUserName",
                    Value = (tBestellung.UserName ?? string.Empty).Cut(255, Points.Right, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter()
                {
                    Name = "cVerwendungszweck",
                    Value = (tBestellung.Verwendungszweck ?? string.Empty).Cut(255, Points.Right, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter()
                {
                    Name = "fSkonto",
                    Value = tBestellung.Skonto,
                    Type = SqlDbType.Decimal
                },
                new Parameter()
                {
                    Name = "kColor",
                    Value = tBestellung.Color,
                    Type = SqlDbType.Int
                },
                new Parameter()
                {
                    Name = "nStorno",
                    Value = tBestellung.Storno,
                    Type = SqlDbType.TinyInt
                },
                new Parameter()
                {
                    Name = "cModulID",
                    Value = (tBestellung.ModulID ?? string.Empty).Cut(255, Points.Right, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter()
                {
                    Name = "nZahlungsTyp",
                    Value = tBestellung.ZahlungsTyp,
                    Type = SqlDbType.Int
                },
                new Parameter()
                {
                    Name = "nHatUpload",
                    Value = tBestellung.HatUpload,
                    Type = SqlDbType.Int
                },
                new Parameter()
                {
                    Name = "fZusatzGewicht",
                    Value = tBestellung.ZusatzGewicht,
                    Type = SqlDbType.Decimal
                },
                new Parameter()
                {
                    Name = "nKomplettAusgeliefert",
                    Value = tBestellung.KomplettAusgeliefert,
                    Type = SqlDbType.TinyInt
                },
                new Parameter()
                {
                    Name = "dBezahlt",
                    Value = tBestellung.Bezahlt,
                    Type = SqlDbType.DateTime
                },
                new Parameter()
                {
                    Name = "kSplitBestellung",
                    Value = tBestellung.SplitBestellung,
                    Type = SqlDbType.Int
                },
                new Parameter()
                {
                    Name = "cPUIZahlungsdaten",
                    Value = (tBestellung.PUIZahlungsdaten ?? string.Empty),
                    Type = SqlDbType.VarChar
                },
                new Parameter()
                {
                    Name = "nPrio",
                    Value = tBestellung.Prio,
                    Type = SqlDbType.TinyInt
                },
                new Parameter()
                {
                    Name = "cVersandlandISO",
                    Value = tBestellung.VersandlandISO,
                    Type = SqlDbType.VarChar
                },
                new Parameter()
                {
                    Name = "cUstId",
                    Value = tBestellung.UstId,
                    Type = SqlDbType.VarChar
                },
                new Parameter()
                {
                    Name = "nPremium",
                    Value = tBestellung.Premium,
                    Type = SqlDbType.TinyInt
                },
                new Parameter()
                {
                    Name = "kRueckhalteGrund",
                    Value = tBestellung.RueckhalteGrund,
                    Type = SqlDbType.Int
                },
                new Parameter()
                {
                  Name = "cOutboundId",
                  Value = null,
                  Type = SqlDbType.VarChar
                },
                new Parameter()
                {
                    Name = "kFulfillmentLieferant",
                    Value = tBestellung.FulfillmentLieferant,
                    Type = SqlDbType.Int
                },
                new Parameter()
                {
                    Name = "cKundenauftragsnummer",
                    Value = tBestellung.Kundenauftragsnummer,
                    Type = SqlDbType.VarChar
                },
                new Parameter()
                {
                    Name = "cAmazonServiceLevel",
                    Value = tBestellung.AmazonServiceLevel,
                    Type = SqlDbType.VarChar
                },
                new Parameter()
                {
                    Name = "nIstReadOnly",
                    Value = tBestellung.IstReadOnly ? 1 : 0,
                    Type = SqlDbType.Bit
                },
                new Parameter()
                {
                    Name = "nIstExterneRechnung",
                    Value = tBestellung.IstExterneRechnung ? 1 : 0,
                    Type = SqlDbType.Bit
                },
                new Parameter()
                {
                    Name = "cKampagne",
                    Value = tBestellung.Kampagne,
                    Type = SqlDbType.VarChar
                },
                new Parameter()
                {
                    Name = "cKampagneParam",
                    Value = tBestellung.KampagneParam,
                    Type = SqlDbType.VarChar
                },
                new Parameter()
                {
                    Name = "cKampagneName",
                    Value = tBestellung.KampagneName,
                    Type = SqlDbType.VarChar
                },
                new Parameter()
                {
                    Name = "cUserAgent",
                    Value = tBestellung.UserAgent,
                    Type = SqlDbType.VarChar
                },
                new Parameter()
                {
                    Name = "cReferrer",
                    Value = tBestellung.Referrer,
                    Type = SqlDbType.VarChar
                },
                new Parameter()
                {
                    Name = "nMaxLiefertage",
                    Value = tBestellung.MaxLiefertage,
                    Type = SqlDbType.Int
                }
            };

            // The extra Int parameter, with the value 0, is appended only when TVersion.GetVersion
            // reports the database at or above the version in the check; older databases receive
            // the list without it. The version is read on every call of this method.
            if (TVersion.GetVersion(wawi, null) >= new Version("1.5.49.0"))
            {
                pIn.Add(new Parameter{ Name = "kAmazonUser", Value = 0,Type = SqlDbType.Int});
            }

            // kBestellung is the only output and is seeded with the current Id as its starting
            // value.
            var pOut = new List<Parameter>
            {
                new Parameter()
                {
                    Name = "kBestellung",
                    Value = tBestellung.Id,
                    Type = SqlDbType.Int
                }
            };

            wawi.ExecuteProcedure("spBestellungAnlegen", pIn, pOut, _commandTimeout);

            // A null output leaves tBestellung.Id as it was; any other value is converted to long
            // and stored on the object.
            var tmp = pOut.Where(o => o.Name.Equals("kBestellung")).Select(o => o.Value).First();
            if (tmp != null)
            {
                tBestellung.Id = Convert.ToInt64(tmp);
            }
        }

        /// <summary>
        /// Eckdaten einer Rechnung neu berechnen
        /// </summary>
        /// <param name="wawi">DatabaseConnector f?r Wawi</param>
        /// <param name="kRechnung"><see cref="TRechnung.Id"/></param>
        /// <returns>R?ckgabeparameter der Prozedur</returns>
        public static int RechnungEckdatenBerechnen(DatabaseConnector wawi, long kRechnung)
        {
            // Id-based entry point: an id of 0 or below returns -1 at once. Otherwise a TRechnung
            // carrying only the Id is built and passed to the object overload. That overload
            // rethrows, but here the exception is only logged, so a failed call also ends with -1
            // and the caller cannot tell it apart from a rejected id.
            if (kRechnung <= 0)
            {
                return -1;
            }

            int returnValue = -1;

            try
            {
                var tRechnung = new TRechnung { Id = kRechnung };

                returnValue = RechnungEckdatenBerechnen(wawi, tRechnung);
            }
            catch(Exception ex)
            {
                Log.Warning(ex);
            }

            return returnValue;
        }

        /// <summary>
        /// Eckdaten einer Rechnung neu berechnen
        /// </summary>
        /// <param name="wawi">DatabaseConnector f?r Wawi</param>
        /// <param name="tRechnung"><see cref="TRechnung"/></param>
        /// <returns>R?ckgabeparameter der Prozedur</returns>
        public static int RechnungEckdatenBerechnen(DatabaseConnector wawi, TRechnung tRechnung)
        {
            // Turns the TRechnung into the single input parameter of
            // Rechnung.spRechnungEckdatenBerechnen through
            // ConvertToSpRechnungEckdatenBerechnen_Input_Identity and returns the procedure's
            // return value. A null object or an Id of 0 or below returns -1 without a database
            // call; a failing call is logged and rethrown.
            if (tRechnung == null || tRechnung.Id <= 0)
            {
                return -1;
            }

            int returnValue = -1;

            try
            {
                var pIn = new List<Parameter>
                {
                    tRechnung.ConvertToSpRechnungEckdatenBerechnen_Input_Identity().GenerateParameter()
                };

                // The out argument receives the procedure's integer return value, and that value
                // is what the method hands back.
                wawi.ExecuteProcedure("Rechnung.spRechnungEckdatenBerechnen", pIn, out returnValue, _commandTimeout);
            }
            catch(Exception ex)
            {
                Log.Warning(ex);
                throw ex;
            }

            return returnValue;
        }

        /// <summary>
        /// Eckdaten eines Auftrages neu berechnen
        /// </summary>
        /// <param name="wawi">DatabaseConnector f?r Wawi</param>
        /// <param name="kAuftrag"><see cref="TAuftrag.Id"/></param>
        /// <returns>R?ckgabeparameter der Prozedur</returns>
        public static int AuftragEckdatenBerechnen(DatabaseConnector wawi, long kAuftrag)
        {
            // Same pattern as the Rechnung overload: an id of 0 or below returns -1, otherwise a
            // TAuftrag with only the Id goes to the object overload, and an exception from there
            // is logged and turned into -1.
            if (kAuftrag <= 0)
            {
                return -1;
            }

            int returnValue = -1;

            try
            {
                var tAuftrag = new TAuftrag { Id = kAuftrag };

                returnValue = AuftragEckdatenBerechnen(wawi, tAuftrag);
            }
            catch(Exception ex)
            {
                Log.Warning(ex);
            }

            return returnValue;
        }

        /// <summary>
        /// Eckdaten einer Auftrag neu berechnen
        /// </summary>
        /// <param name="wawi">DatabaseConnector f?r Wawi</param>
        /// <param name="tAuftrag"><see cref="TAuftrag"/></param>
        /// <returns>R?ckgabeparameter der Prozedur</returns>
        public static int AuftragEckdatenBerechnen(DatabaseConnector wawi, TAuftrag tAuftrag)
        {
            // Sends the TAuftrag as the single input of Verkauf.spAuftragEckdatenBerechnen through
            // ConvertToSpAuftragEckdatenBerechnen_Input_Identity and returns the procedure's
            // return value. A null object or an Id of 0 or below returns -1 without a database
            // call; a failing call is logged and rethrown.
            if (tAuftrag == null || tAuftrag.Id <= 0)
            {
                return -1;
            }

            int returnValue = -1;

            try
            {
                var pIn = new List<Parameter>
                {
                    tAuftrag.ConvertToSpAuftragEckdatenBerechnen_Input_Identity().GenerateParameter()
                };

                wawi.ExecuteProcedure("Verkauf.spAuftragEckdatenBerechnen", pIn, out returnValue, _commandTimeout);
            }
            catch(Exception ex)
            {
                Log.Warning(ex);
                throw ex;
            }

            return returnValue;
        }

        /// <summary>
        /// tAuftrag ?ndern oder anlegen?
        /// </summary>
        /// <param name="wawi">DatabaseConnector f?r Wawi</param>
        public static void AuftragAendern(DatabaseConnector wawi, TAuftrag tAuftrag, bool ecktdatenBerechnen = true, bool load = false)
        {
            try
            {
                // An existing order is updated, and its totals are recalculated unless
                // ecktdatenBerechnen is false. Without an Id the order is created through
                // AuftragAnlegen, which always recalculates, so the flag has no effect on that
                // path. With load the order is read back, so it holds the stored totals.
                if(tAuftrag.Id > 0)
                {
                    // The row is written before the recalculation, so the procedure computes the
                    // Eckdaten from the updated values.
                    wawi.Update(tAuftrag).Execute();
                    if(ecktdatenBerechnen)
                    {
                        AuftragEckdatenBerechnen(wawi, tAuftrag);
                    }
                }
                else
                {
                    AuftragAnlegen(wawi, tAuftrag);
                }

                if(load)
                {
                    Load(wawi, tAuftrag);
                }
            }
            catch(Exception ex)
            {
                // Logged and rethrown; when AuftragAnlegen routed an existing Id here, the same
                // exception is logged here and again in AuftragAnlegen.
                Log.Warning(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Updates an existing Bestellung through spBestellungAendern with the same fields, null
        /// defaults and Cut lengths as BestellungAnlegen, plus kBestellung to identify the row and
        /// a null xBestellung. The version-dependent parameter of BestellungAnlegen is not sent
        /// here. Premium is forced to false on the passed object again, and since no output is
        /// read, Premium is the only property of tBestellung this method changes.
        /// </summary>
        public static void BestellungAendern(DatabaseConnector wawi, TBestellung tBestellung)
        {
            tBestellung.Premium = false;
            var pIn = new List<Parameter>
            {
                new Parameter
                {
                    Name = "xBestellung",
                    Value = null,
                    Type = SqlDbType.Xml
                },
                new Parameter
                {
                    Name = "kBestellung",
                    Value = tBestellung.Id,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "kRechnung",
                    Value = tBestellung.Rechnung_kRechnung,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "kBenutzer",
                    Value = tBestellung.Benutzer_kBenutzer,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "kAdresse",
                    Value = tBestellung.Adresse_kAdresse,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "kText",
                    Value = tBestellung.Text_kText,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "kKunde",
                    Value = tBestellung.Kunde_kKunde,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "cBestellNr",
                    Value = (tBestellung.BestellNr ?? string.Empty).Cut(40, Points.Left, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "cType",
                    Value = (tBestellung.Type ?? "B").Cut(1,Points.Left, true),
                    Type = SqlDbType.Char
                },
                new Parameter
                {
                    Name = "cAnmerkung",
                    Value = (tBestellung.Anmerkung ?? string.Empty).Cut(4500, Points.Right, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "dErstellt",
                    Value = tBestellung.Erstellt ?? DateTime.Now,
                    Type = SqlDbType.DateTime
                },
                new Parameter
                {
                    Name = "nZahlungsziel",
                    Value = tBestellung.Zahlungsziel,
                    Type = SqlDbType.TinyInt
                },
                new Parameter
                {
                    Name = "kVersandArt",
                    Value = tBestellung.VersandArt_kVersandArt,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "fVersandBruttoPreis",
                    Value = 0,
                    Type = SqlDbType.Decimal
                },
                new Parameter
                {
                    Name = "fRabatt",
                    Value = tBestellung.Rabatt,
                    Type = SqlDbType.Decimal
                },
                new Parameter
                {
                    Name = "kInetBestellung",
                    Value = tBestellung.InetBestellung,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "cVersandInfo",
                    Value = (tBestellung.VersandInfo ?? string.Empty).Cut(255, Points.Right, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "dVersandt",
                    Value = tBestellung.Versandt,
                    Type = SqlDbType.DateTime
                },
                new Parameter
                {
                    Name = "cIdentCode",
                    Value = (tBestellung.IdentCode ?? string.Empty).Cut(255, Points.Right, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "cBeschreibung",
                    Value = (tBestellung.Beschreibung ?? "N").Cut(1, Points.Left, true),
                    Type = SqlDbType.Char
                },
                new Parameter
                {
                    Name = "cInet",
                    Value = (tBestellung.Inet ?? "N").Cut(1, Points.Left, true),
                    Type = SqlDbType.Char
                },
                new Parameter
                {
                    Name = "dLieferdatum",
                    Value = tBestellung.Lieferdatum,
                    Type = SqlDbType.DateTime
                },
                new Parameter
                {
                    Name = "kBestellHinweis",
                    Value = tBestellung.BestellHinweis,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "cErloeskonto",
                    Value = (tBestellung.Erloeskonto ?? string.Empty).Cut(64, Points.Right, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "cWaehrung",
                    Value = (tBestellung.Waehrung ?? "EUR").Cut(20, Points.Right, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "fFaktor",
                    Value = tBestellung.Faktor,
                    Type = SqlDbType.Decimal
                },
                new Parameter
                {
                    Name = "kShop",
                    Value = tBestellung.Shop,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "kFirma",
                    Value = tBestellung.Firma > 0 ? tBestellung.Firma : 1,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "kLogistik",
                    Value = tBestellung.Logistik,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "nPlatform",
                    Value = tBestellung.Platform,
                    Type = SqlDbType.TinyInt
                },
                new Parameter
                {
                    Name = "kSprache",
                    Value = tBestellung.Sprache,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "fGutschein",
                    Value = tBestellung.Gutschein,
                    Type = SqlDbType.Decimal
                },
                new Parameter
                {
                    Name = "dGedruckt",
                    Value = tBestellung.Gedruckt,
                    Type = SqlDbType.DateTime
                },
                new Parameter
                {
                    Name = "dMailVersandt",
                    Value = tBestellung.MailVersandt,
                    Type = SqlDbType.DateTime
                },
                new Parameter
                {
                    Name = "cInetBestellnr",
                    Value = (tBestellung.InetBestellNr ?? string.Empty).Cut(50, Points.Left, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "kZahlungsArt",
                    Value = tBestellung.ZahlungsArt,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "kLieferAdresse",
                    Value = tBestellung.LieferAdresse,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "kRechnungsAdresse",
                    Value = tBestellung.RechnungsAdresse,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "nIGL",
                    Value = tBestellung.IGL,
                    Type = SqlDbType.TinyInt
                },
                new Parameter
                {
                    Name = "nUStFrei",
                    Value = (int)tBestellung.UStFrei,
                    Type = SqlDbType.TinyInt
                },
                new Parameter
                {
                    Name = "cStatus",
                    Value = (tBestellung.Status ?? string.Empty).Cut(255, Points.Right, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "dVersandMail",
                    Value = tBestellung.VersandMail,
                    Type = SqlDbType.DateTime
                },
                new Parameter
                {
                    Name = "dZahlungsMail",
                    Value = tBestellung.ZahlungsMail,
                    Type = SqlDbType.DateTime
                },
                new Parameter
                {
                    Name = "cUserName",
                    Value = (tBestellung.UserName ?? string.Empty).Cut(255, Points.Right, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "cVerwendungszweck",
                    Value = (tBestellung.Verwendungszweck ?? string.Empty).Cut(255, Points.Right, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "fSkonto",
                    Value = tBestellung.Skonto,
                    Type = SqlDbType.Decimal
                },
                new Parameter
                {
                    Name = "kColor",
                    Value = tBestellung.Color,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "nStorno",
                    Value = tBestellung.Storno,
                    Type = SqlDbType.TinyInt
                },
                new Parameter
                {
                    Name = "cModulID",
                    Value = (tBestellung.ModulID ?? string.Empty).Cut(255, Points.Right, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "nZahlungsTyp",
                    Value = tBestellung.ZahlungsTyp,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "nHatUpload",
                    Value = tBestellung.HatUpload,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "fZusatzGewicht",
                    Value = tBestellung.ZusatzGewicht,
                    Type = SqlDbType.Decimal
                },
                new Parameter
                {
                    Name = "nKomplettAusgeliefert",
                    Value = tBestellung.KomplettAusgeliefert,
                    Type = SqlDbType.TinyInt
                },
                new Parameter
                {
                    Name = "dBezahlt",
                    Value = tBestellung.Bezahlt,
                    Type = SqlDbType.DateTime
                },
                new Parameter
                {
                    Name = "kSplitBestellung",
                    Value = tBestellung.SplitBestellung,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "cPUIZahlungsdaten",
                    Value = (tBestellung.PUIZahlungsdaten ?? string.Empty),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "nPrio",
                    Value = tBestellung.Prio,
                    Type = SqlDbType.TinyInt
                },
                new Parameter
                {
                    Name = "cVersandlandISO",
                    Value = tBestellung.VersandlandISO,
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "cUstId",
                    Value = tBestellung.UstId,
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "nPremium",
                    Value = tBestellung.Premium,
                    Type = SqlDbType.TinyInt
                },
                new Parameter
                {
                    Name = "kRueckhalteGrund",
                    Value = tBestellung.RueckhalteGrund,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "cOutboundId",
                    Value = null,
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "kFulfillmentLieferant",
                    Value = tBestellung.FulfillmentLieferant,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "cKundenauftragsnummer",
                    Value = tBestellung.Kundenauftragsnummer,
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "cAmazonServiceLevel",
                    Value = tBestellung.AmazonServiceLevel,
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "cKampagne",
                    Value = tBestellung.Kampagne,
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "cKampagneParam",
                    Value = tBestellung.KampagneParam,
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "cKampagneName",
                    Value = tBestellung.KampagneName,
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "cUserAgent",
                    Value = tBestellung.UserAgent,
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "cReferrer",
                    Value = tBestellung.Referrer,
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "nMaxLiefertage",
                    Value = tBestellung.MaxLiefertage,
                    Type = SqlDbType.Int
                }
            };
            // nIstReadOnly and nIstExterneRechnung are appended after the list, each in its own
            // try block, so an exception while reading one of these properties is logged and only
            // that parameter is left out. Here they are sent as byte values 1 or 0, whereas
            // BestellungAnlegen sends int values.
            try
            {
                pIn.Add(new Parameter
                {
                    Name = "nIstReadOnly",
                    Value = tBestellung.IstReadOnly ? (byte)1 : (byte)0,
                    Type = SqlDbType.Bit
                });
            }
            catch(Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                pIn.Add(new Parameter
                {
                    Name = "nIstExterneRechnung",
                    Value = tBestellung.IstExterneRechnung ? (byte)1 : (byte)0,
                    Type = SqlDbType.Bit
                });
            }
            catch(Exception e)
            {
                Log.Warning(e);
            }

            // The output list stays empty: no value comes back from the procedure and exceptions
            // from the call reach the caller.
            var pOut = new List<Parameter>();

            wawi.ExecuteProcedure("spBestellungAendern", pIn, pOut, _commandTimeout);
        }

        /// <summary>
        /// tAuftrag l?schen
        /// </summary>
        /// <param name="wawi">DatabaseConnector f?r Wawi</param>
        /// <param name="kAuftrag">tAuftrag.kAuftrag</param>
        public static void AuftragLoeschen(DatabaseConnector wawi, long kAuftrag, int kBenutzer, int kAuftragStornoGrund = -1, string kommentar = "unknown")
        {
            // Id-based entry point: an id of 0 or below is ignored. Otherwise the id is wrapped in
            // a TAuftrag and handed to the object overload, and an exception escaping it is
            // logged, not rethrown. The defaults -1 for the Stornogrund and "unknown" for the
            // comment are passed on unchanged.
            if(kAuftrag <= 0) return;
            try
            {
                var tAuftrag = new TAuftrag { Id = kAuftrag };

                AuftragLoeschen(wawi, tAuftrag, kBenutzer, kAuftragStornoGrund, kommentar);
            }
            catch(Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// TAuftrag l?schen
        /// </summary>
        /// <param name="wawi">DatabaseConnector f?r Wawi</param>
        /// <param name="tAuftrag"><see cref="TAuftrag"/></param>
        public static void AuftragLoeschen(DatabaseConnector wawi, TAuftrag tAuftrag, int kBenutzer, int kAuftragStornoGrund, string kommentar)
        {
            // Cancels the TAuftrag through Verkauf.spAuftragStorno with nValidate fixed at 0 and
            // the comment passed through Cut with the length 100. Errors from building the
            // parameters or from the call are logged and not rethrown, and one specific error
            // leads to a direct delete instead of the cancellation.
            if (tAuftrag == null || tAuftrag.Id <= 0)
            {
                return;
            }

            try
            {
                var pIn = new List<Parameter>
                {
                    new Parameter
                    {
                        Name = "kAuftrag",
                        Value = tAuftrag.Id,
                        Type = SqlDbType.Int
                    },
                    new Parameter
                    {
                        Name = "kBenutzer",
                        Value = kBenutzer,
                        Type = SqlDbType.Int
                    },
                    new Parameter
                    {
                        Name = "nValidate",
                        Value = 0,
                        Type = SqlDbType.Bit
                    },
                    new Parameter
                    {
                        Name = "kAuftragStornogrund",
                        Value = kAuftragStornoGrund,
                        Type = SqlDbType.Int
                    },
                    new Parameter
                    {
                        Name = "cKommentar",
                        Value = kommentar.Cut(100,Points.Left, true),
                        Type = SqlDbType.VarChar
                    }
                };
                int returnValue = -1;

                var pOut = new List<Parameter>
                {
                    new Parameter
                    {
                        Name = "returnValue",
                        Value = returnValue,
                        Type = SqlDbType.Int
                    }
                };

                // The call runs under the shared command timeout; its returnValue output is passed
                // in but not examined afterwards, so success is judged only by the absence of an
                // exception.
                wawi.ExecuteProcedure("Verkauf.spAuftragStorno", pIn, pOut, _commandTimeout);
            }
            catch(Exception ex)
            {
                // The fallback applies only when the inner exception's message contains both
                // "tAuftragStorno" and "doppelt"; the TAuftrag row is then deleted directly with
                // wawi.Delete. A failure of that delete is logged too, and any other error from
                // the procedure is logged without a fallback.
                if(ex.InnerException != null && ex.InnerException.Message.Contains("tAuftragStorno") && ex.InnerException.Message.Contains("doppelt"))
                {
                    try
                    {
                        Log.Warning($"Auftrag {tAuftrag} konnte nicht storniert werden, da er das in der Vergangenheit schon wurde. Daher wird der Auftrag nun probiert zu löschen.");
                        wawi.Delete(tAuftrag).Execute();
                    }
                    catch(Exception ex1)
                    {
                        Log.Warning(ex1);
                    }
                }
                else
                {
                    Log.Warning(ex);
                }
            }
        }

        /// <summary>
        /// Bestellung loeschen
        /// </summary>
        /// <param name="wawi">DatabaseConnector f?r Wawi</param>
        /// <param name="id">tBestellung.kBestellung</param>
        public static void BestellungLoeschen(DatabaseConnector wawi, long id)
        {
            // Deletes one Bestellung through spBestellungLoeschen with a null xBestellung and the
            // given id. There is no check on the id, so 0 or negative values reach the procedure;
            // the dictionary call gets 0 as its last argument, and exceptions reach the caller.
            var pIn = new Dictionary<string, object>
            {
                { "xBestellung", null },
                { "kBestellung", id }
            };

            wawi.ExecuteProcedure("spBestellungLoeschen", pIn, 0);
        }

        /// <summary>
        /// tAuftragPosition erzeugen
        /// </summary>
        /// <param name="wawi">DatabaseConnector f?r Wawi</param>
        public static void AuftragPositionAnlegen(DatabaseConnector wawi, TAuftragPosition tAuftragPosition, bool isStuecklistenKinde = false, bool load = false)
        {
            // A positive Id sends the position to AuftragPositionAendern, which updates it and
            // recalculates its TAuftrag. Otherwise the position is inserted and its TAuftrag,
            // taken from tAuftragPosition.Auftrag, is recalculated unless isStuecklistenKinde is
            // true. Errors are logged and rethrown.
            try
            {
                if(tAuftragPosition.Id > 0)
                {
                    AuftragPositionAendern(wawi, tAuftragPosition);
                }
                else
                {
                    wawi.Insert(tAuftragPosition);

                    // With isStuecklistenKinde true no recalculation happens here at all; the
                    // TAuftrag Eckdaten stay as they were until a later recalculation call.
                    if(!isStuecklistenKinde)
                        Wawi.AuftragEckdatenBerechnen(wawi, tAuftragPosition.Auftrag);
                }

                // With load the position is read back as it is stored.
                if(load)
                    Load(wawi, tAuftragPosition);
            }
            catch(Exception ex)
            {
                Log.Warning(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Creates a Bestellpos through spBestellposAnlegen and copies the generated kBestellpos
        /// back into tBestellpos.Id; a null output leaves the Id unchanged. String fields pass
        /// through Cut with fixed lengths, most after a fallback from null to an empty string.
        /// isStuecklistenKinde is sent as nEckDatenNichtAktualisieren, 1 for true and 0 for false,
        /// so the procedure receives the flag rather than this method acting on it.
        /// </summary>
        public static void BestellposAnlegen(DatabaseConnector wawi, TBestellpos tBestellpos, bool isStuecklistenKinde = false)
        {
            var pIn = new List<Parameter>
            {
                new Parameter
                {
                    Name = "kArtikel",
                    Value = tBestellpos.Artikel_kArtikel,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "kBestellung",
                    Value = tBestellpos.Bestellung_kBestellung,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "fVKPreis",
                    Value = tBestellpos.VKPreis,
                    Type = SqlDbType.Decimal
                },
                new Parameter
                {
                    Name = "fMwSt",
                    Value = tBestellpos.MwSt,
                    Type = SqlDbType.Decimal
                },
                new Parameter
                {
                    Name = "nAnzahl",
                    Value = tBestellpos.Anzahl,
                    Type = SqlDbType.Decimal
                },
                new Parameter
                {
                    Name = "fRabatt",
                    Value = tBestellpos.Rabatt,
                    Type = SqlDbType.Decimal
                },
                new Parameter
                {
                    Name = "cString",
                    Value = (tBestellpos.String ?? string.Empty).Cut(255, Points.Left, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "fVKNetto",
                    Value = tBestellpos.VKNetto,
                    Type = SqlDbType.Decimal
                },
                new Parameter
                {
                    Name = "cArtNr",
                    Value = (tBestellpos.ArtNr ?? string.Empty).Cut(100, Points.Left, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "nType",
                    Value = tBestellpos.Type,
                    Type = SqlDbType.TinyInt
                },
                new Parameter
                {
                    Name = "cHinweis",
                    Value = tBestellpos.Hinweis.Cut(2000, Points.Right, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "nHatUpload",
                    Value = tBestellpos.HatUpload,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "cUnique",
                    Value = tBestellpos.Unique.Cut(30, Points.Left, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "kKonfigitem",
                    Value = tBestellpos.Konfigitem,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "nDropshipping",
                    Value = tBestellpos.Dropshipping,
                    Type = SqlDbType.TinyInt
                },
                new Parameter
                {
                    Name = "fEkNetto",
                    Value = tBestellpos.EKNetto,
                    Type = SqlDbType.Decimal
                },
                new Parameter
                {
                    Name = "cOrderItemId",
                    Value = (tBestellpos.OrderItemId ?? string.Empty).Cut(255, Points.Right, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "cItemId",
                    Value = (tBestellpos.ItemID ?? string.Empty).Cut(255, Points.Right, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "cTransactionID",
                    Value = (tBestellpos.TransactionID ?? string.Empty).Cut(255, Points.Left, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "kAmazonBestellungPos",
                    Value = tBestellpos.AmazonBestellungPos,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "nSort",
                    Value = tBestellpos.Sort,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "kBestellStueckliste",
                    Value = tBestellpos.BestellStueckliste,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "nEckDatenNichtAktualisieren",
                    Value = isStuecklistenKinde ? 1 : 0,
                    Type = SqlDbType.Int
                }
            };

            var pOut = new List<Parameter>
            {
                new Parameter
                {
                    Name = "kBestellpos",
                    Value = tBestellpos.Id,
                    Type = SqlDbType.Int
                }
            };

            wawi.ExecuteProcedure("spBestellposAnlegen", pIn, pOut, _commandTimeout);

            var tmp = pOut.Where(o => o.Name.Equals("kBestellpos")).Select(o => o.Value).First();
            if (tmp != null)
            {
                tBestellpos.Id = Convert.ToInt64(tmp);
            }
        }

        /// <summary>
        /// tAuftragPosition aendern?
        /// </summary>
        /// <param name="wawi">DatabaseConnector f?r Wawi</param>
        public static void AuftragPositionAendern(DatabaseConnector wawi, TAuftragPosition tAuftragPosition)
        {
            // A positive Id leads to an update followed by a recalculation of the TAuftrag the
            // position points to, with no flag to skip it. Any other Id goes to
            // AuftragPositionAnlegen with its defaults, which inserts and recalculates. Both
            // methods route on the same Id test, so they cannot call each other in a loop. Errors
            // are logged and rethrown.
            try
            {
                if(tAuftragPosition.Id > 0)
                {
                    wawi.Update(tAuftragPosition).Execute();
                    AuftragEckdatenBerechnen(wawi, tAuftragPosition.Auftrag);
                    return;
                }

                AuftragPositionAnlegen(wawi, tAuftragPosition);
            }
            catch(Exception ex)
            {
                Log.Warning(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Updates a Bestellpos through spBestellposAendern with the same fields and Cut lengths as
        /// BestellposAnlegen, plus the row key kBestellpos, a null xBestellpos and cEinheit, which
        /// only this method sends. nEckDatenNichtAktualisieren is fixed at 0 here, the output list
        /// is empty, and exceptions reach the caller.
        /// </summary>
        public static void BestellposAendern(DatabaseConnector wawi, TBestellpos tBestellpos)
        {
            var pIn = new List<Parameter>
            {
                new Parameter
                {
                    Name = "xBestellpos",
                    Value = null,
                    Type = SqlDbType.Xml
                },
                new Parameter
                {
                    Name = "kBestellpos",
                    Value = tBestellpos.Id,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "kArtikel",
                    Value = tBestellpos.Artikel_kArtikel,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "kBestellung",
                    Value = tBestellpos.Bestellung_kBestellung,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "fVKPreis",
                    Value = tBestellpos.VKPreis,
                    Type = SqlDbType.Decimal
                },
                new Parameter
                {
                    Name = "fMwSt",
                    Value = tBestellpos.MwSt,
                    Type = SqlDbType.Decimal
                },
                new Parameter
                {
                    Name = "nAnzahl",
                    Value = tBestellpos.Anzahl,
                    Type = SqlDbType.Decimal
                },
                new Parameter
                {
                    Name = "fRabatt",
                    Value = tBestellpos.Rabatt,
                    Type = SqlDbType.Decimal
                },
                new Parameter
                {
                    Name = "cString",
                    Value = (tBestellpos.String ?? string.Empty).Cut(255,Points.Left, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "fVKNetto",
                    Value = tBestellpos.VKNetto,
                    Type = SqlDbType.Decimal
                },
                new Parameter
                {
                    Name = "cArtNr",
                    Value = (tBestellpos.ArtNr ?? string.Empty).Cut(100, Points.Left, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "nType",
                    Value = tBestellpos.Type,
                    Type = SqlDbType.TinyInt
                },
                new Parameter
                {
                    Name = "cHinweis",
                    Value = tBestellpos.Hinweis.Cut(2000, Points.Right, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "nHatUpload",
                    Value = tBestellpos.HatUpload,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "cUnique",
                    Value = tBestellpos.Unique.Cut(30, Points.Left, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "kKonfigitem",
                    Value = tBestellpos.Konfigitem,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "nDropshipping",
                    Value = tBestellpos.Dropshipping,
                    Type = SqlDbType.TinyInt
                },
                new Parameter
                {
                    Name = "fEkNetto",
                    Value = tBestellpos.EKNetto,
                    Type = SqlDbType.Decimal
                },
                new Parameter
                {
                    Name = "cOrderItemId",
                    Value = (tBestellpos.OrderItemId ?? string.Empty).Cut(255,Points.Right, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "cItemId",
                    Value = (tBestellpos.ItemID ?? string.Empty).Cut(255,Points.Right, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "cTransactionID",
                    Value = (tBestellpos.TransactionID ?? string.Empty).Cut(255, Points.Left, true),
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "kAmazonBestellungPos",
                    Value = tBestellpos.AmazonBestellungPos,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "nSort",
                    Value = tBestellpos.Sort,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "kBestellStueckliste",
                    Value = tBestellpos.BestellStueckliste,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "nEckDatenNichtAktualisieren",
                    Value = 0,
                    Type = SqlDbType.Int
                },
                new Parameter
                {
                    Name = "cEinheit",
                    Value = tBestellpos.Einheit,
                    Type = SqlDbType.VarChar
                }
            };
            var pOut = new List<Parameter>();

            wawi.ExecuteProcedure("spBestellposAendern", pIn, pOut, _commandTimeout);
        }

        /// <summary>
        /// tAuftragPosition l?schen
        /// </summary>
        /// <param name="wawi">DatabaseConnector f?r Wawi</param>
        /// <param name="kAuftragPosition">tAuftragPosition.kAuftragPosition</param>
        public static void AuftragPositionLoeschen(DatabaseConnector wawi, long kAuftragPosition)
        {
            // The check is id < 0, so 0 passes through, but the object overload then requires a
            // positive Id and does nothing for 0. Exceptions are logged and not rethrown.
            if(kAuftragPosition < 0) return;
            try
            {
                var tAuftragPosition = new TAuftragPosition { Id = kAuftragPosition };

                AuftragPositionLoeschen(wawi, tAuftragPosition);
            }
            catch(Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// tAuftragPosition l?schen
        /// </summary>
        /// <param name="wawi">DatabaseConnector f?r Wawi</param>
        /// <param name="tAuftragPosition"><see cref="TAuftragPosition"/></param>
        public static void AuftragPositionLoeschen(DatabaseConnector wawi, TAuftragPosition tAuftragPosition)
        {
            // Deletes the TAuftragPosition row directly with wawi.Delete when its Id is positive.
            // Unlike the insert and update paths, no TAuftrag Eckdaten recalculation follows the
            // delete, and a failing delete is only logged. A null tAuftragPosition raises an
            // exception inside the try, which is caught and logged as well.
            try
            {
                if(tAuftragPosition.Id > 0)
                {
                    wawi.Delete(tAuftragPosition).Execute();
                }
            }
            catch(Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Bestellpos loeschen
        /// </summary>
        /// <param name="wawi">DatabaseConnector f?r Wawi</param>
        /// <param name="id">tBestellpos.kBestellpos</param>
        public static void BestellposLoeschen(DatabaseConnector wawi, long id)
        {
            // Deletes one Bestellpos through spBestellposLoeschen with a null xBestellpos; like
            // BestellungLoeschen it has no id check, passes 0 as the last argument and lets
            // exceptions reach the caller.
            var pIn = new Dictionary<string, object>
            {
                { "xBestellpos", null },
                { "kBestellpos", id }
            };

            wawi.ExecuteProcedure("spBestellposLoeschen", pIn, 0);
        }
        
        /// <summary>
        /// Hands the id list string and the shop id to draderel_spFinishMultiWithRetry as they are.
        /// wawiIdList is neither built nor checked here, so the caller must supply it in the form
        /// the procedure reads.
        /// </summary>
        public static void FinishArtikel(DatabaseConnector wawi, string wawiIdList, long shopId)
        {
            var pIn = new Dictionary<string, object>
            {
                { "kWawiIdList", wawiIdList },
                { "kShopId", shopId }
            };

            wawi.ExecuteProcedure("draderel_spFinishMultiWithRetry", pIn, 0);
        }

        /// <summary>
        /// Same call shape as FinishArtikel, but targets draderel_spFinishMultiKatWithRetry.
        /// </summary>
        public static void FinishKategorie(DatabaseConnector wawi, string wawiIdList, long shopId)
        {
            var pIn = new Dictionary<string, object>
            {
                { "kWawiIdList", wawiIdList },
                { "kShopId", shopId }
            };

            wawi.ExecuteProcedure("draderel_spFinishMultiKatWithRetry", pIn,  0);
        }

        /// <summary>
        /// Eine Nummer holen
        /// </summary>
        /// <param name="wawi">DatabaseConnector f?r Wawi</param>
        /// <param name="tablename">Type der Nummer<br />Erlaubte Werte: "tAuftrag", "tLieferschein", "tLieferantenBestellung", "tRMRetoure", "tInventur", "tEinkaufsliste", tBestellung, "tStueckliste</param>
        /// <returns>n?chste Nummer in wawi</returns>
        public static string GetNextNummer(DatabaseConnector wawi, string tablename, long firma, bool noUpdate = false)
        {
            // Fetches the next number for the named table and firma from spGetNextNummer through
            // the cNeueNummer output. noUpdate is sent as nNoUpdate 1 or 0, and kFirma as BigInt.
            // A null output returns the empty string, and Convert.ToString also yields an empty
            // string for DBNull.Value.
            string nextNr = string.Empty;
            var pIn = new List<Parameter>
            {
                new Parameter
                {
                    Name = "cName",
                    Value = tablename,
                    Type = SqlDbType.VarChar
                },
                new Parameter
                {
                    Name = "kFirma",
                    Value = firma,
                    Type = SqlDbType.BigInt
                },
                new Parameter
                {
                    Name = "nNoUpdate",
                    Value = noUpdate ? 1 : 0,
                    Type = SqlDbType.TinyInt
                }
            };
            var pOut = new List<Parameter>
            {
                new Parameter
                {
                    Name = "cNeueNummer",
                    Value = nextNr,
                    Type = SqlDbType.VarChar
                }
            };

            wawi.ExecuteProcedure("spGetNextNummer", pIn, pOut, _commandTimeout);

            var tmp = pOut.Where(o => o.Name.Equals("cNeueNummer")).Select(o => o.Value).First();
            if (tmp != null)
            {
                nextNr = Convert.ToString(tmp);
            }

            return nextNr;
        }

        /// <summary>
        /// Builds one batch that checks sys.triggers for a trigger of the given name and, only if
        /// one exists, runs ALTER TABLE with ENABLE or DISABLE TRIGGER on the given table. The
        /// existence test matches the trigger name alone, not the table. Returns true when the
        /// batch ran and false after logging a failure, so callers can go on either way.
        /// </summary>
        private static bool TryEnDisableTriggerIfExists(DatabaseConnector wawi, bool bEnable, string sTable, string sTrigger)
        {
            try
            {
                string sEnDisable = bEnable ? "ENABLE" : "DISABLE";
                wawi.Execute("IF EXISTS (SELECT 1 FROM sys.triggers WHERE Name = '" + sTrigger + "') BEGIN ALTER TABLE " + sTable + " " + sEnDisable + " TRIGGER " + sTrigger + " END");
                return true;
            }
            catch(Exception ex)
            {
                Log.Warning(ex);
                return false;
            }
        }

        /// <summary>
        /// Creates or updates a multilingual attribute identified by gruppe and name. A new
        /// attribute is created through spAddAttribut. For an existing one the Feldtyp and
        /// Beschreibung are adjusted, then the language-specific value list is merged with the new
        /// values and article assignments are patched to match the merged list. Most database
        /// errors are logged or swallowed, so callers see no exception from the lookups.
        /// </summary>
        public static void AddOrUpdateAttribut(DatabaseConnector wawi, string gruppe, string name, string beschreibung, List<string> werteListe, Sprache sprache = null, bool disallowDescriptionGroupUpdate  = false)
        {
            /* Feldtypen
                1 = Text
                2 = Zahl positiv
                3 = Zahl
                5 = Liste
            */

            var langId = 0L;

            if (sprache != null)
            {
                // Language fallback: an ISO code without a known language uses the standard
                // language id, and if that is unknown too, the id 1 is used. Without a Sprache the
                // ISO step is skipped.
                langId = TSpracheUsed.GetIdByIso(wawi, sprache.Iso) ?? TSpracheUsed.GetIdStandard(wawi) ?? 1;
            }
            else
            {
                langId = TSpracheUsed.GetIdStandard(wawi) ?? 1;
            }

            var werte = new List<string>();
            if (werteListe != null)
            {
                // Blank entries are dropped, duplicates removed and the rest sorted. Example:
                // ["b", "", "a", "b"] becomes ["a", "b"], which gives feldtyp 5 and the string
                // "a|b"; a null or all-blank list gives feldtyp 3 and an empty string.
                werte = werteListe.Where(x => x.HasContent())
                    .Distinct()
                    .OrderBy(x => x)
                    .ToList();
            }

            var feldtyp = werte.Count > 0 ? 5 : 3;
            var werteString = string.Join("|", werte);

            if(beschreibung.HasContent())
            {
                // A beschreibung with content passes through Cut with the length 1000 and
                // Points.Middle; an empty or null one is kept as it is.
                beschreibung = beschreibung.Cut(1000, Points.Middle, true);
            }

            TAttribut existingAttribut;

            try
            {
              // A failing lookup is logged and ends the method without any write.
              existingAttribut = TAttribut.GetAttribut(wawi, gruppe, name);
            }
            catch(Exception e)
            {
                Log.Warning(e);
                return;
            }

            // No attribute with this gruppe and name exists: spAddAttribut creates it with the
            // computed feldtyp, value list and language, nIstMehrsprachig 1, nIstStandard 0 and
            // nBezugstyp 0. A failure of that call is swallowed without logging and skips the
            // follow-up step.
            if (existingAttribut == null)
            {
                var pIn = new List<Parameter>
                    {
                        new Parameter
                        {
                            Name = "cWertVarChar",
                            Value = null,
                            Type = SqlDbType.NVarChar
                        },
                        new Parameter
                        {
                            Name = "cName",
                            Value = name,
                            Type = SqlDbType.VarChar
                        },
                        new Parameter
                        {
                            Name = "cGruppeName",
                            Value = gruppe,
                            Type = SqlDbType.NVarChar
                        },
                        new Parameter
                        {
                            Name = "cBeschreibung",
                            Value = beschreibung,
                            Type = SqlDbType.NVarChar
                        },
                        new Parameter
                        {
                            Name = "kSprache",
                            Value = langId,
                            Type = SqlDbType.Int
                        },
                        new Parameter
                        {
                            Name = "kFeldTyp",
                            Value = feldtyp,
                            Type = SqlDbType.Int
                        },
                        new Parameter
                        {
                            Name = "nIstStandard",
                            Value = 0,
                            Type = SqlDbType.Int
                        },
                        new Parameter
                        {
                            Name = "nIstMehrsprachig",
                            Value = 1,
                            Type = SqlDbType.Int
                        },
                        new Parameter
                        {
                            Name = "cWertListe",
                            Value = werteString,
                            Type = SqlDbType.NVarChar
                        },
                        new Parameter
                        {
                            Name = "nBezugstyp",
                            Value = 0,
                            Type = SqlDbType.Int
                        }
                    };

                bool success;
                try
                {
                    wawi.ExecuteProcedure("spAddAttribut", pIn, null, _commandTimeout);
                    success = true;
                }
                catch
                {
                    success = false;
                }

                if (success && langId != 1)
                {
                    // For an attribute created under a language other than 1, an entry for
                    // language 1 with the same name is added, using the first attribute id found
                    // for langId and name. If no id is found, nothing more happens.
                    var attributId = TAttributSprache.GetFirstAttributIdBySpracheAndName(wawi, langId, name);

                    if (attributId != null)
                    {
                        var attributSprache = TAttributSprache.Build(attributId.Value, 1, name);
                        TAttributSprache.Insert(wawi, attributSprache);
                    }
                }
                // The creation path ends here; none of the update and merge logic below runs for a
                // newly created attribute.
                return;
            }

            try
            {
                // Reloads the attribute with all its columns by Id; a failure or a missing result
                // is logged and ends the method.
                existingAttribut = TAttribut.GetAttributFull(wawi, existingAttribut.Id);
            }
            catch(Exception e)
            {
                Log.Warning(e);
                return;
            }
            
            if(existingAttribut == null)
            {
                Log.Warning($"Wawi.AddOrUpdateAttribut, GetAttribut != null, aber GetAttributFull == null");
                return;
            }

            // Feldtyp and Beschreibung are rewritten when either differs, the description compared
            // case-insensitively, unless disallowDescriptionGroupUpdate is true. The four named
            // triggers on dbo.tAttribut are disabled around the Update and enabled again even when
            // the Update fails, because that failure is caught and logged in between.
            if((existingAttribut.FeldTyp != feldtyp || !existingAttribut.Beschreibung.Equals(beschreibung, StringComparison.InvariantCultureIgnoreCase)) && !disallowDescriptionGroupUpdate)
            {
                existingAttribut.FeldTyp = feldtyp;
                existingAttribut.Beschreibung = beschreibung;

                TryEnDisableTriggerIfExists(wawi, false, "dbo.tAttribut", "tgr_tAttribut_DELETE");
                TryEnDisableTriggerIfExists(wawi, false, "dbo.tAttribut", "tgr_tAttribut_DEL");
                TryEnDisableTriggerIfExists(wawi, false, "dbo.tAttribut", "tgr_tAttribut_INSUP");
                TryEnDisableTriggerIfExists(wawi, false, "dbo.tAttribut", "tgr_tAttribut_INSUPDEL");

                try
                {
                  wawi.Update(existingAttribut).Execute();
                }
                catch(Exception e)
                {
                    Log.Warning(e);
                }

                TryEnDisableTriggerIfExists(wawi, true, "dbo.tAttribut", "tgr_tAttribut_DELETE");
                TryEnDisableTriggerIfExists(wawi, true, "dbo.tAttribut", "tgr_tAttribut_DEL");
                TryEnDisableTriggerIfExists(wawi, true, "dbo.tAttribut", "tgr_tAttribut_INSUP");
                TryEnDisableTriggerIfExists(wawi, true, "dbo.tAttribut", "tgr_tAttribut_INSUPDEL");
            }

            // Looks up the stored value list for this attribute, language and name; when none
            // exists, the else branch at the end creates it from werteString instead of merging.
            var existingAttributSprache = TAttributSprache.GetByIds(wawi, existingAttribut.Id, langId, name);
            if (existingAttributSprache != null)
            {
                // wenn die Werteliste null ist, dann leer machen
                if(existingAttributSprache.WertListe == null)
                    existingAttributSprache.WertListe = string.Empty;

                // alte Datenbankliste (alte) und Liste aus der Applikation (jetzige / neue) laden
                var alte = existingAttributSprache.WertListe.Split(new[] { "|" }, StringSplitOptions.RemoveEmptyEntries).Distinct().OrderBy(x => x).ToList();

                // Wenn die Listen gleich sind dann direkt returnen
                if(alte.SequenceEqual(werte))
                {
                    return;
                }

                // alle alten, exclusive der neu gesetzten die durch Leerzeichen angeh?ngt werden
                var suffix = " ";

                // except holds old values missing from the new list; entries ending with the
                // suffix go to removed, the rest to added. Example: alte ["a", "b", "c"] and werte
                // ["a", "d"] give except ["b", "c"], added ["b", "c"] and removed []. werte then
                // becomes ["a", "d", "b ", "c "], and new_ is ["a", "b ", "c ", "d"].
                var except = alte.Except(werte).ToList();

                var removed = except.Where(x => x.EndsWith(suffix)).ToList();
                var added = except.Where(x => !x.EndsWith(suffix)).ToList();

                // wegfallendes anhängen
                foreach(var add in added)
                {
                    werte.Add(add + suffix);
                }

                var new_ = werte.Distinct().OrderBy(x => x).ToList();

                // Checked again after the merge: if the merged list equals the stored one, nothing
                // is written and the assignments are left as they are.
                if(alte.SequenceEqual(new_))
                {
                    return;
                }

                // Entries are trimmed when joined, so the example above is stored as "a|b|c|d".
                // InsertOrUpdate then writes that list for the same attribute, language and name.
                existingAttributSprache.WertListe = String.Join("|", new_.Select(x => x.Trim()));
                TAttributSprache.InsertOrUpdate(wawi, existingAttributSprache.Attribut, existingAttributSprache.Sprache, existingAttributSprache.Name, existingAttributSprache.WertListe, true);

                // we need to update the attributes assigned to the product with respect to what we changed above
                var attributeIds = TArtikelAttribut.GetIdsByAttributId(wawi, existingAttributSprache.Attribut);

                // For every TArtikelAttribut of this attribute, the assignments selected by the
                // values in added are patched first, then those selected by the values in removed.
                foreach (var id in attributeIds)
                {
                    var assignments = TArtikelAttributSprache.GetByArtikelAttributIdAndLstWertVar(wawi, id, added);

                    foreach (var assignment in assignments)
                    {
                        // patched is the current value plus the suffix, with apostrophes removed
                        // and then trimmed; the UPDATE runs only when that result differs from the
                        // current value. Example: "it's" gives "its", which differs, so the row is
                        // written; "plain" gives "plain" again and is left alone.
                        var patched = assignment.WertVarchar + suffix;
                        patched = patched.Replace("'", "").Trim();

                        if (assignment.WertVarchar != patched)
                        {
                            assignment.WertVarchar = patched;

                            try
                            {
                                // The value is written between quotes in the SQL text, after
                                // apostrophes were removed from patched; a failing UPDATE is
                                // logged and the loop goes on with the next assignment.
                                wawi.Execute($"UPDATE tArtikelAttributSprache SET cWertVarchar = '{assignment.WertVarchar}' WHERE kArtikelAttribut = {assignment.ArtikelAttribut} AND kSprache = {assignment.Sprache}");
                            }
                            catch (Exception e)
                            {
                                Log.Warning(e);
                            }
                        }
                    }

                    var assignments2 = TArtikelAttributSprache.GetByArtikelAttributIdAndLstWertVar(wawi, id, removed);

                    foreach (var assignment2 in assignments2)
                    {
                        // Drops the last suffix.Length characters, then removes apostrophes and
                        // trims, so a stored "x " becomes "x".
                        var patched = assignment2.WertVarchar.Substring(0, assignment2.WertVarchar.Length - suffix.Length);
                        patched = patched.Replace("'", "").Trim();

                        if (assignment2.WertVarchar != patched)
                        {
                            assignment2.WertVarchar = patched;

                            try
                            {
                                wawi.Execute($"UPDATE tArtikelAttributSprache SET cWertVarchar = '{assignment2.WertVarchar}' WHERE kArtikelAttribut = {assignment2.ArtikelAttribut} AND kSprache = {assignment2.Sprache}");
                            }
                            catch (Exception e)
                            {
                                Log.Warning(e);
                            }
                        }
                    }
                }
            } else {
                // No entry exists yet for this language, so one is created from the normalised
                // werteString and the merge above does not run.
                TAttributSprache.InsertOrUpdate(wawi, existingAttribut.Id, (int)langId, name, werteString, false);
            }
        }

        /// <summary>
        /// Adds an attribute through spAddAttribut with language 0, nIstMehrsprachig 0 and the same
        /// value-list normalisation and feldtyp rule as AddOrUpdateAttribut. It does not look for
        /// an existing attribute and does not touch article assignments. Every exception, from the
        /// normalisation or from the call, is swallowed without logging.
        /// </summary>
        public static void AddFunktionsAttribut(DatabaseConnector wawi, string gruppe, string name, string beschreibung, List<string> werteListe)
        {
            /* Feldtypen
               1 = Text
               2 = Zahl positiv
               3 = Zahl
               5 = Liste
            */

            try
            {
                var werte = new List<string>();
                
                if (werteListe != null)
                {
                    werte = werteListe.Where(x => x.HasContent())
                        .Distinct()
                        .OrderBy(x => x)
                        .ToList();
                }

                var feldtyp = werte.Count > 0 ? 5 : 3;
                var werteString = string.Join("|", werte);

                var pIn = new List<Parameter>
                    {
                        new Parameter
                        {
                            Name = "cWertVarChar",
                            Value = null,
                            Type = SqlDbType.NVarChar
                        },
                        new Parameter
                        {
                            Name = "cName",
                            Value = name,
                            Type = SqlDbType.VarChar
                        },
                        new Parameter
                        {
                            Name = "cGruppeName",
                            Value = gruppe,
                            Type = SqlDbType.NVarChar
                        },
                        new Parameter
                        {
                            Name = "cBeschreibung",
                            Value = beschreibung,
                            Type = SqlDbType.NVarChar
                        },
                        new Parameter
                        {
                            Name = "kSprache",
                            Value = 0,
                            Type = SqlDbType.Int
                        },
                        new Parameter
                        {
                            Name = "kFeldTyp",
                            Value = feldtyp,
                            Type = SqlDbType.Int
                        },
                        new Parameter
                        {
                            Name = "nIstStandard",
                            Value = 0,
                            Type = SqlDbType.Int
                        },
                        new Parameter
                        {
                            Name = "nIstMehrsprachig",
                            Value = 0,
                            Type = SqlDbType.Int
                        },
                        new Parameter
                        {
                            Name = "cWertListe",
                            Value = werteString,
                            Type = SqlDbType.NVarChar
                        },
                        new Parameter
                        {
                            Name = "nBezugstyp",
                            Value = 0,
                            Type = SqlDbType.Int
                        }
                    };

                    wawi.ExecuteProcedure("spAddAttribut", pIn, null, _commandTimeout);
                }
            catch
            {
            }
        }

        public static void KundeDelete(DatabaseConnector wawi, TKunde tKunde)
        {
            // Wraps the single TKunde in a list; a null tKunde still yields a list of one, so the
            // empty-list check of the list overload does not stop it.
            KundeDelete(wawi, new List<TKunde>() { tKunde });
        }

        /// <summary>
        /// Deletes all customers in one call: ConvertToSpKundenDatenDelete_Input turns the whole
        /// list into a single parameter for Maintenance.spKundenDatenDelete. A null or empty list
        /// returns without a database call.
        /// </summary>
        public static void KundeDelete(DatabaseConnector wawi, List<TKunde> tKundeList)
        {
            if (tKundeList == null || tKundeList.Count == 0)
                return;

            var pIn = new List<Parameter>
            {
                TKunde.ConvertToSpKundenDatenDelete_Input(tKundeList).GenerateParameter()
            };

            wawi.ExecuteProcedure("Maintenance.spKundenDatenDelete", pIn, new List<Parameter>(), _commandTimeout);
        }

        public static void KundeInsert(DatabaseConnector wawi, TKunde tKunde)
        {
            KundeInsert(wawi, new List<TKunde>() { tKunde });
        }

        /// <summary>
        /// Inserts each TKunde with its own Kunde.spKundeInsert call and stores the procedure's
        /// return value as its new Id. The parameter form depends on the version TVersion reports:
        /// below the first threshold the plain input form is sent, and from there on the Identity
        /// form built with GenerateParameter(true) replaces it. An exception ends the loop;
        /// customers before the failing one already carry their new Id.
        /// </summary>
        public static void KundeInsert(DatabaseConnector wawi, List<TKunde> tKundeList)
        {
            if (tKundeList == null || tKundeList.Count == 0)
                return;

            foreach (var tKunde in tKundeList)
            {
                var pIn = new List<Parameter>
                {
                    tKunde.ConvertToSpKundeInsert_Input(1).GenerateParameter()
                };

                // The version is read for each customer here and a second time for the inner
                // check.
                if (TVersion.GetVersion(wawi, null) >= new Version("1.5.37.0"))
                {
                    // https://kb.jtl-software.de/pages/viewpage.action?pageId=1090051
                    if (TVersion.GetVersion(wawi, null) >= new Version("1.5.40.0"))
                    {
                        // From the higher version on, KassenKunde is set to "N" on the caller's
                        // object before the Identity conversion, so both the sent parameter and
                        // the object carry it.
                        tKunde.KassenKunde = "N";
                    }

                    pIn = new List<Parameter>
                    {
                        tKunde.ConvertToSpKundeInsert_Input_Identity(1).GenerateParameter(true)
                    };
                }

                // The return value becomes tKunde.Id, replacing any Id the object had before.
                wawi.ExecuteProcedure("Kunde.spKundeInsert", pIn, out int returnValue, _commandTimeout);

                tKunde.Id = returnValue;
            }
        }

        public static void KundeUpdate(DatabaseConnector wawi, TKunde tKunde, int benutzer)
        {
            KundeUpdate(wawi, new List<TKunde>() { tKunde }, benutzer);
        }

        /// <summary>
        /// For each TKunde, Kunde.spKundeUpdate is called with the customer parameters and
        /// kBenutzer, and then the customer's contact fields are copied to its addresses of type
        /// AdresseTyp.Rechnungsadresse. Customers are handled one after another, and an exception
        /// ends the loop for the remaining ones.
        /// </summary>
        public static void KundeUpdate(DatabaseConnector wawi, List<TKunde> tKundeList, int benutzer)
        {
            if (tKundeList == null || tKundeList.Count == 0)
                return;

            foreach (var tKunde in tKundeList)
            {
                var pIn = new List<Parameter>
                {
                    tKunde.ConvertToSpKundeUpdate_Input().GenerateParameter(),
                    new Parameter
                    {
                        Name = "kBenutzer",
                        Value = benutzer,
                        Type = SqlDbType.Int
                    }
                };

                wawi.ExecuteProcedure("Kunde.spKundeUpdate", pIn, new List<Parameter>(), _commandTimeout);

                // The first pass only asks whether any of the 19 contact fields has content; with
                // none, no addresses are loaded at all.
                var adressesToUpdate = false;

                if (tKunde.Firma.HasContent())
                {
                    adressesToUpdate = true;
                }

                if (tKunde.Anrede.HasContent())
                {
                    adressesToUpdate = true;
                }

                if (tKunde.Titel.HasContent())
                {
                    adressesToUpdate = true;
                }

                if (tKunde.Vorname.HasContent())
                {
                    adressesToUpdate = true;
                }

                if (tKunde.Name.HasContent())
                {
                    adressesToUpdate = true;
                }

                if (tKunde.Strasse.HasContent())
                {
                    adressesToUpdate = true;
                }

                if (tKunde.PLZ.HasContent())
                {
                    adressesToUpdate = true;
                }

                if (tKunde.Ort.HasContent())
                {
                    adressesToUpdate = true;
                }

                if (tKunde.Land.HasContent())
                {
                    adressesToUpdate = true;
                }

                if (tKunde.Tel.HasContent())
                {
                    adressesToUpdate = true;
                }

                if (tKunde.Zusatz.HasContent())
                {
                    adressesToUpdate = true;
                }

                if (tKunde.AdressZusatz.HasContent())
                {
                    adressesToUpdate = true;
                }

                if (tKunde.PostID.HasContent())
                {
                    adressesToUpdate = true;
                }

                if (tKunde.Mobil.HasContent())
                {
                    adressesToUpdate = true;
                }

                if (tKunde.EMail.HasContent())
                {
                    adressesToUpdate = true;
                }

                if (tKunde.Fax.HasContent())
                {
                    adressesToUpdate = true;
                }

                if (tKunde.Bundesland.HasContent())
                {
                    adressesToUpdate = true;
                }

                if (tKunde.ISO.HasContent())
                {
                    adressesToUpdate = true;
                }

                if (tKunde.USTID.HasContent())
                {
                    adressesToUpdate = true;
                }

                if (adressesToUpdate)
                {
                    var tTKundeAdressList = TAdresse.GetByKundeId(wawi, tKunde.Id, AdresseTyp.Rechnungsadresse).ToList();

                    // The flag is reset before the loop and from here on means that at least one
                    // address field actually changed.
                    adressesToUpdate = false;

                    foreach (var tAdresse in tTKundeAdressList)
                    {
                        // Each customer field with content that differs from the address
                        // overwrites it, while empty customer fields never clear an address field.
                        // EMail maps to Mail and USTID to UstId. Example: customer Ort "Bonn" with
                        // an empty PLZ against an address with Ort "Köln" and PLZ "50667" leaves
                        // Ort "Bonn" and PLZ "50667".
                        if (tKunde.Firma.HasContent() && tKunde.Firma != tAdresse.Firma)
                        {
                            adressesToUpdate = true;
                            tAdresse.Firma = tKunde.Firma;
                        }

                        if (tKunde.Anrede.HasContent() && tKunde.Anrede != tAdresse.Anrede)
                        {
                            adressesToUpdate = true;
                            tAdresse.Anrede = tKunde.Anrede;
                        }

                        if (tKunde.Titel.HasContent() && tKunde.Titel != tAdresse.Titel)
                        {
                            adressesToUpdate = true;
                            tAdresse.Titel = tKunde.Titel;
                        }

                        if (tKunde.Vorname.HasContent() && tKunde.Vorname != tAdresse.Vorname)
                        {
                            adressesToUpdate = true;
                            tAdresse.Vorname = tKunde.Vorname;
                        }

                        if (tKunde.Name.HasContent() && tKunde.Name != tAdresse.Name)
                        {
                            adressesToUpdate = true;
                            tAdresse.Name = tKunde.Name;
                        }

                        if (tKunde.Strasse.HasContent() && tKunde.Strasse != tAdresse.Strasse)
                        {
                            adressesToUpdate = true;
                            tAdresse.Strasse = tKunde.Strasse;
                        }

                        if (tKunde.PLZ.HasContent() && tKunde.PLZ != tAdresse.PLZ)
                        {
                            adressesToUpdate = true;
                            tAdresse.PLZ = tKunde.PLZ;
                        }

                        if (tKunde.Ort.HasContent() && tKunde.Ort != tAdresse.Ort)
                        {
                            adressesToUpdate = true;
                            tAdresse.Ort = tKunde.Ort;
                        }

                        if (tKunde.Land.HasContent() && tKunde.Land != tAdresse.Land)
                        {
                            adressesToUpdate = true;
                            tAdresse.Land = tKunde.Land;
                        }

                        if (tKunde.Tel.HasContent() && tKunde.Tel != tAdresse.Tel)
                        {
                            adressesToUpdate = true;
                            tAdresse.Tel = tKunde.Tel;
                        }

                        if (tKunde.Zusatz.HasContent() && tKunde.Zusatz != tAdresse.Zusatz)
                        {
                            adressesToUpdate = true;
                            tAdresse.Zusatz = tKunde.Zusatz;
                        }

                        if (tKunde.AdressZusatz.HasContent() && tKunde.AdressZusatz != tAdresse.AdressZusatz)
                        {
                            adressesToUpdate = true;
                            tAdresse.AdressZusatz = tKunde.AdressZusatz;
                        }

                        if (tKunde.PostID.HasContent() && tKunde.PostID != tAdresse.PostID)
                        {
                            adressesToUpdate = true;
                            tAdresse.PostID = tKunde.PostID;
                        }

                        if (tKunde.Mobil.HasContent() && tKunde.Mobil != tAdresse.Mobil)
                        {
                            adressesToUpdate = true;
                            tAdresse.Mobil = tKunde.Mobil;
                        }

                        if (tKunde.EMail.HasContent() && tKunde.EMail != tAdresse.Mail)
                        {
                            adressesToUpdate = true;
                            tAdresse.Mail = tKunde.EMail;
                        }

                        if (tKunde.Fax.HasContent() && tKunde.Fax != tAdresse.Fax)
                        {
                            adressesToUpdate = true;
                            tAdresse.Fax = tKunde.Fax;
                        }

                        if (tKunde.Bundesland.HasContent() && tKunde.Bundesland != tAdresse.Bundesland)
                        {
                            adressesToUpdate = true;
                            tAdresse.Bundesland = tKunde.Bundesland;
                        }

                        if (tKunde.ISO.HasContent() && tKunde.ISO != tAdresse.ISO)
                        {
                            adressesToUpdate = true;
                            tAdresse.ISO = tKunde.ISO;
                        }

                        if (tKunde.USTID.HasContent() && tKunde.USTID != tAdresse.UstId)
                        {
                            adressesToUpdate = true;
                            tAdresse.UstId = tKunde.USTID;
                        }

                        // Typ is set to 1 on every loaded address, but it reaches the database
                        // only together with some field change.
                        tAdresse.Typ = 1;
                    }

                    if (adressesToUpdate)
                    {
                        // Once any address changed, all loaded addresses are sent to
                        // AdresseUpdate, unchanged ones included.
                        AdresseUpdate(wawi, tTKundeAdressList);
                    }
                }
            }
        }

        public static void AdresseDelete(DatabaseConnector wawi, TAdresse tAdresse)
        {
            AdresseDelete(wawi, new List<TAdresse>() { tAdresse });
        }

        /// <summary>
        /// Deletes the whole list with one spAdresseDelete call through a single parameter built
        /// from the list; a null or empty list returns without a database call.
        /// </summary>
        public static void AdresseDelete(DatabaseConnector wawi, List<TAdresse> tAdresseList)
        {
            if (tAdresseList == null || tAdresseList.Count == 0)
                return;

            var pIn = new List<Parameter>
            {
                TAdresse.ConvertToSpAdresseDelete_Input(tAdresseList).GenerateParameter()
            };
            wawi.ExecuteProcedure("spAdresseDelete", pIn, new List<Parameter>(), _commandTimeout);
        }

        public static void AdresseInsert(DatabaseConnector wawi, TAdresse tAdresse)
        {
            AdresseInsert(wawi, new List<TAdresse>() { tAdresse });
        }

        /// <summary>
        /// One spAdresseInsert call per address, whose return value becomes the address Id; an
        /// exception stops the loop, and earlier addresses already carry their new Id.
        /// </summary>
        public static void AdresseInsert(DatabaseConnector wawi, List<TAdresse> tAdresseList)
        {
            if (tAdresseList == null || tAdresseList.Count == 0)
                return;

            foreach (var tAdresse in tAdresseList)
            {
                var pIn = new List<Parameter>
                {
                    tAdresse.ConvertToSpAdresseInsert_Input(1).GenerateParameter()
                };

                wawi.ExecuteProcedure("spAdresseInsert", pIn, out int returnValue, _commandTimeout);

                tAdresse.Id = returnValue;
            }
        }

        public static void AdresseUpdate(DatabaseConnector wawi, TAdresse tAdresse)
        {
            AdresseUpdate(wawi, new List<TAdresse>() { tAdresse });
        }

        /// <summary>
        /// Only null is rejected; an empty list runs the loop zero times. Each address gets its own
        /// spAdresseUpdate call, and an exception stops the remaining updates.
        /// </summary>
        public static void AdresseUpdate(DatabaseConnector wawi, List<TAdresse> tAdresseList)
        {
            if (tAdresseList == null)
                return;

            foreach (var tAdresse in tAdresseList)
            {
                var pIn = new List<Parameter>
                {
                    tAdresse.ConvertToSpAdresseUpdate_Input().GenerateParameter()
                };

                wawi.ExecuteProcedure("spAdresseUpdate", pIn, new List<Parameter>(), _commandTimeout);
            }
        }

        public static void ReservierungInitialisieren(DatabaseConnector wawi, TAuftrag tAuftrag)
        {
        }

        /// <summary>
        /// Calls spReservierungenInitialisieren with the Bestellung's Id, a null kArtikel and no
        /// output list. Premium is set to false on the passed object, as in the other Bestellung
        /// methods, and exceptions reach the caller.
        /// </summary>
        public static void ReservierungInitialisieren(DatabaseConnector wawi, TBestellung tBestellung)
        {
            tBestellung.Premium = false;
            var pIn = new List<Parameter>
            {
                new Parameter()
                {
                    Name = "kBestellung",
                    Value = tBestellung.Id,
                    Type = SqlDbType.Int
                },
                new Parameter()
                {
                    Name = "kArtikel",
                    Value = null,
                    Type = SqlDbType.Int
                }
            };
            wawi.ExecuteProcedure("spReservierungenInitialisieren", pIn, null, _commandTimeout);
        }
        #endregion
    }
}
