namespace Draderel.Interface
{
	public class WaehrungsUtil
	{
		/// <summary>
		/// saves input-dropdown values as iso values
		/// </summary>
		public static string ToIso(Waehrung waehrung)
		{
			switch (waehrung)
			{
				case Waehrung.EURO:
					return "EUR";
				case Waehrung.WIREURO:
					return "CHE";
				case Waehrung.SWISSFRANC:
					return "CHF";
				case Waehrung.WIRFRANC:
					return "CHW";
				case Waehrung.DANISHKRONE:
					return "DKK";
				case Waehrung.POUND:
					return "GBP";
				case Waehrung.FORINT:
					return "HUF";
				case Waehrung.YEN:
					return "JPY";
				case Waehrung.YUAN:
					return "CNY";
				case Waehrung.WON:
					return "KPW";
				case Waehrung.MEXPESO:
					return "MXN";
				case Waehrung.NORWEGIANKRONE:
					return "NOK";
				case Waehrung.ROMANIANLEU:
					return "RON";
				case Waehrung.RUSSIANROUBLE:
					return "RUB";
				case Waehrung.SWEDISHKRONA:
					return "SEK";
				case Waehrung.LIRA:
					return "TRY";
				case Waehrung.USDOLLAR:
					return "USD";
				case Waehrung.LEV:
					return "BGN";
				case Waehrung.CZECHKORUNA:
					return "CZK";
				case Waehrung.LITAS:
					return "LTL";
				case Waehrung.ZLOTY:
					return "PLN";
				case Waehrung.CROATIANKUNA:
					return "HRK"; //Croatian kuna
				case Waehrung.AUSTRALIANDOLLAR:
					return "AUD";
				case Waehrung.BRASILIANREAL:
					return "BRL";
				case Waehrung.CANADIANDOLLAR:
					return "CAD";
				case Waehrung.HONGKONGDOLLAR:
					return "HKD";
				case Waehrung.INDONESIANRUPIAH:
					return "IDR";
				case Waehrung.SHEKEL:
					return "ILS"; //Israeli Shekel
				case Waehrung.INDIANRUPEE:
					return "INR";
				case Waehrung.MALAYSIANRINGGIT:
					return "MYR";
				case Waehrung.NEWZEALANDDOLLAR:
					return "NZD";
				case Waehrung.PHILLIPINEPESO:
					return "PHP";
				case Waehrung.SINGAPOREDOLLAR:
					return "SGD";
				case Waehrung.BAHT:
					return "THB";
				case Waehrung.RAND:
					return "ZAR";
				default:
					return "EUR";
			}
		}

		public static Waehrung MapFromIso(string iso)
		{
			try
			{
				if (iso != null)
					switch (iso.ToUpper().Trim())
					{
						case "EUR":
							return Waehrung.EURO;
						case "CHE":
							return Waehrung.WIREURO;
						case "CHF":
							return Waehrung.SWISSFRANC;
						case "CHW":
							return Waehrung.WIRFRANC;
						case "DKK":
							return Waehrung.DANISHKRONE;
						case "GBP":
							return Waehrung.POUND;
						case "HUF":
							return Waehrung.FORINT;
						case "JPY":
							return Waehrung.YEN;
						case "CNY":
							return Waehrung.YUAN;
						case "KPW":
							return Waehrung.WON;
						// Both KPW and KRW map to WON. A round trip through ToIso therefore always
						// returns "KPW".
						case "KRW":
							return Waehrung.WON;
						case "MXN":
							return Waehrung.MEXPESO;
						case "NOK":
							return Waehrung.NORWEGIANKRONE;
						case "RON":
							return Waehrung.ROMANIANLEU;
						case "RUB":
							return Waehrung.RUSSIANROUBLE;
						case "SEK":
							return Waehrung.SWEDISHKRONA;
						case "TRY":
							return Waehrung.LIRA;
						case "USD":
							return Waehrung.USDOLLAR;
						case "BGN":
							return Waehrung.LEV;
						case "CZK":
							return Waehrung.CZECHKORUNA;
						case "LTL":
							return Waehrung.LITAS;
						case "PLN":
							return Waehrung.ZLOTY;
						case "HRK":
							return Waehrung.CROATIANKUNA;
						case "AUD":
							return Waehrung.AUSTRALIANDOLLAR;
						case "BRL":
							return Waehrung.BRASILIANREAL;
						case "CAD":
							return Waehrung.CANADIANDOLLAR;
						case "HKD":
							return Waehrung.HONGKONGDOLLAR;
						case "IDR":
							return Waehrung.INDONESIANRUPIAH;
						case "ILS":
							return Waehrung.SHEKEL;
						case "INR":
							return Waehrung.INDIANRUPEE;
						case "MYR":
							return Waehrung.MALAYSIANRINGGIT;
						case "NZD":
							return Waehrung.NEWZEALANDDOLLAR;
						case "PHP":
							return Waehrung.PHILLIPINEPESO;
						case "SGD":
							return Waehrung.SINGAPOREDOLLAR;
						case "THB":
							return Waehrung.BAHT;
						case "ZAR":
							return Waehrung.RAND;
					}
			}
			catch
			{

			}
			// Null, unknown or failing input all yield EURO.
			return Waehrung.EURO;

		}
	}
}
