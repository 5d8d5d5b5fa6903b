/*
 * Models the XML a marketplace returns for orders, and turns one order into the program's internal
 * Bestellung. It also builds the form fields for a shipping request. ManoManoResult<T> wraps a
 * status code, a message and an item array. Each order item carries billing and shipping
 * addresses, products and an optional relay point, which ToBestellung reads into customer,
 * delivery address, voucher and article data. ShippingRequest gathers items through AddItem, and
 * AddParams then flattens them into a dictionary, so items must be added before AddParams is
 * called.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;

namespace Draderel.Marketplace.ManoMano.Models
{
    /// <summary>
    /// Generic response envelope; items inside the "datas" array become Data, and because
    /// IsNullable is set, an item marked xsi:nil comes back as a null entry rather than being
    /// dropped.
    /// </summary>
    [XmlRoot(ElementName = "content")]
    public class ManoManoResult<T>
    {
        [XmlElement(ElementName = "code")]
        public int Code { get; set; }

        [XmlElement(ElementName = "message")]
        public string Message { get; set; }

        [XmlArray("datas")]
        [XmlArrayItem(IsNullable = true)]
        public T[] Data { get; set; }
    }

    [XmlRoot(ElementName = "order")]
    public class order
    {
        [XmlElement(ElementName = "order_ref")]
        public string OrderRef { get; set; }

        /// <summary>
        /// Serialized as a plain int but stored in StatusEnum; the cast accepts any integer, so an
        /// unknown number deserializes without error and only fails later in the status switch of
        /// ToBestellung.
        /// </summary>
        [XmlElement(ElementName = "status")]
        public int Status
        {
            get => (int)StatusEnum;
            set => StatusEnum = (ManuManuOrderStatus)value;
        }

        /// <summary>
        /// Ignored by the serializer so the status appears once in the XML, as the numeric "status"
        /// element.
        /// </summary>
        [XmlIgnore]
        public ManuManuOrderStatus StatusEnum { get; set; }

        /// <summary>
        /// Kept as raw text and parsed with DateTime.Parse in ToBestellung, which uses the current
        /// culture.
        /// </summary>
        [XmlElement(ElementName = "order_time")]
        public string OrderTime { get; set; }

        [XmlElement(ElementName = "update_time")]
        public string UpdateTime { get; set; }

        /// <summary>
        /// Amounts stay strings here; ToBestellung parses them with the invariant culture, so
        /// "12.50" becomes 12.50 on any machine locale.
        /// </summary>
        [XmlElement(ElementName = "total_price")]
        public string TotalPrice { get; set; }

        [XmlElement(ElementName = "total_voucher")]
        public string TotalVoucher { get; set; }

        [XmlElement(ElementName = "seller_voucher")]
        public string SellerVoucher { get; set; }

        [XmlElement(ElementName = "payment_solution")]
        public string PaymentSolution { get; set; }

        [XmlElement(ElementName = "payment_solution_value")]
        public int PaymentSolutionValue { get; set; }

        [XmlElement(ElementName = "products_price")]
        public string ProductsPrice { get; set; }

        [XmlElement(ElementName = "shipping_price")]
        public string ShippingPrice { get; set; }

        [XmlElement(ElementName = "firstname")]
        public string Firstname { get; set; }

        [XmlElement(ElementName = "lastname")]
        public string Lastname { get; set; }

        [XmlElement(ElementName = "fiscalnb")]
        public string Fiscalnb { get; set; }

        [XmlElement(ElementName = "billing_address")]
        public address BillingAddress { get; set; }

        [XmlElement(ElementName = "shipping_address")]
        public address ShippingAddress { get; set; }

        /// <summary>
        /// Each "product" child of "products" becomes one entry; ToBestellung iterates this array,
        /// so an order without the element leaves it null.
        /// </summary>
        [XmlArray("products")]
        [XmlArrayItem(typeof(product), ElementName = "product", IsNullable = false)]
        public product[] Products { get; set; }

        /// <summary>
        /// Optional pickup point; stays null when the element is absent, which ToBestellung checks
        /// before overriding the delivery address.
        /// </summary>
        [XmlElement(ElementName = "relay")]
        public relay Relay { get; set; }
    }

    public static class orderExtensions
    {
        /// <summary>
        /// Builds a Bestellung from a deserialized order. Parse failures on dates, prices,
        /// quantities or VAT rates throw and abort the conversion, while errors while applying the
        /// relay point are only logged.
        /// </summary>
        public static Bestellung ToBestellung(this order o, ManoManoConnector mano, DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings)
        {
            var bestellung = new Bestellung();
            bestellung.Shop = shop.Convert();
            bestellung.ShopId = o.OrderRef;

            // Pending, NotSet and Preperation map to Neu; Rejected, Refunded and Refunding map to
            // Storniert; Shipped maps to Versandt; any other numeric status throws
            // ArgumentOutOfRangeException.
            switch (o.StatusEnum)
            {
                case ManuManuOrderStatus.NotSet:
                case ManuManuOrderStatus.Pending:
                    bestellung.BestellStatus = Status.Neu;
                    break;
                case ManuManuOrderStatus.Rejected:
                    bestellung.BestellStatus = Status.Storniert;
                    break;
                case ManuManuOrderStatus.Preperation:
                    bestellung.BestellStatus = Status.Neu;
                    break;
                case ManuManuOrderStatus.Shipped:
                    bestellung.BestellStatus = Status.Versandt;
                    break;
                case ManuManuOrderStatus.Refunded:
                    bestellung.BestellStatus = Status.Storniert;
                    break;
                case ManuManuOrderStatus.Refunding:
                    bestellung.BestellStatus = Status.Storniert;
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }

            // Paid is only ever set to true here; when the shop setting is off it keeps whatever
            // the new Bestellung defaults to.
            if (shopSettings.ZahlungUebernehmen)
                bestellung.Paid = true;
            // Unlike the amounts below, the date is parsed with the current culture.
            bestellung.Bestelldatum = System.DateTime.Parse(o.OrderTime);
            bestellung.Gesamtkosten = decimal.Parse(o.TotalPrice, CultureInfo.InvariantCulture);
            bestellung.Versandkosten = decimal.Parse(o.ShippingPrice, CultureInfo.InvariantCulture);
            bestellung.Waehrung = Waehrung.EURO;

            // Splits street and house number from Address1. If no number is found, it retries with
            // Address2 appended, then with Address3 appended to Address1 alone. For example, "Rue
            // de la Paix" plus Address2 "12" is retried as "Rue de la Paix 12".
            var hn = AddressUtils.TrenneStrasseHausnummer(o.BillingAddress.Address1);
            if (hn.Hnr.IsNullOrEmpty() && o.BillingAddress.Address2.HasContent())
                hn = AddressUtils.TrenneStrasseHausnummer(o.BillingAddress.Address1 + " " + o.BillingAddress.Address2);
            if (hn.Hnr.IsNullOrEmpty() && o.BillingAddress.Address3.HasContent())
                hn = AddressUtils.TrenneStrasseHausnummer(o.BillingAddress.Address1 + " " + o.BillingAddress.Address3);

            // Names and tax number come from the order itself, while contact and address data come
            // from the billing address.
            bestellung.Kunde = new Kunde
            {
                Vorname = o.Firstname,
                Nachname = o.Lastname,
                UStId = o.Fiscalnb,
                Email = o.BillingAddress.Email,
                Firma = o.BillingAddress.Company,
                Telefon = o.BillingAddress.Phone,
                Adresse = new Adresse
                {
                    Straße = hn.Str,
                    Hausnummer = hn.Hnr,
                    PLZ = o.BillingAddress.Zipcode,
                    Ort = o.BillingAddress.City,
                    Land = Land.GetLandFromIso(o.BillingAddress.CountryIso),
                }
            };

            // The same three-step split is repeated for the shipping address, reusing hn.
            hn = AddressUtils.TrenneStrasseHausnummer(o.ShippingAddress.Address1);
            if (hn.Hnr.IsNullOrEmpty() && o.ShippingAddress.Address2.HasContent())
                hn = AddressUtils.TrenneStrasseHausnummer(o.ShippingAddress.Address1 + " " + o.ShippingAddress.Address2);
            if (hn.Hnr.IsNullOrEmpty() && o.ShippingAddress.Address3.HasContent())
                hn = AddressUtils.TrenneStrasseHausnummer(o.ShippingAddress.Address1 + " " + o.ShippingAddress.Address3);
            // Unlike the customer, the delivery recipient's names come from the shipping address.
            bestellung.Lieferanschrift = new Anschrift
            {
                Vorname = o.ShippingAddress.Firstname,
                Nachname = o.ShippingAddress.Lastname,
                Firma = o.ShippingAddress.Company,
                Telefon = o.ShippingAddress.Phone,
                Email = o.ShippingAddress.Email,
                Adresse = new Adresse
                {
                    Straße = hn.Str,
                    Hausnummer = hn.Hnr,
                    PLZ = o.ShippingAddress.Zipcode,
                    Ort = o.ShippingAddress.City,
                    Land = Land.GetLandFromIso(o.ShippingAddress.CountryIso)
                }
            };

            // Relay values override the shipping-address fields one by one, and only when they
            // have content. If anything throws, the warning is logged and any fields already
            // overridden stay as they are.
            try
            {
                if (o.Relay != null)
                {
                    if (o.Relay.Name.HasContent())
                        bestellung.Lieferanschrift.Zhd = o.Relay.Name;
                    // The relay identifier is carried in the address note.
                    if (o.Relay.Id.HasContent())
                        bestellung.Lieferanschrift.Adresse.Anmerkung = o.Relay.Id;
                    if (o.Relay.Address.HasContent())
                    {
                        // The shipping street and number are replaced only if the relay address
                        // yields a street; otherwise the shipping-address values remain.
                        hn = AddressUtils.TrenneStrasseHausnummer(o.Relay.Address);
                        if (hn.Str.HasContent())
                        {
                            bestellung.Lieferanschrift.Adresse.Straße = hn.Str;
                            bestellung.Lieferanschrift.Adresse.Hausnummer = hn.Hnr;
                        }
                    }

                    if (o.Relay.Zipcode.HasContent())
                        bestellung.Lieferanschrift.Adresse.PLZ = o.Relay.Zipcode;
                    if (o.Relay.City.HasContent())
                        bestellung.Lieferanschrift.Adresse.Ort = o.Relay.City;
                    if (o.Relay.CountryIso.HasContent())
                        bestellung.Lieferanschrift.Adresse.Land = Land.GetLandFromIso(o.Relay.CountryIso);
                }
            }
            catch (System.Exception exception)
            {
                Log.Warning(exception, shop);
            }

            // The whole voucher total becomes a single Gutschein, and only when it is above zero;
            // zero or negative totals add nothing.
            decimal rabatt = decimal.Parse(o.TotalVoucher, CultureInfo.InvariantCulture);
            if (rabatt > 0)
                bestellung.Gutscheine.Add(new Gutschein()
                {
                    Rabatt = rabatt,
                });

            bestellung.Zahlungsart = Zahlungsart.ManoMano;
            // Ends up holding the carrier of the first product that has one; later carriers are
            // ignored.
            var dienstleister = string.Empty;
            foreach (var produkt in o.Products)
            {
                // SKU serves as both article number and shop id; quantity is parsed with
                // long.Parse in the current culture, and the VAT rate is parsed invariantly before
                // being passed to Steuer.GetSteuer.
                var artikel = new Artikel()
                {
                    ArtikelNummer = produkt.Sku,
                    ShopId = produkt.Sku,
                    Name = produkt.Title,
                    Menge = long.Parse(produkt.Quantity),
                    Preis = decimal.Parse(produkt.Price, CultureInfo.InvariantCulture),
                    MwSt = Steuer.GetSteuer(decimal.Parse(produkt.VatRate, CultureInfo.InvariantCulture)),
                };
                // Line total is quantity times unit price, for example 3 × 4.50 = 13.50; the long
                // is promoted to decimal.
                artikel.GesamtPreis = artikel.Menge * artikel.Preis;
                if (produkt.Carrier.HasContent() && dienstleister.IsNullOrEmpty())
                    dienstleister = produkt.Carrier;
                bestellung.Artikel.Add(artikel);
            }

            // Stays an empty string when no product named a carrier.
            bestellung.VersandDienstleister = dienstleister;
            return bestellung;
        }
    }

    /// <summary>
    /// Shared shape for both billing_address and shipping_address; ToBestellung reads these fields
    /// without null checks on the address itself.
    /// </summary>
    public class address
    {
        [XmlElement(ElementName = "lastname")]
        public string Lastname { get; set; }

        [XmlElement(ElementName = "firstname")]
        public string Firstname { get; set; }

        [XmlElement(ElementName = "company")]
        public string Company { get; set; }

        [XmlElement(ElementName = "is_professional")]
        public string IsProfessional { get; set; }

        [XmlElement(ElementName = "address_1")]
        public string Address1 { get; set; }

        [XmlElement(ElementName = "address_2")]
        public string Address2 { get; set; }

        [XmlElement(ElementName = "address_3")]
        public string Address3 { get; set; }

        [XmlElement(ElementName = "zipcode")]
        public string Zipcode { get; set; }

        [XmlElement(ElementName = "city")]
        public string City { get; set; }

        [XmlElement(ElementName = "region_1")]
        public string Region1 { get; set; }

        [XmlElement(ElementName = "region_2")]
        public string Region2 { get; set; }

        [XmlElement(ElementName = "region_3")]
        public string Region3 { get; set; }

        [XmlElement(ElementName = "country")]
        public string Country { get; set; }

        [XmlElement(ElementName = "country_iso")]
        public string CountryIso { get; set; }

        [XmlElement(ElementName = "phone")]
        public string Phone { get; set; }

        [XmlElement(ElementName = "email")]
        public string Email { get; set; }
    }

    /// <summary>
    /// All values are strings, and ToBestellung parses Quantity, Price and VatRate, so a missing or
    /// malformed one throws there.
    /// </summary>
    [XmlRoot(ElementName = "product")]
    public class product
    {
        [XmlElement(ElementName = "sku")]
        public string Sku { get; set; }

        [XmlElement(ElementName = "quantity")]
        public string Quantity { get; set; }

        [XmlElement(ElementName = "price")]
        public string Price { get; set; }

        [XmlElement(ElementName = "vat_rate")]
        public string VatRate { get; set; }

        [XmlElement(ElementName = "shipping_vat_rate")]
        public string ShippingVatRate { get; set; }

        [XmlElement(ElementName = "carrier")]
        public string Carrier { get; set; }

        [XmlElement(ElementName = "title")]
        public string Title { get; set; }
    }

    /// <summary>
    /// Pickup point details; each field is applied in ToBestellung only when it has content.
    /// </summary>
    [XmlRoot(ElementName = "relay")]
    public class relay
    {
        [XmlElement(ElementName = "id")]
        public string Id { get; set; }

        [XmlElement(ElementName = "name")]
        public string Name { get; set; }

        [XmlElement(ElementName = "address")]
        public string Address { get; set; }

        [XmlElement(ElementName = "zipcode")]
        public string Zipcode { get; set; }

        [XmlElement(ElementName = "city")]
        public string City { get; set; }

        [XmlElement(ElementName = "country")]
        public string Country { get; set; }

        [XmlElement(ElementName = "country_iso")]
        public string CountryIso { get; set; }
    }

    /// <summary>
    /// Collects product lines for a shipment and writes them as indexed form parameters.
    /// </summary>
    public class ShippingRequest
    {
        /// <summary>
        /// Insertion order decides the index each item gets in AddParams.
        /// </summary>
        private readonly IList<ShippingRequestItem> _items = new List<ShippingRequestItem>();

        /// <summary>
        /// Quantity is passed as text; optional fields left null are omitted from the parameters
        /// rather than sent empty.
        /// </summary>
        public void AddItem(string sku, string quantity, string shippingDate = null, string estimatedDeliveryDate = null, string invoice = null)
        {
            _items.Add(new ShippingRequestItem()
            {
                Sku = sku,
                Quantity = quantity,
                ShippingDate = shippingDate,
                EstimatedDeliveryDate = estimatedDeliveryDate,
                Invoice = invoice,
            });
        }

        /// <summary>
        /// Writes 1-based keys, so the first item yields "products[1][sku]" and
        /// "products[1][quantity]". SKU and quantity are always written, with null sent as an empty
        /// string, while the optional fields appear only when set. Existing keys with the same name
        /// are overwritten.
        /// </summary>
        public void AddParams(IDictionary<string, object> request)
        {
            for (var i = 0; i < _items.Count; i++)
            {
                request[$"products[{(i + 1)}][sku]"] = _items[i].Sku ?? "";
                request[$"products[{(i + 1)}][quantity]"] = _items[i].Quantity ?? "";
                if (_items[i].ShippingDate != null)
                    request[$"products[{(i + 1)}][shipping_date]"] = _items[i].ShippingDate ?? "";
                if (_items[i].EstimatedDeliveryDate != null)
                    request[$"products[{(i + 1)}][estimated_delivery_date]"] = _items[i].EstimatedDeliveryDate ?? "";
                if (_items[i].Invoice != null)
                    request[$"products[{(i + 1)}][invoice]"] = _items[i].Invoice ?? "";
            }
        }

        /// <summary>
        /// Private holder for one line, visible only through AddItem and AddParams.
        /// </summary>
        private class ShippingRequestItem
        {
            public string Sku { get; set; }

            public string Quantity { get; set; }

            public string ShippingDate { get; set; }

            public string EstimatedDeliveryDate { get; set; }

            public string Invoice { get; set; }
        }
    }
}
