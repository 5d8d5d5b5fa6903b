/*
 * Turns JSON responses from the Rakuten marketplace API into typed result objects and converts
 * received orders into the program's own order model. RakutenReader.Read deserializes a response
 * into RakutenResultWrapper and keeps the inner RakutenResult in Result. It returns true only for
 * an error result whose codes RetryError accepts, and only while the reader's retry budget lasts.
 * The remaining classes are Json.NET data shapes; RakutenResult also maps its numeric success flag
 * and its error list. RakutenOrder.ToBestellung builds a Bestellung with customer, delivery
 * address, articles, variants and coupon, calling database helpers for articles, variants and
 * mappings along the way.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Threading;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Installation;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Json;
using Draderel.Common.Settings;
using Draderel.Marketplace.Api;
using Draderel.Utils;
using Draderel.Common.Utils;
using Newtonsoft.Json;
using Draderel.Common.Enums;

namespace Draderel.Marketplace.Rakuten
{
    public class RakutenReader : IResponseReader
    {
        public RakutenResult Result { get; private set; }

        /// <summary>
        /// Retry budget shared by every Read call on this instance. It starts at 6, drops by one
        /// per accepted retry and is not refilled here, so one reader allows at most six retries in
        /// total.
        /// </summary>
        private int retryCount = 6;

        /// <summary>
        /// Deserializes one response and stores its inner result in Result. Returns true only when
        /// the result is an error with a retryable code and retries remain. A parse failure, a
        /// missing result, a success, empty or unspecified result, or any other error returns
        /// false.
        /// </summary>
        public bool Read(string url, string response, object shop)
        {
            UShop uShop = (UShop) shop;

            RakutenResultWrapper result = null;

            try
            {
                // A malformed body throws here; the exception is logged and result stays null, so
                // the check below also logs the raw response and returns false.
                result = JsonConvert.DeserializeObject<RakutenResultWrapper>(response);
            }
            catch (Exception e)
            {
                Log.Warning("Error on deserialyzing rakute result: {0}", uShop, e.Message);
                Log.Warning(e, uShop);
            }

            if (result == null)
            {
                Log.Warning("Could not parse rakuten response: {0}", uShop, response);
                return false;
            }

            // Assigned before the success check, so the parsed result, including its error list,
            // stays readable through Result whatever Read returns.
            Result = result.Result;

            if (Result != null)
            {
                try
                {
                    // Only the Error case is handled; Success, Empty and Unspecified fall through
                    // to the final return false.
                    switch (Result.Success)
                    {
                        case RakutenSuccess.Error:
                            // The budget is checked before RetryError runs, so once it reaches
                            // zero no further retries happen even for retryable codes.
                            if (retryCount > 0 && RetryError(Result))
                            {
                                retryCount--;
                                // Half-second pause before reporting the retry; it blocks the
                                // calling thread.
                                Thread.Sleep(500);
                                return true;
                            }
                            break;
                    }
                }
                catch (InvalidOperationException)
                {
                    // Any of these four exception types raised while evaluating the result ends
                    // Read with false instead of propagating.
                    return false;
                }
                catch (IndexOutOfRangeException)
                {
                    return false;
                }
                catch (KeyNotFoundException)
                {
                    return false;
                }
                catch (FormatException)
                {
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// The URL and exception are ignored and false is returned for every failed request.
        /// </summary>
        public bool Error(string url, Exception e)
        {
            return false;
        }

        /// <summary>
        /// Returns true as soon as any error in the list carries one of the two codes below; a null
        /// or empty error list yields false.
        /// </summary>
        public static bool RetryError(RakutenResult Result)
        {
            if (Result.Errors == null)
            {
                return false;
            }

            foreach (var error in Result.Errors)
            {
                switch (error.Code)
                {
                    case 2335: return true;
                    case 2385: return true;
                }
            }

            return false;
        }
        
    }

    /// <summary>
    /// Outer JSON object; the payload sits under the "result" key.
    /// </summary>
    public class RakutenResultWrapper
    {
        [JsonProperty(PropertyName = "result")]
        public RakutenResult Result { get; set; }

    }

    /// <summary>
    /// Only the members present in a given response are filled by Json.NET; the others stay null or
    /// zero.
    /// </summary>
    public class RakutenResult
    {
        [JsonProperty(PropertyName = "success")]
        public int SuccessRaw { get; set; }

        /// <summary>
        /// Maps the raw flag: -1 gives Error, 0 gives Empty, 1 gives Success, and any other value,
        /// for example 2, gives Unspecified.
        /// </summary>
        public RakutenSuccess Success
        {
            get
            {
                switch (SuccessRaw)
                {
                    case -1:
                        return RakutenSuccess.Error;
                    case 0:
                        return RakutenSuccess.Empty;
                    case 1:
                        return RakutenSuccess.Success;
                    default:
                        return RakutenSuccess.Unspecified;
                }
            }
        }

        [JsonProperty(PropertyName = "errors")]
        public RakutenErrors ErrorsRaw { get; set; }
        /// <summary>
        /// Null when the response has no errors object or that object has no "error" list.
        /// </summary>
        public List<RakutenError> Errors => ErrorsRaw?.Errors;

        /// <summary>
        /// First converts each error into an ItemError, then passes each one's message and code to
        /// connector.MapError with an empty first argument and nulls for the rest, and returns the
        /// mapped errors. With no errors the result is an empty list.
        /// </summary>
        public List<ItemError> ToItemErrors(RakutenConnector connector)
        {
            List<ItemError> errors = (Errors ?? new List<RakutenError>()).Map(delegate(RakutenError error) {
                return new ItemError(error.Code, error.Message, false);
            });
            List<ItemError> result = new List<ItemError>();

            foreach (var error in errors)
            {
                result.Add(connector.MapError("", error.Message, error.Code, null, null));
            }
            return result;
        }

        [JsonProperty(PropertyName = "product_id")]
        public string ProductId { get; set; }
        [JsonProperty(PropertyName = "image_id")]
        public string ImageId { get; set; }
        [JsonProperty(PropertyName = "variant_id")]
        public string VariantId { get; set; }
        [JsonProperty(PropertyName = "link_id")]
        public string LinkId { get; set; }
        [JsonProperty(PropertyName = "attribute_id")]
        public string AttributeId { get; set; }
        [JsonProperty(PropertyName = "shop_category_id")]
        public string ShopCategoryId { get; set; }
        [JsonProperty(PropertyName = "orders")]
        public RakutenOrders Orders { get; set; }
        [JsonProperty(PropertyName = "products")]
        public RakutenProducts Products { get; set; }
        [JsonProperty(PropertyName = "categories")]
        public RakutenCategories Categories { get; set; }
        [JsonProperty(PropertyName = "key")]
        public RakutenKey Key { get; set; }
        [JsonProperty(PropertyName = "attributes")]
        public RakutenAttributes Attributes { get; set; }


    }

    /// <summary>
    /// The JSON nests the list one level deeper, as errors.error, which is why RakutenResult reads
    /// it through ErrorsRaw.
    /// </summary>
    public class RakutenErrors 
    {
        [JsonProperty(PropertyName = "error")]
        public List<RakutenError> Errors { get; set; }
    }

    public class RakutenError
    {
        [JsonProperty(PropertyName = "code")]
        public int Code { get; set; }
        [JsonProperty(PropertyName = "message")]
        public string Message { get; set; }
        [JsonProperty(PropertyName = "help")]
        public string Help { get; set; }

        /// <summary>
        /// For example code 12, message "x" and help "y" give "Error 12: x(y)".
        /// </summary>
        public override string ToString()
        {
            return string.Format("Error {0}: {1}({2})", Code, Message, Help);
        }
    }

    /// <summary>
    /// Key status block of a response: active flag, call counters, the time of the last call as a
    /// raw string, and permission strings per area.
    /// </summary>
    public class RakutenKey
    {
        [JsonProperty(PropertyName = "active")]
        public int Active { get; set; }
        [JsonProperty(PropertyName = "calls_today")]
        public int CallsToday { get; set; }
        [JsonProperty(PropertyName = "daily_calls_limit")]
        public int DailyCallsLimit { get; set; }
        [JsonProperty(PropertyName = "last_call_datetimestamp")]
        public string LastCallDatetimestamp { get; set; }
        [JsonProperty(PropertyName = "permissions")]
        public RakutenPermission Permission { get; set; }

    }

    public class RakutenPermission
    {
        [JsonProperty(PropertyName = "products")]
        public string Products { get; set; }
        [JsonProperty(PropertyName = "orders")]
        public string Orders { get; set; }
        [JsonProperty(PropertyName = "categories")]
        public string Categories { get; set; }
    }

    /// <summary>
    /// Paging figures as sent by the API; RakutenOrders receives them as a list.
    /// </summary>
    public class RakutenPaging
    {
        [JsonProperty(PropertyName = "total")]
        public int Total { get; set; }
        [JsonProperty(PropertyName = "page")]
        public int Page { get; set; }
        [JsonProperty(PropertyName = "pages")]
        public int Pages { get; set; }
        [JsonProperty(PropertyName = "per_page")]
        public int PerPage { get; set; }
    }

    public class RakutenOrders
    {
        [JsonProperty(PropertyName = "paging")]
        public List<RakutenPaging> Paging { get; set; }
        [JsonProperty(PropertyName = "order")]
        public List<RakutenOrder> Orders { get; set; }
    }

    /// <summary>
    /// One received order in its JSON shape, plus its conversion into a Bestellung through
    /// ToBestellung.
    /// </summary>
    public class RakutenOrder
    {
        /// <summary>
        /// Translates the numeric tax key of each item to a Steuer value. For example, Tax 2 gives
        /// MwSt7 and Tax 10 gives MwSt10. A key not in this table, such as 5, throws
        /// KeyNotFoundException during conversion, so ToBestellung returns null.
        /// </summary>
        private readonly Dictionary<int, Steuer> schluesselSteuerMapping = new Dictionary<int, Steuer>() {
            { 1, Steuer.MwSt19 },
            { 2, Steuer.MwSt7 },
            { 3, Steuer.NoMwSt },
            { 4, Steuer.MwSt10P7 },
            { 10, Steuer.MwSt10 },
            { 11, Steuer.MwSt12 },
            { 12, Steuer.MwSt20 },
            { 13, Steuer.MwSt13 },
            { 14, Steuer.MwSt2P1 },
            { 15, Steuer.MwSt5 },
            { 16, Steuer.MwSt5P5 }
        };
        [JsonProperty(PropertyName = "order_no")]
        public string OrderNo { get; set; }
        [JsonProperty(PropertyName = "total")]
        public double Total { get; set; }
        [JsonProperty(PropertyName = "shipping")]
        public double Shipping { get; set; }
        [JsonProperty(PropertyName = "max_shipping_date")]
        public string MaxShippingDate { get; set; }
        [JsonProperty(PropertyName = "payment")]
        public string Payment { get; set; }
        [JsonProperty(PropertyName = "status")]
        public string Status { get; set; }
        [JsonProperty(PropertyName = "invoice_no")]
        public string InvoiceNo { get; set; }
        [JsonProperty(PropertyName = "comment_client")]
        public string CommentClient { get; set; }
        [JsonProperty(PropertyName = "comment_merchant")]
        public string CommentMerchant { get; set; }
        [JsonProperty(PropertyName = "created")]
        public string Created { get; set; }
        [JsonProperty(PropertyName = "InLogistics")]
        public string InLogistics { get; set; }
        [JsonProperty(PropertyName = "client")]
        public RakutenClient Client { get; set; }
        [JsonProperty(PropertyName = "delivery_address")]
        public RakutenAddress DeliveryAddress { get; set; }
        [JsonProperty(PropertyName = "items")]
        public RakutenItems ItemsRaw { get; set; }
        /// <summary>
        /// Yields an empty list when the order has no items object, so the loop in ToBestellung
        /// needs no null check on ItemsRaw.
        /// </summary>
        public List<RakutenItem> Items => ItemsRaw == null ? new List<RakutenItem>() : ItemsRaw.Item;
        [JsonProperty(PropertyName = "coupon")]
        public RakutenCoupon Coupon { get; set; }

        /// <summary>
        /// Builds the order header in one object initializer, sets the paid flag, converts each
        /// item into a plain or variant article, and adds at most one coupon. Any exception on the
        /// way is logged and null is returned instead of a partial order. Such exceptions include
        /// an unknown status, an unknown tax key, or a missing client or delivery address.
        /// </summary>
        public Bestellung ToBestellung(DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings)
        {
            try
            {
                // Currency is fixed to EUR. Both dates are parsed with invariant culture, the
                // delivery date as yyyy-MM-dd and the order date as yyyy-MM-dd HH:mm:ss, with
                // DateTime.Now passed as the fallback value. Client and DeliveryAddress are
                // dereferenced directly, and ClientId fills both Kundennummer and Benutzername.
                var bestellung = new Bestellung()
                {
                    Shop = shop.Convert(),
                    ShopId = OrderNo,
                    Gesamtkosten = (decimal)Total,
                    Versandkosten = (decimal)Shipping,
                    Lieferdatum = TextUtils.CatchParseErrors<DateTime>(MaxShippingDate, s => DateTime.ParseExact(s, "yyyy-MM-dd", CultureInfo.InvariantCulture), DateTime.Now),
                    Zahlungsart = MapZahlungsart(Payment),
                    Waehrung = Waehrung.EUR,
                    BestellStatus = MapStatus(Status),
                    Rechnungsnummer = InvoiceNo,
                    Kundenbemerkung = CommentClient,
                    Händlerbemerkung  = CommentMerchant,
                    Bestelldatum = TextUtils.CatchParseErrors<DateTime>(Created, s => DateTime.ParseExact(s, "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), DateTime.Now),
                    Kunde = new Kunde()
                    {
                        Kundennummer = Client.ClientId,
                        Benutzername = Client.ClientId,
                        Geschlecht = MapGeschlecht(Client.Gender),
                        Vorname = Client.FirstName,
                        Nachname = Client.LastName,
                        Firma = Client.Company,
                        Adresse = new Adresse()
                        {
                            Straße = Client.Street,
                            Hausnummer = Client.StreetNo,
                            Anmerkung = Client.AddressAdd,
                            PLZ = Client.ZipCode,
                            Ort = Client.City,
                            Land = MapLand(Client.Country)
                        },
                        Email = Client.Email,
                        Telefon = Client.Phone
                    },
                    Lieferanschrift = new Anschrift()
                    {
                        Geschlecht = MapGeschlecht(DeliveryAddress.Gender),
                        Vorname = DeliveryAddress.FirstName,
                        Nachname = DeliveryAddress.LastName,
                        Firma = DeliveryAddress.Company,
                        Adresse = new Adresse()
                        {
                            Straße = DeliveryAddress.Street,
                            Hausnummer = DeliveryAddress.StreetNo,
                            Anmerkung = DeliveryAddress.AddressAdd,
                            PLZ = DeliveryAddress.ZipCode,
                            Ort = DeliveryAddress.City,
                            Land = MapLand(DeliveryAddress.Country)
                        }
                    }
                };

                // The paid flag is only set when the shop setting asks for it. In that case every
                // mapped status except OFFEN and STORNO counts as paid, so "shipped" gives true
                // while "pending" and "cancelled" give false.
                if (shopSettings.ZahlungUebernehmen)
                {
                    bestellung.Bezahlt = MapStatus(Status) != Draderel.Common.Enums.Status.OFFEN && MapStatus(Status) != Draderel.Common.Enums.Status.STORNO;
                }

                // Each item first becomes a plain article keyed by its product id, and is swapped
                // for a variant article only when it carries a usable variant id.
                foreach (var item in Items)
                {
                    var artikel = new Artikel()
                    {
                        ShopId = item.ProductId.ToString(),
                        ArtikelNummer = item.ProductArtNo,
                        Name = item.Name,
                        Hinweis = item.NameAdd,
                        Menge = (decimal)item.Qty,
                        Preis = (decimal)item.Preis,
                        GesamtPreis = (decimal)item.PreisSum,
                        MwSt = schluesselSteuerMapping[item.Tax]
                    };
                    // Runs for the base article of every item, before and regardless of the
                    // variant check.
                    UArtikel.UpdateFromShopId(unicorn, shop, artikel);

                    // Variant
                    if (TextUtils.HasContent(item.VariantId) && !item.VariantId.Equals("0")
                        && TextUtils.ExtractDigitsToInt(TextUtils.ExtractNumbers(item.VariantId)) > 0)
                    {
                        // Reached only when VariantId is non-empty, is not "0" and its extracted
                        // number is above zero; otherwise the plain article is kept. The variant
                        // copies the item fields and points to a parent that carries only the
                        // product id.
                        var vakoArtikel = new VakoArtikel(artikel, shopSettings.InheritAttributeToParent) {
                            ShopId = item.VariantId,
                            ArtikelNummer = item.ProductArtNo,
                            Name = item.Name,
                            Hinweis = item.NameAdd,
                            Menge = (decimal)item.Qty,
                            Preis = (decimal)item.Preis,
                            GesamtPreis = (decimal)item.PreisSum,
                            MwSt = schluesselSteuerMapping[item.Tax],
                            Parent = new Artikel() {ShopId = item.ProductId}
                        };

                        // The parent update is wrapped in ExceptionUtils.DoCatched, unlike the
                        // other database calls in this loop.
                        ExceptionUtils.DoCatched(() => UArtikel.UpdateFromShopId(unicorn, shop, vakoArtikel.Parent));

                        // Two variant updates are tried in order, first by variant id and parent,
                        // then by attribute values, and a hit in either clears the note. If both
                        // fail, the variant is still used and keeps NameAdd as its note when that
                        // has content.
                        if (UVariant.UpdateFromShopIdAndParent(unicorn, shop, vakoArtikel))
                        {
                            artikel = vakoArtikel;
                            artikel.Hinweis = string.Empty;
                        }
                        else if (UVariant.UpdateFromEigenschaftsWerte(unicorn, shop, vakoArtikel))
                        {
                            artikel = vakoArtikel;
                            artikel.Hinweis = string.Empty;
                        }
                        else
                        {
                            artikel = vakoArtikel;
                            if (TextUtils.HasContent(item.NameAdd))
                            {
                                artikel.Hinweis = item.NameAdd;
                            }
                        }
                    }

                    // The final article number comes from UMapping for whichever article, plain or
                    // variant, was chosen above.
                    artikel.ArtikelNummer = UMapping.GetMapping(unicorn, shop, artikel);

                    bestellung.Artikel.Add(artikel);
                }

                // At most one coupon per order; its total becomes the discount.
                if (Coupon != null)
                {
                    bestellung.Gutscheine.Add(new Gutschein()
                    {
                        GutscheinNummer = Coupon.CouponId,
                        Rabatt = (decimal)Coupon.Total,
                        Code = Coupon.Code,
                        Bemerkung = Coupon.Comment
                    });
                }

                return bestellung;
            }
            catch (Exception e)
            {
                Log.ReleaseVerbose("Error on converting rakuten result to bestellung");
                Log.Warning(e, shop);
            }

            return null;
        }

        /// <summary>
        /// Any status outside the five listed, including null, throws ArgumentException, which
        /// ToBestellung catches and turns into a null order.
        /// </summary>
        private static Draderel.Common.Enums.Status MapStatus(string status)
        {
            switch (status)
            {
                case "pending":
                    return Draderel.Common.Enums.Status.OFFEN;
                case "editable":
                    return Draderel.Common.Enums.Status.BEARBEITUNG;
                case "shipped":
                    return Draderel.Common.Enums.Status.VERSANDT;
                case "payout":
                    return Draderel.Common.Enums.Status.BEZAHLUNG;
                case "cancelled":
                    return Draderel.Common.Enums.Status.STORNO;
                default:
                    throw new ArgumentException("No mapping for Status " + status);
            }
        }
        
        /// <summary>
        /// Only the exact strings "Herr" and "Frau" are recognized; null or any other value gives
        /// UNBEKANNT.
        /// </summary>
        private static Geschlecht MapGeschlecht(string geschlecht)
        {
            switch (geschlecht)
            {
                case "Herr":
                    return Geschlecht.HERR;
                case "Frau":
                    return Geschlecht.FRAU;
                default:
                    return Geschlecht.UNBEKANNT;
            }
        }
        /// <summary>
        /// A missing country stays null instead of being passed to the ISO lookup.
        /// </summary>
        private static Land MapLand(string land)
        {
            if (land == null)
            {
                return null;
            }
            return Land.GetLandFromIso(land);
        }

        /// <summary>
        /// Several codes share a target; for example, "ELV" and "ELV-AT" both give LASTSCHRIFT.
        /// Null or any unlisted code gives ANDERES.
        /// </summary>
        private static Zahlungsart MapZahlungsart(string zahlungsart)
        {
            switch (zahlungsart)
            {
                case "PP": return Zahlungsart.PAYPAL;
                case "CC": return Zahlungsart.MASTERCARD;
                case "ELV": case "ELV-AT": return Zahlungsart.LASTSCHRIFT;
                case "SUE": return Zahlungsart.SOFORTUEBERWEISUNG;
                case "CB": return Zahlungsart.KREDITKARTE;
                case "INV": case "INV-AT": return Zahlungsart.NACHNAHME;
                case "PAL": return Zahlungsart.RECHNUNG;
                case "GP": return Zahlungsart.BARZAHLEN;
                case "KLA": return Zahlungsart.KLARNA_RECHNUNG;
                case "MPA": return Zahlungsart.VORKASSE;
                case "BAR": return Zahlungsart.VOR_ORT;
                case "YAP": return Zahlungsart.YAPITAL;
                case "PDK": return Zahlungsart.PAYDIREKT;
                default: return Zahlungsart.ANDERES;
            }
        }
    }
}
