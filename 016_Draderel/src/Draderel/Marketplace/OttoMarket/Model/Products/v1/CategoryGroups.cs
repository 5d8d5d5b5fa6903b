/*
 * Holds a list of category groups and a list of navigation links, and Json.NET maps the two
 * properties to "categoryGroups" and "links". The static FromInterfaceObject and ToInterfaceObject
 * first reject a null shop or a null input. Each rejection logs a warning naming the caller's
 * file, member and line, then throws InvalidDataException. The instance ToInterfaceObject forwards
 * to the static one with itself. Equals and GetHashCode compare both lists item by item, so two
 * instances holding the same items in the same order count as equal.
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

    public class CategoryGroups :  IEquatable<CategoryGroups>
    {
        /// <summary>
        /// Both lists are stored by reference as passed, so later changes to the caller's list show
        /// up here. Either list may be null, and Equals and GetHashCode keep null distinct from an
        /// empty list.
        /// </summary>
        public CategoryGroups(List<CategoryGroup> categoryGroups = default, List<Link> links = default)
        {
            this._CategoryGroups = categoryGroups;
            this.Links = links;
        }


        /// <summary>
        /// Gets or Sets CategoryGroups
        /// </summary>
        [JsonProperty(PropertyName = "categoryGroups")]
        public List<CategoryGroup> _CategoryGroups { get; set; }

        /// <summary>
        /// Gets or Sets Links
        /// </summary>
        [JsonProperty(PropertyName = "links")]
        public List<Link> Links { get; set; }

        /// <summary>
        /// The compiler fills the Caller parameters from each call site unless they are passed
        /// explicitly, so warnings name the calling method rather than this one.
        /// </summary>
        public static CategoryGroups FromInterfaceObject( UShop shop, object interfaceObject, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0 )
        {
            if( shop == null )
            {
                var caller     = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var logMessage = $"shop is a required parameter for FromInterfaceObject() and cannot be null";

                // The shop is left out of this warning because it is the null value being
                // reported. The shop check runs first, so when both arguments are null only this
                // message appears.
                Log.Warning( $"Products.v1.CategoryGroups.FromInterfaceObject():\r\n{logMessage}\r\n\r\ncaller:\r\n{caller}" );
                throw new InvalidDataException( logMessage );
            }

            if( interfaceObject == null )
            {
                var caller     = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var logMessage = $"interfaceObject is a required parameter for FromInterfaceObject() and cannot be null";

                Log.Warning( $"Products.v1.CategoryGroups.FromInterfaceObject():\r\n{logMessage}\r\n\r\ncaller:\r\n{caller}", shop );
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
                // location and does not propagate. '[no exception message]' is handed to
                // WithFallback for the message text.
                Log.Warning( $"Products.v1.CategoryGroups.FromInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop );

                return null;
            }
        }

        /// <summary>
        /// Uses the same order as FromInterfaceObject: the shop first, then the object to convert.
        /// Each failure is logged and then thrown as InvalidDataException.
        /// </summary>
        public static object ToInterfaceObject( UShop shop, CategoryGroups categorygroups, [CallerMemberName] string memberName = null, [CallerFilePath] string sourceFilePath = null, [CallerLineNumber] int sourceLineNumber = 0 )
        {
            if( shop == null )
            {
                var caller     = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var logMessage = $"shop is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning( $"Products.v1.CategoryGroups.ToInterfaceObject():\r\n{logMessage}\r\n\r\ncaller:\r\n{caller}" );
                throw new InvalidDataException( logMessage );
            }

            if( categorygroups == null )
            {
                var caller     = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var logMessage = $"categorygroups is a required parameter for ToInterfaceObject() and cannot be null";

                Log.Warning( $"Products.v1.CategoryGroups.ToInterfaceObject():\r\n{logMessage}\r\n\r\ncaller:\r\n{caller}", shop );
                throw new InvalidDataException( logMessage );
            }

            try
            {
                return null;
            }
            catch( Exception ex )
            {
                var caller     = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";

                Log.Warning( $"Products.v1.CategoryGroups.ToInterfaceObject():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop );

                return null;
            }
        }

        /// <summary>
        /// Calls the static overload without caller arguments, so any warning logged there names
        /// this wrapper as the caller rather than the code that invoked it.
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
            sb.Append("class CategoryGroups {\n");
            // Appending a List uses the list's ToString, which gives its type name rather than its
            // elements; ToJson shows the contents.
            sb.Append("  _CategoryGroups: ").Append(_CategoryGroups).Append("\n");
            sb.Append("  Links: ").Append(Links).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

       /// <summary>
       /// Returns the JSON string presentation of the object
       /// </summary>
       /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Properties are written under their JsonProperty names, and with Json.NET's default
            // settings a null list is written as a null value.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            return this.Equals(input as CategoryGroups);
        }

        /// <summary>
        /// Returns true if CategoryGroups instances are equal
        /// </summary>
        /// <param name="input">Instance of CategoryGroups to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(CategoryGroups input)
        {
            if (input == null)
                return false;

            // Each list matches if both references are the same, which includes both being null.
            // It also matches if both are non-null and SequenceEqual finds equal items in the same
            // order. A null list never equals an empty one, and [a, b] differs from [b, a].
            return 
                (
                    this._CategoryGroups == input._CategoryGroups ||
                    this._CategoryGroups != null &&
                    input._CategoryGroups != null &&
                    this._CategoryGroups.SequenceEqual(input._CategoryGroups)
                ) && 
                (
                    this.Links == input.Links ||
                    this.Links != null &&
                    input.Links != null &&
                    this.Links.SequenceEqual(input.Links)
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
                // Starts at 41 and folds in each non-null list as a hash seeded with 17. An empty
                // list contributes 17, so two empty lists give (41*59+17)*59+17 = 143741, while
                // two null lists leave 41.
                int hashCode = 41;
                // Suitable nullity checks etc, of course :)
                if (this._CategoryGroups != null)
                    hashCode = hashCode * 59 + this._CategoryGroups.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                if (this.Links != null)
                    hashCode = hashCode * 59 + this.Links.Aggregate(17, (h, e) => h * 59 + (e != null ? e.GetHashCode() : 0));
                return hashCode;
            }
        }
    }
}
