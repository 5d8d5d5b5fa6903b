/*
 * Category path held as a singly linked chain, where each Category has a name, an ID and at most
 * one Subcategory below it. The copy constructor copies the chain deeply. AddSubCategory appends
 * at the deepest level, getID takes the deepest ID, and ToString joins the names with " - ".
 */
using System;
using Draderel.Utils;

namespace Draderel.Interface
{
    public class Category
    {
        public String Name
        {
            get;
            set;
        }

        public String ID
        {
            get;
            set;
        }

        public Category Subcategory
        {
            get;
            set;
        }

        public Category()
        {
        }

        public Category(Category category)
        {
            Name = category.Name;
            ID = category.ID;
            if (category.Subcategory != null)
            {
                Subcategory = new Category(category.Subcategory);
            }
        }

        public void getID()
        {
            // Overwrites this node's ID with the ID of the last node in the chain: A(1) → B(2) →
            // C(3) sets A's ID to 3.
            ID = getID(this);
        }

        public string getID(Category category)
        {
            if (category.Subcategory == null)
            {
                return category.ID;
            }
            else
            {
                return getID(category.Subcategory);
            }
        }

        public void AddSubCategory(Category subCategory)
        {
            if (Subcategory == null)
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
            return Name + (Subcategory != null ? " - " + Subcategory : string.Empty);
        }

        public static string ToString(Category category)
        {
            if (category == null)
            {
                // Returns the text "null" instead of throwing when no category is given.
                return "null";
            }
            return category.ToString();
        }
    }
}
