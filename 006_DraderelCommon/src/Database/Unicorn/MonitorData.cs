/*
 * Per-shop monitor figures. The shop's active and sync flags are copied from its settings,
 * alongside counters for monitor entries and for scheduled, uploaded and remaining articles and
 * variants.
 */
using Draderel.Common.Settings;

namespace Draderel.Common.Database.Unicorn
{
	public class MonitorData
	{
		public MonitorData(ShopSettings shopSettings)
		{
			// With null settings the constructor returns at once, so ShopAktiv, SyncBestellungen
			// and SyncArtikel keep their default false while the counters stay settable.
			if (shopSettings == null)
			{
				return;
			}
			ShopAktiv = shopSettings.ShopAktiv;
			SyncBestellungen = shopSettings.SyncBestellungen;
			SyncArtikel = shopSettings.SyncArtikel;
		}

		public long ShopId { get; set; }
		public string Marketplace { get; set; }
		public string ShopName { get; set; }

		public bool ShopAktiv { get; set; }
		public bool SyncBestellungen { get; set; }
		public bool SyncArtikel { get; set; }

		public long CountMonitor { get; set; }
		public long CountWebshopAktivHaken { get; set; }

		public long CountArtikelScheduled { get; set; }
		public long CountArtikelUploaded { get; set; }
		public long CountArtikelRest { get; set; }

		public long CountVariantScheduled { get; set; }
		public long CountVariantUploaded { get; set; }
		public long CountVariantRest { get; set; }
	}
}
