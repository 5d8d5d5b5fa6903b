/*
 * Wraps a commercetools Client for one project in blocking calls. They read the project,
 * customers, orders, product types, products, inventory entries, types, states and tax categories,
 * and they create or update products, orders and inventory entries. Each public method captures
 * its caller's name and hands it to a private Do method, which runs the async client call on the
 * thread pool, waits for it and passes the Response to HandleApiResponse. That shared handler
 * turns each response into an error list and a result, logs failures other than 404, and lets
 * readers return just the result. Query methods page through results by offset, and product types
 * fetched by id or name are trimmed of listed attributes and kept in a per-instance cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using commercetools.Common;
using commercetools.Customers;
using commercetools.Inventory;
using commercetools.Inventory.UpdateActions;
using commercetools.Orders;
using commercetools.Project;
using commercetools.ProductTypes;
using commercetools.Products;
using commercetools.States;
using commercetools.TaxCategories;
using commercetools.Types;
using Draderel.Common.Interface;

namespace Draderel.Marketplace.Pelriro {
  /// <summary>
  /// An instance is bound to one project and one shop: the client and the identifying fields are
  /// set once in the constructor, and the product type cache only grows.
  /// </summary>
  public class PelriroApiHelper {
    /// <summary>
    /// Base address for API calls, handed to Configuration as its API endpoint.
    /// </summary>
    private const                                             string                          ApiUrl                        = "https://api.sphere.io";
    /// <summary>
    /// Token endpoint handed to Configuration, which pairs it with the client id and secret from
    /// the constructor.
    /// </summary>
    private const                                             string                          AuthUrl                       = "https://auth.sphere.io/oauth/token";
    /// <summary>
    /// Created once in the constructor and reused by every request this helper sends.
    /// </summary>
    private readonly                                          Client                          _client;

    /// <summary>
    /// Together with _shopId and _shopName, this is only passed to PelriroHelper.LogWarning, so a
    /// failure in the log can be traced to its marketplace and shop; none of the three affects
    /// requests.
    /// </summary>
    private readonly                                          Marketplaces                    _marketplace;

    private readonly                                          long                            _shopId;

    private readonly                                          string                          _shopName;

    public PelriroApiHelper(string clientId, string clientSecret, string projectKey, Marketplaces marketplace, long shopId, string shopName) {
      // Configuration receives the auth endpoint, API endpoint, project key, client id and client
      // secret in that order; swapping arguments here would send credentials or requests to the
      // wrong place.
      var configuration = new Configuration(AuthUrl, ApiUrl, projectKey, clientId, clientSecret);
      _client     = new Client(configuration);

      _marketplace = marketplace;
      _shopId      = shopId;
      _shopName    = shopName;
    }

    /// <summary>
    /// Turns a response into (errors, result) in one of three shapes. Success gives (null, Result),
    /// status 404 gives (null, null) and any other failure gives (Errors, null) after logging. The
    /// create and update methods return this tuple whole so callers can inspect Errors; the read
    /// methods return only Item2.
    /// </summary>
    private Tuple<List<ErrorMessage>, T> HandleApiResponse<T>(Response<T> response, string callerBase, string caller) where T : class {
      if (response.Success)
        return new Tuple<List<ErrorMessage>, T>(null, response.Result);

      // No warning is logged and no errors are returned here, so a read method returns null both
      // for a missing entity and for a failed call, and only the log tells the two apart.
      if (response.StatusCode == 404) {
        // not found errors can be ignored 
        return new Tuple<List<ErrorMessage>, T>(null, null);
      }

      // The log source joins the name captured by the public method with the public method's own
      // name. For example, a call from SyncStock into GetInventory logs as
      // "SyncStock-->GetInventory".
      PelriroHelper.LogWarning(response.Errors, _marketplace, _shopId, _shopName, callerBase + "-->" + caller);

      return new Tuple<List<ErrorMessage>, T>(response.Errors, null);
    }

    /// <summary>
    /// Returns an empty string rather than null when the project cannot be read or has no name.
    /// </summary>
    public string GetProjectName([CallerMemberName] string caller = "") {
      // The outer caller's name goes in as callerBase; the compiler fills caller in DoGetProject
      // with "GetProjectName".
      var project = DoGetProject(caller);
      return project?.Name ?? string.Empty;
    }

    /// <summary>
    /// This is the first instance of the pattern every Do method follows. callerBase is the name
    /// the public method received, and caller is filled by the compiler with the public method's
    /// own name; both are needed only for the log label built in HandleApiResponse.
    /// </summary>
    private commercetools.Project.Project DoGetProject(string callerBase, [CallerMemberName] string caller = "") {
      Response<commercetools.Project.Project> apiResult = null;

      // Running the async call with Task.Run and blocking on Wait makes the method synchronous
      // without resuming on the caller's synchronization context, where blocking on the task could
      // deadlock. An exception thrown by the client surfaces here as an AggregateException instead
      // of a Response.
      Task.Run(async () => { apiResult = await _client.Project().GetProjectAsync(); }).Wait();

      var result = HandleApiResponse(apiResult, callerBase, caller);

      return result.Item2;
    }

    /// <summary>
    /// The id is passed unchanged to the by-id lookup; an unknown id yields null through the 404
    /// path.
    /// </summary>
    public commercetools.Customers.Customer GetCustomer(string gd, [CallerMemberName] string caller = "") {
      return DoGetCustomer(gd, caller);
    }

    private commercetools.Customers.Customer DoGetCustomer(string gd, string callerBase, [CallerMemberName] string caller = "") {
      Response<commercetools.Customers.Customer> apiResult = null;

      Task.Run(async () => { apiResult = await _client.Customers().GetCustomerByIdAsync(gd); }).Wait();

      var result = HandleApiResponse(apiResult, callerBase, caller);

      return result.Item2;
    }

    /// <summary>
    /// Collects every order in the project across all pages; returns null if any page fails, never
    /// a partial list.
    /// </summary>
    public List<commercetools.Orders.Order> GetAllOrders([CallerMemberName] string caller = "") {
      var orderQueryResult = DoGetOrders(null, null, caller);
      return orderQueryResult?.Results;
    }

    public List<commercetools.Orders.Order> GetNotCompletedOrders([CallerMemberName] string caller = "") {
      // Builds the predicate orderState != "Complete" from the enum name, so orders in every other
      // state are collected across all pages.
      var orderQueryResult = DoGetOrders("orderState != \"{0}\"", OrderState.Complete.ToString(), caller);
      return orderQueryResult?.Results;
    }

    /// <summary>
    /// Returns the first order among those matching the number, or null when none match or the
    /// query failed.
    /// </summary>
    public commercetools.Orders.Order GetOrderByOrderNumber(string orderNumber, [CallerMemberName] string caller = "") {
      List<Order> orders = GetOrdersByOrderNumber(orderNumber, caller);
      if (orders == null)
        return null;

      return orders.FirstOrDefault();
    }

    private List<commercetools.Orders.Order> GetOrdersByOrderNumber(string orderNumber, [CallerMemberName] string caller = "") {
      var orderQueryResult = DoGetOrders("orderNumber = \"{0}\"", orderNumber, caller);
      return orderQueryResult?.Results;
    }

    /// <summary>
    /// Shared paging loop; DoGetProductTypes, DoGetProducts, DoGetInventories, DoGetTypes,
    /// DoGetStates and DoGetTaxCategories repeat it for their own endpoints. With sWhere null no
    /// predicate is sent, with sWhereParam null sWhere is sent as written, and otherwise
    /// sWhereParam replaces {0} in sWhere. For example, "orderNumber = \"{0}\"" with "1001" sends
    /// orderNumber = "1001".
    /// </summary>
    private OrderQueryResult DoGetOrders(string sWhere, string sWhereParam, string callerBase, [CallerMemberName] string caller = "") {
      OrderQueryResult orderQueryResult = null;

      // offset counts items received so far and is the start position of the next request. The
      // lambda reads the current value each time it runs, which is inside the same iteration
      // because of Wait.
      var offset = 0;
      int currentResults;
      Tuple<List<ErrorMessage>, OrderQueryResult> result;
      do {
        Response<OrderQueryResult> apiResult = null;

        // The third argument stays at -1 on every request; only offset changes from one page to
        // the next.
        Task.Run(async () => {
                   if (sWhere == null)
                     apiResult = await _client.Orders().QueryOrdersAsync(null, null, -1, offset);
                   else if (sWhereParam == null)
                     apiResult = await _client.Orders().QueryOrdersAsync(sWhere, null, -1, offset);
                   else
                     apiResult = await _client.Orders().QueryOrdersAsync(string.Format(sWhere, sWhereParam), null, -1, offset);
                 })
             .Wait();

        result = HandleApiResponse(apiResult, callerBase, caller);
        // A failed or 404 page ends the whole query and discards the pages already gathered, so
        // callers see null rather than an incomplete list.
        if (result.Item2 == null)
          return null;

        // fix for return of Total = 0
        currentResults = result.Item2.Results.Count;
        // The loop stops when offset equals Total or a page is empty. If pages of 20 arrive for a
        // Total of 45, offset goes 20, 40, 45 and stops. If Total is reported as 0, offset never
        // equals it, and the empty-page condition is what ends the loop.
        offset += currentResults;

        // The first page's result object becomes the accumulator, and later pages only add to its
        // Results, so its Total and other fields stay those of the first page.
        if (orderQueryResult == null)
          orderQueryResult = result.Item2;
        else
          orderQueryResult.Results.AddRange(result.Item2.Results);
      } while (((offset == result.Item2.Total) == false) && (currentResults > 0));

      return orderQueryResult;
    }

    /// <summary>
    /// Reads one order by id; null on 404 or on any other failure, which is logged.
    /// </summary>
    public commercetools.Orders.Order GetOrder(string gd, [CallerMemberName] string caller = "") {
      return DoGetOrder(gd, caller);
    }

    private commercetools.Orders.Order DoGetOrder(string gd, string callerBase, [CallerMemberName] string caller = "") {
      Response<commercetools.Orders.Order> apiResult = null;

      Task.Run(async () => { apiResult = await _client.Orders().GetOrderByIdAsync(gd); }).Wait();

      var result = HandleApiResponse(apiResult, callerBase, caller);

      return result.Item2;
    }

    /// <summary>
    /// Applies one action and returns the full tuple; Item2 is the order the platform sends back
    /// after the update, and it is null on failure.
    /// </summary>
    public Tuple<List<ErrorMessage>, Order> UpdateOrder(Order order, UpdateAction updateAction, [CallerMemberName] string caller = "") {
      return DoUpdateOrder(order, updateAction, caller);
    }

    private Tuple<List<ErrorMessage>, Order> DoUpdateOrder(Order order, UpdateAction updateAction, string callerBase, [CallerMemberName] string caller = "") {
      Response<commercetools.Orders.Order> apiResult = null;

      Task.Run(async () => { apiResult = await _client.Orders().UpdateOrderAsync(order, updateAction); }).Wait();

      return HandleApiResponse(apiResult, callerBase, caller);
    }

    /// <summary>
    /// Sends all actions in one update request rather than one request per action.
    /// </summary>
    public Tuple<List<ErrorMessage>, commercetools.Orders.Order> UpdateOrder(commercetools.Orders.Order order,
                                                                             List<UpdateAction>        updateActions,
                                                                             [CallerMemberName]
                                                                             string caller = "") {
      return DoUpdateOrder(order, updateActions, caller);
    }

    private Tuple<List<ErrorMessage>, commercetools.Orders.Order> DoUpdateOrder(commercetools.Orders.Order order,
                                                                                List<UpdateAction>        updateActions,
                                                                                string                    callerBase,
                                                                                [CallerMemberName] string caller = "") {
      Response<commercetools.Orders.Order> apiResult = null;

      Task.Run(async () => { apiResult = await _client.Orders().UpdateOrderAsync(order, updateActions); }).Wait();

      return HandleApiResponse(apiResult, callerBase, caller);
    }

    /// <summary>
    /// Product type names that GetProductTypeByName will look up; a name not in this list returns
    /// null without any request.
    /// </summary>
    private static readonly string[] PelriroProduktTypen = new[] {
                                                                "AFG",
                                                                "Alkoholhaltige Getränke",
                                                                "Babybedarf",
                                                                "Bücher und Zeitschriften",
                                                                "Drogerie",
                                                                "Food",
                                                                "Freizeit_Sport",
                                                                "Fashion",
                                                                "Garten",
                                                                "Haushalt",
                                                                "Kontaktlinsen",
                                                                "Multimedia",
                                                                "Neue Medien (DVD etc.)",
                                                                "Schreibwaren",
                                                                "Spielwaren",
                                                                "Tierbedarf",
                                                                "Tiernahrung"
                                                              };

    /// <summary>
    /// Names of attribute definitions removed from each product type fetched by GetProductType or
    /// GetProductTypeByName before it is cached and returned, so callers never see these attributes
    /// on those types.
    /// </summary>
    private static readonly string[] PelriroIgnoreAttributes = new[] {
                                                                     "Nan",
                                                                     "Brand",
                                                                     "LockBrand",
                                                                     "LockName",
                                                                     "LockDescription",
                                                                     "GlobalTradeItemNumber",
                                                                     "Title",
                                                                     "Description",
                                                                     "DescriptionShort",
                                                                     "AdditionalTradeItemDescription",
                                                                     "TradeItemDescription",
                                                                     "LockTradeItemMarketingMessage",
                                                                     "LockRiskPhraseCode",
                                                                     "ColorDescription",
                                                                     "LockColorDescription",
                                                                     "OrderLimit",
                                                                     "OrderLimitForPromotions",
                                                                     "BulkyGoodsShare",
                                                                     "MustTradeItemBeChilled",
                                                                     "TradeItemKeyWords",
                                                                     "AdditionalTradeItemIdentification",
                                                                     "categoryId",
                                                                     "categoryLevel",
                                                                     "ContainsIodisedSalt",
                                                                     "DsdDataJson",
                                                                     "CommodityGroup",
                                                                     "RLZKunde",
                                                                     "ConsumerPackageDisclaimer",
                                                                     "DescriptiveSize",
                                                                     "DietTypeCode",
                                                                     "GrossWeight",
                                                                     "GrossWeightUOM",
                                                                     "LockGrossWeight",
                                                                     "Height",
                                                                     "HeightUOM",
                                                                     "LockHeight",
                                                                     "Width",
                                                                     "WidthUOM",
                                                                     "LockWidth",
                                                                     "Depth",
                                                                     "DepthUOM",
                                                                     "LockDepth",
                                                                     "DrainedWeight",
                                                                     "DrainedWeightUOM",
                                                                     "NetContent",
                                                                     "NetContentUOM",
                                                                     "RegulatoryPermitIdentification",
                                                                     "AdditionalCharacteristicsDescription",
                                                                     "Packaging",
                                                                     "ProductFlags"
                                                                   };

    /// <summary>
    /// Looks in the cache first and asks the platform only on a miss. A null id throws,
    /// while an unknown id returns null and is not cached.
    /// </summary>
    public ProductType GetProductType(string gd, [CallerMemberName] string caller = "") {
      // The null check comes before the cache lookup; gd.ToString() on a string returns the same
      // value, so the lookup is a plain == match on Id.
      if (gd == null)
        throw new ArgumentNullException(nameof(gd));

      // A cache hit returns the stored instance itself, so a caller that changes the returned type
      // changes the cached entry too.
      var productType = CachedProductTypes.FirstOrDefault(x => x.Id == gd.ToString());
      if (productType != null)
        return productType;

      // This method's caller is passed as callerBase, so a failure logs as
      // "<outer>-->GetProductType".
      productType = DoGetProductType(gd, caller);
      if (productType != null) {
        // Trimming edits the fetched object in place before it is cached, so every cached entry is
        // already trimmed and a cache hit needs no second pass.
        productType.Attributes.RemoveAll(x => x.Name.EqualsAny(PelriroIgnoreAttributes, StringComparison.OrdinalIgnoreCase));

        if (CachedProductTypes.Contains(productType) == false)
          CachedProductTypes.Add(productType);
      }

      return productType;
    }

    private ProductType DoGetProductType(string gd, string callerBase, [CallerMemberName] string caller = "") {
      Response<ProductType> apiResult = null;

      Task.Run(async () => { apiResult = await _client.ProductTypes().GetProductTypeByIdAsync(gd); }).Wait();

      var result = HandleApiResponse(apiResult, callerBase, caller);

      return result.Item2;
    }

    /// <summary>
    /// Null throws; a name not in PelriroProduktTypen returns null without a request; otherwise the
    /// cache is tried before the platform.
    /// </summary>
    public ProductType GetProductTypeByName(string name, [CallerMemberName] string caller = "") {
      if (name == null)
        throw new ArgumentNullException("name");

      // Pelriro produkt typen
      if (name.EqualsAny(PelriroProduktTypen, StringComparison.OrdinalIgnoreCase) == false)
        return null;

      // This lookup uses ==, so it matches only the exact spelling of a cached Name. A name that
      // passed the check above in a different case, such as "food", goes on to the query.
      var productType = CachedProductTypes.FirstOrDefault(x => x.Name == name);
      if (productType != null)
        return productType;

      // Fetches all pages matching name = "<name>" and takes the first type; the null-conditional
      // operators turn a failed query into a null result.
      productType = DoGetProductTypes("name = \"{0}\"", name, caller)?.Results?.FirstOrDefault();
      if (productType != null) {
        productType.Attributes.RemoveAll(x => x.Name.EqualsAny(PelriroIgnoreAttributes, StringComparison.OrdinalIgnoreCase));

        if (CachedProductTypes.Contains(productType) == false)
          CachedProductTypes.Add(productType);
      }

      return productType;
    }

    /// <summary>
    /// Same paging and where-formatting rules as DoGetOrders, applied to product types.
    /// </summary>
    private ProductTypeQueryResult DoGetProductTypes(string sWhere, string sWhereParam, string callerBase, [CallerMemberName] string caller = "") {
      ProductTypeQueryResult productTypeQueryResult = null;

      var offset = 0;
      int currentResults;
      Tuple<List<ErrorMessage>, ProductTypeQueryResult> result;
      do {
        Response<ProductTypeQueryResult> apiResult = null;

        Task.Run(async () => {
                   if (sWhere == null)
                     apiResult = await _client.ProductTypes().QueryProductTypesAsync(null, null, -1, offset);
                   else if (sWhereParam == null)
                     apiResult = await _client.ProductTypes().QueryProductTypesAsync(sWhere, null, -1, offset);
                   else
                     apiResult = await _client.ProductTypes().QueryProductTypesAsync(string.Format(sWhere, sWhereParam), null, -1, offset);
                 })
             .Wait();

        result = HandleApiResponse(apiResult, callerBase, caller);
        if (result.Item2 == null)
          return null;

        // fix for return of Total = 0
        currentResults = result.Item2.Results.Count;
        offset += currentResults;

        if (productTypeQueryResult == null)
          productTypeQueryResult = result.Item2;
        else
          productTypeQueryResult.Results.AddRange(result.Item2.Results);
      } while (((offset == result.Item2.Total) == false) && (currentResults > 0));

      return productTypeQueryResult;
    }

    /// <summary>
    /// This cache belongs to one helper instance, so it holds only that instance's project, and it
    /// is never cleared. It is a plain List with no locking, so concurrent use is
    /// unsynchronized.
    /// </summary>
    private readonly List<ProductType> CachedProductTypes = new List<ProductType>();

    /// <summary>
    /// Treats two Attribute objects as equal when their Name values are equal, ignoring every other
    /// field.
    /// </summary>
    public class AttributeNameEqualityComparer : IEqualityComparer<commercetools.Products.Attribute> {
      public bool Equals(commercetools.Products.Attribute lhs, commercetools.Products.Attribute rhs) {
        // Two nulls count as equal and a single null as unequal, so the Name access below is
        // reached only with both objects present.
        if (lhs == null && rhs == null)
          return true;
        if (lhs == null || rhs == null)
          return false;

        // string.Equals without options is ordinal and case-sensitive; a null Name on lhs throws
        // NullReferenceException.
        return lhs.Name.Equals(rhs.Name);
      }

      public int GetHashCode(commercetools.Products.Attribute obj) {
        // The hash is derived only from Name, the same field Equals compares; a null obj throws
        // here.
        return HashCode.Of(obj.Name);
      }
    }

    /// <summary>
    /// Collects every product in the project across all pages; null if any page fails.
    /// </summary>
    public List<commercetools.Products.Product> GetAllProducts([CallerMemberName] string caller = "") {
      var productQueryResult = DoGetProducts(null, null, caller);
      return productQueryResult?.Results;
    }

    /// <summary>
    /// Same paging and where-formatting rules as DoGetOrders, applied to products.
    /// </summary>
    private ProductQueryResult DoGetProducts(string sWhere, string sWhereParam, string callerBase, [CallerMemberName] string caller = "") {
      ProductQueryResult productQueryResult = null;

      var offset = 0;
      int currentResults;
      Tuple<List<ErrorMessage>, ProductQueryResult> result;
      do {
        Response<ProductQueryResult> apiResult = null;

        Task.Run(async () => {
                   if (sWhere == null)
                     apiResult = await _client.Products().QueryProductsAsync(null, null, -1, offset);
                   else if (sWhereParam == null)
                     apiResult = await _client.Products().QueryProductsAsync(sWhere, null, -1, offset);
                   else
                     apiResult = await _client.Products().QueryProductsAsync(string.Format(sWhere, sWhereParam), null, -1, offset);
                 })
             .Wait();

        result = HandleApiResponse(apiResult, callerBase, caller);
        if (result.Item2 == null)
          return null;

        // fix for return of Total = 0
        currentResults = result.Item2.Results.Count;
        offset += currentResults;

        if (productQueryResult == null)
          productQueryResult = result.Item2;
        else
          productQueryResult.Results.AddRange(result.Item2.Results);
      } while (((offset == result.Item2.Total) == false) && (currentResults > 0));

      return productQueryResult;
    }

    /// <summary>
    /// Reads one product by id; null on 404 or on a logged failure.
    /// </summary>
    public Product GetProduct(string gd, [CallerMemberName] string caller = "") {
      return DoGetProduct(gd, caller);
    }

    private Product DoGetProduct(string gd, string callerBase, [CallerMemberName] string caller = "") {
      Response<Product> apiResult = null;

      Task.Run(async () => {
                 var response = await _client.Products().GetProductByIdAsync(gd);
                 apiResult    = response;
               })
          .Wait();

      var result = HandleApiResponse(apiResult, callerBase, caller);

      return result.Item2;
    }

    /// <summary>
    /// Looks the product up by its key instead of its id; null when no product has that key.
    /// </summary>
    public Product GetProductByKey(string key, [CallerMemberName] string caller = "") {
      return DoGetProductByKey(key, caller);
    }

    private Product DoGetProductByKey(string key, string callerBase, [CallerMemberName] string caller = "") {
      Response<Product> apiResult = null;

      Task.Run(async () => {
                 var response = await _client.Products().GetProductByKeyAsync(key);
                 apiResult    = response;
               })
          .Wait();

      var result = HandleApiResponse(apiResult, callerBase, caller);

      return result.Item2;
    }

    /// <summary>
    /// Creates a product from a draft; on failure Item1 holds the platform's errors and Item2 is
    /// null.
    /// </summary>
    public Tuple<List<ErrorMessage>, Product> CreateProduct(ProductDraft productDraft, [CallerMemberName] string caller = "") {
      return DoCreateProduct(productDraft, caller);
    }

    private Tuple<List<ErrorMessage>, Product> DoCreateProduct(ProductDraft productDraft, string callerBase, [CallerMemberName] string caller = "") {
      Response<Product> apiResult = null;

      Task.Run(async () => { apiResult = await _client.Products().CreateProductAsync(productDraft); }).Wait();

      return HandleApiResponse(apiResult, callerBase, caller);
    }

    /// <summary>
    /// Applies a single action; the list overload below sends several actions in one request.
    /// </summary>
    public Tuple<List<ErrorMessage>, Product> UpdateProduct(Product product, UpdateAction updateAction, [CallerMemberName] string caller = "") {
      return DoUpdateProduct(product, updateAction, caller);
    }

    private Tuple<List<ErrorMessage>, Product> DoUpdateProduct(Product product, UpdateAction updateAction, string callerBase, [CallerMemberName] string caller = "") {
      Response<Product> apiResult = null;

      Task.Run(async () => {
                 var response = await _client.Products().UpdateProductAsync(product, updateAction);
                 apiResult    = response;
               })
          .Wait();

      return HandleApiResponse(apiResult, callerBase, caller);
    }

    /// <summary>
    /// Sends all actions in one request on the given product and returns the full tuple with any
    /// errors.
    /// </summary>
    public Tuple<List<ErrorMessage>, Product> UpdateProduct(Product                   product,
                                                            List<UpdateAction> updateActions,
                                                            [CallerMemberName]
                                                            string             caller = "") {
      return DoUpdateProduct(product, updateActions, caller);
    }

    private Tuple<List<ErrorMessage>, Product> DoUpdateProduct(Product                   product,
                                                               List<UpdateAction> updateActions,
                                                               string             callerBase,
                                                               [CallerMemberName]
                                                               string caller = "") {
      Response<Product> apiResult = null;

      Task.Run(async () => {
                 var response = await _client.Products().UpdateProductAsync(product, updateActions);
                 apiResult    = response;
               })
          .Wait();

      return HandleApiResponse(apiResult, callerBase, caller);
    }

    /// <summary>
    /// Reads one inventory entry by id; null on 404 or on a logged failure.
    /// </summary>
    public InventoryEntry GetInventory(string gd, [CallerMemberName] string caller = "") {
      return DoGetInventory(gd, caller);
    }

    private InventoryEntry DoGetInventory(string gd, string callerBase, [CallerMemberName] string caller = "") {
      Response<InventoryEntry> apiResult = null;

      Task.Run(async () => { apiResult = await _client.Inventories().GetInventoryEntryByIdAsync(gd); }).Wait();

      var result = HandleApiResponse(apiResult, callerBase, caller);

      return result.Item2;
    }

    /// <summary>
    /// The sku query can return several entries; only the first returned is used, and null means
    /// none matched or the query failed.
    /// </summary>
    public InventoryEntry GetInventoryBySku(string sku, [CallerMemberName] string caller = "") {
      var inventories = GetInventoriesBySku(sku, caller);
      if (inventories == null)
        return null;

      return inventories.FirstOrDefault();
    }

    private List<InventoryEntry> GetInventoriesBySku(string sku, [CallerMemberName] string caller = "") {
      var inventoryQueryResult = DoGetInventories("sku = \"{0}\"", sku, caller);
      return inventoryQueryResult?.Results;
    }

    /// <summary>
    /// Same paging and where-formatting rules as DoGetOrders, applied to inventory entries.
    /// </summary>
    private InventoryEntryQueryResult DoGetInventories(string sWhere, string sWhereParam, string callerBase, [CallerMemberName] string caller = "") {
      InventoryEntryQueryResult inventoryQueryResult = null;

      var offset = 0;
      int currentResults;
      Tuple<List<ErrorMessage>, InventoryEntryQueryResult> result;
      do {
        Response<InventoryEntryQueryResult> apiResult = null;

        Task.Run(async () => {
                   if (sWhere == null)
                     apiResult = await _client.Inventories().QueryInventoryAsync(null, null, -1, offset);
                   else if (sWhereParam == null)
                     apiResult = await _client.Inventories().QueryInventoryAsync(sWhere, null, -1, offset);
                   else
                     apiResult = await _client.Inventories().QueryInventoryAsync(string.Format(sWhere, sWhereParam), null, -1, offset);
                 })
             .Wait();

        result = HandleApiResponse(apiResult, callerBase, caller);
        if (result.Item2 == null)
          return null;

        // fix for return of Total = 0
        currentResults = result.Item2.Results.Count;
        offset += currentResults;

        if (inventoryQueryResult == null)
          inventoryQueryResult = result.Item2;
        else
          inventoryQueryResult.Results.AddRange(result.Item2.Results);
      } while (((offset == result.Item2.Total) == false) && (currentResults > 0));

      return inventoryQueryResult;
    }

    /// <summary>
    /// Creates an inventory entry from a draft; errors come back in Item1 on failure.
    /// </summary>
    public Tuple<List<ErrorMessage>, InventoryEntry> CreateInventory(InventoryEntryDraft inventoryDraft, [CallerMemberName] string caller = "") {
      return DoCreateInventory(inventoryDraft, caller);
    }

    private Tuple<List<ErrorMessage>, InventoryEntry> DoCreateInventory(InventoryEntryDraft inventoryDraft, string callerBase, [CallerMemberName] string caller = "") {
      Response<InventoryEntry> apiResult = null;

      Task.Run(async () => { apiResult = await _client.Inventories().CreateInventoryEntryAsync(inventoryDraft); }).Wait();

      return HandleApiResponse(apiResult, callerBase, caller);
    }

    /// <summary>
    /// Wraps newQuantity in a single ChangeQuantityAction and passes its own caller on unchanged. A
    /// call from SyncStock therefore logs failures as "SyncStock--&gt;UpdateInventory", because the
    /// list overload below is what calls DoUpdateInventory.
    /// </summary>
    public Tuple<List<ErrorMessage>, InventoryEntry> UpdateInventory(InventoryEntry inventory, int newQuantity, [CallerMemberName] string caller = "") {
      var actions = new List<UpdateAction> {
                                             new ChangeQuantityAction(newQuantity)
                                           };

      return UpdateInventory(inventory, actions, caller);
    }

    /// <summary>
    /// Sends all actions in one request on the given inventory entry and returns the full tuple.
    /// </summary>
    public Tuple<List<ErrorMessage>, InventoryEntry> UpdateInventory(InventoryEntry                   inventory,
                                                                     List<UpdateAction> updateActions,
                                                                    [CallerMemberName]
                                                                     string             caller = "") {
      return DoUpdateInventory(inventory, updateActions, caller);
    }

    private Tuple<List<ErrorMessage>, InventoryEntry> DoUpdateInventory(InventoryEntry                   inventory,
                                                                       List<UpdateAction> updateActions,
                                                                       string             callerBase,
                                                                       [CallerMemberName]
                                                                       string caller = "") {
      Response<InventoryEntry> apiResult = null;

      Task.Run(async () => {
                 var response = await _client.Inventories().UpdateInventoryEntryAsync(inventory, updateActions);
                 apiResult    = response;
               })
          .Wait();

      return HandleApiResponse(apiResult, callerBase, caller);
    }

    /// <summary>
    /// Collects every type across all pages; null if any page fails.
    /// </summary>
    public List<commercetools.Types.Type> GetAllTypes([CallerMemberName] string caller = "") {
      var typeQueryResult = DoGetTypes(null, null, caller);
      return typeQueryResult?.Results;
    }

    /// <summary>
    /// Same paging and where-formatting rules as DoGetOrders, applied to types.
    /// </summary>
    private TypeQueryResult DoGetTypes(string sWhere, string sWhereParam, string callerBase, [CallerMemberName] string caller = "") {
      TypeQueryResult typeQueryResult = null;

      var offset = 0;
      int currentResults;
      Tuple<List<ErrorMessage>, TypeQueryResult> result;
      do {
        Response<TypeQueryResult> apiResult = null;

        Task.Run(async () => {
                   if (sWhere == null)
                     apiResult = await _client.Types().QueryTypesAsync(null, null, -1, offset);
                   else if (sWhereParam == null)
                     apiResult = await _client.Types().QueryTypesAsync(sWhere, null, -1, offset);
                   else
                     apiResult = await _client.Types().QueryTypesAsync(string.Format(sWhere, sWhereParam), null, -1, offset);
                 })
             .Wait();

        result = HandleApiResponse(apiResult, callerBase, caller);
        if (result.Item2 == null)
          return null;

        // fix for return of Total = 0
        currentResults = result.Item2.Results.Count;
        offset += currentResults;

        if (typeQueryResult == null)
          typeQueryResult = result.Item2;
        else
          typeQueryResult.Results.AddRange(result.Item2.Results);
      } while (((offset == result.Item2.Total) == false) && (currentResults > 0));

      return typeQueryResult;
    }

    /// <summary>
    /// Collects every state across all pages; null if any page fails.
    /// </summary>
    public List<State> GetAllStates([CallerMemberName] string caller = "") {
      var stateQueryResult = DoGetStates(null, null, caller);
      return stateQueryResult?.Results;
    }

    /// <summary>
    /// Same paging and where-formatting rules as DoGetOrders, applied to states.
    /// </summary>
    private StateQueryResult DoGetStates(string sWhere, string sWhereParam, string callerBase, [CallerMemberName] string caller = "") {
      StateQueryResult stateQueryResult = null;

      var offset = 0;
      int currentResults;
      Tuple<List<ErrorMessage>, StateQueryResult> result;
      do {
        Response<StateQueryResult> apiResult = null;

        Task.Run(async () => {
                   if (sWhere == null)
                     apiResult = await _client.States().QueryStatesAsync(null, null, -1, offset);
                   else if (sWhereParam == null)
                     apiResult = await _client.States().QueryStatesAsync(sWhere, null, -1, offset);
                   else
                     apiResult = await _client.States().QueryStatesAsync(string.Format(sWhere, sWhereParam), null, -1, offset);
                 })
             .Wait();

        result = HandleApiResponse(apiResult, callerBase, caller);
        if (result.Item2 == null)
          return null;

        // fix for return of Total = 0
        currentResults = result.Item2.Results.Count;
        offset += currentResults;

        if (stateQueryResult == null)
          stateQueryResult = result.Item2;
        else
          stateQueryResult.Results.AddRange(result.Item2.Results);
      } while (((offset == result.Item2.Total) == false) && (currentResults > 0));

      return stateQueryResult;
    }

    /// <summary>
    /// Collects every tax category across all pages; null if any page fails.
    /// </summary>
    public List<TaxCategory> GetAllTaxCategories([CallerMemberName] string caller = "") {
      var taxCategoryQueryResult = DoGetTaxCategories(null, null, caller);
      return taxCategoryQueryResult?.Results;
    }

    /// <summary>
    /// Same paging and where-formatting rules as DoGetOrders, applied to tax categories.
    /// </summary>
    private TaxCategoryQueryResult DoGetTaxCategories(string sWhere, string sWhereParam, string callerBase, [CallerMemberName] string caller = "") {
      TaxCategoryQueryResult taxCategoryQueryResult = null;

      var offset = 0;
      int currentResults;
      Tuple<List<ErrorMessage>, TaxCategoryQueryResult> result;
      do {
        Response<TaxCategoryQueryResult> apiResult = null;

        Task.Run(async () => {
                   if (sWhere == null)
                     apiResult = await _client.TaxCategories().QueryTaxCategoriesAsync(null, null, -1, offset);
                   else if (sWhereParam == null)
                     apiResult = await _client.TaxCategories().QueryTaxCategoriesAsync(sWhere, null, -1, offset);
                   else
                     apiResult = await _client.TaxCategories().QueryTaxCategoriesAsync(string.Format(sWhere, sWhereParam), null, -1, offset);
                 })
             .Wait();

        result = HandleApiResponse(apiResult, callerBase, caller);
        if (result.Item2 == null)
          return null;

        // fix for return of Total = 0
        currentResults = result.Item2.Results.Count;
        offset += currentResults;

        if (taxCategoryQueryResult == null)
          taxCategoryQueryResult = result.Item2;
        else
          taxCategoryQueryResult.Results.AddRange(result.Item2.Results);
      } while (((offset == result.Item2.Total) == false) && (currentResults > 0));

      return taxCategoryQueryResult;
    }
  }
}
