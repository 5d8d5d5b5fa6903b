/*
 * Maps tLogistik rows, each holding a name, a URL, byte settings, two template keys and a maximum
 * weight. RegisterColumns binds the Columns indexes to column names. Both static lookups request
 * only the columns they return and run the select through TableObject.CachedExecuteFirst instead
 * of executing it directly. Either lookup gives null for a non-positive id or when no row matches.
 */
using System;
using Draderel.Common.Database;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable
{
	[Serializable]
	public sealed class TLogistik : WawiTable
	{
		/// <summary>
		/// The blank line only groups members. The order still has to match the indexes used in
		/// RegisterColumns.
		/// </summary>
		enum Columns
		{
			ID,
			Name,
			URL,
			Standard,
			AmazonCC,
			EbayCC,

			VersanddatenExportVorlage,
			VersanddatenImportVorlage,
			PaketeAutomatischErzeugen,
			MaxGewicht
		}

        public TLogistik() : base(typeof(Columns))
        {
        }

		public override string TableName => "tLogistik";

		public string Name
		{
			get => (string)this[(int)Columns.Name];
			set => this[(int)Columns.Name] = value;
		}

		public string URL
		{
			get => (string)this[(int)Columns.URL];
			set => this[(int)Columns.URL] = value;
		}

		/// <summary>
		/// Standard and PaketeAutomatischErzeugen are read as byte. They are not decoded to bool
		/// the way TLieferschein does with Fulfillment.
		/// </summary>
		public byte Standard
		{
    		get => GetValue<byte>((int)Columns.Standard);
			set => this[(int)Columns.Standard] = value;
		}

		public string AmazonCC
		{
			get => (string)this[(int)Columns.AmazonCC];
			set => this[(int)Columns.AmazonCC] = value;
		}

		public string EbayCC
		{
			get => (string)this[(int)Columns.EbayCC];
			set => this[(int)Columns.EbayCC] = value;
		}

		public int VersanddatenExportVorlage
		{
    		get => GetValue<int>((int)Columns.VersanddatenExportVorlage);
			set => this[(int)Columns.VersanddatenExportVorlage] = value;
		}

		public int VersanddatenImportVorlage
		{
    		get => GetValue<int>((int)Columns.VersanddatenImportVorlage);
			set => this[(int)Columns.VersanddatenImportVorlage] = value;
		}

		public byte PaketeAutomatischErzeugen
		{
			get  => GetValue<byte>((int)Columns.PaketeAutomatischErzeugen);
			set  => this[(int)Columns.PaketeAutomatischErzeugen] = value;
		}

		/// <summary>
		/// Decimal, from fMaxGewicht.
		/// </summary>
		public decimal MaxGewicht
		{
			get  => GetValue<decimal>((int)Columns.MaxGewicht);
			set  => this[(int)Columns.MaxGewicht] = value;
		}

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.ID, "kLogistik");
			RegisterColumn((int)Columns.Name, "cName");
			RegisterColumn((int)Columns.URL, "cURL");
			RegisterColumn((int)Columns.Standard, "nStandard");
			RegisterColumn((int)Columns.AmazonCC, "cAmazonCC");
			RegisterColumn((int)Columns.EbayCC, "cEbayCC");

			RegisterColumn((int)Columns.VersanddatenExportVorlage, "kVersanddatenExportVorlage");
			RegisterColumn((int)Columns.VersanddatenImportVorlage, "kVersanddatenImportVorlage");
			RegisterColumn((int)Columns.PaketeAutomatischErzeugen, "nPaketeAutomatischErzeugen");
			RegisterColumn((int)Columns.MaxGewicht, "fMaxGewicht");
		}

		public static string GetNameById(DatabaseConnector wawi, int id)
		{
			// Non-positive ids return null before any query is built.
			if (id <= 0) return null;

			// Only cName is selected, so the loaded object is used just for its Name. The
			// null-conditional gives null when no row is found.
			return TableObject.CachedExecuteFirst<TLogistik>(wawi, wawi.Select<TLogistik>().ExplicitColumns(Columns.Name)
                .Where(Columns.ID, id))?.Name;
		}

		/// <summary>
		/// Returns a Tuple whose Item1 is the name and Item2 the URL, or null when the id is
		/// non-positive or not found.
		/// </summary>
		public static Tuple<string, string> GetNameUrlById(DatabaseConnector wawi, int id)
		{
			if (id <= 0) return null;

			// Name and URL come back from one query through CachedExecuteFirst.
			var entity = TableObject.CachedExecuteFirst<TLogistik>(wawi, wawi.Select<TLogistik>().ExplicitColumns(Columns.Name, Columns.URL)
                .Where(Columns.ID, id));
			if (entity != null) return new Tuple<string, string>(entity.Name, entity.URL);
			return null;
		}
	}
}
