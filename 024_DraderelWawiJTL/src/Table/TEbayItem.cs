/*
 * Maps ebay_item rows onto typed properties. Each row, keyed by kItem, links a category through
 * PrimaryCategoryId to an article through WawiID.
 */
using System;

namespace Draderel.Wawi.JTL.Table
{
	[Serializable]
	public sealed class TEbayItem : WawiTable
	{
		public TEbayItem()
			: base(typeof(Columns))
		{
			;
		}

        public enum Columns
        {
            ID,
            PrimaryCategoryId,
            WawiID
        }

		public override string TableName
		{
			get
			{
				return "ebay_item";
			}
		}
        
		public long PrimaryCategoryId
		{
			get { return GetValue<long>((int)Columns.PrimaryCategoryId); }
			set { this[(int)Columns.PrimaryCategoryId] = value; }
		}
        
        public long WawiID
		{
			get { return GetValue<long>((int)Columns.WawiID); }
			set { this[(int)Columns.WawiID] = value; }
		}

		protected override void RegisterColumns()
		{
            RegisterColumn((int)Columns.ID, "kItem");
			RegisterColumn((int)Columns.PrimaryCategoryId, "PrimaryCategoryId");
			// The property named WawiID is bound to the kArtikel column, so lookups by article key
			// go through this slot.
			RegisterColumn((int)Columns.WawiID, "kArtikel");
		}
	}
}
