/*
 * Holds an order's postal address in the v2 order model and converts it to and from the shared
 * Anschrift/Adresse types. The constructor rejects null for eight fields and leaves title,
 * addition and phone number optional. All properties are read-only, so an instance never changes
 * once built. FromAnschrift reads a nested Anschrift, puts placeholder text where required values
 * are missing, and calls the constructor; ToAnschrift goes the other way and resolves the country
 * code through Land.GetLandFromIso. Both converters log and throw when an argument is null, but
 * log and return null when the mapping itself fails.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Draderel.Marketplace.OttoMarket.Model;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using System.Text;

namespace Draderel.Marketplace.OttoMarket.Model.Orders.v2 {
    /// <summary>
    /// Two instances holding the same eleven strings are equal and hash alike, so an Address can
    /// serve as a dictionary key or be deduplicated in a set.
    /// </summary>
    public class Address : IEquatable<Address> {
        /// <summary>
        /// Initializes a new instance of the <see cref="Address" /> class.
        /// </summary>
        /// <param name="salutation">salutation (required).</param>
        /// <param name="title">title.</param>
        /// <param name="lastName">lastName (required).</param>
        /// <param name="firstName">firstName (required).</param>
        /// <param name="street">street (required).</param>
        /// <param name="addition">addition.</param>
        /// <param name="houseNumber">houseNumber (required).</param>
        /// <param name="city">city (required).</param>
        /// <param name="zipCode">zipCode (required).</param>
        /// <param name="country">country (required).</param>
        /// <param name="phoneNumber">phoneNumber.</param>
        public Address(string salutation = null, string title = null, string lastName = null, string firstName = null, string street = null, string addition = null, string houseNumber = null, string city = null, string zipCode = null, string country = null, string phoneNumber = null) {
            // to ensure "salutation" is required (not null)
            if (salutation == null) {
                // The checks run in parameter order, so when several required values are null the
                // message names the first one, salutation before lastName. Only null is rejected;
                // an empty string passes every check.
                throw new InvalidDataException("salutation is a required property for Address and cannot be null");
            }

            // to ensure "lastName" is required (not null)
            if (lastName == null) {
                throw new InvalidDataException("lastName is a required property for Address and cannot be null");
            }

            // to ensure "firstName" is required (not null)
            if (firstName == null) {
                throw new InvalidDataException("firstName is a required property for Address and cannot be null");
            }

            // to ensure "street" is required (not null)
            if (street == null) {
                throw new InvalidDataException("street is a required property for Address and cannot be null");
            }

            // to ensure "houseNumber" is required (not null)
            if (houseNumber == null) {
                throw new InvalidDataException("houseNumber is a required property for Address and cannot be null");
            }

            // to ensure "city" is required (not null)
            if (city == null) {
                throw new InvalidDataException("city is a required property for Address and cannot be null");
            }

            // to ensure "zipCode" is required (not null)
            if (zipCode == null) {
                throw new InvalidDataException("zipCode is a required property for Address and cannot be null");
            }

            // to ensure "country" is required (not null)
            if (country == null) {
                throw new InvalidDataException("country is a required property for Address and cannot be null");
            }

            // The properties are get-only, so these assignments are the only place their values
            // are set. Title, addition and phone number are stored as given, including null.
            this.Salutation = salutation;
            this.LastName = lastName;
            this.FirstName = firstName;
            this.Street = street;
            this.HouseNumber = houseNumber;
            this.City = city;
            this.ZipCode = zipCode;
            this.Country = country;
            this.Title = title;
            this.Addition = addition;
            this.PhoneNumber = phoneNumber;
        }

        /// <summary>
        /// Gets Salutation
        /// </summary>
        [JsonProperty(PropertyName = "salutation")]
        public string Salutation { get; }

        /// <summary>
        /// Gets Title
        /// </summary>
        [JsonProperty(PropertyName = "title")]
        public string Title { get; }

        /// <summary>
        /// Gets LastName
        /// </summary>
        [JsonProperty(PropertyName = "lastName")]
        public string LastName { get; }

        /// <summary>
        /// Gets FirstName
        /// </summary>
        [JsonProperty(PropertyName = "firstName")]
        public string FirstName { get; }

        /// <summary>
        /// Gets Street
        /// </summary>
        [JsonProperty(PropertyName = "street")]
        public string Street { get; }

        /// <summary>
        /// Gets Addition
        /// </summary>
        [JsonProperty(PropertyName = "addition")]
        public string Addition { get; }

        /// <summary>
        /// Gets HouseNumber
        /// </summary>
        [JsonProperty(PropertyName = "houseNumber")]
        public string HouseNumber { get; }

        /// <summary>
        /// Gets City
        /// </summary>
        [JsonProperty(PropertyName = "city")]
        public string City { get; }

        /// <summary>
        /// Gets ZipCode
        /// </summary>
        [JsonProperty(PropertyName = "zipCode")]
        public string ZipCode { get; }

        /// <summary>
        /// Gets Country
        /// </summary>
        [JsonProperty(PropertyName = "country")]
        public string Country { get; }

        /// <summary>
        /// Gets PhoneNumber
        /// </summary>
        [JsonProperty(PropertyName = "phoneNumber")]
        public string PhoneNumber { get; }

        /// <summary>
        /// Create a <see cref="Address" /> from an <see cref="Anschrift" />.
        /// </summary>
        /// <param name="shop">A shop to use for writing logs (required).</param>
        /// <param name="anschrift">an Anschrift object.</param>
        /// <returns>a <see cref="Address" /> or null.</returns>
        public static Address FromAnschrift(UShop shop, Anschrift anschrift, [CallerMemberName]string memberName = null, [CallerFilePath]string sourceFilePath = null, [CallerLineNumber]int sourceLineNumber = 0) {
            // A null argument is reported twice: as a warning naming the calling method, file and
            // line from the caller-info parameters, and as an InvalidDataException. These throws
            // sit outside the try block, so they reach the caller instead of becoming a null
            // result.
            if (shop == null) {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "shop is a required parameter for FromAnschrift() and cannot be null";
                // With shop null there is no shop to pass, so this warning is logged without it.
                // The later warnings in this method pass the shop along.
                Log.Warning($"Orders.v2.Address.FromAnschrift():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }

            if (anschrift == null) {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "anschrift is a required parameter for FromAnschrift() and cannot be null";
                Log.Warning($"Orders.v2.Address.FromAnschrift():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }

            // Adresse must be checked here because the mapping below dereferences it for six
            // fields. The top-level values such as Anrede and Nachname are not checked and go
            // through the fallbacks instead.
            if (anschrift.Adresse == null) {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "Adresse is a required parameter for FromAnschrift() and cannot be null";
                Log.Warning($"Orders.v2.Address.FromAnschrift():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }

            try {
                // Salutation, title, addition and phone number go through WithFallbackStringEmpty.
                // The other required fields go through WithFallback with a readable placeholder,
                // so a sparse Anschrift still yields an Address whose gaps show as text such as
                // "unknown city".
                var salutation = anschrift.Anrede.WithFallbackStringEmpty();
                var title = anschrift.Titel.WithFallbackStringEmpty();
                var lastName = anschrift.Nachname.WithFallback("unknown lastName");
                var firstName = anschrift.Vorname.WithFallback("unknown firstName");
                var street = anschrift.Adresse.Straße.WithFallback("unknown street");
                var addition = anschrift.Adresse.Anmerkung.WithFallbackStringEmpty();
                var houseNumber = anschrift.Adresse.Hausnummer.WithFallback("unknown housenumber");
                var city = anschrift.Adresse.Ort.WithFallback("unknown city");
                var zipCode = anschrift.Adresse.PLZ.WithFallback("unknown zipCode");
                // If Land is null, the null-conditional operator skips both Iso3 and the
                // WithFallback call, giving null, and ?? turns that into the same "unknown
                // country" placeholder. A present Land goes through WithFallback like the other
                // fields.
                var country = anschrift.Adresse.Land?.Iso3.WithFallback("unknown country") ?? "unknown country";
                var phoneNumber = anschrift.Telefon.WithFallbackStringEmpty();
                // Any exception in this block, including an InvalidDataException thrown by the
                // constructor, is caught below.
                var result = new Address(
                    salutation, title, lastName, firstName, street, addition, houseNumber, city, zipCode, country, phoneNumber);
                return result;
            } catch (Exception ex) {
                // Mapping failures are logged with the shop and swallowed. Callers must therefore
                // treat a null return as a failed conversion rather than wait for an exception.
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Log.Warning($"Orders.v2.Address.FromAnschrift():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Convert this Address into an Anschrift.
        /// </summary>
        /// <param name="shop">A shop to use for writing logs (required)</param>
        /// <returns>an Anschrift or null</returns>
        public Anschrift ToAnschrift(UShop shop) {
            // The caller-info parameters are not forwarded, so the compiler fills them in for this
            // call. Log lines from this path name ToAnschrift in this file rather than the code
            // that called the instance method. Because this is never null here, only a null shop
            // can make the static method throw.
            return Address.ToAnschrift(shop, this);
        }

        /// <summary>
        /// Create a <see cref="Anschrift" /> from an <see cref="Address" />.
        /// </summary>
        /// <param name="shop">A shop to use for writing logs (required).</param>
        /// <param name="address">an Address object.</param>
        /// <returns>a <see cref="Anschrift" /> or null.</returns>
        public static Anschrift ToAnschrift(UShop shop, Address address, [CallerMemberName]string memberName = null, [CallerFilePath]string sourceFilePath = null, [CallerLineNumber]int sourceLineNumber = 0) {
            // Same contract as FromAnschrift: a null shop is logged without a shop and then thrown
            // as InvalidDataException outside the try block.
            if (shop == null) {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "shop is a required parameter for ToAnschrift() and cannot be null";
                Log.Warning($"Orders.v2.Address.ToAnschrift():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new InvalidDataException(message);
            }

            // Null can arrive here only through a direct call to the static overload, since the
            // instance overload always passes this.
            if (address == null) {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                var message = "address is a required parameter for ToAnschrift() and cannot be null";
                Log.Warning($"Orders.v2.Address.ToAnschrift():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new InvalidDataException(message);
            }

            try {
                // Each string is copied across unchanged, including null title, addition or phone
                // number; no placeholders are added in this direction. Country is the only
                // transformed field: the stored code, which FromAnschrift takes from Land.Iso3 or
                // sets to "unknown country", goes to Land.GetLandFromIso.
                var result = new Anschrift {
                    Anrede = address.Salutation,
                    Titel = address.Title,
                    Nachname = address.LastName,
                    Vorname = address.FirstName,
                    Telefon = address.PhoneNumber,
                    Adresse = new Draderel.Common.Interface.Adresse {
                        Straße = address.Street,
                        Hausnummer = address.HouseNumber,
                        Anmerkung = address.Addition,
                        Ort = address.City,
                        PLZ = address.ZipCode,
                        Land = Draderel.Common.Interface.Land.GetLandFromIso(address.Country)
                    }
                };
                return result;
            } catch (Exception ex) {
                var caller = $"{Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                // A failure in GetLandFromIso or in the object initializers is logged and turned
                // into a null result, matching the return contract of FromAnschrift.
                Log.Warning($"Orders.v2.Address.ToAnschrift():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }


        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString() {
            // Each property goes on its own line ending in "\n". StringBuilder.Append with a null
            // string appends nothing, so an unset title prints as "  Title: " followed directly by
            // the newline.
            var sb = new StringBuilder();
            sb.Append("class Address {\n");
            sb.Append("  Salutation: ").Append(this.Salutation).Append("\n");
            sb.Append("  Title: ").Append(this.Title).Append("\n");
            sb.Append("  LastName: ").Append(this.LastName).Append("\n");
            sb.Append("  FirstName: ").Append(this.FirstName).Append("\n");
            sb.Append("  Street: ").Append(this.Street).Append("\n");
            sb.Append("  Addition: ").Append(this.Addition).Append("\n");
            sb.Append("  HouseNumber: ").Append(this.HouseNumber).Append("\n");
            sb.Append("  City: ").Append(this.City).Append("\n");
            sb.Append("  ZipCode: ").Append(this.ZipCode).Append("\n");
            sb.Append("  Country: ").Append(this.Country).Append("\n");
            sb.Append("  PhoneNumber: ").Append(this.PhoneNumber).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson() {
            // Json.NET writes the get-only properties under their JsonProperty names with
            // indentation. With the library's default settings, null optional fields appear in the
            // output as null rather than being left out.
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input) {
            // The as cast yields null for an argument of another type, and the typed overload
            // answers null with false.
            return this.Equals(input as Address);
        }

        /// <summary>
        /// Returns true if Address instances are equal
        /// </summary>
        /// <param name="input">Instance of Address to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(Address input) {
            // An Address never equals null. Comparing an instance with itself passes this check
            // and returns true from the field comparisons.
            if (input == null) {
                return false;
            }
            // A field pair matches when both are null or both hold the same characters.
            // string.Equals is ordinal and case-sensitive, so "Berlin" and "berlin" differ and
            // make the whole result false. The && chain stops at the first differing field, so
            // later fields are not examined.
            return 
                (
                    this.Salutation == input.Salutation ||
                    (this.Salutation != null &&
                    this.Salutation.Equals(input.Salutation))
                ) && 
                (
                    this.Title == input.Title ||
                    (this.Title != null &&
                    this.Title.Equals(input.Title))
                ) && 
                (
                    this.LastName == input.LastName ||
                    (this.LastName != null &&
                    this.LastName.Equals(input.LastName))
                ) && 
                (
                    this.FirstName == input.FirstName ||
                    (this.FirstName != null &&
                    this.FirstName.Equals(input.FirstName))
                ) && 
                (
                    this.Street == input.Street ||
                    (this.Street != null &&
                    this.Street.Equals(input.Street))
                ) && 
                (
                    this.Addition == input.Addition ||
                    (this.Addition != null &&
                    this.Addition.Equals(input.Addition))
                ) && 
                (
                    this.HouseNumber == input.HouseNumber ||
                    (this.HouseNumber != null &&
                    this.HouseNumber.Equals(input.HouseNumber))
                ) && 
                (
                    this.City == input.City ||
                    (this.City != null &&
                    this.City.Equals(input.City))
                ) && 
                (
                    this.ZipCode == input.ZipCode ||
                    (this.ZipCode != null &&
                    this.ZipCode.Equals(input.ZipCode))
                ) && 
                (
                    this.Country == input.Country ||
                    (this.Country != null &&
                    this.Country.Equals(input.Country))
                ) && 
                (
                    this.PhoneNumber == input.PhoneNumber ||
                    (this.PhoneNumber != null &&
                    this.PhoneNumber.Equals(input.PhoneNumber))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode() {
            unchecked // Overflow is fine, just wrap
            {
                // Starts at 41; for each non-null field in declaration order, it multiplies by 59
                // and adds that field's hash. With only Salutation set to a string whose hash is
                // h, the result is 41 * 59 + h = 2419 + h. Equal instances have the same fields
                // null, so they take the same steps and get the same hash.
                var hashCode = 41;
                // Suitable nullity checks etc, of course :)
                if (this.Salutation != null)
                    hashCode = hashCode * 59 + this.Salutation.GetHashCode();
                if (this.Title != null)
                    hashCode = hashCode * 59 + this.Title.GetHashCode();
                if (this.LastName != null)
                    hashCode = hashCode * 59 + this.LastName.GetHashCode();
                if (this.FirstName != null)
                    hashCode = hashCode * 59 + this.FirstName.GetHashCode();
                if (this.Street != null)
                    hashCode = hashCode * 59 + this.Street.GetHashCode();
                if (this.Addition != null)
                    hashCode = hashCode * 59 + this.Addition.GetHashCode();
                if (this.HouseNumber != null)
                    hashCode = hashCode * 59 + this.HouseNumber.GetHashCode();
                if (this.City != null)
                    hashCode = hashCode * 59 + this.City.GetHashCode();
                if (this.ZipCode != null)
                    hashCode = hashCode * 59 + this.ZipCode.GetHashCode();
                if (this.Country != null)
                    hashCode = hashCode * 59 + this.Country.GetHashCode();
                if (this.PhoneNumber != null)
                    hashCode = hashCode * 59 + this.PhoneNumber.GetHashCode();
                // Field order matters: swapping first and last name changes the sequence of steps
                // and usually the hash. This matches Equals, which also treats a swapped pair as
                // different.
                return hashCode;
            }
        }
    }

}
