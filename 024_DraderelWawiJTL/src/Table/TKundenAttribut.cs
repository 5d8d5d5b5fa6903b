using System;

namespace Draderel.Wawi.JTL.Table
{
	/// <summary>
	///   Tabelle für Kunden Attribute
	/// </summary>
	[Serializable]
	public sealed class TKundenAttribut
		: WawiTable
	{
		/// <summary>
		///   Spalten der Tabelle.
		/// </summary>
		public enum Columns
		{
			/// <summary>
			/// The member order is the index used by the properties below.
			/// </summary>
			ID,
			Kunde,
			Name,
			Value
		}

		/// <summary>
		///   Konstruktor
		/// </summary>
		public TKundenAttribut()
			: base( typeof( Columns ) ) { }

		/// <summary>
		///   Holt den Name der Tabelle.
		/// </summary>
		/// <value>The name of the table.</value>
		public override string TableName => "tKundenAttribute";

		public long Kunde
		{
			get => GetValue<long>( 1 );

			set => this[1] = value;
		}

		public string Name
		{
			get => (string) this[2];

			set => this[2] = value;
		}

		public string Value
		{
			get => (string) this[3];

			set => this[3] = value;
		}

		/// <summary>
		///   Implementiert der Unterklasse alle Spalten.
		/// </summary>
		protected override void RegisterColumns()
		{
			// The table and its key are named in the plural, kKundenAttribute.
			RegisterColumn( (int) Columns.ID, "kKundenAttribute" );
			RegisterColumn( (int) Columns.Kunde, "kKunde" );
			RegisterColumn( (int) Columns.Name, "cName" );
			RegisterColumn( (int) Columns.Value, "cValue" );
		}
	}
}
