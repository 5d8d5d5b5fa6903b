/*
 * Holds one product attribute: a name, a list of string values and an optional additional flag,
 * mapped to the JSON keys name, values and additional through Newtonsoft attributes. The
 * constructor takes all three fields as optional and checks none of them. The
 * FromInterfaceObject/ToInterfaceObject pair first rejects a null shop and then a null object;
 * each rejection logs a warning naming the calling method and then throws InvalidDataException.
 * The instance ToInterfaceObject only forwards to the static one. Equals and GetHashCode compare
 * by value, with the values list compared item by item in order, so equal instances hash alike.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Exceptions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Xml;
using System.Xml.Serialization;
using Newtonsoft.Json.Linq;

namespace Draderel.Marketplace.OttoMarket.Model.Products.v1
{
    public class Attribute : IEquatable<Attribute>
    {

        
        
        /// <summary>
        /// Stores the arguments as given, and any that are left out stay null. The list is kept by
        /// reference, so later changes to the caller's list also show up in Values.
        /// </summary>
        public Attribute (string name = null, List<string> values = null, bool? additional = default(bool?))
        {

            this.Name = name;
            this.Values = values;
            this.Additional = additional;
        }

        [JsonProperty(PropertyName = "name")]
        
        public string Name { get; set; }

        [JsonProperty(PropertyName = "values")]
        
        public List<string> Values { get; set; }

        /// <summary>
        /// Null means the flag was never set. Equals and GetHashCode treat null as a value of its
        /// own, distinct from both true and false.
        /// </summary>
        [JsonProperty(PropertyName = "additional")]
        
        public bool? Additional { get; set; }

#region FromInterfaceObject & ToInterfaceObject
        /// <summary>
        /// The three caller parameters are filled in by the compiler at each call site, so the
        /// warnings can name where the call came from. Callers normally leave them out.
        /// </summary>
        public static Attribute FromInterfaceObject(UShop shop, object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            // shop is checked first. Its warning goes to Log.Warning without a shop because there
            // is none to pass, while the later warnings do pass shop.
            if (shop == null)
            {
                // With sourceFilePath C:\src\Sync.cs, memberName Run and sourceLineNumber 40, this
                // builds "Sync.Run() on line: 40". Only the bare file name is kept, without folder
                // or extension.
                string _caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "shop is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"Products.v1.Attribute.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{_caller}");
                // The warning is written before the throw, so the log still records the caller
                // when the exception is caught further up.
                throw new InvalidDataException(message);
            }
            if (interfaceObject == null)
            {
                string _caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";
                Log.Warning($"Products.v1.Attribute.FromInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{_caller}", shop);
                throw new InvalidDataException(message);
            }

            try
            {
                return null;
            }
            catch (Exception ex)
            {
                string _caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Products.v1.Attribute.FromInterfaceObject():\r\n{(ex.Message.WithFallback("[no exception message]", false))}\r\n\r\ncaller:\r\n{_caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Uses the same checks in the same order as FromInterfaceObject: a null shop, then a null
        /// attribute, each logged with the caller and then thrown as InvalidDataException.
        /// </summary>
        public static object ToInterfaceObject(UShop shop, Attribute attribute, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0)
        {
            if (shop == null)
            {
                string _caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "shop is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"Products.v1.Attribute.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{_caller}");
                throw new InvalidDataException(message);
            }
            if (attribute == null)
            {
                string _caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = "attribute is a required parameter for ToInterfaceObject() and cannot be null";
                Log.Warning($"Products.v1.Attribute.ToInterfaceObject():\r\n{message}\r\n\r\ncaller:\r\n{_caller}", shop);
                throw new InvalidDataException(message);
            }

            try
            {
                return null;
            }
            catch (Exception ex)
            {
                string _caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Products.v1.Attribute.ToInterfaceObject():\r\n{(ex.Message.WithFallback("[no exception message]", false))}\r\n\r\ncaller:\r\n{_caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Because this wrapper makes the call, the caller attributes record this method and this
        /// file, not the code that called the wrapper. A null shop still throws.
        /// </summary>
        public object ToInterfaceObject(UShop shop)
        {
            return ToInterfaceObject(shop, this);
        }
        #endregion FromInterfaceObject & ToInterfaceObject

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class Attribute {\n");
            // StringBuilder.Append with a null string appends nothing, so a missing Name shows as
            // an empty value after the label.
            sb.Append("  Name: ").Append(Name).Append("\n");
            // List<T>.ToString returns the type name, so this prints
            // System.Collections.Generic.List`1[System.String] rather than the values. A null list
            // prints nothing.
            sb.Append("  Values: ").Append(Values).Append("\n");
            sb.Append("  Additional: ").Append(Additional).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the object as a serialized json string.
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Newtonsoft writes the JSON names given in the JsonProperty attributes. With default
            // settings, null properties appear as JSON null.
            return JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as Attribute);
        }

        /// <summary>
        /// Returns true if Attribute instances are equal
        /// </summary>
        /// <param name="input">Instance of Attribute to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Attribute input)
        {
            if (input == null)
                return false;

            // Name uses string value equality, so two null names match. Values match when both are
            // the same list, or both are non-null and hold equal strings in the same order:
            // ["a","b"] differs from ["b","a"], and a null list differs from an empty one.
            // Additional uses lifted bool? equality, so null equals only null.
            return 
                (
                    this.Name == input.Name ||
                    (this.Name != null &&
                    this.Name.Equals(input.Name))
                ) && 
                (
                    this.Values == input.Values ||
                    this.Values != null &&
                    input.Values != null &&
                    this.Values.SequenceEqual(input.Values)
                ) && 
                (
                    this.Additional == input.Additional ||
                    (this.Additional != null &&
                    this.Additional.Equals(input.Additional))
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
                // Each non-null field shifts the running value by 59 and adds its own hash.
                // Because every property is settable, changing one after the object is stored as a
                // dictionary key or in a hash set changes this result.
                int hashCode = 41;
                if (this.Name != null)
                    hashCode = hashCode * 59 + this.Name.GetHashCode();
                // The list hash starts at 17 and folds in each item in order, with 0 for a null
                // item. For ["a"] the list adds 17*59 + "a".GetHashCode(), which agrees with the
                // ordered SequenceEqual test in Equals.
                if (this.Values != null)
                    hashCode = hashCode * 59 + this.Values.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                if (this.Additional != null)
                    hashCode = hashCode * 59 + this.Additional.GetHashCode();
                return hashCode;
            }
        }

    }
}
