/*
 * Maps one row of the tadresse table onto typed properties. The Columns enum gives each field an
 * ordinal, and RegisterColumns binds every ordinal to its database column name. Each property
 * reads or writes the base-class value slot at that same ordinal. The base constructor receives
 * typeof(Columns), so the enum is the one list of slots. To add a field, add an enum member, a
 * RegisterColumn call and, if needed, a property, all using that member. Numeric keys are read
 * through GetValue<long>, and text fields through a direct string cast of the indexer.
 */
using System;

namespace Draderel.Wawi.JTL.Table
{
	[Serializable]
	public sealed class TAdresse : WawiTable
	{
		public TAdresse()
			: base(typeof(Columns))
		{
			;
		}

		/// <summary>
		/// Ordinals are positional: ID is 0, InetAdresse 1, Kunde 2 and so on. RegisterColumns and
		/// every property index through these members, so a new member in the middle shifts all
		/// later slots consistently as long as everything keeps using the enum and not raw numbers.
		/// </summary>
		public enum Columns
		{
			ID,
            InetAdresse,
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

		public override string TableName
		{
			get
			{
				return "tadresse";
			}
		}

        /// <summary>
        /// Both long key properties go through GetValue&lt;long&gt;, unlike the text fields below,
        /// which cast the indexer's object straight to string.
        /// </summary>
        public long InetAdresse
		{
			get { return GetValue<long>((int)Columns.InetAdresse); }
			set { this[(int)Columns.InetAdresse] = value; }
		}
        
        public long Kunde
		{
			get { return GetValue<long>((int)Columns.Kunde); }
			set { this[(int)Columns.Kunde] = value; }
		}
        
		public string Firma
		{
			get { return (string)this[(int)Columns.Firma]; }
			set { this[(int)Columns.Firma] = value; }
		}
        
        public string Anrede
		{
			get { return (string)this[(int)Columns.Anrede]; }
			set { this[(int)Columns.Anrede] = value; }
		}
        
        public string Titel
		{
			get { return (string)this[(int)Columns.Titel]; }
			set { this[(int)Columns.Titel] = value; }
		}
        
        public string Vorname
		{
			get { return (string)this[(int)Columns.Vorname]; }
			set { this[(int)Columns.Vorname] = value; }
		}
        
        public string Name
		{
			get { return (string)this[(int)Columns.Name]; }
			set { this[(int)Columns.Name] = value; }
		}
        
        public string Strasse
		{
			get { return (string)this[(int)Columns.Strasse]; }
			set { this[(int)Columns.Strasse] = value; }
		}
        
        public string PLZ
		{
			get { return (string)this[(int)Columns.PLZ]; }
			set { this[(int)Columns.PLZ] = value; }
		}
        
        public string Ort
		{
			get { return (string)this[(int)Columns.Ort]; }
			set { this[(int)Columns.Ort] = value; }
		}
        
        public string Land
		{
			get { return (string)this[(int)Columns.Land]; }
			set { this[(int)Columns.Land] = value; }
		}
        
        public string Tel
		{
			get { return (string)this[(int)Columns.Tel]; }
			set { this[(int)Columns.Tel] = value; }
		}
        
        public string Zusatz
		{
			get { return (string)this[(int)Columns.Zusatz]; }
			set { this[(int)Columns.Zusatz] = value; }
		}
        
        public string AdressZusatz
		{
			get { return (string)this[(int)Columns.AdressZusatz]; }
			set { this[(int)Columns.AdressZusatz] = value; }
		}
        
        public string PostID
		{
			get { return (string)this[(int)Columns.PostID]; }
			set { this[(int)Columns.PostID] = value; }
		}
        
        public string Mobil
		{
			get { return (string)this[(int)Columns.Mobil]; }
			set { this[(int)Columns.Mobil] = value; }
		}
        
        public string Mail
		{
			get { return (string)this[(int)Columns.Mail]; }
			set { this[(int)Columns.Mail] = value; }
		}
        
        public string Fax
		{
			get { return (string)this[(int)Columns.Fax]; }
			set { this[(int)Columns.Fax] = value; }
		}
        
        public string Bundesland
		{
			get { return (string)this[(int)Columns.Bundesland]; }
			set { this[(int)Columns.Bundesland] = value; }
		}
        
        public string ISO
		{
			get { return (string)this[(int)Columns.ISO]; }
			set { this[(int)Columns.ISO] = value; }
		}
		
        /// <summary>
        /// Binds each ordinal to its tadresse column. ID maps to kAdresse and has no typed property
        /// in this class. The two long slots map to k-prefixed key columns, and every text slot
        /// maps to a c-prefixed column.
        /// </summary>
        protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.ID, "kAdresse");
			RegisterColumn((int)Columns.InetAdresse, "kInetAdresse");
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
	}
}
