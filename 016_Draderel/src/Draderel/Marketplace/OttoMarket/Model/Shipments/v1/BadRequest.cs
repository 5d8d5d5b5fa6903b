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
    /// Error reply of the shipment API, with one nested ErrorDescription. Errors may be null,
    /// whether from the default constructor or from JSON that leaves it out.
    /// </summary>
    public class BadRequest :  IEquatable<BadRequest>
    {

        
        [JsonProperty(PropertyName = "errors")]
        public ErrorDescription Errors { get; set; }
        
        /// <summary>
        /// Unlike Address, this constructor accepts null, so an empty BadRequest is valid.
        /// </summary>
        public BadRequest(ErrorDescription errors = null)
        {
          this.Errors = errors;
        }

        /// <summary>
        /// Creates a BadRequest from an interface object of this type. No mapping exists yet, so null is returned.
        /// </summary>
        /// <param name="shop">The UShop caller object. Used for logging.</param>
        /// <param name="interfaceObject">The supplied interface object. Must be of the correct type.</param>
        /// <param name="memberName">The name of the calling method. Optional.</param>
        /// <param name="sourceFilePath">The path and filename of the calling file. Optional.</param>
        /// <param name="sourceLineNumber">The line number of the called statement. Optional.</param>
        /// <returns>Always null.</returns>
        public static BadRequest FromInterfaceObject(UShop shop, object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            // A null shop is checked first and logged without a shop, since none is available to
            // log against.
            if (shop == null)
            {
                // The caller details come from the compiler-filled Caller* parameters unless a
                // caller passes them explicitly.
                var callerInfo = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var exceptionMessage = $"shop is a required parameter for FromInterfaceObject() and cannot be null";

                Log.Warning($"Shipments.v1.BadRequest.FromInterfaceObject():\r\n{exceptionMessage}\r\n\r\ncaller:\r\n{callerInfo}");
                throw new InvalidDataException(exceptionMessage);
            }

            // interfaceObject is only checked for null, never inspected.
            if (interfaceObject == null)
            {
                var callerInfo = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var exceptionMessage = $"interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";

                Log.Warning($"Shipments.v1.BadRequest.FromInterfaceObject():\r\n{exceptionMessage}\r\n\r\ncaller:\r\n{callerInfo}", shop);
                throw new InvalidDataException(exceptionMessage);
            }

            // The result is null on every path that gets past the guards.
            try
            {
                return null;
            }
            catch (System.Exception ex)
            {
                var callerInfo = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

                // An empty exception message shows up as "[no exception message]" in the log.
                Log.Warning($"Shipments.v1.BadRequest.FromInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{callerInfo}", shop);
                return null;
            }
        }

        /// <summary>
        /// Converts the supplied BadRequest to its interface object. No mapping exists yet, so null is returned.
        /// </summary>
        /// <param name="shop">The UShop caller object. Used for logging.</param>
        /// <param name="badrequest">The supplied BadRequest instance.</param>
        /// <param name="memberName">The name of the calling method. Optional.</param>
        /// <param name="sourceFilePath">The path and filename of the calling file. Optional.</param>
        /// <param name="sourceLineNumber">The line number of the called statement. Optional.</param>
        /// <returns>Always null.</returns>
        public static object ToInterfaceObject(UShop shop, BadRequest badrequest, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Guard order is shop first, then the instance, so only one InvalidDataException is
            // ever thrown per call.
            if (shop == null)
            {
                var callerInfo = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var exceptionMessage = $"shop is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning($"Shipments.v1.BadRequest.ToInterfaceObject():\r\n{exceptionMessage}\r\n\r\ncaller:\r\n{callerInfo}");
                throw new InvalidDataException(exceptionMessage);
            }

            if (badrequest == null)
            {
                var callerInfo = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var exceptionMessage = $"badrequest is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning($"Shipments.v1.BadRequest.ToInterfaceObject():\r\n{exceptionMessage}\r\n\r\ncaller:\r\n{callerInfo}", shop);
                throw new InvalidDataException(exceptionMessage);
            }

            try
            {
                // Callers must expect null even for a valid instance.
                return null;
            }
            catch (System.Exception ex)
            {
                var callerInfo = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

                Log.Warning($"Shipments.v1.BadRequest.ToInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{callerInfo}", shop);
                return null;
            }
        }

        /// <summary>
        /// Converts this BadRequest to its interface object.
        /// This is a convenience method that invokes <see cref="ToInterfaceObject(UShop, BadRequest, string, string, int)"/>.
        /// </summary>
        /// <param name="shop">The UShop caller object. Used for logging.</param>
        /// <returns>Always null.</returns>
        public object ToInterfaceObject(UShop shop)
        {
            // The Caller* info passed on names this wrapper, not the outer caller.
            return ToInterfaceObject(shop, this);
        }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class BadRequest {\n");
            // Errors is printed through ErrorDescription.ToString; null prints as an empty value.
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
            // A non-BadRequest argument becomes null and compares unequal.
            return this.Equals(input as BadRequest);
        }

        /// <summary>
        /// Returns true if BadRequest instances are equal
        /// </summary>
        /// <param name="input">Instance of BadRequest to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(BadRequest input)
        {
            if (input == null)
                return false;

            // Equality rests on ErrorDescription.Equals, so it is reference equality unless that
            // type overrides Equals. Two null Errors count as equal.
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
            // Overflow wraps on purpose. With null Errors the hash is the constant 41.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                // This must stay consistent with Equals: it uses the same single field.
                if (this.Errors != null)
                    hashCode = (hashCode * 59) + this.Errors.GetHashCode();
                return hashCode;
            }
        }

    }
}
