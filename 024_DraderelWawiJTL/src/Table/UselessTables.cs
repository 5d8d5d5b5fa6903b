/*
 * Maps three JTL Wawi tables to row classes built on WawiTable. Each class numbers its columns in
 * an enum, binds each number to a database column name in RegisterColumns, and exposes typed
 * properties that read and write through the base indexer. TAttribut also turns an article's
 * attribute rows into ArtikelAttribut entries. AddAttribute loads all rows of the article, pairs
 * "tab N name" rows with their "tabN inhalt" partners, and resolves values through GetValue and
 * per-language texts through GetValues. TBestellpos and TBestellStueckliste offer static lookups
 * of order positions and their bill-of-material rows by id, order id or unique string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.Table
{
	/// <summary>
	/// Übersetzung tAttribut
	/// </summary>
	[Serializable]
	public sealed class TAttribut : WawiTable, ITransformable<ArtikelAttribut>
	{
		/// <summary>
		/// Public column indexes, usable in Where filters by other code. Each value must equal the
		/// index passed to RegisterColumn for the same column, or properties and filters address
		/// the wrong field.
		/// </summary>
		public enum Columns
		{
			ID = 0, Artikel = 1, Kategorie = 2, String = 3, Text = 4, Int = 5, Float = 6, Name = 7, Internet = 8, Pos = 9, Druck = 10
		}

		public TAttribut()
			: base(typeof(Columns))
		{ }

		public override string TableName { get { return "tattribut"; } }
		/// <summary>
		/// The five key properties hold foreign keys into the value tables. GetValue and GetValues
		/// treat a key of 0 or less as "no value of that kind".
		/// </summary>
		public long Artikel { get { return GetValue<long>((int)Columns.Artikel); } set { this[(int)Columns.Artikel] = value; } }
		public long Kategorie { get { return GetValue<long>((int)Columns.Kategorie); } set { this[(int)Columns.Kategorie] = value; } }
		public long String { get { return GetValue<long>((int)Columns.String); } set { this[(int)Columns.String] = value; } }
		public long Text { get { return GetValue<long>((int)Columns.Text); } set { this[(int)Columns.Text] = value; } }
		public long Int { get { return GetValue<long>((int)Columns.Int); } set { this[(int)Columns.Int] = value; } }
		public long Float { get { return GetValue<long>((int)Columns.Float); } set { this[(int)Columns.Float] = value; } }
		/// <summary>
		/// String columns are cast from the raw indexer value instead of going through GetValue.
		/// </summary>
		public string Name { get { return (string)this[(int)Columns.Name]; } set { this[(int)Columns.Name] = value; } }
		public string Internet { get { return (string)this[(int)Columns.Internet]; } set { this[(int)Columns.Internet] = value; } }
		public int Pos { get { return GetValue<int>((int)Columns.Pos); } set { this[(int)Columns.Pos] = value; } }
		public byte Druck { get { return GetValue<byte>((int)Columns.Druck); } set { this[(int)Columns.Druck] = value; } }

		protected override void RegisterColumns()
		{
			RegisterColumn(0, "kAttribut");
			RegisterColumn(1, "kArtikel");
			RegisterColumn(2, "kKategorie");
			RegisterColumn(3, "kString");
			RegisterColumn(4, "kText");
			RegisterColumn(5, "kInt");
			RegisterColumn(6, "kFloat");
			RegisterColumn(7, "cName");
			RegisterColumn(8, "cInternet");
			RegisterColumn(9, "nPos");
			RegisterColumn(10, "nDruck");
		}

		/// <summary>
		/// Attributes are only appended to artikel.ArtikelAttribute, which is created empty if
		/// null. One query loads every attribute row of the article, so the partner search for tab
		/// rows runs in memory over that list.
		/// </summary>
		public static void AddAttribute(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel, List<Sprache> supportedLanguages)
		{
			List<TAttribut> tAttribute = wawi.Select<TAttribut>().Where(Columns.Artikel, artikel.WawiId).Execute();
			foreach (TAttribut tAttribut in tAttribute)
			{
				string name = tAttribut.Name;
				if (name == null)
					continue;

				string nameLower = name.ToLower();
				// Example: "Tab2 Name" lowers to "tab2 name", the first digit run is "2", and the
				// partner searched for is a row whose lowered name equals "tab2 inhalt". Titel
				// comes from the name row's value, Wert from the partner's value, and Tab is 2.
				if (nameLower.Contains("tab") && nameLower.Contains("name"))
				{
					// With no digits in the name the match is empty, and the search name becomes
					// "tab inhalt".
					string tabInTitle = Regex.Match(name, "\\d+").Value;
					string searchName = "tab" + tabInTitle + " inhalt";
					TAttribut tSecondAttribut = tAttribute.Find(x => x.Name != null && x.Name.ToLower().Equals(searchName));
					if (tSecondAttribut != null)
					{
						// If building the entry throws, for example Convert.ToInt16 on an empty or
						// too long digit run, the object initializer never assigns the variable.
						// The empty entry created here is kept, and the warning is logged.
						var artikelAttribut = new ArtikelAttribut();
						try
						{
							artikelAttribut = new ArtikelAttribut()
							{
								WawiId = tAttribut.Id,
								Titel = GetValue(tAttribut, wawi),
								Wert = GetValue(tSecondAttribut, wawi),
								Werte = GetValues(tAttribut, wawi, supportedLanguages),
								Tab = System.Convert.ToInt16(tabInTitle)
							};
						}
						catch (Exception ex)
						{
							Log.Warning(ex);
						}

						if (artikel.ArtikelAttribute == null)
							artikel.ArtikelAttribute = new List<ArtikelAttribut>();

						// Besides needing a title, a value and a positive tab, the entry is added
						// only if no existing attribute has both the same Titel and the same Wert.
						// An entry matching only one of the two is still added.
						if (artikelAttribut.Titel.HasContent()
							&& artikelAttribut.Wert.HasContent()
							&& artikelAttribut.Tab > 0
							&& artikel.ArtikelAttribute.All(attribut => !attribut.Titel.Equals(artikelAttribut.Titel) || !attribut.Wert.Equals(artikelAttribut.Wert)))
						{
							artikel.ArtikelAttribute.Add(artikelAttribut);
						}
					}
				}
				else if (!nameLower.Contains("tab") && !nameLower.Contains("inhalt") && !nameLower.Contains("ampel_text_") && !nameLower.Contains("meta_"))
				{
					// Here the raw row name is the title, unlike the tab branch where the title is
					// a looked-up value.
					var artikelAttribut = new ArtikelAttribut()
					{
						WawiId = tAttribut.Id,
						Titel = tAttribut.Name,
						Wert = GetValue(tAttribut, wawi),
						Werte = GetValues(tAttribut, wawi, supportedLanguages)
					};

					if (artikelAttribut.Titel.HasContent() && artikelAttribut.Wert.HasContent())
					{
						if (artikel.ArtikelAttribute == null)
							artikel.ArtikelAttribute = new List<ArtikelAttribut>();

						// ArtikelMerkmale is created so the duplicate check below can run. Entries
						// are still only added to ArtikelAttribute.
						if (artikel.ArtikelMerkmale == null)
							artikel.ArtikelMerkmale = new List<ArtikelAttribut>();

						// A plain attribute is skipped if either list already holds an entry with
						// equal Titel and equal Wert.
						if (artikel.ArtikelMerkmale.All(merkmal => !merkmal.Titel.Equals(artikelAttribut.Titel) || !merkmal.Wert.Equals(artikelAttribut.Wert))
							&& artikel.ArtikelAttribute.All(attribut => !attribut.Titel.Equals(artikelAttribut.Titel) || !attribut.Wert.Equals(artikelAttribut.Wert)))
						{
							artikel.ArtikelAttribute.Add(artikelAttribut);
						}
					}
				}
			}
		}

		/// <summary>
		/// The value tables are tried in a fixed order: string, text, int, then float. The first
		/// positive key whose row exists wins. A positive key with no matching row falls through to
		/// the next kind, and null is returned when nothing matches. Int and float values come back
		/// as their ToString form.
		/// </summary>
		private static string GetValue(TAttribut tAttribut, DatabaseConnector wawi)
		{
			if (tAttribut.String > 0)
			{
				TString tStringWawiValue = wawi.Select<TString>().Where(TString.Columns.ID, tAttribut.String).ExecuteFirst();
				if (tStringWawiValue != null)
					return tStringWawiValue.Value;
			}

			if (tAttribut.Text > 0)
			{
				TTextattr tTextattrWawiValue = wawi.Select<TTextattr>().Where(TTextattr.Columns.ID, tAttribut.Text).ExecuteFirst();
				if (tTextattrWawiValue != null)
					return tTextattrWawiValue.Value;
			}

			if (tAttribut.Int > 0)
			{
				TInt tIntWawiValue = wawi.Select<TInt>().Where(TInt.Columns.ID, tAttribut.Int).ExecuteFirst();
				if (tIntWawiValue != null)
					return tIntWawiValue.Value.ToString();
			}

			if (tAttribut.Float > 0)
			{
				TFloat tFloatWawiValue = wawi.Select<TFloat>().Where(TFloat.Columns.ID, tAttribut.Float).ExecuteFirst();
				if (tFloatWawiValue != null)
					return tFloatWawiValue.Value.ToString();
			}

			return null;
		}

		/// <summary>
		/// Builds per-language values from the language tables of the string and text kinds only.
		/// Int and float attributes always yield an empty dictionary, as does an empty
		/// supportedLanguages list.
		/// </summary>
		private static Dictionary<Sprache, string> GetValues(TAttribut tAttribut, DatabaseConnector wawi, List<Sprache> supportedLanguages)
		{
			var values = new Dictionary<Sprache, string>();
			if (tAttribut.String > 0)
			{
				foreach (var language in supportedLanguages)
				{
					// Each supported language is resolved to a Sprache by ISO code. Languages that
					// do not resolve are skipped.
					Sprache sprache = TSpracheUsed.GetSpracheByIso(wawi, language);
					if (sprache == null)
						continue;

					// Only rows with a non-null value for this key and language are read.
					TStringSprache tStringWawiValue = wawi.Select<TStringSprache>().Where(TStringSprache.Columns.String, tAttribut.String).WhereRaw(TStringSprache.Columns.Value, "is not null").Where(TStringSprache.Columns.Sprache, sprache.WawiId).ExecuteFirst();
					// The standard language is left out of the dictionary even when a row exists;
					// its value is what GetValue returns.
					if (tStringWawiValue != null && !sprache.Standard)
					{
						values[sprache] = tStringWawiValue.Value;
					}
				}
			}

			// This loop runs after the string loop, so if both keys are positive, a text value
			// replaces the string value for the same language.
			if (tAttribut.Text > 0)
			{
				foreach (var language in supportedLanguages)
				{
					Sprache sprache = TSpracheUsed.GetSpracheByIso(wawi, language);
					if (sprache == null)
						continue;

					TTextattrSprache tTextAttrWawiValue = wawi.Select<TTextattrSprache>().Where(TTextattrSprache.Columns.TextAttr, tAttribut.Text).WhereRaw(TTextattrSprache.Columns.Value, "is not null").Where(TTextattrSprache.Columns.Sprache, sprache.WawiId).ExecuteFirst();
					if (tTextAttrWawiValue != null && !sprache.Standard)
					{
						values[sprache] = tTextAttrWawiValue.Value;
					}
				}
			}

			return values;
		}

		/// <summary>
		/// Carries only id and name. Titel is the raw row name, and Wert, Werte and Tab stay unset,
		/// unlike the entries built by AddAttribute.
		/// </summary>
		public ArtikelAttribut Convert()
		{
			return new ArtikelAttribut()
			{
				WawiId = Id,
				Titel = Name
			};
		}
	}

	/// <summary>
	/// Übersetzung tbestellpos
	/// </summary>
	[Serializable]
	public sealed class TBestellpos : WawiTable
	{
		/// <summary>
		/// Private here, so column filters are only built inside this class. The indexes must match
		/// the RegisterColumn calls below.
		/// </summary>
		private enum Columns
		{
			ID = 0, Artikel_kArtikel = 1, Bestellung_kBestellung = 2, VKPreis = 3, MwSt = 4, Anzahl = 5, Rabatt = 6, String = 7, VKNetto = 8, ArtNr = 9, Type = 10, Hinweis = 11, HatUpload = 12, Unique = 13, Konfigitem = 14, Dropshipping = 15, EKNetto = 16, OrderItemId = 17, ItemID = 18, TransactionID = 19, AmazonBestellungPos = 20, Sort = 21, BestellStueckliste = 22, Einheit = 23
		}

		public TBestellpos()
			: base(typeof(Columns))
		{ }

		public override string TableName { get { return "tbestellpos"; } }
		public long Artikel_kArtikel { get { return GetValue<long>((int)Columns.Artikel_kArtikel); } set { this[(int)Columns.Artikel_kArtikel] = value; } }
		public long Bestellung_kBestellung { get { return GetValue<long>((int)Columns.Bestellung_kBestellung); } set { this[(int)Columns.Bestellung_kBestellung] = value; } }
		public float VKPreis { get { return GetValue<float>((int)Columns.VKPreis); } set { this[(int)Columns.VKPreis] = value; } }
		public float MwSt { get { return GetValue<float>((int)Columns.MwSt); } set { this[(int)Columns.MwSt] = value; } }
		public decimal Anzahl { get { return GetValue<decimal>((int)Columns.Anzahl); } set { this[(int)Columns.Anzahl] = value; } }
		public float Rabatt { get { return GetValue<float>((int)Columns.Rabatt); } set { this[(int)Columns.Rabatt] = value; } }
		public string String { get { return (string)this[(int)Columns.String]; } set { this[(int)Columns.String] = value; } }
		public float VKNetto { get { return GetValue<float>((int)Columns.VKNetto); } set { this[(int)Columns.VKNetto] = value; } }
		public string ArtNr { get { return (string)this[(int)Columns.ArtNr]; } set { this[(int)Columns.ArtNr] = value; } }
		/// <summary>
		/// Stored as an int in the row and cast to and from BestellposType on access.
		/// </summary>
		public BestellposType Type { get { return (BestellposType)GetValue<int>((int)Columns.Type); } set { this[(int)Columns.Type] = (int)value; } }
		public string Hinweis { get { return (string)this[(int)Columns.Hinweis]; } set { this[(int)Columns.Hinweis] = value; } }
		public int HatUpload { get { return GetValue<int>((int)Columns.HatUpload); } set { this[(int)Columns.HatUpload] = value; } }
		public string Unique { get { return (string)this[(int)Columns.Unique]; } set { this[(int)Columns.Unique] = value; } }
		public long Konfigitem { get { return GetValue<long>((int)Columns.Konfigitem); } set { this[(int)Columns.Konfigitem] = value; } }
		public byte Dropshipping { get { return GetValue<byte>((int)Columns.Dropshipping); } set { this[(int)Columns.Dropshipping] = value; } }
		public float EKNetto { get { return GetValue<float>((int)Columns.EKNetto); } set { this[(int)Columns.EKNetto] = value; } }
		public string OrderItemId { get { return (string)this[(int)Columns.OrderItemId]; } set { this[(int)Columns.OrderItemId] = value; } }
		public string ItemID { get { return (string)this[(int)Columns.ItemID]; } set { this[(int)Columns.ItemID] = value; } }
		public string TransactionID { get { return (string)this[(int)Columns.TransactionID]; } set { this[(int)Columns.TransactionID] = value; } }
		public int AmazonBestellungPos { get { return GetValue<int>((int)Columns.AmazonBestellungPos); } set { this[(int)Columns.AmazonBestellungPos] = value; } }
		public int Sort { get { return GetValue<int>((int)Columns.Sort); } set { this[(int)Columns.Sort] = value; } }
		public int BestellStueckliste { get { return GetValue<int>((int)Columns.BestellStueckliste); } set { this[(int)Columns.BestellStueckliste] = value; } }
		public string Einheit { get { return (string)this[(int)Columns.Einheit]; } set { this[(int)Columns.Einheit] = value; } }

		protected override void RegisterColumns()
		{
			RegisterColumn(0, "kBestellPos");
			RegisterColumn(1, "tArtikel_kArtikel");
			RegisterColumn(2, "tBestellung_kBestellung");
			RegisterColumn(3, "fVKPreis");
			RegisterColumn(4, "fMwSt");
			RegisterColumn(5, "nAnzahl");
			RegisterColumn(6, "fRabatt");
			RegisterColumn(7, "cString");
			RegisterColumn(8, "fVKNetto");
			RegisterColumn(9, "cArtNr");
			RegisterColumn(10, "nType");
			RegisterColumn(11, "cHinweis");
			RegisterColumn(12, "nHatUpload");
			RegisterColumn(13, "cUnique");
			RegisterColumn(14, "kKonfigitem");
			RegisterColumn(15, "nDropshipping");
			RegisterColumn(16, "fEKNetto");
			RegisterColumn(17, "cOrderItemId");
			RegisterColumn(18, "cItemID");
			RegisterColumn(19, "cTransactionID");
			RegisterColumn(20, "kAmazonBestellungPos");
			RegisterColumn(21, "nSort");
			RegisterColumn(22, "kBestellStueckliste");
			RegisterColumn(23, "cEinheit");
		}

		/// <summary>
		/// Ids of 0 or less return null without a query. When bWithoutCache is set, WithoutCache is
		/// called on the query before it runs.
		/// </summary>
		public static TBestellpos GetById(DatabaseConnector wawi, int id, bool bWithoutCache = false)
		{
			if (id <= 0)
				return null;

			var action = wawi.Select<TBestellpos>().Where(Columns.ID, id);
			if (bWithoutCache)
				action.WithoutCache();

			return action.ExecuteFirst();
		}

        /// <summary>
        /// Reads only the article column of the position. Returns null for ids of 0 or less, or
        /// when no row matches.
        /// </summary>
        public static long? GetArtikelIdById(DatabaseConnector wawi, int id, bool bWithoutCache = false)
        {
            if (id <= 0)
                return null;

            var action = wawi.Select<TBestellpos>().ExplicitColumns(Columns.Artikel_kArtikel).Where(Columns.ID, id);
            if (bWithoutCache)
                action.WithoutCache();

            return action.ExecuteFirst()?.Artikel_kArtikel;
        }

		/// <summary>
		/// Order ids of 0 or less yield an empty list without a query. Each flag adds one more
		/// condition to the same query: a positive article id, or type Artikel.
		/// </summary>
		public static List<TBestellpos> GetByBestellungId(DatabaseConnector wawi, long bestellungId, bool onlyWithArtikelIds = false, bool onlyTypeArtikel = false)
		{
			if (bestellungId <= 0)
				return new List<TBestellpos>();

			var action = wawi.Select<TBestellpos>().Where(Columns.Bestellung_kBestellung, bestellungId);
            if (onlyWithArtikelIds)
                action.Where(Columns.Artikel_kArtikel, ">", 0);
			if (onlyTypeArtikel)
				action.Where(Columns.Type, Convert.ToInt32(BestellposType.Artikel));

			return action.Execute();
		}

		/// <summary>
		/// Same filters as GetByBestellungId, but only the article and quantity columns are loaded.
		/// Each row is projected to a tuple, so a row with no article reports ArtikelId 0 unless
		/// onlyWithArtikelIds is set.
		/// </summary>
		public static List<(long ArtikelId, decimal Anzahl)> GetArtikelIdAnzahlByBestellungId(DatabaseConnector wawi, long bestellungId, bool onlyWithArtikelIds = false, bool onlyTypeArtikel = false)
		{
			if (bestellungId <= 0)
				return new List<(long ArtikelId, decimal Anzahl)>();

			var action = wawi.Select<TBestellpos>().ExplicitColumns(Columns.Artikel_kArtikel, Columns.Anzahl).Where(Columns.Bestellung_kBestellung, bestellungId);
			if (onlyWithArtikelIds)
				action.Where(Columns.Artikel_kArtikel, ">", 0);
			if (onlyTypeArtikel)
				action.Where(Columns.Type, Convert.ToInt32(BestellposType.Artikel));

			return action.Execute().Select(x => (x.Artikel_kArtikel, x.Anzahl)).ToList();
		}

		/// <summary>
		/// Only negative ids are rejected here, so an order id of 0 is still queried, unlike
		/// GetByBestellungId.
		/// </summary>
		public static bool ExistsAnyByBestellungId(DatabaseConnector wawi, long bestellungId)
		{
			if (bestellungId < 0)
				return false;

			return GetFirstIdByBestellungId(wawi, bestellungId) != null;
		}

		/// <summary>
		/// Loads just the id column of the first matching position. Callers use it only to test
		/// whether a row exists.
		/// </summary>
		private static long? GetFirstIdByBestellungId(DatabaseConnector wawi, long bestellungId)
		{
			if (bestellungId < 0)
				return null;

			return wawi.Select<TBestellpos>().ExplicitColumns(Columns.ID).Where(Columns.Bestellung_kBestellung, bestellungId).ExecuteFirst()?.Id;
		}

		/// <summary>
		/// A null or empty unique string returns false without touching the database.
		/// </summary>
		public static bool ExistsAnyByUnique(DatabaseConnector wawi, string sUnique)
		{
			if (sUnique.IsNullOrEmpty())
				return false;

			return GetFirstIdByUnique(wawi, sUnique) != null;
		}

		/// <summary>
		/// Matches cUnique exactly and returns the id of the first position found, or null when
		/// none matches.
		/// </summary>
		private static long? GetFirstIdByUnique(DatabaseConnector wawi, string sUnique)
		{
			if (sUnique.IsNullOrEmpty())
				return null;

			return wawi.Select<TBestellpos>().ExplicitColumns(Columns.ID).Where(Columns.Unique, sUnique).ExecuteFirst()?.Id;
		}
	}

	/// <summary>
	/// Übersetzung tBestellStueckliste
	/// </summary>
	[Serializable]
	public sealed class TBestellStueckliste : WawiTable
	{
		/// <summary>
		/// There is no id column; the row is described only by its position, bill of materials,
		/// article and quantity.
		/// </summary>
		private enum Columns
		{
			BestellPos = 0, Stueckliste = 1, Artikel = 2, Anzahl = 3
		}

		public TBestellStueckliste()
			: base(typeof(Columns))
		{ }

		public override string TableName { get { return "tBestellStueckliste"; } }
		/// <summary>
		/// Tells the base class that this table has no own id column, matching the enum above.
		/// </summary>
		public override bool HasId { get { return false; } }
		public int BestellPos { get { return GetValue<int>((int)Columns.BestellPos); } set { this[(int)Columns.BestellPos] = value; } }
		public int Stueckliste { get { return GetValue<int>((int)Columns.Stueckliste); } set { this[(int)Columns.Stueckliste] = value; } }
		public int Artikel { get { return GetValue<int>((int)Columns.Artikel); } set { this[(int)Columns.Artikel] = value; } }
		public float Anzahl { get { return GetValue<float>((int)Columns.Anzahl); } set { this[(int)Columns.Anzahl] = value; } }

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.BestellPos, "kBestellPos");
			RegisterColumn((int)Columns.Stueckliste, "kStueckliste");
			RegisterColumn((int)Columns.Artikel, "kArtikel");
			RegisterColumn((int)Columns.Anzahl, "fAnzahl");
		}

		/// <summary>
		/// Returns every bill-of-material row of one order position. No id check is made before
		/// querying, so any value, including 0 or negatives, is sent to the database.
		/// </summary>
		public static IEnumerable<TBestellStueckliste> GetByBestellPosId(DatabaseConnector wawi, long bestellposId)
		{
			return wawi.Select<TBestellStueckliste>().Where(Columns.BestellPos, bestellposId).Execute();
		}
	}
}
