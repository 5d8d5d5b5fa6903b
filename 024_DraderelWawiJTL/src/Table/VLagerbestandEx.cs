using System;

using Draderel.Common;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.Table
{
	/// <summary>
	///   Eine Hilfstabelle um mit einfachen Mitteln den Lagebestand zu bekommen.
	/// </summary>
	[Serializable]
	public class VLagerbestandEx
		: WawiTable
	{
		/// <summary>
		///   Spalten der Tabelle.
		/// </summary>
		public enum Columns
		{
			/// <summary>
			/// The member order fixes the indexes the private properties read: Verfuegbar is 2,
			/// Reserviert is 3 and EigenerBestand is 8.
			/// </summary>
			Artikel,
			Lagerbestand,
			Verfuegbar,
			Reserviert,
			VerfuegbarGesperrt,
			Zulauf,
			AufEinkaufsliste,
			Lieferdatum,
			EigenerBestand
		}

		/// <summary>
		///   Konstruktor
		/// </summary>
		public VLagerbestandEx()
			: base( typeof( Columns ) ) { }

		/// <summary>
		///   Holt den Name der Tabelle.
		/// </summary>
		/// <value>The name of the table.</value>
		public override string TableName => "vLagerbestandEx";

		/// <summary>
		///   Verfuegbar
		/// </summary>
		private decimal Verfuegbar
		{
			get => GetValue<decimal>( 2 );

			set => this[2] = value;
		}

		/// <summary>
		///   Reserviert
		/// </summary>
		private decimal Reserviert
		{
			get => GetValue<decimal>( 3 );

			set => this[3] = value;
		}

		/// <summary>
		///   EigenerBestand
		/// </summary>
		private decimal EigenerBestand
		{
			get => GetValue<decimal>( 8 );

			set => this[8] = value;
		}

		/// <summary>
		///   Implementiert der Unterklasse alle Spalten.
		/// </summary>
		protected override void RegisterColumns()
		{
			RegisterColumn( (int) Columns.Artikel, "kArtikel" );
			RegisterColumn( (int) Columns.Lagerbestand, "fLagerbestand" );
			RegisterColumn( (int) Columns.Verfuegbar, "fVerfuegbar" );
			RegisterColumn( (int) Columns.Reserviert, "fReserviert" );
			RegisterColumn( (int) Columns.VerfuegbarGesperrt, "fVerfuegbarGesperrt" );
			RegisterColumn( (int) Columns.Zulauf, "fZulauf" );
			RegisterColumn( (int) Columns.AufEinkaufsliste, "fAufEinkaufsliste" );
			RegisterColumn( (int) Columns.Lieferdatum, "dLieferdatum" );
			RegisterColumn( (int) Columns.EigenerBestand, "fEigenerBestand" );
		}

		/// <summary>
		///   Liefert den Lagerbestand eines Artikel's.
		/// </summary>
		/// <param name="wawi">WAWI-Datenbankverbindung.</param>
		/// <param name="artikel">Der Artikel.</param>
		/// <returns>Der verfügbare Bestand.</returns>
		public static decimal GetLagerbestand( DatabaseConnector wawi, Artikel artikel )
		{
			// Only the available amount is loaded. If the item has no row in the view, the result
			// is zero.
			VLagerbestandEx erg = wawi.Select<VLagerbestandEx>()
						.ExplicitColumns( Columns.Verfuegbar )
						.Where( Columns.Artikel, artikel.WawiId )
						.ExecuteFirst();

			return erg?.Verfuegbar ?? decimal.Zero;
		}

		public static decimal GetLokalerBestand( DatabaseConnector wawi, Artikel artikel )
		{
			// All columns are loaded, because two of them are needed below.
			VLagerbestandEx erg = wawi.Select<VLagerbestandEx>()
						.Where( Columns.Artikel, artikel.WawiId )
						.ExecuteFirst();

			if( erg != null ) {
				// Local stock is own stock minus reserved stock. For example, 10 in stock with 3
				// reserved gives 7. The result is negative when more is reserved than is held.
				return erg.EigenerBestand - erg.Reserviert;
			}

			return decimal.Zero;
		}
	}
}
