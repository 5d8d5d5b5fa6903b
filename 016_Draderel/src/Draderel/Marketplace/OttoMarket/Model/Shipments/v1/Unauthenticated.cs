/*
 * A model with no data members. It has an empty constructor, a fixed text form and a constant hash
 * code, plus the same argument-checking conversion methods as the other models here.
 * FromInterfaceObject and ToInterfaceObject reject a null shop or a null input by logging a
 * warning that names the call site and throwing InvalidDataException. Past those checks, their try
 * blocks return null. ToJson has no properties to write and so yields an empty JSON object.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;

namespace Draderel.Marketplace.OttoMarket.Model.Shipments.v1
{ 
	/// <summary>
	/// Unauthenticated request for a partner
	/// </summary>
	public class Unauthenticated :  IEquatable<Unauthenticated>
	{
		/// <summary>
		/// There are no members to set, yet the public parameterless constructor still lets
		/// instances be created and passed to the conversion methods and to serialization.
		/// </summary>
		public Unauthenticated()
		{
		}
		/// <summary>
		/// Member name, file path and line are supplied automatically at the call site and only
		/// feed the warning text.
		/// </summary>
		public static Unauthenticated FromInterfaceObject(UShop shop, object interfaceObject, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
		{
			// The shop check comes first, so a call with both arguments null reports the shop.
			if (shop == null)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				var message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
				Log.Warning("Shipments.v1.Unauthenticated.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
				throw new InvalidDataException(message);
			}

			if (interfaceObject == null)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				var message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
				// The non-null shop is passed along with this warning, unlike the one above, where
				// it was the missing value.
				Log.Warning("Shipments.v1.Unauthenticated.FromInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
				throw new InvalidDataException(message);
			}

			try
			{
				return null;
			}
			catch (Exception exception)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				// The catch logs the message with the caller location and returns null, so no
				// exception leaves this method from inside the try.
				Log.Warning("Shipments.v1.Unauthenticated.FromInterfaceObject():\r\n" + exception.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
				return null;
			}
		}

		public static object ToInterfaceObject(UShop shop, Unauthenticated unauthenticated, [System.Runtime.CompilerServices.CallerMemberName] string memberName = null, [System.Runtime.CompilerServices.CallerFilePath] string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber] int sourceLineNumber = 0)
		{
			if (shop == null)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				var message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning("Shipments.v1.Unauthenticated.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller);
				throw new InvalidDataException(message);
			}

			// Even a type with no data is checked for null: a null instance is logged and thrown
			// before the try block.
			if (unauthenticated == null)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				var message = "unauthenticated is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning("Shipments.v1.Unauthenticated.ToInterfaceObject():\r\n" + message + "\r\n\r\ncaller:\r\n" + caller, shop);
				throw new InvalidDataException(message);
			}

			try
			{
				return null;
			}
			catch (Exception exception)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				Log.Warning("Shipments.v1.Unauthenticated.ToInterfaceObject():\r\n" + exception.Message.WithFallback("[no exception message]") + "\r\n\r\ncaller:\r\n" + caller, shop);
				return null;
			}
		}

		/// <summary>
		/// Calls through this wrapper record this line and method in the static overload's
		/// caller-info parameters, not the original caller's.
		/// </summary>
		public object ToInterfaceObject(UShop shop) => ToInterfaceObject(shop, this);
		/// <summary>
		/// Returns the string presentation of the object
		/// </summary>
		/// <returns>String presentation of the object</returns>
		public override string ToString()
		{
			var sb = new StringBuilder();
			// With no members to list, the text is always "class Unauthenticated {" and "}" on two
			// lines.
			sb.Append("class Unauthenticated {\n");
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
			// The as cast maps any object that is not an Unauthenticated to null before the typed
			// comparison runs.
			return this.Equals(input as Unauthenticated);
		}

		/// <summary>
		/// Returns true if Unauthenticated instances are equal
		/// </summary>
		/// <param name="input">Instance of Unauthenticated to be compared</param>
		/// <returns>Boolean</returns>
		public bool Equals(Unauthenticated input)
		{
			if (input == null)
				return false;

			return 
				false;        }

		/// <summary>
		/// Gets the hash code
		/// </summary>
		/// <returns>Hash code</returns>
		public override int GetHashCode()
		{
			unchecked // Overflow is fine, just wrap
			{
				// With no members to fold in, every instance hashes to the seed value 41.
				int hashCode = 41;
				return hashCode;
			}
		}

	}
}
