/*
 * Builds signed requests for the marketplace's order, inventory and product-information services,
 * and turns their responses into success callbacks or ItemError values. CreateRequest picks a
 * service host and API version from a fixed set of endpoint templates. It attaches an
 * authenticator that signs each call with HMAC-SHA256 over method, URL, body and a Unix timestamp.
 * The Handle overloads funnel into two cores, one for plain and one for typed responses: a 2xx
 * status goes to success, and anything else is mapped to one ItemError in three stages (structured
 * JSON mapping, keyword matching on the message, then a generic fallback). A caller-supplied
 * handle predicate can still turn that error into success, and otherwise onError receives it,
 * while the settings-aware overload uses that predicate to pause or deactivate the shop for clock
 * and credential errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Marketplace.MetroMarkets.Model;
using Draderel.Utils;

namespace Draderel.Marketplace.Metro_Markets
{
    public static class MetroMarketsRequest
    {
        /// <summary>
        /// Default API version placed in every URL; CreateRequest raises it to v2 only for the
        /// return-label and credit-note endpoints.
        /// </summary>
        public const string ApiVersion = "v1";
        public const string AcceptLanguage = "de";
        public const string Protokoll = "https://";
        public const string SandboxUrlPrefix = "sandbox.infra.metro-markets";
        public const string LiveUrlPrefix = "prod.de.metro-marketplace";
        public const string BaseUrlTld = "cloud/openapi";
        /// <summary>
        /// These three service names become the first host label, chosen per endpoint in
        /// CreateRequest; for "offers" without BaseUrl the URL is Protokoll, the inventory name, a
        /// dot, LiveUrlPrefix and then ".cloud/openapi/v1/offers".
        /// </summary>
        public const string BaseUrlOrders = "app-order-management";
        public const string BaseUrlPim = "app-seller-pim";
        public const string BaseUrlInventory = "app-seller-inventory";

        /// <summary>
        /// When set, the address that every endpoint is called under (with its API version) instead
        /// of the services' hosts: a setting that points the requests at another server (in tests,
        /// this machine).
        /// </summary>
        public static string BaseUrl { get; set; }

        /// <summary>
        /// Returns a request for one endpoint template, or null when access is null or the endpoint
        /// is unknown. Both failures are thrown inside the try, logged as a warning for the shop
        /// and end at the return null below, so callers must check the result.
        /// </summary>
        public static ApiRequest CreateRequest(string endpoint, UShop shop, MetroMarketsAccess access)
        {
            try
            {
                if (access == null) throw new ArgumentNullException(nameof(access));

                var url = Protokoll;

                // The switch compares the template text literally, placeholders such as {orderId}
                // included, so callers must pass the template exactly as listed; each case only
                // appends the service name after Protokoll.
                switch (endpoint)
                {
                    case "orders":
                    case "orders/{orderId}":
                    case "order-lines/{orderLineId}":
                    case "order-lines/{orderLineId}/invoice":
                    case "order-lines/{orderLineId}/return-label":
                    case "order-lines/{orderLineId}/credit-note":
                        url += BaseUrlOrders;
                        break;

                    case "offers":
                        url += BaseUrlInventory;
                        break;

                    case "categories":
                    case "categories/{id}":
                    case "uploads":
                    case "uploads/{id}":
                    case "uploads/{id}/errors/file":
                        url += BaseUrlPim;
                        break;

                    default:
                        throw new MissingMethodException("Der Metro-API-Endpunkt " + endpoint + " ist unbekannt.");
                }

                var currentApiVersion = ApiVersion;

                // Only these two order-line endpoints use v2; every other endpoint keeps
                // ApiVersion.
                if (endpoint == "order-lines/{orderLineId}/return-label") currentApiVersion = "v2";
                if (endpoint == "order-lines/{orderLineId}/credit-note") currentApiVersion = "v2";

                // A set BaseUrl replaces scheme and host entirely. A trailing slash is trimmed so
                // exactly one separator precedes the version, for example ".../v1/offers". Without
                // BaseUrl the host is the service name, a dot, LiveUrlPrefix and
                // ".cloud/openapi/", followed by version and endpoint.
                if (BaseUrl.HasContent())
                    url = BaseUrl.TrimEnd('/') + "/" + currentApiVersion + "/" + endpoint;
                else
                url += 
                        "." +
                        LiveUrlPrefix +
                        ".cloud/openapi/" +
                        currentApiVersion +
                        "/" + 
                        endpoint;

                // The authenticator is stored on the request and receives the final URL, method
                // and body, so timestamp and signature are computed when it runs rather than when
                // this request is built.
                return new ApiRequest(
                        url,
                        "application/x-www-form-urlencoded"
                    )
                    .WithContentType("application/json")
                    .WithHttpVersion(HttpVersion.Version11)
                    .WithUserAgent("unicorn 2")
                    .WithAccept("application/json")
                    .WithAuthenticator((request, requestUrl, method, body) =>
                    {
                        // Whole seconds since 1970-01-01 UTC. The same string is both signed and
                        // sent as X-Timestamp, so both must come from this one value; server
                        // messages about the current time or the future are mapped to
                        // LocalDateTimeWrong by DummesErrorMapping.
                        var unixTimestamp = System.Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds).ToString();

                        HMACSHA256 crypto = new HMACSHA256(Encoding.UTF8.GetBytes(access.SecretKey));
                        // The signed text is four lines joined by "\n": upper-cased method,
                        // request URL, body (empty string when absent) and timestamp. For a GET
                        // without body it is "GET", the URL, an empty line and the timestamp;
                        // changing order, casing or separator changes the signature.
                        var payload = new[] { method.ToUpper(), requestUrl, body.WithFallback(string.Empty), unixTimestamp }
                            .Implode("\n");

                        var hash256Bytes = crypto.ComputeHash(Encoding.UTF8.GetBytes(payload));

                        // A fresh correlation id per signed call; GetCorrelationId later reads the
                        // X-Correlation-Id response header back for log messages.
                        var correlationId = Guid.NewGuid();

                        request.Header["X-Client-Id"] = access.ClientKey;
                        request.Header["X-Timestamp"] = unixTimestamp;
                        // The 32-byte HMAC is sent as 64 lowercase hex characters, together with
                        // the client key that tells the server whose secret signed it.
                        request.Header["X-Signature"] = TextUtils.ToHexString(hash256Bytes).ToLower();
                        request.Header["accept-language"] = AcceptLanguage;
                        request.Header["X-Correlation-Id"] = correlationId.ToString();
                    });
            }
            catch (Exception ex)
            {
                // Only the exception message is logged; the caller receives null from the line
                // below.
                Log.Warning($"MetroMarketsConnector.{nameof(CreateRequest)}():\r\n" + ex.Message, shop);
            }
            return null;
        }

        /// <summary>
        /// Shortest overload: errors are ignored and nothing runs on success; the result only tells
        /// whether the status was 2xx.
        /// </summary>
        public static bool Handle(ApiRequest.ApiResponse response, MetroMarketsAccess access, UShop shop)
        {
            return Handle(response, errors => { }, access, shop);
        }
        /// <summary>
        /// Each overload supplies one more default and forwards: success does nothing, and the
        /// handle predicate rejects every error, so only a 2xx status returns true.
        /// </summary>
        public static bool Handle(ApiRequest.ApiResponse response, Action<List<ItemError>> onError, MetroMarketsAccess access, UShop shop)
        {
            return Handle(response, onError, () => { }, access, shop);
        }
        public static bool Handle(ApiRequest.ApiResponse response, Action<List<ItemError>> onError, Action success, MetroMarketsAccess access, UShop shop)
        {
            return Handle(response, onError, success, e => false, access, shop);
        }
        /// <summary>
        /// Core for untyped responses. It returns true when the status is 200–299 or when handle
        /// accepts the mapped error, calling success in both cases. Otherwise it calls onError with
        /// a one-element list and returns false, so exactly one of success and onError runs per
        /// call.
        /// </summary>
        public static bool Handle(ApiRequest.ApiResponse response, Action<List<ItemError>> onError, Action success, Func<ItemError, bool> handle, MetroMarketsAccess access, UShop shop)
        {
            #region Success-Status-Code Verarbeitung

            // Only 200–299 counts; 3xx and higher go through the error mapping, even with an empty
            // body.
            if (response.StatusCode >= 200 && response.StatusCode < 300)
            {
                success();
                return true;
            }

            #endregion

            #region ItemError-Instanz erzeugen

            ItemError itemError = null;

            #region Endpoint ermitteln

            var endpoint = string.Empty;

            // The absolute path of the response URI, without host and query, is what
            // SchlauesItemErrorMapping searches for "offers", "orders" and similar; without a URI
            // it stays empty and that mapping returns null.
            var uri = response.ResponseUri.Get();
            if (uri != null)
            {
                endpoint = uri.AbsolutePath;
            }

            endpoint.HasContent();

            #endregion

            #region Fehlersuche

            var loggingCorrelationId = string.Empty;
            // The correlation id only enriches log text; a null or empty id leaves
            // loggingCorrelationId empty.
            var correlationId = GetCorrelationId(response, shop);
            if (correlationId.HasContent())
            {
                loggingCorrelationId = "\r\nCorrelation Id: " + correlationId;
            }

            // Stage 1 is the structured mapping from the JSON error body. Any exception here is
            // swallowed and leaves itemError null, so stage 2 runs.
            try
            {
                // 1.) Schlaue Exception-Konstrukion verwenden
                var json = response.Body.Get();

                if (json.HasContent())
                {
                    itemError = SchlauesItemErrorMapping(endpoint, json, response.HttpMethod, access.ClientKey, response.SentData, shop, loggingCorrelationId);
                }
                else
                {
                    Log.Warning($"MetroMarketsConnector.{nameof(Handle)}():\r\nresponse.Body.Get() konnte kein json parsen. Bitte noch ausbauen\r\nendpoint: {endpoint}" + loggingCorrelationId, shop);
                }
            }
            catch
            {
            }

            // Stage 2 matches keywords in the lowercased message field of the body. When no
            // keyword matches, the message itself becomes the error text with the HTTP status as
            // code; if there is no message, the status text or "Unknown" is used.
            if (itemError == null)
            {
                // 2.) Fehler mit hartkodierter Fehlercode-Abfrage verwenden
                var message = response.Body.TryMap(GetMessage).TryMap(b => b.ToLower());
                if (message != null)
                {
                    itemError = DummesErrorMapping(message.GetOrDefault(response.StatusMessage.GetOrDefault("Unknown")));

                    if (itemError == null)
                    {
                        itemError = new ItemError((int)response.StatusCode, message.GetOrDefault(response.StatusMessage.GetOrDefault("Unknown")));
                    }
                }
            }

            // Stage 3 guarantees a non-null error, so handle and onError never receive null.
            if (itemError == null)
            {
                // 3.) Fehler ohne Details nehmen
                itemError = ItemError.Sonstiges.Unknown;
            }
            #endregion

            #region Fehler-Exception-Behandlung

            // Im Handler-Expression-Body (also wenn etwas mit der Exception abgehandelt werden soll)
            if (handle(itemError))
            {
                // A handled error counts as success: success runs and onError is not called.
                success();
                return true;
            }

            #endregion

            #region Kein Handler definiert

            onError(itemError.ToList());
            return false;

            #endregion

            #endregion
        }

        /// <summary>
        /// Typed core with the same endpoint lookup, correlation id and three-stage mapping as the
        /// untyped one. It differs in what finishes as success: success receives the entity value,
        /// not just a notification.
        /// </summary>
        public static bool Handle<T>(ApiRequest.ApiResponse<T> response, Action<List<ItemError>> onError, Action<T> success, Func<ItemError, bool> handle, MetroMarketsAccess access, UShop shop)
        {
            #region Success-Status-Code Verarbeitung

            // A 2xx response is finished here only when Entity is non-null and not a None<T>. A
            // 2xx without entity falls through into the error mapping below and ends as an error
            // unless handle accepts it.
            if (response.StatusCode >= 200 && response.StatusCode < 300)
            {
                // 0.) Falls wir eine Entity erwarten, diese aber nicht kennen?
                if (response.Entity != null && response.Entity.GetType() != typeof(None<T>))
                {
                    // Apply passes the entity value to success; the chained Handle is the branch
                    // that reports "No entity" with the status code through onError.
                    response.Entity.Apply(success).Handle(() => onError(new ItemError((int)response.StatusCode, "No entity").ToList()));
                    return true;
                }
            }

            #endregion

            #region ItemError-Instanz erzeugen

            ItemError itemError = null;

            #region Endpoint ermitteln

            var endpoint = string.Empty;

            var uri = response.ResponseUri.Get();
            if (uri != null)
            {
                endpoint = uri.AbsolutePath;
            }

            endpoint.HasContent();

            #endregion

            #region Fehlersuche

            var loggingCorrelationId = string.Empty;
            var correlationId = GetCorrelationId(response, shop);
            if (correlationId.HasContent())
            {
                loggingCorrelationId = "\r\nCorrelation Id: " + correlationId;
            }

            try
            {
                // 1.) Schlaue Exception-Konstrukion verwenden
                var json = response.Body.Get();

                if (json.HasContent())
                {
                    itemError = SchlauesItemErrorMapping(endpoint, json, response.HttpMethod, access.ClientKey, response.SentData, shop, loggingCorrelationId);
                }
                else
                {
                    Log.Warning($"MetroMarketsConnector.{nameof(Handle)}<T>():\r\nresponse.Body.Get() konnte kein json parsen. Bitte noch ausbauen\r\nendpoint: {endpoint}" + loggingCorrelationId, shop);
                }
            }
            catch
            {
            }

            if (itemError == null)
            {
                // 2.) Fehler mit hartkodierter Fehlercode-Abfrage verwenden
                var message = response.Body.TryMap(GetMessage).TryMap(b => b.ToLower());
                if (message != null)
                {
                    itemError = DummesErrorMapping(message.GetOrDefault(response.StatusMessage.GetOrDefault("Unknown")));

                    if (itemError == null)
                    {
                        itemError = new ItemError((int)response.StatusCode, message.GetOrDefault(response.StatusMessage.GetOrDefault("Unknown")));
                    }
                }
            }

            if (itemError == null)
            {
                // 3.) Fehler ohne Details nehmen
                itemError = ItemError.Sonstiges.Unknown;
            }
            #endregion

            #region Fehler-Exception-Behandlung

            // Im Handler-Expression-Body (also wenn etwas mit der Exception abgehandelt werden soll)
            if (handle(itemError))
            {
                // When handle accepts the error, success still needs an entity: with one it runs,
                // and without one onError gets a "No entity" error, yet true is returned either
                // way.
                response.Entity.Apply(success).Handle(() => onError(new ItemError((int)response.StatusCode, "No entity").ToList()));
                return true;
            }

            #endregion

            #region Kein Handler definiert

            onError(itemError.ToList());
            return false;

            #endregion

            #endregion
        }

        /// <summary>
        /// Settings-aware wrapper. Its handle predicate changes the shop's stored settings for two
        /// errors and accepts only one case, a not-found article on DELETE. The clock and
        /// credential branches return false, so onError still receives those errors after the
        /// settings are saved.
        /// </summary>
        public static void Handle<T>(ApiRequest.ApiResponse<T> response, Action<List<ItemError>> onError, Action<T> success, DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings, MetroMarketsAccess access)
        {
            Handle(response, onError, success, errorToHandle =>
            {
                #region Fehlgeschlagene Anfrage wegen falscher Uhrzeit

                // Errors from the structured mapping are copies made by GenerateItemError, so
                // whether they match these predefined errors depends on how ItemError.Equals
                // compares them.
                if (errorToHandle.Equals(ItemError.Sonstiges.Kommunikation.LocalDateTimeWrong))
                {
                    // 3 Stunden Export-Pausieren, weil der SystemTime falsch ist
                    shopSettings.ShopSuppressUntil = DateTime.Now.AddHours(3);

                    // Ändern und speichern
                    SettingsConnector.SaveSettings(unicorn, "MetroMarketsConnector", shop, shopSettings);

                    // The pause lasts three hours from local DateTime.Now and is saved before
                    // returning.
                    return false;
                }

                #endregion

                #region Fehlgeschlagene Anfrage wegen ungültigen Anmeldedaten

                else if (errorToHandle.Equals(ItemError.Sonstiges.Authentifizierung.CredentialsInvalid))
                {
                    // Alle Funktionen ausschalten, weil keine Verbindung aufgebaut werden konnte
                    shopSettings.ShopAktiv = false;
                    // The shop flag and all three sync flags are cleared and then saved together
                    // in one SaveSettings call.
                    shopSettings.SyncArtikel = false;
                    shopSettings.SyncKategorien = false;
                    shopSettings.SyncBestellungen = false;

                    // Ändern und speichern
                    SettingsConnector.SaveSettings(unicorn, "MetroMarketsConnector", shop, shopSettings);
                    return false;
                }

                #endregion

                #region Löschen von Artikeln, die nicht gefunden wurden

                else if (errorToHandle.Equals(ItemError.Artikel.Allgemeines.ArticleNotFound))
                {
                    // Deleting an article that is not found counts as done, so this DELETE reaches
                    // success; the same error on any other method stays an error.
                    if (response.HttpMethod == "DELETE")
                        return true;
                    return false;
                }

                #endregion

                // Every other error is rejected and left to onError.
                return false;

            }, access, shop);
        }



        /// <summary>
        /// Looks up the correlation id header case-insensitively by copying the headers into an
        /// InvariantCultureIgnoreCase dictionary, so "x-correlation-id" and "X-Correlation-Id" both
        /// match, and among keys differing only in case the last copied wins. Returns null for a
        /// missing response or empty header set, and an empty string when the header is absent or
        /// reading fails; callers treat both as no id.
        /// </summary>
        private static string GetCorrelationId<T>(ApiRequest.ApiResponse<T> response, UShop shop)
        {
            try
            {
                if (response == null) return null;
                if (response.Header == null) return null;
                if (response.Header.Count == 0) return null;

                var responseHeaderInvariant = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
                foreach (var pair in response.Header)
                {
                    responseHeaderInvariant[pair.Key] = pair.Value;
                }

                if (responseHeaderInvariant.ContainsKey("X-correlation-Id"))
                {
                    return responseHeaderInvariant["X-correlation-Id"];
                }
            }
            catch (Exception ex)
            {
                Log.Warning($"MetroMarketsConnector.{nameof(GetCorrelationId)}():\r\n" + (ex.Message.WithFallback("unknown")), shop);
            }

            return string.Empty;
        }

        /// <summary>
        /// Fallback mapping by substring on an already lowercased message, where the first matching
        /// test wins, so order decides overlaps. Example: "current status is sent_and_autopaid"
        /// hits its own test before the shorter "current status is sent", both giving
        /// OrderAlreadySent, and "timestamp lies in the future" becomes LocalDateTimeWrong. Returns
        /// null when nothing matches.
        /// </summary>
        private static ItemError DummesErrorMapping(string message)
        {
            if (message.Contains("blacklisted")) return ItemError.Artikel.Allgemeines.ArticleIsBlacklisted;

            if (message.Contains("current status is received")) return ItemError.Bestellungen.OrderAlreadySent;
            if (message.Contains("current status is sent_and_autopaid")) return ItemError.Bestellungen.OrderAlreadySent;
            if (message.Contains("current status is sent")) return ItemError.Bestellungen.OrderAlreadySent;
            if (message.Contains("current status is cancelled")) return ItemError.Bestellungen.OrderAlreadyCancelled;

            if (message.Contains("tracking_number is not valid")) return ItemError.Bestellungen.TrackingInvalid;  // TrackingInvalid: tracking_number is not valid

            if (message.Contains("resource not found")) return ItemError.Artikel.Allgemeines.ArticleNotFound;  // ArticleNotFound: resource not found
            // "shipping" matches any message containing that word, so it only catches what the
            // more specific order, tracking and not-found tests above let through.
            if (message.Contains("shipping")) return ItemError.Artikel.Allgemeines.ShippingGroupNotFound;
            if (message.Contains("future")) return ItemError.Sonstiges.Kommunikation.LocalDateTimeWrong;
            if (message.Contains("current time")) return ItemError.Sonstiges.Kommunikation.LocalDateTimeWrong;

            // Both phrasings map to CredentialsInvalid, which the settings-aware Handle answers by
            // deactivating the shop.
            if (message.Contains("client was not found")) return ItemError.Sonstiges.Authentifizierung.CredentialsInvalid;
            if (message.Contains("client not found")) return ItemError.Sonstiges.Authentifizierung.CredentialsInvalid;

            return null;
        }
        /// <summary>
        /// Maps a JSON error body to an ItemError using the status inside the body, the endpoint
        /// path and the HTTP method. Returns null when endpoint, json or method is empty, when the
        /// body deserializes to null, when its status is below 300 or outside the mapped cases, or
        /// when anything throws; null lets Handle fall back to keyword matching.
        /// </summary>
        private static ItemError SchlauesItemErrorMapping(string endpoint, string json, string httpMethod, string clientKey, string sentData, UShop shop, string correlationIdMessage)
        {
            if (!endpoint.HasContent())
            {
                return null;
            }
            if (!json.HasContent())
            {
                return null;
            }
            if (!httpMethod.HasContent())
            {
                return null;
            }

            try
            {
                var metroMarketsErrorWrapper = JsonConvert.DeserializeObject<MetroMarketsErrorWrapper>(json);
                if (metroMarketsErrorWrapper != null)
                {
                    // The status tested here is the one in the body, not the HTTP status of the
                    // response.
                    if (metroMarketsErrorWrapper.Status >= 300)
                    {
                        var extendetInformation = GetExtendetInformation(metroMarketsErrorWrapper, sentData);
                        switch (metroMarketsErrorWrapper.Status)
                        {
                            case 400:  // Bad Request
                                {
                                    // A 400 for an offer POST or PATCH naming a "gtin" parameter
                                    // (compared trimmed and lowercase) becomes ArticleNotFound,
                                    // returned as the shared instance without logging or copying.
                                    if (endpoint.Contains("offers"))
                                    {
                                        if (httpMethod == "POST" || httpMethod == "PATCH")
                                        {
                                            if (metroMarketsErrorWrapper.InvalidParams != null && metroMarketsErrorWrapper.InvalidParams.Count > 0)
                                            {
                                                if (metroMarketsErrorWrapper.InvalidParams.Any(p => p.Name.ToLower().Trim() == "gtin"))
                                                {
                                                    return ItemError.Artikel.Allgemeines.ArticleNotFound;
                                                }
                                            }
                                        }
                                    }

                                    // Any other 400 is ApiCallIsInvalid, or ParamterNotValid when
                                    // the body lists invalid parameters; both pass through
                                    // GenerateItemError, which logs and copies.
                                    ItemError itemError =
                                        ItemError.Sonstiges.Kommunikation.ApiCallIsInvalid;

                                    if (metroMarketsErrorWrapper.InvalidParams != null && metroMarketsErrorWrapper.InvalidParams.Count > 0)
                                    {
                                        itemError = ItemError.Artikel.Allgemeines.ParamterNotValid;
                                    }

                                    return GenerateItemError(endpoint, extendetInformation, json, itemError, httpMethod, clientKey, metroMarketsErrorWrapper.Status, shop, correlationIdMessage);
                                }
                            case 401: // Unauthorized
                                {
                                    return GenerateItemError(endpoint, extendetInformation, json, ItemError.Sonstiges.Authentifizierung.CredentialsInvalid, httpMethod, clientKey, metroMarketsErrorWrapper.Status, shop, correlationIdMessage, "Die Zugangsdaten sind ungültig!");
                                }
                            case 403: // Forbidden
                                {
                                    // Hier wird kein Artikel angelegt!
                                    if (endpoint.Contains("offers"))
                                    {
                                        // For offers, a 403 on POST or PATCH and one on DELETE get
                                        // their own error message, also logged as extra text; any
                                        // other 403 becomes an unknown communication error.
                                        if (httpMethod == "POST" || httpMethod == "PATCH")
                                        {
                                            var itemError = new ItemError("Offer cannot be uploaded in this combination of product and company statuses", true);
                                            return GenerateItemError(endpoint, extendetInformation, json, itemError, httpMethod, clientKey, metroMarketsErrorWrapper.Status, shop, correlationIdMessage, "Offer cannot be uploaded in this combination of product and company statuses");
                                        }
                                        else if (httpMethod == "DELETE")
                                        {
                                            var itemError = new ItemError("Offer cannot be deleted in this combination of product and company statuses", true);
                                            return GenerateItemError(endpoint, extendetInformation, json, itemError, httpMethod, clientKey, metroMarketsErrorWrapper.Status, shop, correlationIdMessage, "Offer cannot be deleted in this combination of product and company statuses");
                                        }
                                    }

                                    return GenerateItemError(endpoint, extendetInformation, json, ItemError.Sonstiges.Kommunikation.UnknownKomunikationError, httpMethod, clientKey, metroMarketsErrorWrapper.Status, shop, correlationIdMessage);
                                }
                            case 404: // Not Found
                                {
                                    // The 404 tests are substring checks on the path, tried in
                                    // this order: "categorie" covers both category templates
                                    // first, then uploads, offers only for DELETE, then orders. A
                                    // 404 for offers on another method falls past the orders test
                                    // to UnknownKomunikationError.
                                    if (endpoint.Contains("categorie"))
                                    {
                                        return GenerateItemError(endpoint, extendetInformation, json, ItemError.Kategorien.CategoryIdInvalid, httpMethod, clientKey, metroMarketsErrorWrapper.Status, shop, correlationIdMessage);
                                    }
                                    if (endpoint.Contains("uploads") && endpoint.Contains("error/files"))
                                    {
                                        return GenerateItemError(endpoint, extendetInformation, json, ItemError.Sonstiges.FileNotExist, httpMethod, clientKey, metroMarketsErrorWrapper.Status, shop, correlationIdMessage);
                                    }
                                    if (endpoint.Contains("uploads") && !endpoint.Contains("error/files"))
                                    {
                                        return GenerateItemError(endpoint, extendetInformation, json, ItemError.Sonstiges.UploadNotFound, httpMethod, clientKey, metroMarketsErrorWrapper.Status, shop, correlationIdMessage);
                                    }
                                    if (endpoint.Contains("offers"))
                                    {
                                        if (endpoint.Contains("offers") && httpMethod == "DELETE")
                                        {
                                            return GenerateItemError(endpoint, extendetInformation, json, ItemError.Artikel.Allgemeines.ArticleNotFound, httpMethod, clientKey, metroMarketsErrorWrapper.Status, shop, correlationIdMessage);
                                        }
                                    }
                                    if (endpoint.Contains("orders"))
                                    {
                                        return GenerateItemError(endpoint, extendetInformation, json, ItemError.Bestellungen.OrderIdInvalid, httpMethod, clientKey, metroMarketsErrorWrapper.Status, shop, correlationIdMessage);
                                    }

                                    return GenerateItemError(endpoint, extendetInformation, json, ItemError.Sonstiges.Kommunikation.UnknownKomunikationError, httpMethod, clientKey, metroMarketsErrorWrapper.Status, shop, correlationIdMessage);
                                }
                            case 500: // Internal Server Error
                                {
                                    return GenerateItemError(endpoint, extendetInformation, json, ItemError.Sonstiges.Kommunikation.ApiInternalError, httpMethod, clientKey, metroMarketsErrorWrapper.Status, shop, correlationIdMessage);
                                }
                            default:
                                {
                                    // Other 4xx and 5xx codes become unknown communication errors;
                                    // codes from 300 to 399, or 600 and above, break out to the
                                    // warning below and yield null.
                                    if (metroMarketsErrorWrapper.Status >= 400 && metroMarketsErrorWrapper.Status < 600)
                                    {
                                        return GenerateItemError(endpoint, extendetInformation, json, ItemError.Sonstiges.Kommunikation.UnknownKomunikationError, httpMethod, clientKey, metroMarketsErrorWrapper.Status, shop, correlationIdMessage);
                                    }

                                    break;
                                }
                        }

                        // Logs the unmatched status with the extended information, or with the raw
                        // JSON after a separator when there is none.
                        Log.Warning(
                            $"MetroMarketsConnector.{nameof(SchlauesItemErrorMapping)}():\r\nItemError konnte nicht gematched werden. Bitte noch ausbauen\r\nendpoint: [{httpMethod.WithFallback("unknown http method")}] {endpoint.WithFallback("unknown endpoint")}"
                            + $"{correlationIdMessage}\r\nStatuscode: {metroMarketsErrorWrapper.Status}\r\nClientKey: {clientKey.WithFallback("unknown")}\r\n{extendetInformation.WithFallback("==========\r\n" + json)}",
                            shop);
                    }
                }
                else
                {
                    // Reached when the body deserializes to null, for example the JSON literal
                    // null; the status in this message is then empty.
                    Log.Warning(
                        $"MetroMarketsConnector.{nameof(SchlauesItemErrorMapping)}():\r\nMetroMarketsErrorWrapper konnte nicht geparsed werden. Bitte noch ausbauen\r\nendpoint: [{httpMethod.WithFallback("unknown http method")}] {endpoint.WithFallback("unknown endpoint")}" +
                        $"{correlationIdMessage}\r\nStatuscode: {metroMarketsErrorWrapper?.Status}\r\nClientKey: {clientKey.WithFallback("unknown")}\r\njson:\r\n{json}",
                        shop);
                }
            }
            catch (Exception ex)
            {
            }

            return null;
        }

        /// <summary>
        /// Builds a readable detail text from the wrapper: the title, or else the type followed by
        /// " error". Then come the invalid parameters one per line, or else the detail, or else the
        /// non-empty entries of Details.Errors. Example: title "Bad Request" with parameter gtin
        /// and reason "missing" gives "Bad Request", "Ungültige Parameter:" and " - gtin: missing"
        /// on three lines.
        /// </summary>
        private static string GetExtendetInformation(MetroMarketsErrorWrapper metroMarketsErrorWrapper, string sentData)
        {
            var extendetInformation = string.Empty;

            if (metroMarketsErrorWrapper == null)
            {
                return extendetInformation;
            }

            try
            {
                // 1. from json -> AdditionalInformation setzen
                if (metroMarketsErrorWrapper.Title.HasContent())
                {
                    extendetInformation += "\r\n" + metroMarketsErrorWrapper.Title;
                }
                else if (metroMarketsErrorWrapper.Type.HasContent())
                {
                    extendetInformation += "\r\n" + metroMarketsErrorWrapper.Type + " error";
                }

                if (metroMarketsErrorWrapper.InvalidParams != null && metroMarketsErrorWrapper.InvalidParams.Count > 0)
                {
                    extendetInformation += "\r\nUngültige Parameter:";
                    foreach (var invalidParam in metroMarketsErrorWrapper.InvalidParams)
                    {
                        extendetInformation += "\r\n - " + (invalidParam.Name.WithFallback("Unbekannter Parameter") + ": " + invalidParam.Reason.WithFallback("Unbekanner Grund"));
                    }
                }
                else if (metroMarketsErrorWrapper.Detail.HasContent())
                {
                    extendetInformation += "\r\n" + metroMarketsErrorWrapper.Detail;
                }
                else if (metroMarketsErrorWrapper.Details?.Errors != null && metroMarketsErrorWrapper.Details.Errors.Count > 0)
                {
                    foreach (var error in metroMarketsErrorWrapper.Details.Errors)
                    {
                        if (error.HasContent())
                        {
                            extendetInformation += "\r\n - " + error;
                        }
                    }
                }

                // The sent data is appended only when some detail text exists. It is
                // pretty-printed when possible and shortened with Cut(7000), and the final Trim
                // removes the leading line break that the first part always adds.
                if (extendetInformation.HasContent())
                {
                    if (sentData.HasContent())
                    {
                        var sentDataPretty = JsonUtils.Prettify(sentData);
                        extendetInformation += "\r\n=====\r\nData:\r\n" + sentDataPretty.WithFallback(sentData).Cut(7000);
                    }

                    extendetInformation = extendetInformation.Trim('\r', '\n');
                }
            }
            catch (Exception ex)
            {
            }

            // After an exception this returns whatever text was built before it; a null wrapper
            // yields an empty string.
            return extendetInformation;
        }

        /// <summary>
        /// Logs the mapped error with its context and stores the log text in AdditionalInformation
        /// of a copy, so the predefined shared error that other calls also see stays unchanged.
        /// </summary>
        private static ItemError GenerateItemError(string endpoint, string extendetInformation, string json, ItemError basicItemError, string httpMethod, string clientKey, int statuscode, UShop shop, string correlationIdMessage, string additionInformation = null)
        {
            // The copy takes code, message, type, description and link from the shared error with
            // false as last argument, whereas the 403 errors built in SchlauesItemErrorMapping
            // pass true.
            var itemError = new ItemError(basicItemError.Code, basicItemError.Message, basicItemError.ErrorType, basicItemError.Description, basicItemError.Link, false);

            try
            {
                // The text falls back from the extended information to the raw JSON after a
                // separator line, and from there to the error message.
                var loggingMessage = extendetInformation.WithFallback("==========\r\n" + json.WithFallback(itemError.Message)) ?? "";

                Log.Warning(
                    $"MetroMarketsConnector.{nameof(SchlauesItemErrorMapping)}():\r\nendpoint: [{httpMethod.WithFallback("unknown http method")}] {endpoint.WithFallback("unknown endpoint")}" +
                    $"{correlationIdMessage}\r\nStatuscode: {statuscode}\r\nClientKey: {clientKey.WithFallback("unknown")}" +
                    (additionInformation.HasContent() ? "\r\n" + additionInformation : string.Empty) + $"\r\n{loggingMessage}",
                    shop);

                // If logging throws, the catch leaves AdditionalInformation unset and the copy is
                // returned anyway.
                if (loggingMessage.HasContent())
                {
                    itemError.AdditionalInformation = loggingMessage;
                }
            }
            catch
            {
            }

            return itemError;
        }

        /// <summary>
        /// Reads only the message field of the error body; a body that deserializes to null makes
        /// the member access throw, and Handle calls this through TryMap.
        /// </summary>
        private static string GetMessage(string json)
        {
            return JsonConvert.DeserializeObject<MetroMarketsErrorWrapper>(json).Message;
        }
    }
}
