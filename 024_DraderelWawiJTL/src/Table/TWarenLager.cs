using System;
using System.Collections.Generic;
using System.Linq;

using Draderel.Common.Database;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;

namespace Draderel.Wawi.JTL.Table
{
	/// <summary>
	///   Tabelle, welche ein Lager beschreibt.
	/// </summary>
	[Serializable]
	public sealed class TWarenLager
		: WawiTable,
		  ITransformable<WarenLager>
	{
		/// <summary>
		///   Spalten der Tabelle.
		/// </summary>
		public enum Columns
		{
			/// <summary>
			/// The order of these members is the index that the properties pass to this[n] and
			/// GetValue. Inserting or moving a member shifts every later index, so the properties
			/// and RegisterColumns must be changed with it.
			/// </summary>
			ID,
			Name,
			Kürzel,
			LagerTyp,
			Beschreibung,
			Straße,
			PLZ,
			Ort,
			Land,
			AnsprechpartnerAnrede,
			AnsprechpartnerVorname,
			AnsprechpartnerName,
			AnsprechpartnerTel,
			AnsprechpartnerFax,
			AnsprechpartnerEMail,
			AnsprechpartnerAbteilung,
			Bundesland,
			Firma,
			User,
			Fulfillment,
			LagerplatzVerwaltung,
			AuslieferungsPrio,
			PackStationAktiv,
			Dimension1Name,
			Dimension1Trennzeichen,
			Dimension1Länge,
			Dimension1Typ,
			Dimension2Name,
			Dimension2Trennzeichen,
			Dimension2Länge,
			Dimension2Typ,
			Dimension3Name,
			Dimension3Trennzeichen,
			Dimension3Länge,
			Dimension3Typ,
			Dimension4Name,
			Dimension4Trennzeichen,
			Dimension4Länge,
			Dimension4Typ,
			Dimension5Name,
			Dimension5Trennzeichen,
			Dimension5Länge,
			Dimension5Typ,
			EmpfängerFirma
		}

		/// <summary>
		///   Konstruktor
		/// </summary>
		public TWarenLager()
			: base( typeof( Columns ) ) { }

		/// <summary>
		///   Holt den Name der Tabelle.
		/// </summary>
		/// <value>The name of the table.</value>
		public override string TableName => "tWarenLager";

		/// <summary>
		///   Der Name des Lagers
		/// </summary>
		public string Name
		{
			// String columns read as an empty string when the value is null, so callers of this
			// class never get null for text fields.
			get => (string) this[1] ?? string.Empty;
			set => this[1] = value;
		}

		/// <summary>
		///   Alle bisher verwendeten Kürzel werden als
		///   Semikolon getrennte Liste gespeichert.
		/// </summary>
		public string Kürzel
		{
			get => (string) this[2] ?? string.Empty;
			set => this[2] = value;
		}

		/// <summary>
		///   Der Lagertyp.
		/// </summary>
		public string LagerTyp
		{
			get => (string) this[3] ?? string.Empty;
			set => this[3] = value;
		}

		/// <summary>
		///   Die Beschreibung des Lagers
		/// </summary>
		public string Beschreibung
		{
			get => (string) this[4] ?? string.Empty;
			set => this[4] = value;
		}

		/// <summary>
		///   Die Strasse
		/// </summary>
		public string Straße
		{
			get => (string) this[5] ?? string.Empty;
			set => this[5] = value;
		}

		/// <summary>
		///   Die Postleitzahl
		/// </summary>
		public string PLZ
		{
			get => (string) this[6] ?? string.Empty;
			set => this[6] = value;
		}

		/// <summary>
		///   Die Stadt
		/// </summary>
		public string Ort
		{
			get => (string) this[7] ?? string.Empty;
			set => this[7] = value;
		}

		/// <summary>
		///   Das Land
		/// </summary>
		public string Land
		{
			get => (string) this[8] ?? string.Empty;
			set => this[8] = value;
		}

		/// <summary>
		///   Ansprechpartner
		/// </summary>
		public string AnsprechpartnerAnrede
		{
			get => (string) this[9] ?? string.Empty;
			set => this[9] = value;
		}

		/// <summary>
		///   Ansprechpartner
		/// </summary>
		public string AnsprechpartnerVorname
		{
			get => (string) this[10] ?? string.Empty;
			set => this[10] = value;
		}

		/// <summary>
		///   Ansprechpartner
		/// </summary>
		public string AnsprechpartnerName
		{
			get => (string) this[11] ?? string.Empty;
			set => this[11] = value;
		}

		/// <summary>
		///   Telefon
		/// </summary>
		public string AnsprechpartnerTel
		{
			get => (string) this[12] ?? string.Empty;
			set => this[12] = value;
		}

		/// <summary>
		///   Fax
		/// </summary>
		public string AnsprechpartnerFax
		{
			get => (string) this[13] ?? string.Empty;
			set => this[13] = value;
		}

		/// <summary>
		///   E-Mail
		/// </summary>
		public string AnsprechpartnerEMail
		{
			get => (string) this[14] ?? string.Empty;
			set => this[14] = value;
		}

		/// <summary>
		///   Abteilung
		/// </summary>
		public string AnsprechpartnerAbteilung
		{
			get => (string) this[15] ?? string.Empty;
			set => this[15] = value;
		}

		/// <summary>
		///   Bundesland
		/// </summary>
		public string Bundesland
		{
			get => (string) this[16] ?? string.Empty;
			set => this[16] = value;
		}

		/// <summary>
		///   Firma
		/// </summary>
		public int? Firma
		{
			// Firma, User and AuslieferungsPrio are nullable, and the setter also stores null.
			get => GetValue<int>( 17 );
			set => this[17] = value;
		}

		/// <summary>
		///   User
		/// </summary>
		public int? User
		{
			get => GetValue<int>( 18 );
			set => this[18] = value;
		}

		/// <summary>
		///   Fulfillment
		/// </summary>
		public byte Fulfillment
		{
			get => GetValue<byte>( 19 );
			set => this[19] = value;
		}

		/// <summary>
		///   LagerplatzVerwaltung
		/// </summary>
		public byte LagerplatzVerwaltung
		{
			get => GetValue<byte>( 20 );
			set => this[20] = value;
		}

		/// <summary>
		///   AuslieferungsPrio
		/// </summary>
		public int? AuslieferungsPrio
		{
			get => GetValue<int>( 21 );
			set => this[21] = value;
		}

		/// <summary>
		///   PackStationAktiv
		/// </summary>
		public byte? PackStationAktiv
		{
			get => GetValue<byte>( 22 );
			set => this[22] = value;
		}

		/// <summary>
		///   Dimension1Name
		/// </summary>
		public string Dimension1Name
		{
			get => (string) this[23] ?? string.Empty;
			set => this[23] = value;
		}

		/// <summary>
		///   Dimension1Trennzeichen
		/// </summary>
		public string Dimension1Trennzeichen
		{
			get => (string) this[24] ?? string.Empty;
			set => this[24] = value;
		}

		/// <summary>
		///   Dimension1Länge
		/// </summary>
		public short? Dimension1Länge
		{
			get => GetValue<short>( 25 );
			set => this[25] = value;
		}

		/// <summary>
		///   Dimension1Typ
		/// </summary>
		public short? Dimension1Typ
		{
			get => GetValue<short>( 26 );
			set => this[26] = value;
		}

		/// <summary>
		///   Dimension2Name
		/// </summary>
		public string Dimension2Name
		{
			get => (string) this[27] ?? string.Empty;
			set => this[27] = value;
		}

		/// <summary>
		///   Dimension2Trennzeichen
		/// </summary>
		public string Dimension2Trennzeichen
		{
			get => (string) this[28] ?? string.Empty;
			set => this[28] = value;
		}

		/// <summary>
		///   Dimension2Länge
		/// </summary>
		public short? Dimension2Länge
		{
			get => GetValue<short>( 29 );
			set => this[29] = value;
		}

		/// <summary>
		///   Dimension2Typ
		/// </summary>
		public short? Dimension2Typ
		{
			get => GetValue<short>( 30 );
			set => this[30] = value;
		}

		/// <summary>
		///   Dimension3Name
		/// </summary>
		public string Dimension3Name
		{
			get => (string) this[31] ?? string.Empty;
			set => this[31] = value;
		}

		/// <summary>
		///   Dimension3Trennzeichen
		/// </summary>
		public string Dimension3Trennzeichen
		{
			get => (string) this[32] ?? string.Empty;
			set => this[32] = value;
		}

		/// <summary>
		///   Dimension3Länge
		/// </summary>
		public short? Dimension3Länge
		{
			get => GetValue<short>( 33 );
			set => this[33] = value;
		}

		/// <summary>
		///   Dimension3Typ
		/// </summary>
		public short? Dimension3Typ
		{
			get => GetValue<short>( 34 );
			set => this[34] = value;
		}

		/// <summary>
		///   Dimension4Name
		/// </summary>
		public string Dimension4Name
		{
			get => (string) this[35] ?? string.Empty;
			set => this[35] = value;
		}

		/// <summary>
		///   Dimension4Trennzeichen
		/// </summary>
		public string Dimension4Trennzeichen
		{
			get => (string) this[36] ?? string.Empty;
			set => this[36] = value;
		}

		/// <summary>
		///   Dimension4Länge
		/// </summary>
		public short? Dimension4Länge
		{
			get => GetValue<short>( 37 );
			set => this[37] = value;
		}

		/// <summary>
		///   Dimension4Typ
		/// </summary>
		public short? Dimension4Typ
		{
			get => GetValue<short>( 38 );
			set => this[38] = value;
		}

		/// <summary>
		///   Dimension5Name
		/// </summary>
		public string Dimension5Name
		{
			get => (string) this[39] ?? string.Empty;
			set => this[39] = value;
		}

		/// <summary>
		///   Dimension5Trennzeichen
		/// </summary>
		public string Dimension5Trennzeichen
		{
			get => (string) this[40] ?? string.Empty;
			set => this[40] = value;
		}

		/// <summary>
		///   Dimension5Länge
		/// </summary>
		public short? Dimension5Länge
		{
			get => GetValue<short>( 41 );
			set => this[41] = value;
		}

		/// <summary>
		///   Dimension5Typ
		/// </summary>
		public short? Dimension5Typ
		{
			get => GetValue<short>( 42 );
			set => this[42] = value;
		}

		/// <summary>
		///   EmpfängerFirma
		/// </summary>
		public string EmpfängerFirma
		{
			get => (string) this[43] ?? string.Empty;
			set => this[43] = value;
		}

		/// <summary>
		///   Implementiert der Unterklasse alle Spalten.
		/// </summary>
		protected override void RegisterColumns()
		{
			// Each enum member is mapped to its database column name here. Umlauts and ß in the
			// member names are written as ae, oe, ue and ss in the column names, for example
			// Straße maps to cStrasse.
			RegisterColumn( (int) Columns.ID, "kWarenLager" );
			RegisterColumn( (int) Columns.Name, "cName" );
			RegisterColumn( (int) Columns.Kürzel, "cKuerzel" );
			RegisterColumn( (int) Columns.LagerTyp, "cLagerTyp" );
			RegisterColumn( (int) Columns.Beschreibung, "cBeschreibung" );
			RegisterColumn( (int) Columns.Straße, "cStrasse" );
			RegisterColumn( (int) Columns.PLZ, "cPLZ" );
			RegisterColumn( (int) Columns.Ort, "cOrt" );
			RegisterColumn( (int) Columns.Land, "cLand" );
			RegisterColumn( (int) Columns.AnsprechpartnerAnrede, "cAnsprechpartnerAnrede" );
			RegisterColumn( (int) Columns.AnsprechpartnerVorname, "cAnsprechpartnerVorname" );
			RegisterColumn( (int) Columns.AnsprechpartnerName, "cAnsprechpartnerName" );
			RegisterColumn( (int) Columns.AnsprechpartnerTel, "cAnsprechpartnerTel" );
			RegisterColumn( (int) Columns.AnsprechpartnerFax, "cAnsprechpartnerFax" );
			RegisterColumn( (int) Columns.AnsprechpartnerEMail, "cAnsprechpartnerEMail" );
			RegisterColumn( (int) Columns.AnsprechpartnerAbteilung, "cAnsprechpartnerAbteilung" );
			RegisterColumn( (int) Columns.Bundesland, "cBundesland" );
			RegisterColumn( (int) Columns.Firma, "kFirma" );
			RegisterColumn( (int) Columns.User, "kUser" );
			RegisterColumn( (int) Columns.Fulfillment, "nFulfillment" );
			RegisterColumn( (int) Columns.LagerplatzVerwaltung, "nLagerplatzVerwaltung" );
			RegisterColumn( (int) Columns.AuslieferungsPrio, "nAuslieferungsPrio" );
			RegisterColumn( (int) Columns.PackStationAktiv, "nPackStationAktiv" );
			RegisterColumn( (int) Columns.Dimension1Name, "cDimension1Name" );
			RegisterColumn( (int) Columns.Dimension1Trennzeichen, "cDimension1Trennzeichen" );
			RegisterColumn( (int) Columns.Dimension1Länge, "nDimension1Laenge" );
			RegisterColumn( (int) Columns.Dimension1Typ, "nDimension1Typ" );
			RegisterColumn( (int) Columns.Dimension2Name, "cDimension2Name" );
			RegisterColumn( (int) Columns.Dimension2Trennzeichen, "cDimension2Trennzeichen" );
			RegisterColumn( (int) Columns.Dimension2Länge, "nDimension2Laenge" );
			RegisterColumn( (int) Columns.Dimension2Typ, "nDimension2Typ" );
			RegisterColumn( (int) Columns.Dimension3Name, "cDimension3Name" );
			RegisterColumn( (int) Columns.Dimension3Trennzeichen, "cDimension3Trennzeichen" );
			RegisterColumn( (int) Columns.Dimension3Länge, "nDimension3Laenge" );
			RegisterColumn( (int) Columns.Dimension3Typ, "nDimension3Typ" );
			RegisterColumn( (int) Columns.Dimension4Name, "cDimension4Name" );
			RegisterColumn( (int) Columns.Dimension4Trennzeichen, "cDimension4Trennzeichen" );
			RegisterColumn( (int) Columns.Dimension4Länge, "nDimension4Laenge" );
			RegisterColumn( (int) Columns.Dimension4Typ, "nDimension4Typ" );
			RegisterColumn( (int) Columns.Dimension5Name, "cDimension5Name" );
			RegisterColumn( (int) Columns.Dimension5Trennzeichen, "cDimension5Trennzeichen" );
			RegisterColumn( (int) Columns.Dimension5Länge, "nDimension5Laenge" );
			RegisterColumn( (int) Columns.Dimension5Typ, "nDimension5Typ" );
			RegisterColumn( (int) Columns.EmpfängerFirma, "cEmpfaengerFirma" );
		}

		/// <summary>
		///   Wandelt eine JTL Wawi Table in ein Interface.WarenLager um.
		/// </summary>
		/// <returns>Interface.WarenLager.</returns>
		public WarenLager Convert()
		{
			// Only the id, the name and the country are carried over. The country is turned from
			// the stored text into a Land through GetLand.
			WarenLager wLager = new WarenLager { WawiId = Id, Name = Name, Land = Draderel.Common.Interface.Land.GetLand( Land ) };

			return wLager;
		}

		/// <summary>
		///   Liefert alle Warenlager in einem <see cref="Dictionary{TKey,TValue}" />, Land als Key.
		/// </summary>
		/// <param name="wawi">WAWI Datenbankverbindung.</param>
		/// <returns><see cref="Dictionary{TKey,TValue}" />, Land als Key.</returns>
		public static Dictionary<Land, List<WarenLager>> GetWarenLagerByLand( DatabaseConnector wawi )
		{
			// Start with an empty dictionary, so the caller receives it unchanged if the query or
			// the grouping throws.
			var pretty = new Dictionary<Land, List<WarenLager>>();

			try {
				// Only ID, Name and Land are loaded, because Convert reads nothing else. The
				// groups are keyed by the resolved Land, and a null text becomes "Deutschland".
				// A text that GetLand cannot resolve also falls back to the Land for
				// "Deutschland". Texts that resolve to the same Land share one group.
				pretty = wawi.Select<TWarenLager>()
						.ExplicitColumns( Columns.ID, Columns.Name, Columns.Land )
						.Execute()
						.GroupBy( x => Draderel.Common.Interface.Land.GetLand( x.Land ?? "Deutschland" ) ?? Draderel.Common.Interface.Land.GetLand( "Deutschland" ), e => e.Convert() )
						.ToDictionary( k => k.Key,
							v => v.ToList() );
			} catch( Exception ex ) {
				// Every exception is only logged as a warning and never passed on to the caller.
				Log.Warning( ex );
			}

			return pretty;
		}
	}
}
