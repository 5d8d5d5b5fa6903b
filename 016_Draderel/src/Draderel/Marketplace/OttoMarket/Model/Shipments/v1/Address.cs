using System;
using System.Text;
using System.IO;
using System.Runtime.CompilerServices;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Draderel.Common.Logging;
using Draderel.Marketplace.OttoMarket.Model.Shipments.v1;
using Draderel.Marketplace.OttoMarket.Model;
using Draderel.Marketplace.OttoMarket;
using Draderel.Marketplace;
using UShop = Draderel.Common.Database.Unicorn.UShop;
using IO = System.IO;


namespace Draderel.Marketplace.OttoMarket.Model.Shipments.v1
{
    /// <summary>
    /// Shipment delivery address. The constructor requires all three fields, but the setters still
    /// accept null afterwards, so Equals and GetHashCode tolerate null fields.
    /// </summary>
    public class Address :  IEquatable<Address>
    {

        
        [JsonProperty(PropertyName = "city")]
        public string City { get; set; }
        
        [JsonProperty(PropertyName = "countryCode")]
        public string CountryCode { get; set; }
        
        [JsonProperty(PropertyName = "zipCode")]
        public string ZipCode { get; set; }
        
        /// <summary>
        /// The defaults are null only for the syntax. Leaving out any argument throws, so every
        /// field has to be passed.
        /// </summary>
        public Address(string city = null, string countryCode = null, string zipCode = null)
        {
          // to ensure "city" is required (not null)
          if (city == null) {
            // City is checked first, so when several arguments are null only the city error is
            // reported.
            throw new InvalidDataException("city is a required property for Address and cannot be null");
          } else {
            this.City = city;
          }
          
          // to ensure "countryCode" is required (not null)
          if (countryCode == null) {
            throw new InvalidDataException("countryCode is a required property for Address and cannot be null");
          } else {
            this.CountryCode = countryCode;
          }
          
          // to ensure "zipCode" is required (not null)
          if (zipCode == null) {
            throw new InvalidDataException("zipCode is a required property for Address and cannot be null");
          } else {
            this.ZipCode = zipCode;
          }
          
        }

        /// <summary>
        /// Creates an Address from an interface object of this type. No mapping exists yet, so null is returned.
        /// </summary>
        /// <param name="shop">The UShop caller object. Used for logging.</param>
        /// <param name="interfaceObject">The supplied interface object. Must be of the correct type.</param>
        /// <param name="memberName">The name of the calling method. Optional.</param>
        /// <param name="sourceFilePath">The path and filename of the calling file. Optional.</param>
        /// <param name="sourceLineNumber">The line number of the called statement. Optional.</param>
        /// <returns>Always null.</returns>
        public static Address FromInterfaceObject(UShop shop, object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            // This warning has no shop argument because there is no shop to log against, unlike
            // the later warnings.
            if (shop == null)
            {
                // The caller info comes from the Caller* attributes, for example "Shipper.Send()
                // on line: 42".
                var callerInfo = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var exceptionMessage = $"shop is a required parameter for FromInterfaceObject() and cannot be null";

                Log.Warning($"Shipments.v1.Address.FromInterfaceObject():\r\n{exceptionMessage}\r\n\r\ncaller:\r\n{callerInfo}");
                // Null arguments throw instead of returning null, so a caller can tell a bad call
                // apart from the null result below.
                throw new InvalidDataException(exceptionMessage);
            }

            if (interfaceObject == null)
            {
                var callerInfo = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var exceptionMessage = $"interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";

                // From here on the warning is logged against the shop.
                Log.Warning($"Shipments.v1.Address.FromInterfaceObject():\r\n{exceptionMessage}\r\n\r\ncaller:\r\n{callerInfo}", shop);
                throw new InvalidDataException(exceptionMessage);
            }

            try
            {
                // Both the success path and the catch return null, so callers always get null and
                // must handle it.
                return null;
            }
            catch (System.Exception ex)
            {
                var callerInfo = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

                // WithFallback puts a placeholder into the log when the exception message is
                // empty.
                Log.Warning($"Shipments.v1.Address.FromInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{callerInfo}", shop);
                return null;
            }
        }

        /// <summary>
        /// Converts the supplied Address to its interface object. No mapping exists yet, so null is returned.
        /// </summary>
        /// <param name="shop">The UShop caller object. Used for logging.</param>
        /// <param name="address">The supplied Address instance.</param>
        /// <param name="memberName">The name of the calling method. Optional.</param>
        /// <param name="sourceFilePath">The path and filename of the calling file. Optional.</param>
        /// <param name="sourceLineNumber">The line number of the called statement. Optional.</param>
        /// <returns>Always null.</returns>
        public static object ToInterfaceObject(UShop shop, Address address, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Same guard order as FromInterfaceObject: shop first, so a null shop is reported even
            // when address is also null.
            if (shop == null)
            {
                var callerInfo = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var exceptionMessage = $"shop is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning($"Shipments.v1.Address.ToInterfaceObject():\r\n{exceptionMessage}\r\n\r\ncaller:\r\n{callerInfo}");
                throw new InvalidDataException(exceptionMessage);
            }

            if (address == null)
            {
                var callerInfo = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var exceptionMessage = $"address is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning($"Shipments.v1.Address.ToInterfaceObject():\r\n{exceptionMessage}\r\n\r\ncaller:\r\n{callerInfo}", shop);
                throw new InvalidDataException(exceptionMessage);
            }

            try
            {
                return null;
            }
            catch (System.Exception ex)
            {
                var callerInfo = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

                Log.Warning($"Shipments.v1.Address.ToInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{callerInfo}", shop);
                return null;
            }
        }

        /// <summary>
        /// Converts this Address to its interface object.
        /// This is a convenience method that invokes <see cref="ToInterfaceObject(UShop, Address, string, string, int)"/>.
        /// </summary>
        /// <param name="shop">The UShop caller object. Used for logging.</param>
        /// <returns>Always null.</returns>
        public object ToInterfaceObject(UShop shop)
        {
            // The Caller* values here name this wrapper, not the code that called it.
            return ToInterfaceObject(shop, this);
        }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            // The line breaks are "\n" only, not Environment.NewLine. Null fields print as empty
            // text after the label.
            var sb = new StringBuilder();
            sb.Append("class Address {\n");
            sb.Append("  City: ").Append(City).Append("\n");
            sb.Append("  CountryCode: ").Append(CountryCode).Append("\n");
            sb.Append("  ZipCode: ").Append(ZipCode).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // This serializes by the JsonProperty names (city, countryCode, zipCode); null fields
            // are written as null.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any other type, or null, turns into null through "as" and then compares unequal.
            return this.Equals(input as Address);
        }

        /// <summary>
        /// Returns true if Address instances are equal
        /// </summary>
        /// <param name="input">Instance of Address to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Address input)
        {
            if (input == null)
                return false;

            // Comparison is ordinal and case-sensitive per field, and two null fields count as
            // equal.
            return 
                (
                    this.City == input.City ||
                    (this.City != null &&
                    this.City.Equals(input.City))
                ) && 
                (
                    this.CountryCode == input.CountryCode ||
                    (this.CountryCode != null &&
                    this.CountryCode.Equals(input.CountryCode))
                ) && 
                (
                    this.ZipCode == input.ZipCode ||
                    (this.ZipCode != null &&
                    this.ZipCode.Equals(input.ZipCode))
                );
        }


        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The hash is 41, then for each non-null field hash = hash*59 + field hash, in field
            // order. Changing the order or the constants changes the stored hashes.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                // A null field is skipped rather than hashed, so equal objects with null fields
                // still get equal hashes.
                if (this.City != null)
                    hashCode = (hashCode * 59) + this.City.GetHashCode();
                if (this.CountryCode != null)
                    hashCode = (hashCode * 59) + this.CountryCode.GetHashCode();
                if (this.ZipCode != null)
                    hashCode = (hashCode * 59) + this.ZipCode.GetHashCode();
                return hashCode;
            }
        }

    }
}
