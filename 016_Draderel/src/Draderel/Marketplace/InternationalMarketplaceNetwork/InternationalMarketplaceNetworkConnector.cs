/*
 * Connects one shop to an order API that covers several marketplaces. It pulls purchase orders in
 * pages, confirms open orders, reports shipments with tracking data, cancels orders and checks
 * credentials. Orders are read through GetBestellungen, which the Bestellungen property calls page
 * by page; open orders are confirmed right away through SetAuftragsbestätigung, and some whose
 * confirmation fails are still returned. The shipment and cancel calls first read the order's ETag
 * with a HEAD request and send it back as If-Match, which ties each write to the order version
 * just read. The access and _shopSettings fields are filled in OnCreate and shared by every
 * request, and ValidateCredentials replaces access with the credentials it checks.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Marketplace.Enums;
using Draderel.Marketplace.InternationalMarketplaceNetwork.Model;
using Draderel.Utils;
using static Draderel.Utils.ApiRequest;
using Status = Draderel.Common.Enums.Status;

namespace Draderel.Marketplace.InternationalMarketplaceNetwork
{
    /// <summary>
    /// Implements the order side of the connector base class. The article and attribute members
    /// return null or empty results, so only order listing, confirmation, shipment and cancellation
    /// reach the API.
    /// </summary>
    public class InternationalMarketplaceNetworkConnector : MarketplaceConnector
    {
        /// <summary>
        /// In this custom format T and Z are literal characters, not format specifiers. Callers
        /// convert to UTC before formatting, so the trailing Z matches the value: year-month-day,
        /// then T, then hours:minutes:seconds, then Z.
        /// </summary>
        private const string DATETIME_FORMAT = "yyyy-MM-ddTHH:mm:ssZ";
        /// <summary>
        /// Sent as page_size in every list request and also used by Bestellungen as the step
        /// between offsets, so changing it changes both the page length and the paging step
        /// together.
        /// </summary>
        private const int PAGE_SIZE = 100;
        /// <summary>
        /// Typed view of the shop settings, set in OnCreate and passed into every order conversion
        /// in GetBestellungen.
        /// </summary>
        private InternationalMarketplaceNetworkShopSettings _shopSettings;
        /// <summary>
        /// Credentials used by every request built in this class; set in OnCreate and overwritten
        /// by the parameter-based ValidateCredentials overload.
        /// </summary>
        private InternationalMarketplaceNetworkAccess access;
        public const string DEV_PROD_MERCHANT_CODE = "YOUR_MERCHANT_CODE";
        public const string DEV_PROD_PRIMARY_TOKEN = "YOUR_PRIMARY_TOKEN";

        /// <summary>
        /// Maps each of the five marketplace codes to a tax rate for ToBestellung. The same five
        /// keys appear in the two tables below and in the orderState arrays that GetBestellungen
        /// and ValidateCredentials send as filters.
        /// </summary>
        private static readonly Dictionary<string, Steuer> DEFAULT_TAXES = new Dictionary<string, Steuer>
        {
            { "E1", Steuer.MwSt22 },
            { "C1", Steuer.MwSt20 },
            { "E2", Steuer.MwSt19 },
            { "R1", Steuer.MwSt19 },
            { "B1", Steuer.MwSt21 }
        };

        /// <summary>
        /// Marketplace name strings, reached by code through MARKETPLACE_CODES.
        /// </summary>
        public const string EPRICE = "ePrice";
        public const string CDISCOUNT = "CDiscount";
        public const string EMAG = "eMag";
        public const string REAL = "real";
        public const string BOL = "bol";

        /// <summary>
        /// Code-to-name table handed to ToBestellung together with the tax and payment tables.
        /// </summary>
        private static readonly Dictionary<string, string> MARKETPLACE_CODES = new Dictionary<string, string>
        {
            { "E1", EPRICE },
            { "C1", CDISCOUNT },
            { "E2", EMAG },
            { "R1", REAL },
            { "B1", BOL },
        };

        /// <summary>
        /// Code-to-payment-method table handed to ToBestellung, giving each marketplace code its
        /// own payment method value.
        /// </summary>
        private static readonly Dictionary<string, Zahlungsart> MARKETPLACE_ZAHLUNGSARTEN = new Dictionary<string, Zahlungsart>
        {
            { "E1", Zahlungsart.InternationalMarketplaceNetworkEPrice},
            { "C1", Zahlungsart.InternationalMarketplaceNetworkCDiscount},
            { "E2", Zahlungsart.InternationalMarketplaceNetworkEMag},
            { "R1", Zahlungsart.InternationalMarketplaceNetworkReal},
            { "B1", Zahlungsart.InternationalMarketplaceNetworkBol},
        };

        /// <summary>
        /// Registers the connector name and the three features it offers: fetching orders, order
        /// confirmation and shipping labels.
        /// </summary>
        public InternationalMarketplaceNetworkConnector(UShop shop)
            : base(shop, "InternationalMarketplaceNetwork",
                Features.GetBestellung,
                Features.SetAuftragsbestätigung,
                Features.AllowCreateShippingLabels)
        {
            {
                // The inherited list is emptied first, so the connector reports only its single
                // generic payment method as supported. Orders can still carry the per-marketplace
                // methods from MARKETPLACE_ZAHLUNGSARTEN.
                SupportedZahlungsarten.Clear();
                SupportedZahlungsarten.Add(Zahlungsart.InternationalMarketplaceNetwork);
            }
        }

        /// <summary>
        /// Confirmation is always requested; GetBestellungen confirms open orders itself while it
        /// fetches them.
        /// </summary>
        public override OrderBestätigung OrderBestätigungsMethode => OrderBestätigung.Immer;

        public override int MaxPicturesOnMarketplace => 10;

        public override void OnCreate()
        {
            // The base class runs first so that ShopSettings is in place before it is converted
            // below.
            base.OnCreate();

            // These two fields are assigned only here and in ValidateCredentials. The request
            // methods read them, so OnCreate has to run before any order call.
            _shopSettings = ShopSettings.To<InternationalMarketplaceNetworkShopSettings>();
            access = ShopSettings.Access.To<InternationalMarketplaceNetworkAccess>();
        }

        #region GetArtikel

        /// <summary>
        /// Article lookup is not offered by this connector; every call returns null, whatever the
        /// arguments.
        /// </summary>
        public override Artikel GetArtikel(Artikel artikel, bool getForCheckIfAddIsNeedet = false)
        {
            return null;
        }

        #endregion

        #region GetBestellung

        /// <summary>
        /// Fetches one page of orders starting at offset, converts them, confirms the open ones and
        /// returns the orders to hand on. Failures are logged and never thrown: the outer catch
        /// returns whatever was collected so far, and Bestellungen reads an empty result as the end
        /// of paging.
        /// </summary>
        private List<Bestellung> GetBestellungen(int offset)
        {
            // Orders returned to the caller. Orders with status Offen wait in the second list
            // until their confirmation has been tried.
            var bestellungen = new List<Bestellung>();
            var bestellungenWaitingForAcceptation = new List<Bestellung>();
            try
            {
                // The configured look-back period is capped at one year: a setting of 500 days
                // gives 365, and a setting of 30 stays 30.
                var unhandledDaysToPull = Math.Min((int)ShopSettings.BestellungZeitraum, 365);

                var orderType = "Purchase";
                // The same five codes as the keys of the lookup tables, so only orders from those
                // marketplaces are requested.
                var orderState = new[] { "C1", "E1", "R1", "B1", "E2" };

                // The window starts at now minus the look-back days. The value is converted to UTC
                // before formatting so that the literal Z in DATETIME_FORMAT is correct.
                var now = DateTime.Now;
                now = now.AddDays(unhandledDaysToPull * -1);
                now = now.ToUniversalTime();
                var pullOrdersUpdatedFrom = now.ToString(DATETIME_FORMAT);

                // The window end is the current time, read again rather than taken from the
                // shifted start value.
                now = DateTime.Now;
                now = now.ToUniversalTime();
                var pullOrdersUpdatedTo = now.ToString(DATETIME_FORMAT);

                // Only orders in these four statuses are listed; orders in any other status are
                // left out of the request.
                var filterOrderStatuses = new[] { "New", "Pending", "InProgress", "Received" };

                // The property names of this anonymous object become the JSON field names of the
                // filter, so renaming a property changes the request the API receives.
                var filter = new
                {
                    order_type = orderType,
                    order_state = orderState,
                    pull_orders_updated_from = pullOrdersUpdatedFrom,
                    pull_orders_updated_to = pullOrdersUpdatedTo,
                    filter_order_status = filterOrderStatuses,
                    page_size = PAGE_SIZE,
                    offset = offset // = start position for request
                };
                // Null properties would be left out of the JSON. Every filter value here is set,
                // so all fields are sent.
                var serializeSettings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
                var filterJson = JsonConvert.SerializeObject(filter, serializeSettings);

                // The serialized filter is attached through WithManualQuery and posted to the
                // orders list/full endpoint.
                var request = InternationalMarketplaceNetworkRequest.CreateRequest("orders", "list/full", Shop, access)
                    .WithManualQuery(filterJson);
                // The debug callback is left empty, and the request is made over TLS 1.2.
                var response = request.Post<InternationalMarketplaceNetworkBestellungQuery>(
                    debugResult =>
                {
                },
                    SecurityProtocolLevel.Tls12);

                // Handle takes an error callback, a result callback and a header callback; only
                // the first two do any work here.
                response.Handle(
                    apiError =>
                    {
                        // All API errors are joined into one warning, one error per line, instead
                        // of one warning each.
                        var error = string.Empty;
                        foreach (var itemError in apiError)
                        {
                            error += $"{itemError}\r\n";
                        }
                        var message = $"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(GetBestellungen)}()\r\n" + error;
                        Log.Warning(message, Shop);
                    },
                    ((InternationalMarketplaceNetworkBestellungQuery apiResult) =>
                    {
                        // A second try inside the result callback catches problems while walking
                        // the response and logs them with their own message.
                        try
                        {
                            //https://sellerportal.int-mkp-prod.com/api_doc/index.html?shell#/paths/~1orders~1list~1full/post
                            if (apiResult.PaginationResult != null)
                            {
                                // A count of zero or a missing Orders list leaves both lists
                                // empty, so the page comes back empty.
                                var totalOrderCount = apiResult.PaginationResult.TotalEntryCout;
                                if (totalOrderCount > 0)
                                {
                                    if (apiResult.Orders != null)
                                    {
                                        foreach (var order in apiResult.Orders)
                                        {
                                            try
                                            {
                                                // The conversion uses the three code tables and both
                                                // views of the settings. A null result skips the
                                                // order without a warning.
                                                var bestellung = order.ToBestellung(Shop, ShopSettings, DEFAULT_TAXES, MARKETPLACE_CODES, _shopSettings, MARKETPLACE_ZAHLUNGSARTEN);
                                                if (bestellung == null)
                                                {
                                                    continue;
                                                }
                                                // In editable order mode, unconfirmed orders are
                                                // dropped here; in any other mode an Unbestätigt
                                                // order falls through to the last branch and is
                                                // returned. Orders with status Offen go to the
                                                // confirmation list, and every other status goes
                                                // straight to the result. Both lists keep only the
                                                // first order seen for a given ShopId.
                                                if (bestellung.BestellStatus == Status.Unbestätigt && ShopSettings.BestellungArt == ShopSettings.BestellungArtEnum.Editable)
                                                {
                                                    continue;
                                                }
                                                else if (bestellung.BestellStatus == Status.Offen)
                                                {
                                                    if (!bestellungenWaitingForAcceptation.Any(b => b.ShopId == bestellung.ShopId))
                                                    {
                                                        bestellungenWaitingForAcceptation.Add(bestellung);
                                                    }
                                                }
                                                else if (!bestellungen.Any(b => b.ShopId == bestellung.ShopId))
                                                {
                                                    bestellungen.Add(bestellung);
                                                }
                                            }
                                            catch (Exception e)
                                            {
                                                // A failure on one order is logged together with
                                                // that order, and the loop goes on with the next
                                                // one.
                                                Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(GetBestellungen)}()\r\n - order: {order}\r\n{e.Message}", Shop);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(GetBestellungen)}()\r\nCould not get orders\r\n{e.Message}", Shop);
                        }
                    }),
                    header =>
                    {
                    },
                    Unicorn, Shop, ShopSettings);

                // Each open order is confirmed with the marketplace. A confirmed order is only
                // logged and is not added to the returned list.
                foreach (var bestellung in bestellungenWaitingForAcceptation)
                {
                    try
                    {
                        // BestellVersandInfo wraps the order so it can be passed as the info
                        // argument. SetAuftragsbestätigung needs Option1 and Option2 to hold the
                        // marketplace code and the ETag; otherwise it reports an error and the
                        // fallback below runs.
                        var info = new BestellVersandInfo(bestellung);
                        SetAuftragsbestätigung(info,
                            onSuccess: onSuccess =>
                            {
                            Log.Info($"Set Auftragsbestätigung for {bestellung}", Shop);
                            },
                            onError: onError =>
                            {
                                // Each confirmation error is logged on its own.
                                foreach (var error in onError)
                                {
                                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(GetBestellungen)}()\r\nCould not set auftragsbestätigung for {bestellung}\r\n{error}\r\nAddet to normals orders as fallback", Shop);
                                }

                                // In editable mode an order whose confirmation failed is not
                                // returned at all.
                                if (ShopSettings.BestellungArt == ShopSettings.BestellungArtEnum.Editable)
                                {
                                    return;
                                }

                                // The order is dropped in two cases: it has no customer, no
                                // billing address and no delivery address, or any one of those
                                // that is present has no first name, company or last name.
                                // Example: a billing address with only a company passes, but a
                                // delivery address with all three fields blank drops the order
                                // even if the customer has a name.
                                var toEmpty = false;
                                if (bestellung.Kunde == null
                                     && bestellung.Rechnungsanschrift == null
                                     && bestellung.Lieferanschrift == null)
                                {
                                    toEmpty = true;
                                }
                                if (!toEmpty)
                                {
                                    if (bestellung.Kunde != null
                                        && !bestellung.Kunde.Vorname.HasContent()
                                        && !bestellung.Kunde.Firma.HasContent()
                                        && !bestellung.Kunde.Nachname.HasContent())
                                    {
                                        toEmpty = true;
                                    }
                                }
                                if (!toEmpty)
                                {
                                    if (bestellung.Rechnungsanschrift != null
                                        && !bestellung.Rechnungsanschrift.Vorname.HasContent()
                                        && !bestellung.Rechnungsanschrift.Firma.HasContent()
                                        && !bestellung.Rechnungsanschrift.Nachname.HasContent())
                                    {
                                        toEmpty = true;
                                    }
                                }
                                if (!toEmpty)
                                {
                                    if (bestellung.Lieferanschrift != null
                                        && !bestellung.Lieferanschrift.Vorname.HasContent()
                                        && !bestellung.Lieferanschrift.Firma.HasContent()
                                        && !bestellung.Lieferanschrift.Nachname.HasContent())
                                    {
                                        toEmpty = true;
                                    }
                                }

                                if (toEmpty)
                                {
                                    return;
                                }

                                // Otherwise the order is added as a fallback. The ShopId check
                                // keeps an order that is already in the result from being added
                                // twice.
                                if (!bestellungen.Any(b => b.ShopId == bestellung.ShopId))
                                {
                                    bestellungen.Add(bestellung);
                                }
                            });
                    }
                    catch (Exception e)
                    {
                        // An exception thrown for one order is logged, and the loop moves on to
                        // the next open order.
                        Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(GetBestellungen)}()\r\nCould not set auftragsbestätigung\r\n{e.Message}", Shop);
                    }
                }
            }
            catch (Exception e)
            {
                // Errors raised before or during the list request end up here, and the method
                // still returns what it has collected.
                Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(GetBestellungen)}()\r\nCould not get order summary\r\n{e.Message}", Shop);
            }
            return bestellungen;
        }

        //see: https://sellerportal.int-mkp-preprod.com/api_doc/index.html?shell#/paths/~1orders~1%7Bmarketplace_code%7D~1%7Bmarketplace_order_id%7D/get

        private void GetETag(Bestellung bestellung, Action<string> onSuccess, Action<List<ItemError>> onError)

        {
            // Reads the current ETag of one order with a HEAD request to orders/{marketplace
            // code}/{ShopId}. It stores the ETag in bestellung.Option2 and passes it to onSuccess.
            // Each failed input check sends an UnknownWarning to onError and returns.
            try
            {
                if (bestellung == null)
                {
                    onError(ItemError.Sonstiges.UnknownWarning.ToList());
                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(GetETag)}(): bestellung was null!", Shop);
                    return;
                }

                if (!bestellung.Option1.HasContent())
                {
                    onError(ItemError.Sonstiges.UnknownWarning.ToList());
                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(GetETag)}(): bestellung.Option1 (marketplaceCode) was null!", Shop);
                    return;
                }
                if (!bestellung.ShopId.HasContent())
                {
                    onError(ItemError.Sonstiges.UnknownWarning.ToList());
                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(GetETag)}(): bestellung.ShopId was null or empty!", Shop);
                    return;
                }

                // Option1 holds the marketplace code and ShopId holds the marketplace order id;
                // together they form the order path.
                var marketplaceCode = bestellung.Option1.ToString();
                var marketplaceOrderId = bestellung.ShopId;
                //https://sellerportal.int-mkp-preprod.com/api_docs/v1.0/view.html
                var request = InternationalMarketplaceNetworkRequest.CreateRequest("orders", marketplaceCode + "/" + marketplaceOrderId, Shop, access)
                    .Head(SecurityProtocolLevel.Tls12);
                // An API error is only logged here and onError is not called, so a caller's ETag
                // variable keeps its starting value.
                request.Handle(
                    apiError =>
                    {
                        var error = string.Empty;
                        foreach (var itemError in apiError)
                        {
                            error += $"{itemError}\r\n";
                        }
                        var message = $"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(GetETag)}()\r\n" + error;
                        Log.Warning(message, Shop);
                    },
                    ((string apiResult) =>
                    {
                        //ignore, because we only need header
                    }),
                    header =>
                    {
                        // The ETag header is the whole reason for the call. Storing it in Option2
                        // lets SetAuftragsbestätigung read it later from the same order object.
                        var key = "ETag";
                        if (header.ContainsKey(key))
                        {
                            var value = header[key];
                            bestellung.Option2 = value;
                            onSuccess(value);
                        }
                        else
                        {
                            // A missing header is logged and reported through onError, so the
                            // caller learns that no ETag was read.
                            var itemError = new ItemError(new Exception("Could not get ETag, header key was missing"), false);
                            Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(GetETag)}()\r\nCould not get ETag, header key ({key}) was missing for bestellung {bestellung}", Shop);
                            onError(itemError.ToList());
                        }
                    },
                    Unicorn, Shop, ShopSettings);
            }
            catch (Exception e)
            {
                // A thrown exception still reaches the caller, as an UnknownWarning through
                // onError.
                Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetAuftragsbestätigung)}():\r\n{e.Message}", Shop);
                onError(ItemError.Sonstiges.UnknownWarning.ToList());
            }
        }

        /// <summary>
        /// Returns all pages of orders for the configured period, fetched again on every read of
        /// the property.
        /// </summary>
        public override List<Bestellung> Bestellungen
        {
            get
            {
                var result = new List<Bestellung>();
                // The first page is requested with offset 1, and each later request adds PAGE_SIZE.
                // The value is passed unchanged as the "offset" field of the list filter.
                var offset = 1;
                List<Bestellung> bestellungenWithOffset;
                // Pages are requested at offset 1, 101, 201 and so on until a call returns an empty
                // list. GetBestellungen catches its own failures and returns whatever it has
                // gathered, so a failed call, or a page whose orders were all skipped, also ends
                // paging.
                while ((bestellungenWithOffset = GetBestellungen(offset)).Count > 0)
                {
                    // Pages are appended in the order they arrive. The ShopId check in
                    // GetBestellungen works within one page only, so duplicates across pages are
                    // not filtered out.
                    result.AddRange(bestellungenWithOffset);
                    offset += PAGE_SIZE;
                }
                return result;
            }
        }
        #endregion

        #region SetAuftragsbestätigung

        /// <summary>
        /// Confirms one order with a POST to orders/{code}/{ShopId}/accept and sends the ETag from
        /// Option2 as If-Match. Each missing input is reported through onError with an
        /// UnknownWarning and a warning that names the field.
        /// </summary>
        public override void SetAuftragsbestätigung(BestellungsInfo info, Action<Bestellung> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                if (info == null)
                {
                    onError(ItemError.Sonstiges.UnknownWarning.ToList());
                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetAuftragsbestätigung)}(): info was null!", Shop);
                    return;
                }
                if (info.Bestellung == null)
                {
                    onError(ItemError.Sonstiges.UnknownWarning.ToList());
                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetAuftragsbestätigung)}(): info.Bestellung was null!", Shop);
                    return;
                }
                if (!info.Bestellung.Option1.HasContent())
                {
                    onError(ItemError.Sonstiges.UnknownWarning.ToList());
                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetAuftragsbestätigung)}(): info.Bestellung.Option1 (marketplaceCode) was null!", Shop);
                    return;
                }
                // Option2 must already hold an ETag. This method does not read one itself, unlike
                // the ship and cancel paths.
                if (!info.Bestellung.Option2.HasContent())
                {
                    onError(ItemError.Sonstiges.UnknownWarning.ToList());
                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetAuftragsbestätigung)}(): info.Bestellung.Option2 (eTag) was null!", Shop);
                    return;
                }
                if (!info.Bestellung.ShopId.HasContent())
                {
                    onError(ItemError.Sonstiges.UnknownWarning.ToList());
                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetAuftragsbestätigung)}(): info.Bestellung.ShopId was null or empty!", Shop);
                    return;
                }

                var marketplaceCode = info.Bestellung.Option1.ToString();
                var eTag = info.Bestellung.Option2.ToString();
                var marketplaceOrderId = info.Bestellung.ShopId;

                //https://sellerportal.int-mkp-preprod.com/api_docs/v1.0/view.html
                var request = InternationalMarketplaceNetworkRequest.CreateRequest("orders", marketplaceCode + "/" + marketplaceOrderId + "/accept", Shop, access)
                    .WithHeader("If-Match", eTag);
                // The request has no body; the path and the If-Match header carry everything.
                var result = request.Post(SecurityProtocolLevel.Tls12);

                var errors = new List<ItemError>();
                // success starts true and only the error callback clears it, so a response without
                // errors counts as accepted. The flag is read right after Handle, so the code
                // expects the callback to have run by then.
                var success = true;
                result.Handle(
                    apiError =>
                    {
                        success = false;
                        errors.AddRange(apiError);
                    }
                );

                if (success)
                {
                    // No updated order is passed back; onSuccess receives null.
                    onSuccess(null);
                }
                else
                {
                    onError(errors);
                }
            }
            catch (Exception e)
            {
                Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetAuftragsbestätigung)}():\r\n{e.Message}", Shop);
                onError(ItemError.Sonstiges.UnknownWarning.ToList());
            }
        }

        #endregion

        #region SetVersendet

        /// <summary>
        /// Translates the internal carrier value into the carrier name the API expects. Some names
        /// come from nameof, so renaming such an enum member changes the string sent. Values
        /// without a case, such as VersandDienstleister.Other, return null, and SetVersendet takes
        /// null as the signal for its tracking-link fallback.
        /// </summary>
        private static string MapVersandDienstleister(VersandDienstleister versandDienstleister)
        {
            switch (versandDienstleister)
            {
                case VersandDienstleister.Dp: return "DeutschePost";
                case VersandDienstleister.Gls: return "GLS";
                case VersandDienstleister.Tnt: return "TNT";
                case VersandDienstleister.Ups: return "UPS";
                case VersandDienstleister.Dpd: return "DPD";
                case VersandDienstleister.Fedex: return "FEDEX";

                case VersandDienstleister.Dhl: return "DHL";
                case VersandDienstleister.Hermes: return nameof(VersandDienstleister.Hermes);
                //https://sellerportal.int-mkp-prod.com/api_docs/v1.0/view.html #/Shipping%20methods
                case VersandDienstleister.FourPx: return "4PX";
                case VersandDienstleister.BPost: return "Bpost";
                case VersandDienstleister.ChinaEms: return "ChinaEMSePacket";
                case VersandDienstleister.ChinaPost: return nameof(VersandDienstleister.ChinaPost);
                case VersandDienstleister.Chronopost: return nameof(VersandDienstleister.Chronopost);
                case VersandDienstleister.CneExpress: return "CNEExpress";
                case VersandDienstleister.ColisPrive: return nameof(VersandDienstleister.ColisPrive);
                case VersandDienstleister.Colissimo: return nameof(VersandDienstleister.Colissimo);
                case VersandDienstleister.Geodis: return "GEODIS";
                case VersandDienstleister.LaPoste: return "LaPosteCourrier";
                case VersandDienstleister.MalaysiaPost: return nameof(VersandDienstleister.MalaysiaPost);
                case VersandDienstleister.MondialRelay: return nameof(VersandDienstleister.MondialRelay);
                case VersandDienstleister.PostNl: return "PostNL";
                case VersandDienstleister.RelaisColis: return nameof(VersandDienstleister.RelaisColis);
                case VersandDienstleister.RoyalMail: return nameof(VersandDienstleister.RoyalMail);
                case VersandDienstleister.SfExpress: return "SFExpress";
                case VersandDienstleister.SfcService: return "SFCService";
                case VersandDienstleister.SingaporePost: return nameof(VersandDienstleister.SingaporePost);
                case VersandDienstleister.Usps: return "USPS";
                case VersandDienstleister.Yanwen: return nameof(VersandDienstleister.Yanwen);

                case VersandDienstleister.Amati: return "AMATI";
                case VersandDienstleister.Brtid: return "BRTID";
                case VersandDienstleister.Brtrifmit: return "BRTRIFMIT";
                case VersandDienstleister.Brtsped: return "BRTSPED";
                case VersandDienstleister.Correos: return "CORREOS";
                case VersandDienstleister.Energo: return "ENERGO";
                case VersandDienstleister.Fercam: return "FERCAM";
                case VersandDienstleister.Nexive: return "NEXIVE";
                case VersandDienstleister.PostItaliane: return "ItalianPost";
                case VersandDienstleister.Sda: return "SDA";
                case VersandDienstleister.SgtFlyer: return "SGTFlyer";
                case VersandDienstleister.Tecnotrans: return "TECNOTRANS";

                case VersandDienstleister.Bursped: return nameof(VersandDienstleister.Bursped);
                case VersandDienstleister.Cargoline: return nameof(VersandDienstleister.Cargoline);
                case VersandDienstleister.ComputerUniverse: return "Computeruniverse";
                case VersandDienstleister.Dachser: return nameof(VersandDienstleister.Dachser);
                case VersandDienstleister.DhlFreight: return "DHLFreight";
                case VersandDienstleister.Dtl: return "dtl";
                case VersandDienstleister.Emons: return nameof(VersandDienstleister.Emons);
                case VersandDienstleister.Gel: return "GEL";
                case VersandDienstleister.Hellmann: return nameof(VersandDienstleister.Hellmann);
                case VersandDienstleister.Ids: return "IDSLogistik";
                case VersandDienstleister.Iloxx: return nameof(VersandDienstleister.Iloxx);
                case VersandDienstleister.KuehneNagel: return nameof(VersandDienstleister.KuehneNagel);
                case VersandDienstleister.Rhenus: return nameof(VersandDienstleister.Rhenus);
                case VersandDienstleister.Schenker: return nameof(VersandDienstleister.Schenker);
                case VersandDienstleister.SpeditionGuettler: return nameof(VersandDienstleister.SpeditionGuettler);
            }
            return null;
        }

        /// <summary>
        /// Reports a shipment for the order using the first delivery note that leads to a
        /// successful call. Each delivery note sends its first shipping info that has a tracking
        /// number, either with a mapped carrier code or, when the carrier has no code, with a
        /// carrier name and tracking link. The first success calls onSuccess(null) and ends the
        /// method; otherwise the collected errors go to onError.
        /// </summary>
        public override void SetVersendet(BestellVersandInfo bestellVersandInfo, Action<VersandInfo> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                if (bestellVersandInfo == null)
                {
                    onError(ItemError.Sonstiges.UnknownWarning.ToList());
                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetVersendet)}(): bestellVersandInfo was null!", Shop);
                    return;
                }
                if (bestellVersandInfo.Bestellung == null)
                {
                    onError(ItemError.Sonstiges.UnknownWarning.ToList());
                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetVersendet)}(): bestellVersandInfo.Bestellung was null!", Shop);
                    return;
                }
                if (!bestellVersandInfo.Bestellung.Option1.HasContent())
                {
                    onError(ItemError.Sonstiges.UnknownWarning.ToList());
                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetVersendet)}(): bestellVersandInfo.Bestellung.Option1 (marketplaceCode) was null!", Shop);
                    return;
                }
                if (!bestellVersandInfo.Bestellung.ShopId.HasContent())
                {
                    onError(ItemError.Sonstiges.UnknownWarning.ToList());
                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetVersendet)}(): bestellVersandInfo.Bestellung.ShopId was null or empty!", Shop);
                    return;
                }

                var marketplaceCode = bestellVersandInfo.Bestellung.Option1.ToString();
                // Filled by the GetETag callbacks below before each send; stays empty if no ETag
                // has been read.
                var eTag = string.Empty;
                var marketplaceOrderId = bestellVersandInfo.Bestellung.ShopId;

                // Once a successful call sets this flag, the loop ends after that delivery note.
                var success = false;
                var errors = new List<ItemError>();

                foreach (var lieferscheinVersandInfo in bestellVersandInfo.LieferscheinVersandInfos)
                {
                    // Delivery notes with no shipping infos, or with none that has a tracking
                    // number, are passed over.
                    if (lieferscheinVersandInfo.VersandInfos.Count <= 0)
                    {
                        continue;
                    }
                    var versandInfo = lieferscheinVersandInfo.GetFirstVersandInfoWithTrackingNumber();
                    if (versandInfo == null)
                    {
                        continue;
                    }
                    if (versandInfo.TrackingNummer.HasContent())
                    {
                        // Spaces are removed before sending, so "AB 12 34" is sent as "AB1234".
                        versandInfo.TrackingNummer = versandInfo.TrackingNummer.Replace(" ", string.Empty);
                    }
                    // TryMapVersandDienstleister gives the enum value used for the carrier code,
                    // while Versanddienstleister keeps the raw provider text for the fallback
                    // name.
                    var versanddienstleister = versandInfo.TryMapVersandDienstleister();
                    var trackingNumberProvider = versandInfo.Versanddienstleister;
                    var carrier = MapVersandDienstleister(versanddienstleister);
                    var trackingNumber = versandInfo.TrackingNummer;
                    var trackingLink = versandInfo.TrackingUrlWithFallback;
                    // Main path: a mapped carrier and a tracking number are posted to the ship
                    // endpoint. A mapped carrier without a tracking number matches neither branch,
                    // and the delivery note is skipped.
                    if (carrier.HasContent() && trackingNumber.HasContent())
                    {
                        // A fresh ETag is read for each delivery note. A failed read is only
                        // logged, and the ship request goes out with whatever eTag holds at that
                        // point.
                        GetETag(bestellVersandInfo.Bestellung,
                            onSuccess: suc =>
                            {
                                eTag = suc;
                            },
                            onError: err =>
                            {
                                foreach (var error in err)
                                {
                                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetVersendet)}():\r\n{error}", Shop);
                                }
                            });

                        // The body fields tracking_number and carrier are serialized and sent as
                        // data by PostWithQueryAsData.
                        var filter = new
                        {
                            tracking_number = trackingNumber,
                            carrier = carrier
                        };
                        var serializeSettings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
                        var filterJson = JsonConvert.SerializeObject(filter, serializeSettings);
                        var endpoint = marketplaceCode + "/" + marketplaceOrderId + "/ship";
                        var request = InternationalMarketplaceNetworkRequest.CreateRequest("orders", marketplaceCode + "/" + marketplaceOrderId + "/ship", Shop, access)
                            .WithHeader("If-Match", eTag)
                            .WithManualQuery(filterJson);
                        var result = request.PostWithQueryAsData(SecurityProtocolLevel.Tls12);
                        // Errors are collected for the final onError, and the second callback
                        // marks success.
                        result.Handle(
                            apiError =>
                            {
                                errors.AddRange(apiError);
                                Log.Warning($"Error occurred on set versendet to {endpoint}\r\nwith eTag: {eTag}\r\nand data:\r\n{filterJson}");
                            },
                            () =>
                            {
                                success = true;
                            });
                    }
                    else if (carrier == null && trackingNumber.HasContent() && trackingLink.HasContent())
                    {
                        //Fallback
                        var customCarrier = trackingNumberProvider;
                        // For Other, the provider text from the shipping info is used as the
                        // carrier name. Otherwise the enum description is used, or the enum name
                        // if there is no description.
                        if (versanddienstleister != VersandDienstleister.Other)
                        {
                            customCarrier = versanddienstleister.GetDescription().WithFallback(versanddienstleister.ToString());
                        }
                        // In the fallback, a failed ETag read is added to the errors, and
                        // SetVersendetWithTrackingUrl refuses an empty eTag with its own error.
                        GetETag(bestellVersandInfo.Bestellung,
                            suc => { eTag = suc; },
                            err => { errors.AddRange(err); });
                        SetVersendetWithTrackingUrl(marketplaceCode, marketplaceOrderId, eTag, customCarrier, trackingNumber, trackingLink,
                            () =>
                        {
                            success = true;
                        },
                            apiError =>
                        {
                            errors.AddRange(apiError);
                        });
                    }

                    // onSuccess receives null, not the shipping info that was sent.
                    if (success)
                    {
                        onSuccess(null);
                        return;
                    }
                }

                // When no delivery note reached a request, one error explains that nothing
                // matched, so onError never receives an empty list.
                if (errors.Count == 0)
                {
                    errors.Add(new ItemError(new Exception("no versand was tried to send to imn, because no versand did match the filter criteria"), false));
                }

                onError(errors);
            }
            catch (Exception e)
            {
                Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetVersendet)}():\r\n{e?.Message}", Shop);
                onError(ItemError.Sonstiges.UnknownWarning.ToList());
            }
        }

        /// <summary>
        /// Posts a shipment with carrier name, tracking number and tracking link to the order's
        /// shipWithTrackingUrl endpoint. Every argument must have content; the first empty one ends
        /// the call with an UnknownWarning, and that check also catches an ETag the caller could
        /// not read.
        /// </summary>
        private void SetVersendetWithTrackingUrl(string marketplaceCode, string marketplaceOrderId, string eTag, string carrier, string trackingNr, string trackingLink, Action onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                if (!marketplaceCode.HasContent())
                {
                    onError(ItemError.Sonstiges.UnknownWarning.ToList());
                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetVersendetWithTrackingUrl)}(): marketplaceCode was null or empty!", Shop);
                    return;
                }
                if (!marketplaceOrderId.HasContent())
                {
                    onError(ItemError.Sonstiges.UnknownWarning.ToList());
                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetVersendetWithTrackingUrl)}(): marketplaceOrderId was null or empty!", Shop);
                    return;
                }
                if (!eTag.HasContent())
                {
                    onError(ItemError.Sonstiges.UnknownWarning.ToList());
                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetVersendetWithTrackingUrl)}(): eTag was null or empty!", Shop);
                    return;
                }
                if (!carrier.HasContent())
                {
                    onError(ItemError.Sonstiges.UnknownWarning.ToList());
                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetVersendetWithTrackingUrl)}(): carrier was null or empty!", Shop);
                    return;
                }
                if (!trackingNr.HasContent())
                {
                    onError(ItemError.Sonstiges.UnknownWarning.ToList());
                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetVersendetWithTrackingUrl)}(): trackingNr was null or empty!", Shop);
                    return;
                }
                if (!trackingLink.HasContent())
                {
                    onError(ItemError.Sonstiges.UnknownWarning.ToList());
                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetVersendetWithTrackingUrl)}(): trackingLink was null or empty!", Shop);
                    return;
                }

                // The body fields are carrier, tracking_number and tracking_link, posted as data
                // with the ETag in If-Match.
                var filter = new
                {
                    carrier = carrier,
                    tracking_number = trackingNr,
                    tracking_link = trackingLink
                };
                var serializeSettings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
                var filterJson = JsonConvert.SerializeObject(filter, serializeSettings);
                //https://sellerportal.int-mkp-prod.com/api_docs/v1.0/view.html
                var request = InternationalMarketplaceNetworkRequest.CreateRequest("orders", marketplaceCode + "/" + marketplaceOrderId + "/shipWithTrackingUrl", Shop, access)
                    .WithHeader("If-Match", eTag)
                    .WithManualQuery(filterJson);
                var result = request.PostWithQueryAsData(SecurityProtocolLevel.Tls12);
                // The caller's callbacks go straight to Handle, so the caller decides what success
                // and failure mean.
                result.Handle(onError, onSuccess);
            }
            catch (Exception e)
            {
                Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetVersendetWithTrackingUrl)}():\r\n{e.Message}", Shop);
                onError(ItemError.Sonstiges.UnknownWarning.ToList());
            }
        }
        #endregion

        #region SetStorno

        /// <summary>
        /// Cancels an order. It reads the current ETag, maps the cancel reason to the API's reason
        /// text and posts that text to orders/{code}/{ShopId}/cancel with If-Match.
        /// </summary>
        public override void SetStorno(Storno storno, Action<string> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                if (storno == null)
                {
                    onError(ItemError.Sonstiges.UnknownWarning.ToList());
                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetStorno)}(): storno was null!", Shop);
                    return;
                }
                if (storno.Bestellung == null)
                {
                    onError(ItemError.Sonstiges.UnknownWarning.ToList());
                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetStorno)}(): storno.Bestellung was null!", Shop);
                    return;
                }
                if (!storno.Bestellung.Option1.HasContent())
                {
                    onError(ItemError.Sonstiges.UnknownWarning.ToList());
                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetStorno)}(): storno.Bestellung.Option1 (marketplaceCode) was null!", Shop);
                    return;
                }
                if (!storno.Bestellung.ShopId.HasContent())
                {
                    onError(ItemError.Sonstiges.UnknownWarning.ToList());
                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetStorno)}(): storno.Bestellung.ShopId was null or empty!", Shop);
                    return;
                }

                var marketplaceCode = storno.Bestellung.Option1.ToString();
                var eTag = string.Empty;
                var marketplaceOrderId = storno.Bestellung.ShopId;
                // Errors from GetETag are only logged. The check below turns a missing ETag into
                // one UnknownWarning for the caller.
                GetETag(storno.Bestellung,
                    onSuccess: suc =>
                    {
                        eTag = suc;
                    },
                    onError: err =>
                    {
                        foreach (var error in err)
                        {
                            Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetStorno)}():\r\n{error}", Shop);
                        }
                    });
                if (!eTag.HasContent())
                {
                    onError(ItemError.Sonstiges.UnknownWarning.ToList());
                    Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetStorno)}(): eTag was null or empty!", Shop);
                    return;
                }

                //https://sellerportal.int-mkp-prod.com/api_docs/v1.0/view.html
                var imnStorno = "Other";
                // Any reason without its own case is sent as "Other".
                switch (storno.Reason)
                {
                    // The reasons 006 names; the German names written here stood for these:
                    // NichtVerfügbar; AnAdresseNichtZustellbar, AdresseHatUngültigeZeichen, AdresseVergessen;
                    // FalscherHAPreis; FalschePackageInfos; EinigungMitKäufer. KäuferHatGekündigt and
                    // FraudulentOrder were sent as "Other", as the default does; AktionAbgelaufen ("BuyerCancelled")
                    // and the price/listing reasons (sent as "Other") have no reason in 006.
                    case StornoReason.LowStock: imnStorno = "NoInventory"; break;
                    case StornoReason.ShippingAddressUndeliverable: imnStorno = "ShippingAddressUndeliverable"; break;
                    case StornoReason.WrongPrice: imnStorno = "WrongPrice"; break;
                    case StornoReason.WrongProductData: imnStorno = "WrongProductInfo"; break;
                    case StornoReason.CustomerAgreement: imnStorno = "BuyerAgreement"; break;
                    default: imnStorno = "Other"; break;
                }
                // The body has a single reason field.
                var filter = new
                {
                    reason = imnStorno
                };
                var serializeSettings = new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore };
                var filterJson = JsonConvert.SerializeObject(filter, serializeSettings);
                var request = InternationalMarketplaceNetworkRequest.CreateRequest("orders", marketplaceCode + "/" + marketplaceOrderId + "/cancel", Shop, access)
                    .WithHeader("If-Match", eTag)
                    .WithManualQuery(filterJson);
                var result = request.PostWithQueryAsData(SecurityProtocolLevel.Tls12);
                var errors = new List<ItemError>();
                // Same pattern as SetAuftragsbestätigung: the call succeeds unless the error
                // callback runs, and onSuccess receives null.
                var success = true;
                result.Handle(
                    apiError =>
                    {
                        success = false;
                        errors.AddRange(apiError);
                    }
                );

                if (success)
                {
                    onSuccess(null);
                }
                else
                {
                    onError(errors);
                }
            }
            catch (Exception e)
            {
                Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(SetStorno)}():\r\n{e.Message}", Shop);
                onError(ItemError.Sonstiges.UnknownWarning.ToList());
            }
        }

        #endregion

        #region ValidateCredentials

        /// <summary>
        /// Reads the credentials from the given settings and checks them with the overload below.
        /// </summary>
        public override bool ValidateCredentials(ShopSettings shopSettingsToValidate)
        {
            var access = shopSettingsToValidate?.Access.To<InternationalMarketplaceNetworkAccess>();
            return ValidateCredentials(access.MerchantCode, access.PrimaryToken);
        }

        /// <summary>
        /// Checks the merchant code in param1 and the primary token in param2; param3 and param4
        /// are not read. Both values must be non-null and have content. The checked values replace
        /// the access field, so later requests made by this instance use them whatever the outcome
        /// of the check.
        /// </summary>
        public override bool ValidateCredentials(dynamic param1, dynamic param2 = null, dynamic param3 = null, dynamic param4 = null)
        {
            if (param1 == null)
            {
                Log.Warning($"merchantCode (param1) was null", Shop);
                return false;
            }
            if (!TextUtils.HasContent(param1))
            {
                Log.Warning($"merchantCode (param1) has no Content", Shop);
                return false;
            }
            if (param2 == null)
            {
                Log.Warning($"primaryToken (param2) was null", Shop);
                return false;
            }
            if (!TextUtils.HasContent(param2))
            {
                Log.Warning($"primaryToken (param2) has no Content", Shop);
                return false;
            }
            access = new InternationalMarketplaceNetworkAccess
            {
                MerchantCode = param1.ToString(),
                PrimaryToken = param2.ToString()
            };

            // Only the merchant code is written to the log; the token is masked.
            Log.ReleaseVerbose("Check merchantCode: " + access.MerchantCode);
            Log.ReleaseVerbose("Check primaryToken: ***");

            var success = true;
            try
            {
                // A fixed seven-day window and the first page are enough to test the credentials.
                // Apart from that, the filter mirrors GetBestellungen.
                var unhandledDaysToPull = 7;
                var orderType = "Purchase";
                var orderState = new[] { "C1", "E1", "R1", "B1", "E2" };

                var now = DateTime.Now;
                now = now.AddDays(unhandledDaysToPull * -1);
                now = now.ToUniversalTime();
                var pullOrdersUpdatedFrom = now.ToString(DATETIME_FORMAT);

                now = DateTime.Now;
                now = now.ToUniversalTime();
                var pullOrdersUpdatedTo = now.ToString(DATETIME_FORMAT);

                var filterOrderStatuses = new[] { "New", "Pending", "InProgress", "Received" };

                var filter = new
                {
                    order_type = orderType,
                    order_state = orderState,
                    pull_orders_updated_from = pullOrdersUpdatedFrom,
                    pull_orders_updated_to = pullOrdersUpdatedTo,
                    filter_order_status = filterOrderStatuses,
                    page_size = PAGE_SIZE,
                    offset = 1
                };
                // Here the filter object goes to Post directly rather than through
                // WithManualQuery. The orders are not read; only the status code matters.
                var response = InternationalMarketplaceNetworkRequest.CreateRequest("orders", "list/full", Shop, access)
                    .Post(filter, SecurityProtocolLevel.Tls12);

                // Any status outside 200 to 299 fails the check: 401 or 500 fail, while 204
                // passes.
                if (response.StatusCode < 200 || response.StatusCode >= 300)
                {
                    success=false;
                }
            }
            catch (UnauthorizedAccessException e)
            {
                Log.Warning(e, Shop);
                // An UnauthorizedAccessException whose message contains "date", in any letter
                // case, leaves success true, so the credentials count as valid. An empty message
                // or any other text fails the check.
                if (!e.Message.HasContent() || !e.Message.ToLower().Contains("date"))
                {
                    success = false;
                }
            }
            catch (Exception e)
            {
                // Any other exception is logged and fails the check.
                Log.Warning($"{nameof(InternationalMarketplaceNetworkConnector)}.{nameof(ValidateCredentials)}():\r\n{e.Message}", Shop);
                success = false;
            }
            return success;
        }

        #endregion

        #region GetAttributes

        /// <summary>
        /// Attribute and field lists are not offered for this marketplace. This method and the
        /// three Assert methods below each return a new empty collection.
        /// </summary>
        public override Dictionary<string, List<string>> GetAttributesOld(string categoryId = null)
        {
            Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();
            return result;
        }

        public override List<ArtikelBaseFields> AssertBase()
        {
            var result = new List<ArtikelBaseFields>();
            return result;
        }

        public override List<ArtikelFields> AssertArtikel()
        {
            var result = new List<ArtikelFields>();
            return result;
        }

        public override List<KategorieFields> AssertKategorien()
        {
            var result = new List<KategorieFields>();
            return result;
        }

        #endregion
    }
}
