/*
 * Maps rows of the tShop table onto typed properties and manages the shop rows this code owns,
 * which are marked by fixed APIKey, ServerWeb and PasswortWeb values and a BenutzerWeb of a fixed
 * prefix plus a UShop id. CreateShop may first insert a placeholder row into an empty table, then
 * inserts or updates the owned row and links customer groups, languages, currencies and optionally
 * categories and articles. DeleteShop undoes those links before removing the row. GetUnicornShopId
 * reads the UShop id back out of BenutzerWeb. Every insert or update that switches triggers off
 * switches them on again in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Wawi.JTL.Procedures;
using Draderel.Utils;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TShop : WawiTable, ITransformable<WawiShop>
    {
        /// <summary>
        /// CreateShop writes these constants into each owned row, and SetShopGesperrt, DeleteShop
        /// and FindAllUnicornShops act only on rows whose APIKey (and, for the finder, also
        /// ServerWeb) equal them.
        /// </summary>
        public const string DraderelShopApiKey =   "draderel";
        public const string DraderelShopServerWeb = "draderel";
        /// <summary>
        /// Joined with a UShop id to form BenutzerWeb, for example Id 42 gives "DO_NOT_CHANGE_42".
        /// CreateShop matches existing rows on this value and GetUnicornShopId parses it back, so
        /// changing it detaches rows already written.
        /// </summary>
        public const string DraderelShopBenutzerWebPrefix = "DO_NOT_CHANGE_";
        public const string DraderelShopPasswortWeb = "draderel";
        /// <summary>
        /// Each member's int value is the index handed to RegisterColumn and used by the indexer
        /// and GetValue. A new column needs both an enum member and a matching RegisterColumn call.
        /// </summary>
        private enum Columns
        {
            ID = 0, APIKey, Name, ServerWeb, BenutzerWeb, PasswortWeb,
            HttpPut, ShopAuftragsNr, Gesperrt, Firma, Angebot, Kategorie,
            Typ, AlterShop, Warenlager, WarenlagerPlatz, WarenlagerRetoure,
            WarenlagerRetourePlatz, WarenlagerPlatztyp, WarenlagerRetourePlatztyp,
            BelegDrucker, GutscheinDrucker, Aktiv
        }

        public TShop() : base(typeof(Columns)) { }
        override public string TableName { get { return "tShop"; } }

        public string APIKey           { get { return (string)this[                Columns.APIKey]; }           set { this[                Columns.APIKey] = value; } }
        /// <summary>
        /// Only Name passes its value through Cut(255) before storing; the other setters store the
        /// value as given.
        /// </summary>
        public string Name             { get { return (string)this[                Columns.Name]; }             set { this[                Columns.Name] = value.Cut(255); } }
        public string ServerWeb        { get { return (string)this[                Columns.ServerWeb]; }        set { this[                Columns.ServerWeb] = value; } }
        public string BenutzerWeb      { get { return (string)this[                Columns.BenutzerWeb]; }      set { this[                Columns.BenutzerWeb] = value; } }
        public string PasswortWeb      { get { return (string)this[                Columns.PasswortWeb]; }      set { this[                Columns.PasswortWeb] = value; } }
        /// <summary>
        /// Numeric columns are read through GetValue&lt;T&gt;, while string columns are cast
        /// straight from the indexer.
        /// </summary>
        public byte   HttpPut          { get { return GetValue<byte>(              Columns.HttpPut); }          set { this[                Columns.HttpPut] = value; } }
        public byte   ShopAuftragsNr   { get { return GetValue<byte>(              Columns.ShopAuftragsNr); }   set { this[                Columns.ShopAuftragsNr] = value; } }
        public byte   Gesperrt         { get { return GetValue<byte>(              Columns.Gesperrt); }         set { this[                Columns.Gesperrt] = value; } }
        public int    Firma            { get { return GetValue<int>(               Columns.Firma); }            set { this[                Columns.Firma] = value; } }
        public byte   Angebot          { get { return GetValue<byte>(              Columns.Angebot); }          set { this[                Columns.Angebot] = value; } }
        public int    Kategorie        { get { return GetValue<int>(               Columns.Kategorie); }        set { this[                Columns.Kategorie] = value; } }
        public byte   Typ              { get { return GetValue<byte>(              Columns.Typ); }              set { this[                Columns.Typ] = value; } }
        public int    AlterShop        { get { return GetValue<int>(               Columns.AlterShop); }        set { this[                Columns.AlterShop] = value; } }
        public int    Warenlager       { get { return GetValue<int>(               Columns.Warenlager); }       set { this[                Columns.Warenlager] = value; } }
        public int    WarenlagerPlatz  { get { return GetValue<int>(               Columns.WarenlagerPlatz); }  set { this[                Columns.WarenlagerPlatz] = value; } }
        public int    WarenlagerRetoure{ get { return GetValue<int>(               Columns.WarenlagerRetoure); }set { this[                Columns.WarenlagerRetoure] = value; } }
        public int    WarenlagerRetourePlatz { get { return GetValue<int>( Columns.WarenlagerRetourePlatz); }set { this[Columns.WarenlagerRetourePlatz] = value; } }
        public int    WarenlagerPlatztyp     { get { return GetValue<int>( Columns.WarenlagerPlatztyp); }    set { this[Columns.WarenlagerPlatztyp] = value; } }
        public int    WarenlagerRetourePlatztyp { get { return GetValue<int>(Columns.WarenlagerRetourePlatztyp); }set { this[Columns.WarenlagerRetourePlatztyp] = value; } }
        public string BelegDrucker     { get { return (string)this[                Columns.BelegDrucker]; }     set { this[                Columns.BelegDrucker] = value; } }
        public string GutscheinDrucker { get { return (string)this[                Columns.GutscheinDrucker]; } set { this[                Columns.GutscheinDrucker] = value; } }
        public byte   Aktiv            { get { return GetValue<byte>(              Columns.Aktiv); }            set { this[                Columns.Aktiv] = value; } }

        /// <summary>
        /// Binds each enum index to its tShop column name; ID maps to the key column kShop.
        /// </summary>
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID,               "kShop");
            RegisterColumn((int)Columns.APIKey,           "cAPIKey");
            RegisterColumn((int)Columns.Name,             "cName");
            RegisterColumn((int)Columns.ServerWeb,        "cServerWeb");
            RegisterColumn((int)Columns.BenutzerWeb,      "cBenutzerWeb");
            RegisterColumn((int)Columns.PasswortWeb,      "cPasswortWeb");
            RegisterColumn((int)Columns.HttpPut,          "nHttpPut");
            RegisterColumn((int)Columns.ShopAuftragsNr ,  "nShopAuftragsNr");
            RegisterColumn((int)Columns.Gesperrt ,        "nGesperrt");
            RegisterColumn((int)Columns.Firma ,           "kFirma");
            RegisterColumn((int)Columns.Angebot ,         "nAngebot");
            RegisterColumn((int)Columns.Kategorie,        "kKategorie");
            RegisterColumn((int)Columns.Typ,              "nTyp");
            RegisterColumn((int)Columns.AlterShop,        "kAlterShop");
            RegisterColumn((int)Columns.Warenlager,       "kWarenlager");
            RegisterColumn((int)Columns.WarenlagerPlatz,  "kWarenlagerPlatz");
            RegisterColumn((int)Columns.WarenlagerRetoure, "kWarenlagerRetoure");
            RegisterColumn((int)Columns.WarenlagerRetourePlatz, "kWarenlagerRetourePlatz");
            RegisterColumn((int)Columns.WarenlagerPlatztyp,     "nWarenlagerPlatztyp");
            RegisterColumn((int)Columns.WarenlagerRetourePlatztyp, "nWarenlagerRetourePlatztyp");
            RegisterColumn((int)Columns.BelegDrucker,     "cBelegDrucker");
            RegisterColumn((int)Columns.GutscheinDrucker, "cGutscheinDrucker");
            RegisterColumn((int)Columns.Aktiv,            "nAktiv");
        }

        /// <summary>
        /// Only WawiId and Name come from this row; every other value of the result comes from the
        /// WawiShop constructor arguments.
        /// </summary>
        public WawiShop Convert()
        {
            return new WawiShop(-1, "")
            {
                WawiId = Id,
                Name = Name
            };
        }

        /// <summary>
        /// ExecuteFirst yields null when no row has this id, which Rename and SetShopGesperrt check
        /// for.
        /// </summary>
        public static TShop GetById(DatabaseConnector wawi, long shopId)
        {
            return wawi.Select<TShop>().Where(TShop.Columns.ID, shopId).ExecuteFirst();
        }

        /// <summary>
        /// Both filters must match, so a row with the right APIKey but a different BenutzerWeb is
        /// not returned.
        /// </summary>
        public static TShop GetByApiKeyBenutzerWeb(DatabaseConnector wawi, string draderelShopApiKey, string sBenutzerWeb)
        {
            return wawi.Select<TShop>().Where(TShop.Columns.APIKey, draderelShopApiKey).Where(TShop.Columns.BenutzerWeb, sBenutzerWeb).ExecuteFirst();
        }

        /// <summary>
        /// Runs inside ExceptionUtils.DoCatched. An unknown id leaves the table untouched. Unlike
        /// the other writes here, no triggers are switched off, so they fire for this update.
        /// </summary>
        public static void Rename(DatabaseConnector wawi, long shopId, string newName)
        {
            ExceptionUtils.DoCatched(() => {
                TShop shop = GetById(wawi, shopId);
                if (shop != null)
                {
                    shop.Name = newName;
                    wawi.Update(shop).Execute();
                }
            });
        }

        /// <summary>
        /// Probes ids 1 to 199 in ascending order with one cached query each and returns the first
        /// id that exists. If rows 1 and 2 are gone and 3 exists, it returns 3 after three queries.
        /// It returns 0 when none of those ids exists.
        /// </summary>
        public static long GetStandard(DatabaseConnector wawi)
        {
            for (int i = 1; i < 200; i++)
            {
                var temp = TableObject.CachedExecuteFirst<TShop>(wawi, wawi.Select<TShop>().Where(TShop.Columns.ID, i));
                if (temp != null)
                    return temp.Id;
            }

            return 0;
        }

        /// <summary>
        /// Returns false for a null connector, an id of zero or less, a missing row, a row with
        /// another APIKey, or any exception (logged as a warning). For an owned row it returns true
        /// whether or not a write was needed.
        /// </summary>
        public static bool SetShopGesperrt(DatabaseConnector wawi, long shopId)
        {
            if (wawi == null)
                return false;

            if (shopId <= 0)
                return false;

            try
            {
                var tshop = wawi.Select<TShop>().Where(TShop.Columns.ID, shopId).ExecuteFirst();
                if (tshop == null)
                    return false;

                if (tshop.APIKey != DraderelShopApiKey)
                    return false;

                // The row is written only when Gesperrt is nonzero; a value of 0 is left alone, so
                // no trigger toggling or update happens.
                if (tshop.Gesperrt != 0)
                {
                    tshop.Gesperrt = 0;
                    // Both triggers on tShop are switched off around the write so they do not
                    // react to this row. They are switched on again even when the update fails.
                    try
                    {
                        wawi.Execute("DISABLE TRIGGER tgr_tShop_INSUP ON dbo.tShop;");
                        wawi.Execute("DISABLE TRIGGER draderel_trShop ON dbo.tShop;");
                        wawi.Update(tshop).Execute();
                    }
                    finally
                    {
                        wawi.Execute("ENABLE TRIGGER tgr_tShop_INSUP ON dbo.tShop;");
                        wawi.Execute("ENABLE TRIGGER draderel_trShop ON dbo.tShop;");
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
            return false;
        }

        /// <summary>
        /// Returns the converted owned shop for this UShop, or null if the lookup or the
        /// insert/update throws. Failures while linking groups, languages, currencies, categories
        /// or articles are logged at verbose level and do not change the result.
        /// </summary>
        public static WawiShop CreateShop(DatabaseConnector wawi, string name, ShopSettings shopSettings, UShop shop, bool addAllArtikelToShop = false, List<Sprache> supportedLanguages = null, List<Waehrung> supportedWaehrungen = null)
        {
            #region Dummy Wawi Shop
            try
            {
                // The placeholder row is inserted only when tShop has no rows at all, so the owned
                // shop is never the first row in an empty table.
                if (wawi.AggregateFunction<TShop>().Count(Columns.ID).Execute() == 0)
                {
                    var dummyShop = new TShop()
                    {
                        APIKey = "unknown",
                        Name = "Dummyshop",
                        ServerWeb = "unknown",
                        BenutzerWeb = "unknown",
                        PasswortWeb = "unknown",
                        HttpPut = 1,
                        ShopAuftragsNr = 0,
                        Gesperrt = 1,
                        Firma = System.Convert.ToInt32(shopSettings.JtlAccess.Company),
                        Angebot = 0,
                        Kategorie = 0,
                        Typ = 0,
                        Aktiv = 0
                    };

                    // The placeholder is inserted with both tShop triggers off, and the finally
                    // block switches them on again even when the insert throws.
                    try
                    {
                        wawi.Execute("DISABLE TRIGGER tgr_tShop_INSUP ON dbo.tShop;");
                        wawi.Execute("DISABLE TRIGGER draderel_trShop ON dbo.tShop;");
                        wawi.Insert(dummyShop);
                    }
                    finally
                    {
                        wawi.Execute("ENABLE TRIGGER tgr_tShop_INSUP ON dbo.tShop;");
                        wawi.Execute("ENABLE TRIGGER draderel_trShop ON dbo.tShop;");
                    }

                    // Each link step has its own catch, so a failure in one still lets the next
                    // run.
                    try
                    {
                        TShopKundenGruppe.SetGroupsToShop(wawi, dummyShop);
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }
                    try
                    {
                        TShopSprache.SetSprachenToShop(wawi, dummyShop, supportedLanguages);
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }
                    try
                    {
                        TShopWaehrung.SetWaehrungenToShop(wawi, dummyShop, supportedWaehrungen);
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the placeholder block is logged here, and execution continues to
                // the owned shop below.
                Log.Warning(ex);
            }
            #endregion


            try
            {
                // Finds the existing owned row for this UShop, so repeated calls update one row
                // instead of adding another. For shop.Id 7 it matches APIKey "draderel" and
                // BenutzerWeb "DO_NOT_CHANGE_7". The query is built WithoutCache, unlike the
                // cached lookups elsewhere in this class.
                var wawiShop = wawi.Select<TShop>().WithoutCache()
                    .Where(Columns.APIKey, DraderelShopApiKey)
                    .Where(Columns.BenutzerWeb, DraderelShopBenutzerWebPrefix + shop.Id.ToString())
                    .ExecuteFirst();

                // The same property block below fills both a new and an existing row; only this
                // flag decides between Insert and Update.
                bool isInserting = false;
                if (wawiShop == null)
                {
                    wawiShop = new TShop();
                    isInserting = true;
                }

                wawiShop.APIKey = DraderelShopApiKey;
                wawiShop.Name = name;
                wawiShop.ServerWeb = DraderelShopServerWeb;
                wawiShop.BenutzerWeb = DraderelShopBenutzerWebPrefix + shop.Id;
                wawiShop.PasswortWeb = DraderelShopPasswortWeb;
                wawiShop.HttpPut = 1;
                wawiShop.ShopAuftragsNr = 0;
                wawiShop.Gesperrt = 1;
                wawiShop.Firma = System.Convert.ToInt32(shopSettings.JtlAccess.Company);
                wawiShop.Angebot = 0;
                wawiShop.Kategorie = 0;
                // Typ is set from SDShopType.DraderelShop, which keeps these rows out of
                // GetAllValidAndActiveShops, since that method filters on Typ 0.
                wawiShop.Typ = (byte)SDShopType.DraderelShop;
                wawiShop.Aktiv = 1;
                wawiShop.Gesperrt = 0;

                // If Insert or Update throws, the triggers are switched on again and the
                // exception goes to the outer catch.
                try
                {
                    wawi.Execute("DISABLE TRIGGER tgr_tShop_INSUP ON dbo.tShop;");
                    wawi.Execute("DISABLE TRIGGER draderel_trShop ON dbo.tShop;");
                    if (isInserting)
                    {
                        wawi.Insert(wawiShop);
                    }
                    else
                    {
                        wawi.Update(wawiShop).Execute();
                    }
                }
                finally
                {
                    wawi.Execute("ENABLE TRIGGER tgr_tShop_INSUP ON dbo.tShop;");
                    wawi.Execute("ENABLE TRIGGER draderel_trShop ON dbo.tShop;");
                }

                // The links are set after the insert or update, so they receive the row as stored
                // by that write.
                try
                {
                    TShopKundenGruppe.SetGroupsToShop(wawi, wawiShop);
                }
                catch (Exception ex)
                {
                    Log.Verbose(ex);
                }
                try
                {
                    TShopSprache.SetSprachenToShop(wawi, wawiShop, supportedLanguages);
                }
                catch (Exception ex)
                {
                    Log.Verbose(ex);
                }
                try
                {
                    TShopWaehrung.SetWaehrungenToShop(wawi, wawiShop, supportedWaehrungen);
                }
                catch (Exception ex)
                {
                    Log.Verbose(ex);
                }


                // When requested, categories are added to the shop first and articles second; each
                // call has its own catch.
                if (addAllArtikelToShop)
                {
                    try
                    {
                        Procedures.Unicorn.AddKategorieShop(wawi, wawiShop.Id);
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }
                    try
                    {
                        Procedures.Unicorn.AddArtikelShop(wawi, wawiShop.Id);
                    }
                    catch (Exception ex)
                    {
                        Log.Verbose(ex);
                    }
                }

                // Reached even when some link steps failed, because those failures were caught and
                // logged above.
                return wawiShop.Convert();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                return null;
            }
        }


        /// <summary>
        /// Does nothing for rows with an id of zero or less or with a foreign APIKey. Category,
        /// article, customer group and language links are removed first, then the tShop row. Every
        /// step catches and logs its own exception, so the row delete still runs when an earlier
        /// step fails.
        /// </summary>
        public void DeleteShop(DatabaseConnector wawi)
        {
            if (Id <= 0)
                return;

            if (APIKey != DraderelShopApiKey)
                return;


            try
            {
                TKategorieShop.DeleteAllKategorie(wawi, this);
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }

            try
            {
                TArtikelShop.DeleteAllArtikel(wawi, this);
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }

            try
            {
                TShopKundenGruppe.DeleteAllKundengruppen(wawi, this);
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
            try
            {
                TShopSprache.DeleteAllSprachen(wawi, this);
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }

            try
            {
                // Deletes by Id rather than through this object, so only the row with this key is
                // removed.
                wawi.Delete<TShop>().Where(Columns.ID, Id).Execute();
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }
        }

        /// <summary>
        /// Matches the APIKey and ServerWeb values that CreateShop writes; BenutzerWeb is not
        /// checked.
        /// </summary>
        public static List<TShop> FindAllUnicornShops(DatabaseConnector wawi)
        {
            return wawi.Select<TShop>()
                .Where(Columns.APIKey, DraderelShopApiKey)
                .Where(Columns.ServerWeb, DraderelShopServerWeb)
                .Execute();
        }

        /// <summary>
        /// Loads every tShop row, owned or not, with no filter.
        /// </summary>
        public static List<TShop> FindAllShops(DatabaseConnector wawi)
        {
            return wawi.Select<TShop>()
                .Execute();
        }


        /// <summary>
        /// Only kShop and cServerWeb are loaded, so all other properties of the returned objects
        /// stay unset. Typ 0 excludes owned shops, because those are written with the DraderelShop
        /// type.
        /// </summary>
        public static List<TShop> GetAllValidAndActiveShops(DatabaseConnector wawi)
        {
            // Gesperrt 0 and Typ 0 must both hold; Aktiv is not part of the filter.
            return TableObject.CachedExecute(wawi, wawi.Select<TShop>()
                .ExplicitColumns(Columns.ID, Columns.ServerWeb)
                .Where(Columns.Gesperrt, 0)
                .Where(Columns.Typ, 0)
            );
        }

        /// <summary>
        /// Returns 0 for a null shop, an empty BenutzerWeb, a missing prefix, nothing after the
        /// prefix, or a failed conversion.
        /// </summary>
        public static int GetUnicornShopId(TShop tShop)
        {
            if (tShop == null)
                return 0;

            if (string.IsNullOrEmpty(tShop.BenutzerWeb))
                return 0;

            // The prefix check ignores case, so "do_not_change_42" matches as well as
            // "DO_NOT_CHANGE_42".
            if (!tShop.BenutzerWeb.StartsWith(TShop.DraderelShopBenutzerWebPrefix, StringComparison.OrdinalIgnoreCase))
                return 0;

            // The part after the prefix, for example "42" from "DO_NOT_CHANGE_42".
            string bId = tShop.BenutzerWeb.Substring(TShop.DraderelShopBenutzerWebPrefix.Length);
            if (string.IsNullOrEmpty(bId))
                return 0;

            try
            {
                // The remainder goes through ExtractDigitsToInt and then System.Convert.ToInt32;
                // any exception from either call gives 0.
                return System.Convert.ToInt32(bId.ExtractDigitsToInt());
            }
            catch
            {
                return 0;
            }
        }

    }
}
