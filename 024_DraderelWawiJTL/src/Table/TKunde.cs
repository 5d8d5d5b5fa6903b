/*
 * Maps the tkunde customer table onto typed properties and offers two lookups, by key and by
 * e-mail address. Both lookups build a query on the given Wawi connection, can apply WithoutCache
 * to it, and return the first match or null. Properties address columns through the private
 * Columns enum, whose members RegisterColumns binds one by one to database column names.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.Table
{
    [Serializable]
	public sealed class TKunde : WawiTable
	{
		/// <summary>
		/// Returns null without touching the database when id is zero or negative; otherwise it
		/// filters on kKunde. Passing bWithoutCache = true applies WithoutCache to the select
		/// before ExecuteFirst runs it.
		/// </summary>
		public static TKunde GetById(DatabaseConnector wawi, long id, bool bWithoutCache = false)
		{
			if (id <= 0)
				return null;

			var select = wawi.Select<TKunde>().Where(TKunde.Columns.ID, id);
			if (bWithoutCache)
                select.WithoutCache();

			return select.ExecuteFirst();
		}

		/// <summary>
		/// Null, empty or whitespace-only addresses return null before any query. The address is
		/// matched as given, with no trimming or case change in this code. If several customers
		/// share it, ExecuteFirst returns just one of them.
		/// </summary>
		public static TKunde GetByEmail(DatabaseConnector wawi, string email, bool bWithoutCache = false)
		{
			if (string.IsNullOrWhiteSpace(email))
				return null;

			var select = wawi.Select<TKunde>().Where(Columns.EMail, email);
			if (bWithoutCache)
                select.WithoutCache();

			return select.ExecuteFirst();
		}

		public TKunde()
			: base(typeof(Columns))
		{
		}

		/// <summary>
		/// Private, so only this class can name the slots. Member order fixes each column's integer
		/// index, from ID at 0 to Kreditlimit at 46, and each member has one RegisterColumn call
		/// below.
		/// </summary>
		private enum Columns
		{
			ID,
			InetKunde,
			KundenKategorie,
			KundenNr,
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
			Fax,
			EMail,
			Anmerkung,
			Erstellt,
			Aktiv,
			Mobil,
			Haendler,
			Rabatt,
			USTID,
			Newsletter,
			Zusatz,
			ZHaenden,
			EbayName,
			Buyer,
			AdressZusatz,
			Geburtstag,
			WWW,
			Sperre,
			PostID,
			KundenGruppe,
			Drittland,
			Zahlungsziel,
			Sprache,
			ISO,
			Bundesland,
			Herkunft,
			KassenKunde,
			Status,
			HRNr,
			Zahlungsart,
			Debitorennr,
			SteuerNr,
			Kreditlimit
		}

		public override string TableName => "tkunde";

		/// <summary>
		/// Key columns are not uniform. InetKunde and KundenKategorie are read with
		/// GetValue&lt;long&gt;, while KundenGruppe, Buyer, Sprache and Zahlungsart use
		/// GetValue&lt;int&gt;.
		/// </summary>
		public long InetKunde
		{
			get => GetValue<long>((int)Columns.InetKunde);
			set => this[(int)Columns.InetKunde] = value;
		}

		public long KundenKategorie
		{
			get => GetValue<long>((int)Columns.KundenKategorie);
			set => this[(int)Columns.KundenKategorie] = value;
		}

		/// <summary>
		/// String columns use a direct cast from the indexer, so the stored value has to be a
		/// string or null. Any other object makes the getter throw InvalidCastException.
		/// </summary>
		public string KundenNr
		{
			get => (string)this[(int)Columns.KundenNr];
			set => this[(int)Columns.KundenNr] = value;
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

		public string Fax
		{
			get => (string)this[(int)Columns.Fax];
			set => this[(int)Columns.Fax] = value;
		}

		public string EMail
		{
			get => (string)this[(int)Columns.EMail];
			set => this[(int)Columns.EMail] = value;
		}

		public string Anmerkung
		{
			get => (string)this[(int)Columns.Anmerkung];
			set => this[(int)Columns.Anmerkung] = value;
		}

		/// <summary>
		/// A direct cast to DateTime? gives null for a null slot and the date for a boxed DateTime.
		/// Any other stored type throws.
		/// </summary>
		public DateTime? Erstellt
		{
			get => (DateTime?)this[(int)Columns.Erstellt];
			set => this[(int)Columns.Erstellt] = value;
		}

		/// <summary>
		/// Aktiv is kept as text, not as bool or byte, so it carries whatever string the column
		/// holds.
		/// </summary>
		public string Aktiv
		{
			get => (string)this[(int)Columns.Aktiv];
			set => this[(int)Columns.Aktiv] = value;
		}

		public string Mobil
		{
			get => (string)this[(int)Columns.Mobil];
			set => this[(int)Columns.Mobil] = value;
		}

		public string Haendler
		{
			get => (string)this[(int)Columns.Haendler];
			set => this[(int)Columns.Haendler] = value;
		}

		/// <summary>
		/// The customer's discount is a float here; the customer group carries its own Rabatt in
		/// TKundenGruppe.
		/// </summary>
		public float Rabatt
		{
			get => GetValue<float>((int)Columns.Rabatt);
			set => this[(int)Columns.Rabatt] = value;
		}

		public string USTID
		{
			get => (string)this[(int)Columns.USTID];
			set => this[(int)Columns.USTID] = value;
		}

		public string Newsletter
		{
			get => (string)this[(int)Columns.Newsletter];
			set => this[(int)Columns.Newsletter] = value;
		}

		public string Zusatz
		{
			get => (string)this[(int)Columns.Zusatz];
			set => this[(int)Columns.Zusatz] = value;
		}

		public string ZHaenden
		{
			get => (string)this[(int)Columns.ZHaenden];
			set => this[(int)Columns.ZHaenden] = value;
		}

		public string EbayName
		{
			get => (string)this[(int)Columns.EbayName];
			set => this[(int)Columns.EbayName] = value;
		}

		public int Buyer
		{
			get => GetValue<int>((int)Columns.Buyer);
			set => this[(int)Columns.Buyer] = value;
		}

		public string AdressZusatz
		{
			get => (string)this[(int)Columns.AdressZusatz];
			set => this[(int)Columns.AdressZusatz] = value;
		}

		/// <summary>
		/// The birthday stays a string, unlike Erstellt, so no date conversion happens on read or
		/// write.
		/// </summary>
		public string Geburtstag
		{
			get => (string)this[(int)Columns.Geburtstag];
			set => this[(int)Columns.Geburtstag] = value;
		}

		public string WWW
		{
			get => (string)this[(int)Columns.WWW];
			set => this[(int)Columns.WWW] = value;
		}

		public string Sperre
		{
			get => (string)this[(int)Columns.Sperre];
			set => this[(int)Columns.Sperre] = value;
		}


		public string PostID
		{
			get => (string)this[(int)Columns.PostID];
			set => this[(int)Columns.PostID] = value;
		}

		/// <summary>
		/// Holds the customer group key. TKundenGruppe.Get can resolve it and falls back to the
		/// standard group when the key is not positive or not found.
		/// </summary>
		public int KundenGruppe
		{
			get => GetValue<int>((int)Columns.KundenGruppe);
			set => this[(int)Columns.KundenGruppe] = value;
		}

		/// <summary>
		/// Drittland is a byte read via GetValue&lt;byte&gt;, not a bool, so its meaning is left to
		/// the values the column holds.
		/// </summary>
		public byte Drittland
		{
			get => GetValue<byte>((int)Columns.Drittland);
			set => this[(int)Columns.Drittland] = value;
		}

		public int Zahlungsziel
		{
			get => GetValue<int>((int)Columns.Zahlungsziel);
			set => this[(int)Columns.Zahlungsziel] = value;
		}

		public int Sprache
		{
			get => GetValue<int>((int)Columns.Sprache);
			set => this[(int)Columns.Sprache] = value;
		}

		public string ISO
		{
			get => (string)this[(int)Columns.ISO];
			set => this[(int)Columns.ISO] = value;
		}

		public string Bundesland
		{
			get => (string)this[(int)Columns.Bundesland];
			set => this[(int)Columns.Bundesland] = value;
		}

		public string Herkunft
		{
			get => (string)this[(int)Columns.Herkunft];
			set => this[(int)Columns.Herkunft] = value;
		}

		public string KassenKunde
		{
			get => (string)this[(int)Columns.KassenKunde];
			set => this[(int)Columns.KassenKunde] = value;
		}

		public string Status
		{
			get => (string)this[(int)Columns.Status];
			set => this[(int)Columns.Status] = value;
		}

		public string HRNr
		{
			get => (string)this[(int)Columns.HRNr];
			set => this[(int)Columns.HRNr] = value;
		}

		public int Zahlungsart
		{
			get => GetValue<int>((int)Columns.Zahlungsart);
			set => this[(int)Columns.Zahlungsart] = value;
		}

		public int Debitorennr
		{
			get => GetValue<int>((int)Columns.Debitorennr);
			set => this[(int)Columns.Debitorennr] = value;
		}

		public string SteuerNr
		{
			get => (string)this[(int)Columns.SteuerNr];
			set => this[(int)Columns.SteuerNr] = value;
		}

		/// <summary>
		/// The credit limit is read as int, so fractional amounts cannot be carried through this
		/// property.
		/// </summary>
		public int Kreditlimit
		{
			get => GetValue<int>((int)Columns.Kreditlimit);
			set => this[(int)Columns.Kreditlimit] = value;
		}

		/// <summary>
		/// Binds each Columns slot to its database column. ID becomes kKunde, the column GetById
		/// filters on, and EMail becomes cEMail, the column GetByEmail filters on. The call order
		/// mirrors the enum, so a missing or extra entry is easy to spot when a column is added.
		/// </summary>
		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.ID, "kKunde");
			RegisterColumn((int)Columns.InetKunde, "kInetKunde");
			RegisterColumn((int)Columns.KundenKategorie, "kKundenKategorie");
			RegisterColumn((int)Columns.KundenNr, "cKundenNr");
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
			RegisterColumn((int)Columns.Fax, "cFax");
			RegisterColumn((int)Columns.EMail, "cEMail");
			RegisterColumn((int)Columns.Anmerkung, "cAnmerkung");
			RegisterColumn((int)Columns.Erstellt, "dErstellt");
			RegisterColumn((int)Columns.Aktiv, "cAktiv");
			RegisterColumn((int)Columns.Mobil, "cMobil");
			RegisterColumn((int)Columns.Haendler, "cHaendler");
			RegisterColumn((int)Columns.Rabatt, "fRabatt");
			RegisterColumn((int)Columns.USTID, "cUSTID");
			RegisterColumn((int)Columns.Newsletter, "cNewsletter");
			RegisterColumn((int)Columns.Zusatz, "cZusatz");
			RegisterColumn((int)Columns.ZHaenden, "cZHaenden");
			RegisterColumn((int)Columns.EbayName, "cEbayName");
			RegisterColumn((int)Columns.Buyer, "kBuyer");
			RegisterColumn((int)Columns.AdressZusatz, "cAdressZusatz");
			RegisterColumn((int)Columns.Geburtstag, "cGeburtstag");
			RegisterColumn((int)Columns.WWW, "cWWW");
			RegisterColumn((int)Columns.Sperre, "cSperre");
			RegisterColumn((int)Columns.PostID, "cPostID");
			RegisterColumn((int)Columns.KundenGruppe, "kKundenGruppe");
			RegisterColumn((int)Columns.Drittland, "nDrittland");
			RegisterColumn((int)Columns.Zahlungsziel, "nZahlungsziel");
			RegisterColumn((int)Columns.Sprache, "kSprache");
			RegisterColumn((int)Columns.ISO, "cISO");
			RegisterColumn((int)Columns.Bundesland, "cBundesland");
			RegisterColumn((int)Columns.Herkunft, "cHerkunft");
			RegisterColumn((int)Columns.KassenKunde, "cKassenKunde");
			RegisterColumn((int)Columns.Status, "cStatus");
			RegisterColumn((int)Columns.HRNr, "cHRNr");
			RegisterColumn((int)Columns.Zahlungsart, "kZahlungsart");
			RegisterColumn((int)Columns.Debitorennr, "nDebitorennr");
			RegisterColumn((int)Columns.SteuerNr, "cSteuerNr");
			RegisterColumn((int)Columns.Kreditlimit, "nKreditlimit");
		}
	}
}
