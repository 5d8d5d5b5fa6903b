/*
 * Stores a single ErrorDescription in Errors, which Newtonsoft maps to and from the JSON key
 * "errors". The type provides a text rendering, an indented JSON rendering, and equality and hash
 * codes computed from Errors alone. Its static FromInterfaceObject and ToInterfaceObject helpers
 * check shop and then the input. A null value is logged with the caller's file, member and line
 * before InvalidDataException is thrown. Anything thrown inside their try block is logged and
 * yields null, and the instance ToInterfaceObject passes this to the static helper.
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
    /// Two instances are equal when their Errors are equal; any added field must be reflected in
    /// both Equals and GetHashCode.
    /// </summary>
    public class InternalServerErrorAddPositionItemByShipmentId :  IEquatable<InternalServerErrorAddPositionItemByShipmentId>
    {        
        /// <summary>
        /// Initializes a new instance of the <see cref="InternalServerErrorAddPositionItemByShipmentId" /> class.
        /// </summary>
        /// <param name="errors">Errors.</param>        
        public InternalServerErrorAddPositionItemByShipmentId(ErrorDescription errors = null)
        {
            // Errors remains null for a call with no arguments, and no validation is applied.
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
            sb.Append("class InternalServerErrorAddPositionItemByShipmentId {\n");
            // StringBuilder.Append(object) skips null, so with no Errors the output is "class
            // InternalServerErrorAddPositionItemByShipmentId {\n  Errors: \n}\n"; otherwise
            // Errors.ToString() supplies the text.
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
            // The output is indented and uses the "errors" key, and Newtonsoft's default null
            // handling writes a missing Errors as "errors": null.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
        
        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // A null argument or an object of another type becomes null through the as cast, so
            // equality is false.
            return this.Equals(input as InternalServerErrorAddPositionItemByShipmentId);
        }

        /// <summary>
        /// Returns true if InternalServerErrorAddPositionItemByShipmentId instances are equal
        /// </summary>
        /// <param name="input">Instance of InternalServerErrorAddPositionItemByShipmentId to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(InternalServerErrorAddPositionItemByShipmentId input)
        {
            // Comparing against null always yields false.
            if (input == null)
                return false;

            // The reference comparison catches two null Errors or a shared instance; otherwise
            // ErrorDescription.Equals is used, and a null Errors on this side with a set Errors on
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
            // Unchecked allows the multiply-and-add to wrap on overflow, even in builds that check
            // arithmetic.
            unchecked // Overflow is fine
            {
                // Seed 41 and factor 59: a null Errors gives 41, and an Errors hash of 50 gives
                // 2419 + 50 = 2469, keeping hashes consistent with Equals.
                var hashCode = 41;
                if (this.Errors != null)
                    hashCode = hashCode * 59 + this.Errors.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// The compiler fills the Caller parameters with the caller's member, file and line; they
        /// only feed log messages.
        /// </summary>
        public static InternalServerErrorAddPositionItemByShipmentId FromInterfaceObject(UShop shop,
                                                                                         object interfaceObject, 
                                                                                         [CallerMemberName] string memberName = null,
                                                                                         [CallerFilePath] string sourceFilePath = null,
                                                                                         [CallerLineNumber] int sourceLineNumber = 0) {
            
            // shop is validated before interfaceObject, and this warning carries no shop.
            if (shop == null) {
                // Only the file name without directory or extension is used, for example
                // "Sync.Run() on line: 42".
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.InternalServerErrorAddPositionItemByShipmentId.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(message);
            }
            // For a null interfaceObject the warning includes shop, then InvalidDataException is
            // thrown.
            if (interfaceObject == null) {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.InternalServerErrorAddPositionItemByShipmentId.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(message);
            }
            

            try {
                return null;
            } catch (Exception wtf) {
                // Exceptions from the try are logged with the call site and converted into a null
                // result instead of being rethrown; the fallback text "[no exception message]" is
                // passed to WithFallback.
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                Log.Warning("Shipments.v1.InternalServerErrorAddPositionItemByShipmentId.FromInterfaceObject():\r\n" + wtf.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
                return null;
            }
        }
        
        /// <summary>
        /// Uses the same guard clauses and catch handling as FromInterfaceObject, with the instance
        /// to convert as the second argument.
        /// </summary>
        public static object ToInterfaceObject(UShop shop,
                                               InternalServerErrorAddPositionItemByShipmentId internalservererroraddpositionitembyshipmentid, 
                                                [CallerMemberName] string memberName = null,
                                                [CallerFilePath] string sourceFilePath = null,
                                                [CallerLineNumber] int sourceLineNumber = 0) {
            
            // A null shop is caught first and logged without a shop.
            if (shop == null) {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.InternalServerErrorAddPositionItemByShipmentId.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(message);
            }
            // A null instance is logged with shop attached and rejected with InvalidDataException.
            if (internalservererroraddpositionitembyshipmentid == null) {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var message = "internalservererroraddpositionitembyshipmentid is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.InternalServerErrorAddPositionItemByShipmentId.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(message);
            }


            try {
                return null;
            } catch (Exception wtf) {
                // The exception is swallowed after logging, so the caller gets null.
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                Log.Warning("Shipments.v1.InternalServerErrorAddPositionItemByShipmentId.ToInterfaceObject():\r\n" + wtf.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
                return null;
            }
        }
        
        /// <summary>
        /// Because no caller arguments are passed on, any warning logged through this overload
        /// names ToInterfaceObject in this file as the caller, not the code that called it.
        /// </summary>
        public object ToInterfaceObject(UShop shop) {
            return InternalServerErrorAddPositionItemByShipmentId.ToInterfaceObject(shop, this);
        }
    }
}
