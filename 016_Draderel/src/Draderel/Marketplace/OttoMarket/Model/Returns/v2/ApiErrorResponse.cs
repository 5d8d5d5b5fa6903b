using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Draderel.Marketplace.OttoMarket.Model.Returns.v2
{
    /// <summary>
    /// ApiErrorResponse
    /// </summary>
    public class ApiErrorResponse : IEquatable<ApiErrorResponse>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="ApiErrorResponse" /> class.
        /// </summary>
        /// <param name="errors">errors.</param>
        public ApiErrorResponse(List<ApiError> errors = null)
        {
            // The list is stored by reference and may be null. A null list and an empty list stay
            // distinct for equality.
            this.Errors = errors;
        }
        
        /// <summary>
        /// Gets or Sets Errors
        /// </summary>
        [JsonProperty(PropertyName = "errors")]
        public List<ApiError> Errors { get; set; }

        /// <summary>
        /// Creates [an instance of] the API object from the supplied Common2 generated interface object
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="interfaceObject"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        /// <returns></returns>
        public static ApiErrorResponse FromInterfaceObject(Common.Database.Unicorn.UShop shop, dynamic interfaceObject, [System.Runtime.CompilerServices.CallerMemberName]string memberName = null, [System.Runtime.CompilerServices.CallerFilePath]string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber]int sourceLineNumber = 0)
        {
            // The shop is validated first, and its warning carries no shop because there is none.
            if (shop == null)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"shop is a required parameter for {nameof(FromInterfaceObject)}() and cannot be null";
                Common.Logging.Log.Warning($"{nameof(Returns)}.v2.{nameof(ApiErrorResponse)}.{nameof(FromInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new System.IO.InvalidDataException(message);
            }
            // Once the shop is known, a null interface object is logged with it and rejected.
            if (interfaceObject == null)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"interfaceObject is a required parameter for {nameof(FromInterfaceObject)}() and cannot be null";
                Common.Logging.Log.Warning($"{nameof(Returns)}.v2.{nameof(ApiErrorResponse)}.{nameof(FromInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new System.IO.InvalidDataException(message);
            }
            try
            {
                return null;
            }
            catch (Exception ex)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                // If the exception has no message, fixed fallback text goes into the log so the
                // entry is never blank.
                Common.Logging.Log.Warning($"{nameof(Returns)}.v2.{nameof(ApiErrorResponse)}.{nameof(FromInterfaceObject)}():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Assigns the API object to the supplied Common2 generated interface object
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="apierrorresponse"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        /// <returns></returns>
        public static dynamic ToInterfaceObject(Common.Database.Unicorn.UShop shop, ApiErrorResponse apierrorresponse, [System.Runtime.CompilerServices.CallerMemberName]string memberName = null, [System.Runtime.CompilerServices.CallerFilePath]string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber]int sourceLineNumber = 0)
        {
            // Conversion to the interface object uses the same two guards in the same order: shop
            // first, then the instance.
            if (shop == null)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"shop is a required parameter for {nameof(ToInterfaceObject)}() and cannot be null";
                Common.Logging.Log.Warning($"{nameof(Returns)}.v2.{nameof(ApiErrorResponse)}.{nameof(ToInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new System.IO.InvalidDataException(message);
            }
            // A null response is rejected with InvalidDataException after a warning that includes
            // the shop.
            if (apierrorresponse == null)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"apierrorresponse is a required parameter for {nameof(ToInterfaceObject)}() and cannot be null";
                Common.Logging.Log.Warning($"{nameof(Returns)}.v2.{nameof(ApiErrorResponse)}.{nameof(ToInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new System.IO.InvalidDataException(message);
            }
            try
            {
                return null;
            }
            catch (Exception ex)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Common.Logging.Log.Warning($"{nameof(Returns)}.v2.{nameof(ApiErrorResponse)}.{nameof(ToInterfaceObject)}():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Creates an Common2 generated interface object
        /// </summary>
        /// <param name="shop"></param>
        /// <returns></returns>
        public dynamic ToInterfaceObject(Common.Database.Unicorn.UShop shop)
        {
            // Calling the static form with this makes the logged caller location always this
            // method.
            return ToInterfaceObject(shop, this);
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {  
            var sb = new System.Text.StringBuilder();
            sb.Append("class ApiErrorResponse {\n");
            // This appends the list's type name from List.ToString(), not the individual errors. A
            // null list appends nothing.
            sb.Append("  Errors: ").Append(Errors).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The output is indented JSON with "errors" as the key. It is null when the list is
            // unset.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The "as" cast makes other types and null compare as not equal.
            return this.Equals(input as ApiErrorResponse);
        }

        /// <summary>
        /// Returns true if ApiErrorResponse instances are equal
        /// </summary>
        /// <param name="input">Instance of ApiErrorResponse to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ApiErrorResponse input)
        {
            if (input == null)
                return false;

            // The lists match when they are the same reference or both null. Otherwise each must
            // be non-null with pairwise equal ApiError items in the same order.
            return 
                (
                    this.Errors == input.Errors ||
                    this.Errors != null &&
                    input.Errors != null &&
                    System.Linq.Enumerable.SequenceEqual(this.Errors, input.Errors)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Overflow during hashing wraps instead of throwing, even in a checked build.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                // A null list leaves the hash at 41. A non-null list adds a hash over its
                // items.
                if (this.Errors != null)
                    hashCode = hashCode * 59 + this.Errors.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                return hashCode;
            }
        }

    }

}
