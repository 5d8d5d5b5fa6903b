using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
	/// <summary>
	/// Links an article to a feature (Merkmal) and one of its values. The row has no id of its
	/// own; article, feature and value together identify it.
	/// </summary>
	[Serializable]
	public sealed class TArtikelMerkmal : WawiTable
	{
		public enum Columns
		{
			Artikel,
			Merkmal,
			MerkmalWert
		}

		public TArtikelMerkmal() : base(typeof(Columns))
		{
		}

		public override string TableName => "tArtikelMerkmal";

		public override bool HasId => false;

		public int Artikel
		{
			get => GetValue<int>((int)Columns.Artikel);
			set => this[(int)Columns.Artikel] = value;
		}

		public int Merkmal
		{
			get => GetValue<int>((int)Columns.Merkmal);
			set => this[(int)Columns.Merkmal] = value;
		}

		public int MerkmalWert
		{
			get => GetValue<int>((int)Columns.MerkmalWert);
			set => this[(int)Columns.MerkmalWert] = value;
		}

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.Artikel,     "kArtikel");
			RegisterColumn((int)Columns.Merkmal,     "kMerkmal");
			RegisterColumn((int)Columns.MerkmalWert, "kMerkmalWert");
		}

		#region Statics

		public static List<TArtikelMerkmal> GetByArtikelId(DatabaseConnector wawi, long artikelId)
		{
			return wawi.Select<TArtikelMerkmal>().Where(Columns.Artikel, artikelId).Execute();
		}

		/// <summary>
		/// Adds the article's features to ArtikelMerkmale: the feature name as title and the value
		/// text in the given language. Features without a name or values without a text in that
		/// language are skipped; several values of one feature give one entry each.
		/// </summary>
		public static void AddMerkmale(DatabaseConnector wawi, Artikel artikel, long spracheId)
		{
			var artikelMerkmale = GetByArtikelId(wawi, artikel.WawiId);
			if (artikel.ArtikelMerkmale == null)
				artikel.ArtikelMerkmale = new List<ArtikelAttribut>();
			if (!artikelMerkmale.Any())
				return;

			var merkmalIds = artikelMerkmale.Select(x => (long)x.Merkmal).Distinct().ToList();
			var namen = TMerkmalSprache.GetByMerkmalIds(wawi, merkmalIds)
				.Where(x => x.Sprache == spracheId)
				.GroupBy(x => x.Merkmal)
				.ToDictionary(x => x.Key, x => x.First().Name);
			var werte = TMerkmalWertSprache.GetBySpracheIdMerkmalWerte(wawi, spracheId, artikelMerkmale.Select(x => x.MerkmalWert).Distinct().ToList())
				.GroupBy(x => x.MerkmalWert)
				.ToDictionary(x => x.Key, x => x.First().Wert);

			foreach (var artikelMerkmal in artikelMerkmale)
			{
				if (!namen.TryGetValue(artikelMerkmal.Merkmal, out var name) || string.IsNullOrEmpty(name))
					continue;
				if (!werte.TryGetValue(artikelMerkmal.MerkmalWert, out var wert) || string.IsNullOrEmpty(wert))
					continue;

				artikel.ArtikelMerkmale.Add(new ArtikelAttribut
				{
					WawiId = artikelMerkmal.Merkmal,
					Titel = name,
					Wert = wert
				});
			}
		}

		#endregion
	}
}
