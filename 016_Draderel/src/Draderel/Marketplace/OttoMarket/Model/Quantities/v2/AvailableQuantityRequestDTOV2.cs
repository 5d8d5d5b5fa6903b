/*
 * Describes one quantity record for an SKU: a lastModified string, an SKU and a quantity that is
 * serialized as a string enum. The constructor requires lastModified and sku, throwing
 * InvalidDataException when either is null. Since the class has no parameterless constructor,
 * Newtonsoft deserialization goes through that constructor, and the parameter names match the JSON
 * keys. The FromInterfaceObject/ToInterfaceObject pair rejects a null shop and then a null DTO,
 * logging the calling method before each throw. Equals and GetHashCode compare all three fields by
 * value, and UpdateQuantityMultiStatusResponse relies on them when it compares its result lists.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Text;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Exceptions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json.Linq;

namespace Draderel.Marketplace.OttoMarket.Model.Quantities.v2
{
    public class AvailableQuantityRequestDTOV2 : IEquatable<AvailableQuantityRequestDTOV2>
    {

        /// <summary>
        /// StringEnumConverter makes Newtonsoft write and read the member's EnumMember text instead
        /// of its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        
        public enum QuantityEnum
        {
            /// <summary>
            /// _0 is serialized as the JSON string "&gt;0". Its numeric value is 1, so
            /// default(QuantityEnum), which is 0, matches no declared member.
            /// </summary>
            [EnumMember(Value = ">0")]
            _0 = 1

        }

        /// <summary>
        /// Always part of equality and hashing, because as an enum it cannot be null.
        /// </summary>
        [JsonProperty(PropertyName = "quantity")]
        
        public QuantityEnum Quantity { get; set; }


        /// <summary>
        /// When the quantity argument is left out, Quantity stays at 0, which is not a declared
        /// member. The null checks run only here, so the property setters can still store null
        /// afterwards.
        /// </summary>
        public AvailableQuantityRequestDTOV2 (string lastModified = null, QuantityEnum quantity = default(QuantityEnum), string sku = null)
        {
            // Throwing before anything is assigned means no half-built instance escapes. JSON that
            // lacks lastModified fails here during deserialization.
            if (lastModified == null)
            {
                throw new InvalidDataException("lastModified is a required property for AvailableQuantityRequestDTOV2 and cannot be null");
            }

            this.LastModified = lastModified;
            this.Quantity = quantity;
            // sku is checked only after LastModified and Quantity are set. The throw still stops
            // the constructor, so the caller never receives the partly filled object.
            if (sku == null)
            {
                throw new InvalidDataException("sku is a required property for AvailableQuantityRequestDTOV2 and cannot be null");
            }

            this.Sku = sku;
        }

        [JsonProperty(PropertyName = "lastModified")]
        
        public string LastModified { get; set; }

        [JsonProperty(PropertyName = "sku")]
        
        public string Sku { get; set; }

#region FromInterfaceObject & ToInterfaceObject
        public static AvailableQuantityRequestDTOV2 FromInterfaceObject(UShop shop, object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (shop == null)
            {
                string _caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                // No shop is passed to the warning here because shop is the null value being
                // reported.
                Log.Warning($"Quantities.v2.AvailableQuantityRequestDTOV2.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{_caller}");
                throw new InvalidDataException(message);
            }
            if (interfaceObject == null)
            {
                string _caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"Quantities.v2.AvailableQuantityRequestDTOV2.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{_caller}", shop);
                throw new InvalidDataException(message);
            }

            try
            {
                return null;
            }
            catch (Exception ex)
            {
                string _caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Quantities.v2.AvailableQuantityRequestDTOV2.FromInterfaceObject():\r\n{(ex.Message.WithFallback("[no exception message]", false))}\r\n\r\ncaller:\r\n{_caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Uses the same checks and caller logging as FromInterfaceObject, in the same order, with
        /// the DTO as the second required argument.
        /// </summary>
        public static object ToInterfaceObject(UShop shop, AvailableQuantityRequestDTOV2 availablequantityrequestdtov2, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (shop == null)
            {
                string _caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"Quantities.v2.AvailableQuantityRequestDTOV2.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{_caller}");
                throw new InvalidDataException(message);
            }
            if (availablequantityrequestdtov2 == null)
            {
                string _caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "availablequantityrequestdtov2 is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"Quantities.v2.AvailableQuantityRequestDTOV2.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{_caller}", shop);
                throw new InvalidDataException(message);
            }

            try
            {
                return null;
            }
            catch (Exception ex)
            {
                string _caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Quantities.v2.AvailableQuantityRequestDTOV2.ToInterfaceObject():\r\n{(ex.Message.WithFallback("[no exception message]", false))}\r\n\r\ncaller:\r\n{_caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// The caller attributes of the static overload capture this wrapper, so warnings raised
        /// from here name ToInterfaceObject in this file.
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
            sb.Append("class AvailableQuantityRequestDTOV2 {\n");
            sb.Append("  LastModified: ").Append(LastModified).Append("\n");
            // Appends the enum name, so the declared member prints as _0, not as its ">0" JSON
            // text. An undefined value such as 0 prints as its number.
            sb.Append("  Quantity: ").Append(Quantity).Append("\n");
            sb.Append("  Sku: ").Append(Sku).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the object as a serialized json string.
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Through StringEnumConverter, Quantity appears as ">0" for the declared member.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as AvailableQuantityRequestDTOV2);
        }

        /// <summary>
        /// Returns true if AvailableQuantityRequestDTOV2 instances are equal
        /// </summary>
        /// <param name="input">Instance of AvailableQuantityRequestDTOV2 to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AvailableQuantityRequestDTOV2 input)
        {
            if (input == null)
                return false;

            // Both strings use value equality, and null equals only null. Quantity compares the
            // underlying numbers, so the second Equals test repeats the == test. For example, two
            // DTOs with sku "A1", the same lastModified text and Quantity _0 are equal even when
            // they are different instances.
            return 
                (
                    this.LastModified == input.LastModified ||
                    (this.LastModified != null &&
                    this.LastModified.Equals(input.LastModified))
                ) && 
                (
                    this.Quantity == input.Quantity ||
                    (this.Quantity.Equals(input.Quantity))
                ) && 
                (
                    this.Sku == input.Sku ||
                    (this.Sku != null &&
                    this.Sku.Equals(input.Sku))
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
                // Null strings are skipped, so a null LastModified and a null Sku both leave the
                // running value as it was. Quantity always adds its hash.
                int hashCode = 41;
                if (this.LastModified != null)
                    hashCode = hashCode * 59 + this.LastModified.GetHashCode();
                // Every DTO that Equals treats as equal has the same three field values, so it
                // produces the same number here. The result lists of
                // UpdateQuantityMultiStatusResponse depend on this.
                hashCode = hashCode * 59 + this.Quantity.GetHashCode();
                if (this.Sku != null)
                    hashCode = hashCode * 59 + this.Sku.GetHashCode();
                return hashCode;
            }
        }

    }
}
