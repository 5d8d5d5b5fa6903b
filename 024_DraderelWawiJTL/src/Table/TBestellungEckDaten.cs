/*
 * Reads and updates the monetary summary of an order. GetById loads one row of tBestellungEckDaten
 * by its kBestellung key, and Update writes a changed instance back. AllowCaching excludes these
 * instances from caching, and GetById can also bypass the cache for its own query.
 */
using System;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.Table
{
	[Serializable]
	public sealed class TBestellungEckDaten : WawiTable
	{
		public TBestellungEckDaten()
			: base(typeof(Columns))
		{
			;
		}

		public override bool AllowCaching
		{
			get
			{
				return false;
			}
		}

		public override bool HasId
		{
			get
			{
				return true;
			}
		}

		public override bool UsePkProcedure
		{
			get
			{
				return false;
			}
		}

		public string Waehrung
		{
			get { return (string)this[(int)Columns.Waehrung]; }
			set { this[(int)Columns.Waehrung] = value; }
		}

		public float Faktor
		{
			get { return GetValue<float>((int)Columns.Faktor); }
			set { this[(int)Columns.Faktor] = value; }
		}

		public float Gutschein
		{
			get { return GetValue<float>((int)Columns.Gutschein); }
			set { this[(int)Columns.Gutschein] = value; }
		}

		public float Gutschrift
		{
			get { return GetValue<float>((int)Columns.Gutschrift); }
			set { this[(int)Columns.Gutschrift] = value; }
		}

		public float Zahlung
		{
			get { return GetValue<float>((int)Columns.Zahlung); }
			set { this[(int)Columns.Zahlung] = value; }
		}

		public float Wert
		{
			get { return GetValue<float>((int)Columns.Wert); }
			set { this[(int)Columns.Wert] = value; }
		}

		/// <summary>
		/// The enum is private, so code outside the class reaches these columns only through the
		/// typed properties and the static methods. The enum order, not the order of the properties
		/// above, defines the slots.
		/// </summary>
		private enum Columns
		{
			ID,
			Wert,
			Zahlung,
			Gutschrift,
			Gutschein,
			Faktor,
			Waehrung
		}

		public static TBestellungEckDaten GetById(DatabaseConnector wawi, long id, bool bWithoutCache = false)
		{
			// Zero and negative ids return null without a query, which looks the same to a caller
			// as an id with no row.
			if(id <= 0L)
			{
				return null;
			}

			var query = wawi.Select<TBestellungEckDaten>()
						.Where(TBestellungEckDaten.Columns.ID, id);
			if(bWithoutCache)
			{
				// The return value is discarded, so the call must change query itself before
				// ExecuteFirst runs.
				query.WithoutCache();
			}
			return query.ExecuteFirst();
		}

		public static void Update(DatabaseConnector wawi, TBestellungEckDaten tBestellungEckDaten)
		{
			wawi.Update(tBestellungEckDaten).Execute();
		}

		public override string TableName
		{
			get
			{
				return "tBestellungEckDaten";
			}
		}

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.ID, "kBestellung");
			RegisterColumn((int)Columns.Wert, "fWert");
			RegisterColumn((int)Columns.Zahlung, "fZahlung");
			RegisterColumn((int)Columns.Gutschrift, "fGutschrift");
			RegisterColumn((int)Columns.Gutschein, "fGutschein");
			RegisterColumn((int)Columns.Faktor, "fFaktor");
			RegisterColumn((int)Columns.Waehrung, "cWaehrung");
		}
	}
}
