/*
 * Maps tMonitor rows, each holding a shop id, a count and a timestamp. GetMonitorCount reads the
 * count of the first returned row for a shop stamped within the given number of seconds. It
 * returns 0 when no row matches. DeleteOldMonitor hands cleanup to a stored procedure.
 */
using System;
using System.Linq;

namespace Draderel.Common.Database.Unicorn
{
	[Serializable]
	public class UMonitor : UnicornTable
	{
		public enum Columns
		{
			ShopId,
			Count,
			Datetime
		}

		public UMonitor() : base(typeof(Columns)) { }

		public override string TableName
		{
			get { return "tMonitor"; }
		}

		private long ShopId
		{
			get { return GetValue<long>((int) Columns.ShopId); }
			set { this[(int) Columns.ShopId] = value; }
		}

		private long Count
		{
			get { return GetValue<long>((int) Columns.Count); }
			set { this[(int) Columns.Count] = value; }
		}

		private DateTime? Datetime
		{
			get { return (DateTime?) this[(int) Columns.Datetime]; }
			set { this[(int) Columns.Datetime] = value; }
		}

		protected override void RegisterColumns()
		{
			RegisterColumn((int) Columns.ShopId, "kShopId");
			RegisterColumn((int) Columns.Count, "kCount");
			RegisterColumn((int) Columns.Datetime, "dDatetime");
		}

		public static void DeleteOldMonitor(DatabaseConnector unicorn)
		{
			unicorn.Execute("draderel_spDeleteOldMonitor");
		}
		
		public static long GetMonitorCount(DatabaseConnector unicorn, long shopId, int intervallInSeconds)
		{
			return unicorn.Select<UMonitor>()
				.ExplicitColumns(Columns.Count)
				.Where(Columns.ShopId, shopId)
				.WhereRaw($" AND tMonitor.dDatetime >= DATEADD(second, -{intervallInSeconds},  GETDATE())")
				.ExecuteFirst()?.Count ?? 0;
		}
	}
}
