/*
 * Maps one row of ebay_de_categories onto typed properties. Each row carries its own ID, a parent
 * id, a level and a name, plus a set of byte-valued settings and a text list of condition values.
 * As in the other tables, each Columns ordinal names a base-class slot, RegisterColumns binds it
 * to a column, and the properties read or write that slot. The column names equal the enum names
 * except for ID.
 */
using System;

namespace Draderel.Wawi.JTL.Table
{
	[Serializable]
	public sealed class TEbayDeCategories : WawiTable
	{
		public TEbayDeCategories()
			: base(typeof(Columns))
		{
			;
		}

        /// <summary>
        /// Declaration order sets the ordinals, ID 0 through AttributeConversionEnabled 14. The
        /// blank line at the end does not affect them.
        /// </summary>
        public enum Columns
        {
            ID,
            CategoryParentId,
            CategoryLevel,
            CategoryName,
            B2BVATEnabled,
            IntlAutosFixedCat,
            LeafCategory,
            ORPA,
            ORRA,
            LSD,
            VariationsEnabled,
            ConditionEnabled,
            ConditionValues,
            ItemSpecificsEnabled,
            AttributeConversionEnabled

        }

		public override string TableName
		{
			get
			{
				return "ebay_de_categories";
			}
		}
        
		/// <summary>
		/// CategoryParentId is a long while CategoryLevel is an int, so the two are read through
		/// different GetValue instantiations.
		/// </summary>
		public long CategoryParentId
		{
			get { return GetValue<long>((int)Columns.CategoryParentId); }
			set { this[(int)Columns.CategoryParentId] = value; }
		}
        
        public int CategoryLevel
		{
			get { return GetValue<int>((int)Columns.CategoryLevel); }
			set { this[(int)Columns.CategoryLevel] = value; }
		}
        
        public string CategoryName
		{
			get { return (string)this[(int)Columns.CategoryName]; }
			set { this[(int)Columns.CategoryName] = value; }
		}
        
		/// <summary>
		/// Each yes/no style column is read through GetValue&lt;byte&gt;. Callers get the raw
		/// stored byte, not a bool.
		/// </summary>
		public byte B2BVATEnabled
		{
			get { return GetValue<byte>((int)Columns.B2BVATEnabled); }
			set { this[(int)Columns.B2BVATEnabled] = value; }
		}
        
		public byte IntlAutosFixedCat
		{
			get { return GetValue<byte>((int)Columns.IntlAutosFixedCat); }
			set { this[(int)Columns.IntlAutosFixedCat] = value; }
		}
        
		public byte LeafCategory
		{
			get { return GetValue<byte>((int)Columns.LeafCategory); }
			set { this[(int)Columns.LeafCategory] = value; }
		}
        
		public byte ORPA
		{
			get { return GetValue<byte>((int)Columns.ORPA); }
			set { this[(int)Columns.ORPA] = value; }
		}
        
		public byte ORRA
		{
			get { return GetValue<byte>((int)Columns.ORRA); }
			set { this[(int)Columns.ORRA] = value; }
		}
        
		public byte LSD
		{
			get { return GetValue<byte>((int)Columns.LSD); }
			set { this[(int)Columns.LSD] = value; }
		}
        
		public byte VariationsEnabled
		{
			get { return GetValue<byte>((int)Columns.VariationsEnabled); }
			set { this[(int)Columns.VariationsEnabled] = value; }
		}
        
		public byte ConditionEnabled
		{
			get { return GetValue<byte>((int)Columns.ConditionEnabled); }
			set { this[(int)Columns.ConditionEnabled] = value; }
		}
        
        /// <summary>
        /// ConditionValues is the only text column besides CategoryName. It is returned as stored,
        /// with no parsing.
        /// </summary>
        public string ConditionValues
		{
			get { return (string)this[(int)Columns.ConditionValues]; }
			set { this[(int)Columns.ConditionValues] = value; }
		}
        
		public byte ItemSpecificsEnabled
		{
			get { return GetValue<byte>((int)Columns.ItemSpecificsEnabled); }
			set { this[(int)Columns.ItemSpecificsEnabled] = value; }
		}
        
		public byte AttributeConversionEnabled
		{
			get { return GetValue<byte>((int)Columns.AttributeConversionEnabled); }
			set { this[(int)Columns.AttributeConversionEnabled] = value; }
		}

		protected override void RegisterColumns()
		{
            // ID is the one slot whose column name differs from its enum name: it maps to
            // CategoryId.
            RegisterColumn((int)Columns.ID, "CategoryId");
			RegisterColumn((int)Columns.CategoryParentId, "CategoryParentId");
			RegisterColumn((int)Columns.CategoryLevel, "CategoryLevel");
			RegisterColumn((int)Columns.CategoryName, "CategoryName");
			RegisterColumn((int)Columns.B2BVATEnabled, "B2BVATEnabled");
			RegisterColumn((int)Columns.IntlAutosFixedCat, "IntlAutosFixedCat");
			RegisterColumn((int)Columns.LeafCategory, "LeafCategory");
			RegisterColumn((int)Columns.ORPA, "ORPA");
			RegisterColumn((int)Columns.ORRA, "ORRA");
			RegisterColumn((int)Columns.LSD, "LSD");
			RegisterColumn((int)Columns.VariationsEnabled, "VariationsEnabled");
			RegisterColumn((int)Columns.ConditionEnabled, "ConditionEnabled");
			RegisterColumn((int)Columns.ConditionValues, "ConditionValues");
			RegisterColumn((int)Columns.ItemSpecificsEnabled, "ItemSpecificsEnabled");
			RegisterColumn((int)Columns.AttributeConversionEnabled, "AttributeConversionEnabled");
		}
	}
}
