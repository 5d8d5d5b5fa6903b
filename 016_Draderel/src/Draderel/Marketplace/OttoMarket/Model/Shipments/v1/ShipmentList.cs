namespace Draderel.Marketplace.OttoMarket.Model.Shipments.v1
{
    using System;
    using System.Linq;
    using System.IO;
    using System.Text;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using Newtonsoft.Json.Linq;
    using System.Runtime.CompilerServices;
    using Draderel.Common.Database.Unicorn;
    using Draderel.Common.Logging;

    /// <summary>
    /// Object holds a paginated list of shipments
    /// </summary>
    public partial class ShipmentList : IEquatable<ShipmentList>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ShipmentList" /> class.
        /// </summary>
        /// <param name="links">links.</param>
        /// <param name="resources">resources.</param>
        public ShipmentList(List<Link> links = default(List<Link>), List<ShipmentWithMinimumDetails> resources = default(List<ShipmentWithMinimumDetails>))
        {
            // Both lists are optional and stored by reference, with no copy.
            this.Links = links;
            this.Resources = resources;
        }

        /// <summary>
        /// Gets or Sets Links
        /// </summary>
        [JsonProperty(PropertyName = "links")]
        public List<Link> Links { get; set; }

        /// <summary>
        /// Gets or Sets Resources
        /// </summary>
        [JsonProperty(PropertyName = "resources")]
        public List<ShipmentWithMinimumDetails> Resources { get; set; }

        //================================================================================================

        #region FromInterfaceObject()

        /// <summary>
        /// FromInterfaceObject() is a wrapper to keep all our FromInterfaceObject messaging in
        /// one place, so if we need to alter the "From" logging, we can do it in one place and
        /// have all messages still include the calling class.
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="interfaceObject"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        /// <returns></returns>
        public static ShipmentList FromInterfaceObject(UShop shop, Object interfaceObject
                                                       , [CallerMemberName] string memberName = null
                                                       , [CallerFilePath]   string sourceFilePath = null
                                                       , [CallerLineNumber] int    sourceLineNumber = 0)
        {
            // A null shop is logged without the shop and then thrown, before the interface object
            // is checked.
            if (shop == null)
            {
                string frame = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"shop is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"Shipments.v1.ShipmentList.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{frame}");
                throw new InvalidDataException(message);
            }
            if (interfaceObject == null)
            {
                string frame = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"Shipments.v1.ShipmentList.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{frame}", shop);
                throw new InvalidDataException(message);
            }

            try
            {
                // Exceptions raised here are logged and swallowed, and the method falls through to
                // return null.
                ShipmentList   shipment = null;

                return shipment;
            }
            catch (Exception ex)
            {
                string frame   = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = ex.Message.WithFallback("[no exception message]");
                Log.Warning($"Shipments.v1.ShipmentList.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{frame}", shop);
            }

            return null;
        }

        #endregion // FromInterfaceObject()

        #region ToInterfaceObject()

        /// <summary>
        /// ToInterfaceObject() is a wrapper to keep all our ToInterfaceObject messaging in
        /// one place, so if we need to alter the "To" logging, we can do it in one place and
        /// have all messages still include the calling class.
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="shipmentlist"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        /// <returns></returns>
        public static object ToInterfaceObject(UShop shop, ShipmentList shipmentlist
                                               , [CallerMemberName] string memberName = null
                                               , [CallerFilePath]   string sourceFilePath = null
                                               , [CallerLineNumber] int    sourceLineNumber = 0)
        {
            if (shop == null)
            {
                string frame = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"Shipments.v1.ShipmentList.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{frame}");
                throw new InvalidDataException(message);
            }
            // A null list throws instead of returning null, so callers can tell bad input apart
            // from a swallowed conversion error.
            if (shipmentlist == null)
            {
                string frame = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"shipmentlist is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"Shipments.v1.ShipmentList.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{frame}", shop);
                throw new InvalidDataException(message);
            }

            try
            {
                object shipment = null;

                return shipment;
            }
            catch (Exception ex)
            {
                string frame   = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = ex.Message.WithFallback("[no exception message]");
                Log.Warning($"Shipments.v1.ShipmentList.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{frame}", shop);
            }

            return null;
        }

        /// <summary>
        /// Convenience function
        /// </summary>
        /// <param name="shop"></param>
        /// <returns></returns>
        public object ToInterfaceObject(UShop shop)
        {
            // No caller arguments are passed, so the log frame names this overload.
            return ShipmentList.ToInterfaceObject(shop, this);
        }

        #endregion // ToInterfaceObject()

        //================================================================================================

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override String ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ShipmentList {\n");
            // A List prints as its type name, so this output shows no links or resources.
            sb.Append("  Links: ").Append(Links).Append("\n");
            sb.Append("  Resources: ").Append(Resources).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The JSON keys are "links" and "resources"; a null list is written as null.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as ShipmentList);
        }

        /// <summary>
        /// Returns true if ShipmentList instances are equal
        /// </summary>
        /// <param name="input">Instance of ShipmentList to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ShipmentList input)
        {
            if (input == null)
                return false;

            // Both lists must match item by item and in order. An empty list and a null list are
            // not equal.
            return 
                (
                    this.Links == input.Links ||
                    this.Links != null &&
                    input.Links != null &&
                    this.Links.SequenceEqual(input.Links)
                ) && 
                (
                    this.Resources == input.Resources ||
                    this.Resources != null &&
                    input.Resources != null &&
                    this.Resources.SequenceEqual(input.Resources)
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
                // Each list adds a hash over its items.
                if (this.Links != null)
                    hashCode = hashCode * 59 + this.Links.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                if (this.Resources != null)
                    hashCode = hashCode * 59 + this.Resources.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                return hashCode;
            }
        }
    }
}
