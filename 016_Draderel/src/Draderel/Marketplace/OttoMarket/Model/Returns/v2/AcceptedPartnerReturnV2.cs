/*
 * A Newtonsoft.Json model holding one list of returned position items, written under the JSON name
 * positionItems. The constructor requires a non-null list. Equality and hashing both walk that
 * list item by item, so two instances with equal items in the same order compare equal and hash
 * alike. The static FromInterfaceObject and ToInterfaceObject check their arguments first; a null
 * argument logs a warning naming the calling member, file and line, then throws
 * InvalidDataException. The instance ToInterfaceObject forwards to the static one with itself as
 * the model.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;

namespace Draderel.Marketplace.OttoMarket.Model.Returns.v2
{ 
	/// <summary>
	/// representation of an partner returns v2
	/// </summary>
	public class AcceptedPartnerReturnV2 :  IEquatable<AcceptedPartnerReturnV2>
	{
		/// <summary>
		/// The null default only makes the parameter optional in the signature, and leaving it out
		/// still throws. So every instance built here starts with a list, though the public setter
		/// can later replace it.
		/// </summary>
		public AcceptedPartnerReturnV2(List<ReturnedPositionItem> positionItems = null)
		{
			if (positionItems == null)
				throw new InvalidDataException("positionItems is a required property for AcceptedPartnerReturnV2 and cannot be null");
			else
				PositionItems = positionItems;
		}
		/// <summary>
		/// collection of items and related information
		/// </summary>
		/// <value>collection of items and related information</value>
		[JsonProperty(PropertyName = "positionItems")]
		public List<ReturnedPositionItem> PositionItems { get; set; }

		/// <summary>
		/// The three caller-info parameters are filled in at each call site with the member name,
		/// source file path and line used in the warning text, so callers leave them at their
		/// defaults.
		/// </summary>
		public static AcceptedPartnerReturnV2 FromInterfaceObject(UShop shop, object interfaceObject, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
		{
			if (shop == null)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				var message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
				// No shop is handed to Log.Warning here because the shop is the null value; later
				// warnings pass it as a second argument.
				Log.Warning("Returns.v2.AcceptedPartnerReturnV2.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
				throw new InvalidDataException(message);
			}

			if (interfaceObject == null)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				var message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
				Log.Warning("Returns.v2.AcceptedPartnerReturnV2.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
				throw new InvalidDataException(message);
			}

			try
			{
				return null;
			}
			catch (Exception exception)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				// The exception is not rethrown: it is logged with the caller location and the
				// method returns null instead.
				Log.Warning("Returns.v2.AcceptedPartnerReturnV2.FromInterfaceObject():\r\n" + exception.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
				return null;
			}
		}

		public static object ToInterfaceObject(UShop shop, AcceptedPartnerReturnV2 acceptedpartnerreturnv2, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
		{
			if (shop == null)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				var message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning("Returns.v2.AcceptedPartnerReturnV2.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
				throw new InvalidDataException(message);
			}

			if (acceptedpartnerreturnv2 == null)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				var message = "acceptedpartnerreturnv2 is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning("Returns.v2.AcceptedPartnerReturnV2.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
				throw new InvalidDataException(message);
			}

			try
			{
				return null;
			}
			catch (Exception exception)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				Log.Warning("Returns.v2.AcceptedPartnerReturnV2.ToInterfaceObject():\r\n" + exception.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
				return null;
			}
		}

		/// <summary>
		/// The caller-info values of the static overload are captured at this line, so warnings
		/// raised through this form report ToInterfaceObject in this file rather than the outer
		/// caller.
		/// </summary>
		public object ToInterfaceObject(UShop shop) => ToInterfaceObject(shop, this);
		/// <summary>
		/// Returns the string presentation of the object
		/// </summary>
		/// <returns>String presentation of the object</returns>
		public override string ToString()
		{
			var sb = new StringBuilder();
			sb.Append("class AcceptedPartnerReturnV2 {\n");
			// Appending a List<T> writes the list's own ToString, its type name, not the items it
			// contains.
			sb.Append("  PositionItems: ").Append(PositionItems).Append("\n");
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
			// The as cast turns an object of any other type into null, which the typed overload
			// reports as unequal.
			return this.Equals(input as AcceptedPartnerReturnV2);
		}

		/// <summary>
		/// Returns true if AcceptedPartnerReturnV2 instances are equal
		/// </summary>
		/// <param name="input">Instance of AcceptedPartnerReturnV2 to be compared</param>
		/// <returns>Boolean</returns>
		public bool Equals(AcceptedPartnerReturnV2 input)
		{
			if (input == null)
				return false;

			// Equal when both lists are the same reference (including both null), or both are
			// non-null with pairwise-equal items in the same order; [a, b] and [b, a] are unequal.
			return 
				(
					this.PositionItems == input.PositionItems ||
					this.PositionItems != null &&
					input.PositionItems != null &&
					this.PositionItems.SequenceEqual(input.PositionItems)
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
				int hashCode = 41;
				// Each item folds in as hash * 59 + itemHash, with null items counting as 0, and a
				// null or empty list leaves 41. Items hashing to 3 then 5 give (41 * 59 + 3) * 59
				// + 5 = 2422 * 59 + 5 = 142903.
				if (this.PositionItems != null)
					foreach (var item in this.PositionItems)
						hashCode = hashCode * 59 + (item == null ? 0 : item.GetHashCode());
				return hashCode;
			}
		}

	}
}
