/*
 * Runs every active article of the shop's Wawi database through an EanPortalCollector and returns
 * how many were processed. The collector is set up after the base task's OnCreate and torn down
 * before the base OnDestroy. Each article callback throttles CPU and checks for an interrupt
 * before applying the collector. Per-article errors are ignored so the run completes.
 */
using System.Threading;
using Draderel.Addon.Katalogdaten.unicornEAN;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Settings;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Scheduler.Executor;
using Draderel.Wawi.JTL;

namespace Draderel.Scheduler.Tasks
{
	public class TaskPortalCollector : SyncTask
	{
		private const string CurrentTaskName = "TaskPortalCollector";

		private readonly EanPortalCollector _collector;

		public TaskPortalCollector(UShop shop, ShopSettings shopSettings)
			: base(shop, shopSettings.JtlAccess)
		{
			TaskIdentifierName = $"{CurrentTaskName}.shop={shop.Id}";

			_collector = new EanPortalCollector(MarketplaceConnector.Shop, shopSettings);
		}

		public override void OnCreate()
		{
			base.OnCreate();
			_collector.OnCreate(Wawi, Unicorn);
		}

		public override void OnDestroy()
		{
			_collector.OnDestroy(Wawi, Unicorn);
			base.OnDestroy();
		}

		protected override int DoWork()
		{
			int count = 0;

			try
			{
				JtlConnector.GetAllActiveArtikel(Wawi, Unicorn, MarketplaceConnector.SupportedLanguages, MarketplaceConnector.SupportedFeatures,
					(artikel) =>
					{
						ProcessUtilsSettings.CheckAndThrottleCPU();

						CheckForInterruptFlag();

						_collector.Apply(Wawi, Unicorn, artikel);
						Log.Verbose("Collected {0}", artikel);
						count++;
					},
					(exception) =>
					{
						// ignore all exceptions so that the collector will complete
					},
					1,
					Land.DE);
				return count;
			}
			catch (ThreadAbortException)
			{
				// Cancels the thread abort, so the method returns the count reached so far instead
				// of letting the abort propagate.
				Thread.ResetAbort();
			}

			return count;
		}
	}
}
