/*
 * Holds a price record serialised by Newtonsoft. It has a required standard price, a VAT class
 * written as a string, and optional MSRP, sale and norm price details. The constructor enforces
 * the standard price. The static conversion methods reject a null shop or null payload, logging a
 * warning with the caller's file, member and line before throwing InvalidDataException. The
 * instance ToInterfaceObject delegates to the static one. Equality and hashing cover all five
 * properties, comparing the nested objects through their own Equals and GetHashCode.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;

namespace Draderel.Marketplace.OttoMarket.Model.Products.v1
{
    public class Pricing : IEquatable<Pricing>
	{
		/// <summary>
		/// StringEnumConverter honours the EnumMember values, so Vat is written as "FULL",
		/// "REDUCED" or "FREE" rather than as 1, 2 or 3.
		/// </summary>
		[JsonConverter(typeof(StringEnumConverter))]
		public enum VatEnum
		{
			/// <summary>
			/// The numbering starts at 1, so no named member has the value 0.
			/// </summary>
			[System.Runtime.Serialization.EnumMember(Value = "FULL")]
			FULL = 1, 
			[System.Runtime.Serialization.EnumMember(Value = "REDUCED")]
			REDUCED = 2, 
			[System.Runtime.Serialization.EnumMember(Value = "FREE")]
			FREE = 3
		}

		/// <summary>
		/// Vat is a value type, so it is never null; an unset Vat holds 0.
		/// </summary>
		[JsonProperty(PropertyName = "vat")]
		public VatEnum Vat { get; set; }
        /// <summary>
        /// vat defaults to default(VatEnum), which is 0 and matches none of the three named
        /// members. A caller who wants a named VAT class must pass it. msrp, sale and normPriceInfo
        /// may stay null.
        /// </summary>
        public Pricing(MonetaryAmount standardPrice = null, VatEnum vat = default(VatEnum), MonetaryAmount msrp = null, Sale sale = null, NormPriceInfo normPriceInfo = null)
        {
            // This is the only argument that is checked. Calling new Pricing() with no arguments
            // always throws here, before any property is set. The StandardPrice setter does not
            // repeat the check, so it can still be set to null later.
            if (standardPrice == null)
                throw new InvalidDataException("standardPrice is a required property for Pricing and cannot be null");
            StandardPrice = standardPrice;
            Vat = vat;
            Msrp = msrp;
            Sale = sale;
            NormPriceInfo = normPriceInfo;
        }

		/// <summary>
		/// "standardPrice", "msrp", "sale" and "normPriceInfo" are the JSON keys for the nested
		/// price objects.
		/// </summary>
		[JsonProperty(PropertyName = "standardPrice")]
		public MonetaryAmount StandardPrice { get; set; }
		[JsonProperty(PropertyName = "msrp")]
		public MonetaryAmount Msrp { get; set; }
		[JsonProperty(PropertyName = "sale")]
		public Sale Sale { get; set; }
		[JsonProperty(PropertyName = "normPriceInfo")]
		public NormPriceInfo NormPriceInfo { get; set; }




		public static Pricing FromInterfaceObject(UShop shop, Object interfaceObject, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
		{
			if(shop == null)
			{
				String callerInfo = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

				var message = $"shop is a required parameter for FromInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.Pricing.FromInterfaceObject():\r\n{message}\r\n\r\n" +
					$"caller:\r\n{callerInfo}");
				throw new InvalidDataException(message);
			}

			// A null payload is logged with the shop attached, then thrown as InvalidDataException
			// with the same message.
			if(interfaceObject == null)
			{
				String callerInfo = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

				var message = $"interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.Pricing.FromInterfaceObject():\r\n{message}\r\n\r\n" +
					$"caller:\r\n{callerInfo}", shop);
				throw new InvalidDataException(message);
			}
			try
			{
				return null;
			}
			catch(Exception ex)
			{
				String callerInfo = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
					Log.Warning($"Products.v1.Pricing.FromInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\n" +
						$"caller:\r\n{callerInfo}", shop);
					return null;
			}
		}

        /// <summary>
        /// Checks shop, then the pricing argument. Each failure logs under
        /// Products.v1.Pricing.ToInterfaceObject() before throwing InvalidDataException.
        /// </summary>
        public static Object ToInterfaceObject(UShop shop, Pricing pricing, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
			if(shop == null)
			{
				String callerInfo = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

				var message = $"shop is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.Pricing.ToInterfaceObject():\r\n{message}\r\n\r\n" +
					$"caller:\r\n{callerInfo}");
				throw new InvalidDataException(message);
			}

			if(pricing == null)
			{
				String callerInfo = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

				var message = $"pricing is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.Pricing.ToInterfaceObject():\r\n{message}\r\n\r\n" +
					$"caller:\r\n{callerInfo}", shop);
				throw new InvalidDataException(message);
			}
			try
			{
				return null;

			}
			catch(Exception ex)
			{
				String callerInfo = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
					Log.Warning($"Products.v1.Pricing.ToInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\n" +
						$"caller:\r\n{callerInfo}", shop);
					return null;
			}
        }


		/// <summary>
		/// The compiler fills the caller parameters at this call, so warnings from this path name
		/// the wrapper as the caller. Because this is never null, only the shop check can fail.
		/// </summary>
		public Object ToInterfaceObject(UShop shop)
		{
			return ToInterfaceObject(shop,this);
		}
 
		/// <summary>
		/// Nested objects go through their own ToString via Append(object). A null one leaves only
		/// its label. Vat prints its member name, or 0 when unset.
		/// </summary>
		public override string ToString()
		{
		    StringBuilder sb = new StringBuilder();
		    sb.Append("class Pricing {\n");
		    sb.Append("  StandardPrice: ").Append(StandardPrice).Append("\n");
		    sb.Append("  Vat: ").Append(Vat).Append("\n");
		    sb.Append("  Msrp: ").Append(Msrp).Append("\n");
		    sb.Append("  Sale: ").Append(Sale).Append("\n");
		    sb.Append("  NormPriceInfo: ").Append(NormPriceInfo).Append("\n");
		    sb.Append("}\n");
		    return sb.ToString();
		}

        /// <summary>
        /// Indented JSON with the JsonProperty names. Vat goes through StringEnumConverter, and
        /// under default settings null nested objects appear as null.
        /// </summary>
        public virtual string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// The as cast maps a null or non-Pricing argument to null, so the comparison returns
        /// false.
        /// </summary>
        public override bool Equals(object input)
        {
            return this.Equals(input as Pricing);
        }

        /// <summary>
        /// Each nested object is equal when it is the same reference (including both null), or when
        /// this side is non-null and its own Equals accepts the other. Vat, being an enum, is
        /// decided by ==. All five properties must match.
        /// </summary>
        public bool Equals(Pricing input)
        {
            if (input == null)
                return false;  
 
            return 
                (
                    this.StandardPrice == input.StandardPrice ||
                    (this.StandardPrice != null &&
                    this.StandardPrice.Equals(input.StandardPrice))
                ) && 
                (
                    this.Vat == input.Vat ||
                    this.Vat.Equals(input.Vat)
                ) && 
                (
                    this.Msrp == input.Msrp ||
                    (this.Msrp != null &&
                    this.Msrp.Equals(input.Msrp))
                ) && 
                (
                    this.Sale == input.Sale ||
                    (this.Sale != null &&
                    this.Sale.Equals(input.Sale))
                ) && 
                (
                    this.NormPriceInfo == input.NormPriceInfo ||
                    (this.NormPriceInfo != null &&
                    this.NormPriceInfo.Equals(input.NormPriceInfo))
                );
        }

        /// <summary>
        /// Starts at 41 and folds StandardPrice, Vat, Msrp, Sale and NormPriceInfo in that order,
        /// multiplying by 59 each time. Null nested objects are skipped. Because equal objects fold
        /// the same values in the same order, they produce equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 41;
                if (this.StandardPrice != null)
                    hashCode = hashCode * 59 + this.StandardPrice.GetHashCode();
                // Vat is folded in unconditionally, even when it holds 0, because a value type has
                // no null state to skip.
                hashCode = hashCode * 59 + this.Vat.GetHashCode();
                if (this.Msrp != null)
                    hashCode = hashCode * 59 + this.Msrp.GetHashCode();
                if (this.Sale != null)
                    hashCode = hashCode * 59 + this.Sale.GetHashCode();
                if (this.NormPriceInfo != null)
                    hashCode = hashCode * 59 + this.NormPriceInfo.GetHashCode();
                return hashCode;
        }
	}
}
