using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using System.IO;
using System.Runtime.CompilerServices;
using Draderel.Common.Database.Unicorn;
using EnumMemberAttribute = System.Runtime.Serialization.EnumMemberAttribute;
using Log = Draderel.Common.Logging.Log;

namespace Draderel.Marketplace.OttoMarket.Model.Returns.v1
{ 
    
    /// <summary>
    /// Type: Object | Resource
    /// </summary>
    [Obsolete("API version v1 does not exist anymore, use v2 instead", true)]
    public class AcceptedPartnerReturn : IEquatable<AcceptedPartnerReturn>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AcceptedPartnerReturn" /> class.
        /// </summary>
        /// <param name="positionItems">PositionItems (required).</param>
        public AcceptedPartnerReturn(List<ReturnedPositionItem> positionItems = null)
        {
            // to ensure "positionItems" is required (not null)
            if (positionItems == null)
            {
                // The whole v1 class is marked Obsolete with error set, so any use outside
                // obsolete code fails to compile; the null check still throws InvalidDataException
                // when reached.
                throw new System.IO.InvalidDataException("positionItems is a required property for AcceptedPartnerReturn and cannot be null");
            }
            else
            {
                this.PositionItems = positionItems;
            }
        }

        /// <summary>
        /// Gets or Sets PositionItems
        /// </summary>
        [Newtonsoft.Json.JsonProperty(PropertyName = "positionItems")]
        public List<ReturnedPositionItem> PositionItems { get; set; }

        /// <summary>
        /// Converts an interface object to a concrete implementation
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="interfaceObject"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        /// <returns></returns>
        public static AcceptedPartnerReturn FromInterfaceObject(UShop shop,
                                                                object interfaceObject,
                                                                [CallerMemberName] string memberName = null,
                                                                [CallerFilePath] string sourceFilePath = null,
                                                                [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Shop is validated before the input object, and its warning carries no shop because
            // none exists.
            if (shop == null)
            {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"{nameof(Returns)}.v1.{nameof(AcceptedPartnerReturn)}.{nameof(FromInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }
            if (interfaceObject == null)
            {
                // The caller string joins file name, member and line from the caller attributes
                // for the log entry.
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"{nameof(Returns)}.v1.{nameof(AcceptedPartnerReturn)}.{nameof(FromInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }
            try
            {                
                // The try only returns null, so a valid call always gives null and the catch path
                // is unreachable as written.
                return null;
            }
            catch (Exception ex)
            {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                // A thrown exception is logged with the shop and turned into a null result.
                Log.Warning($"{nameof(Returns)}.v1.{nameof(AcceptedPartnerReturn)}.{nameof(FromInterfaceObject)}():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }



        /// <summary>
        /// Converts the given object representation to a corresponding version 1 interface object.
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="acceptedpartnerreturn"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        /// <returns></returns>
        public static object ToInterfaceObject(UShop shop,
                                               AcceptedPartnerReturn acceptedpartnerreturn,
                                               [CallerMemberName] string memberName = null,
                                               [CallerFilePath] string sourceFilePath = null,
                                               [CallerLineNumber] int sourceLineNumber = 0)
        {
            // The same two checks run in order: shop, then the instance, each logged then thrown.
            if (shop == null)
            {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"{nameof(Returns)}.v1.{nameof(AcceptedPartnerReturn)}.{nameof(ToInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }
            if (acceptedpartnerreturn == null)
            {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "acceptedpartnerreturn is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"{nameof(Returns)}.v1.{nameof(AcceptedPartnerReturn)}.{nameof(ToInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }
            try
            { 
                // No conversion happens here; every valid call returns null.
                return null;
            }
            catch (Exception ex)
            {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"{nameof(Returns)}.v1.{nameof(AcceptedPartnerReturn)}.{nameof(ToInterfaceObject)}():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }




        /// <summary>
        /// Converts this implementation to a version 1 interface object.
        /// </summary>
        /// <param name="shop"></param>
        /// <returns></returns>
        public object ToInterfaceObject(UShop shop) => ToInterfaceObject(shop, this);




        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class AcceptedPartnerReturn {\n");
            // A List appends as its type name, so the position items themselves are not listed.
            sb.Append("  PositionItems: ").Append(PositionItems).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        { 
            return this.Equals(input as AcceptedPartnerReturn);
        }

        /// <summary>
        /// Returns true if AcceptedPartnerReturn instances are equal
        /// </summary>
        /// <param name="input">Instance of AcceptedPartnerReturn to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(AcceptedPartnerReturn input)
        {
            if (input == null)
                return false;

            // Lists are equal when both are null or both hold equal items in the same order, using
            // each item's Equals.
            return 
                (
                    this.PositionItems == input.PositionItems ||
                    this.PositionItems != null &&
                    input.PositionItems != null &&
                    this.PositionItems.SequenceEqual(input.PositionItems)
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
                if (this.PositionItems != null)
                    hashCode = hashCode * 59 + this.PositionItems.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                return hashCode;
            }
        }

    }
}
