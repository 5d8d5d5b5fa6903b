/*
 * Maps an Etsy shop receipt and wraps the receipt endpoints, then turns a receipt into the
 * internal Bestellung order model. Each static method calls EtsyConnector.RequestAuth and sets a
 * result inside the response callback. On success the error item of the returned tuple, or the
 * returned string, is null. FindAllShopReceipts repeats the request page by page and requests the
 * Country, ReceiptShipments and Transactions includes that ToBestellung later reads. ToBestellung
 * derives the country, name, company, address, payment type, remarks, discount and line items from
 * the receipt. It matches each line item against stored article data through the database
 * connector and adds the payments fetched from Etsy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Shops;
using Draderel.Utils;

namespace Draderel.Marketplace.Etsy.Models
{
	public class Receipt
	{
		public long receipt_id { get; set; }
		public int receipt_type { get; set; }
		public long order_id { get; set; }
		public long seller_user_id { get; set; }
		public long buyer_user_id { get; set; }
		public float creation_tsz { get; set; }
		public float last_modified_tsz { get; set; }

		[JsonConverter(typeof(EtsyConverter))]
		public string name { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string first_line { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string second_line { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string city { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string state { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string zip { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string formatted_address { get; set; }
		public long country_id { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string payment_method { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string payment_email { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string message_from_seller { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string message_from_buyer { get; set; }
		public bool was_paid { get; set; }
		public float total_tax_cost { get; set; }
		public float total_vat_cost { get; set; }
		public float total_price { get; set; }
		public float total_shipping_cost { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string currency_code { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string message_from_payment { get; set; }
		public bool was_shipped { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string buyer_email { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string seller_email { get; set; }
		public bool is_gift { get; set; }
		public bool needs_gift_wrap { get; set; }
		[JsonConverter(typeof(EtsyConverter))]
		public string gift_message { get; set; }
		public float gift_wrap_price { get; set; }
		public float discount_amt { get; set; }
		public float subtotal { get; set; }
		public float grandtotal { get; set; }
		public float adjusted_grandtotal { get; set; }
		[Obsolete("Deprecated: This field will be removed by 10/2013. Use shipments instead. When a receipt has more than one shipment, behavior of this field is unspecified.")]
		[JsonConverter(typeof(EtsyConverter))]
		public string shipping_tracking_code { get; set; }
		[Obsolete("Deprecated: This field will be removed by 10/2013. Use shipments instead. When a receipt has more than one shipment, behavior of this field is unspecified.")]
		[JsonConverter(typeof(EtsyConverter))]
		public string shipping_tracking_url { get; set; }
		[Obsolete("Deprecated: This field will be removed by 10/2013. Use shipments instead. When a receipt has more than one shipment, behavior of this field is unspecified.")]
		[JsonConverter(typeof(EtsyConverter))]
		public string shipping_carrier { get; set; }
		[Obsolete("Deprecated: This field will be removed by 10/2013. Use shipments instead. When a receipt has more than one shipment, behavior of this field is unspecified.")]
		[JsonConverter(typeof(EtsyConverter))]
		public string shipping_note { get; set; }
		[Obsolete("Deprecated: This field will be removed by 10/2013. Use shipments instead. When a receipt has more than one shipment, behavior of this field is unspecified.")]
		public int? shipping_notification_date { get; set; }

		/// <summary>
		/// These members come from the includes parameter of the request rather than from plain
		/// receipt fields; FindAllShopReceipts asks for Country, ReceiptShipments and Transactions.
		/// </summary>
		public List<ReceiptShipment> ReceiptShipments { get; set; }
		[Obsolete("Deprecated: The Etsy API no longer supports coupons.")]
		public Coupon Coupon;
		public Country Country;
		public User Buyer;
		public GuestUser GuestBuyer;
		public User Seller;
		public List<Transaction> Transactions;
		public List<Listing> Listings;


		public static Tuple<string, Receipt> GetShop_Receipt2(EtsyConnector connector, long receiptId)
		{
			Tuple<string, Receipt> result = null;

			connector.RequestAuth($"receipts/{receiptId}", Method.GET, null, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					var json = JObject.Parse(response.Content);
					// A single receipt id still comes back inside a "results" array, so the first
					// element is taken.
					result = new Tuple<string, Receipt>(null, Serializer.DeserializeEtsy<Receipt>(json["results"][0].ToString()));
				}
				else
				{
					var message = "GetShop_Receipt2 failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription);
					result = new Tuple<string, Receipt>(message, null);
				}
			});
			return result;
		}

		public static Tuple<string, Receipt> UpdateReceipt(EtsyConnector connector, long receiptId, bool? was_paid = null, bool? was_shipped = null)
		{
			Tuple<string, Receipt> result = null;

			var parameters = new Dictionary<string, object>();
			if (was_paid.HasValue)
			{
				parameters["was_paid"] = was_paid.Value;
			}
			if (was_shipped.HasValue)
			{
				parameters["was_shipped"] = was_shipped.Value;
			}
			// When neither flag is given, null is passed instead of an empty dictionary.
			connector.RequestAuth($"receipts/{receiptId}", Method.PUT, parameters.Count > 0 ? parameters : null, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					var json = JObject.Parse(response.Content);
					result = new Tuple<string, Receipt>(null, Serializer.DeserializeEtsy<Receipt>(json["results"][0].ToString()));
				}
				else
				{
					var message = "UpdateReceipt failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription);
					result = new Tuple<string, Receipt>(message, null);
				}
			});
			return result;
		}


		/// <summary>
		/// Date filters default to -1 and are sent only when positive, so 0 or any negative value
		/// means no filter. The paid and shipped filters are sent only when they have a value.
		/// </summary>
		public static Tuple<string, List<Receipt>> FindAllShopReceipts(EtsyConnector connector, long shopId, int min_created = -1, int max_created = -1, int min_last_modified = -1, int max_last_modified = -1, int limit = 25, int offset = 0, int page = 1, bool? was_paid = null, bool? was_shipped = null)
		{
			var final_result = new Tuple<string, List<Receipt>>(null, new List<Receipt>());

			var parameters = new Dictionary<string, object>()
			{
				{"fields", "receipt_id,formatted_address,was_paid,creation_tsz,grandtotal,total_shipping_cost,currency_code,name,first_line,buyer_user_id,buyer_email,city,second_line,zip,payment_method,message_from_buyer,gift_message,message_from_seller,discount_amt,zip,zip,was_paid" },
				{"includes", "Country(iso_country_code),ReceiptShipments,Transactions"}
			};
			if (min_created > 0)
			{
				parameters["min_created"] = min_created;
			}
			if (max_created > 0)
			{
				parameters["max_created"] = max_created;
			}
			if (min_last_modified > 0)
			{
				parameters["min_last_modified"] = min_last_modified;
			}
			if (max_last_modified > 0)
			{
				parameters["max_last_modified"] = max_last_modified;
			}
			if (was_paid.HasValue)
			{
				parameters["was_paid"] = was_paid.Value;
			}
			if (was_shipped.HasValue)
			{
				parameters["was_shipped"] = was_shipped.Value;
			}

			//Paging

			var needsPaging = false;
			// limit, offset and page are sent only when they differ from 25, 0 and 1. The page
			// parameter therefore appears from the second pass on, after the callback has
			// incremented page.
			do
			{
				if (limit != 25)
				{
					parameters["limit"] = limit;
				}
				if (offset != 0)
				{
					parameters["offset"] = offset;
				}
				if (page != 1)
				{
					parameters["page"] = page;
				}

				var block_result = new Tuple<string, List<Receipt>>(null, new List<Receipt>());

				
				connector.RequestAuth($"shops/{shopId}/receipts", Method.GET, parameters, response =>
				{
					if (response.StatusCode == HttpStatusCode.OK)
					{
						var json = JObject.Parse(response.Content);
						var count = int.Parse(json["count"].ToString());
						// The next page is fetched while the records past offset exceed those
						// covered so far. Example: count 60, offset 0, limit 25 gives 60 > 25, so
						// page becomes 2. Then 60 > 50, so page becomes 3. Then 60 > 75 is false
						// and the loop stops after three requests.
						needsPaging = (count - offset) > (limit * page);
						if (needsPaging)
						{
							page++;
						}
						block_result.Item2.AddRange(Serializer.DeserializeEtsy<List<Receipt>>(json["results"].ToString()));
					}
					else
					{
						var message = "FindAllShopReceipts failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription);
						block_result = new Tuple<string, List<Receipt>>(message, null);
					}
				});

				// A failure on any page returns that page's error at once, and receipts gathered
				// from earlier pages are discarded.
				if (block_result.Item1 != null)
				{
					return block_result;
				}

				final_result.Item2.AddRange(block_result.Item2);
			} while (needsPaging);

			return final_result;
		}


		public static string SubmitTracking(EtsyConnector connector, long shopId, long receiptId, string tracking_code, string carrier_name, bool send_bcc = false)
		{
			// The result starts as an empty string, so if the callback does not run, the caller
			// gets "" rather than null or a message.
			string result = string.Empty;

			var parameters = new Dictionary<string, object>()
			{
				{ "tracking_code", tracking_code },
				{ "carrier_name", carrier_name }
			};
			if (send_bcc)
			{
				parameters["send_bcc"] = true;
			}
			connector.RequestAuth($"shops/{shopId}/receipts/{receiptId}/tracking", Method.POST, parameters, response =>
			{
				if (response.StatusCode == HttpStatusCode.OK)
				{
					result = null;
				}
				else
				{
					// This exact error text is treated as success, so re-submitting tracking for a
					// receipt that was already notified reports no error.
					if (response.Content == "Shipping notification email has already been sent for this receipt.")
					{
						result = null;
					}
					else
					{
						var message = "SubmitTracking failed: " + (response.Content.HasContent() ? response.Content : response.StatusDescription);
						result = message;
					}
				}
			});
			return result;
		}
	}



	public static class ReceiptExtensions
	{
		/// <summary>
		/// Builds one Bestellung from a receipt. The receipt must already carry Country and
		/// Transactions, as FindAllShopReceipts requests, because both are dereferenced here.
		/// Payment lookup failures are logged as warnings and never stop the order from being
		/// returned.
		/// </summary>
		public static Bestellung ToBestellung(this Receipt receipt, EtsyConnector etsy, DatabaseConnector unicorn, UShop shop, EtsyShopSettings etsyShopSettings)
		{
			var etsyOrderId = receipt.receipt_id;
			// The last non-empty line of the formatted address is read as the country name.
			// "Germany" and "Deutschland" map straight to DE; any other value falls back to the
			// ISO code of the included Country.
			var country = receipt.formatted_address.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Last();
			var land = country == "Germany" || country == "Deutschland" ? Land.DE : Land.GetLandFromIso(receipt.Country.iso_country_code);

			var receiptShipments = receipt.ReceiptShipments;
			if (receiptShipments != null && receiptShipments.Count > 0)
			{
				// Shipments are only reported on the console and are not copied into the order.
				Console.WriteLine($"receiptShipments.Count was {receiptShipments.Count}");
			}


			var bestellung = new Bestellung()
			{
				Shop = shop.Convert(),
				ShopId = etsyOrderId.ToString(),
				BestellStatus = Status.Unbearbeitet,
				Paid = etsyShopSettings.ZahlungUebernehmen && receipt.was_paid,
				Bestelldatum = TimeUtils.UnixToDateTime(Convert.ToInt32(receipt.creation_tsz)).ToLocalTime(),
				Gesamtkosten = (decimal)receipt.grandtotal,
				Versandkosten = (decimal)receipt.total_shipping_cost,
				Waehrung = WaehrungsUtil.MapFromIso(receipt.currency_code),
			};

			// Rechnungsadresse 

			string vorname = string.Empty;
			string nachname = string.Empty;
			string name = receipt.name;
			string firma = string.Empty;

			string[] splitIds = new string[] { "c/o", "zhd", "z.hd.", "zu händen", "zu haenden" };
			// The check ignores case, but the split below matches the markers exactly. Company and
			// name are separated only when the split yields exactly two pieces. Example: "Acme
			// GmbH c/o Anna Berg" gives firma "Acme GmbH" and name "Anna Berg".
			if (name.ContainsAny(splitIds, StringComparison.OrdinalIgnoreCase))
			{
				var split = name.Split(splitIds, StringSplitOptions.RemoveEmptyEntries);
				if (split.Length == 2)
				{
					firma = split[0].Trim();
					firma = firma.TrimEnd(',', ';', ':').Trim();
					name = split[1].Trim();
				}
			}

			// One word becomes the last name, and two words become first and last name. With three
			// or more words, the last word is the last name, and the first name is the first word,
			// or the second word when the first is one of the listed titles. Example: "Frau Anna
			// Maria Berg" gives Anna and Berg.
			var parts = name.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 1)
			{
				nachname = parts[0];
			}
			else if (parts.Length == 2)
			{
				vorname = parts[0];
				nachname = parts[1];
			}
			else if (parts.Length > 2)
			{
				var firstWord = parts[0];
				var titles = new List<string> { "Herr", "Herrn", "Frau", "Firma", "Familie" };
				if (titles.Contains(firstWord))
				{
					vorname = parts[1];
				}
				else
				{
					vorname = parts[0];
				}
				nachname = parts[parts.Length - 1];
			}


			// Any text left after removing company, first name and last name is appended in
			// parentheses to the last name, and the full receipt name then becomes the company if
			// none was set. Example: "Anna Maria Berg" leaves " Maria ", so nachname becomes "Berg
			// ( Maria )" and firma becomes "Anna Maria Berg".
			string rest = name;
			if (firma.HasContent())
			{
				rest = rest.Replace(firma, string.Empty);
			}
			if (vorname.HasContent())
			{
				rest = rest.Replace(vorname, string.Empty);
			}
			if (nachname.HasContent())
			{
				rest = rest.Replace(nachname, string.Empty);
			}
			if (rest.HasContent())
			{
				nachname = $"{nachname} ({rest})";

				if (firma.IsNullOrEmpty())
				{
					firma = receipt.name;
				}
			}

			var splitted = Utils.AddressUtils.TrenneStrasseHausnummer(receipt.first_line);



			// The customer record keeps the untouched receipt name as user name. The second
			// address line goes into the remark rather than the street.
			var rechnungsadresse = new Kunde()
			{
				Firma = firma,
				Benutzername = receipt.name,
				MarktplatzKundennummer = receipt.buyer_user_id.ToString(),
				Vorname = vorname,
				Nachname = nachname,
				Email = receipt.buyer_email,
				Adresse = new Adresse()
				{
					Straße = splitted.Str,
					Hausnummer = splitted.Hnr,
					Ort = receipt.city,
					Land = land,
					Anmerkung = receipt.second_line,
					PLZ = receipt.zip
				}
			};

			bestellung.MailReOriginal = receipt.buyer_email;

			bestellung.Kunde = rechnungsadresse;
			// Rechnungsanschrift is same as Kunde.Adresse, since etsy doesn't provide a separate Rechnung address,
			// but we need one
			bestellung.Rechnungsanschrift = new Anschrift()
			{
				Firma = rechnungsadresse.Firma,
				Adresse = rechnungsadresse.Adresse,
				Nachname = rechnungsadresse.Nachname,
				Vorname = rechnungsadresse.Vorname,
				Email = rechnungsadresse.Email,
			};
			// copy the Rechnungsanschrift for the Lieferungsanschrift because its the same by default
			bestellung.Lieferanschrift = bestellung.Rechnungsanschrift;

			// Only "pp" has a named mapping. Every other code, including unknown ones, maps to one
			// of the placeholder payment types, and the default is the same as for "cc" and
			// "other".
			switch (receipt.payment_method)
			{
				case "pp":
					bestellung.Zahlungsart = Zahlungsart.PayPal;
					break;
				case "cc":
					bestellung.Zahlungsart = Zahlungsart.Platzhalter1;
					break;
				case "ck":
					bestellung.Zahlungsart = Zahlungsart.Platzhalter3;
					break;
				case "mo":
					bestellung.Zahlungsart = Zahlungsart.Platzhalter2;
					break;
				case "other":
					bestellung.Zahlungsart = Zahlungsart.Platzhalter1;
					break;
				default:
					bestellung.Zahlungsart = Zahlungsart.Platzhalter1;
					break;
			}

			// The buyer message is followed by a blank line before the gift note. Trim then drops
			// the trailing line breaks, so a receipt without either message yields an empty
			// remark.
			var kundenbemerkung = new StringBuilder();
			if (receipt.message_from_buyer.HasContent())
			{
				kundenbemerkung.AppendLine(receipt.message_from_buyer);
				kundenbemerkung.AppendLine();
			}
			if (receipt.gift_message.HasContent())
			{
				kundenbemerkung.AppendLine("Geschenknachricht: " + receipt.gift_message);
			}
			bestellung.Kundenbemerkung = kundenbemerkung.ToString().Trim();
			kundenbemerkung.Clear();

			if (receipt.message_from_seller.HasContent())
			{
				bestellung.Händlerbemerkung = receipt.message_from_seller;
			}
			// Only a positive discount creates a voucher entry; zero adds nothing.
			if (receipt.discount_amt > float.Epsilon)
			{
				var gutschein = new Gutschein()
				{
					Rabatt = (decimal)receipt.discount_amt
				};
				bestellung.Gutscheine.Add(gutschein);
			}

			foreach (var transaction in receipt.Transactions)
			{
				// The offering id is taken from the first offering of the transaction's product
				// data and is the key for the database lookups below.
				var offeringId = transaction.product_data.offerings[0].offering_id;

				// GesamtPreis is the unit price times quantity, so a price of 12.50 with a
				// quantity of 3 gives 37.50.
				var artikel = new Artikel()
				{
					ArtikelNummer = transaction.product_data.sku,
					ShopId = transaction.listing_id.ToString(),
					Name = transaction.title,
					Menge = transaction.quantity,
					Preis = (decimal)transaction.price,
					GesamtPreis = (decimal)transaction.price * transaction.quantity
				};

				// The first lookup treats the offering as a plain article stored under option 1.
				var idTest = UArtikel.FindByOption(unicorn, shop, UArtikel.OptionNumber.Option1, offeringId, false);
				if (idTest != null)
				{
					artikel.WawiId = idTest.WawiArtId;
				}
				else
				{
					// For variants
					var idVariationsTest = UVariant.FindByOption(unicorn, shop, UArtikel.OptionNumber.Option1, offeringId.ToString());
					// A variant match sets the parent's id to the main article and the item's own
					// id to the sub-article, and it switches ShopId from the listing id to the
					// offering id.
					if (idVariationsTest != null)
					{
						if (artikel.Parent == null)
						{
							artikel.Parent = new Artikel();
						}
						artikel.Parent.WawiId = idVariationsTest.WawiArtId;
						artikel.WawiId = idVariationsTest.SubWawiArtId;
						artikel.ShopId = offeringId.ToString();
					}
				}

				// As a last resort the article number is looked up, and it is accepted only if the
				// stored final price equals the transaction price exactly.
				if (artikel.WawiId <= 0)
				{
					// Try by sku number
					var artikelTest = UArtikel.GetFromArtNr(unicorn, shop, artikel);
					if (artikelTest != null && artikelTest.FinalPreis == (decimal)transaction.price)
					{
						// found!
						artikel.WawiId = artikelTest.WawiArtId;
					}
				}

				// An item that is still unmatched is logged but kept in the order, with no article
				// id.
				if (artikel.WawiId <= 0)
				{
					Log.Verbose("ToBestellung Artikel aus Etsy in der Wawi nicht gefunden \r\nproduct_data.sku " + transaction.product_data.sku + " listing_id " + artikel.ShopId, shop);
				}

				bestellung.Artikel.Add(artikel);
			}

			// Retrieve payments
			try
			{
				// Payments are fetched per receipt for the configured shop. The outer catch keeps
				// a failed lookup from discarding the order built so far.
				var paymentsResult = Payment.FindShopPaymentByReceipt(etsy, etsyShopSettings.EtsyShopId, etsyOrderId, shop);
				var payments = paymentsResult;
				if (payments != null)
				{
					foreach (var payment in payments)
					{
						// Each payment is converted in its own try block, so one bad entry is
						// logged and skipped while the rest are still added.
						try
						{
							var z = new Zahlung()
							{
								Zahlungsart = bestellung.Zahlungsart,
								ZahlungsTransactionId = payment.payment_id.ToString(),
								Betrag = (decimal)payment.amount_gross / 100,
							};
							bestellung.Zahlungen.Add(z);
						}
						catch (Exception ex)
						{
							Log.Warning(ex, shop);
						}
					}
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex, shop);
			}


			return bestellung;
		}



	}
}
