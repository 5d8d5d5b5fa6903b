/*
 * Carries packing data as a count of packing units and a list of PackingUnit entries, which
 * Json.NET maps to "packingUnitCount" and "packingUnits". The static FromInterfaceObject and
 * ToInterfaceObject check the shop and then their input. Each failed check logs a warning with the
 * caller's file, member and line before throwing InvalidDataException. The instance
 * ToInterfaceObject forwards to the static version. Equality and hashing compare the count by
 * value and the list item by item in order.
 */
namespace Draderel.Marketplace.OttoMarket.Model.Products.v1
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using Newtonsoft.Json;
    using System.Runtime.CompilerServices;
    using System.IO;

    using Draderel.Common.Logging;
    using Draderel.Common.Database.Unicorn;

    public class Logistics : IEquatable<Logistics>
    {
        /// <summary>
        /// Both values are stored as passed and may be null. Nothing checks that PackingUnitCount
        /// matches the number of items in PackingUnits, so a count of 3 with a two-item list is
        /// accepted.
        /// </summary>
        public Logistics(int? packingUnitCount = default, List<PackingUnit> packingUnits = default)
        {
            this.PackingUnitCount = packingUnitCount;
            this.PackingUnits = packingUnits;
        }


        /// <summary>
        /// Gets or Sets PackingUnitCount
        /// </summary>
        [JsonProperty(PropertyName = "packingUnitCount")]
        public int? PackingUnitCount { get; set; }

        /// <summary>
        /// Gets or Sets PackingUnits
        /// </summary>
        [JsonProperty(PropertyName = "packingUnits")]
        public List<PackingUnit> PackingUnits { get; set; }

        /// <summary>
        /// The shop is checked first, so with both arguments null only the shop failure is
        /// reported. The compiler supplies the Caller parameters at the call site.
        /// </summary>
        public static Logistics FromInterfaceObject( UShop shop, object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0 )
        {
            if( shop == null )
            {
                var caller     = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var logMessage = $"shop is a required parameter for FromInterfaceObject() and cannot be null";

                // This warning omits the shop because it is the missing value; the interfaceObject
                // warning below includes it.
                Log.Warning( $"Products.v1.Logistics.FromInterfaceObject():\r\n{logMessage}\r\n\r\ncaller:\r\n{caller}" );
                throw new InvalidDataException( logMessage );
            }

            if( interfaceObject == null )
            {
                var caller     = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var logMessage = $"interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";

                Log.Warning( $"Products.v1.Logistics.FromInterfaceObject():\r\n{logMessage}\r\n\r\ncaller:\r\n{caller}", shop );
                throw new InvalidDataException( logMessage );
            }

            try
            {
                return null;
            }
            catch( Exception ex )
            {
                var caller     = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

                // An exception thrown inside the try is logged with the shop and the caller
                // location and is not rethrown.
                Log.Warning( $"Products.v1.Logistics.FromInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop );

                return null;
            }
        }

        /// <summary>
        /// Runs the same two checks as FromInterfaceObject, for the Logistics instance to convert.
        /// </summary>
        public static object ToInterfaceObject( UShop shop, Logistics logistics, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0 )
        {
            if( shop == null )
            {
                var caller     = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var logMessage = $"shop is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning( $"Products.v1.Logistics.ToInterfaceObject():\r\n{logMessage}\r\n\r\ncaller:\r\n{caller}" );
                throw new InvalidDataException( logMessage );
            }

            if( logistics == null )
            {
                var caller     = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var logMessage = $"logistics is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning( $"Products.v1.Logistics.ToInterfaceObject():\r\n{logMessage}\r\n\r\ncaller:\r\n{caller}", shop );
                throw new InvalidDataException( logMessage );
            }

            try
            {
                return null;
            }
            catch( Exception ex )
            {
                var caller     = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

                Log.Warning( $"Products.v1.Logistics.ToInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop );

                return null;
            }
        }

        /// <summary>
        /// Forwards without caller arguments, so warnings logged from the static method name this
        /// wrapper as the caller.
        /// </summary>
        public object ToInterfaceObject( UShop shop )
        {
            return ToInterfaceObject( shop, this );
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class Logistics {\n");
            sb.Append("  PackingUnitCount: ").Append(PackingUnitCount).Append("\n");
            // The list prints as its type name through List's ToString rather than its items;
            // ToJson writes the items.
            sb.Append("  PackingUnits: ").Append(PackingUnits).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

       /// <summary>
       /// Returns the JSON string presentation of the object
       /// </summary>
       /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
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
            return this.Equals(input as Logistics);
        }

        /// <summary>
        /// Returns true if Logistics instances are equal
        /// </summary>
        /// <param name="input">Instance of Logistics to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Logistics input)
        {
            if (input == null)
                return false;

            // The count matches when both are null or both hold the same number. The list matches
            // when it is the same reference, or when both are non-null with equal items in the
            // same order under PackingUnit's equality. An empty list never equals a null one.
            return 
                (
                    this.PackingUnitCount == input.PackingUnitCount ||
                    this.PackingUnitCount != null &&
                    this.PackingUnitCount.Equals(input.PackingUnitCount)
                ) && 
                (
                    this.PackingUnits == input.PackingUnits ||
                    this.PackingUnits != null &&
                    input.PackingUnits != null &&
                    this.PackingUnits.SequenceEqual(input.PackingUnits)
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
                // A count of 2 with an empty list gives (41*59+2)*59+17 = 142856, since an int?
                // hashes to its value and an empty list folds to 17. Each item then multiplies the
                // list part by 59 and adds the item's hash, or 0 for a null item.
                int hashCode = 41;
                // Suitable nullity checks etc, of course :)
                if (this.PackingUnitCount != null)
                    hashCode = hashCode * 59 + this.PackingUnitCount.GetHashCode();
                if (this.PackingUnits != null)
                    hashCode = hashCode * 59 + this.PackingUnits.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                return hashCode;
            }
        }
    }
}
