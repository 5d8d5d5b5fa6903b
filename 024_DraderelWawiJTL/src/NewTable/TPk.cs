/*
 * Maps the tpk table, whose rows hold a name, a number and a dChanged value read as a string.
 * RegisterColumns binds the three enum indexes to these columns. AllowCaching is overridden to
 * false, and HasId is false because no key column is registered.
 */
using System;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable
{
	[Serializable]
	public sealed class TPk : WawiTable
	{
		enum Columns
		{
			Name,
			Nummer,
			Changed
		}

		public TPk() : base(typeof(Columns))
		{
		}

		/// <summary>
		/// Turns off the base class's caching for this table, so every read goes to the database.
		/// </summary>
		public override bool AllowCaching => false;

		public override string TableName { get { return "tpk"; } }

		public override bool HasId { get { return false; } }

		public string Name
		{
			get { return (string)this[(int)Columns.Name]; }
			set { this[(int)Columns.Name] = value; }
		}

		public int Nummer
		{
			get { return GetValue<int>((int)Columns.Nummer); }
			set { this[(int)Columns.Nummer] = value; }
		}

		/// <summary>
		/// Read by a string cast, not as DateTime? like the d-prefixed columns of the other tables.
		/// </summary>
		public string Changed
		{
			get { return (string)this[(int)Columns.Changed]; }
			set { this[(int)Columns.Changed] = value; }
		}

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.Name, "cName");
			// This column name has no type prefix, unlike the other columns here.
			RegisterColumn((int)Columns.Nummer, "nummer");
			RegisterColumn((int)Columns.Changed, "dChanged");
		}
	}
}
