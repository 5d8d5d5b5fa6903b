/*
 * Builds the offer sent to the marketplace for one article. The constructor picks an identifier:
 * an EAN first, else a well-formed MID, else an MPN with a manufacturer name. It then clamps the
 * processing times and maps the customer category. It adds the shipping cost to the base price and
 * to every volume price, and sets the VAT rate. Delivery-time addition and shipping costs come
 * from the article's own helpers, which receive the shop settings, marketplace settings and
 * database connector.
 */
using System;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Newtonsoft.Json;
using Draderel.Common.Interface;

namespace Draderel.Marketplace.OttoMarket.Model
{
    /// <summary>
    /// https://api.otto.market/documentation/swagger-ui/index.html#operations-Products-createProductOffer
    /// </summary>
    public class OttoMarketOfferPost : OttoMarketOfferBase
    {
        [JsonProperty(PropertyName = "vat")]
        public int Vat { get; set; }

        /// <summary>
        /// Builds the offer to upload. Failures inside are logged and passed on to the caller,
        /// except shipping cost and volume price failures, which are only logged.
        /// </summary>
        public OttoMarketOfferPost(UShop shop, Artikel artikel, DatabaseConnector unicorn, 
            ShopSettings shopSettings, MarketplaceSettings marketplaceSettings)
            : base()
        {
            try
            {
                // Set by whichever identifier check succeeds; it stays false only when there is no
                // EAN, no matching MID and no MPN with a manufacturer name.
                bool hasValidIdentifier = false;
                
                // Copied unconditionally, so Gtin holds whatever the article has, even when empty.
                Gtin = artikel.Ean;

                if (!Gtin.HasContent())
                {
                    // GTIN ungültig
                    // Dann die MID prüfen
                    string mid = artikel.FindAttribute("MID");
                    // A MID is accepted only with exactly 13 characters, three letters followed by
                    // ten digits, e.g. "ABC0123456789". char.IsLetter also lets non-Latin letters
                    // pass, and anything else leaves Mid unset.
                    if (mid.HasContent() && mid.Length == 13 && char.IsLetter(mid[0]) && char.IsLetter(mid[1]) && char.IsLetter(mid[2]) &&
                        char.IsDigit(mid[3]) && char.IsDigit(mid[4]) && char.IsDigit(mid[5]) && char.IsDigit(mid[6]) && char.IsDigit(mid[7]) &&
                        char.IsDigit(mid[8]) && char.IsDigit(mid[9]) && char.IsDigit(mid[10]) && char.IsDigit(mid[11]) && char.IsDigit(mid[12]))
                    {
                        Mid = mid;
                        hasValidIdentifier = true;
                    }

                    // Auch keine gültige MID da, wir schauen, ob es eine MPN gibt.
                    if (!Mid.HasContent() && artikel.Mpn.HasContent() && artikel.Hersteller!=null && artikel.Hersteller.Name.HasContent())
                    {
                        Mpn = artikel.Mpn;
                        Manufacturer = artikel.Hersteller.Name;
                        hasValidIdentifier = true;
                    }
                }
                else
                {
                    // A non-empty EAN is enough; the MID and MPN are then not looked at or sent.
                    hasValidIdentifier = true;
                }

                if (!hasValidIdentifier)
                {
                    string message = string.Format("{0}.{1}()" + "\r\n" +
                                                   "Artikel: {2}:" + "\r\n" +
                                                   "Has no valid identifier (no valid ean, no valid mid, no mpn+manufacturer)", nameof(OttoMarketOfferPost),
                        nameof(OttoMarketOfferPost), artikel);
                    Log.Warning(message, shop);
                    
                    // This throw and the others in the constructor are caught by the outer catch,
                    // which logs them and passes them on to the caller.
                    throw new ArgumentException(message);
                }

                Sku = artikel.ArtikelNummer;
                // Any fractional stock is dropped by the cast, e.g. 3.9 becomes 3.
                Quantity = (int)artikel.Lagerbestand;
                int processingTime = artikel.Lieferzeit;
                
                // Clamps into 0..100, e.g. -2 becomes 0 and 120 becomes 100.
                if (processingTime < 0)
                    processingTime = 0;
                if (processingTime > 100)
                    processingTime = 100;
                ProcessingTime = processingTime;

                long lieferzeitBisAddition = 2;
                try
                {
                    // The long result is cast to int when the maximum processing time is computed
                    // below.
                    lieferzeitBisAddition = artikel.GetLieferzeitBisAddition(shopSettings);
                }
                catch (Exception ex)
                {
                    string message = string.Format("{0}.{1}()" + "\r\n" +
                                                   "Artikel: {2}:" + "\r\n" +
                                                   "LieferzeitBisAddition" + "\r\n" +
                                                   "{3}", nameof(OttoMarketOfferPost),
                        nameof(OttoMarketOfferPost), artikel, ex.Message);
                    Log.Warning(message, shop);
                    
                    throw new ArgumentException(message);
                }

                // The maximum is the base plus the addition, pushed above the base when the
                // addition is zero and kept within 1..100. So 5 + 2 gives 7, 5 + 0 gives 6 and 0 +
                // 0 gives 1, while 100 + 2 is cut back to 100 and 5 - 10 gives 1.
                int maxProcessingTime = processingTime + (int)lieferzeitBisAddition;
                if (maxProcessingTime == processingTime) maxProcessingTime = processingTime + 1;
                if (maxProcessingTime < 1)
                    maxProcessingTime = 1;
                if (maxProcessingTime > 100)
                    maxProcessingTime = 100;
                
                MaxProcessingTime = maxProcessingTime;

                // Only B2C and B2B set a business model, All sends none, and any other category
                // ends the constructor with an ArgumentException.
                switch (artikel.KundenKategorie)
                {
                    case KundenKategorie.B2C:
                        BusinessModel = OttoMarketOfferBusinessModel.B2C;
                        break;
                    case KundenKategorie.B2B:
                        BusinessModel = OttoMarketOfferBusinessModel.B2B;
                        break;
                    case KundenKategorie.All:
                        BusinessModel = null;
                        break;
                    default:
                        { 
                            string message = string.Format("{0}.{1}()" + "\r\n" +
                                                           "Artikel: {2}:" + "\r\n" +
                                                           "KundenKategorie {3} wird nicht vom Marktplatz unterstützt.", 
                                nameof(OttoMarketOfferPost),
                                nameof(OttoMarketOfferPost), artikel, artikel.KundenKategorie);
                            Log.Warning(message, shop);
                    
                            throw new ArgumentException(message);
                        }
                }

                // Starts false, so a failed lookup or a missing "spedition" entry leaves the offer
                // without freight forwarding.
                FreightForwarding = false;
                
                decimal versandkosten = 0;
                try
                {
                    // The result is read by fixed keys; missing keys keep the defaults, freight
                    // forwarding off and shipping 0.
                    var versandKostenDictionary = artikel.GetVersandkosten(unicorn, shop, shopSettings, marketplaceSettings);
                    if (versandKostenDictionary.ContainsKey("spedition"))
                    {
                        // Only a value above 0.01 counts as freight forwarding, e.g. 0.005 does
                        // not.
                        FreightForwarding = versandKostenDictionary["spedition"] > 0.01;
                    }

                    if (versandKostenDictionary.ContainsKey("shippingcosts"))
                    {
                        // Converted to decimal because it is added to the decimal base price and
                        // tier prices below.
                        versandkosten = (decimal)versandKostenDictionary["shippingcosts"];
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(string.Format("{0}.{1}()" + "\r\n" +
                                              "Artikel: {2}" + "\r\n" +
                                              "@versandKostenDictionary:" + "\r\n" +
                                              "{3}", nameof(OttoMarketOfferPost),
                        nameof(OttoMarketOfferPost), artikel, ex.Message), shop);
                }

                // Shipping is included in the sent price, e.g. a final price of 19.99 with 4.90
                // shipping gives 24.89, always in euro.
                Price = new Money(shop, artikel.FinalPreis + versandkosten, Waehrung.EURO);
                // The cast drops any fraction of the rate, e.g. 7.7 becomes 7.
                Vat = (int)artikel.MwSt.Satz;

                // Starts empty, so an article without tier prices sends an empty list rather than
                // null.
                VolumePrices = new List<OttoMarketOfferVolumePrice>();

                foreach (var staffelPreis in artikel.StaffelPreise)
                {
                    try
                    {
                        int quantity = staffelPreis.Key;
                        decimal price = staffelPreis.Value;
                        
                        // Tiers at quantity 1 or below are skipped; only quantities from 2 upward
                        // are sent.
                        if(quantity <= 1)
                            continue;
                        
                        // Falls der Staffelpreis kleiner als 0,01€ sein sollte, also z.B. 0,001€ wäre, dann überspringen wir.
                        if (price < 0.01M)
                            continue;
                        

                        var staffel = new OttoMarketOfferVolumePrice();
                        staffel.Quantity = quantity;
                        // Each tier carries the same shipping cost, e.g. a tier of 17.50 with 4.90
                        // shipping is sent as 22.40.
                        staffel.Price = new Money(shop, price + versandkosten, Waehrung.EURO);
                        VolumePrices.Add(staffel);
                    }
                    catch (Exception ex)
                    {
                        // A failing tier is logged with its quantity and skipped, and the
                        // remaining tiers are still added.
                        Log.Warning(string.Format("{0}.{1}()" + "\r\n" +
                                                  "Artikel: {2}" + "\r\n" +
                                                  "foreach staffelPreise on staffel {3}:" + "\r\n" +
                                                  "{4}", nameof(OttoMarketOfferPost),
                            nameof(OttoMarketOfferPost), artikel, staffelPreis.Key, ex.Message), shop);
                    }
                }
            }
            catch (Exception ex)
            {
                // throw without an operand passes on the original exception with its stack trace,
                // including the ArgumentExceptions raised above.
                Log.Warning(string.Format("{0}.{1}()" + "\r\n" +
                                          "Artikel: {2}:" + "\r\n" +
                                          "{3}", nameof(OttoMarketOfferPost),
                    nameof(OttoMarketOfferPost), artikel, ex?.Message), shop);
                throw;
            }
        }
    }
}
