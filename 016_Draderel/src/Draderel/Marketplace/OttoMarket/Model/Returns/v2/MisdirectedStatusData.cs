using System;
using System.IO;
using System.Text;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using System.Runtime.CompilerServices;

namespace Draderel.Marketplace.OttoMarket.Model.Returns.v2
{
    /// <summary>
    /// MisdirectedStatusData
    /// </summary>
    public class MisdirectedStatusData : ReturnedItemStatusData, IEquatable<MisdirectedStatusData>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MisdirectedStatusData" /> class.
        /// </summary>
        /// <param name="ottoWarehouseID">ottoWarehouseID.</param>
        public MisdirectedStatusData(string ottoWarehouseID = null)
        {
            // The ID is kept as a string with no check on its form or length.
            OttoWarehouseID = ottoWarehouseID;
        }

        /// <summary>
        /// This (OTTO) ID will be provided. It is required if the return item is to be sent to another OTTO warehouse. If the item is to be sent to a dealer warehouse then the ottoWarehouseID should be set to &#39;0&#39; &#39;0&#39;.
        /// </summary>
        /// <value>This (OTTO) ID will be provided. It is required if the return item is to be sent to another OTTO warehouse. If the item is to be sent to a dealer warehouse then the ottoWarehouseID should be set to &#39;0&#39; &#39;0&#39;.</value>
        [JsonProperty(PropertyName = "ottoWarehouseID")]
        public string OttoWarehouseID { get; set; }

        /// <summary>
        /// Parses an interface object into an object of this type, returning
        /// said parsed object if successful, returning null otherwise.
        /// </summary>
        /// <param name="shop">Unicorn 2 shop making use of this marketplace</param>
        /// <param name="interfaceObject">Thing to parse into a MisdirectedStatusData</param>
        /// <returns>Parsed MisdirectedStatusData if successful, null otherwise</returns>
        public static new MisdirectedStatusData FromInterfaceObject(UShop shop, object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            // The static conversions use "new" to hide the ones in ReturnedItemStatusData, so
            // which one runs depends on the type named in the call, not on the runtime type.
            if (shop == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string error = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning("Returns.v2.MisdirectedStatusData.FromInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(error);
            }

            // A null input throws here and is never turned into a null result.
            if (interfaceObject == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string error = $"interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning("Returns.v2.MisdirectedStatusData.FromInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(error);
            }

            // The result is currently always null; exceptions raised here are logged and also give
            // null.
            try
            {
                return null;
            }
            catch (Exception exc)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning("Returns.v2.MisdirectedStatusData.FromInterfaceObject():\r\n" + exc.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
                return null;
            }
        }

        /// <summary>
        /// Parses an object of this type into an interface object, returning
        /// said parsed object if successful, returning null otherwise.
        /// </summary>
        /// <param name="shop">Unicorn 2 shop making use of this marketplace</param>
        /// <param name="misdirectedstatusdata">MisdirectedStatusData to parse into an interface type object</param>
        /// <returns>Parsed interface object if successful, null otherwise</returns>
        public static new Object ToInterfaceObject(UShop shop, MisdirectedStatusData misdirectedstatusdata, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (shop == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string error = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Returns.v2.MisdirectedStatusData.ToInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(error);
            }

            // Same rules as FromInterfaceObject: a missing shop or object throws, and errors
            // inside the try block give null.
            if (misdirectedstatusdata == null)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string error = "misdirectedstatusdata is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Returns.v2.MisdirectedStatusData.ToInterfaceObject():\r\n" + error + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(error);
            }

            try
            {
                return null;
            }
            catch (Exception exc)
            {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning("Returns.v2.MisdirectedStatusData.ToInterfaceObject():\r\n" + exc.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
                return null;
            }
        }

        /// <summary>
        /// Convenience method to allow us to parse into an interface object
        /// without explicitly referencing the static ToInterfaceObject(). This is exactly the same
        /// as calling `MisdirectedStatusData.ToInterfaceObject(shop, misdirectedstatusdata)`.
        /// </summary>
        /// <param name="shop">Unicorn 2 shop making use of this marketplace</param>
        /// <returns></returns>
        public new Object ToInterfaceObject(UShop shop)
        {
            // This also hides the base instance method, so a MisdirectedStatusData held in a
            // ReturnedItemStatusData variable runs the base version.
            return ToInterfaceObject(shop, this);
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class MisdirectedStatusData {\n");
            // The base text is indented by putting two spaces after each of its line breaks, so it
            // nests under this class's header.
            sb.Append("  ").Append(base.ToString().Replace("\n", "\n  ")).Append("\n");
            sb.Append("  OttoWarehouseID: ").Append(OttoWarehouseID).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public override string ToJson()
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
            // A plain ReturnedItemStatusData, or any other type, is never equal to this one.
            return this.Equals(input as MisdirectedStatusData);
        }

        /// <summary>
        /// Returns true if MisdirectedStatusData instances are equal
        /// </summary>
        /// <param name="input">Instance of MisdirectedStatusData to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(MisdirectedStatusData input)
        {
            if (input == null)
                return false;

            // The base fields are compared first, then the ID; both have to match.
            return
                base.Equals(input) &&
                (
                    this.OttoWarehouseID == input.OttoWarehouseID ||
                    (this.OttoWarehouseID != null &&
                     this.OttoWarehouseID.Equals(input.OttoWarehouseID))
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
                // The base hash is the starting value, so base fields and the ID both feed the
                // result; a null ID leaves it unchanged.
                int hashCode = base.GetHashCode();
                if (this.OttoWarehouseID != null)
                    hashCode = hashCode * 59 + this.OttoWarehouseID.GetHashCode();
                return hashCode;
            }
        }
    }
}
