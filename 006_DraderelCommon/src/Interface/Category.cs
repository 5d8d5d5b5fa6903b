namespace Draderel.Common.Interface
{
    /// <summary>
    /// Represents a category expandable with subcategories
    /// </summary>
    public class Category
    {
        /// <summary>
        /// Exactly the same as is in the API
        /// Do not update it here
        /// </summary>
        public string ID { get; private set; }

        /// <summary>
        /// Name of the current category
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Subcategory of the current category
        /// </summary>
        public Category Subcategory { get; set; }

        /// <summary>
        /// Copy constructor
        /// </summary>
        /// <param name="category"></param>
        public Category(Category category) : this(category.ID, category.Name, category.Subcategory)
        {

        }

        /// <summary>
        /// Main constructor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="subcategory"></param>
        public Category(string id, string name, Category subcategory = null)
        {
            ID = id;
            Name = name;
            if (subcategory != null)
            {
                // Copies the subcategory chain deeply, so later changes to the passed chain do not
                // reach this object.
                Subcategory = new Category(subcategory);
            }
        }

        /// <summary>
        /// Replaces ID with the ID of the deepest subcategory. This cannot be undone, so after the
        /// call this object's own ID is lost.
        /// </summary>
        public void GetID()
        {
            ID = Category.GetID(this);
        }

        /// <summary>
        /// Retrieves the ID of the last category in the chain of subcategories
        /// Which is considered final and is suitable to generate packages
        /// </summary>
        /// <param name="category"></param>
        /// <returns></returns>
        public static string GetID(Category category)
        {
            // Walks the chain to its end and returns the last ID. A null category throws; a chain
            // that loops back on itself never ends.
            string ID;
            do
            {
                ID = category.ID;
                category = category.Subcategory;
            } 
            while (category != null);

            return ID;
        }

        /// <summary>
        /// Appends at the end of the chain without copying, unlike the constructors, so the caller
        /// still shares the added object.
        /// </summary>
        public void AddSubCategory(Category subCategory)
        {
            if(Subcategory == null)
            {
                Subcategory = subCategory;
            }
            else
            {
                Subcategory.AddSubCategory(subCategory);
            }
        }

        public override string ToString()
        {
            // Example: "Home" with subcategory "Garden" gives "Home - Garden".
            return Name + (Subcategory != null ? $" - {Subcategory}" : string.Empty);
        }

        public static string ToString(Category category)
        {
            if (category == null) return "null";

            return category.ToString();
        }
    }
}
