/*
 * Connects one shop to a commercetools-based marketplace. It pushes articles out as products with
 * variants, prices and inventory entries, reads orders and products back, and reports order
 * confirmation, shipment, returns and cancellation as line item state transitions. OnCreate must
 * run first: it loads settings and access data, builds the shared _apiHelper, and resolves the
 * type, state and tax ids that the other methods read from _shopSettings. AddArtikel and
 * SetArtikel resolve variant or group children, build drafts through PelriroHelper, create or diff
 * the product, then hand stock and price to UpdatePelriroInventory and UpdatePelriroPrice.
 * Marketplace ids are written back onto the article (ShopId for the product, Option1 for the
 * inventory entry, Option2 for the price) and results travel through onSuccess and onError
 * callbacks.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using commercetools.Carts;
using commercetools.Common;
using commercetools.Customers;
using commercetools.Inventory;
using commercetools.Inventory.UpdateActions;
using commercetools.Orders;
using commercetools.Orders.UpdateActions;
using commercetools.ProductTypes;
using commercetools.Products;
using commercetools.Products.UpdateActions;
using commercetools.States;
using commercetools.TaxCategories;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Upload;
using Draderel.Marketplace.Enums;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Type = commercetools.Types.Type;
using Attribute = commercetools.Products.Attribute;
using UpdateAction = commercetools.Common.UpdateAction;

namespace Draderel.Marketplace.Pelriro
{
	public class PelriroConnector : MarketplaceConnector
	{
		/// <summary>
		/// Language whose ISO code is used to read product names, descriptions and attribute input
		/// tips, and under which plain enum attribute values are filed.
		/// </summary>
		private static readonly Sprache DEFAULT_LANGUAGE    = Sprache.Deutsch;
		/// <summary>
		/// Sentinel returned by UpdatePelriroInventory when the marketplace quantity already
		/// matches and no call was made. Callers test for it so that it is never written into
		/// Option1.
		/// </summary>
		private static readonly Guid    NotNeededFlag       = new Guid("00000000-0000-0000-0000-000000000001");
		/// <summary>
		/// Both are assigned once in OnCreate. _shopSettings holds the resolved type, state and tax
		/// ids, and its being non-null is what keeps OnCreate from loading again.
		/// </summary>
		private                 PelriroAccess       _access;
		private                 PelriroShopSettings _shopSettings;
		/// <summary>
		/// Title of an article attribute. When its value decodes to true,
		/// SetArtikelQuickBestandPreis skips the price update.
		/// </summary>
		private const           string           KeinPreisUpdate     = "KeinPreisUpdate";

		public override int SuppressMinutes { get; } = 5;

		/// <summary>
		/// Built in OnCreate only when a project key is configured. Every marketplace call goes
		/// through it and passes the calling method's name as a label.
		/// </summary>
		private PelriroApiHelper _apiHelper;
		/// <summary>
		/// Custom field names on a price. A price with both fields set marks a promotion window,
		/// start inclusive and end exclusive, during which UpdatePelriroPrice leaves the price
		/// unchanged.
		/// </summary>
		private const string PromotionValidToExclusive   = "promotionValidToExclusive";
		private const string PromotionValidFromInclusive = "promotionValidFromInclusive";

		/// <summary>
		/// Replaces the base lists so that only the marketplace's own payment type, euro, and
		/// German plus English are offered.
		/// </summary>
		public PelriroConnector(UShop shop) : base(shop, "Pelriro", Features.AutoImport, Features.MarketplaceAuftragsbestätigung, Features.MarketplaceImages, Features.MarketplaceTags)
		{
			SupportedZahlungsarten.Clear();
			SupportedZahlungsarten.Add(Common.Interface.Zahlungsart.Pelriro);

			SupportedWaehrungen.Clear();
			SupportedWaehrungen.Add(Common.Interface.Waehrung.EURO);

			SupportedLanguages.Clear();
			SupportedLanguages.AddRange(new[] {Sprache.Deutsch, Sprache.Englisch});
		}

		/// <summary>
		/// Turns the shipment carrier into the carrier text sent in parcel tracking data. Other and
		/// Dhlexpress get fixed names and Spedition keeps its enum name as written. One group of
		/// carriers is upper-cased, so Ersatz gives ERSATZ, and any value not listed yields
		/// Unknown.
		/// </summary>
		private static string MapVersandDienstleister(VersandDienstleister versandDienstleister)
		{
			switch (versandDienstleister)
			{
				case VersandDienstleister.Other:
					return "Deutsche-Post";
				case VersandDienstleister.Ups:
				case VersandDienstleister.Dpd:
				case VersandDienstleister.Gls:
				case VersandDienstleister.Hermes:
				case VersandDienstleister.Ersatz:
					return versandDienstleister.ToString().ToUpper();
				case VersandDienstleister.Spedition:
					return versandDienstleister.ToString();
				case VersandDienstleister.Dhlexpress:
					return "DHL-Express";
				default:
					return "Unknown";
			}
		}

		/// <summary>
		/// Loads settings only on the first call. If the project key is blank it returns before
		/// building _apiHelper. Because _shopSettings is already set at that point, later calls
		/// skip this block and _apiHelper stays null.
		/// </summary>
		public override void OnCreate()
		{
			base.OnCreate();

			if (_shopSettings == null)
			{
				_shopSettings = ShopSettings.To<PelriroShopSettings>();
				_access = ShopSettings.Access.To<PelriroAccess>();

				if (string.IsNullOrWhiteSpace(_access?.ProjectKey))
					return;

				if (_apiHelper == null)
				{
					_apiHelper = new PelriroApiHelper(_access.ClientId, _access.ClientSecret, _access.ProjectKey, Shop.Marketplace, Shop.Id, Shop.Name);
				}

				// Must follow the helper's creation. The checks query the marketplace for types,
				// states and tax categories and may save new ids into the settings before
				// PelriroHelper.Init receives them.
				CheckPelriroSettingsGuids();

				PelriroHelper.Init(_shopSettings);
			}
		}

		/// <summary>
		/// Resolves type ids, then line item state ids, then tax category ids. With bForceCheck
		/// false, each step only queries the marketplace when a stored id does not parse.
		/// </summary>
		private void CheckPelriroSettingsGuids(bool bForceCheck = false)
		{
			CheckTypes(bForceCheck);

			CheckStates(bForceCheck);

			CheckTaxes(bForceCheck);
		}

		/// <summary>
		/// Reads the access data from the settings being validated rather than from the connector's
		/// own, so credentials can be tested before they are saved.
		/// </summary>
		public override bool ValidateCredentials(ShopSettings shopSettingsToValidate)
		{
			PelriroAccess access = shopSettingsToValidate?.Access.To<PelriroAccess>();

			return access == null ? false : ValidateCredentials(access.ClientId, access.ClientSecret, access.ProjectKey);
		}

		/// <summary>
		/// Expects client id, client secret and project key as the first three parameters, and each
		/// must have content. The credentials count as valid when the marketplace, queried through
		/// a fresh helper, reports a project name equal to the key. Any exception counts as
		/// invalid.
		/// </summary>
		public override bool ValidateCredentials(dynamic param1, dynamic param2 = null, dynamic param3 = null, dynamic param4 = null)
		{
			if (!TextUtils.HasContent(param1))
			{
				Log.Warning("cliendId (param1) was null or has no Content", Shop);

				return false;
			}

			if (!TextUtils.HasContent(param2))
			{
				Log.Warning("clientSecret (param2) was null or has no Content", Shop);

				return false;
			}

			if (!TextUtils.HasContent(param3))
			{
				Log.Warning("projectKey (param3) was null or has no Content", Shop);

				return false;
			}

			try
			{
				// A throwaway helper is built from the candidate credentials, so the connector's
				// own _apiHelper is not touched.
				string projectName = new PelriroApiHelper(param1, param2, param3, Shop.Marketplace, Shop.Id, Shop.Name).GetProjectName("ValidateCredentials");

				// param3 is dynamic, so this string comparison is bound at run time.
				if (projectName == param3)
					return true;

				Log.Error("Wrong ProjectName");
				return false;
			}
			catch (Exception ex)
			{
				Log.Error(ex);

				return false;
			}
		}

		/// <summary>
		/// Parses the id the API reported. If it is a valid non-empty Guid that differs from the
		/// setting, the setting is overwritten through ref and the method returns true. A null or
		/// malformed value is logged and leaves the setting unchanged, so it never clears a stored
		/// id.
		/// </summary>
		private static bool CheckGdChanged(ref Guid gdFromSetting, string sFromApi, UShop uShop)
		{
			bool bChanged = false;
			Guid gdFromApi = Guid.Empty;

			try
			{
				gdFromApi = Guid.Parse(sFromApi);
			}
			catch (Exception ex)
			{
				Log.Warning(ex, uShop);
			}

			if (gdFromApi != Guid.Empty && gdFromSetting != gdFromApi)
			{
				gdFromSetting = gdFromApi;
				bChanged      = true;
			}

			return bChanged;
		}

		private void CheckTypes(bool bForceCheck)
		{
			Guid pricingApiGuid;
			Guid delStatementApiGuid;

			// The non-short-circuit & makes every TryParse run, so both out variables are
			// assigned, which the ref calls below require. Because & binds tighter than &&, this
			// reads (both parse) && !bForceCheck: return early only when both ids parse and no
			// forced check was asked for.
			if (Guid.TryParse(_shopSettings.PricingApiId, out pricingApiGuid) &
				Guid.TryParse(_shopSettings.DeliveryStatementApiId, out delStatementApiGuid) &&
				!bForceCheck)
				return;

			// A null list means the lookup failed, and the stored ids stay as they are.
			List<Type> typesFromApi = _apiHelper.GetAllTypes("CheckTypes");

			if (typesFromApi == null)
				return;

			bool bChanged = false;

			// Type ids are found by key, and a found id only overwrites the setting when it
			// differs.
			if (CheckGdChanged(ref pricingApiGuid, PelriroHelper.GetTypeId("Pricing", typesFromApi), Shop))
			{
				_shopSettings.PricingApiId = pricingApiGuid.ToString();
				bChanged                   = true;
			}

			if (CheckGdChanged(ref delStatementApiGuid, PelriroHelper.GetTypeId("delivery-statement", typesFromApi), Shop))
			{
				_shopSettings.DeliveryStatementApiId = delStatementApiGuid.ToString();
				bChanged                             = true;
			}

			// Saves once for all changed ids rather than once per id.
			if (bChanged)
				ShopSettings.Save(Unicorn, Shop, _shopSettings, nameof(PelriroConnector), true);
		}

		private void CheckStates(bool bForceCheck)
		{
			Guid lineItemStateInitial;
			Guid lineItemStateExported;
			Guid lineItemStateOpen;
			Guid lineItemStateShipping;
			Guid lineItemStateReturnProcessed;
			Guid lineItemStatePicking;
			Guid lineItemStatePicked;
			Guid lineItemStateShipped;
			Guid lineItemStateBackorder;
			Guid lineItemStatePartnerCancelled;
			Guid lineItemStateCustomerCancelled;
			Guid lineItemStateFailed;
			Guid lineItemStateReturnDenied;
			Guid lineItemStateUnknownLost;
			Guid lineItemStateReturnInitiated;

			// As in CheckTypes, & forces all fifteen TryParse calls so every out variable is
			// assigned. One unparsable id is enough to reload every state from the marketplace.
			if (Guid.TryParse(_shopSettings.LineItemStateInitial, out lineItemStateInitial) &
				Guid.TryParse(_shopSettings.LineItemStateExported, out lineItemStateExported) &
				Guid.TryParse(_shopSettings.LineItemStateOpen, out lineItemStateOpen) &
				Guid.TryParse(_shopSettings.LineItemStateShipping, out lineItemStateShipping) &
				Guid.TryParse(_shopSettings.LineItemStateReturnProcessed, out lineItemStateReturnProcessed) &
				Guid.TryParse(_shopSettings.LineItemStatePicking, out lineItemStatePicking) &
				Guid.TryParse(_shopSettings.LineItemStatePicked, out lineItemStatePicked) &
				Guid.TryParse(_shopSettings.LineItemStateShipped, out lineItemStateShipped) &
				Guid.TryParse(_shopSettings.LineItemStateBackorder, out lineItemStateBackorder) &
				Guid.TryParse(_shopSettings.LineItemStatePartnerCancelled, out lineItemStatePartnerCancelled) &
				Guid.TryParse(_shopSettings.LineItemStateCustomerCancelled, out lineItemStateCustomerCancelled) &
				Guid.TryParse(_shopSettings.LineItemStateFailed, out lineItemStateFailed) &
				Guid.TryParse(_shopSettings.LineItemStateReturnDenied, out lineItemStateReturnDenied) &
				Guid.TryParse(_shopSettings.LineItemStateUnknownLost, out lineItemStateUnknownLost) &
				Guid.TryParse(_shopSettings.LineItemStateReturnInitiated, out lineItemStateReturnInitiated) &&
				!bForceCheck)
				return;

			List<State> statesFromApi = _apiHelper.GetAllStates("CheckStates");

			if (statesFromApi == null)
				return;

			bool bChanged = false;

			// State keys are passed to GetStateId exactly as written here. Each key whose id
			// differs from the stored one replaces it.
			if (CheckGdChanged(ref lineItemStateInitial, PelriroHelper.GetStateId("Initial", statesFromApi), Shop))
			{
				_shopSettings.LineItemStateInitial = lineItemStateInitial.ToString();
				bChanged                           = true;
			}

			if (CheckGdChanged(ref lineItemStateExported, PelriroHelper.GetStateId("exported", statesFromApi), Shop))
			{
				_shopSettings.LineItemStateExported = lineItemStateExported.ToString();
				bChanged                            = true;
			}

			if (CheckGdChanged(ref lineItemStateOpen, PelriroHelper.GetStateId("open", statesFromApi), Shop))
			{
				_shopSettings.LineItemStateOpen = lineItemStateOpen.ToString();
				bChanged                        = true;
			}

			if (CheckGdChanged(ref lineItemStateShipping, PelriroHelper.GetStateId("shipping", statesFromApi), Shop))
			{
				_shopSettings.LineItemStateShipping = lineItemStateShipping.ToString();
				bChanged                            = true;
			}

			if (CheckGdChanged(ref lineItemStateReturnProcessed, PelriroHelper.GetStateId("returnProcessed", statesFromApi), Shop))
			{
				_shopSettings.LineItemStateReturnProcessed = lineItemStateReturnProcessed.ToString();
				bChanged                                   = true;
			}

			if (CheckGdChanged(ref lineItemStatePicking, PelriroHelper.GetStateId("picking", statesFromApi), Shop))
			{
				_shopSettings.LineItemStatePicking = lineItemStatePicking.ToString();
				bChanged                           = true;
			}

			if (CheckGdChanged(ref lineItemStatePicked, PelriroHelper.GetStateId("picked", statesFromApi), Shop))
			{
				_shopSettings.LineItemStatePicked = lineItemStatePicked.ToString();
				bChanged                          = true;
			}

			if (CheckGdChanged(ref lineItemStateShipped, PelriroHelper.GetStateId("shipped", statesFromApi), Shop))
			{
				_shopSettings.LineItemStateShipped = lineItemStateShipped.ToString();
				bChanged                           = true;
			}

			if (CheckGdChanged(ref lineItemStateBackorder, PelriroHelper.GetStateId("backorder", statesFromApi), Shop))
			{
				_shopSettings.LineItemStateBackorder = lineItemStateBackorder.ToString();
				bChanged                             = true;
			}

			if (CheckGdChanged(ref lineItemStatePartnerCancelled, PelriroHelper.GetStateId("partnerCancelled", statesFromApi), Shop))
			{
				_shopSettings.LineItemStatePartnerCancelled = lineItemStatePartnerCancelled.ToString();
				bChanged                                    = true;
			}

			if (CheckGdChanged(ref lineItemStateCustomerCancelled, PelriroHelper.GetStateId("customerCancelled", statesFromApi), Shop))
			{
				_shopSettings.LineItemStateCustomerCancelled = lineItemStateCustomerCancelled.ToString();
				bChanged                                     = true;
			}

			if (CheckGdChanged(ref lineItemStateFailed, PelriroHelper.GetStateId("failed", statesFromApi), Shop))
			{
				_shopSettings.LineItemStateFailed = lineItemStateFailed.ToString();
				bChanged                          = true;
			}

			if (CheckGdChanged(ref lineItemStateReturnDenied, PelriroHelper.GetStateId("returnDenied", statesFromApi), Shop))
			{
				_shopSettings.LineItemStateReturnDenied = lineItemStateReturnDenied.ToString();
				bChanged                                = true;
			}

			if (CheckGdChanged(ref lineItemStateUnknownLost, PelriroHelper.GetStateId("unknownLost", statesFromApi), Shop))
			{
				_shopSettings.LineItemStateUnknownLost = lineItemStateUnknownLost.ToString();
				bChanged                               = true;
			}

			if (CheckGdChanged(ref lineItemStateReturnInitiated, PelriroHelper.GetStateId("returnInitiated", statesFromApi), Shop))
			{
				_shopSettings.LineItemStateReturnInitiated = lineItemStateReturnInitiated.ToString();
				bChanged                                   = true;
			}

			// One save covers every state that changed.
			if (bChanged)
				ShopSettings.Save(Unicorn, Shop, _shopSettings, nameof(PelriroConnector), true);
		}

		private void CheckTaxes(bool bForceCheck)
		{
			Guid tax0ApiGuid;
			Guid tax7ApiGuid;
			Guid tax19ApiGuid;

			// Any one of the three tax ids failing to parse triggers a reload of all three.
			if (Guid.TryParse(_shopSettings.Tax0ApiId, out tax0ApiGuid) &
				Guid.TryParse(_shopSettings.Tax7ApiId, out tax7ApiGuid) &
				Guid.TryParse(_shopSettings.Tax19ApiId, out tax19ApiGuid) &&
				!bForceCheck)
				return;

			List<TaxCategory> taxesFromApi = _apiHelper.GetAllTaxCategories("CheckTaxes");

			if (taxesFromApi == null)
				return;

			bool bChanged = false;

			// Tax categories are looked up by name together with the matching Steuer rate.
			if (CheckGdChanged(ref tax0ApiGuid, PelriroHelper.GetTaxId("Steuerfrei", Steuer.NoMwSt.Satz, taxesFromApi), Shop))
			{
				_shopSettings.Tax0ApiId = tax0ApiGuid.ToString();
				bChanged                = true;
			}

			if (CheckGdChanged(ref tax7ApiGuid, PelriroHelper.GetTaxId("Ermaessigter Steuersatz", Steuer.MwSt7.Satz, taxesFromApi), Shop))
			{
				_shopSettings.Tax7ApiId = tax7ApiGuid.ToString();
				bChanged                = true;
			}

			if (CheckGdChanged(ref tax19ApiGuid, PelriroHelper.GetTaxId("Normaler Steuersatz", Steuer.MwSt19.Satz, taxesFromApi), Shop))
			{
				_shopSettings.Tax19ApiId = tax19ApiGuid.ToString();
				bChanged                 = true;
			}

			if (bChanged)
				ShopSettings.Save(Unicorn, Shop, _shopSettings, nameof(PelriroConnector), true);
		}

		/// <summary>
		/// Finds the article's inventory entry in three steps: by the id stored in Option1, then by
		/// the article number as SKU, then through the product from ShopId and its master variant
		/// SKU. Returns null when none of these matches.
		/// </summary>
		private InventoryEntry GetPelriroInventory(Artikel artikel)
		{
			if (artikel == null)
				throw new ArgumentNullException(nameof(artikel));

			string sSku = artikel.ArtikelNummer;

			object from = artikel.Option1;

			InventoryEntry inventory = null;

			// Option1 is assigned both Guid and string values elsewhere, and ToString covers
			// either.
			if (from != null && Guid.TryParse(from.ToString(), out var gdInventoryId))
			{
				inventory = _apiHelper.GetInventory(gdInventoryId.ToString(), "GetPelriroInventory");
			}

			if (inventory == null && sSku.HasContent())
			{
				inventory = _apiHelper.GetInventoryBySku(sSku, "GetPelriroInventory");
			}

			if (inventory == null && Guid.TryParse(artikel.ShopId, out var gdProductId))
			{
				Product product = _apiHelper.GetProduct(gdProductId.ToString(), "GetPelriroInventory");

				if (product != null)
				{
					sSku = product.MasterData.Current.MasterVariant.Sku;

					if (sSku.HasContent())
					{
						inventory = _apiHelper.GetInventoryBySku(sSku, "GetPelriroInventory");
					}
				}
			}

			return inventory;
		}

		/// <summary>
		/// Returns (errors, id). Errors are non-null only when the marketplace rejected the call.
		/// The id is the created or updated entry's id, Guid.Empty when no entry came back, or
		/// NotNeededFlag when stock already matched.
		/// </summary>
		private Tuple<List<ItemError>, Guid> UpdatePelriroInventory(Artikel artikel, string gdDeliveryStatementApiId)
		{
			if (artikel == null)
				throw new ArgumentNullException(nameof(artikel));

			if (gdDeliveryStatementApiId == null)
				throw new ArgumentNullException(nameof(gdDeliveryStatementApiId));

			InventoryEntry inventory = GetPelriroInventory(artikel);

			if (inventory == null)
			{
				InventoryEntryDraft inventoryDraft = PelriroHelper.MakeInventoryEntryDraft(artikel, gdDeliveryStatementApiId);

				// When a dedicated shop id is configured and the article is not linked to it, the
				// new entry is created with zero stock instead of the article's quantity.
				if (ShopSettings.ShopInsteadOfTrigger > 0 && artikel.Shops.All(s => s.WawiId != ShopSettings.ShopInsteadOfTrigger))
				{
					inventoryDraft.QuantityOnStock = 0;
				}

				Tuple<List<commercetools.Common.ErrorMessage>, InventoryEntry> createInventoryTuple = _apiHelper.CreateInventory(inventoryDraft, "UpdatePelriroInventory");

				// Marketplace error messages are turned into item errors for the caller.
				List<commercetools.Common.ErrorMessage> isbErrors = createInventoryTuple.Item1;

				if (isbErrors != null)
					return new Tuple<List<ItemError>, Guid>(PelriroHelper.ErrorMessagesToItemErrors(isbErrors, Shop), Guid.Empty);

				inventory = createInventoryTuple.Item2;

				if (inventory == null)
					return new Tuple<List<ItemError>, Guid>(null, Guid.Empty);

				return new Tuple<List<ItemError>, Guid>(null, Guid.Parse(inventory.Id));
			}

			// The int cast drops any fractional part of the stock, so 4.7 is compared and sent as
			// 4. The same dedicated-shop rule as for new entries then forces zero.
			int quantity = (int) artikel.Lagerbestand;

			if (ShopSettings.ShopInsteadOfTrigger > 0 && artikel.Shops.All(s => s.WawiId != ShopSettings.ShopInsteadOfTrigger))
			{
				quantity = 0;
			}

			// Only a differing quantity triggers an update, so repeated runs with unchanged stock
			// make no write call.
			if (inventory.QuantityOnStock != quantity)
			{
				List<UpdateAction> isbUpdateActions = new List<UpdateAction>();

				isbUpdateActions.Add(new ChangeQuantityAction(quantity));

				Tuple<List<commercetools.Common.ErrorMessage>, InventoryEntry> updateInventoryTuple = _apiHelper.UpdateInventory(inventory, isbUpdateActions, "UpdatePelriroInventory");

				List<commercetools.Common.ErrorMessage> isbErrors = updateInventoryTuple.Item1;

				if (isbErrors != null)
					return new Tuple<List<ItemError>, Guid>(PelriroHelper.ErrorMessagesToItemErrors(isbErrors, Shop), Guid.Empty);

				inventory = updateInventoryTuple.Item2;

				if (inventory == null)
					return new Tuple<List<ItemError>, Guid>(null, Guid.Empty);

				return new Tuple<List<ItemError>, Guid>(null, Guid.Parse(inventory.Id));
			}

			return new Tuple<List<ItemError>, Guid>(null, NotNeededFlag);
		}

		/// <summary>
		/// A variant child lives inside its parent's product. Unless the call comes from a group
		/// child, the parent's ShopId and article number are used instead of the child's. The
		/// lookup tries the stored product id first and falls back to the key.
		/// </summary>
		private Product GetPelriroProduct(Artikel artikel, bool calledFromGroupChild)
		{
			if (artikel == null)
				throw new ArgumentNullException(nameof(artikel));

			string productKey = artikel.ArtikelNummer;

			Guid productId;

			if (artikel.IsVakoChild && !calledFromGroupChild)
			{
				// A ShopId that does not parse leaves productId at Guid.Empty, which skips the id
				// lookup.
				Guid.TryParse(artikel.Parent.ShopId, out productId);
				productKey = artikel.Parent.ArtikelNummer;
			}
			else
			{
				Guid.TryParse(artikel.ShopId, out productId);
			}

			Product product = null;

			if (productId != Guid.Empty)
			{
				product = _apiHelper.GetProduct(productId.ToString(), "GetPelriroProduct");
			}

			if (product == null)
			{
				product = _apiHelper.GetProductByKey(productKey, "GetPelriroProduct");
			}

			return product;
		}

		/// <summary>
		/// Returns (errors, price id). Guid.Empty with no errors means that no product or matching
		/// variant price was found, so nothing was changed.
		/// </summary>
		private Tuple<List<ItemError>, Guid> UpdatePelriroPrice(Artikel artikel, string gdPricingApiId, bool calledFromGroupChild, bool retryOnce = true)
		{
			if (artikel == null)
				throw new ArgumentNullException(nameof(artikel));

			if (gdPricingApiId == null)
				throw new ArgumentNullException(nameof(gdPricingApiId));

			// Uses the same parent redirection for variant children as the add and update paths.
			Product product = GetPelriroProduct(artikel, calledFromGroupChild);

			if (product == null)
				return new Tuple<List<ItemError>, Guid>(null, Guid.Empty);

			string sku = artikel.ArtikelNummer;
			
			Guid priceId = Guid.Empty;
			Guid storedPriceId = Guid.Empty;

			// Option2 holds the marketplace price id from earlier runs and is preferred. The
			// variant whose SKU matches is always checked for a running promotion and supplies
			// the id when Option2 is missing.
			if (artikel.Option2 != null)
				Guid.TryParse(artikel.Option2.ToString(), out storedPriceId);

			if (priceId == Guid.Empty)
			{
				// The SKU decides which variant is examined: the master variant if its SKU
				// matches, otherwise the first other variant with that SKU.
				ProductVariant pv = product.MasterData.Current.MasterVariant;

				if (pv.Sku == sku)
				{
					// Prefers the first entry of Prices and falls back to the single Price.
					Price price = pv.Prices.FirstOrDefault() ?? pv.Price;
					priceId = new Guid(price.Id);

					// Promotion windows are read from the staged data, while the price id comes
					// from the current data.
					foreach (Price p in product.MasterData.Staged.MasterVariant.Prices)
					{
						if (p.Custom.Type?.Id == gdPricingApiId && p.Custom.Fields.ContainsKey(PromotionValidFromInclusive) && p.Custom.Fields.ContainsKey(PromotionValidToExclusive))
						{
							var from  = p.Custom.Fields[PromotionValidFromInclusive];
							var until = p.Custom.Fields[PromotionValidToExclusive];

							if (from != null && until != null)
							{
								DateTime dFrom  = DateTime.Parse(from.ToString());
								var      dUntil = DateTime.Parse(until.ToString());
								var      dNow   = DateTime.Now;

								// The window includes its start and excludes its end: a now equal
								// to the start counts as running, a now equal to the end does not.
								// A running promotion ends the method without an update and
								// returns the current price id.
								if (dFrom <= dNow && dNow < dUntil)
								{
									Log.Info($"ArtikelNummer: {sku} Preisaktuallisierung abgebrochen, weil in Pelriro-Aktion (commercetools)");

									return new Tuple<List<ItemError>, Guid>(null, priceId);
								}
							}
						}
					}
				}
				else
				{
					pv = product.MasterData.Current.Variants.Find(x => x.Sku == sku);

					if (pv != null)
					{
						Price price = pv.Prices.FirstOrDefault() ?? pv.Price;
						priceId = new Guid(price.Id);

						foreach (Price p in product.MasterData.Staged.Variants.Find(x => x.Sku == sku).Prices)
						{
							if (p.Custom.Type?.Id == gdPricingApiId && p.Custom.Fields.ContainsKey(PromotionValidFromInclusive) && p.Custom.Fields.ContainsKey(PromotionValidToExclusive))
							{
								var from  = p.Custom.Fields[PromotionValidFromInclusive];
								var until = p.Custom.Fields[PromotionValidToExclusive];

								if (from != null && until != null)
								{
									DateTime dFrom  = DateTime.Parse(from.ToString());
									var      dUntil = DateTime.Parse(until.ToString());
									var      dNow   = DateTime.Now;

									if (dFrom <= dNow && dNow < dUntil)
									{
										Log.Info($"ArtikelNummer: {sku} Preisaktuallisierung abgebrochen, weil in Pelriro-Aktion (commercetools)");

										return new Tuple<List<ItemError>, Guid>(null, priceId);
									}
								}
							}
						}
					}
				}
			}

			// An id stored in Option2 overrides the one taken from the variant for the actual
			// change.
			if (storedPriceId != Guid.Empty)
				priceId = storedPriceId;

			if (priceId == Guid.Empty)
				return new Tuple<List<ItemError>, Guid>(null, Guid.Empty);

			PriceDraft priceDraft = PelriroHelper.MakePriceDraft(artikel, gdPricingApiId);

			// Replaces the price with that id by a new draft built from the article's price and
			// the pricing type.
			ChangePriceAction changePriceAction = new ChangePriceAction(priceId.ToString(), priceDraft);

			Tuple<List<commercetools.Common.ErrorMessage>, Product> updateProductTuple = _apiHelper.UpdateProduct(product, changePriceAction, "UpdatePelriroPrice");

			List<commercetools.Common.ErrorMessage> updateErrors = updateProductTuple.Item1;

			if (updateErrors != null)
				return new Tuple<List<ItemError>, Guid>(PelriroHelper.ErrorMessagesToItemErrors(updateErrors, Shop), Guid.Empty);

			product = updateProductTuple.Item2;

			// An update that returns no product is reported as article not found.
			if (product == null)
				return new Tuple<List<ItemError>, Guid>(ItemError.Artikel.Allgemeines.ArticleNotFound.ToList(), Guid.Empty);

			return new Tuple<List<ItemError>, Guid>(null, priceId);
		}

		/// <summary>
		/// Public entry point, treated as a top-level call with one retry allowed.
		/// </summary>
		public override void AddArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
		{
			AddArtikel(artikel, onSuccess, onError, false, true);
		}

		/// <summary>
		/// Validates the article, resolves its children, and either creates the product or hands
		/// over to SetArtikel when the product already exists. A parent with a Variant ID attribute
		/// becomes one product whose children are its variants. A parent with a Group ID attribute
		/// becomes one separate product per child sharing that group id. retryOnce allows one full
		/// rerun after an exception in the lookup or create step.
		/// </summary>
		private void AddArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError, bool calledFromGroupChild, bool retryOnce)
		{
			if (artikel == null)
				return;

			Log.Verbose("Adding ord Reactivating artikel {0}", artikel);

			List<ItemError> camErrors = CheckArtikel(artikel, ShopSettings.ShopInsteadOfTrigger, Shop);

			if (camErrors.Count > 0)
			{
				onError(camErrors);
				return;
			}

			List<VakoArtikel> vakos        = new List<VakoArtikel>();
			int               vakoArtikle  = 0;
			bool              bHasVariants = false;
			bool              bHasGroup    = false;

			if (artikel.IsVakoParent)
			{
				try
				{
					ArtikelAttribut artvId = GetVariantIdAttribut(artikel);

					bHasVariants = artvId != null;

					ArtikelAttribut artgId = GetGroupIdAttribut(artikel);

					bHasGroup = artgId != null;

					// A parent may carry only one of the two attributes.
					if (bHasVariants && bHasGroup)
					{
						camErrors.Add(ItemError.Artikel.Varianten.ArticleDoesntSupportsMultiVariants);
					}
					else
					{
						if (bHasVariants)
						{
							// Maps each child's Variant ID number to its WawiId. Missing,
							// non-numeric or repeated numbers are collected as errors.
							Dictionary<int, long> dic = new Dictionary<int, long>();

							foreach (VakoArtikel art in artikel.VakoArtikel)
							{
								artvId = GetVariantIdAttribut(art);

								if (artvId == null)
								{
									camErrors.Add(ItemError.Artikel.Varianten.VariantNotFound);

									continue;
								}

								if (!int.TryParse(artvId.Wert.Trim(), out int index))
								{
									camErrors.Add(ItemError.Artikel.Varianten.VariantNotFound);

									continue;
								}

								if (dic.ContainsKey(index))
								{
									camErrors.Add(ItemError.Artikel.Varianten.VariantNoIsNotUnique);

									continue;
								}

								dic.Add(index, art.WawiId);
							}

							// The sorted numbers must run 1, 2, 3 without gaps. With 1, 2, 4 the
							// third entry expects 3 and fails. Because expected keeps counting
							// after a miss, 1, 3, 4 fails on both 3 and 4. vakos ends up ordered
							// by number, so vakos[0] is variant 1.
							int expected = 0;

							foreach (KeyValuePair<int, long> kvp in dic.OrderBy(x => x.Key))
							{
								expected++;

								if (kvp.Key != expected)
								{
									camErrors.Add(ItemError.Artikel.Varianten.VariantNoIsNotUnique);

									continue;
								}

								vakos.Add(artikel.VakoArtikel.Find(x => x.WawiId == kvp.Value));
							}
						}
						else if (bHasGroup)
						{
							// Only children whose trimmed Group ID equals the parent's are
							// included. Children without the attribute are skipped without an
							// error.
							string groupId = artgId.Wert.Trim();

							foreach (VakoArtikel art in artikel.VakoArtikel)
							{
								artgId = GetGroupIdAttribut(art);

								if (artgId == null)
									continue;

								if (groupId != artgId.Wert.Trim())
									continue;

								vakos.Add(art);
							}
						}
						else
						{
							// A parent with neither attribute cannot be mapped.
							camErrors.Add(ItemError.Artikel.Varianten.VariantNotFound);
						}
					}

					// An empty child list adds this error even when earlier errors already exist.
					vakoArtikle = vakos.Count;

					if (vakoArtikle == 0)
					{
						camErrors.Add(ItemError.Artikel.Varianten.ArticleHasNoVariants);
					}
				}
				catch (Exception ex)
				{
					Log.Warning(ex, Shop);
					onError(new ItemError(ex).ToList());
					return;
				}

				if (camErrors.Count > 0)
				{
					onError(camErrors);
					return;
				}
			}

			// In the group case each child is added as its own product by a recursive call flagged
			// as a group child, with local callbacks collecting the results. All children are
			// tried, and any single child error fails the whole group.
			if (bHasGroup)
			{
				List<string> camSuccesses = new List<string>();

				void onAddSuccess(string x) { camSuccesses.Add(x); }

				void onAddError(List<ItemError> errorList)
				{
					camErrors.AddRange(errorList);
				}

				foreach (VakoArtikel vakoArticle in vakos)
				{
					AddArtikel(vakoArticle, onAddSuccess, onAddError, true, retryOnce);
				}

				if (camErrors.Count > 0)
				{
					onError(camErrors);
					return;
				}

				// The success text takes each child's id through Left(8), joins them with " - "
				// and passes the result through Left(50).
				string s = string.Join(" - ", camSuccesses.Select(x => x.Left(8))).Left(50);

				onSuccess(s);
				return;
			}

			Product product;

			try
			{
				// For real variants the lookup goes through the first child, which
				// GetPelriroProduct redirects to the parent's id and number unless the call comes
				// from a group child.
				product = GetPelriroProduct(bHasVariants ? vakos[0] : artikel, calledFromGroupChild);
			}
			catch (Exception ex)
			{
				if (retryOnce)
				{
					// A lookup exception reruns the whole method once with retries disabled. A
					// second failure is reported.
					AddArtikel(artikel, onSuccess, onError, calledFromGroupChild, false);

					return;
				}

				Log.Warning(ex, Shop);
				onError(new ItemError(ex).ToList());
				return;
			}

			// An existing product switches to the update path with the same flags.
			if (product != null)
			{
				SetArtikel(artikel, onSuccess, onError, calledFromGroupChild, retryOnce);
				return;
			}

			string sProductTypeId;
			string sTaxId;
			List<Image> images;

			try
			{
				// Product type, tax category and images are all checked before any error is
				// reported, so one call lists every missing piece.
				sProductTypeId = GetProductTypeId(artikel);

				if (string.IsNullOrEmpty(sProductTypeId))
				{
					camErrors.Add(ItemError.Kategorien.CategoryIdIsMissing);
				}

				sTaxId = GetTaxId(artikel.MwSt.Satz);

				if (string.IsNullOrEmpty(sTaxId))
				{
					camErrors.Add(ItemError.Artikel.Preise.TaxError);
				}

				List<ArtikelBild> bilder = GetCheckedArtikelBilder(artikel, Wawi, Unicorn, Shop, LicenceKey);

				// A group child with no variants of its own keeps only images whose source is the
				// article itself. The single & evaluates both operands and gives the same result
				// as && here.
				if (vakoArtikle == 0 & calledFromGroupChild)
				{
					bilder = bilder.FindAll(x => x.Source == ArtikelBildSource.Artikel);
				}

				if (bilder.Count == 0)
				{
					camErrors.Add(ItemError.Artikel.Bilder.ArticleMustHaveAtLeastOnePicture);
				}

				images = PelriroHelper.GetImages(bilder);

				if (camErrors.Count > 0)
				{
					onError(camErrors);
					return;
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex, Shop);
				onError(new ItemError(ex).ToList());
				return;
			}

			ProductDraft productDraft;

			try
			{
				// Attribute mappings come from the shop settings as string pairs and feed both the
				// product draft and the variant drafts.
				var mappings = PelriroHelper.ToTupleList(_shopSettings.AttributToPelriroAttributMapping);

				productDraft = PelriroHelper.MakeProductDraft(artikel, sProductTypeId, sTaxId, mappings);

				// For a plain article the article itself is the master variant. For a variant
				// parent, vakos[0] becomes the master and vakos[1] onward become the further
				// variants.
				if (vakoArtikle == 0)
				{
					Tuple<string, ProductVariantDraft> draftTuple = ArtikelToDraft(artikel, images, sProductTypeId, _shopSettings.PricingApiId, mappings, Shop, calledFromGroupChild);
					string error = draftTuple.Item1;

					if (error != null)
					{
						camErrors.Add(new ItemError(new Exception(error)));
					}
					else
					{
						productDraft.MasterVariant = draftTuple.Item2;
					}
				}
				else if (bHasVariants)
				{
					Tuple<string, ProductVariantDraft> draftTuple = ArtikelToDraft(vakos[0], images, sProductTypeId, _shopSettings.PricingApiId, mappings, Shop, calledFromGroupChild);
					string error = draftTuple.Item1;

					if (error != null)
					{
						camErrors.Add(new ItemError(new Exception(error)));
					}
					else
					{
						productDraft.MasterVariant = draftTuple.Item2;
					}

					productDraft.Variants = new List<ProductVariantDraft>();

					for (int i = 1; i < vakoArtikle; i++)
					{
						Tuple<string, ProductVariantDraft> variantTuple = ArtikelToDraft(vakos[i], images, sProductTypeId, _shopSettings.PricingApiId, mappings, Shop, calledFromGroupChild);
						string variantError = variantTuple.Item1;

						if (variantError != null)
						{
							camErrors.Add(new ItemError(new Exception(variantError)));
						}
						else
						{
							ProductVariantDraft productVariantDraft = variantTuple.Item2;

							// A variant draft that comes back null without an error text is
							// reported as a missing variant property.
							if (productVariantDraft != null)
							{
								productDraft.Variants.Add(productVariantDraft);
							}
							else
							{
								camErrors.Add(ItemError.Artikel.Varianten.VariantPropertyMissing);
							}
						}
					}
				}

				if (camErrors.Count > 0)
				{
					onError(camErrors);
					return;
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex, Shop);
				onError(new ItemError(ex).ToList());
				return;
			}

			try
			{
				// Checks the assembled draft against the product type before anything is sent.
				List<string> productDraftErrors = CheckProductDraft(productDraft, sProductTypeId);

				if (productDraftErrors != null && productDraftErrors.Count > 0)
				{
					foreach (string s in productDraftErrors)
					{
						camErrors.Add(new ItemError(new Exception(s)));
					}
				}

				if (camErrors.Count > 0)
				{
					onError(camErrors);
					return;
				}

				Tuple<List<commercetools.Common.ErrorMessage>, Product> createProductTuple = _apiHelper.CreateProduct(productDraft, "AddArtikel");

				List<commercetools.Common.ErrorMessage> createProductErrors = createProductTuple.Item1;

				if (createProductErrors != null)
				{
					camErrors.AddRange(PelriroHelper.ErrorMessagesToItemErrors(createProductErrors, Shop));

					onError(camErrors);
					return;
				}

				product = createProductTuple.Item2;

				if (product == null)
				{
					onError(camErrors);
					return;
				}

				// ShopId becomes the new product's id. Option2 receives the master variant's price
				// id further down.
				artikel.ShopId = product.Id;

				ProductVariant pv      = product.MasterData.Current.MasterVariant;
				Price          price   = pv.Prices.FirstOrDefault() ?? pv.Price;
				Guid           priceId = new Guid(price.Id);

				// For a plain article its inventory entry is created or updated, and success is
				// reported only if that worked.
				if (vakoArtikle == 0)
				{
					Tuple<List<ItemError>, Guid> inventoryTuple = UpdatePelriroInventory(artikel, _shopSettings.DeliveryStatementApiId);
					List<ItemError> inventoryErrors = inventoryTuple.Item1;

					if (inventoryErrors != null)
					{
						onError(inventoryErrors);
					}
					else
					{
						Guid gdInventoryId = inventoryTuple.Item2;

						// Neither Guid.Empty nor NotNeededFlag may overwrite a stored inventory
						// id.
						if (gdInventoryId != Guid.Empty && gdInventoryId != NotNeededFlag)
						{
							// Option1 remembers the inventory entry, so GetPelriroInventory can
							// fetch it directly next time.
							artikel.Option1 = gdInventoryId;
						}

						// Option2 remembers the master price id for later price changes.
						artikel.Option2 = priceId.ToString();

						onSuccess(artikel.ShopId);
					}
				}
				else
				{
					// For a variant product each child gets its own inventory entry. Errors from
					// all children are collected and reported together.
					List<ItemError> camInventoryErrors = new List<ItemError>();

					foreach (VakoArtikel vakoArt in vakos)
					{
						Tuple<List<ItemError>, Guid> vakoInventoryTuple = UpdatePelriroInventory(vakoArt, _shopSettings.DeliveryStatementApiId);
						List<ItemError> vakoInventoryErrors = vakoInventoryTuple.Item1;

						if (vakoInventoryErrors != null)
						{
							camInventoryErrors.AddRange(vakoInventoryErrors);
						}
						else
						{
							Guid gdInventoryId = vakoInventoryTuple.Item2;

							if (gdInventoryId != Guid.Empty && gdInventoryId != NotNeededFlag)
							{
								vakoArt.Option1 = gdInventoryId;
							}
						}
					}

					if (camInventoryErrors.Any())
					{
						onError(camInventoryErrors);
					}
					else
					{
						// Variant 1 takes the master variant's price id and key. The other
						// variants are matched to children whose article number equals the variant
						// SKU, and each takes its own price id and key.
						VakoArtikel vakoMain = artikel.VakoArtikel.Find(x => Equals(x, vakos[0]));
						vakoMain.Option2 = priceId.ToString();
						vakoMain.ShopId  = pv.Key;

						foreach (ProductVariant variant in product.MasterData.Current.Variants)
						{
							price = variant.Prices.FirstOrDefault() ?? variant.Price;

							if (price == null)
								continue;

							VakoArtikel vakoArt = artikel.VakoArtikel.Find(x => x.ArtikelNummer == variant.Sku);
							Guid        gdPrice = new Guid(price.Id);

							vakoArt.Option2 = gdPrice;
							vakoArt.ShopId  = variant.Key;
						}

						onSuccess(artikel.ShopId);
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception here reruns the whole add once with retries disabled. If the rerun
				// finds the product, it continues through SetArtikel.
				if (retryOnce)
				{
					AddArtikel(artikel, onSuccess, onError, calledFromGroupChild, false);

					return;
				}

				Log.Warning(ex, Shop);
				onError(new ItemError(ex).ToList());
				return;
			}

			Log.Verbose("Added artikel {0}", artikel);
		}

		/// <summary>
		/// Public update entry point, treated as a top-level call with one retry.
		/// </summary>
		public override void SetArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
		{
			SetArtikel(artikel, onSuccess, onError, false, true);
		}

		/// <summary>
		/// Mirrors AddArtikel's validation and child resolution, then compares the existing product
		/// with a freshly built draft and sends only the differences in one batch of update
		/// actions. Stock and price follow through SetArtikelQuickBestandPreis, once per child for
		/// variant products. A product that cannot be found is an error here and is not created.
		/// </summary>
		private void SetArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError, bool calledFromGroupChild, bool retryOnce)
		{
			if (artikel == null)
				return;

			Log.Verbose("Updating Artikel {0}", artikel);

			List<ItemError> csaErrors = CheckArtikel(artikel, ShopSettings.ShopInsteadOfTrigger, Shop);

			if (csaErrors.Count > 0)
			{
				onError(csaErrors);
				return;
			}

			List<VakoArtikel> vakos        = new List<VakoArtikel>();
			int               vakoArtikle  = 0;
			bool              bHasGroup    = false;
			bool              bHasVariants = false;

			if (artikel.IsVakoParent)
			{
				try
				{
					ArtikelAttribut artvId = GetVariantIdAttribut(artikel);

					bHasVariants = artvId != null;

					ArtikelAttribut artgId = GetGroupIdAttribut(artikel);

					bHasGroup = artgId != null;

					if (bHasVariants && bHasGroup)
					{
						csaErrors.Add(ItemError.Artikel.Varianten.ArticleDoesntSupportsMultiVariants);
					}
					else
					{
						if (bHasVariants)
						{
							Dictionary<int, long> dic = new Dictionary<int, long>();

							foreach (VakoArtikel art in artikel.VakoArtikel)
							{
								artvId = GetVariantIdAttribut(art);

								if (artvId == null)
								{
									csaErrors.Add(ItemError.Artikel.Varianten.VariantNotFound);

									continue;
								}

								if (!int.TryParse(artvId.Wert.Trim(), out int index))
								{
									csaErrors.Add(ItemError.Artikel.Varianten.VariantNotFound);

									continue;
								}

								if (dic.ContainsKey(index))
								{
									csaErrors.Add(ItemError.Artikel.Varianten.VariantNoIsNotUnique);

									continue;
								}

								dic.Add(index, art.WawiId);
							}

							int expected = 0;

							foreach (KeyValuePair<int, long> kvp in dic.OrderBy(x => x.Key))
							{
								expected++;

								if (kvp.Key != expected)
								{
									csaErrors.Add(ItemError.Artikel.Varianten.VariantNoIsNotUnique);

									continue;
								}

								vakos.Add(artikel.VakoArtikel.Find(x => x.WawiId == kvp.Value));
							}
						}
						else if (bHasGroup)
						{
							string groupId = artgId.Wert.Trim();

							foreach (VakoArtikel art in artikel.VakoArtikel)
							{
								artgId = GetGroupIdAttribut(art);

								if (artgId == null)
									continue;

								if (groupId != artgId.Wert.Trim())
									continue;

								vakos.Add(art);
							}
						}
						else
						{
							csaErrors.Add(ItemError.Artikel.Varianten.VariantNotFound);
						}
					}

					vakoArtikle = vakos.Count;

					if (vakoArtikle == 0)
					{
						csaErrors.Add(ItemError.Artikel.Varianten.ArticleHasNoVariants);
					}
				}
				catch (Exception ex)
				{
					Log.Warning(ex, Shop);
					onError(new ItemError(ex).ToList());
					return;
				}

				if (csaErrors.Count > 0)
				{
					onError(csaErrors);
					return;
				}
			}

			// Group children are each updated as separate products, and their errors are gathered
			// and reported after all children have run.
			if (bHasGroup)
			{
				List<string> csaSuccesses = new List<string>();

				void csaOnSuccess(string success) { csaSuccesses.Add(success); }

				void csaOnError(List<ItemError> e)
				{
					csaErrors.AddRange(e);
				}

				foreach (VakoArtikel vakoArtikel in vakos)
				{
					SetArtikel(vakoArtikel, csaOnSuccess, csaOnError, true, retryOnce);
				}

				if (csaErrors.Count > 0)
				{
					onError(csaErrors);
					return;
				}

				string s = string.Join(" - ", csaSuccesses.Select(x => x.Left(8))).Left(50);

				onSuccess(s);
				return;
			}

			Product product;

			try
			{
				product = GetPelriroProduct(bHasVariants ? vakos[0] : artikel, calledFromGroupChild);
			}
			catch (Exception ex)
			{
				if (retryOnce)
				{
					SetArtikel(artikel, onSuccess, onError, calledFromGroupChild, false);

					return;
				}

				Log.Warning(ex, Shop);
				onError(new ItemError(ex).ToList());
				return;
			}

			if (product == null)
			{
				onError(ItemError.Artikel.Allgemeines.ArticleNotFound.ToList());
				return;
			}

			string sProductTypeId;
			string sTaxId;
			List<Image> images;

			try
			{
				// The type, tax and image checks match AddArtikel, so the draft used for
				// comparison is built the same way as on create.
				sProductTypeId = GetProductTypeId(artikel);

				if (string.IsNullOrEmpty(sProductTypeId))
				{
					csaErrors.Add(ItemError.Kategorien.CategoryIdIsMissing);
				}

				sTaxId = GetTaxId(artikel.MwSt.Satz);

				if (string.IsNullOrEmpty(sTaxId))
				{
					csaErrors.Add(ItemError.Artikel.Preise.TaxError);
				}

				List<ArtikelBild> bilder = GetCheckedArtikelBilder(artikel, Wawi, Unicorn, Shop, LicenceKey);

				if (vakoArtikle == 0 & calledFromGroupChild)
				{
					bilder = bilder.FindAll(x => x.Source == ArtikelBildSource.Artikel);
				}

				if (bilder.Count == 0)
				{
					csaErrors.Add(ItemError.Artikel.Bilder.ArticleMustHaveAtLeastOnePicture);
				}

				images = PelriroHelper.GetImages(bilder);

				if (csaErrors.Count > 0)
				{
					onError(csaErrors);
					return;
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex, Shop);
				onError(new ItemError(ex).ToList());
				return;
			}

			ProductDraft productDraft;

			try
			{
				var mappings = PelriroHelper.ToTupleList(_shopSettings.AttributToPelriroAttributMapping);

				productDraft = PelriroHelper.MakeProductDraft(artikel, sProductTypeId, sTaxId, mappings);

				if (vakoArtikle == 0)
				{
					Tuple<string, ProductVariantDraft> draftTuple = ArtikelToDraft(artikel, images, sProductTypeId, _shopSettings.PricingApiId, mappings, Shop, calledFromGroupChild);
					string error = draftTuple.Item1;

					if (error != null)
					{
						csaErrors.Add(new ItemError(new Exception(error)));
					}
					else
					{
						productDraft.MasterVariant = draftTuple.Item2;
					}
				}
				else if (bHasVariants)
				{
					Tuple<string, ProductVariantDraft> draftTuple = ArtikelToDraft(vakos[0], images, sProductTypeId, _shopSettings.PricingApiId, mappings, Shop, calledFromGroupChild);
					string error = draftTuple.Item1;

					if (error != null)
					{
						csaErrors.Add(new ItemError(new Exception(error)));
					}
					else
					{
						productDraft.MasterVariant = draftTuple.Item2;
					}

					productDraft.Variants = new List<ProductVariantDraft>();

					for (int i = 1; i < vakoArtikle; i++)
					{
						Tuple<string, ProductVariantDraft> variantTuple = ArtikelToDraft(vakos[i], images, sProductTypeId, _shopSettings.PricingApiId, mappings, Shop, calledFromGroupChild);
						string variantError = variantTuple.Item1;

						if (variantError != null)
						{
							csaErrors.Add(new ItemError(new Exception(variantError)));
						}
						else
						{
							ProductVariantDraft productVariantDraft = variantTuple.Item2;

							if (productVariantDraft != null)
							{
								productDraft.Variants.Add(productVariantDraft);
							}
							else
							{
								csaErrors.Add(ItemError.Artikel.Varianten.VariantPropertyMissing);
							}
						}
					}
				}

				if (csaErrors.Count > 0)
				{
					onError(csaErrors);
					return;
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex, Shop);
				onError(new ItemError(ex).ToList());
				return;
			}

			try
			{
				List<string> csaProductDraftErrors = CheckProductDraft(productDraft, sProductTypeId);

				if (csaProductDraftErrors != null && csaProductDraftErrors.Count > 0)
				{
					foreach (string s in csaProductDraftErrors)
					{
						csaErrors.Add(new ItemError(new Exception(s)));
					}
				}

				if (csaErrors.Count > 0)
				{
					onError(csaErrors);
					return;
				}

				List<UpdateAction> updateActions = new List<UpdateAction>();

				ProductData currentProductData = product.MasterData.Current;

				// Name, slug and description use the LocalizedString comparison below, which
				// treats two empty values as equal.
				if (!Equals(currentProductData.Name, productDraft.Name))
				{
					updateActions.Add(new ChangeNameAction(productDraft.Name));
				}

				if (!Equals(currentProductData.Slug, productDraft.Slug))
				{
					updateActions.Add(new ChangeSlugAction(productDraft.Slug));
				}

				if (!Equals(currentProductData.Description, productDraft.Description))
				{
					updateActions.Add(new SetDescriptionAction(productDraft.Description));
				}

				ProductVariant pv    = currentProductData.MasterVariant;
				string         pvSku = pv.Sku;

				ProductVariantDraft pvDraft = productDraft.MasterVariant;
				bool                bDiff   = false;

				// Images are compared by URL. Current images missing from the draft are removed,
				// and for a variant product the removal is issued for every child SKU, since all
				// variants share the draft's images.
				foreach (Image pelriroImage in pv.Images)
				{
					if (pvDraft.Images.Find(x => x.Url == pelriroImage.Url) != null)
						continue;

					bDiff = true;

					if (vakos.Count == 0)
					{
						updateActions.Add(new RemoveImageAction(pelriroImage.Url, null, pvSku));
					}
					else
					{
						foreach (VakoArtikel vakoArtikel in vakos)
						{
							updateActions.Add(new RemoveImageAction(pelriroImage.Url, null, vakoArtikel.ArtikelNummer));
						}
					}
				}

				// Draft images not yet on the product are added, again once per SKU for variant
				// products.
				foreach (Image wawiImage in pvDraft.Images)
				{
					if (pv.Images.Find(x => x.Url == wawiImage.Url) != null)
						continue;

					bDiff = true;

					if (vakos.Count == 0)
					{
						updateActions.Add(new AddExternalImageAction(wawiImage, null, pvSku));
					}
					else
					{
						foreach (VakoArtikel vakoArtikel in vakos)
						{
							updateActions.Add(new AddExternalImageAction(wawiImage, null, vakoArtikel.ArtikelNummer));
						}
					}
				}

				// After any image change, every draft image is moved to its index in the draft so
				// the final order matches it. A draft order of B, A places B at 0 and A at 1.
				if (bDiff)
				{
					for (int i = 0; i < pvDraft.Images.Count; i++)
					{
						Image wawiImage = pvDraft.Images[i];

						if (vakos.Count == 0)
						{
							updateActions.Add(new MoveImageToPositionAction(wawiImage.Url, i, null, pvSku));
						}
						else
						{
							foreach (VakoArtikel vakoArtikel in vakos)
							{
								updateActions.Add(new MoveImageToPositionAction(wawiImage.Url, i, null, vakoArtikel.ArtikelNummer));
							}
						}
					}
				}

				// Attributes are matched by name through this comparer, and the product type
				// supplies each attribute's required flag and constraint.
				PelriroApiHelper.AttributeNameEqualityComparer cAttributeComparison = new PelriroApiHelper.AttributeNameEqualityComparer();

				ProductType productType = _apiHelper.GetProductType(sProductTypeId, "SetArtikel");

				// Attributes on the product but missing from the draft are cleared. A required one
				// cannot be cleared, so the whole update stops with an error. SameForAll
				// attributes are cleared on every variant, others only on the master SKU.
				foreach (Attribute pelriroDel in pv.Attributes.Except(pvDraft.Attributes, cAttributeComparison))
				{
					if (pelriroDel.Name.EqualsAny(IgnoreAttributeUpdates, StringComparison.Ordinal))
						continue;

					AttributeDefinition ad = productType.Attributes.Find(x => x.Name.Equals(pelriroDel.Name, StringComparison.OrdinalIgnoreCase));

					if (ad.IsRequired == true)
					{
						csaErrors.Add(ItemError.Artikel.Attribute.InvalidAttributeProperty);

						onError(csaErrors);
						return;
					}

					if (ad.AttributeConstraint == AttributeConstraint.SameForAll)
					{
						SetAttributeInAllVariantsAction setAttributeInAllVariantsAction = new SetAttributeInAllVariantsAction(pelriroDel.Name);

						updateActions.Add(setAttributeInAllVariantsAction);
					}
					else
					{
						SetAttributeAction setAttributeAction = new SetAttributeAction(pelriroDel.Name, null, pvSku);

						updateActions.Add(setAttributeAction);
					}
				}

				// Draft attributes missing on the product are set to the draft value, across all
				// variants when the type marks them SameForAll.
				foreach (Attribute wawiAdd in pvDraft.Attributes.Except(pv.Attributes, cAttributeComparison))
				{
					if (wawiAdd.Name.EqualsAny(IgnoreAttributeUpdates, StringComparison.Ordinal))
						continue;

					if (productType.Attributes.Find(x => x.Name.Equals(wawiAdd.Name, StringComparison.OrdinalIgnoreCase)).AttributeConstraint == AttributeConstraint.SameForAll)
					{
						SetAttributeInAllVariantsAction setAttributeInAllVariantsAction = new SetAttributeInAllVariantsAction(wawiAdd.Name) {Value = wawiAdd.Value};

						updateActions.Add(setAttributeInAllVariantsAction);
					}
					else
					{
						SetAttributeAction setAttributeAction = new SetAttributeAction(wawiAdd.Name, null, pvSku) {Value = wawiAdd.Value};

						updateActions.Add(setAttributeAction);
					}
				}
#pragma warning disable 618
				// Attributes present on both sides are rewritten only when the type-aware
				// comparison finds the values different. Names listed in IgnoreAttributeUpdates
				// are skipped in all three passes.
				foreach (Attribute pelriroCheck in pv.Attributes.Intersect(pvDraft.Attributes, cAttributeComparison))
				{
					if (pelriroCheck.Name.EqualsAny(IgnoreAttributeUpdates, StringComparison.Ordinal))
						continue;

					Attribute wawiCheck = pvDraft.Attributes.Find(x => x.Name == pelriroCheck.Name);

					if (IsAttributeEqual(sProductTypeId, pelriroCheck, wawiCheck))
						continue;

					if (productType.Attributes.Find(x => x.Name.Equals(wawiCheck.Name, StringComparison.OrdinalIgnoreCase)).AttributeConstraint == AttributeConstraint.SameForAll)
					{
						SetAttributeInAllVariantsAction setAttributeInAllVariantsAction = new SetAttributeInAllVariantsAction(wawiCheck.Name) {Value = wawiCheck.Value};

						updateActions.Add(setAttributeInAllVariantsAction);
					}
					else
					{
						SetAttributeAction setAttributeAction = new SetAttributeAction(wawiCheck.Name, null, pvSku) {Value = wawiCheck.Value};

						updateActions.Add(setAttributeAction);
					}
				}
#pragma warning restore 618

				// The existing product is also validated against the type, and its errors block
				// the update.
				csaProductDraftErrors = CheckProduct(product, sProductTypeId);

				if (csaProductDraftErrors != null && csaProductDraftErrors.Count > 0)
				{
					foreach (string s in csaProductDraftErrors)
					{
						csaErrors.Add(new ItemError(new Exception(s)));
					}
				}

				if (csaErrors.Count > 0)
				{
					onError(csaErrors);
					return;
				}

				// A changed article number on the master variant is sent as a SKU update for
				// variant 1.
				if (pv.Sku != pvDraft.Sku)
				{
					updateActions.Add(new SetSkuAction(1) {Sku = artikel.ArtikelNummer});
				}

				// All collected actions go out in one request, and with none no call is made.
				if (updateActions.Count > 0)
				{
					Tuple<List<commercetools.Common.ErrorMessage>, Product> updateProductTuple = _apiHelper.UpdateProduct(product, updateActions, "SetArtikel");

					List<commercetools.Common.ErrorMessage> updateErrors = updateProductTuple.Item1;

					if (updateErrors != null)
					{
						csaErrors.AddRange(PelriroHelper.ErrorMessagesToItemErrors(updateErrors, Shop));

						onError(csaErrors);
						return;
					}

					product = updateProductTuple.Item2;

					if (product == null)
					{
						csaErrors.Add(ItemError.Artikel.Allgemeines.ArticleNotFound);

						onError(csaErrors);
						return;
					}

					if (artikel.ShopId != product.Id)
					{
						artikel.ShopId = product.Id;
					}
				}

				// Stock and price follow the product update. Children run with a null onSuccess,
				// which that method tolerates, and their errors are collected before one result is
				// reported.
				if (vakos.Count == 0)
				{
					SetArtikelQuickBestandPreis(artikel, onSuccess, onError, calledFromGroupChild);
				}
				else
				{
					vakoArtikle = vakos.Count;

					for (int i = 0; i < vakoArtikle; i++)
					{
						SetArtikelQuickBestandPreis(vakos[i], null, errorList => { csaErrors.AddRange(errorList); }, calledFromGroupChild);
					}

					if (csaErrors.Count > 0)
					{
						onError(csaErrors);
						return;
					}

					onSuccess(artikel.ShopId);
				}
			}
			catch (Exception ex)
			{
				if (retryOnce)
				{
					SetArtikel(artikel, onSuccess, onError, calledFromGroupChild, false);

					return;
				}

				Log.Warning(ex, Shop);
				onError(new ItemError(ex).ToList());
				return;
			}

			Log.Verbose("Set artikel {0}", artikel);
		}

		/// <summary>
		/// Compares localized texts. Both null or both empty count as equal, and exactly one empty
		/// counts as different. Otherwise the language-to-text maps must be equivalent. Calls with
		/// two LocalizedString arguments bind to this overload instead of object.Equals.
		/// </summary>
		private static bool Equals(LocalizedString lhs, LocalizedString rhs)
		{
			if (lhs == null && rhs == null)
				return true;

			if (lhs == null || rhs == null)
				return false;

			if (ReferenceEquals(lhs, rhs))
				return true;

			if (lhs.IsEmpty() && rhs.IsEmpty())
				return true;

			if (lhs.IsEmpty() || rhs.IsEmpty())
				return false;

			if (ReferenceEquals(lhs.Values, rhs.Values))
				return true;

			return lhs.Values.IsEquivalentTo(rhs.Values);
		}

		/// <summary>
		/// Looks up the attribute definition by name, ignoring case. With no definition it reports
		/// a difference, so the value gets rewritten.
		/// </summary>
		private bool IsAttributeEqual(string productTypeId, Attribute old, Attribute current)
		{
			ProductType productType = _apiHelper.GetProductType(productTypeId, "IsAttributeEqual");
#pragma warning disable 618
			AttributeDefinition ad = productType.Attributes.Find(x => x.Name.Equals(old.Name, StringComparison.OrdinalIgnoreCase));
#pragma warning restore 618
			if (ad == null)
				return false;

			return PelriroHelper.IsAttributeEqual(ad.Type, old, current, false);
		}

		/// <summary>
		/// The quick update goes through the full SetArtikel path.
		/// </summary>
		public override void SetArtikelQuick(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
		{
			SetArtikel(artikel, onSuccess, onError, false, true);
		}

		/// <summary>
		/// Sends stock and price only when they differ from the cached article record. Without a
		/// cached record both stay at -1, which forces both updates unless the article's own values
		/// are -1.
		/// </summary>
		private void SetArtikelQuickBestandPreis(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError, bool calledFromGroupChild)
		{
			Log.Verbose("Quick Set artikel 2 {0}", artikel);

			int     cachedLagerbestand = -1;
			decimal cachedFinalPreis   = -1;

			// Cached values come from UArtikel.GetFromShopId for this shop.
			UArtikel cachedArtikel = UArtikel.GetFromShopId(Unicorn, Shop, artikel);

			if (cachedArtikel != null)
			{
				cachedLagerbestand = (int) cachedArtikel.Bestand;
				cachedFinalPreis   = cachedArtikel.FinalPreis;
			}

			int artikelLagerbestand = (int) artikel.Lagerbestand;

			if (cachedLagerbestand != artikelLagerbestand)
			{
				// UpdatePelriroInventory compares again against the marketplace, so a cache
				// mismatch can still end in NotNeededFlag.
				var tupleInventory = UpdatePelriroInventory(artikel, _shopSettings.DeliveryStatementApiId);

				var quickErrorsInventory = tupleInventory.Item1;

				if (quickErrorsInventory != null)
				{
					onError(quickErrorsInventory);
					return;
				}

				Guid gdInventory = tupleInventory.Item2;

				if (gdInventory != Guid.Empty && gdInventory != NotNeededFlag)
				{
					artikel.Option1 = gdInventory;
				}
			}

			// A KeinPreisUpdate attribute that decodes to true ends the method after the stock
			// step and reports success without touching the price.
			var tagPreisUpdateDeaktivieren = artikel.ArtikelAttribute.Find(x => x.Titel == KeinPreisUpdate);

			if (tagPreisUpdateDeaktivieren != null)
			{
				if (tagPreisUpdateDeaktivieren.Wert.DecodeBool() == true)
				{
					if (onSuccess != null)
					{
						onSuccess(artikel.ShopId);
					}

					return;
				}
			}

			decimal artikelFinalPrice = artikel.FinalPreis;

			// Differences under one cent are ignored. Cached 9.99 against 10.00 differs by 0.01
			// and updates, while 10.004 against 10.00 does not.
			if (Math.Abs(cachedFinalPreis - artikelFinalPrice) >= 0.01M)
			{
				var tuplePrice = UpdatePelriroPrice(artikel, _shopSettings.PricingApiId, calledFromGroupChild);

				var quickErrorsPrice = tuplePrice.Item1;

				if (quickErrorsPrice != null)
				{
					onError(quickErrorsPrice);
					return;
				}

				Guid gdPrice = tuplePrice.Item2;

				// Option2 takes whatever id came back. That includes Guid.Empty when no product or
				// price was found, and the current price id during a running promotion.
				artikel.Option2 = gdPrice.ToString();
			}

			if (onSuccess != null)
			{
				onSuccess(artikel.ShopId);
			}
		}

		/// <summary>
		/// Delisting sets the stock to zero on the inventory entry rather than deleting the
		/// product. NotNeededFlag means the stock was already zero. Guid.Empty means no entry came
		/// back and is reported as a failure.
		/// </summary>
		public override void DeleteArtikel(Artikel artikel, Action<string> onSuccess, Action<List<ItemError>> onError)
		{
			// Changes the caller's article, so the zero is what UpdatePelriroInventory compares
			// and sends.
			artikel.Lagerbestand = 0;

			var tupleInventory = UpdatePelriroInventory(artikel, _shopSettings.DeliveryStatementApiId);

			var deleteErrorsInventory = tupleInventory.Item1;

			if (deleteErrorsInventory != null)
			{
				onError(deleteErrorsInventory);
				return;
			}

			Guid gdInventory = tupleInventory.Item2;

			if (gdInventory == Guid.Empty)
			{
				onError(new List<ItemError> {new ItemError(new Exception("DeleteArtikel.UpdatePelriroInventory to 0 failed"))});
				return;
			}
			else if (gdInventory == NotNeededFlag)
			{
				onSuccess(artikel.ShopId);
				return;
			}

			artikel.Option1 = gdInventory;

			onSuccess(artikel.ShopId);
		}

		/// <summary>
		/// An order reference may be an order id or an order number. A Guid-shaped value is tried
		/// as an id first, and anything else goes straight to the number lookup.
		/// </summary>
		private Order GetPelriroOrder(string orderNumber)
		{
			Order order = null;

			if (Guid.TryParse(orderNumber, out Guid id))
			{
				order = _apiHelper.GetOrder(orderNumber, "GetPelriroOrder");
			}

			if (order == null)
			{
				order = _apiHelper.GetOrderByOrderNumber(orderNumber, "GetPelriroOrder");
			}

			return order;
		}

		/// <summary>
		/// Matches an article to a line item in three steps. First by line item id held in ShopId,
		/// then by variant key or SKU equal to the article number, then by the article number plus
		/// "-" plus the Variant ID. For example, A100 with Variant ID 2 searches A100-2. Returns
		/// null when nothing matches or the order has no lines.
		/// </summary>
		private LineItem GetLineItem(Order order, Artikel artikel)
		{
			if (order == null)
				throw new ArgumentNullException(nameof(order));

			if (artikel == null)
				throw new ArgumentNullException(nameof(artikel));

			if (order.LineItems.Count == 0)
				return null;

			LineItem li = order.LineItems.Find(x => x.Id == artikel.ShopId);

			if (li != null)
				return li;

			string search = artikel.ArtikelNummer;

			li = order.LineItems.Find(x => x.Variant != null && (x.Variant.Key == search || x.Variant.Sku == search));

			if (li != null)
				return li;

			ArtikelAttribut artvId = GetVariantIdAttribut(artikel);

			if (artvId == null)
				return null;

			if (!int.TryParse(artvId.Wert.Trim(), out int index))
				return null;

			search = $"{artikel.ArtikelNummer}-{index}";

			li = order.LineItems.Find(x => x.Variant != null && (x.Variant.Key == search || x.Variant.Sku == search));

			return li;
		}

		/// <summary>
		/// Reports a shipment. For every shipped article it adds delivery items with parcels and
		/// tracking data and moves the shipped quantity through the line item states up to
		/// shipping, all in one update. It then sets the order to Complete if it is not already.
		/// Articles without a matching line item are logged and skipped.
		/// </summary>
		public override void SetVersendet(BestellVersandInfo info, Action<VersandInfo> onSuccess, Action<List<ItemError>> onError)
		{
			Log.Verbose("Set {0} Versendet", info.Bestellung);

			string sOrderId = info.Bestellung.ShopId;

			Order order = GetPelriroOrder(sOrderId);

			if (order == null)
			{
				onError(ItemError.Bestellungen.OrderNotFound.ToList());
				return;
			}

			List<DeliveryItem> items   = new List<DeliveryItem>();
			List<Parcel>       parcels = new List<Parcel>();

			List<UpdateAction> updateActions = new List<UpdateAction>();

			Tuple<List<commercetools.Common.ErrorMessage>, Order> updateOrderTuple;
			List<commercetools.Common.ErrorMessage>               updateErrors;

			foreach (LieferscheinVersandInfo lvi in info.LieferscheinVersandInfos)
			{
				foreach (Artikel artikel in lvi.Artikel)
				{
					LineItem li = GetLineItem(order, artikel);

					if (li == null)
					{
						// ReSharper disable once RedundantStringFormatCall
						Log.Warning(string.Format("Artikel {0} konnte nicht gefunden werden. (Dies ist okay bei Stücklisten und Freipositionen)", artikel), Shop);
						continue;
					}

					int menge = (int) artikel.Menge;

					// Splits the shipped quantity over the tracking entries from last to first.
					// Every entry except the first takes one unit, and the first takes the rest.
					// With 3 units and 2 entries, entry 1 gets 1 and entry 0 gets 2. With 1 unit
					// and 3 entries, only the last entry gets a parcel.
					for (int i = lvi.VersandInfos.Count - 1; i >= 0; i--)
					{
						if (menge == 0)
							break;

						VersandInfo vi = lvi.VersandInfos[i];

						string dienstleister = MapVersandDienstleister(vi.TryMapVersandDienstleister());
						string trackingNr    = vi.TrackingNummer;

						dynamic di = new ExpandoObject();
						di.id       = li.Id;
						di.quantity = i == 0 ? menge : 1;

						menge -= di.quantity;

						// The dynamic object is assigned to DeliveryItem, and that conversion is
						// resolved at run time.
						DeliveryItem deliveryItem = di;

						items.Add(deliveryItem);

						dynamic p = new ExpandoObject();
						// Each parcel gets a fresh random id.
						p.id           = Guid.NewGuid().ToString();
						// The parcel date falls back from the shipping date to the creation date,
						// then to the delivery note's date, then to now.
						p.createdAt    = vi.Versanddatum ?? vi.Erstelldatum ?? lvi.Erstellt ?? DateTime.Now;

						dynamic td = new ExpandoObject();
						td.trackingId          = trackingNr;
						td.carrier             = dienstleister;
						td.provider            = string.Empty;
						td.providerTransaction = string.Empty;
						td.isReturn            = false;

						p.trackingData = td;

						dynamic p2 = new ExpandoObject();
						// Measurements are sent as zeros.
						p2.heightInMillimeter = 0;
						p2.lengthInMillimeter = 0;
						p2.widthInMillimeter  = 0;
						p2.weightInGram       = 0;

						p.measurements = p2;

						Parcel parcel = p;

						parcels.Add(parcel);
					}

					string dItemId  = li.Id;
					// The shipped quantity is now spent against the line item's states in their
					// listed order. A state with more units than remain is cut to what remains, so
					// 3 shipped against states of 2 and 5 moves 2 and then 1.
					int    dQuanity = (int) artikel.Menge;

					foreach (ItemState itemState in li.State)
					{
						if (dQuanity == 0)
							break;

						if (itemState.Quantity == null)
							continue;

						int itemState_quantity = itemState.Quantity.Value;

						if (itemState_quantity == 0)
							continue;

						if (itemState.State == null)
							continue;

						if (dQuanity == itemState_quantity)
						{
							dQuanity -= itemState_quantity;
						}
						else if (dQuanity > itemState_quantity)
						{
							dQuanity -= itemState_quantity;
						}
						else if (dQuanity < itemState_quantity)
						{
							itemState_quantity = dQuanity;

							dQuanity -= itemState_quantity;
						}

						PelriroHelper.LineItemStates.LineItemState lis = PelriroHelper.LineItemStates.GetById(itemState.State.Id);

						// Each state is walked one step at a time up to shipping: Initial needs
						// three transitions, exported two, and open one.
						if (lis == PelriroHelper.LineItemStates.Initial)
						{
							updateActions.Add(new TransitionLineItemStateAction(dItemId, itemState_quantity, PelriroHelper.LineItemStates.Initial.Ref, PelriroHelper.LineItemStates.exported.Ref));
							updateActions.Add(new TransitionLineItemStateAction(dItemId, itemState_quantity, PelriroHelper.LineItemStates.exported.Ref, PelriroHelper.LineItemStates.open.Ref));
							updateActions.Add(new TransitionLineItemStateAction(dItemId, itemState_quantity, PelriroHelper.LineItemStates.open.Ref, PelriroHelper.LineItemStates.shipping.Ref));
						}
						else if (lis == PelriroHelper.LineItemStates.exported)
						{
							updateActions.Add(new TransitionLineItemStateAction(dItemId, itemState_quantity, PelriroHelper.LineItemStates.exported.Ref, PelriroHelper.LineItemStates.open.Ref));
							updateActions.Add(new TransitionLineItemStateAction(dItemId, itemState_quantity, PelriroHelper.LineItemStates.open.Ref, PelriroHelper.LineItemStates.shipping.Ref));
						}
						else if (lis == PelriroHelper.LineItemStates.open)
						{
							updateActions.Add(new TransitionLineItemStateAction(dItemId, itemState_quantity, PelriroHelper.LineItemStates.open.Ref, PelriroHelper.LineItemStates.shipping.Ref));
						}
						else if (lis == PelriroHelper.LineItemStates.shipping)
						{
							// Quantity already in shipping needs no transition.
						}
						else
						{
							Log.Warning("We should not be here");
						}
					}
				}
			}

			// All delivery items go out as one delivery in the same request as the state
			// transitions.
			if (items.Count > 0)
			{
				AddDeliveryAction addDeliveryAction = new AddDeliveryAction(items) {Parcels = parcels};
				updateActions.Add(addDeliveryAction);
			}

			if (updateActions.Count > 0)
			{
				updateOrderTuple = _apiHelper.UpdateOrder(order, updateActions, "SetVersendet");
				updateErrors     = updateOrderTuple.Item1;
				if (updateErrors != null)
				{
					onError(PelriroHelper.ErrorMessagesToItemErrors(updateErrors, Shop));
					return;
				}

				order = updateOrderTuple.Item2;
			}

			// Completing the order is a second request, using the order returned by the first
			// request when there was one.
			if (order.OrderState != OrderState.Complete)
			{
				ChangeOrderStateAction changeOrderStateAction = new ChangeOrderStateAction(OrderState.Complete);

				updateOrderTuple = _apiHelper.UpdateOrder(order, changeOrderStateAction, "SetVersendet");
				updateErrors     = updateOrderTuple.Item1;
				if (updateErrors != null)
				{
					onError(PelriroHelper.ErrorMessagesToItemErrors(updateErrors, Shop));
					return;
				}
			}

			// Success is reported once per tracking entry, including entries that produced no
			// parcel.
			foreach (LieferscheinVersandInfo lvi in info.LieferscheinVersandInfos)
			{
				foreach (VersandInfo vi in lvi.VersandInfos)
				{
					onSuccess(vi);
				}
			}
		}

		/// <summary>
		/// Reports a return. A bill-of-materials article counts as returned only when all of its
		/// components are in the return, and each complete set becomes one returned unit of the
		/// parent line. Remaining positions are matched to line items one by one. All transitions
		/// from shipping to returnProcessed and one return info are sent together, followed by a
		/// shipment state of Returned.
		/// </summary>
		public override void SetReturned(BestellRetourInfo bestellRetourInfo, Action<string> onSuccess, Action<List<ItemError>> onError)
		{
			Log.Verbose("Set {0} returned", bestellRetourInfo.Bestellung);

			string sOrderId = bestellRetourInfo.Bestellung.ShopId;

			Order order = GetPelriroOrder(sOrderId);

			if (order == null)
			{
				onError(ItemError.Bestellungen.OrderNotFound.ToList());
				return;
			}

			List<UpdateAction>            updateActions = new List<UpdateAction>();
			List<ReturnItemDraft>         items         = new List<ReturnItemDraft>();
			var                           retourToPelriro  = PelriroHelper.ToTupleList(_shopSettings.RetoureToPelriroRetoureMapping);
			DateTime?                     dtRetour      = bestellRetourInfo.Erstellt;
			// These are the articles with component children, and the loop bound allows one pass
			// per possible unit. Two such articles of quantity 1 each give max(2, 1) * 2 = 4
			// passes, and none gives 0 passes.
			List<Artikel>                 multiArt      = bestellRetourInfo.Bestellung.Artikel.Where(x => x.Stücklistenkinder.Count > 0).ToList();
			int                           max           = Math.Max((int) multiArt.Sum(x => x.Menge), 1) * multiArt.Count;
			for (int i = 0; i < max; i++)
			{
				if (bestellRetourInfo.Artikel.Count == 0)
					break;

				foreach (Artikel retAmulti in multiArt)
				{
					// A copy is checked off on each pass, so the article's own component list
					// stays intact.
					List<Artikel> toRemove = retAmulti.Stücklistenkinder.Clone();
					string        retGrund = string.Empty;
					// A component counts as present when some position holds it with a count of at
					// least the component's quantity. The first mapped reason found becomes the
					// reason for the set.
					for (int j = toRemove.Count - 1; j >= 0; j--)
					{
						Artikel reArticle = toRemove[j];

						RetourenArtikel remover = bestellRetourInfo.Artikel.Find(x => x.Artikel.WawiId == reArticle.WawiId && x.Anzahl > 0 && x.Anzahl >= reArticle.Menge);

						if (remover != null)
						{
							if (string.IsNullOrEmpty(retGrund))
							{
								retGrund = retourToPelriro.Find(x => x.Item1 == remover.Grund)?.Item2.Trim();
							}

							toRemove.RemoveAt(j);
						}
					}

					// When every component is present, each component's quantity is deducted from
					// its positions, positions that reach zero are dropped, and one unit of the
					// parent line is recorded. "99" is used as the comment when no reason was
					// mapped.
					if (toRemove.Count == 0)
					{
						if (string.IsNullOrEmpty(retGrund))
						{
							retGrund = "99";
						}

						foreach (Artikel reArticle in retAmulti.Stücklistenkinder)
						{
							// Walks backwards so that removing a position does not shift the ones
							// still to be visited.
							for (int j = bestellRetourInfo.Artikel.Count - 1; j >= 0; j--)
							{
								RetourenArtikel retURartikel = bestellRetourInfo.Artikel[j];

								Artikel reArtikel = retURartikel.Artikel;

								if (reArtikel != null && reArtikel.WawiId == reArticle.WawiId)
								{
									retURartikel.Anzahl -= reArticle.Menge;
									if (retURartikel.Anzahl == 0)
									{
										bestellRetourInfo.Artikel.RemoveAt(j);
									}
								}
							}
						}

						LineItem li = GetLineItem(order, retAmulti);

						if (li == null)
							continue;

						string itemId = li.Id;

						// Each complete set returns exactly one unit of the parent line.
						updateActions.Add(new TransitionLineItemStateAction(itemId, 1, PelriroHelper.LineItemStates.shipping.Ref, PelriroHelper.LineItemStates.returnProcessed.Ref));

						ReturnItemDraft rid = new ReturnItemDraft(1, itemId, ReturnShipmentState.Returned) {Comment = retGrund};

						items.Add(rid);
					}
				}
			}

			// Leftover positions are handled directly, walking backwards so RemoveAt keeps the
			// remaining indices valid. A position returning more than was ordered is logged and
			// stays in the list.
			for (int i = bestellRetourInfo.Artikel.Count - 1; i >= 0; i--)
			{
				RetourenArtikel retourPos = bestellRetourInfo.Artikel[i];

				Artikel reArticle = retourPos.Artikel;

				if (reArticle == null)
					continue;

				LineItem li = GetLineItem(order, reArticle);

				if (li == null)
				{
					// ReSharper disable once RedundantStringFormatCall
					Log.Warning(string.Format("Artikel {0} konnte nicht gefunden werden, oder die Stückliste wurde nicht komplett retourniert", reArticle), Shop);
					continue;
				}

				if (li.Quantity.HasValue)
				{
					if (li.Quantity.Value < retourPos.Anzahl)
					{
						// ReSharper disable once RedundantStringFormatCall
						Log.Warning(string.Format("Artikel {0} Menge passte nicht. Bestellt {1} , Retourniert {2}", reArticle, li.Quantity.Value, retourPos.Anzahl), Shop);
						continue;
					}
				}

				string grund = retourToPelriro.Find(x => x.Item1 == retourPos.Grund)?.Item2.Trim() ?? "99";
				// At least one unit is sent, even when the position's count is zero or below one.
				int    menge = Math.Max((int) retourPos.Anzahl, 1);
				string itemId = li.Id;

				updateActions.Add(new TransitionLineItemStateAction(itemId, menge, PelriroHelper.LineItemStates.shipping.Ref, PelriroHelper.LineItemStates.returnProcessed.Ref));

				ReturnItemDraft rid = new ReturnItemDraft(menge, itemId, ReturnShipmentState.Returned) {Comment = grund};

				items.Add(rid);

				bestellRetourInfo.Artikel.RemoveAt(i);
			}

			// Positions still left were not matched. They are only logged, and the rest is still
			// sent.
			if (bestellRetourInfo.Artikel.Count != 0)
			{
				Log.Warning("Retoure nicht vollständig verarbeitet", Shop);
			}

			if (items.Count > 0)
			{
				AddReturnInfoAction addReturnInfoAction = new AddReturnInfoAction(items);

				// The return date is set only when the return info has a creation time.
				if (dtRetour != null)
				{
					addReturnInfoAction.ReturnDate = dtRetour.Value;
				}

				updateActions.Add(addReturnInfoAction);
			}

			if (updateActions.Count > 0)
			{
				Tuple<List<commercetools.Common.ErrorMessage>, Order> updateOrderTuple = _apiHelper.UpdateOrder(order, updateActions, "SetReturned");

				List<commercetools.Common.ErrorMessage> updateErrors = updateOrderTuple.Item1;

				if (updateErrors != null)
				{
					onError(PelriroHelper.ErrorMessagesToItemErrors(updateErrors, Shop));
					return;
				}

				order = updateOrderTuple.Item2;

				// The shipment state change is a separate request on the updated order and is sent
				// only when the first request was.
				ChangeShipmentStateAction changeShipmentStateAction = new ChangeShipmentStateAction(ShipmentState.Returned);

				updateOrderTuple = _apiHelper.UpdateOrder(order, changeShipmentStateAction, "SetReturned");

				updateErrors = updateOrderTuple.Item1;

				if (updateErrors != null)
				{
					onError(PelriroHelper.ErrorMessagesToItemErrors(updateErrors, Shop));
					return;
				}

				order = updateOrderTuple.Item2;
			}

			onSuccess(null);
		}

		/// <summary>
		/// Cancels an order. Every quantity in Initial, exported or open is walked step by step to
		/// customerCancelled, while quantities in shipping or already cancelled stay as they are.
		/// The order state then becomes Cancelled if it is not already.
		/// </summary>
		public override void SetStorno(Storno info, Action<string> onSuccess, Action<List<ItemError>> onError)
		{
			Log.Verbose("Set {0} storniert", info.Bestellung);

			string sOrderId = info.Bestellung.ShopId;

			Order order = GetPelriroOrder(sOrderId);

			if (order == null)
			{
				onError(ItemError.Bestellungen.OrderNotFound.ToList());
				return;
			}

			List<UpdateAction> updateActions = new List<UpdateAction>();

			foreach (LineItem li in order.LineItems)
			{
				string itemId = li.Id;

				foreach (ItemState itemState in li.State)
				{
					if (itemState.Quantity == null)
						continue;

					int itemState_quantity = itemState.Quantity.Value;

					if (itemState_quantity == 0)
						continue;

					if (itemState.State == null)
						continue;

					PelriroHelper.LineItemStates.LineItemState lis = PelriroHelper.LineItemStates.GetById(itemState.State.Id);

					if (lis == PelriroHelper.LineItemStates.Initial)
					{
						updateActions.Add(new TransitionLineItemStateAction(itemId, itemState_quantity, PelriroHelper.LineItemStates.Initial.Ref, PelriroHelper.LineItemStates.exported.Ref));
						updateActions.Add(new TransitionLineItemStateAction(itemId, itemState_quantity, PelriroHelper.LineItemStates.exported.Ref, PelriroHelper.LineItemStates.open.Ref));
						updateActions.Add(new TransitionLineItemStateAction(itemId, itemState_quantity, PelriroHelper.LineItemStates.open.Ref, PelriroHelper.LineItemStates.customerCancelled.Ref));
					}
					else if (lis == PelriroHelper.LineItemStates.exported)
					{
						updateActions.Add(new TransitionLineItemStateAction(itemId, itemState_quantity, PelriroHelper.LineItemStates.exported.Ref, PelriroHelper.LineItemStates.open.Ref));
						updateActions.Add(new TransitionLineItemStateAction(itemId, itemState_quantity, PelriroHelper.LineItemStates.open.Ref, PelriroHelper.LineItemStates.customerCancelled.Ref));
					}
					else if (lis == PelriroHelper.LineItemStates.open)
					{
						updateActions.Add(new TransitionLineItemStateAction(itemId, itemState_quantity, PelriroHelper.LineItemStates.open.Ref, PelriroHelper.LineItemStates.customerCancelled.Ref));
					}
					else if (lis != PelriroHelper.LineItemStates.customerCancelled && lis != PelriroHelper.LineItemStates.shipping)
					{
						Log.Warning("We should not be here");
					}
				}
			}

			if (updateActions.Count > 0)
			{
				Tuple<List<commercetools.Common.ErrorMessage>, Order> updateOrderTuple = _apiHelper.UpdateOrder(order, updateActions, "SetStorno");

				List<commercetools.Common.ErrorMessage> updateErrors = updateOrderTuple.Item1;

				if (updateErrors != null)
				{
					onError(PelriroHelper.ErrorMessagesToItemErrors(updateErrors, Shop));
					return;
				}

				order = updateOrderTuple.Item2;
			}

			if (order.OrderState != OrderState.Cancelled)
			{
				ChangeOrderStateAction changeOrderStateAction = new ChangeOrderStateAction(OrderState.Cancelled);

				Tuple<List<commercetools.Common.ErrorMessage>, Order> updateOrderTuple = _apiHelper.UpdateOrder(order, changeOrderStateAction, "SetStorno");

				List<commercetools.Common.ErrorMessage> updateErrors = updateOrderTuple.Item1;

				if (updateErrors != null)
				{
					onError(PelriroHelper.ErrorMessagesToItemErrors(updateErrors, Shop));
					return;
				}
			}

			onSuccess(null);
		}

		/// <summary>
		/// Confirmation is always requested for this marketplace.
		/// </summary>
		public override OrderBestätigung OrderBestätigungsMethode { get; } = OrderBestätigung.Immer;

		/// <summary>
		/// Confirms an order by moving Initial and exported quantities up to open, then switching
		/// an Open order to Confirmed. Orders in any other state keep their state.
		/// </summary>
		public override void SetAuftragsbestätigung(BestellungsInfo info, Action<global::Draderel.Common.Interface.Bestellung> onSuccess, Action<List<ItemError>> onError)
		{
			Log.Verbose("Set {0} auftragsbestätigung", info.Bestellung);

			string sOrderId = info.Bestellung.ShopId;

			Order order = GetPelriroOrder(sOrderId);

			if (order == null)
			{
				onError(ItemError.Bestellungen.OrderNotFound.ToList());
				return;
			}

			List<UpdateAction> updateActions = new List<UpdateAction>();

			foreach (LineItem li in order.LineItems)
			{
				string itemId = li.Id;

				foreach (ItemState itemState in li.State)
				{
					if (itemState.Quantity == null)
						continue;

					int itemState_quantity = itemState.Quantity.Value;

					if (itemState_quantity == 0)
						continue;

					if (itemState.State == null)
						continue;

					PelriroHelper.LineItemStates.LineItemState lis = PelriroHelper.LineItemStates.GetById(itemState.State.Id);

					if (lis == PelriroHelper.LineItemStates.Initial)
					{
						updateActions.Add(new TransitionLineItemStateAction(itemId, itemState_quantity, PelriroHelper.LineItemStates.Initial.Ref, PelriroHelper.LineItemStates.exported.Ref));
						updateActions.Add(new TransitionLineItemStateAction(itemId, itemState_quantity, PelriroHelper.LineItemStates.exported.Ref, PelriroHelper.LineItemStates.open.Ref));
					}
					else if (lis == PelriroHelper.LineItemStates.exported)
					{
						updateActions.Add(new TransitionLineItemStateAction(itemId, itemState_quantity, PelriroHelper.LineItemStates.exported.Ref, PelriroHelper.LineItemStates.open.Ref));
					}
					else if (lis != PelriroHelper.LineItemStates.open && lis != PelriroHelper.LineItemStates.shipping)
					{
						Log.Warning("We should not be here");
					}
				}
			}

			if (updateActions.Count > 0)
			{
				Tuple<List<commercetools.Common.ErrorMessage>, Order> updateOrderTuple = _apiHelper.UpdateOrder(order, updateActions, "SetAuftragsbestätigung");

				List<commercetools.Common.ErrorMessage> updateErrors = updateOrderTuple.Item1;

				if (updateErrors != null)
				{
					onError(PelriroHelper.ErrorMessagesToItemErrors(updateErrors, Shop));
					return;
				}

				order = updateOrderTuple.Item2;
			}

			if (order.OrderState == OrderState.Open)
			{
				ChangeOrderStateAction changeOrderStateAction = new ChangeOrderStateAction(OrderState.Confirmed);

				Tuple<List<commercetools.Common.ErrorMessage>, Order> updateOrderTuple = _apiHelper.UpdateOrder(order, changeOrderStateAction, "SetAuftragsbestätigung");

				List<commercetools.Common.ErrorMessage> updateErrors = updateOrderTuple.Item1;

				if (updateErrors != null)
				{
					onError(PelriroHelper.ErrorMessagesToItemErrors(updateErrors, Shop));
					return;
				}
			}

			onSuccess(info.Bestellung);
		}

		/// <summary>
		/// Cleans up stale orders. Each not completed order created before the cutoff that is still
		/// Confirmed is set to Complete. Failures are logged and the loop continues.
		/// </summary>
		public void HackPelriro()
		{
			List<Order> orders = _apiHelper.GetNotCompletedOrders("HackPelriro");

			if (orders == null)
				return;

			foreach (Order order in orders)
			{
				// DateTime.Today.AddDays(-15) is midnight fifteen days ago, so an order created
				// fifteen days ago at noon is not yet touched.
				if (order.CreatedAt < DateTime.Today.AddDays(-15))
				{
					Log.Info($"Fixing old order {order.OrderNumber} from {order.CreatedAt}");

					if (order.OrderState == OrderState.Confirmed)
					{
						ChangeOrderStateAction changeOrderStateAction = new ChangeOrderStateAction(OrderState.Complete);

						Tuple<List<commercetools.Common.ErrorMessage>, Order> updateOrderTuple = _apiHelper.UpdateOrder(order, changeOrderStateAction, "HackPelriro");

						List<commercetools.Common.ErrorMessage> updateErrors = updateOrderTuple.Item1;

						if (updateErrors != null)
						{
							Log.Info(string.Join(", ", updateErrors.Select(x => x.Message)));
						}
					}
				}
			}

			Log.Info("Fixing done");
		}

		/// <summary>
		/// Each read of this property fetches orders from the marketplace again.
		/// </summary>
		public override List<Bestellung> Bestellungen => GetBestellungen();

		/// <summary>
		/// HandleAllOrders acts as a one-shot switch. It is read, reset and saved before fetching,
		/// so only this run imports all orders, completed ones included, and later runs fetch only
		/// orders that are not completed.
		/// </summary>
		private List<Bestellung> GetBestellungen()
		{
			List<Bestellung> bestellungen = new List<Bestellung>();

			bool handleAllOrders = _shopSettings.HandleAllOrders;

			_shopSettings.HandleAllOrders = false;
			// The reset flag is saved immediately, before any order is fetched.
			ShopSettings.Save(Unicorn, Shop, _shopSettings, nameof(PelriroConnector), true);

			List<Order> orders;

			if (handleAllOrders)
			{
				orders = _apiHelper.GetAllOrders("GetBestellungen");
			}
			else
			{
				orders = _apiHelper.GetNotCompletedOrders("GetBestellungen");
			}

			if (orders == null)
				return bestellungen;

			foreach (Order order in orders)
			{
				Bestellung bestellung = OrderToBestellung(order, handleAllOrders);

				if (bestellung != null)
				{
					bestellungen.Add(bestellung);
				}
			}

			return bestellungen;
		}

		/// <summary>
		/// Builds an order record marked as new. Completed orders are dropped unless all orders are
		/// being imported. Amounts arrive in cents, so 1999 becomes 19.99, and a missing amount
		/// counts as zero.
		/// </summary>
		private Bestellung OrderToBestellung(Order order, bool handleAllOrders)
		{
			if (!handleAllOrders)
            {
            	if (order.OrderState == OrderState.Complete)
            		return null;
            }
            
            Bestellung bestellung=new Bestellung();
            bestellung.Shop = Shop.Convert();
			// The order number, not the order id, becomes the ShopId. GetPelriroOrder therefore falls
			// back to lookup by order number.
			bestellung.ShopId = order.OrderNumber;
			bestellung.BestellStatus = Status.Neu;
			// The paid flag comes from the shop setting, not from the order's payment state.
			bestellung.Paid = ShopSettings.ZahlungUebernehmen;
			bestellung.Bestelldatum = order.CreatedAt;
			bestellung.Gesamtkosten = (order.TotalPrice.CentAmount ?? 0) / 100.0M;
			string currency = order.TotalPrice.CurrencyCode;
			bestellung.Waehrung = GetWaehrung(currency);
			// A missing shipping price counts as zero.
			bestellung.Versandkosten = (order.ShippingInfo.Price?.CentAmount ?? 0) / 100.0M;
			string customerEmail = order.CustomerEmail;
			// The invoice mail prefers the billing address mail over the order's customer mail.
			bestellung.MailReOriginal = order.BillingAddress.Email ?? customerEmail;
			bestellung.Lieferanschrift = AddressToAnschrift(order.ShippingAddress);
			bestellung.Rechnungsanschrift = AddressToAnschrift(order.BillingAddress);
			string customerId = order.CustomerId;
			// A registered customer is loaded from the marketplace, and if that load returns
			// nothing the order has no Kunde. Guest orders build the customer from the billing
			// address.
			if (customerId != null)
			{
				Customer customer = _apiHelper.GetCustomer(customerId, "OrderToBestellung");
				if (customer != null)
				{
					bestellung.Kunde = CustomerToKunde(customer, customerEmail);
				}
			}
			else
			{
				bestellung.Kunde = AddressToKunde(order.BillingAddress, customerEmail) ?? AddressToKunde(order.ShippingAddress, customerEmail);
			}
			bestellung.Zahlungsart = Zahlungsart.Pelriro;
            bestellung.Artikel.AddRange(LineItemsToArtikels(order.LineItems));

			return bestellung;
		}

		/// <summary>
		/// Converts line items lazily, so the null check and conversions run only when the sequence
		/// is enumerated, which AddRange in OrderToBestellung does right away. ShopId is the line
		/// item id, which GetLineItem later matches first. Names use the German text and amounts
		/// are converted from cents.
		/// </summary>
		private static IEnumerable<Artikel> LineItemsToArtikels(IEnumerable<LineItem> lineItems)
		{
			if (lineItems == null)
				throw new ArgumentNullException(nameof(lineItems));

			foreach (LineItem lineItem in lineItems)
			{
				decimal taxedPrice   = (lineItem.Price.Value.CentAmount ?? 0) / 100.0M;
				decimal totalPrice   = (lineItem.TotalPrice.CentAmount ?? 0) / 100.0M;
				string  pelriroLinieItemId = lineItem.Id;
				ProductVariant variant = lineItem.Variant;
				Artikel artikel = new Artikel
				{
					ArtikelNummer = variant.Sku,
					ShopId = pelriroLinieItemId,
					Name = lineItem.Name.GetValue("de"),
					Menge = lineItem.Quantity ?? 0,
					Preis = taxedPrice,
					GesamtPreis = totalPrice
				};
				
				yield return artikel;
			}
		}

		/// <summary>
		/// Maps a marketplace customer. Benutzername is first and last name joined and trimmed, so
		/// a customer with only a last name gets just that. The mail falls back to the order's mail
		/// through WithFallback.
		/// </summary>
		private static Kunde CustomerToKunde(Customer customer, string fallbackCustomerEmail)
		{
			if (customer == null)
				throw new ArgumentNullException(nameof(customer));

			if (!string.IsNullOrEmpty(customer.Password))
			{
				Console.WriteLine(
					"\r\n" +
					" ROFL:ROFL:ROFL:ROFL\r\n" +
					"         _^___\r\n" +
					" L    __/   [] \\\r\n" +
					"LOL===__        \\\r\n" +
					" L      \\________]\r\n" +
					"         I   I\r\n" +
					"        --------/\r\n");
			}

			Kunde kunde = new Kunde
			{
				Kundennummer = customer.CustomerNumber,
				MarktplatzKundennummer =customer.Id,
				Geburtstag = customer.DateOfBirth.HasValue ? customer.DateOfBirth.Value.ToString() : null,
				UStId = customer.VatId,
				Benutzername = (customer.FirstName + " " + customer.LastName).Trim(),

				Firma = customer.CompanyName,
				Titel = customer.Title,
				Vorname = customer.FirstName,
				Nachname = customer.LastName,
				Email = customer.Email.WithFallback(fallbackCustomerEmail)
			};

			return kunde;
		}

		/// <summary>
		/// Builds a customer from an address. The note field puts a literal "Appartment: " label
		/// between the extra address info and the apartment and building, so the label appears even
		/// when those are empty.
		/// </summary>
		private Kunde AddressToKunde(Address adress, string fallbackCustomerEmail)
		{
			Kunde kunde = new Kunde {Benutzername = (adress.FirstName + " " + adress.LastName).Trim(), Firma = adress.Company, Titel = adress.Title, Anrede = adress.Salutation, Vorname = adress.FirstName, Nachname = adress.LastName, Email = adress.Email.WithFallback(fallbackCustomerEmail)};

			kunde.Adresse = new Adresse
			{
				Straße          = adress.StreetName,
				Hausnummer      = adress.StreetNumber,
				Anmerkung       = adress.AdditionalAddressInfo + adress.AdditionalStreetInfo + "Appartment: " + adress.Apartment + adress.Building,
				Ort             = adress.City,
				PLZ             = adress.PostalCode,
				Bundesland      = adress.State,
				Land            = Land.GetLandFromIso(adress.Country),
			};

			return kunde;
		}


		/// <summary>
		/// Maps an address field by field. The note concatenates extra info, street info, apartment
		/// and building without separators, and the building also goes into FirmenZusatz.
		/// </summary>
		private static Anschrift AddressToAnschrift(Address address)
		{
			if (address == null)
				throw new ArgumentNullException(nameof(address));

			return new Anschrift
			{
				Firma = address.Company,
				FirmenZusatz = address.Building,
				Titel = address.Title,
				Anrede = address.Salutation,
				Vorname = address.FirstName,
				Nachname = address.LastName,
				Telefon = address.Phone,
				Mobil = address.Mobile,
				Email = address.Email,
				Adresse = new Adresse
				{
					Straße = address.StreetName,
					Hausnummer = address.StreetNumber,

					Anmerkung = 
						address.AdditionalAddressInfo + 
						address.AdditionalStreetInfo + 
						address.Apartment + 
						address.Building,
					
					Ort = address.City,
					PLZ = address.PostalCode,
					Bundesland = address.State,
					Land = Land.GetLandFromIso(address.Country),
				}
			};
		}

		/// <summary>
		/// Maps order states: Open to Eingegangen, Confirmed and null to Neu, Complete to
		/// Versendet, Cancelled to Storniert. Any other value throws.
		/// </summary>
		private static Status OrderStateToBestellStatus(OrderState? orderState)
		{
			switch (orderState)
			{
				case OrderState.Open:        return Status.Eingegangen;
				case OrderState.Confirmed:   return Status.Neu;
				case OrderState.Complete:    return Status.Versendet;
				case OrderState.Cancelled:   return Status.Storniert;
				case null:                   return Status.Neu;
				default:                     throw new ArgumentOutOfRangeException(nameof(orderState), orderState, null);
			}
		}

		/// <summary>
		/// Only CreditOwed and Paid count as paid. Null counts as unpaid and unknown values throw.
		/// </summary>
		private static bool OrderPaymentStateToBestellungBezahlt(PaymentState? paymentState)
		{
			switch (paymentState)
			{
				case PaymentState.BalanceDue:    return false;
				case PaymentState.Failed:        return false;
				case PaymentState.Pending:       return false;
				case PaymentState.CreditOwed:    return true;
				case PaymentState.Paid:          return true;
				case null:                       return false;

				default:
					throw new ArgumentOutOfRangeException(nameof(paymentState), paymentState, null);
			}
		}

		/// <summary>
		/// No base fields, article fields or categories are asserted, and each of these methods
		/// returns an empty list.
		/// </summary>
		public override List<ArtikelBaseFields> AssertBase()
		{
			List<ArtikelBaseFields> returnData = new List<ArtikelBaseFields>();
			
			return returnData;
		}

		public override List<ArtikelFields> AssertArtikel()
		{
			List<ArtikelFields> returnData = new List<ArtikelFields>();
			
			return returnData;
		}

		public override List<KategorieFields> AssertKategorien()
		{
			List<KategorieFields> returnData = new List<KategorieFields>();
			
			return returnData;
		}

		/// <summary>
		/// A Guid-shaped key is tried as a product type id first, then any key is tried as a type
		/// name. The base class answers when neither lookup finds a type.
		/// </summary>
		public override string GetPortalIdFromKey(string categoryNameOrId)
		{
			if (categoryNameOrId == null)
				return null;

			ProductType productType = null;
			
			if (Guid.TryParse(categoryNameOrId, out _))
			{
				productType = _apiHelper.GetProductType(categoryNameOrId, "GetPortalIdFromKey");
			}

			if (productType == null)
			{
				productType = _apiHelper.GetProductTypeByName(categoryNameOrId, "GetPortalIdFromKey");
			}

			return productType?.Id ?? base.GetPortalIdFromKey(categoryNameOrId);
		}

		/// <summary>
		/// Same two-step lookup as GetPortalIdFromKey, but returns the type's name.
		/// </summary>
		private string GetPortalNameFromKey(string categoryNameOrId)
		{
			if (categoryNameOrId == null)
				return null;

			ProductType productType = null;

			if (Guid.TryParse(categoryNameOrId, out _))
			{
				productType = _apiHelper.GetProductType(categoryNameOrId, "GetPortalNameFromKey");
			}

			if (productType == null)
			{
				productType = _apiHelper.GetProductTypeByName(categoryNameOrId, "GetPortalNameFromKey");
			}

			return productType?.Name ?? base.GetPortalIdFromKey(categoryNameOrId);
		}

		/// <summary>
		/// The codes de and en map directly, and any other code goes to Sprache.Find.
		/// </summary>
		private static Sprache GetSprache(string str)
		{
			switch (str)
			{
				case "de": return Sprache.Deutsch;
				case "en": return Sprache.Englisch;

				default:   return Sprache.Find(str);
			}
		}

		/// <summary>
		/// EUR and USD map directly, and other codes go through the ISO mapping.
		/// </summary>
		private static Waehrung GetWaehrung(string str)
		{
			switch (str)
			{
				case "EUR": return Waehrung.EURO;
				case "USD": return Waehrung.USDOLLAR;

				default:    return WaehrungsUtil.MapFromIso(str);
			}
		}

		/// <summary>
		/// Matches the rate exactly against the three Steuer rates. Any other rate yields null,
		/// which the add and update paths report as a tax error.
		/// </summary>
		private string GetTaxId(decimal steuerSatz)
		{
			if (steuerSatz == Steuer.NoMwSt.Satz)
				return _shopSettings.Tax0ApiId;

			if (steuerSatz == Steuer.MwSt7.Satz)
				return _shopSettings.Tax7ApiId;

			if (steuerSatz == Steuer.MwSt19.Satz)
				return _shopSettings.Tax19ApiId;

			return null;
		}

		/// <summary>
		/// The product type may be named in an article attribute under any of these titles. Without
		/// a non-empty value the article's PortalId is used instead, and either way the key is
		/// resolved to a type id.
		/// </summary>
		private string GetProductTypeId(Artikel artikel)
		{
			IReadOnlyList<string> productType = new List<string> {"Produkt Typ", "Product Type", "productTyp","produkt type"};

			ArtikelAttribut artikelAttribut = artikel.FindAttributeFast(productType);

			if (artikelAttribut != null && artikelAttribut.Wert.HasContent())
				return GetPortalIdFromKey(artikelAttribut.Wert);

			return GetPortalIdFromKey(artikel.PortalId);
		}
		
		/// <summary>
		/// Attribute holding a child's variant number, counted from 1.
		/// </summary>
		private static ArtikelAttribut GetVariantIdAttribut(Artikel artikel)
		{
			return artikel.FindAttributeFast("Variant ID");
		}

		/// <summary>
		/// Attribute tying group children to their parent.
		/// </summary>
		private static ArtikelAttribut GetGroupIdAttribut(Artikel artikel)
		{
			return artikel.FindAttributeFast("Group ID");
		}

		/// <summary>
		/// Reverse of GetTaxId: maps a tax category id back to its Steuer, or null when it is none
		/// of the three stored ids.
		/// </summary>
		private Steuer GetSteuer(string taxId)
		{
			if (taxId == _shopSettings.Tax0ApiId)
				return Steuer.NoMwSt;

			if (taxId == _shopSettings.Tax7ApiId)
				return Steuer.MwSt7;

			if (taxId == _shopSettings.Tax19ApiId)
				return Steuer.MwSt19;

			return null;
		}

		/// <summary>
		/// Attribute names that the attribute sync in SetArtikel never clears, sets or rewrites.
		/// </summary>
		private static readonly string[] IgnoreAttributeUpdates = {"validationMessageProductSatisfied", "validationResultProduct", "validationResultVariant"};

		/// <summary>
		/// Allowed tag list exposed to the base class; br is the only entry.
		/// </summary>
		public override List<string> OnlyAllowedTags => onlyAllowedTags;
		private static readonly List<string> onlyAllowedTags = new List<string>
		{
			"br"
		};

		/// <summary>
		/// Returns the article's images that have an upload URL, considering only the first 100
		/// images with a WawiId. Images without a URL get their data loaded if needed and an upload
		/// task run. If any upload ran, the upload state is refreshed and images that now have a
		/// URL are added after those that had one from the start. Failures of the upload check are
		/// logged, not thrown.
		/// </summary>
		private static List<ArtikelBild> GetCheckedArtikelBilder(Artikel artikel, DatabaseConnector wawi, DatabaseConnector unicorn, UShop uShop, string licenceKey)
		{
			List<ArtikelBild> verwendeteBild = new List<ArtikelBild>();
			try
			{
				UArtikel.CheckAlreadyUploadedImages(unicorn, uShop, artikel);
			}
			catch (Exception ex)
			{
				Log.Warning(ex, uShop);
			}
			List<ArtikelBild> bilderCheck = artikel.ArtikelBilder.Where(x => x.WawiId > 0).Take(100).ToList();
			bool tobechecked = false;
			foreach (ArtikelBild artikelBild in bilderCheck)
			{
				if (artikelBild.Url.HasContent())
				{
					verwendeteBild.Add(artikelBild);
				}
				else
				{
					if (artikelBild.Image == null)
						TArtikelBildContent.LoadImageData(wawi, uShop, artikelBild, artikelBild.ArtikelWawiId, false, true);
					if (artikelBild.Image != null)
					{
						new ArtikelBildUploadTask(artikelBild, licenceKey).OnCreate();
						if (!tobechecked)
							tobechecked = true;
					}
				}
			}
			if (tobechecked)
			{
				try
				{
					UArtikel.CheckAlreadyUploadedImages(unicorn, uShop, artikel);
				}
				catch (Exception ex)
				{
					Log.Warning(ex, uShop);
				}
				foreach (ArtikelBild art in bilderCheck)
				{
					if (art.Url.HasContent())
					{
						if (!verwendeteBild.Contains(art))
						{
							verwendeteBild.Add(art);
						}
					}
				}
			}
			return verwendeteBild;
		}

		/// <summary>
		/// Collects every rule violation instead of stopping at the first: not active for the
		/// configured shop, not sellable, no price, or a missing or default article number. A
		/// variant parent skips the EAN, price and stock checks, which its children carry. Any
		/// exception becomes one error in the list.
		/// </summary>
		private static List<ItemError> CheckArtikel(Artikel artikel, long shopInsteadOfTrigger, UShop shop)
		{
			List<ItemError> e3Errors = new List<ItemError>();

			try
			{
				if (shopInsteadOfTrigger > 0 && artikel.Shops.TrueForAll(x => x.WawiId != shopInsteadOfTrigger))
				{
					e3Errors.Add(ItemError.Artikel.Allgemeines.ArticleNotActiveForThisShop);
				}

				if (artikel.Unverkaeuflich)
				{
					e3Errors.Add(ItemError.Artikel.Allgemeines.ArticleNotSellable);
				}

				if (!artikel.HasPrice)
				{
					e3Errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoPrice);
				}

				if (artikel.ArtikelNummer.IsNullOrEmpty() || Common.Interface.Constants.IsDefaultText(artikel.ArtikelNummer))
				{
					e3Errors.Add(ItemError.Artikel.Allgemeines.ArtNoIsNotUnique);
				}

				if (!artikel.IsVakoParent)
				{
					if (artikel.Ean.IsNullOrEmpty())
					{
						e3Errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoEan);
					}

					// A final price below one cent, such as 0.005, fails.
					if (artikel.FinalPreis < 0.01M)
					{
						e3Errors.Add(ItemError.Artikel.Preise.PriceMustBeGreater0);
					}

					// Zero or negative stock fails, so an article without stock is neither listed
					// nor updated.
					if (artikel.Lagerbestand <= 0)
					{
						e3Errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoStock);
					}
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex, shop);
				e3Errors.Add(new ItemError(ex));
			}

			return e3Errors;
		}

		/// <summary>
		/// Passes every marketplace product to onArtikel as an article. If the product list cannot
		/// be loaded, the base implementation runs instead. A product that fails to convert is
		/// written to the console and skipped.
		/// </summary>
		public override void GetArtikel(Action<Artikel> onArtikel, bool reverse)
		{
			List<Product> products = _apiHelper.GetAllProducts("GetArtikel");

			if (products == null)
			{
				base.GetArtikel(onArtikel, reverse);
				return;
			}

			foreach (Product product in products)
			{
				Artikel artikel = null;
				try
				{
					artikel = ProductToArtikel(product);
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex);
				}
				if (artikel != null)
				{                    
					onArtikel(artikel);
				}
			}
		}

		/// <summary>
		/// Converts a product's current data into an article. Type and tax references become portal
		/// id, portal name and VAT, name and description use the default language, and every
		/// description language is copied. A price is taken only when the master variant has
		/// exactly one, with its discounted value as the reduced price. Attribute values become
		/// text through ToString, and each image URL serves as both ShopId and Url.
		/// </summary>
		private Artikel ProductToArtikel(Product product)
		{
			if (product == null)
				throw new ArgumentNullException(nameof(product));

			Artikel artikel = new Artikel();

			artikel.ShopId = product.Id;

			// References of other kinds are ignored.
			Reference pt = product.ProductType;
			if (pt.ReferenceType == commercetools.Common.ReferenceType.ProductType)
			{
				string typeId = pt.Id;
				artikel.MultiPortalId.ValueUser = typeId;
				artikel.MultiPortalName.ValueUser = GetPortalNameFromKey(typeId);
			}

			Reference tax = product.TaxCategory;
			if (tax.ReferenceType == commercetools.Common.ReferenceType.TaxCategory)
			{
				artikel.MwSt = GetSteuer(tax.Id);
			}

			ProductData productData = product.MasterData.Current;

			artikel.Name = productData.Name.GetValue(DEFAULT_LANGUAGE.Iso2);

			string beschreibung = productData.Description.GetValue(DEFAULT_LANGUAGE.Iso2);
			artikel.KurzBeschreibung = beschreibung;
			artikel.Beschreibung = beschreibung;

			// Each description language fills both the short and the long description maps.
			foreach (KeyValuePair<string, object> kvp in productData.Description.Values)
			{
				Sprache sprache = GetSprache(kvp.Key);
				string text = kvp.Value.ToString();
				artikel.KurzBeschreibungen.Add(sprache, text);
				artikel.Beschreibungen.Add(sprache, text);
			}

			ProductVariant pv = productData.MasterVariant;

			string artikelNummer = pv.Sku;
			artikel.ArtikelNummer = artikelNummer;
			artikel.ShopSku = artikelNummer;

			// With several prices, Preis stays unset.
			if (pv.Prices.Count > 0)
			{
				if (pv.Prices.Count == 1)
				{
					Price priceK = pv.Prices[0];

					Money value = priceK.Value;
					long centAmount = value.CentAmount ?? 0;
					string currencyCode = value.CurrencyCode;

					decimal preis = centAmount / 100.0M;
					artikel.Preis = preis;
					artikel.Preise.Add(GetWaehrung(currencyCode), preis);

					Money discountValue = priceK.Discounted?.Value;
					if (discountValue != null)
					{
						centAmount = discountValue.CentAmount ?? 0;
						currencyCode = discountValue.CurrencyCode;

						decimal preisReduziert = centAmount / 100.0M;
						artikel.PreisReduziert =preisReduziert;
						artikel.PreiseReduziert.Add(GetWaehrung(currencyCode), preisReduziert);
					}
				}
			}

			foreach (Attribute pelriroAttribute in pv.Attributes)
			{
				string titel = pelriroAttribute.Name;
				var value = pelriroAttribute.Value;
				ArtikelAttribut artAttr = new ArtikelAttribut();
				artAttr.Titel = titel;
				artAttr.Wert = value.ToString();
				artikel.ArtikelAttribute.Add(artAttr);
			}

			List<Image> imageList = pv.Images;
			foreach (Image image in imageList)
			{
				ArtikelBild artBild = new ArtikelBild();
				artBild.Beschreibung = image.Label;
				artBild.ShopId = image.Url;
				artBild.Url = image.Url;

				artikel.ArtikelBilder.Add(artBild);
			}

			return artikel;
		}

		/// <summary>
		/// Fetches one article's product. A failed lookup or conversion falls back to the base
		/// implementation.
		/// </summary>
		public override Artikel GetArtikel(Artikel artikel, bool getForCheckIfAddIsNeedet = false)
		{
			Product product = GetPelriroProduct(artikel, false);

			if (product != null)
			{
				Artikel article = null;
				try
				{
					article = ProductToArtikel(product);
				}
				catch (Exception ex)
				{
					Console.WriteLine(ex);
				}
				if (article != null)
				{
					return article;
				}
			}

			return base.GetArtikel(artikel, getForCheckIfAddIsNeedet);
		}

		/// <summary>
		/// Without a category, or when the product type cannot be loaded, the base attributes are
		/// returned. Otherwise one entry is returned per attribute definition of that type.
		/// </summary>
		public override List<MarketplaceAttribute> GetAttributes(string categoryId = null)
		{
			if (categoryId == null)
			{
				return base.GetAttributes(categoryId);
			}

			List<AttributeDefinition> pelriroAttributeDefinitions = _apiHelper.GetProductType(categoryId, "GetAttributes")?.Attributes;

			if (pelriroAttributeDefinitions == null)
			{
				return base.GetAttributes(categoryId);
			}

			List<MarketplaceAttribute> marketplaceAttributes = new List<MarketplaceAttribute>();

			foreach (AttributeDefinition pelriroAttributeDef in pelriroAttributeDefinitions)
			{
				MarketplaceAttribute marketplaceAttr = ToMarketplaceAttribute(pelriroAttributeDef);
				marketplaceAttributes.Add(marketplaceAttr);
			}

			return marketplaceAttributes;
		}

		/// <summary>
		/// Builds an attribute description: names per language from the label, a description from
		/// the default-language input tip, the required flag, and the selectable values for enum
		/// and lenum. text and ltext become free input, other listed types keep the default type,
		/// and an unlisted type name throws.
		/// </summary>
		private static MarketplaceAttribute ToMarketplaceAttribute(AttributeDefinition pelriroAttributeDef)
		{
			MarketplaceAttribute marketplaceAttr = new MarketplaceAttribute {ApiName = pelriroAttributeDef.Name};

			foreach (KeyValuePair<string, object> kvp in pelriroAttributeDef.Label.Values)
			{
				if (kvp.Value == null)
					continue;

				marketplaceAttr.Names.Add(GetSprache(kvp.Key), kvp.Value.ToString());
			}

			// InputTip may be null at either level, and only a default-language tip is used.
			if ((pelriroAttributeDef.InputTip?.Values?.Count ?? 0) > 0)
			{
				if (pelriroAttributeDef.InputTip.Values.TryGetValue(DEFAULT_LANGUAGE.Iso2, out object tt))
				{
					marketplaceAttr.Description = tt.ToString();
				}
			}

			if (pelriroAttributeDef.IsRequired != null)
				marketplaceAttr.IsRequired = pelriroAttributeDef.IsRequired.Value;

			AttributeType type = pelriroAttributeDef.Type;
			switch (type.Name)
			{
				case "boolean":
				{
					break;
				}

				case "text":
				{
					marketplaceAttr.Type = MarketplaceAttributeType.FreieEingabe;
					break;
				}

				case "ltext":
				{
					marketplaceAttr.Type = MarketplaceAttributeType.FreieEingabe;
					break;
				}

				case "enum":
				{
					// Plain enum labels carry no language, so all values are filed under the
					// default language.
					EnumType enumType = (EnumType) type;
					marketplaceAttr.Type = MarketplaceAttributeType.DropDown;
					marketplaceAttr.Values.Add(DEFAULT_LANGUAGE, new List<global::Draderel.Common.Interface.MarketplaceAttributeValue>(enumType.Values.Select(x => new global::Draderel.Common.Interface.MarketplaceAttributeValue(x.Key, x.Label))));
					break;
				}

				case "lenum":
				{
					LocalizableEnumType localEnum = (LocalizableEnumType) type;
					marketplaceAttr.Type = MarketplaceAttributeType.DropDown;
					// Localized enums file each value under every language its label has, creating
					// each language's list on first use.
					foreach (LocalizedEnumValue localEnumValue in localEnum.Values)
					{
						string key = localEnumValue.Key;
						foreach (KeyValuePair<string, object> kvp in localEnumValue.Label.Values)
						{
							Sprache sprache = GetSprache(kvp.Key);
							if (!marketplaceAttr.Values.TryGetValue(sprache, out List<global::Draderel.Common.Interface.MarketplaceAttributeValue> values))
							{
								values = new List<global::Draderel.Common.Interface.MarketplaceAttributeValue>();
								marketplaceAttr.Values.Add(sprache, values);
							}
							string label = kvp.Value.ToString();
							marketplaceAttr.Values[sprache].Add(new global::Draderel.Common.Interface.MarketplaceAttributeValue(key, label));
						}
					}
					break;
				}

				case "number":
				{
					break;
				}

				case "money":
				{
					break;
				}

				case "date":
				{
					break;
				}

				case "time":
				{
					break;
				}

				case "datetime":
				{
					break;
				}

				case "reference":
				{
					break;
				}

				case "set":
				{
					break;
				}

				case "nested":
				{
					break;
				}

				// Any type name outside this list throws, and GetAttributes does not catch it.
				default: throw new System.ComponentModel.InvalidEnumArgumentException();
			}

			return marketplaceAttr;
		}

		/// <summary>
		/// Fetches the product type on every call and lets PelriroHelper build the variant draft.
		/// The tuple's first item is an error text, null on success.
		/// </summary>
		private Tuple<string, ProductVariantDraft> ArtikelToDraft(Artikel artikel, List<Image> images, string productTypeId, string gdPricingApiId, List<Tuple<string, string>> mappings, UShop shop, bool calledFromGroupChild)
		{
			if (artikel == null)
				throw new ArgumentNullException(nameof(artikel));

			ProductType productType = _apiHelper.GetProductType(productTypeId, "ArtikelToDraft");

			return PelriroHelper.MakeProductVariantDraft(artikel, images, productType, gdPricingApiId, mappings, shop, calledFromGroupChild);
		}

		/// <summary>
		/// Validates a draft, or below an existing product, against its freshly fetched product
		/// type. The returned strings are error messages.
		/// </summary>
		private List<string> CheckProductDraft(ProductDraft productDraft, string productTypeId)
		{
			if (productDraft == null)
				throw new ArgumentNullException(nameof(productDraft));

			ProductType productType = _apiHelper.GetProductType(productTypeId, "CheckProductDraft");

			return PelriroHelper.CheckProductDraft(productDraft, productType);
		}

		private List<string> CheckProduct(Product product, string productTypeId)
		{
			if (product == null)
				throw new ArgumentNullException(nameof(product));

			ProductType productType = _apiHelper.GetProductType(productTypeId, "CheckProduct");

			return PelriroHelper.CheckProduct(product, productType);
		}
	}
}
