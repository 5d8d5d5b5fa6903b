/*
 * Holds four optional whole-number measurements, serialised by Newtonsoft as "weight", "width",
 * "height" and "length". The static conversion methods reject a null shop or null payload. They
 * log a warning naming the caller's file, member and line, then throw InvalidDataException. The
 * instance ToInterfaceObject hands itself to the static overload. Equality compares the four
 * values pairwise, and hashing folds only the ones that are set.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;

namespace Draderel.Marketplace.OttoMarket.Model.Products.v1
{
    public class PackingUnit : IEquatable<PackingUnit>
	{
        /// <summary>
        /// Every measurement is optional, and default for int? is null. new PackingUnit() therefore
        /// has all four unset rather than zero.
        /// </summary>
        public PackingUnit(int? weight = default, int? width = default, int? height = default, int? length = default)
        {
            Weight = weight;
            Width = width;
            Height = height;
            Length = length;
        }

		/// <summary>
		/// A null value means the measurement is unset, which equality and hashing treat
		/// differently from 0.
		/// </summary>
		[JsonProperty(PropertyName = "weight")]
		public int? Weight { get; set; }
		[JsonProperty(PropertyName = "width")]
		public int? Width { get; set; }
		[JsonProperty(PropertyName = "height")]
		public int? Height { get; set; }
		[JsonProperty(PropertyName = "length")]
		public int? Length { get; set; }




		public static PackingUnit FromInterfaceObject(UShop shop, Object interfaceObject, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
		{
			if(shop == null)
			{
				String callerInfo = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

				var message = $"shop is a required parameter for FromInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.PackingUnit.FromInterfaceObject():\r\n{message}\r\n\r\n" +
					$"caller:\r\n{callerInfo}");
				throw new InvalidDataException(message);
			}

			// Logged with the shop attached and then thrown, so a null payload both leaves a
			// warning and stops the caller.
			if(interfaceObject == null)
			{
				String callerInfo = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

				var message = $"interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.PackingUnit.FromInterfaceObject():\r\n{message}\r\n\r\n" +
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
					Log.Warning($"Products.v1.PackingUnit.FromInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\n" +
						$"caller:\r\n{callerInfo}", shop);
					return null;
			}
		}

        /// <summary>
        /// Applies the same two checks as FromInterfaceObject, shop first and then the unit. Each
        /// writes a warning under this class and method name before throwing InvalidDataException.
        /// </summary>
        public static Object ToInterfaceObject(UShop shop, PackingUnit packingunit, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
			if(shop == null)
			{
				String callerInfo = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

				var message = $"shop is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.PackingUnit.ToInterfaceObject():\r\n{message}\r\n\r\n" +
					$"caller:\r\n{callerInfo}");
				throw new InvalidDataException(message);
			}

			if(packingunit == null)
			{
				String callerInfo = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

				var message = $"packingunit is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.PackingUnit.ToInterfaceObject():\r\n{message}\r\n\r\n" +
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
					Log.Warning($"Products.v1.PackingUnit.ToInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\n" +
						$"caller:\r\n{callerInfo}", shop);
					return null;
			}
        }


		/// <summary>
		/// The compiler fills the caller parameters at this call, so warnings from this path name
		/// the wrapper itself as the caller. this is never null, so only a null shop can fail here.
		/// </summary>
		public Object ToInterfaceObject(UShop shop)
		{
			return ToInterfaceObject(shop,this);
		}
 
		/// <summary>
		/// Each int? is boxed into StringBuilder.Append(object). An unset value leaves just its
		/// label, for example "  Weight: " with nothing after it.
		/// </summary>
		public override string ToString()
		{
		    StringBuilder sb = new StringBuilder();
		    sb.Append("class PackingUnit {\n");
		    sb.Append("  Weight: ").Append(Weight).Append("\n");
		    sb.Append("  Width: ").Append(Width).Append("\n");
		    sb.Append("  Height: ").Append(Height).Append("\n");
		    sb.Append("  Length: ").Append(Length).Append("\n");
		    sb.Append("}\n");
		    return sb.ToString();
		}

        /// <summary>
        /// Indented JSON with the JsonProperty names. Under default settings an unset measurement
        /// is written as null.
        /// </summary>
        public virtual string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// The as cast maps a null or non-PackingUnit argument to null, which the typed overload
        /// rejects.
        /// </summary>
        public override bool Equals(object input)
        {
            return this.Equals(input as PackingUnit);
        }

        /// <summary>
        /// For int?, == is lifted. Both null counts as equal, one null as unequal, and two values
        /// compare numerically. So a Weight of 5 matches 5, while null does not match 0. All four
        /// measurements must match.
        /// </summary>
        public bool Equals(PackingUnit input)
        {
            if (input == null)
                return false;  
 
            return 
                (
                    this.Weight == input.Weight ||
                    (this.Weight != null &&
                    this.Weight.Equals(input.Weight))
                ) && 
                (
                    this.Width == input.Width ||
                    (this.Width != null &&
                    this.Width.Equals(input.Width))
                ) && 
                (
                    this.Height == input.Height ||
                    (this.Height != null &&
                    this.Height.Equals(input.Height))
                ) && 
                (
                    this.Length == input.Length ||
                    (this.Length != null &&
                    this.Length.Equals(input.Length))
                );
        }

        /// <summary>
        /// Starts at 41 and, for each set value in the order Weight, Width, Height, Length,
        /// multiplies by 59 and adds that value's hash. All unset gives 41; only Weight = 5 gives
        /// 41*59+5 = 2424. Only Width = 5 also gives 2424, because unset fields leave no trace.
        /// Equals tells such objects apart.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 41;
                if (this.Weight != null)
                    hashCode = hashCode * 59 + this.Weight.GetHashCode();
                if (this.Width != null)
                    hashCode = hashCode * 59 + this.Width.GetHashCode();
                if (this.Height != null)
                    hashCode = hashCode * 59 + this.Height.GetHashCode();
                if (this.Length != null)
                    hashCode = hashCode * 59 + this.Length.GetHashCode();
                return hashCode;
        }
	}
}
