/*
 * Models an order's lifecycle-change timestamp as a JSON-mapped value object. The constructor
 * requires a date, and Newtonsoft.Json maps the property to the "lifecycleChangeDate" key.
 * Equality and hashing depend only on that date, so equal instances hash alike. Both static
 * converters use the same guards: a null shop or null input is logged as a warning tagged with the
 * compiler-supplied calling member, file and line, and then thrown as an InvalidDataException.
 */
using System;
using System.Linq;
using System.IO;
using System.Text;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
namespace Draderel.Marketplace.OttoMarket.Model.Orders.v2
{
    public class OrderLifecycleInformation :  IEquatable<OrderLifecycleInformation>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OrderLifecycleInformation" /> class.
        /// </summary>
        /// <param name="lifecycleChangeDate">A date (ISO 8601).</param>
        public OrderLifecycleInformation(DateTime? lifecycleChangeDate = default(DateTime?))
        {
            // to ensure "lifecycleChangeDate" is required (not null)
            if (lifecycleChangeDate == null)
                throw new InvalidDataException("lifecycleChangeDate is a required property for OrderLifecycleInformation and cannot be null");
            else
                this.LifecycleChangeDate = lifecycleChangeDate;
        }

        /// <summary>
        /// A date (ISO 8601)
        /// </summary>
        /// <value>A date (ISO 8601)</value>
        [JsonProperty(PropertyName = "lifecycleChangeDate")]
        public DateTime? LifecycleChangeDate { get; set; }

        /// <summary>
        /// The three optional parameters are filled in at the call site by the compiler. The guards
        /// below turn them into a caller string such as "Importer.Run() on line: 42", using only
        /// the file name without its folder or extension.
        /// </summary>
        public static OrderLifecycleInformation FromInterfaceObject(UShop shop, object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
			#region Perform setup
			if (shop == null)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				var message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
				// This overload of Log.Warning gets no shop argument because shop is the value
				// just found to be null.
				Log.Warning($"Orders.v2.OrderLifecycleInformation.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
				throw new InvalidDataException(message);
			}
			if (interfaceObject == null)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				var message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
				// Shop is known to be non-null here, so it is passed to the logger together with
				// the message.
				Log.Warning($"Orders.v2.OrderLifecycleInformation.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
				throw new InvalidDataException(message);
			}
			#endregion

			#region Perform methodic conversion

			try { return default(OrderLifecycleInformation); } catch (Exception e) { var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}"; Log.Warning($"Orders.v2.OrderLifecycleInformation.FromInterfaceObject():\r\n{e.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop); return default(OrderLifecycleInformation); }
			#endregion
		}

		/// <summary>
		/// Uses the same guard order as FromInterfaceObject: shop is checked first, so a call where
		/// both arguments are null reports only the missing shop.
		/// </summary>
		public static object ToInterfaceObject(UShop shop, OrderLifecycleInformation orderlifecycleinformation, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
		{
			#region Perform setup
			if (shop == null)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				var message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
				// As in FromInterfaceObject, the shop is left out of the log call because it is
				// null.
				Log.Warning($"Orders.v2.OrderLifecycleInformation.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
				throw new InvalidDataException(message);
			}
			if (orderlifecycleinformation == null)
			{
				var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
				var message = "orderlifecycleinformation is a required parameter for ToInterfaceObject() and cannot be null";
				Log.Warning($"Orders.v2.OrderLifecycleInformation.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
				throw new InvalidDataException(message);
			}
			#endregion

			#region Perform methodic conversion

			try { return default(OrderLifecycleInformation); } catch (Exception e) { var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}"; Log.Warning($"Orders.v2.OrderLifecycleInformation.ToInterfaceObject():\r\n{e.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop); return default(object); }
			#endregion
		}

		/// <summary>
		/// The forwarding call is made from inside this class, so the compiler fills in this
		/// member's name and this file. Logged caller details then point here rather than at the
		/// code that called this instance method.
		/// </summary>
		public object ToInterfaceObject(UShop shop) => ToInterfaceObject(shop, this);

		/// <summary>
		/// Returns the string presentation of the object
		/// </summary>
		/// <returns>String presentation of the object</returns>
		public override string ToString()
        {
            // The property setter still accepts null after construction even though the
            // constructor does not. A null date boxes to null, and StringBuilder appends nothing
            // for it, giving "  LifecycleChangeDate: " followed by a newline. A non-null date uses
            // the current culture's DateTime format.
            var sb = new StringBuilder();
            sb.Append("class OrderLifecycleInformation {\n");
            sb.Append("  LifecycleChangeDate: ").Append(LifecycleChangeDate).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson() => Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input) => Equals(input as OrderLifecycleInformation);

        /// <summary>
        /// Returns true if OrderLifecycleInformation instances are equal
        /// </summary>
        /// <param name="input">Instance of OrderLifecycleInformation to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(OrderLifecycleInformation input)
        {
            // A null argument never counts as equal. A reference to an instance of a different
            // type also ends up here, because Equals(object) converts it with "as".
            if (input == null)
                return false;

            // Two instances are equal when both dates are null or both hold the same DateTime
            // value. The Kind of a DateTime plays no part in this comparison.
            return 
                (
                    this.LifecycleChangeDate == input.LifecycleChangeDate ||
                    (this.LifecycleChangeDate != null &&
                    this.LifecycleChangeDate.Equals(input.LifecycleChangeDate))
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
                // With a null date the hash stays 41. A date whose own hash is h gives 41 * 59 + h
                // = 2419 + h, wrapping on overflow.
                int hashCode = 41;

                if (this.LifecycleChangeDate != null)
                    hashCode = hashCode * 59 + this.LifecycleChangeDate.GetHashCode();

                return hashCode;
            }
        }
    }

}
