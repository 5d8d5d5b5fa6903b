using Newtonsoft.Json;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Draderel.Marketplace.OttoMarket.Model.Returns.v2 {
    /// <summary>
    /// Collection of rejected return responses
    /// </summary>
    public class RejectedReturnMultiStatusResponse : IEquatable<RejectedReturnMultiStatusResponse> {
        /// <summary>
        /// Constructs object of type RejectedReturnMultiStatusResponse
        /// </summary>
        public RejectedReturnMultiStatusResponse(List<RejectedPositionItem> results = default(List<RejectedPositionItem>), List<ApiError> errors = default(List<ApiError>)) {
            // to ensure "results" is required (not null)
            if (results == null) {
                // Only results must be non-null; an empty list passes. Errors may be null.
                throw new InvalidDataException("results is a required property for RejectedReturnMultiStatusResponse and cannot be null");
            } else {
                this.Results = results;
            }
            // Errors is stored as given, without a copy, so a null here stays null in JSON and in
            // Equals.
            this.Errors = errors;
        }

        /// <summary>
        /// Constructs object of type RejectedReturnMultiStatusResponse from an interface object. Not implemented yet, always returns null.
        /// </summary>
        public static RejectedReturnMultiStatusResponse FromInterfaceObject(UShop shop, object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0) {

            if (shop == null) {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                // Logged without the shop, because the shop is the value that is missing.
                Log.Warning($"Returns.v2.RejectedReturnMultiStatusResponse.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }

            if (interfaceObject == null) {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"Returns.v2.RejectedReturnMultiStatusResponse.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }

            try {
                // Always returns null for valid arguments; the catch is not reached from this
                // body.
                return null;
            }
            catch(Exception ex) {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Returns.v2.RejectedReturnMultiStatusResponse.FromInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Converts an instance of RejectedReturnMultiStatusResponse to an interface object. Not implemented yet, always returns null.
        /// </summary>
        public static object ToInterfaceObject(UShop shop, RejectedReturnMultiStatusResponse rejectedreturnmultistatusresponse, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0) {

            if(shop == null) {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                // The missing shop is not passed to the log call.
                Log.Warning($"Returns.v2.RejectedReturnMultiStatusResponse.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }

            if(rejectedreturnmultistatusresponse == null) {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "rejectedreturnmultistatusresponse is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"Returns.v2.RejectedReturnMultiStatusResponse.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }

            try {
                // Always returns null for valid arguments.
                return null;
            }
            catch(Exception ex) {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Returns.v2.RejectedReturnMultiStatusResponse.ToInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Converts this instance to an interface object using the static ToInterfaceObject().
        /// </summary>
        public object ToInterfaceObject(UShop shop) {
            // Warnings from the static overload name this instance method as the caller.
            return ToInterfaceObject(shop, this);
        }

        /// <summary>
        /// Gets or Sets Results
        /// </summary>
        [JsonProperty(PropertyName = "results")]
        public List<RejectedPositionItem> Results { get; set; }

        /// <summary>
        /// Gets or Sets Errors
        /// </summary>
        [JsonProperty(PropertyName = "errors")]
        public List<ApiError> Errors { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString() {  
            StringBuilder sb = new StringBuilder();
            sb.Append("class RejectedReturnMultiStatusResponse {\n");
            // List ToString prints the type name, not the items.
            sb.Append("  Results: ").Append(Results).Append("\n");
            sb.Append("  Errors: ").Append(Errors).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson() {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input) {
            return this.Equals(input as RejectedReturnMultiStatusResponse);
        }

        /// <summary>
        /// Returns true if RejectedReturnMultiStatusResponse instances are equal
        /// </summary>
        /// <param name="input">Instance of RejectedReturnMultiStatusResponse to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(RejectedReturnMultiStatusResponse input) {
            if(input == null) {
                return false;
            }
            // Both lists must match the same way: both null, or the same items in the same order.
            // A null Errors never equals an empty one, and ApiError equality comes from its own
            // Equals.
            return 
                (
                    this.Results == input.Results ||
                    this.Results != null &&
                    input.Results != null &&
                        this.Results.SequenceEqual(input.Results)
                ) && 
                (
                    this.Errors == input.Errors ||
                    this.Errors != null &&
                    input.Errors != null &&
                        this.Errors.SequenceEqual(input.Errors)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode() {
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                if(this.Results != null)
                {
                    // List hashes are over the items, so equal instances built from different
                    // list objects hash alike.
                    hashCode = hashCode * 59 + this.Results.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                }
                if(this.Errors != null)
                {
                    hashCode = hashCode * 59 + this.Errors.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                }

                return hashCode;
            }
        }
    }
}
