/*
 * Serializable contact record for a person or company: names, salutation, gender, phone numbers,
 * e-mail and a nested Adresse. ToString builds a one-line summary from some of these fields and,
 * through Adresse.ToString, adds the postal address.
 */
using System;
using System.Text;

namespace Draderel.Interface
{
	[Serializable]
	public class Anschrift
	{
		public string Firma
		{
			get;
			set;
		}

		public string FirmenZusatz
		{
			get;
			set;
		}

		public string Titel
		{
			get;
			set;
		}

		public string Anrede
		{
			get;
			set;
		}

		public string Vorname
		{
			get;
			set;
		}

		public string Nachname
		{
			get;
			set;
		}

		public Geschlecht Geschlecht
		{
			get;
			set;
		}

		public string Zhd
		{
			get;
			set;
		}

		public string Telefon
		{
			get;
			set;
		}

		public string Mobil
		{
			get;
			set;
		}

		public string Fax
		{
			get;
			set;
		}

		public string Email
		{
			get;
			set;
		}

		public Adresse Adresse
		{
			get;
			set;
		}

		public override string ToString()
		{
			// Firma, FirmenZusatz, Titel, Zhd, Mobil and Fax are not part of the summary.
			StringBuilder thisBuilder = new StringBuilder();
			thisBuilder.Append(Anrede);
			thisBuilder.Append(' ');
			thisBuilder.Append(Vorname);
			thisBuilder.Append(' ');
			thisBuilder.Append(Nachname);
			// No space is written before the parenthesis, so the gender follows the surname
			// directly.
			thisBuilder.Append('(');
			thisBuilder.Append(Geschlecht);
			thisBuilder.Append(')');
			thisBuilder.Append(' ');
			thisBuilder.Append(Telefon);
			thisBuilder.Append(' ');
			thisBuilder.Append(Email);
			thisBuilder.Append(' ');
			thisBuilder.Append(Adresse);
			return thisBuilder.ToString();
		}
	}
}
