using Newtonsoft.Json;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using System;
using System.IO;
using System.Text;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Draderel.Marketplace.OttoMarket.Model.Returns.v2 {
    /// <summary>
    /// Status data for a partner return.
    /// </summary>
    public class ReturnedItemStatusData : IEquatable<ReturnedItemStatusData> {
        /// <summary>
        /// Constructs object of type ReturnedItemStatusData
        /// </summary>
        public ReturnedItemStatusData() {
        }

        /// <summary>
        /// Constructs object of type ReturnedItemStatusData from an interface object. Not implemented yet, always returns null.
        /// </summary>
        public static ReturnedItemStatusData FromInterfaceObject(UShop shop, object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0) {

            if (shop == null) {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                // Logged without the shop, because the shop is the value that is missing.
                Log.Warning($"Returns.v2.ReturnedItemStatusData.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }

            if (interfaceObject == null) {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"Returns.v2.ReturnedItemStatusData.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }

            try {
                // Always returns null for valid arguments; the catch is not reached from this
                // body.
                return null;
            }
            catch(Exception ex) {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Returns.v2.ReturnedItemStatusData.FromInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Converts an instance of ReturnedItemStatusData to an interface object. Not implemented yet, always returns null.
        /// </summary>
        public static object ToInterfaceObject(UShop shop, ReturnedItemStatusData returneditemstatusdata, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0) {

            if(shop == null) {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                // The missing shop is not passed to the log call.
                Log.Warning($"Returns.v2.ReturnedItemStatusData.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }

            if(returneditemstatusdata == null) {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "returneditemstatusdata is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"Returns.v2.ReturnedItemStatusData.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }

            try {
                // Always returns null for valid arguments.
                return null;
            }
            catch(Exception ex) {
                string caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Returns.v2.ReturnedItemStatusData.ToInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Converts this instance to an interface object using the static ToInterfaceObject().
        /// </summary>
        public object ToInterfaceObject(UShop shop) {
            // Warnings from the static overload name this instance method as the caller.
            return ToInterfaceObject(shop, this);
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString() {  
            StringBuilder sb = new StringBuilder();
            sb.Append("class ReturnedItemStatusData {\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson() {
            // There are no properties, so this writes an empty JSON object, "{}".
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input) {
            // A different type, or null, becomes null through the as cast, and the typed overload
            // returns false for it.
            return this.Equals(input as ReturnedItemStatusData);
        }

        /// <summary>
        /// Compares ReturnedItemStatusData instances; any non-null instance is equal, as there are no properties
        /// </summary>
        /// <param name="input">Instance of ReturnedItemStatusData to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ReturnedItemStatusData input) {
            // There are no properties to compare, so every non-null instance is equal.
            return input != null;
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode() {
            unchecked // Overflow is fine, just wrap
            {
                int hashCode = 41;

                // Every instance hashes to 41, because there are no fields to mix in.
                return hashCode;
            }
        }
    }
}
