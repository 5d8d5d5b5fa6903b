/*
 * Describes one error entry of the Quantities v2 model: a numeric code plus detail, logref, path
 * and title texts, each bound to a lower-case JSON key. The constructor rejects a null for any of
 * the five values, so a constructed instance has all of them set until a setter clears one. The
 * shop conversion methods guard their arguments, log the calling site and throw on null, and they
 * log and return null if their body throws. Equality compares all five members one by one, and the
 * hash code folds the non-null ones in the same order. ApiErrorResponseV2 relies on both when it
 * compares and hashes its list of errors.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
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
    /// Instances serve as elements of ApiErrorResponseV2.Errors, whose SequenceEqual and hash fold
    /// call this type's Equals and GetHashCode.
    /// </summary>
    public class ApiErrorV2 :  IEquatable<ApiErrorV2>
    {
        /// <summary>
        /// Every parameter defaults to null, so any call that leaves one out throws. The checks run
        /// in the order code, detail, logref, path, title, and the first null stops construction;
        /// if both detail and title are missing, the message names detail. Empty strings pass,
        /// because only null fails.
        /// </summary>
        public ApiErrorV2(int? code = default(int?), string detail = default(string), string logref = default(string), string path = default(string), string title = default(string))
        {
            // to ensure "code" is required (not null)
            if (code == null)
            {                
                throw new InvalidDataException("code is a required property for ApiErrorV2 and cannot be null");
            }
            else
            {
                // Code keeps the type int? after the check, so the setter can still store null
                // later.
                this.Code = code;
            }
            // to ensure "detail" is required (not null)
            if (detail == null)
            {                
                throw new InvalidDataException("detail is a required property for ApiErrorV2 and cannot be null");
            }
            else
            {
                this.Detail = detail;
            }
            // to ensure "logref" is required (not null)
            if (logref == null)
            {                
                throw new InvalidDataException("logref is a required property for ApiErrorV2 and cannot be null");
            }
            else
            {
                this.Logref = logref;
            }
            // to ensure "path" is required (not null)
            if (path == null)
            {                
                throw new InvalidDataException("path is a required property for ApiErrorV2 and cannot be null");
            }
            else
            {
                this.Path = path;
            }
            // to ensure "title" is required (not null)
            if (title == null)
            {                
                throw new InvalidDataException("title is a required property for ApiErrorV2 and cannot be null");
            }
            else
            {
                this.Title = title;
            }
        }
    
      
        /// <summary>
        /// Gets or Sets Code
        /// </summary>
        [JsonProperty(PropertyName = "code")]
        public int? Code { get; set; }

        /// <summary>
        /// Gets or Sets Detail
        /// </summary>
        [JsonProperty(PropertyName = "detail")]
        public string Detail { get; set; }

        /// <summary>
        /// Gets or Sets Logref
        /// </summary>
        [JsonProperty(PropertyName = "logref")]
        public string Logref { get; set; }

        /// <summary>
        /// Gets or Sets Path
        /// </summary>
        [JsonProperty(PropertyName = "path")]
        public string Path { get; set; }

        /// <summary>
        /// Gets or Sets Title
        /// </summary>
        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        /// <summary>
        /// Creates a ApiErrorV2 object from an interface object (list item, order, etc)
        /// </summary>
        public static ApiErrorV2 FromInterfaceObject(UShop shop, object interfaceObject, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            // With a null shop the warning is logged without a shop argument, and
            // InvalidDataException is thrown instead of returning null.
            if(shop == null)
            {
                // Inside this class the name Path refers to the Path property, so the file-name
                // helper has to be written in full as System.IO.Path. The caller-info parameters
                // supply the calling member, file and line.
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                Common.Logging.Log.Warning($"Quantities.v2.ApiErrorV2.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }
            if(interfaceObject == null)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                // The shop is known to be non-null here, so it is attached to the warning.
                Common.Logging.Log.Warning($"Quantities.v2.ApiErrorV2.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }
            // Exceptions from the conversion body are logged with the caller text and turned into
            // a null result rather than rethrown, so null is what callers see on failure.
            try
            {
                
                return null;

            }
            catch(Exception ex)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = ex.Message.WithFallback("[no exception message]");
                Common.Logging.Log.Warning($"Quantities.v2.ApiErrorV2.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Creates a shop-sepcific interface object (list item, order, etc) from a common ApiErrorV2
        /// </summary>
        public static object ToInterfaceObject(UShop shop, ApiErrorV2 apierrorv2, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
            // Applies the same two guards as FromInterfaceObject: a null shop is checked first,
            // then a null model, each logged and thrown as InvalidDataException.
            if(shop == null)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Common.Logging.Log.Warning($"Quantities.v2.ApiErrorV2.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }
            // The message names the parameter apierrorv2 as written, so searches of the logs must
            // use that exact spelling.
            if(apierrorv2 == null)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "apierrorv2 is a required parameter for ToInterfaceObject() and cannot be null";
                Common.Logging.Log.Warning($"Quantities.v2.ApiErrorV2.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }
            try
            {
                
                return null;

            }
            catch(Exception ex)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = ex.Message.WithFallback("[no exception message]");
                Common.Logging.Log.Warning($"Quantities.v2.ApiErrorV2.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Passes this instance to the static method without caller-info values, so a logged caller
        /// names this wrapper in this file rather than the code that called it.
        /// </summary>
        public object ToInterfaceObject(UShop shop) => ToInterfaceObject(shop: shop, apierrorv2: this);
        
        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ApiErrorV2 {\n");
            // Code is an int?, which Append boxes as an object. A null code, like a null string
            // below, appends nothing after its label.
            sb.Append("  Code: ").Append(Code).Append("\n");
            sb.Append("  Detail: ").Append(Detail).Append("\n");
            sb.Append("  Logref: ").Append(Logref).Append("\n");
            sb.Append("  Path: ").Append(Path).Append("\n");
            sb.Append("  Title: ").Append(Title).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The JSON keys come from the JsonProperty attributes: code, detail, logref, path and
            // title. Output is indented, and under default settings null members are written as
            // null.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any argument that is not an ApiErrorV2 becomes null through the as cast and compares
            // unequal.
            return this.Equals(input as ApiErrorV2);
        }

        /// <summary>
        /// Returns true if ApiErrorV2 instances are equal
        /// </summary>
        /// <param name="input">Instance of ApiErrorV2 to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ApiErrorV2 input)
        {
            // This class defines no == operator, so this is a reference check for null.
            if (input == null)
                return false;

            // Every member must match. For Code, the lifted == on int? already treats two nulls or
            // two equal numbers as equal. For the strings, == compares by value, so two null
            // titles match while a null title and an empty one do not. The && chain stops at the
            // first member that differs.
            return 
                (
                    this.Code == input.Code ||
                    (this.Code != null &&
                    this.Code.Equals(input.Code))
                ) && 
                (
                    this.Detail == input.Detail ||
                    (this.Detail != null &&
                    this.Detail.Equals(input.Detail))
                ) && 
                (
                    this.Logref == input.Logref ||
                    (this.Logref != null &&
                    this.Logref.Equals(input.Logref))
                ) && 
                (
                    this.Path == input.Path ||
                    (this.Path != null &&
                    this.Path.Equals(input.Path))
                ) && 
                (
                    this.Title == input.Title ||
                    (this.Title != null &&
                    this.Title.Equals(input.Title))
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
                // Null members are skipped rather than hashed as 0. Each non-null member
                // multiplies the running value by 59 and adds its own hash, so with only Code 404
                // set the result is 41 * 59 + 404 = 2823. Because two equal objects have the same
                // members null, they also produce the same hash.
                int hashCode = 41;
                if (this.Code != null)
                    hashCode = hashCode * 59 + this.Code.GetHashCode();
                if (this.Detail != null)
                    hashCode = hashCode * 59 + this.Detail.GetHashCode();
                if (this.Logref != null)
                    hashCode = hashCode * 59 + this.Logref.GetHashCode();
                if (this.Path != null)
                    hashCode = hashCode * 59 + this.Path.GetHashCode();
                if (this.Title != null)
                    hashCode = hashCode * 59 + this.Title.GetHashCode();
                return hashCode;
            }
        }
    }

}
