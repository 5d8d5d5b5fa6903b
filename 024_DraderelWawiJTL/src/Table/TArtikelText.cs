/*
 * Holds per-language article texts from tArtikelText and uses them to fill an article's language
 * dictionaries. UpdateBeschreibung walks the supported languages and resolves each through
 * TSpracheUsed. It copies the article's own texts into the standard language and loads missing
 * entries for other languages from this table. SaveBeschreibung and SaveKurzBeschreibung write one
 * text for one language, reusing the row for that article and language or creating it. Rows have
 * no separate ID; Artikel and Sprache together locate them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
    public class TArtikelText : WawiTable
	{
		public TArtikelText()
			: base(typeof(TArtikelText.Columns))
		{
			;
		}

		public enum Columns
		{
			Artikel,
			KurzBeschreibung,
			Beschreibung,
			Sprache
		}

		public override string TableName
		{
			get
			{
				return "tArtikelText";
			}
		}

        public override bool HasId
        {
            get { return false; }
        }
        
		/// <summary>
		/// The literal indexes 0 to 3 used here and in RegisterColumns equal the ordinals of
		/// Artikel, KurzBeschreibung, Beschreibung and Sprache in Columns. Reordering the enum
		/// would separate these slots from the typed queries that filter by Columns.
		/// </summary>
		public int Artikel
		{
			get
			{
				return this.GetValue<int>((int)0);
			}
			set
			{
				this [0] = value;
			}
		}

		public string KurzBeschreibung
		{
			get
			{
				return (string)this [1];
			}
			set
			{
				this [1] = value;
			}
		}

		public string Beschreibung
		{
			get
			{
				return (string)this [2];
			}
			set
			{
				this [2] = value;
			}
		}

		public int Sprache
		{
			get
			{
				return this.GetValue<int>((int)3);
			}
			set
			{
				this [3] = value;
			}
		}

		protected override void RegisterColumns()
		{
			base.RegisterColumn((int)0, "kArtikel");
			base.RegisterColumn((int)1, "cKurzBeschreibung");
			base.RegisterColumn((int)2, "cBeschreibung");
			base.RegisterColumn((int)3, "kSprache");
		}

		public static void UpdateBeschreibung(DatabaseConnector wawi, Artikel artikel, List<Common.Interface.Sprache> supportedLanguages)
		{
			// Missing dictionaries are created first, so the TryGetValue calls and assignments in
			// the loop never run against a null dictionary.
			if (artikel.Beschreibungen == null)
			{
				artikel.Beschreibungen = new Dictionary<Common.Interface.Sprache, string>();
			}
			if (artikel.KurzBeschreibungen == null)
			{
				artikel.KurzBeschreibungen = new Dictionary<Common.Interface.Sprache, string>();
			}
			if (artikel.Bezeichnungen == null)
			{
				artikel.Bezeichnungen = new Dictionary<Common.Interface.Sprache, string>();
			}
			foreach (var language in supportedLanguages)
			{
				var sprache = TSpracheUsed.GetSpracheByIso(wawi, language);
				// A language that TSpracheUsed cannot resolve is skipped, and its dictionary
				// entries stay as they were.
				if (sprache == null)
				{
					continue;
				}
				if (sprache.Standard)
				{
					string tmp;
					// For the standard language, an entry that is absent or empty is filled from
					// the article's single Beschreibung or KurzBeschreibung. Non-empty entries are
					// kept.
					if (artikel.Beschreibungen.TryGetValue(sprache, out tmp) == false || tmp.IsNullOrEmpty())
					{
						artikel.Beschreibungen[sprache] = artikel.Beschreibung;
					}
					if (artikel.KurzBeschreibungen.TryGetValue(sprache, out tmp) == false || tmp.IsNullOrEmpty())
					{
						artikel.KurzBeschreibungen[sprache] = artikel.KurzBeschreibung;
					}
				}
				else
				{
					// des and kdes record which text is missing, so one query serves both.
					// Example: the long text is present and the short text is absent, which gives
					// des false and kdes true, so only KurzBeschreibungen is set from the row.
					bool des = artikel.Beschreibungen.TryGetValue(sprache, out string tmp) == false || tmp.IsNullOrEmpty();
					bool kdes = artikel.KurzBeschreibungen.TryGetValue(sprache, out tmp) == false || tmp.IsNullOrEmpty();
					if (des || kdes)
					{
						var beschr = wawi.Select<TArtikelText>()
							.Where(TArtikelText.Columns.Artikel, artikel.WawiId)
							.WhereRaw(TArtikelText.Columns.KurzBeschreibung, "is not null")
							.WhereRaw(TArtikelText.Columns.Beschreibung, "is not null")
							.Where(TArtikelText.Columns.Sprache, sprache.WawiId)
							.ExecuteFirst();
						// With no row whose two text columns are both non-null, the entries for
						// this language stay absent or empty.
						if (beschr != null)
						{
							if (des)
							{
								artikel.Beschreibungen[sprache] = beschr.Beschreibung;
							}
							if (kdes)
							{
								artikel.KurzBeschreibungen[sprache] = beschr.KurzBeschreibung;
							}
						}
					}
				}
			}
		}

		public static void SaveBeschreibung(DatabaseConnector wawi, Artikel artikel, Common.Interface.Sprache sprache)
		{
			var beschr = wawi.Select<TArtikelText>()
				.Where(TArtikelText.Columns.Artikel, artikel.WawiId)
				.Where(TArtikelText.Columns.Sprache, sprache.WawiId)
				.ExecuteFirst()
				?? new TArtikelText() { Artikel = (int)artikel.WawiId, Sprache = (int)sprache.WawiId };
			// Only the long text is copied, taken from the article's single Beschreibung and not
			// from its per-language dictionary. The other text column of an existing row keeps its
			// loaded value.
			beschr.Beschreibung = artikel.Beschreibung;
			wawi.Save(beschr);
		}
		public static void SaveKurzBeschreibung(DatabaseConnector wawi, Artikel artikel, Common.Interface.Sprache sprache)
		{
			var beschr = wawi.Select<TArtikelText>()
				.Where(TArtikelText.Columns.Artikel, artikel.WawiId)
				.Where(TArtikelText.Columns.Sprache, sprache.WawiId)
				.ExecuteFirst()
				?? new TArtikelText() { Artikel = (int)artikel.WawiId, Sprache = (int)sprache.WawiId };
			beschr.KurzBeschreibung = artikel.KurzBeschreibung;
			wawi.Save(beschr);
		}
    }
}
