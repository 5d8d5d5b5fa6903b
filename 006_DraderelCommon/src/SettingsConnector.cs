/*
 * Loads and saves application, marketplace, shop, article and category settings through the
 * UEinstellungen table classes, keeping loaded objects in static process-wide caches. Each object
 * carries a hash of its contents taken at load or save. A save recomputes the hash and writes only
 * when it differs, then puts the saved object in the cache. Only RefreshAppSettingsCache empties a
 * cache, and only the application one, so other cached entries are served without a database read
 * until a save here replaces them.
 */
using System.Collections.Concurrent;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Utils;
using System;
using Draderel.Common.Logging;

namespace Draderel.Common
{
	public static class SettingsConnector
	{
		/// <summary>
		/// Serialises loading, saving and clearing of the application settings cache, so a load
		/// cannot interleave with a save.
		/// </summary>
		private static readonly object AppSettingsLocker = new object();
		private static ApplicationSettings _appSettingsCache = null;
		/// <summary>
		/// With the cached object gone, the next LoadSettings call reads from the database again.
		/// </summary>
		public static void RefreshAppSettingsCache()
		{
			lock (AppSettingsLocker)
			{
				_appSettingsCache = null;
			}
		}
		
		/// <summary>
		/// Every caller gets the same cached object until a refresh or save. Edits one caller makes
		/// to it are therefore seen by all others, even before saving.
		/// </summary>
		public static ApplicationSettings LoadSettings(this DatabaseConnector unicorn)
		{
			if(unicorn == null)
				throw new ArgumentNullException("unicorn");
			lock (AppSettingsLocker)
			{
				if (_appSettingsCache != null)
					return _appSettingsCache;
				var settings = new ApplicationSettings();
				settings.SetData(ClassUtils.Clone(UEinstellungen.GetMappings(unicorn, false)));
				_appSettingsCache = settings;
				_appSettingsCache.Hash = HashUtils.CalculateUnicornHash(_appSettingsCache);
				return _appSettingsCache;
			}
		}

		public static void SaveSettings(this DatabaseConnector unicorn, string user, ApplicationSettings settings, bool forceRefresh = false)
		{
			if (unicorn == null)
				throw new ArgumentNullException("unicorn");
			if(settings == null)
				throw new ArgumentNullException("settings");
			DoSaveSettings(unicorn, user ?? string.Empty, settings, forceRefresh, true);
		}

		public static void SaveSettingsWithoutDelete(DatabaseConnector unicorn, string user, ApplicationSettings settings, bool forceRefresh = false)
		{
			if (unicorn == null)
				throw new ArgumentNullException("unicorn");
			if(settings == null)
				throw new ArgumentNullException("settings");
			DoSaveSettings(unicorn, user ?? string.Empty, settings, forceRefresh, false);
		}

		/// <summary>
		/// Compares against the cached object's stored hash, not the passed one's. If the cache
		/// holds H1 and the edited settings hash to H2, they are written, stamped H2 and become the
		/// cache. With an empty cache it always writes.
		/// </summary>
		private static void DoSaveSettings(DatabaseConnector unicorn, string sUser, ApplicationSettings settings, bool bForceRefresh, bool bWithDelete)
		{
			lock (AppSettingsLocker)
			{
				var sHash = HashUtils.CalculateUnicornHash(settings);
				if (_appSettingsCache == null || _appSettingsCache.Hash != sHash)
				{
					settings.Hash = sHash;
					UEinstellungen.SetMappings(unicorn, sUser, settings.GetData(), bWithDelete, bForceRefresh);
					_appSettingsCache = settings;
				}
			}
		}

		/// <summary>
		/// One object per marketplace, filled on the first load.
		/// </summary>
		private static readonly ConcurrentDictionary<Marketplaces, MarketplaceSettings> MarketplaceSettingsCache = new ConcurrentDictionary<Marketplaces, MarketplaceSettings>();

		public static MarketplaceSettings LoadSettings(DatabaseConnector unicorn, Marketplaces marketplace)
		{
			if(unicorn == null)
				throw new ArgumentNullException("unicorn");
			// Concurrent first loads may each run the factory and read the database, but GetOrAdd
			// keeps only one result.
			return MarketplaceSettingsCache.GetOrAdd(marketplace, addKey =>
			{
				var settings = new MarketplaceSettings();
				settings.SetData(UEinstellungenMarketplace.GetMappings(unicorn, marketplace, false));
				settings.Hash = HashUtils.CalculateUnicornHash(settings);
				return settings;
			});
		}

		/// <summary>
		/// Compares against the passed object's own stored hash, so an object unchanged since its
		/// load or last save is skipped whatever the cache holds. No lock is taken.
		/// </summary>
		public static void SaveSettings(DatabaseConnector unicorn, string user, Marketplaces marketplace, MarketplaceSettings settings, bool forceRefresh = false)
		{
			if (unicorn == null)
				throw new ArgumentNullException("unicorn");
			if (settings == null)
				throw new ArgumentNullException("settings");
			var sHash = HashUtils.CalculateUnicornHash(settings);
			if(settings.Hash != sHash)
			{
				settings.Hash = sHash;
				UEinstellungenMarketplace.SetMappings(unicorn, user ?? string.Empty, marketplace, settings.GetData(), forceRefresh);
				MarketplaceSettingsCache[marketplace] = settings;
			}
		}

		/// <summary>
		/// Keyed by shop id.
		/// </summary>
		private static readonly ConcurrentDictionary<long, ShopSettings> ShopSettingsCache = new ConcurrentDictionary<long, ShopSettings>();

		public static ShopSettings LoadSettings(DatabaseConnector unicorn, UShop shop)
		{
			if(unicorn == null)
				throw new ArgumentNullException("unicorn");
			if(shop == null)
				throw new ArgumentNullException("shop");
			var cached = ShopSettingsCache.GetOrAdd(shop.Id, addKey =>
			{
				var settings = new ShopSettings();
				settings.SetData(UEinstellungenShop.GetMappings(unicorn, shop, false));
				settings.Hash = HashUtils.CalculateUnicornHash(settings);
				// The hash is taken before a missing shop name is filled in from the shop itself,
				// so it reflects the stored data only.
				if (settings.ShopName.IsNullOrEmpty())
					settings.ShopName = shop.Name;
				return settings;
			});

			// IsValid is checked on every call. A failing cached object is replaced by a fresh
			// read that is returned but not cached, so later calls read again until a save
			// replaces the entry.
			if (ShopSettings.IsValid(shop, cached))
			{
				return cached;
			}

			Log.Warning("Reload shopsettings, because they were not valid for this shop", shop);
			cached = new ShopSettings();
			cached.SetData(UEinstellungenShop.GetMappings(unicorn, shop, false));
			cached.Hash = HashUtils.CalculateUnicornHash(cached);
			if (cached.ShopName.IsNullOrEmpty())
				cached.ShopName = shop.Name;
			return cached;
		}

		public static void SaveSettings(DatabaseConnector unicorn, string user, UShop shop, ShopSettings settings, bool forceRefresh = false)
		{
			if (unicorn == null)
				throw new ArgumentNullException("unicorn");
			if (shop == null)
				throw new ArgumentNullException("shop");
			if(settings == null)
				throw new ArgumentNullException("settings");
			// Settings that fail IsValid for this shop throw before anything is written.
			if (!ShopSettings.IsValid(shop, settings))
			{
				throw new Exception($"Couldn't save shopsettings, because they are not valid for this {shop}!");
			}
			DoSaveSettings(unicorn, user ?? string.Empty, shop, settings, forceRefresh, true);
		}

		public static void SaveSettingsWithoutDelete(DatabaseConnector unicorn, string user, UShop shop, ShopSettings settings, bool forceRefresh = false)
		{
			if (unicorn == null)
				throw new ArgumentNullException("unicorn");
			if (shop == null)
				throw new ArgumentNullException("shop");
			if (settings == null)
				throw new ArgumentNullException("settings");
			if (!ShopSettings.IsValid(shop, settings))
			{
				throw new Exception($"Couldn't save shopsettings, because they are not valid for this {shop}!");
			}
			DoSaveSettings(unicorn, user ?? string.Empty, shop, settings, forceRefresh, false);
		}

		/// <summary>
		/// Same hash rule as the marketplace save, without a lock. The written object replaces the
		/// cache entry for this shop id.
		/// </summary>
		private static void DoSaveSettings(DatabaseConnector unicorn, string sUser, UShop uShop, ShopSettings settings, bool bForceRefresh, bool bWithDelete)
		{
			var sHash = HashUtils.CalculateUnicornHash(settings);
			if (settings.Hash != sHash)
			{
				settings.Hash = sHash;
				UEinstellungenShop.SetMappings(unicorn, sUser, uShop, settings.GetData(), bWithDelete, bForceRefresh);
				ShopSettingsCache[uShop.Id] = settings;
			}
		}

		/// <summary>
		/// Keyed by text built from the shop id and the article's Wawi id: shop 3 and article 42
		/// give "shop.Id: 3 - artikel.WawiId: 42".
		/// </summary>
		private static readonly ConcurrentDictionary<string, ArtikelSettings> ArtikelSettingsCache = new ConcurrentDictionary<string, ArtikelSettings>();
		
		private static string GetArtikelKey(long shopId, long artikelWawiId)
		{
			return $"shop.Id: {shopId} - artikel.WawiId: {artikelWawiId}";
		}

		public static ArtikelSettings LoadSettings(DatabaseConnector unicorn, UShop shop, Artikel artikel)
		{
			if(unicorn == null)
				throw new ArgumentNullException("unicorn");
			if(shop == null)
				throw new ArgumentNullException("shop");
			if(artikel == null)
				throw new ArgumentNullException("artikel");
			var key = GetArtikelKey(shop.Id, artikel.WawiId);
			return ArtikelSettingsCache.GetOrAdd(key, addKey =>
			{
				var settings = new ArtikelSettings();
				// A VakoArtikel with a parent takes the parent's settings when they hold at least
				// one mapping, loaded through this same method and so cached under the parent's
				// key. Otherwise its own mappings are read.
				if(artikel is VakoArtikel && artikel.Parent != null)
				{
					var parentMappings = LoadSettings(unicorn, shop, artikel.Parent).GetData();
					if(parentMappings.Count > 0)
					{
						settings.SetData(parentMappings);
					}
					else
					{
						settings.SetData(UEinstellungenArtikel.GetMappings(unicorn, shop, artikel));
					}
				}
				else
				{
					settings.SetData(UEinstellungenArtikel.GetMappings(unicorn, shop, artikel));
				}
				settings.Hash = HashUtils.CalculateUnicornHash(settings);
				return settings;
			});
		}

		public static void SaveSettings(DatabaseConnector unicorn, string user, UShop shop, Artikel artikel, ArtikelSettings settings, bool forceRefresh = false)
		{
			if (unicorn == null)
				throw new ArgumentNullException("unicorn");
			if (shop == null)
				throw new ArgumentNullException("shop");
			if(artikel == null)
				throw new ArgumentNullException("artikel");
			if(settings == null)
				throw new ArgumentNullException("settings");
			// Same hash rule as the shop save: write only on a change, then replace the cache
			// entry under the article key.
			var sHash = HashUtils.CalculateUnicornHash(settings);
			if(settings.Hash != sHash)
			{
				settings.Hash = sHash;
				var key = GetArtikelKey(shop.Id, artikel.WawiId);
				UEinstellungenArtikel.SetMappings(unicorn, user ?? string.Empty, shop, artikel, settings.GetData(), forceRefresh);
				ArtikelSettingsCache[key] = settings;
			}
		}

		/// <summary>
		/// Keyed like the article cache, using the category's Wawi id.
		/// </summary>
		private static readonly ConcurrentDictionary<string, KategorieSettings> KategorieSettingsCache = new ConcurrentDictionary<string, KategorieSettings>();
		
		private static string GetKategorieKey(long shopId, long kategorieWawiId)
		{
			return $"shop.Id: {shopId} - kategorie.WawiId: {kategorieWawiId}";
		}

		public static KategorieSettings LoadSettings(DatabaseConnector unicorn, UShop shop, Kategorie kategorie)
		{
			if(unicorn == null)
				throw new ArgumentNullException("unicorn");
			if(shop == null)
				throw new ArgumentNullException("shop");
			if(kategorie == null)
				throw new ArgumentNullException("kategorie");
			var key = GetKategorieKey(shop.Id, kategorie.WawiId);
			return KategorieSettingsCache.GetOrAdd(key, addKey =>
			{
				var settings = new KategorieSettings();
				settings.SetData(UEinstellungenKategorie.GetMappings(unicorn, shop, kategorie));
				settings.Hash = HashUtils.CalculateUnicornHash(settings);
				return settings;
			});
		}

		public static void SaveSettings(DatabaseConnector unicorn, string user, UShop shop, Kategorie kategorie, KategorieSettings settings, bool forceRefresh = false)
		{
			if (unicorn == null)
				throw new ArgumentNullException("unicorn");
			if (shop == null)
				throw new ArgumentNullException("shop");
			if(kategorie == null)
				throw new ArgumentNullException("kategorie");
			if(settings == null)
				throw new ArgumentNullException("settings");
            // Writes only when the recomputed hash differs from the stored one, then replaces the
            // cache entry under the category key.
            var sHash = HashUtils.CalculateUnicornHash(settings);
			if(settings.Hash != sHash)
			{
				settings.Hash = sHash;
				var key = GetKategorieKey(shop.Id, kategorie.WawiId);
                UEinstellungenKategorie.SetMappings(unicorn, user ?? string.Empty, shop, kategorie, settings.GetData(), forceRefresh);
				KategorieSettingsCache[key] = settings;
			}
		}
	}
}
