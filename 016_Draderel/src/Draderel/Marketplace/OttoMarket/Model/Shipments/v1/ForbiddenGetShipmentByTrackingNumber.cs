/*
 * Carries one ErrorDescription in Errors, which Newtonsoft serializes under the key "errors". The
 * class supplies a plain text form, an indented JSON form, and equality and hash codes that depend
 * only on Errors. The static FromInterfaceObject and ToInterfaceObject helpers validate shop first
 * and the input second. Either null is reported through Log.Warning with the caller's file, member
 * and line before InvalidDataException is thrown. Exceptions inside the try block are logged and
 * produce null, and the instance ToInterfaceObject calls the static helper with this.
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
    /// Instances compare by their Errors value; Equals and GetHashCode must stay consistent if more
    /// fields are added.
    /// </summary>
    public class ForbiddenGetShipmentByTrackingNumber :  IEquatable<ForbiddenGetShipmentByTrackingNumber>
    {        
        /// <summary>
        /// Initializes a new instance of the <see cref="ForbiddenGetShipmentByTrackingNumber" /> class.
        /// </summary>
        /// <param name="errors">Errors.</param>        
        public ForbiddenGetShipmentByTrackingNumber(ErrorDescription errors = null)
        {
            // The default argument leaves Errors null; no checks happen here.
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
            sb.Append("class ForbiddenGetShipmentByTrackingNumber {\n");
            // A null Errors contributes no text, so an empty instance prints "class
            // ForbiddenGetShipmentByTrackingNumber {\n  Errors: \n}\n"; a set Errors is rendered
            // through its ToString().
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
            // Output uses the "errors" key and indentation, and Newtonsoft's default settings keep
            // a null Errors as "errors": null.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
        
        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Non-matching types and null both become null through the as cast, so the typed
            // Equals returns false for them.
            return this.Equals(input as ForbiddenGetShipmentByTrackingNumber);
        }

        /// <summary>
        /// Returns true if ForbiddenGetShipmentByTrackingNumber instances are equal
        /// </summary>
        /// <param name="input">Instance of ForbiddenGetShipmentByTrackingNumber to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ForbiddenGetShipmentByTrackingNumber input)
        {
            // A null comparand is always unequal.
            if (input == null)
                return false;

            // Identical references, including both null, are equal; otherwise
            // ErrorDescription.Equals decides, and a null Errors here with a set Errors on input
            // is unequal.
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
            // Unchecked makes overflow in the hash computation wrap instead of raising
            // OverflowException under checked builds.
            unchecked // Overflow is fine
            {
                // With seed 41 and factor 59, a null Errors gives 41, and an Errors hash of 100
                // gives 2419 + 100 = 2519; equal Errors therefore give equal hashes.
                var hashCode = 41;
                if (this.Errors != null)
                    hashCode = hashCode * 59 + this.Errors.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// memberName, sourceFilePath and sourceLineNumber are supplied by the compiler from the
        /// call site and only feed the warning text.
        /// </summary>
        public static ForbiddenGetShipmentByTrackingNumber FromInterfaceObject(UShop shop,
                                                                               object interfaceObject, 
                                                                               [CallerMemberName] string memberName = null,
                                                                               [CallerFilePath] string sourceFilePath = null,
                                                                               [CallerLineNumber] int sourceLineNumber = 0) {
            
            // shop is validated before interfaceObject, and this warning has no shop to pass
            // along.
            if (shop == null) {
                // The caller text keeps only the file name without extension, for example
                // "Sync.Run() on line: 42".
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.ForbiddenGetShipmentByTrackingNumber.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(message);
            }
            // Here shop is passed to Log.Warning, then InvalidDataException is thrown with the
            // same message.
            if (interfaceObject == null) {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.ForbiddenGetShipmentByTrackingNumber.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(message);
            }
            

            try {
                return null;
            } catch (Exception wtf) {
                // A thrown exception is logged with the call site and the method returns null
                // instead of propagating it; the literal "[no exception message]" is the fallback
                // given to WithFallback.
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                Log.Warning("Shipments.v1.ForbiddenGetShipmentByTrackingNumber.FromInterfaceObject():\r\n" + wtf.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
                return null;
            }
        }
        
        /// <summary>
        /// Mirrors FromInterfaceObject's checks and logging, with the instance to convert as the
        /// second argument.
        /// </summary>
        public static object ToInterfaceObject(UShop shop,
                                               ForbiddenGetShipmentByTrackingNumber forbiddengetshipmentbytrackingnumber, 
                                                [CallerMemberName] string memberName = null,
                                                [CallerFilePath] string sourceFilePath = null,
                                                [CallerLineNumber] int sourceLineNumber = 0) {
            
            // The null shop check comes first and logs without a shop.
            if (shop == null) {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.ForbiddenGetShipmentByTrackingNumber.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(message);
            }
            // A null instance is rejected after logging with shop attached.
            if (forbiddengetshipmentbytrackingnumber == null) {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var message = "forbiddengetshipmentbytrackingnumber is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.ForbiddenGetShipmentByTrackingNumber.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(message);
            }


            try {
                return null;
            } catch (Exception wtf) {
                // The catch logs and returns null, so no exception from the body reaches the
                // caller.
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                Log.Warning("Shipments.v1.ForbiddenGetShipmentByTrackingNumber.ToInterfaceObject():\r\n" + wtf.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
                return null;
            }
        }
        
        /// <summary>
        /// Since no caller arguments are forwarded, warnings raised through this overload name
        /// ToInterfaceObject in this file as the caller.
        /// </summary>
        public object ToInterfaceObject(UShop shop) {
            return ForbiddenGetShipmentByTrackingNumber.ToInterfaceObject(shop, this);
        }
    }
}
