/*
 * Maps tMerkmalWertSprache rows, each holding for one kMerkmalWert and one kSprache the value text
 * plus SEO, meta and description texts. The table has no key column of its own. Unlike the other
 * tables here, its Columns enum is public. The single static reader loads the rows of one language
 * for a list of value keys in one query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable
{
	[Serializable]
	public sealed class TMerkmalWertSprache : WawiTable
	{
		/// <summary>
		/// Public, so code outside this class can name these columns. RegisterColumns still has to
		/// register the same members.
		/// </summary>
		public enum Columns
		{
			MerkmalWert,
			Sprache,
			Wert,
			Seo,
			MetaTitle,
			MetaKeywords,
			MetaDescription,
			Beschreibung
		}

        public TMerkmalWertSprache() : base(typeof(Columns))
        {
        }

		public override string TableName => "tMerkmalWertSprache";

		/// <summary>
		/// False because rows are identified by the kMerkmalWert and kSprache pair, and no ID
		/// column is registered.
		/// </summary>
		public override bool HasId => false;

		public int MerkmalWert
		{
    		get => GetValue<int>((int)Columns.MerkmalWert);
			set => this[(int)Columns.MerkmalWert] = value;
		}

		public int Sprache
		{
    		get => GetValue<int>((int)Columns.Sprache);
			set => this[(int)Columns.Sprache] = value;
		}

		public string Wert
		{
			get => (string)this[(int)Columns.Wert];
			set => this[(int)Columns.Wert] = value;
		}

		public string Seo
		{
			get => (string)this[(int)Columns.Seo];
			set => this[(int)Columns.Seo] = value;
		}

		public string MetaTitle
		{
			get => (string)this[(int)Columns.MetaTitle];
			set => this[(int)Columns.MetaTitle] = value;
		}

		public string MetaKeywords
		{
			get => (string)this[(int)Columns.MetaKeywords];
			set => this[(int)Columns.MetaKeywords] = value;
		}

		public string MetaDescription
		{
			get => (string)this[(int)Columns.MetaDescription];
			set => this[(int)Columns.MetaDescription] = value;
		}

		public string Beschreibung
		{
			get => (string)this[(int)Columns.Beschreibung];
			set => this[(int)Columns.Beschreibung] = value;
		}

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.MerkmalWert, "kMerkmalWert");
			RegisterColumn((int)Columns.Sprache, "kSprache");
			RegisterColumn((int)Columns.Wert, "cWert");
			RegisterColumn((int)Columns.Seo, "cSeo");
			RegisterColumn((int)Columns.MetaTitle, "cMetaTitle");
			RegisterColumn((int)Columns.MetaKeywords, "cMetaKeywords");
			RegisterColumn((int)Columns.MetaDescription, "cMetaDescription");
			RegisterColumn((int)Columns.Beschreibung, "cBeschreibung");
		}

		#region Statics

		public static List<TMerkmalWertSprache> GetBySpracheIdMerkmalWerte(DatabaseConnector wawi, long spracheId, List<int> merkmalWerteIds)
		{
			// Null throws ArgumentNullException; an empty list returns an empty result without a
			// query.
			if (merkmalWerteIds == null)
				throw new ArgumentNullException(nameof(merkmalWerteIds));

			if (!merkmalWerteIds.Any())
				return new List<TMerkmalWertSprache>();

			// Both filters apply: kSprache equals spracheId, and kMerkmalWert is in the list.
			// spracheId is not checked, so a zero language key still runs the query.
			return wawi.Select<TMerkmalWertSprache>()
				.Where(Columns.Sprache, spracheId)
				.WhereIn(Columns.MerkmalWert, merkmalWerteIds)
				.Execute();
		}
		#endregion
	}
}
