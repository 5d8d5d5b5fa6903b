using System;

using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Utils;

namespace Draderel.Wawi.JTL.Table
{
	/// <summary>
	///   Cache für WAWI-Änderungen, getriggert vom WAWI
	/// </summary>
	[Serializable]
	public sealed class TChangeCache
		: WawiTable
	{
		/// <summary>
		///   Die Eigenschaften der Tabelle.
		/// </summary>
		public enum Columns
		{
			/// <summary>
			/// The member order is the column index, and the properties read and write through
			/// these members.
			/// </summary>
			Id,
			Status,
			Type,
			Property,
			WawiId,
			ChangedDate
		}

		/// <summary>
		///   Konstruktor.
		/// </summary>
		public TChangeCache()
			: base( typeof( Columns ) ) { }

		/// <inheritdoc />
		public override bool AutoIncrement => true;

		/// <inheritdoc />
		public override bool UsePkProcedure => false;

		/// <inheritdoc />
		public override bool AllowCaching => false;

		/// <inheritdoc />
		public override string TableName => "draderel_tChangeCache";

		/// <summary>
		///   Status
		/// </summary>
		public ActionValue Status
		{
			// The status is stored as the name of the enum member. Text that is empty or cannot be
			// decoded reads as Info. Renaming a member changes the stored text, and rows written
			// under the old name then read as the default.
			get => TextUtils.DecodeEnum( TextUtils.ToString( this[(int) Columns.Status] ), ActionValue.Info );
			set => this[(int) Columns.Status] = value.ToString();
		}

		/// <summary>
		///   Type
		/// </summary>
		public TypeValue Type
		{
			// Type and Property are stored as enum names in the same way, and text that cannot be
			// decoded reads as Unknown.
			get => TextUtils.DecodeEnum( TextUtils.ToString( this[(int) Columns.Type] ), TypeValue.Unknown );
			set => this[(int) Columns.Type] = value.ToString();
		}

		/// <summary>
		///   Property
		/// </summary>
		public PropertyValue Property
		{
			get => TextUtils.DecodeEnum( TextUtils.ToString( this[(int) Columns.Property] ), PropertyValue.Unknown );
			set => this[(int) Columns.Property] = value.ToString();
		}

		/// <summary>
		///   WawiId
		/// </summary>
		public long WawiId
		{
			get => GetValue<long>( (int) Columns.WawiId );
			set => this[(int) Columns.WawiId] = value;
		}

		/// <summary>
		///   Der Zeitpunkt der Änderungen.
		/// </summary>
		public DateTime? Erstelldatum
		{
			// The property is named Erstelldatum but reads and writes the ChangedDate column.
			get => (DateTime?) this[(int) Columns.ChangedDate];
			set => this[(int) Columns.ChangedDate] = value;
		}

		/// <summary>
		///   Implementiert der Unterklasse alle Spalten.
		/// </summary>
		protected override void RegisterColumns()
		{
			// kId is filled by the database, as AutoIncrement is true and UsePkProcedure is false.
			RegisterColumn( (int) Columns.Id, "kId" );
			RegisterColumn( (int) Columns.Status, "cStatus" );
			RegisterColumn( (int) Columns.Type, "cType" );
			RegisterColumn( (int) Columns.Property, "cProperty" );
			RegisterColumn( (int) Columns.WawiId, "kWawiId" );
			RegisterColumn( (int) Columns.ChangedDate, "dChangedDate" );
		}

		/// <summary>
		///   Unterscheidungstype.
		/// </summary>
		public enum TypeValue
		{
			/// <summary>
			///   Unbekanner Typ.
			/// </summary>
			Unknown,

			/// <summary>
			///   Artikel.
			/// </summary>
			Artikel,

			/// <summary>
			///   Kategorie.
			/// </summary>
			Kategorie,

			/// <summary>
			///   Bestellung.
			/// </summary>
			Bestellung,

			/// <summary>
			///   Versand.
			/// </summary>
			Versand
		}

		/// <summary>
		///   Aktion.
		/// </summary>
		public enum PropertyValue
		{
			/// <summary>
			///   Unbekannt.
			/// </summary>
			Unknown,

			/// <summary>
			///   Attributwert.
			/// </summary>
			Attribut,

			/// <summary>
			///   Paket verschickt.
			/// </summary>
			Paket,

			/// <summary>
			///   Bestellung bezahlt.
			/// </summary>
			Bezahlt,

			/// <summary>
			///   Lieferschein gedruckt.
			/// </summary>
			Lieferschein,

			/// <summary>
			///   Bestellung storniert.
			/// </summary>
			Storniert
		}
	}
}
