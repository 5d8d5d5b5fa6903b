/*
 * Collects record ids per table name during processing and later passes each list to that table's
 * Rollup method. When an identifier is given, it also writes rollup entries to the Wawi log.
 * Callers first fill a dictionary through AddEntry, then call RollUp with the same dictionary and
 * the shop. Both methods swallow any exception, so a failure never reaches the caller.
 */
#region

using System.Collections.Generic;
using System;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Common.Database.Unicorn;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;
using Draderel.Common.Utils;

#endregion

namespace Draderel.Wawi.JTL.Utils
{
    public static class RollupUtils
    {
        /// <summary>
        /// Creates the list on first use of a table name, or when the stored list is null, then
        /// appends the id. For example, AddEntry on an empty dictionary with "TRechnung" and 5,
        /// then 7, yields TRechnung → [5, 7]. Duplicates are kept.
        /// </summary>
        public static void AddEntry(ref Dictionary<string, List<long>> rollupDictionary, string tableName, long entryId)
        {
            try
            {
                if (!rollupDictionary.ContainsKey(tableName) || rollupDictionary[tableName] == null)
                {
                    rollupDictionary[tableName] = new List<long>();
                }

                rollupDictionary[tableName].Add(entryId);
            }
            catch (Exception)
            {
                //empty catch
            }
        }

        public static void RollUp(DatabaseConnector wawi, ref Dictionary<string, List<long>> rollupDictionary, UShop shop, string identifierForWawiLog, string details = null)
        {
            try
            {
                // A missing or empty dictionary, connection or shop ends the call without logging
                // anything.
                if (rollupDictionary == null || rollupDictionary.Count == 0 || wawi == null || shop == null)
                {
                    return;
                }

                // The log line grows with optional parts, such as "Start rollup process on shop X
                // for: ID (details)".
                var log = $"Start rollup process on shop {shop}";
                if (identifierForWawiLog != null && identifierForWawiLog.HasContent())
                {
                    log += $" for: {identifierForWawiLog}";
                }

                if (details != null && details.HasContent())
                {
                    log += $" ({details})";
                }

                Log.Info(log);

                List<long> entryIdListToDelete;
                
                // The four invoice tables are rolled up in a fixed order: invoice, order invoice,
                // invoice address, then invoice position. Each call is wrapped in
                // ExceptionUtils.DoCatched.
                if (rollupDictionary.TryGetValue("TRechnung", out entryIdListToDelete))
                {
                    ExceptionUtils.DoCatched(() => { TRechnung.Rollup(wawi, entryIdListToDelete, details); }, false, Log.LogLevel.Error);
                }

                if (rollupDictionary.TryGetValue("TAuftragRechnung", out entryIdListToDelete))
                {
                    ExceptionUtils.DoCatched(() => { TAuftragRechnung.Rollup(wawi, entryIdListToDelete, details); }, false, Log.LogLevel.Error);
                }

                if (rollupDictionary.TryGetValue("TRechnungAdresse", out entryIdListToDelete))
                {
                    ExceptionUtils.DoCatched(() => { TRechnungAdresse.Rollup(wawi, entryIdListToDelete, details); }, false, Log.LogLevel.Error);
                }

                if (rollupDictionary.TryGetValue("TRechnungPosition", out entryIdListToDelete))
                {
                    ExceptionUtils.DoCatched(() => { TRechnungPosition.Rollup(wawi, entryIdListToDelete, details); }, false, Log.LogLevel.Error);
                }

                // TBestellung and TAuftrag entries get no Rollup call here; they only decide
                // whether an order-rollup log entry is written, and only when an identifier was
                // supplied.
                if (identifierForWawiLog != null && identifierForWawiLog.HasContent())
                {
                    if (rollupDictionary.ContainsKey("TBestellung") || rollupDictionary.ContainsKey("TAuftrag"))
                    {
                        TLog.OrderRollup(wawi, shop, identifierForWawiLog, details);
                    }

                    // A TRechnung key produces an invoice log entry even if its id list is empty.
                    if (rollupDictionary.ContainsKey("TRechnung"))
                    {
                        TLog.InvoiceRollup(wawi, shop, identifierForWawiLog, details);
                    }
                }

                Log.Info("Rollup process finished");
            }
            catch (Exception)
            {
                //empty catch
            }
        }
    }
}
