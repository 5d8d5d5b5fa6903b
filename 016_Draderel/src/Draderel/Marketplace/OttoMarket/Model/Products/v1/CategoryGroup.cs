namespace Draderel.Marketplace.OttoMarket.Model.Products.v1
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Collections.Generic;
    using Newtonsoft.Json;

    /// <summary>
    /// One category group: its name, title, the categories it holds and the variation themes its
    /// products may vary by. Lists may be null when the JSON omits them.
    /// </summary>
    public class CategoryGroup : IEquatable<CategoryGroup>
    {
        /// <summary>
        /// With no parameterless constructor, Json.NET binds the JSON values to these parameters by
        /// name. Every parameter is optional, so an omitted key leaves its member null.
        /// </summary>
        public CategoryGroup(string categoryGroup = default, string title = default, List<string> categories = default, List<string> variationThemes = default)
        {
            this._CategoryGroup = categoryGroup;
            this.Title = title;
            this.Categories = categories;
            this.VariationThemes = variationThemes;
        }

        /// <summary>
        /// The underscore is needed because a member may not share the name of its class. The JSON
        /// key is still "categoryGroup".
        /// </summary>
        [JsonProperty(PropertyName = "categoryGroup")]
        public string _CategoryGroup { get; set; }

        [JsonProperty(PropertyName = "title")]
        public string Title { get; set; }

        [JsonProperty(PropertyName = "categories")]
        public List<string> Categories { get; set; }

        [JsonProperty(PropertyName = "variationThemes")]
        public List<string> VariationThemes { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("class CategoryGroup {\n");
            sb.Append("  CategoryGroup: ").Append(_CategoryGroup).Append("\n");
            sb.Append("  Title: ").Append(Title).Append("\n");
            // Appending a list writes its type name, not its elements.
            sb.Append("  Categories: ").Append(Categories).Append("\n");
            sb.Append("  VariationThemes: ").Append(VariationThemes).Append("\n");
            sb.Append("}\n");
            return sb.ToString();
        }

        public string ToJson()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }

        public override bool Equals(object input)
        {
            return this.Equals(input as CategoryGroup);
        }

        public bool Equals(CategoryGroup input)
        {
            if (input == null)
                return false;

            // Lists match element by element in order. Two null lists are equal, but a null list
            // never equals an empty one.
            return
                this._CategoryGroup == input._CategoryGroup &&
                this.Title == input.Title &&
                (this.Categories == input.Categories || (this.Categories != null && input.Categories != null && this.Categories.SequenceEqual(input.Categories))) &&
                (this.VariationThemes == input.VariationThemes || (this.VariationThemes != null && input.VariationThemes != null && this.VariationThemes.SequenceEqual(input.VariationThemes)));
        }

        /// <summary>
        /// Only the name and the title feed the hash. Objects that are equal therefore always hash
        /// alike, even though their lists are left out.
        /// </summary>
        public override int GetHashCode()
        {
            // Overflow in the multiply-add wraps instead of throwing.
            unchecked
            {
                int hash = 41;
                if (this._CategoryGroup != null)
                    hash = hash * 59 + this._CategoryGroup.GetHashCode();
                if (this.Title != null)
                    hash = hash * 59 + this.Title.GetHashCode();
                return hash;
            }
        }
    }
}
