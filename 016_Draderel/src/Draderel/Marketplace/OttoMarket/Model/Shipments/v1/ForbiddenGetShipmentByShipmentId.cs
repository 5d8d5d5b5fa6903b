/*
 * Wraps a single ErrorDescription in Errors, which Newtonsoft maps to the JSON key "errors". The
 * class offers text and indented JSON forms, and equality and hashing based only on Errors. Its
 * static FromInterfaceObject and ToInterfaceObject helpers guard against a null shop and a null
 * input by logging a warning with the caller's file, member and line, then throwing
 * InvalidDataException. An exception inside the guarded try is logged and yields null. The
 * instance ToInterfaceObject only forwards to the static version with this.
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
    /// Value equality rests on Errors alone; keep Equals and GetHashCode in step if fields are
    /// added.
    /// </summary>
    public class ForbiddenGetShipmentByShipmentId :  IEquatable<ForbiddenGetShipmentByShipmentId>
    {        
        /// <summary>
        /// Initializes a new instance of the <see cref="ForbiddenGetShipmentByShipmentId" /> class.
        /// </summary>
        /// <param name="errors">Errors.</param>        
        public ForbiddenGetShipmentByShipmentId(ErrorDescription errors = null)
        {
            // Errors stays null when no argument is given; the constructor does not validate it.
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
            sb.Append("class ForbiddenGetShipmentByShipmentId {\n");
            // Appending a null Errors adds no text, so an empty instance prints "class
            // ForbiddenGetShipmentByShipmentId {\n  Errors: \n}\n"; a set value contributes its
            // ToString() output.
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
            // Serialization uses the "errors" name from JsonProperty, and under Newtonsoft's
            // defaults a null Errors appears as "errors": null rather than being dropped.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
        
        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // For a null argument or a different type the as cast yields null, which the typed
            // Equals turns into false.
            return this.Equals(input as ForbiddenGetShipmentByShipmentId);
        }

        /// <summary>
        /// Returns true if ForbiddenGetShipmentByShipmentId instances are equal
        /// </summary>
        /// <param name="input">Instance of ForbiddenGetShipmentByShipmentId to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ForbiddenGetShipmentByShipmentId input)
        {
            // Comparing with null always gives false, whatever this instance holds.
            if (input == null)
                return false;

            // Reference equality handles both Errors being null or the same object; otherwise
            // ErrorDescription.Equals is used, and a null Errors on this side against a set one
            // gives false.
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
            // Overflow in the hash arithmetic wraps silently here even if the project is built
            // with checked arithmetic.
            unchecked // Overflow is fine
            {
                // Starting at 41 and multiplying by 59: no Errors hashes to 41, and an Errors hash
                // of 7 gives 2419 + 7 = 2426, matching the Equals rule.
                var hashCode = 41;
                if (this.Errors != null)
                    hashCode = hashCode * 59 + this.Errors.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// The three Caller parameters are filled by the compiler from the call site, so callers
        /// pass just shop and interfaceObject.
        /// </summary>
        public static ForbiddenGetShipmentByShipmentId FromInterfaceObject(UShop shop,
                                                                           object interfaceObject, 
                                                                           [CallerMemberName] string memberName = null,
                                                                           [CallerFilePath] string sourceFilePath = null,
                                                                           [CallerLineNumber] int sourceLineNumber = 0) {
            
            // The shop check runs before the interfaceObject check, and its warning is logged
            // without a shop.
            if (shop == null) {
                // Path.GetFileNameWithoutExtension drops the directory and extension, giving text
                // such as "Sync.Run() on line: 42".
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.ForbiddenGetShipmentByShipmentId.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(message);
            }
            // This warning includes shop as the second Log.Warning argument, then
            // InvalidDataException is thrown.
            if (interfaceObject == null) {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.ForbiddenGetShipmentByShipmentId.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(message);
            }
            

            try {
                return null;
            } catch (Exception wtf) {
                // Any exception thrown in the try is logged with the call site and converted into
                // a null result; "[no exception message]" is given to WithFallback for the
                // message.
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                Log.Warning("Shipments.v1.ForbiddenGetShipmentByShipmentId.FromInterfaceObject():\r\n" + wtf.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
                return null;
            }
        }
        
        /// <summary>
        /// Uses the same guard and logging pattern as FromInterfaceObject, with the instance to
        /// convert as the second argument.
        /// </summary>
        public static object ToInterfaceObject(UShop shop,
                                               ForbiddenGetShipmentByShipmentId forbiddengetshipmentbyshipmentid, 
                                                [CallerMemberName] string memberName = null,
                                                [CallerFilePath] string sourceFilePath = null,
                                                [CallerLineNumber] int sourceLineNumber = 0) {
            
            // A missing shop fails first, with a warning that has no shop attached.
            if (shop == null) {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.ForbiddenGetShipmentByShipmentId.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(message);
            }
            // A null instance is logged together with shop and rejected with InvalidDataException.
            if (forbiddengetshipmentbyshipmentid == null) {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var message = "forbiddengetshipmentbyshipmentid is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.ForbiddenGetShipmentByShipmentId.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(message);
            }


            try {
                return null;
            } catch (Exception wtf) {
                // Exceptions from the body are logged and not rethrown, so the caller sees null.
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                Log.Warning("Shipments.v1.ForbiddenGetShipmentByShipmentId.ToInterfaceObject():\r\n" + wtf.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
                return null;
            }
        }
        
        /// <summary>
        /// Called this way, the Caller values describe this forwarding method and line, not the
        /// original caller, because none are passed on.
        /// </summary>
        public object ToInterfaceObject(UShop shop) {
            return ForbiddenGetShipmentByShipmentId.ToInterfaceObject(shop, this);
        }
    }
}
