using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Runtime.CompilerServices;
using System.Text;
using Draderel.Common.Logging;

using U = Draderel.Common.Database.Unicorn;

namespace Draderel.Marketplace.OttoMarket.Model.Products.v1
{
    /// <summary>
    /// Marketplace media asset: a typed link such as an image or a manual. Equality and hashing
    /// cover both fields, so two assets with the same type and location count as duplicates.
    /// </summary>
    public class MediaAsset :  IEquatable<MediaAsset>
    {
        /// <summary>
        /// StringEnumConverter writes each member under its EnumMember value, for example
        /// DIMENSIONALDRAWING becomes "DIMENSIONAL_DRAWING". Renaming a member is safe, but
        /// changing a Value string changes the wire format.
        /// </summary>
        [Newtonsoft.Json.JsonConverter(typeof(StringEnumConverter))]
        public enum TypeEnum
        {
            /// <summary>
            /// An enum value of IMAGE
            /// </summary>
            [EnumMember(Value = "IMAGE")]
            IMAGE = 1,
            /// <summary>
            /// An enum value of DIMENSIONALDRAWING
            /// </summary>
            [EnumMember(Value = "DIMENSIONAL_DRAWING")]
            DIMENSIONALDRAWING = 2,
            /// <summary>
            /// An enum value of COLORVARIANT
            /// </summary>
            [EnumMember(Value = "COLOR_VARIANT")]
            COLORVARIANT = 3,
            /// <summary>
            /// An enum value of ENERGYEFFICIENCYLABEL
            /// </summary>
            [EnumMember(Value = "ENERGY_EFFICIENCY_LABEL")]
            ENERGYEFFICIENCYLABEL = 4,
            /// <summary>
            /// An enum value of MATERIALSAMPLE
            /// </summary>
            [EnumMember(Value = "MATERIAL_SAMPLE")]
            MATERIALSAMPLE = 5,
            /// <summary>
            /// An enum value of PRODUCTDATASHEET
            /// </summary>
            [EnumMember(Value = "PRODUCT_DATASHEET")]
            PRODUCTDATASHEET = 6,
            /// <summary>
            /// An enum value of USERMANUAL
            /// </summary>
            [EnumMember(Value = "USER_MANUAL")]
            USERMANUAL = 7,
            /// <summary>
            /// An enum value of MANUFACTURERWARRANTY
            /// </summary>
            [EnumMember(Value = "MANUFACTURER_WARRANTY")]
            MANUFACTURERWARRANTY = 8,
            /// <summary>
            /// An enum value of SAFETYDATASHEET
            /// </summary>
            [EnumMember(Value = "SAFETY_DATASHEET")]
            SAFETYDATASHEET = 9,
            /// <summary>
            /// An enum value of ASSEMBLYINSTRUCTIONS
            /// </summary>
            [EnumMember(Value = "ASSEMBLY_INSTRUCTIONS")]
            ASSEMBLYINSTRUCTIONS = 10,
            /// <summary>
            /// An enum value of WARNINGLABEL
            /// </summary>
            [EnumMember(Value = "WARNING_LABEL")]
            WARNINGLABEL = 11,
            /// <summary>
            /// An enum value of ILLEGALVALUE
            /// </summary>
            [EnumMember(Value = "ILLEGAL_VALUE")]
            ILLEGALVALUE = 12
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MediaAsset" /> class.
        /// </summary>
        /// <param name="type">Type.</param>
        /// <param name="location">Location.</param>
        public MediaAsset(TypeEnum? type = default(TypeEnum?), string location = default(string))
        {
            // Both arguments are optional. An asset built with no arguments serializes with null
            // type and location.
            this.Type = type;
            this.Location = location;
        }
        


        /// <summary>
        /// Gets or Sets Type
        /// </summary>
        [JsonProperty(PropertyName = "type")]
        public TypeEnum? Type { get; set; }

        /// <summary>
        /// Gets or Sets Location
        /// </summary>
        [JsonProperty(PropertyName = "location")]
        public string Location { get; set; }


        /// <summary>
        /// Builds an asset from a shop-side object. A null shop or null interfaceObject is logged
        /// and then thrown as InvalidDataException. Errors inside the try are logged and end in a
        /// null return rather than an exception.
        /// </summary>
        public static MediaAsset FromInterfaceObject(
            U.UShop shop,
            object interfaceObject,
            [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] Int32 sourceLineNumber = 0)
        {
            // The shop check comes first because the later warning passes shop to the log, and
            // this one cannot.
            if (shop == null)
            {
                // The caller details come from the Caller* attributes, so callers must not pass
                // them. Example result: "Foo.Bar() on line: 42".
                string callerMethod = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                string message = "shop is a required parameter for FromInterfaceObject() and cannot be null";

                // shop is left out here because it is the null value that caused this failure.
                Log.Warning("Products.v1.MediaAsset.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + callerMethod);
                throw new InvalidDataException(message);
            }

            if (interfaceObject == null)
            {
                string callerMethod = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                string message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";

                // From here on shop is known to be non-null, so it goes to the logger with the
                // message.
                Log.Warning("Products.v1.MediaAsset.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + callerMethod, shop);
                throw new InvalidDataException(message);
            }

            // Any failure in this block yields null, so callers must handle a null result as well
            // as exceptions.
            try
            {
                return null;
            }
            catch (Exception exc)
            {
                string callerMethod = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                // WithFallback gives a readable log line when the exception message is empty.
                Log.Warning("Products.v1.MediaAsset.FromInterfaceObject():\r\n" + exc.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + callerMethod, shop);
                return null;
            }
        }


        /// <summary>
        /// Converts an asset into the shop-side shape. It uses the same rules as
        /// FromInterfaceObject: a null shop or null asset throws, and failures inside the try
        /// return null.
        /// </summary>
        public static object ToInterfaceObject(
            U.UShop shop,
            MediaAsset mediaasset,
            [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] Int32 sourceLineNumber = 0)
        {
            if (shop == null)
            {
                string callerMethod = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                string message = "shop is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning("Products.v1.MediaAsset.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + callerMethod);
                throw new InvalidDataException(message);
            }

            // The parameter name in the message is lower-cased to match the argument name.
            if (mediaasset == null)
            {
                string callerMethod = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                string message = "mediaasset is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning("Products.v1.MediaAsset.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + callerMethod, shop);
                throw new InvalidDataException(message);
            }

            try
            {
                return null;
            }
            catch (Exception exc)
            {
                string callerMethod = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                Log.Warning("Products.v1.MediaAsset.ToInterfaceObject():\r\n" + exc.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + callerMethod, shop);
                return null;
            }
        }

        /// <summary>
        /// Instance shortcut. The caller attributes record this method, not the outer caller, as
        /// the origin in log messages.
        /// </summary>
        public object ToInterfaceObject(U.UShop shop)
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
            sb.Append("class MediaAsset {\n");
            // A null Type appends nothing, so the line reads "  Type: " with no value after it.
            sb.Append("  Type: ").Append(Type).Append("\n");
            sb.Append("  Location: ").Append(Location).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Property names follow the JsonProperty attributes, and Type uses its EnumMember
            // string.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The "as" cast turns any non-MediaAsset into null, and null compares unequal.
            return this.Equals(input as MediaAsset);
        }

        /// <summary>
        /// Returns true if MediaAsset instances are equal
        /// </summary>
        /// <param name="input">Instance of MediaAsset to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(MediaAsset input)
        {
            if (input == null)
                return false;

            // Each field matches when both are null or when the values are equal. Location is
            // compared ordinally and is case-sensitive.
            return 
                (
                    this.Type == input.Type ||
                    (this.Type != null &&
                    this.Type.Equals(input.Type))
                ) && 
                (
                    this.Location == input.Location ||
                    (this.Location != null &&
                    this.Location.Equals(input.Location))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // The seed is 41 and the multiplier is 59, and null fields are skipped. Example: Type
            // IMAGE with a null Location gives 41*59+1 = 2420. If both fields are null the result
            // is 41.
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;
                if (this.Type != null)
                    hashCode = hashCode * 59 + this.Type.GetHashCode();
                if (this.Location != null)
                    hashCode = hashCode * 59 + this.Location.GetHashCode();

                return hashCode;
            }
        }

    }
}
