/*
 * Serializable voucher record with number, discount, code and remark. ToString writes them as
 * "Gutschein Nummer (Code) Rabatt Bemerkung".
 */
using System;
using System.Text;

namespace Draderel.Interface
{
	[Serializable]
	public class Gutschein
	{
		public string GutscheinNummer
		{
			get;
			set;
		}

		public decimal Rabatt
		{
			get;
			set;
		}

		public string Code
		{
			get;
			set;
		}

		public string Bemerkung
		{
			get;
			set;
		}

		public override string ToString()
		{
			StringBuilder thisBuilder = new StringBuilder();
			thisBuilder.Append("Gutschein");
			thisBuilder.Append(' ');
			thisBuilder.Append(GutscheinNummer);
			thisBuilder.Append(' ');
			thisBuilder.Append('(');
			thisBuilder.Append(Code);
			thisBuilder.Append(')');
			thisBuilder.Append(' ');
			// The decimal is appended with the current culture's formatting, so its decimal
			// separator may be a comma or a point.
			thisBuilder.Append(Rabatt);
			thisBuilder.Append(' ');
			thisBuilder.Append(Bemerkung);
			return thisBuilder.ToString();
		}
	}
}
