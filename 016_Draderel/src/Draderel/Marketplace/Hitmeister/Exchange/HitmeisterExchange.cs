using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Utils;

namespace Draderel.Marketplace.Hitmeister.Exchange
{
    /// <summary>
    /// A unit (offer) of the seller on real (API v1, snake_case): the body of POST units, a line of the inventory feed
    /// and an entry of GET units/seller. Prices are in euro. The condition is the Zustand code ("100" new … "500"
    /// acceptable). Members left null are not sent.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class HitmeisterCreateArtikel
    {
        [JsonProperty("id_unit")] public string UnitId { get; set; }
        [JsonProperty("ean")] public string Ean { get; set; }
        [JsonProperty("condition")] public string Condition { get; set; }
        /// <summary>
        /// ListingPrice and Amount are not nullable, so they are always serialized, as 0 when
        /// unset.
        /// </summary>
        [JsonProperty("listing_price")] public double ListingPrice { get; set; }
        [JsonProperty("minimum_price")] public double? MinimumPrice { get; set; }
        [JsonProperty("amount")] public long Amount { get; set; }
        [JsonProperty("note")] public string Comment { get; set; }
        [JsonProperty("id_offer")] public string OfferId { get; set; }
        [JsonProperty("delivery_time_min")] public long? DeliveryTimeMin { get; set; }
        [JsonProperty("delivery_time_max")] public long? DeliveryTimeMax { get; set; }
        [JsonProperty("shipping_group")] public string ShippingGroup { get; set; }

        public HitmeisterCreateArtikel()
        {
        }

        /// <summary>
        /// The unit carries no pictures, texts or branding, so isBrandfree and licenceKey change nothing in it.
        /// Without retry (the shipping group was refused) and for the "CUSTOMSTRING" mark the shipping group is left
        /// out, so real takes the seller's default group.
        /// </summary>
        public HitmeisterCreateArtikel(Artikel artikel, bool retry, MarketplaceSettings marketplaceSettings, UShop shop,
            ShopSettings shopSettings, bool isBrandfree, string licenceKey = null)
        {
            Ean = artikel.Ean;
            // This is the numeric value of the Zustand enum, written with the invariant culture so
            // the text does not depend on the thread culture.
            Condition = ((int) ToZustand(artikel.Condition)).ToString(CultureInfo.InvariantCulture);
            ListingPrice = (double) artikel.FinalPreis;
            // Without a stock policy the amount is 0. Otherwise stock is floored and clamped at
            // zero: 2.7 gives 2 and -3 gives 0.
            Amount = artikel.StockPolicy ? (long) Math.Max(0, Math.Floor(artikel.Lagerbestand)) : 0;
            Comment = artikel.FindAttribute("Zustand Beschreibung");
            OfferId = artikel.ArtikelNummer;

            // Both delivery times are at least 1 and max is always greater than min. Lieferzeit 0
            // with addition 0 gives 1–2, and Lieferzeit 3 with addition 2 gives 3–5.
            var lieferzeit = Math.Max(artikel.Lieferzeit, 1);
            DeliveryTimeMin = lieferzeit;
            DeliveryTimeMax = lieferzeit + Math.Max(artikel.GetLieferzeitBisAddition(shopSettings), 1);

            // The lookups nest, so each inner value is the fallback of the outer one:
            // versandgruppe, then versandkostengruppe, then the shop mapping, then the marketplace
            // mapping, then empty.
            var shippingGroup = artikel.FunktionsAttribute.Get("versandgruppe", artikel.FunktionsAttribute.Get("versandkostengruppe",
                shopSettings.VersandKlassenMapping.GetWithFallback(artikel.VersandKlasse,
                    marketplaceSettings.VersandKlassenMapping.GetWithFallback(artikel.VersandKlasse, string.Empty))));
            // string.Equals here is ordinal and case-sensitive, so only the exact "CUSTOMSTRING"
            // is held back.
            if (retry && shippingGroup.HasContent() && !shippingGroup.Equals("CUSTOMSTRING"))
            {
                ShippingGroup = shippingGroup;
            }
        }

        /// <summary>
        /// Any condition not listed here maps to Neu.
        /// </summary>
        private static Zustand ToZustand(Condition condition)
        {
            switch (condition)
            {
                case Common.Enums.Condition.wieNeu: return Zustand.GebrauchtWieNeu;
                case Common.Enums.Condition.sehrGut: return Zustand.GebrauchtSehrGut;
                case Common.Enums.Condition.gut: return Zustand.GebrauchtGut;
                case Common.Enums.Condition.akzeptabel: return Zustand.GebrauchtAkzeptabel;
                default: return Zustand.Neu;
            }
        }
    }

    /// <summary>
    /// The body of PATCH units/{id}: the unit without its EAN, which a unit keeps for good.
    /// </summary>
    public class HitmeisterUpdateArtikel : HitmeisterCreateArtikel
    {
        public HitmeisterUpdateArtikel()
        {
        }

        public HitmeisterUpdateArtikel(Artikel artikel, bool retry, MarketplaceSettings marketplaceSettings, UShop shop,
            ShopSettings shopSettings, bool isBrandfree, string licenceKey = null)
            : base(artikel, retry, marketplaceSettings, shop, shopSettings, isBrandfree, licenceKey)
        {
            // The base constructor always sets the EAN, so it is cleared here after that runs.
            Ean = null;
        }
    }

    /// <summary>A unit of GET units/seller with its item embedded.</summary>
    public class HitmeisterGetArtikel : HitmeisterCreateArtikel
    {
        [JsonProperty("item")] public HitmeisterItem Item { get; set; }
    }

    public class HitmeisterItem
    {
        [JsonProperty("title")] public string Title { get; set; }
        [JsonProperty("manufacturer")] public string Manufacturer { get; set; }
        [JsonProperty("id_category")] public long CategoryId { get; set; }
        [JsonProperty("eans")] public List<string> Eans { get; set; }
    }

    /// <summary>A category with its attributes embedded (GET categories/{id}).</summary>
    public class HitmeisterKategorie
    {
        [JsonProperty("mandatory_attributes")] public List<HitmeisterAttribut> MandatoryAttributes { get; set; }
        [JsonProperty("optional_attributes")] public List<HitmeisterAttribut> OptionalAttributes { get; set; }
    }

    public class HitmeisterAttribut
    {
        [JsonProperty("name")] public string Name { get; set; }
    }

    /// <summary>A shipping group of the seller (GET shipping-groups/seller).</summary>
    public class HitmeisterVersandklassen
    {
        [JsonProperty("name")] public string Name { get; set; }
    }

    /// <summary>An entry of the order list (GET orders/seller).</summary>
    public class HitmeisterBestellungQuery
    {
        [JsonProperty("id_order")] public string OrderId { get; set; }
    }

    /// <summary>One bought unit of an order; each unit is one piece.</summary>
    public class SellerUnit
    {
        [JsonProperty("id_order_unit")] public string OrderUnitId { get; set; }
        [JsonProperty("id_offer")] public string OfferId { get; set; }
        [JsonProperty("status")] public string Status { get; set; }
        [JsonProperty("price")] public decimal Price { get; set; }
        [JsonProperty("shipping_rate")] public decimal ShippingRate { get; set; }
        [JsonProperty("item")] public HitmeisterItem Item { get; set; }

        public override string ToString() => $"{OrderUnitId} ({OfferId}, {Status})";
    }

    public class HitmeisterBuyer
    {
        [JsonProperty("email")] public string Email { get; set; }
    }

    public class HitmeisterAddress
    {
        [JsonProperty("first_name")] public string FirstName { get; set; }
        [JsonProperty("last_name")] public string LastName { get; set; }
        [JsonProperty("company_name")] public string CompanyName { get; set; }
        [JsonProperty("street")] public string Street { get; set; }
        [JsonProperty("house_number")] public string HouseNumber { get; set; }
        [JsonProperty("additional_field")] public string AdditionalField { get; set; }
        [JsonProperty("postcode")] public string Postcode { get; set; }
        [JsonProperty("city")] public string City { get; set; }
        [JsonProperty("country")] public string Country { get; set; }
        [JsonProperty("phone")] public string Phone { get; set; }

        public T To<T>(string email) where T : Anschrift, new()
        {
            return new T
            {
                Vorname = FirstName,
                Nachname = LastName,
                Firma = CompanyName,
                Email = email,
                Telefon = Phone,
                Adresse = new Adresse
                {
                    Straße = Street,
                    Hausnummer = HouseNumber,
                    Anmerkung = AdditionalField,
                    PLZ = Postcode,
                    Ort = City,
                    Land = Land.GetLandFromIso(Country)
                }
            };
        }
    }

    /// <summary>An order with buyer, addresses and seller units embedded (GET orders/{id}).</summary>
    public class HitmeisterBestellung
    {
        [JsonProperty("id_order")] public string OrderId { get; set; }
        [JsonProperty("ts_created")] public string Created { get; set; }
        [JsonProperty("buyer")] public HitmeisterBuyer Buyer { get; set; }
        [JsonProperty("billing_address")] public HitmeisterAddress BillingAddress { get; set; }
        [JsonProperty("shipping_address")] public HitmeisterAddress ShippingAddress { get; set; }
        [JsonProperty("seller_units")] public List<SellerUnit> SellerUnits { get; set; } = new List<SellerUnit>();

        /// <summary>
        /// Units of one offer become one position (quantity = their count). The order is sent when every unit is
        /// sent or received, cancelled when every unit is cancelled. With HideMails the buyer's address stays only
        /// in MailReOriginal/MailLiOriginal.
        /// </summary>
        public Bestellung ToBestellung(DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings, HitmeisterShopSettings hitmeisterShopSettings)
        {
            // A missing unit list counts as empty. Totals are then 0 and the status is Neu, since
            // both status checks require at least one unit.
            var units = SellerUnits ?? new List<SellerUnit>();
            var email = Buyer?.Email;
            var addressEmail = hitmeisterShopSettings?.HideMails == true ? null : email;

            var bestellung = new Bestellung
            {
                Shop = shop.Convert(),
                ShopId = OrderId,
                Bestelldatum = Created.HasContent() ? DateTime.Parse(Created, CultureInfo.InvariantCulture) : (DateTime?) null,
                Waehrung = Waehrung.EURO,
                Zahlungsart = Zahlungsart.Hitmeister,
                Paid = shopSettings.ZahlungUebernehmen,
                Versandkosten = units.Sum(unit => unit.ShippingRate),
                MailReOriginal = email,
                MailLiOriginal = email,
            };
            // Unit prices plus shipping. Two units at 9.99 with shipping rates 4.90 and 0 give
            // 19.98 + 4.90 = 24.88.
            bestellung.Gesamtkosten = units.Sum(unit => unit.Price) + bestellung.Versandkosten;

            // Statuses are compared case-sensitively. A mix such as cancelled plus sent matches
            // neither rule and stays Neu.
            if (units.Count > 0 && units.All(unit => unit.Status == "cancelled"))
                bestellung.BestellStatus = Status.Storniert;
            else if (units.Count > 0 && units.All(unit => unit.Status == "sent" || unit.Status == "received"))
                bestellung.BestellStatus = Status.Versandt;
            else
                bestellung.BestellStatus = Status.Neu;

            // The customer and invoice address come only from the billing address. The delivery
            // address falls back to billing only when no shipping address exists.
            if (BillingAddress != null)
            {
                bestellung.Kunde = BillingAddress.To<Kunde>(addressEmail);
                bestellung.Rechnungsanschrift = BillingAddress.To<Anschrift>(addressEmail);
            }
            bestellung.Lieferanschrift = (ShippingAddress ?? BillingAddress)?.To<Anschrift>(addressEmail);

            // GroupBy keeps units without an offer id together under a null key. Preis is the
            // first unit's price while GesamtPreis sums them all, so units at 10 and 12 give Preis
            // 10 and GesamtPreis 22.
            foreach (var group in units.GroupBy(unit => unit.OfferId))
            {
                var first = group.First();
                var artikel = new Artikel
                {
                    ArtikelNummer = group.Key,
                    ShopId = group.Key,
                    Name = first.Item?.Title,
                    Ean = first.Item?.Eans?.FirstOrDefault(),
                    Menge = group.Count(),
                    Preis = first.Price,
                    GesamtPreis = group.Sum(unit => unit.Price),
                };
                bestellung.Artikel.Add(artikel);
            }

            return bestellung;
        }
    }
}
