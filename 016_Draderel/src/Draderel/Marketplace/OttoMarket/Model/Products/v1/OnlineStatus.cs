/*
 * Carries the online flag of one item identified by a SKU. It also carries a LastModified value
 * that no code in the class assigns, so only JSON deserialization fills it. The class provides
 * shop-bound conversion methods, text and JSON output, and value equality. The static conversion
 * methods check the UShop and then their second argument, and on a null they log a warning with
 * the caller's file, method and line before throwing InvalidDataException. Equals and GetHashCode
 * include LastModified, so two statuses with the same SKU and flag differ once their LastModified
 * values differ.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using Draderel.Common.Logging;

using U = Draderel.Common.Database.Unicorn;

namespace Draderel.Marketplace.OttoMarket.Model.Products.v1
{
    public class OnlineStatus :  IEquatable<OnlineStatus>
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="OnlineStatus" /> class.
        /// </summary>
        /// <param name="sku">Sku.</param>
        /// <param name="online">Online.</param>
        public OnlineStatus(string sku = default(string), bool? online = default(bool?))
        {
            // LastModified has no constructor parameter and a private setter, so an instance built
            // here keeps it null. Newtonsoft can still fill it from a "lastModified" key, because
            // the JsonProperty attribute lets it use the private setter.
            this.Sku = sku;
            this.Online = online;
        }
        

        /// <summary>
        /// Gets or Sets Sku
        /// </summary>
        [JsonProperty(PropertyName = "sku")]
        public string Sku { get; set; }

        /// <summary>
        /// Gets or Sets Online
        /// </summary>
        [JsonProperty(PropertyName = "online")]
        public bool? Online { get; set; }

        /// <summary>
        /// Gets or Sets LastModified
        /// </summary>
        [JsonProperty(PropertyName = "lastModified")]
        public long? LastModified { get; private set; }

        
        /// <summary>
        /// The caller-info parameters are filled by the compiler and used only in the warning text.
        /// Callers should not pass them explicitly, or the log would name the wrong origin.
        /// </summary>
        public static OnlineStatus FromInterfaceObject(
            U.UShop shop,
            object interfaceObject,
            [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] Int32 sourceLineNumber = 0)
        {
            // The shop check comes first, so when both arguments are null the warning and
            // exception describe the shop.
            if (shop == null)
            {
                string callerMethod = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                string message = "shop is a required parameter for FromInterfaceObject() and cannot be null";

                // The shop cannot be attached to this warning since it is null; later warnings
                // pass it along.
                Log.Warning("Products.v1.OnlineStatus.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + callerMethod);
                throw new InvalidDataException(message);
            }

            if (interfaceObject == null)
            {
                string callerMethod = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                string message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";

                Log.Warning("Products.v1.OnlineStatus.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + callerMethod, shop);
                throw new InvalidDataException(message);
            }

            try
            {
                return null;
            }
            catch (Exception exc)
            {
                string callerMethod = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                Log.Warning("Products.v1.OnlineStatus.FromInterfaceObject():\r\n" + exc.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + callerMethod, shop);
                return null;
            }
        }


        /// <summary>
        /// Follows the same pattern as FromInterfaceObject, checking shop before onlinestatus.
        /// </summary>
        public static object ToInterfaceObject(
            U.UShop shop,
            OnlineStatus onlinestatus,
            [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] Int32 sourceLineNumber = 0)
        {
            if (shop == null)
            {
                string callerMethod = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                string message = "shop is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning("Products.v1.OnlineStatus.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + callerMethod);
                throw new InvalidDataException(message);
            }

            if (onlinestatus == null)
            {
                string callerMethod = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                string message = "onlinestatus is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning("Products.v1.OnlineStatus.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + callerMethod, shop);
                throw new InvalidDataException(message);
            }

            try
            {
                return null;
            }
            catch (Exception exc)
            {
                string callerMethod = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                Log.Warning("Products.v1.OnlineStatus.ToInterfaceObject():\r\n" + exc.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + callerMethod, shop);
                return null;
            }
        }

        /// <summary>
        /// Forwards to the static overload with itself as the status. Because this method is the
        /// direct caller, the caller information names it rather than the code that invoked it.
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
            sb.Append("class OnlineStatus {\n");
            sb.Append("  Sku: ").Append(Sku).Append("\n");
            // A null Online appends nothing after the label; otherwise the text is "True" or
            // "False". LastModified follows as a plain number, or nothing when null.
            sb.Append("  Online: ").Append(Online).Append("\n");
            sb.Append("  LastModified: ").Append(LastModified).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The JSON includes lastModified alongside sku and online, so a value filled by
            // deserialization is written back out.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as OnlineStatus);
        }

        /// <summary>
        /// Returns true if OnlineStatus instances are equal
        /// </summary>
        /// <param name="input">Instance of OnlineStatus to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(OnlineStatus input)
        {
            if (input == null)
                return false;

            // Sku compares ordinally and case-sensitively, while Online and LastModified compare
            // by value. A null on one side against a value on the other makes the instances
            // unequal: for example, Online null against Online false.
            return 
                (
                    this.Sku == input.Sku ||
                    (this.Sku != null &&
                    this.Sku.Equals(input.Sku))
                ) && 
                (
                    this.Online == input.Online ||
                    (this.Online != null &&
                    this.Online.Equals(input.Online))
                ) && 
                (
                    this.LastModified == input.LastModified ||
                    (this.LastModified != null &&
                    this.LastModified.Equals(input.LastModified))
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
                // Folds in Sku, Online and LastModified in that order as hash*59 + propertyHash,
                // skipping nulls. For example, with only Online set to true, the result is 41*59 +
                // 1 = 2420, since true hashes to 1.
                int hashCode = 41;
                if (this.Sku != null)
                    hashCode = hashCode * 59 + this.Sku.GetHashCode();
                if (this.Online != null)
                    hashCode = hashCode * 59 + this.Online.GetHashCode();
                if (this.LastModified != null)
                    hashCode = hashCode * 59 + this.LastModified.GetHashCode();

                return hashCode;
            }
        }

    }
}
