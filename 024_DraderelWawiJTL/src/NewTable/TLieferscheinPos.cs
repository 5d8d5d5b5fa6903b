/*
 * Maps tLieferscheinPos rows, each linking a kLieferschein to a kBestellPos with a decimal
 * quantity and a note. The lookups follow the same pattern as TLieferschein: non-positive keys
 * short-circuit to null or an empty list, and an optional flag adds WithoutCache. The two Hack1
 * methods narrow positions by order through a subquery on tLieferschein. One sums fAnzahl and the
 * other lists the matching BestellPos keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable
{
	[Serializable]
	public sealed class TLieferscheinPos : WawiTable
	{
		enum Columns
		{
			ID,
			Lieferschein,
			BestellPos,
			Anzahl,
			Hinweis
		}

		public TLieferscheinPos() : base(typeof(Columns))
        {
        }

		public override string TableName => "tLieferscheinPos";

		public int Lieferschein
		{
			get => GetValue<int>((int)Columns.Lieferschein); 
			set => this[(int)Columns.Lieferschein] = value;
		}

		public int BestellPos
		{
			get => GetValue<int>((int)Columns.BestellPos); 
			set => this[(int)Columns.BestellPos] = value;
		}

		public decimal Anzahl
		{
			// Decimal, backed by fAnzahl, so fractional quantities are kept.
			get => GetValue<decimal>((int)Columns.Anzahl); 
			set => this[(int)Columns.Anzahl] = value;
		}

		public string Hinweis
		{
			get => (string)this[(int)Columns.Hinweis];
			set => this[(int)Columns.Hinweis] = value;
		}

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.ID, "kLieferscheinPos");
			RegisterColumn((int)Columns.Lieferschein, "kLieferschein");
			RegisterColumn((int)Columns.BestellPos, "kBestellPos");
			RegisterColumn((int)Columns.Anzahl, "fAnzahl");
			RegisterColumn((int)Columns.Hinweis, "cHinweis");
		}

		public static TLieferscheinPos GetById(DatabaseConnector wawi, int id, bool bWithoutCache = false)
		{
			// Non-positive ids return null without a query.
			if (id <= 0) return null;
			var act = wawi.Select<TLieferscheinPos>().Where(Columns.ID, id);
			if (bWithoutCache) act.WithoutCache();
			return act.ExecuteFirst();
		}

		public static int? GetBestellPosIdById(DatabaseConnector wawi, int id, bool bWithoutCache = false)
		{
			if (id <= 0) return null;
			// Only the BestellPos column is requested, so just that value is read from the single
			// matching row.
			var act = wawi.Select<TLieferscheinPos>().ExplicitColumns(Columns.BestellPos).Where(Columns.ID, id);
			if (bWithoutCache) act.WithoutCache();
			return act.ExecuteFirst()?.BestellPos;
		}

		public static List<TLieferscheinPos> GetByLieferscheinId(DatabaseConnector wawi, long lieferscheinId, bool bWithoutCache = false)
		{
			// Non-positive keys return an empty list, never null.
			if (lieferscheinId <= 0) return new List<TLieferscheinPos>();
			var act = wawi.Select<TLieferscheinPos>().Where(Columns.Lieferschein, lieferscheinId);
			if (bWithoutCache) act.WithoutCache();
			return act.Execute();
		}

		/// <summary>
		/// Only bestellungId is checked; a non-positive bestellPosId still runs the query. Example:
		/// two positions with this kBestellPos on notes of the given order, with fAnzahl 2 and 1.5,
		/// sum to 3.5.
		/// </summary>
		public static decimal GetAnzahlHack1(DatabaseConnector wawi, long bestellPosId, long bestellungId) {
			if (bestellungId <= 0) return 0;
			// The order key is written into the appended SQL fragment as a number. The fragment is
			// joined with AND to the BestellPos comparison, limiting the sum to positions whose
			// kLieferschein belongs to that order.
			return wawi.AggregateFunction<TLieferscheinPos>(0m).Sum(Columns.Anzahl).Where(Columns.BestellPos, "=",
				bestellPosId,
				$" AND kLieferschein IN (SELECT kLieferschein FROM tLieferschein WHERE kBestellung = {bestellungId})").Execute();
		}

		/// <summary>
		/// Each entry of the result equals bestellPosId, because that column is both filtered on
		/// and selected. The list's Count is therefore the number of matching positions.
		/// </summary>
		public static List<int> GetListBestellPosHack1(DatabaseConnector wawi, long bestellPosId, long bestellungId)
		{
			if (bestellungId <= 0) return new List<int>();
			return wawi.Select<TLieferscheinPos>().ExplicitColumns(Columns.BestellPos)
				.Where(Columns.BestellPos, "=", bestellPosId,
					$" AND kLieferschein IN (SELECT kLieferschein FROM tLieferschein WHERE kBestellung = {bestellungId})").Execute()
				.Select(x => x.BestellPos).ToList();
		}
	}
}
