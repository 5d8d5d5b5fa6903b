/*
 * Maps one row of tmailversand onto typed properties: POP3, SMTP and MAPI transport settings plus
 * PDF mail options. Each Columns ordinal names a base-class slot, RegisterColumns binds it to a
 * column, and the properties read or write that slot. Some switch-like settings are stored as text
 * (POP3BSMTP, SMTPAuth, TLS) and others as bytes (PDFMail, PDFDelete, Zip, MAPIDialog). Code
 * reading them has to compare against each setting's stored form.
 */
using System;

namespace Draderel.Wawi.JTL.Table
{
	[Serializable]
	public sealed class TMailversand : WawiTable
	{
		public TMailversand()
			: base(typeof(Columns))
		{
			;
		}

		/// <summary>
		/// Declaration order sets the ordinals, ID 0 through MAPIDialog 20. Every property and
		/// RegisterColumn call refers to these members, so both sides move together when the enum
		/// changes.
		/// </summary>
		public enum Columns
		{
			ID,
			ServerPOP3,
			PortNrPOP3,
			BenutzerPOP3,
			PasswortPOP3,
			ServerSMTP,
			PortNrSMTP,
			Mail,
			POP3BSMTP,
			SMTPAuth,
			TLS,
			PDFMail,
			SigBefehl,
			PDFPfad,
			BCC,
			PDFDelete,
			MailSig,
			Zip,
			MAPIProfil,
			MAPIPasswort,
			MAPIDialog
		}

		public override string TableName
		{
			get
			{
				return "tmailversand";
			}
		}

        public string ServerPOP3
		{
			get { return (string)this[(int)Columns.ServerPOP3]; }
			set { this[(int)Columns.ServerPOP3] = value; }
		}
        
		/// <summary>
		/// Ports are read as int through GetValue&lt;int&gt;. Host names, user names and passwords
		/// are direct string casts of the indexer.
		/// </summary>
		public int PortNrPOP3
		{
			get { return GetValue<int>((int)Columns.PortNrPOP3); }
			set { this[(int)Columns.PortNrPOP3] = value; }
		}
        
        public string BenutzerPOP3
		{
			get { return (string)this[(int)Columns.BenutzerPOP3]; }
			set { this[(int)Columns.BenutzerPOP3] = value; }
		}
        
        public string PasswortPOP3
		{
			get { return (string)this[(int)Columns.PasswortPOP3]; }
			set { this[(int)Columns.PasswortPOP3] = value; }
		}
        
        public string ServerSMTP
		{
			get { return (string)this[(int)Columns.ServerSMTP]; }
			set { this[(int)Columns.ServerSMTP] = value; }
		}
        
		public int PortNrSMTP
		{
			get { return GetValue<int>((int)Columns.PortNrSMTP); }
			set { this[(int)Columns.PortNrSMTP] = value; }
		}
        
        public string Mail
		{
			get { return (string)this[(int)Columns.Mail]; }
			set { this[(int)Columns.Mail] = value; }
		}
        
        /// <summary>
        /// POP3BSMTP, SMTPAuth and TLS are strings that this class never converts to bool. Their
        /// values pass through exactly as stored.
        /// </summary>
        public string POP3BSMTP
		{
			get { return (string)this[(int)Columns.POP3BSMTP]; }
			set { this[(int)Columns.POP3BSMTP] = value; }
		}
        
        public string SMTPAuth
		{
			get { return (string)this[(int)Columns.SMTPAuth]; }
			set { this[(int)Columns.SMTPAuth] = value; }
		}
        
        public string TLS
		{
			get { return (string)this[(int)Columns.TLS]; }
			set { this[(int)Columns.TLS] = value; }
		}
        
        /// <summary>
        /// PDFMail, PDFDelete, Zip and MAPIDialog are bytes, so callers receive the raw stored
        /// number.
        /// </summary>
        public byte PDFMail
		{
			get { return GetValue<byte>((int)Columns.PDFMail); }
			set { this[(int)Columns.PDFMail] = value;}
		}
        
        public string SigBefehl
		{
			get { return (string)this[(int)Columns.SigBefehl]; }
			set { this[(int)Columns.SigBefehl] = value; }
		}
        
        public string PDFPfad
		{
			get { return (string)this[(int)Columns.PDFPfad]; }
			set { this[(int)Columns.PDFPfad] = value; }
		}
        
        public string BCC
		{
			get { return (string)this[(int)Columns.BCC]; }
			set { this[(int)Columns.BCC] = value; }
		}
        
		public byte PDFDelete
		{
			get { return GetValue<byte>((int)Columns.PDFDelete); }
			set { this[(int)Columns.PDFDelete] = value; }
		}
        
        public string MailSig
		{
			get { return (string)this[(int)Columns.MailSig]; }
			set { this[(int)Columns.MailSig] = value; }
		}
        
		public byte Zip
		{
			get { return GetValue<byte>((int)Columns.Zip); }
			set { this[(int)Columns.Zip] = value; }
		}
        
        public string MAPIProfil
		{
			get { return (string)this[(int)Columns.MAPIProfil]; }
			set { this[(int)Columns.MAPIProfil] = value; }
		}
        
        public string MAPIPasswort
		{
			get { return (string)this[(int)Columns.MAPIPasswort]; }
			set { this[(int)Columns.MAPIPasswort] = value; }
		}
        
		public byte MAPIDialog
		{
			get { return GetValue<byte>((int)Columns.MAPIDialog); }
			set { this[(int)Columns.MAPIDialog] = value; }
		}

		/// <summary>
		/// Binds ID to kMailVersand and every other slot to its column. The n prefix marks the int
		/// and byte slots, and the c prefix marks text, including the text-stored switches.
		/// </summary>
		protected override void RegisterColumns()
		{
			RegisterColumn((int)Columns.ID, "kMailVersand");
			RegisterColumn((int)Columns.ServerPOP3, "cServerPOP3");
			RegisterColumn((int)Columns.PortNrPOP3, "nPortNrPOP3");
			RegisterColumn((int)Columns.BenutzerPOP3, "cBenutzerPOP3");
			RegisterColumn((int)Columns.PasswortPOP3, "cPasswortPOP3");
			RegisterColumn((int)Columns.ServerSMTP, "cServerSMTP");
			RegisterColumn((int)Columns.PortNrSMTP, "nPortNrSMTP");
			RegisterColumn((int)Columns.Mail, "cMail");
			RegisterColumn((int)Columns.POP3BSMTP, "cPOP3BSMTP");
			RegisterColumn((int)Columns.SMTPAuth, "cSMTPAuth");
			RegisterColumn((int)Columns.TLS, "cTLS");
			RegisterColumn((int)Columns.PDFMail, "nPDFMail");
			RegisterColumn((int)Columns.SigBefehl, "cSigBefehl");
			RegisterColumn((int)Columns.PDFPfad, "cPDFPfad");
			RegisterColumn((int)Columns.BCC, "cBCC");
			RegisterColumn((int)Columns.PDFDelete, "nPDFDelete");
			RegisterColumn((int)Columns.MailSig, "cMailSig");
			RegisterColumn((int)Columns.Zip, "nZip");
			RegisterColumn((int)Columns.MAPIProfil, "cMAPIProfil");
			RegisterColumn((int)Columns.MAPIPasswort, "cMAPIPasswort");
			RegisterColumn((int)Columns.MAPIDialog, "nMAPIDialog");
		}
	}
}
