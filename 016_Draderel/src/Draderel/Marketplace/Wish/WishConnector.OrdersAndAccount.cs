/*
 * Fetches open and cancelled orders from the marketplace order API, reports cancellations and
 * shipments back to it, checks stored credentials, and keeps the API access token current. Every
 * request is built by CreateRequest, which first calls RenewToken so the access_token parameter
 * carries the latest stored token. Responses pass through HandleApiResponse, which sends status
 * 200 or 201 (and 204 for untyped responses) to a success callback and anything else to an error
 * callback as one ItemError. Callers that see code 400 or a message containing "revoked" force a
 * renewal and repeat once with retry set to false. The token state in _access and
 * _tokenRenewalTime is shared by all calls and saved through SettingsConnector whenever a renewal
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Utils;
using Draderel.Common.Database;
using Draderel.Common.Exceptions;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Logging;
using Draderel.Common.Interface;
using Draderel.Common.Enums;

using DatabaseBestellung = Draderel.Common.Database.Unicorn.UBestellung;
using CommonBestellung = Draderel.Common.Interface.Bestellung;
using DatabaseArtikel = Draderel.Common.Database.Unicorn.UArtikel;
using OrderData = Draderel.Marketplace.Wish.Exchange.OrderData;
using CommonKategorie = Draderel.Common.Interface.Kategorie;
using SettingsConnector = Draderel.Common.SettingsConnector;
using Draderel.Utils;

namespace Draderel.Marketplace.Wish {
    /// <summary>
    /// Der Konnektor für Wish
    /// </summary>
    public partial class WishConnector : BatchMarketplaceConnector {

        #region Offene Bestellungen

        /// <summary>
        /// Ruft offene, nicht synchronisierte Bestellungen nachdem angegebenen Status ab. Abgerufene Bestellungen MÜSSEN in der Datenbank gespeichert werden.
        /// </summary>
        /// <returns></returns>
        private List<CommonBestellung> GetBestellungen(bool retry = true) {
            // Collects orders from two passes: the recent fulfil listing, and then individual
            // lookups of unfinished stored orders, which only add orders whose ShopId is not yet
            // in the list.
            var bestellungen = new List<CommonBestellung>();
            // Cutoff for the listing in local time without offset; a BestellungZeitraum of 7 gives
            // the moment seven days before now.
            var time = DateTime.Now.AddDays(-1 * ShopSettings.BestellungZeitraum).ToString("yyyy-MM-ddTHH:mm:ss");

            try {
                // A single request with limit 500 is made here; this method does not ask for
                // further pages of the listing.
                HandleApiResponse(CreateRequest("order/get-fulfill")
                    .WithQueryParameter("limit", 500)
                    .WithQueryParameter("since", time)      //  Only orders after creation time
                    .Get<Marketplace.Wish.Exchange.WishBestellungen>(),
                    errors => {
                        // On a token error the recursive call, with retry false, rebuilds the
                        // whole result including its own second pass and replaces bestellungen;
                        // the duplicate check in the second pass below then keeps this call from
                        // adding those orders twice.
                        if (retry && errors.Count > 0 && errors.Any(error => error.Code == 400 || error.Message.ToLower().Contains("revoked"))) {
                            RenewToken(true);
                            bestellungen = GetBestellungen(false);
                        }
                    }, orders => {
                        // HandleOrderData turns the listing's order data into CommonBestellung
                        // entries, which are appended in response order.
                        bestellungen.AddRange(HandleOrderData(orders.Data));
                    });
            } catch (Exception e) {
                // A failure here is only logged, so the second pass still runs with whatever the
                // first pass collected.
                Log.Warning(e, this.Shop);
            }

            try {
                // Unfinished orders of this shop within the same day window are fetched one by one
                // by their marketplace id, which reaches orders the listing above did not return.
                var unreleasedOrders = DatabaseBestellung.GetUnfinished(Unicorn, Shop, (int)ShopSettings.BestellungZeitraum);

                if(unreleasedOrders != null) {
                    foreach (var order in unreleasedOrders) {
                        HandleApiResponse(CreateRequest("order")
                            .WithQueryParameter("id", order.MarketplaceOrderId)
                            .Get<Marketplace.Wish.Exchange.WishStornoBestellungen>(),
                            errors => {
                            }, orders => {
                                // The single-order response is wrapped in a one-element list so
                                // the same HandleOrderData conversion can be reused.
                                var orderDataList = new List<OrderData> { orders.Data };
                                foreach (var bestellung in HandleOrderData(orderDataList)) {
                                    // Orders are matched by ShopId; an order already taken from
                                    // the listing keeps its first-pass version.
                                    if (!bestellungen.Any(best => best.ShopId.Equals(bestellung.ShopId))) {
                                        ExceptionUtils.DoCatched(() => {
                                            bestellungen.Add(bestellung);
                                        }, false, Log.LogLevel.Error);
                                    }
                                }
                            });
                    }
                }
                
            } catch (Exception e) {
                // The try surrounds the whole loop, so an exception from one lookup ends the pass
                // for all remaining orders while the ones already added are kept.
                Log.Warning(e, this.Shop);
            }

            return bestellungen;
        }

        #endregion Offene Bestellungen

        #region Stornos
        /// <summary>
        /// Ruft Bestellungen ab, die im Shop storniert wurden, die also im ERP storniert werden müssen. Abgerufene Stornos MÜSSEN in der Datenbank gespeichert werden.
        /// </summary>
        /// <param name="days">Anzahl an Tagen in der Vergangenheit</param>
        /// <returns></returns>
        public override List<Storno> GetStorno(int days) {
            // Starts the scan with retry enabled, so one token renewal is allowed per call.
            var stornos = GetAllStornos(days);
            return stornos;
        }

        /// <summary>
        /// Finds cancellations by re-reading each unfinished stored order from the marketplace and
        /// keeping those whose mapped status is Storniert.
        /// </summary>
        private List<Storno> GetAllStornos(int days, bool retry = true) {
            var stornos = new List<Storno>();
            // Set once a token renewal has replaced stornos with a fresh scan, so this scan does
            // not add more entries on top of it.
            var rescanned = false;

            try {
                var unreleasedOrders = DatabaseBestellung.GetUnfinished(Unicorn, Shop, days);

                if (unreleasedOrders != null) {
                    foreach (var order in unreleasedOrders) {
                        // Checked before each further order; once the recursive scan has produced
                        // the list, the remaining orders of this loop are skipped.
                        if (rescanned) {
                            break;
                        }
                        // Each lookup has its own try, so a failing order is logged and the scan
                        // moves on to the next one.
                        try {
                            HandleApiResponse(CreateRequest("order")
                                .WithQueryParameter("id", order.MarketplaceOrderId)
                                .Get<Marketplace.Wish.Exchange.WishStornoBestellungen>(),
                                errors => {
                                    // Token renewal here restarts the whole scan and replaces the
                                    // list. This can happen inside the loop, so the outer loop
                                    // stops after the replacement.
                                    if (retry && errors.Count > 0 && errors.Any(error => error.Code == 400 || error.Message.ToLower().Contains("revoked"))) {
                                        RenewToken(true);
                                        stornos = GetAllStornos(days, false);
                                        rescanned = true;
                                    }
                                }, orders => {
                                    // A response without order data produces no storno and raises
                                    // no error.
                                    if (orders.Data != null) {
                                        var orderDataList = new List<OrderData> { orders.Data };
                                        var bestellungen = HandleOrderData(orderDataList);
                                        if (bestellungen != null) {
                                            foreach (var bestellung in bestellungen) {
                                                // Orders in any other status are ignored; only
                                                // cancelled ones become Storno entries.
                                                if (bestellung.BestellStatus == Status.Storniert) {
                                                    // The reason is always Undefined; the marketplace's
                                                    // refund reason, when given, is kept only as the
                                                    // remark.
                                                    var storno = new Storno(bestellung, reason: StornoReason.Undefined);
                                                    
                                                    // This try keeps a missing order or reason object
                                                    // from losing the storno: the exception is logged
                                                    // and the storno is still added below.
                                                    try {
                                                        if (orders.Data.Bestellung.RefundedReason.HasContent()) {
                                                            storno.Bemerkung = orders.Data.Bestellung.RefundedReason;
                                                        }
                                                    } catch (Exception e) {
                                                        Log.Warning(e, this.Shop);
                                                    }

                                                    stornos.Add(storno);
                                                }
                                            }
                                        }
                                    }
                                });
                        } catch (Exception e) {
                            Log.Warning(e, this.Shop);
                        }
                    }
                }
            } catch (Exception e) {
                // If loading unfinished orders fails, the exception is logged and the list
                // gathered so far, empty in that case, is returned.
                Log.Warning(e, this.Shop);
            }
            return stornos;
        }

        #endregion Stornos

        #region Storno setzen

        /// <summary>
        /// Markiert eine Bestellung als Storniert.
        /// </summary>
        public override void SetStorno(Storno storno, Action<string> onSuccess, Action<List<ItemError>> onError) {
            // Delegates with retry enabled, so one forced token renewal may follow a token error.
            SetStornoOnMarketplace(storno, onSuccess, onError);
        }

        private void SetStornoOnMarketplace(Storno storno, Action<string> onSuccess, Action<List<ItemError>> onError, bool retry = true) {

            try {
                // Sends a refund for the order identified by its ShopId, with a fixed reason code
                // and a fixed German note asking the customer to contact support.
                HandleApiResponse(CreateRequest("order/refund")
                    .WithQueryParameter("id", storno.Bestellung.ShopId)
                    .WithQueryParameter("reason_code", "1")
                    .WithQueryParameter("reason_note", "Bitte wenden Sie sich für weitere Informationen an unseren Support.")
                    .PostWithQueryAsData(),
                    errors => {
                        // On errors other than a token problem, and on a retry that fails again,
                        // onError is invoked.
                        if (retry && errors.Count > 0 && errors.Any(error => error.Code == 400 || error.Message.ToLower().Contains("revoked"))) {
                            RenewToken(true);
                            SetStornoOnMarketplace(storno, onSuccess, onError, false);
                        } else {
                            onError.Invoke(errors);
                        }
                    }, success: () => {
                        // The refund response has no value to pass on, so onSuccess receives null.
                        onSuccess.Invoke(null);
                    });
            } catch (Exception ex) {
                Log.Warning(ex, this.Shop);
                // An exception while building or sending the request becomes one ItemError holding
                // the full exception text, with the flag set to true.
                onError.Invoke(new ItemError(ex.ToString(), true).ToList());
            }
        }

        #endregion Storno setzen

        #region Versanddaten setzen

        /// <summary>
        /// The carriers the marketplace takes for a shipment to these countries, by the name it knows them by.
        /// </summary>
        private static readonly Dictionary<Land, Dictionary<VersandDienstleister, string>> AllowedLogistikerPerCountry = new Dictionary<Land, Dictionary<VersandDienstleister, string>>
        {
            { Land.DE, new Dictionary<VersandDienstleister, string> { { VersandDienstleister.Dhl, "DHLGermany" }, { VersandDienstleister.Dp, "DeutschePost" }, { VersandDienstleister.Dpd, "DPD" }, { VersandDienstleister.Gls, "GLS" }, { VersandDienstleister.Hermes, "Hermes" }, { VersandDienstleister.Ups, "UPS" } } },
            { Land.US, new Dictionary<VersandDienstleister, string> { { VersandDienstleister.Usps, "USPS" }, { VersandDienstleister.Ups, "UPS" }, { VersandDienstleister.Fedex, "FedEx" }, { VersandDienstleister.Dhlexpress, "DHL" } } }
        };

        /// <summary>
        /// The carriers taken for every other country.
        /// </summary>
        private static readonly Dictionary<VersandDienstleister, string> AllowedLogistikerFallback = new Dictionary<VersandDienstleister, string>
        {
            { VersandDienstleister.Dhl, "DHL" }, { VersandDienstleister.Dhlexpress, "DHL" }, { VersandDienstleister.Dp, "DeutschePost" },
            { VersandDienstleister.Dpd, "DPD" }, { VersandDienstleister.Gls, "GLS" }, { VersandDienstleister.Hermes, "Hermes" },
            { VersandDienstleister.Ups, "UPS" }, { VersandDienstleister.Fedex, "FedEx" }, { VersandDienstleister.Tnt, "TNT" },
            { VersandDienstleister.Usps, "USPS" }, { VersandDienstleister.Öp, "AustrianPost" }, { VersandDienstleister.Sp, "SwissPost" },
            { VersandDienstleister.PostNl, "PostNL" }, { VersandDienstleister.RoyalMail, "RoyalMail" }, { VersandDienstleister.Colissimo, "Colissimo" },
            { VersandDienstleister.PostItaliane, "PosteItaliane" }, { VersandDienstleister.Correos, "Correos" }, { VersandDienstleister.BPost, "BPost" }
        };

        /// <summary>
        /// Teilt dem Marketplace mit, dass die Bestellung Versendet wurde.
        /// </summary>
        /// <param name="info">Bestellung an der gesetzt werden soll</param>
        public override void SetVersendet(BestellVersandInfo info, Action<VersandInfo> onSuccess, Action<List<ItemError>> onError) {
            // Delegates with retry enabled, allowing one forced token renewal.
            SetVersendetOnMarketplace(info, onSuccess, onError);
        }

        private void SetVersendetOnMarketplace(BestellVersandInfo info, Action<VersandInfo> onSuccess, Action<List<ItemError>> onError, bool retry = true) {

            try {
                // Only the first delivery note and its first shipment entry are reported; if
                // either list is empty, nothing is sent and neither callback is invoked.
                if (info.LieferscheinVersandInfos.Count > 0) {
                    if (info.LieferscheinVersandInfos[0].VersandInfos.Count > 0) {
                        var versandInfo = info.LieferscheinVersandInfos[0].VersandInfos[0];

                        try {
                            // Maps the shipment's carrier to a VersandDienstleister for the table
                            // lookups below.
                            var logistik = versandInfo.TryMapVersandDienstleister();
                            var carrier = string.Empty;

                            // The destination country defaults to DE and is taken from the
                            // delivery address first, then from the customer address.
                            var land = Land.DE;
                            if (info.Bestellung.Lieferanschrift?.Adresse?.Land != null) {
                                land = info.Bestellung.Lieferanschrift.Adresse.Land;
                            } else if (info.Bestellung.Kunde?.Adresse?.Land != null) {
                                land = info.Bestellung.Kunde.Adresse.Land;
                            }

                            // Countries with their own table accept only the carriers listed
                            // there: a US shipment with Dhl fails with
                            // CarrierIsNotAllowedForThisCountry, because the US table lists only
                            // Dhlexpress under the name "DHL". Every other country uses the
                            // fallback table.
                            if (AllowedLogistikerPerCountry.ContainsKey(land)) {
                                if (!AllowedLogistikerPerCountry[land].ContainsKey(logistik)) {
                                    onError.Invoke(ItemError.Bestellungen.CarrierIsNotAllowedForThisCountry.ToList());
                                    return;
                                } else {
                                    carrier = AllowedLogistikerPerCountry[land][logistik];
                                }
                            } else {
                                if (AllowedLogistikerFallback.ContainsKey(logistik)) {
                                    carrier = AllowedLogistikerFallback[logistik];
                                }
                            }

                            // Reached when the fallback table has no name for the carrier, leaving
                            // carrier empty.
                            if (!carrier.HasContent()) {
                                onError.Invoke(ItemError.Bestellungen.CarrierIsNotAllowed.ToList());
                                return;
                            }

                            // The origin country comes from the warehouse holding the largest
                            // value for the first article, with DE if no warehouse data is
                            // present.
                            var origin = Land.DE.Iso2; // default

                            if (info.LieferscheinVersandInfos[0].Artikel != null && info.LieferscheinVersandInfos[0].Artikel.Count > 0) {
                                var warenLaeger = info.LieferscheinVersandInfos[0].Artikel[0].WarenLaeger;
                                if (warenLaeger != null && warenLaeger.Count > 0) {
                                    // Strict comparison keeps the earlier entry on ties: for
                                    // warehouses valued 2, 5 and 5, the first one valued 5 is
                                    // chosen.
                                    var max = warenLaeger.First();
                                    foreach (var lager in warenLaeger) {
                                        if (lager.Value > max.Value) {
                                            max = lager;
                                        }
                                    }
                                    origin = max.Key.Land.Iso2;
                                }
                            }

                            // Covers a chosen warehouse whose country has no ISO code.
                            if (origin.IsNullOrEmpty()) {
                                // Fallback...
                                origin = Land.DE.Iso2;
                            }

                            // The fulfil request carries the order's ShopId, the marketplace's
                            // carrier name and the origin ISO code.
                            var writer = CreateRequest("order/fulfill-one")
                                .WithQueryParameter("id", info.Bestellung.ShopId)
                                .WithQueryParameter("tracking_provider", carrier)
                                .WithQueryParameter("origin_country_code", origin);

                            // The tracking number is sent only when one is present; otherwise the
                            // shipment is reported without it.
                            if (versandInfo.TrackingNummer != null && versandInfo.TrackingNummer.HasContent()) {
                                writer.WithQueryParameter("tracking_number", versandInfo.TrackingNummer);
                            }

                            HandleApiResponse(writer.PostWithQueryAsData(),
                                errors => {
                                    try {
                                        // A message containing "already" counts as success and is
                                        // checked before the token rule, so such an error never
                                        // triggers a renewal.
                                        if (errors.Any(error => error.Message.ToLower().Contains("already"))) {
                                            onSuccess.Invoke(null);
                                        } else {

                                            if (retry && errors.Count > 0 && errors.Any(error => error.Code == 400 || error.Message.ToLower().Contains("revoked"))) {
                                                RenewToken(true);
                                                SetVersendetOnMarketplace(info, onSuccess, onError, false);
                                            } else {
                                                onError.Invoke(errors);
                                            }
                                        }
                                    } catch (Exception e) {
                                        // An exception inside the error handling, including one
                                        // from the retry, is logged and reported as a single
                                        // ItemError carrying its message.
                                        Log.Warning(e, this.Shop);
                                        onError.Invoke(new ItemError(e.Message, true).ToList());
                                    }
                                }, () => {
                                    onSuccess.Invoke(null);
                                });
                        } catch (Exception e) {
                            // Exceptions from mapping, lookups or sending in this block are only
                            // logged; neither onSuccess nor onError is invoked for them.
                            Log.Warning(e, this.Shop);
                        }
                    }
                }
            } catch (Exception e) {
                Log.Warning(e, this.Shop);
                // Reached for exceptions outside the inner block, such as null delivery-note
                // lists, and reported through onError.
                onError.Invoke(new ItemError(e.Message, true).ToList());
            }
        }
        
        #endregion Versanddaten setzen

        #region Überprüfung

        /// <summary>
        /// Testet ob anhand der Shop Zugangsdaten eine Verbindung mit dem Shop hergestellt werden kann. Rückgabe ob die Zugangsdaten korrekt sind.
        /// </summary>
        /// <returns></returns>
        public override bool ValidateCredentials(ShopSettings shopSettingsToValidate) {
            try {
                // Credentials count as valid when the converted access holds a token with content;
                // null settings, a null conversion or an exception fall through to true.
                var wishAccess = shopSettingsToValidate?.Access.To<WishAccess>();
                if(wishAccess != null) {
                    return wishAccess.AccessToken.HasContent();
                }
            } catch (Exception e) {
                Log.Warning(e, this.Shop);
            }

            return true;
        }

        /// <summary>
        /// Testet ob alle benötigten Felder vorhanden sind.
        /// Gibt eine Liste von fehlenden Werten zurück.
        /// </summary>
        public override List<ArtikelBaseFields> AssertBase() {
            // An empty list reports no missing base fields.
            return new List<ArtikelBaseFields>();
        }

        /// <summary>
        /// Testet ob alle benötigten Felder vorhanden sind.
        /// Gibt eine Liste von fehlenden Werten zurück.
        /// </summary>
        public override List<ArtikelFields> AssertArtikel() {
            // An empty list reports no missing article fields.
            return new List<ArtikelFields>();
        }

        /// <summary>
        /// Testet ob alle benötigten Felder vorhanden sind.
        /// Gibt eine Liste von fehlenden Werten zurück.
        /// </summary>
        public override List<KategorieFields> AssertKategorien() {
            // An empty list reports no missing category fields.
            return new List<KategorieFields>();
        }

        #endregion Überprüfung

        #region Hilfsmethoden

        /// <summary>
        /// Unforced RenewToken only reloads the token once _tokenRenewalTime has passed; the URL is
        /// built from APIVERSION and the endpoint, and the current token is added as a query
        /// parameter.
        /// </summary>
        private ApiRequest CreateRequest(string endpoint) {
            RenewToken();
            return new ApiRequest($"https://merchant.wish.com/api/v{APIVERSION}/{endpoint}", "application/x-www-form-urlencoded")
                .WithQueryParameter("access_token", _access.AccessToken);
        }

        private void HandleApiResponse(ApiRequest.ApiResponse response, Action<List<ItemError>> onError) {
            HandleApiResponse(response, onError, () => { });
        }

        private void HandleApiResponse(ApiRequest.ApiResponse response, Action<List<ItemError>> onError, Action success) {
            HandleApiResponse(response, onError, success, validationException => false);
        }

        private void HandleApiResponse(ApiRequest.ApiResponse response, Action<List<ItemError>> onError, Action success, Func<ItemError, bool> handle) {
            // Untyped responses also accept 204, since they carry no entity to read.
            if (response.StatusCode == 200 || response.StatusCode == 201 || response.StatusCode == 204) {
                success();
            } else {
                // The error text is the response body unwrapped and lowercased, else the status
                // message, else "Unknown".
                var body = response.Body.TryMap(Unwrap).TryMap(b => b.ToLower()).GetOrDefault(response.StatusMessage.GetOrDefault("Unknown"));
                var itemError = new ItemError(response.StatusCode, body, false);
                // handle can swallow an error by returning true; every overload in this class
                // passes a handler that returns false, so each failure reaches onError.
                if (!handle(itemError)) {
                    onError.Invoke(itemError.ToList());
                }
            }
        }

        private void HandleApiResponse<T>(ApiRequest.ApiResponse<T> response, Action<List<ItemError>> onError, Action<T> success) {
            HandleApiResponse(response, onError, success, validationException => false);
        }

        private void HandleApiResponse<T>(ApiRequest.ApiResponse<T> response, Action<List<ItemError>> onError, Action<T> success, Func<ItemError, bool> handle) {
            // Typed responses succeed only on 200 or 201, and a missing entity is reported as a
            // "No entity" error with the same status code.
            if (response.StatusCode == 200 || response.StatusCode == 201) {
                response.Entity
                    .Apply(success)
                    .Handle(() => onError.Invoke(new ItemError(response.StatusCode, "No entity", false).ToList()));
            } else {
                // The same fallback applies as in the untyped overload: unwrapped lowercased body,
                // then status message, then "Unknown".
                var body = response.Body.TryMap(Unwrap).TryMap(b => b.ToLower());
                var itemError = new ItemError(response.StatusCode, body.GetOrDefault(response.StatusMessage.GetOrDefault("Unknown")), false);
                if (!handle(itemError)) {
                    onError.Invoke(itemError.ToList());
                }
            }
        }

        /// <summary>
        /// Reads the error JSON as a message wrapper and returns only its Message field.
        /// </summary>
        private static string Unwrap(string json) {
            return Serializer.DeserializeObject<Hitmeister.Exchange.MessageWrapper>(json).Message;
        }

        #endregion Hilfsmethoden

        #region Token Refresh

        /// <summary>
        /// Renews when forced or once _tokenRenewalTime has passed; otherwise the current token is
        /// kept untouched.
        /// </summary>
        private void RenewToken(bool force = false) {
            if (force || DateTime.Now > _tokenRenewalTime) {
                // The token is loaded from a separate database instead of being requested from the
                // marketplace.
                MySQL mysql = new MySQL("SERVER=token-store.example; DATABASE=wish;UID=wishuser;PASSWORD=<DB_PASSWORD>;");

                // Connection is broken?
                if (mysql.connection == null || mysql.connection.State == System.Data.ConnectionState.Broken || mysql.connection.State == System.Data.ConnectionState.Closed) {
                    Log.Warning($"Es konnte keine Verbindung mit der Endpoint01 Wish Datenbank hergestellt werden.\r\n\r\nBitte versuchen Sie es zu einem späteren Zeitpunkt erneut.", this.Shop);
                    // Without a usable connection the next renewal is postponed by one hour, the
                    // stored expiration date is set to the same time and the settings are saved;
                    // the current AccessToken stays in place.
                    _tokenRenewalTime = DateTime.Now.AddHours(1);
                    _access.TokenExpirationDate = _tokenRenewalTime;
                    SettingsConnector.SaveSettings(Unicorn, "WishConnector", Shop, ShopSettings);
                    return;
                }

                // The token entry is looked up by the shop's MerchantId.
                WithTokenEntry entry = mysql.GetWishToken(_access.MerchantId);

                if (entry == null || !entry.AccessToken.HasContent()) {
                    Log.Warning($"Es konnte keine Verbindung mit der Endpoint01 Wish Datenbank hergestellt werden. (Es konnte kein Wish Token gefunden werden)\r\n\r\nBitte versuchen Sie es zu einem späteren Zeitpunkt erneut.", this.Shop);
                    // A missing or empty token gets the same one-hour backoff as a failed
                    // connection, and the old token is kept.
                    _tokenRenewalTime = DateTime.Now.AddHours(1);
                    _access.TokenExpirationDate = _tokenRenewalTime;
                    SettingsConnector.SaveSettings(Unicorn, "WishConnector", Shop, ShopSettings);
                    return;
                }
                // Close and Dispose each run in their own catch, so a failure in one still lets
                // the other run and the token update go ahead.
                ExceptionUtils.DoCatched(() => {
                    mysql.connection.Close();
                });
                ExceptionUtils.DoCatched(() => {
                    mysql.connection.Dispose();
                });

                // The token and its expiry are copied into the access settings that CreateRequest
                // reads.
                _access.TokenExpirationDate = entry.ExpiryTime;
                _access.AccessToken = entry.AccessToken;
                // Renewal is scheduled six hours before expiry: a token expiring at 18:00 is
                // reloaded on the first request after 12:00.
                _tokenRenewalTime = entry.ExpiryTime.AddHours(-6);
                // Saving persists the new token and dates so later runs start from them.
                SettingsConnector.SaveSettings(Unicorn, "WishConnector", Shop, ShopSettings);                
            }
        }

        #endregion Token Refresh
    }

}
