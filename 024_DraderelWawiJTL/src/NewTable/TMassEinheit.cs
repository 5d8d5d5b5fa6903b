/*
 * Maps tMassEinheit rows, each holding a code, a display code, the key kBezugsMassEinheit and a
 * decimal factor stored alongside it. RegisterColumns binds the enum indexes to these columns.
 * GetById loads a whole row through TableObject.CachedExecuteFirst.
 */
using System;
using Draderel.Common.Database;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable
{
	/// <summary>
	/// Masseinheit
	/// </summary>
	[Serializable]
	public sealed class TMassEinheit : WawiTable
	{
		enum Columns
		{
 			Id,
			Code,
			DisplayCode,
			BezugsMassEinheit, 
			BezugsMassEinheitFaktor
		}

		public TMassEinheit() : base(typeof(Columns))
		{
		}

		public override string TableName => "tMassEinheit";

		public string Code
		{
			set => this[(int)Columns.Code] = value;
			get => (string)this[(int)Columns.Code];
		}
		public string DisplayCode
		{
			set => this[(int)Columns.DisplayCode] = value;
			get => (string)this[(int)Columns.DisplayCode];
		}
		/// <summary>
		/// Only the stored keys are exposed here. The class does no calculation with
		/// BezugsMassEinheitFaktor.
		/// </summary>
		public int BezugsMassEinheit
		{
			set => this[(int)Columns.BezugsMassEinheit] = value;
			get => GetValue<int>((int)Columns.BezugsMassEinheit);
		}
		public decimal BezugsMassEinheitFaktor
		{
			set => this[(int)Columns.BezugsMassEinheitFaktor] = value;
			get => GetValue<decimal>((int)Columns.BezugsMassEinheitFaktor);
		}

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.Id, "kMassEinheit");
			RegisterColumn((int)Columns.Code, "cCode");
			RegisterColumn((int)Columns.DisplayCode, "cDisplayCode");
			RegisterColumn((int)Columns.BezugsMassEinheit, "kBezugsMassEinheit");
			RegisterColumn((int)Columns.BezugsMassEinheitFaktor, "fBezugsMassEinheitFaktor");
		}

		public static TMassEinheit GetById(DatabaseConnector wawi, int id)
		{
			// Unlike the other GetById methods in these tables, there is no id guard. Zero or
			// negative ids are still passed to CachedExecuteFirst, which yields whatever it
			// returns for no match.
			return TableObject.CachedExecuteFirst<TMassEinheit>(wawi, wawi.Select<TMassEinheit>().Where(Columns.Id, id));
		}
	}
}
