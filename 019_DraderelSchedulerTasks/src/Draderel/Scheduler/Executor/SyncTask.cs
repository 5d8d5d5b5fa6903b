using System;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Marketplace;
using Draderel.Wawi.JTL;

namespace Draderel.Scheduler.Executor
{
    /// <summary>
    /// Base of the jobs that sync one shop between the merchandise system and its marketplace:
    /// holds the connections to the merchandise system (Wawi), the product's database (Unicorn)
    /// and the licence database, and the shop's marketplace and merchandise-system connectors.
    /// The job's record is keyed by shop and job type.
    /// </summary>
    public abstract class SyncTask : Task
    {
        protected readonly DatabaseConnector Wawi;
        protected readonly DatabaseConnector Unicorn;
        protected readonly DatabaseConnector Licence;
        protected readonly ModuloSplit Split;

        protected MarketplaceConnector MarketplaceConnector { get; }

        /// <summary>
        /// Chosen by the merchandise system's version in OnCreate.
        /// </summary>
        protected JtlConnector JtlConnector { get; private set; }

        protected SyncTask(UShop shop, ILogin wawiLogin, ModuloSplit split = null)
        {
            Group = shop;
            Split = split;
            Wawi = new DatabaseConnector(wawiLogin);
            Unicorn = new DatabaseConnector(UnicornLogin);
            Licence = new DatabaseConnector(new LicenceLogin());
            MarketplaceConnector = MarketplaceConnectors.Create(shop);
        }

        public override void OnCreate()
        {
            MarketplaceConnector.OnCreate();
            JtlConnector = JtlConnector.Create(Wawi, MarketplaceConnector.Shop);
        }

        public override void OnDestroy()
        {
            try
            {
                MarketplaceConnector.OnDestroy();
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            Licence.Dispose();
            Wawi.Dispose();
            Unicorn.Dispose();
        }

        public override void Save(DatabaseConnector unicorn, string executor, string status)
        {
            try
            {
                lastExecutor = executor;
                Id = UTask.SetJob(unicorn, MarketplaceConnector.Shop, GetType(), null, 0, executor, status);
            }
            catch (Exception e)
            {
                Log.Warning("Could not save task status {0} to database", status);
                Log.Warning(e);
            }
        }

        public override void Delete(DatabaseConnector unicorn = null)
        {
            var disposeConnection = false;
            try
            {
                if (unicorn == null)
                {
                    unicorn = new DatabaseConnector(UnicornLogin);
                    disposeConnection = true;
                }

                UTask.Delete(unicorn, MarketplaceConnector.Shop, GetType(), null, 0);
            }
            catch (Exception e)
            {
                Log.Warning("Could not delete task from database");
                Log.Warning(e);
            }
            finally
            {
                if (disposeConnection)
                    unicorn.Dispose();
            }
        }
    }
}
