/*
 * Scans each active, non-Shopify shop and reconciles the articles in the JTL Wawi database with
 * those tracked in the Unicorn database, returning the number of articles found or acted on.
 * DoWork picks one path per shop. When the task is built with useShopInsteadOfTrigger, it runs
 * CheckUntracked and then CheckShops for shops with a positive ShopInsteadOfTrigger. Otherwise it
 * runs Check for shops with SearchNewArtikel enabled. CheckShops and Check both fill the
 * TExistingArtikel table with tracked Wawi ids, query views against it and clear it afterwards.
 * Check handles only ids whose remainder modulo _max equals _id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Marketplace;
using Draderel.Scheduler.Executor;
using Draderel.Wawi.JTL;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;
using Draderel.Wawi.JTL.Views;

namespace Draderel.Scheduler.Tasks
{
    public class TaskDetectUntrackedArtikel : Task
    {
		private const string CurrentTaskName = "TaskDetectUntrackedArtikel";

		/// <summary>
		/// Static, so DoWork runs for only one instance at a time in this process, whatever its id
		/// or mode, and two runs never interleave their Clear and BatchInsert calls on
		/// TExistingArtikel.
		/// </summary>
		private static readonly object WorkerLock = new object();

		/// <summary>
		/// Partition index: Check compares it with the remainder of each Wawi id divided by _max.
		/// It is also the only field used by Equals and GetHashCode.
		/// </summary>
		private readonly int _id;
        private readonly int _max;

        /// <summary>
        /// Selects the DoWork path (CheckUntracked plus CheckShops, or Check) and is passed on to
        /// every UArtikel.CheckAction call.
        /// </summary>
        private readonly bool _useShopInsteadOfTrigger;

        public TaskDetectUntrackedArtikel(int id, int max,bool useShopInsteadOfTrigger)
        {
            _id = id;
            _max = max;
            _useShopInsteadOfTrigger = useShopInsteadOfTrigger;
            try
            {
				// Example: id 1, max 4 and true give
				// "TaskDetectUntrackedArtikel.Id=1.Max=4.useShopInsteadOfTrigger=True".
				TaskIdentifierName = $"{CurrentTaskName}.Id={id}.Max={max}"+ ".useShopInsteadOfTrigger="+ (useShopInsteadOfTrigger ? "True" : "False");
			}
            catch (Exception exception)
            {
                Log.Verbose(exception);
            }
        }

		protected override int DoWork()
		{
			lock (WorkerLock)
			{
				int total = 0;
				// The Unicorn connection stays open for the whole run and is shared by every shop,
				// while each shop opens its own Wawi connection from its JtlAccess setting.
				using (DatabaseConnector unicorn = new DatabaseConnector(UnicornLogin))
				{
					// Shops are visited from highest to lowest Id, and inactive shops are skipped
					// without a log entry.
					foreach (UShop shop in UShop.GetShops(unicorn).OrderByDescending(s => s.Id))
					{
						var shopSettings = ShopSettings.Load(unicorn, shop);
						if (shopSettings.ShopAktiv)
						{
							using (var jtl = new DatabaseConnector(shopSettings.JtlAccess))
							{
								// Shopify shops are skipped in both modes, after their Wawi
								// connection has been opened.
								if (shop.Marketplace == Marketplaces.Shopify)
								{
									continue;
								}

								if ((_useShopInsteadOfTrigger))
								{
									#region use Shop instead of Trigger

									// In this mode ShopInsteadOfTrigger is passed as the Wawi shop
									// id, so a shop with zero or a negative value is skipped.
									if (shopSettings.ShopInsteadOfTrigger <= 0)
									{
										continue;
									}

									int tot = 0;

									Log.Info("TaskDetectUntrackedArtikel #1 for shop {0} ({1}) on {2}", shop.Name, shop.Id, shop.Marketplace);
									// Each step has its own try, so a failure in CheckUntracked
									// still lets CheckShops run, and a step that throws adds
									// nothing to total.
									try
									{
										tot = CheckUntracked(unicorn, jtl, shop.Id, shopSettings.ShopInsteadOfTrigger);
										total += tot;
									}
									catch (Exception exception)
									{
										Log.Error("Could not check {0} for deleted artikel", shop);
										Log.Error(exception);
									}
									Log.Info("#1: Found {0} not existing articles for shop {1} ({2}) on {3}", tot, shop.Name, shop.Id, shop.Marketplace);

									Log.Info("TaskDetectUntrackedArtikel #2 for shop {0} ({1}) on {2}", shop.Name, shop.Id, shop.Marketplace);
									try
									{
										tot = CheckShops(unicorn, jtl, shop, shopSettings);
										total += tot;
									}
									catch (Exception exception)
									{
										Log.Error("Could not check {0} for deleted artikel", shop);
										Log.Error(exception);
									}
									Log.Info("#2: Found {0} still existing articles for shop {1} ({2}) on {3}", tot, shop.Name, shop.Id, shop.Marketplace);
									// Skips the SearchNewArtikel path below, so each shop is
									// handled by one mode only.
									continue;

									#endregion use Shop instead of Trigger
								}

								if (shopSettings.SearchNewArtikel)
								{
									try
									{
										Log.Info("TaskDetectUntrackedArtikel for shop {0} ({1}) on {2}", shop.Name, shop.Id, shop.Marketplace);
										int found = 0;
										// The shop's Unicorn Wawi ids become the contents of
										// TExistingArtikel for Check's view queries.
										found = Check(jtl, unicorn, shop, UArtikel.GetWawiArtIds(unicorn, shop.Id));
										total += found;
										Log.Info("Found {0} untracked articles for shop {1} ({2}) on {3}", found.ToString(), shop.Name, shop.Id, shop.Marketplace);
									}
									catch (Exception exception)
									{
										Log.Error("Could not check {0} for missing artikel", shop);
										Log.Error(exception);
									}
								}
								else
								{
									Log.Info("TaskDetectUntrackedArtikel: SearchNewArtikel is disabled for shop {0} ({1}) on {2}", shop.Name, shop.Id, shop.Marketplace);
								}
							}
						}
					}
				}

				// Sum over all shops of the counts from whichever checks ran.
				return total;
			}
        }

        /// <summary>
        /// Takes the Wawi ids returned by GetUntrackedArtikelIds for the Wawi shop, removes those
        /// held in Unicorn as main or sub ids, and passes the rest to ReSheduleArtikels. Example:
        /// Wawi {1,2,3,4}, main {2} and sub {4} leave {1,3}, and it returns 2.
        /// </summary>
        private int CheckUntracked(DatabaseConnector unicorn, DatabaseConnector wawi, long unicornShopId, long wawiShopId)
        {
            var aridsInWawi = TArtikelShop.GetUntrackedArtikelIds(wawi, wawiShopId);
            var aridsInTrigger = UArtikel.GetWawiArtIds(unicorn, unicornShopId);
            var aridsSubInTrigger = UVariant.GetSubWawiArtIds(unicorn, unicornShopId);
            var untracked =
                aridsInWawi
                    .Except(aridsInTrigger)
                    .Except(aridsSubInTrigger)
                    .Distinct()
                    .ToList();
            // An empty result makes no call and returns 0.
            if (untracked.Count > 0)
            {
                TArtikelShop.ReSheduleArtikels(wawi, wawiShopId, untracked, "TaskDetectUntrackedArtikel.CheckUntracked()");
            }
            return untracked.Count;
        }

        /// <summary>
        /// Loads TExistingArtikel with the shop's Unicorn ids, then for each row of
        /// VExistingShopArtikel for the Wawi shop refreshes LastCheck and requests a Del action.
        /// Returns the row count, including rows skipped below.
        /// </summary>
        private int CheckShops(DatabaseConnector unicorn, DatabaseConnector wawi, UShop shop, ShopSettings shopSettings)
        {

            var marketplaceConnector = MarketplaceConnectors.Create(shop);
            marketplaceConnector.OnCreate();

            // Runs before the loop reads UploadedArticleCount and MaxArticleOnMarketplace for the
            // limit flag.
            marketplaceConnector.CheckUploadedArticleCount();

            // Clearing first drops rows left by an earlier run, so the view sees only this shop's
            // ids.
            TExistingArtikel.Clear(wawi);

            // all artikels in trigger
            var aridsInTrigger = UArtikel.GetWawiArtIds(unicorn, shop.Id);

            TExistingArtikel.BatchInsert(wawi, aridsInTrigger);

            var deletedArticel = wawi
                .Select<VExistingShopArtikel>()
                .Where(VExistingShopArtikel.Columns.Shop, shopSettings.ShopInsteadOfTrigger)
                .Execute();

            Log.Info("Found {0} still existing article for shop {1}", deletedArticel.Count, shop.Id);

            foreach (var va in deletedArticel)
            {
                if (va.Id <= 0) continue;

                var artikel = new Artikel
                {
                    WawiId = va.Id
                };

                // Rows without a matching Unicorn article are skipped, unlike in Check.
                UArtikel aid = UArtikel.GetFromWawiId(unicorn, shop, artikel);
                if (aid == null)
                    continue;

                // LastCheck falls back to DateTime.Now when the Artikel's own LastCheck is null.
                UArtikel.Update(unicorn, shop, artikel, uA => uA.LastCheck = artikel.LastCheck ?? DateTime.Now, "TaskDetectUntrackedArtikel.Check()");

                // UploadedArticleCount does not change in this loop, so every row gets the same
                // limit flag.
                UArtikel.CheckAction(unicorn,
                    shop,
                    artikel,
                    maxArtikelLimitReached: (marketplaceConnector.UploadedArticleCount >= marketplaceConnector.MaxArticleOnMarketplace),
                    action: ActionValue.Del,
                    useShopInsteafOfTrigger: _useShopInsteadOfTrigger,
                    supportsVariantEmulation: false,
                    supportedFeatureses: marketplaceConnector.SupportedFeatures,
                    uArtikel: aid,
                    caller: "TaskDetectUntrackedArtikel.Check (at existing article)");

            }

            // done
            TExistingArtikel.Clear(wawi);
            return deletedArticel.Count;
        }

        /// <summary>
        /// Works in this instance's partition only. Ids from VNotExistingArtikel get an Add action,
        /// and ids from VExistingArtikel get LastCheck refreshed and a Del action unless emulated.
        /// Returns the sum of both row counts, not the number of actions taken.
        /// </summary>
        private int Check(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, IEnumerable<long> artikelIds)
        {
            var marketplaceConnector = MarketplaceConnectors.Create(shop);
            marketplaceConnector.OnCreate();

            marketplaceConnector.CheckUploadedArticleCount();

            TExistingArtikel.Clear(wawi);
            // artikelIds fills the table that both views below read.
            TExistingArtikel.BatchInsert(wawi, artikelIds);

            // The filter adds "ID % _max = _id": with _max 4 and _id 1 only ids 1, 5, 9 and so on
            // come back, so instances 0 to 3 with max 4 together cover every id once.
            var notExistingArtikel = wawi
                .Select<VNotExistingArtikel>()
                .Where(VNotExistingArtikel.Columns.ID, " % " + _max.ToString() + " = ", _id)
                .Execute();

            Log.Info("Found {0} not existing article for shop {1}", notExistingArtikel.Count, shop.Id);
            Log.Info("Found {0} uploaded article for shop {1}", marketplaceConnector.UploadedArticleCount, shop.Id);

            foreach (var vNotExisting in notExistingArtikel)
            {
                // only apply changes, will not process article directly
                if (UArtikel.CheckAction(unicorn,
                        shop,
                        new Artikel { WawiId = vNotExisting.Id },
                        maxArtikelLimitReached: (marketplaceConnector.UploadedArticleCount >= marketplaceConnector.MaxArticleOnMarketplace),
                        action: ActionValue.Add,
                        useShopInsteafOfTrigger: _useShopInsteadOfTrigger,
                        supportsVariantEmulation: false,
                        supportedFeatureses: marketplaceConnector.SupportedFeatures,
                        uArtikel: null,
                        caller: "TaskDetectUntrackedArtikel.Check (at NOT existing article)") == ActionValue.Add)
                {
                    // Counting each accepted Add keeps the limit flag current for later rows. With
                    // max 100 and 98 uploaded, two accepted adds reach 100, and later rows get
                    // maxArtikelLimitReached true.
                    marketplaceConnector.UploadedArticleCount++;
                }

                // Logged for every row once the count reaches the maximum, equality included.
                if (marketplaceConnector.UploadedArticleCount >= marketplaceConnector.MaxArticleOnMarketplace)
                {
                    Log.Warning("Shop {0} has more uploaded article ({1}) than marketplace allows ({2})", shop, marketplaceConnector.UploadedArticleCount, marketplaceConnector.MaxArticleOnMarketplace);
                }
            }

            var deletedArticel = wawi
                 .Select<VExistingArtikel>()
                 .Where(VExistingArtikel.Columns.ID, " % " + _max.ToString() + " = ", _id)
                 .Execute();

            Log.Info("Found {0} still existing article for shop {1}", deletedArticel.Count, shop.Id);
            foreach (var va in deletedArticel)
            {
                var artikel = new Artikel
                {
                    WawiId = va.Id
                };

                // Unlike CheckShops, the lookup here is GetOrCreate, and rows are not skipped for
                // a missing Unicorn article.
                UArtikel aid = UArtikel.GetOrCreate(unicorn, shop, artikel);

                UArtikel.Update(unicorn, shop, artikel, uA => uA.LastCheck = artikel.LastCheck ?? DateTime.Now, "TaskDetectUntrackedArtikel.Check()");

                // Emulated articles get the LastCheck update but no Del action.
                if (!aid.Emulated)
                {
                    UArtikel.CheckAction(unicorn,
                        shop,
                        artikel,
                        maxArtikelLimitReached: (marketplaceConnector.UploadedArticleCount >= marketplaceConnector.MaxArticleOnMarketplace),
                        action: ActionValue.Del,
                        useShopInsteafOfTrigger: _useShopInsteadOfTrigger,
                        supportsVariantEmulation: false,
                        supportedFeatureses: marketplaceConnector.SupportedFeatures,
                        uArtikel: aid,
                        caller: "TaskDetectUntrackedArtikel.Check (at existing article)");
                }
            }

            // Leaves the table empty for the next run.
            TExistingArtikel.Clear(wawi);
            return notExistingArtikel.Count + deletedArticel.Count;
        }

		/// <summary>
		/// Only _id is compared, so two tasks with the same id but a different _max or mode count
		/// as equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			var other = obj as TaskDetectUntrackedArtikel;
			return other != null && other._id == _id;
		}

		public override int GetHashCode()
		{
			// Built from the type name and _id to match Equals, e.g.
			// "TaskDetectUntrackedArtikel:1".
			return (GetType().Name + ":" + _id).GetHashCode();
		}

		public override void OnCreate()
		{
			Log.Verbose("TaskDetectUntrackedArtikel.OnCreate()");
		}

		public override void OnDestroy()
		{
			Log.Verbose("TaskDetectUntrackedArtikel.OnDestroy()");
		}
	}
}
