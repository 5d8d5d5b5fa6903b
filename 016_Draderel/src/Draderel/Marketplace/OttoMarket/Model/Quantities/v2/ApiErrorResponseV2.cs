/*
 * Holds the error list of an error response in the Quantities v2 model and maps it to and from
 * JSON under the key "errors". The constructor requires a non-null list, so an instance built
 * through it starts with Errors set, though the public setter can change that later. Both shop
 * conversion methods check their arguments first, and for a null argument they log a warning
 * naming the calling site and throw. Inside their body they log any exception and return null.
 * Equality and the hash code both walk Errors element by element using ApiErrorV2's own Equals and
 * GetHashCode, so two responses holding equal errors in the same order compare and hash equal.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json.Linq;
        using System.Text;
using System.IO;
using System.Security.Cryptography;
using Draderel.Common.Database.Unicorn;

namespace Draderel.Marketplace.OttoMarket.Model.Quantities.v2
{ 
    /// <summary>
    /// Implementing IEquatable lets typed comparisons, including SequenceEqual over lists of
    /// responses, call Equals(ApiErrorResponseV2) directly, without the cast done by the object
    /// overload.
    /// </summary>
    public class ApiErrorResponseV2 :  IEquatable<ApiErrorResponseV2>
    {
        /// <summary>
        /// The null default lets the constructor be called with no argument, but such a call throws
        /// InvalidDataException, so every instance built here holds a list. An empty list passes
        /// the check.
        /// </summary>
        public ApiErrorResponseV2(List<ApiErrorV2> errors = default(List<ApiErrorV2>))
        {
            // to ensure "errors" is required (not null)
            if (errors == null)
            {                
                throw new InvalidDataException("errors is a required property for ApiErrorResponseV2 and cannot be null");
            }
            else
            {
                // The caller's list is stored by reference, so later changes to that list show
                // through Errors and affect Equals and GetHashCode.
                this.Errors = errors;
            }
        }
    
      
        /// <summary>
        /// Gets or Sets Errors
        /// </summary>
        [JsonProperty(PropertyName = "errors")]
        public List<ApiErrorV2> Errors { get; set; }

        /// <summary>
        /// Creates a ApiErrorResponseV2 object from an interface object (list item, order, etc)
        /// </summary>
        public static ApiErrorResponseV2 FromInterfaceObject(UShop shop, object interfaceObject, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            // The shop is checked before interfaceObject. With a null shop the warning is logged
            // without a shop argument, since there is none to attach, and the method throws
            // instead of returning null.
            if(shop == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                Common.Logging.Log.Warning($"Quantities.v2.ApiErrorResponseV2.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }
            if(interfaceObject == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                // From this point the shop is known to be non-null, so it is passed along with the
                // warning.
                Common.Logging.Log.Warning($"Quantities.v2.ApiErrorResponseV2.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }
            // Any exception raised inside the try is logged together with the caller text and
            // becomes a null result instead of being rethrown, so callers must treat null as the
            // failure value.
            try
            {
                
                return null;

            }
            catch(Exception ex)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = ex.Message.WithFallback("[no exception message]");
                Common.Logging.Log.Warning($"Quantities.v2.ApiErrorResponseV2.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Creates a shop-sepcific interface object (list item, order, etc) from a common ApiErrorResponseV2
        /// </summary>
        public static object ToInterfaceObject(UShop shop, ApiErrorResponseV2 apierrorresponsev2, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            // Applies the same guards as FromInterfaceObject in the same order: a null shop is
            // checked first, then a null model, and each is logged and thrown as
            // InvalidDataException.
            if(shop == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Common.Logging.Log.Warning($"Quantities.v2.ApiErrorResponseV2.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }
            if(apierrorresponsev2 == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "apierrorresponsev2 is a required parameter for ToInterfaceObject() and cannot be null";
                Common.Logging.Log.Warning($"Quantities.v2.ApiErrorResponseV2.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }
            try
            {
                
                return null;

            }
            catch(Exception ex)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = ex.Message.WithFallback("[no exception message]");
                Common.Logging.Log.Warning($"Quantities.v2.ApiErrorResponseV2.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Forwards this instance to the static method without passing caller-info values, so a
        /// logged caller names this wrapper in this file, not the code that called the wrapper.
        /// </summary>
        public object ToInterfaceObject(UShop shop) => ToInterfaceObject(shop: shop, apierrorresponsev2: this);
        
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ApiErrorResponseV2 {\n");
            // StringBuilder.Append(object) writes the list's own ToString rather than its
            // elements, and writes nothing when Errors is null.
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
            // Newtonsoft.Json takes the key name from the JsonProperty attribute, so the output
            // has an "errors" key. Under default settings, a null Errors is written as null.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast turns any argument of another type into null, which the typed overload
            // treats as unequal.
            return this.Equals(input as ApiErrorResponseV2);
        }

        /// <summary>
        /// Returns true if ApiErrorResponseV2 instances are equal
        /// </summary>
        /// <param name="input">Instance of ApiErrorResponseV2 to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ApiErrorResponseV2 input)
        {
            // This class defines no == operator, so this is a reference check for null.
            if (input == null)
                return false;

            // The two are equal when both lists are the same reference, including both null. They
            // are also equal when both are non-null with the same count and pairwise equal
            // elements in the same order. A null list and a non-null list are never equal.
            return 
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
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                // A null list leaves the hash at 41. Otherwise the elements are folded from a seed
                // of 17, with null elements adding 0. An empty list gives 41 * 59 + 17 = 2436, and
                // a one-element list gives 2419 + 17 * 59 + that element's hash.
                if (this.Errors != null)
                    hashCode = hashCode * 59 + this.Errors.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                return hashCode;
            }
        }
    }

}
