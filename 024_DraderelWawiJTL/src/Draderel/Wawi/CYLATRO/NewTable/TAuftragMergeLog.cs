/*
 * Keeps order ids current after merges, using Verkauf.tAuftragMerge_Log rows that the lookups
 * treat as linking an older order (AuftragAlt) to the newer one it went into (Auftrag).
 * GetSplitBestellungen lists the older orders behind one order, and GetNewWawiOrderId walks
 * forward from an older order to its newest successor. UpdateWawiIdOfMergedOrders applies that
 * walk to unfinished unicorn orders whose Wawi order is gone and saves the new id back to unicorn.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Wawi.CYLATRO.NewTable
{
    /// <inheritdoc />
    [Serializable]
    public sealed class TAuftragMergeLog : WawiTable
    {
        /// <summary>
        /// There is no ID slot, which goes with HasId returning false.
        /// </summary>
        private enum Columns
        {
            Auftrag = 0,
            AuftragAlt = 1,
            Merge = 2,
            Benutzer = 3
        }

        public TAuftragMergeLog() : base(typeof(Columns))
        {
        }

        #region Properties

        public override bool AutoIncrement => true;

        public override bool HasId => false;

        public override string TableName => "Verkauf.tAuftragMerge_Log";

        public int Auftrag
        {
            get => GetValue<int>((int)Columns.Auftrag);
            set => this[(int)Columns.Auftrag] = value;
        }

        public int AuftragAlt
        {
            get => GetValue<int>((int)Columns.AuftragAlt);
            set => this[(int)Columns.AuftragAlt] = value;
        }

        /// <summary>
        /// Cast straight from the indexer, so a null value comes back as null instead of a default
        /// date.
        /// </summary>
        public DateTime? Merge
        {
            get => (DateTime?)this[(int)Columns.Merge];
            set => this[(int)Columns.Merge] = value;
        }

        public int Benutzer
        {
            get => GetValue<int>((int)Columns.Benutzer);
            set => this[(int)Columns.Benutzer] = value;
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.Auftrag, "kAuftrag");
            RegisterColumn((int)Columns.AuftragAlt, "kAuftragAlt");
            RegisterColumn((int)Columns.Merge, "dMerge");
            RegisterColumn((int)Columns.Benutzer, "kBenutzer");
        }

        /// <summary>
        /// Returns the AuftragAlt of each row whose Auftrag equals id, and an empty list when no
        /// rows match. A failure is logged as a warning and the ids collected so far are returned,
        /// so an error can look like no merges.
        /// </summary>
        public static List<int> GetSplitBestellungen(DatabaseConnector wawi, long id)
        {
            List<int> liste = new List<int>();

            try
            {
                List<TAuftragMergeLog> auftraege = wawi.Select<TAuftragMergeLog>()
                    .Where(Columns.Auftrag, id)
                    .Execute();

                foreach (TAuftragMergeLog auftrag in auftraege)
                {
                    liste.Add(auftrag.AuftragAlt);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            return liste;
        }

        ///<summary>
        /// Prüft, ob die angegebene Bestellung z.B. durch einen Merge vom Besteller noch weiterbearbeitet wurde.
        /// Liefert in diesem Fall die ID der Bestellung zurück.
        /// </summary>
        public static int GetNewWawiOrderId(DatabaseConnector wawi, long oldWawiOrderId)
        {
            // The starting id is not put in the visited set; only successors are.
            return GetNewWawiOrderId(wawi, oldWawiOrderId, new HashSet<long>());
        }

        private static int GetNewWawiOrderId(DatabaseConnector wawi, long oldWawiOrderId, HashSet<long> besucht)
        {
            int wawiOrderId = -1;

            try
            {
                // Only the row with the highest Auftrag counts. If order 10 appears in rows for 20
                // and for 35, the walk goes on from 35.
                TAuftragMergeLog mergeLog = wawi
                    .Select<TAuftragMergeLog>()
                    .Where(Columns.AuftragAlt, oldWawiOrderId)
                    .OrderByDesc(Columns.Auftrag)
                    .ExecuteFirst();

                // A successor of 0 or below, or one equal to the order itself, counts as no
                // successor and leaves -1.
                if (mergeLog != null &&
                    mergeLog.Auftrag > 0 &&
                    mergeLog.Auftrag != oldWawiOrderId)
                {
                    wawiOrderId = mergeLog.Auftrag;
                }

                // With rows 10 → 20 and 20 → 10, the walk from 10 adds 20, then 10, then finds 20
                // already visited and stops, so the result is 20.
                if (wawiOrderId > 0 && besucht.Add(wawiOrderId))
                {
                    // Follows chains of merges to the latest order, for example 10 → 20 → 35 gives
                    // 35. An order already visited on this chain is not followed again, so a cycle
                    // ends.
                    int recursiveId = GetNewWawiOrderId(wawi, wawiOrderId, besucht);

                    // A deeper call returns -1 when it finds nothing further or its lookup throws,
                    // and the id found at this level is kept.
                    if (recursiveId > 0)
                    {
                        wawiOrderId = recursiveId;
                    }
                }
            }
            catch
            {
                // ignored
            }

            return wawiOrderId;
        }

        public static int GetNewWawiOrderId(DatabaseConnector wawi, string inetBestellNr)
        {
            return -1;
        }

        ///<summary>
        /// Prüft für eine bestimmt Zeitperiode, ob die Wawi-Ids von unicorn von einem Merge in der Wawi betroffen sind
        /// und führt ggf. eine Aktualisierung durch.
        /// Hiermit wird der Fall abgearbeitet das eine Bestellung reinkommt, von dem Kunden aber vorher über die irgendeine
        /// Exception nicht quittiert wurde.
        /// Dann wird die z.b. vorher abgebuchte Bestellung noch mal reingepulled, aber die Wawi-Order-Id stimmt nicht mehr
        /// </summary>
        public static void UpdateWawiIdOfMergedOrders(DatabaseConnector unicorn)
        {
            // Three calendar months back from today, which is 89 to 92 days depending on month
            // lengths.
            int updateDays = (int)(DateTime.Today - DateTime.Today.AddMonths(-3)).TotalDays;

            try
            {
                List<UBestellung> orders = UBestellung.GetNotFinished(unicorn, updateDays);

                foreach (UBestellung order in orders)
                {
                    try
                    {
                        // Without the shop, its Wawi connection settings cannot be loaded, so the
                        // order is skipped.
                        UShop shop = UShop.GetShop(unicorn, order.ShopId);

                        if (shop == null)
                        {
                            continue;
                        }

                        // One connection per order, built from the shop's JtlAccess settings and
                        // disposed at the end of the using block.
                        using (DatabaseConnector wawi =
                               new DatabaseConnector(ShopSettings.Load(unicorn, shop).JtlAccess))
                        {
                            // Orders whose stored Wawi id still exists are left alone; only
                            // missing ones are traced through the merge log.
                            if (TAuftrag.Exists(wawi, order.WawiOrderId))
                            {
                                continue;
                            }

                            int newWawiOrderId = GetNewWawiOrderId(wawi, order.WawiOrderId);

                            if (newWawiOrderId <= 0)
                            {
                                continue;
                            }

                            order.WawiOrderId = newWawiOrderId;

                            unicorn.Save(order);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure on one order is logged and the loop continues with the next.
                        Log.Warning(ex);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        #endregion
    }
}
