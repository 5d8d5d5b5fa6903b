/*
 * Links local articles (Artikel) to Etsy listings and their inventory products, and rebuilds
 * Artikel objects from every listing in the shop. The single-article GetArtikel first looks up the
 * listing by its numeric ShopId. If that fails, it searches a cached listing list by SKU and
 * title. For variation articles it then loads the inventory and binds one VakoArtikel to a
 * product, writing offering and product ids into the VakoArtikel and into a persisted UVariant.
 * The bulk GetArtikel walks the full listing cache and loads inventory, attributes, taxonomy
 * attributes and images for each listing before handing the finished Artikel to a callback. Both
 * listing caches sit behind their own lock and refill once older than ten minutes; taxonomy
 * attributes are cached per id for three days.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Shops;
using Draderel.Marketplace.Etsy.Models;
using EtsyProps = Draderel.Marketplace.Etsy.Models.EtsyProps;

namespace Draderel.Marketplace.Etsy
{
	public partial class EtsyConnector : BatchMarketplaceConnector
	{
		/// <summary>
		/// Static, so one timestamp is shared by every connector instance in the process; its
		/// default DateTime.MinValue makes the first FetchAllListingsFast call load from the API.
		/// </summary>
		private static DateTime _listingsFastCacheTime;

		#region BatchMarketplace

		/// <summary>
		/// Returns the same artikel with ShopId (and, for variation articles, one VakoArtikel's
		/// ids) filled in, or null when no listing or matching product is found.
		/// </summary>
		public override Artikel GetArtikel(Artikel artikel, bool getForCheckIfAddIsNeedet = false)
		{
			if (artikel == null) return null;

			Listing listing = null;
			long listingId;
			// A non-numeric or empty ShopId skips the direct lookup and goes straight to the
			// search below.
			if (long.TryParse(artikel.ShopId, out listingId))
			{
				var tuple = Listing.GetListingFast(this, listingId);
				string error = tuple.Item1;
				if (error != null)
				{
					Log.Warning($"{Shop}.{nameof(GetArtikel)} GetListingFast failed {error}", Shop);
				}
				else
				{
					listing = tuple.Item2;
				}
			}

			if (listing == null)
			{
				string sName = artikel.Name.Left(140);
				string sSku = artikel.ArtikelNummer;

				// Both name and article number are required for the search; if either is missing
				// the method gives up rather than risk a wrong match.
				if (sName.IsNullOrEmpty() || sSku.IsNullOrEmpty())
				{
					return null;
				}

				var allListings = FetchAllListingsFast();
				if (listing == null)
				{
					// Matching goes from strictest to loosest: SKU and title, then SKU alone, then
					// title alone. Contains is a substring test, so sSku "A1" also matches a
					// listing with SKU "A10".
					listing = allListings.Find(x => x.sku.Contains(sSku) && x.title.HasContent() && x.title.Contains(sName));
				}
				if (listing == null)
				{
					listing = allListings.Find(x => x.sku.Contains(sSku));
				}
				if (listing == null)
				{
					listing = allListings.Find(x => x.title.HasContent() && x.title.Contains(sName));
				}
				if (listing == null)
				{
					return null;
				}

				listingId = listing.listing_id;
				// Writing the found id back means the next call for this article takes the direct
				// GetListingFast path.
				artikel.ShopId = listingId.ToString();
			}

			// Non-variation articles need no inventory lookup and are done here.
			if (!artikel.IsVako)
			{
				return artikel;
			}

			// load products/variants
			var invRes = ListingInventory.GetInventory(this, listingId, true);
			string err = invRes.Item1;
			if (err != null)
			{
				Log.Warning($"{Shop}.{nameof(GetArtikel)} GetInventory failed {err}", Shop);
			}
			var inventory = invRes.Item2;
			List<ListingProduct> products = inventory.products;

			// sanity check Eigenschaften
			int artikelEigenschaftenCount = artikel.EigenschaftenNamen.Count(e => !(e is FreitextEigenschaft));
			if (artikelEigenschaftenCount != inventory.price_on_property.Length
			    || artikelEigenschaftenCount != inventory.quantity_on_property.Length)
			{
				Log.Warning($"{Shop}.{nameof(GetArtikel)} Artikel haben verschiedene Anzahl an VakoEigenschaften", Shop);
				return null;
			}

			// assign VakoArtikel
			List<VakoArtikel> vakoArtikels = GetVakoArtikels(artikel);
			// first try to find via SKU (ProductId may be stored in VakoArtikel already.)
			VakoArtikel assignedVako = null;
			// Only products with a non-blank SKU are tried. The loop stops at the first
			// VakoArtikel whose ArtikelNummer equals a product SKU, so one VakoArtikel is mapped
			// per call.
			foreach (var product in products.Where(x => !string.IsNullOrWhiteSpace(x.sku)))
			{
				assignedVako = vakoArtikels.Find(v => v.ArtikelNummer == product.sku);
				if (assignedVako != null)
				{
					MapAndSafe(product, assignedVako);
					break;
				}
			}
			if (assignedVako != null)
			{
				return artikel;
			}
			// not found via SKU; try to match by EigenschaftWert values to find the right VakoArtikel
			foreach (var product in products)
			{
				// Only products with one or two properties are matched by value, and only the
				// first value of each property is compared; products with more properties are
				// passed over.
				int propertyCount = product.property_values.Length;
				if (propertyCount == 1)
				{
					var prop = product.property_values[0];
					string propName = prop.property_name;
					string propVal = prop.values[0];
					assignedVako = vakoArtikels.Find(x => x.Eigenschaften.Any(e => e.Name == propName && e.Wert.Wert == propVal));
					if (assignedVako != null)
					{
						MapAndSafe(product, assignedVako);
						break;
					}
				}
				else if (propertyCount == 2)
				{
					var prop0 = product.property_values[0];
					string propName0 = prop0.property_name;
					string propVal0 = prop0.values[0];

					var prop1 = product.property_values[1];
					string propName1 = prop1.property_name;
					string propVal1 = prop1.values[0];

					assignedVako = vakoArtikels.Find(x =>
						x.Eigenschaften.Any(e => e.Name == propName0 && e.Wert.Wert == propVal0)
						&& x.Eigenschaften.Any(e => e.Name == propName1 && e.Wert.Wert == propVal1));
					if (assignedVako != null)
					{
						MapAndSafe(product, assignedVako);
						break;
					}
				}
			}
			if (assignedVako != null)
			{
				return artikel;
			}

			// cannot find Product for VakoArtikels
			return null;
		}

		/// <summary>
		/// Uses the first offering of the product. The offering id goes into ShopId and Option1 and
		/// the product id into Option2; the UVariant record is saved only when its stored text
		/// differs, so an unchanged mapping causes no database write.
		/// </summary>
		private void MapAndSafe(ListingProduct product, VakoArtikel vakoArtikel)
		{
			if (product == null) throw new ArgumentNullException(nameof(product));
			if (vakoArtikel == null) throw new ArgumentNullException(nameof(vakoArtikel));

			var offeringId = product.offerings[0].offering_id;
			var productId = product.product_id;
			vakoArtikel.ShopId = offeringId.ToString();
			vakoArtikel.Option1 = offeringId;
			vakoArtikel.Option2 = productId;

			bool changed = false;
			var uVariant = UVariant.GetOrCreate(Unicorn, Shop, vakoArtikel, true);
			string option1 = offeringId.ToString();
			string option2 = productId.ToString();
			if (uVariant.Option1 != option1)
			{
				uVariant.Option1 = option1;
				changed = true;
			}
			if (uVariant.Option2 != option2)
			{
				uVariant.Option2 = option2;
				changed = true;
			}
			if (changed)
			{
				Unicorn.Save(uVariant);
			}
		}

		/// <summary>
		/// Looks for the product in this order: offering id parsed from ShopId, then the
		/// Option1/Option2 pair as offering id and product id, then SKU equal to ArtikelNummer,
		/// then SKU equal to WawiId as text.
		/// </summary>
		private static ListingProduct FindProduct(List<ListingProduct> products, Artikel artikel)
		{
			if (products == null) throw new ArgumentNullException(nameof(products));
			if (artikel == null) throw new ArgumentNullException(nameof(artikel));

			long offeringId;
			ListingProduct product = null;
			if (long.TryParse(artikel.ShopId, out offeringId))
			{
				product = products.Find(p => p.offerings[0].offering_id == offeringId);
			}

			if (product == null)
			{
				object option1 = artikel.Option1;
				object option2 = artikel.Option2;
				if (option1 != null && option2 != null)
				{
					string offeringIdText = (string)option1;
					string productIdText = (string)option2;
					long productId;
					if (long.TryParse(offeringIdText, out offeringId) && long.TryParse(productIdText, out productId))
					{
						product = products.Find(p => p.product_id == productId && p.offerings[0].offering_id == offeringId);
					}
				}
			}

			if (product == null)
			{
				product = products.Find(p => p.sku == artikel.ArtikelNummer);
			}

			if (product == null)
			{
				product = products.Find(p => p.sku == artikel.WawiId.ToString());
			}

			return product;
		}

		/// <summary>
		/// Mirrors FindProduct in the other direction: ShopId equal to the offering id text, then
		/// Option1/Option2 equal to offering and product id, then ArtikelNummer equal to the SKU,
		/// and finally a numeric SKU compared with WawiId.
		/// </summary>
		private static VakoArtikel FindVako(List<VakoArtikel> vakoArtikels, ListingProduct product)
		{
			if (vakoArtikels == null) throw new ArgumentNullException(nameof(vakoArtikels));
			if (product == null) throw new ArgumentNullException(nameof(product));

			var productId = product.product_id;
			var offeringId = product.offerings[0].offering_id;
			var sku = product.sku;
			var sOfferingId = offeringId.ToString();

			var result = vakoArtikels.Find(
				             a => a.ShopId == sOfferingId) ??
			             vakoArtikels.Find(
				             a => Equals(a.Option1, offeringId) && Equals(a.Option2, productId)) ??
			             vakoArtikels.Find(
				             a => a.ArtikelNummer == sku);
			if (result != null)
			{
				return result;
			}

			long lSku;
			if (long.TryParse(sku, out lSku))
			{
				result = vakoArtikels.Find(a => a.WawiId == lSku);
			}

			return result;
		}

		/// <summary>
		/// Each listing is processed in its own try block, so one failing listing is logged and
		/// skipped while the rest continue. Under an attached debugger the exception is rethrown
		/// instead.
		/// </summary>
		public override void GetArtikel(Action<Artikel> onArtikel, bool reverse)
		{
			var listings = FetchAllListings();
			foreach (var listing in listings)
			{
				try
				{
					// get listing inventory with all offerings and such... we hope
					long lid = listing.listing_id;
					var invRes = ListingInventory.GetInventory(this, lid, true);
					if (invRes.Item1 != null)
					{
						// Listings whose inventory cannot be loaded are skipped without a log
						// entry and never reach onArtikel.
						continue;
					}

					listing.Inventory = invRes.Item2;
					if (listing.Inventory == null)
					{
						continue;
					}

					// The seller-set taxonomy wins; the suggested one is used only when
					// taxonomy_id is null.
					long multiPortalId = listing.taxonomy_id ?? listing.suggested_taxonomy_id;
					var artikel = new Artikel
						{
							ShopId = lid.ToString(),
							Name = listing.title,
							Beschreibung = listing.description
						};
					if (listing.shop_section_id != null)
					{
						artikel.Kategorien.Add(new Kategorie { ShopId = listing.shop_section_id.ToString() });
					}
					// Taxonomy name and suggested attributes are added only for a positive id. The
					// name is the last element of taxonomy_path.
					if (multiPortalId > 0)
					{
						artikel.MultiPortalId.ValueUser = multiPortalId.ToString();
						if (listing.taxonomy_path != null && listing.taxonomy_path.Length > 0)
						{
							artikel.MultiPortalName.ValueUser = listing.taxonomy_path.Last();
						}
						var taxonomyNodeAttributes = FetchTaxonomyNodeAttributes(multiPortalId);
						if (taxonomyNodeAttributes != null)
						{
							artikel.ArtikelAttribute.AddRange(taxonomyNodeAttributes);
						}
					}

					// Listing attributes are optional. A failed call leaves Attributes unset and
					// the listing is still exported.
					var pvRes = PropertyValue.GetAttributes(this, lid);
					if (pvRes.Item1 == null)
					{
						listing.Attributes = pvRes.Item2;
					}
					if (listing.Attributes != null)
					{
						foreach (var a in listing.Attributes)
						{
							CreateSetAttribut(artikel.ArtikelAttribute, a.property_name, a.values.ToList(), a.values.FirstOrDefault());
						}
					}

					// These fixed attributes always carry their full list of German values. The
					// current value is set only when the listing has one, because
					// CreateSetAttribut ignores empty values.
					CreateSetAttribut(artikel.ArtikelAttribute, "Wann hergestellt", EtsyProps.WhenMade.GetAllPossibleValuesDe(), listing.WhenMade?.De);
					CreateSetAttribut(artikel.ArtikelAttribute, "Wer hat es hergestellt", EtsyProps.WhoMade.GetAllPossibleValuesDe(), listing.WhoMade?.De);
					CreateSetAttribut(artikel.ArtikelAttribute, "Zielgruppe", EtsyProps.Recipient.GetAllPossibleValuesDe(), listing.Recipient?.De);
					CreateSetAttribut(artikel.ArtikelAttribute, "Anlass", EtsyProps.Occasion.GetAllPossibleValuesDe(), listing.Occasion?.De);
					CreateSetAttribut(artikel.ArtikelAttribute, IsSupplyAttrName, new List<string> { "Ja", "Nein" }, listing.is_supply ? "Ja" : "Nein");

					CreateAttribut(artikel.ArtikelAttribute, StyleAttrName);
					CreateAttribut(artikel.ArtikelAttribute, MaterialsAttrName);

					artikel.ArtikelBilder = new List<ArtikelBild>();
					try
					{
						var liTuple = ListingImage.FindAllListingImages(this, lid);
						if (liTuple.Item1 == null)
						{
							foreach (var li in liTuple.Item2)
							{
								ArtikelBild b = ArtikelBild.CreateDummyImage();
								b.WawiId = -li.listing_image_id; // ordner kind of wawiID
								b.ShopId = li.listing_image_id.ToString();
								artikel.ArtikelBilder.Add(b);
							}
						}
					}
					catch (Exception ex)
					{
						if (Debugger.IsAttached) throw;
						Log.Warning(ex, Shop);
					}

					// A single product makes a simple article carrying that product's offering id,
					// product id and SKU. Every other count produces one VakoArtikel per product,
					// with ShopId set to the listing id rather than the offering id that
					// MapAndSafe writes.
					if (listing.Inventory.products.Count == 1) // simple, non vako
					{
						long productId = listing.Inventory.products[0].product_id;
						long offeringId = listing.Inventory.products[0].offerings[0].offering_id;
						artikel.Option1 = offeringId;
						artikel.Option2 = productId;
						artikel.ArtikelNummer = listing.Inventory.products[0].sku;
					}
					else
					{
						foreach (var p in listing.Inventory.products)
						{
							var offering = p.offerings[0];
							// Each VakoArtikel gets one WertEigenschaft per property, using only
							// the first value of each property.
							var vakoArtikel = new VakoArtikel(artikel, true) { ArtikelNummer = p.sku }; // SKU!
							vakoArtikel.ShopId = lid.ToString();
							vakoArtikel.Option1 = offering.offering_id;
							vakoArtikel.Option2 = p.product_id;
							vakoArtikel.Eigenschaften = new List<WertEigenschaft>();
							for (int i = 0; i < p.property_values.Length; i++)
							{
								var pv = p.property_values[i];
								string eName = pv.property_name;
								string eVal = pv.values[0];
								vakoArtikel.Eigenschaften.Add(new WertEigenschaft(eName, eVal));
							}
							artikel.VakoArtikel.Add(vakoArtikel);
						}
					}

					onArtikel(artikel);
				}
				catch (Exception ex)
				{
					if (Debugger.IsAttached) throw;
					Log.Warning(ex, Shop);
				}
			}
		}

		/// <summary>
		/// Reuses an attribute with the same title if one exists. The sorted list of possible
		/// values is set only when the attribute is created, and an empty wert leaves any existing
		/// value untouched.
		/// </summary>
		private static void CreateSetAttribut(ICollection<ArtikelAttribut> attribute, string attributTitel, List<string> moeglicheWerte, string wert)
		{
			var attribut = attribute.FirstOrDefault(x => x.Titel == attributTitel);
			if (attribut == null)
			{
				attribut = new ArtikelAttribut()
				{
					Titel = attributTitel,
					MöglicheWerte = moeglicheWerte.OrderBy(x => x).ToList()
				};
				attribute.Add(attribut);
			}
			if (wert.HasContent())
			{
				attribut.Wert = wert;
			}
		}

		/// <summary>
		/// Ensures an attribute with this title exists but sets no value or value list.
		/// </summary>
		private static void CreateAttribut(ICollection<ArtikelAttribut> attribute, string attributTitel)
		{
			var attribut = attribute.FirstOrDefault(x => x.Titel == attributTitel);
			if (attribut == null)
			{
				attribut = new ArtikelAttribut
				{
					Titel = attributTitel
				};
				attribute.Add(attribut);
			}
		}

		/// <summary>
		/// Entries are stamped with DateTime.Today and stay valid while the stamp is later than
		/// Today minus three days. An entry stored on day D is therefore reused on D, D+1 and D+2
		/// and fetched again on D+3.
		/// </summary>
		private List<ArtikelAttribut> FetchTaxonomyNodeAttributes(long taxonomyId)
		{
			// try cached result, 3 days is a compromise; certainty vs. API load
			if (CacheGetTaxonomyNodeAttributes.ContainsKey(taxonomyId))
			{
				if (CacheGetTaxonomyNodeAttributes[taxonomyId].Item1 > DateTime.Today.AddDays(-3))
				{
					return CacheGetTaxonomyNodeAttributes[taxonomyId].Item2;
				}
			}

			// fetch suggested attributes
			var result = new List<ArtikelAttribut>();

			var properties = TaxonomyNodeProperty.GetTaxonomyNodeProperties(this, taxonomyId, this.Shop);
			// A null result returns an empty list and is not cached, so the next call retries the
			// API.
			if (properties == null) return result;

			// Only properties that support attributes become ArtikelAttribut entries; the first
			// selected value, if any, becomes Wert.
			foreach (var taxonomyNodeProperty in properties.Where(p => p.supports_attributes))
			{
				string dn = taxonomyNodeProperty.display_name;
				string val = taxonomyNodeProperty.selected_values.Select(x => x.name).FirstOrDefault();
				List<string> possibleValues =
					taxonomyNodeProperty.possible_values.Select(x => x.name).DefaultIfEmpty().ToList();
				result.Add(new ArtikelAttribut
				{
					Titel = dn,
					Wert = val,
					MöglicheWerte = possibleValues.Count > 0 ? possibleValues : null
				});
			}

			CacheGetTaxonomyNodeAttributes[taxonomyId] = new Tuple<DateTime, List<ArtikelAttribut>>(DateTime.Today, result);

			return result;
		}

		/// <summary>
		/// Under the lock, a list less than ten minutes old is returned as is. Otherwise the list
		/// is cleared and refilled from the active, draft, expired and inactive queries. A query
		/// whose list is null simply adds nothing. Callers get the shared cache list itself, not a
		/// copy.
		/// </summary>
		private List<Listing> FetchAllListings()
		{
			// fetch all listings
			lock (_listingsCacheLockObject)
			{
				if (_listingsCacheTime > DateTime.Now.AddMinutes(-10))
				{
					return ListingsCache;
				}
				ListingsCache.Clear();

				long shopId = _shopSettings.EtsyShopId;
				int limit = 100;
				var tuple = Listing.FindAllShopListingsActive(this, shopId, limit);
				if (tuple.Item2 != null) ListingsCache.AddRange(tuple.Item2);
				tuple = Listing.FindAllShopListingsDraft(this, shopId, limit);
				if (tuple.Item2 != null) ListingsCache.AddRange(tuple.Item2);
				tuple = Listing.FindAllShopListingsExpired(this, shopId, limit);
				if (tuple.Item2 != null) ListingsCache.AddRange(tuple.Item2);
				tuple = Listing.FindAllShopListingsInactive(this, shopId, limit);
				if (tuple.Item2 != null) ListingsCache.AddRange(tuple.Item2);

				_listingsCacheTime = DateTime.Now;
				return ListingsCache;
			}
		}

		/// <summary>
		/// Same ten-minute refill scheme as FetchAllListings, but with the fast listing queries,
		/// its own list, timestamp and lock; the single-article GetArtikel uses it for name and SKU
		/// searches.
		/// </summary>
		private List<Listing> FetchAllListingsFast()
		{
			// fetch all listings
			lock (_listingsFastCacheLockObject)
			{
				if (_listingsFastCacheTime > DateTime.Now.AddMinutes(-10))
				{
					return ListingsFastCache;
				}
				ListingsFastCache.Clear();

				long shopId = _shopSettings.EtsyShopId;
				int limit = 100;
				var tuple = Listing.FindActiveListingsFast(this, shopId, limit);
				if (tuple.Item2 != null) ListingsFastCache.AddRange(tuple.Item2);
				tuple = Listing.FindDraftListingsFast(this, shopId, limit);
				if (tuple.Item2 != null) ListingsFastCache.AddRange(tuple.Item2);
				tuple = Listing.FindInactiveListingsFast(this, shopId, limit);
				if (tuple.Item2 != null) ListingsFastCache.AddRange(tuple.Item2);
				tuple = Listing.FindExpiredListingsFast(this, shopId, limit);
				if (tuple.Item2 != null) ListingsFastCache.AddRange(tuple.Item2);

				_listingsFastCacheTime = DateTime.Now;
				return ListingsFastCache;
			}
		}

		#endregion
	}
}
