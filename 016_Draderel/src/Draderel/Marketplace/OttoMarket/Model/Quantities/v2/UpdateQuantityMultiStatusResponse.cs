/*
 * Wraps the answer to a multi-item quantity update: a required list of
 * AvailableQuantityRequestDTOV2 results and an optional list of ApiErrorV2 errors, read from the
 * JSON keys results and errors. The constructor throws InvalidDataException when results is null,
 * and Newtonsoft also calls it when reading JSON, because the class has no parameterless
 * constructor. The FromInterfaceObject/ToInterfaceObject pair validates shop and then the
 * response, logging the calling method before throwing. Equals compares both lists item by item in
 * order, using each element's own Equals, and GetHashCode combines the element hashes in the same
 * order.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Exceptions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json.Linq;

namespace Draderel.Marketplace.OttoMarket.Model.Quantities.v2
{
    public class UpdateQuantityMultiStatusResponse : IEquatable<UpdateQuantityMultiStatusResponse>
    {

        
        
        /// <summary>
        /// Both lists are stored by reference. errors may be null, and a null errors list is kept
        /// as null, not replaced by an empty list.
        /// </summary>
        public UpdateQuantityMultiStatusResponse (List<AvailableQuantityRequestDTOV2> results = null, List<ApiErrorV2> errors = null)
        {
            // A missing results key in JSON throws here. An empty list passes, because only null
            // is rejected.
            if (results == null)
            {
                throw new InvalidDataException("results is a required property for UpdateQuantityMultiStatusResponse and cannot be null");
            }

            this.Results = results;
            this.Errors = errors;
        }

        [JsonProperty(PropertyName = "results")]
        
        public List<AvailableQuantityRequestDTOV2> Results { get; set; }

        [JsonProperty(PropertyName = "errors")]
        
        public List<ApiErrorV2> Errors { get; set; }

#region FromInterfaceObject & ToInterfaceObject
        /// <summary>
        /// Checks shop first and then interfaceObject. Each failure is logged with the caller's
        /// file, member and line before InvalidDataException is thrown.
        /// </summary>
        public static UpdateQuantityMultiStatusResponse FromInterfaceObject(UShop shop, object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (shop == null)
            {
                string _caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                // This is the only warning in the method sent without a shop, since shop is the
                // value found missing.
                Log.Warning($"Quantities.v2.UpdateQuantityMultiStatusResponse.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{_caller}");
                throw new InvalidDataException(message);
            }
            if (interfaceObject == null)
            {
                string _caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"Quantities.v2.UpdateQuantityMultiStatusResponse.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{_caller}", shop);
                throw new InvalidDataException(message);
            }

            try
            {
                return null;
            }
            catch (Exception ex)
            {
                string _caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Quantities.v2.UpdateQuantityMultiStatusResponse.FromInterfaceObject():\r\n{(ex.Message.WithFallback("[no exception message]", false))}\r\n\r\ncaller:\r\n{_caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Runs the same two null checks as FromInterfaceObject, in the same order and with the
        /// same logging, for the response object.
        /// </summary>
        public static object ToInterfaceObject(UShop shop, UpdateQuantityMultiStatusResponse updatequantitymultistatusresponse, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (shop == null)
            {
                string _caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"Quantities.v2.UpdateQuantityMultiStatusResponse.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{_caller}");
                throw new InvalidDataException(message);
            }
            if (updatequantitymultistatusresponse == null)
            {
                string _caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "updatequantitymultistatusresponse is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"Quantities.v2.UpdateQuantityMultiStatusResponse.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{_caller}", shop);
                throw new InvalidDataException(message);
            }

            try
            {
                return null;
            }
            catch (Exception ex)
            {
                string _caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Quantities.v2.UpdateQuantityMultiStatusResponse.ToInterfaceObject():\r\n{(ex.Message.WithFallback("[no exception message]", false))}\r\n\r\ncaller:\r\n{_caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Calls the static overload with this instance. Its caller information therefore names
        /// this wrapper, not the code that called it.
        /// </summary>
        public object ToInterfaceObject(UShop shop)
        {
            return ToInterfaceObject(shop, this);
        }
        #endregion FromInterfaceObject & ToInterfaceObject

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class UpdateQuantityMultiStatusResponse {\n");
            // List<T>.ToString yields only the list's type name, so the individual results and
            // errors do not appear in this text.
            sb.Append("  Results: ").Append(Results).Append("\n");
            sb.Append("  Errors: ").Append(Errors).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the object as a serialized json string.
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Each result is nested with its own JSON names, including Quantity as its string-enum
            // text, and a null Errors list is written as null.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast gives null for any other type, and
            // Equals(UpdateQuantityMultiStatusResponse) returns false for null.
            return this.Equals(input as UpdateQuantityMultiStatusResponse);
        }

        /// <summary>
        /// Returns true if UpdateQuantityMultiStatusResponse instances are equal
        /// </summary>
        /// <param name="input">Instance of UpdateQuantityMultiStatusResponse to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(UpdateQuantityMultiStatusResponse input)
        {
            if (input == null)
                return false;

            // SequenceEqual uses each element's default equality, which for results is the value
            // comparison in AvailableQuantityRequestDTOV2. Two responses match only with the same
            // number of items in the same order, and a null list matches only another null list,
            // not an empty one.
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
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // 41 and 59 are fixed seed and multiplier, and a null list adds nothing. The lists
                // add a hash over their items.
                int hashCode = 41;
                // Each list folds its items in order from 17, with 0 standing in for a null item.
                // Two results lists with equal DTOs in equal order therefore give equal hashes,
                // matching Equals.
                if (this.Results != null)
                    hashCode = hashCode * 59 + this.Results.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                if (this.Errors != null)
                    hashCode = hashCode * 59 + this.Errors.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                return hashCode;
            }
        }

    }
}
