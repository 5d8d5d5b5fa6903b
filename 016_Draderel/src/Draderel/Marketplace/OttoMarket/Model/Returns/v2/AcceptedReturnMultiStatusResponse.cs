/*
 * Models a returns response that pairs a required list of returned position items with an optional
 * list of API errors, bound to JSON fields "results" and "errors" through Newtonsoft attributes.
 * The static conversion methods check their shop and object arguments first; on a null they log a
 * warning that names the calling member, file and line, then throw InvalidDataException. Equality
 * compares both lists item by item, and GetHashCode folds the same items so that equal instances
 * hash alike.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Draderel.Marketplace.OttoMarket.Model.Returns.v2
{
    /// <summary>
    /// AcceptedReturnMultiStatusResponse
    /// </summary>
    public class AcceptedReturnMultiStatusResponse : IEquatable<AcceptedReturnMultiStatusResponse>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="AcceptedReturnMultiStatusResponse" /> class.
        /// </summary>
        /// <param name="results">results (required).</param>
        /// <param name="errors">errors.</param>
        public AcceptedReturnMultiStatusResponse(List<ReturnedPositionItem> results = null, List<ApiError> errors = null)
        {
            // to ensure "results" is required (not null)
            if (results == null)
            {
                // Passing no results hits this path because the parameter defaults to null. Only
                // construction is guarded: the public setter can still set Results to null later,
                // and Equals and GetHashCode handle that case.
                throw new System.IO.InvalidDataException("results is a required property for AcceptedReturnMultiStatusResponse and cannot be null");
            }
            else
            {
                this.Results = results;
            }
            // Errors may stay null, which Equals and GetHashCode treat differently from an empty
            // list.
            this.Errors = errors;
        }
        
        /// <summary>
        /// Gets or Sets Results
        /// </summary>
        [JsonProperty(PropertyName = "results")]
        public List<ReturnedPositionItem> Results { get; set; }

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
        public static AcceptedReturnMultiStatusResponse FromInterfaceObject(Common.Database.Unicorn.UShop shop, dynamic interfaceObject, [System.Runtime.CompilerServices.CallerMemberName]string memberName = null, [System.Runtime.CompilerServices.CallerFilePath]string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber]int sourceLineNumber = 0)
        {
            if (shop == null)
            {
                // Built from the caller-info attributes that the compiler fills in at the call
                // site, for example "Importer.Run() on line: 42" when called from Run in
                // Importer.cs.
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"shop is a required parameter for {nameof(FromInterfaceObject)}() and cannot be null";
                // This warning does not pass the shop, because the shop is the null value being
                // reported.
                Common.Logging.Log.Warning($"{nameof(Returns)}.v2.{nameof(AcceptedReturnMultiStatusResponse)}.{nameof(FromInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new System.IO.InvalidDataException(message);
            }
            if (interfaceObject == null)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"interfaceObject is a required parameter for {nameof(FromInterfaceObject)}() and cannot be null";
                // Once the shop is known to be non-null, it is passed to the logger along with the
                // message.
                Common.Logging.Log.Warning($"{nameof(Returns)}.v2.{nameof(AcceptedReturnMultiStatusResponse)}.{nameof(FromInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new System.IO.InvalidDataException(message);
            }
            try
            {
                return null;
            }
            catch (Exception ex)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                // The catch logs the exception message together with the shop and caller, then
                // returns null instead of rethrowing, so callers get null on failure.
                Common.Logging.Log.Warning($"{nameof(Returns)}.v2.{nameof(AcceptedReturnMultiStatusResponse)}.{nameof(FromInterfaceObject)}():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Assigns the API object to the supplied Common2 generated interface object
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="acceptedreturnmultistatusresponse"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        /// <returns></returns>
        public static dynamic ToInterfaceObject(Common.Database.Unicorn.UShop shop, AcceptedReturnMultiStatusResponse acceptedreturnmultistatusresponse, [System.Runtime.CompilerServices.CallerMemberName]string memberName = null, [System.Runtime.CompilerServices.CallerFilePath]string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber]int sourceLineNumber = 0)
        {
            if (shop == null)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"shop is a required parameter for {nameof(ToInterfaceObject)}() and cannot be null";
                Common.Logging.Log.Warning($"{nameof(Returns)}.v2.{nameof(AcceptedReturnMultiStatusResponse)}.{nameof(ToInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                // Argument checks throw rather than return null, so a null shop or response
                // surfaces as an exception, unlike failures inside the try block.
                throw new System.IO.InvalidDataException(message);
            }
            if (acceptedreturnmultistatusresponse == null)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"acceptedreturnmultistatusresponse is a required parameter for {nameof(ToInterfaceObject)}() and cannot be null";
                Common.Logging.Log.Warning($"{nameof(Returns)}.v2.{nameof(AcceptedReturnMultiStatusResponse)}.{nameof(ToInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new System.IO.InvalidDataException(message);
            }
            try
            {
                return null;
            }
            catch (Exception ex)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Common.Logging.Log.Warning($"{nameof(Returns)}.v2.{nameof(AcceptedReturnMultiStatusResponse)}.{nameof(ToInterfaceObject)}():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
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
            // `this` is never null here, so only the shop check can throw. The caller-info values
            // logged will point at this wrapper, not at the code that called it.
            return ToInterfaceObject(shop, this);
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {  
            var sb = new System.Text.StringBuilder();
            sb.Append("class AcceptedReturnMultiStatusResponse {\n");
            // StringBuilder.Append(object) calls List.ToString, which gives the list's type name
            // rather than its items; a null list appends nothing.
            sb.Append("  Results: ").Append(Results).Append("\n");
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
            // Field names come from the JsonProperty attributes, so the output keys are "results"
            // and "errors".
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The `as` cast turns any other type into null, which the typed overload answers with
            // false.
            return this.Equals(input as AcceptedReturnMultiStatusResponse);
        }

        /// <summary>
        /// Returns true if AcceptedReturnMultiStatusResponse instances are equal
        /// </summary>
        /// <param name="input">Instance of AcceptedReturnMultiStatusResponse to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AcceptedReturnMultiStatusResponse input)
        {
            if (input == null)
                return false;

            // Each list matches if both are the same reference (including both null), or if both
            // are non-null and SequenceEqual finds equal items in the same order. A null list and
            // an empty list are therefore unequal.
            return 
                (
                    this.Results == input.Results ||
                    this.Results != null &&
                    input.Results != null &&
                    System.Linq.Enumerable.SequenceEqual(this.Results, input.Results)
                ) && 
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
            // Wrapping lets long lists multiply past int range without throwing.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                // A null list adds nothing, while an empty list adds the seed 17. For example,
                // with empty Results and null Errors the hash is 41 * 59 + 17 = 2436, and with
                // both null it stays 41. Null items count as 0.
                if (this.Results != null)
                    hashCode = hashCode * 59 + this.Results.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                if (this.Errors != null)
                    hashCode = hashCode * 59 + this.Errors.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                return hashCode;
            }
        }

    }

}
