/*
 * Turns customer licence records held in MySQL into quarterly invoice orders (Bestellung) for the
 * surrounding marketplace framework. OnCreate builds two connection strings from the shop's access
 * settings. The Bestellungen getter reads a payment-type table and monthly usage counts from the
 * second database, then walks every customer row. For each customer it picks a VAT rate and prices
 * the base licence for the current quarter, adds a one-time setup fee when no earlier order
 * exists, and appends active add-on options and usage lines, prorating any part month. The Build,
 * GetPriceAnteilig and CalcBrutto helpers turn net prices into gross items, and
 * ValidateCredentials checks that both databases accept a connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Utils;
using Kunde = Draderel.Common.Interface.Kunde;
using MySqlConnection = MySql.Data.MySqlClient.MySqlConnection;

namespace Draderel.Marketplace.DraderelMarketplace
{
	public class DraderelConnector : MarketplaceConnector
	{
		/// <summary>
		/// Filled by OnCreate from the first set of access fields; Bestellungen and its
		/// per-customer licence query open every main-database connection with it.
		/// </summary>
		private string _connectionString;
		/// <summary>
		/// Filled by OnCreate from the second set of access fields; Bestellungen only uses it to
		/// read the monthly usage table.
		/// </summary>
		private string _connectionStringGoogle;

		/// <summary>
		/// Maps a discount code from the cRabattcode column to a factor multiplied into the base
		/// licence net price. The one entry's factor 0.5 halves it: 19.99 becomes 9.995. A code not
		/// in the map leaves the price unchanged.
		/// </summary>
		private readonly Dictionary<string, decimal> _rabattCodes = new Dictionary<string, decimal>()
		{
			{"9fks2gzv86fe", 0.5m}
		};

		/// <summary>
		/// Registers the connector under the name "Draderel" with the order, shipping and export
		/// features, and replaces the inherited payment list with exactly bank transfer and direct
		/// debit.
		/// </summary>
		public DraderelConnector(UShop shop) : base(shop, "Draderel", Features.Bestellung | Features.Versand | Features.Export)
		{
			SupportedZahlungsarten.Clear();
			SupportedZahlungsarten.Add(Zahlungsart.Überweisung);
			SupportedZahlungsarten.Add(Zahlungsart.Lastschrift);
		}

		public override void OnCreate()
		{
			base.OnCreate();
			// Loads the shop's settings as DraderelShopSettings and reads its access block as
			// DraderelAccess. Bestellungen reads both connection strings built here, so OnCreate
			// must have run before orders are fetched.
			var access = ((ShopSettings)ShopSettings.Load(Unicorn, Shop).To<DraderelShopSettings>()).Access.To<DraderelAccess>();
			_connectionString = "SERVER=" + access.Server + ";"
			                    + "DATABASE=" + access.Database + ";"
			                    + "UID=" + access.Username + ";"
			                    + "PASSWORD=" + access.Password + ";";
			_connectionStringGoogle = "SERVER=" + access.ServerGoogle + ";"
			                    + "DATABASE=" + access.DatabaseGoogle + ";"
			                    + "UID=" + access.UsernameGoogle + ";"
			                    + "PASSWORD=" + access.PasswordGoogle + ";";
		}

		/// <summary>
		/// Every read of this property queries the databases again and builds a new list; nothing
		/// is cached between calls.
		/// </summary>
		public override List<Bestellung> Bestellungen
		{
			get
			{
				// Builds a customer-number to payment-type map from tZahlart. Only the first row
				// per customer counts, and cZahlart must exactly match a Zahlungsart member name.
				// This loop has no try block, so an unparsable value or customer number throws out
				// of the whole getter.
				var sqlConnection = new MySqlConnection(_connectionString);
				var command = sqlConnection.CreateCommand();
				command.CommandText = "select * from tZahlart";
				sqlConnection.Open();
				var reader = command.ExecuteReader();
				var zahlungsarten = new Dictionary<int, Zahlungsart>();
				while (reader.Read())
				{
					int kundennummer = Convert.ToInt32(reader.GetString("kKdNr"));
					if (!zahlungsarten.ContainsKey(kundennummer))
					{
						var zahlungsart = (Zahlungsart)Enum.Parse(typeof(Zahlungsart), reader.GetString("cZahlart"));
						zahlungsarten.Add(kundennummer, zahlungsart);
					}
				}
				sqlConnection.Close();

				// Maps each licence key (the nutzer column) to its monthly usage entries. Any
				// failure while reading the second database is only logged, and orders are then
				// built without usage lines.
				var translatorUsages = new Dictionary<string, List<TranslatorUsage>>();
				try
				{
					using (var googleConnection = new MySqlConnection(_connectionStringGoogle))
					{
						var commandLicenceKeys = googleConnection.CreateCommand();
						commandLicenceKeys.CommandText = "SELECT DISTINCT nutzer FROM UsageByMonth";
						googleConnection.Open();
						var licenceReader = commandLicenceKeys.ExecuteReader();


						while (licenceReader.Read())
						{
							var nutzer = licenceReader.GetString("nutzer");
							// Seeding every known key first lets the next query append with the
							// indexer. A usage row whose key wasn't seeded throws
							// KeyNotFoundException, which the inner catch logs before moving on to
							// the next row.
							translatorUsages[nutzer] = new List<TranslatorUsage>();
						}

						googleConnection.Close();
					}

					using (var googleConnection = new MySqlConnection(_connectionStringGoogle))
					{
						var commandGetAllUsage = googleConnection.CreateCommand();
						// Only months with more than 1000 units are loaded, sorted by period, so
						// smaller months never produce a usage line.
						commandGetAllUsage.CommandText = "SELECT * FROM UsageByMonth WHERE verbrauch > 1000 ORDER BY zeitraum";
						googleConnection.Open();
						var translateDataReader = commandGetAllUsage.ExecuteReader();


						while (translateDataReader.Read())
						{
							try
							{
								var key = translateDataReader.GetString("nutzer");
								var zeitraum = translateDataReader.GetString("zeitraum");
								var verbrauch = Convert.ToInt32(translateDataReader.GetString("verbrauch"));
								var usage = new TranslatorUsage(zeitraum, verbrauch);
								translatorUsages[key].Add(usage);
							}
							catch (Exception e)
							{
								Log.Warning(e, Shop);
							}
						}
						googleConnection.Close();
					}
				}
				catch (Exception e)
				{
					Log.Warning(e, Shop);
				}

				// Main pass: each rechnungsdaten row is one customer and may become one order for
				// the current quarter. The reader stays open until the loop ends while the loop
				// opens further connections for lookups.
				var connection = new MySqlConnection(_connectionString);
				var command1 = connection.CreateCommand();
				command1.CommandText = "select * from rechnungsdaten";
				connection.Open();
				var reader1 = command1.ExecuteReader();

				var list = new List<Bestellung>();

				// All quarter boundaries hang off this one timestamp, so every order in a run
				// shares the same quarter, order date and ShopId prefix.
				var nowDate = DateTime.Now;
				var lastQuarterStart = nowDate.AddMonths(-3);
				var lastLastQuarterStart = nowDate.AddMonths(-6);

				var currQuarter = DateTimeUtils.GetQuarter(nowDate);
				var lastQuarter = DateTimeUtils.GetQuarter(lastQuarterStart);
				var lastLastQuarter = DateTimeUtils.GetQuarter(lastLastQuarterStart);

				// Turns a quarter number into its first month. If GetQuarter returns 2, (2-1)*3+1
				// = 4 gives April 1, and adding three months minus one day gives June 30. For a
				// date in May, lastQuarterStart falls in February, so the previous quarter runs
				// January 1 to March 31.
				var firstDayOfQuarter = new DateTime(nowDate.Year, (currQuarter - 1) * 3 + 1, 1);
				var firstDayOfLastQuarter = new DateTime(lastQuarterStart.Year, (lastQuarter - 1) * 3 + 1, 1);
				var firstDayOfLastLastQuarter = new DateTime(lastLastQuarterStart.Year, (lastLastQuarter - 1) * 3 + 1, 1);

				var lastDayOfQuarter = firstDayOfQuarter.AddMonths(3).AddDays(-1);
				var lastDayOfLastQuarter = firstDayOfLastQuarter.AddMonths(3).AddDays(-1);
				var lastDayOfFirstMonth = firstDayOfQuarter.AddMonths(1).AddDays(-1);
				var lastDayOfFirstMonthLastQuarter = firstDayOfLastQuarter.AddMonths(1).AddDays(-1);
				var firstDayOfSecondMonth = firstDayOfQuarter.AddMonths(1);
				var firstDayOfSecondMonthLastQuarter = firstDayOfLastQuarter.AddMonths(1);
				var lastDayOfSecondMonth = firstDayOfQuarter.AddMonths(2).AddDays(-1);
				var lastDayOfSecondMonthLastQuarter = firstDayOfLastQuarter.AddMonths(2).AddDays(-1);
				var firstDayOfThirdMonth = firstDayOfQuarter.AddMonths(2);
				var firstDayOfThirdMonthLastQuarter = firstDayOfLastQuarter.AddMonths(2);
				


				var anzahl = 0;

				// Period keys in "yyyy-MM" form for the three months of the previous quarter. They
				// must match the zeitraum strings of the usage table exactly, or no usage line is
				// billed. A previous quarter starting in April yields keys ending in -04, -05 and
				// -06.
				var zeitraumUsageMonth1 = string.Format("{0:D4}-{1:D2}", firstDayOfLastQuarter.Year, firstDayOfLastQuarter.Month);
				var zeitraumUsageMonth2 = string.Format("{0:D4}-{1:D2}", firstDayOfSecondMonthLastQuarter.Year, firstDayOfSecondMonthLastQuarter.Month);
				var zeitraumUsageMonth3 = string.Format("{0:D4}-{1:D2}", firstDayOfThirdMonthLastQuarter.Year, firstDayOfThirdMonthLastQuarter.Month);

				while (reader1.Read())
				{
					try
					{
						anzahl++;
						string kundennummer = reader1.GetString("kKdNr");
						// The customer number must be numeric; otherwise the exception is caught
						// at the end of the row and the customer gets no order.
						int kundenI = Convert.ToInt32(kundennummer);
						var licenceKeyByKunde = reader1.GetString("cLicenceKey");
						// ShopId identifies the order by quarter, year and customer: quarter 2 and
						// customer 234 give "Q2-<year>_234". The existence checks further down
						// rely on the same format for the two earlier quarters.
						var shopId = string.Format("Q{0}-{1:yyyy}_{2}", currQuarter, nowDate, kundennummer);
						var lastShopId = string.Format("Q{0}-{1:yyyy}_{2}", lastQuarter, lastQuarterStart, kundennummer); //LastQuarterShopId
						var lastLastShopId = string.Format("Q{0}-{1:yyyy}_{2}", lastLastQuarter, lastLastQuarterStart, kundennummer);

						// Customer and delivery addresses come from the same columns but are built
						// as two separate objects.
						var empfaengeranschrift = new Common.Interface.Adresse
						{
							Straße = reader1.GetString("cStrasse"),
							Hausnummer = reader1.GetString("cHausnummer"),
							Anmerkung = reader1.GetString("cAdresszusatz"),
							PLZ = reader1.GetString("cPLZ"),
							Ort = reader1.GetString("cOrt"),
							Land = Common.Interface.Land.GetLand(reader1.GetString("cLand"))
						};

						var lieferanschrift = new Common.Interface.Adresse()
						{
							Straße = reader1.GetString("cStrasse"),
							Hausnummer = reader1.GetString("cHausnummer"),
							Anmerkung = reader1.GetString("cAdresszusatz"),
							PLZ = reader1.GetString("cPLZ"),
							Ort = reader1.GetString("cOrt"),
							Land = Common.Interface.Land.GetLand(reader1.GetString("cLand"))
						};

						var bestellung = new Bestellung
						{
							Shop = Shop.Convert(),
							ShopId = shopId,
							Versandkosten = 0.0m,
							Lieferdatum = nowDate,
							Zahlungsart = zahlungsarten.ContainsKey(kundenI) ? zahlungsarten[kundenI] : (reader1.GetString("cIBAN").ToUpper().Contains("CH") ? Zahlungsart.Überweisung : Zahlungsart.Lastschrift),
							ZahlungsartIstLastschrift = true,
							ZahlungDaten = new ZahlungDaten()
							{
								Bank = reader1.GetString("cBank"),
								Inhaber = reader1.GetString("cKontoinhaber"),
								IBAN = reader1.GetString("cIBAN").ToUpper().Replace(" ", "").Replace("-", "").Trim(),
								BIC = reader1.GetString("cBIC").ToUpper().Replace(" ", "").Replace("-", "").Trim()
							},
							Waehrung = Waehrung.EURO,
							BestellStatus = Status.Offen,
							Bezahlt = false,
							Händlerbemerkung = "Lizenzkey: " + licenceKeyByKunde,
							Bestelldatum = nowDate,
							IsDownload = true,
							Kunde = new Kunde
							{
								Kundennummer = "KD" + kundennummer,
								Debitorennummer = Convert.ToInt32("1" + kundennummer),
								Geschlecht = reader1.GetString("cGeschlecht").Equals("M") ? Geschlecht.Männlich : Geschlecht.Weiblich,
								Anrede = string.Empty,
								Titel = reader1.GetString("cTitel"),
								Vorname = reader1.GetString("cVorname"),
								Nachname = reader1.GetString("cNachname"),
								Firma = reader1.GetString("cFirma"),
								Adresse = empfaengeranschrift,
								Email = reader1.GetString("cEMail"),
								UStId = (reader1.GetString("cUStId").HasContent()) ? reader1.GetString("cUStId").ExceptBlanks() : string.Empty
							},
							Lieferanschrift = new Common.Interface.Anschrift
							{
								Geschlecht = reader1.GetString("cGeschlecht").Equals("M") ? Geschlecht.Männlich : Geschlecht.Weiblich,
								Titel = reader1.GetString("cTitel"),
								Vorname = reader1.GetString("cVorname"),
								Nachname = reader1.GetString("cNachname"),
								Firma = reader1.GetString("cFirma"),
								Adresse = lieferanschrift
							},
						};


						// Rows with one fixed customer e-mail address are skipped entirely;
						// continue moves straight on to the next row, so no order is produced for
						// it.
						if (bestellung.Kunde.Email.Equals("info@softwarehaus.example"))
							continue;


						// The billing contact columns are optional: a failed read is logged at
						// verbose level and treated as empty. A separate billing address is only
						// created when either value has content.
						try
						{
							var cAnsprechpartnerRechnung = string.Empty;
							var cEMailRechnung = string.Empty;
							try
							{
								cAnsprechpartnerRechnung = reader1.GetString("cAnsprechpartnerRechnung") ?? string.Empty;
							}
							catch (Exception e)
							{
								Log.Verbose(e);
							}
							try
							{
								cEMailRechnung = reader1.GetString("cEMailRechnung") ?? string.Empty;
							}
							catch (Exception e)
							{
								Log.Verbose(e);
							}
							if (cAnsprechpartnerRechnung.HasContent() || cEMailRechnung.HasContent())
							{
								bestellung.Rechnungsanschrift = new Anschrift();
								if (cEMailRechnung.HasContent())
								{
									bestellung.Rechnungsanschrift.Email = cEMailRechnung;
								}
								if (cAnsprechpartnerRechnung.HasContent())
								{
									// Salutation words are stripped before TextUtils.SplitName
									// divides the remainder into first and last name.
									var name = TextUtils.SplitName(cAnsprechpartnerRechnung.Trim().Replace("Herr", "").Replace("Frau", "").Replace("Firma", "").Replace("Hr.", "").Replace("Hr", "").Replace("Fr.", "").Replace("Fr", "")
										.Replace("Mr", "").Replace("Mr.", "").Replace("Ms", "").Replace("Ms.", ""));
									bestellung.Rechnungsanschrift.Vorname = name.First;
									bestellung.Rechnungsanschrift.Nachname = name.Last;
								}
							}
						}
						catch (Exception e)
						{
							Log.Warning(e);
						}
						// Germany always gets 19%. Another EU country gets no VAT only when the
						// customer has a VAT id, and any non-EU country gets no VAT.
						var mwSt = Steuer.MwSt19;
						if (bestellung.Lieferanschrift.Adresse.Land != Land.DE)
						{
							if (bestellung.Lieferanschrift.Adresse.Land.Eu)
							{
								mwSt = bestellung.Kunde.UStId.HasContent() ? Steuer.NoMwSt : Steuer.MwSt19;
							}
							else
							{
								mwSt = Steuer.NoMwSt;
							}
						}

						// "All" or "Alle" selects the multi-marketplace article and fPreisMulti;
						// any other value selects the single-marketplace article and fPreisSingle.
						var marketplace = reader1.GetString("cMarketplace");
						var rabattcode = string.Empty;
						try
						{
							rabattcode = reader1.GetString("cRabattcode");
						}
						catch (Exception e)
						{
							Log.Verbose(e);
						}

						// Billing starts at the later of dMarketplaceStart and dFullStart. An
						// unparsable value falls back to four months before now, which always lies
						// before the current quarter's first day (at most three months back), so
						// such customers are billed the full quarter.
						var releaseDate = nowDate.AddMonths(-4);
						var marketplaceDateStr = reader1.GetString("dMarketplaceStart");
						try
						{
							if (!DateTime.TryParse(marketplaceDateStr, out releaseDate)) { releaseDate = nowDate.AddMonths(-4); }
						}
						catch (Exception)
						{
						}

						var releaseDatefullDate = nowDate.AddMonths(-4);
						try
						{
							if (!DateTime.TryParse(reader1.GetString("dFullStart"), out releaseDatefullDate)) { releaseDatefullDate = nowDate.AddMonths(-4); }
						}
						catch (Exception)
						{
						}

						if (releaseDatefullDate > releaseDate)
						{
							releaseDate = releaseDatefullDate;
						}

						// A fixed earliest start parsed from a constant; a prorated first month
						// never starts earlier than this.
						DateTime.TryParse("2015-07-15", out DateTime releaseDateApi);

						string artnr1 = marketplace.Equals("All") || marketplace.Equals("Alle") ? "87351291" : "87351290";
						string artnr2 = marketplace.Equals("All") || marketplace.Equals("Alle") ? "unicorn 2 Lizenz: Multi Marketplace" : "unicorn 2 Lizenz: Single Marketplace";

						// Net setup-fee basis, always read from fPreisMulti. An unparsable value
						// makes TryParse set 0; 49.99 applies only when reading the column throws.
						decimal manuellePreis;
						try
						{
							decimal.TryParse(reader1.GetString("fPreisMulti"), out manuellePreis);
						}
						catch (Exception)
						{
							manuellePreis = 49.99m;
						}

						// Net monthly base-licence price. As above, an unparsable value gives 0,
						// and the fallback price applies only when the read throws.
						decimal preis1;
						try
						{
							if (marketplace.Equals("All") || marketplace.Equals("Alle"))
							{
								decimal.TryParse(reader1.GetString("fPreisMulti"), out preis1);
							}
							else
							{
								decimal.TryParse(reader1.GetString("fPreisSingle"), out preis1);
							}
						}
						catch (Exception e)
						{
							Log.Warning(e);
							preis1 = marketplace.Equals("All") || marketplace.Equals("Alle") ? 49.99m : 19.99m;
						}

						if (rabattcode.HasContent() && _rabattCodes != null && _rabattCodes.ContainsKey(rabattcode))
						{
							preis1 *= _rabattCodes[rabattcode];
						}

						// The three lists are appended to the order in this order (setup, base
						// licence, options), which fixes the item order on the invoice.
						var bestellungsPosiEinrichtung = new List<Artikel>();
						var bestellungsPosi = new List<Artikel>();
						var bestellungsPosiZusatzoptionen = new List<Artikel>();

						// Looks up orders with this customer's ShopId for the current and the two
						// previous quarters; a non-null result counts as already billed.
						var exists = UBestellung.GetByShopId(Unicorn, Shop, new Bestellung { ShopId = shopId }) != null;
						var existsLastQuarter = UBestellung.GetByShopId(Unicorn, Shop, new Bestellung { ShopId = lastShopId }) != null;
						var existsLastLastQuarter = UBestellung.GetByShopId(Unicorn, Shop, new Bestellung { ShopId = lastLastShopId }) != null;

						// A release before the current quarter bills all three months of it as one
						// full item with quantity 3.
						if (releaseDate < firstDayOfQuarter || (releaseDate < firstDayOfQuarter && existsLastQuarter && releaseDate >= firstDayOfLastQuarter))
						{
							bestellungsPosi.Add(BuildArtikelVoll(artnr1, artnr2, preis1, mwSt, 3, firstDayOfQuarter, lastDayOfQuarter));
						}
						else
						{
							// Reached only when the release date lies in or after the current
							// quarter. The one-time setup fee is added only when no order exists
							// for this or either of the two previous quarters.
							if (!exists && !existsLastQuarter && !existsLastLastQuarter)
							{
								var cPackage = 0;
								// kRabattprozent is honoured only together with a discount code.
								// Rabatt becomes cPackage*50. The gross total is the full fee for
								// 0, half the fee for 1, and 0 for any other value.
								int.TryParse(reader1.GetString("kRabattprozent"), out cPackage);
								if (!rabattcode.HasContent())
								{
									cPackage = 0;
								}

								var bestpos = new Artikel
								{
									ShopId = "87351289",
									ArtikelNummer = "87351289",
									Name = "unicorn 2 Lizenzeinrichtung",
									Hinweis = "einmalig",
									Menge = 1,
									Rabatt = cPackage * 50,
									Preis = CalcBrutto(manuellePreis, mwSt),
									GesamtPreis = CalcBrutto(cPackage == 1 ? manuellePreis / 2 : cPackage == 0 ? manuellePreis : 0, mwSt),
									MwSt = mwSt
								};
								bestellungsPosiEinrichtung.Add(bestpos);
							}
							// Release in the first month: the rest of that month is prorated (not
							// before the fixed earliest start) and the second and third months are
							// billed as one full item with quantity 2. For a 30-day month, a 30.00
							// price and a start on day 11, the prorated net is 20.00.
							if (releaseDate >= firstDayOfQuarter && releaseDate < firstDayOfSecondMonth)
							{
								var start1 = (releaseDate < releaseDateApi) ? releaseDateApi : releaseDate;
								var ende1 = lastDayOfFirstMonth;
								bestellungsPosi.Add(BuildArtikelAnteilig(artnr1, artnr2, preis1, mwSt, start1, ende1));

								var start2 = firstDayOfSecondMonth;
								var ende2 = lastDayOfQuarter;
								bestellungsPosi.Add(BuildArtikelVoll(artnr1, artnr2, preis1, mwSt, 2, start2, ende2));
							}
							else if (releaseDate >= firstDayOfSecondMonth && releaseDate < firstDayOfThirdMonth)
							{
								var start1 = releaseDate;
								var ende1 = lastDayOfSecondMonth;
								bestellungsPosi.Add(BuildArtikelAnteilig(artnr1, artnr2, preis1, mwSt, start1, ende1));

								var start2 = firstDayOfThirdMonth;
								var ende2 = lastDayOfQuarter;
								bestellungsPosi.Add(BuildArtikelVoll(artnr1, artnr2, preis1, mwSt, 1, start2, ende2));
							}
							else if (releaseDate >= firstDayOfThirdMonth && releaseDate <= lastDayOfQuarter)
							{
								var start1 = releaseDate;
								var ende1 = lastDayOfQuarter;
								bestellungsPosi.Add(BuildArtikelAnteilig(artnr1, artnr2, preis1, mwSt, start1, ende1));
							}

							if (releaseDate >= firstDayOfLastQuarter && releaseDate < firstDayOfSecondMonthLastQuarter)
							{
								var start1 = (releaseDate < releaseDateApi) ? releaseDateApi : releaseDate;
								var ende1 = lastDayOfFirstMonthLastQuarter;
								bestellungsPosi.Add(BuildArtikelAnteilig(artnr1, artnr2, preis1, mwSt, start1, ende1));

								var start2 = firstDayOfSecondMonthLastQuarter;
								var ende2 = lastDayOfQuarter;
								bestellungsPosi.Add(BuildArtikelVoll(artnr1, artnr2, preis1, mwSt, 5, start2, ende2));
							}
							else if (releaseDate >= firstDayOfSecondMonthLastQuarter && releaseDate < firstDayOfThirdMonthLastQuarter)
							{
								var start1 = releaseDate;
								var ende1 = lastDayOfSecondMonthLastQuarter;
								bestellungsPosi.Add(BuildArtikelAnteilig(artnr1, artnr2, preis1, mwSt, start1, ende1));

								var start2 = firstDayOfThirdMonthLastQuarter;
								var ende2 = lastDayOfQuarter;
								bestellungsPosi.Add(BuildArtikelVoll(artnr1, artnr2, preis1, mwSt, 4, start2, ende2));
							}
							else if (releaseDate >= firstDayOfThirdMonthLastQuarter && releaseDate <= lastDayOfLastQuarter)
							{
								var start1 = releaseDate;
								var ende1 = lastDayOfLastQuarter;
								bestellungsPosi.Add(BuildArtikelAnteilig(artnr1, artnr2, preis1, mwSt, start1, ende1));

								var start2 = firstDayOfQuarter;
								var ende2 = lastDayOfQuarter;
								bestellungsPosi.Add(BuildArtikelVoll(artnr1, artnr2, preis1, mwSt, 3, start2, ende2));
							}
						}

						// Reads the customer's tLicence rows with a parameterised customer number.
						// Each flag set to "Y" can add add-on items. artnr1, artnr2 and preis1 are
						// reused from here on, which works only because the base licence items are
						// already built.
						var connection2 = new MySqlConnection(_connectionString);
						var command2 = connection2.CreateCommand();
						command2.CommandText = "select * from tLicence where kKdNr = @kKdNr";
						command2.Parameters.AddWithValue("@kKdNr", kundenI);
						connection2.Open();
						var reader2 = command2.ExecuteReader();
						while (reader2.Read())
						{
							// Each add-on follows the same pattern: start and end dates default to
							// four months before and after now, start is raised to the full-start
							// date if that is later, and the option is billed only while now lies
							// between start and end inclusive.
							if (reader2.GetString("bBrandfree").Equals("Y"))
							{
								const string startcolumn = "dBrandfreeStart";

								const string endcolumn = "dBrandfreeEnd";

								artnr1 = "87351391";
								artnr2 = "unicorn 2 Zusatzoption: Brandfree";

								var start = nowDate.AddMonths(-4);
								try
								{
									ExceptionUtils.DoCatched(() => { DateTime.TryParse(reader2.GetString(startcolumn), out start); });
								}
								catch (Exception)
								{
								}

								var end = nowDate.AddMonths(4);
								try
								{
									ExceptionUtils.DoCatched(() => { DateTime.TryParse(reader2.GetString(endcolumn), out end); });
								}
								catch (Exception)
								{
								}

								if (releaseDatefullDate > start)
								{
									start = releaseDatefullDate;
								}

								if (start <= nowDate && nowDate <= end)
								{
									// A present but unparsable fPreisZusatzoption makes TryParse
									// set preis1 to 0; 9.99 stays only when reading the column
									// throws.
									preis1 = 9.99m;
									try
									{
										decimal.TryParse(reader1.GetString("fPreisZusatzoption"), out preis1);
									}
									catch (Exception e)
									{
										Log.Warning(e);
										preis1 = 9.99m;
									}

									// Adds the quarter items for this option using its own start
									// date; the shared boundaries and the previous-quarter flag
									// are passed through unchanged.
									AddZusatzoptionToList(firstDayOfQuarter, firstDayOfLastQuarter, lastDayOfQuarter, lastDayOfLastQuarter, lastDayOfFirstMonth, lastDayOfFirstMonthLastQuarter, firstDayOfSecondMonth, firstDayOfSecondMonthLastQuarter, lastDayOfSecondMonth, lastDayOfSecondMonthLastQuarter, firstDayOfThirdMonth, firstDayOfThirdMonthLastQuarter, mwSt, releaseDateApi, artnr1, artnr2, preis1, bestellungsPosiZusatzoptionen, existsLastQuarter, start);
								}
							}

							// Same pattern as above, with the multishop columns and article.
							if (reader2.GetString("bMultishop").Equals("Y"))
							{
								const string startcolumn = "dMultishopStart";

								const string endcolumn = "dMultishopEnd";

								artnr1 = "87351392";
								artnr2 = "unicorn 2 Zusatzoption: Multishop";

								var start = nowDate.AddMonths(-4);
								try
								{
									ExceptionUtils.DoCatched(() => { DateTime.TryParse(reader2.GetString(startcolumn), out start); });
								}
								catch (Exception)
								{
								}

								var end = nowDate.AddMonths(4);
								try
								{
									ExceptionUtils.DoCatched(() => { DateTime.TryParse(reader2.GetString(endcolumn), out end); });
								}
								catch (Exception)
								{
								}

								if (releaseDatefullDate > start)
								{
									start = releaseDatefullDate;
								}

								if (start <= nowDate && nowDate <= end)
								{
									preis1 = 9.99m;
									try
									{
										decimal.TryParse(reader1.GetString("fPreisZusatzoption"), out preis1);
									}
									catch (Exception e)
									{
										Log.Warning(e);
										preis1 = 9.99m;
									}

									AddZusatzoptionToList(firstDayOfQuarter, firstDayOfLastQuarter, lastDayOfQuarter, lastDayOfLastQuarter, lastDayOfFirstMonth, lastDayOfFirstMonthLastQuarter, firstDayOfSecondMonth, firstDayOfSecondMonthLastQuarter, lastDayOfSecondMonth, lastDayOfSecondMonthLastQuarter, firstDayOfThirdMonth, firstDayOfThirdMonthLastQuarter, mwSt, releaseDateApi, artnr1, artnr2, preis1, bestellungsPosiZusatzoptionen, existsLastQuarter, start);
								}
							}

							// Same pattern as above, with the catalogue-data columns and article.
							if (reader2.GetString("bKatalogdaten").Equals("Y"))
							{
								const string startcolumn = "dKatalogdatenStart";

								const string endcolumn = "dKatalogdatenEnd";

								artnr1 = "87351393";
								artnr2 = "unicorn 2 Zusatzoption: Katalogdaten";

								var start = nowDate.AddMonths(-4);
								try
								{
									ExceptionUtils.DoCatched(() => { DateTime.TryParse(reader2.GetString(startcolumn), out start); });
								}
								catch (Exception)
								{
								}

								var end = nowDate.AddMonths(4);
								try
								{
									ExceptionUtils.DoCatched(() => { DateTime.TryParse(reader2.GetString(endcolumn), out end); });
								}
								catch (Exception)
								{
								}

								if (releaseDatefullDate > start)
								{
									start = releaseDatefullDate;
								}

								if (start <= nowDate && nowDate <= end)
								{
									preis1 = 9.99m;
									try
									{
										decimal.TryParse(reader1.GetString("fPreisZusatzoption"), out preis1);
									}
									catch (Exception e)
									{
										Log.Warning(e);
										preis1 = 9.99m;
									}

									AddZusatzoptionToList(firstDayOfQuarter, firstDayOfLastQuarter, lastDayOfQuarter, lastDayOfLastQuarter, lastDayOfFirstMonth, lastDayOfFirstMonthLastQuarter, firstDayOfSecondMonth, firstDayOfSecondMonthLastQuarter, lastDayOfSecondMonth, lastDayOfSecondMonthLastQuarter, firstDayOfThirdMonth, firstDayOfThirdMonthLastQuarter, mwSt, releaseDateApi, artnr1, artnr2, preis1, bestellungsPosiZusatzoptionen, existsLastQuarter, start);
								}
							}

							// Same pattern as above; the flag and date columns are the
							// EANVerwaltung ones, and the article number and name are set below.
							if (reader2.GetString("bEANVerwaltung").Equals("Y"))
							{
								const string startcolumn = "dEANVerwaltungStart";

								const string endcolumn = "dEANVerwaltungEnd";

								artnr1 = "87351398";
								artnr2 = "unicorn 2 Zusatzoption: DeepL";

								var start = nowDate.AddMonths(-4);
								try
								{
									ExceptionUtils.DoCatched(() => { DateTime.TryParse(reader2.GetString(startcolumn), out start); });
								}
								catch (Exception)
								{
								}

								var end = nowDate.AddMonths(4);
								try
								{
									ExceptionUtils.DoCatched(() => { DateTime.TryParse(reader2.GetString(endcolumn), out end); });
								}
								catch (Exception)
								{
								}

								if (releaseDatefullDate > start)
								{
									start = releaseDatefullDate;
								}

								if (start <= nowDate && nowDate <= end)
								{
									preis1 = 9.99m;
									try
									{
										decimal.TryParse(reader1.GetString("fPreisZusatzoption"), out preis1);
									}
									catch (Exception e)
									{
										Log.Warning(e);
										preis1 = 9.99m;
									}

									AddZusatzoptionToList(firstDayOfQuarter, firstDayOfLastQuarter, lastDayOfQuarter, lastDayOfLastQuarter, lastDayOfFirstMonth, lastDayOfFirstMonthLastQuarter, firstDayOfSecondMonth, firstDayOfSecondMonthLastQuarter, lastDayOfSecondMonth, lastDayOfSecondMonthLastQuarter, firstDayOfThirdMonth, firstDayOfThirdMonthLastQuarter, mwSt, releaseDateApi, artnr1, artnr2, preis1, bestellungsPosiZusatzoptionen, existsLastQuarter, start);
								}
							}

							// Bills translation usage for the licence key of the main row, one
							// item per previous-quarter month found. Any failure here is logged
							// and leaves the other items intact.
							try
							{
								if (translatorUsages.ContainsKey(licenceKeyByKunde))
								{
									var translatorUsagesClient = translatorUsages[licenceKeyByKunde];
									if (translatorUsagesClient != null)
									{
										// FirstOrDefault yields default(TranslatorUsage) when no
										// entry matches the month, so both the default comparison
										// and Initialised must pass before a line is added.
										var usageMonth1 = translatorUsagesClient.FirstOrDefault((usage) => usage.Zeitraum == zeitraumUsageMonth1);
										var usageMonth2 = translatorUsagesClient.FirstOrDefault((usage) => usage.Zeitraum == zeitraumUsageMonth2);
										var usageMonth3 = translatorUsagesClient.FirstOrDefault((usage) => usage.Zeitraum == zeitraumUsageMonth3);

										if (!usageMonth1.Equals(default(TranslatorUsage)) && usageMonth1.Initialised)
										{
											artnr1 = "97392305";
											artnr2 = "DeepL Übersetzungskosten";
											preis1 = 0.02m;
											// Quantity is usage in thousands at 0.02 net each:
											// 25000 units give quantity 25 and 0.50 net. The
											// period string becomes the item's note.
											bestellungsPosiZusatzoptionen.Add(BuildArtikelVoll(artnr1, artnr2, preis1, mwSt, usageMonth1.Verbrauch / 1000.0m, usageMonth1.Zeitraum));
										}

										if (!usageMonth2.Equals(default(TranslatorUsage)) && usageMonth2.Initialised)
										{
											artnr1 = "97392305";
											artnr2 = "DeepL Übersetzungskosten";
											preis1 = 0.02m;
											bestellungsPosiZusatzoptionen.Add(BuildArtikelVoll(artnr1, artnr2, preis1, mwSt, usageMonth2.Verbrauch / 1000.0m, usageMonth2.Zeitraum));
										}
										if (!usageMonth3.Equals(default(TranslatorUsage)) && usageMonth3.Initialised)
										{
											artnr1 = "97392305";
											artnr2 = "DeepL Übersetzungskosten";
											preis1 = 0.02m;
											bestellungsPosiZusatzoptionen.Add(BuildArtikelVoll(artnr1, artnr2, preis1, mwSt, usageMonth3.Verbrauch / 1000.0m, usageMonth3.Zeitraum));
										}
									}
								}
							}
							catch (Exception e)
							{
								Log.Warning(e, Shop);
							}

							// Same pattern as the earlier add-ons, with the notification columns
							// and article.
							if (reader2.GetString("bBenachrichtigung").Equals("Y"))
							{
								const string startcolumn = "dBenachrichtigungStart";

								const string endcolumn = "dBenachrichtigungEnd";

								artnr1 = "87351395";
								artnr2 = "unicorn 2 Zusatzoption: Benachrichtigung";

								var start = nowDate.AddMonths(-4);
								try
								{
									ExceptionUtils.DoCatched(() => { DateTime.TryParse(reader2.GetString(startcolumn), out start); });
								}
								catch (Exception)
								{
								}

								var end = nowDate.AddMonths(4);
								try
								{
									ExceptionUtils.DoCatched(() => { DateTime.TryParse(reader2.GetString(endcolumn), out end); });
								}
								catch (Exception)
								{
								}

								if (releaseDatefullDate > start)
								{
									start = releaseDatefullDate;
								}

								if (start <= nowDate && nowDate <= end)
								{
									preis1 = 9.99m;
									try
									{
										decimal.TryParse(reader1.GetString("fPreisZusatzoption"), out preis1);
									}
									catch (Exception e)
									{
										Log.Warning(e);
										preis1 = 9.99m;
									}

									AddZusatzoptionToList(firstDayOfQuarter, firstDayOfLastQuarter, lastDayOfQuarter, lastDayOfLastQuarter, lastDayOfFirstMonth, lastDayOfFirstMonthLastQuarter, firstDayOfSecondMonth, firstDayOfSecondMonthLastQuarter, lastDayOfSecondMonth, lastDayOfSecondMonthLastQuarter, firstDayOfThirdMonth, firstDayOfThirdMonthLastQuarter, mwSt, releaseDateApi, artnr1, artnr2, preis1, bestellungsPosiZusatzoptionen, existsLastQuarter, start);
								}
							}

							// Same pattern as the earlier add-ons, with the price-adjustment
							// columns and article.
							if (reader2.GetString("bPreisanpassung").Equals("Y"))
							{
								const string startcolumn = "dPreisanpassungStart";

								const string endcolumn = "dPreisanpassungEnd";

								artnr1 = "87351396";
								artnr2 = "unicorn 2 Zusatzoption: Preisanpassung";

								var start = nowDate.AddMonths(-4);
								try
								{
									ExceptionUtils.DoCatched(() => { DateTime.TryParse(reader2.GetString(startcolumn), out start); });
								}
								catch (Exception)
								{
								}

								var end = nowDate.AddMonths(4);
								try
								{
									ExceptionUtils.DoCatched(() => { DateTime.TryParse(reader2.GetString(endcolumn), out end); });
								}
								catch (Exception)
								{
								}

								if (releaseDatefullDate > start)
								{
									start = releaseDatefullDate;
								}

								if (start <= nowDate && nowDate <= end)
								{
									preis1 = 9.99m;
									try
									{
										decimal.TryParse(reader1.GetString("fPreisZusatzoption"), out preis1);
									}
									catch (Exception e)
									{
										Log.Warning(e);
										preis1 = 9.99m;
									}
									AddZusatzoptionToList(firstDayOfQuarter, firstDayOfLastQuarter, lastDayOfQuarter, lastDayOfLastQuarter, lastDayOfFirstMonth, lastDayOfFirstMonthLastQuarter, firstDayOfSecondMonth, firstDayOfSecondMonthLastQuarter, lastDayOfSecondMonth, lastDayOfSecondMonthLastQuarter, firstDayOfThirdMonth, firstDayOfThirdMonthLastQuarter, mwSt, releaseDateApi, artnr1, artnr2, preis1, bestellungsPosiZusatzoptionen, existsLastQuarter, start);
								}
							}

							// Same pattern as the earlier add-ons, with the text-spinning columns
							// and article.
							if (reader2.GetString("bTextSpinning").Equals("Y"))
							{
								const string startcolumn = "dTextSpinningStart";

								const string endcolumn = "dTextSpinningEnd";

								artnr1 = "87351397";
								artnr2 = "unicorn 2 Zusatzoption: Textspinning";

								var start = nowDate.AddMonths(-4);
								try
								{
									ExceptionUtils.DoCatched(() => { DateTime.TryParse(reader2.GetString(startcolumn), out start); });
								}
								catch (Exception)
								{
								}

								var end = nowDate.AddMonths(4);
								try
								{
									ExceptionUtils.DoCatched(() => { DateTime.TryParse(reader2.GetString(endcolumn), out end); });
								}
								catch (Exception)
								{
								}

								if (releaseDatefullDate > start)
								{
									start = releaseDatefullDate;
								}

								if (start <= nowDate && nowDate <= end)
								{
									preis1 = 9.99m;
									try
									{
										decimal.TryParse(reader1.GetString("fPreisZusatzoption"), out preis1);
									}
									catch (Exception e)
									{
										Log.Warning(e);
										preis1 = 9.99m;
									}

									AddZusatzoptionToList(firstDayOfQuarter, firstDayOfLastQuarter, lastDayOfQuarter, lastDayOfLastQuarter, lastDayOfFirstMonth, lastDayOfFirstMonthLastQuarter, firstDayOfSecondMonth, firstDayOfSecondMonthLastQuarter, lastDayOfSecondMonth, lastDayOfSecondMonthLastQuarter, firstDayOfThirdMonth, firstDayOfThirdMonthLastQuarter, mwSt, releaseDateApi, artnr1, artnr2, preis1, bestellungsPosiZusatzoptionen, existsLastQuarter, start);
								}
							}

							// Same window logic as the other add-ons, but the net price is a fixed
							// 100.00 per month and is not read from the row.
							if (reader2.GetString("bPremiumService").Equals("Y"))
							{
								const string startcolumn = "dPremiumServiceStart";

								const string endcolumn = "dPremiumServiceEnd";

								artnr1 = "87351399";
								artnr2 = "unicorn 2 Premium Service";


								var start = nowDate.AddMonths(-4);
								try
								{
									ExceptionUtils.DoCatched(() => { DateTime.TryParse(reader2.GetString(startcolumn), out start); });
								}
								catch (Exception)
								{
								}

								var end = nowDate.AddMonths(4);
								try
								{
									ExceptionUtils.DoCatched(() => { DateTime.TryParse(reader2.GetString(endcolumn), out end); });
								}
								catch (Exception)
								{
								}

								if (releaseDatefullDate > start)
								{
									start = releaseDatefullDate;
								}

								if (start <= nowDate && nowDate <= end)
								{
									preis1 = 100.0m;
									AddZusatzoptionToList(firstDayOfQuarter, firstDayOfLastQuarter, lastDayOfQuarter, lastDayOfLastQuarter, lastDayOfFirstMonth, lastDayOfFirstMonthLastQuarter, firstDayOfSecondMonth, firstDayOfSecondMonthLastQuarter, lastDayOfSecondMonth, lastDayOfSecondMonthLastQuarter, firstDayOfThirdMonth, firstDayOfThirdMonthLastQuarter, mwSt, releaseDateApi, artnr1, artnr2, preis1, bestellungsPosiZusatzoptionen, existsLastQuarter, start);
								}
							}
						}
						connection2.Close();

						bestellung.Artikel.AddRange(bestellungsPosiEinrichtung);
						bestellung.Artikel.AddRange(bestellungsPosi);
						bestellung.Artikel.AddRange(bestellungsPosiZusatzoptionen);

						// Adds up the gross line totals of every item onto the order's
						// Gesamtkosten.
						foreach (var liPosi in bestellung.Artikel)
						{
							bestellung.Gesamtkosten += liPosi.GesamtPreis;
						}

						// A customer with no billable items produces no order.
						if (bestellung.Artikel.Count > 0)
							list.Add(bestellung);
					}
					catch (Exception e)
					{
						Log.Warning(e);
					}
				}
				connection.Close();

				return list;
			}
		}
		/// <summary>
		/// Appends the items for one add-on option to the given list, splitting its cost over the
		/// current quarter by the option's start date in the same way the base licence is split.
		/// Prorated parts go through BuildArtikelAnteilig and whole months through
		/// BuildArtikelVoll.
		/// </summary>
		private void AddZusatzoptionToList(
			DateTime firstDayOfQuarter,
			DateTime firstDayOfLastQuarter,
			DateTime lastDayOfQuarter,
			DateTime lastDayOfLastQuarter,
			DateTime lastDayOfFirstMonth,
			DateTime lastDayOfFirstMonthLastQuarter,
			DateTime firstDayOfSecondMonth,
			DateTime firstDayOfSecondMonthLastQuarter,
			DateTime lastDayOfSecondMonth,
			DateTime lastDayOfSecondMonthLastQuarter,
			DateTime firstDayOfThirdMonth,
			DateTime firstDayOfThirdMonthLastQuarter,
			Steuer mwSt,
			DateTime release,
			string artnr1, string artnr2, decimal preis1, List<Artikel> zusatzoptionen, bool lastShopIdExists,
			DateTime start)
		{
			// A start before the current quarter bills the whole quarter as one item with quantity
			// 3, and the return skips the rest of the method.
			if (start < firstDayOfQuarter || (lastShopIdExists && start >= firstDayOfLastQuarter && start < firstDayOfQuarter))
			{
				var start1 = firstDayOfQuarter;
				var ende1 = lastDayOfQuarter;
				var preisanteileBest1 = 3;
				zusatzoptionen.Add(BuildArtikelVoll(artnr1, artnr2, preis1, mwSt, preisanteileBest1, start1, ende1));
				return;
			}
			else
			{
				// Start in the first month: the rest of that month is prorated, clamped to the
				// release date, plus two full months.
				if (start >= firstDayOfQuarter && start < firstDayOfSecondMonth)
				{
					var start1l = (start < release) ? release : start;
					var ende1l = lastDayOfFirstMonth;
					zusatzoptionen.Add(BuildArtikelAnteilig(artnr1, artnr2, preis1, mwSt, start1l, ende1l));

					var start2l = firstDayOfSecondMonth;
					var ende2l = lastDayOfQuarter;
					var preisanteile2l = 2;
					zusatzoptionen.Add(BuildArtikelVoll(artnr1, artnr2, preis1, mwSt, preisanteile2l, start2l, ende2l));
				}
				else if (start >= firstDayOfSecondMonth && start < firstDayOfThirdMonth)
				{
					var start1l = start;
					var ende1l = lastDayOfSecondMonth;
					zusatzoptionen.Add(BuildArtikelAnteilig(artnr1, artnr2, preis1, mwSt, start1l, ende1l));

					var start2l = firstDayOfThirdMonth;
					var ende2l = lastDayOfQuarter;
					var preisanteile2l = 1;
					zusatzoptionen.Add(BuildArtikelVoll(artnr1, artnr2, preis1, mwSt, preisanteile2l, start2l, ende2l));
				}
				else if (start >= firstDayOfThirdMonth && start <= lastDayOfQuarter)
				{
					var start1l = start;
					var ende1l = lastDayOfQuarter;
					zusatzoptionen.Add(BuildArtikelAnteilig(artnr1, artnr2, preis1, mwSt, start1l, ende1l));
				}
			}

			if (start >= firstDayOfLastQuarter && start < firstDayOfSecondMonthLastQuarter)
			{
				var start1 = (start < release) ? release : start;
				var ende1 = lastDayOfFirstMonthLastQuarter;
				zusatzoptionen.Add(BuildArtikelAnteilig(artnr1, artnr2, preis1, mwSt, start1, ende1));

				var start2 = firstDayOfSecondMonthLastQuarter;
				var ende2 = lastDayOfQuarter;
				var preisanteile2 = 5;
				zusatzoptionen.Add(BuildArtikelVoll(artnr1, artnr2, preis1, mwSt, preisanteile2, start2, ende2));
			}
			else if (start >= firstDayOfSecondMonthLastQuarter && start < firstDayOfThirdMonthLastQuarter)
			{
				var start1 = start;
				var ende1 = lastDayOfSecondMonthLastQuarter;
				zusatzoptionen.Add(BuildArtikelAnteilig(artnr1, artnr2, preis1, mwSt, start1, ende1));

				var start2 = firstDayOfThirdMonthLastQuarter;
				var ende2 = lastDayOfQuarter;
				var preisanteile2 = 4;
				zusatzoptionen.Add(BuildArtikelVoll(artnr1, artnr2, preis1, mwSt, preisanteile2, start2, ende2));
			}
			else if (start >= firstDayOfThirdMonthLastQuarter && start <= lastDayOfLastQuarter)
			{
				var start1 = start;
				var ende1 = lastDayOfLastQuarter;
				zusatzoptionen.Add(BuildArtikelAnteilig(artnr1, artnr2, preis1, mwSt, start1, ende1));

				var start2 = firstDayOfQuarter;
				var ende2 = lastDayOfQuarter;
				var preisanteile2 = 3;
				zusatzoptionen.Add(BuildArtikelVoll(artnr1, artnr2, preis1, mwSt, preisanteile2, start2, ende2));
			}

		}

		/// <summary>
		/// Builds a one-unit item for a part month. Its amount depends only on anteilVon, prorated
		/// from that day to the end of its month; anteilBis only appears in the date range of the
		/// note. Preis and GesamtPreis are the same gross value.
		/// </summary>
		private Artikel BuildArtikelAnteilig(string artnr, string name, decimal preis, Steuer mwSt, DateTime anteilVon, DateTime anteilBis)
		{
			var artikel = new Artikel()
			{
				ShopId = artnr,
				ArtikelNummer = artnr,
				Name = name,
				Hinweis = $"{anteilVon:dd.MM.yyyy} - {anteilBis:dd.MM.yyyy}",
				Menge = 1,
				Preis = CalcBrutto(GetPriceAnteilig(preis, anteilVon), mwSt),
				GesamtPreis = CalcBrutto(GetPriceAnteilig(preis, anteilVon), mwSt),
				MwSt = mwSt
			};


			return artikel;
		}

		/// <summary>
		/// Builds an item covering whole months: Preis is the gross unit price and GesamtPreis the
		/// gross price times the quantity. At 19% VAT, 19.99 with quantity 3 gives 59.97 * 1.19 =
		/// 71.3643; no rounding happens here.
		/// </summary>
		private static Artikel BuildArtikelVoll(string artnr, string name, decimal preis, Steuer mwSt, decimal vollMenge,
			DateTime vollVon, DateTime vollBis)
		{
			var artikel = new Artikel
			{
				ShopId = artnr,
				ArtikelNummer = artnr,
				Name = name,
				Hinweis = $"{vollVon:dd.MM.yyyy} - {vollBis:dd.MM.yyyy}",
				Menge = vollMenge,
				Preis = CalcBrutto(preis, mwSt),
				GesamtPreis = CalcBrutto(preis * vollMenge, mwSt),
				MwSt = mwSt
			};


			return artikel;
		}
		/// <summary>
		/// Same as the other overload, except that the note is passed in directly; the usage lines
		/// pass their "yyyy-MM" period.
		/// </summary>
		private static Artikel BuildArtikelVoll(string artnr, string name, decimal preis, Steuer mwSt, decimal vollMenge, string hinweis)
		{

			var artikel = new Artikel
			{
				ShopId = artnr,
				ArtikelNummer = artnr,
				Name = name,
				Hinweis = hinweis,
				Menge = vollMenge,
				Preis = CalcBrutto(preis, mwSt),
				GesamtPreis = CalcBrutto(preis * vollMenge, mwSt),
				MwSt = mwSt
			};


			return artikel;
		}
		/// <summary>
		/// Prorates a monthly price over the days from startdate to the end of its month, counting
		/// both ends. A 30.00 price in a 30-day month starting on day 11 covers 30-11+1 = 20 days,
		/// giving 30/30*20 = 20.00; day 1 gives the full price.
		/// </summary>
		public decimal GetPriceAnteilig(decimal fullPrice, DateTime startdate)
		{
			return (fullPrice / DateTime.DaysInMonth(startdate.Year, startdate.Month) *
			        (DateTime.DaysInMonth(startdate.Year, startdate.Month) - startdate.Day + 1));
		}
		/// <summary>
		/// Treats Satz as a percentage: 19 turns 10.00 net into 11.90 gross. A rate of exactly 0
		/// returns the net amount unchanged.
		/// </summary>
		public static decimal CalcBrutto(decimal netto, Steuer steuer)
		{
			if (steuer.Satz == 0.0m)
			{
				return netto;
			}

			var v = (steuer.Satz / 100.0m + 1);
			return netto * v;
		}

		/// <summary>
		/// Both credential sets (main and usage database) must accept a connection; null settings
		/// or access data fail before any connection is tried.
		/// </summary>
		public override bool ValidateCredentials(ShopSettings shopSettingsToValidate)
		{
			if (shopSettingsToValidate == null)
			{
				return false;
			}

			var access = shopSettingsToValidate.Access.To<DraderelAccess>();
			if (access == null)
			{
				return false;
			}

			if (!ValidateCredentials(access.Server, access.Database, access.Username, access.Password))
			{
				return false;
			}
			if (!ValidateCredentials(access.ServerGoogle, access.DatabaseGoogle, access.UsernameGoogle, access.PasswordGoogle))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// All four values must have content. Success means the server accepted the login and
		/// answered "select version()"; any exception is logged and yields false, and closing the
		/// connection is then attempted with its own errors ignored.
		/// </summary>
		public override bool ValidateCredentials(dynamic param1, dynamic param2 = null, dynamic param3 = null, dynamic param4 = null)
		{

			if (!TextUtils.HasContent(param1) || !TextUtils.HasContent(param2) || !TextUtils.HasContent(param3) || !TextUtils.HasContent(param4))
			{
				return false;
			}
			
			string connectionString = $"SERVER={param1};" + $"DATABASE={param2};" + $"UID={param3};" +
									  $"PASSWORD={param4};";
			var verbindung = false;
			var connection = new MySqlConnection(connectionString);
			try
			{
				var command = connection.CreateCommand();
				command.CommandText = "select version()";
				connection.Open();
				var reader = command.ExecuteReader();
				// The result is only drained, never read; getting this far proves the login
				// worked.
				while (reader.Read())
				{
				}

				connection.Close();
				verbindung = true;
			}
			catch (Exception e)
			{
				Log.Warning(e);
				verbindung = false;
				try
				{
					connection.Close();
				}
				catch
				{
				}
			}

			return verbindung;
		}

		/// <summary>
		/// Only orders are built here, so no article, base or category fields are asserted.
		/// </summary>
		public override List<ArtikelBaseFields> AssertBase()
		{
			return new List<ArtikelBaseFields>();
		}

		/// <summary>
		/// Returns an empty list, so no article fields are asserted.
		/// </summary>
		public override List<ArtikelFields> AssertArtikel()
		{
			return new List<ArtikelFields>();
		}

		/// <summary>
		/// Returns an empty list, so no category fields are asserted.
		/// </summary>
		public override List<KategorieFields> AssertKategorien()
		{
			return new List<KategorieFields>();
		}
	}
}
