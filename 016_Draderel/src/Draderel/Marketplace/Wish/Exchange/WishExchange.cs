using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Draderel.Marketplace.Wish.Exchange
{
    // The answers of the marketplace's merchant API as the connector reads them: every answer
    // carries code, message and data; an object in data is wrapped in its kind ("Product",
    // "Variant", "Order", "Warehouse"). Numbers and flags may come as strings.

    public abstract class WishAnswer
    {
        /// <summary>
        /// This is the API result code of the call. It is read apart from the HTTP status.
        /// </summary>
        [JsonProperty("code")]
        public int Code { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }
    }

    /// <summary>Answer of product/add, product, product/update and the variant calls that answer with the product.</summary>
    public class WishProdukterstellung : WishAnswer
    {
        /// <summary>
        /// The variant calls listed here fill Product, not Variant.
        /// </summary>
        [JsonProperty("data")]
        public WishProdukterstellungDaten Data { get; set; }
    }

    /// <summary>Answer of variant/add, variant and variant/update.</summary>
    public class WishVakoProdukterstellung : WishAnswer
    {
        [JsonProperty("data")]
        public WishProdukterstellungDaten Data { get; set; }
    }

    /// <summary>
    /// Only one of the two is set, depending on the call; the other stays null.
    /// </summary>
    public class WishProdukterstellungDaten
    {
        [JsonProperty("Product")]
        public WishProduct Product { get; set; }

        [JsonProperty("Variant")]
        public WishVariant Variant { get; set; }
    }

    public class WishProduct
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("parent_sku")]
        public string ParentSku { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("review_status")]
        public string ReviewStatus { get; set; }

        /// <summary>
        /// A flag sent as a string is converted to bool by Json.NET; any other text fails
        /// deserialization.
        /// </summary>
        [JsonProperty("is_promoted")]
        public bool IsPromoted { get; set; }

        /// <summary>
        /// Each entry is wrapped in its own "Variant" object. A missing key leaves the list empty,
        /// but an explicit null in the answer replaces the list with null.
        /// </summary>
        [JsonProperty("variants")]
        public List<WishVariantData> Variants { get; set; } = new List<WishVariantData>();
    }

    public class WishVariantData
    {
        [JsonProperty("Variant")]
        public WishVariant Variant { get; set; }
    }

    public class WishVariant
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("product_id")]
        public string ProductId { get; set; }

        [JsonProperty("sku")]
        public string Sku { get; set; }

        [JsonProperty("color")]
        public string Color { get; set; }

        [JsonProperty("size")]
        public string Size { get; set; }

        /// <summary>
        /// Json.NET converts a numeric string to int, but a string it cannot parse as an integer
        /// fails the whole answer.
        /// </summary>
        [JsonProperty("inventory")]
        public int Inventory { get; set; }
    }

    /// <summary>Answer of product/multi-get: one page of products.</summary>
    public class WishProductList : WishAnswer
    {
        /// <summary>
        /// A missing "data" leaves this list empty; a page with no products also gives an empty
        /// list.
        /// </summary>
        [JsonProperty("data")]
        public List<ProductData> Data { get; set; } = new List<ProductData>();
    }

    public class ProductData
    {
        [JsonProperty("Product")]
        public WishProduct Product { get; set; }
    }

    /// <summary>Answer of order/get-fulfill: the orders to fulfil.</summary>
    public class WishBestellungen : WishAnswer
    {
        [JsonProperty("data")]
        public List<OrderData> Data { get; set; } = new List<OrderData>();
    }

    /// <summary>Answer of order (one order by id), read for its state and refund.</summary>
    public class WishStornoBestellungen : WishAnswer
    {
        /// <summary>
        /// This call answers with one wrapped order, not a list like order/get-fulfill.
        /// </summary>
        [JsonProperty("data")]
        public OrderData Data { get; set; }
    }

    public class OrderData
    {
        /// <summary>
        /// The property name differs from the key: the JSON key stays "Order".
        /// </summary>
        [JsonProperty("Order")]
        public WishBestellung Bestellung { get; set; }
    }

    public class WishBestellung
    {
        [JsonProperty("order_id")]
        public string OrderId { get; set; }

        /// <summary>
        /// When the string carries no offset, Json.NET reads it with Kind Unspecified, so the time
        /// zone is not fixed here.
        /// </summary>
        [JsonProperty("order_time")]
        public DateTime OrderTime { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("currency_code")]
        public string CurrencyCode { get; set; }

        [JsonProperty("is_wish_express")]
        public bool IsWishExpress { get; set; }

        [JsonProperty("days_to_fulfill")]
        public int DaysToFulfill { get; set; }

        [JsonProperty("buyer_id")]
        public string BuyerId { get; set; }

        [JsonProperty("product_id")]
        public string ProductId { get; set; }

        [JsonProperty("product_name")]
        public string ProductName { get; set; }

        [JsonProperty("sku")]
        public string Sku { get; set; }

        /// <summary>
        /// This is decimal rather than int, so a fractional or string-typed quantity still reads.
        /// </summary>
        [JsonProperty("quantity")]
        public decimal Quantity { get; set; }

        [JsonProperty("price")]
        public decimal Price { get; set; }

        /// <summary>
        /// Shipping is kept apart from price and is never added to it in this type.
        /// </summary>
        [JsonProperty("shipping")]
        public decimal Shipping { get; set; }

        [JsonProperty("refunded_reason")]
        public string RefundedReason { get; set; }

        [JsonProperty("ShippingDetail")]
        public WishShippingDetail ShippingDetail { get; set; }
    }

    public class WishShippingDetail
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("street_address1")]
        public string StreetAddress1 { get; set; }

        [JsonProperty("street_address2")]
        public string StreetAddress2 { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("zipcode")]
        public string Zipcode { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }

        [JsonProperty("phone_number")]
        public string PhoneNumber { get; set; }
    }

    /// <summary>Answer of warehouse/get-all.</summary>
    public class WishWarehouses : WishAnswer
    {
        [JsonProperty("data")]
        public List<WishWarehouseData> Data { get; set; } = new List<WishWarehouseData>();
    }

    public class WishWarehouseData
    {
        [JsonProperty("Warehouse")]
        public WishWarehouseInfo Warehouse { get; set; }
    }

    public class WishWarehouseInfo
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }
}
