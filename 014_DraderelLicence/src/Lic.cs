/*
 * Keeps the program's licence state in a single database row and decides whether the licence may
 * be used. Every read goes through GetULicence, which hands out one cached row instance for up to
 * a minute. Most stored values are encrypted with Crypter, and flags count as set when they
 * decrypt to "Y". Validate and CheckFullLicence ask the licence server through Key, copy its
 * answer into the row and count failed checks in SyncFailure, switching the licence off at 32.
 * They then write LastValidate and, last of all, the checksum, which covers LastValidate. The
 * public getters cache decrypted values in static fields until RemoveCheckings clears them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Licence
{
    public static class Lic
    {
        #region ConstValues

        /// <summary>
        /// Salt placed both before and after the concatenated fields in CalcPruefsumme; changing it
        /// makes every stored checksum fail CheckPruefsumme.
        /// </summary>
        private const string PruefsummeAdd = "1a1b8ef4f24e5343d45c3aa1c59f11e0";
        /// <summary>
        /// These fixed values are written into flag and counter columns as they stand, without
        /// going through Crypter.Encrypt, by GetTrialOrStartup and the failure paths.
        /// </summary>
        private const string MagicTrue = "9075fc338c1a0eb0e60dd04237f39b15";
        private const string MagicFalse = "c0ae2ea9f1e84767007fa5abc057212b";
        private const string MagicAll = "6a45a20e0f6f4bc60806e2908094cbd2";
        private const string MagicZero = "38d6eea53c7f4eabccf34031fabe010c";

        #endregion

        #region Get Values

        /// <summary>
        /// Lazy caches for the public getters: null means the next getter call reads and decrypts
        /// the row, and RemoveCheckings sets every one back to null.
        /// </summary>
        private static bool? _isBrandfree;
        private static bool? _isMultishop;
        private static bool? _isTextSpinning;
        private static bool? _isKatalogdaten;
        private static bool? _isEanVerwaltung;
        private static bool? _isBenachrichtigung;
        private static bool? _isPreisanpassung;
        private static bool? _isTrial;
        private static bool? _isStartup;
        private static Marketplaces? _getMarketPlace;
        private static string _getKomBasSerial;
        private static string _getKdNr;
        private static string _getFirma;
        private static string _getInhaber;
        private static string _getEMail;
        private static string _getInactiveReason;

        /// <summary>
        /// Default set of marketplaces to suppress; SuppressedBetaMarketplaces works on a copy, so
        /// this set itself is never changed.
        /// </summary>
        private static readonly HashSet<Marketplaces> SuppressedBetas = new HashSet<Marketplaces>
        {
            Marketplaces.API,
            Marketplaces.AmazonDE,
            Marketplaces.AmazonFBA,
            Marketplaces.BaseStore,
            Marketplaces.Blesta,
            Marketplaces.Country,
            Marketplaces.eBay,
            Marketplaces.eBayKleinanzeigen,
            Marketplaces.FinanceProduction,
            Marketplaces.FinanceTest,
            Marketplaces.Fyndiq,
            Marketplaces.GoogleApi,
            Marketplaces.Grover,
            Marketplaces.IdealoDE,
            Marketplaces.Language,
            Marketplaces.Logistics,
            Marketplaces.Moebelmarius,
            Marketplaces.MyShopsMeshTec,
            Marketplaces.Ordergroove,
            Marketplaces.PhotoArchiving,
            Marketplaces.PlentySystems,
            Marketplaces.ShareAsale,
            Marketplaces.ShareASale,
            Marketplaces.SIS365,
            Marketplaces.Aftership,
            Marketplaces.Vinegentsoftware,
            Marketplaces.Wish,
            Marketplaces.Yatego,
            Marketplaces.ZumiDE
        };

        /// <summary>
        /// Returns the default suppressed set minus the marketplaces granted by an unexpired
        /// exception file for the given key; a missing, empty, unreadable or expired file returns
        /// the full default set.
        /// </summary>
        public static HashSet<Marketplaces> SuppressedBetaMarketplaces(string licKey)
        {
            // Copied so that removing entries for one key never changes the shared static set.
            var result = new HashSet<Marketplaces>(SuppressedBetas);
            var filecontent = string.Empty;
            try
            {
                // The file name is characters 4 to 11 of the encrypted key plus ".lic"; an
                // encrypted key shorter than 12 characters makes Substring throw, and the catch
                // below turns that into the full default set.
                var path = Path.Combine(UnicornEnvironment.EnvironmentPath, $"{Crypter.Encrypt(licKey).Substring(4, 8)}.lic");
                if (!File.Exists(path))
                {
                    return result;
                }

                var fileRaw = File.ReadAllText(path);

                if (string.IsNullOrWhiteSpace(fileRaw))
                {
                    return result;
                }

                // Any read or decrypt exception leaves filecontent empty, which the check after
                // the catch turns into the default result.
                filecontent = Crypter.Decrypt(fileRaw);
            }
            catch
            {
                // ignored
            }

            if (string.IsNullOrWhiteSpace(filecontent))
            {
                return result;
            }

            try
            {
                // Deserialisation errors, including a null AllowedMarketplaces list, are swallowed
                // by the catch, so the set is returned unchanged.
                var ausnahmelizenzInformationen = JsonConvert.DeserializeObject<AusnahmeLizenz>(filecontent);
                if (ausnahmelizenzInformationen == null)
                {
                    return result;
                }

                // Compared with local time, so an exception file whose ValidTo lies in the past
                // suppresses nothing extra.
                if (ausnahmelizenzInformationen.ValidTo > DateTime.Now)
                {
                    result.RemoveWhere(x => ausnahmelizenzInformationen.AllowedMarketplaces.Contains(x));
                }
            }
            catch
            {
                // ignored
            }

            return result;
        }

        /// <summary>
        /// Reports whether any of four hosts answers a ping within 500 ms, tried in order; the
        /// first success returns true, so the worst case waits about 4 × 500 ms.
        /// </summary>
        private static bool IsOnline()
        {
            // ReSharper disable once StringLiteralTypo
            var p = new Ping();
            // Any exception, for example a name that cannot be resolved, aborts the remaining
            // pings, logs a warning and reports offline.
            try
            {
                // ReSharper disable once StringLiteralTypo
                if (p.Send("google.de", 500)?.Status == IPStatus.Success)
                {
                    return true;
                }

                // ReSharper disable once StringLiteralTypo
                if (p.Send("licence-server-1.example", 500)?.Status == IPStatus.Success)
                {
                    return true;
                }

                // ReSharper disable once StringLiteralTypo
                if (p.Send("licence-server-2.example", 500)?.Status == IPStatus.Success)
                {
                    return true;
                }

                // ReSharper disable once StringLiteralTypo
                if (p.Send("licence-server-3.example", 500)?.Status == IPStatus.Success)
                {
                    return true;
                }

                return false;
            }
            catch (Exception e)
            {
                Log.Warning("Es scheint als ob Sie offline sind, oder die Verbindung blockiert wird, oder benötigte DNS Einträge fehlen. Bitte besuchen Sie http://help.shopconnector.example/firewall für weitere Hilfe");
                Log.Warning(e);
                return false;
            }
        }

        /// <summary>
        /// Clears every cached getter value so the next getter call rereads the stored row; called
        /// after each check that may have changed the row.
        /// </summary>
        private static void RemoveCheckings()
        {
            _isBrandfree = null;
            _isMultishop = null;
            _isTextSpinning = null;
            _isKatalogdaten = null;
            _isEanVerwaltung = null;
            _isBenachrichtigung = null;
            _isPreisanpassung = null;
            _getInactiveReason = null;
            _getKomBasSerial = null;
            _getKdNr = null;
            _getFirma = null;
            _getInhaber = null;
            _getEMail = null;
            _isTrial = null;
            _isStartup = null;
            _getMarketPlace = null;
        }

        /// <summary>
        /// Seconds since the Unix epoch in UTC, truncated to int; this is the format stored
        /// encrypted in LastValidate.
        /// </summary>
        private static int GetTimestamp()
        {
            return (int) (DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
        }

        private static bool HaveToCheck(DatabaseConnector licence)
        {
            // True once at least 840 seconds have passed since the last stored validation: a
            // LastValidate of 1,000,000 needs a timestamp of 1,000,840 or more. A value that
            // decrypts to non-numeric text makes Convert.ToInt32 throw.
            return Convert.ToInt32(Crypter.Decrypt(GetULicence(licence).LastValidate)) + 840 <= GetTimestamp();
        }

        /// <summary>
        /// Stamps the row with the current time and saves it; callers must run SetPruefsumme
        /// afterwards because the checksum includes LastValidate.
        /// </summary>
        private static void SetLastValidate(DatabaseConnector licence)
        {
            var timestamp = Crypter.Encrypt(GetTimestamp().ToString());

            var uLicence = GetULicence(licence);

            uLicence.LastValidate = timestamp;
            licence.Update(uLicence).Execute();
        }

        #endregion

        #region Pruefsumme

        private static string CalcPruefsumme(ULicence uLicence)
        {
            // Covers the stored encrypted or fixed strings of every licence column, including
            // LastValidate and SyncFailure, so changing any of them without recomputing makes
            // CheckPruefsumme fail.
            return HashUtils.CalculateMd5Hash(PruefsummeAdd + uLicence.LicenceKey
                                              + uLicence.KdNr + uLicence.Inhaber + uLicence.Firma
                                              + uLicence.EMail + uLicence.Active + uLicence.Trial
                                              + uLicence.Startup + uLicence.Marktplace + uLicence.Brandfree
                                              + uLicence.Multishop + uLicence.TextSpinning + uLicence.komBASSerial
                                              + uLicence.Katalogdaten + uLicence.EANVerwaltung + uLicence.Benachrichtigung
                                              + uLicence.Preisanpassung + uLicence.InactiveReason + uLicence.LastValidate
                                              + uLicence.SyncFailure + PruefsummeAdd);
        }

        /// <summary>
        /// Recomputes and saves the checksum from the row as it currently is; must be the last
        /// write after any other column change.
        /// </summary>
        private static void SetPruefsumme(DatabaseConnector licence)
        {
            var uLicence = GetULicence(licence);
            var pruefSumme = CalcPruefsumme(uLicence);

            uLicence.Pruefsumme = pruefSumme;
            licence.Update(uLicence).Execute();
        }

        private static bool CheckPruefsumme(DatabaseConnector licence)
        {
            var uLicence = GetULicence(licence);

            var newPruefsumme = CalcPruefsumme(uLicence);

            // A row whose stored checksum was never set, or was computed before a later column
            // change, fails this comparison.
            return uLicence.Pruefsumme == newPruefsumme;
        }

        #endregion

        #region Trial und Startup

        /// <summary>
        /// Registers a trial or startup licence with the server and, on success, fills the whole
        /// row with fixed defaults for that type and saves it with a fresh checksum; returns false
        /// when offline or when filling the row fails.
        /// </summary>
        private static bool GetTrialOrStartup(DatabaseConnector licence, string firma, string titel, string vorname, string nachname, string geschlecht, string eMail, string strasse, string hausnummer, string plz, string ort, string land, LicenceType licenceType)
        {
            if (!IsOnline())
            {
                return false;
            }

            List<string> answerValidate = null;

            try
            {
                // LicenceType.Full calls the server for nothing and leaves the answer null, which
                // the null check below rejects.
                switch (licenceType)
                {
                    case LicenceType.Trial:
                        answerValidate = Key.getTrial(firma, titel, vorname, nachname, geschlecht, eMail, strasse, hausnummer, plz, ort, land);
                        break;

                    case LicenceType.Startup:
                        answerValidate = Key.getStartup(firma, titel, vorname, nachname, geschlecht, eMail, strasse, hausnummer, plz, ort, land);
                        break;

                    case LicenceType.Full:
                        break;

                    default:
                        // ArgumentOutOfRangeException derives from ArgumentException, so the catch
                        // below turns this one into the duplicate-email message too.
                        throw  new ArgumentOutOfRangeException(nameof(licenceType), licenceType, null);
                }
            }
            catch (ArgumentException)
            {
                // Every ArgumentException from Key.getTrial or Key.getStartup surfaces to the
                // caller with this message; other exceptions are only logged.
                throw new ArgumentException("An account with this email already exists");
            }
            catch (Exception e)
            {
                Log.Error(e);
            }


            // Reached with null for LicenceType.Full and after a logged server exception, so both
            // end in this exception instead of a false return.
            if (answerValidate == null)
            {
                throw new ArgumentOutOfRangeException(nameof(licenceType), licenceType, null);
            }

            try
            {
                // The answer list is read by position: index 0 is the licence number, index 1 the
                // customer number; a shorter list throws and is logged below as a false result.
                var licnr = answerValidate[0];
                var kdnr = answerValidate[1];

                var uLicence = GetULicence(licence);

                uLicence.LicenceKey = Crypter.Encrypt(licnr);
                uLicence.Active = MagicTrue;
                uLicence.KdNr = Crypter.Encrypt(kdnr);
                uLicence.Firma = Crypter.Encrypt(firma);
                uLicence.Inhaber = Crypter.Encrypt(titel + " " + vorname + " " + nachname);
                uLicence.EMail = Crypter.Encrypt(eMail);
                uLicence.Trial = licenceType == LicenceType.Trial ? MagicTrue : MagicFalse;
                uLicence.Startup = licenceType == LicenceType.Startup ? MagicTrue : MagicFalse;
                uLicence.Marktplace = MagicAll;
                uLicence.Brandfree = MagicFalse;
                uLicence.Multishop = MagicTrue;
                uLicence.TextSpinning = MagicFalse;
                // Placeholder serial of zeros stored for trial and startup licences.
                uLicence.komBASSerial = Crypter.Encrypt("0000-0000-00000000-00000000-00000000-00000000");
                uLicence.Katalogdaten = licenceType == LicenceType.Startup ? MagicTrue : MagicFalse;
                uLicence.EANVerwaltung = MagicFalse;
                uLicence.Benachrichtigung = MagicFalse;
                uLicence.Preisanpassung = licenceType == LicenceType.Startup ? MagicTrue : MagicFalse;
                uLicence.InactiveReason = Crypter.Encrypt("");
                uLicence.SyncFailure = Crypter.Encrypt("0");
                // LastValidate is set before the checksum is computed on the next line, so the
                // stored checksum matches the saved row.
                uLicence.LastValidate = Crypter.Encrypt(GetTimestamp().ToString());
                uLicence.Pruefsumme = CalcPruefsumme(uLicence);

                licence.Update(uLicence).Execute();

                // Only the cache for the type just registered is set to true; the other flag
                // caches keep whatever they held.
                switch (licenceType)
                {
                    case LicenceType.Trial:
                        _isTrial = true;
                        break;

                    case LicenceType.Startup:
                        _isStartup = true;
                        break;

                    case LicenceType.Full:
                        break;

                    default:
                        throw new ArgumentOutOfRangeException(nameof(licenceType), licenceType, null);
                }

                return true;
            }
            catch (Exception e)
            {
                Log.Error(e);
            }

            return false;
        }

        public static bool GetTrial(DatabaseConnector licence, string firma, string titel, string vorname, string nachname, string geschlecht, string eMail, string strasse, string hausnummer, string plz, string ort, string land)
        {
            return GetTrialOrStartup(licence, firma, titel, vorname, nachname, geschlecht, eMail, strasse, hausnummer, plz, ort, land, LicenceType.Trial);
        }

        public static bool GetStartup(DatabaseConnector licence, string firma, string titel, string vorname, string nachname, string geschlecht, string eMail, string strasse, string hausnummer, string plz, string ort, string land)
        {
            return GetTrialOrStartup(licence, firma, titel, vorname, nachname, geschlecht, eMail, strasse, hausnummer, plz, ort, land, LicenceType.Startup);
        }

        /// <summary>
        /// A startup licence fits when TArtikel.GetArtikelCountMitVater with false returns 100 or
        /// fewer, e.g. 100 passes and 101 fails.
        /// </summary>
        private static bool CheckStartup(DatabaseConnector wawi)
        {
            return TArtikel.GetArtikelCountMitVater(wawi, false) <= 100;
        }

        #endregion

        /// <summary>
        /// Checks a given key against the server, stores the full answer in the row and returns
        /// whether it may be used; initialCheck decides whether a rejected key makes the result
        /// false.
        /// </summary>
        public static bool CheckFullLicence(DatabaseConnector licence, string cLicenceKey, bool initialCheck = false)
        {
            Log.Verbose("Check full licence");

            //Get current uLicence and currently known syncFailure
            var uLicence = GetULicence(licence);
            // The previous failure count is carried over so repeated failures accumulate across
            // calls.
            var syncFailure = 0;

            try
            {
                // A null SyncFailure counts as an encrypted "0"; text that fails to decrypt or
                // parse falls back to 0 through the catch.
                syncFailure = Convert.ToInt32(Crypter.Decrypt(uLicence.SyncFailure ?? Crypter.Encrypt("0")));
            }
            catch (Exception)
            {
                //Continue and use 0 as syncFailure
            }

            //validate key and get answerList
            Dictionary<string, string> answerValidate = null;
            try
            {
                answerValidate = Key.validate(cLicenceKey);
            }
            catch (Exception e)
            {
                Log.Error("Exception on Key.validate in check full licence:");
                Log.Error(e);
            }

            //Set default for licence validation
            var valid = true;

            // Reached when Key.validate threw; counts one failed check and rejects the key.
            if (answerValidate == null)
            {
                Log.Error("Licenceserver send invalid answer (on check full licence)");

                syncFailure++;
                uLicence.SyncFailure = Crypter.Encrypt(syncFailure.ToString());

                valid = false;
            }
            else
            {
                try
                {
                    //Check answer, ignore specialized methods to get answers
                    if (Key.success(answerValidate))
                    {
                        // The result follows the server's active flag even when the answer itself
                        // was successful.
                        valid = Key.active(answerValidate);

                        var marketPlace = string.Empty;

                        //Try to get activated marketplaces
                        try
                        {
                            marketPlace = Key.getMarketPlace(answerValidate);
                        }
                        catch (Exception e)
                        {
                            Log.Error("Exception on Key.getMarketPlace in check full licence:");
                            Log.Error(e);
                        }

                        Log.Verbose("Successfully checked full licence");

                        uLicence.Trial = Crypter.Encrypt(Key.state(answerValidate).Equals("Trial") ? "Y" : "N");
                        uLicence.Startup = Crypter.Encrypt(Key.state(answerValidate).Equals("Startup") ? "Y" : "N");

                        uLicence.LicenceKey = Crypter.Encrypt(cLicenceKey);
                        uLicence.Active = Crypter.Encrypt(valid ? "Y" : "N");
                        uLicence.KdNr = Crypter.Encrypt(Key.getKdNr(answerValidate));
                        uLicence.Firma = Crypter.Encrypt(Key.getFirma(answerValidate));
                        uLicence.Inhaber = Crypter.Encrypt(Key.getInhaber(answerValidate));
                        uLicence.EMail = Crypter.Encrypt(Key.getEMail(answerValidate));
                        // Overwrites the Trial and Startup values set from Key.state above, so a
                        // successful full check stores "N" for both.
                        uLicence.Trial = Crypter.Encrypt("N");
                        uLicence.Startup = Crypter.Encrypt("N");
                        uLicence.Marktplace = Crypter.Encrypt(marketPlace);
                        uLicence.Brandfree = Crypter.Encrypt(Key.brandfree(answerValidate) ? "Y" : "N");
                        uLicence.Multishop = Crypter.Encrypt(Key.multishop(answerValidate) ? "Y" : "N");
                        uLicence.TextSpinning = Crypter.Encrypt(Key.textspinning(answerValidate) ? "Y" : "N");
                        uLicence.komBASSerial = Crypter.Encrypt(Key.getkomBASSerial(answerValidate));
                        uLicence.Katalogdaten = Crypter.Encrypt(Key.katalogdaten(answerValidate) ? "Y" : "N");
                        uLicence.EANVerwaltung = Crypter.Encrypt(Key.eanverwaltung(answerValidate) ? "Y" : "N");
                        uLicence.Benachrichtigung = Crypter.Encrypt(Key.benachrichtigung(answerValidate) ? "Y" : "N");
                        uLicence.Preisanpassung = Crypter.Encrypt(Key.preisanpassung(answerValidate) ? "Y" : "N");
                        uLicence.InactiveReason = Crypter.Encrypt(Key.getInactiveReason(answerValidate));
                        // A successful answer resets the persisted counter and the local one, so
                        // the limit check below cannot trigger.
                        uLicence.SyncFailure = Crypter.Encrypt("0");

                        syncFailure = 0;
                    }
                    else
                    {
                        Log.Error("Key is not valid.");

                        syncFailure++;
                        uLicence.SyncFailure = Crypter.Encrypt(syncFailure.ToString());

                        // Outside the initial check a rejected key keeps valid true, so the caller
                        // keeps working until the failure counter reaches 32.
                        if (initialCheck)
                        {
                            valid = false;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Any exception while reading the answer fields counts as a failed check and
                    // rejects the key, leaving the fields set before the exception on the row.
                    Log.Error(e);
                    Log.Error("Licenceserver send invalid answer (on check full licence)");

                    syncFailure++;
                    uLicence.SyncFailure = Crypter.Encrypt(syncFailure.ToString());

                    valid = false;
                }
            }

            // Example: a stored count of 31 plus one more failure reaches 32 and forces Active
            // off, even where valid was still true from a non-initial check.
            if (syncFailure >= 32)
            {
                valid = false;
                uLicence.Active = MagicFalse;

                Log.Error("All licenceservers are offline (or got errors) for at least 2 hours.");
                Log.Error("draderel will now be deactivated.");
            }

            try
            {
                // If this Update fails, the InactiveReason column is widened to VARCHAR(8000) and
                // the Update is retried once; both steps only log their own failures.
                licence.Update(uLicence).Execute();
            }
            catch (Exception)
            {
                var query = string.Empty;
                try
                {
                    query = "ALTER TABLE " + uLicence.TableName + " ALTER COLUMN cInactiveReason VARCHAR(8000) NULL";
                    licence.Execute(query);
                }
                catch (Exception e1)
                {
                    Log.Error("Exception on alter licence table with inactive reason in check full licence:");
                    Log.Error("Query: " + query);
                    Log.Error(e1);
                }

                try
                {
                    licence.Update(uLicence).Execute();
                }
                catch (Exception e2)
                {
                    Log.Error("Exception on licence.Update in check full licence:");
                    Log.Error(e2);
                }
            }

            try
            {
                // Each step below has its own try, so a failure in one is logged and the later
                // steps still run; the checksum must follow LastValidate because it covers it.
                SetLastValidate(licence);
            }
            catch (Exception e)
            {
                Log.Error("Exception on SetLastValidate in check full licence:");
                Log.Error(e);
            }

            try
            {
                SetPruefsumme(licence);
            }
            catch (Exception e)
            {
                Log.Error("Exception on SetPruefsumme in check full licence:");
                Log.Error(e);
            }

            try
            {
                // Clears the getter caches so they reread the values just written instead of
                // holding earlier ones.
                RemoveCheckings();
            }
            catch (Exception e)
            {
                Log.Error("Exception on RemoveCheckings in check full licence:");
                Log.Error(e);
            }

            return valid;
        }

        //licence != ULicence licence because of Wawi.ONLINE Compatibility
        public static bool Validate(DatabaseConnector licence)
        {
            // Routine check that returns early after a signing match, within the 840-second
            // throttle or when offline, and otherwise asks the server and saves the answer. It
            // returns true only for a signing match, a stored active flag within the throttle
            // window, or an active answer from the server.
            Log.Verbose("Validate licence");

            string signingKey = null;
            // The signing file is read as plain text and compared with the lowercase MD5 hex of
            // the decrypted licence key; when it contains any text, the checksum test below is
            // skipped.
            var signingPath = Path.Combine(UnicornEnvironment.EnvironmentPath, "signing.pfx");
            if (File.Exists(signingPath))
            {
                signingKey = File.ReadAllText(signingPath);
            }

            //compare signature (or checking pruefsumme if no key is present) and valid = true --> return true
            if (string.IsNullOrEmpty(signingKey) && !CheckPruefsumme(licence))
            {
                Log.Error("LICENCE DB was manipulated.");
                Log.Error("draderel will now be deactivated.");

                // Clears cached flags so getters reread the row instead of keeping values from
                // before the mismatch.
                RemoveCheckings();

                return false;
            }


            var uLicence = GetULicence(licence);

            var cLicenceKey = Crypter.Decrypt(uLicence.LicenceKey);

            //Set default for licence validation by signing
            var result = false;

            //Get previous answer from licenceserver
            var cActive = Crypter.Decrypt(uLicence.Active);

            //Compare Licence Key to signingkey, if present
            if (GetMd5(cLicenceKey).Equals(signingKey))
            {
                //Key is valid
                Log.Info("Licence is valid, checked by signing.");

                // A signing match marks the licence active and resets the failure counter without
                // contacting the server; the getter caches are left as they are.
                uLicence.Active = MagicTrue;
                uLicence.SyncFailure = MagicZero;
                licence.Update(uLicence).Execute();

                // Checksum after LastValidate, because the checksum covers that column.
                SetLastValidate(licence);
                SetPruefsumme(licence);

                //Return valid licence key
                return true;
            }

            //If not set or invalid, test syncFailure        
            var syncFailure = 0;
            try
            {
                syncFailure = Convert.ToInt32(Crypter.Decrypt(uLicence.SyncFailure ?? Crypter.Encrypt("0")));
            }
            catch (Exception)
            {
                //Continue and use 0 as syncFailure
            }

            //check 840 seconds/14 minutes since last sync
            if (!HaveToCheck(licence))
            {
                Log.Verbose("No need to validate licence");

                // Within the throttle window the result rests only on the Active value stored by
                // the last check.
                result = cActive == "Y";

                RemoveCheckings();

                return result;
            }

            //Test if licenceServer is pingable
            if (!IsOnline())
            {
                // Offline counts as a failed check and returns false even if the stored licence is
                // active.
                Log.Verbose("Licence server seems to be offline");

                //Server not reachable, count the sync failure and deactivate at 32 failures
                syncFailure++;
                // No separate Update follows; this change and the Active change are saved by the
                // Update inside SetLastValidate, which normally receives the same cached instance
                // that GetULicence returned above.
                uLicence.SyncFailure = Crypter.Encrypt(syncFailure.ToString());

                if (syncFailure >= 32)
                {
                    uLicence.Active = MagicFalse;

                    Log.Error("All licenceservers are offline (or got errors) for at least 2 hours.");
                    Log.Error("draderel will now be deactivated.");
                }

                // LastValidate is refreshed even on failure, so the next server attempt waits
                // another 840 seconds.
                SetLastValidate(licence);
                SetPruefsumme(licence);
                RemoveCheckings();

                return false;
            }

            //validate key
            Dictionary<string, string> answerValidate = null;
            try
            {
                answerValidate = Key.validate(cLicenceKey);
            }
            catch (Exception e)
            {
                Log.Error("Exception on Key.validate in validate:");
                Log.Error(e);
            }

            try
            {
                //Check answer, ignore specialized methods to get answers
                if (Key.success(answerValidate))
                {
                    Log.Verbose("Successfully validated licence");

                    // Only the server's active flag decides the result here; the failure counter
                    // is left at its current value.
                    cActive = Key.active(answerValidate) ? "Y" : "N";

                    if (cActive == "Y")
                    {
                        result = true;
                    }

                    var resultString = Key.state(answerValidate);

                    //Set trial and startup
                    switch (resultString)
                    {
                        case "Trial":
                            _isTrial = true;
                            _isStartup = false;
                            break;

                        case "Startup":
                            _isTrial = false;
                            _isStartup = true;
                            break;

                        default:
                            _isTrial = false;
                            _isStartup = false;
                            break;
                    }

                    // From here on each value is written both to its getter cache and to its
                    // encrypted column, so getters return the fresh answer without rereading the
                    // row.
                    uLicence.Trial = Crypter.Encrypt(_isTrial.Value ? "Y" : "N");
                    uLicence.Startup = Crypter.Encrypt(_isStartup.Value ? "Y" : "N");
                    uLicence.Active = Crypter.Encrypt(cActive);

                    _isBrandfree = Key.brandfree(answerValidate);
                    uLicence.Brandfree = Crypter.Encrypt(_isBrandfree.Value ? "Y" : "N");

                    _isMultishop = Key.multishop(answerValidate);
                    uLicence.Multishop = Crypter.Encrypt(_isMultishop.Value ? "Y" : "N");

                    _isTextSpinning = Key.textspinning(answerValidate);
                    uLicence.TextSpinning = Crypter.Encrypt(_isTextSpinning.Value ? "Y" : "N");

                    _isKatalogdaten = Key.katalogdaten(answerValidate);
                    uLicence.Katalogdaten = Crypter.Encrypt(_isKatalogdaten.Value ? "Y" : "N");

                    _isEanVerwaltung = Key.eanverwaltung(answerValidate);
                    uLicence.EANVerwaltung = Crypter.Encrypt(_isEanVerwaltung.Value ? "Y" : "N");

                    _isBenachrichtigung = Key.benachrichtigung(answerValidate);
                    uLicence.Benachrichtigung = Crypter.Encrypt(_isBenachrichtigung.Value ? "Y" : "N");

                    _isPreisanpassung = Key.preisanpassung(answerValidate);
                    uLicence.Preisanpassung = Crypter.Encrypt(_isPreisanpassung.Value ? "Y" : "N");

                    _getKomBasSerial = Key.getkomBASSerial(answerValidate);
                    uLicence.komBASSerial = Crypter.Encrypt(_getKomBasSerial);

                    _getKdNr = Key.getKdNr(answerValidate);
                    uLicence.KdNr = Crypter.Encrypt(_getKdNr);

                    _getFirma = Key.getFirma(answerValidate);
                    uLicence.Firma = Crypter.Encrypt(_getFirma);

                    _getInhaber = Key.getInhaber(answerValidate);
                    uLicence.Inhaber = Crypter.Encrypt(_getInhaber);

                    _getEMail = Key.getEMail(answerValidate);
                    uLicence.EMail = Crypter.Encrypt(_getEMail);

                    var marketPlace = Key.getMarketPlace(answerValidate);
                    // Names that do not parse as a Marketplaces member go through
                    // TextUtils.CatchParseErrors with 0 passed as the fallback; the raw string is
                    // still stored unchanged.
                    _getMarketPlace = (Marketplaces) TextUtils.CatchParseErrors(marketPlace, (string name) => Enum.Parse(typeof(Marketplaces), name), 0);
                    uLicence.Marktplace = Crypter.Encrypt(marketPlace);

                    _getInactiveReason = Key.getInactiveReason(answerValidate);
                    uLicence.InactiveReason = Crypter.Encrypt(_getInactiveReason);
                }
                else
                {
                    // A rejected answer counts a failure but keeps the stored Active value as it
                    // is.
                    syncFailure++;
                    uLicence.SyncFailure = Crypter.Encrypt(syncFailure.ToString());

                    Log.Error("Key is not valid.");
                }
            }
            catch
            {
                // Exceptions from Key.success or any answer getter, for instance on a missing
                // answer, land here and count as a failed check without logging.
                syncFailure++;
                uLicence.SyncFailure = Crypter.Encrypt(syncFailure.ToString());
            }

            // Example: a count of 31 and one more failed check gives 32, so Active is overwritten
            // and false is returned.
            if (syncFailure >= 32)
            {
                result = false;
                uLicence.Active = MagicFalse;

                Log.Error("All licenceservers are offline (or got errors) for at least 2 hours.");
                Log.Error("draderel will now be deactivated.");
            }

            // Saves the answer fields first, then LastValidate, then the checksum over both.
            licence.Update(uLicence).Execute();
            SetLastValidate(licence);
            SetPruefsumme(licence);

            return result;
        }

        /// <summary>
        /// Returns the lowercase hexadecimal MD5 of the input, or an empty string for null.
        /// </summary>
        private static string GetMd5(string input)
        {
            if (input == null)
            {
                return string.Empty;
            }

            // Use input string to calculate MD5 hash
            var md5 = MD5.Create();
            {
                // Encoding.ASCII replaces characters outside ASCII with '?', so keys differing
                // only in such characters hash alike.
                var inputBytes = Encoding.ASCII.GetBytes(input);
                var hash = md5.ComputeHash(inputBytes);

                // Convert the byte array to hexadecimal string
                var sb = new StringBuilder();
                // ReSharper disable once ForCanBeConvertedToForeach
                for (var i = 0; i < hash.Length; i++)
                {
                    // Two hex digits per byte: the 16 MD5 bytes give a 32-character string.
                    sb.Append(hash[i].ToString("x2"));
                }

                return sb.ToString();
            }
        }

        /// <summary>
        /// Not cached in a static field; the value comes from the row, which GetULicence may return
        /// from its one-minute cache.
        /// </summary>
        public static bool IsActive(DatabaseConnector licence)
        {
            return Crypter.Decrypt(GetULicence(licence).Active) == "Y";
        }

        /// <summary>
        /// Caches the decrypted flag after the first call; later calls skip the row until
        /// RemoveCheckings clears it or Validate refills it.
        /// </summary>
        public static bool IsBrandfree(DatabaseConnector licence)
        {
            if (_isBrandfree != null)
            {
                return _isBrandfree.Value;
            }

            var uLicence = GetULicence(licence);
            _isBrandfree = Crypter.Decrypt(uLicence.Brandfree) == "Y";

            return _isBrandfree.Value;
        }

        public static bool IsMultishop(DatabaseConnector licence)
        {
            if (_isMultishop != null)
            {
                return _isMultishop.Value;
            }

            var uLicence = GetULicence(licence);
            _isMultishop = Crypter.Decrypt(uLicence.Multishop) == "Y";

            return _isMultishop.Value;
        }

        public static bool IsTextSpinning(DatabaseConnector licence)
        {
            if (_isTextSpinning != null)
            {
                return _isTextSpinning.Value;
            }

            var uLicence = GetULicence(licence);
            _isTextSpinning = Crypter.Decrypt(uLicence.TextSpinning) == "Y";

            return _isTextSpinning.Value;
        }

        public static bool IsKatalogdaten(DatabaseConnector licence)
        {
            if (_isKatalogdaten != null)
            {
                return _isKatalogdaten.Value;
            }

            var uLicence = GetULicence(licence);
            _isKatalogdaten = Crypter.Decrypt(uLicence.Katalogdaten) == "Y";

            return _isKatalogdaten.Value;
        }

        /// <summary>
        /// Shares the _isEanVerwaltung cache and the EANVerwaltung column with IsEanVerwaltung, so
        /// both methods always return the same value.
        /// </summary>
        public static bool IsDeepL(DatabaseConnector licence)
        {
            if (_isEanVerwaltung != null)
            {
                return _isEanVerwaltung.Value;
            }

            var uLicence = GetULicence(licence);
            _isEanVerwaltung = Crypter.Decrypt(uLicence.EANVerwaltung) == "Y";

            return _isEanVerwaltung.Value;
        }

        public static bool IsEanVerwaltung(DatabaseConnector licence)
        {
            if (_isEanVerwaltung != null)
            {
                return _isEanVerwaltung.Value;
            }

            var uLicence = GetULicence(licence);
            _isEanVerwaltung = Crypter.Decrypt(uLicence.EANVerwaltung) == "Y";

            return _isEanVerwaltung.Value;
        }

        public static bool IsBenachrichtigung(DatabaseConnector licence)
        {
            if (_isBenachrichtigung != null)
            {
                return _isBenachrichtigung.Value;
            }

            var uLicence = GetULicence(licence);
            _isBenachrichtigung = Crypter.Decrypt(uLicence.Benachrichtigung) == "Y";

            return _isBenachrichtigung.Value;
        }

        public static bool IsPreisanpassung(DatabaseConnector licence)
        {
            if (_isPreisanpassung != null)
            {
                return _isPreisanpassung.Value;
            }

            var uLicence = GetULicence(licence);
            _isPreisanpassung = Crypter.Decrypt(uLicence.Preisanpassung) == "Y";

            return _isPreisanpassung.Value;
        }

        public static bool IsTrial(DatabaseConnector licence)
        {
            if (_isTrial != null)
            {
                return _isTrial.Value;
            }

            var uLicence = GetULicence(licence);
            _isTrial = Crypter.Decrypt(uLicence.Trial) == "Y";

            return _isTrial.Value;
        }

        public static bool IsStartup(DatabaseConnector licence)
        {
            if (_isStartup != null)
            {
                return _isStartup.Value;
            }

            var uLicence = GetULicence(licence);
            _isStartup = Crypter.Decrypt(uLicence.Startup) == "Y";

            return _isStartup.Value;
        }

        /// <summary>
        /// Text that does not parse as a Marketplaces name goes through TextUtils.CatchParseErrors
        /// with 0 passed as the fallback; the parsed value is then cached.
        /// </summary>
        public static Marketplaces GetMarketplace(DatabaseConnector licence)
        {
            if (_getMarketPlace != null)
            {
                return _getMarketPlace.Value;
            }

            var marketPlace = Crypter.Decrypt(GetULicence(licence).Marktplace);
            _getMarketPlace = (Marketplaces) TextUtils.CatchParseErrors(marketPlace, (string name) => Enum.Parse(typeof(Marketplaces), name), 0);

            return _getMarketPlace.Value;
        }

        /// <summary>
        /// An empty string is cached like any other value; only null triggers a fresh read.
        /// </summary>
        public static string GetInactiveReason(DatabaseConnector licence)
        {
            if (_getInactiveReason != null)
            {
                return _getInactiveReason;
            }

            _getInactiveReason = Crypter.Decrypt(GetULicence(licence).InactiveReason);
            return _getInactiveReason;
        }

        public static string GetKomBasSerial(DatabaseConnector licence)
        {
            if (_getKomBasSerial != null)
            {
                return _getKomBasSerial;
            }

            _getKomBasSerial = Crypter.Decrypt(GetULicence(licence).komBASSerial);

            return _getKomBasSerial;
        }

        /// <summary>
        /// Declared as an extension method on DatabaseConnector, like the next three getters; the
        /// decrypted customer number is cached until RemoveCheckings.
        /// </summary>
        public static string GetKdNr(this DatabaseConnector licence)
        {
            if (_getKdNr != null)
            {
                return _getKdNr;
            }

            _getKdNr = Crypter.Decrypt(GetULicence(licence).KdNr);

            return _getKdNr;
        }

        public static string GetFirma(this DatabaseConnector licence)
        {
            if (_getFirma != null)
            {
                return _getFirma;
            }

            _getFirma = Crypter.Decrypt(GetULicence(licence).Firma);

            return _getFirma;
        }

        public static string GetInhaber(this DatabaseConnector licence)
        {
            if (_getInhaber != null)
            {
                return _getInhaber;
            }

            _getInhaber = Crypter.Decrypt(GetULicence(licence).Inhaber);

            return _getInhaber;
        }

        public static string GetEMail(this DatabaseConnector licence)
        {
            if (_getEMail != null)
            {
                return _getEMail;
            }

            _getEMail = Crypter.Decrypt(GetULicence(licence).EMail);

            return _getEMail;
        }

        /// <summary>
        /// Not cached in a static field; each call decrypts the key of the row returned by
        /// GetULicence.
        /// </summary>
        public static string GetLicence(this DatabaseConnector licence)
        {
            return Crypter.Decrypt(GetULicence(licence).LicenceKey);
        }

        #region Cache

        /// <summary>
        /// Pairs the expiry time with the cached row; starting 24 hours in the past makes the first
        /// GetULicence call query the database.
        /// </summary>
        private static (DateTime, ULicence) _licenceCache = (DateTime.Now.AddHours(-24), null);
        private static readonly object LicenceCacheLocker = new object();

        /// <summary>
        /// Returns the licence row, reusing the cached instance for one minute after each query, so
        /// changes made to it in memory are seen by later calls in that window.
        /// </summary>
        private static ULicence GetULicence(DatabaseConnector licence)
        {
            ULicence Query()
            {
                var uLicence = licence.Select<ULicence>().ExecuteFirst();

                if (uLicence != null)
                {
                    _licenceCache.Item2 = uLicence;
                    _licenceCache.Item1 = DateTime.Now.AddMinutes(1);
                    return uLicence;
                }

                // With no row present, an empty one is inserted so later updates have a row to
                // write to.
                licence.Execute("INSERT INTO tLicence (cLicenceKey) VALUES ('')");

                uLicence = licence.Select<ULicence>().ExecuteFirst();

                if (uLicence != null)
                {
                    _licenceCache.Item2 = uLicence;
                    _licenceCache.Item1 = DateTime.Now.AddMinutes(1);
                    return uLicence;
                }

                // When the row still cannot be read, an unsaved instance is returned without
                // caching, so the next call queries again.
                return new ULicence();
            }

            // The lock covers the expiry check and the query, so concurrent callers share one
            // query when the cache has expired.
            lock (LicenceCacheLocker)
            {
                if (_licenceCache.Item1 > DateTime.Now)
                {
                    return _licenceCache.Item2;
                }

                return Query();
            }
        }

        #endregion

        #region Branding

        /// <summary>
        /// Branding snippets keyed by language: HTML here, plain text in the next dictionary.
        /// </summary>
        public static Dictionary<Sprache, string> BrandingHtmlLanguages = new Dictionary<Sprache, string>
        {
            {Sprache.Deutsch, "<div align='center'><a href='https://www.shopconnector.example' target='_blank' border='0' style='text-decoration:none;'><img src='https://cdn.shopconnector.example/files/image/misc/draderelsmall.png' border='0' width='150' height='47' title='Dieses Angebot wurde erstellt mit unicorn 2 - ein connector für alles: www.shopconnector.example' alt='Dieses Angebot wurde erstellt mit unicorn 2 - ein connector für alles: www.shopconnector.example'></a></div>"},
            {Sprache.Englisch, "<div align='center'><a href='https://www.shopconnector.example' target='_blank' border='0' style='text-decoration:none;'><img src='https://cdn.shopconnector.example/files/image/misc/draderelsmall.png' border='0' width='150' height='47' title='This offer was created by unicorn 2. one connector for everything: www.shopconnector.example' alt='This offer was created by unicorn 2. one connector for everything: www.shopconnector.example'></a></div>"},
            {Sprache.Franzoesisch, "<div align='center'><a href='https://www.shopconnector.example' target='_blank' border='0' style='text-decoration:none;'><img src='https://cdn.shopconnector.example/files/image/misc/draderelsmall.png' border='0' width='150' height='47' title='Cette offre a été créée avec unicorn 2 - un connecteur pour tout: www.shopconnector.example' alt='Cette offre a été créée avec unicorn 2 - un connecteur pour tout: www.shopconnector.example'></a></div>"},
            {Sprache.Spanisch, "<div align='center'><a href='https://www.shopconnector.example' target='_blank' border='0' style='text-decoration:none;'><img src='https://cdn.shopconnector.example/files/image/misc/draderelsmall.png' border='0' width='150' height='47' title='Esta oferta fue creada con unicorn 2 - un conector para todo: www.shopconnector.example' alt='Esta oferta fue creada con unicorn 2 - un conector para todo: www.shopconnector.example'></a></div>"},
            {Sprache.Italienisch, "<div align='center'><a href='https://www.shopconnector.example' target='_blank' border='0' style='text-decoration:none;'><img src='https://cdn.shopconnector.example/files/image/misc/draderelsmall.png' border='0' width='150' height='47' title='Questa offerta è stata creata con unicorn 2 - un connettore per tutto: www.shopconnector.example' alt='Questa offerta è stata creata con unicorn 2 - un connettore per tutto: www.shopconnector.example'></a></div>"},
            {Sprache.Niederlaendisch, "<div align='center'><a href='https://www.shopconnector.example' target='_blank' border='0' style='text-decoration:none;'><img src='https://cdn.shopconnector.example/files/image/misc/draderelsmall.png' border='0' width='150' height='47' title='Deze aanbieding is gemaakt met unicorn 2 - een connector voor alles: www.shopconnector.example' alt='Deze aanbieding is gemaakt met unicorn 2 - een connector voor alles: www.shopconnector.example'></a></div>"},
            {Sprache.Polnisch, "<div align='center'><a href='https://www.shopconnector.example' target='_blank' border='0' style='text-decoration:none;'><img src='https://cdn.shopconnector.example/files/image/misc/draderelsmall.png' border='0' width='150' height='47' title='Oferta została stworzona z unicorn 2 - złączem na wszystko: www.shopconnector.example' alt='Oferta została stworzona z unicorn 2 - złączem na wszystko: www.shopconnector.example'></a></div>"}
        };

        public static Dictionary<Sprache, string> BrandingPlainLanguages = new Dictionary<Sprache, string>
        {
            {Sprache.Deutsch, "Dieses Angebot wurde erstellt mit unicorn 2 - ein connector für alles: www.shopconnector.example"},
            {Sprache.Englisch, "This offer was created by unicorn 2. one connector for everything: www.shopconnector.example"},
            {Sprache.Franzoesisch, "Cette offre a été créée avec unicorn 2 - un connecteur pour tout: www.shopconnector.example"},
            {Sprache.Spanisch, "Esta oferta fue creada con unicorn 2 - un conector para todo: www.shopconnector.example"},
            {Sprache.Italienisch, "Questa offerta è stata creata con unicorn 2 - un connettore per tutto: www.shopconnector.example"},
            {Sprache.Niederlaendisch, "Deze aanbieding is gemaakt met unicorn 2 - een connector voor alles: www.shopconnector.example"},
            {Sprache.Polnisch, "Oferta została stworzona z unicorn 2 - złączem na wszystko: www.shopconnector.example"}
        };

        /// <summary>
        /// Returns the description unchanged; the licence and language arguments are not used, and
        /// PrepareCommentPlain below does the same.
        /// </summary>
        public static string PrepareCommentHtml(DatabaseConnector licence, string description, Sprache language)
        {
            return description;
        }

        public static string PrepareCommentPlain(DatabaseConnector licence, string description, Sprache language)
        {
            return description;
        }

        #endregion
    }
}
