using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;

namespace Draderel.Marketplace.MetroMarkets.Model
{
    /// <summary>
    /// Offer-spezifischer Datentyp für GET-Methodenaufrufe
    /// </summary>
    public class MetroMarketsGetOfferGetList
    {
        /// <summary>
        /// Liste aller Offers
        /// </summary>
        [JsonProperty(PropertyName = "items")]
        public List<MetroMarketsOfferGet> Items { get; set; }

        /// <summary>
        /// Anzahl der Produkte
        /// </summary>
        [JsonProperty(PropertyName = "totalCount")]
        public int TotalCount { get; set; }
    }

    /// <summary>
    /// Datentyp zum Empfangen/Parsen von Offer-Daten von METRO Markets-API
    /// </summary>
    public class MetroMarketsOfferGet : MetroMarketsOfferBase
    {
        /// <summary>
        /// Eindeutige Nummer der Marketplace-Angebot-Zeile
        /// </summary>
        [JsonProperty(PropertyName = "offerNumber")]
        public long OfferNumber { get; set; }

        /// <summary>
        /// Eindeutige Artikel-Nummer bei METRO Markets
        /// </summary>
        [JsonProperty(PropertyName = "mid")]
        public string Mid { get; set; }

        /// <summary>
        /// Angebotsstatus
        /// </summary>
        [JsonProperty(PropertyName = "offerStatus")]
        public MetroMarketsOfferStatus OfferStatus { get; set; }

        /// <summary>
        /// Produktstatus
        /// </summary>
        [JsonProperty(PropertyName = "productStatus")]
        public MetroMarketsProductStatus ProductStatus { get; set; }

        /// <summary>
        /// Gibt die aktuelle Instanz als String zurück.
        /// </summary>
        /// <returns><see cref="string"/>.</returns>
        public override string ToString()
        {
            // Appends marketplace id and both statuses to the base summary; each status prints its
            // readable text, or an empty string when that is null.
            return base.ToString() + string.Format(" , mid: {0}, offer status: {1} , product status: {2}", Mid, OfferStatus, ProductStatus);
        }

        /// <summary>
        /// Konvertiert EintragMetroMarkets nach Artikel
        /// </summary>
        /// <returns>Artikel-Objekt / <see cref="Artikel"/>.</returns>
        public Artikel ToArtikel(UShop shop)
        {
            // Any exception while mapping is logged as a warning for the shop and yields null, so
            // callers must handle a null article.
            try
            {
                Artikel newArtikel = new Artikel();

                // ShopId
                newArtikel.ShopId = Mid;

                // EAN
                newArtikel.Ean = Gtin;

                // ArtikelNummer
                newArtikel.ArtikelNummer = Sku;

                // Lagerbestand
                newArtikel.ManualLagerbestand = Quantity;

                // MPN
                newArtikel.Mpn = Mpn;

                // Hersteller
                if (Manufacturer.HasContent(false))
                {
                    // A manufacturer entry is created only when the name has content, so an empty
                    // value leaves Hersteller unset.
                    newArtikel.Hersteller = new Hersteller(Manufacturer);
                }

                // Preis
                if (Price != null)
                {
                    // Only the amount is copied; the currency of the received price is not checked
                    // or stored.
                    newArtikel.Preis = Price.Amount;
                }

                // Lieferzeit
                newArtikel.Lieferzeit = ProcessingTime;

                // businessModel
                if (BusinessModel != null)
                {
                    // Only B2B maps to business customers; B2C, All and any other value become
                    // Alle, so an offer sent as B2C comes back as Alle.
                    switch(BusinessModel)
                    {
                        case MetroMarketsOfferBusinessModel.All:
                            newArtikel.KundenKategorie = KundenKategorie.All;
                            break;

                        case MetroMarketsOfferBusinessModel.B2B:
                            newArtikel.KundenKategorie = KundenKategorie.B2B;
                            break;

                        case MetroMarketsOfferBusinessModel.B2C:
                            newArtikel.KundenKategorie = KundenKategorie.All;
                            break;

                        default:
                            newArtikel.KundenKategorie = KundenKategorie.All;
                            break;
                    }
                }
                else
                {
                    // A missing business model means the offer is open to everyone, the same
                    // meaning the sending side gives to null.
                    newArtikel.KundenKategorie = KundenKategorie.All;
                }

                return newArtikel;
            }
            catch (Exception e)
            {
                Log.Warning("MetroMarketsOfferGet.ToArtikel():\r\n" + e.Message, shop);
            }

            return null;
        }
    }

    /// <summary>
    /// Datentyp zum Senden von Offer-Daten an METRO Markets-API
    /// </summary>
    public class MetroMarketsOfferPost : MetroMarketsOfferBase
    {
        /// <summary>
        /// MwSt-Prozentsatz des Angebots.
        /// </summary>
        [JsonProperty(PropertyName = "vat")]
        public int Vat { get; set; }

        /// <summary>
        /// Erzeugt neue Instanz von MetroMarketsOfferPost auf Basis eines Artikels.
        /// </summary>
        /// <param name="shop">Der Shop.</param>
        /// <param name="artikel">Der Artikel.</param>
        /// <param name="unicorn">Die Datenbankverbindung.</param>
        /// <param name="shopSettings">Die Shop Einstellungen.</param>
        /// <param name="marketplaceSettings">Die Marktplatz Einstellungen.</param>
        /// <exception cref="ArgumentException"></exception>
        public MetroMarketsOfferPost(UShop shop, Artikel artikel, DatabaseConnector unicorn, ShopSettings shopSettings, MarketplaceSettings marketplaceSettings)
        {
            // An ArgumentException thrown for a missing identifier or an unsupported customer
            // category is logged and passed on to the caller; every other failure below ends in the
            // outer catch and is only logged, so the constructor returns a partly filled object.
            try
            {
                // Gefüllt wird mit EAN oder MID (oder MPN+Hersteller)
                bool valid = false;

                // EAN?
                Gtin = artikel.Ean;
                // Identifier priority is EAN first, then a MID attribute, then MPN plus
                // manufacturer; only the first one found is set.
                if (!Gtin.HasContent(false))
                {
                    // MID aus Artikel.Attributes['MID']?
                    string tmpMid = artikel.FindAttribute("MID");
                    // A MID is accepted only as 13 characters: three letters followed by ten
                    // digits. Anything else is ignored and the MPN path is tried.
                    if (tmpMid.HasContent(false) && tmpMid.Length == 13 && Char.IsLetter(tmpMid[0]) && Char.IsLetter(tmpMid[1]) && Char.IsLetter(tmpMid[2]) && Char.IsDigit(tmpMid[3])
                        && Char.IsDigit(tmpMid[4]) && Char.IsDigit(tmpMid[5]) && Char.IsDigit(tmpMid[6]) && Char.IsDigit(tmpMid[7]) && Char.IsDigit(tmpMid[8])
                        && Char.IsDigit(tmpMid[9]) && Char.IsDigit(tmpMid[10]) && Char.IsDigit(tmpMid[11]) && Char.IsDigit(tmpMid[12]))
                    {
                        Mid = tmpMid;
                        valid = true;
                    }

                    // Mid is still empty here whenever the attribute failed the format check, so
                    // MPN plus manufacturer is the last fallback.
                    if (!Mid.HasContent(false))
                    {
                        // MPN + Hersteller?
                        if (artikel.Mpn.HasContent(false) && artikel.Hersteller != null && artikel.Hersteller.Name.HasContent(false))
                        {
                            Mpn = artikel.Mpn;
                            Manufacturer = artikel.Hersteller.Name;
                            valid = true;
                        }
                    }
                }
                else
                {
                    valid = true;
                }

                if (!valid)
                {
                    // Both name placeholders use the class name, because this is the constructor.
                    string errorMessage = string.Format("{0}.{1}()\r\nArtikel: {2}:\r\nHas no valid identifier (no valid ean, no valid mid, no mpn+manufacturer)",
                        nameof(MetroMarketsOfferPost), nameof(MetroMarketsOfferPost), artikel);
                    Log.Warning(errorMessage, shop);
                    throw new ArgumentException(errorMessage);
                }

                // SKU
                Sku = artikel.ArtikelNummer;

                // Quantity
                Quantity = (int)artikel.Lagerbestand;

                // ProcessingTime
                int processingTime = artikel.Lieferzeit;
                if (processingTime < 0)
                {
                    // Negative Daten sind nicht zulässig
                    processingTime = 0;
                }
                // Processing time is clamped to the range 0 to 100 days; for example -3 becomes 0
                // and 150 becomes 100.
                if(processingTime > 100)
                {
                    // ProcessingTime darf 100 Tage nicht überschreiten
                    processingTime = 100;
                }
                ProcessingTime = processingTime;

                // MaxProcessingTime
                long lbaAdd = 2;
                // Defaults to 2 days, but a failure in the lookup is raised as an
                // ArgumentException and not replaced by the default.
                try
                {
                    lbaAdd = artikel.GetLieferzeitBisAddition(shopSettings);
                }
                catch(Exception e)
                {
                    string errorMessage2 = string.Format("{0}.{1}()\r\nArtikel: {2}:\r\nLieferzeitBisAddition\r\n{3}",
                        nameof(MetroMarketsOfferPost), nameof(MetroMarketsOfferPost), artikel, e.Message);
                    Log.Warning(errorMessage2, shop);
                    throw new ArgumentException(errorMessage2);
                }

                // Max processing time is the processing time plus the extra days from the shop
                // settings; for example 5 + 2 = 7.
                int pbt = processingTime + (int)lbaAdd;
                // The maximum must lie above the minimum, so an addition of 0 turns 5 + 0 into 6.
                if(pbt == processingTime)
                {
                    // Niemals gleichsetzen
                    pbt = processingTime + 1;
                }
                // After the adjustments the maximum is clamped to 1 to 100; processing time 100
                // with addition 2 gives 102, which is cut to 100.
                if(pbt < 1)
                {
                    // Ungültige Daten
                    pbt = 1;
                }
                if (pbt > 100)
                {
                    // MaxProcessingTime darf 100 Tage nicht überschreiten
                    pbt = 100;
                }
                MaxProcessingTime = pbt;

                // businessModel
                switch(artikel.KundenKategorie)
                {
                    case KundenKategorie.B2C:
                        BusinessModel = MetroMarketsOfferBusinessModel.B2C;
                        break;

                    case KundenKategorie.B2B:
                        BusinessModel = MetroMarketsOfferBusinessModel.B2B;
                        break;

                    case KundenKategorie.All:
                        // Null means the offer goes to both private and business customers.
                        BusinessModel = null;
                        break;

                    default:
                        // Undefinierte Kundenkategorie
                        string errorMessage = string.Format("{0}.{1}()\r\nArtikel: {2}:\r\nKundenKategorie {3} wird nicht vom Marktplatz unterstützt.",
                            nameof(MetroMarketsOfferPost), nameof(MetroMarketsOfferPost), artikel, artikel.KundenKategorie);
                        Log.Warning(errorMessage, shop);
                        throw new ArgumentException(errorMessage);
                }

                // freightForwarding
                FreightForwarding = false;
                decimal versandkosten = 0;
                // A failure in the shipping cost lookup is only logged; the offer is then sent
                // without freight forwarding and with zero shipping added.
                try
                {
                    Dictionary<string, double> versFee = artikel.GetVersandkosten(unicorn, shop, shopSettings, marketplaceSettings);
                    if(versFee.ContainsKey("spedition"))
                    {
                        // Freight forwarding counts as set only when the value is above 0.01, so
                        // small rounding leftovers do not switch it on.
                        FreightForwarding = versFee["spedition"] > 0.01;
                    }
                    if(versFee.ContainsKey("shippingcosts"))
                    {
                        // Versandkosten dazurechnen
                        versandkosten = (decimal)versFee["shippingcosts"];
                    }
                }
                catch(Exception e)
                {
                    Log.Warning(string.Format("{0}.{1}()\r\nArtikel: {2}\r\n@versandKostenDictionary:\r\n{3}", nameof(MetroMarketsOfferPost), nameof(MetroMarketsOfferPost), artikel, e.Message), shop);
                }

                // Price
                Price = new Money(shop, artikel.FinalPreis + versandkosten, Waehrung.EURO);

                // Vat
                Vat = (int)artikel.MwSt.Satz;

                // volumePrices
                VolumePrices = new List<MetroMarketsOfferVolumePrice>();
                // Shipping is added to every volume price as well as to the base price, so an
                // offer total is always product price plus shipping.
                foreach(KeyValuePair<int, decimal> staffel in artikel.StaffelPreise)
                {
                    try
                    {
                        int staffelAbStueck = staffel.Key;
                        decimal staffelPreis = staffel.Value;

                        // Grundpreis nicht nochmal darstellen
                        if(staffelAbStueck <= 1)
                        {
                            // Quantity 1 or less repeats the base price and is skipped.
                            continue;
                        }

                        // Mindestpreis darf 1 Cent nicht unterschreiten
                        if(staffelPreis < new decimal(0.01))
                        {
                            // Tiers below 0.01 before shipping is added are dropped.
                            continue;
                        }

                        MetroMarketsOfferVolumePrice volPrice = new MetroMarketsOfferVolumePrice();
                        volPrice.Quantity = staffelAbStueck;
                        volPrice.Price = new Money(shop, staffelPreis + versandkosten, Waehrung.EURO);

                        // Volumenpreis darstellen
                        VolumePrices.Add(volPrice);
                    }
                    catch(Exception e)
                    {
                        // A failing tier is logged and skipped, so the other tiers are still sent.
                        Log.Warning(string.Format("{0}.{1}()\r\nArtikel: {2}\r\nforeach staffelPreise on staffel {3}:\r\n{4}", nameof(MetroMarketsOfferPost), nameof(MetroMarketsOfferPost), artikel, staffel.Key, e.Message), shop);
                    }
                }
            }
            catch(ArgumentException)
            {
                // Already logged; the caller must not receive an offer without identifier or price.
                throw;
            }
            catch(Exception e)
            {
                // Because of this catch, a caller cannot tell a complete offer from a partly built
                // one through an exception for any other failure.
                Log.Warning(string.Format("{0}.{1}()\r\nArtikel: {2}:\r\n{3}", nameof(MetroMarketsOfferPost), nameof(MetroMarketsOfferPost), artikel, e?.Message), shop);
            }
        }
    }

    /// <summary>
    /// Datentyp zum Empfangen/Parsen/Senden von Offer-Daten von METRO Markets-API
    /// </summary>
    public class MetroMarketsOfferBase
    {
        /// <summary>
        /// Eindeutige EAN des Artikels. Jeweils 13 Stellen.
        /// </summary>
        [JsonProperty(PropertyName = "gtin")]
        public string Gtin { get; set; }

        /// <summary>
        /// Eindeutige Identifikationsnummer des Shops des Artikels. ArtikelNummer.
        /// </summary>
        [JsonProperty(PropertyName = "sku")]
        public string Sku { get; set; }

        /// <summary>
        /// Eindeutige Artikel-ID bei METRO. Länge: 13. 
        /// </summary>
        [JsonProperty(PropertyName = "mid")]
        public string Mid { get; set; }

        /// <summary>
        /// Manufacturer Part Number. Nur zusammen mit einem Hersteller.
        /// </summary>
        [JsonProperty(PropertyName = "mpn")]
        public string Mpn { get; set; }

        /// <summary>
        /// Hersteller des Artikels. Nur zusammen mit einer mpn.
        /// </summary>
        [JsonProperty(PropertyName = "manufacturer")]
        public string Manufacturer { get; set; }

        /// <summary>
        /// Bestandsmenge beim Angebot.
        /// </summary>
        [JsonProperty(PropertyName = "quantity")]
        public int Quantity { get; set; }

        /// <summary>
        /// Preis
        /// </summary>
        [JsonProperty(PropertyName = "price")]
        public Money Price { get; set; }

        /// <summary>
        /// Bearbeitungszeit / Lieferzeit. Max. 100 Tage.
        /// </summary>
        [JsonProperty(PropertyName = "processingTime")]
        public int ProcessingTime { get; set; }

        /// <summary>
        /// Maximale Bearbeitungszeit. 1-100 Tage.
        /// </summary>
        [JsonProperty(PropertyName = "maxProcessingTime")]
        public int MaxProcessingTime { get; set; }

        /// <summary>
        /// B2C oder B2B.
        /// Nullable: sowohl privat als auch gewerblich anbieten.
        /// </summary>
        [JsonProperty(PropertyName = "businessModel")]
        public MetroMarketsOfferBusinessModel? BusinessModel { get; set; }

        /// <summary>
        /// Speditionsversand.
        /// </summary>
        [JsonProperty(PropertyName = "freightForwarding")]
        public bool FreightForwarding { get; set; }

        /// <summary>
        /// Liste an volumenabhängigen Preisen.
        /// </summary>
        [JsonProperty(PropertyName = "volumePrices")]
        public List<MetroMarketsOfferVolumePrice> VolumePrices { get; set; }

        /// <summary>
        /// Gibt die aktuelle Instanz als String zurück.
        /// </summary>
        /// <returns><see cref="string"/>.</returns>
        public override string ToString()
        {
            // Only the EAN is printed as the identifier, so offers found by MID or MPN show an
            // empty EAN here.
            return string.Format("EAN: {0}, SKU: {1}, {2} Stk., {3}, Lieferzeit: {4}", Gtin, Sku, Quantity, Price, ProcessingTime);
        }
    }

    /// <summary>
    /// Angebotsstatus
    /// </summary>
    public class MetroMarketsOfferStatus
    {
        /// <summary>
        /// Interner interpretierbarer Statuscode. ACTIVE , INACTIVE
        /// </summary>
        [JsonProperty(PropertyName = "internalStatus")]
        public MetroMarketsOfferStatusInternal InternalStatus { get; set; }

        /// <summary>
        /// Lesbare Statusinfo
        /// </summary>
        [JsonProperty(PropertyName = "readableStatus")]
        public string ReadableStatus { get; set; }

        /// <summary>
        /// Gibt die aktuelle Instanz als String zurück.
        /// </summary>
        /// <returns><see cref="string"/>.</returns>
        public override string ToString()
        {
            return ReadableStatus ?? "";
        }
    }

    /// <summary>
    /// Produktstatus
    /// </summary>
    public class MetroMarketsProductStatus
    {
        /// <summary>
        /// Interner interpretierbarer Statuscode. LOADED , CONTENT_CREATION , CONTENT_CHECK , ACTIVE , NOT_ORDERABLE , DELETED , REVIEW_REQUESTED
        /// </summary>
        [JsonProperty(PropertyName = "internalStatus")]
        public MetroMarketsProductStatusInternal InternalStatus { get; set; }

        /// <summary>
        /// Lesbare Statusinfo
        /// </summary>
        [JsonProperty(PropertyName = "readableStatus")]
        public string ReadableStatus { get; set; }

        /// <summary>
        /// Gibt die aktuelle Instanz als String zurück.
        /// </summary>
        /// <returns><see cref="string"/>.</returns>
        public override string ToString()
        {
            return ReadableStatus ?? "";
        }
    }

    /// <summary>
    /// Volumenpreiseinstellung
    /// </summary>
    public class MetroMarketsOfferVolumePrice
    {
        /// <summary>
        /// Preis
        /// </summary>
        [JsonProperty(PropertyName = "price")]
        public Money Price { get; set; }

        /// <summary>
        /// Ab Anzahl
        /// </summary>
        [JsonProperty(PropertyName = "quantity")]
        public int Quantity { get; set; }

        /// <summary>
        /// Gibt die aktuelle Instanz als String zurück.
        /// </summary>
        /// <returns><see cref="string"/>.</returns>
        public override string ToString()
        {
            return string.Format("ab {0} Stk: {1}", Quantity, Price);
        }
    }
}
