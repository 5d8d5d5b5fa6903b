/*
 * Turns article data from the shop's own model into commercetools drafts (product, variant, price
 * and inventory entry) and checks drafts and stored products against the attribute rules of their
 * product type. A product is built by MakeProductDraft for names, slug and description, while
 * MakeProductVariantDraft walks the type's attribute definitions through MakeAttribute.
 * MakeAttribute finds a value by chaining FindAttributWert and FindMappingWert, then
 * CreateAttribute shapes it to the attribute's type. Mapping lists parsed by ToTupleList let any
 * article attribute title stand in for a target name along the whole path. The nested
 * LineItemStates holds shared static state, and Init must fill it from shop settings before any
 * lookup.
 */
using commercetools.Common;
using commercetools.CustomFields;
using commercetools.Inventory;
using commercetools.ProductTypes;
using commercetools.States;
using commercetools.TaxCategories;
using commercetools.Types;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Shops;
using Attribute = commercetools.Products.Attribute;
using DateTime = System.DateTime;
using Decimal = System.Decimal;
using Exception = System.Exception;
using MidpointRounding = System.MidpointRounding;
using Product = commercetools.Products.Product;
using Type = commercetools.Types.Type;

namespace Draderel.Marketplace.Pelriro
{
	public static class PelriroHelper
	{
		/// <summary>
		/// Static registry of line item states, each pairing a fixed name with an id taken from the
		/// shop settings. All fields stay null until Init runs, so GetById and GetByName throw
		/// NullReferenceException if they are called before it.
		/// </summary>
		public static class LineItemStates
		{
			public static LineItemState Initial;
			public static LineItemState exported;
			public static LineItemState open;
			public static LineItemState shipping;
			public static LineItemState returnProcessed;
			public static LineItemState picking;
			public static LineItemState picked;
			public static LineItemState shipped;
			public static LineItemState backorder;
			public static LineItemState partnerCancelled;
			public static LineItemState customerCancelled;
			public static LineItemState failed;
			public static LineItemState returnDenied;
			public static LineItemState unknownLost;
			public static LineItemState returnInitiated;

			/// <summary>
			/// Replaces every state from the given settings, so a later call overwrites the states
			/// set by an earlier one. The name passed to each state is the field's own name, which
			/// is what GetByName matches against.
			/// </summary>
			public static void Init(PelriroShopSettings shopSettings)
			{
				Initial = new LineItemState(nameof(Initial), shopSettings.LineItemStateInitial);
				exported = new LineItemState(nameof(exported), shopSettings.LineItemStateExported);
				open = new LineItemState(nameof(open), shopSettings.LineItemStateOpen);
				shipping = new LineItemState(nameof(shipping), shopSettings.LineItemStateShipping);
				returnProcessed = new LineItemState(nameof(returnProcessed), shopSettings.LineItemStateReturnProcessed);

				picking = new LineItemState(nameof(picking), shopSettings.LineItemStatePicking);
				picked = new LineItemState(nameof(picked), shopSettings.LineItemStatePicked);
				shipped = new LineItemState(nameof(shipped), shopSettings.LineItemStateShipped);
				backorder = new LineItemState(nameof(backorder), shopSettings.LineItemStateBackorder);
				partnerCancelled = new LineItemState(nameof(partnerCancelled), shopSettings.LineItemStatePartnerCancelled);
				customerCancelled = new LineItemState(nameof(customerCancelled), shopSettings.LineItemStateCustomerCancelled);
				failed = new LineItemState(nameof(failed), shopSettings.LineItemStateFailed);
				returnDenied = new LineItemState(nameof(returnDenied), shopSettings.LineItemStateReturnDenied);
				unknownLost = new LineItemState(nameof(unknownLost), shopSettings.LineItemStateUnknownLost);
				returnInitiated = new LineItemState(nameof(returnInitiated), shopSettings.LineItemStateReturnInitiated);
			}

			/// <summary>
			/// Checks the states in a fixed order and returns the first whose Id equals the
			/// argument, so if two settings hold the same id the earlier field wins. Any id that
			/// matches no state, including null when all ids are set, throws
			/// ArgumentOutOfRangeException.
			/// </summary>
			public static LineItemState GetById(string id)
			{
				if (Initial.Id == id)
				{
					return Initial;
				}
				if (exported.Id == id)
				{
					return exported;
				}
				if (open.Id == id)
				{
					return open;
				}
				if (shipping.Id == id)
				{
					return shipping;
				}
				if (returnProcessed.Id == id)
				{
					return returnProcessed;
				}

				if (picking.Id == id)
				{
					return picking;
				}
				if (picked.Id == id)
				{
					return picked;
				}
				if (shipped.Id == id)
				{
					return shipped;
				}
				if (backorder.Id == id)
				{
					return backorder;
				}
				if (partnerCancelled.Id == id)
				{
					return partnerCancelled;
				}
				if (customerCancelled.Id == id)
				{
					return customerCancelled;
				}
				if (failed.Id == id)
				{
					return failed;
				}
				if (returnDenied.Id == id)
				{
					return returnDenied;
				}
				if (unknownLost.Id == id)
				{
					return unknownLost;
				}
				if (returnInitiated.Id == id)
				{
					return returnInitiated;
				}
				throw new ArgumentOutOfRangeException(nameof(id), id, null);
			}

			/// <summary>
			/// Same ordered search as GetById, but on the field names set in Init ("Initial",
			/// "exported", "open" and so on), compared case-sensitively; an unknown name throws
			/// ArgumentOutOfRangeException.
			/// </summary>
			public static LineItemState GetByName(string name)
			{
				if (Initial.Name == name)
				{
					return Initial;
				}
				if (exported.Name == name)
				{
					return exported;
				}
				if (open.Name == name)
				{
					return open;
				}
				if (shipping.Name == name)
				{
					return shipping;
				}
				if (returnProcessed.Name == name)
				{
					return returnProcessed;
				}

				if (picking.Name == name)
				{
					return picking;
				}
				if (picked.Name == name)
				{
					return picked;
				}
				if (shipped.Name == name)
				{
					return shipped;
				}
				if (backorder.Name == name)
				{
					return backorder;
				}
				if (partnerCancelled.Name == name)
				{
					return partnerCancelled;
				}
				if (customerCancelled.Name == name)
				{
					return customerCancelled;
				}
				if (failed.Name == name)
				{
					return failed;
				}
				if (returnDenied.Name == name)
				{
					return returnDenied;
				}
				if (unknownLost.Name == name)
				{
					return unknownLost;
				}
				if (returnInitiated.Name == name)
				{
					return returnInitiated;
				}
				throw new ArgumentOutOfRangeException(nameof(name), name, null);
			}

			/// <summary>
			/// Immutable pair of name and id that also carries a ready-made reference to the state,
			/// so callers can use Ref directly in update actions.
			/// </summary>
			public class LineItemState
			{
				public string Id { get; }
				public string Name { get; }
				public Reference Ref { get; }

				public LineItemState(string name, string id)
				{
					Id = id;
					Name = name;

					// The reference is built from a dynamic object with typeId "state" and the
					// state's id, which the Reference constructor reads.
					dynamic refObject = new ExpandoObject();
					refObject.typeId = "state";
					refObject.id = Id;

					Ref = new Reference(refObject);
				}
			}
		}

		/// <summary>
		/// Every price draft and base price in this class is written in this one currency.
		/// </summary>
		private const string DefaultCurrencyCode = "EUR";

		/// <summary>
		/// Language used whenever a single, unlocalised value is written, and the key into the
		/// article's Bezeichnungen and Beschreibungen dictionaries.
		/// </summary>
		private static readonly Sprache DEFAULT_LANGUAGE = Sprache.Deutsch;

		/// <summary>
		/// Must be called once per shop before the line item state lookups are used.
		/// </summary>
		public static void Init(PelriroShopSettings shopSettings)
		{
			LineItemStates.Init(shopSettings);
		}

		/// <summary>
		/// Joins all messages into one warning headed by the calling member's name, filled in by
		/// CallerMemberName, and also returns one ItemError per message. An empty sequence still
		/// logs the header line and returns an empty list.
		/// </summary>
		public static List<ItemError> LogWarning(IEnumerable<ErrorMessage> errorMessages, UShop shop = null, [CallerMemberName] string caller = "")
		{
			List<ItemError> itemErrors = new List<ItemError>();

			StringBuilder errorBuilder = new StringBuilder();
			errorBuilder.AppendLine(caller + " failed !");
			foreach (ErrorMessage message in errorMessages)
			{
				string text = message.Message;
				errorBuilder.AppendLine(message.Code + ": \t" + text);
				itemErrors.Add(new ItemError(new Exception(text), true));
			}
			// With a shop the warning is logged against that shop; without one it goes to the
			// general log.
			if (shop != null)
			{
				Log.Warning(errorBuilder.ToString(), shop);
			}
			else
			{
				Log.Warning(errorBuilder.ToString());
			}

			return itemErrors;
		}

		/// <summary>
		/// Overload for callers that have only the marketplace, shop id and name rather than a
		/// UShop; it logs the same text but returns no item errors.
		/// </summary>
		public static void LogWarning(IEnumerable<ErrorMessage> errorMessages, Marketplaces marketplace, long shopId, string shopName, [CallerMemberName] string caller = "")
		{
			StringBuilder errorBuilder = new StringBuilder();
			errorBuilder.AppendLine(caller + " failed !");
			foreach (ErrorMessage message in errorMessages)
			{
				errorBuilder.AppendLine(message.Code + ": \t" + message.Message);
			}

			Log.Warning(errorBuilder.ToString(), marketplace, shopId, shopName);
		}

		/// <summary>
		/// Unlike LogWarning this logs nothing on success; it only converts messages, and a message
		/// whose ItemError cannot be built is logged as a warning and left out of the result.
		/// </summary>
		public static List<ItemError> ErrorMessagesToItemErrors(List<ErrorMessage> errorMessages, UShop shop)
		{
			if (errorMessages == null)
			{
				throw new ArgumentNullException(nameof(errorMessages));
			}
			if (shop == null)
			{
				throw new ArgumentNullException(nameof(shop));
			}
			List<ItemError> itemErrors = new List<ItemError>();

			foreach (ErrorMessage message in errorMessages)
			{
				try
				{
					itemErrors.Add(new ItemError(new Exception(message.Message), true));
				}
				catch (Exception e)
				{
					Log.Warning(e, shop);
				}
			}

			return itemErrors;
		}

		/// <summary>
		/// Returns the id of the first state whose Key equals key, or an empty string when none
		/// matches, so callers must test for empty rather than null.
		/// </summary>
		internal static string GetStateId(string key, List<State> states)
		{
			if (key == null)
			{
				throw new ArgumentNullException(nameof(key));
			}
			if (states == null)
			{
				throw new ArgumentNullException(nameof(states));
			}
			State state = states.Find(x => x.Key == key);
			if (state != null)
			{
				return state.Id;
			}
			return string.Empty;
		}

		/// <summary>
		/// Same lookup as GetStateId over types: first Key match wins, and no match yields an empty
		/// string.
		/// </summary>
		internal static string GetTypeId(string key, List<Type> types)
		{
			if (key == null)
			{
				throw new ArgumentNullException(nameof(key));
			}
			if (types == null)
			{
				throw new ArgumentNullException(nameof(types));
			}
			Type type = types.Find(x => x.Key == key);
			if (type != null)
			{
				return type.Id;
			}
			return string.Empty;
		}

		/// <summary>
		/// Finds the tax category by exact name and compares only its first rate against amount
		/// given in percent. For example, amount 19 becomes 0.19 and matches a category whose first
		/// rate amount is 0.19. A missing category, a category without rates, or a different rate
		/// all give an empty string.
		/// </summary>
		internal static string GetTaxId(string name, decimal amount, List<TaxCategory> taxCategories)
		{
			if (name == null)
			{
				throw new ArgumentNullException(nameof(name));
			}
			if (taxCategories == null)
			{
				throw new ArgumentNullException(nameof(taxCategories));
			}
			TaxCategory taxCategory = taxCategories.Find(x => x.Name == name);
			decimal? taxAmount = taxCategory?.Rates?.FirstOrDefault()?.Amount;
			if (taxAmount == null)
			{
				return string.Empty;
			}
			decimal customTaxAmount = amount / 100;
			if (taxAmount == customTaxAmount)
			{
				return taxCategory.Id;
			}
			return string.Empty;
		}

		/// <summary>
		/// The article number serves as the product key, and the tax category and product type ids
		/// are used as given, without any check that they exist.
		/// </summary>
		internal static commercetools.Products.ProductDraft MakeProductDraft(Artikel artikel, string productTypeId, string taxId, List<Tuple<string, string>> mappings)
		{
			string key = artikel.ArtikelNummer;

			ResourceIdentifier productType = new ResourceIdentifier
			{
				TypeId = ReferenceType.ProductType,
				Id = productTypeId
			};

			Reference taxCategory = new Reference
			{
				ReferenceType = ReferenceType.TaxCategory,
				Id = taxId
			};

			LocalizedString name = GetProductName(artikel, mappings);

			LocalizedString slug = GetProductSlug(artikel, mappings);

			LocalizedString description = GetProductDescription(artikel, mappings);

			commercetools.Products.ProductDraft productDraft = new commercetools.Products.ProductDraft(name, productType, slug)
			{
				TaxCategory = taxCategory,
				Key = key,
				Description = description
			};
			return productDraft;
		}

		/// <summary>
		/// Picks the title in priority order: attribute "Titel", then "Produkttitel", then any
		/// article attribute mapped to "Titel". If the chosen attribute carries per-language
		/// values, those win. Otherwise the single value falls back to the article name, and a
		/// default placeholder text is replaced by the default-language designation.
		/// </summary>
		private static LocalizedString GetProductName(Artikel artikel, List<Tuple<string, string>> mappings)
		{
			string wert = string.Empty;
			Dictionary<Sprache, string> werte = null;

			ArtikelAttribut artAttrib;
			if (string.IsNullOrWhiteSpace(wert))
			{
				artAttrib = artikel.ArtikelAttribute.Find(x => x.Titel == "Titel");
				if (artAttrib != null)
				{
					wert = artAttrib.Wert;
					werte = artAttrib.Werte;
				}
			}

			if (string.IsNullOrWhiteSpace(wert))
			{
				artAttrib = artikel.ArtikelAttribute.Find(x => x.Titel == "Produkttitel");
				if (artAttrib != null)
				{
					wert = artAttrib.Wert;
					werte = artAttrib.Werte;
				}
			}

			// Mapped attributes are tried in list order, and the loop stops at the first one with
			// a non-blank value. A blank match still sets werte, so its language values can be
			// used below.
			if (string.IsNullOrWhiteSpace(wert) && mappings != null)
			{
				foreach (Tuple<string, string> mapping in mappings.Where(x => x.Item2 == "Titel"))
				{
					artAttrib = artikel.ArtikelAttribute.Find(x => x.Titel == mapping.Item1);
					if (artAttrib != null)
					{
						wert = artAttrib.Wert;
						werte = artAttrib.Werte;
						if (!string.IsNullOrWhiteSpace(wert))
						{
							break;
						}
					}
				}
			}

			// Language values are preferred over the single value whenever at least one of them is
			// non-empty after ToLocStr filters them.
			if (werte != null && werte.Count > 0)
			{
				LocalizedString locStr = ToLocStr(werte);
				if (locStr.Values != null && locStr.Values.Count > 0)
				{
					return locStr;
				}
			}

			if (string.IsNullOrWhiteSpace(wert))
			{
				wert = artikel.Name;
			}
			// Applied after the article-name fallback, so a placeholder coming from either source
			// is replaced; WithFallback supplies the article name when the designation is missing.
			if (Constants.IsDefaultText(wert))
			{
				wert = artikel.Bezeichnungen[DEFAULT_LANGUAGE].WithFallback(artikel.Name);
			}

			LocalizedString localizedString = new LocalizedString
			{
				[DEFAULT_LANGUAGE.Iso2] = wert
			};
			return localizedString;
		}

		/// <summary>
		/// Follows the same source order as GetProductName, so slug and name come from the same
		/// attribute, but each value is turned into a URL slug, both per language and in the
		/// single-value fallback.
		/// </summary>
		private static LocalizedString GetProductSlug(Artikel artikel, List<Tuple<string, string>> mappings)
		{
			string wert = string.Empty;
			Dictionary<Sprache, string> werte = null;

			ArtikelAttribut artAttrib;
			if (string.IsNullOrWhiteSpace(wert))
			{
				artAttrib = artikel.ArtikelAttribute.Find(x => x.Titel == "Titel");
				if (artAttrib != null)
				{
					wert = artAttrib.Wert;
					werte = artAttrib.Werte;
				}
			}

			if (string.IsNullOrWhiteSpace(wert))
			{
				artAttrib = artikel.ArtikelAttribute.Find(x => x.Titel == "Produkttitel");
				if (artAttrib != null)
				{
					wert = artAttrib.Wert;
					werte = artAttrib.Werte;
				}
			}

			if (string.IsNullOrWhiteSpace(wert) && mappings != null)
			{
				foreach (Tuple<string, string> mapping in mappings.Where(x => x.Item2 == "Titel"))
				{
					artAttrib = artikel.ArtikelAttribute.Find(x => x.Titel == mapping.Item1);
					if (artAttrib != null)
					{
						wert = artAttrib.Wert;
						werte = artAttrib.Werte;
						if (!string.IsNullOrWhiteSpace(wert))
						{
							break;
						}
					}
				}
			}

			if (werte != null && werte.Count > 0)
			{
				LocalizedString locStr = ToLocStrSlug(werte);
				if (locStr.Values != null && locStr.Values.Count > 0)
				{
					return locStr;
				}
			}
			
			if (string.IsNullOrWhiteSpace(wert))
			{
				wert = artikel.Name;
			}
			if (Constants.IsDefaultText(wert))
			{
				wert = artikel.Bezeichnungen[DEFAULT_LANGUAGE].WithFallback(artikel.Name);
			}

			LocalizedString localizedString = new LocalizedString
			{
				[DEFAULT_LANGUAGE.Iso2] = ToUrlSlug(wert)
			};
			return localizedString;

		}

		/// <summary>
		/// Looks for the description in attributes "Description", "ProductDescription" and
		/// "Beschreibung (CS)", then in attributes mapped to "Description". If none has a localised
		/// value, it falls back to the article's Beschreibung, and a placeholder text there is
		/// replaced by the default-language description with the article name as a last resort.
		/// </summary>
		private static LocalizedString GetProductDescription(Artikel artikel, List<Tuple<string, string>> mappings)
		{
			string wert = string.Empty;
			Dictionary<Sprache, string> werte = null;

			ArtikelAttribut artAttrib;
			if (string.IsNullOrWhiteSpace(wert))
			{
				artAttrib = artikel.ArtikelAttribute.Find(x => x.Titel == "Description");
				if (artAttrib != null)
				{
					wert = artAttrib.Wert;
					werte = artAttrib.Werte;
				}
			}

			if (string.IsNullOrWhiteSpace(wert))
			{
				artAttrib = artikel.ArtikelAttribute.Find(x => x.Titel == "ProductDescription");
				if (artAttrib != null)
				{
					wert = artAttrib.Wert;
					werte = artAttrib.Werte;
				}
			}

			if (string.IsNullOrWhiteSpace(wert))
			{
				artAttrib = artikel.ArtikelAttribute.Find(x => x.Titel == "Beschreibung (CS)");
				if (artAttrib != null)
				{
					wert = artAttrib.Wert;
					werte = artAttrib.Werte;
				}
			}

			if (string.IsNullOrWhiteSpace(wert) && mappings != null)
			{
				foreach (Tuple<string, string> mapping in mappings.Where(x => x.Item2 == "Description"))
				{
					artAttrib = artikel.ArtikelAttribute.Find(x => x.Titel == mapping.Item1);
					if (artAttrib != null)
					{
						wert = artAttrib.Wert;
						werte = artAttrib.Werte;
						if (!string.IsNullOrWhiteSpace(wert))
						{
							break;
						}
					}
				}
			}

			if (werte != null && werte.Count > 0)
			{
				// Passing wert lets ToLocStr fall back to the single value when every language
				// entry is empty, so this branch can return even when werte holds only blanks.
				LocalizedString locStr = ToLocStr(werte, wert);
				if (locStr.Values != null && locStr.Values.Count > 0)
				{
					return locStr;
				}
			}

			if (string.IsNullOrWhiteSpace(wert))
			{
				wert = artikel.Beschreibung;
			}
			if (Constants.IsDefaultText(wert))
			{
				wert = artikel.Beschreibungen[DEFAULT_LANGUAGE].WithFallback(artikel.Name);
			}

			LocalizedString localizedString = new LocalizedString
			{
				[DEFAULT_LANGUAGE.Iso2] = wert
			};
			return localizedString;
		}

		/// <summary>
		/// Builds a localized string keyed by each language's Iso2 code, skipping empty values and
		/// turning the guillemets » and « into hyphens. If no language value remains and wert has
		/// content, wert is stored under the default language instead, so the result can still be
		/// empty.
		/// </summary>
		private static LocalizedString ToLocStr(Dictionary<Sprache, string> werte, string wert = null)
		{
			LocalizedString localizedString = new LocalizedString();
			if (werte != null && werte.Count > 0)
			{
				foreach (KeyValuePair<Sprache, string> kvp in werte)
				{
					if (!string.IsNullOrEmpty(kvp.Value))
					{
						string value = kvp.Value.Replace('»', '-').Replace('«', '-');
						localizedString.Values.Add(kvp.Key.Iso2, value);
					}
				}
			}
			if (localizedString.Values.Count == 0 && wert != null && wert.HasContent())
			{
				localizedString.Values.Add(DEFAULT_LANGUAGE.Iso2, wert);
			}

			return localizedString;
		}

		/// <summary>
		/// Like ToLocStr but slugs each value and has no single-value fallback, so the caller must
		/// handle an empty result; werte must not be null here.
		/// </summary>
		private static LocalizedString ToLocStrSlug(Dictionary<Sprache, string> werte)
		{
			LocalizedString localizedString = new LocalizedString();
			foreach (KeyValuePair<Sprache, string> kvp in werte)
			{
				if (!string.IsNullOrEmpty(kvp.Value))
				{
					string val = ToUrlSlug(kvp.Value.Replace('»', '-').Replace('«', '-'));
					localizedString.Values.Add(kvp.Key.Iso2, val);
				}
			}

			return localizedString;
		}

		/// <summary>
		/// Example: "Green Tea  -- Box" becomes "green tea  -- box", then whitespace turns into
		/// dashes, giving "green-tea-----box", and the run of dashes collapses to "green-tea-box".
		/// </summary>
		private static string ToUrlSlug(string value)
		{
			//First to lower case
			value = value.ToLowerInvariant();

			//Remove all accents
			Encoding cyrillicEncoding = Encoding.GetEncoding("Cyrillic");
			byte[] bytes = cyrillicEncoding.GetBytes(value);
			// Encoding.ASCII decodes any byte above 127 as '?', which the invalid-character step
			// below then strips.
			value = Encoding.ASCII.GetString(bytes);

			//Replace spaces
			value = Regex.Replace(value, @"\s", "-", RegexOptions.Compiled);

			//Remove invalid chars
			value = Regex.Replace(value, @"[^a-z0-9\s-_]", "", RegexOptions.Compiled);

			//Trim dashes from end
			value = value.Trim('-', '_');

			//Replace double occurrences of - or _
			value = Regex.Replace(value, @"([-_]){2,}", "$1", RegexOptions.Compiled);

			return value;
		}

		/// <summary>
		/// Returns a delivery statement code: a trimmed attribute value that exactly matches one of
		/// the valid codes is used as it is, otherwise the code comes from the article's delivery
		/// time in days.
		/// </summary>
		internal static string GetLieferzeit(Artikel artikel)
		{
			ArtikelAttribut art = artikel.ArtikelAttribute.Find(x => x.Titel == "Verfügbarkeit" || x.Titel == "deliveryStatement" || x.Titel == "delivery-statement");
			if (art != null)
			{
				string val = art.Wert.Trim();
				if (val.EqualsAny(ValidDeliveryStatementValues, StringComparison.Ordinal))
				{
					return val;
				}
			}
			{
				// Each code covers a range of days. For example, 4 days gives "DL3", 12 gives
				// "DL10", and 59 gives "DL50"; zero or a negative value gives "DL0", and 60 or
				// more gives "DL60".
				int lieferzeit = artikel.Lieferzeit;
				if (lieferzeit < 3)
				{
					return "DL0";
				}
				if (lieferzeit < 6)
				{
					return "DL3";
				}
				if (lieferzeit < 8)
				{
					return "DL5";
				}
				if (lieferzeit < 10)
				{
					return "DL7";
				}
				if (lieferzeit < 15)
				{
					return "DL10";
				}
				if (lieferzeit < 20)
				{
					return "DL15";
				}
				if (lieferzeit < 30)
				{
					return "DL20";
				}
				if (lieferzeit < 40)
				{
					return "DL30";
				}
				if (lieferzeit < 50)
				{
					return "DL40";
				}
				if (lieferzeit < 60)
				{
					return "DL50";
				}
				return "DL60";
			}
		}

		/// <summary>
		/// The exact, case-sensitive set of codes accepted from an article attribute in
		/// GetLieferzeit.
		/// </summary>
		private static readonly string[] ValidDeliveryStatementValues = { "DL0", "DL3", "DL5", "DL7", "DL10", "DL15", "DL20", "DL30", "DL40", "DL50", "DL60" };

		/// <summary>
		/// Finds a value for one attribute definition and converts it with CreateAttribute,
		/// returning null when no non-blank value is found. A handful of known names have dedicated
		/// source chains; every other name tries the definition name and then each label text,
		/// checking the article attribute before the mappings each time.
		/// </summary>
		private static Attribute MakeAttribute(string produktTypName, AttributeDefinition def, Artikel artikel, List<Tuple<string, string>> mappings, UShop shop, bool calledFromGroupChild)
		{
			if (def == null)
			{
				throw new ArgumentNullException(nameof(def));
			}
			if (artikel == null)
			{
				throw new ArgumentNullException(nameof(artikel));
			}

			bool isFoodArtikel = produktTypName == "Food";
			bool isHaushaltsArtikel = produktTypName == "Haushalt";

			string attributeName = def.Name;
			AttributeConstraint? constraint = def.AttributeConstraint;
			// Attributes that must be the same for all variants are read from the group parent
			// when the article is a child, unless the caller is already processing the child on
			// purpose.
			if ((constraint == AttributeConstraint.SameForAll) && !calledFromGroupChild && artikel.IsVakoChild)
			{
				artikel = artikel.Parent;
			}
			List<string> attNames = new List<string>() {attributeName};
			// Label texts in every language are tried as alternative attribute titles after the
			// technical name; Distinct drops a label that repeats the name.
			List<string> defNames = def.Label?.Values?.Where(x => x.Value != null).Select(x => x.Value.ToString()).ToList();
			if (defNames != null)
			{
				attNames.AddRange(defNames);
			}
			attNames = attNames.Distinct().ToList();
			string wert = string.Empty;
			Dictionary<Sprache, string> werte = null;
			ArtikelAttribut art;

			// GTIN starts from the article's EAN, so the attribute and mapping lookups only run
			// when the EAN is blank.
			if (attributeName == "Gtin")
			{
				wert = artikel.Ean;
				FindAttributWert(artikel, attributeName, ref wert, ref werte);
				FindMappingWert(artikel, mappings, attributeName, ref wert, ref werte);
				if (string.IsNullOrWhiteSpace(wert))
				{
					return null;
				}
				return CreateAttribute(def.Type, attributeName, wert, werte, shop);
			}

			// Brand falls back in this order: attribute "BrandKey", attribute "Marke", the
			// manufacturer's name, and then mappings; the manufacturer step can be skipped when
			// Hersteller is null.
			if (attributeName == "BrandKey")
			{
				FindAttributWert(artikel, attributeName, ref wert, ref werte);
				FindAttributWert(artikel, "Marke", ref wert, ref werte);
				if (string.IsNullOrWhiteSpace(wert))
				{
					wert = artikel.Hersteller?.Name;
				}
				FindMappingWert(artikel, mappings, attributeName, ref wert, ref werte);
				if (string.IsNullOrWhiteSpace(wert))
				{
					return null;
				}
				return CreateAttribute(def.Type, attributeName, wert, werte, shop);
			}

			if (attributeName == "NetContentOfProduct")
			{
				FindAttributWert(artikel, attributeName, ref wert, ref werte);
				FindAttributWert(artikel, "Nettofüllmenge", ref wert, ref werte);
				FindMappingWert(artikel, mappings, attributeName, ref wert, ref werte);
				// Only "Food" products derive net content from the article weight, and only when
				// the weight is above zero; see GetGewichtWert for the conversion.
				if (isFoodArtikel && string.IsNullOrWhiteSpace(wert) && artikel.ArtikelGewicht > 0f)
				{
					wert = GetGewichtWert(artikel);
				}
				if (string.IsNullOrWhiteSpace(wert))
				{
					return null;
				}
				return CreateAttribute(def.Type, attributeName, wert, werte, shop);
			}

			if (attributeName == "NetContentOfProductUOM")
			{
				FindAttributWert(artikel, attributeName, ref wert, ref werte);
				FindAttributWert(artikel, "Nettofüllmenge Einheit", ref wert, ref werte);
				FindMappingWert(artikel, mappings, attributeName, ref wert, ref werte);
				// The unit is derived with the same threshold as the amount, so the two stay
				// consistent, for example 250 with "g" or 2 with "kg".
				if (isFoodArtikel && string.IsNullOrWhiteSpace(wert) && artikel.ArtikelGewicht > 0f)
				{
					wert = GetGewichtEinheit(artikel);
				}
				if (string.IsNullOrWhiteSpace(wert))
				{
					return null;
				}
				return CreateAttribute(def.Type, attributeName, wert, werte, shop);
			}

			if (attributeName == "ProductWeight")
			{
				FindAttributWert(artikel, attributeName, ref wert, ref werte);
				FindAttributWert(artikel, "Produktgewicht", ref wert, ref werte);
				FindMappingWert(artikel, mappings, attributeName, ref wert, ref werte);
				// Product weight is derived from the article weight only for the "Haushalt" type.
				if (isHaushaltsArtikel && string.IsNullOrWhiteSpace(wert) && artikel.ArtikelGewicht > 0f)
				{
					wert = GetGewichtWert(artikel);
				}
				if (string.IsNullOrWhiteSpace(wert))
				{
					return null;
				}
				return CreateAttribute(def.Type, attributeName, wert, werte, shop);
			}

			if (attributeName == "ProductWeightUOM")
			{
				FindAttributWert(artikel, attributeName, ref wert, ref werte);
				FindAttributWert(artikel, "Einheit Produktgewicht", ref wert, ref werte);
				FindMappingWert(artikel, mappings, attributeName, ref wert, ref werte);
				if (isHaushaltsArtikel && string.IsNullOrWhiteSpace(wert) && artikel.ArtikelGewicht > 0f)
				{
					wert = GetGewichtEinheit(artikel);
				}
				if (string.IsNullOrWhiteSpace(wert))
				{
					return null;
				}
				return CreateAttribute(def.Type, attributeName, wert, werte, shop);
			}

			// wert carries over between names, but the loop returns as soon as it is non-blank, so
			// each later name is tried only while nothing has been found.
			using (List<string>.Enumerator names = attNames.GetEnumerator())
			{
				while (names.MoveNext())
				{
					string defName = names.Current;
					if (string.IsNullOrWhiteSpace(wert))
					{
						art = artikel.ArtikelAttribute.Find(x => x.Titel == defName);
						if (art != null)
						{
							wert = art.Wert;
							werte = art.Werte;
						}
					}
					if (string.IsNullOrWhiteSpace(wert) && mappings != null)
					{
						foreach (Tuple<string, string> mapping in mappings.Where(x => x.Item2 == defName))
						{
							art = artikel.ArtikelAttribute.Find(x => x.Titel == mapping.Item1);
							if (art != null)
							{
								wert = art.Wert;
								werte = art.Werte;
								if (!string.IsNullOrWhiteSpace(wert))
								{
									break;
								}
							}
						}
					}

					if (!string.IsNullOrWhiteSpace(wert))
					{
						return CreateAttribute(def.Type, attributeName, wert, werte, shop);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Does nothing when a value is already present, so a chain of calls applies its sources in
		/// priority order. An attribute with a blank value still replaces werte, which later calls
		/// in the chain can overwrite again.
		/// </summary>
		private static void FindAttributWert(Artikel artikel, string titel, ref string wert, ref Dictionary<Sprache, string> werte)
		{
			if (!string.IsNullOrWhiteSpace(wert))
			{
				return;
			}
			ArtikelAttribut art = artikel.ArtikelAttribute.Find(x => x.Titel == titel);
			if (art != null)
			{
				wert = art.Wert;
				werte = art.Werte;
			}
		}

		/// <summary>
		/// Tries each article attribute whose mapping targets attributeName, in list order, and
		/// stops at the first non-blank value. It is a no-op when a value already exists or no
		/// mappings were given.
		/// </summary>
		private static void FindMappingWert(Artikel artikel, List<Tuple<string, string>> mappings, string attributeName, ref string wert, ref Dictionary<Sprache, string> werte)
		{
			if (!string.IsNullOrWhiteSpace(wert) || mappings == null)
			{
				return;
			}
			foreach (Tuple<string, string> mapping in mappings.Where(x => x.Item2 == attributeName))
			{
				ArtikelAttribut art = artikel.ArtikelAttribute.Find(x => x.Titel == mapping.Item1);
				if (art != null)
				{
					wert = art.Wert;
					werte = art.Werte;
					if (!string.IsNullOrWhiteSpace(wert))
					{
						break;
					}
				}
			}
		}

		/// <summary>
		/// Weights below one are treated as kilograms and reported in grams: 0.25 becomes "250"
		/// with unit "g", while 1.5 stays "1.5" with unit "kg".
		/// </summary>
		private static string GetGewichtWert(Artikel artikel)
		{
			return (artikel.ArtikelGewicht < 1f ? artikel.ArtikelGewicht * 1000f : artikel.ArtikelGewicht).ToString();
		}

		private static string GetGewichtEinheit(Artikel artikel)
		{
			return artikel.ArtikelGewicht < 1f ? "g" : "kg";
		}

		/// <summary>
		/// Shapes the found value to the definition's type. A number or money value that fails to
		/// parse falls through to the final branch and is sent as the raw string. For example,
		/// "abc" on a NumberType is not a TextType or any enum or set, so it ends up as a plain
		/// string attribute.
		/// </summary>
		private static Attribute CreateAttribute(AttributeType type, string name, string wert, Dictionary<Sprache, string> werte, UShop shop)
		{
			if (type is commercetools.ProductTypes.NumberType && double.TryParse(wert, out double numVal))
			{
				return CreateAttribute(name, numVal);
			}
			if (type is commercetools.ProductTypes.MoneyType && decimal.TryParse(wert, out decimal moneyVal))
			{
				return CreateAttribute(name, moneyVal);
			}
			if (type is commercetools.ProductTypes.TextType)
			{
				return CreateAttribute(name, wert);
			}
			if (type is commercetools.ProductTypes.LocalizableTextType)
			{
				LocalizedString str = ToLocStr(werte, wert);
				return CreateAttribute(name, str);
			}
			// Plain enums match the key first and the label second, both case-sensitive; the
			// stored value is always the key, and no match logs a warning and yields null.
			if (type is EnumType enumType)
			{
				PlainEnumValue item = enumType.Values.Find(x => x.Key == wert) ?? enumType.Values.Find(x => x.Label == wert);
				if (item == null)
				{
					Log.Warning($"{wert} ist kein gültiger Wert für das Pelriro-Attribut {name}", shop);
					return null;
				}
				return CreateAttribute(name, item.Key);
			}
			// Localised enums are matched by exact key, then by any label text ignoring case, and
			// finally by the part before the first comma, or before the first space when there is
			// no comma or it sits at the start. For example, "rot, matt" is retried as "rot".
			if (type is LocalizableEnumType localizableEnumType)
			{
				List<LocalizedEnumValue> values = localizableEnumType.Values;
				LocalizedEnumValue item = values.Find(x => x.Key == wert);
				if (item != null)
				{
					return CreateAttribute(name, item.Key);
				}
				foreach (LocalizedEnumValue value in values)
				{
					foreach (KeyValuePair<string, object> labelValue in value.Label.Values)
					{
						if (labelValue.Value.ToString().Equals(wert, StringComparison.OrdinalIgnoreCase))
						{
							return CreateAttribute(name, value.Key);
						}
					}
				}
				int firstIndexOf = wert.IndexOf(',');
				if (firstIndexOf <= 0)
				{
					firstIndexOf = wert.IndexOf(' ');
				}

				if (firstIndexOf > 0)
				{
					String sAttWert = wert.Substring(0, firstIndexOf);
					item = values.Find(x => x.Key == sAttWert);
					if (item != null)
					{
						return CreateAttribute(name, item.Key);
					}
					foreach (LocalizedEnumValue value in values)
					{
						foreach (KeyValuePair<string, object> labelValue in value.Label.Values)
						{
							if (labelValue.Value.ToString().Equals(sAttWert, StringComparison.OrdinalIgnoreCase))
							{
								return CreateAttribute(name, value.Key);
							}
						}
					}
				}
				Log.Warning($"{wert} ist kein gültiger Wert für das Pelriro-Attribut {name}", shop);
				return null;
			}
			// Set attributes are handled by element type; an element type not listed below sends
			// the raw string.
			if (type is SetType setType)
			{
				AttributeType elementType = setType.ElementType;
				if (elementType is commercetools.ProductTypes.TextType)
				{
					// Values are separated by semicolons, so "a;b;c" becomes a three-element set;
					// empty parts between semicolons are kept.
					string[] split = wert.Split(';');
					return CreateAttribute(name, split);
				}
				if (elementType is commercetools.ProductTypes.LocalizableTextType)
				{
					try
					{
						int anzSprachen = werte.Count;
						int anzElements = 0;

						foreach (KeyValuePair<Sprache, string> kvp in werte)
						{
							int len = kvp.Value.Split(';').Length;
							if (len > anzElements)
							{
								anzElements = len;
							}
						}

						LocalizedString[] arr = new LocalizedString[anzElements];

						List<Sprache> sprachen = werte.Keys.ToList();
						List<string[]> attValues = werte.Values.Select(x => x.Split(';')).ToList();

						for (int i = 0; i < anzSprachen; i++)
						{
							Dictionary<Sprache, string> values = new Dictionary<Sprache, string>();

							for (int j = 0; j < anzElements; j++)
							{
								values.Add(sprachen[i], attValues[i][j]);
							}
							arr[i] = new LocalizedString();
						}
					}
					catch (Exception e)
					{
						Console.WriteLine(e);
					}

					// The attribute sent is a one-element array holding the whole localised value
					// built by ToLocStr.
					List<LocalizedString> localizedStrings = new List<LocalizedString>();
					LocalizedString str = ToLocStr(werte, wert);
					localizedStrings.Add(str);
					return CreateAttribute(name, localizedStrings.ToArray());
				}
				// The whole value is matched as one enum entry and sent as a single key, not as an
				// array.
				if (elementType is EnumType elementEnumType)
				{
					PlainEnumValue item = elementEnumType.Values.Find(x => x.Key == wert) ?? elementEnumType.Values.Find(x => x.Label == wert);
					if (item == null)
					{
						Log.Warning($"{wert} ist kein gültiger Wert für das Pelriro-Attribut {name}", shop);
						return null;
					}
					return CreateAttribute(name, item.Key);
				}
				if (elementType is LocalizableEnumType elementLocalizableEnumType)
				{
					// Each language's value is split on semicolons, and each part is matched by
					// key or by that language's label; parts that match nothing are dropped
					// without a warning.
					List<LocalizedEnumValue> lEnums = new List<LocalizedEnumValue>();
					foreach (KeyValuePair<Sprache, string> kvp in werte)
					{
						string language = kvp.Key.Iso2;
						string[] values = kvp.Value.Split(';');
						for (int i = 0; i < values.Length; i++)
						{
							string attributWert = values[i];
							LocalizedEnumValue item = elementLocalizableEnumType.Values.Find(x => x.Key == attributWert);
							if (item == null)
							{
								item = elementLocalizableEnumType.Values.Find(x => x.Label[language] == attributWert);
							}
							if (item != null)
							{
								lEnums.Add(item);
							}
						}
					}
					return CreateAttribute(name, lEnums.ToArray());
				}
				return CreateAttribute(name, wert);
			}
			return CreateAttribute(name, wert);
		}

		/// <summary>
		/// Builds the attribute from a dynamic object with name and value members, which the
		/// Attribute constructor reads.
		/// </summary>
		private static Attribute CreateAttribute(string name, object value)
		{
			dynamic attributeObject = new ExpandoObject();
			attributeObject.name = name;
			attributeObject.value = value;

			return new Attribute(attributeObject);
		}

		/// <summary>
		/// Returns a pair: an error text with a null draft when required attributes are missing,
		/// otherwise a null text with the draft. The article number is both SKU and key, the single
		/// price comes from MakePriceDraft, and the attributes are filled from the product type's
		/// definitions.
		/// </summary>
		internal static Tuple<string, commercetools.Products.ProductVariantDraft> MakeProductVariantDraft(Artikel artikel, List<commercetools.Products.Image> images, ProductType productType, string refPricingApiId, List<Tuple<string, string>> mappings, UShop shop, bool calledFromGroupChild)
		{
			if (artikel == null)
			{
				throw new ArgumentNullException(nameof(artikel));
			}
			if (refPricingApiId == null)
			{
				throw new ArgumentNullException(nameof(refPricingApiId));
			}

			commercetools.Products.ProductVariantDraft productVariantDraft = new commercetools.Products.ProductVariantDraft();
			string key = artikel.ArtikelNummer;
			productVariantDraft.Sku = key;
			productVariantDraft.Key = key;

			commercetools.Products.PriceDraft priceDraft = MakePriceDraft(artikel, refPricingApiId);
			productVariantDraft.Prices = new List<commercetools.Products.PriceDraft> { priceDraft };

			productVariantDraft.Images = images;
			productVariantDraft.Attributes = new List<Attribute>();

			// Title and Description are never sent as variant attributes, since they are covered
			// by the product draft's name and description. Each processed name is added to the
			// list, so a name that appears twice among the definitions is built only once.
			List<string> skip = new List<string>() { "Title", "Description" };
			StringBuilder attributeErrors = new StringBuilder();

			List<AttributeDefinition> definitions = productType.Attributes;
			// Required attributes are built first so that every missing one is gathered into one
			// message before the method gives up. When any are missing, no optional attribute is
			// built at all.
			foreach (AttributeDefinition req in definitions.Where(x => x.IsRequired == true))
			{
				if (skip.Contains(req.Name))
				{
					continue;
				}
				Attribute att = MakeAttribute(productType.Name, req, artikel, mappings, shop, calledFromGroupChild);
				if (att == null)
				{
					attributeErrors.AppendLine("PelriroAttribut " + req.Name + " is required but no value was found.");
				}
				else
				{
					productVariantDraft.Attributes.Add(att);
				}
				skip.Add(req.Name);
			}
			if (attributeErrors.Length > 0)
			{
				Log.Error(attributeErrors.ToString());
				return new Tuple<string, commercetools.Products.ProductVariantDraft>(attributeErrors.ToString(), null);
			}
			
			// Optional attributes without a value are left out silently.
			foreach (AttributeDefinition opt in definitions.Where(x => x.IsRequired == false))
			{
				if (skip.Contains(opt.Name))
				{
					continue;
				}
				Attribute att = MakeAttribute(productType.Name, opt, artikel, mappings, shop, calledFromGroupChild);
				if (att != null)
				{
					productVariantDraft.Attributes.Add(att);
				}
				skip.Add(opt.Name);
			}
			return new Tuple<string, commercetools.Products.ProductVariantDraft>(null, productVariantDraft);
		}

		/// <summary>
		/// The final price is rounded to whole cents, half away from zero: 2.495 gives 249.5 cents
		/// and then 250. The explicit cast to int throws OverflowException for amounts beyond its
		/// range.
		/// </summary>
		internal static commercetools.Products.PriceDraft MakePriceDraft(Artikel artikel, string refPricingApiId)
		{
			if (artikel == null)
			{
				throw new ArgumentNullException(nameof(artikel));
			}
			if (refPricingApiId == null)
			{
				throw new ArgumentNullException(nameof(refPricingApiId));
			}

			decimal preis = artikel.FinalPreis;
			decimal cent = Math.Round(preis * 100, MidpointRounding.AwayFromZero);
			commercetools.Products.PriceDraft priceDraft = new commercetools.Products.PriceDraft(new commercetools.Common.Money {CentAmount = (int) cent, CurrencyCode = DefaultCurrencyCode});

			Grundpreis grundpreis = artikel.Grundpreis;
			if (grundpreis != null)
			{
				decimal measureQuantity = (decimal) grundpreis.Volume;
				decimal basePriceMeasureQuantity = (decimal) grundpreis.BezugsVolume;
				string measureUnit = grundpreis.GetEinheitAbkürzung();
				// The base price is the price scaled from the package volume to the reference
				// volume. For example, price 2.49 with volume 250 and reference volume 1000 gives
				// 2.49 × 1000 / 250 × 100 = 996 cents. A volume of zero makes the decimal division
				// throw DivideByZeroException.
				int basePriceCentAmount = (int) Math.Round(Math.Round(preis * basePriceMeasureQuantity / measureQuantity * 100, 4, MidpointRounding.AwayFromZero), MidpointRounding.AwayFromZero);

				dynamic pricingObject = new ExpandoObject();
				pricingObject.typeId = "type";
				pricingObject.id = refPricingApiId;
				pricingObject.key = null;

				// The custom fields refer to the pricing type by id, and the same unit is written
				// for both the package and the reference quantity.
				CustomFieldsDraft customFields = new CustomFieldsDraft(new ResourceIdentifier(pricingObject))
				{
					Fields = new JObject
					{
						{"measureQuantity", new JValue(measureQuantity)},
						{"measureUnit", new JValue(measureUnit)},
						{"basePriceMeasureQuantity", new JValue(basePriceMeasureQuantity)},
						{"basePriceMeasureUnit", new JValue(measureUnit)},
						{"basePriceCentAmount", new JValue(basePriceCentAmount)}
					}
				};

				priceDraft.Custom = customFields;
			}

			return priceDraft;
		}

		/// <summary>
		/// The article number is the inventory key, matching the variant SKU set in
		/// MakeProductVariantDraft. The delivery statement is stored in a custom field of the given
		/// type, and restocking, expected delivery and supply channel are all left unset.
		/// </summary>
		internal static commercetools.Inventory.InventoryEntryDraft MakeInventoryEntryDraft(Artikel artikel, string gdDeliveryStatementApiId)
		{
			if (artikel == null)
			{
				throw new ArgumentNullException(nameof(artikel));
			}
			if (gdDeliveryStatementApiId == null)
			{
				throw new ArgumentNullException(nameof(gdDeliveryStatementApiId));
			}

			string key = artikel.ArtikelNummer;
			int stockLevel = (int) artikel.Lagerbestand;
			string lieferZeit = GetLieferzeit(artikel);

			dynamic gdDeliveryStatement = new ExpandoObject();
			gdDeliveryStatement.typeId = "type";
			gdDeliveryStatement.id = gdDeliveryStatementApiId;
			JObject fields = new JObject
			{
				{"deliveryStatement", new JValue(lieferZeit)}
			};
			dynamic invCustomField = new ExpandoObject();
			invCustomField.type = gdDeliveryStatement;
			invCustomField.fields = fields;
			CustomFields customFields = new CustomFields(invCustomField);

			return new commercetools.Inventory.InventoryEntryDraft(key)
			{
				QuantityOnStock = stockLevel,
				RestockableInDays = null,
				ExpectedDelivery = null,
				SupplyChannel = null,
				Custom = customFields
			};
		}

		/// <summary>
		/// Compares two attribute values by attribute type. defaultResult is returned for types not
		/// handled here and for enum values that do not match. CheckProductDraft passes false for
		/// uniqueness checks, so unhandled types count as different and are never reported; for
		/// same-for-all checks it passes true, so they count as equal.
		/// </summary>
		internal static bool IsAttributeEqual(AttributeType type, Attribute old, Attribute current, bool defaultResult = false)
		{
			if (old == current)
			{
				return true;
			}

			if (type is commercetools.ProductTypes.NumberType)
			{
				// Both sides are parsed as decimals, so "5" and "5.0" are equal, and an unparsable
				// value on either side makes the result false.
				return decimal.TryParse(old.Value.ToString(), out decimal oldVal) && decimal.TryParse(current.Value.ToString(), out decimal curVal) && oldVal.Equals(curVal);
			}
			if (type is commercetools.ProductTypes.TextType)
			{
				string oldVal = old.Value.ToString();
				string curVal = current.Value.ToString();
				return oldVal == curVal;
			}
			if (type is commercetools.ProductTypes.LocalizableTextType)
			{
				LocalizedString oldVal = new LocalizedString(old.Value);
				LocalizedString val = (LocalizedString)current.Value;
				return Equals(oldVal, val);
			}
			// The current value may be a plain key while the old one is a stored enum object. When
			// the strings differ, the old value is read as an enum and its key or label is
			// compared with the current string, ignoring case; a value that cannot be read as an
			// enum yields defaultResult.
			if (type is EnumType)
			{
				string oldVal = old.Value.ToString();
				string curVal = current.Value.ToString();
				if (oldVal.Equals(curVal, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}

				curVal = current.Value.ToString();
				try
				{
					PlainEnumValue enumVal = new PlainEnumValue(old.Value);
					if (enumVal.Key.Equals(curVal, StringComparison.OrdinalIgnoreCase))
					{
						return true;
					}
					if (enumVal.Label.Equals(curVal, StringComparison.OrdinalIgnoreCase))
					{
						return true;
					}
				}
				catch (Exception)
				{
					return defaultResult;
				}
				return defaultResult;
			}
			if (type is LocalizableEnumType)
			{
				string oldVal = old.Value.ToString();
				string curVal = current.Value.ToString();
				if (oldVal.Equals(curVal, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
				return defaultResult;
			}

			return defaultResult;
		}

		/// <summary>
		/// Parses text such as "Farbe-&gt;Color;Marke-&gt;BrandKey" into (article attribute title,
		/// target name) pairs, dropping line breaks and identical entries. Any entry without
		/// exactly one "-&gt;", any blank side, or a pair that repeats after trimming (for example
		/// "A-&gt;B;A -&gt; B") makes the whole result null. Null is also returned for blank input.
		/// </summary>
		internal static List<Tuple<string, string>> ToTupleList(string mapping)
		{
			if (String.IsNullOrWhiteSpace(mapping))
			{
				return null;
			}
			string[] allMappings = mapping.Split(new []{";"}, StringSplitOptions.RemoveEmptyEntries);
			if (allMappings.Length <= 0)
			{
				return null;
			}
			allMappings = allMappings.Select(x => x.Replace(Environment.NewLine, String.Empty)).Distinct().ToArray();

			List<Tuple<string, string>> retVal = null;
			foreach (string m in allMappings)
			{
				string[] eachVal = m.Split(new []{"->"}, StringSplitOptions.RemoveEmptyEntries);
				if (eachVal.Length == 2)
				{
					string key = eachVal[0].Trim();
					string val = eachVal[1].Trim();
					if (!String.IsNullOrWhiteSpace(key) && !String.IsNullOrWhiteSpace(val))
					{
						if (retVal == null)
						{
							retVal = new List<Tuple<string, string>>();
						}
						Tuple<string, string> mp = new Tuple<string, string>(key, val);
						if (!retVal.Contains(mp))
						{
							retVal.Add(mp);
						}
						else
						{
							return null;
						}
					}
					else
					{
						return null;
					}
				}
				else
				{
					return null;
				}
			}
			return retVal;
		}

		/// <summary>
		/// The image hash, when it starts with "width_height" such as "800_600_x", gives the
		/// dimensions; otherwise 400 by 400 is assumed. A URL already in the list is skipped, and
		/// an image that fails is logged and left out.
		/// </summary>
		internal static List<commercetools.Products.Image> GetImages(IEnumerable<ArtikelBild> bilder)
		{
			List<commercetools.Products.Image> images = new List<commercetools.Products.Image>();
			foreach (ArtikelBild artikelBild in bilder)
			{
				try
				{
					commercetools.Products.ImageDimensions imageDimensions = new commercetools.Products.ImageDimensions(400, 400);
					string[] wh = artikelBild.Hash.Split('_');
					if (wh.Length >= 2 && int.TryParse(wh[0], out int w) && int.TryParse(wh[1], out int h))
					{
						imageDimensions = new commercetools.Products.ImageDimensions(w, h);
					}

					if (images.Find(x => x.Url == artikelBild.Url) == null)
					{
						images.Add(new commercetools.Products.Image(artikelBild.Url, imageDimensions));
					}
				}
				catch (Exception e)
				{
					Log.Warning(e);
				}
			}
			return images;
		}

		/// <summary>
		/// Collects readable problems instead of throwing. It reports each required attribute
		/// missing from the master or any variant, Unique attributes whose values repeat, and
		/// SameForAll attributes whose values differ, with the SKUs involved.
		/// </summary>
		internal static List<string> CheckProductDraft(commercetools.Products.ProductDraft productDraft, ProductType productType)
		{
			if (productDraft == null)
			{
				throw new ArgumentNullException(nameof(productDraft));
			}
			List<string> retVal = new List<string>();

			commercetools.Products.ProductVariantDraft master = productDraft.MasterVariant;
			List<commercetools.Products.ProductVariantDraft> variants = productDraft.Variants;

			string skuNo = master.Sku;

			List<AttributeDefinition> attributeDefinitions = productType.Attributes;

			foreach (AttributeDefinition def in attributeDefinitions.Where(x => x.IsRequired == true))
			{
				bool found = master.Attributes.Exists(x => x.Name == def.Name);
				if (!found)
				{
					retVal.Add("The Required Attribute " + def.Name + " was not found for sku " + skuNo);
				}
				if (variants != null)
				{
					foreach (commercetools.Products.ProductVariantDraft variant in variants)
					{
						found = variant.Attributes.Exists(x => x.Name == def.Name);
						if (!found)
						{
							string curSku = variant.Sku;
							retVal.Add("The Required Attribute " + def.Name + " was not found for sku " + curSku);
						}
					}
				}
			}
			
			if (variants != null && variants.Count > 0)
			{
				// Each variant is compared with the master and with the variants at indexes up to
				// Count - 2, skipping itself. Some pairs of variants are therefore checked, and
				// reported, from both sides.
				foreach (AttributeDefinition def in attributeDefinitions.Where(x => x.AttributeConstraint == AttributeConstraint.Unique))
				{
					Attribute att = master.Attributes.Find(x => x.Name == def.Name);
					if (att != null)
					{
						for (int i = variants.Count - 1; i >= 0; i--)
						{
							commercetools.Products.ProductVariantDraft variant = variants[i];
							Attribute variantAtt = variant.Attributes.Find(x => x.Name == def.Name);
							if (variantAtt != null)
							{
								if (IsAttributeEqual(def.Type, att, variantAtt))
								{
									string curSku = variant.Sku;
									retVal.Add("The Attribute " + def.Name + " is not Unique. Found same Values for skus " + curSku + " and " + skuNo);
								}
								for (int j = variants.Count - 2; j >= 0; j--)
								{
									commercetools.Products.ProductVariantDraft variant2 = variants[j];
									if (variant != variant2)
									{
										Attribute variant2Att = variant2.Attributes.Find(x => x.Name == def.Name);
										if (variant2Att != null && IsAttributeEqual(def.Type, variant2Att, variantAtt))
										{
											string curSku = variant.Sku;
											string cur2Sku = variant2.Sku;
											retVal.Add("The Attribute " + def.Name + " is not Unique. Found same Values for skus " + curSku + " and " + cur2Sku);
										}
									}
								}
							}
						}
					}
				}
			}

			if (variants != null && variants.Count > 0)
			{
				// Same scan as the uniqueness check, but it reports inequality, with unhandled
				// types treated as equal; only attributes present on the master are checked.
				foreach (AttributeDefinition def in attributeDefinitions.Where(x => x.AttributeConstraint == AttributeConstraint.SameForAll))
				{
					Attribute att = master.Attributes.Find(x => x.Name == def.Name);
					if (att != null)
					{
						for (int i = variants.Count - 1; i >= 0; i--)
						{
							commercetools.Products.ProductVariantDraft variant = variants[i];
							Attribute variantAtt = variant.Attributes.Find(x => x.Name == def.Name);
							if (variantAtt != null)
							{
								if (!IsAttributeEqual(def.Type, att, variantAtt, true))
								{
									string curSku = variant.Sku;
									retVal.Add("The Attribute " + def.Name + " is not the Same. Found different Values for skus " + curSku + " and " + skuNo);
								}
								for (int j = variants.Count - 2; j >= 0; j--)
								{
									commercetools.Products.ProductVariantDraft variant2 = variants[j];
									if (variant != variant2)
									{
										Attribute variant2Att = variant2.Attributes.Find(x => x.Name == def.Name);
										if (variant2Att != null && !IsAttributeEqual(def.Type, variant2Att, variantAtt, true))
										{
											string curSku = variant.Sku;
											string cur2Sku = variant2.Sku;
											retVal.Add("The Attribute " + def.Name + " is not the Same. Found different Values for skus " + curSku + " and " + cur2Sku);
										}
									}
								}
							}
						}
					}
				}
			}
			
			return retVal;
		}

		/// <summary>
		/// Runs the same three checks as CheckProductDraft on the current data of an existing
		/// product, so it checks what is currently stored rather than a new draft.
		/// </summary>
		internal static List<string> CheckProduct(Product product, ProductType productType)
		{
			if (product == null)
			{
				throw new ArgumentNullException(nameof(product));
			}
			List<string> retVal = new List<string>();

			commercetools.Products.ProductVariant master = product.MasterData.Current.MasterVariant;
			List<commercetools.Products.ProductVariant> variants = product.MasterData.Current.Variants;

			string skuNo = master.Sku;

			List<AttributeDefinition> attributeDefinitions = productType.Attributes;

			foreach (AttributeDefinition def in attributeDefinitions.Where(x => x.IsRequired == true))
			{
				bool found = master.Attributes.Exists(x => x.Name == def.Name);
				if (!found)
				{
					retVal.Add("The Required Attribute " + def.Name + " was not found for sku " + skuNo);
				}
				if (variants != null)
				{
					foreach (commercetools.Products.ProductVariant variant in variants)
					{
						found = variant.Attributes.Exists(x => x.Name == def.Name);
						if (!found)
						{
							string curSku = variant.Sku;
							retVal.Add("The Required Attribute " + def.Name + " was not found for sku " + curSku);
						}
					}
				}
			}
			
			if (variants != null && variants.Count > 0)
			{
				foreach (AttributeDefinition def in attributeDefinitions.Where(x => x.AttributeConstraint == AttributeConstraint.Unique))
				{
					Attribute att = master.Attributes.Find(x => x.Name == def.Name);
					if (att != null)
					{
						for (int i = variants.Count - 1; i >= 0; i--)
						{
							commercetools.Products.ProductVariant variant = variants[i];
							Attribute variantAtt = variant.Attributes.Find(x => x.Name == def.Name);
							if (variantAtt != null)
							{
								if (IsAttributeEqual(def.Type, att, variantAtt))
								{
									string curSku = variant.Sku;
									retVal.Add("The Attribute " + def.Name + " is not Unique. Found same Values for skus " + curSku + " and " + skuNo);
								}
								for (int j = variants.Count - 2; j >= 0; j--)
								{
									commercetools.Products.ProductVariant variant2 = variants[j];
									if (variant != variant2)
									{
										Attribute variant2Att = variant2.Attributes.Find(x => x.Name == def.Name);
										if (variant2Att != null && IsAttributeEqual(def.Type, variant2Att, variantAtt))
										{
											string curSku = variant.Sku;
											string cur2Sku = variant2.Sku;
											retVal.Add("The Attribute " + def.Name + " is not Unique. Found same Values for skus " + curSku + " and " + cur2Sku);
										}
									}
								}
							}
						}
					}
				}
			}

			if (variants != null && variants.Count > 0)
			{
				foreach (AttributeDefinition def in attributeDefinitions.Where(x => x.AttributeConstraint == AttributeConstraint.SameForAll))
				{
					Attribute att = master.Attributes.Find(x => x.Name == def.Name);
					if (att != null)
					{
						for (int i = variants.Count - 1; i >= 0; i--)
						{
							commercetools.Products.ProductVariant variant = variants[i];
							Attribute variantAtt = variant.Attributes.Find(x => x.Name == def.Name);
							if (variantAtt != null)
							{
								if (!IsAttributeEqual(def.Type, att, variantAtt, true))
								{
									string curSku = variant.Sku;
									retVal.Add("The Attribute " + def.Name + " is not the Same. Found different Values for skus " + curSku + " and " + skuNo);
								}
								for (int j = variants.Count - 2; j >= 0; j--)
								{
									commercetools.Products.ProductVariant variant2 = variants[j];
									if (variant != variant2)
									{
										Attribute variant2Att = variant2.Attributes.Find(x => x.Name == def.Name);
										if (variant2Att != null && !IsAttributeEqual(def.Type, variant2Att, variantAtt, true))
										{
											string curSku = variant.Sku;
											string cur2Sku = variant2.Sku;
											retVal.Add("The Attribute " + def.Name + " is not the Same. Found different Values for skus " + curSku + " and " + cur2Sku);
										}
									}
								}
							}
						}
					}
				}
			}
			
			return retVal;
		}
	}
}
