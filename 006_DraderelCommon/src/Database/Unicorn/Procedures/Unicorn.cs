/*
 * Static wrappers that each run one stored procedure through the caller's DatabaseConnector. Each
 * passes its parameters as a name-to-value dictionary and 0 as the last argument. They hold no
 * state, so the caller decides the call order. Every wrapper except MonitorActvity calls
 * ExecuteProcedure; MonitorActvity alone goes through TryExecuteProcedureIfExists.
 */
using System;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;

namespace Draderel.Common.Database.Unicorn.Procedures
{
    public static class Unicorn
    {
        public static void MonitorActvity(DatabaseConnector unicorn, long shopId)
        {
            unicorn.TryExecuteProcedureIfExists("draderel_spMonitorActvity", new Dictionary<string, object>() {{"ShopId", shopId}}, 0);
        }

        public static void SetArtikelMod(DatabaseConnector unicorn, long shopId)
        {
            unicorn.ExecuteProcedure("draderel_spSetArtikelMod", new Dictionary<string, object>() {{"ShopId", shopId}}, 0);
        }

        public static void SetArtikelModVariants(DatabaseConnector unicorn, long shopId)
        {
            unicorn.ExecuteProcedure("draderel_spSetArtikelModVariants", new Dictionary<string, object>() {{"ShopId", shopId}}, 0);
        }

        /// <summary>
        /// Fixes Type to "Artikel" and WawiId to 0, so SetModScheduled(u, 5) sends the same
        /// parameters as the overload below called as SetModScheduled(u, 5, 0).
        /// </summary>
        public static void SetModScheduled(DatabaseConnector unicorn, long shopId)
        {
            unicorn.ExecuteProcedure("draderel_spSetModScheduled", new Dictionary<string, object>() {{"Type", "Artikel"}, {"WawiId", 0}, {"ShopId", shopId}}, 0);
        }

        public static void SetModScheduled(DatabaseConnector unicorn, long shopId, long wawiId)
        {
            unicorn.ExecuteProcedure("draderel_spSetModScheduled", new Dictionary<string, object>() {{"Type", "Artikel"}, {"WawiId", wawiId}, {"ShopId", shopId}}, 0);
        }

        /// <summary>
        /// Both strings go through unchanged as Mandant and Speicherort, and the method adds no
        /// checks of its own.
        /// </summary>
        public static void ShrinkDatabase(DatabaseConnector unicorn, string mandant, string speicherort)
        {
            unicorn.ExecuteProcedure("draderel_spShrinkDatabase", new Dictionary<string, object>() {{"Mandant", mandant}, {"Speicherort", speicherort}}, 0);
        }

        /// <summary>
        /// recoveryMode is sent as a long under RecoveryMode, with no range check here.
        /// </summary>
        public static void OptimizeDatabase(DatabaseConnector unicorn, long recoveryMode)
        {
            unicorn.ExecuteProcedure("draderel_spOptimizeDatabase", new Dictionary<string, object>() {{"RecoveryMode", recoveryMode}}, 0);
        }

        public static void ClearOldEntries(DatabaseConnector unicorn, long shopId)
        {
            unicorn.ExecuteProcedure("draderel_spClearOldEntries", new Dictionary<string, object>() {{"ShopId", shopId}}, 0);
        }
    }
}
