/*
 * Reports orders, cancellations and errors to a statistics endpoint as key-value posts, and
 * returns true when the response text contains "success". Send skips three marketplaces, derives a
 * value and a date, adds origin and destination countries and postal codes, and joins the article
 * EANs and portal ids, using database lookups to fill in missing portal ids. Any exception while
 * posting yields false; failures while collecting article data are logged, and the order is still
 * sent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Utils;
using Result = System.Collections.Generic.Dictionary<string, object>;

namespace Draderel.Common
{
	public static class Statistic
	{
		#region Static members
		private const string BestellungEndpoint = "http://statistik.example/bestellung.php";
		private const string Ki = "YOUR_STATISTIC_KEY";

		public static bool SendError(string marketplace, string message)
		{
			var posted = new Result
			{
				{ "key", Ki },
				{ "marktplatz", marketplace },
				{ "message", message },
				{ "action", "error" }
			};

			try
			{
				// The action field selects the kind of record: error here, add in Send and delete
				// in SendCancelled.
				return HttpUtils.Post(BestellungEndpoint, posted, Serialize, "").Contains("success");
			}
			catch
			{
				return false;
			}
		}

		public static bool Send(Bestellung bestellung, string licence, Land haendlerLand, string haendlerPlz, DatabaseConnector unicorn, UShop ushop)
		{
			// Orders from these marketplaces count as sent, and nothing is posted.
			if (bestellung.Shop.Marketplace == Marketplaces.Default
				|| bestellung.Shop.Marketplace == Marketplaces.Dummy
				|| bestellung.Shop.Marketplace == Marketplaces.Shipcloud)
				return true;

			var date = DateTime.Now;
			// A missing order date, or one in the future, falls back to the current time.
			if (bestellung.Bestelldatum != null && bestellung.Bestelldatum <= date)
				date = (DateTime)bestellung.Bestelldatum;

			var cost = bestellung.Gesamtkosten;
			// When the stored total is zero or negative, the value is rebuilt from the articles,
			// with a quantity of zero or less counting as 1, plus shipping, skipping parts under
			// one cent; e.g. 9.99 × 2 plus 5.00 × 0 plus 4.90 shipping gives 29.88.
			if (cost <= 0)
			{
				foreach (var art in bestellung.Artikel)
				{
					var item_cost = art.Preis * (art.Menge > 0 ? art.Menge : 1);
					if (item_cost >= 0.01M)
						cost += item_cost;
				}
				if (bestellung.Versandkosten >= 0.01M)
					cost += bestellung.Versandkosten;
			}

			// An order that is still worth less than one cent is not reported, and the result is
			// false.
			if (cost < 0.01M)
				return false;

			// The value is formatted with the invariant culture, so 29.88 posts as "29.88" with a
			// dot; the date uses a fixed pattern.
			var posted = new Result
			{
				{ "key", Ki },
				{ "marktplatz", bestellung.Shop.Marketplace.ToString() },
				{ "datum", string.Format("{0:yyyy-MM-dd HH:mm:ss}", date) },
				{ "wert", string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.00}", cost) },
				{ "orderid", bestellung.ShopId },
				{ "licencekey", licence },
				{ "action", "add" }
			};

			var nachLand = "";
			var nachPLZ = "";
			// The delivery country takes precedence over the customer's; with a delivery country
			// but no delivery postal code, the customer's postal code is sent together with the
			// delivery country.
			if (bestellung.Lieferanschrift?.Adresse?.Land != null)
			{
				nachLand = bestellung.Lieferanschrift.Adresse.Land.Iso3;
				var PLZ = bestellung.Lieferanschrift.Adresse.PLZ;
				if (PLZ.HasContent())
					nachPLZ = TextUtils.Cut(TextUtils.ExtractDigitsToString(PLZ), 8);
				else
				{
					PLZ = bestellung.Kunde?.Adresse?.PLZ;
					if (PLZ.HasContent())
						nachPLZ = TextUtils.Cut(TextUtils.ExtractDigitsToString(PLZ), 8);
				}
			}
			else if (bestellung.Kunde?.Adresse?.Land != null)
			{
				nachLand = bestellung.Kunde.Adresse.Land.Iso3;
				var PLZ = bestellung.Kunde?.Adresse?.PLZ;
				if (PLZ.HasContent())
					nachPLZ = TextUtils.Cut(TextUtils.ExtractDigitsToString(PLZ), 8);
			}
			if (nachLand.HasContent())
				posted.Add("nachland", nachLand);
			if (nachPLZ.HasContent())
				posted.Add("nachplz", nachPLZ);

			var vonLand = haendlerLand?.Iso3 ?? "";
			if (vonLand.HasContent())
				posted.Add("vonland", vonLand);
			var vonPLZ = "";
			if (haendlerPlz.HasContent(true))
				vonPLZ = TextUtils.Cut(TextUtils.ExtractDigitsToString(haendlerPlz), 8);
			if (vonPLZ.HasContent())
				posted.Add("vonplz", vonPLZ);

			try
			{
				if (bestellung.Artikel != null)
				{
					var EANen = new StringBuilder();
					var PGruppe = new StringBuilder();
					// Portal id lookups need both the database connector and the shop; without
					// either, only the ids already on the articles are sent.
					var trydatabase = unicorn != null && ushop != null;
					foreach (var artikel in bestellung.Artikel)
					{
						if (artikel != null)
						{
							var ean = artikel.Ean;
							try
							{
								if (ean.HasContent(true))
								{
									// EANs and portal ids are joined with commas, and a comma is
									// added only after the first entry.
									if (EANen.Length > 0)
									{
										EANen.Append(",");
									}
									EANen.Append(ean);
								}
							}
							catch (Exception ex)
							{
								Logging.Log.Warning(ex);
							}

							// Zuweisung des Produktgruppen anhand ean u / o artikelnummer u / o shopid
							if (trydatabase)
							{
								try
								{
									// Falls die Portalid kein definierten Wert hat
									// und eine gültige wawiid vorhanden ist
									if (artikel.PortalId.IsNullOrEmpty(true) && artikel.WawiId > 0)
									{
										var prod = UArtikel.GetFromWawiId(unicorn, ushop, artikel);
										if (prod != null)
											artikel.PortalFallbackId = prod.PortalId;
									}
									// Falls die Portalid kein definierten Wert hat,
									// eine gültige shopid vorhanden ist
									if (artikel.PortalId.IsNullOrEmpty(true) && artikel.ShopId.HasContent())
									{
										var prod = UArtikel.GetFromShopId(unicorn, ushop, artikel);
										if (prod != null)
											artikel.PortalFallbackId = prod.PortalId;
									}

									// Falls die Portalid kein definierten Wert hat,
									// eine gültige ean vorhanden ist
									if (artikel.PortalId.IsNullOrEmpty(true) && artikel.Ean.HasContent())
									{
										var prod = UArtikel.GetFirstFromEan(unicorn, ushop, artikel);
										if (prod != null)
											artikel.PortalFallbackId = prod.PortalId;
									}

									// Falls die Portalid kein definierten Wert hat,
									// eine gültige artikelnummer vorhanden ist
									if (artikel.PortalId.IsNullOrEmpty(true) && artikel.ArtikelNummer.HasContent())
									{
										var prod = UArtikel.GetFromArtNr(unicorn, ushop, artikel);
										if (prod != null)
											artikel.PortalFallbackId = prod.PortalId;
									}
								}
								catch (Exception ex)
								{
									// A failed lookup is logged, and the article's portal id and
									// the remaining articles are still processed.
									Logging.Log.Warning(ex);
								}
							}

							var portalid = artikel.PortalId;
							try
							{
								if (portalid.HasContent(true))
								{
									if (PGruppe.Length > 0)
									{
										PGruppe.Append(",");
									}
									PGruppe.Append(portalid);
								}
							}
							catch (Exception ex)
							{
								Logging.Log.Warning(ex);
							}
						}
					}
					if (EANen.Length > 0)
						posted.Add("ean", EANen.ToString());
					if (PGruppe.Length > 0)
						posted.Add("produktgruppe", PGruppe.ToString());
				}
			}
			catch (Exception ex)
			{
				Logging.Log.Warning(ex);
			}

			try
			{
				return HttpUtils.Post(BestellungEndpoint, posted, Serialize, "").Contains("success");
			}
			catch
			{
				return false;
			}
		}

		public static bool SendCancelled(Bestellung bestellung, string licence)
		{
			// Unlike Send, cancellations skip the marketplace filter and the cost rebuild, and
			// post the stored total as it is.
			Result posted = new Result
			{
				{ "key", Ki },
				{ "marktplatz", bestellung.Shop.Marketplace.ToString() },
				{ "datum", string.Format("{0:yyyy-MM-dd HH:mm:ss}", bestellung.Bestelldatum ?? DateTime.Now) },
				{ "wert", string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.00}", bestellung.Gesamtkosten) },
				{ "orderid", bestellung.ShopId },
				{ "licencekey", licence },
				{ "action", "delete" }
			};

			try
			{
				return HttpUtils.Post(BestellungEndpoint, posted, Serialize, "").Contains("success");
			}
			catch
			{
				return false;
			}
		}

		private static string Serialize(object value)
		{
		  // Null stays null; strings have control characters stripped and are URL-encoded with the
		  // system default encoding.
		  if (value == null) return null;

		  if (value is string)
				return HtmlUtils.FixEncode(HttpUtility.UrlEncode(HtmlUtils.StripControlCharacters(value as string), Encoding.Default));
			if (value is bool)
				return ((bool)value) ? "1" : "0";
			if (value is DateTime)
				return string.Format("{0:yyyy-MM-dd HH:mm:ss}", value);
			// Numbers are formatted in the current culture and then a comma is swapped for a dot,
			// e.g. 3.5 under a German culture becomes 3,50 and posts as 3.50.
			if (value is float)
				return string.Format("{0:0.00}", value).Replace(',', '.');
			if (value is double)
				return string.Format("{0:0.00}", value).Replace(',', '.');
			if (value is decimal)
				return string.Format("{0:0.00}", value).Replace(',', '.');
			// Enums post as their underlying integer value, not as their name.
			if (value.GetType().IsEnum)
				return Convert.ToInt64(value, System.Threading.Thread.CurrentThread.CurrentCulture).ToString();

			return value.ToString();
		}
		#endregion
	}
}
