/*
 * Describes a base-price reference as four JSON-mapped values: an integer norm amount with its
 * unit, and a decimal sales amount with its unit. It also provides shop-bound conversion methods,
 * text and JSON output, and value equality. FromInterfaceObject and ToInterfaceObject each require
 * a non-null UShop and a non-null second argument. If either is null, they log a warning naming
 * the calling file, method and line, then throw InvalidDataException. Equals and GetHashCode cover
 * all four properties in the same order, so adding or removing a property means changing both.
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
    public class NormPriceInfo :  IEquatable<NormPriceInfo>
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="NormPriceInfo" /> class.
        /// </summary>
        /// <param name="normAmount">NormAmount.</param>
        /// <param name="normUnit">NormUnit.</param>
        /// <param name="salesAmount">SalesAmount.</param>
        /// <param name="salesUnit">SalesUnit.</param>
        public NormPriceInfo(int? normAmount = default(int?), string normUnit = default(string), decimal? salesAmount = default(decimal?), string salesUnit = default(string))
        {
            // Every parameter is optional and defaults to null. Nothing pairs an amount with its
            // unit, so an instance can hold NormAmount without NormUnit, or SalesAmount without
            // SalesUnit.
            this.NormAmount = normAmount;
            this.NormUnit = normUnit;
            this.SalesAmount = salesAmount;
            this.SalesUnit = salesUnit;
        }
        

        /// <summary>
        /// Gets or Sets NormAmount
        /// </summary>
        [JsonProperty(PropertyName = "normAmount")]
        public int? NormAmount { get; set; }

        /// <summary>
        /// Gets or Sets NormUnit
        /// </summary>
        [JsonProperty(PropertyName = "normUnit")]
        public string NormUnit { get; set; }

        /// <summary>
        /// Gets or Sets SalesAmount
        /// </summary>
        [JsonProperty(PropertyName = "salesAmount")]
        public decimal? SalesAmount { get; set; }

        /// <summary>
        /// Gets or Sets SalesUnit
        /// </summary>
        [JsonProperty(PropertyName = "salesUnit")]
        public string SalesUnit { get; set; }


        /// <summary>
        /// The compiler supplies memberName, sourceFilePath and sourceLineNumber from the call
        /// site. Callers pass only shop and interfaceObject, and the extra values appear only in
        /// the logged warnings.
        /// </summary>
        public static NormPriceInfo FromInterfaceObject(
            U.UShop shop,
            object interfaceObject,
            [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] Int32 sourceLineNumber = 0)
        {
            // Checked before interfaceObject, so a call with both arguments null reports the shop
            // message.
            if (shop == null)
            {
                string callerMethod = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                string message = "shop is a required parameter for FromInterfaceObject() and cannot be null";

                // No shop is passed to the logger in this branch because the shop is the missing
                // value; the other warnings in this class attach it.
                Log.Warning("Products.v1.NormPriceInfo.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + callerMethod);
                throw new InvalidDataException(message);
            }

            if (interfaceObject == null)
            {
                string callerMethod = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                string message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";

                Log.Warning("Products.v1.NormPriceInfo.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + callerMethod, shop);
                throw new InvalidDataException(message);
            }

            try
            {
                return null;
            }
            catch (Exception exc)
            {
                string callerMethod = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                Log.Warning("Products.v1.NormPriceInfo.FromInterfaceObject():\r\n" + exc.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + callerMethod, shop);
                return null;
            }
        }


        /// <summary>
        /// Validates in the same order as FromInterfaceObject, so a missing shop is reported even
        /// when normpriceinfo is also null.
        /// </summary>
        public static object ToInterfaceObject(
            U.UShop shop,
            NormPriceInfo normpriceinfo,
            [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] Int32 sourceLineNumber = 0)
        {
            if (shop == null)
            {
                string callerMethod = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                string message = "shop is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning("Products.v1.NormPriceInfo.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + callerMethod);
                throw new InvalidDataException(message);
            }

            // The message names the parameter in lower case, matching the variable rather than the
            // class name.
            if (normpriceinfo == null)
            {
                string callerMethod = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                string message = "normpriceinfo is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning("Products.v1.NormPriceInfo.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + callerMethod, shop);
                throw new InvalidDataException(message);
            }

            try
            {
                return null;
            }
            catch (Exception exc)
            {
                string callerMethod = string.Format("{0}.{1}() on line: {2}", Path.GetFileNameWithoutExtension(sourceFilePath), memberName, sourceLineNumber);
                Log.Warning("Products.v1.NormPriceInfo.ToInterfaceObject():\r\n" + exc.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + callerMethod, shop);
                return null;
            }
        }

        /// <summary>
        /// The static method is called from here, so its caller information names this forwarding
        /// method and file rather than the code that called it.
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
            sb.Append("class NormPriceInfo {\n");
            // A null NormAmount or SalesAmount appends nothing after its label. SalesAmount goes
            // through decimal formatting under the current culture, so its decimal separator can
            // differ between machines.
            sb.Append("  NormAmount: ").Append(NormAmount).Append("\n");
            sb.Append("  NormUnit: ").Append(NormUnit).Append("\n");
            sb.Append("  SalesAmount: ").Append(SalesAmount).Append("\n");
            sb.Append("  SalesUnit: ").Append(SalesUnit).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Output keys follow the JsonProperty names: normAmount, normUnit, salesAmount and
            // salesUnit.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as NormPriceInfo);
        }

        /// <summary>
        /// Returns true if NormPriceInfo instances are equal
        /// </summary>
        /// <param name="input">Instance of NormPriceInfo to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(NormPriceInfo input)
        {
            if (input == null)
                return false;

            // All four properties must match, with null counting as equal to null. The two amounts
            // compare by value. The unit strings compare ordinally and case-sensitively, so "kg"
            // against "KG" makes two instances unequal.
            return 
                (
                    this.NormAmount == input.NormAmount ||
                    (this.NormAmount != null &&
                    this.NormAmount.Equals(input.NormAmount))
                ) && 
                (
                    this.NormUnit == input.NormUnit ||
                    (this.NormUnit != null &&
                    this.NormUnit.Equals(input.NormUnit))
                ) && 
                (
                    this.SalesAmount == input.SalesAmount ||
                    (this.SalesAmount != null &&
                    this.SalesAmount.Equals(input.SalesAmount))
                ) && 
                (
                    this.SalesUnit == input.SalesUnit ||
                    (this.SalesUnit != null &&
                    this.SalesUnit.Equals(input.SalesUnit))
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
                // Folds in NormAmount, NormUnit, SalesAmount and SalesUnit in that order as
                // hash*59 + propertyHash, skipping nulls. For example, all null gives 41, and only
                // NormUnit set gives 2419 plus that string's hash. Because equal objects have the
                // same nulls and values, they always take the same steps here.
                int hashCode = 41;
                if (this.NormAmount != null)
                    hashCode = hashCode * 59 + this.NormAmount.GetHashCode();
                if (this.NormUnit != null)
                    hashCode = hashCode * 59 + this.NormUnit.GetHashCode();
                if (this.SalesAmount != null)
                    hashCode = hashCode * 59 + this.SalesAmount.GetHashCode();
                if (this.SalesUnit != null)
                    hashCode = hashCode * 59 + this.SalesUnit.GetHashCode();

                return hashCode;
            }
        }

    }
}
