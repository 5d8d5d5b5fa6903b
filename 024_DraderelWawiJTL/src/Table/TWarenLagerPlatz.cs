/*
 * Maps rows of tWarenLagerPlatz to typed properties, each of which reads and writes the column
 * slot whose index matches its position in Columns. It also resolves which warehouses a set of
 * place ids belongs to. RegisterColumns binds each slot to its database column name, so the
 * Columns order, the literal indices in the properties and the registrations must stay aligned.
 * Reordering any one of them silently maps a property to the wrong column.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Draderel.Common.Database;
using Draderel.Common.Exchange;

namespace Draderel.Wawi.JTL.Table
{
	/// <summary>
	///   Eine Tabelle, welche einen Platz in einem Lager repräsentiert.
	/// </summary>
	[Serializable]
	public sealed class TWarenLagerPlatz
		: WawiTable
	{
		/// <summary>
		///   Spalten der Tabelle.
		/// </summary>
		public enum Columns
		{
			ID,
			WarenLager,
			GewichtMax,
			Kommentar,
			Länge,
			Breite,
			Höhe,
			Sort,
			Name,
			WarenLagerPlatzTyp,
			Status,
			WmsInventurDatum,
			WmsInventur,
			PreInvStatus,
			InvGezählt,
			Gesperrt
		}

		/// <summary>
		///   Konstruktor
		/// </summary>
		public TWarenLagerPlatz()
			: base( typeof( Columns ) ) { }

		/// <summary>
		///   Holt den Name der Tabelle.
		/// </summary>
		/// <value>The name of the table.</value>
		public override string TableName => "tWarenLagerPlatz";

		/// <summary>
		/// Reads slot 1, the kWarenLager column, so this is the id of the warehouse that holds the
		/// place; GetWarenLagerIdsByIds collects exactly this value.
		/// </summary>
		public int WarenLager
		{
			get => GetValue<int>( 1 );

			set => this[1] = value;
		}

		public double GewichtMax
		{
			get => GetValue<double>( 2 );

			set => this[2] = value;
		}

		/// <summary>
		/// Unlike the numeric properties, Kommentar and Name cast the raw slot with no default
		/// applied, so they return null when the slot holds null.
		/// </summary>
		public string Kommentar
		{
			get => (string) this[3];

			set => this[3] = value;
		}

		public double Länge
		{
			get => GetValue<double>( 4 );

			set => this[4] = value;
		}

		public double Breite
		{
			get => GetValue<double>( 5 );

			set => this[5] = value;
		}

		public double Höhe
		{
			get => GetValue<double>( 6 );

			set => this[6] = value;
		}

		public int Sort
		{
			get => GetValue<int>( 7 );

			set => this[7] = value;
		}

		public string Name
		{
			get => (string) this[8];

			set => this[8] = value;
		}

		public int WarenLagerPlatzTyp
		{
			get => GetValue<int>( 9 );

			set => this[9] = value;
		}

		public int Status
		{
			get => GetValue<int>( 10 );

			set => this[10] = value;
		}

		/// <summary>
		/// A nullable cast, so an unset inventory date reads as null.
		/// </summary>
		public DateTime? WmsInventurDatum
		{
			get => (DateTime?) this[11];

			set => this[11] = value;
		}

		public int WmsInventur
		{
			get => GetValue<int>( 12 );

			set => this[12] = value;
		}

		public int PreInvStatus
		{
			get => GetValue<int>( 13 );

			set => this[13] = value;
		}

		public short InvGezählt
		{
			get => GetValue<short>( 14 );

			set => this[14] = value;
		}

		public byte Gesperrt
		{
			get => GetValue<byte>( 15 );

			set => this[15] = value;
		}

		/// <summary>
		///   Implementiert der Unterklasse alle Spalten.
		/// </summary>
		protected override void RegisterColumns()
		{
			// The indices registered here are the Columns enum values, which the property
			// accessors above use as the literal numbers 0 to 15.
			RegisterColumn( (int) Columns.ID, "kWarenLagerPlatz" );
			RegisterColumn( (int) Columns.WarenLager, "kWarenLager" );
			RegisterColumn( (int) Columns.GewichtMax, "fGewichtMax" );
			RegisterColumn( (int) Columns.Kommentar, "cKommentar" );
			RegisterColumn( (int) Columns.Länge, "fLaenge" );
			RegisterColumn( (int) Columns.Breite, "fBreite" );
			RegisterColumn( (int) Columns.Höhe, "fHoehe" );
			RegisterColumn( (int) Columns.Sort, "nSort" );
			RegisterColumn( (int) Columns.Name, "cName" );
			RegisterColumn( (int) Columns.WarenLagerPlatzTyp, "kWarenLagerPlatzTyp" );
			RegisterColumn( (int) Columns.Status, "nStatus" );
			RegisterColumn( (int) Columns.WmsInventurDatum, "dWmsInventurDatum" );
			RegisterColumn( (int) Columns.WmsInventur, "kWmsInventur" );
			RegisterColumn( (int) Columns.PreInvStatus, "nPreInvStatus" );
			RegisterColumn( (int) Columns.InvGezählt, "nInvGezaehlt" );
			RegisterColumn( (int) Columns.Gesperrt, "nGesperrt" );
		}

		/// <summary>
		/// Loads only the kWarenLager column for rows whose ID is in the given set, runs the query
		/// through CachedExecute and returns each warehouse id once; two places in warehouse 3 and
		/// one in warehouse 5 give 3 and 5 once each.
		/// </summary>
		public static List<int> GetWarenLagerIdsByIds( DatabaseConnector wawi, IEnumerable<long> warenLagerPlatzArtikelIds )
		{
			SelectAction<TWarenLagerPlatz> query = wawi
						.Select<TWarenLagerPlatz>()
						.ExplicitColumns( Columns.WarenLager )
						.WhereIn( Columns.ID, warenLagerPlatzArtikelIds );

			return CachedExecute( wawi, query )
				.Select( x => x.WarenLager )
				.Distinct()
				.ToList();
		}
	}
}
