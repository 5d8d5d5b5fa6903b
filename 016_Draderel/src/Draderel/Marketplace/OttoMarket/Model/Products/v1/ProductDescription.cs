namespace Draderel.Marketplace.OttoMarket.Model.Products.v1
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>
    /// The descriptive part of a product variation: category, brand, texts and attributes. Every
    /// field may be null when the JSON omits it.
    /// </summary>
    public class ProductDescription : IEquatable<ProductDescription>
    {
        /// <summary>
        /// With no parameterless constructor, Json.NET binds the JSON values to these parameters by
        /// name. Every parameter is optional, so an omitted key leaves its member null.
        /// </summary>
        public ProductDescription(string category = default, string brand = default, string productLine = default, string manufacturer = default, DateTime? productionDate = default, bool? multiPack = default, bool? bundle = default, bool? fscCertified = default, bool? disposal = default, string productUrl = default, string description = default, List<string> bulletPoints = default, List<Attribute> attributes = default)
        {
            this.Category = category;
            this.Brand = brand;
            this.ProductLine = productLine;
            this.Manufacturer = manufacturer;
            this.ProductionDate = productionDate;
            this.MultiPack = multiPack;
            this.Bundle = bundle;
            this.FscCertified = fscCertified;
            this.Disposal = disposal;
            this.ProductUrl = productUrl;
            this.Description = description;
            this.BulletPoints = bulletPoints;
            this.Attributes = attributes;
        }

        [JsonProperty(PropertyName = "category")]
        public string Category { get; set; }

        [JsonProperty(PropertyName = "brand")]
        public string Brand { get; set; }

        [JsonProperty(PropertyName = "productLine")]
        public string ProductLine { get; set; }

        [JsonProperty(PropertyName = "manufacturer")]
        public string Manufacturer { get; set; }

        /// <summary>
        /// Nullable, so a missing date stays null instead of becoming DateTime.MinValue.
        /// </summary>
        [JsonProperty(PropertyName = "productionDate")]
        public DateTime? ProductionDate { get; set; }

        [JsonProperty(PropertyName = "multiPack")]
        public bool? MultiPack { get; set; }

        [JsonProperty(PropertyName = "bundle")]
        public bool? Bundle { get; set; }

        [JsonProperty(PropertyName = "fscCertified")]
        public bool? FscCertified { get; set; }

        [JsonProperty(PropertyName = "disposal")]
        public bool? Disposal { get; set; }

        [JsonProperty(PropertyName = "productUrl")]
        public string ProductUrl { get; set; }

        [JsonProperty(PropertyName = "description")]
        public string Description { get; set; }

        [JsonProperty(PropertyName = "bulletPoints")]
        public List<string> BulletPoints { get; set; }

        [JsonProperty(PropertyName = "attributes")]
        public List<Attribute> Attributes { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class ProductDescription {\n");
            sb.Append("  Category: ").Append(Category).Append("\n");
            sb.Append("  Brand: ").Append(Brand).Append("\n");
            sb.Append("  ProductLine: ").Append(ProductLine).Append("\n");
            sb.Append("  Manufacturer: ").Append(Manufacturer).Append("\n");
            // A null value appends nothing, so "ProductionDate: " is followed by an empty line. A
            // set date prints in the current culture.
            sb.Append("  ProductionDate: ").Append(ProductionDate).Append("\n");
            // A flag prints "True" or "False"; an unset one prints nothing.
            sb.Append("  MultiPack: ").Append(MultiPack).Append("\n");
            sb.Append("  Bundle: ").Append(Bundle).Append("\n");
            sb.Append("  FscCertified: ").Append(FscCertified).Append("\n");
            sb.Append("  Disposal: ").Append(Disposal).Append("\n");
            sb.Append("  ProductUrl: ").Append(ProductUrl).Append("\n");
            sb.Append("  Description: ").Append(Description).Append("\n");
            // Appending a list writes its type name, not its elements.
            sb.Append("  BulletPoints: ").Append(BulletPoints).Append("\n");
            sb.Append("  Attributes: ").Append(Attributes).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        public override bool Equals(object input)
        {
            return this.Equals(input as ProductDescription);
        }

        public bool Equals(ProductDescription input)
        {
            if (input == null)
                return false;

            // Nullable members are equal when both are null. For the lists, both null counts as
            // equal, one null does not, and otherwise the elements must match in order by their
            // own Equals.
            return
                this.Category == input.Category &&
                this.Brand == input.Brand &&
                this.ProductLine == input.ProductLine &&
                this.Manufacturer == input.Manufacturer &&
                this.ProductionDate == input.ProductionDate &&
                this.MultiPack == input.MultiPack &&
                this.Bundle == input.Bundle &&
                this.FscCertified == input.FscCertified &&
                this.Disposal == input.Disposal &&
                this.ProductUrl == input.ProductUrl &&
                this.Description == input.Description &&
                (this.BulletPoints == input.BulletPoints || (this.BulletPoints != null && input.BulletPoints != null && this.BulletPoints.SequenceEqual(input.BulletPoints))) &&
                (this.Attributes == input.Attributes || (this.Attributes != null && input.Attributes != null && this.Attributes.SequenceEqual(input.Attributes)));
        }

        /// <summary>
        /// Only category, brand and description feed the hash. Objects that are equal thus always
        /// hash alike, while objects that differ only in other fields collide.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // 41 and 59 are the seed and the multiplier. Unchecked lets the sum wrap on
                // overflow.
                int hash = 41;
                if (this.Category != null)
                    hash = hash * 59 + this.Category.GetHashCode();
                if (this.Brand != null)
                    hash = hash * 59 + this.Brand.GetHashCode();
                if (this.Description != null)
                    hash = hash * 59 + this.Description.GetHashCode();
                return hash;
            }
        }
    }
}
