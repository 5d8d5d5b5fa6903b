/*
 * Converts a marketplace order, read from JSON through Newtonsoft.Json into these model types,
 * into the program's common Bestellung. ToBestellung drives the conversion. It filters on the
 * order id, maps status and payment kind, and adds bank details and a merchant note for
 * invoice-like payments. It then parses the order date, picks a currency, turns each OrderLine
 * into an Artikel through ToArtikel, and fills the customer, billing and shipping address from
 * BuyerDetails. Most failures are logged and yield null, while problems in the payment details are
 * logged and skipped; the address type is the one aliased from the OttoMarket model.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;
using AddressDetails = Draderel.Marketplace.OttoMarket.Model.AddressDetails;

namespace Draderel.Marketplace.MetroMarkets.Model
{
	public class MetroMarketsBestellung
	{
		/// <summary>
		/// Newtonsoft.Json maps the payload's status value onto these members, and the int overload
		/// of MapBestellStatus compares against the same numbers.
		/// </summary>
		public enum MetroMarketsBestellungStatus
		{
			Placed = 1,

			Canceled = 2,

			Processing = 3,

			Shipped = 4,

			OrderFailed = 5,
		}

		[JsonProperty(PropertyName = "orderId")]
		public string OrderId { get; set; }

		[JsonProperty(PropertyName = "orderNumber")]
		public string OrderNumber { get; set; }

		[JsonProperty(PropertyName = "status")]
		public MetroMarketsBestellungStatus Status { get; set; }

		[JsonProperty(PropertyName = "created")]
		public string Created { get; set; }

		[JsonProperty(PropertyName = "paymentMethod")]
		public string PaymentMethod { get; set; }

		[JsonProperty(PropertyName = "payment")]
		public Payment Payment { get; set; }

		[JsonProperty(PropertyName = "tax")]
		public OrderTax Tax { get; set; }

		[JsonProperty(PropertyName = "shippingCost")]
		public Money ShippingCost { get; set; }

		[JsonProperty(PropertyName = "subTotal")]
		public Money SubTotal { get; set; }

		[JsonProperty(PropertyName = "total")]
		public Money Total { get; set; }

		[JsonProperty(PropertyName = "buyerDetails")]
		public BuyerDetails BuyerDetails { get; set; }

		[JsonProperty(PropertyName = "orderLines")]
		public List<OrderLine> OrderLines { get; set; }

		public override string ToString()
		{
			return string.Concat(OrderNumber, " (", Status, "), ", Total, ", id: ", OrderId);
		}

		/// <summary>
		/// Same mapping as the enum overload, keyed by the raw number: 4 gives Offen, 2 and 5 give
		/// Storniert, and any number outside 1 to 5 falls through to Neue_Bestellung.
		/// </summary>
		private Status MapBestellStatus(int status, UShop shop)
		{
			try
			{
				switch (status)
				{
					case (int)MetroMarketsBestellungStatus.Placed:
						return Draderel.Common.Enums.Status.Neue_Bestellung;
					case (int)MetroMarketsBestellungStatus.Canceled:
						return Draderel.Common.Enums.Status.Storniert;
					case (int)MetroMarketsBestellungStatus.Processing:
						return Draderel.Common.Enums.Status.Bestellung_in_Bearbeitung;
					case (int)MetroMarketsBestellungStatus.Shipped:
						return Draderel.Common.Enums.Status.Offen;
					case (int)MetroMarketsBestellungStatus.OrderFailed:
						return Draderel.Common.Enums.Status.Storniert;
				}
			}
			catch (Exception e)
			{
				Log.Warning(e, shop);
			}
			return Draderel.Common.Enums.Status.Neue_Bestellung;
		}

		/// <summary>
		/// Values outside 1 to 5 fall through to Neue_Bestellung. Shipped is mapped to Offen and
		/// OrderFailed to Storniert.
		/// </summary>
		private Status MapBestellStatus(MetroMarketsBestellungStatus status, UShop shop)
		{
			try
			{
				switch (status)
				{
					case MetroMarketsBestellungStatus.Placed:
						return Draderel.Common.Enums.Status.Neue_Bestellung;
					case MetroMarketsBestellungStatus.Canceled:
						return Draderel.Common.Enums.Status.Storniert;
					case MetroMarketsBestellungStatus.Processing:
						return Draderel.Common.Enums.Status.Bestellung_in_Bearbeitung;
					case MetroMarketsBestellungStatus.Shipped:
						return Draderel.Common.Enums.Status.Offen;
					case MetroMarketsBestellungStatus.OrderFailed:
						return Draderel.Common.Enums.Status.Storniert;
				}
			}
			catch (Exception e)
			{
				Log.Warning(e, shop);
			}
			return Draderel.Common.Enums.Status.Neue_Bestellung;
		}

		private Zahlungsart MapZahlungsart(string paymentMethod, Payment payment, UShop shop)
		{
			// The nested Payment.Method is tried first, and the top-level paymentMethod only when
			// that yields null. For example, an unrecognised Method falls back to paymentMethod
			// "creditcard" and gives Kreditkarte, and Unbekannt is used only when neither string
			// is recognised.
			return GetZahlungsartFromString(payment?.Method, shop) ?? GetZahlungsartFromString(paymentMethod, shop) ?? Zahlungsart.Unbekannt;
		}

		private Zahlungsart? GetZahlungsartFromString(string paymentMethod, UShop shop)
		{
			Zahlungsart? zahlungsartResult;
			try
			{
				// Returning null instead of a default lets MapZahlungsart try its next source.
				if (!paymentMethod.HasContent())
					return null;
				// Case, spaces, hyphens and underscores are ignored, so "Ratepay_Direct-Debit"
				// becomes "ratepaydirectdebit" and maps to Lastschrift, while a bare "ratepay"
				// maps to Rechnung.
				switch (paymentMethod.ToLower().Replace(" ", string.Empty).Replace("-", string.Empty).Replace("_", string.Empty))
				{
					case "ratepayinvoice":
					case "openinvoice":
						zahlungsartResult = Zahlungsart.Rechnung;
						break;
					case "ratepaydirectdebit":
					case "ratepaydd":
					case "directdebit":
						zahlungsartResult = Zahlungsart.Lastschrift;
						break;
					case "ratepay":
						zahlungsartResult = Zahlungsart.Rechnung;
						break;
					case "creditcard":
						zahlungsartResult = Zahlungsart.Kreditkarte;
						break;
					// Unrecognised names give null rather than Unbekannt so the caller can still
					// fall back.
					default:
						return null;
				}
			}
			catch (Exception e)
			{
				Log.Warning(e, shop);
				return null;
			}
			return zahlungsartResult;
		}

		public Draderel.Common.Interface.Bestellung ToBestellung(UShop shop, ShopSettings shopSettings)
		{
			try
			{
				// An OrderId with content but without a hyphen, such as "12345", makes the whole
				// conversion return null; a null or empty OrderId does not stop it here.
				if (TextUtils.HasContent(OrderId) && !OrderId.Contains("-"))
				{
					return null;
				}

				// Kunde and both Anschrift objects start empty so that the buyer code below can
				// set their fields one by one.
				Draderel.Common.Interface.Bestellung b = new Draderel.Common.Interface.Bestellung
				{
					// build draderel values
					ShopId = OrderId,
					Bestellnummer = OrderNumber,
					Shop = shop.Convert(),
					BestellStatus = MapBestellStatus(Status, shop),
					Zahlungsart = MapZahlungsart(PaymentMethod, this.Payment, shop),
					Kunde = new Kunde(),
					Rechnungsanschrift = new Anschrift(),
					Lieferanschrift = new Anschrift(),

					IsExterneRechnung = false
				};
				// This inner try keeps a failure in the bank or due-date details from discarding
				// the whole order; the error is logged and conversion goes on without those
				// details.
				try
				{
					//get additional information in case of bank transfer
					if (this.Payment != null && (b.Zahlungsart == Zahlungsart.Nachnahme || b.Zahlungsart == Zahlungsart.Lastschrift || b.Zahlungsart == Zahlungsart.Rechnung))
					{
						b.ZahlungDaten = new ZahlungDaten
						{
							Bank = this.Payment.AccountBank.WithFallback("unknown"),
							Inhaber = this.Payment.AccountHolder.WithFallback("unknown"),
							IBAN = this.Payment.AccountIban.WithFallback("unknown"),
							BIC = this.Payment.AccountBic.WithFallback("unknown")
						};
						// The merchant note is built from up to two sentences joined by a space,
						// and it is only stored if at least one of them was added.
						var hb = string.Empty;
						if (this.Payment.PaymentReference.HasContent())
						{
							hb = hb.Append("Bitte nutzen Sie als Verwendungszweck: " + this.Payment.PaymentReference.Trim(), " ");
						}
						// The due date must be exactly in yyyy-MM-dd form and later than the
						// current local time, otherwise no due-date sentence is added.
						if (this.Payment.DueDate.HasContent() && DateTime.TryParseExact(this.Payment.DueDate, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dueDate) && dueDate > DateTime.Now)
						{
							hb = hb.Append($"Bitte überweisen Sie den fälligen Rechnungsbetrag bis zum: {dueDate:dd.MM.yyyy}", " ");
						}
						if (this.Payment.DueDuration.HasContent())
						{
							// Only the digits of DueDuration are kept, so "14 days" becomes "14"
							// and sets ZahlungszielTage to 14; a value with no digits leaves the
							// payment term unset.
							var dueDuration = new string(this.Payment.DueDuration.Where(char.IsDigit).ToArray());
							if (dueDuration.HasContent())
							{
								b.ZahlungszielTage = Convert.ToInt32(dueDuration);
							}
						}
						if (hb.HasContent())
						{
							b.Händlerbemerkung = hb;
						}
					}
				}
				catch (Exception e)
				{
					Log.Error($"MetroMarketsBestellung.ToBestellung():\r\n" +
					          $"Bestellung {b.ShopId} hat Problem bei den Zahlungsart-Details\r\n" +
					          e?.Message.WithFallback("[no exception message]"), shop);
				}


				if (Created.HasContent())
				{
					// Everything from the first "+" on is cut off, so an offset such as "+02:00"
					// is discarded and the remaining text must match yyyy-MM-ddTHH:mm:ss exactly
					// to parse.
					if (Created.Contains("+"))
						Created = Created.Substring(0, Created.IndexOf("+", StringComparison.CurrentCultureIgnoreCase));
					// The parsed value is read as UTC and converted to local time, which follows
					// daylight saving time. A parse failure falls back to DateTime.Now.
					b.Bestelldatum = TextUtils.CatchParseErrors(Created,
						s => DateTime.ParseExact(s, "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal),
						DateTime.Now);
				}
				else
				{
					b.Bestelldatum = DateTime.Now;
				}

				// Orders are marked paid only when the shop settings say so; otherwise Bezahlt
				// keeps its default.
				if (shopSettings.ZahlungUebernehmen)
				{
					b.Bezahlt = true;
				}
				// The currency comes from the first of Total, SubTotal, ShippingCost and Tax that
				// carries a currency code, and stays Unknown if none does.
				b.Waehrung = Waehrung.Unknown;

				if (Total != null && Total.Currency.HasContent())
				{
					b.Waehrung = WaehrungsUtil.MapFromIso(Total.Currency);
				}
				else if (SubTotal != null && SubTotal.Currency.HasContent())
				{
					b.Waehrung = WaehrungsUtil.MapFromIso(SubTotal.Currency);
				}
				else if (ShippingCost != null && ShippingCost.Currency.HasContent())
				{
					b.Waehrung = WaehrungsUtil.MapFromIso(ShippingCost.Currency);
				}
				else if (Tax != null && Tax.Currency.HasContent())
				{
					b.Waehrung = WaehrungsUtil.MapFromIso(Tax.Currency);
				}

				if (ShippingCost != null)
				{
					b.Versandkosten = ShippingCost.Amount;
				}

				// A null OrderLines list adds no articles, and each line is converted by
				// OrderLine.ToArtikel.
				b.Artikel.AddRange(OrderLines?.Map(orderline => orderline.ToArtikel(shop)) ?? new List<Common.Artikel>());

				if (Total != null)
				{
					b.Gesamtkosten = Total.Amount;
				}
				if (ShippingCost != null)
				{
					b.Versandkosten = ShippingCost.Amount;
				}

				// The order model has no e-mail field, so a placeholder address is built from the
				// buyer id and used for the customer and for both addresses.
				var fakeMail = "nomail_" + this.BuyerDetails?.Id + $"@metro.nomail.com";

				if (this.BuyerDetails != null)
				{
					b.Kunde.UStId = this.BuyerDetails.CompanyVat;
					b.Kunde.Vorname = this.BuyerDetails.FirstName;
					b.Kunde.Nachname = this.BuyerDetails.LastName;
					b.Kunde.Benutzername = this.BuyerDetails.Id;
					b.Kunde.MarktplatzKundennummer = this.BuyerDetails.Id;
					b.Kunde.Email = fakeMail;
					if (this.BuyerDetails.Address != null)
					{
						if (this.BuyerDetails.Address.Billing != null)
						{
							b.Kunde.Adresse = this.BuyerDetails.Address.Billing.ToAdresse(shop);
							b.Kunde.Firma = this.BuyerDetails.Address.Billing.CompanyName;
							// A buyer first name that is empty or contains "buyer" in any case is
							// replaced by the billing first name, but only if that one has content
							// and does not contain "buyer" either; the last name follows the same
							// rule on the next condition.
							if (!b.Kunde.Vorname.HasContent() || b.Kunde.Vorname.ToLower().Trim().Contains("buyer"))
							{
								if (this.BuyerDetails.Address.Billing.FirstName.HasContent() && !this.BuyerDetails.Address.Billing.FirstName.ToLower().Trim().Contains("buyer"))
								{
									b.Kunde.Vorname = this.BuyerDetails.Address.Billing.FirstName;
								}
							}
							if ((!b.Kunde.Nachname.HasContent() || b.Kunde.Nachname.ToLower().Trim().Contains("buyer")) && this.BuyerDetails.Address.Billing.LastName.HasContent() && !this.BuyerDetails.Address.Billing.LastName.ToLower().Trim().Contains("buyer"))
							{
								b.Kunde.Nachname = this.BuyerDetails.Address.Billing.LastName;
							}
						}
						else if (this.BuyerDetails.Address.Shipping != null)
						{
							// Used only when there is no billing address, applying the same
							// name-replacement rules to the shipping address.
							b.Kunde.Adresse = this.BuyerDetails.Address.Shipping.ToAdresse(shop);
							b.Kunde.Firma = this.BuyerDetails.Address.Shipping.CompanyName;
							if (!b.Kunde.Vorname.HasContent() || b.Kunde.Vorname.ToLower().Trim().Contains("buyer"))
							{
								if (this.BuyerDetails.Address.Shipping.FirstName.HasContent() && !this.BuyerDetails.Address.Shipping.FirstName.ToLower().Trim().Contains("buyer"))
								{
									b.Kunde.Vorname = this.BuyerDetails.Address.Shipping.FirstName;
								}
							}
							if ((!b.Kunde.Nachname.HasContent() || b.Kunde.Nachname.ToLower().Trim().Contains("buyer")) && this.BuyerDetails.Address.Shipping.LastName.HasContent() && !this.BuyerDetails.Address.Shipping.LastName.ToLower().Trim().Contains("buyer"))
							{
								b.Kunde.Nachname = this.BuyerDetails.Address.Shipping.LastName;
							}
						}
						else
						{
							// Without any address there is nothing to ship or bill to, so the
							// order is dropped.
							Log.Error($"MetroMarketsBestellung.ToBestellung():\r\nBestellung {b.ShopId} hat weder Rechnungsadresse, noch Versandadresse, breche Verarbeitung ab!", shop);
							return null;
						}
					}
					else
					{
						Log.Error($"MetroMarketsBestellung.ToBestellung():\r\nBestellung {b.ShopId} hat keine BuyerDetails.Address, breche Verarbeitung ab!", shop);
						return null;
					}
				}
				else
				{
					Log.Error($"MetroMarketsBestellung.ToBestellung():\r\nBestellung {b.ShopId} hat keine BuyerDetails, breche Verarbeitung ab!", shop);
					return null;
				}

				// set defaults
				if (this.BuyerDetails.Address.Billing == null)
				{
					// The checks above ensure that at least one side is non-null, so after these
					// two assignments both are set. They change the deserialized model itself, not
					// only the result.
					this.BuyerDetails.Address.Billing = this.BuyerDetails.Address.Shipping;
				}
				if (this.BuyerDetails.Address.Shipping == null)
				{
					this.BuyerDetails.Address.Shipping = this.BuyerDetails.Address.Billing;
				}

				// Billing and shipping names are taken directly from the address details, without
				// the "buyer" replacement applied to Kunde.
				b.Rechnungsanschrift.UStId = this.BuyerDetails.CompanyVat;
				b.Rechnungsanschrift.Vorname = this.BuyerDetails.Address.Billing.FirstName;
				b.Rechnungsanschrift.Nachname = this.BuyerDetails.Address.Billing.LastName;
				b.Rechnungsanschrift.Email = fakeMail;
				b.Rechnungsanschrift.Adresse = this.BuyerDetails.Address.Billing.ToAdresse(shop);
				b.Rechnungsanschrift.Firma = this.BuyerDetails.Address.Billing.CompanyName;

				b.Lieferanschrift.UStId = this.BuyerDetails.CompanyVat;
				b.Lieferanschrift.Vorname = this.BuyerDetails.Address.Shipping.FirstName;
				b.Lieferanschrift.Nachname = this.BuyerDetails.Address.Shipping.LastName;
				b.Lieferanschrift.Email = fakeMail;
				b.Lieferanschrift.Adresse = this.BuyerDetails.Address.Shipping.ToAdresse(shop);
				b.Lieferanschrift.Firma = this.BuyerDetails.Address.Shipping.CompanyName;

				return b;
			}
			catch (Exception e)
			{
				// Any exception not caught earlier, including from shop.Convert or ToAdresse, ends
				// in a logged warning and a null order.
				Log.Warning($"MetroMarketsBestellung.ToBestellung():\r\n" + e?.Message, shop);
				return null;
			}
		}
	}

	public class BuyerDetails
	{
		[JsonProperty(PropertyName = "id_buyer")]
		public int IdBuyer { get; set; }

		[JsonProperty(PropertyName = "type")]
		public string Type { get; set; }

		[JsonProperty(PropertyName = "companyVat")]
		public string CompanyVat { get; set; }

		[JsonProperty(PropertyName = "firstName")]
		public string FirstName { get; set; }

		[JsonProperty(PropertyName = "lastName")]
		public string LastName { get; set; }

		[JsonProperty(PropertyName = "address")]
		public Address Address { get; set; }

		/// <summary>
		/// This string id, not IdBuyer, becomes the username, the marketplace customer number and
		/// part of the placeholder e-mail.
		/// </summary>
		[JsonProperty(PropertyName = "id")]
		public string Id { get; set; }

		public override string ToString()
		{
			return FirstName + " " + LastName + ", id: " + Id;
		}
	}

	public class Item
	{
		[JsonProperty(PropertyName = "id_item")]
		public int IdItem { get; set; }

		[JsonProperty(PropertyName = "title")]
		public string Title { get; set; }

		[JsonProperty(PropertyName = "eans")]
		public List<string> Eans { get; set; }

		public override string ToString()
		{
			// EANs are joined with a trailing comma, so ["a","b"] gives "a,b,".
			var eanString = ""; foreach (var ean in Eans) eanString += ean + ",";
			return Title + (eanString.HasContent() ? " , eans: " + eanString : string.Empty);
		}
	}

	public class OrderLineTax
	{
		[JsonProperty(PropertyName = "taxRate")]
		public decimal TaxRate { get; set; }

		[JsonProperty(PropertyName = "amount")]
		public decimal Amount { get; set; }

		[JsonProperty(PropertyName = "currency")]
		public string Currency { get; set; }

		public override string ToString()
		{
			return $"{Amount} {Currency} ({TaxRate}%)";
		}
	}

	public class OrderLineDeliveryDetails
	{
		[JsonProperty(PropertyName = "trackingId")]
		public string TrackingId { get; set; }

		[JsonProperty(PropertyName = "deliveryCarrier")]
		public string DeliveryCarrier { get; set; }

		[JsonProperty(PropertyName = "country")]
		public string Country { get; set; }

		public override string ToString()
		{
			return $"Carrier: {DeliveryCarrier}, Tracking: {TrackingId}";
		}
	}

	public class OrderLineCancellationReason
	{
		/// <summary>
		/// The cancellation reason value is read into the same status enum as the order status.
		/// </summary>
		[JsonProperty(PropertyName = "value")]
		public MetroMarketsBestellung.MetroMarketsBestellungStatus Value { get; set; }

		[JsonProperty(PropertyName = "text")]
		public string Text { get; set; }

		public override string ToString()
		{
			return Text;
		}
	}

	public class OrderLine
	{
		[JsonProperty(PropertyName = "idOrderLine")]
		public string IdOrderLine { get; set; }

		[JsonProperty(PropertyName = "productName")]
		public string ProductName { get; set; }

		[JsonProperty(PropertyName = "quantity")]
		public int Quantity { get; set; }

		[JsonProperty(PropertyName = "pricePerItem")]
		public Money PricePerItem { get; set; }

		[JsonProperty(PropertyName = "tax")]
		public OrderLineTax Tax { get; set; }

		[JsonProperty(PropertyName = "subTotal")]
		public Money SubTotal { get; set; }

		[JsonProperty(PropertyName = "status")]
		public MetroMarketsBestellung.MetroMarketsBestellungStatus Status { get; set; }

		[JsonProperty(PropertyName = "deliveryDetails")]
		public OrderLineDeliveryDetails DeliveryDetails { get; set; }

		[JsonProperty(PropertyName = "cancellationReason")]
		public OrderLineCancellationReason CancellationReason { get; set; }

		[JsonProperty(PropertyName = "sku")]
		public string Sku { get; set; }

		[JsonProperty(PropertyName = "gtin")]
		public string Gtin { get; set; }

		[JsonProperty(PropertyName = "mid")]
		public string Mid { get; set; }

		[JsonProperty(PropertyName = "manufacturer")]
		public string Manufacturer { get; set; }

		[JsonProperty(PropertyName = "mpn")]
		public string Mpn { get; set; }

		[JsonProperty(PropertyName = "deliveryTime")]
		public int DeliveryTime { get; set; }

		public override string ToString()
		{
			return $"{ProductName} ({Manufacturer}), EAN: {Gtin}, SKU: {Sku}, {Quantity} Stk., {PricePerItem}";
		}

		/// <summary>
		/// Builds the article from the line fields first, then requires price and tax; a missing
		/// one or any exception gives null after logging.
		/// </summary>
		public Draderel.Common.Artikel ToArtikel(UShop shop)
		{
			try
			{
				var result = new Draderel.Common.Artikel
				{
					ShopId = this.IdOrderLine,
					Name = this.ProductName,
					Menge = this.Quantity,
					ArtikelNummer = this.Sku,
					Ean = this.Gtin,
					Mpn = Mpn,
					Lieferzeit = DeliveryTime,
				};
				// Price and tax are checked after the object is built, so a null result discards
				// the partly filled Artikel.
				if (PricePerItem == null)
				{
					Log.Error("PricePerItem was null for IdOrderLine " + IdOrderLine + " (SKU: " + Sku + ")", shop);
					return null;
				}
				result.Preis = PricePerItem.Amount;
				if (Tax == null)
				{
					Log.Error("Tax was null for IdOrderLine " + IdOrderLine + " (SKU: " + Sku + ")", shop);
					return null;
				}
				// The percentage from the payload is handed to Steuer.GetSteuer to pick the tax
				// rate.
				result.MwSt = Steuer.GetSteuer(Tax.TaxRate);
				if (Manufacturer.HasContent())
				{
					result.Hersteller = new Hersteller(Manufacturer);
				}

				// The line total is unit price times quantity, for example 19.99 × 3 = 59.97.
				result.GesamtPreis = result.Preis * result.Menge;

				return result;
			}
			catch (Exception e)
			{
				Log.Warning("MetroMarketsBestellung.ToArtikel():\r\n" + e.Message, shop);
				return null;
			}
		}
	}

	/// <summary>
	/// Holds the buyer's two address variants; ToBestellung copies either one into the other when
	/// it is missing.
	/// </summary>
	public class Address
	{
		[JsonProperty(PropertyName = "shipping")]
		public AddressDetails Shipping { get; set; }

		[JsonProperty(PropertyName = "billing")]
		public AddressDetails Billing { get; set; }

		public override string ToString()
		{
			return $"Shipping: {Shipping}, Billing: {Billing}";
		}
	}
}
