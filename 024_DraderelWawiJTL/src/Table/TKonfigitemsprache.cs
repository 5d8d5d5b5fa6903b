/*
 * Holds the per-language name and description of a Konfigitem and finds the row to show for a
 * shop. GetLanguage first tries the shop's configured language, loaded over the settings
 * connection. When that yields nothing, it falls back to the Wawi's standard language.
 */
using System;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Settings;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
	public sealed class TKonfigitemsprache : WawiTable
	{
		public override string TableName => "tkonfigitemsprache";

		public override bool HasId => false;

		public TKonfigitemsprache()
			: base(typeof(Columns))
		{
		}
		public enum Columns
		{
			Konfigitem,
			Sprache,
			Name,
			Beschreibung
		}

        /// <summary>
        /// Unlike the int key columns elsewhere, this key is exposed as text. The getter converts
        /// whatever the slot holds with ToString and yields null when the slot is null.
        /// </summary>
        public string Konfigitem
        {
            get => this[(int)Columns.Konfigitem]?.ToString();
            set => this[(int)Columns.Konfigitem] = value;
        }

		public int Sprache
		{
			get => GetValue<int>((int)Columns.Sprache);
			set => this[(int)Columns.Sprache] = value;
		}

		public string Name
		{
			get => (string)this[(int)Columns.Name];
			set => this[(int)Columns.Name] = value;
		}

		public string Beschreibung
		{
			get => (string)this[(int)Columns.Beschreibung];
			set => this[(int)Columns.Beschreibung] = value;
		}

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.Konfigitem, "kKonfigitem");
			RegisterColumn((int)Columns.Sprache, "kSprache");
			RegisterColumn((int)Columns.Name, "cName");
			RegisterColumn((int)Columns.Beschreibung, "cBeschreibung");
		}

        public static TKonfigitemsprache GetLanguage(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, TKonfigitem tKonfigitem)
        {
            TKonfigitemsprache konfigitemSprache = null;
            Sprache sprache = ShopSettings.Load(unicorn, shop).Language;
	        if (sprache != null)
	        {
	        	konfigitemSprache = wawi.Select<TKonfigitemsprache>()
	        		.Where(Columns.Konfigitem, tKonfigitem.Id)
	        		.Where(Columns.Sprache, sprache.WawiId)
	        		.ExecuteFirst();
	        }
			
	        // Reached both when the shop has no language and when no row exists for that language.
	        // If the standard language is missing too, or also has no row, null is returned.
	        if (konfigitemSprache == null)
	        {
	        	sprache = TSpracheUsed.GetSpracheStandard(wawi);
	        	if (sprache != null)
	        	{
	        		konfigitemSprache = wawi.Select<TKonfigitemsprache>()
	        			.Where(Columns.Konfigitem, tKonfigitem.Id)
	        			.Where(Columns.Sprache, sprache.WawiId)
	        			.ExecuteFirst();
	        	}
	        }

	        return konfigitemSprache;
        }
	}
}
