using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace Draderel.Marketplace.OttoMarket.Model.Receipts.v1
{
    /// <summary>
    /// Receipt line item as returned by the receipts API. The constructor rejects null for every
    /// field, but the setters and Json.NET deserialization can still leave any of them null, so
    /// Equals and GetHashCode tolerate nulls.
    /// </summary>
    public class LineItem : IEquatable<LineItem>
    {
        /// <summary>
        /// Gets or Sets ProductId
        /// </summary>
        [JsonProperty(PropertyName = "productId")]
        public string ProductId { get; set; }

        /// <summary>
        /// Gets or Sets VariationId
        /// </summary>
        [JsonProperty(PropertyName = "variationId")]
        public string VariationId { get; set; }

        /// <summary>
        /// Gets or Sets PartnerVariationId
        /// </summary>
        [JsonProperty(PropertyName = "partnerVariationId")]
        public string PartnerVariationId { get; set; }

        /// <summary>
        /// Gets or Sets UnitPrice
        /// </summary>
        [JsonProperty(PropertyName = "unitPrice")]
        public MonetaryAmount UnitPrice { get; set; }

        /// <summary>
        /// Gets or Sets VatRate
        /// </summary>
        [JsonProperty(PropertyName = "vatRate")]
        public decimal? VatRate { get; set; }

        /// <summary>
        /// Gets or Sets Quantity
        /// </summary>
        [JsonProperty(PropertyName = "quantity")]
        public int? Quantity { get; set; }

        /// <summary>
        /// Gets or Sets Total
        /// </summary>
        [JsonProperty(PropertyName = "total")]
        public MonetaryAmount Total { get; set; }

        /// <summary>
        /// Gets or Sets SalesOrderPositionItemIds
        /// </summary>
        [JsonProperty(PropertyName = "salesOrderPositionItemIds")]
        public List<string> SalesOrderPositionItemIds { get; set; }

        /// <summary>
        /// Gets or Sets Promotion
        /// </summary>
        [JsonProperty(PropertyName = "promotion")]
        public string Promotion { get; set; }

        /// <summary>
        /// Gets or Sets Dimensions
        /// </summary>
        [JsonProperty(PropertyName = "dimensions")]
        public string Dimensions { get; set; }

        /// <summary>
        /// Gets or Sets ProductTitle
        /// </summary>
        [JsonProperty(PropertyName = "productTitle")]
        public string ProductTitle { get; set; }

        /// <summary>
        /// Gets or Sets ArticleNumber
        /// </summary>
        [JsonProperty(PropertyName = "articleNumber")]
        public string ArticleNumber { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LineItem" /> class.
        /// </summary>
        /// <param name="productId">productId.</param>
        /// <param name="variationId">variationId.</param>
        /// <param name="partnerVariationId">partnerVariationId.</param>
        /// <param name="unitPrice">unitPrice.</param>
        /// <param name="vatRate">vatRate.</param>
        /// <param name="quantity">quantity.</param>
        /// <param name="total">total.</param>
        /// <param name="salesOrderPositionItemIds">salesOrderPositionItemIds.</param>
        /// <param name="promotion">promotion.</param>
        /// <param name="dimensions">dimensions.</param>
        /// <param name="productTitle">productTitle.</param>
        /// <param name="articleNumber">articleNumber.</param>
        public LineItem(string productId = default(string), string variationId = default(string), string partnerVariationId = default(string), MonetaryAmount unitPrice = default(MonetaryAmount), decimal? vatRate = default(decimal?), int? quantity = default(int?), MonetaryAmount total = default(MonetaryAmount), List<string> salesOrderPositionItemIds = default(List<string>), string promotion = default(string), string dimensions = default(string), string productTitle = default(string), string articleNumber = default(string))
        {
            // to ensure "productId" is required (not null)
            if (productId == null)
            {
                // Throwing on the first null means only the first missing field in parameter order
                // is reported, even when several are absent.
                throw new InvalidDataException("productId is a required property for LineItem and cannot be null");
            }
        
            else
            {
                this.ProductId = productId;
            }
        
            // to ensure "variationId" is required (not null)
            if (variationId == null)
            {
                throw new InvalidDataException("variationId is a required property for LineItem and cannot be null");
            }
        
            else
            {
                this.VariationId = variationId;
            }
        
            // to ensure "partnerVariationId" is required (not null)
            if (partnerVariationId == null)
            {
                throw new InvalidDataException("partnerVariationId is a required property for LineItem and cannot be null");
            }
        
            else
            {
                this.PartnerVariationId = partnerVariationId;
            }
        
            // to ensure "unitPrice" is required (not null)
            if (unitPrice == null)
            {
                throw new InvalidDataException("unitPrice is a required property for LineItem and cannot be null");
            }
        
            else
            {
                // The MonetaryAmount instance is stored by reference, so later changes to it
                // through either reference show up in this line item.
                this.UnitPrice = unitPrice;
            }
        
            // to ensure "vatRate" is required (not null)
            if (vatRate == null)
            {
                throw new InvalidDataException("vatRate is a required property for LineItem and cannot be null");
            }
        
            else
            {
                // Only null is rejected; a zero or negative rate passes unchecked.
                this.VatRate = vatRate;
            }
        
            // to ensure "quantity" is required (not null)
            if (quantity == null)
            {
                throw new InvalidDataException("quantity is a required property for LineItem and cannot be null");
            }
        
            else
            {
                // Zero or negative quantities are accepted; only null is rejected.
                this.Quantity = quantity;
            }
        
            // to ensure "total" is required (not null)
            if (total == null)
            {
                throw new InvalidDataException("total is a required property for LineItem and cannot be null");
            }
        
            else
            {
                this.Total = total;
            }
        
            // to ensure "salesOrderPositionItemIds" is required (not null)
            if (salesOrderPositionItemIds == null)
            {
                // An empty list passes this check; only a null list is rejected.
                throw new InvalidDataException("salesOrderPositionItemIds is a required property for LineItem and cannot be null");
            }
        
            else
            {
                // The caller's list is stored as is, so adding or removing IDs through either
                // reference changes this line item too.
                this.SalesOrderPositionItemIds = salesOrderPositionItemIds;
            }
        
            // to ensure "promotion" is required (not null)
            if (promotion == null)
            {
                throw new InvalidDataException("promotion is a required property for LineItem and cannot be null");
            }
        
            else
            {
                this.Promotion = promotion;
            }
        
            // to ensure "dimensions" is required (not null)
            if (dimensions == null)
            {
                throw new InvalidDataException("dimensions is a required property for LineItem and cannot be null");
            }
        
            else
            {
                this.Dimensions = dimensions;
            }
        
            // to ensure "productTitle" is required (not null)
            if (productTitle == null)
            {
                throw new InvalidDataException("productTitle is a required property for LineItem and cannot be null");
            }
        
            else
            {
                this.ProductTitle = productTitle;
            }
        
            // to ensure "articleNumber" is required (not null)
            if (articleNumber == null)
            {
                throw new InvalidDataException("articleNumber is a required property for LineItem and cannot be null");
            }
        
            else
            {
                this.ArticleNumber = articleNumber;
            }
        
        }

        /// <summary>
        /// Converts from the specified 'unicorn' interfaces.
        /// </summary>
        /// <remarks>
        /// Thrown if one of the required parameters is a null reference.
        /// </remarks>
        /// <param name="shop">
        /// The shop whose Id should be used in the converted object.
        /// </param>
        /// <param name="interfaceObject">
        /// The object that should be converted.
        /// </param>
        public static LineItem FromInterfaceObject(Common.Database.Unicorn.UShop shop, object interfaceObject,
                                                   [CallerMemberName] string memberName = null,
                                                   [CallerFilePath] string   sourceFilePath = null,
                                                   [CallerLineNumber] int    sourceLineNumber = 0)
        {
            // Null checks run before the try block, so these failures throw to the caller, while
            // anything inside the try is logged and turned into a null result.
            if( shop == null ) {
                string callerInformation = string.Format(
                    "{0}.{1}() on line: {2}",
                    Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber );
                string warningMessage = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                // No shop is passed to the logger here because the shop itself is the missing
                // argument.
                Common.Logging.Log.Warning( "Receipts.v1.LineItem.FromInterfaceObject():" + "\r\n" + warningMessage + "\r\n\r\ncaller:\r\n" + callerInformation );
                throw new InvalidDataException( warningMessage );
            }
            if( interfaceObject == null ) {
                string callerInformation = string.Format(
                    "{0}.{1}() on line: {2}",
                    Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber );
                string warningMessage = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                // From here on the shop is known and is passed to the logger with the warning.
                Common.Logging.Log.Warning( "Receipts.v1.LineItem.FromInterfaceObject():" + "\r\n" + warningMessage + "\r\n\r\ncaller:\r\n" + callerInformation, shop );
                throw new InvalidDataException( warningMessage );
            }
            try {
                // No mapping is done yet; every call with valid arguments returns null, so callers
                // must handle a null result.
                return null;
            } catch( Exception exception ) {
                string callerInformation = string.Format(
                    "{0}.{1}() on line: {2}",
                    Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber );
                // WithFallback supplies placeholder text so the log entry is never blank when the
                // exception carries no message.
                Common.Logging.Log.Warning( "Receipts.v1.LineItem.FromInterfaceObject():" + "\r\n" + ( exception.Message ).WithFallback( "[no exception message]" ) + "\r\n\r\ncaller:\r\n" + callerInformation, shop );
                return null;
            }
        }

        /// <summary>
        /// Converts to the specified 'unicorn' interfaces.
        /// </summary>
        /// <remarks>
        /// Thrown if one of the required parameters is a null reference.
        /// </remarks>
        /// <param name="shop">
        /// The shop whose Id should be used in the converted object.
        /// </param>
        /// <param name="lineitem">
        /// The lineitem that should be converted.
        /// </param>
        public static object ToInterfaceObject(Common.Database.Unicorn.UShop shop,
                                               LineItem   lineitem,
                                               [CallerMemberName]
                                               string memberName = null,
                                               [CallerFilePath]
                                               string sourceFilePath = null,
                                               [CallerLineNumber]
                                               int sourceLineNumber = 0)
        {
            // Same contract as FromInterfaceObject: a null argument throws InvalidDataException
            // after logging, and a failure inside the try is logged and returns null.
            if( shop == null ) {
                string callerInformation = string.Format(
                    "{0}.{1}() on line: {2}",
                    Path.GetFileNameWithoutExtension(sourceFilePath),
                    memberName,
                    sourceLineNumber );
                string warningMessage = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Common.Logging.Log.Warning( "Receipts.v1.LineItem.ToInterfaceObject():" + "\r\n" + warningMessage + "\r\n\r\ncaller:\r\n" + callerInformation );
                throw new InvalidDataException( warningMessage );
            }
            if( lineitem == null ) {
                string callerInformation = string.Format(
                    "{0}.{1}() on line: {2}",
                    Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber );
                string warningMessage = "lineitem is a required parameter for ToInterfaceObject() and cannot be null";
                Common.Logging.Log.Warning( "Receipts.v1.LineItem.ToInterfaceObject():" + "\r\n" + warningMessage + "\r\n\r\ncaller:\r\n" + callerInformation, shop );
                throw new InvalidDataException( warningMessage );
            }
            try {
                // Returns null for every valid input, so a caller cannot tell a successful call
                // from a caught failure by the result.
                return null;
            }
            catch( Exception exception ) {
                string callerInformation = string.Format(
                    "{0}.{1}() on line: {2}",
                    Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber );
                Common.Logging.Log.Warning( "Receipts.v1.LineItem.ToInterfaceObject():" + "\r\n" + ( exception.Message ).WithFallback( "[no exception message]" ) + "\r\n\r\ncaller:\r\n" + callerInformation, shop );
                return null;
            }
        }

        /// <summary>
        /// Converts to the specified 'unicorn' interfaces.
        /// </summary>
        /// <remarks>
        /// Thrown if one of the required parameters is a null reference.
        /// </remarks>
        /// <param name="shop">
        /// The shop whose Id should be used in the converted object.
        /// </param>
        public object ToInterfaceObject( Common.Database.Unicorn.UShop shop )
        {
            // Caller information is captured at this call site, so logged warnings name this
            // wrapper rather than the code that called it.
            return ToInterfaceObject( shop, this );
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class LineItem {\n");
            sb.Append("  ProductId: ").Append(ProductId).Append("\n");
            sb.Append("  VariationId: ").Append(VariationId).Append("\n");
            sb.Append("  PartnerVariationId: ").Append(PartnerVariationId).Append("\n");
            // StringBuilder.Append(object) calls ToString, so the nested amount prints as its own
            // multi-line block inside this one.
            sb.Append("  UnitPrice: ").Append(UnitPrice).Append("\n");
            sb.Append("  VatRate: ").Append(VatRate).Append("\n");
            sb.Append("  Quantity: ").Append(Quantity).Append("\n");
            sb.Append("  Total: ").Append(Total).Append("\n");
            // A List does not override ToString, so this prints the list's type name, not the IDs
            // it holds.
            sb.Append("  SalesOrderPositionItemIds: ").Append(SalesOrderPositionItemIds).Append("\n");
            sb.Append("  Promotion: ").Append(Promotion).Append("\n");
            sb.Append("  Dimensions: ").Append(Dimensions).Append("\n");
            sb.Append("  ProductTitle: ").Append(ProductTitle).Append("\n");
            sb.Append("  ArticleNumber: ").Append(ArticleNumber).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Indented output for readability; serialization uses the JsonProperty names, so
            // renaming a C# property does not change the JSON.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as LineItem);
        }

        /// <summary>
        /// Returns true if LineItem instances are equal
        /// </summary>
        /// <param name="input">Instance of LineItem to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(LineItem input)
        {
            if (input == null)
                return false;

            // Each field matches when both are null or when they are equal by value; for reference
            // fields, the first == is a reference comparison.
            return 
                (
                    this.ProductId == input.ProductId ||
                    (this.ProductId != null &&
                    this.ProductId.Equals(input.ProductId))
                ) && 
                (
                    this.VariationId == input.VariationId ||
                    (this.VariationId != null &&
                    this.VariationId.Equals(input.VariationId))
                ) && 
                (
                    this.PartnerVariationId == input.PartnerVariationId ||
                    (this.PartnerVariationId != null &&
                    this.PartnerVariationId.Equals(input.PartnerVariationId))
                ) && 
                (
                    this.UnitPrice == input.UnitPrice ||
                    (this.UnitPrice != null &&
                    this.UnitPrice.Equals(input.UnitPrice))
                ) && 
                (
                    this.VatRate == input.VatRate ||
                    (this.VatRate != null &&
                    this.VatRate.Equals(input.VatRate))
                ) && 
                (
                    this.Quantity == input.Quantity ||
                    (this.Quantity != null &&
                    this.Quantity.Equals(input.Quantity))
                ) && 
                (
                    this.Total == input.Total ||
                    (this.Total != null &&
                    this.Total.Equals(input.Total))
                ) && 
                (
                    this.SalesOrderPositionItemIds == input.SalesOrderPositionItemIds ||
                    this.SalesOrderPositionItemIds != null &&
                    input.SalesOrderPositionItemIds != null &&
                    this.SalesOrderPositionItemIds.SequenceEqual(input.SalesOrderPositionItemIds)
                ) && 
                (
                    this.Promotion == input.Promotion ||
                    (this.Promotion != null &&
                    this.Promotion.Equals(input.Promotion))
                ) && 
                (
                    this.Dimensions == input.Dimensions ||
                    (this.Dimensions != null &&
                    this.Dimensions.Equals(input.Dimensions))
                ) && 
                (
                    this.ProductTitle == input.ProductTitle ||
                    (this.ProductTitle != null &&
                    this.ProductTitle.Equals(input.ProductTitle))
                ) && 
                (
                    this.ArticleNumber == input.ArticleNumber ||
                    (this.ArticleNumber != null &&
                    this.ArticleNumber.Equals(input.ArticleNumber))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Overflow wraps instead of throwing, even in a checked build.
            unchecked // Overflow is fine, just wrap
            {
                // Fields are mixed in as hash = hash * 59 + fieldHash, starting from 41. For
                // example, with only ProductId set to a hash of 7, the result is 41 * 59 + 7 =
                // 2426. Null fields are skipped rather than mixed in as zero.
                int hash = 41;
                if (this.ProductId != null)
                    hash = hash * 59 + this.ProductId.GetHashCode();
                if (this.VariationId != null)
                    hash = hash * 59 + this.VariationId.GetHashCode();
                if (this.PartnerVariationId != null)
                    hash = hash * 59 + this.PartnerVariationId.GetHashCode();
                if (this.UnitPrice != null)
                    hash = hash * 59 + this.UnitPrice.GetHashCode();
                if (this.VatRate != null)
                    hash = hash * 59 + this.VatRate.GetHashCode();
                if (this.Quantity != null)
                    hash = hash * 59 + this.Quantity.GetHashCode();
                if (this.Total != null)
                    hash = hash * 59 + this.Total.GetHashCode();
                // The IDs are hashed by content and order, matching the SequenceEqual comparison
                // in Equals.
                if (this.SalesOrderPositionItemIds != null)
                    hash = hash * 59 + this.SalesOrderPositionItemIds.Aggregate(17, (h, id) => h * 31 + (id == null ? 0 : id.GetHashCode()));
                if (this.Promotion != null)
                    hash = hash * 59 + this.Promotion.GetHashCode();
                if (this.Dimensions != null)
                    hash = hash * 59 + this.Dimensions.GetHashCode();
                if (this.ProductTitle != null)
                    hash = hash * 59 + this.ProductTitle.GetHashCode();
                if (this.ArticleNumber != null)
                    hash = hash * 59 + this.ArticleNumber.GetHashCode();
                return hash;
            }
        }
    }
}
