using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Utils;

namespace Draderel.Marketplace.InternationalMarketplaceNetwork.Model
{
    /// <summary>
    /// The answer of orders/list/full: one page of orders and the paging figures.
    /// </summary>
    public class InternationalMarketplaceNetworkBestellungQuery
    {
        [JsonProperty("pagination_result")] public InternationalMarketplaceNetworkPagination PaginationResult { get; set; }
        [JsonProperty("orders")] public List<InternationalMarketplaceNetworkOrder> Orders { get; set; }
    }

    public class InternationalMarketplaceNetworkPagination
    {
        /// <summary>
        /// The count across all pages, not only the orders on this page.
        /// </summary>
        [JsonProperty("total_entry_count")] public int TotalEntryCout { get; set; }
    }

    public class InternationalMarketplaceNetworkOrder
    {
        [JsonProperty("marketplace_code")] public string MarketplaceCode { get; set; }
        [JsonProperty("marketplace_order_id")] public string MarketplaceOrderId { get; set; }
        [JsonProperty("order_status")] public string OrderStatus { get; set; }
        /// <summary>
        /// Deserialized straight into DateTime, unlike the Idealo dates, which arrive as strings.
        /// </summary>
        [JsonProperty("order_date")] public DateTime? OrderDate { get; set; }
        [JsonProperty("currency")] public string Currency { get; set; }
        /// <summary>
        /// Amounts arrive as JSON numbers, so they need no parsing.
        /// </summary>
        [JsonProperty("total_price")] public decimal TotalPrice { get; set; }
        [JsonProperty("shipping_price")] public decimal ShippingPrice { get; set; }
        [JsonProperty("email")] public string Email { get; set; }
        [JsonProperty("billing_address")] public InternationalMarketplaceNetworkAddress BillingAddress { get; set; }
        [JsonProperty("shipping_address")] public InternationalMarketplaceNetworkAddress ShippingAddress { get; set; }
        [JsonProperty("order_lines")] public List<InternationalMarketplaceNetworkOrderLine> OrderLines { get; set; }

        /// <summary>
        /// A new order still waits for acceptance (Offen), a pending one for the marketplace
        /// (Unbestätigt); one in progress or received is to ship. The marketplace code goes into
        /// Option1 (the requests on the order need it), its name into ManuellerMarktplatz; a line
        /// without VAT rate takes the marketplace's default rate.
        /// </summary>
        public Bestellung ToBestellung(UShop shop, ShopSettings shopSettings, Dictionary<string, Steuer> defaultTaxes,
            Dictionary<string, string> marketplaceCodes, InternationalMarketplaceNetworkShopSettings imnShopSettings,
            Dictionary<string, Zahlungsart> zahlungsarten)
        {
            // A null marketplace code is looked up as the empty string, because a Dictionary key
            // cannot be null. The payment kind defaults to InternationalMarketplaceNetwork, and
            // without shop settings the order counts as unpaid.
            var bestellung = new Bestellung
            {
                Shop = shop.Convert(),
                ShopId = MarketplaceOrderId,
                Option1 = MarketplaceCode,
                ManuellerMarktplatz = marketplaceCodes.Get(MarketplaceCode ?? string.Empty),
                Bestelldatum = OrderDate,
                Waehrung = WaehrungsUtil.MapFromIso(Currency.WithFallback("EUR")),
                Gesamtkosten = TotalPrice,
                Versandkosten = ShippingPrice,
                Zahlungsart = zahlungsarten.Get(MarketplaceCode ?? string.Empty, Zahlungsart.InternationalMarketplaceNetwork),
                Paid = imnShopSettings != null && imnShopSettings.ImportOrdersPayed,
            };
            // The match is exact and case-sensitive, so "new" or any other status, including null,
            // gives Neu.
            switch (OrderStatus)
            {
                case "New":
                    bestellung.BestellStatus = Status.Offen;
                    break;
                case "Pending":
                    bestellung.BestellStatus = Status.Unbestätigt;
                    break;
                default:
                    bestellung.BestellStatus = Status.Neu;
                    break;
            }

            // Without a billing address the customer and the invoice address stay unset. The order
            // e-mail goes into every address.
            if (BillingAddress != null)
            {
                bestellung.Kunde = BillingAddress.To<Kunde>(Email);
                bestellung.Rechnungsanschrift = BillingAddress.To<Anschrift>(Email);
            }
            // The shipping address falls back to the billing address; with neither, it is null.
            bestellung.Lieferanschrift = (ShippingAddress ?? BillingAddress)?.To<Anschrift>(Email);

            // Looked up once per order, since every line of an order shares its marketplace.
            var defaultTax = defaultTaxes.Get(MarketplaceCode ?? string.Empty);
            foreach (var line in OrderLines ?? new List<InternationalMarketplaceNetworkOrderLine>())
            {
                // A line's own VAT rate takes precedence; only a missing rate falls back to the
                // marketplace default.
                var artikel = new Artikel
                {
                    ArtikelNummer = line.Sku,
                    ShopId = line.Sku,
                    Name = line.Title,
                    Menge = line.Quantity,
                    Preis = line.UnitPrice,
                    MwSt = line.VatRate.HasValue ? Steuer.GetSteuer(line.VatRate.Value) : defaultTax,
                };
                // For example, a quantity of 2 at 9.95 gives 19.90.
                artikel.GesamtPreis = artikel.Menge * artikel.Preis;
                bestellung.Artikel.Add(artikel);
            }
            return bestellung;
        }

        /// <summary>
        /// Gives for example "CODE/123 (New)"; a null part prints as empty.
        /// </summary>
        public override string ToString() => $"{MarketplaceCode}/{MarketplaceOrderId} ({OrderStatus})";
    }

    public class InternationalMarketplaceNetworkOrderLine
    {
        [JsonProperty("sku")] public string Sku { get; set; }
        [JsonProperty("title")] public string Title { get; set; }
        [JsonProperty("quantity")] public long Quantity { get; set; }
        [JsonProperty("unit_price")] public decimal UnitPrice { get; set; }
        [JsonProperty("vat_rate")] public decimal? VatRate { get; set; }
    }

    public class InternationalMarketplaceNetworkAddress
    {
        [JsonProperty("first_name")] public string FirstName { get; set; }
        [JsonProperty("last_name")] public string LastName { get; set; }
        [JsonProperty("company")] public string Company { get; set; }
        [JsonProperty("phone")] public string Phone { get; set; }
        [JsonProperty("street")] public string Street { get; set; }
        [JsonProperty("postal_code")] public string PostalCode { get; set; }
        [JsonProperty("city")] public string City { get; set; }
        [JsonProperty("country_code")] public string CountryCode { get; set; }

        public T To<T>(string email) where T : Anschrift, new()
        {
            // The street arrives as one field and is split once. Unlike the Idealo address there
            // is no second line to retry with.
            var hn = AddressUtils.TrenneStrasseHausnummer(Street);
            return new T
            {
                Vorname = FirstName,
                Nachname = LastName,
                Firma = Company,
                Telefon = Phone,
                Email = email,
                Adresse = new Adresse { Straße = hn.Str, Hausnummer = hn.Hnr, PLZ = PostalCode, Ort = City, Land = Land.GetLandFromIso(CountryCode) }
            };
        }
    }
}
