/*
 * Maps Cdiscount API orders, order lines, customers, addresses, vouchers and enum values onto the
 * program's own Bestellung, Kunde, Anschrift, Artikel and Gutschein types.
 * ConvertCDiscountOrderToBestellung is the entry point. It picks the shipping cost, converts the
 * order state, the billing customer and the delivery address, then appends the converted order
 * lines and vouchers. Order lines are also matched against the Unicorn database through UVariant
 * or UArtikel, so that step needs a live DatabaseConnector and shop. Conversion errors in the
 * customer and line steps are logged against the shop and do not stop the order from being built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Marketplace.CDiscountAPI;
using Draderel.Utils;
using Artikel = Draderel.Common.Artikel;

namespace Draderel.Marketplace.CDiscount
{
    /// <summary>
    /// Stateless helpers; the only member holding data is a constant, so every method can be called
    /// in any order.
    /// </summary>
    static class CdiscountConverters
    {
        /// <summary>
        /// Written into Artikel.ShopId to mark the synthetic payment-fee line built in
        /// ConvertCDiscountOrderToArtikelList, so later code can recognise that line by this value.
        /// </summary>
        public const string ZahlungskostenString = "Zahlungskosten";
        /// <summary>
        /// Extension method that maps a Unicorn Condition to the Cdiscount value. Several inputs
        /// share one output (Fair and akzeptabel both give LikeNew; sehrGut, überholt and NewOther
        /// all give GoodState). Any value not listed gives None.
        /// </summary>
        public static ProductConditionEnum ConvertToCdiscountProductCondition(this Condition condition)
        {
            switch (condition)
            {
                case Condition.defekt:
                    return ProductConditionEnum.New;
                case Condition.Fair:
                case Condition.akzeptabel:
                    return ProductConditionEnum.LikeNew;
                case Condition.gut:
                    return ProductConditionEnum.VeryGoodState;
                case Condition.sehrGut:
                case Condition.überholt:
                case Condition.NewOther:
                    return ProductConditionEnum.GoodState;
                case Condition.neu:
                    return ProductConditionEnum.AverageState;
                case Condition.refurbished_manufacturer:
                    return ProductConditionEnum.Refurbished;
                default:
                    return ProductConditionEnum.None;
            }
        }
        
        /// <summary>
        /// Maps Cdiscount conditions back to Unicorn. The default argument None, a null argument
        /// and any unlisted value all fall to the default branch and give defekt. A round trip is
        /// lossy where the forward map merges values: akzeptabel becomes LikeNew, and LikeNew comes
        /// back as Fair.
        /// </summary>
        public static Condition ConvertToUnicornProductCondition(
            ProductConditionEnum? productCondition = ProductConditionEnum.None)
        {
            switch (productCondition)
            {
                case ProductConditionEnum.LikeNew:
                    return Condition.Fair;
                case ProductConditionEnum.VeryGoodState:
                    return Condition.gut;
                case ProductConditionEnum.GoodState:
                    return Condition.sehrGut;
                case ProductConditionEnum.AverageState:
                    return Condition.neu;
                case ProductConditionEnum.Refurbished:
                    return Condition.refurbished_manufacturer;
                default:
                    return Condition.defekt;
            }
        }
        public static Draderel.Common.Interface.Bestellung ConvertCDiscountOrderToBestellung(
            CDiscountAPI.Order order,ShopSettings shopSettings, DatabaseConnector unicorn, UShop shop)
        {
            // Shipping cost takes the first non-zero of the initial, validated and shipped totals.
            // For example, initial 0 and validated 4.99 give 4.99. If initial and validated are
            // both 0, the shipped total is used even when it is 0 too.
            decimal versandkosten;
            versandkosten = 0;
            if (order.InitialTotalShippingChargesAmount == decimal.Zero)
            {
                if (order.ValidatedTotalShippingCharges == decimal.Zero)
                {
                    versandkosten = order.ShippedTotalShippingCharges;
                }
                else
                {
                    versandkosten = order.ValidatedTotalShippingCharges;
                }
            }
            else
            {
                versandkosten = order.InitialTotalShippingChargesAmount;
            }

            // The paid flags are not read from a payment field; both are true exactly when the
            // shipping address has a non-empty street. The total comes from the validated amount,
            // and the currency and payment type are fixed.
            var result = new Draderel.Common.Interface.Bestellung
            {
                Bestelldatum = order.CreationDate,
                BestellStatus = ConvertOrderState(order.OrderState),
                Gesamtkosten = order.ValidatedTotalAmount,
                Händlerbemerkung = "",
                IsExterneRechnung = false,
                Kunde = ConvertCDiscountCustomerToKunde(order.BillingAddress, order.Customer,shop),
                Kundenbemerkung = "",
                Lieferanschrift = ConvertAddress(order.ShippingAddress, order.Customer),
                Send = false,
                Versandkosten = versandkosten,
                Waehrung = Waehrung.EURO,
                ShopId = order.OrderNumber,
                Shop = shop.Convert(),
                Zahlungsart = Zahlungsart.EU_Bestellung,
                Bezahlt = !String.IsNullOrEmpty(order.ShippingAddress.Street),
                Paid = !String.IsNullOrEmpty(order.ShippingAddress.Street),
            };
            // Lines are converted after the Bestellung is built, so each line's database lookups
            // run once per order conversion.
            result.Artikel.AddRange(ConvertCDiscountOrderToArtikelList(order,shopSettings,unicorn,shop));
            // A null voucher list gives no vouchers instead of passing null to ConvertVouchers.
            result.Gutscheine.AddRange(order.VoucherList == null ? new List<Draderel.Common.Interface.Gutschein>() : ConvertVouchers(order.VoucherList));
            return result;
        }

        /// <summary>
        /// Builds the billing customer from the billing address plus the customer record. The
        /// street split runs before the try block, so a failure there reaches the caller. A failure
        /// inside the try block is logged and an empty Kunde is returned instead.
        /// </summary>
        public static Draderel.Common.Interface.Kunde ConvertCDiscountCustomerToKunde(Address address, Customer customer,UShop shop)
        {
            // Splits the single street string into street name and house number parts used below.
            var AdressStreetnHnr = AddressUtils.TrenneStrasseHausnummer(address.Street);
            var returnCustomer = new Kunde();
            try
            {
                // Country falls back to "FR" when null, and a county of "N/A" or null becomes
                // empty. Anmerkung collects each non-empty extra address field as "Label: value;",
                // joins the parts with spaces and passes them through TextUtils.Cut with 255.
                returnCustomer = new Kunde
                {
                    Anrede = ConvertCivility(customer.Civility),
                    MarktplatzKundennummer = customer.CustomerId,
                    Nachname = customer.LastName,
                    Vorname = customer.FirstName,
                    Email = customer.EncryptedEmail,
                    Telefon = customer.Phone,
                    Mobil = customer.MobilePhone,
                    Firma = address.CompanyName,
                    Adresse = new Common.Interface.Adresse
                    {
                        Straße = AdressStreetnHnr.Str,
                        Hausnummer = AdressStreetnHnr.Hnr,
                        PLZ = address.ZipCode,
                        Ort = address.City,
                        Land = Common.Interface.Land.GetLandFromIso(address.Country ?? "FR"),
                        Bundesland = !"N/A".Equals(address.County) ? address.County ?? "" : "",
                        Anmerkung = TextUtils.Cut(TextUtils.Implode(new List<string>()
                            {
                                TextUtils.HasContent(address.Address1) ? "Address1: " + address.Address1 + ";" : string.Empty,
                                TextUtils.HasContent(address.Address2) ? "Address2: " + address.Address2 + ";" : string.Empty,
                                TextUtils.HasContent(address.RelayId) ? "RelayId: " + address.RelayId + ";" : string.Empty,
                                TextUtils.HasContent(address.Building) ? "Building: " + address.Building + ";" : string.Empty,
                                TextUtils.HasContent(address.ApartmentNumber) ? "ApartmentNumber: " + address.ApartmentNumber + ";" : string.Empty,
                                TextUtils.HasContent(address.PlaceName) ? "PlaceName: " + address.PlaceName + ";" : string.Empty,
                                TextUtils.HasContent(address.Instructions) ? "Instructions: " + address.Instructions + ";" : string.Empty
                            }, " "), 255),
                    }
                };
            }
            catch (Exception ex)
            {
                // Logged with the shop so the warning can be traced; the caller still gets the
                // empty Kunde created above.
                Log.Warning(ex,shop);
            }
            return returnCustomer;
        }

        /// <summary>
        /// Converts each order line into an Artikel, in the order of OrderLineList. Each line is
        /// then matched in the database, first as a variant when it has a parent SKU and otherwise
        /// as a plain article. Matching failures are logged and the line is still kept.
        /// </summary>
        public static List<Artikel> ConvertCDiscountOrderToArtikelList(CDiscountAPI.Order order, ShopSettings shopSettings, DatabaseConnector unicorn, UShop shop)
        {
            List<Artikel> artikelList = new List<Artikel>();
            foreach (var item in order.OrderLineList)
            {
                // Zero and negative quantities are raised to 1. This also changes the line on the
                // passed order object and ensures the division for Preis below never divides by
                // zero.
                if (item.Quantity <= 1)
                {
                    // Cdiscount-Support setzt keine Menge, setzt GesamtPreis aber auf den Artikelpreis
                    item.Quantity = 1;
                }
                // The unit price is derived from the line total. PurchasePrice 20 with Quantity 2
                // gives Preis 10 and GesamtPreis 20. With Quantity 0, it becomes 1, so Preis
                // equals PurchasePrice. ArtikelNummer uses the first non-null of seller product
                // id, product id and SKU.
                Artikel artikel = new Artikel()
                {
                    ShopId = item.SellerProductId,
                    ArtikelNummer = item.SellerProductId ?? item.ProductId ?? item.Sku,
                    Name = item.Name,
                    Ean = item.ProductEan,
                    Preis = item.PurchasePrice / item.Quantity,
                    Menge = item.Quantity,
                    GesamtPreis = item.PurchasePrice,
                    ManualCondition = ConvertToUnicornProductCondition(item.ProductCondition),
                };

                // A line counts as the payment fee only when it has no category, no seller product
                // id and no EAN, and its lower-cased name contains "traitement". All four
                // conditions must hold.
                if (!item.CategoryCode.HasContent() && !item.SellerProductId.HasContent() && !item.ProductEan.HasContent() && item.Name.ToLower().Contains("traitement"))
                {
                    // Cdiscount fordert eine Bearbeitungsgebühr für Zahlungen. Wir markieren diesen speziellen Artikel, damit Unicorn hier den Fehler nicht anzeigt.
                    artikel.ShopId = ZahlungskostenString;
                    // The article number is cleared and the type set to Versandzuschlag, so the
                    // fee is treated as a surcharge rather than a stock article.
                    artikel.ArtikelNummer = "";
                    artikel.Name += " (Zahlungskosten)";
                    artikel.ArtikelType = BestellposType.Versandzuschlag;
                }

                // Built after the fee rewrite, so a variant wrapper copies the final ShopId,
                // including the payment-fee marker.
                VakoArtikel vakoArtikel = null;
                if (item.SkuParent != null)
                {
                    vakoArtikel = new VakoArtikel(artikel, shopSettings.InheritAttributeToParent)
                    {
                        ShopId = artikel.ShopId,
                    };
                }
                try
                {
                    // The variant is attached only if UpdateFromShopIdAndParent returns true.
                    // Otherwise, including lines without a parent SKU, the plain article lookup by
                    // shop id runs instead.
                    if (vakoArtikel != null && UVariant.UpdateFromShopIdAndParent(unicorn, shop, vakoArtikel))
                    {
                        artikel.VakoArtikel.Add(vakoArtikel);
                    }
                    else
                    {
                        UArtikel.UpdateFromShopId(unicorn, shop, artikel);
                    }
                }
                catch (Exception ex)
                {
                    // A database error only costs the enrichment; the article from the order data
                    // is still added below.
                    Log.Warning(ex,shop);
                }

                artikelList.Add(artikel);
            }
            return artikelList;
        }

        /// <summary>
        /// Groups the many Cdiscount order states into the five Unicorn statuses. Null and any
        /// state not listed default to Offen, the same as accepted or in-payment orders.
        /// </summary>
        public static Status ConvertOrderState(OrderStateEnum? state)
        {
            switch (state)
            {
                case OrderStateEnum.CancelledByCustomer:
                case OrderStateEnum.RefusedBySeller:
                case OrderStateEnum.AutomaticCancellation:
                case OrderStateEnum.PaymentRefused:
                case OrderStateEnum.ShipmentRefusedBySeller:
                case OrderStateEnum.RefusedNoShipment:
                case OrderStateEnum.NonPickedUpByCustomer:
                case OrderStateEnum.BlockedRepeatedLitigationSuspicion:
                case OrderStateEnum.BlockedFraudSuspicion:
                case OrderStateEnum.BlockedRepeatedLitigationSuspicionConfirmation:
                case OrderStateEnum.BlockedFraudSuspicionConfirmation:
                case OrderStateEnum.BeingCancelled:
                    return Status.Storniert;
                case OrderStateEnum.AcceptedBySeller:
                case OrderStateEnum.PaymentInProgress:
                case OrderStateEnum.WaitingForShipmentAcceptation:
                case OrderStateEnum.ValidatedFianet:
                    return Status.Offen;
                case OrderStateEnum.WaitingForSellerAcceptation:
                    return Status.Neu;
                case OrderStateEnum.Shipped:
                case OrderStateEnum.AvailableOnStore:
                case OrderStateEnum.PickedUp:
                    return Status.Versendet;
                case OrderStateEnum.BlockedWaitingForTreatment:
                case OrderStateEnum.BlockedWaitingForProof:
                case OrderStateEnum.BlockedAutomaticCds:
                case OrderStateEnum.BeingValidatedFianet:
                case OrderStateEnum.BlockedMarketplaceService:
                    return Status.Blockiert;
                default:
                    return Status.Offen;
            }
        }

        /// <summary>
        /// Casts the raw int to PackagingUnit and returns a display unit. Any value without a case
        /// returns an empty string.
        /// </summary>
        public static string ConvertToPackagingUnitString(int value)
        {
            switch ((PackagingUnit)value)
            {
                case PackagingUnit.Liter:
                    return "Liter";
                case PackagingUnit.Kilo:
                    return "Kilo";
                case PackagingUnit.SquareMetres:
                    return "m²";
                case PackagingUnit.CubicMetres:
                    return "m³";
                default:
                    return "";
            }
        }

        /// <summary>
        /// One Gutschein per voucher with empty code and number. The discount comes from the refund
        /// amount. Bemerkung is the German motive text followed by " (CreateDate)" and " by:
        /// Source" when those are set, e.g. "Kundenwunsch (&lt;CreateDate&gt;) by: &lt;Source&gt;".
        /// An unknown motive leaves the text starting with the optional suffixes.
        /// </summary>
        internal static List<Gutschein> ConvertVouchers(CDiscountAPI.Voucher[] voucherList)
        {
            var list = new List<Gutschein>();
            foreach (var voucher in voucherList) 
            {
                var item = new Gutschein() 
                {
                    Code = "",
                    Rabatt = voucher.RefundInformation.Amount,
                    Bemerkung = ConvertMotive(voucher.RefundInformation.MotiveId)+(voucher.CreateDate.HasValue? $" ({voucher.CreateDate})":string.Empty)+(voucher.Source.HasValue ? $" by: {voucher.Source}":string.Empty), 
                    GutscheinNummer = ""
                };
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Casts the motive id to RefundMotive and gives a German description; ids without a case
        /// give an empty string.
        /// </summary>
        private static string ConvertMotive(int motiveId) 
        {
            switch ((RefundMotive)motiveId) 
            {
                case RefundMotive.ClientCancellation:
                    return "Stornierung durch Kunde";
                case RefundMotive.ClientClaim:
                    return "Kundenwunsch";
                case RefundMotive.ClientRetraction:
                    return "Widerruf durch Kunde";
                case RefundMotive.NoClientWithDrawal:
                    return "Kein Widerruf durch Kunde";
                case RefundMotive.ProductStockUnavailable:
                    return "Zu geringer Lagerbestand";
                case RefundMotive.VendorInitiatedRefund:
                    return "Rückzahlung durch Verkäufer";
                case RefundMotive.VendorRejection:
                    return "Ablehnung durch Verkäufer";
                case RefundMotive.VendorRejectionAndClientCancellation:
                    return "Ablehnung durch Verkäufer und Stornierung durch Kunde";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Builds the delivery address. Unlike ConvertCDiscountCustomerToKunde it has no try block,
        /// so any exception here reaches ConvertCDiscountOrderToBestellung. Country, county and
        /// Anmerkung follow the same rules as the billing customer.
        /// </summary>
        internal static Anschrift ConvertAddress(Address address, Customer customer)
        {
            var AdressStreetnHnr = AddressUtils.TrenneStrasseHausnummer(address.Street);
            var anschrift = new Common.Interface.Anschrift();
            anschrift.Adresse = new Common.Interface.Adresse();
            anschrift.Firma = address.CompanyName;
            anschrift.Telefon = customer.Phone;
            anschrift.Anrede = ConvertCivility(customer.Civility);
            anschrift.Email = customer.EncryptedEmail;
            // Shipping names come first, and WithFallback supplies the customer's billing names in
            // their place.
            anschrift.Nachname = customer.ShippingLastName.WithFallback(customer.LastName);
            anschrift.Vorname = customer.ShippingFirstName.WithFallback(customer.FirstName);
            anschrift.Mobil = customer.MobilePhone;
            anschrift.Adresse.Straße = AdressStreetnHnr.Str;
            anschrift.Adresse.Hausnummer = AdressStreetnHnr.Hnr;
            anschrift.Adresse.PLZ = address.ZipCode;
            anschrift.Adresse.Ort = address.City;
            anschrift.Adresse.Land = Common.Interface.Land.GetLandFromIso(address.Country ?? "FR");
            anschrift.Adresse.Bundesland = !"N/A".Equals(address.County) ? address.County ?? "" : "";
            anschrift.Adresse.Anmerkung = TextUtils.Cut(TextUtils.Implode(new List<string>()
                        {
                            TextUtils.HasContent(address.Address1) ? "Address1: " + address.Address1 + ";" : string.Empty,
                            TextUtils.HasContent(address.Address2) ? "Address2: " + address.Address2 + ";" : string.Empty,
                            TextUtils.HasContent(address.RelayId) ? "RelayId: " + address.RelayId + ";" : string.Empty,
                            TextUtils.HasContent(address.Building) ? "Building: " + address.Building + ";" : string.Empty,
                            TextUtils.HasContent(address.ApartmentNumber) ? "ApartmentNumber: " + address.ApartmentNumber + ";" : string.Empty,
                            TextUtils.HasContent(address.PlaceName) ? "PlaceName: " + address.PlaceName + ";" : string.Empty,
                            TextUtils.HasContent(address.Instructions) ? "Instructions: " + address.Instructions + ";" : string.Empty
                        }, " "), 255);
            return anschrift;
        }

        /// <summary>
        /// Known titles map to fixed abbreviations and None to an empty string. A null value gives
        /// an empty string, and any other value gives its enum name through ToString. Exceptions
        /// are logged without a shop and also give an empty string.
        /// </summary>
        private static string ConvertCivility(Civility? civility)
        { 
            try
            {
                switch (civility) 
                {
                    case CDiscountAPI.Civility.DR:
                        return "Dr.";
                    case CDiscountAPI.Civility.MISS:
                        return "Miss";
                    case CDiscountAPI.Civility.MR:
                        return "Mr.";
                    case CDiscountAPI.Civility.MRS:
                        return "Mrs.";
                    case CDiscountAPI.Civility.PHD:
                        return "Ph.D.";
                    case CDiscountAPI.Civility.PR:
                        return "Prof.";
                    case CDiscountAPI.Civility.None:
                        return string.Empty;
                }
                return civility.HasValue ? civility.ToString() : string.Empty;

            }
            catch (Exception ex)
            {
                Log.Warning(ex);
                return string.Empty;
            }
        }
    }
}
