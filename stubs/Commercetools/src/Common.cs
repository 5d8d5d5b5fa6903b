// Stand-in for the commercetools .NET SDK (commercetools.NET, namespace commercetools.Common): the client of the
// commercetools platform HTTP API that 016's Pelriro connector calls. Only the members Pelriro uses. It does the real
// work: OAuth client-credentials token, JSON requests against {ApiUrl}/{projectKey}/..., answers read into the models.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace commercetools.Common
{
    /// <summary>Scope asked for with the token.</summary>
    public enum ProjectScope
    {
        ManageProject
    }

    /// <summary>Where and as whom the client talks to the platform.</summary>
    public class Configuration
    {
        public string OAuthUrl { get; private set; }
        public string ApiUrl { get; private set; }
        public string ProjectKey { get; private set; }
        public string ClientID { get; private set; }
        public string ClientSecret { get; private set; }
        public ProjectScope Scope { get; private set; }

        public Configuration(string oAuthUrl, string apiUrl, string projectKey, string clientID, string clientSecret, ProjectScope scope = ProjectScope.ManageProject)
        {
            OAuthUrl = oAuthUrl;
            ApiUrl = apiUrl;
            ProjectKey = projectKey;
            ClientID = clientID;
            ClientSecret = clientSecret;
            Scope = scope;
        }
    }

    /// <summary>An error the platform names in a failed answer.</summary>
    public class ErrorMessage
    {
        [JsonProperty("code")]
        public string Code { get; set; }
        [JsonProperty("message")]
        public string Message { get; set; }
        [JsonProperty("field")]
        public string Field { get; set; }

        public override string ToString() => $"{Code}: {Message}";
    }

    /// <summary>The answer of one request: the result on success, else the status and the platform's errors.</summary>
    public class Response<T>
    {
        public bool Success { get; set; }
        public int StatusCode { get; set; }
        public string ReasonPhrase { get; set; }
        public T Result { get; set; }
        public List<ErrorMessage> Errors { get; set; } = new List<ErrorMessage>();
    }

    /// <summary>One page of a query.</summary>
    public class PagedQueryResult<T>
    {
        [JsonProperty("offset")]
        public int Offset { get; set; }
        [JsonProperty("count")]
        public int Count { get; set; }
        [JsonProperty("total")]
        public int? Total { get; set; }
        [JsonProperty("results")]
        public List<T> Results { get; set; } = new List<T>();
    }

    public enum ReferenceType
    {
        Cart, Category, Channel, Customer, CustomerGroup, DiscountCode, Order, Payment, Product, ProductDiscount,
        ProductType, Review, ShippingMethod, State, TaxCategory, Type, Zone
    }

    /// <summary>Names the kinds of reference as the platform writes them (productType, taxCategory, …).</summary>
    internal class ReferenceTypeConverter : JsonConverter
    {
        public override bool CanConvert(System.Type objectType) => objectType == typeof(ReferenceType) || objectType == typeof(ReferenceType?);

        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null) return null;
            return Data.ParseReferenceType(reader.Value.ToString());
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var s = value.ToString();
            writer.WriteValue(char.ToLowerInvariant(s[0]) + s.Substring(1));
        }
    }

    public class Reference
    {
        [JsonProperty("typeId"), JsonConverter(typeof(ReferenceTypeConverter))]
        public ReferenceType? ReferenceType { get; set; }
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("obj", NullValueHandling = NullValueHandling.Ignore)]
        public JObject Obj { get; set; }

        public Reference()
        {
        }

        /// <summary>Reads typeId and id from data (an object or a JSON object).</summary>
        public Reference(object data)
        {
            var o = Data.ToObject(data);
            if (o == null) return;
            Id = (string)o["id"];
            ReferenceType = Data.ParseReferenceType((string)o["typeId"]);
        }
    }

    public class ResourceIdentifier
    {
        [JsonProperty("typeId", NullValueHandling = NullValueHandling.Ignore), JsonConverter(typeof(ReferenceTypeConverter))]
        public ReferenceType? TypeId { get; set; }
        [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
        public string Id { get; set; }
        [JsonProperty("key", NullValueHandling = NullValueHandling.Ignore)]
        public string Key { get; set; }

        public ResourceIdentifier()
        {
        }

        /// <summary>A reference names the same resource by its kind and id.</summary>
        public static implicit operator ResourceIdentifier(Reference reference)
        {
            return reference == null ? null : new ResourceIdentifier { TypeId = reference.ReferenceType, Id = reference.Id };
        }

        /// <summary>Reads typeId, id and key from data (an object or a JSON object); a typeId that names no
        /// kind of reference is left unset.</summary>
        public ResourceIdentifier(object data)
        {
            var o = Data.ToObject(data);
            if (o == null) return;
            Id = (string)o["id"];
            Key = (string)o["key"];
            TypeId = Data.ParseReferenceType((string)o["typeId"]);
        }
    }

    /// <summary>Reads the loosely typed data (ExpandoObject, JObject, anonymous object) the SDK's constructors take.</summary>
    public static class Data
    {
        public static JObject ToObject(object data)
        {
            if (data == null) return null;
            if (data is JObject jo) return jo;
            if (data is JToken) return null;
            return JObject.FromObject(data, Client.Serializer);
        }

        public static JToken ToToken(object data)
        {
            if (data == null) return null;
            if (data is JToken t) return t;
            return JToken.FromObject(data, Client.Serializer);
        }

        public static ReferenceType? ParseReferenceType(string value)
        {
            if (string.IsNullOrEmpty(value)) return null;
            return Enum.TryParse(value.Replace("-", string.Empty), true, out ReferenceType r) ? r : (ReferenceType?)null;
        }
    }

    /// <summary>A text in several languages, keyed by language code.</summary>
    [JsonConverter(typeof(LocalizedStringConverter))]
    public class LocalizedString
    {
        public Dictionary<string, object> Values { get; set; } = new Dictionary<string, object>();

        public LocalizedString()
        {
        }

        /// <summary>Reads a value as the platform sends it: an object of language → text.</summary>
        public LocalizedString(dynamic data)
        {
            JToken token = Data.ToToken((object)data);
            if (token is JObject o)
                foreach (var p in o.Properties())
                    Values[p.Name] = p.Value.Type == JTokenType.String ? (string)p.Value : (object)p.Value.ToString();
        }

        public string this[string language]
        {
            get { return Values.TryGetValue(language, out object v) ? v?.ToString() : null; }
            set { Values[language] = value; }
        }

        /// <summary>The text in one language, or null when it has none.</summary>
        public string GetValue(string language)
        {
            return this[language];
        }

        /// <summary>True when no language holds a text.</summary>
        public bool IsEmpty()
        {
            return Values.Count == 0;
        }

        public override bool Equals(object obj)
        {
            if (!(obj is LocalizedString other)) return false;
            if (other.Values.Count != Values.Count) return false;
            return Values.All(kv => other.Values.TryGetValue(kv.Key, out object v) && Equals(kv.Value?.ToString(), v?.ToString()));
        }

        public override int GetHashCode() => Values.Count;

        public override string ToString() => string.Join(", ", Values.Select(kv => kv.Key + ": " + kv.Value));
    }

    internal class LocalizedStringConverter : JsonConverter
    {
        public override bool CanConvert(System.Type objectType) => objectType == typeof(LocalizedString);

        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
        {
            var token = JToken.Load(reader);
            return token.Type == JTokenType.Null ? null : new LocalizedString(token);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, ((LocalizedString)value).Values);
        }
    }

    public class Money
    {
        [JsonProperty("currencyCode")]
        public string CurrencyCode { get; set; }
        [JsonProperty("centAmount")]
        public long? CentAmount { get; set; }
        [JsonProperty("fractionDigits", NullValueHandling = NullValueHandling.Ignore)]
        public int? FractionDigits { get; set; }

        public decimal Amount => (CentAmount ?? 0) / (decimal)Math.Pow(10, FractionDigits ?? 2);
    }

    public class Address
    {
        [JsonProperty("id")] public string Id { get; set; }
        [JsonProperty("title")] public string Title { get; set; }
        [JsonProperty("salutation")] public string Salutation { get; set; }
        [JsonProperty("firstName")] public string FirstName { get; set; }
        [JsonProperty("lastName")] public string LastName { get; set; }
        [JsonProperty("streetName")] public string StreetName { get; set; }
        [JsonProperty("streetNumber")] public string StreetNumber { get; set; }
        [JsonProperty("additionalStreetInfo")] public string AdditionalStreetInfo { get; set; }
        [JsonProperty("postalCode")] public string PostalCode { get; set; }
        [JsonProperty("city")] public string City { get; set; }
        [JsonProperty("region")] public string Region { get; set; }
        [JsonProperty("state")] public string State { get; set; }
        [JsonProperty("country")] public string Country { get; set; }
        [JsonProperty("company")] public string Company { get; set; }
        [JsonProperty("department")] public string Department { get; set; }
        [JsonProperty("building")] public string Building { get; set; }
        [JsonProperty("apartment")] public string Apartment { get; set; }
        [JsonProperty("pOBox")] public string POBox { get; set; }
        [JsonProperty("phone")] public string Phone { get; set; }
        [JsonProperty("mobile")] public string Mobile { get; set; }
        [JsonProperty("email")] public string Email { get; set; }
        [JsonProperty("additionalAddressInfo")] public string AdditionalAddressInfo { get; set; }
    }

    /// <summary>One change sent in an update request; Action is the platform's action name.</summary>
    public abstract class UpdateAction
    {
        [JsonProperty("action", Order = -2)]
        public string Action { get; set; }
    }

    /// <summary>The platform's HTTP API: token, requests, answers.</summary>
    public class Client
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy { ProcessDictionaryKeys = false } },
            DateParseHandling = DateParseHandling.DateTime,
            Culture = CultureInfo.InvariantCulture
        };

        internal static readonly JsonSerializer Serializer = JsonSerializer.Create(Settings);

        private static readonly HttpClient Http = new HttpClient();
        private readonly object _tokenLock = new object();
        private string _token;
        private DateTime _tokenExpires;

        public Configuration Configuration { get; private set; }

        public Client(Configuration configuration)
        {
            Configuration = configuration;
        }

        private async Task<string> GetTokenAsync()
        {
            lock (_tokenLock)
                if (_token != null && _tokenExpires > DateTime.UtcNow)
                    return _token;

            // The scope is always manage_project for the project key here, and Configuration.Scope
            // is never read. The real client builds the scope from Configuration.Scope.
            var scope = "manage_project:" + Configuration.ProjectKey;
            var request = new HttpRequestMessage(HttpMethod.Post, Configuration.OAuthUrl + "?grant_type=client_credentials&scope=" + Uri.EscapeDataString(scope));
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic",
                Convert.ToBase64String(Encoding.UTF8.GetBytes(Configuration.ClientID + ":" + Configuration.ClientSecret)));
            request.Content = new StringContent(string.Empty, Encoding.UTF8, "application/x-www-form-urlencoded");
            var answer = await Http.SendAsync(request).ConfigureAwait(false);
            var body = await answer.Content.ReadAsStringAsync().ConfigureAwait(false);
            if (!answer.IsSuccessStatusCode)
                throw new InvalidOperationException("commercetools token request failed: " + (int)answer.StatusCode + " " + body);

            var json = JObject.Parse(body);
            lock (_tokenLock)
            {
                _token = (string)json["access_token"];
                _tokenExpires = DateTime.UtcNow.AddSeconds(((int?)json["expires_in"] ?? 3600) - 60);
                return _token;
            }
        }

        internal string Url(string endpoint, IEnumerable<KeyValuePair<string, string>> query = null)
        {
            var url = Configuration.ApiUrl.TrimEnd('/') + "/" + Configuration.ProjectKey + endpoint;
            var q = query?.Where(kv => kv.Value != null).Select(kv => kv.Key + "=" + Uri.EscapeDataString(kv.Value)).ToList();
            return q != null && q.Count > 0 ? url + "?" + string.Join("&", q) : url;
        }

        /// <summary>Query parameters of a query endpoint; limit or offset below 0 are left out.</summary>
        internal static List<KeyValuePair<string, string>> QueryValues(string where, string sort, int limit, int offset)
        {
            var values = new List<KeyValuePair<string, string>>();
            if (!string.IsNullOrEmpty(where)) values.Add(new KeyValuePair<string, string>("where", where));
            if (!string.IsNullOrEmpty(sort)) values.Add(new KeyValuePair<string, string>("sort", sort));
            if (limit > 0) values.Add(new KeyValuePair<string, string>("limit", limit.ToString(CultureInfo.InvariantCulture)));
            if (offset > 0) values.Add(new KeyValuePair<string, string>("offset", offset.ToString(CultureInfo.InvariantCulture)));
            return values;
        }

        public Task<Response<T>> GetAsync<T>(string endpoint, IEnumerable<KeyValuePair<string, string>> values = null)
            => SendAsync<T>(HttpMethod.Get, Url(endpoint, values), null);

        public Task<Response<T>> PostAsync<T>(string endpoint, object payload)
            => SendAsync<T>(HttpMethod.Post, Url(endpoint), JsonConvert.SerializeObject(payload, Settings));

        private async Task<Response<T>> SendAsync<T>(HttpMethod method, string url, string payload)
        {
            var request = new HttpRequestMessage(method, url);
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", await GetTokenAsync().ConfigureAwait(false));
            if (payload != null)
                request.Content = new StringContent(payload, Encoding.UTF8, "application/json");
            var answer = await Http.SendAsync(request).ConfigureAwait(false);
            var body = await answer.Content.ReadAsStringAsync().ConfigureAwait(false);
            return ReadResponse<T>((int)answer.StatusCode, answer.ReasonPhrase, body);
        }

        /// <summary>Turns a status and body into a Response: the result on 2xx, else the platform's errors.</summary>
        public static Response<T> ReadResponse<T>(int statusCode, string reasonPhrase, string body)
        {
            var response = new Response<T> { StatusCode = statusCode, ReasonPhrase = reasonPhrase };
            if (statusCode >= 200 && statusCode < 300)
            {
                response.Success = true;
                response.Result = string.IsNullOrWhiteSpace(body) ? default(T) : JsonConvert.DeserializeObject<T>(body, Settings);
                return response;
            }

            try
            {
                var json = JObject.Parse(body);
                var errors = json["errors"] as JArray;
                if (errors != null)
                    response.Errors = errors.ToObject<List<ErrorMessage>>(Serializer);
                else
                    response.Errors.Add(new ErrorMessage { Code = (string)json["error"] ?? statusCode.ToString(), Message = (string)json["message"] ?? (string)json["error_description"] });
            }
            catch (JsonException)
            {
                response.Errors.Add(new ErrorMessage { Code = statusCode.ToString(), Message = string.IsNullOrEmpty(body) ? reasonPhrase : body });
            }
            return response;
        }
    }

    /// <summary>Update request body: the version the change rests on and the actions.</summary>
    internal class UpdateRequest
    {
        [JsonProperty("version")]
        public int Version { get; set; }
        [JsonProperty("actions")]
        public List<UpdateAction> Actions { get; set; }
    }
}
