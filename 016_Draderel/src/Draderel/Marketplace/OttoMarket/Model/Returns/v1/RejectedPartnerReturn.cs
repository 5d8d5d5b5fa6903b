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
    public class RejectedPartnerReturn : IEquatable<RejectedPartnerReturn>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RejectedPartnerReturn" /> class.
        /// </summary>
        /// <param name="positionItems">PositionItems (required).</param>
        public RejectedPartnerReturn(List<RejectedPositionItem> positionItems = null)
        {
            // to ensure "positionItems" is required (not null)
            if (positionItems == null)
            {
                // The class is Obsolete with error set, so using it from non-obsolete code fails
                // to compile; a null list here throws InvalidDataException.
                throw new System.IO.InvalidDataException("positionItems is a required property for RejectedPartnerReturn and cannot be null");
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
        public List<RejectedPositionItem> PositionItems { get; set; }

        /// <summary>
        /// Converts an interface object to a concrete implementation
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="interfaceObject"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        /// <returns></returns>
        public static RejectedPartnerReturn FromInterfaceObject(UShop shop,
                                                                object interfaceObject,
                                                                [CallerMemberName] string memberName = null,
                                                                [CallerFilePath] string sourceFilePath = null,
                                                                [CallerLineNumber] int sourceLineNumber = 0)
        {
            // A null shop fails first and is logged without a shop argument.
            if (shop == null)
            {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"{nameof(Returns)}.v1.{nameof(RejectedPartnerReturn)}.{nameof(FromInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }
            if (interfaceObject == null)
            {
                // Caller attributes give the calling file, member and line shown in the warning.
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"{nameof(Returns)}.v1.{nameof(RejectedPartnerReturn)}.{nameof(FromInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }
            try
            {                
                // Only null is returned on this path, so valid input always produces null.
                return null;
            }
            catch (Exception ex)
            {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                // Exceptions are logged with the shop and swallowed into a null return.
                Log.Warning($"{nameof(Returns)}.v1.{nameof(RejectedPartnerReturn)}.{nameof(FromInterfaceObject)}():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }



        /// <summary>
        /// Converts the given object representation to a corresponding version 1 interface object.
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="rejectedpartnerreturn"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        /// <returns></returns>
        public static object ToInterfaceObject(UShop shop,
                                               RejectedPartnerReturn rejectedpartnerreturn,
                                               [CallerMemberName] string memberName = null,
                                               [CallerFilePath] string sourceFilePath = null,
                                               [CallerLineNumber] int sourceLineNumber = 0)
        {
            // Shop is checked before the instance, so with both null the shop message is raised.
            if (shop == null)
            {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"{nameof(Returns)}.v1.{nameof(RejectedPartnerReturn)}.{nameof(ToInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }
            if (rejectedpartnerreturn == null)
            {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "rejectedpartnerreturn is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"{nameof(Returns)}.v1.{nameof(RejectedPartnerReturn)}.{nameof(ToInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }
            try
            { 
                // Returns null for every valid instance; no interface object is built.
                return null;
            }
            catch (Exception ex)
            {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"{nameof(Returns)}.v1.{nameof(RejectedPartnerReturn)}.{nameof(ToInterfaceObject)}():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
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
            sb.Append("class RejectedPartnerReturn {\n");
            // The list is appended as its type name, not its rejected items.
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
            return this.Equals(input as RejectedPartnerReturn);
        }

        /// <summary>
        /// Returns true if RejectedPartnerReturn instances are equal
        /// </summary>
        /// <param name="input">Instance of RejectedPartnerReturn to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(RejectedPartnerReturn input)
        {
            if (input == null)
                return false;

            // Order-sensitive item comparison: the same items in a different order make the
            // returns unequal; two null lists are equal.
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
