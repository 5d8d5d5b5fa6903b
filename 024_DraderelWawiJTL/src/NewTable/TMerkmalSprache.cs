/*
 * Maps tMerkmalSprache rows, which pair a kMerkmal with a kSprache and a name and have no key
 * column of their own. Two readers fetch rows or bare names for a list of Merkmal keys.
 * GetSprachenTitels collects every non-empty name for a set of Sprache objects, grouped by
 * language, matching rows to objects through WawiId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable
{
	[Serializable]
	/// <summary>
	/// Merkmalsprache
	/// </summary>
	public sealed class TMerkmalSprache : WawiTable
	{
		enum Columns
		{
			Merkmal,
			Sprache,
			Name
		}

		public TMerkmalSprache() : base(typeof(Columns))
		{
		}
			
		public override string TableName { get { return "tMerkmalSprache"; } }

		/// <summary>
		/// False because the table is addressed only through the kMerkmal and kSprache pair, and no
		/// ID column is registered.
		/// </summary>
		public override bool HasId
		{
			get { return false; }
		}

		public int Merkmal
		{
			set { this[(int)Columns.Merkmal] = value; }
			get { return GetValue<int>((int)Columns.Merkmal); }
		}

		public int Sprache
		{
			get { return GetValue<int>((int)Columns.Sprache); }
			set { this[(int)Columns.Sprache] = value; }
		}

		public string Name
		{
			get { return (string)this[(int)Columns.Name]; }
			set { this[(int)Columns.Name] = value; }
		}

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.Merkmal, "kMerkmal");
			RegisterColumn((int)Columns.Sprache, "kSprache");
			RegisterColumn((int)Columns.Name,    "cName");
		}

		#region Statics

		public static List<TMerkmalSprache> GetByMerkmalIds(DatabaseConnector wawi, List<long> merkmalIds)
		{
			// Null throws; an empty list returns an empty result without a query.
			if(merkmalIds == null)
				throw new ArgumentNullException(nameof(merkmalIds));

			if(!merkmalIds.Any())
				return new List<TMerkmalSprache>();

			return wawi.Select<TMerkmalSprache>().WhereIn(Columns.Merkmal, merkmalIds).Execute();
		}

		public static List<string> GetNamesByMerkmalIds(DatabaseConnector wawi, List<long> merkmalIds)
		{
			if(merkmalIds == null)
				throw new ArgumentNullException(nameof(merkmalIds));

			if(!merkmalIds.Any())
				return new List<string>();

			// Names come back as a flat list with no link to their Merkmal or language. One
			// Merkmal stored in three languages therefore contributes three names.
			return wawi.Select<TMerkmalSprache>().ExplicitColumns(Columns.Name).WhereIn(Columns.Merkmal, merkmalIds).Execute().Select(x => x.Name).ToList();
		}

		public static Dictionary<Sprache, List<string>> GetSprachenTitels(DatabaseConnector wawi, List<Sprache> sprachen)
		{
			// Languages that end up without any name get no key at all, so callers should use
			// TryGetValue or ContainsKey rather than the indexer.
			var sprachenTitels = new Dictionary<Sprache, List<string>>();
			if(sprachen == null || sprachen.Count == 0)
				return sprachenTitels;

			try
			{
				var actStruct = wawi.Select<TMerkmalSprache>();
				// Restricts the query to the requested language keys. The two raw conditions drop
				// rows whose cName is null or an empty string.
				actStruct.WhereIn(Columns.Sprache, sprachen.Select(s => s.WawiId))
					.WhereRaw(Columns.Name, "is not null")
					.WhereRaw(Columns.Name, "!= ''");


				foreach(var merkmalSprache in actStruct.Execute())
				{
					// Each row is matched back to its Sprache object by WawiId, and that object
					// becomes the dictionary key. Example: sprachen with WawiId 1 and 2 and rows
					// (1, A), (1, B), (2, C) give {1: [A, B], 2: [C]}.
					var sprache = sprachen.FirstOrDefault(s => s.WawiId == merkmalSprache.Sprache);
					if(sprache != null)
					{
						if(!sprachenTitels.ContainsKey(sprache))
							sprachenTitels.Add(sprache, new List<string>());

						sprachenTitels[sprache].Add(merkmalSprache.Name);
					}
				}
			}
			catch(Exception exc)
			{
				// Any failure while querying or grouping is logged as a warning. The names
				// gathered up to that point are still returned.
				Log.Warning(exc);
			}

			return sprachenTitels;
		}
		#endregion
	}
}
