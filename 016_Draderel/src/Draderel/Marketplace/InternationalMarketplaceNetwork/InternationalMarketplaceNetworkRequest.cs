using System;
using System.Collections.Generic;
using System.Net;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Utils;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Draderel.Marketplace.InternationalMarketplaceNetwork
{
    /// <summary>
    /// Requests to the seller API ({BaseUrl}/{entity}/{endpoint}, JSON, signed with the merchant
    /// code and primary token) and the handling of their answers.
    /// </summary>
    public static class InternationalMarketplaceNetworkRequest
    {
        public static string BaseUrl { get; set; } = "https://sellerportal.int-mkp-prod.com/api/v1.0";

        public static ApiRequest CreateRequest(string entity, string endpoint, UShop shop, InternationalMarketplaceNetworkAccess access)
        {
            if (access == null) throw new ArgumentNullException(nameof(access));
            // Trimming the trailing slash means a BaseUrl with or without "/" still yields one
            // separator, e.g. ".../api/v1.0/orders/list/full". The credentials travel as headers
            // on every request.
            return new ApiRequest($"{BaseUrl.TrimEnd('/')}/{entity}/{endpoint}", "application/json")
                .WithAccept("application/json")
                .WithHttpVersion(HttpVersion.Version11)
                .WithHeader("merchant_code", access.MerchantCode)
                .WithHeader("primary_token", access.PrimaryToken);
        }

        public static bool Handle(this ApiRequest.ApiResponse response, Action<List<ItemError>> onError)
        {
            return response.Handle(onError, () => { });
        }

        public static bool Handle(this ApiRequest.ApiResponse response, Action<List<ItemError>> onError, Action onSuccess)
        {
            // Only 2xx counts as success. Unlike the generic overload, this one logs nothing on
            // failure.
            if (response.StatusCode >= 200 && response.StatusCode < 300)
            {
                onSuccess();
                return true;
            }
            onError(ToItemError(response).ToList());
            return false;
        }

        /// <summary>
        /// A 2xx answer hands on its headers and its entity; any other answer an error (the
        /// message of the body, else the status). A 401 marks the credentials as invalid.
        /// </summary>
        public static bool Handle<T>(this ApiRequest.ApiResponse<T> response, Action<List<ItemError>> onError, Action<T> onSuccess,
            Action<Dictionary<string, string>> onHeader, DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings)
        {
            if (response.StatusCode >= 200 && response.StatusCode < 300)
            {
                // The headers are handed on before the entity.
                onHeader(response.Header);
                response.Entity.Apply(onSuccess);
                return true;
            }
            var error = ToItemError(response);
            Log.Warning($"InternationalMarketplaceNetwork [{response.HttpMethod}] {response.ResponseUri.GetOrDefault(null)}: {response.StatusCode} {error.Message}", shop);
            onError(error.ToList());
            return false;
        }

        private static ItemError ToItemError<T>(ApiRequest.ApiResponse<T> response)
        {
            // A 401 always maps to invalid credentials, whatever the body says.
            if (response.StatusCode == 401)
            {
                return ItemError.Sonstiges.Authentifizierung.CredentialsInvalid;
            }
            // Prefers the "message" field of a JSON body. Without one it uses the raw body, then
            // the status message, then "Unknown".
            var message = response.Body.TryMap(body => (string)JObject.Parse(body)["message"]).GetOrDefault(null)
                          ?? response.Body.GetOrDefault(response.StatusMessage.GetOrDefault("Unknown"));
            return new ItemError(response.StatusCode, message);
        }
    }
}
