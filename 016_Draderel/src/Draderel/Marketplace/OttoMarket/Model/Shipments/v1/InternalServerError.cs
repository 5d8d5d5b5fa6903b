/*
 * Represents a response holding one ErrorDescription in Errors, bound to the JSON key "errors"
 * through Newtonsoft. The class renders itself as text or indented JSON and defines equality and
 * hashing on Errors alone. The static FromInterfaceObject and ToInterfaceObject helpers reject a
 * null shop and then a null input, logging each case with the caller's file, member and line and
 * throwing InvalidDataException. Exceptions inside their try blocks are logged and yield null. The
 * instance ToInterfaceObject delegates to the static helper with this.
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
    /// Equality and hashing both depend on Errors only and need to change together.
    /// </summary>
    public class InternalServerError :  IEquatable<InternalServerError>
    {        
        /// <summary>
        /// Initializes a new instance of the <see cref="InternalServerError" /> class.
        /// </summary>
        /// <param name="errors">Errors.</param>        
        public InternalServerError(ErrorDescription errors = null)
        {
            // Without an argument, Errors is null; the constructor performs no validation.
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
            sb.Append("class InternalServerError {\n");
            // Appending a null Errors writes nothing after the label, giving "class
            // InternalServerError {\n  Errors: \n}\n" for an empty instance.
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
            // The JSON key is "errors" from JsonProperty, and with Newtonsoft's defaults null is
            // written out explicitly.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
        
        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // The as cast turns null or any other type into null, which leads to false below.
            return this.Equals(input as InternalServerError);
        }

        /// <summary>
        /// Returns true if InternalServerError instances are equal
        /// </summary>
        /// <param name="input">Instance of InternalServerError to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(InternalServerError input)
        {
            // Null is never equal to an instance.
            if (input == null)
                return false;

            // Both Errors null, or the same reference, counts as equal; otherwise
            // ErrorDescription.Equals is consulted, and a null Errors here against a non-null one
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
            // The hash arithmetic may overflow; unchecked makes it wrap rather than throw.
            unchecked // Overflow is fine
            {
                // Seed 41 times 59 plus the Errors hash: a null Errors gives 41, and a hash of 1
                // gives 2420, so equal Errors yield equal hashes.
                var hashCode = 41;
                if (this.Errors != null)
                    hashCode = hashCode * 59 + this.Errors.GetHashCode();
                return hashCode;
            }
        }

        /// <summary>
        /// The compiler supplies the three Caller parameters, which are used only to build the
        /// warning text.
        /// </summary>
        public static InternalServerError FromInterfaceObject(UShop shop,
                                                              object interfaceObject, 
                                                              [CallerMemberName] string memberName = null,
                                                              [CallerFilePath] string sourceFilePath = null,
                                                              [CallerLineNumber] int sourceLineNumber = 0) {
            
            // shop is checked first and logged without a shop reference.
            if (shop == null) {
                // Directory and extension are removed, so the caller reads like "Sync.Run() on
                // line: 42".
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.InternalServerError.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(message);
            }
            // This warning passes shop to Log.Warning before throwing InvalidDataException.
            if (interfaceObject == null) {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.InternalServerError.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(message);
            }
            

            try {
                return null;
            } catch (Exception wtf) {
                // An exception inside the try is logged with the call site and replaced by a null
                // return; "[no exception message]" is passed to WithFallback for the message text.
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                Log.Warning("Shipments.v1.InternalServerError.FromInterfaceObject():\r\n" + wtf.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
                return null;
            }
        }
        
        /// <summary>
        /// Uses the same null checks and logging as FromInterfaceObject, with the instance to
        /// convert as the second argument.
        /// </summary>
        public static object ToInterfaceObject(UShop shop,
                                               InternalServerError internalservererror, 
                                                [CallerMemberName] string memberName = null,
                                                [CallerFilePath] string sourceFilePath = null,
                                                [CallerLineNumber] int sourceLineNumber = 0) {
            
            // A null shop is reported first, without a shop attached.
            if (shop == null) {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.InternalServerError.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
                throw new InvalidDataException(message);
            }
            // A null instance is logged with shop and rejected with InvalidDataException.
            if (internalservererror == null) {
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                var message = "internalservererror is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning("Shipments.v1.InternalServerError.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
                throw new InvalidDataException(message);
            }


            try {
                return null;
            } catch (Exception wtf) {
                // Logged exceptions are not rethrown, so callers receive null.
                var caller = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                Log.Warning("Shipments.v1.InternalServerError.ToInterfaceObject():\r\n" + wtf.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
                return null;
            }
        }
        
        /// <summary>
        /// No caller arguments are forwarded, so the logged call site is this method and this file
        /// rather than the original caller.
        /// </summary>
        public object ToInterfaceObject(UShop shop) {
            return InternalServerError.ToInterfaceObject(shop, this);
        }
    }
}
