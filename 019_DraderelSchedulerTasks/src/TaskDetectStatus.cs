/*
 * For each shop returned by UShop.GetActiveShops, creates and initialises a marketplace connector
 * and calls CheckStatus only if it supports reading order status from the marketplace. The Unicorn
 * connection is supplied by DatabaseConnector.DoWith.
 */
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Marketplace;
using Draderel.Scheduler.Executor;

namespace Draderel.Scheduler.Tasks
{
    public class TaskDetectStatus : Task
    {
        private const string CurrentTaskName = "TaskDetectStatus";

        protected override int DoWork()
        {
            DatabaseConnector.DoWith(unicorn =>
            {
                foreach (UShop shop in UShop.GetActiveShops(unicorn))
                {
                    MarketplaceConnector marketplace = MarketplaceConnectors.Create(shop);
                    marketplace.OnCreate();
                    if (marketplace.Supports(Common.Enums.Features.GetOrderStatusFromMarketplace))
                    {
                        marketplace.CheckStatus();
                    }
                }
            }, new UnicornLogin()); 
            
            // The return value is always 0, so status checks add nothing to the task's result
            // count.
            return 0;
            
        }

        public override void OnCreate()
        {
            Log.Verbose("TaskDetectStatus.OnCreate()");
        }

        public override void OnDestroy()
        {
            Log.Verbose("TaskDetectStatus.OnDestroy()");
        }

    }
}
