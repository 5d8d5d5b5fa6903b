using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using System.Runtime.CompilerServices;

namespace Draderel.Marketplace.OttoMarket.Model.Returns.v2
{
    /// <summary>
    /// List of position items
    /// </summary>
    public class PositionItemList : IEquatable<PositionItemList>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PositionItemList" /> class.
        /// </summary>
        /// <param name="positionItems">positionItems.</param>
        /// <param name="links">links.</param>
        public PositionItemList(List<PositionItem> positionItems = null, List<Link> links = null)
        {
            // The lists are stored as given, so changes made later by the caller show through this
            // object.
            PositionItems = positionItems;
            Links = links;
        }

        /// <summary>
        /// Gets or Sets PositionItems
        /// </summary>
        [JsonProperty(PropertyName = "positionItems")]
        public List<PositionItem> PositionItems { get; set; }

        /// <summary>
        /// Gets or Sets Links
        /// </summary>
        [JsonProperty(PropertyName = "links")]
        public List<Link> Links { get; set; }

        /// <summary>
        /// Parses an interface object into an object of this type, returning
        /// said parsed object if successful, returning null otherwise.
        /// </summary>
        /// <param name="shop">Unicorn 2 shop making use of this marketplace</param>
        /// <param name="interfaceObject">Thing to parse into a PositionItemList</param>
        /// <returns>Parsed PositionItemList if successful, null otherwise</returns>
        public static PositionItemList FromInterfaceObject(UShop shop, object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (shop == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string error = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning("Returns.v2.PositionItemList.FromInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(error);
            }

            if (interfaceObject == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string error = $"interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning("Returns.v2.PositionItemList.FromInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(error);
            }

            try
            {
                return null;
            }
            catch (Exception exc)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning("Returns.v2.PositionItemList.FromInterfaceObject():\r\n" + exc.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
                return null;
            }
        }

        /// <summary>
        /// Parses an object of this type into an interface object, returning
        /// said parsed object if successful, returning null otherwise.
        /// </summary>
        /// <param name="shop">Unicorn 2 shop making use of this marketplace</param>
        /// <param name="positionitemlist">PositionItemList to parse into an interface type object</param>
        /// <returns>Parsed interface object if successful, null otherwise</returns>
        public static Object ToInterfaceObject(UShop shop, PositionItemList positionitemlist, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (shop == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string error = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Returns.v2.PositionItemList.ToInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(error);
            }

            if (positionitemlist == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string error = "positionitemlist is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Returns.v2.PositionItemList.ToInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(error);
            }

            try
            {
                return null;
            }
            catch (Exception exc)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning("Returns.v2.PositionItemList.ToInterfaceObject():\r\n" + exc.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
                return null;
            }
        }

        /// <summary>
        /// Convenience method to allow us to parse into an interface object
        /// without explicitly referencing the static ToInterfaceObject(). This is exactly the same
        /// as calling `PositionItemList.ToInterfaceObject(shop, positionitemlist)`.
        /// </summary>
        /// <param name="shop">Unicorn 2 shop making use of this marketplace</param>
        /// <returns></returns>
        public Object ToInterfaceObject(UShop shop)
        {
            return ToInterfaceObject(shop, this);
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class PositionItemList {\n");
            // List<T> does not override ToString, so this writes the list's type name and not its
            // items.
            sb.Append("  PositionItems: ").Append(PositionItems).Append("\n");
            sb.Append("  Links: ").Append(Links).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as PositionItemList);
        }

        /// <summary>
        /// Returns true if PositionItemList instances are equal
        /// </summary>
        /// <param name="input">Instance of PositionItemList to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(PositionItemList input)
        {
            if (input == null)
                return false;

            // Lists match when they are the same instance, or when both are non-null and hold
            // equal items in the same order. A null list never equals an empty one.
            return
                (
                    this.PositionItems == input.PositionItems ||
                    this.PositionItems != null &&
                    input.PositionItems != null &&
                    this.PositionItems.SequenceEqual(input.PositionItems)
                ) &&
                (
                    this.Links == input.Links ||
                    this.Links != null &&
                    input.Links != null &&
                    this.Links.SequenceEqual(input.Links)
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>The hash code</returns>
        public override int GetHashCode()
        {
            unchecked // Overflow is fine, just wrap
            {
                // Starts at 41; each non-null list folds in as hash * 59 + a hash over the
                // list's items.
                int hashCode = 41;
                if (this.PositionItems != null)
                    hashCode = hashCode * 59 + this.PositionItems.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                if (this.Links != null)
                    hashCode = hashCode * 59 + this.Links.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                return hashCode;
            }
        }
    }
}
