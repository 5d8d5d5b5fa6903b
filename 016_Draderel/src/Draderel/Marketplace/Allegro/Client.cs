/*
 * Wraps several HTTP endpoints as async methods on the partial Client: fetching or proposing a
 * sale product, listing categories that support compatibility lists, listing compatible products
 * and their groups, and listing additional account emails. Each token-taking method builds a URL
 * from BaseUrl plus a fixed path and optional query string, then sends it through the shared
 * _httpClient with a vendor JSON media type in Accept. It merges response and content headers into
 * one dictionary, then maps the numeric status either to an object read by ReadObjectResponseAsync
 * or to a thrown ApiException. A 204 yields null. Overloads without a token forward
 * CancellationToken.None, so those calls cannot be cancelled.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Draderel.Marketplace.Allegro
{
    public partial class Client
    {
        /// <summary>
        /// Sends a GET for one product. A 200 returns the object read from the body. A 401 throws
        /// ApiException&lt;AuthError&gt;, a 404 throws ApiException&lt;ErrorsHolder&gt;, and a 204
        /// returns null. Any other code throws a plain ApiException that carries the raw body text.
        /// </summary>
        public async Task<SaleProductDto> GetSaleProductAsync(
    string productId,
    CancellationToken cancellationToken)
    {
      // A null id is rejected before any URL is built or any request is sent.
      if (productId == null)
        throw new ArgumentNullException(nameof (productId));
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append(this.BaseUrl != null ? this.BaseUrl.TrimEnd('/') : "").Append("/sale/products/{productId}");
      // The placeholder is replaced with the escaped text of the id, so characters such as '/' or
      // a space become %2F or %20 and the id stays inside one path segment.
      stringBuilder.Replace("{productId}", Uri.EscapeDataString(this.ConvertToString((object) productId, CultureInfo.InvariantCulture)));
      HttpClient httpClient = this._httpClient;
      // Disposing the request message at the end of the block also disposes any content attached
      // to it.
      using (HttpRequestMessage request_ = new HttpRequestMessage())
      {
        request_.Method = new HttpMethod("GET");
        // The vendor media type asks the server for its versioned JSON representation. The same
        // header is added by every request-building method here.
        request_.Headers.Accept.Add(MediaTypeWithQualityHeaderValue.Parse("application/vnd.allegro.public.v1+json"));
        string url = stringBuilder.ToString();
        // RelativeOrAbsolute accepts both forms. When BaseUrl is null the URI is relative, and
        // HttpClient then resolves it against its own BaseAddress.
        request_.RequestUri = new Uri(url, UriKind.RelativeOrAbsolute);
        // ResponseHeadersRead returns as soon as the headers arrive, leaving the body unread.
        // Every body read below therefore has to happen inside this using block, before the
        // response is disposed.
        using (HttpResponseMessage response_ = await httpClient.SendAsync(request_, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false))
        {
          // Copies the response headers into a dictionary keyed by header name. It uses the
          // default, case-sensitive string comparer.
          Dictionary<string, IEnumerable<string>> headers_ = ((IEnumerable<KeyValuePair<string, IEnumerable<string>>>) response_.Headers).ToDictionary<KeyValuePair<string, IEnumerable<string>>, string, IEnumerable<string>>((Func<KeyValuePair<string, IEnumerable<string>>, string>) (h_ => h_.Key), (Func<KeyValuePair<string, IEnumerable<string>>, IEnumerable<string>>) (h_ => h_.Value));
          // Content headers such as Content-Type are merged in. An entry with the same key
          // replaces the one taken from the response headers.
          if (response_.Content != null && response_.Content.Headers != null)
          {
            foreach (KeyValuePair<string, IEnumerable<string>> keyValuePair in response_.Content.Headers)
              headers_[keyValuePair.Key] = keyValuePair.Value;
          }
          // The status is compared as text: for example, HttpStatusCode.NotFound casts to 404 and
          // becomes "404".
          string status = ((int) response_.StatusCode).ToString();
          SaleProductDto saleProductDto;
          if (status == "200")
          {
            // The body is handed to ReadObjectResponseAsync together with the merged headers. Only
            // its Object is returned to the caller.
            Client.ObjectResponseResult<SaleProductDto> objectAsync = await this.ReadObjectResponseAsync<SaleProductDto>(response_, headers_).ConfigureAwait(false);
            saleProductDto = objectAsync.Object;
          }
          else if (status == "401")
          {
            Client.ObjectResponseResult<AuthError> objectAsync = await this.ReadObjectResponseAsync<AuthError>(response_, headers_).ConfigureAwait(false);
            // The exception carries the status, the raw text, the headers and the typed AuthError
            // object, so callers can inspect the failure without reparsing.
            throw new ApiException<AuthError>("Unauthorized", (int) response_.StatusCode, objectAsync.Text, headers_, objectAsync.Object, (Exception) null);
          }
          else if (status == "404")
          {
            Client.ObjectResponseResult<ErrorsHolder> objectAsync = await this.ReadObjectResponseAsync<ErrorsHolder>(response_, headers_).ConfigureAwait(false);
            // A 404 is reported with the ErrorsHolder read from the body, not as a null result.
            throw new ApiException<ErrorsHolder>("Not Found", (int) response_.StatusCode, objectAsync.Text, headers_, objectAsync.Object, (Exception) null);
          }
          else
          {
            // This branch is reached by every code other than 200, 401 and 404. Only 204 passes
            // this test and falls through to a null result; every other code throws.
            if (!(status == "200") && !(status == "204"))
            {
              string responseText;
              // With no content the exception text is null rather than an empty string.
              if (response_.Content == null)
              {
                responseText = (string) null;
              }
              else
              {
                string content = await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                responseText = content;
              }
              // The numeric code is embedded in the message; for example, a 500 gives "...was not
              // expected (500).".
              throw new ApiException("The HTTP status code of the response was not expected (" + (object) (int) response_.StatusCode + ").", (int) response_.StatusCode, responseText, headers_, (Exception) null);
            }
            // A 204 returns null, so callers must handle a null product as well as exceptions.
            saleProductDto = (SaleProductDto) null;
          }
          return saleProductDto;
        }
      }
    }

    /// <summary>
    /// Convenience overload that cannot be cancelled, because it passes CancellationToken.None.
    /// </summary>
    public Task<SaleProductDto> ProposeSaleProductAsync(
      ProposeSaleProductRequest body)
    {
      return this.ProposeSaleProductAsync(body, CancellationToken.None);
    }

    /// <summary>
    /// POSTs a product proposal. Only 201 counts as success and returns the created product. The
    /// codes 400, 401, 403, 409 and 422 each throw a typed ApiException, and 200 or 204 return
    /// null.
    /// </summary>
    public async Task<SaleProductDto> ProposeSaleProductAsync(
      ProposeSaleProductRequest body,
      CancellationToken cancellationToken)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append(this.BaseUrl != null ? this.BaseUrl.TrimEnd('/') : "").Append("/sale/product-proposals");
      HttpClient httpClient = this._httpClient;
      using (HttpRequestMessage request_ = new HttpRequestMessage())
      {
        // The body is serialized with Newtonsoft.Json using the settings from _settings. A null
        // body serializes to the JSON literal null and is still sent.
        StringContent stringContent = new StringContent(JsonConvert.SerializeObject((object) body, this._settings.Value));
        // Replacing ContentType drops the text/plain type that StringContent sets by default. The
        // new header has no charset parameter, although the body bytes are still UTF-8.
        stringContent.Headers.ContentType = MediaTypeHeaderValue.Parse("application/vnd.allegro.public.v1+json");
        request_.Content = (HttpContent) stringContent;
        request_.Method = new HttpMethod("POST");
        request_.Headers.Accept.Add(MediaTypeWithQualityHeaderValue.Parse("application/vnd.allegro.public.v1+json"));
        string url = stringBuilder.ToString();
        request_.RequestUri = new Uri(url, UriKind.RelativeOrAbsolute);
        using (HttpResponseMessage response_ = await httpClient.SendAsync(request_, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false))
        {
          Dictionary<string, IEnumerable<string>> headers_ = ((IEnumerable<KeyValuePair<string, IEnumerable<string>>>) response_.Headers).ToDictionary<KeyValuePair<string, IEnumerable<string>>, string, IEnumerable<string>>((Func<KeyValuePair<string, IEnumerable<string>>, string>) (h_ => h_.Key), (Func<KeyValuePair<string, IEnumerable<string>>, IEnumerable<string>>) (h_ => h_.Value));
          if (response_.Content != null && response_.Content.Headers != null)
          {
            foreach (KeyValuePair<string, IEnumerable<string>> keyValuePair in response_.Content.Headers)
              headers_[keyValuePair.Key] = keyValuePair.Value;
          }
          string status = ((int) response_.StatusCode).ToString();
          SaleProductDto saleProductDto;
          // The check is for 201, not 200. A 200 reply therefore is not read as a product here and
          // ends in the null branch below.
          if (status == "201")
          {
            Client.ObjectResponseResult<SaleProductDto> objectAsync = await this.ReadObjectResponseAsync<SaleProductDto>(response_, headers_).ConfigureAwait(false);
            saleProductDto = objectAsync.Object;
          }
          else if (status == "400")
          {
            Client.ObjectResponseResult<ErrorsHolder> objectAsync = await this.ReadObjectResponseAsync<ErrorsHolder>(response_, headers_).ConfigureAwait(false);
            // A 400 throws with the ErrorsHolder parsed from the body.
            throw new ApiException<ErrorsHolder>("Bad request", (int) response_.StatusCode, objectAsync.Text, headers_, objectAsync.Object, (Exception) null);
          }
          else if (status == "401")
          {
            Client.ObjectResponseResult<AuthError> objectAsync = await this.ReadObjectResponseAsync<AuthError>(response_, headers_).ConfigureAwait(false);
            // The 401 error body is read as AuthError, not ErrorsHolder, matching the other
            // methods that return AuthError for 401.
            throw new ApiException<AuthError>("Unauthorized", (int) response_.StatusCode, objectAsync.Text, headers_, objectAsync.Object, (Exception) null);
          }
          else if (status == "403")
          {
            Client.ObjectResponseResult<ErrorsHolder> objectAsync = await this.ReadObjectResponseAsync<ErrorsHolder>(response_, headers_).ConfigureAwait(false);
            // A 403 throws with the ErrorsHolder parsed from the body.
            throw new ApiException<ErrorsHolder>("Forbidden - not allowed to access.", (int) response_.StatusCode, objectAsync.Text, headers_, objectAsync.Object, (Exception) null);
          }
          else if (status == "409")
          {
            Client.ObjectResponseResult<ErrorsHolder> objectAsync = await this.ReadObjectResponseAsync<ErrorsHolder>(response_, headers_).ConfigureAwait(false);
            // On 409 the Location header, if present, is among the merged headers passed to the
            // exception. That is where a caller finds the existing product.
            throw new ApiException<ErrorsHolder>("Product already exists. Url of the existing product is provided in the HTTP Location header field of the response.", (int) response_.StatusCode, objectAsync.Text, headers_, objectAsync.Object, (Exception) null);
          }
          else if (status == "422")
          {
            Client.ObjectResponseResult<ErrorsHolder> objectAsync = await this.ReadObjectResponseAsync<ErrorsHolder>(response_, headers_).ConfigureAwait(false);
            // A 422 throws with the ErrorsHolder parsed from the body.
            throw new ApiException<ErrorsHolder>("Unprocessable Entity", (int) response_.StatusCode, objectAsync.Text, headers_, objectAsync.Object, (Exception) null);
          }
          else
          {
            // Codes not handled above reach here. 200 and 204 return null; anything else, such as
            // 500, throws with the raw body text.
            if (!(status == "200") && !(status == "204"))
            {
              string responseText;
              if (response_.Content == null)
              {
                responseText = (string) null;
              }
              else
              {
                string content = await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                responseText = content;
              }
              throw new ApiException("The HTTP status code of the response was not expected (" + (object) (int) response_.StatusCode + ").", (int) response_.StatusCode, responseText, headers_, (Exception) null);
            }
            saleProductDto = (SaleProductDto) null;
          }
          return saleProductDto;
        }
      }
    }

    /// <summary>
    /// Convenience overload that passes CancellationToken.None.
    /// </summary>
    public Task<CompatibilityListSupportedCategoriesDto>
      GetCategoriesThatSupportCompatibilityListAsync()
    {
      return this.GetCategoriesThatSupportCompatibilityListAsync(CancellationToken.None);
    }

    /// <summary>
    /// GETs the categories that support compatibility lists. A 200 returns the parsed object, a 401
    /// throws a plain ApiException, a 204 returns null, and other codes throw.
    /// </summary>
    public async Task<CompatibilityListSupportedCategoriesDto>
      GetCategoriesThatSupportCompatibilityListAsync(CancellationToken cancellationToken)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append(this.BaseUrl != null ? this.BaseUrl.TrimEnd('/') : "").Append("/sale/compatibility-list/supported-categories");
      HttpClient httpClient = this._httpClient;
      using (HttpRequestMessage request_ = new HttpRequestMessage())
      {
        request_.Method = new HttpMethod("GET");
        request_.Headers.Accept.Add(MediaTypeWithQualityHeaderValue.Parse("application/vnd.allegro.public.v1+json"));
        string url = stringBuilder.ToString();
        request_.RequestUri = new Uri(url, UriKind.RelativeOrAbsolute);
        using (HttpResponseMessage response_ = await httpClient.SendAsync(request_, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false))
        {
          Dictionary<string, IEnumerable<string>> headers_ = ((IEnumerable<KeyValuePair<string, IEnumerable<string>>>) response_.Headers).ToDictionary<KeyValuePair<string, IEnumerable<string>>, string, IEnumerable<string>>((Func<KeyValuePair<string, IEnumerable<string>>, string>) (h_ => h_.Key), (Func<KeyValuePair<string, IEnumerable<string>>, IEnumerable<string>>) (h_ => h_.Value));
          if (response_.Content != null && response_.Content.Headers != null)
          {
            foreach (KeyValuePair<string, IEnumerable<string>> keyValuePair in response_.Content.Headers)
              headers_[keyValuePair.Key] = keyValuePair.Value;
          }
          string status = ((int) response_.StatusCode).ToString();
          CompatibilityListSupportedCategoriesDto supportedCategoriesDto;
          if (status == "200")
          {
            // Only a 200 reaches ReadObjectResponseAsync in this method.
            Client.ObjectResponseResult<CompatibilityListSupportedCategoriesDto> objectAsync = await this.ReadObjectResponseAsync<CompatibilityListSupportedCategoriesDto>(response_, headers_).ConfigureAwait(false);
            supportedCategoriesDto = objectAsync.Object;
          }
          else if (status == "401")
          {
            // Unlike GetSaleProductAsync, a 401 here is not parsed. The raw body text goes into a
            // plain ApiException, and missing content becomes an empty string rather than null.
            string responseText;
            if (response_.Content == null)
            {
              responseText = string.Empty;
            }
            else
            {
              string content = await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
              responseText = content;
            }
            string responseData = responseText;
            throw new ApiException("Unauthorized", (int) response_.StatusCode, responseData, headers_, (Exception) null);
          }
          else
          {
            // Reached for codes other than 200 and 401. 204 falls through to null; every other
            // code throws.
            if (!(status == "200") && !(status == "204"))
            {
              string responseText;
              if (response_.Content == null)
              {
                responseText = (string) null;
              }
              else
              {
                string content = await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                responseText = content;
              }
              throw new ApiException("The HTTP status code of the response was not expected (" + (object) (int) response_.StatusCode + ").", (int) response_.StatusCode, responseText, headers_, (Exception) null);
            }
            // A null result means the server answered 204.
            supportedCategoriesDto = (CompatibilityListSupportedCategoriesDto) null;
          }
          return supportedCategoriesDto;
        }
      }
    }

    /// <summary>
    /// Convenience overload that passes CancellationToken.None. Only type is required, and the
    /// other arguments may be null.
    /// </summary>
    public Task<CompatibleProductsGroupsDto> GetCompatibleProductsGroupsAsync(
      string if_Modified_Since,
      string type,
      int? limit,
      int? offset)
    {
      return this.GetCompatibleProductsGroupsAsync(if_Modified_Since, type, limit, offset, CancellationToken.None);
    }

    /// <summary>
    /// GETs compatible product groups, optionally paged by limit and offset and made conditional by
    /// If-Modified-Since. A 200 returns the parsed groups, a 304 is thrown rather than returned,
    /// and a 204 returns null.
    /// </summary>
    public async Task<CompatibleProductsGroupsDto> GetCompatibleProductsGroupsAsync(
      string if_Modified_Since,
      string type,
      int? limit,
      int? offset,
      CancellationToken cancellationToken)
    {
      // type is a required query parameter, so null is rejected before the URL is built.
      if (type == null)
        throw new ArgumentNullException(nameof (type));
      StringBuilder stringBuilder = new StringBuilder();
      // The path ends with '?' because at least the type parameter always follows.
      stringBuilder.Append(this.BaseUrl != null ? this.BaseUrl.TrimEnd('/') : "").Append("/sale/compatible-products/groups?");
      // The type parameter is always written with a trailing '&'. Because of that, the trim below
      // always removes an '&' and never a path character.
      stringBuilder.Append(Uri.EscapeDataString("type") + "=").Append(Uri.EscapeDataString(this.ConvertToString((object) type, CultureInfo.InvariantCulture))).Append("&");
      // limit and offset are appended only when they have a value, and are converted with the
      // invariant culture so digits have no locale grouping.
      if (limit.HasValue)
        stringBuilder.Append(Uri.EscapeDataString("limit") + "=").Append(Uri.EscapeDataString(this.ConvertToString((object) limit, CultureInfo.InvariantCulture))).Append("&");
      if (offset.HasValue)
        stringBuilder.Append(Uri.EscapeDataString("offset") + "=").Append(Uri.EscapeDataString(this.ConvertToString((object) offset, CultureInfo.InvariantCulture))).Append("&");
      // Drops the last character, which is always the trailing '&'. For example, type "X" with
      // limit 10 builds "...groups?type=X&limit=10&", which becomes "...groups?type=X&limit=10".
      StringBuilder stringBuilder2 = stringBuilder;
      int length = stringBuilder2.Length;
      stringBuilder2.Length = length - 1;
      HttpClient httpClient = this._httpClient;
      using (HttpRequestMessage request_ = new HttpRequestMessage())
      {
        // The header is added without validation, so the caller's string is sent exactly as given
        // and is not parsed as a date. The caller must supply it in HTTP date format.
        if (if_Modified_Since != null)
          request_.Headers.TryAddWithoutValidation("If-Modified-Since", this.ConvertToString((object) if_Modified_Since, CultureInfo.InvariantCulture));
        request_.Method = new HttpMethod("GET");
        request_.Headers.Accept.Add(MediaTypeWithQualityHeaderValue.Parse("application/vnd.allegro.public.v1+json"));
        string url = stringBuilder.ToString();
        request_.RequestUri = new Uri(url, UriKind.RelativeOrAbsolute);
        using (HttpResponseMessage response_ = await httpClient.SendAsync(request_, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false))
        {
          Dictionary<string, IEnumerable<string>> headers_ = ((IEnumerable<KeyValuePair<string, IEnumerable<string>>>) response_.Headers).ToDictionary<KeyValuePair<string, IEnumerable<string>>, string, IEnumerable<string>>((Func<KeyValuePair<string, IEnumerable<string>>, string>) (h_ => h_.Key), (Func<KeyValuePair<string, IEnumerable<string>>, IEnumerable<string>>) (h_ => h_.Value));
          if (response_.Content != null && response_.Content.Headers != null)
          {
            foreach (KeyValuePair<string, IEnumerable<string>> keyValuePair in response_.Content.Headers)
              headers_[keyValuePair.Key] = keyValuePair.Value;
          }
          int statusCode = (int) response_.StatusCode;
          string status = statusCode.ToString();
          string responseData;
          // A 200 returns immediately, so none of the checks below run for it.
          if (status == "200")
          {
            Client.ObjectResponseResult<CompatibleProductsGroupsDto> objectAsync = await this.ReadObjectResponseAsync<CompatibleProductsGroupsDto>(response_, headers_).ConfigureAwait(false);
            return objectAsync.Object;
          }
          // A 304 means nothing changed since If-Modified-Since. It is thrown as an ApiException
          // with status 304, so callers doing conditional fetches must catch it and check the
          // status.
          if (status == "304")
          {
            string responseText;
            if (response_.Content == null)
            {
              responseText = string.Empty;
            }
            else
            {
              string content = await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
              responseText = content;
            }
            responseData = responseText;
            throw new ApiException("Data has not been modified after the date provided in If-Modified-Since header.", (int) response_.StatusCode, responseData, headers_, (Exception) null);
          }
          // A 400 body is parsed as ErrorsHolder and thrown with that object.
          if (status == "400")
          {
            Client.ObjectResponseResult<ErrorsHolder> objectAsync = await this.ReadObjectResponseAsync<ErrorsHolder>(response_, headers_).ConfigureAwait(false);
            throw new ApiException<ErrorsHolder>("Bad request", (int) response_.StatusCode, objectAsync.Text, headers_, objectAsync.Object, (Exception) null);
          }
          // A 401 here carries only raw text, and missing content becomes an empty string.
          if (status == "401")
          {
            string responseText;
            if (response_.Content == null)
            {
              responseText = string.Empty;
            }
            else
            {
              string content = await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
              responseText = content;
            }
            responseData = responseText;
            throw new ApiException("Unauthorized", (int) response_.StatusCode, responseData, headers_, (Exception) null);
          }
          // Only 204 is left to pass this test, because 200 has already returned. Any other code
          // throws with the raw body, which is null when there is no content.
          if (!(status == "200") && !(status == "204"))
          {
            string responseText;
            if (response_.Content == null)
            {
              responseText = (string) null;
            }
            else
            {
              string content = await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
              responseText = content;
            }
            string responseData1 = responseText;
            throw new ApiException("The HTTP status code of the response was not expected (" + (object) (int) response_.StatusCode + ").", (int) response_.StatusCode, responseData1, headers_, (Exception) null);
          }
          // Reached only for 204.
          return (CompatibleProductsGroupsDto) null;
        }
      }
    }

    /// <summary>
    /// Convenience overload that passes CancellationToken.None. Every filter except type may be
    /// null.
    /// </summary>
    public Task<CompatibleProductsListDto> GetCompatibleProductsAsync(
      string if_Modified_Since,
      string type,
      string group_id,
      string tecdoc_kTypNr,
      string tecdoc_nTypNr,
      string phrase,
      int? limit,
      int? offset)
    {
      return this.GetCompatibleProductsAsync(if_Modified_Since, type, group_id, tecdoc_kTypNr, tecdoc_nTypNr, phrase, limit, offset, CancellationToken.None);
    }

    /// <summary>
    /// GETs compatible products of the given type, filtered by any of group_id, tecdoc_kTypNr,
    /// tecdoc_nTypNr and phrase, and paged by limit and offset. Status handling matches
    /// GetCompatibleProductsGroupsAsync: 200 returns, 304 throws, 400 and 401 throw, and 204
    /// returns null.
    /// </summary>
    public async Task<CompatibleProductsListDto> GetCompatibleProductsAsync(
      string if_Modified_Since,
      string type,
      string group_id,
      string tecdoc_kTypNr,
      string tecdoc_nTypNr,
      string phrase,
      int? limit,
      int? offset,
      CancellationToken cancellationToken)
    {
      // type is the only required filter, so null is rejected before any request is made.
      if (type == null)
        throw new ArgumentNullException(nameof (type));
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append(this.BaseUrl != null ? this.BaseUrl.TrimEnd('/') : "").Append("/sale/compatible-products?");
      stringBuilder.Append(Uri.EscapeDataString("type") + "=").Append(Uri.EscapeDataString(this.ConvertToString((object) type, CultureInfo.InvariantCulture))).Append("&");
      // Each optional filter is appended only when it is non-null. An empty string is still sent,
      // as an empty value such as "group.id=".
      if (group_id != null)
        stringBuilder.Append(Uri.EscapeDataString("group.id") + "=").Append(Uri.EscapeDataString(this.ConvertToString((object) group_id, CultureInfo.InvariantCulture))).Append("&");
      // The dotted parameter names contain only unreserved characters, so EscapeDataString leaves
      // them unchanged.
      if (tecdoc_kTypNr != null)
        stringBuilder.Append(Uri.EscapeDataString("tecdoc.kTypNr") + "=").Append(Uri.EscapeDataString(this.ConvertToString((object) tecdoc_kTypNr, CultureInfo.InvariantCulture))).Append("&");
      if (tecdoc_nTypNr != null)
        stringBuilder.Append(Uri.EscapeDataString("tecdoc.nTypNr") + "=").Append(Uri.EscapeDataString(this.ConvertToString((object) tecdoc_nTypNr, CultureInfo.InvariantCulture))).Append("&");
      // phrase is escaped as data: "brake pad" becomes "brake%20pad", so spaces and '&' cannot
      // split the query.
      if (phrase != null)
        stringBuilder.Append(Uri.EscapeDataString("phrase") + "=").Append(Uri.EscapeDataString(this.ConvertToString((object) phrase, CultureInfo.InvariantCulture))).Append("&");
      if (limit.HasValue)
        stringBuilder.Append(Uri.EscapeDataString("limit") + "=").Append(Uri.EscapeDataString(this.ConvertToString((object) limit, CultureInfo.InvariantCulture))).Append("&");
      if (offset.HasValue)
        stringBuilder.Append(Uri.EscapeDataString("offset") + "=").Append(Uri.EscapeDataString(this.ConvertToString((object) offset, CultureInfo.InvariantCulture))).Append("&");
      // Removes the final '&'. For example, type "X" with phrase "a b" and offset 20 goes from
      // "?type=X&phrase=a%20b&offset=20&" to "?type=X&phrase=a%20b&offset=20".
      StringBuilder stringBuilder2 = stringBuilder;
      int length = stringBuilder2.Length;
      stringBuilder2.Length = length - 1;
      HttpClient httpClient = this._httpClient;
      using (HttpRequestMessage request_ = new HttpRequestMessage())
      {
        // Sent verbatim when non-null, as in the groups method.
        if (if_Modified_Since != null)
          request_.Headers.TryAddWithoutValidation("If-Modified-Since", this.ConvertToString((object) if_Modified_Since, CultureInfo.InvariantCulture));
        request_.Method = new HttpMethod("GET");
        request_.Headers.Accept.Add(MediaTypeWithQualityHeaderValue.Parse("application/vnd.allegro.public.v1+json"));
        string url = stringBuilder.ToString();
        request_.RequestUri = new Uri(url, UriKind.RelativeOrAbsolute);
        using (HttpResponseMessage response_ = await httpClient.SendAsync(request_, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false))
        {
          Dictionary<string, IEnumerable<string>> headers_ = ((IEnumerable<KeyValuePair<string, IEnumerable<string>>>) response_.Headers).ToDictionary<KeyValuePair<string, IEnumerable<string>>, string, IEnumerable<string>>((Func<KeyValuePair<string, IEnumerable<string>>, string>) (h_ => h_.Key), (Func<KeyValuePair<string, IEnumerable<string>>, IEnumerable<string>>) (h_ => h_.Value));
          if (response_.Content != null && response_.Content.Headers != null)
          {
            foreach (KeyValuePair<string, IEnumerable<string>> keyValuePair in response_.Content.Headers)
              headers_[keyValuePair.Key] = keyValuePair.Value;
          }
          int statusCode = (int) response_.StatusCode;
          string status = statusCode.ToString();
          string responseData;
          // A 200 returns the parsed list at once.
          if (status == "200")
          {
            Client.ObjectResponseResult<CompatibleProductsListDto> objectAsync = await this.ReadObjectResponseAsync<CompatibleProductsListDto>(response_, headers_).ConfigureAwait(false);
            return objectAsync.Object;
          }
          // An unchanged list is reported by throwing with status 304, not by returning null or a
          // cached value.
          if (status == "304")
          {
            string responseText;
            if (response_.Content == null)
            {
              responseText = string.Empty;
            }
            else
            {
              string content = await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
              responseText = content;
            }
            responseData = responseText;
            throw new ApiException("Data has not been modified after the date provided in If-Modified-Since header.", (int) response_.StatusCode, responseData, headers_, (Exception) null);
          }
          // A 400 throws with the parsed ErrorsHolder.
          if (status == "400")
          {
            Client.ObjectResponseResult<ErrorsHolder> objectAsync = await this.ReadObjectResponseAsync<ErrorsHolder>(response_, headers_).ConfigureAwait(false);
            throw new ApiException<ErrorsHolder>("Bad request", (int) response_.StatusCode, objectAsync.Text, headers_, objectAsync.Object, (Exception) null);
          }
          // A 401 throws with raw text, and missing content becomes an empty string.
          if (status == "401")
          {
            string responseText;
            if (response_.Content == null)
            {
              responseText = string.Empty;
            }
            else
            {
              string content = await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
              responseText = content;
            }
            responseData = responseText;
            throw new ApiException("Unauthorized", (int) response_.StatusCode, responseData, headers_, (Exception) null);
          }
          // After the early return for 200, only 204 skips this throw.
          if (!(status == "200") && !(status == "204"))
          {
            string responseText;
            if (response_.Content == null)
            {
              responseText = (string) null;
            }
            else
            {
              string content = await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
              responseText = content;
            }
            string responseData1 = responseText;
            throw new ApiException("The HTTP status code of the response was not expected (" + (object) (int) response_.StatusCode + ").", (int) response_.StatusCode, responseData1, headers_, (Exception) null);
          }
          // Returned only for 204.
          return (CompatibleProductsListDto) null;
        }
      }
    }

    /// <summary>
    /// Convenience overload that passes CancellationToken.None.
    /// </summary>
    public Task<AdditionalEmailsResponse> GetListOfAdditionalEmailsUsingGETAsync()
    {
      return this.GetListOfAdditionalEmailsUsingGETAsync(CancellationToken.None);
    }

    /// <summary>
    /// GETs the account's additional emails. A 200 returns the parsed response, a 401 throws
    /// ApiException&lt;AuthError&gt;, a 204 returns null, and other codes throw.
    /// </summary>
    public async Task<AdditionalEmailsResponse> GetListOfAdditionalEmailsUsingGETAsync(
      CancellationToken cancellationToken)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.Append(this.BaseUrl != null ? this.BaseUrl.TrimEnd('/') : "").Append("/account/additional-emails");
      HttpClient httpClient = this._httpClient;
      using (HttpRequestMessage request_ = new HttpRequestMessage())
      {
        request_.Method = new HttpMethod("GET");
        request_.Headers.Accept.Add(MediaTypeWithQualityHeaderValue.Parse("application/vnd.allegro.public.v1+json"));
        string url = stringBuilder.ToString();
        request_.RequestUri = new Uri(url, UriKind.RelativeOrAbsolute);
        using (HttpResponseMessage response_ = await httpClient.SendAsync(request_, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false))
        {
          Dictionary<string, IEnumerable<string>> headers_ = ((IEnumerable<KeyValuePair<string, IEnumerable<string>>>) response_.Headers).ToDictionary<KeyValuePair<string, IEnumerable<string>>, string, IEnumerable<string>>((Func<KeyValuePair<string, IEnumerable<string>>, string>) (h_ => h_.Key), (Func<KeyValuePair<string, IEnumerable<string>>, IEnumerable<string>>) (h_ => h_.Value));
          if (response_.Content != null && response_.Content.Headers != null)
          {
            foreach (KeyValuePair<string, IEnumerable<string>> keyValuePair in response_.Content.Headers)
              headers_[keyValuePair.Key] = keyValuePair.Value;
          }
          string status = ((int) response_.StatusCode).ToString();
          AdditionalEmailsResponse additionalEmailsResponse;
          if (status == "200")
          {
            // Only a 200 is read into AdditionalEmailsResponse.
            Client.ObjectResponseResult<AdditionalEmailsResponse> objectAsync = await this.ReadObjectResponseAsync<AdditionalEmailsResponse>(response_, headers_).ConfigureAwait(false);
            additionalEmailsResponse = objectAsync.Object;
          }
          else if (status == "401")
          {
            // The 401 body is read as AuthError, so the typed error is available on the exception.
            Client.ObjectResponseResult<AuthError> objectAsync = await this.ReadObjectResponseAsync<AuthError>(response_, headers_).ConfigureAwait(false);
            throw new ApiException<AuthError>("Unauthorized", (int) response_.StatusCode, objectAsync.Text, headers_, objectAsync.Object, (Exception) null);
          }
          else
          {
            // Reached for codes other than 200 and 401. 204 passes and yields null; any other code
            // throws with the raw body text, or null when there is no content.
            if (!(status == "200") && !(status == "204"))
            {
              string responseText;
              if (response_.Content == null)
              {
                responseText = (string) null;
              }
              else
              {
                string content = await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                responseText = content;
              }
              throw new ApiException("The HTTP status code of the response was not expected (" + (object) (int) response_.StatusCode + ").", (int) response_.StatusCode, responseText, headers_, (Exception) null);
            }
            // Null here corresponds to a 204 reply.
            additionalEmailsResponse = (AdditionalEmailsResponse) null;
          }
          return additionalEmailsResponse;
        }
      }
    }

    /// <summary>
    /// Convenience overload that passes CancellationToken.None to the overload taking a token.
    /// </summary>
    public Task<AdditionalEmail> AddAdditionalEmailUsingPOSTAsync(
      AdditionalEmailRequest body)
    {
      return this.AddAdditionalEmailUsingPOSTAsync(body, CancellationToken.None);
    }
  }
}
