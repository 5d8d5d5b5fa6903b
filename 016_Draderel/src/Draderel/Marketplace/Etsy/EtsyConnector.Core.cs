using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Marketplace.Etsy.Models;
using Draderel.Utils;
using RestSharp;
using RestSharp.Authenticators;
using EtsyProps = Draderel.Marketplace.Etsy.Models.EtsyProps;

namespace Draderel.Marketplace.Etsy
{
	/// <summary>
	/// The connector's core: construction, the requests to the marketplace's API (v2, signed with OAuth 1
	/// by the shop's permanent token) and the rules that turn an article into listing fields.
	/// </summary>
	public partial class EtsyConnector : BatchMarketplaceConnector
	{
		private const string ApiPath = "v2/";
		private const string IsSupplyAttrName = "Material oder Werkzeug";
		private const string StyleAttrName = "Stil";
		private const string MaterialsAttrName = "Materialien";

		/// <summary>
		/// Properties whose values carry a unit (scale), such as "12 cm".
		/// </summary>
		private static readonly string[] _masseinheitsAttribute = { "Länge", "Breite", "Höhe", "Tiefe", "Durchmesser" };
		private static readonly Regex _numberRegex = new Regex(@"\d+(?:[.,]\d+)?");

		/// <summary>
		/// The taxonomy is the marketplace's, the same for every shop.
		/// </summary>
		private static readonly ConcurrentDictionary<long, Tuple<DateTime, List<ArtikelAttribut>>> CacheGetTaxonomyNodeAttributes =
			new ConcurrentDictionary<long, Tuple<DateTime, List<ArtikelAttribut>>>();

		private readonly object _listingsCacheLockObject = new object();
		private readonly object _listingsFastCacheLockObject = new object();
		private DateTime _listingsCacheTime;
		private List<Listing> ListingsCache { get; } = new List<Listing>();
		private List<Listing> ListingsFastCache { get; } = new List<Listing>();

		private DateTime _suppressedByApiDailyLimitUntil;
		private EtsyAccess _access;

		public EtsyConnector(UShop shop) : base(shop, "Etsy",
			Features.GetArtikel,
			Features.Artikelpflege,
			Features.ConnectorQuickUpdate,
			Features.ConnectorDelete,
			Features.DirectVako,
			Features.Bilder,
			Features.Attributes,
			Features.Kategorien,
			Features.PortalCategories,
			Features.Versandklassen,
			Features.Bestellung,
			Features.Bezahlt,
			Features.ImportStorno)
		{
			SupportedLanguages.Clear();
			SupportedLanguages.AddRange(new[]
			{
				Sprache.Deutsch, Sprache.Englisch, Sprache.Spanisch, Sprache.Franzoesisch, Sprache.Italienisch,
				Sprache.Niederlaendisch, Sprache.Polnisch, Sprache.Portugiesisch, Sprache.Russisch
			});
		}

		public override void OnCreate()
		{
			base.OnCreate();
			_shopSettings = ShopSettings.To<EtsyShopSettings>();
			_access = ShopSettings.Access.To<EtsyAccess>();
		}

		#region Requests

		/// <summary>
		/// Sends a request signed with the shop's token and hands the answer to onResponse before it
		/// returns.
		/// </summary>
		internal void RequestAuth(string path, Method method, IDictionary<string, object> parameters, Action<IRestResponse> onResponse)
		{
			var client = new RestClient(EtsyAccess.Url + ApiPath)
			{
				Authenticator = OAuth1Authenticator.ForProtectedResource(EtsyAccess.AppKey, EtsyAccess.SharedSecret, _access?.PermanentToken, _access?.PermanentSecret)
			};
			onResponse(client.Execute(CreateRequest(path, method, parameters)));
		}

		/// <summary>
		/// Sends a public request, named by the app key only.
		/// </summary>
		private void Request(string path, Method method, IDictionary<string, object> parameters, Action<IRestResponse> onResponse)
		{
			var request = CreateRequest(path, method, parameters);
			request.AddParameter("api_key", EtsyAccess.AppKey, ParameterType.QueryString);
			onResponse(new RestClient(EtsyAccess.Url + ApiPath).Execute(request));
		}

		/// <summary>
		/// Parameters go into the query (GET, DELETE) or the form; files make it a multipart upload.
		/// Numbers are written with a point, flags as true/false.
		/// </summary>
		private static RestRequest CreateRequest(string path, Method method, IDictionary<string, object> parameters)
		{
			var request = new RestRequest(path.TrimStart('/'), method);
			if (parameters == null)
			{
				return request;
			}
			foreach (var parameter in parameters)
			{
				if (parameter.Value is EtsyFile file)
				{
					request.AddFile(parameter.Key, file.Data, file.FileName);
				}
				else if (parameter.Value is bool flag)
				{
					request.AddParameter(parameter.Key, flag ? "true" : "false");
				}
				else
				{
					request.AddParameter(parameter.Key, Convert.ToString(parameter.Value, CultureInfo.InvariantCulture));
				}
			}
			return request;
		}

		#endregion

		#region Listing fields from the article

		private List<ItemError> CheckArtikelPricing(Artikel artikel, ShopSettings shopSettings)
		{
			var errors = new List<ItemError>();
			if (artikel == null)
				return errors;

			try
			{
				if (shopSettings.ShopInsteadOfTrigger > 0 && !artikel.Shops.Exists(shop => shop.WawiId == shopSettings.ShopInsteadOfTrigger))
					errors.Add(ItemError.Artikel.Allgemeines.ArticleNotActiveForThisShop);

				if (artikel.Unverkaeuflich)
					errors.Add(ItemError.Artikel.Allgemeines.ArticleNotSellable);

				if (artikel.HasPrice == false)
					errors.Add(ItemError.Artikel.Allgemeines.ArticleHasNoPrice);
			}
			catch (Exception ex)
			{
				Log.Warning(ex, Shop);
			}

			return errors;
		}

		/// <summary>
		/// The article's shipping class, mapped by the shop (else the marketplace) to a shipping profile's
		/// title or id; -1 when no profile of the shop matches.
		/// </summary>
		private static long GetShippingTemplateId(Artikel artikel, EtsyShopSettings etsyShopSettings, ShopSettings shopSettings, MarketplaceSettings marketplaceSettings)
		{
			var mapped = shopSettings.VersandKlassenMapping.Get(artikel.VersandKlasse, marketplaceSettings?.VersandKlassenMapping.Get(artikel.VersandKlasse));
			if (mapped.IsNullOrEmpty())
			{
				return -1;
			}
			var profiles = etsyShopSettings.EtsyVersandKlassen;
			if (long.TryParse(mapped, out var id) && profiles.ContainsKey(id))
			{
				return id;
			}
			var profile = profiles.FirstOrDefault(p => string.Equals(p.Value, mapped.Trim(), StringComparison.OrdinalIgnoreCase));
			return profile.Value != null ? profile.Key : -1;
		}

		/// <summary>
		/// The first category of the article that names a shop section; -1 when none does.
		/// </summary>
		private static long GetShopSectionId(Artikel artikel)
		{
			foreach (var kategorie in artikel.Kategorien)
			{
				if (long.TryParse(kategorie.ShopId, out var sectionId) && sectionId > 0)
				{
					return sectionId;
				}
			}
			return -1;
		}

		private static string GetAttributWert(Artikel artikel, string name)
		{
			return artikel.FindAttributeFast(name)?.Wert?.Trim() ?? artikel.FindEigeneFelderFast(name)?.Wert?.Trim();
		}

		/// <summary>
		/// The article's "Wann hergestellt", else the shop's fallback; the marketplace requires one, so a
		/// listing without either gets 2010 - 2019.
		/// </summary>
		private static EtsyProps.WhenMade GetWhenMade(Artikel artikel, EtsyShopSettings etsyShopSettings)
		{
			return EtsyProps.WhenMade.Find(GetAttributWert(artikel, EtsyProps.WhenMade.WawiAttributName))
			       ?? EtsyProps.WhenMade.Find(etsyShopSettings.WhenMadeFallback)
			       ?? EtsyProps.WhenMade.Between2010And2019;
		}

		/// <summary>
		/// The article's "Wer hat es hergestellt"; else a manufacturer the shop names as its own made
		/// it ("i_did"); else the shop's fallback; else null.
		/// </summary>
		private static EtsyProps.WhoMade GetWhoMade(Artikel artikel, EtsyShopSettings etsyShopSettings)
		{
			var whoMade = EtsyProps.WhoMade.Find(GetAttributWert(artikel, EtsyProps.WhoMade.WawiAttributName));
			if (whoMade != null)
			{
				return whoMade;
			}
			if (artikel.Hersteller != null && etsyShopSettings.EtsySelfHersteller.Contains(artikel.Hersteller.WawiId))
			{
				return EtsyProps.WhoMade.Idid;
			}
			return EtsyProps.WhoMade.Find(etsyShopSettings.WhoMadeFallback);
		}

		private static EtsyProps.Recipient GetRecipient(Artikel artikel)
		{
			return EtsyProps.Recipient.Find(GetAttributWert(artikel, EtsyProps.Recipient.WawiAttributName));
		}

		private static EtsyProps.Occasion GetOccasion(Artikel artikel)
		{
			return EtsyProps.Occasion.Find(GetAttributWert(artikel, EtsyProps.Occasion.WawiAttributName));
		}

		/// <summary>
		/// Values of a list attribute, split at commas, semicolons and bars; each at most maxLength long,
		/// at most maxCount of them.
		/// </summary>
		private static string[] GetListe(string wert, int maxCount, int maxLength)
		{
			if (wert.IsNullOrEmpty())
			{
				return new string[0];
			}
			return wert.Split(new[] { ',', ';', '|' }, StringSplitOptions.RemoveEmptyEntries)
				.Select(x => x.Trim())
				.Where(x => x.Length > 0 && x.Length <= maxLength)
				.Distinct(StringComparer.OrdinalIgnoreCase)
				.Take(maxCount)
				.ToArray();
		}

		/// <summary>
		/// The "tags" function attribute; the marketplace takes 13 tags of at most 20 characters.
		/// </summary>
		private static string[] GetTags(Artikel artikel)
		{
			return GetListe(artikel.FunktionsAttribute.Get("tags"), 13, 20);
		}

		private static string[] GetMaterials(Artikel artikel)
		{
			return GetListe(GetAttributWert(artikel, MaterialsAttrName), 13, 45);
		}

		/// <summary>
		/// At most two styles.
		/// </summary>
		private static string[] GetStyle(Artikel artikel)
		{
			return GetListe(GetAttributWert(artikel, StyleAttrName), 2, 45);
		}

		private static bool GetIsCustomizable(Artikel artikel, EtsyShopSettings etsyShopSettings)
		{
			return etsyShopSettings.AcceptsCustomRequests;
		}

		/// <summary>
		/// The article's "Material oder Werkzeug" (Ja/Nein); without it an item someone else made that is
		/// not vintage can only be a supply.
		/// </summary>
		private static bool GetIsSupply(Artikel artikel, EtsyProps.WhoMade whoMade, EtsyProps.WhenMade whenMade)
		{
			var wert = GetAttributWert(artikel, IsSupplyAttrName);
			if (wert.HasContent())
			{
				return wert.Equals("Ja", StringComparison.OrdinalIgnoreCase);
			}
			return whoMade == EtsyProps.WhoMade.SomeoneElse && !EtsyProps.WhenMade.IsVintage(whenMade);
		}

		private static int GetLieferZeitBisAddition(Artikel artikel, ShopSettings shopSettings, int fallback)
		{
			return shopSettings == null ? fallback : (int)artikel.GetLieferzeitBisAddition(shopSettings);
		}

		/// <summary>
		/// Both hold the same values in any order (null counts as empty).
		/// </summary>
		private static bool IsArrayEqualish(string[] a, string[] b, IEqualityComparer<string> comparer)
		{
			var setA = new HashSet<string>(a ?? new string[0], comparer);
			return setA.SetEquals(b ?? new string[0]);
		}

		#endregion

		#region Variants

		/// <summary>
		/// The article's variant properties (at most two, the marketplace's limit), each with the node's
		/// property of that name; a name the node lacks takes one of the two custom properties (513, 514).
		/// </summary>
		private static Dictionary<string, TaxonomyNodeProperty> GetEtsyVakoEigenschaften(Artikel artikel, List<TaxonomyNodeProperty> properties)
		{
			var result = new Dictionary<string, TaxonomyNodeProperty>();
			var customIds = new Queue<long>(new long[] { 513, 514 });
			foreach (var name in artikel.EigenschaftenNamen.Where(e => !(e is FreitextEigenschaft)).Select(e => e.Name).Distinct().Take(2))
			{
				var property = properties?.FirstOrDefault(p => string.Equals(p.display_name, name, StringComparison.CurrentCultureIgnoreCase)
				                                              || string.Equals(p.name, name, StringComparison.CurrentCultureIgnoreCase));
				result[name] = property ?? new TaxonomyNodeProperty
				{
					property_id = customIds.Dequeue(),
					name = name,
					display_name = name,
					supports_variations = true
				};
			}
			return result;
		}

		/// <summary>
		/// The marketplace needs a product for every pair of values of the two variation properties;
		/// a pair no variant has gets a disabled product without stock.
		/// </summary>
		private static List<ListingProduct> MakeDummyListingProducts(List<ListingProduct> listingProducts, PropIdValues first, PropIdValues second)
		{
			var dummies = new List<ListingProduct>();
			var price = listingProducts.SelectMany(p => p.offerings).Select(o => o.price).DefaultIfEmpty(0).Max();
			foreach (var firstValue in first.PossibleValues)
			{
				foreach (var secondValue in second.PossibleValues)
				{
					if (listingProducts.Any(p => HasValue(p, first.PropertyId, firstValue) && HasValue(p, second.PropertyId, secondValue)))
					{
						continue;
					}
					dummies.Add(new ListingProduct
					{
						sku = string.Empty,
						property_values = new[] { DummyValue(first, firstValue), DummyValue(second, secondValue) },
						offerings = new[] { new ListingOffering { price = price, quantity = 0, is_enabled = false } }
					});
				}
			}
			return dummies;
		}

		private static bool HasValue(ListingProduct product, long propertyId, string value)
		{
			return product.property_values.Any(v => v.property_id == propertyId && v.values != null && v.values.Contains(value));
		}

		private static PropertyValue DummyValue(PropIdValues property, string value)
		{
			return new PropertyValue
			{
				property_id = property.PropertyId,
				values = new[] { value },
				value_ids = property.LookUpId.TryGetValue(value, out var id) ? new[] { id } : null
			};
		}

		#endregion
	}

	internal static class EtsyExtensions
	{
		/// <summary>
		/// The function's result for the object, or the fallback when the object is null.
		/// </summary>
		public static TResult Function<T, TResult>(this T obj, Func<T, TResult> function, TResult fallback) where T : class
		{
			return obj == null ? fallback : function(obj);
		}
	}
}
