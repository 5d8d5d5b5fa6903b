/*
 * Serializable postal address record whose only logic is ToString, which joins street, house
 * number, postal code, town and country into one line.
 */
using System;
using System.Text;

namespace Draderel.Interface
{
	[Serializable]
	public class Adresse
	{
		public string Straße
		{
			get;
			set;
		}

		public string Hausnummer
		{
			get;
			set;
		}

		public string Anmerkung
		{
			get;
			set;
		}

		public string Ort
		{
			get;
			set;
		}

		public string PLZ
		{
			get;
			set;
		}

		public string Bundesland
		{
			get;
			set;
		}

		public Land Land
		{
			get;
			set;
		}

		public override string ToString()
		{
			// Output has the form "Straße Hausnummer in PLZ Ort (Land)"; Anmerkung and Bundesland
			// are left out, and a null part appends nothing but leaves its surrounding spaces in
			// place.
			StringBuilder thisBuilder = new StringBuilder();
			thisBuilder.Append(Straße);
			thisBuilder.Append(' ');
			thisBuilder.Append(Hausnummer);
			thisBuilder.Append(' ');
			thisBuilder.Append("in");
			thisBuilder.Append(' ');
			thisBuilder.Append(PLZ);
			thisBuilder.Append(' ');
			thisBuilder.Append(Ort);
			thisBuilder.Append(' ');
			thisBuilder.Append('(');
			thisBuilder.Append(Land);
			thisBuilder.Append(')');
			return thisBuilder.ToString();
		}
	}
}
