/*
 * Maps rows of the tAttribut table to a typed object whose properties read and write numbered
 * column slots, with RegisterColumns tying each slot to a database column name and the private
 * Columns enum naming the same slots for query building. Static helpers build select actions on a
 * DatabaseConnector to find attributes by id, id list, group name or localized name, some through
 * the cached execute path and some going straight to the database. The create methods hand
 * attribute creation to a stored-procedure wrapper, then resolve the new id by name through
 * TAttributSprache and link it to a shop through TAttributShop, logging and swallowing any
 * exception. CreateNewEigenesFeldGruppe instead inserts a row itself after searching for an
 * identical one, and returns its id or -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
	[Serializable]
	public sealed class TAttribut : WawiTable
	{
		public override string TableName
		{
			get
			{
				return "tAttribut";
			}
		}

		/// <summary>
		/// The Columns enum is handed to the base; its implicit values (Id = 0 up to IstPflichtfeld
		/// = 13) match the slot numbers used by the properties and by RegisterColumns, so a new
		/// column must be added to all three with the same index.
		/// </summary>
		public TAttribut() : base(typeof(TAttribut.Columns))
		{
		}

		/// <summary>
		/// Flag columns are held as byte, not bool, and the queries below compare them with 0 and
		/// 1.
		/// </summary>
		public byte IstMehrsprachig
		{
			get
			{
				return base.GetValue<byte>(1);
			}
			set
			{
				base[1] = value;
			}
		}

		public byte IstFreifeld
		{
			get
			{
				return base.GetValue<byte>(2);
			}
			set
			{
				base[2] = value;
			}
		}

		public int Sortierung
		{
			get
			{
				return base.GetValue<int>(3);
			}
			set
			{
				base[3] = value;
			}
		}

		/// <summary>
		/// String properties cast the raw slot value instead of calling GetValue: a null slot
		/// yields null, and a slot holding a non-string value throws InvalidCastException.
		/// </summary>
		public string Beschreibung
		{
			get
			{
				return (string)this[4];
			}
			set
			{
				this[4] = value;
			}
		}

		public byte Bezugstyp
		{
			get
			{
				return base.GetValue<byte>(5);
			}
			set
			{
				base[5] = value;
			}
		}

		public byte Ausgabeweg
		{
			get
			{
				return base.GetValue<byte>(6);
			}
			set
			{
				base[6] = value;
			}
		}

		public byte IstStandard
		{
			get
			{
				return base.GetValue<byte>(7);
			}
			set
			{
				base[7] = value;
			}
		}

		/// <summary>
		/// Stored as an int in column kFeldTyp; GetIdsByGruppenName filters on 5 and
		/// CreateNewEigenesFeldGruppe writes 3.
		/// </summary>
		public int FeldTyp
		{
			get
			{
				return base.GetValue<int>(8);
			}
			set
			{
				base[8] = value;
			}
		}

		public string RegEx
		{
			get
			{
				return (string)this[9];
			}
			set
			{
				this[9] = value;
			}
		}

		public string GruppeName
		{
			get
			{
				return (string)this[10];
			}
			set
			{
				this[10] = value;
			}
		}

		public byte ReadOnly
		{
			get
			{
				return base.GetValue<byte>(11);
			}
			set
			{
				base[11] = value;
			}
		}

		public byte AktivFuerArtikelOhneWarengruppe
		{
			get
			{
				return base.GetValue<byte>(12);
			}
			set
			{
				base[12] = value;
			}
		}

		public byte IstPflichtfeld
		{
			get
			{
				return base.GetValue<byte>(13);
			}
			set
			{
				base[13] = value;
			}
		}

		/// <summary>
		/// Slot 0 is the key column kAttribut; this class declares no property for it, and the Id
		/// read by the static methods below is not declared here.
		/// </summary>
		protected override void RegisterColumns()
		{
			base.RegisterColumn(0, "kAttribut");
			base.RegisterColumn(1, "nIstMehrsprachig");
			base.RegisterColumn(2, "nIstFreifeld");
			base.RegisterColumn(3, "nSortierung");
			base.RegisterColumn(4, "cBeschreibung");
			base.RegisterColumn(5, "nBezugstyp");
			base.RegisterColumn(6, "nAusgabeweg");
			base.RegisterColumn(7, "nIstStandard");
			base.RegisterColumn(8, "kFeldTyp");
			base.RegisterColumn(9, "cRegEx");
			base.RegisterColumn(10, "cGruppeName");
			base.RegisterColumn(11, "nReadOnly");
			base.RegisterColumn(12, "nAktivFuerArtikelOhneWarengruppe");
			base.RegisterColumn(13, "nIstPflichtfeld");
		}

		/// <summary>
		/// Goes through CachedExecuteFirst, so a cached row may be returned; unlike GetAttributFull
		/// it does not require Bezugstyp 0.
		/// </summary>
		public static TAttribut GetById(Draderel.Common.Database.DatabaseConnector wawi, long id)
		{
			Draderel.Common.Database.SelectAction<TAttribut> select = wawi.Select<TAttribut>().Where(TAttribut.Columns.Id, id, false);
			return TableObject.CachedExecuteFirst<TAttribut>(wawi, select);
		}

		/// <summary>
		/// Returns only those of the given ids that exist in the table, widened to long, by
		/// selecting just the Id column. A null argument throws, and an empty sequence returns an
		/// empty list without querying. Example: ids {3, 7, 9} where only 3 and 9 exist gives a
		/// list holding 3 and 9.
		/// </summary>
		public static List<long> GetIdsByIds(Draderel.Common.Database.DatabaseConnector wawi, IEnumerable<int> ids)
		{
			if (ids == null)
			{
				throw new ArgumentNullException("ids");
			}
			// Materialized once so the emptiness check and the WhereIn do not enumerate the
			// caller's sequence twice.
			List<int> idsToList = ids.ToList<int>();
			if (!idsToList.Any<int>())
			{
				return new List<long>();
			}
			Draderel.Common.Database.SelectAction<TAttribut> select = wawi.Select<TAttribut>().ExplicitColumns(new Enum[]
			{
				TAttribut.Columns.Id
			}).WhereIn(TAttribut.Columns.Id, idsToList);
			return (from x in TableObject.CachedExecute<TAttribut>(wawi, @select)
			select x.Id).ToList<long>();
		}

		/// <summary>
		/// Unlike GetIdsByIds, null gives an empty list instead of throwing, and an empty sequence
		/// is passed on to WhereIn as is; all columns are loaded.
		/// </summary>
		private static List<TAttribut> GetByIds(Draderel.Common.Database.DatabaseConnector wawi, IEnumerable<int> ids)
		{
			if (ids == null)
			{
				return new List<TAttribut>();
			}
			Draderel.Common.Database.SelectAction<TAttribut> select = wawi.Select<TAttribut>().WhereIn(TAttribut.Columns.Id, ids);
			return TableObject.CachedExecute<TAttribut>(wawi, select);
		}

		public static List<TAttribut> GetFromIds(Draderel.Common.Database.DatabaseConnector wawi, IEnumerable<int> ids)
		{
			return TAttribut.GetByIds(wawi, ids);
		}

		/// <summary>
		/// Only attributes with FeldTyp 5, IstStandard 0, IstMehrsprachig 1 and Bezugstyp 0 in
		/// exactly the given group are counted, and only their ids are loaded.
		/// </summary>
		public static List<long> GetIdsByGruppenName(Draderel.Common.Database.DatabaseConnector wawi, string sGruppenName)
		{
			Draderel.Common.Database.SelectAction<TAttribut> select = wawi.Select<TAttribut>().ExplicitColumns(new Enum[]
			{
				TAttribut.Columns.Id
			}).Where(TAttribut.Columns.FeldTyp, 5, false).Where(TAttribut.Columns.IstStandard, 0, false).Where(TAttribut.Columns.IstMehrsprachig, 1, false).Where(TAttribut.Columns.Bezugstyp, 0, false).Where(TAttribut.Columns.GruppeName, sGruppenName, false);
			return (from x in TableObject.CachedExecute<TAttribut>(wawi, @select)
			select x.Id).ToList<long>();
		}

		/// <summary>
		/// Creation and shop linking share one try block, so an exception from either is only
		/// logged and the caller gets no signal of failure. Linking happens only for a non-null
		/// shop with a positive WawiId, and the id is looked up bypassing the cache so the
		/// attribute written just before is found.
		/// </summary>
		public static void CreateNewWawiAttribute(Draderel.Common.Database.DatabaseConnector wawi, Draderel.Common.Interface.WawiShop wawiShop, string name, string beschreibung, List<string> werte, string gruppe = "unicorn 2", Draderel.Common.Interface.Sprache sprache = null)
		{
			try
			{
				Draderel.Wawi.JTL.Procedures.Wawi.AddOrUpdateAttribut(wawi, gruppe, name, beschreibung, werte, sprache, false);
				if (wawiShop != null && wawiShop.WawiId > 0L)
				{
					long? attributId = TAttribut.GetAttributId(wawi, name, true);
					if (attributId != null)
					{
						TAttributShop.GetOrCreate(wawi, attributId.Value, wawiShop.WawiId);
					}
				}
			}
			catch (Exception exception)
			{
				Draderel.Common.Logging.Log.Warning(exception);
			}
		}

		public static int CreateNewEigenesFeldGruppe(Draderel.Common.Database.DatabaseConnector wawi)
		{
			// This template is both the row to insert and the source of every filter value in the
			// two searches below, so changing a property here also changes which existing row
			// counts as a match; AktivFuerArtikelOhneWarengruppe and IstPflichtfeld are neither
			// set nor compared.
			TAttribut tAttribut = new TAttribut
			{
				IstMehrsprachig = 0,
				IstFreifeld = 1,
				Sortierung = 1,
				Beschreibung = string.Empty,
				Bezugstyp = 0,
				Ausgabeweg = 2,
				IstStandard = 0,
				FeldTyp = 3,
				RegEx = string.Empty,
				GruppeName = "unicorn 2 Warnungen",
				ReadOnly = 0
			};
			TAttribut tAttribut2;
			try
			{
				// Ordered by Id descending and bypassing the cache, so among identical rows the
				// one with the highest id is taken, including rows added since the last cached
				// read.
				tAttribut2 = wawi.Select<TAttribut>().ExplicitColumns(new Enum[]
				{
					TAttribut.Columns.Id
				}).WithoutCache().OrderByDesc(TAttribut.Columns.Id).Where(TAttribut.Columns.IstMehrsprachig, tAttribut.IstMehrsprachig, false).Where(TAttribut.Columns.IstFreifeld, tAttribut.IstFreifeld, false).Where(TAttribut.Columns.Sortierung, tAttribut.Sortierung, false).Where(TAttribut.Columns.Beschreibung, tAttribut.Beschreibung, false).Where(TAttribut.Columns.Bezugstyp, tAttribut.Bezugstyp, false).Where(TAttribut.Columns.Ausgabeweg, tAttribut.Ausgabeweg, false).Where(TAttribut.Columns.IstStandard, tAttribut.IstStandard, false).Where(TAttribut.Columns.FeldTyp, tAttribut.FeldTyp, false).Where(TAttribut.Columns.RegEx, tAttribut.RegEx, false).Where(TAttribut.Columns.GruppeName, tAttribut.GruppeName, false).Where(TAttribut.Columns.ReadOnly, tAttribut.ReadOnly, false).ExecuteFirst();
			}
			catch (Exception exception)
			{
				Draderel.Common.Logging.Log.Warning(exception);
				return -1;
			}
			if (tAttribut2 != null)
			{
				// The long id is narrowed with a plain cast; in the default unchecked context an
				// id above int.MaxValue would wrap.
				return (int)tAttribut2.Id;
			}
			try
			{
				// Insert is not used to obtain the new key here, which is why the same search is
				// run again afterwards.
				wawi.Insert(tAttribut);
			}
			catch (Exception exception)
			{
				Draderel.Common.Logging.Log.Warning(exception);
				return -1;
			}
			try
			{
				// Repeats the search; because of the descending order the newest matching row is
				// returned, which is the one just inserted unless an identical row with a higher
				// id was added in the meantime.
				tAttribut2 = wawi.Select<TAttribut>().ExplicitColumns(new Enum[]
				{
					TAttribut.Columns.Id
				}).WithoutCache().OrderByDesc(TAttribut.Columns.Id).Where(TAttribut.Columns.IstMehrsprachig, tAttribut.IstMehrsprachig, false).Where(TAttribut.Columns.IstFreifeld, tAttribut.IstFreifeld, false).Where(TAttribut.Columns.Sortierung, tAttribut.Sortierung, false).Where(TAttribut.Columns.Beschreibung, tAttribut.Beschreibung, false).Where(TAttribut.Columns.Bezugstyp, tAttribut.Bezugstyp, false).Where(TAttribut.Columns.Ausgabeweg, tAttribut.Ausgabeweg, false).Where(TAttribut.Columns.IstStandard, tAttribut.IstStandard, false).Where(TAttribut.Columns.FeldTyp, tAttribut.FeldTyp, false).Where(TAttribut.Columns.RegEx, tAttribut.RegEx, false).Where(TAttribut.Columns.GruppeName, tAttribut.GruppeName, false).Where(TAttribut.Columns.ReadOnly, tAttribut.ReadOnly, false).ExecuteFirst();
			}
			catch (Exception exception)
			{
				Draderel.Common.Logging.Log.Warning(exception);
				return -1;
			}
			if (tAttribut2 != null)
			{
				return (int)tAttribut2.Id;
			}
			// Reached only when the insert succeeded but the same filter finds no row; like every
			// failure path it returns -1.
			Draderel.Common.Logging.Log.Warning("tAttribut.CreateNewEigenesFeldGruppe tAttribut == null, but should not be null", new object[0]);
			return -1;
		}

		/// <summary>
		/// A null marketplaceAttribute raises inside the try and ends up only as a logged warning,
		/// as does any failure in the procedure call or shop linking.
		/// </summary>
		public static void CreateNewWawiAttribute(Draderel.Common.Database.DatabaseConnector wawi, Draderel.Common.Interface.WawiShop wawiShop, Draderel.Common.Interface.MarketplaceAttribute marketplaceAttribute, string gruppe = "unicorn 2", Draderel.Common.Interface.Sprache sprache = null)
		{
			try
			{
				if (marketplaceAttribute.DefaultName.IsNullOrEmpty())
				{
					Draderel.Common.Logging.Log.Warning("Could not add attribute, because it has no name", new object[0]);
					return;
				}
				List<string> list = null;
				if (marketplaceAttribute.Values != null)
				{
					// The German default is applied only when Values is non-null; otherwise
					// sprache may stay null and is passed on as such.
					if (sprache == null)
					{
						sprache = Draderel.Common.Interface.Sprache.Deutsch;
					}
					// Values are taken only for the chosen language; entries failing HasContent
					// and repeats are skipped, keeping first-seen order, e.g. S, M, S gives S, M.
					if (marketplaceAttribute.Values.ContainsKey(sprache) && marketplaceAttribute.Values[sprache] != null && marketplaceAttribute.Values[sprache].Count > 0)
					{
						list = new List<string>();
						foreach (Draderel.Common.Interface.MarketplaceAttributeValue marketplaceAttributeValue in marketplaceAttribute.Values[sprache])
						{
							if (marketplaceAttributeValue.Value.HasContent() && !list.Contains(marketplaceAttributeValue.Value))
							{
								list.Add(marketplaceAttributeValue.Value);
							}
						}
					}
				}
				// Example: a required attribute with description " Size " yields "(PFLICHT
				// Attribut)", two line breaks, then "Size".
				string text = marketplaceAttribute.IsRequired ? ("(PFLICHT Attribut)" + Environment.NewLine + Environment.NewLine) : "";
				if (marketplaceAttribute.Description != null)
				{
					text += marketplaceAttribute.Description.Trim();
				}
				// When several values are allowed, the allowed values are written into the
				// description text, one per line after "Erlaubte Werte:", and the list is then
				// emptied, so the procedure receives no values; otherwise the list is passed as
				// is, and it is null when no values were found.
				if (list != null && list.Count > 0 && marketplaceAttribute.AllowMultiValue)
				{
					text = text + Environment.NewLine + Environment.NewLine + "Mehrere Werte erlaubt: ja" + Environment.NewLine + "Erlaubte Werte:";
					foreach (string str in list)
					{
						text = text + Environment.NewLine + str;
					}
					list.Clear();
				}
				Draderel.Wawi.JTL.Procedures.Wawi.AddOrUpdateAttribut(wawi, gruppe, marketplaceAttribute.DefaultName, text, list, sprache, false);
				if (wawiShop != null && wawiShop.WawiId > 0L)
				{
					long? attributId = TAttribut.GetAttributId(wawi, marketplaceAttribute.DefaultName, true);
					if (attributId != null)
					{
						TAttributShop.GetOrCreate(wawi, attributId.Value, wawiShop.WawiId);
					}
				}
			}
			catch (Exception exception)
			{
				Draderel.Common.Logging.Log.Warning(exception);
			}
		}

		/// <summary>
		/// Same create-then-link pattern as CreateNewWawiAttribute, but through
		/// AddFunktionsAttribut; errors are logged and swallowed.
		/// </summary>
		public static void CreateNewWawiFunktionsAttribute(Draderel.Common.Database.DatabaseConnector wawi, Draderel.Common.Interface.WawiShop wawiShop, string name, string beschreibung, List<string> werteListe, string gruppe = "unicorn 2")
		{
			try
			{
				Draderel.Wawi.JTL.Procedures.Wawi.AddFunktionsAttribut(wawi, gruppe, name, beschreibung, werteListe);
				if (wawiShop != null && wawiShop.WawiId > 0L)
				{
					long? attributId = TAttribut.GetAttributId(wawi, name, true);
					if (attributId != null)
					{
						TAttributShop.GetOrCreate(wawi, attributId.Value, wawiShop.WawiId);
					}
				}
			}
			catch (Exception exception)
			{
				Draderel.Common.Logging.Log.Warning(exception);
			}
		}

		/// <summary>
		/// Returns null for an empty name, for a name with no language row, or when none of the
		/// attribute ids carrying that name has Bezugstyp 0. No ordering is applied, so with
		/// several matches the id returned is whichever row the database yields first.
		/// </summary>
		private static long? GetAttributId(Draderel.Common.Database.DatabaseConnector wawi, string sName, bool withoutCache = false)
		{
			if (sName.IsNullOrEmpty())
			{
				return null;
			}
			// Used only as an existence check; the id itself is not used afterwards.
			int? firstAttributIdByName = TAttributSprache.GetFirstAttributIdByName(wawi, sName, withoutCache);
			if (firstAttributIdByName == null)
			{
				return null;
			}
			List<int> allAttributIdByName = TAttributSprache.GetAllAttributIdByName(wawi, sName, withoutCache);
			if (allAttributIdByName == null || allAttributIdByName.Count == 0)
			{
				return null;
			}
			Draderel.Common.Database.SelectAction<TAttribut> selectAction = wawi.Select<TAttribut>().ExplicitColumns(new Enum[]
			{
				TAttribut.Columns.Id
			}).Where(TAttribut.Columns.Bezugstyp, 0, false).WhereIn(TAttribut.Columns.Id, allAttributIdByName);
			// The cache is bypassed only when the caller asks, as the create methods do right
			// after writing.
			if (withoutCache)
			{
				selectAction.WithoutCache();
			}
			TAttribut tAttribut = selectAction.ExecuteFirst();
			if (tAttribut == null)
			{
				return null;
			}
			return new long?(tAttribut.Id);
		}

		/// <summary>
		/// Takes only the first attribute id carrying the name and returns it only if its Bezugstyp
		/// is 0, without trying other ids with the same name; only the Id column is loaded.
		/// </summary>
		public static TAttribut GetAttribut(Draderel.Common.Database.DatabaseConnector wawi, string gruppe, string sName)
		{
			if (sName.IsNullOrEmpty())
			{
				return null;
			}
			int? firstAttributIdByName = TAttributSprache.GetFirstAttributIdByName(wawi, sName, false);
			if (firstAttributIdByName == null)
			{
				return null;
			}
			return wawi.Select<TAttribut>().ExplicitColumns(new Enum[]
			{
				TAttribut.Columns.Id
			}).Where(TAttribut.Columns.Id, firstAttributIdByName.Value, false).Where(TAttribut.Columns.Bezugstyp, 0, false).ExecuteFirst();
		}

		/// <summary>
		/// Ids of zero or less return null without a query; otherwise all columns are read
		/// directly, and the row must have Bezugstyp 0.
		/// </summary>
		public static TAttribut GetAttributFull(Draderel.Common.Database.DatabaseConnector wawi, long id)
		{
			if (id <= 0L)
			{
				return null;
			}
			return wawi.Select<TAttribut>().Where(TAttribut.Columns.Id, id, false).Where(TAttribut.Columns.Bezugstyp, 0, false).ExecuteFirst();
		}

		/// <summary>
		/// Lists every attribute id with no filter, executed directly instead of through the cached
		/// path.
		/// </summary>
		public static List<long> GetIds(Draderel.Common.Database.DatabaseConnector wawi)
		{
			Draderel.Common.Database.SelectAction<TAttribut> select = wawi.Select<TAttribut>().ExplicitColumns(new Enum[]
			{
				TAttribut.Columns.Id
			});
			return (from x in @select.Execute()
			select x.Id).ToList<long>();
		}

		public static void DeleteUnusedAttributes(Draderel.Common.Database.DatabaseConnector wawi, long shopId)
		{
			// Deletes only attributes that no article uses (the LEFT JOIN on tArtikelAttribut
			// yields NULL), that have these exact flag values and that are linked to this shop
			// with API key 'draderel'. An attribute with no tAttributShop row never matches,
			// because the conditions on tShop filter out the NULLs from the outer joins. shopId is
			// formatted straight into the SQL text; as a long it can only render as digits.
			wawi.Execute(string.Format("\r\nDELETE FROM tAttribut WHERE tAttribut.kAttribut IN \r\n    (\r\n        SELECT tAttribut.kAttribut FROM tAttribut\r\n            LEFT OUTER JOIN tAttributShop ON tAttribut.kAttribut = tAttributShop.kAttribut\r\n            LEFT OUTER JOIN tShop ON tAttributShop.kShop = tShop.kShop\r\n            LEFT JOIN tArtikelAttribut ON tArtikelAttribut.kAttribut = tAttribut.kAttribut\r\n\r\n            WHERE tArtikelAttribut.kAttribut IS NULL\r\n            AND tAttribut.nIstMehrsprachig = 1 AND tAttribut.nIstFreifeld = 0 AND tAttribut.nBezugstyp = 0 AND tAttribut.nAusgabeweg = 0 AND tAttribut.nIstStandard = 0\r\n            AND tShop.cAPIKey = 'draderel' AND tShop.kShop = {0}\r\n    );", shopId));
		}

		/// <summary>
		/// Private, so only the static methods of this class can build queries against these column
		/// names.
		/// </summary>
		private enum Columns
		{
			Id,
			IstMehrsprachig,
			IstFreifeld,
			Sortierung,
			Beschreibung,
			Bezugstyp,
			Ausgabeweg,
			IstStandard,
			FeldTyp,
			RegEx,
			GruppeName,
			ReadOnly,
			AktivFuerArtikelOhneWarengruppe,
			IstPflichtfeld
		}
	}
}
