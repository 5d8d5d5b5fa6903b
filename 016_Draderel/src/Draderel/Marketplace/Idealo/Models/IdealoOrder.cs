using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Utils;

namespace Draderel.Marketplace.Idealo.Models
{
    /// <summary>
    /// An order of the checkout API v1 (snake_case). The same type is the body of the order
    /// updates (merchant order number, revocation, fulfillment); members left null are not sent.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class IdealoOrder
    {
        /// <summary>
        /// The v1 order number; ToBestellung stores it as the order's ShopId.
        /// </summary>
        [JsonProperty("order_number")] public string OrderNumber { get; set; }
        [JsonProperty("merchant_order_number")] public string MerchantOrderNo { get; set; }
        [JsonProperty("created_at")] public string CreatedAt { get; set; }
        [JsonProperty("status")] public string Status { get; set; }
        [JsonProperty("currency")] public string Currency { get; set; }
        /// <summary>
        /// Prices arrive as strings and are turned into decimals by IdealoOrderConvert.Amount, so a
        /// missing price becomes 0.
        /// </summary>
        [JsonProperty("total_price")] public string TotalPrice { get; set; }
        [JsonProperty("total_shipping")] public string TotalShipping { get; set; }
        [JsonProperty("line_items")] public List<IdealoLineItem> LineItems { get; set; }
        [JsonProperty("customer")] public IdealoCustomer Customer { get; set; }
        [JsonProperty("payment")] public IdealoPayment Payment { get; set; }
        [JsonProperty("billing_address")] public IdealoAddress BillingAddress { get; set; }
        [JsonProperty("shipping_address")] public IdealoAddress ShippingAddress { get; set; }
        [JsonProperty("reason")] public string Reason { get; set; }
        [JsonProperty("tracking_number")] public string TrackingNumber { get; set; }
        [JsonProperty("carrier")] public string Carrier { get; set; }

        /// <summary>
        /// Prefers the snake_case payment members of v1 and falls back to the camelCase ones, so a
        /// payment in either spelling is read.
        /// </summary>
        public Bestellung ToBestellung(DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings, IdealoShopSettings idealoShopSettings)
        {
            return IdealoOrderConvert.ToBestellung(shop, shopSettings, OrderNumber, CreatedAt, Status, Currency, TotalPrice, TotalShipping,
                Payment?.PaymentMethod ?? Payment?.PaymentMethodV2, Payment?.TransactionId ?? Payment?.TransactionIdV2, Customer, BillingAddress, ShippingAddress, LineItems);
        }

        public override string ToString() => $"IdealoOrder({OrderNumber}, {Status})";
    }

    /// <summary>
    /// An order of the order API v2 (camelCase); the body of the merchant order number too.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class IdealoOrderNew
    {
        [JsonProperty("idealoOrderId")] public string IdealoOrderId { get; set; }
        [JsonProperty("merchantOrderNumber")] public string MerchantOrderNumber { get; set; }
        [JsonProperty("created")] public string Created { get; set; }
        [JsonProperty("status")] public string Status { get; set; }
        [JsonProperty("currency")] public string Currency { get; set; }
        [JsonProperty("grossPrice")] public string GrossPrice { get; set; }
        [JsonProperty("shippingCosts")] public string ShippingCosts { get; set; }
        [JsonProperty("lineItems")] public List<IdealoLineItem> LineItems { get; set; }
        [JsonProperty("customer")] public IdealoCustomer Customer { get; set; }
        [JsonProperty("payment")] public IdealoPayment Payment { get; set; }
        [JsonProperty("billingAddress")] public IdealoAddress BillingAddress { get; set; }
        [JsonProperty("shippingAddress")] public IdealoAddress ShippingAddress { get; set; }

        public Bestellung ToBestellung(DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings, IdealoShopSettings idealoShopSettings)
        {
            // The reverse of the v1 order: the camelCase payment members come first and the
            // snake_case ones are the fallback.
            return IdealoOrderConvert.ToBestellung(shop, shopSettings, IdealoOrderId, Created, Status, Currency, GrossPrice, ShippingCosts,
                Payment?.PaymentMethodV2 ?? Payment?.PaymentMethod, Payment?.TransactionIdV2 ?? Payment?.TransactionId, Customer, BillingAddress, ShippingAddress, LineItems);
        }

        public override string ToString() => $"IdealoOrderNew({IdealoOrderId}, {Status})";
    }

    /// <summary>
    /// One page of v2 orders.
    /// </summary>
    public class IdealoOrderNewContainer
    {
        [JsonProperty("content")] public List<IdealoOrderNew> Content { get; set; }
        [JsonProperty("totalElements")] public int TotalElements { get; set; }
        [JsonProperty("totalPages")] public int TotalPages { get; set; }
    }

    /// <summary>
    /// An order line; v1 and v2 name its members alike but for the case.
    /// </summary>
    public class IdealoLineItem
    {
        [JsonProperty("title")] public string Title { get; set; }
        [JsonProperty("sku")] public string Sku { get; set; }
        /// <summary>
        /// A whole number; ToBestellung multiplies it by the unit price to get the line total.
        /// </summary>
        [JsonProperty("quantity")] public long Quantity { get; set; }
        [JsonProperty("price")] public string Price { get; set; }
    }

    public class IdealoCustomer
    {
        [JsonProperty("email")] public string Email { get; set; }
        [JsonProperty("phone")] public string Phone { get; set; }
    }

    /// <summary>
    /// Carries both spellings of each member; Json.NET fills only those whose key the JSON holds,
    /// and the two ToBestellung methods choose between them.
    /// </summary>
    public class IdealoPayment
    {
        [JsonProperty("payment_method")] public string PaymentMethod { get; set; }
        [JsonProperty("paymentMethod")] public string PaymentMethodV2 { get; set; }
        [JsonProperty("transaction_id")] public string TransactionId { get; set; }
        [JsonProperty("transactionId")] public string TransactionIdV2 { get; set; }
    }

    public class IdealoAddress
    {
        [JsonProperty("salutation")] public string Salutation { get; set; }
        /// <summary>
        /// These write-only setters route each snake_case key into its camelCase property, so To
        /// reads only one member per field. If one JSON object holds both keys, the one read last
        /// wins.
        /// </summary>
        [JsonProperty("first_name")] public string FirstName { set => FirstNameV2 = value; }
        [JsonProperty("firstName")] public string FirstNameV2 { get; set; }
        [JsonProperty("last_name")] public string LastName { set => LastNameV2 = value; }
        [JsonProperty("lastName")] public string LastNameV2 { get; set; }
        [JsonProperty("company")] public string Company { get; set; }
        [JsonProperty("address1")] public string Address1 { set => AddressLine1 = value; }
        [JsonProperty("addressLine1")] public string AddressLine1 { get; set; }
        [JsonProperty("address2")] public string Address2 { set => AddressLine2 = value; }
        [JsonProperty("addressLine2")] public string AddressLine2 { get; set; }
        [JsonProperty("postal_code")] public string PostalCode { set => PostalCodeV2 = value; }
        [JsonProperty("postalCode")] public string PostalCodeV2 { get; set; }
        [JsonProperty("city")] public string City { get; set; }
        [JsonProperty("country")] public string Country { set => CountryCode = value; }
        [JsonProperty("countryCode")] public string CountryCode { get; set; }

        public T To<T>(IdealoCustomer customer) where T : Anschrift, new()
        {
            var hn = AddressUtils.TrenneStrasseHausnummer(AddressLine1);
            if (hn.Hnr.IsNullOrEmpty() && AddressLine2.HasContent())
                hn = AddressUtils.TrenneStrasseHausnummer(AddressLine1 + " " + AddressLine2);
            return new T
            {
                Anrede = Salutation,
                Vorname = FirstNameV2,
                Nachname = LastNameV2,
                Firma = Company,
                Email = customer?.Email,
                Telefon = customer?.Phone,
                Adresse = new Adresse
                {
                    Straße = hn.Str,
                    Hausnummer = hn.Hnr,
                    PLZ = PostalCodeV2,
                    Ort = City,
                    Land = Land.GetLandFromIso(CountryCode)
                }
            };
        }
    }

    /// <summary>Body of a v2 fulfillment.</summary>
    public class SetFulfillmentNew
    {
        [JsonProperty("carrier")] public string Carrier { get; set; }
        /// <summary>
        /// A list, so one fulfillment can carry several tracking codes.
        /// </summary>
        [JsonProperty("trackingCode")] public List<string> TrackingCode { get; set; }
    }

    /// <summary>Body of a v2 revocation of one order line.</summary>
    public class SetRevokeOrderNew
    {
        [JsonProperty("sku")] public string Sku { get; set; }
        [JsonProperty("reason")] public string Reason { get; set; }
    }

    /// <summary>Body of a v2 refund.</summary>
    public class SetRefundOrderNew
    {
        [JsonProperty("refundAmount")] public decimal RefundAmount { get; set; }
        [JsonProperty("currency")] public string Currency { get; set; }
    }

    /// <summary>Answer of the v2 token call.</summary>
    public class IdealoAccessTokenResponse
    {
        [JsonProperty("access_token")] public string AccessToken { get; set; }
        [JsonProperty("expires_in")] public long ExpiresIn { get; set; }
        [JsonProperty("shop_id")] public long ShopId { get; set; }
    }

    /// <summary>
    /// Shared by the v1 and v2 orders, which differ only in member names.
    /// </summary>
    internal static class IdealoOrderConvert
    {
        private static decimal Amount(string value)
        {
            // Null or empty gives 0. The invariant culture makes "12.50" read as 12.50 on any
            // machine, and text that is no number throws a FormatException.
            return value.HasContent() ? decimal.Parse(value, CultureInfo.InvariantCulture) : 0m;
        }

        /// <summary>
        /// A processing order is new, a completed one sent, a revoked one cancelled. Lines: unit
        /// price times quantity.
        /// </summary>
        internal static Bestellung ToBestellung(UShop shop, ShopSettings shopSettings, string orderId, string created, string status,
            string currency, string total, string shipping, string paymentMethod, string transactionId, IdealoCustomer customer,
            IdealoAddress billing, IdealoAddress delivery, List<IdealoLineItem> lineItems)
        {
            // The date is read as UTC and shown in local time; a missing date gives null. A
            // missing currency counts as EUR, and the paid flag comes from the shop settings, not
            // from the order.
            var bestellung = new Bestellung
            {
                Shop = shop.Convert(),
                ShopId = orderId,
                Bestelldatum = created.HasContent() ? DateTime.Parse(created, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal).ToLocalTime() : (DateTime?)null,
                Gesamtkosten = Amount(total),
                Versandkosten = Amount(shipping),
                Waehrung = WaehrungsUtil.MapFromIso(currency.WithFallback("EUR")),
                ZahlungsTransactionId = transactionId,
                Paid = shopSettings.ZahlungUebernehmen,
            };

            // The match ignores case, and a null status counts as empty. Any status other than
            // these two, including none, gives Neu.
            switch ((status ?? string.Empty).ToUpperInvariant())
            {
                case "COMPLETED":
                    bestellung.BestellStatus = Status.Versandt;
                    break;
                case "REVOKED":
                    bestellung.BestellStatus = Status.Storniert;
                    break;
                default:
                    bestellung.BestellStatus = Status.Neu;
                    break;
            }

            // Order matters: the two exact PayPal kinds must come before the "PAYPAL" prefix test,
            // or they would map to plain PayPal. An unknown or missing method gives Idealo.
            var method = (paymentMethod ?? string.Empty).ToUpperInvariant();
            bestellung.Zahlungsart = method == "PAYPAL_PLUS" ? Zahlungsart.PayPalPlus
                : method == "PAYPAL_EXPRESS" ? Zahlungsart.PayPalExpress
                : method.StartsWith("PAYPAL") ? Zahlungsart.PayPal
                : method.StartsWith("AMAZON") ? Zahlungsart.AmazonPay
                : Zahlungsart.Idealo;

            // Without a billing address the customer and the invoice address stay unset.
            if (billing != null)
            {
                bestellung.Kunde = billing.To<Kunde>(customer);
                bestellung.Rechnungsanschrift = billing.To<Anschrift>(customer);
            }
            // The delivery address falls back to the billing address; with neither, it is null.
            bestellung.Lieferanschrift = (delivery ?? billing)?.To<Anschrift>(customer);

            // Null lines give an order without articles.
            foreach (var item in lineItems ?? new List<IdealoLineItem>())
            {
                var artikel = new Artikel
                {
                    ArtikelNummer = item.Sku,
                    ShopId = item.Sku,
                    Name = item.Title,
                    Menge = item.Quantity,
                    Preis = Amount(item.Price),
                };
                // For example, a quantity of 3 at 4.50 gives 13.50.
                artikel.GesamtPreis = artikel.Menge * artikel.Preis;
                bestellung.Artikel.Add(artikel);
            }
            return bestellung;
        }
    }
}
