using Newtonsoft.Json;
using System;


namespace Draderel.Marketplace.OttoMarket.Model.Returns.v2
{
    /// <summary>
    /// ApiError
    /// </summary>
    public class ApiError : IEquatable<ApiError>
    { 
        /// <summary>
        /// Initializes a new instance of the <see cref="ApiError" /> class.
        /// </summary>
        /// <param name="code">code.</param>
        /// <param name="detail">detail.</param>
        /// <param name="logref">logref.</param>
        /// <param name="path">path.</param>
        /// <param name="title">title.</param>
        public ApiError(int? code = default(int?), string detail = null, string logref = null, string path = null, string title = null)
        {
            // Every field is optional and stored as given. Null means absent and is kept distinct
            // from 0 or an empty string.
            this.Code = code;
            this.Detail = detail;
            this.Logref = logref;
            this.Path = path;
            this.Title = title;
        }
        
        /// <summary>
        /// Gets or Sets Code
        /// </summary>
        [JsonProperty(PropertyName = "code")]
        public int? Code { get; set; }

        /// <summary>
        /// Gets or Sets Detail
        /// </summary>
        [JsonProperty(PropertyName = "detail")]
        public string Detail { get; set; }

        /// <summary>
        /// Gets or Sets Logref
        /// </summary>
        [JsonProperty(PropertyName = "logref")]
        public string Logref { get; set; }

        /// <summary>
        /// Gets or Sets Path
        /// </summary>
        [JsonProperty(PropertyName = "path")]
        public string Path { get; set; }

        /// <summary>
        /// Gets or Sets Title
        /// </summary>
        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        /// <summary>
        /// Creates [an instance of] the API object from the supplied Common2 generated interface object
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="interfaceObject"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        /// <returns></returns>
        public static ApiError FromInterfaceObject(Common.Database.Unicorn.UShop shop, dynamic interfaceObject, [System.Runtime.CompilerServices.CallerMemberName]string memberName = null, [System.Runtime.CompilerServices.CallerFilePath]string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber]int sourceLineNumber = 0)
        {
            // The shop must be present before the interface object is looked at, and its warning
            // is logged without a shop.
            if (shop == null)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"shop is a required parameter for {nameof(FromInterfaceObject)}() and cannot be null";
                Common.Logging.Log.Warning($"{nameof(Returns)}.v2.{nameof(ApiError)}.{nameof(FromInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new System.IO.InvalidDataException(message);
            }
            // A null interface object is rejected with InvalidDataException after a warning that
            // includes the shop.
            if (interfaceObject == null)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"interfaceObject is a required parameter for {nameof(FromInterfaceObject)}() and cannot be null";
                Common.Logging.Log.Warning($"{nameof(Returns)}.v2.{nameof(ApiError)}.{nameof(FromInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new System.IO.InvalidDataException(message);
            }
            try
            {
                return null;
            }
            catch (Exception ex)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                // The log line names the class and method through nameof, then adds the message
                // (or the fallback text) and the caller location.
                Common.Logging.Log.Warning($"{nameof(Returns)}.v2.{nameof(ApiError)}.{nameof(FromInterfaceObject)}():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Assigns the API object to the supplied Common2 generated interface object
        /// </summary>
        /// <param name="shop"></param>
        /// <param name="apierror"></param>
        /// <param name="memberName"></param>
        /// <param name="sourceFilePath"></param>
        /// <param name="sourceLineNumber"></param>
        /// <returns></returns>
        public static dynamic ToInterfaceObject(Common.Database.Unicorn.UShop shop, ApiError apierror, [System.Runtime.CompilerServices.CallerMemberName]string memberName = null, [System.Runtime.CompilerServices.CallerFilePath]string sourceFilePath = null, [System.Runtime.CompilerServices.CallerLineNumber]int sourceLineNumber = 0)
        {
            // The guards run in the same order as FromInterfaceObject, and each throws after
            // logging.
            if (shop == null)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"shop is a required parameter for {nameof(ToInterfaceObject)}() and cannot be null";
                Common.Logging.Log.Warning($"{nameof(Returns)}.v2.{nameof(ApiError)}.{nameof(ToInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}");
                throw new System.IO.InvalidDataException(message);
            }
            // A null error instance cannot be converted, so it is rejected before the try block.
            if (apierror == null)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                string message = $"apierror is a required parameter for {nameof(ToInterfaceObject)}() and cannot be null";
                Common.Logging.Log.Warning($"{nameof(Returns)}.v2.{nameof(ApiError)}.{nameof(ToInterfaceObject)}():\r\n{message}\r\n\r\ncaller:\r\n{caller}", shop);
                throw new System.IO.InvalidDataException(message);
            }
            try
            {
                return null;
            }
            catch (Exception ex)
            {
                string caller = $"{System.IO.Path.GetFileNameWithoutExtension(sourceFilePath)}.{memberName}() on line: {sourceLineNumber}";
                Common.Logging.Log.Warning($"{nameof(Returns)}.v2.{nameof(ApiError)}.{nameof(ToInterfaceObject)}():\r\n{ex.Message.WithFallback("[no exception message]")}\r\n\r\ncaller:\r\n{caller}", shop);
                return null;
            }
        }

        /// <summary>
        /// Creates an Common2 generated interface object
        /// </summary>
        /// <param name="shop"></param>
        /// <returns></returns>
        public dynamic ToInterfaceObject(Common.Database.Unicorn.UShop shop)
        {
            // The caller info in any warning always refers to this wrapper.
            return ToInterfaceObject(shop, this);
        }

        /// <summary>
        /// Returns the string presentation of the object
        /// </summary>
        /// <returns>String presentation of the object</returns>
        public override string ToString()
        {  
            var sb = new System.Text.StringBuilder();
            sb.Append("class ApiError {\n");
            // A null Code appends nothing, because Append(object) with a null int? adds no text.
            sb.Append("  Code: ").Append(Code).Append("\n");
            sb.Append("  Detail: ").Append(Detail).Append("\n");
            sb.Append("  Logref: ").Append(Logref).Append("\n");
            sb.Append("  Path: ").Append(Path).Append("\n");
            sb.Append("  Title: ").Append(Title).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }
  
        /// <summary>
        /// Returns the JSON string presentation of the object
        /// </summary>
        /// <returns>JSON string presentation of the object</returns>
        public virtual string ToJson()
        {
            // Fields are written under the lowercase JsonProperty names. Nulls are kept unless the
            // serializer settings drop them.
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Returns true if objects are equal
        /// </summary>
        /// <param name="input">Object to be compared</param>
        /// <returns>Boolean</returns>
        public override bool Equals(object input)
        {
            // Non-ApiError inputs become null through the "as" cast, so Equals returns false.
            return this.Equals(input as ApiError);
        }

        /// <summary>
        /// Returns true if ApiError instances are equal
        /// </summary>
        /// <param name="input">Instance of ApiError to be compared</param>
        /// <returns>Boolean</returns>
        public bool Equals(ApiError input)
        {
            if (input == null)
                return false;

            // Each field matches when both are null or the values are equal. String comparison is
            // ordinal and case-sensitive, so "Bad" and "bad" differ.
            return 
                (
                    this.Code == input.Code ||
                    (this.Code != null &&
                    this.Code.Equals(input.Code))
                ) && 
                (
                    this.Detail == input.Detail ||
                    (this.Detail != null &&
                    this.Detail.Equals(input.Detail))
                ) && 
                (
                    this.Logref == input.Logref ||
                    (this.Logref != null &&
                    this.Logref.Equals(input.Logref))
                ) && 
                (
                    this.Path == input.Path ||
                    (this.Path != null &&
                    this.Path.Equals(input.Path))
                ) && 
                (
                    this.Title == input.Title ||
                    (this.Title != null &&
                    this.Title.Equals(input.Title))
                );
        }

        /// <summary>
        /// Gets the hash code
        /// </summary>
        /// <returns>Hash code</returns>
        public override int GetHashCode()
        {
            // Unchecked lets the repeated multiply-by-59 wrap around on overflow.
            unchecked // Overflow is fine, just wrap
            {
                // Each non-null field folds in as hash * 59 + fieldHash. Null fields are skipped,
                // so the field order affects the result.
                int hashCode = 41;
                // A null Code is skipped instead of adding 0. This keeps a null Code and a Code of
                // 0 from hashing alike.
                if (this.Code != null)
                    hashCode = hashCode * 59 + this.Code.GetHashCode();
                if (this.Detail != null)
                    hashCode = hashCode * 59 + this.Detail.GetHashCode();
                if (this.Logref != null)
                    hashCode = hashCode * 59 + this.Logref.GetHashCode();
                if (this.Path != null)
                    hashCode = hashCode * 59 + this.Path.GetHashCode();
                if (this.Title != null)
                    hashCode = hashCode * 59 + this.Title.GetHashCode();
                return hashCode;
            }
        }

    }

}
