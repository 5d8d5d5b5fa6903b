/*
 * Maps the tLieferschein table onto a WawiTable row object. The Columns enum gives each field an
 * index, RegisterColumns binds each index to its database column name, and the typed properties
 * read and write the row through those indexes. The static helpers build selects on the
 * DatabaseConnector, filtering on either the row key kLieferschein or the order key kBestellung.
 * ToLieferscheinVersandInfo copies a loaded row into a LieferscheinVersandInfo.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable
{
	[Serializable]
	public sealed class TLieferschein : WawiTable
	{
		/// <summary>
		/// The member order fixes each column's index. RegisterColumns must register the same
		/// members, so any new member also needs its column name there.
		/// </summary>
		enum Columns
		{
			ID,
			Bestellung,
			Benutzer,
			LieferscheinNr,
			Hinweis,
			MailVersand,
			Erstellt,
			Gedruckt,
			Fulfillment,
			LieferantenBestellung,
			SessionId
		}

        public TLieferschein() : base(typeof(Columns))
        {
        }

		public override string TableName => "tLieferschein";

		public int Bestellung
		{
    		get => GetValue<int>((int)Columns.Bestellung);
			set => this[(int)Columns.Bestellung] = value;
		}

		public int Benutzer
		{
    		get => GetValue<int>((int)Columns.Benutzer);
			set => this[(int)Columns.Benutzer] = value;
		}

		public string LieferscheinNr
		{
			get => (string)this[(int)Columns.LieferscheinNr];
			set => this[(int)Columns.LieferscheinNr] = value;
		}

		public string Hinweis
		{
			get => (string)this[(int)Columns.Hinweis];
			set => this[(int)Columns.Hinweis] = value;
		}

		public DateTime? MailVersand
		{
			get => (DateTime?)this[(int)Columns.MailVersand];
			set => this[(int)Columns.MailVersand] = value;
		}

		public DateTime? Erstellt
		{
			get => (DateTime?)this[(int)Columns.Erstellt];
			set => this[(int)Columns.Erstellt] = value;
		}

		public DateTime? Gedruckt
		{
			get => (DateTime?)this[(int)Columns.Gedruckt];
			set => this[(int)Columns.Gedruckt] = value;
		}

		public bool Fulfillment
		{
			// The value is read through DecodeIntBool rather than a cast, because the backing
			// column is the integer nFulfillment. The setter stores the bool as given.
			get => DecodeIntBool((int)Columns.Fulfillment);
			set => this[(int)Columns.Fulfillment] = value;
		}

		public int LieferantenBestellung
		{
			get => GetValue<int>((int)Columns.LieferantenBestellung);
			set => this[(int)Columns.LieferantenBestellung] = value;
		}

		public int SessionId
		{
			get => GetValue<int>((int)Columns.SessionId);
			set => this[(int)Columns.SessionId] = value;
		}

		protected override void RegisterColumns()
		{
			// ID maps to kLieferschein, the column that GetById and GetBestellungIdIdById filter
			// on.
			RegisterColumn((int)Columns.ID, "kLieferschein");
			RegisterColumn((int)Columns.Bestellung, "kBestellung");
			RegisterColumn((int)Columns.Benutzer, "kBenutzer");
			RegisterColumn((int)Columns.LieferscheinNr, "cLieferscheinNr");
			RegisterColumn((int)Columns.Hinweis, "cHinweis");
            RegisterColumn((int)Columns.MailVersand, "dMailVersand");
			RegisterColumn((int)Columns.Erstellt, "dErstellt");
			RegisterColumn((int)Columns.Gedruckt, "dGedruckt");
			RegisterColumn((int)Columns.Fulfillment, "nFulfillment");
			RegisterColumn((int)Columns.LieferantenBestellung, "kLieferantenBestellung");
			RegisterColumn((int)Columns.SessionId, "kSessionId");
		}

		public static TLieferschein GetById(DatabaseConnector wawi, int id, bool bWithoutCache = false)
		{
			// An id of zero or below returns null without building a query.
			if (id <= 0) return null;
			var act = wawi.Select<TLieferschein>().Where(Columns.ID, id);
			// Only when bWithoutCache is true does the query get WithoutCache. By default it runs
			// as built.
			if (bWithoutCache) act.WithoutCache();
			return act.ExecuteFirst();
		}

		public static int? GetBestellungIdIdById(DatabaseConnector wawi, int id)
		{
			// No id guard here, unlike GetById, so the query runs for any id. Only the Bestellung
			// column is requested.
			var lieferschein= wawi.Select<TLieferschein>()
				.ExplicitColumns(Columns.Bestellung)
				.Where(Columns.ID, id).ExecuteFirst();
			// Null when no row matches the id.
			return lieferschein?.Bestellung;
		}

		public static List<TLieferschein> GetByBestellungId(DatabaseConnector wawi, long id)
		{
			// A non-positive id gives an empty list rather than null, so callers can iterate the
			// result without a check.
			if (id <= 0) return new List<TLieferschein>();
			return wawi.Select<TLieferschein>().Where(Columns.Bestellung, id).Execute();
		}

		/// <summary>
		/// Id from the base class becomes WawiId, and Fulfillment becomes IstFulfillment.
		/// Bestellung, Benutzer and SessionId are not copied.
		/// </summary>
		public LieferscheinVersandInfo ToLieferscheinVersandInfo()
		{
			var vi = new LieferscheinVersandInfo
			{
				WawiId = Id,
				Hinweis = Hinweis,
				MailVersand = MailVersand,
				Erstellt = Erstellt,
				Gedruckt = Gedruckt,
				IstFulfillment = Fulfillment,
				LieferantenBestellung = LieferantenBestellung,
				LieferscheinNr = LieferscheinNr
			};
			return vi;
		}
	}
}
