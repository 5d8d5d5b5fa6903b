/*
 * Wraps a list of OnlineStatus values that Newtonsoft serialises under the "status" key. The
 * static FromInterfaceObject and ToInterfaceObject check their inputs first. A null shop or a null
 * payload is logged as a warning that names the caller, then thrown as InvalidDataException. The
 * instance ToInterfaceObject forwards itself to the static overload. Equality and hashing treat
 * Status as an ordered sequence of elements.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;

namespace Draderel.Marketplace.OttoMarket.Model.Products.v1
{
    public class OnlineStatusListRequest : IEquatable<OnlineStatusListRequest>
	{
		/// <summary>
		/// status may be omitted, which leaves Status null. The list reference is stored as passed,
		/// so the caller's later changes to that list show through this object.
		/// </summary>
		public OnlineStatusListRequest(List<OnlineStatus> status = null)
		{
            Status = status;
		}

		/// <summary>
		/// The JSON key stays lowercase "status" whatever the C# property is called.
		/// </summary>
		[JsonProperty(PropertyName = "status")]
		public List<OnlineStatus> Status { get; set; }




		public static OnlineStatusListRequest FromInterfaceObject(UShop shop, Object interfaceObject, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
		{
			// shop is checked before the payload. This warning is logged without a shop argument
			// because there is none to attach, while the later warnings pass shop along.
			if(shop == null)
			{
				String callerInfo = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

				var message = $"shop is a required parameter for FromInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.OnlineStatusListRequest.FromInterfaceObject():\r\n{message}\r\n\r\n" +
					$"caller:\r\n{callerInfo}");
				throw new InvalidDataException(message);
			}

			// A null payload is both logged, with the shop attached, and thrown as
			// InvalidDataException, so the caller sees an exception and a log entry.
			if(interfaceObject == null)
			{
				String callerInfo = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

				var message = $"interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.OnlineStatusListRequest.FromInterfaceObject():\r\n{message}\r\n\r\n" +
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
					Log.Warning($"Products.v1.OnlineStatusListRequest.FromInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\n" +
						$"caller:\r\n{callerInfo}", shop);
					return null;
			}
		}

        /// <summary>
        /// Follows the same pattern as FromInterfaceObject. It uses the same compiler-filled caller
        /// parameters and the same order of checks, shop first and then the request, each logging
        /// before it throws.
        /// </summary>
        public static Object ToInterfaceObject(UShop shop, OnlineStatusListRequest onlinestatuslistrequest, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
			if(shop == null)
			{
				String callerInfo = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

				var message = $"shop is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.OnlineStatusListRequest.ToInterfaceObject():\r\n{message}\r\n\r\n" +
					$"caller:\r\n{callerInfo}");
				throw new InvalidDataException(message);
			}

			if(onlinestatuslistrequest == null)
			{
				String callerInfo = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

				var message = $"onlinestatuslistrequest is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.OnlineStatusListRequest.ToInterfaceObject():\r\n{message}\r\n\r\n" +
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
					Log.Warning($"Products.v1.OnlineStatusListRequest.ToInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\n" +
						$"caller:\r\n{callerInfo}", shop);
					return null;
			}
        }


		/// <summary>
		/// Because the compiler fills the caller parameters at this call, the logged caller is this
		/// wrapper rather than the code that invoked it. Since this is never null, only the shop
		/// check can fire.
		/// </summary>
		public Object ToInterfaceObject(UShop shop)
		{
			return ToInterfaceObject(shop,this);
		}
 
		/// <summary>
		/// Status goes through StringBuilder.Append(object), which writes nothing for a null list.
		/// </summary>
		public override string ToString()
		{
		    StringBuilder sb = new StringBuilder();
		    sb.Append("class OnlineStatusListRequest {\n");
		    sb.Append("  Status: ").Append(Status).Append("\n");
		    sb.Append("}\n");
		    return sb.ToString();
		}

        /// <summary>
        /// Uses the JsonProperty names and indented layout. With default settings, a null Status is
        /// written as "status": null.
        /// </summary>
        public virtual string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// A null or differently typed argument becomes null through the as cast and therefore
        /// compares unequal.
        /// </summary>
        public override bool Equals(object input)
        {
            return this.Equals(input as OnlineStatusListRequest);
        }

        /// <summary>
        /// Lists match when they are the same reference (including both null), or when both are
        /// non-null with equal elements in equal order. So [a, b] differs from [b, a], and null
        /// differs from an empty list.
        /// </summary>
        public bool Equals(OnlineStatusListRequest input)
        {
            if (input == null)
                return false;  
 
            return 
                (
                    this.Status == input.Status ||
                    this.Status != null &&
                    input.Status != null &&
                    this.Status.SequenceEqual(input.Status)
                );
        }

        /// <summary>
        /// Seeds 41 and adds the list hash with factor 59. The list hash starts at 17, multiplies
        /// by 59 per element and counts null elements as 0. A null Status gives 41; an empty one
        /// gives 41*59+17 = 2436. In the default unchecked context the products wrap on overflow.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 41;
                if (this.Status != null)
                    hashCode = hashCode * 59 + this.Status.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                return hashCode;
        }
	}
}
