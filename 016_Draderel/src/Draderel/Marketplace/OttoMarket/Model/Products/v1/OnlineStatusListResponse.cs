/*
 * Pairs a list of OnlineStatus values with a list of Link values, serialised by Newtonsoft under
 * "status" and "links". Its conversion methods follow one pattern. A null shop or null payload is
 * logged with the caller's file, member and line, then thrown as InvalidDataException. The
 * instance ToInterfaceObject routes through the static one. Equality requires both lists to match
 * as ordered sequences, and hashing folds both lists in a fixed order.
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
    public class OnlineStatusListResponse : IEquatable<OnlineStatusListResponse>
	{
        /// <summary>
        /// Both lists are optional and stored by reference. Omitting either one leaves that
        /// property null, not empty.
        /// </summary>
        public OnlineStatusListResponse(List<OnlineStatus> status = null, List<Link> links = null)
        {
            Status = status;
            Links = links;
        }

		/// <summary>
		/// "status" and "links" are the JSON keys Newtonsoft reads and writes for these properties.
		/// </summary>
		[JsonProperty(PropertyName = "status")]
		public List<OnlineStatus> Status { get; set; }
		[JsonProperty(PropertyName = "links")]
		public List<Link> Links { get; set; }




		public static OnlineStatusListResponse FromInterfaceObject(UShop shop, Object interfaceObject, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
		{
			if(shop == null)
			{
				String callerInfo = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

				var message = $"shop is a required parameter for FromInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.OnlineStatusListResponse.FromInterfaceObject():\r\n{message}\r\n\r\n" +
					$"caller:\r\n{callerInfo}");
				throw new InvalidDataException(message);
			}

			// Unlike the shop check, this warning carries the shop, which is already known to be
			// non-null. The exception message matches the logged message.
			if(interfaceObject == null)
			{
				String callerInfo = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

				var message = $"interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.OnlineStatusListResponse.FromInterfaceObject():\r\n{message}\r\n\r\n" +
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
					Log.Warning($"Products.v1.OnlineStatusListResponse.FromInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\n" +
						$"caller:\r\n{callerInfo}", shop);
					return null;
			}
		}

        /// <summary>
        /// Checks shop, then the response, in that order. Each failure writes a warning tagged with
        /// this class and method name before throwing InvalidDataException.
        /// </summary>
        public static Object ToInterfaceObject(UShop shop, OnlineStatusListResponse onlinestatuslistresponse, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
        {
			if(shop == null)
			{
				String callerInfo = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

				var message = $"shop is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.OnlineStatusListResponse.ToInterfaceObject():\r\n{message}\r\n\r\n" +
					$"caller:\r\n{callerInfo}");
				throw new InvalidDataException(message);
			}

			if(onlinestatuslistresponse == null)
			{
				String callerInfo = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

				var message = $"onlinestatuslistresponse is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning($"Products.v1.OnlineStatusListResponse.ToInterfaceObject():\r\n{message}\r\n\r\n" +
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
					Log.Warning($"Products.v1.OnlineStatusListResponse.ToInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\n" +
						$"caller:\r\n{callerInfo}", shop);
					return null;
			}
        }


		/// <summary>
		/// The compiler records this wrapper as the caller, so warnings from this path name
		/// OnlineStatusListResponse.ToInterfaceObject rather than the outside caller. Only the shop
		/// check can trigger here.
		/// </summary>
		public Object ToInterfaceObject(UShop shop)
		{
			return ToInterfaceObject(shop,this);
		}
 
		/// <summary>
		/// Each property is passed to StringBuilder.Append(object). A null list adds nothing after
		/// its label.
		/// </summary>
		public override string ToString()
		{
		    StringBuilder sb = new StringBuilder();
		    sb.Append("class OnlineStatusListResponse {\n");
		    sb.Append("  Status: ").Append(Status).Append("\n");
		    sb.Append("  Links: ").Append(Links).Append("\n");
		    sb.Append("}\n");
		    return sb.ToString();
		}

        /// <summary>
        /// Writes indented JSON using the JsonProperty names. With default settings, null lists
        /// appear as null values.
        /// </summary>
        public virtual string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// The as cast turns a null or foreign-typed argument into null, so the result is false.
        /// </summary>
        public override bool Equals(object input)
        {
            return this.Equals(input as OnlineStatusListResponse);
        }

        /// <summary>
        /// Each list must be the same reference, including both null, or be non-null on both sides
        /// with equal elements in the same order. Status and Links must both match. A null list
        /// never equals an empty one.
        /// </summary>
        public bool Equals(OnlineStatusListResponse input)
        {
            if (input == null)
                return false;  
 
            return 
                (
                    this.Status == input.Status ||
                    this.Status != null &&
                    input.Status != null &&
                    this.Status.SequenceEqual(input.Status)
                ) && 
                (
                    this.Links == input.Links ||
                    this.Links != null &&
                    input.Links != null &&
                    this.Links.SequenceEqual(input.Links)
                );
        }

        /// <summary>
        /// Starts at 41 and folds Status, then Links, each with factor 59. Each list hash starts at
        /// 17 and adds 0 for a null element. Both lists empty gives (41*59+17)*59+17 = 143741. A
        /// null Status with an empty Links gives 2436, the same as an empty Status with a null
        /// Links. Equal hashes like these are resolved by Equals.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 41;
                if (this.Status != null)
                    hashCode = hashCode * 59 + this.Status.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                if (this.Links != null)
                    hashCode = hashCode * 59 + this.Links.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                return hashCode;
        }
	}
}
