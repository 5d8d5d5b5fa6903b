/*
 * Builds authenticated JSON requests for the marketplace API and interprets their responses.
 * CreateRequest maps an endpoint template to its API version and returns a configured ApiRequest,
 * or null after logging a failure. The Handle overloads share one flow: a 2xx response runs the
 * success callback, while anything else turns the body into an ItemError and asks a handler
 * whether it is dealt with. Errors the handler does not take are passed to onError. The overload
 * taking shop settings uses its handler to switch the shop off or pause it for certain errors,
 * saving the settings through the database connector.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;
using Draderel.Marketplace.OttoMarket.Model;
using Draderel.Utils;

namespace Draderel.Marketplace.OttoMarket
{
    [SuppressMessage("ReSharper", "UnusedMember.Global")]
    public static class OttoMarketRequest
    {
        public const string PROTOKOLL =
            "https://";
        public const string SANDBOX_PREFIX =
            "nonlive";
        public const string LIVE_PREFIX =
            "api";
        public const string URL =
            "otto.market";

        /// <summary>
        /// Returns null rather than throwing when access is null, its token is null or the endpoint
        /// is unknown; each case is logged for the shop, so callers must check the result.
        /// </summary>
        public static ApiRequest CreateRequest(string endpoint,
            UShop shop, OttoMarketAccess access)
        {
            try
            {
                if (access == null)
                    throw new ArgumentNullException("access");
                
                string url = "https://api.otto.market";
                string version = "unknown";
                // Only the exact templates listed are known, and each resource group has a fixed
                // version segment.
                switch (endpoint)
                {
                    case "orders":
                    case "orders/{salesOrderId}":
                    case "orders/{salesOrderId}/confirmation":
                    case "orders/{salesOrderId}/cancellation":
                    case "orders/{salesOrderId}/items/{positionItemId}/confirmation":
                    case "orders/{salesOrderId}/items/{positionItemId}/cancellation":
                        version = "v2";
                        break;
                    case "products":
                    case "products/brands":
                    case "products/categories":
                    case "products/online-status":
                    case "products/{sku}":
                    case "products/{sku}/online-status":
                        version = "v1";
                        break;
                    case "quantities":
                        version = "v2";
                        break;
                    case "receipts":
                    case"receipts/{receiptNumber}":
                    case "receipts/{receiptNumber}/pdf":
                        version = "v1";
                        break;
                    case "returns":
                    case "returns/acceptance":
                    case "returns/rejection":
                        version = "v2";
                        break;
                    case "shipments":
                    case "shipments/{shipmentId}":
                    case "shipments/{shipmentId}/positionitems":
                    case "shipments/carriers/{carrier}/trackingnumbers/{trackingNumber}":
                    case "shipments/carriers/{carrier}/trackingnumbers/{trackingNumber}/positionitems":
                        version = "v1";
                        break;
                    default:
                        // This exception is caught below like the others, so an unknown endpoint
                        // yields null instead of reaching the caller.
                        throw new MissingMethodException("Der OTTO market-API-Endpunkt " + endpoint + " ist unbekannt.");
                }

                // E.g. endpoint "quantities" becomes base + "/v2/quantities", and "products/{sku}"
                // becomes base + "/v1/products/{sku}"; placeholders stay in the path as written.
                url += "/"+version+"/" + endpoint;
                
                var request = new ApiRequest(url, "application/x-www-form-urlencoded")
                    .WithContentType("application/json")
                    .WithHttpVersion(HttpVersion.Version11)
                    .WithUserAgent("unicorn 2")
                    .WithAccept("application/json");
                // Parameters pass through only if they are already strings, because the as-cast
                // turns any other object into null.
                request.ParameterSerializer = o => o as string;
                // Trim keeps surrounding whitespace or line breaks of the stored token out of the
                // header.
                request.WithHeader("Authorization", "Bearer " + access.Token.Trim());

                
                return request;
            }
            catch (Exception ex)
            {
                Log.Warning("OttoMarketConnector.CreateRequest():\r\n" + ex.Message, shop);
            }

            return null;
        }

        /// <summary>
        /// These overloads fill in no-op callbacks, and the third one adds a handler that never
        /// takes an error, so through them every non-2xx response returns false.
        /// </summary>
        public static bool Handle(ApiRequest.ApiResponse response)
        {
            return Handle(response,
                (errors) =>
                {
                });
        }
        public static bool Handle(ApiRequest.ApiResponse response, 
            Action<List<ItemError>> onError)
        {
            return Handle(response,
                onError,
                () =>
                {

                });
        }

        public static bool Handle(ApiRequest.ApiResponse response, 
            Action<List<ItemError>> onError, Action success)
        {
            return Handle(response,
                onError,
                success,
                (e) => { return false; });
        }
        /// <summary>
        /// Returns true for a 2xx status or when handle takes the error; otherwise onError receives
        /// a one-item list and false is returned.
        /// </summary>
        public static bool Handle(ApiRequest.ApiResponse response, 
            Action<List<ItemError>> onError, Action success,
            Func<ItemError, bool> handle)
        {
            if (response.StatusCode >= 200 && response.StatusCode < 300)
            {
                success();
            }
            else
            {
                // Stays null when the body is empty: handle then receives null, and onError falls
                // back to the generic unknown communication error.
                ItemError error = null;

                string endpoint = string.Empty;
                // The endpoint path is used only in the warning text below.
                Uri uri = response.ResponseUri.Get();
                if (uri != null)
                    endpoint = uri.AbsolutePath;

                string body = response.Body.Get();
                if (body.HasContent())
                {
                    // The text built by GetMessage from the body becomes the message of the
                    // wrapped exception.
                    error = new ItemError(new Exception(GetMessage(body)), true);
                }
                else
                {
                    Log.Warning("OttoMarketConnector.Handle<T>():\r\n" +
                        "response.Body.Get() konnte kein json parsen. Bitte noch ausbauen\r\n" +
                        "endpoint: " + endpoint);
                }
                
                // When handle returns true the error counts as dealt with, so onError is not
                // called and the method returns true.
                if (!handle(error))
                {
                    onError((error ?? ItemError.Sonstiges.Kommunikation.UnknownKomunikationError).ToList());
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// Same flow as the non-generic overload, except that success also needs an entity that is
        /// present and not None&lt;T&gt;; a 2xx response without one goes down the error path.
        /// </summary>
        public static bool Handle<T>(ApiRequest.ApiResponse<T> response, 
            Action<List<ItemError>> onError, Action<T> success,
            Func<ItemError, bool> handle)
        {
            if (response.StatusCode >= 200 && response.StatusCode < 300 &&
                response.Entity != null && response.Entity.GetType() != typeof(None<T>))
            {
                // Apply hands the entity value to success, and the chained callback builds a "No
                // entity" error with the response's status code for onError.
                response.Entity.Apply(success)
                .Handle(() => { onError(new ItemError(response.StatusCode, "No entity").ToList()); });
            }
            else
            {
                ItemError error = null;

                string endpoint = string.Empty;
                Uri uri = response.ResponseUri.Get();
                if (uri != null)
                    endpoint = uri.AbsolutePath;

                string body = response.Body.Get();
                if (body.HasContent())
                {
                    error = new ItemError(new Exception(GetMessage(body)), true);
                }
                else
                {
                    Log.Warning("OttoMarketConnector.Handle<T>():\r\n" +
                        "response.Body.Get() konnte kein json parsen. Bitte noch ausbauen\r\n" +
                        "endpoint: " + endpoint);
                }
                
                if (!handle(error))
                {
                    onError((error ?? ItemError.Sonstiges.Kommunikation.UnknownKomunikationError).ToList());
                    return false;
                }

            }

            return true;
        }

        /// <summary>
        /// Discards the bool result. Its handler acts on known errors by changing and saving the
        /// shop settings, and returns true only for a not-found article on a DELETE request.
        /// </summary>
        public static void Handle<T>(ApiRequest.ApiResponse<T> response, 
            Action<List<ItemError>> onError, Action<T> success,
            DatabaseConnector unicorn, UShop shop, 
            Common.Settings.ShopSettings shopSettings)
        {
            Handle(response,
                onError,
                success,
                (errorToHandle) =>
                {
                    // An empty body gives no error to inspect, so it is left to the generic
                    // fallback in onError.
                    if (errorToHandle == null)
                        return false;

                    // A local-time error pauses the shop until three hours from now and saves
                    // that, but returning false still passes the error to onError.
                    if (errorToHandle.Equals(ItemError.Sonstiges.Kommunikation.LocalDateTimeWrong))
                    {
                        // Stellen wir einmal auf einen für Marktplätze exklusiven, und womöglich früheren Zeitpunkt um, da es hier nur um die lokale Adequanz geht.
                        shopSettings.ShopSuppressUntil = DateTime.Now.AddHours(3);

                        Common.SettingsConnector.SaveSettings(unicorn, "OttoMarketConnector",
                            shop, shopSettings);
                        return false;
                    }
                    // Invalid credentials deactivate the shop and its article, category and order
                    // syncs and persist that; the error is still passed to onError.
                    if (errorToHandle.Equals(ItemError.Sonstiges.Authentifizierung.CredentialsInvalid))
                    {
                        shopSettings.ShopAktiv = false;
                        shopSettings.SyncArtikel = false;
                        shopSettings.SyncKategorien = false;
                        shopSettings.SyncBestellungen = false;

                        Common.SettingsConnector.SaveSettings(unicorn, "OttoMarketConnector",
                            shop, shopSettings);
                        return false;
                    }

                    // A missing article on a DELETE counts as done, so the call returns true; for
                    // other methods the error goes to onError.
                    if (errorToHandle.Equals(ItemError.Artikel.Allgemeines.ArticleNotFound))
                    {
                        if (response.HttpMethod == "DELETE")
                            return true;
                        return false; // Artikel nicht gefunden. Muss angelegt werden.
                    }

                    return false;
                }
                    );


        }

        /// <summary>
        /// Warnings come before errors, one per line. A body that is no JSON of the wrapper, such
        /// as a gateway's text or markup page, is returned as it is.
        /// </summary>
        private static string GetMessage(string json)
        {
            OttoMarketErrorWrapper ottoMarketErrorWrapper;
            // JsonReaderException and JsonSerializationException both derive from JsonException,
            // so malformed and mismatched bodies alike fall back to the raw text.
            try
            {
                ottoMarketErrorWrapper = Newtonsoft.Json.JsonConvert.DeserializeObject<OttoMarketErrorWrapper>(json);
            }
            catch (Newtonsoft.Json.JsonException)
            {
                return json;
            }
            // A body of literal null deserializes to null and yields this fixed text instead of an
            // empty message.
            if (ottoMarketErrorWrapper == null)
                return "ottoMarketErrorWrapper was null";
            // The fixed text is returned only when both lists are missing or empty; one non-empty
            // list is enough to build lines.
            if (ottoMarketErrorWrapper.Errors == null || ottoMarketErrorWrapper.Errors.Count == 0)
                if (ottoMarketErrorWrapper.Warnings == null || ottoMarketErrorWrapper.Warnings.Count == 0)
                    return "no errors and no warnings";

            var sb = new System.Text.StringBuilder();
            // Erst Warnings
            if (ottoMarketErrorWrapper.Warnings != null)
                foreach (OttoMarketErrorOrWarning error in ottoMarketErrorWrapper.Warnings)
                    sb.AppendLine(string.Format("Warning: {0}", error));

            // Dann Errors
            if (ottoMarketErrorWrapper.Errors != null)
                foreach (OttoMarketErrorOrWarning error in ottoMarketErrorWrapper.Errors)
                    sb.AppendLine(string.Format("Error: {0}", error));

            // Each entry is rendered by its own ToString and ends with a line break, so one
            // warning and one error give two terminated lines, the warning first.
            return sb.ToString();
        }
    }
}
