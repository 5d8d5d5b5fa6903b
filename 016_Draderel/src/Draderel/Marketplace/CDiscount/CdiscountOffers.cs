/*
 * Builds marketplace offer XML from articles, uploads it, and reads offer state back from the
 * marketplace API. Each Send method first turns every article into an element with
 * CreateXElementOfferFromArtikel or CreateXElementQuickUpdate, and both of these take their price
 * pair from GetPrices. Then, under CdiscountConnector.LockObject, it creates the upload
 * directories and passes the elements to CdiscountUpload for zipping and upload.
 * CreateXmlOffersFile and CreateXmlStockAndPriceFile write the package document that wraps such
 * elements. The package id stored per article by SetOfferPackageId is read back by
 * GetOffersPackageId, and CheckOfferTransmissionStatus turns a package's submission result into an
 * article flag. GetOffers pages through all online offers and resolves their EANs in parallel
 * rounds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Marketplace.Cdiscount;
using Draderel.Marketplace.CDiscountAPI;
using Draderel.Utils;

namespace Draderel.Marketplace.CDiscount
{
	public class CdiscountOffers
	{
		/// <summary>
		/// Chooses the offer layout in CreateXElementOfferFromArtikel. StockAndPrice emits only the
		/// id, EAN, price, stock and an optional struck price. Delete emits fixed values with zero
		/// stock. AddSet emits the full offer with taxes, condition, comment and shipping list.
		/// Purge has no case in that switch, so that mode returns the placeholder element.
		/// </summary>
		public enum OfferCreationModeEnum
		{
			StockAndPrice = 0,
			Delete = 1,
			AddSet = 2,
			Purge = 3,
		}

		/// <summary>
		/// Keys of the dictionary returned by GetPrices; both offer builders read the price pair
		/// through these constants.
		/// </summary>
		private const string PriceString = "price";
		private const string StrikedPriceString = "strikedPrice";

		#region Purge

		public static void PurgeShop(DatabaseConnector unicorn, HeaderMessage header, string licenceKey, UShop shop)
		{
		}

		#endregion

		#region GetOfferPackageId

		/// <summary>
		/// Reads the package id from the article's Option1 value and returns it as a long. It
		/// returns -1 when the article is null, the option is missing, the id is empty or not a
		/// number, or reading throws. For example "12345" yields 12345, while "abc" yields -1 and
		/// logs a warning.
		/// </summary>
		public static long GetOffersPackageId(DatabaseConnector unicorn, UShop shop, Artikel artikel)
		{
			if (artikel == null)
			{
				return -1;
			}

			var offersPackageId = -1L;
			var parseSuccess = false;

			try
			{
				var option = UArtikel.GetOption<CdiscountOption>(new CdiscountOption(), unicorn, shop, artikel, UArtikel.OptionNumber.Option1);

				if (option == null)
				{
					return offersPackageId;
				}


				if (!string.IsNullOrEmpty(option.PackageId))
				{
					parseSuccess = long.TryParse(option.PackageId, out offersPackageId);
				}

				// TryParse leaves 0 in the out value on failure, so it is reset to -1. An empty
				// PackageId also lands here, because parseSuccess was never set.
				if (parseSuccess == false)
				{
					offersPackageId = -1;
					Log.Warning($"Incorrect Cdiscount Offers PackageId format: {option}", shop);
				}
			}
			catch (Exception ex)
			{
				// The exception is logged and not rethrown, so callers get -1 instead of an
				// exception when the option cannot be read.
				Log.Warning(ex, shop);
			}

			return offersPackageId;
		}

		#endregion

		#region AddOffers

		/// <summary>
		/// Creates an Offer-XElement of an article
		/// </summary>
		private static XElement CreateXElementOfferFromArtikel(DatabaseConnector unicorn, UShop shop,
			ShopSettings shopSettings, MarketplaceSettings marketplaceSettings,
			Artikel artikel, OfferCreationModeEnum offerCreationMode)
		{
			// The mapped article supplies the ids, stock, taxes and unit price used below, and it
			// feeds the shipping and discount elements. A non-null discount element makes
			// GetPrices keep Preis as the sent price.
			var cArtikel = CdiscountConnector.AutoMapArtikelToCDiscountArtikel(unicorn, shop, shopSettings, marketplaceSettings, artikel);
			List<XElement> shippingList = CdiscountConnector.GetShippingInformationAsList(cArtikel);
			XElement pricingList = CdiscountConnector.GetDiscountInformationAsXElement(cArtikel);

			// This placeholder is kept only when no switch case assigns an element, as for Purge.
			var offerXElement = new XElement("Dummy");

			var prices = GetPrices(artikel, pricingList != null);
			var price = prices[PriceString];
			var strikedPrice = prices[StrikedPriceString];

			// A zero price becomes 9999.99 only when warehouse stock is also zero; a zero price
			// with stock left is sent as 0.00.
			if (price.Equals(decimal.Zero))
			{
				if (artikel.LagerbestandWawi.Equals(decimal.Zero))
				{
					price = 9999.99m;
				}
			}

			// XElement skips null content, so the StrikedPrice attribute appears only when the
			// struck price exceeds the sent price. Equal values, which GetPrices returns when
			// there is no usable reference price, leave it out.
			XAttribute strikedPriceXElement = null;
			if (strikedPrice > price)
			{
				// F2 formats with the current culture, so a comma decimal separator is turned into
				// a point: 12.5 under such a culture becomes "12,50" and then "12.50".
				strikedPriceXElement = new XAttribute("StrikedPrice", $"{strikedPrice:F2}".Replace(',', '.'));
			}

			switch (offerCreationMode)
			{
				case OfferCreationModeEnum.StockAndPrice:
					// SellerProductId falls back to ArtikelNummer when ShopSku has no content, and
					// a null EAN is sent as an empty attribute. The int cast drops any fraction of
					// the stock.
					offerXElement = new XElement("Offer",
						new XAttribute("SellerProductId", $"{(cArtikel.ShopSku.HasContent() ? cArtikel.ShopSku : cArtikel.ArtikelNummer)}"),
						new XAttribute("ProductEan", $"{cArtikel.Ean ?? ""}"),
						new XAttribute("Price", $"{price:F2}".Replace(',', '.')),
						new XAttribute("Stock", $"{(int)cArtikel.Lagerbestand}".Replace(',', '.')),
						strikedPriceXElement);
					break;
				case OfferCreationModeEnum.Delete:
					// Fixed values replace the article's price and stock here, and the
					// StrikedPrice attribute is always written, whatever GetPrices returned.
					offerXElement = new XElement("Offer",
						new XAttribute("SellerProductId", $"{(cArtikel.ShopSku.HasContent() ? cArtikel.ShopSku : cArtikel.ArtikelNummer)}"),
						new XAttribute("ProductEan", $"{cArtikel.Ean ?? ""}"),
						new XAttribute("Price", $"9999.99"),
						new XAttribute("Stock", $"0"),
						new XAttribute("StrikedPrice", $"10000.00"));
					break;
				case OfferCreationModeEnum.AddSet:
					// Without a unit price, or with a volume of zero or less, the full offer is
					// sent without packaging attributes.
					if (cArtikel.Grundpreis == null || cArtikel.Grundpreis.Volume <= 0)
					{
						offerXElement = new XElement("Offer",
							new XAttribute("SellerProductId", $"{(cArtikel.ShopSku.HasContent() ? cArtikel.ShopSku : cArtikel.ArtikelNummer)}"),
							new XAttribute("ProductEan", $"{cArtikel.Ean ?? ""}"),
							new XAttribute("ProductCondition", (int)cArtikel.Condition.ConvertToCdiscountProductCondition()),
							new XAttribute("Price", $"{price:F2}".Replace(',', '.')),
						    new XAttribute("EcoPart", $"{cArtikel.EcoTax.Satz}".Replace(',', '.')),
							new XAttribute("DeaTax", $"{cArtikel.DeaTax.Satz}".Replace(',', '.')),
							new XAttribute("Vat", $"{cArtikel.MwSt.Satz}".Replace(',', '.')),
							new XAttribute("Stock", $"{(int)cArtikel.Lagerbestand}".Replace(',', '.')),
							strikedPriceXElement,
							new XAttribute("Comment", TextUtils.HasContent(artikel.FindAttribute("Anmerkung", null), true) ? artikel.FindAttribute("Anmerkung", null) : string.Empty),
							new XAttribute("PreparationTime", $"{cArtikel.PreparationTime}"),
							new XElement("Offer.ShippingInformationList", new XElement("ShippingInformationList",
								new XAttribute("Capacity", $"{shippingList.Count}"), shippingList)));
					}
					else
					{
						// Each metric unit is first scaled and relabeled to its base unit, and
						// only then checked for the label, so these checks must keep this order.
						// Milliliter volume is divided by 1000 and relabeled Liter before the
						// Liter check assigns "Liter"; Gramm likewise becomes KiloGramm before
						// "Kilogram" is chosen. These writes change cArtikel.Grundpreis itself.
						var cdiscountUnit = string.Empty;
						if (cArtikel.Grundpreis.Unit == Unit.Milliliter)
						{
							cArtikel.Grundpreis.Unit = Unit.Liter;
							cArtikel.Grundpreis.Volume = cArtikel.Grundpreis.Volume / 1000;
						}

						if (cArtikel.Grundpreis.Unit == Unit.ZentiLiter)
						{
							cArtikel.Grundpreis.Unit = Unit.Liter;
							cArtikel.Grundpreis.Volume = cArtikel.Grundpreis.Volume / 100;
						}

						if (cArtikel.Grundpreis.Unit == Unit.Liter)
						{
							cdiscountUnit = "Liter";
						}

						if (cArtikel.Grundpreis.Unit == Unit.MilliGramm)
						{
							cArtikel.Grundpreis.Unit = Unit.KiloGramm;
							cArtikel.Grundpreis.Volume = cArtikel.Grundpreis.Volume / 1000000;
						}

						if (cArtikel.Grundpreis.Unit == Unit.Gramm)
						{
							cArtikel.Grundpreis.Unit = Unit.KiloGramm;
							cArtikel.Grundpreis.Volume = cArtikel.Grundpreis.Volume / 1000;
						}

						if (cArtikel.Grundpreis.Unit == Unit.KiloGramm)
						{
							cdiscountUnit = "Kilogram";
						}

						if (cArtikel.Grundpreis.Unit == Unit.QuadratMilliMeter)
						{
							cArtikel.Grundpreis.Unit = Unit.QuadratMeter;
							cArtikel.Grundpreis.Volume = cArtikel.Grundpreis.Volume / 1000000;
						}

						if (cArtikel.Grundpreis.Unit == Unit.QuadratZentiMeter)
						{
							cArtikel.Grundpreis.Unit = Unit.QuadratMeter;
							cArtikel.Grundpreis.Volume = cArtikel.Grundpreis.Volume / 10000;
						}

						if (cArtikel.Grundpreis.Unit == Unit.QuadratDeziMeter)
						{
							cArtikel.Grundpreis.Unit = Unit.QuadratMeter;
							cArtikel.Grundpreis.Volume = cArtikel.Grundpreis.Volume / 100;
						}

						if (cArtikel.Grundpreis.Unit == Unit.QuadratMeter)
						{
							cdiscountUnit = "SquareMeter";
						}

						if (cArtikel.Grundpreis.Unit == Unit.KubikMilliMeter)
						{
							cArtikel.Grundpreis.Unit = Unit.KubikMeter;
							cArtikel.Grundpreis.Volume = cArtikel.Grundpreis.Volume / 1000000000;
						}

						if (cArtikel.Grundpreis.Unit == Unit.KubikZentiMeter)
						{
							cArtikel.Grundpreis.Unit = Unit.KubikMeter;
							cArtikel.Grundpreis.Volume = cArtikel.Grundpreis.Volume / 1000000;
						}

						if (cArtikel.Grundpreis.Unit == Unit.KubikDeziMeter)
						{
							cArtikel.Grundpreis.Unit = Unit.KubikMeter;
							cArtikel.Grundpreis.Volume = cArtikel.Grundpreis.Volume / 1000;
						}

						if (cArtikel.Grundpreis.Unit == Unit.KubikMeter)
						{
							cdiscountUnit = "CubicMeter";
						}

						// Only units reduced to liter, kilogram, square meter or cubic meter
						// produce a label. Any other unit leaves the label empty and takes the
						// branch without ProductPackagingUnit and ProductPackagingValue.
						if (cdiscountUnit.HasContent())
						{
							offerXElement = new XElement("Offer",
								new XAttribute("SellerProductId", $"{(cArtikel.ShopSku.HasContent() ? cArtikel.ShopSku : cArtikel.ArtikelNummer)}"),
								new XAttribute("ProductEan", $"{cArtikel.Ean ?? ""}"),
							    new XAttribute("ProductCondition", (int)cArtikel.Condition.ConvertToCdiscountProductCondition()),
								new XAttribute("Price", $"{price:F2}".Replace(',', '.')),
							    new XAttribute("EcoPart", $"{cArtikel.EcoTax.Satz}".Replace(',', '.')),
								new XAttribute("ProductPackagingUnit", $"{cdiscountUnit ?? ""}"),
								new XAttribute("ProductPackagingValue", $"{cArtikel.Grundpreis.Volume}".Replace(',', '.')),
								new XAttribute("DeaTax", $"{cArtikel.DeaTax.Satz}".Replace(',', '.')),
								new XAttribute("Vat", $"{cArtikel.MwSt.Satz}".Replace(',', '.')),
								new XAttribute("Stock", $"{(int)cArtikel.Lagerbestand}".Replace(',', '.')),
								strikedPriceXElement,
								new XAttribute("Comment", TextUtils.HasContent(artikel.FindAttribute("Anmerkung", null), true) ? artikel.FindAttribute("Anmerkung", null) : string.Empty),
								new XAttribute("PreparationTime", $"{cArtikel.PreparationTime}"),
								new XElement("Offer.ShippingInformationList", new XElement("ShippingInformationList",
									new XAttribute("Capacity", $"{shippingList.Count}"), shippingList)));
						}
						else
						{
							offerXElement = new XElement("Offer",
								new XAttribute("SellerProductId", $"{(cArtikel.ShopSku.HasContent() ? cArtikel.ShopSku : cArtikel.ArtikelNummer)}"),
								new XAttribute("ProductEan", $"{cArtikel.Ean ?? ""}"),
							    new XAttribute("ProductCondition", (int)cArtikel.Condition.ConvertToCdiscountProductCondition()),
								new XAttribute("Price", $"{price:F2}".Replace(',', '.')),
							    new XAttribute("EcoPart", $"{cArtikel.EcoTax.Satz}".Replace(',', '.')),
								new XAttribute("DeaTax", $"{cArtikel.DeaTax.Satz}".Replace(',', '.')),
							    new XAttribute("Vat", $"{cArtikel.MwSt.Satz}".Replace(',', '.')),
								new XAttribute("Stock", $"{(int)cArtikel.Lagerbestand}".Replace(',', '.')),
								strikedPriceXElement,
								new XAttribute("Comment", TextUtils.HasContent(artikel.FindAttribute("Anmerkung", null), true) ? artikel.FindAttribute("Anmerkung", null) : string.Empty),
								new XAttribute("PreparationTime", $"{cArtikel.PreparationTime}"),
							    new XElement("Offer.ShippingInformationList", new XElement("ShippingInformationList",
									new XAttribute("Capacity", $"{shippingList.Count}"), shippingList)));
						}
					}
					break;
			}

			// The discount element from the mapped article is attached in every mode, under a list
			// whose Capacity is fixed at 1.
			if (pricingList != null)
			{
				offerXElement.Add(new XElement("Offer.PriceAndDiscountList",
				new XElement("DiscountComponentList", new XAttribute("Capacity", "1"), pricingList)));
			}

			return offerXElement;
		}

		/// <summary>
		/// Creates an offer update request
		/// </summary>
		internal static bool SendOfferUpdateRequest(DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings, MarketplaceSettings marketplaceSettings, HeaderMessage header, string licenceKey, List<ResultTask<Artikel>> updateOffers)
		{
			// Returns false unless the upload directories were created and
			// CreateAndUploadZipPackage reported success.
			var retVal = false;
			var offerList = new List<XElement>();
			var updateArtikelList = new List<Artikel>();

			// Every article is rendered in AddSet mode, so this request carries full offers. The
			// element list and the article list keep the same order and size.
			foreach (var resTask in updateOffers)
			{
				offerList.Add(CreateXElementOfferFromArtikel(unicorn, shop, shopSettings, marketplaceSettings, resTask.Item, OfferCreationModeEnum.AddSet));
				updateArtikelList.Add(resTask.Item);
			}

			// The XML is built before the shared lock is taken, and only directory setup and the
			// zip upload run under it. Senders that share CdiscountConnector.LockObject therefore
			// upload one at a time.
			lock (CdiscountConnector.LockObject)
			{
				if (CdiscountUpload.CreateUploadDirectories(CdiscountUpload.PackageTypeEnum.Offers, shop.Id.ToString(), shop) == true)
				{
					retVal = CdiscountUpload.CreateAndUploadZipPackage(unicorn, header, updateArtikelList, licenceKey, shop, offerList, CdiscountUpload.PackageTypeEnum.Offers);
				}
			}

			return retVal;
		}

		/// <summary>
		/// Creates an offer creation/update request
		/// </summary>
		internal static bool SendNewOfferCreationRequest(DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings, MarketplaceSettings marketplaceSettings, HeaderMessage header, string licenceKey, List<ResultTask<Artikel>> uploadOffers)
		{
			// Builds the same AddSet offers as SendOfferUpdateRequest and runs the same locked
			// directory and upload steps. It returns false when directory creation fails.
			var retVal = false;
			var offerList = new List<XElement>();
			var updateArtikelList = new List<Artikel>();

			foreach (var resTask in uploadOffers)
			{
				offerList.Add(CreateXElementOfferFromArtikel(unicorn, shop, shopSettings, marketplaceSettings, resTask.Item, OfferCreationModeEnum.AddSet));
				updateArtikelList.Add(resTask.Item);
			}

			lock (CdiscountConnector.LockObject)
			{
				// Create temp directories for import package
				if (CdiscountUpload.CreateUploadDirectories(CdiscountUpload.PackageTypeEnum.Offers, shop.Id.ToString(), shop) == true)
				{
					retVal = CdiscountUpload.CreateAndUploadZipPackage(unicorn, header, updateArtikelList, licenceKey, shop, offerList, CdiscountUpload.PackageTypeEnum.Offers);
				}
			}

			return retVal;
		}

		#endregion

		#region StockAndPrice

		internal static bool SendUpdateStockAndPriceRequest(DatabaseConnector unicorn, UShop shop, MarketplaceSettings marketplaceSettings, HeaderMessage header, string licenceKey, List<ResultTask<Artikel>> updateOfferList, CdiscountShopSettings shopSettings)
		{
			// Uses quick-update elements instead of full offers, and the StockAndPrice package
			// type for both the directories and the upload.
			var retVal = false;
			var stockPriceUpdateList = new List<XElement>();
			// This list holds every article passed in, in the same order as the elements, whatever
			// the outcome of the upload.
			var failedUpdateArtikelList = new List<Artikel>();

			foreach (var resTask in updateOfferList)
			{
				stockPriceUpdateList.Add(CreateXElementQuickUpdate(unicorn, shop, shopSettings, marketplaceSettings, resTask.Item));
				failedUpdateArtikelList.Add(resTask.Item);
			}

			lock (CdiscountConnector.LockObject)
			{
				if (CdiscountUpload.CreateUploadDirectories(CdiscountUpload.PackageTypeEnum.StockAndPrice, shop.Id.ToString(), shop) == true)
				{
					retVal = CdiscountUpload.CreateAndUploadZipPackage(unicorn, header, failedUpdateArtikelList, licenceKey, shop, stockPriceUpdateList,
						CdiscountUpload.PackageTypeEnum.StockAndPrice);
				}
			}

			return retVal;
		}

		/// <summary>
		/// Reads openUpdates.dat under the StockAndPrice base temp path and parses each line as one
		/// XElement. A missing file yields an empty list, and a line that is not a complete element
		/// makes XElement.Parse throw.
		/// </summary>
		private static List<XElement> GetAllOpenUpdates(UShop shop)
		{
			var retVal = new List<XElement>();
			var prevPath = CdiscountUpload.GetTempPath(CdiscountUpload.TempPathEnum.Base, CdiscountUpload.PackageTypeEnum.StockAndPrice, shop.Id.ToString());
			var stockPath = Path.Combine(prevPath, "openUpdates", "openUpdates.dat");
			if (File.Exists(stockPath) == false)
			{
				return retVal;
			}

			var result = File.ReadAllLines(stockPath).ToList();

			foreach (var item in result)
			{
				retVal.Add(XElement.Parse(item));
			}

			return retVal;
		}

		/// <summary>
		/// Merges the given elements with those already stored. A stored element whose
		/// SellerProductId matches a new one is dropped, the remaining stored elements are appended
		/// after the new ones, and the file is rewritten. For example, stored A, B plus new B2, C
		/// are written as B2, C, A. The list passed in is extended in place.
		/// </summary>
		private static void SaveOpenUpdates(List<XElement> list, UShop shop)
		{
			var prevPath = CdiscountUpload.GetTempPath(CdiscountUpload.TempPathEnum.Base, CdiscountUpload.PackageTypeEnum.StockAndPrice, shop.Id.ToString());
			var folderPath = Path.Combine(prevPath, "openUpdates");
			if (Directory.Exists(folderPath) == false)
			{
				Directory.CreateDirectory(folderPath);
			}

			// The old list is read before the lock is taken; only deleting and rewriting the file
			// happen under the lock.
			var oldList = GetAllOpenUpdates(shop);

			foreach (var item in list)
			{
				var compareItem = oldList.FirstOrDefault(o => o.Attribute("SellerProductId")?.Value == item.Attribute("SellerProductId")?.Value);
				if (compareItem != null)
				{
					oldList.Remove(compareItem);
				}
			}

			list.AddRange(oldList);

			var stringList = GetStringListFromXelements(list);

			lock (CdiscountConnector.LockObject)
			{
				var path = Path.Combine(folderPath, "openUpdates.dat");
				if (File.Exists(path))
				{
					File.Delete(path);
				}

				// Create followed by dispose leaves an empty file, so AppendAllLines writes the
				// whole merged set from the start, with each element's ToString output as content.
				File.Create(path).Dispose();
				File.AppendAllLines(path, stringList);
			}
		}

		/// <summary>
		/// Converts each element with ToString and keeps the order of the input list.
		/// </summary>
		private static List<string> GetStringListFromXelements(List<XElement> list)
		{
			var retVal = new List<string>();
			foreach (var item in list)
			{
				retVal.Add(item.ToString());
			}

			return retVal;
		}

		/// <summary>
		/// Creates an XElement for a quick update, using the custom xml-schema.
		/// </summary>
		private static XElement CreateXElementQuickUpdate(DatabaseConnector unicorn, UShop shop,
			ShopSettings shopSettings, MarketplaceSettings marketplaceSettings,
			Artikel artikel)
		{
			// Builds the reduced offer for stock and price packages. It uses the same id, EAN,
			// price and stock rules as the StockAndPrice mode of CreateXElementOfferFromArtikel,
			// and adds the discount list when the mapped article has one.
			var cArtikel = CdiscountConnector.AutoMapArtikelToCDiscountArtikel(unicorn, shop, shopSettings, marketplaceSettings, artikel);
			XElement pricingList = CdiscountConnector.GetDiscountInformationAsXElement(cArtikel);

			var prices = GetPrices(artikel, pricingList != null);
			var price = prices[PriceString];
			var strikedPrice = prices[StrikedPriceString];

			// Uses the same zero-price rule as full offers: only a zero price with zero warehouse
			// stock becomes 9999.99.
			if (price.Equals(decimal.Zero))
			{
				if (artikel.LagerbestandWawi.Equals(decimal.Zero))
				{
					price = 9999.99m;
				}
			}

			XAttribute strikedPriceXElement = null;
			if (strikedPrice > price)
			{
				strikedPriceXElement = new XAttribute("StrikedPrice", $"{strikedPrice:F2}".Replace(',', '.'));
			}

			var offerXElement = new XElement("Offer",
				new XAttribute("SellerProductId", $"{(cArtikel.ShopSku.HasContent() ? cArtikel.ShopSku : cArtikel.ArtikelNummer)}"),
				new XAttribute("ProductEan", $"{cArtikel.Ean ?? ""}"),
				new XAttribute("Price", $"{price:F2}".Replace(',', '.')),
				new XAttribute("Stock", $"{(int)cArtikel.Lagerbestand}".Replace(',', '.')),
				strikedPriceXElement);

			if (pricingList != null)
			{
				offerXElement.Add(new XElement("Offer.PriceAndDiscountList",
					new XElement("DiscountComponentList", new XAttribute("Capacity", "1"), pricingList)));
			}

			return offerXElement;
		}

		/// <summary>
		/// Both keys are always present and start at Preis. Only the branches that pick
		/// PreisReduziert or PreisUvp change them.
		/// </summary>
		private static Dictionary<string, decimal> GetPrices(Artikel art, bool discountListed)
		{
			var prices = new Dictionary<string, decimal>
			{
				{PriceString, art.Preis},
				{StrikedPriceString, art.Preis}
			};

			// PreisReduziert is sent as the price, with Preis struck through, when it is below
			// Preis by more than 0.01 and no discount component takes the reduction off Preis.
			// Otherwise PreisUvp is struck through if it exceeds Preis by more than 0.01.
			// With no usable reference price, both values equal Preis. For example, Preis 20,
			// PreisUvp 25 gives price 20 and strikedPrice 25.
			if (art.PreisReduziert > decimal.Zero)
			{
				// The 0.01 margin ignores near-equal prices: Preis 10 with PreisReduziert 9.995 is
				// not treated as reduced and falls to the PreisUvp check. With discountListed
				// true, the sent price stays at Preis and equals the struck price, so callers emit
				// no StrikedPrice attribute and the reduction is left to the discount element.
				if (art.PreisReduziert + 0.01m < art.Preis)
				{
					prices[PriceString] = discountListed ? art.Preis : art.PreisReduziert;
					prices[StrikedPriceString] = art.Preis;
				}
				else if (art.PreisUvp > decimal.Zero)
				{
					// When PreisReduziert is set but not lower, and PreisUvp does not exceed Preis
					// plus 0.01, neither key changes and both keep Preis from initialization.
					if (art.PreisUvp > art.Preis + 0.01m)
					{
						prices[StrikedPriceString] = art.PreisUvp;
						prices[PriceString] = art.Preis;
					}
				}
				else
				{
					prices[PriceString] = art.Preis;
					prices[StrikedPriceString] = art.Preis;
				}
			}
			else
			{
				if (art.PreisUvp > decimal.Zero)
				{
					if (art.PreisUvp > art.Preis + 0.01m)
					{
						prices[StrikedPriceString] = art.PreisUvp;
						prices[PriceString] = art.Preis;
					}
					else
					{
						prices[StrikedPriceString] = art.Preis;
						prices[PriceString] = art.Preis;
					}
				}
				else
				{
					prices[StrikedPriceString] = art.Preis;
					prices[PriceString] = art.Preis;
				}
			}

			Log.Verbose($"StrikedPrice set to {prices[StrikedPriceString]}");
			Log.Verbose($"Price set to {prices[PriceString]}");
			return prices;
		}

		#endregion

		/// <summary>
		/// Writes the offer elements into a Full package document at tempPath. An empty path only
		/// logs a warning and writes nothing.
		/// </summary>
		public static void CreateXmlOffersFile(List<XElement> offersList, string tempPath, UShop shop)
		{
			if (string.IsNullOrEmpty(tempPath))
			{
				Log.Warning("Ciscount Error: File path null or empty.", shop);
				return;
			}

			// The root is placed in this namespace and the x prefix is declared for the second
			// one. Child elements created without a namespace are moved into the root namespace
			// below.
			XNamespace offerIntegrationNamespace = XNamespace.Get("clr-namespace:Cdiscount.Service.OfferIntegration.Pivot;assembly=Cdiscount.Service.OfferIntegration");
			XNamespace xamlNamespace = XNamespace.Get("http://schemas.microsoft.com/winfx/2006/xaml");

			var xmlOffers = new XDocument(
				new XElement(offerIntegrationNamespace + "OfferPackage",
					new XAttribute("Name", "OfferPackage"),
					new XAttribute("PackageType", "Full"),
					new XAttribute("PurgeAndReplace", "false"),
					new XAttribute(XNamespace.Xmlns + "x", xamlNamespace),
					new XElement("OfferPackage.Offers", new XElement("OfferCollection", new XAttribute("Capacity", $"{offersList.Count}"), offersList))));

			try
			{
				if (xmlOffers.Root != null)
				{
					// Descendants come in document order, so each element is renamed after its
					// parent already was, and the root namespace spreads down the whole tree:
					// first OfferPackage.Offers, then OfferCollection, then each Offer and its
					// children. Explicit xmlns attributes are removed first so they do not clash
					// with the new names.
					var descendants = xmlOffers.Root.Descendants().Where(n => n.Name.NamespaceName == string.Empty);

					foreach (var element in descendants)
					{
						element.Attributes("xmlns").Remove();
						if (element.Parent != null)
						{
							element.Name = element.Parent.Name.Namespace + element.Name.LocalName;
						}
					}
				}

				// OmitDuplicateNamespaces keeps the namespace declaration on the root only. A
				// failure while saving is logged and not rethrown, so callers get no result.
				xmlOffers.Save(tempPath, SaveOptions.OmitDuplicateNamespaces);
			}
			catch (Exception ex)
			{
				Log.Warning(ex, shop);
			}
		}

		/// <summary>
		/// Uses the same document layout and namespace handling as CreateXmlOffersFile, but the
		/// package is named OffersCreation with PackageType StockAndPrice. Any failure while saving
		/// is logged and not rethrown.
		/// </summary>
		public static void CreateXmlStockAndPriceFile(List<XElement> stockPriceList, string tempPath, UShop shop)
		{
			XNamespace offerIntegrationNamespace = XNamespace.Get("clr-namespace:Cdiscount.Service.OfferIntegration.Pivot;assembly=Cdiscount.Service.OfferIntegration");
			XNamespace xamlNamespace = XNamespace.Get("http://schemas.microsoft.com/winfx/2006/xaml");

			var xmlStockAndPrice = new XDocument(
				new XElement(offerIntegrationNamespace + "OfferPackage",
					new XAttribute("Name", "OffersCreation"),
					new XAttribute("PackageType", "StockAndPrice"),
					new XAttribute("PurgeAndReplace", "false"),
					new XAttribute(XNamespace.Xmlns + "x", xamlNamespace),
					new XElement("OfferPackage.Offers", new XElement("OfferCollection", new XAttribute("Capacity", $"{stockPriceList.Count}"), stockPriceList))));

			try
			{
				if (xmlStockAndPrice.Root != null)
				{
					var descendants = xmlStockAndPrice.Root.Descendants().Where(n => n.Name.NamespaceName == string.Empty);

					foreach (var element in descendants)
					{
						element.Attributes("xmlns").Remove();
						if (element.Parent != null)
						{
							element.Name = element.Parent.Name.Namespace + element.Name.LocalName;
						}
					}
				}

				xmlStockAndPrice.Save(tempPath, SaveOptions.OmitDuplicateNamespaces);
			}
			catch (Exception ex)
			{
				Log.Warning(ex, shop);
			}
		}

		/// <summary>
		/// Looks up a single seller product id, either ShopSku or else ArtikelNummer. It returns
		/// true only when the call succeeded and at least one offer came back. productId takes the
		/// first offer's ProductId whenever the list is non-empty, even if OperationSuccess is
		/// false.
		/// </summary>
		internal static bool OfferExists(HeaderMessage header, Artikel artikel, out string productId)
		{
			productId = string.Empty;
			var client = new MarketplaceAPIServiceClient();
			var offerFilter = new OfferFilter
			{
				SellerProductIdList = new[] { artikel.ShopSku.HasContent() ? artikel.ShopSku : artikel.ArtikelNummer }
			};
			var mode = client.GetOfferList(header, offerFilter);
			if (mode.OfferList.Length != 0)
			{
				productId = mode.OfferList[0].ProductId;
			}

			return mode.OperationSuccess && mode.OfferList.Length != 0;
		}

		/// <summary>
		/// Collects all online offers page by page, then resolves their EANs to product details.
		/// Any exception, including one from a failed task, is logged, and the list built so far is
		/// returned.
		/// </summary>
		internal static List<Artikel> GetOffers(HeaderMessage header, UShop shop)
		{
			List<Artikel> result = new List<Artikel>();
			try
			{
				MarketplaceAPIServiceClient client = new MarketplaceAPIServiceClient();
				OfferFilterPaginated offerFilter = new OfferFilterPaginated();
				OfferListPaginatedMessage offerListMessage = client.GetOfferListPaginated(header, offerFilter);
				Log.Verbose(string.Format("Cdiscount: Received first package of online offers. ({0} offers found)", offerListMessage.OfferList.Length));
				if (offerListMessage.OfferList.Length == 0)
				{
					return result;
				}
				// EANs and offers are gathered in parallel lists across all pages. Page 1 comes
				// from a filter with default values, and pages 2 to NumberOfPages are requested by
				// number.
				List<string> eanList = offerListMessage.OfferList.Select((Offer offer) => offer.ProductEan).ToList();
				List<Offer> fullOfferList = offerListMessage.OfferList.ToList();
				if (offerListMessage.NumberOfPages > 1)
				{
					for (int i = 2; i <= offerListMessage.NumberOfPages; i++)
					{
						offerListMessage = client.GetOfferListPaginated(header, new OfferFilterPaginated
						{
							PageNumber = i
						});
						Log.Verbose(string.Format("Cdiscount: Received package {0} of online offers. ({1} offers found)", i, offerListMessage.OfferList.Length));
						if (offerListMessage.OfferList.Length != 0)
						{
							fullOfferList.AddRange(offerListMessage.OfferList);
							eanList.AddRange(offerListMessage.OfferList.Select((Offer offer) => offer.ProductEan).ToList());
						}
					}
				}
				Log.Verbose(string.Format("Cdiscount: Finished search for online offers. ({0} offers found)", fullOfferList.Count));
				if (offerListMessage.OfferList.Length == 0)
				{
					return result;
				}
				List<List<string>> eanSplitList = new List<List<string>>();
				// EANs are sent in chunks of at most 100; for example, 250 EANs become chunks of
				// 100, 100 and 50.
				if (eanList.Count > 100)
				{
					eanSplitList = SplitList(eanList, 100);
				}
				else
				{
					eanSplitList.Add(eanList);
				}
				// Chunks are processed in rounds of up to four tasks. With 10 chunks, batchesCount
				// is 10 / 4 + 1 = 3 and remaining is 2, which gives rounds of 4, 4 and 2. With 8
				// chunks the third round gets remaining 0 and starts nothing, and WaitAll on an
				// empty array returns at once.
				int batchsize = 4;
				int batchesCount = eanSplitList.Count / batchsize + 1;
				int remaining = eanSplitList.Count % batchsize;
				for (int b = 0; b < batchesCount; b++)
				{
					List<Task> tasks = new List<Task>();
					int taskCount = (b + 1 == batchesCount) ? remaining : batchsize;
					for (int i2 = 0; i2 < taskCount; i2++)
					{
						// Copies of the loop variables are captured, so each task reads the chunk
						// index of its own iteration rather than the final value of b or i2.
						int batchIndex = b;
						int taskIndex = i2;
						tasks.Add(new Task(delegate
						{
							var productInformation = GetProductInformation(header, fullOfferList, eanSplitList[batchIndex * batchsize + taskIndex]);
							// Tasks in a round run concurrently, so locking the shared result list
							// keeps their additions from running at the same time.
							lock (result)
							{
								result.AddRange(productInformation);
							}
							Log.Verbose("Cdiscount: Finishing Task...");
						}));
					}
					for (int j = 0; j < tasks.Count; j++)
					{
						Log.Verbose(string.Format("Cdiscount: Started Task {0}, searching for Product information on cdiscount.", j));
						tasks[j].Start();
					}
					// A round must finish before the next one starts, which limits concurrent
					// lookups to four.
					Task.WaitAll(tasks.ToArray());
					Log.Verbose(string.Format("Cdiscount: Finished searching for Product information on cdiscount. {0} Marketplace products found.", result.Count));
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex, shop);
			}
			return result;
		}

		/// <summary>
		/// Looks up one chunk of EANs and builds a light Artikel for each product returned. ShopId
		/// and ShopSku are filled from the first fetched offer with the same EAN.
		/// </summary>
		private static List<Artikel> GetProductInformation(HeaderMessage header, List<Offer> offers, List<string> list)
		{
			MarketplaceAPIServiceClient client = new MarketplaceAPIServiceClient();
			List<Artikel> productList = new List<Artikel>();
			IdentifierRequest identifierRequest = new IdentifierRequest
			{
				IdentifierType = IdentifierTypeEnum.EAN,
				ValueList = list.ToArray()
			};
			ProductByIdentifier[] productByIdentifier = client.GetProductListByIdentifier(header, identifierRequest).ProductListByIdentifier;
			for (int i = 0; i < productByIdentifier.Length; i++)
			{
				ProductByIdentifier product = productByIdentifier[i];
				Artikel artToAdd = new Artikel
				{
					Name = product.Name,
					Ean = product.Ean,
					ShopId = offers.FirstOrDefault((Offer o) => o.ProductEan.Equals(product.Ean))?.ProductId,
					Hersteller = new Hersteller(product.BrandName),
					ShopSku = offers.FirstOrDefault((Offer o) => o.ProductEan.Equals(product.Ean))?.SellerProductId
				};
				// When no offer matches by EAN, a Standard product falls back to the seller id of
				// the offer whose ProductId equals the product's FatherProductId. Other product
				// types keep no ShopSku.
				if (string.IsNullOrEmpty(artToAdd.ShopSku))
				{
					ProductTypeEnum? productType = product.ProductType;
					if (productType.HasValue)
					{
						switch (productType.GetValueOrDefault())
						{
						case ProductTypeEnum.Standard:
							artToAdd.ShopSku = offers.FirstOrDefault((Offer o) => o.ProductId.Equals(product.FatherProductId))?.SellerProductId;
							break;
						}
					}
				}
				productList.Add(artToAdd);
			}
			return productList;
		}

		/// <summary>
		/// Cuts the list into consecutive ranges of nSize, with the last range holding the rest;
		/// 250 items with size 100 give 100, 100 and 50.
		/// </summary>
		private static List<List<string>> SplitList(List<string> fullList, int nSize = 10)
		{
			var tmpList = new List<List<string>>();

			for (var i = 0; i < fullList.Count; i += nSize)
			{
				tmpList.Add(fullList.GetRange(i, Math.Min(nSize, fullList.Count - i)));
			}
			return tmpList;
		}

		#region Set Offer Package ID

		/// <summary>
		/// Stores a fresh option holding only newOfferState.PackageId as Option1 of each article,
		/// which is the value GetOffersPackageId reads back. A failure for one article is logged,
		/// and the loop moves on to the next.
		/// </summary>
		public static void SetOfferPackageId(DatabaseConnector unicorn, UShop shop, List<Artikel> artikelList, CdiscountOption newOfferState)
		{
			foreach (var artikel in artikelList)
			{
				try
				{
					UArtikel.SetOption(unicorn, shop, artikel, UArtikel.OptionNumber.Option1, new CdiscountOption
					{
						PackageId = newOfferState.PackageId
					});
				}
				catch (Exception ex)
				{
					Log.Warning(ex, shop);
				}
			}
		}

		#endregion

		#region Get Upload Results

		/// <summary>
		/// Check Offer Transmission Result from pipeline collection.
		/// </summary>
		public static CdiscountOfferStatus CheckOfferTransmissionStatus(DatabaseConnector unicorn, UShop shop, HeaderMessage header, long packageId, CdiscountArtikel cdiscountArtikel, ResultTask<Artikel> resultTask, out ItemError statusError)
		{
			// The status starts as InActive, which is what callers receive while the package is
			// pending or if an exception stops the check.
			var offerStatus = new CdiscountOfferStatus(null) { Flag = ArtikelFlag.InActive };
			statusError = null;
			try
			{
				var client = new MarketplaceAPIServiceClient();
				var filter = new PackageFilter { PackageID = packageId };
				var importErrorMessage = client.GetOfferPackageSubmissionResult(header, filter);

				if (importErrorMessage == null)
				{
					Log.Warning($"client.GetOfferPackageSubmissionResult returned null for WawiId '{cdiscountArtikel.WawiId}' in package '{packageId}'", shop);
				}

				// Null is tested first, so the later member accesses never run on a null result. A
				// quota error, an error count without a message, or a message containing "not
				// enough quota" all count as quota exhaustion.
				if (importErrorMessage == null || importErrorMessage.ErrorList?.FirstOrDefault(error => error.ErrorType.Equals(ErrorTypeEnum.Quota)) != null ||
				    (importErrorMessage.ErrorMessage == null && importErrorMessage.NumberOfErrors > 0) ||
				    (importErrorMessage.ErrorMessage != null && importErrorMessage.ErrorMessage.ToLower().Contains("not enough quota")))
				{
					try
					{
						CdiscountConnector.QuoteReached = true;

						var shopSets = ShopSettings.Load(unicorn, shop);

						// The suppression time is moved to one hour ahead only once the stored
						// time plus 15 minutes has passed. With a stored 10:00, a check at 10:10
						// leaves it unchanged, while a check at 10:20 sets it to 11:20.
						if (DateTime.Now >= shopSets.ShopSuppressUntil.AddMinutes(15)) //only update each 15 minutes
						{
							shopSets.ShopSuppressUntil = DateTime.Now.AddHours(1);
							SettingsConnector.SaveSettings(unicorn, "Cdiscount", shop, shopSets);
						}
					}
					catch (Exception ex)
					{
						Log.Warning(ex, shop);
					}

					// The quota path returns Error without setting statusError.
					offerStatus.Flag = ArtikelFlag.Error;

					return offerStatus;
				}

				if (importErrorMessage.PackageIntegrationStatus.HasContent())
				{
					// These pending states are compared in lower case and return the starting
					// InActive status with no error.
					if (importErrorMessage.PackageIntegrationStatus.ToLower().Equals("submitting")
						|| importErrorMessage.PackageIntegrationStatus.ToLower().Equals("submitted")
						|| importErrorMessage.PackageIntegrationStatus.ToLower().Equals("integrationpending")) return offerStatus;
				}

				if (importErrorMessage.OfferLogList != null &&
					importErrorMessage.OfferLogList.Length > 0)
				{
					foreach (var offerReportLog in importErrorMessage.OfferLogList)
					{
						try
						{
							// The article is matched by comparing the log's Sku with ShopId. An
							// exception on a single entry is logged, and the search continues.
							if (offerReportLog.Sku.Equals(cdiscountArtikel.ShopId))
							{
								offerStatus = new CdiscountOfferStatus(offerReportLog);
								break;
							}
						}
						catch (Exception ex)
						{
							Log.Warning(ex, shop);
						}
					}
				}

				if (importErrorMessage.PackageIntegrationStatus.HasContent())
				{
					// Once the package is integrated, the article is Active unless its log entry
					// has the status rejected, which gives Missing.
					if (importErrorMessage.PackageIntegrationStatus.ToLower().Equals("integrated"))
					{
						if (offerStatus.Status?.ToLower().Equals("rejected") == true)
						{
							offerStatus.Flag = ArtikelFlag.Missing;
							return offerStatus;
						}

						offerStatus.Flag = ArtikelFlag.Active;
						return offerStatus;
					}
				}

				// Any status other than a pending one or integrated, including an empty one,
				// reaches this point. It is reported as an error, with the offer's own error
				// messages appended.
				var errorMsg = new StringBuilder();
				errorMsg.AppendLine($"Ciscount Offer Package Submission Error for WawiId '{cdiscountArtikel.WawiId}' in package '{packageId}':");
				errorMsg.AppendLine(ItemError.Sonstiges.OfferNotFound.Message);

				var isNullOrEmptyStatus = false;

				if (importErrorMessage.PackageIntegrationStatus.IsNullOrEmpty())
				{
					errorMsg.AppendLine("Package Integration Status was null or empty");
					isNullOrEmptyStatus = true;
				}
				else
				{
					errorMsg.AppendLine($"Package Integration Status: {importErrorMessage.PackageIntegrationStatus.ToLower()}");
				}

				if (offerStatus.ErrorList != null && offerStatus.ErrorList.Count > 0)
				{
					errorMsg.AppendLine($"Errors:");
					foreach (var error in offerStatus.ErrorList)
					{
						if (error.ErrorMessage.HasContent())
						{
							errorMsg.AppendLine(error.ErrorMessage);
						}
					}
				}

				// Trailing line breaks from AppendLine are trimmed before the text is logged and
				// returned through statusError.
				var errorMessage = errorMsg.ToString().TrimEnd('\r', '\n');
				Log.Warning(errorMessage, shop);

				statusError = new ItemError(errorMessage, true);

				// An empty status gives Initial, and any other unhandled status gives Missing.
				if (isNullOrEmptyStatus)
				{
					offerStatus.Flag = ArtikelFlag.Initial;
				}
				else
				{
					offerStatus.Flag = ArtikelFlag.Missing;
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex, shop);
			}

			return offerStatus;
		}

		#endregion
	}
}
