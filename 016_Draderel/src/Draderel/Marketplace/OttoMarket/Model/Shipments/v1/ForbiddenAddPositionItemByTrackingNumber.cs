/*
 * Holds one ErrorDescription value in Errors, which Newtonsoft reads and writes under the JSON key
 * "errors". The object can be rendered as plain text or as indented JSON. Two instances are equal,
 * and hash alike, exactly when their Errors values are equal. The static FromInterfaceObject and
 * ToInterfaceObject helpers first require a non-null shop and a non-null input; if either is null
 * they log a warning naming the call site and throw InvalidDataException. An exception inside
 * their try block is logged and turned into a null result, and the instance ToInterfaceObject
 * forwards to the static one with this instance.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using Draderel.Common.Database.Unicorn;
using Common = Draderel.Common;
using Database = Draderel.Common.Database;
using Unicorn = Draderel.Common.Database.Unicorn;
using Entity = Draderel.Common.Database.Unicorn;
using Logging = Draderel.Common.Logging;
using Log = Draderel.Common.Logging.Log;
using Newtonsoft.Json;
using System.ComponentModel.DataAnnotations;

namespace Draderel.Marketplace.OttoMarket.Model.Shipments.v1
{ 
    /// <summary>
    /// Equality depends only on Errors, so Equals and GetHashCode below have to change together if
    /// another field is added.
    /// </summary>
    public class ForbiddenAddPositionItemByTrackingNumber :  IEquatable<ForbiddenAddPositionItemByTrackingNumber>
    {        
        /// <summary>
        /// Initializes a new instance of the <see cref="ForbiddenAddPositionItemByTrackingNumber" /> class.
        /// </summary>
        /// <param name="errors">Errors.</param>        
        public ForbiddenAddPositionItemByTrackingNumber(ErrorDescription errors = null)
        {
            // Called with no arguments, the constructor leaves Errors null, and nothing about the
            // value is checked here.
            this.Errors = errors;
        }
            
        /// <summary>
        /// Gets or Sets Errors
        /// </summary>
        [JsonProperty(PropertyName = "errors")]
        public ErrorDescription Errors { get; set; }

        /// <summary>
        /// Get the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ForbiddenAddPositionItemByTrackingNumber {\n");
            // StringBuilder.Append(object) adds nothing for null, so with no Errors the result is
            // "class ForbiddenAddPositionItemByTrackingNumber {\n  Errors: \n}\n"; otherwise the
            // text of Errors.ToString() fills the gap.
            sb.Append("  Errors: ").Append(Errors).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Get the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // The key comes from the JsonProperty name "errors", and under Newtonsoft's default
            // settings a null Errors is still written, as "errors": null.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
        
        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast gives null both for a null argument and for any other type, and the
            // typed overload then answers false.
            return this.Equals(input as ForbiddenAddPositionItemByTrackingNumber);
        }

        /// <summary>
        /// Returns true if ForbiddenAddPositionItemByTrackingNumber instances are equal
        /// </summary>
        /// <param name="input">Instance of ForbiddenAddPositionItemByTrackingNumber to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ForbiddenAddPositionItemByTrackingNumber input)
        {
            // A null argument is never equal, even when this instance's own Errors is null.
            if (input == null)
                return false;

            // The reference test covers two null Errors values or one shared instance; otherwise
            // ErrorDescription.Equals decides, and a null Errors here against a non-null one on
            // input gives false.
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
            // Unchecked lets the multiply-and-add wrap on overflow instead of throwing when the
            // build enables overflow checking.
            unchecked // Overflow is fine
            {
                // Seed 41 and factor 59: a null Errors hashes to 41, and Errors hashing to 10
                // gives 41 * 59 + 10 = 2429, so instances that are equal under Equals share a
                // hash.
                var hashCode = 41;
                if (this.Errors != null)
                    hashCode = hashCode * 59 + this.Errors.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// The compiler fills the Caller parameters with the calling member, file path and line, so
        /// callers normally pass only shop and interfaceObject.
        /// </summary>
        public static ForbiddenAddPositionItemByTrackingNumber FromInterfaceObject(UShop shop,
                                                                                   object interfaceObject, 
                                                                                   [CallerMemberName] string memberName = null,
                                                                                   [CallerFilePath] string sourceFilePath = null,
                                                                                   [CallerLineNumber] int sourceLineNumber = 0) {
            
            // shop is checked before interfaceObject, and this warning is logged without a shop
            // because there is none to attach.
            if (shop == null) {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.ForbiddenAddPositionItemByTrackingNumber.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(message);
            }
            // Unlike the shop check, this warning passes shop to Log.Warning along with the text.
            if (interfaceObject == null) {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.ForbiddenAddPositionItemByTrackingNumber.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(message);
            }
            

            try {
                return null;
            } catch (Exception wtf) {
                // An exception raised in the try is logged with the call site and then replaced by
                // a null return instead of being rethrown; "[no exception message]" is handed to
                // WithFallback for the message text.
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                Log.Warning("Shipments.v1.ForbiddenAddPositionItemByTrackingNumber.FromInterfaceObject():\r\n" + wtf.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
                return null;
            }
        }
        
        /// <summary>
        /// Follows the same contract as FromInterfaceObject, with the instance to convert as the
        /// second argument.
        /// </summary>
        public static object ToInterfaceObject(UShop shop,
                                               ForbiddenAddPositionItemByTrackingNumber forbiddenaddpositionitembytrackingnumber, 
                                                [CallerMemberName] string memberName = null,
                                                [CallerFilePath] string sourceFilePath = null,
                                                [CallerLineNumber] int sourceLineNumber = 0) {
            
            // A null shop is rejected first, and its warning carries no shop.
            if (shop == null) {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.ForbiddenAddPositionItemByTrackingNumber.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(message);
            }
            // A null instance is logged with shop attached and then rejected with
            // InvalidDataException.
            if (forbiddenaddpositionitembytrackingnumber == null) {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var message = "forbiddenaddpositionitembytrackingnumber is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.ForbiddenAddPositionItemByTrackingNumber.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(message);
            }


            try {
                return null;
            } catch (Exception wtf) {
                // After logging, the exception is swallowed, so callers get null rather than an
                // exception from the body.
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                Log.Warning("Shipments.v1.ForbiddenAddPositionItemByTrackingNumber.ToInterfaceObject():\r\n" + wtf.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
                return null;
            }
        }
        
        /// <summary>
        /// This overload passes no caller arguments, so the static method records
        /// ToInterfaceObject, this file and the forwarding line as the call site, not the code that
        /// called this overload.
        /// </summary>
        public object ToInterfaceObject(UShop shop) {
            return ForbiddenAddPositionItemByTrackingNumber.ToInterfaceObject(shop, this);
        }
    }
}
