/*
 * Represents an offer as read back from the marketplace, adding the offer number and the offer and
 * product status objects to the shared fields. ToArtikel turns it into the program's own Artikel.
 * It copies identifiers, stock, price and processing time, and maps the business model onto a
 * customer category.
 */
using System;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Newtonsoft.Json;

namespace Draderel.Marketplace.OttoMarket.Model
{
    public class OttoMarketOfferGet : OttoMarketOfferBase
    {
        [JsonProperty(PropertyName = "offerNumber")]
        public long OfferNumber { get; set; }

        [JsonProperty(PropertyName = "mid")]
        public string Mid { get; set; }

        [JsonProperty(PropertyName = "offerStatus")]
        public OttoMarketOfferStatus OfferStatus { get; set; }

        [JsonProperty(PropertyName = "productStatus")]
        public OttoMarketProductStatus ProductStatus { get; set; }

        public override string ToString()
        {
            return base.ToString() + string.Format(" , mid: {0}, offer status: {1} , product status: {2}", 
                Mid, OfferStatus, ProductStatus);
        }

        /// <summary>
        /// Returns null instead of throwing when any copy step fails; the shop is used only to log
        /// that warning.
        /// </summary>
        public Artikel ToArtikel(UShop shop)
        {
            try
            {
                Artikel artikel = new Artikel();
                // The offer's mid value is stored as the article's ShopId.
                artikel.ShopId = Mid;

                artikel.Ean = Gtin;
                artikel.ArtikelNummer = Sku;
                // Stock from the offer becomes a manual stock level on the article.
                artikel.ManualLagerbestand = Quantity;
                artikel.Mpn = Mpn;
                // A manufacturer object is made only when a name is present, so an empty name
                // leaves Hersteller at its default.
                if (Manufacturer.HasContent())
                    artikel.Hersteller = new Common.Interface.Hersteller(Manufacturer);
                // Without a price object, the article keeps its default price.
                if (Price != null)
                    artikel.Preis = Price.Amount;
                artikel.Lieferzeit = ProcessingTime;
                // Null maps to all customers, matching the sender, which sends null for that case;
                // a value outside the three listed cases leaves the category unchanged.
                if (BusinessModel!=null)
                {
                    switch (BusinessModel)
                    {
                        case OttoMarketOfferBusinessModel.All:
                            artikel.KundenKategorie = Common.Interface.KundenKategorie.All;
                            break;
                        case OttoMarketOfferBusinessModel.B2B:
                            artikel.KundenKategorie = Common.Interface.KundenKategorie.B2B;
                            break;
                        case OttoMarketOfferBusinessModel.B2C:
                            artikel.KundenKategorie = Common.Interface.KundenKategorie.B2C;
                            break;
                    }
                }
                else
                {
                    artikel.KundenKategorie = Common.Interface.KundenKategorie.All;
                }
                

                return artikel;
            }
            catch (System.Exception ex)
            {
                Log.Warning("OttoMarketOfferGet.ToArtikel():\r\n" + ex.Message, shop);
            }
            return null;
        }

    }
}
