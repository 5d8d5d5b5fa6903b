/*
 * Maps one row of tEMailEinstellung onto typed properties. The row holds the mail sending settings
 * tied to a Firma key: SMTP server data, sender and BCC addresses, signature portal and signature
 * command settings, and S/MIME data. Each field has an ordinal in Columns, RegisterColumns binds
 * that ordinal to its column name, and the properties read and write the base-class slot at that
 * ordinal. Flag-like values are plain int slots, and the certificate is held as a byte array.
 */
using System;

namespace Draderel.Wawi.JTL.Table
{
	[Serializable]
	public sealed class TEMailEinstellung : WawiTable
	{
		public TEMailEinstellung()
			: base(typeof(Columns))
		{
			;
		}

		/// <summary>
		/// The ordinals follow the declaration order. Every property and RegisterColumn call
		/// indexes by these members, so the enum is where a new column starts.
		/// </summary>
		public enum Columns
		{
			ID,
			Firma,
			ServerSMTP,
			PortSMTP,
			NutzernameSMTP,
			PasswortSMTP,
			Absender,
			BCC,
			Security,
			SigPortalAktiv,
			SigPortalKdNummer,
			SigPortalNutzername,
			SigPortalPasswort,
			SigPortalVerifizierung,
			SigPortalPfad,
			SigBefehlAktiv,
			SigBefehlDateiname,
			SigBefehlParameter,
			SMIMEAktiv,
			SMIMEPasswort,
			SMIMEZertifikatData
		}

		public override string TableName
		{
			get
			{
				return "tEMailEinstellung";
			}
		}

        /// <summary>
        /// Firma is the kFirma column, an int key stored in the slot right after ID.
        /// </summary>
        public int Firma
        {
            get { return GetValue<int>((int)Columns.Firma); }
            set { this[(int)Columns.Firma] = value; }
        }
        
		public string ServerSMTP
		{
			get { return (string)this[(int)Columns.ServerSMTP]; }
			set { this[(int)Columns.ServerSMTP] = value;}
		}
        
		/// <summary>
		/// The port is read through GetValue&lt;int&gt;, while server, user and password are string
		/// casts of the indexer.
		/// </summary>
		public int PortSMTP
		{
			get { return GetValue<int>((int)Columns.PortSMTP); }
			set { this[(int)Columns.PortSMTP] = value; }
		}
        
		public string NutzernameSMTP
		{
			get { return (string)this[(int)Columns.NutzernameSMTP]; }
			set { this[(int)Columns.NutzernameSMTP] = value; }
		}
        
		public string PasswortSMTP
		{
			get { return (string)this[(int)Columns.PasswortSMTP]; }
			set { this[(int)Columns.PasswortSMTP] = value; }
		}
        
		public string Absender
		{
			get { return (string) this[(int)Columns.Absender]; }
			set { this[(int)Columns.Absender] = value; }
		}
        
		public string BCC
		{
			get { return (string) this[(int)Columns.BCC]; }
			set { this[(int)Columns.BCC] = value; }
		}
        
		/// <summary>
		/// Security, SigPortalAktiv, SigPortalVerifizierung, SigBefehlAktiv and SMIMEAktiv are all
		/// read as int. Their meaning as flags or modes comes from the stored integers; nothing
		/// here converts them to bool.
		/// </summary>
		public int Security
		{
			get { return GetValue<int>((int)Columns.Security); }
			set { this[(int)Columns.Security] = value; }
		}
        
		public int SigPortalAktiv
		{
			get { return GetValue<int>((int)Columns.SigPortalAktiv); }
			set { this[(int)Columns.SigPortalAktiv] = value; }
		}
        
		public string SigPortalKdNummer
		{
			get { return (string)this[(int)Columns.SigPortalKdNummer]; }
			set { this[(int)Columns.SigPortalKdNummer] = value; }
		}
        
		public string SigPortalNutzername
		{
			get { return (string)this[(int)Columns.SigPortalNutzername]; }
			set { this[(int)Columns.SigPortalNutzername] = value; }
		}
        
		public string SigPortalPasswort
		{
			get { return (string)this[(int)Columns.SigPortalPasswort]; }
			set { this[(int)Columns.SigPortalPasswort] = value; }
		}
        
		public int SigPortalVerifizierung
		{
			get { return GetValue<int>((int)Columns.SigPortalVerifizierung); }
			set { this[(int)Columns.SigPortalVerifizierung] = value; }
		}
        
		public string SigPortalPfad
		{
			get { return (string)this[(int)Columns.SigPortalPfad]; }
			set { this[(int)Columns.SigPortalPfad] = value; }
		}
        
		public int SigBefehlAktiv
		{
			get { return GetValue<int>((int)Columns.SigBefehlAktiv); }
			set { this[(int)Columns.SigBefehlAktiv] = value; }
		}
        
		public string SigBefehlDateiname
		{
			get { return (string)this[(int)Columns.SigBefehlDateiname]; }
			set { this[(int)Columns.SigBefehlDateiname] = value; }
		}
        
		public string SigBefehlParameter
		{
			get { return (string)this[(int)Columns.SigBefehlParameter]; }
			set { this[(int)Columns.SigBefehlParameter] = value; }
		}
        
		public int SMIMEAktiv
		{
			get { return GetValue<int>((int)Columns.SMIMEAktiv); }
			set { this[(int)Columns.SMIMEAktiv] = value; }
		}

		/// <summary>
		/// Cast directly from the indexer's object, so the getter works only when the slot holds a
		/// byte array or null.
		/// </summary>
		public byte[] SMIMEZertifikatData
		{
			get
			{
				return (byte[])this[(int)Columns.SMIMEZertifikatData];
			}
			set
			{
				this [(int)Columns.SMIMEZertifikatData] = value;
			}
		}

		/// <summary>
		/// The column prefixes follow the stored type: k for the two keys, n for the integer slots,
		/// c for text and b for the certificate bytes. The enum member and the column name must
		/// stay paired here.
		/// </summary>
		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.ID, "kEMailEinstellungen");
			RegisterColumn((int)Columns.Firma, "kFirma");
			RegisterColumn((int)Columns.ServerSMTP, "cServerSMTP");
			RegisterColumn((int)Columns.PortSMTP, "nPortSMTP");
			RegisterColumn((int)Columns.NutzernameSMTP, "cNutzernameSMTP");
			RegisterColumn((int)Columns.PasswortSMTP, "cPasswortSMTP");
			RegisterColumn((int)Columns.Absender, "cAbsender");
			RegisterColumn((int)Columns.BCC, "cBCC");
			RegisterColumn((int)Columns.Security, "nSecurity");
			RegisterColumn((int)Columns.SigPortalAktiv, "nSigPortalAktiv");
			RegisterColumn((int)Columns.SigPortalKdNummer, "cSigPortalKdNummer");
			RegisterColumn((int)Columns.SigPortalNutzername, "cSigPortalNutzername");
			RegisterColumn((int)Columns.SigPortalPasswort, "cSigPortalPasswort");
			RegisterColumn((int)Columns.SigPortalVerifizierung, "nSigPortalVerifizierung");
			RegisterColumn((int)Columns.SigPortalPfad, "cSigPortalPfad");
			RegisterColumn((int)Columns.SigBefehlAktiv, "nSigBefehlAktiv");
			RegisterColumn((int)Columns.SigBefehlDateiname, "cSigBefehlDateiname");
			RegisterColumn((int)Columns.SigBefehlParameter, "cSigBefehlParameter");
			RegisterColumn((int)Columns.SMIMEAktiv, "nSMIMEAktiv");
			RegisterColumn((int)Columns.SMIMEPasswort, "cSMIMEPasswort");
			RegisterColumn((int)Columns.SMIMEZertifikatData, "bSMIMEZertifikatData");
		}
	}
}
