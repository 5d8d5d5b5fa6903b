/*
 * Pairs a marketplace name with an ID and a category tree for that marketplace. The copy
 * constructor copies the category through Category's copy constructor, so the copy gets its own
 * Category instance. GetID fills a null or whitespace-only ID from the category. AddSubCategory
 * makes the first added category the root and hands later ones to that root.
 */
using System;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class PortalCategory
    {
        public String ID { get; set; }

        /// <summary>
        /// Has no setter, so only the constructors set it; it stays null with the parameterless
        /// one.
        /// </summary>
        public String Marketplace { get; }

        public Category Category { get; set; }

        public PortalCategory()
        {
        }

        public PortalCategory(String marketplace)
        {
            Marketplace = marketplace;
        }

        public PortalCategory(PortalCategory portalCategory)
        {
            ID = portalCategory.ID;
            Marketplace = portalCategory.Marketplace;
            if (portalCategory.Category != null)
            {
                Category = new Category(portalCategory.Category);
            }
        }

        public void GetID()
        {
            if (ID == null || string.IsNullOrEmpty(ID.Trim()))
            {
                ID = GetID(Category);
            }
        }

        private static String GetID(Category category)
        {
            return Interface.Category.GetID(category);
        }

        public void AddSubCategory(Category subCategory)
        {
            if (Category == null)
            {
                Category = subCategory;
            }
            else
            {
                Category.AddSubCategory(subCategory);
            }
        }
    }
}
