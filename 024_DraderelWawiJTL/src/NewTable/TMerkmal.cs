/*
 * Maps tMerkmal rows, each holding a sort number, a type string and byte-valued options.
 * RegisterColumns binds the enum indexes to the k-, n- and c-prefixed columns. One static reader
 * lists every key in the table, and the other loads full rows for a given set of keys in a single
 * IN query.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable
{
	[Serializable]
	public sealed class TMerkmal : WawiTable
	{
		enum Columns
		{
			ID,
			Sort,
			Global,
			Typ,
			Verwendungszweck,
			Mehrfachauswahl
		}

		public TMerkmal() : base(typeof(Columns))
        {
        }

		public override string TableName => "tMerkmal";

		public int Sort
		{
			get  => GetValue<int>((int)Columns.Sort);
			set  => this[(int)Columns.Sort] = value;
		}

		/// <summary>
		/// Global, Verwendungszweck and Mehrfachauswahl are kept as raw bytes, with no decoding to
		/// bool.
		/// </summary>
		public byte Global
		{
			get  => GetValue<byte>((int)Columns.Global);
			set  => this[(int)Columns.Global] = value;
		}

		public string Typ
		{
			get  => (string)this[(int)Columns.Typ];
			set  => this[(int)Columns.Typ] = value;
		} 

		public byte Verwendungszweck
		{  
			get  => GetValue<byte>((int)Columns.Verwendungszweck);
			set  => this[(int)Columns.Verwendungszweck] = value;
		}

		public byte Mehrfachauswahl
		{
			get  => GetValue<byte>((int)Columns.Mehrfachauswahl);
			set  => this[(int)Columns.Mehrfachauswahl] = value;
		}

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.ID,               "kMerkmal");
			RegisterColumn((int)Columns.Sort,             "nSort");
			RegisterColumn((int)Columns.Global,           "nGlobal");
			RegisterColumn((int)Columns.Typ,              "cTyp");

			RegisterColumn((int)Columns.Verwendungszweck, "nVerwendungszweck");
			RegisterColumn((int)Columns.Mehrfachauswahl,  "nMehrfachauswahl");
		}

		#region Statics

		public static List<long> GetIds(DatabaseConnector wawi)
		{
			// No filter is applied, so every row of tMerkmal is read, with only the ID column
			// requested. The keys are taken from the base Id as long.
			return wawi.Select<TMerkmal>().ExplicitColumns(Columns.ID).Execute().Select(x => x.Id).ToList();
		}

		public static List<TMerkmal> GetByIds(DatabaseConnector wawi, List<int> ids)
		{
			// A null list throws ArgumentNullException, while an empty list returns an empty
			// result without touching the database.
			if(ids == null)
				throw new ArgumentNullException(nameof(ids));

			if(!ids.Any())
				return new List<TMerkmal>();

			// All requested keys go into one WhereIn query, so a single round trip returns every
			// matching row.
			return wawi.Select<TMerkmal>().WhereIn(Columns.ID, ids).Execute();
		}
		#endregion
	}
}
