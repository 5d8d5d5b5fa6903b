/*
 * Sends shipment data from the Wawi to the marketplace, only for connectors that support
 * SyncLogistiker, which is the case the order import task skips. Each shipment is sent in turn and
 * saved in the Wawi once the marketplace accepts it; the task then flushes and finishes the
 * connector.
 */
using System.Threading;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Marketplace.Enums;
using Draderel.Scheduler.Executor;
using Draderel.Wawi.JTL;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Scheduler.Tasks
{
    public class TaskSyncLogistiker : SyncTask
    {
        private const string CurrentTaskName = nameof(TaskSyncLogistiker);

        public TaskSyncLogistiker(UShop shop, ShopSettings shopSettings)
            : base(shop, shopSettings.JtlAccess, null)
        {
            TaskIdentifierName = $"{CurrentTaskName}.shop={shop.Id}";
        }

        protected override int DoWork()
        {
            // Mirrors the check in TaskSyncBestellungGet, so for each connector at most one of the
            // two tasks does work.
            if (!MarketplaceConnector.Supports(Features.SyncLogistiker))
            {
                return 0;
            }

            try
            {
                Log.Method();
                CheckForInterruptFlag();

                var counter = 0;
                foreach (var bestellVersandInfo in JtlConnector.GetLogistikerVersand(Wawi, Unicorn, MarketplaceConnector.SteuerRelevantesLand))
                {
                    ProcessUtilsSettings.CheckAndThrottleCPU();
                    MarketplaceConnector.SettVersendet(bestellVersandInfo,
                    (versandInfo) =>
                    {
                        // Counted only in the success callback, so the return value is the number
                        // of shipments the marketplace accepted.
                        counter++;
                        TVersand.Save(Wawi, versandInfo);
                    },
                    (error) =>
                    {
                        // A rejected shipment is only logged and is not saved, so it is not
                        // recorded as sent.
                        Log.Warning("Could not set {0} Send: {1}", bestellVersandInfo.Bestellung, error);
                    });
                }

                MarketplaceConnector.Flush();
                MarketplaceConnector.Finish();
                return counter;
            }
            catch (ThreadAbortException)
            {
                // ResetAbort keeps the thread alive; the task then reports 0 even if some
                // shipments were already sent.
                Thread.ResetAbort();
                return 0;
            }
        }
    }
}
