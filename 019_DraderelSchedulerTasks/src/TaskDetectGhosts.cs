/*
 * Scheduler task that compares each eligible shop's marketplace listings with the local sync
 * records and removes listings that have no settled counterpart. DoWork filters shops by their
 * settings and, for each remaining shop, calls CheckShop and then Delete, always in that order.
 * CheckShop creates its own connector, streams every listing through a callback, and records
 * problems in a CheckResult. Delete then creates a second connector and works through that result,
 * deleting on the marketplace and in the database.
 */
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Marketplace;
using Draderel.Scheduler.Executor;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel.Scheduler.Tasks
{
	/// <summary>
	/// Runs once per scheduler invocation; the return value of DoWork is the total number of
	/// marketplace listings examined across all checked shops.
	/// </summary>
	public class TaskDetectGhosts : Task
	{
		/// <summary>
		/// Collects the outcome of one shop check: per-status counters and the affected items,
		/// filled through the SetError overloads and read later by Delete.
		/// </summary>
		public class CheckResult
		{
			private int fakeWawiId;
			public int ArtikelCount { get; set; } = 0;
			public int ArtikelBildCount { get; set; } = 0;
			public int UArtikelBildCount { get; set; } = 0;

			/// <summary>
			/// Keyed by status text, for example "missing" or "Update/Error", counting how many
			/// SetError calls used that status.
			/// </summary>
			public Dictionary<string, int> ArtikelErrorCount { get; private set; }
			public Dictionary<string, int> ArtikelBildErrorCount { get; private set; }
			public Dictionary<string, int> UArtikelBildErrorCount { get; private set; }

			/// <summary>
			/// Maps each flagged article to its last status; a second SetError for the same key
			/// overwrites the status while the counter still grows.
			/// </summary>
			public Dictionary<Artikel, string> ArtikelErrors { get; private set; }
			public Dictionary<Tuple<Artikel, ArtikelBild>, string> ArtikelBildErrors { get; private set; }
			public Dictionary<Tuple<Artikel, UArtikel>, string> UArtikelBildErrors { get; private set; }
		
			public CheckResult()
			{
				ArtikelErrorCount = new Dictionary<string, int>();
				ArtikelBildErrorCount = new Dictionary<string, int>();
				UArtikelBildErrorCount = new Dictionary<string, int>();

				ArtikelErrors = new Dictionary<Artikel, string>();
				ArtikelBildErrors = new Dictionary<Tuple<Artikel, ArtikelBild>, string>();
				UArtikelBildErrors = new Dictionary<Tuple<Artikel, UArtikel>, string>();
			}

			public void SetError(Artikel artikel, string status, UShop shop)
			{
				Log.Info($"TaskDetectGhosts.cs :: {nameof(SetError)}({nameof(Artikel)} {nameof(artikel)}, string {nameof(status)}): Artikel: {artikel}, Status: {status}, Shop: {shop}");
				
				// Get falls back to 0 for a new status, so two "missing" calls leave the count at
				// 2.
				ArtikelErrorCount[status] = ArtikelErrorCount.Get(status, 0) + 1;
				ArtikelErrors[artikel] = status;
			}

			public void SetError(Artikel artikel, ArtikelBild artikelBild, string status, UShop shop)
			{
				Log.Info($"TaskDetectGhosts.cs :: {nameof(SetError)}({nameof(Artikel)} {nameof(artikel)}, {nameof(ArtikelBild)} {nameof(artikelBild)}, string {nameof(status)}): Artikel: {artikel}, {nameof(artikelBild)}: {artikelBild}, Status: {status}, Shop: {shop}");
				
				ArtikelBildErrorCount[status] = ArtikelBildErrorCount.Get(status, 0) + 1;
				// Tuple keys compare by their components, so the same article and image pair
				// replaces the earlier entry instead of adding one.
				ArtikelBildErrors[new Tuple<Artikel, ArtikelBild>(artikel, artikelBild)] = status;
			}

			public void SetError(Artikel artikel, UArtikel uArtikelBild, string status, UShop shop)
			{
				Log.Info($"TaskDetectGhosts.cs :: {nameof(SetError)}({nameof(Artikel)} {nameof(artikel)}, {nameof(UArtikel)} {nameof(uArtikelBild)}, string {nameof(status)}): Artikel: {artikel}, {nameof(uArtikelBild)}: {uArtikelBild}, Status: {status}, Shop: {shop}");
				
				UArtikelBildErrorCount[status] = UArtikelBildErrorCount.Get(status, 0) + 1;
				UArtikelBildErrors[new Tuple<Artikel, UArtikel>(artikel, uArtikelBild)] = status;
			}
		}

		private const string CurrentTaskName = nameof(TaskDetectGhosts);

		protected override int DoWork()
		{
			var count = 0;

			DatabaseConnector.DoWith(unicorn =>
			{
				foreach (var shop in UShop.GetActiveShops(unicorn, false))
				{
					var shopSettings = ShopSettings.Load(unicorn, shop);
					if (!shopSettings.SyncArtikel)
						continue;
					// A shop is skipped here only when DetectGhosts is off and the connector
					// supports neither Artikels nor ArtikelBilder; support for either feature is
					// enough to continue.
					if (!shopSettings.DetectGhosts && !MarketplaceConnectors.Supports(shop, Features.Artikels) && !MarketplaceConnectors.Supports(shop, Features.ArtikelBilder))
						continue;
					if (shopSettings.SkipDetectGhosts)
					{
						Log.Verbose($"Skip detecting ghosts because of shopSetting for {shop}");
						continue;
					}

					// Only once a day
					if (shopSettings.Created >= DateTime.Now.AddDays(-1))
						continue;

					var result = CheckShop(unicorn, shop, shopSettings);
					// Adds listings seen, not errors found; a shop with 250 listings and 3 errors
					// adds 250.
					count += result.ArtikelCount;

					Log.Verbose($"Found {result.ArtikelErrors.Count} Artikels to delete on marketplace");
					// Runs right after the check, so deletions are based on this run's snapshot.
					Delete(unicorn, shop, result);
				}
			}, new UnicornLogin());
			
			return count;
		}

		public override void OnCreate()
		{
			Log.Verbose(nameof(TaskDetectGhosts) + ".OnCreate()");
		}

		public override void OnDestroy()
		{
			Log.Verbose(nameof(TaskDetectGhosts) + ".OnDestroy()");
		}

		public static CheckResult CheckShop(DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings)
		{
			var connector = MarketplaceConnectors.Create(shop);
			// The connector is initialised before GetArtikel streams listings into the callback
			// below.
			connector.OnCreate();

			var result = new CheckResult();
			DatabaseConnector.DoWithWawi(shop, wawi =>
			{
				connector.GetArtikel(artikel =>
				{
					// Captures the marketplace ShopId before the database lookups touch the
					// article, but only if it passes the validity check; otherwise it stays empty
					// and is ignored later.
					string productnummerFake = "";
					if (Artikel.ShopIdSeemsValid(artikel.ShopId))
					{
						productnummerFake = artikel.ShopId;
					}

					result.ArtikelCount++;
					// Progress log every 100 listings, for example at 100, 200 and 300.
					if (result.ArtikelCount % 100 == 0)
						Log.Verbose("Count: " + result.ArtikelCount);

					string status = null;	// null = uploaded
					// examples could be 'missing' or 'Update/Error'
					var wawiArtikels = new List<Artikel>();

					// Match by EAN first. If that record is settled (the sync's Uploaded, or its
					// Marketplaced/Asserted for a listing the marketplace refused), fall back to
					// the ShopId match. Only a ShopId miss after an EAN hit counts as "missing".
					if (artikel.Ean.HasContent() &&
						UArtikel.UpdateFromEan(unicorn, shop, artikel))
					{
						// Marketplaced, Uploaded and Asserted count as settled. Any other status yields
						// "Action/Status" and is reported without an ERP lookup.
						if (artikel.Status != StatusValue.Marketplaced && artikel.Status != StatusValue.Uploaded && artikel.Status != StatusValue.Asserted)
						{
							status = artikel.Action + "/" + artikel.Status;
						}
						else if (UArtikel.UpdateFromShopId(unicorn, shop, artikel))
						{
							if (artikel.Status != StatusValue.Marketplaced && artikel.Status != StatusValue.Uploaded && artikel.Status != StatusValue.Asserted)
							{
								status = artikel.Action + "/" + artikel.Status;
							}
						}
						else
						{
							status = "missing";
						}
					}
					else if (UArtikel.UpdateFromShopId(unicorn, shop, artikel))
					{
						if (artikel.Status != StatusValue.Marketplaced && artikel.Status != StatusValue.Uploaded && artikel.Status != StatusValue.Asserted)
						{
							status = artikel.Action + "/" + artikel.Status;
						}
					}
					else
					{
						status = "missing";
					}

					// Only "missing" listings trigger ERP lookups, by article number, by EAN and
					// by WawiId. Each lookup has its own try/catch, so a failure in one still lets
					// the others run.
					if (status == "missing")	// target is not uploaded in database yet - try to load full objects from wawi
					{
						Log.Info($"TaskDetectGhosts.cs :: CheckShop(): Artikel: {artikel}, Status: {status}");

						if (artikel.ArtikelNummer.HasContent())
						{
							try
							{
								// The loop body adds each ERP record at most once, comparing by
								// WawiId, and stamps it with the marketplace ShopId so Delete can
								// address the listing.
								foreach (var wawiArtikel in TArtikel.GetArtikelByArtNr(wawi, unicorn, shop, artikel.ArtikelNummer, false))
								{
									try
									{
										if (wawiArtikel.WawiId > 0)
										{
											var shops = TArtikelShop.GetShopsByArtikel(wawi, wawiArtikel);
											if (shops.Count > 0)
											{
												// Shop links go onto both the listing and the ERP
												// record; the ShopInsteadOfTrigger checks further
												// down read these lists.
												artikel.Shops.AddRange(shops);
												wawiArtikel.Shops.AddRange(shops);
											}
										}

										if (!wawiArtikels.Any(art => art.WawiId == wawiArtikel.WawiId))
										{
											if (productnummerFake.HasContent())
												wawiArtikel.ShopId = productnummerFake;
											else
												wawiArtikel.ShopId = artikel.ShopId;

											wawiArtikels.Add(wawiArtikel);
										}
									}
									catch (Exception e)
									{
										Log.Warning(e, shop);
									}
								}

							}
							catch (Exception e)
							{
								Log.Warning(e, shop);
							}
						}

						if (artikel.Ean.HasContent())
						{
							try
							{
								foreach (var wawiArtikel in TArtikel.GetArtikelByEan(wawi, unicorn, shop, artikel.Ean, false))
								{
									try
									{
										if (wawiArtikel.WawiId > 0)
										{
											var shops = TArtikelShop.GetShopsByArtikel(wawi, wawiArtikel);
											if (shops.Count > 0)
											{
												artikel.Shops.AddRange(shops);
												wawiArtikel.Shops.AddRange(shops);
											}
										}

										if (!wawiArtikels.Any(art => art.WawiId == wawiArtikel.WawiId))
										{
											if (productnummerFake.HasContent())
												wawiArtikel.ShopId = productnummerFake;
											else
												wawiArtikel.ShopId = artikel.ShopId;

											wawiArtikels.Add(wawiArtikel);
										}
									}
									catch (Exception e)
									{
										Log.Warning(e, shop);
									}
								}

							}
							catch (Exception e)
							{
								Log.Warning(e, shop);
							}
						}

						if (artikel.WawiId > 0)
						{
							try
							{
								// The listing's own shop links are loaded first, then those of
								// every record returned for its WawiId.
								var shops = TArtikelShop.GetShopsByArtikel(wawi, artikel);
								if (shops.Count > 0)
									artikel.Shops.AddRange(shops);

								foreach (var wawiArtikel in TArtikel.GetArtikelByWawiId(wawi, unicorn, shop, artikel.WawiId, false, true))
								{
									try
									{
										if (wawiArtikel.WawiId > 0)
										{
											shops = TArtikelShop.GetShopsByArtikel(wawi, wawiArtikel);
											if (shops != null && shops.Count > 0)
											{
												artikel.Shops.AddRange(shops);
												wawiArtikel.Shops.AddRange(shops);
											}
										}

										if (!wawiArtikels.Any(art => art.WawiId == wawiArtikel.WawiId))
										{
											if (productnummerFake.HasContent())
												wawiArtikel.ShopId = productnummerFake;
											else
												wawiArtikel.ShopId = artikel.ShopId;

											wawiArtikels.Add(wawiArtikel);
										}
									}
									catch (Exception e)
									{
										Log.Warning(e, shop);
									}
								}

							}
							catch (Exception e)
							{
								Log.Warning(e, shop);
							}
						}
					}

					if (status != null)
					{
						Log.Verbose($"{artikel} is not uploaded in database ({status})");

						// Puts back the ShopId captured before the database lookups ran, so the
						// reported article points at the marketplace listing.
						if (productnummerFake.HasContent())
							artikel.ShopId = productnummerFake;

						// Equivalent to "any linked shop equals ShopInsteadOfTrigger": such a
						// listing is left out completely, together with its ERP records. An empty
						// Shops list does not match, so the listing is still reported.
						if (artikel.Shops != null && shopSettings.ShopInsteadOfTrigger > 0 && !artikel.Shops.All(artikelshop => artikelshop.WawiId != shopSettings.ShopInsteadOfTrigger))
							return;

						result.SetError(artikel, status, shop);

						foreach (var wartikel in wawiArtikels)
						{
							// Skips an ERP record only when all its shops equal
							// ShopInsteadOfTrigger. All is true on an empty list, so when the
							// setting is above 0, records with no shop links are skipped as well.
							if (wartikel.Shops != null && shopSettings.ShopInsteadOfTrigger > 0 && wartikel.Shops.All(artikelshop => artikelshop.WawiId == shopSettings.ShopInsteadOfTrigger))
								continue;

							result.SetError(wartikel, status, shop);
						}
					}
				}, false);
			});

			return result;
		}

		public static void Delete(DatabaseConnector unicorn, UShop shop, CheckResult result)
		{
			try
			{
				// Uses a fresh connector, independent of the one in CheckShop, so Delete can also
				// be called on its own with any CheckResult.
				var connector = MarketplaceConnectors.Create(shop);
				connector.OnCreate();

				// ShopIds whose article deletion has reported success through the callback; the
				// image loop reads this list to avoid deleting images of listings that are already
				// gone.
				var deleted = new List<string>();

				foreach (var item in result.ArtikelErrors)
				{
					var artikel = item.Key;
					try
					{
						Log.Info($"Now Delete artikel {artikel}, shop: {shop}");
						// The local sync record is removed only in the success callback, so a
						// failed remote delete leaves it in place for a later run.
						connector.DeleteeArtikel(artikel, (s) =>
						{
							deleted.Add(artikel.ShopId);
							Log.Info($"Deleted {artikel} from shop");
							
							UArtikel.Delete(unicorn, shop, artikel);
						}, e =>
						{
							Log.Warning($"Could not delete {artikel} from shop: {e.ToArray().Implode("; ")}");
						});
					}
					catch (Exception e)
					{
						Log.Verbose($"Could not delete {artikel}: {e.Message}");
					}
				}

				foreach (var item in result.ArtikelBildErrors)
				{
					var artikel = item.Key.Item1;
					var artikelBild = item.Key.Item2;

					if (!deleted.Contains(artikel.ShopId))
					{
						connector.DeleteeArtikelBild(artikel, artikelBild, (s) =>
						{
							Log.Verbose($"Deleted {artikel} from shop");
						}, e =>
						{
							Log.Verbose($"Could not delete {artikel} from shop: {e.ToArray().Implode("; ")}");
						});
					}

					// The database entry is removed whether or not the remote image deletion ran
					// or succeeded. This loop has no per-item catch, so an exception here ends all
					// remaining work through the outer catch.
					UArtikel.DeleteWithShopId(unicorn, shop, artikelBild);
				}

				foreach (var item in result.UArtikelBildErrors)
				{
					var artikel = item.Key.Item1;
					// The converted image is used only in the log message; only the UArtikel row
					// is deleted from the database, with no marketplace call.
					var artikelBild = item.Key.Item2.ToSubArtikel<ArtikelBild>();

					unicorn.Delete(item.Key.Item2).Execute();
					Log.Verbose($"Deleted {artikel} {artikelBild} from database");
				}
			}
			catch (Exception e)
			{
				Log.Warning(e, shop);
			}
		}

	}
}
