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
    /// Error reply for adding position items by tracking number. Same shape as the other BadRequest
    /// types, but never equal to them because Equals casts with "as".
    /// </summary>
    public class BadRequestAddPositionItemByTrackingNumber :  IEquatable<BadRequestAddPositionItemByTrackingNumber>
    {

        
        [JsonProperty(PropertyName = "errors")]
        public ErrorDescription Errors { get; set; }
        
        /// <summary>
        /// Null is allowed, so Errors may be absent.
        /// </summary>
        public BadRequestAddPositionItemByTrackingNumber(ErrorDescription errors = null)
        {
          this.Errors = errors;
        }

        /// <summary>
        /// Creates a BadRequestAddPositionItemByTrackingNumber from an interface object of this type. No mapping exists yet, so null is returned.
        /// </summary>
        /// <param name="shop">The UShop caller object. Used for logging.</param>
        /// <param name="interfaceObject">The supplied interface object. Must be of the correct type.</param>
        /// <param name="memberName">The name of the calling method. Optional.</param>
        /// <param name="sourceFilePath">The path and filename of the calling file. Optional.</param>
        /// <param name="sourceLineNumber">The line number of the called statement. Optional.</param>
        /// <returns>Always null.</returns>
        public static BadRequestAddPositionItemByTrackingNumber FromInterfaceObject(UShop shop, object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            // A null shop is checked first and logged without a shop, since none exists.
            if (shop == null)
            {
                // The caller info comes from the Caller* parameters, for example "Tracker.Add() on
                // line: 7".
                var callerInfo = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var exceptionMessage = $"shop is a required parameter for FromInterfaceObject() and cannot be null";

                Log.Warning($"Shipments.v1.BadRequestAddPositionItemByTrackingNumber.FromInterfaceObject():\r\n{exceptionMessage}\r\n\r\ncaller:\r\n{callerInfo}");
                throw new InvalidDataException(exceptionMessage);
            }

            // Only null is rejected; the object's content is never read.
            if (interfaceObject == null)
            {
                var callerInfo = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var exceptionMessage = $"interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";

                // From here on the warning carries the shop as logging context.
                Log.Warning($"Shipments.v1.BadRequestAddPositionItemByTrackingNumber.FromInterfaceObject():\r\n{exceptionMessage}\r\n\r\ncaller:\r\n{callerInfo}", shop);
                throw new InvalidDataException(exceptionMessage);
            }

            // Every non-throwing path returns null, so callers must check the result.
            try
            {
                return null;
            }
            catch (System.Exception ex)
            {
                var callerInfo = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

                // An empty exception message is replaced by "[no exception message]" in the log.
                Log.Warning($"Shipments.v1.BadRequestAddPositionItemByTrackingNumber.FromInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{callerInfo}", shop);
                return null;
            }
        }

        /// <summary>
        /// Converts the supplied BadRequestAddPositionItemByTrackingNumber to its interface object. No mapping exists yet, so null is returned.
        /// </summary>
        /// <param name="shop">The UShop caller object. Used for logging.</param>
        /// <param name="badrequestaddpositionitembytrackingnumber">The supplied BadRequestAddPositionItemByTrackingNumber instance.</param>
        /// <param name="memberName">The name of the calling method. Optional.</param>
        /// <param name="sourceFilePath">The path and filename of the calling file. Optional.</param>
        /// <param name="sourceLineNumber">The line number of the called statement. Optional.</param>
        /// <returns>Always null.</returns>
        public static object ToInterfaceObject(UShop shop, BadRequestAddPositionItemByTrackingNumber badrequestaddpositionitembytrackingnumber, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Guard order is shop before instance; with both null, only the shop error is thrown.
            if (shop == null)
            {
                var callerInfo = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var exceptionMessage = $"shop is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning($"Shipments.v1.BadRequestAddPositionItemByTrackingNumber.ToInterfaceObject():\r\n{exceptionMessage}\r\n\r\ncaller:\r\n{callerInfo}");
                throw new InvalidDataException(exceptionMessage);
            }

            // The null instance is logged against the shop, then thrown as InvalidDataException.
            if (badrequestaddpositionitembytrackingnumber == null)
            {
                var callerInfo = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var exceptionMessage = $"badrequestaddpositionitembytrackingnumber is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning($"Shipments.v1.BadRequestAddPositionItemByTrackingNumber.ToInterfaceObject():\r\n{exceptionMessage}\r\n\r\ncaller:\r\n{callerInfo}", shop);
                throw new InvalidDataException(exceptionMessage);
            }

            try
            {
                // Even a valid instance maps to null.
                return null;
            }
            catch (System.Exception ex)
            {
                var callerInfo = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

                Log.Warning($"Shipments.v1.BadRequestAddPositionItemByTrackingNumber.ToInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{callerInfo}", shop);
                return null;
            }
        }

        /// <summary>
        /// Converts this BadRequestAddPositionItemByTrackingNumber to its interface object.
        /// This is a convenience method that invokes <see cref="ToInterfaceObject(UShop, BadRequestAddPositionItemByTrackingNumber, string, string, int)"/>.
        /// </summary>
        /// <param name="shop">The UShop caller object. Used for logging.</param>
        /// <returns>Always null.</returns>
        public object ToInterfaceObject(UShop shop)
        {
            // The caller info passed on names this wrapper, not the outer caller.
            return ToInterfaceObject(shop, this);
        }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class BadRequestAddPositionItemByTrackingNumber {\n");
            // Null Errors shows as an empty value after the label.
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
            // The JSON output is indented and uses the "errors" key.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Any other type, including the sibling BadRequest types, becomes null and compares
            // unequal.
            return this.Equals(input as BadRequestAddPositionItemByTrackingNumber);
        }

        /// <summary>
        /// Returns true if BadRequestAddPositionItemByTrackingNumber instances are equal
        /// </summary>
        /// <param name="input">Instance of BadRequestAddPositionItemByTrackingNumber to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(BadRequestAddPositionItemByTrackingNumber input)
        {
            if (input == null)
                return false;

            // Null-safe comparison: two null Errors count as equal, otherwise
            // ErrorDescription.Equals decides.
            return 
                (
                    this.Errors == input.Errors ||
                    (this.Errors != null &&
                    this.Errors.Equals(input.Errors))
                );
        }


        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Overflow wraps on purpose. An instance with null Errors hashes to the constant 41.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                // This hashes the same field that Equals compares, as Dictionary and HashSet
                // lookups require.
                if (this.Errors != null)
                    hashCode = (hashCode * 59) + this.Errors.GetHashCode();
                return hashCode;
            }
        }

    }
}
