/*
 * Defines the JSON model of a marketplace order response for Newtonsoft.Json, and converts it into
 * the shop's internal order type. ToBestellung maps the status, payment method, order date,
 * currency and amounts. It then builds one article per order line through OrderLine.ToArtikel, and
 * builds the customer, billing and delivery data through AddressDetails.ToAdresse. The conversion
 * writes back into the deserialized objects: it trims Created, fills a missing billing or shipping
 * address from the other, and moves address lines and zip codes. Every converter catches its own
 * exceptions and logs them; ToBestellung and ToArtikel then return null, while ToAdresse returns
 * whatever it filled so far. The error wrapper classes at the end model the errors and warnings
 * lists of an API error response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;

namespace Draderel.Marketplace.OttoMarket.Model
{
    /// <summary>
    /// Root object of one order; properties are filled by JsonConvert through the JsonProperty
    /// names, and ToBestellung is the only place that reads them for the internal model.
    /// </summary>
    public class OttoMarketBestellung
    {
        public const string API_VERSION = "v2";

        [JsonProperty(PropertyName = "orderId")]
        public string OrderId { get; set; }

        [JsonProperty(PropertyName = "orderNumber")]
        public string OrderNumber { get; set; }

        /// <summary>
        /// Newtonsoft accepts either the member name or its number for this enum; a missing status
        /// leaves the default value 0, which has no member and is mapped to Unbestätigt.
        /// </summary>
        [JsonProperty(PropertyName = "status")]
        public OttoMarketBestellungStatus Status { get; set; }

        /// <summary>
        /// Kept as raw text because the timestamp may carry an offset; ToBestellung strips a "+"
        /// offset and parses the rest with an exact format.
        /// </summary>
        [JsonProperty(PropertyName = "created")]
        public string Created { get; set; }

        [JsonProperty(PropertyName = "paymentMethod")]
        public string PaymentMethod { get; set; }

        /// <summary>
        /// Used only as the last fallback source for the currency in ToBestellung; its amount is
        /// not read here.
        /// </summary>
        [JsonProperty(PropertyName = "tax")]
        public OrderTax Tax { get; set; }

        /// <summary>
        /// Kosten/Preis für Versand inkl. Mymarkt Bearbeitungskosten
        /// </summary>
        [JsonProperty(PropertyName = "shippingCost")]
        public Money ShippingCost { get; set; }

        /// <summary>
        /// SubTotal = orderLines.Sum(orderLine.subTotal)
        /// </summary>
        [JsonProperty(PropertyName = "subTotal")]
        public Money SubTotal { get; set; }

        /// <summary>
        /// Total = subtotal.Amount + shippingCost.Amount
        /// </summary>
        [JsonProperty(PropertyName = "total")]
        public Money Total { get; set; }

        [JsonProperty(PropertyName = "buyerDetails")]
        public BuyerDetails BuyerDetails { get; set; }

        /// <summary>
        /// May be null in the JSON; ToBestellung then adds no articles instead of failing.
        /// </summary>
        [JsonProperty(PropertyName = "orderLines")]
        public List<OrderLine> OrderLines { get; set; }
        /// <summary>
        /// Money is formatted through its own ToString, so the total appears as that type renders
        /// it.
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} ({1}), {2}, id: {3}", OrderNumber, Status, Total, OrderId);
        }

        /// <summary>
        /// Explicit values 1 to 5 match the numeric codes handled by the int overload of
        /// MapBestellStatus, so both overloads give the same result for the same code.
        /// </summary>
        public enum OttoMarketBestellungStatus
        {
            Placed = 1,
            Canceled = 2,
            Processing = 3,
            Shipped = 4,
            OrderFailed = 5
        }

        /// <summary>
        /// Maps a numeric status code; any number outside 1 to 5, e.g. 0 or 9, falls through the
        /// switch to Unbestätigt.
        /// </summary>
        private Common.Enums.Status MapBestellStatus(int status, UShop shop)
        {
            try
            {
                switch (status)
                {
                    case 1:
                        return Common.Enums.Status.Unbestätigt;
                    case 2:
                        return Common.Enums.Status.Storniert;
                    case 3:
                        return Common.Enums.Status.Offen;
                    case 4:
                        return Common.Enums.Status.Versendet;
                    case 5:
                        return Common.Enums.Status.Fehlerhaft;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, shop);
            }
            return Common.Enums.Status.Unbestätigt;
        }

        /// <summary>
        /// Enum overload used by ToBestellung; Placed becomes Unbestätigt, Processing becomes
        /// Offen, and an undefined value such as 0 hits the default branch and also becomes
        /// Unbestätigt.
        /// </summary>
        private Common.Enums.Status MapBestellStatus(OttoMarketBestellungStatus status, UShop shop)
        {
            try
            {
                switch (status)
                {
                    case OttoMarketBestellungStatus.Placed:
                        return Common.Enums.Status.Unbestätigt;
                    case OttoMarketBestellungStatus.Canceled:
                        return Common.Enums.Status.Storniert;
                    case OttoMarketBestellungStatus.Processing:
                        return Common.Enums.Status.Offen;
                    case OttoMarketBestellungStatus.Shipped:
                        return Common.Enums.Status.Versendet;
                    case OttoMarketBestellungStatus.OrderFailed:
                        return Common.Enums.Status.Fehlerhaft;
                    default:
                       return  Common.Enums.Status.Unbestätigt;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, shop);
            }
            return Common.Enums.Status.Unbestätigt;
        }

        /// <summary>
        /// Null or empty input returns Unbekannt before any string call, so the normalization below
        /// never sees null.
        /// </summary>
        private Common.Interface.Zahlungsart MapZahlungsart(string paymentMethod, UShop shop)
        {
            try
            {
                if (!paymentMethod.HasContent())
                    return Common.Interface.Zahlungsart.Unbekannt;

                // Lowercases and removes spaces, hyphens and underscores before matching, so
                // "Credit-Card", "credit_card" and "CreditCard" all become "creditcard"; any name
                // not listed returns Unbekannt.
                switch (paymentMethod.ToLower().Replace(" ", string.Empty).Replace("-", string.Empty).Replace("_", string.Empty))
                {
                    case "ratepay":
                        return Common.Interface.Zahlungsart.SofortÜberweisung;
                    case "creditcard":
                        return Common.Interface.Zahlungsart.Kreditkarte;
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, shop);
            }

            return Common.Interface.Zahlungsart.Unbekannt;
        }

        /// <summary>
        /// Erstellt auf Basis dieses OttoMarketBestellung-Objekts ein Bestellung-Objekt im Unicorn-Format.
        /// </summary>
        public Common.Interface.Bestellung ToBestellung(UShop shop, ShopSettings shopSettings)
        {
            // Returns null in four cases: an OrderId without a hyphen, missing BuyerDetails,
            // missing addresses, or any exception. Callers must skip null results instead of using
            // them.
            try
            {
                // Example: an OrderId of "12345" is skipped, while an empty or null OrderId is not
                // caught here and goes on to be converted.
                if (TextUtils.HasContent(OrderId) && !OrderId.Contains("-"))
                    return null; // Nur Marketplace-Aufträge einlesen; im TEST-Betrieb gibt es auch XML-Aufträge mit IDs, die nur aus Zahlen bestehen

                var bestellung = new Common.Interface.Bestellung
                {
                    ShopId = OrderId,
                    Bestellnummer = this.OrderNumber,
                    Shop = shop.Convert(),

                    BestellStatus = MapBestellStatus(this.Status, shop),
                    Zahlungsart = MapZahlungsart(this.PaymentMethod, shop),

                    Kunde = new Common.Interface.Kunde(),
                    Rechnungsanschrift = new Common.Interface.Anschrift(),
                    Lieferanschrift = new Common.Interface.Anschrift(),
                    IsExterneRechnung = false
                };

                // Bestelldatum, 28.12.2017 11:48:57, sollte in UTC-Zeitzone sein (https://marketplace.metro.de/partners/vendor_api_userguide_1_2_0_20170613/#_2-1-orders-retrieve-orders-list)
                if (this.Created.HasContent())
                {
                    // Cuts everything from the first "+", so "2017-12-28T11:48:57+01:00" becomes
                    // "2017-12-28T11:48:57"; the offset is dropped, not applied, and the property
                    // itself is overwritten.
                    if (this.Created.Contains("+"))
                        this.Created = this.Created.Substring(0, this.Created.IndexOf("+", StringComparison.CurrentCultureIgnoreCase));

                    // The exact format has no fractional seconds and no "Z"; any other shape makes
                    // the parse fail and falls back to DateTime.Now.
                    // The parsed value is read as UTC and converted to local time (MEZ/MESZ).
                    bestellung.Bestelldatum = TextUtils.CatchParseErrors(Created, s => DateTime.ParseExact(s, "yyyy-MM-ddTHH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal), DateTime.Now);
                }
                else
                {
                    // Without a creation time the import time is used, so the order date is never
                    // left at its default.
                    bestellung.Bestelldatum = DateTime.Now;
                }

                // Zahlungsübernahme aktiv?
                if (shopSettings.ZahlungUebernehmen)
                    bestellung.Bezahlt = true;
                // Currency priority is Total, then SubTotal, then ShippingCost, then Tax; the
                // first one with a currency code wins, and EURO stays if none has one.
                bestellung.Waehrung = Common.Interface.Waehrung.EURO;
                if (Total != null && Total.Currency.HasContent())
                    bestellung.Waehrung = Common.Interface.WaehrungsUtil.MapFromIso(Total.Currency);
                else if (SubTotal != null && SubTotal.Currency.HasContent())
                    bestellung.Waehrung = Common.Interface.WaehrungsUtil.MapFromIso(SubTotal.Currency);
                else if (ShippingCost != null && ShippingCost.Currency.HasContent())
                    bestellung.Waehrung = Common.Interface.WaehrungsUtil.MapFromIso(ShippingCost.Currency);
                else if (Tax != null && Tax.Currency.HasContent())
                    bestellung.Waehrung = Common.Interface.WaehrungsUtil.MapFromIso(Tax.Currency);
                if (ShippingCost != null)
                    bestellung.Versandkosten = ShippingCost.Amount;

                // Each order line is converted independently through ToArtikel with the same shop
                // for logging.
                bestellung.Artikel.AddRange(this.OrderLines != null ? this.OrderLines.Map(orderline => orderline.ToArtikel(shop)) : new List<Common.Artikel>());

                // The total is taken as delivered and not recomputed from the line items or the
                // shipping cost.
                if (this.Total != null)
                    bestellung.Gesamtkosten = this.Total.Amount;
                if (this.ShippingCost != null)
                    bestellung.Versandkosten = this.ShippingCost.Amount;

                // Built before the null check below, so with BuyerDetails null the Id part would
                // be empty; that case returns null further down anyway. Example: Id "b42" gives
                // "nomail_b42@" followed by the fixed domain.
                var nomail = $"nomail_{this.BuyerDetails?.Id}@metro.nomail.com";
                if (this.BuyerDetails != null)
                {
                    // Top-level buyer data fills the customer first; the name fields may still be
                    // replaced below from the chosen address.
                    bestellung.Kunde.UStId = this.BuyerDetails.CompanyVat;
                    bestellung.Kunde.Vorname = this.BuyerDetails.FirstName;
                    bestellung.Kunde.Nachname = this.BuyerDetails.LastName;
                    bestellung.Kunde.Benutzername = this.BuyerDetails.Id;
                    bestellung.Kunde.MarktplatzKundennummer = this.BuyerDetails.Id;
                    bestellung.Kunde.Email = nomail; // Ottomarket API will E-Mail-Adressen der Käufer nicht geben

                    if (this.BuyerDetails.Address != null)
                    {
                        if (this.BuyerDetails.Address.Billing != null)
                        {
                            // The billing address is preferred for the customer record; the
                            // shipping address is used only when billing is absent.
                            bestellung.Kunde.Adresse = this.BuyerDetails.Address.Billing.ToAdresse(shop);
                            bestellung.Kunde.Firma = this.BuyerDetails.Address.Billing.CompanyName;

                            // A missing first name, or one containing "buyer" in any case, is
                            // replaced by the billing first name, but only if that one has content
                            // and does not contain "buyer" itself. Example: "Buyer" plus billing
                            // "Anna" gives "Anna".
                            if (!bestellung.Kunde.Vorname.HasContent() || bestellung.Kunde.Vorname.ToLower().Trim().Contains("buyer"))
                            {
                                if (this.BuyerDetails.Address.Billing.FirstName.HasContent() && !this.BuyerDetails.Address.Billing.FirstName.ToLower().Trim().Contains("buyer"))
                                    bestellung.Kunde.Vorname = this.BuyerDetails.Address.Billing.FirstName;
                            }
                            // Same rule for the last name, checked separately, so the first and
                            // last names can come from different sources.
                            if (!bestellung.Kunde.Nachname.HasContent() || bestellung.Kunde.Nachname.ToLower().Trim().Contains("buyer"))
                            {
                                if (this.BuyerDetails.Address.Billing.LastName.HasContent() && !this.BuyerDetails.Address.Billing.LastName.ToLower().Trim().Contains("buyer"))
                                    bestellung.Kunde.Nachname = this.BuyerDetails.Address.Billing.LastName;
                            }
                        }
                        else if (this.BuyerDetails.Address.Shipping != null)
                        {
                            // Mirror of the billing branch, reached only when Billing is null and
                            // Shipping is set.
                            bestellung.Kunde.Adresse = this.BuyerDetails.Address.Shipping.ToAdresse(shop);
                            bestellung.Kunde.Firma = this.BuyerDetails.Address.Shipping.CompanyName;

                            if (!bestellung.Kunde.Vorname.HasContent() || bestellung.Kunde.Vorname.ToLower().Trim().Contains("buyer"))
                            {
                                if (this.BuyerDetails.Address.Shipping.FirstName.HasContent() && !this.BuyerDetails.Address.Shipping.FirstName.ToLower().Trim().Contains("buyer"))
                                    bestellung.Kunde.Vorname = this.BuyerDetails.Address.Shipping.FirstName;
                            }
                            if (!bestellung.Kunde.Nachname.HasContent() || bestellung.Kunde.Nachname.ToLower().Trim().Contains("buyer"))
                            {
                                if (this.BuyerDetails.Address.Shipping.LastName.HasContent() && !this.BuyerDetails.Address.Shipping.LastName.ToLower().Trim().Contains("buyer"))
                                    bestellung.Kunde.Nachname = this.BuyerDetails.Address.Shipping.LastName;
                            }
                        }
                        else
                        {
                            // Without any address no customer address can be built, so the whole
                            // order is dropped and logged as an error.
                            Log.Error("OttoMarketBestellung.ToBestellung():\r\nBestellung " + bestellung.ShopId + " hat weder Rechnungsadresse, noch Versandadresse, breche Verarbeitung ab!", shop);
                            return null;
                        }
                    }
                    else
                    {
                        Log.Error("OttoMarketBestellung.ToBestellung():\r\nBestellung " + bestellung.ShopId + " hat keine BuyerDetails.Address, breche Verarbeitung ab!", shop);
                        return null;
                    }
                }
                else
                {
                    Log.Error("OttoMarketBestellung.ToBestellung():\r\nBestellung " + bestellung.ShopId + " hat keine BuyerDetails, breche Verarbeitung ab!", shop);
                    return null;
                }
                // At this point at least one of the two addresses is non-null, so these two
                // assignments make both non-null. They modify the deserialized object, and both
                // fields then refer to the same instance.
                if (this.BuyerDetails.Address.Billing == null)
                    this.BuyerDetails.Address.Billing = this.BuyerDetails.Address.Shipping;
                if (this.BuyerDetails.Address.Shipping == null)
                    this.BuyerDetails.Address.Shipping = this.BuyerDetails.Address.Billing;

                // The billing and delivery addresses share the buyer's VAT id and the placeholder
                // email, because the order carries only one buyer.
                bestellung.Rechnungsanschrift.UStId = this.BuyerDetails.CompanyVat;
                bestellung.Rechnungsanschrift.Vorname = this.BuyerDetails.Address.Billing.FirstName;
                bestellung.Rechnungsanschrift.Nachname = this.BuyerDetails.Address.Billing.LastName;
                bestellung.Rechnungsanschrift.Email = nomail;
                // ToAdresse is called again on the same Billing object used for the customer; its
                // normalization only moves values that are still missing, so the second call
                // yields the same address.
                bestellung.Rechnungsanschrift.Adresse = this.BuyerDetails.Address.Billing.ToAdresse(shop);
                bestellung.Rechnungsanschrift.Firma = this.BuyerDetails.Address.Billing.CompanyName;

                bestellung.Lieferanschrift.UStId = this.BuyerDetails.CompanyVat;
                bestellung.Lieferanschrift.Vorname = this.BuyerDetails.Address.Shipping.FirstName;
                bestellung.Lieferanschrift.Nachname = this.BuyerDetails.Address.Shipping.LastName;
                bestellung.Lieferanschrift.Email = nomail;
                bestellung.Lieferanschrift.Adresse = this.BuyerDetails.Address.Shipping.ToAdresse(shop);
                bestellung.Lieferanschrift.Firma = this.BuyerDetails.Address.Shipping.CompanyName;

                return bestellung;
            }
            catch (Exception ex)
            {
                // Any exception, including a null Money inside an amount, ends the conversion with
                // a warning and a null result rather than a partly filled order.
                Log.Warning("OttoMarketBestellung.ToBestellung():\r\n" + ex?.Message, shop);
                return null;
            }
        }
    }

    /// <summary>
    /// Buyer part of the order; ToBestellung reads Id as the buyer key and CompanyVat, the names
    /// and Address, but not IdBuyer or Type.
    /// </summary>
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

        [JsonProperty(PropertyName = "id")]
        public string Id { get; set; }

        public override string ToString()
        {
            return $"{FirstName} {LastName}, id: {Id}";
        }
    }

    /// <summary>
    /// Each EAN is appended followed by a comma, so ["1","2"] renders as "Title , eans: 1,2,".
    /// </summary>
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
            string eans = "";
            foreach (string ean in this.Eans)
            {
                eans = eans + ean + ",";
            }
            return this.Title + (eans.HasContent() ? " , eans: " + eans : string.Empty);
        }
    }

    /// <summary>
    /// Only TaxRate feeds the conversion, through Steuer.GetSteuer in ToArtikel; Amount and
    /// Currency appear only in ToString.
    /// </summary>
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
            // Example: Amount 3.19, Currency "EUR", TaxRate 19 render as "3.19 EUR (19%)".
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
            return "Carrier: " + DeliveryCarrier + ", Tracking: " + TrackingId;
        }
    }

    /// <summary>
    /// The value is typed as the order status enum, so it deserializes from the same names or
    /// numbers as the order status.
    /// </summary>
    public class OrderLineCancellationReason
    {
        [JsonProperty(PropertyName = "value")]
        public OttoMarketBestellung.OttoMarketBestellungStatus Value { get; set; }

        [JsonProperty(PropertyName = "text")]
        public string Text { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// One purchased product of an order; converted into an article by ToArtikel.
    /// </summary>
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

        /// <summary>
        /// SubTotal = pricePerItem.Sum(pricePerItem.amount)
        /// </summary>
        [JsonProperty(PropertyName = "subTotal")]
        public Money SubTotal { get; set; }

        [JsonProperty(PropertyName = "status")]
        public OttoMarketBestellung.OttoMarketBestellungStatus Status { get; set; }

        [JsonProperty(PropertyName = "deliveryDetails")]
        public OrderLineDeliveryDetails DeliveryDetails { get; set; }

        /// <summary>
        /// Nicht mehr unterstütze JSON-Eigenschaft cancellationReason; wersetzt durch OrderLineCancellationStatus
        /// </summary>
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
        /// A line without PricePerItem or without Tax is rejected with an error log and a null
        /// result, because the price and the VAT rate cannot be derived otherwise.
        /// </summary>
        public Common.Artikel ToArtikel(UShop shop)
        {
            try
            {
                // Fields that need no check are copied first; the price, VAT, manufacturer and
                // line total are added only after the required parts are validated.
                var artikel = new Common.Artikel
                {
                    ShopId = this.IdOrderLine,
                    Name = this.ProductName,
                    Menge = this.Quantity,
                    ArtikelNummer = this.Sku,
                    Ean = this.Gtin,
                    Mpn = this.Mpn,
                    Lieferzeit = this.DeliveryTime
                };

                if (PricePerItem == null)
                {
                    Log.Error($"PricePerItem was null for IdOrderLine {IdOrderLine} (SKU: {Sku})", shop);
                    return null;
                }
                else
                {
                    artikel.Preis = this.PricePerItem.Amount;
                }
                if (Tax == null)
                {
                    Log.Error($"Tax was null for IdOrderLine {IdOrderLine} (SKU: {Sku})", shop);
                    return null;
                }
                else
                {
                    // The VAT category is looked up from the numeric rate, e.g. 19 or 7, and not
                    // from the tax amount.
                    artikel.MwSt = Common.Interface.Steuer.GetSteuer(Tax.TaxRate);
                }

                // The manufacturer is left unset when the text is empty, instead of creating an
                // empty manufacturer entry.
                if (this.Manufacturer.HasContent())
                    artikel.Hersteller = new Common.Interface.Hersteller(this.Manufacturer);

                // The line total comes from the unit price times the quantity, not from SubTotal;
                // e.g. 19.99 times 3 gives 59.97.
                artikel.GesamtPreis = artikel.Preis * artikel.Menge;

                return artikel;
            }
            catch (Exception ex)
            {
                // Unlike the two checks above, unexpected exceptions are logged only as warnings,
                // though they also yield null.
                Log.Warning("OttoMarketBestellung.ToArtikel():\r\n" + ex.Message, shop);
                return null;
            }
        }
    }

    /// <summary>
    /// Holds both address variants of a buyer; either may be null in the JSON, and ToBestellung
    /// fills a missing one from the other.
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

    /// <summary>
    /// Address as sent by the API, with two alternative keys for the postal code (postalCode and
    /// zipCode) and for the first address line (addressLine and addressLine1); ToAdresse merges
    /// each pair.
    /// </summary>
    public class AddressDetails
    {
        [JsonProperty(PropertyName = "firstName")]
        public string FirstName { get; set; }

        [JsonProperty(PropertyName = "lastName")]
        public string LastName { get; set; }

        [JsonProperty(PropertyName = "country")]
        public string Country { get; set; }

        [JsonProperty(PropertyName = "postalCode")]
        public string PostalCode { get; set; }

        [JsonProperty(PropertyName = "zipCode")]
        public string ZipCode { get; set; }


        [JsonProperty(PropertyName = "addressLine")]
        public string AddressLine { get; set; }

        [JsonProperty(PropertyName = "addressLine1")]
        public string AddressLine1 { get; set; }

        [JsonProperty(PropertyName = "street")]
        public string Street { get; set; }

        [JsonProperty(PropertyName = "housenumber")]
        public string Housenumber { get; set; }

        [JsonProperty(PropertyName = "addressLine2")]
        public string AddressLine2 { get; set; }


        [JsonProperty(PropertyName = "city")]
        public string City { get; set; }

        [JsonProperty(PropertyName = "phone")]
        public string Phone { get; set; }

        [JsonProperty(PropertyName = "companyName")]
        public string CompanyName { get; set; }

        public override string ToString()
        {
            // Street and postal code fall back to AddressLine1 and ZipCode when they are empty,
            // matching the alternatives that ToAdresse merges.
            return CompanyName + " " + FirstName + " " + LastName + " - " + (Street.WithFallback(this.AddressLine1)) + " " + Housenumber + " - " + PostalCode.WithFallback(ZipCode) + " " + City + " - " + Country;
        }

        /// <summary>
        /// Builds the internal address and also rewrites this object's AddressLine, AddressLine1,
        /// PostalCode and ZipCode; on an exception the partly filled address is returned rather
        /// than null.
        /// </summary>
        public Common.Interface.Adresse ToAdresse(UShop shop)
        {
            Common.Interface.Adresse addr = new Common.Interface.Adresse();
            try
            {
                #region MAPPINGS
                // Mapping AddressLine/AddressLine1 wird benötigt, falls AddressLine1 gemeldet wird, AddressLine aber nicht enthalten ist
                if (!this.AddressLine.HasContent() && this.AddressLine1.HasContent())
                {
                    // Moves the value instead of copying it, so it cannot end up twice in the
                    // note. Example: AddressLine null and AddressLine1 "Main St 5" give
                    // AddressLine "Main St 5" and AddressLine1 "".
                    this.AddressLine = this.AddressLine1;
                    this.AddressLine1 = string.Empty;
                }

                // Mapping PostalCode/ZipCode wird benötigt, falls ZipCode gemeldet wird, PostalCode aber nicht enthalten ist
                if (!this.PostalCode.HasContent() && this.ZipCode.HasContent())
                {
                    // Moves the zip code the same way, so a later call sees PostalCode set and
                    // leaves both fields unchanged.
                    this.PostalCode = this.ZipCode;
                    this.ZipCode = string.Empty;
                }
                #endregion

                // Address lines become the note: only one line gives that line, both give two
                // lines joined by a newline, and neither leaves the note unset.
                if (this.AddressLine.HasContent() && !this.AddressLine2.HasContent())
                    addr.Anmerkung = AddressLine;
                else if (!this.AddressLine.HasContent() && this.AddressLine2.HasContent())
                    addr.Anmerkung = AddressLine2;
                else if (this.AddressLine.HasContent() && this.AddressLine2.HasContent())
                    addr.Anmerkung = AddressLine + Environment.NewLine + AddressLine2;

                // Explicit street and house number fields take precedence; the split below runs
                // only when no street was sent.
                addr.Hausnummer = Housenumber;
                addr.Straße = Street;

                // Tries to split the note into street and house number. The note is cleared only
                // when a street was found, so nothing is lost if the split fails.
                if (addr.Straße.IsNullOrEmpty() && addr.Anmerkung.HasContent())
                {
                    var split = Draderel.Utils.AddressUtils.TrenneStrasseHausnummer(addr.Anmerkung);
                    addr.Straße = split.Str;
                    addr.Hausnummer = split.Hnr;
                    if (addr.Straße.HasContent())
                        addr.Anmerkung = string.Empty; // wenn der Str-Part (mit HNr) aus der Anmerkung abgetrennt wurde, dann die Anmerkung leeren
                }

                addr.PLZ = PostalCode;
                addr.Ort = City;
                // The country is expected as an ISO code and is resolved through
                // Land.GetLandFromIso.
                addr.Land = Common.Interface.Land.GetLandFromIso(this.Country);
            }
            catch (Exception ex)
            {
                Log.Warning("OttoMarketBestellung.ToAdresse():\r\n" + ex?.Message, shop);
            }
            return addr;
        }
    }

    /// <summary>
    /// Body of an error response; errors and warnings share one element type and either list may be
    /// null.
    /// </summary>
    public class OttoMarketErrorWrapper
    {
        [JsonProperty(PropertyName = "errors")]
        public List<OttoMarketErrorOrWarning> Errors { get; set; }

        [JsonProperty(PropertyName = "warnings")]
        public List<OttoMarketErrorOrWarning> Warnings { get; set; }
    }

    public class OttoMarketErrorOrWarning
    {
        [JsonProperty(PropertyName = "path")]
        public string Path { get; set; }

        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        [JsonProperty(PropertyName = "code")]
        public string Code { get; set; }

        [JsonProperty(PropertyName = "detail")]
        public string Detail { get; set; }

        [JsonProperty(PropertyName = "detail-structured")]
        public string DetailStructured { get; set; }

        [JsonProperty(PropertyName = "jsonpath")]
        public string JsonPath { get; set; }

        [JsonProperty(PropertyName = "logref")]
        public string LogRef { get; set; }

        /// <summary>
        /// Missing title, code or JSON path are replaced by an "unknown" fallback and a missing
        /// detail by an empty fallback, so the message always has the same shape.
        /// </summary>
        public override string ToString()
        {
            return $"{Title.WithFallbackStringUnknown()} (Code: {Code.WithFallbackStringUnknown()}): {Detail.WithFallbackStringEmpty()} on {JsonPath.WithFallbackStringUnknown()}";
        }
    }
}
