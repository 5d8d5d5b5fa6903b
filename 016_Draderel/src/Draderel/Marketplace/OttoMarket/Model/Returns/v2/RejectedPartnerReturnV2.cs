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
    /// Representation of a partner return
    /// </summary>
    public class RejectedPartnerReturnV2 : IEquatable<RejectedPartnerReturnV2> {
        /// <summary>
        /// Constructs object of type RejectedPartnerReturnV2
        /// </summary>
        public RejectedPartnerReturnV2(List<RejectedPositionItem> positionItems = default(List<RejectedPositionItem>)) {
            // to ensure "positionItems" is required (not null)
            if (positionItems == null) {
                // Only null is rejected here; an empty list passes and is stored as given, so the
                // object keeps a reference to the caller's list rather than a copy.
                throw new InvalidDataException("positionItems is a required property for RejectedPartnerReturnV2 and cannot be null");
            } else {
                // Later changes to this list through the caller's reference also change what
                // ToJson writes, what Equals compares and what GetHashCode returns.
                this.PositionItems = positionItems;
            }
        }

        /// <summary>
        /// Constructs object of type RejectedPartnerReturnV2 from an interface object. Not implemented yet, always returns null.
        /// </summary>
        public static RejectedPartnerReturnV2 FromInterfaceObject(UShop shop, object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0) {

            if (shop == null) {
                // The caller details come from the Caller attributes, so they name the method that
                // called FromInterfaceObject, not this method.
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                // This warning is logged without the shop, because the shop is the value that is
                // missing.
                Log.Warning($"Returns.v2.RejectedPartnerReturnV2.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }

            if (interfaceObject == null) {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                // From here on the shop is known to be non-null, so it is passed to the log call.
                Log.Warning($"Returns.v2.RejectedPartnerReturnV2.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }

            try {
                // The conversion body is empty: every call with valid arguments returns null, and
                // the catch below cannot be reached from this body.
                return null;
            }
            catch(Exception ex) {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Returns.v2.RejectedPartnerReturnV2.FromInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Converts an instance of RejectedPartnerReturnV2 to an interface object. Not implemented yet, always returns null.
        /// </summary>
        public static object ToInterfaceObject(UShop shop, RejectedPartnerReturnV2 rejectedpartnerreturnv2, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0) {

            if(shop == null) {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                // As in FromInterfaceObject, the missing shop is not passed to the log call.
                Log.Warning($"Returns.v2.RejectedPartnerReturnV2.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }

            if(rejectedpartnerreturnv2 == null) {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "rejectedpartnerreturnv2 is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"Returns.v2.RejectedPartnerReturnV2.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }

            try {
                // Always null for valid arguments, so a caller cannot tell a failed conversion
                // from a successful one by the result.
                return null;
            }
            catch(Exception ex) {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Returns.v2.RejectedPartnerReturnV2.ToInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Converts this instance to an interface object using the static ToInterfaceObject().
        /// </summary>
        public object ToInterfaceObject(UShop shop) {
            // The Caller attributes fill in this method's name and file, so any warning names this
            // instance overload as the caller.
            return ToInterfaceObject(shop, this);
        }

        /// <summary>
        /// Gets or Sets PositionItems
        /// </summary>
        [JsonProperty(PropertyName = "positionItems")]
        public List<RejectedPositionItem> PositionItems { get; set; }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString() {  
            StringBuilder sb = new StringBuilder();
            sb.Append("class RejectedPartnerReturnV2 {\n");
            // StringBuilder.Append(object) calls the list's own ToString, which prints the list's
            // type name, not the items.
            sb.Append("  PositionItems: ").Append(PositionItems).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson() {
            // Uses the JsonProperty names, so the key is "positionItems"; a null list is written
            // as null.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input) {
            return this.Equals(input as RejectedPartnerReturnV2);
        }

        /// <summary>
        /// Returns true if RejectedPartnerReturnV2 instances are equal
        /// </summary>
        /// <param name="input">Instance of RejectedPartnerReturnV2 to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(RejectedPartnerReturnV2 input) {
            if(input == null) {
                return false;
            }
            // Two lists are equal when both are null, or when they hold equal items in the same
            // order by RejectedPositionItem.Equals; a null list never equals an empty one.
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
        public override int GetHashCode() {
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                if(this.PositionItems != null)
                {
                    // The items are hashed, not the list object, so two instances that Equals
                    // calls equal hash alike even when they hold different list objects.
                    hashCode = hashCode * 59 + this.PositionItems.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                }

                return hashCode;
            }
        }
    }
}
