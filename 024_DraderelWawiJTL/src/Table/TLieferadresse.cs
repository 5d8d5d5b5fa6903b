/*
 * Maps the tlieferadresse delivery-address table, which refers to its customer through kKunde, and
 * turns a row into the exchange type Anschrift. GetById returns null for non-positive ids and can
 * apply WithoutCache to its query. GetAnschrift builds on GetById, and Convert does the field
 * mapping.
 */
using System;
using Draderel.Common.Database;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
	public sealed class TLieferadresse : WawiTable, ITransformable<Anschrift>
	{
		public TLieferadresse()
			: base(typeof(Columns))
		{
		}
		
		/// <summary>
		/// Private slot list. Order sets each column's index, from ID at 0 to ISO at 19, with one
		/// RegisterColumn call per member.
		/// </summary>
		private enum Columns
		{
			ID,
			Kunde,
			Firma,
			Anrede,
			Titel,
			Vorname,
			Name,
			Strasse,
			PLZ,
			Ort,
			Land,
			Tel,
			Zusatz,
			AdressZusatz,
			PostID,
			Mobil,
			Mail,
			Fax,
			Bundesland,
			ISO
		}
		
		public override string TableName => "tlieferadresse";

		public long Kunde
		{
			get => GetValue<long>((int)Columns.Kunde);
			set => this[(int)Columns.Kunde] = value;
		}

		public string Firma
		{
			get => (string)this[(int)Columns.Firma];
			set => this[(int)Columns.Firma] = value;
		}

		public string Anrede
		{
			get => (string)this[(int)Columns.Anrede];
			set => this[(int)Columns.Anrede] = value;
		}

		public string Titel
		{
			get => (string)this[(int)Columns.Titel];
			set => this[(int)Columns.Titel] = value;
		}

		public string Vorname
		{
			get => (string)this[(int)Columns.Vorname];
			set => this[(int)Columns.Vorname] = value;
		}

		public string Name
		{
			get => (string)this[(int)Columns.Name];
			set => this[(int)Columns.Name] = value;
		}

		public string Strasse
		{
			get => (string)this[(int)Columns.Strasse];
			set => this[(int)Columns.Strasse] = value;
		}

		public string PLZ
		{
			get => (string)this[(int)Columns.PLZ];
			set => this[(int)Columns.PLZ] = value;
		}

		public string Ort
		{
			get => (string)this[(int)Columns.Ort];
			set => this[(int)Columns.Ort] = value;
		}

		public string Land
		{
			get => (string)this[(int)Columns.Land];
			set => this[(int)Columns.Land] = value;
		}

		public string Tel
		{
			get => (string)this[(int)Columns.Tel];
			set => this[(int)Columns.Tel] = value;
		}

		public string Zusatz
		{
			get => (string)this[(int)Columns.Zusatz];
			set => this[(int)Columns.Zusatz] = value;
		}

		public string AdressZusatz
		{
			get => (string)this[(int)Columns.AdressZusatz];
			set => this[(int)Columns.AdressZusatz] = value;
		}

		public string PostID
		{
			get => (string)this[(int)Columns.PostID];
			set => this[(int)Columns.PostID] = value;
		}

		public string Mobil
		{
			get => (string)this[(int)Columns.Mobil];
			set => this[(int)Columns.Mobil] = value;
		}

		public string Mail
		{
			get => (string)this[(int)Columns.Mail];
			set => this[(int)Columns.Mail] = value;
		}

		public string Fax
		{
			get => (string)this[(int)Columns.Fax];
			set => this[(int)Columns.Fax] = value;
		}

		public string Bundesland
		{
			get => (string)this[(int)Columns.Bundesland];
			set => this[(int)Columns.Bundesland] = value;
		}

		public string ISO
		{
			get => (string)this[(int)Columns.ISO];
			set => this[(int)Columns.ISO] = value;
		}

		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.ID, "kLieferAdresse");
			RegisterColumn((int)Columns.Kunde, "kKunde");
			RegisterColumn((int)Columns.Firma, "cFirma");
			RegisterColumn((int)Columns.Anrede, "cAnrede");
			RegisterColumn((int)Columns.Titel, "cTitel");
			RegisterColumn((int)Columns.Vorname, "cVorname");
			RegisterColumn((int)Columns.Name, "cName");
			RegisterColumn((int)Columns.Strasse, "cStrasse");
			RegisterColumn((int)Columns.PLZ, "cPLZ");
			RegisterColumn((int)Columns.Ort, "cOrt");
			RegisterColumn((int)Columns.Land, "cLand");
			RegisterColumn((int)Columns.Tel, "cTel");
			RegisterColumn((int)Columns.Zusatz, "cZusatz");
			RegisterColumn((int)Columns.AdressZusatz, "cAdressZusatz");
			RegisterColumn((int)Columns.PostID, "cPostID");
			RegisterColumn((int)Columns.Mobil, "cMobil");
			RegisterColumn((int)Columns.Mail, "cMail");
			RegisterColumn((int)Columns.Fax, "cFax");
			RegisterColumn((int)Columns.Bundesland, "cBundesland");
			RegisterColumn((int)Columns.ISO, "cISO");
		}

		/// <summary>
		/// Same pattern as TKunde.GetById. Ids of zero or below return null without a query, and
		/// bWithoutCache applies WithoutCache to the select before ExecuteFirst.
		/// </summary>
		public static TLieferadresse GetById(DatabaseConnector wawi, long id, bool bWithoutCache = false)
		{
            if (id <= 0)
                return null;

			var select = wawi.Select<TLieferadresse>().Where(TLieferadresse.Columns.ID, id);
			if (bWithoutCache)
                select.WithoutCache();

			return select.ExecuteFirst();
		}

		/// <summary>
		/// Looks the address up with bestellung.WawiId. When GetById yields null (no row, or an id
		/// of zero or below), a fresh empty TLieferadresse is converted instead, so the caller gets
		/// an Anschrift object rather than null.
		/// </summary>
		public static Anschrift GetAnschrift(DatabaseConnector wawi, Bestellung bestellung)
		{
			TLieferadresse lieferadresse = GetById(wawi, bestellung.WawiId) ?? new TLieferadresse();
			return lieferadresse.Convert();
		}


		/// <summary>
		/// Copies only part of the row. Name becomes Nachname, Mail becomes Email and AdressZusatz
		/// becomes the address Anmerkung. Titel, Zusatz, PostID, Mobil, Fax, ISO and Kunde are not
		/// carried over.
		/// </summary>
		public Anschrift Convert()
		{
			// Inside this class the string property Land hides the type of the same name. The call
			// that turns the country text into a Land object is therefore written with the full
			// Common.Interface.Land path.
			Anschrift anschrift = new Anschrift
			{
				Firma = Firma,
				Anrede = Anrede,
				Vorname = Vorname,
				Nachname = Name,
				Telefon = Tel,
				Email = Mail,
				Adresse = new Adresse
				{
					Anmerkung = AdressZusatz,
					Straße = Strasse,
					Ort = Ort,
					PLZ = PLZ,
					Bundesland = Bundesland,
					Land = Common.Interface.Land.GetLand(Land)
				}

			};

			return anschrift;
		}
	}
}
