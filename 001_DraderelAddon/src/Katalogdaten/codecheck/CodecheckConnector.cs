/*
 * Fills in missing catalog data for Wawi articles from a product search by EAN. OnCreate reads the
 * shop settings once. Apply then runs for each article and does nothing unless the feature is on
 * and the remembered last check is more than a day old. For each remaining article that has an EAN
 * and whose own stamp is outside the update interval, the search response is first merged into the
 * in-memory article (manufacturer, features, new stamp). The article is then written to the Wawi
 * tables: the HAN and Barcode fields, the description name, a manufacturer row and the text
 * attributes.
 */
using System;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;
using Hersteller = Draderel.Wawi.JTL.NewTable.THersteller;
using TAttribut = Draderel.Wawi.JTL.Table.TAttribut;

namespace Draderel.Addon.Katalogdaten.codecheck
{
	public class CodecheckConnector : KatalogDatenConnector
	{
		/// <summary>
		/// Defaults to five days back, so with no stored date the checks in OnCreate and Apply both
		/// treat a run as due.
		/// </summary>
		private DateTime _codecheckLastCheck = DateTime.Now.AddDays(-5);
		private bool _codecheckActive;
		private string _updateIntervall;

		/// <summary>
		/// Name of the per-article attribute that holds the last fetch date as dd.MM.yyyy;
		/// VerarbeiteResponse writes it and HasProduktDatenblatt compares it with the update
		/// interval.
		/// </summary>
		private const string AttributLastUse = "unicorn|Katalogdaten|last update C";

		public CodecheckConnector(UShop shop, ShopSettings shopSettings) : base(shop, shopSettings)
		{
		}

		public override void OnCreate(DatabaseConnector wawi, DatabaseConnector unicorn)
		{
			base.OnCreate(wawi, unicorn);

			_codecheckActive = Settings.Katalogdaten;
			_updateIntervall = Settings.CodecheckUpdateIntervall ?? "month";

			var lastrun = Settings.CodecheckLastCheck;
			if (lastrun.HasContent())
			{
				// The value is written as dd.MM.yyyy, so it is read back in exactly that format.
				_codecheckLastCheck = DateTime.ParseExact(lastrun, "dd.MM.yyyy", System.Globalization.CultureInfo.InvariantCulture);
			}

			if (!_codecheckActive)
				return;

			// Writes today's date to the stored settings but leaves _codecheckLastCheck as it was
			// read, so Apply in this instance still runs. A later OnCreate parses the new date as
			// midnight of that day, which blocks Apply until the following midnight.
			if (_codecheckLastCheck <= DateTime.Now.AddDays(-1))
			{
				ShopSettings.Update(unicorn, Shop, nameof(CodecheckConnector), settings =>
				{
					settings.CodecheckLastCheck = DateTime.Now.ToString("dd.MM.yyyy");
				});
			}
		}

		public override void Apply(DatabaseConnector wawi, DatabaseConnector unicorn, Artikel artikel)
		{
			// Example: the last check was read as midnight today, so at 15:00 midnight today is
			// later than 15:00 yesterday and no article is fetched.
			if (!_codecheckActive || (_codecheckLastCheck >= DateTime.Now.AddDays(-1)))
			{
				return;
			}

			if (HasProduktDatenblatt(wawi, artikel))
			{
				return;
			}

			if (artikel.Ean.IsNullOrEmpty())
			{
				return;
			}

			Log.Info("Get Data for Artikel: " + artikel.Name + " / EAN: " + artikel.Ean);

			var codecheckResponse = Request(artikel.Ean);
			if (codecheckResponse.Success == SuccessValue.Success)
			{
				VerarbeiteResponse(wawi, artikel, codecheckResponse);
				SendToWawi(wawi, artikel);
			}
		}

		/// <summary>
		/// Returns true when the article's stamp still lies within _updateIntervall, so no fetch is
		/// needed. A missing or unparsable stamp, or an unknown interval word, gives false and the
		/// article is fetched. The words match in English or German and in any case, and never or
		/// einmalig keeps any stamped article from being fetched again. Example: stamped ten days
		/// ago with week, the stamp plus 7 days lies in the past, so the method returns false.
		/// </summary>
		private bool HasProduktDatenblatt(DatabaseConnector wawi, Artikel artikel)
		{
			var attribute = TArtikelAttribute.GetByArtikelIdName(wawi, artikel.WawiId, AttributLastUse);
			if (attribute?.Value == null)
				return false;

			if (!DateTime.TryParseExact(attribute.Value, "dd.MM.yyyy", null, System.Globalization.DateTimeStyles.None, out DateTime parsedDate))
			{
				return false;
			}

			switch (_updateIntervall.ToLower())
			{
				case "never":
				case "einmalig":
					return true;
				case "day":
				case "täglich":
					return parsedDate.AddDays(1) >= DateTime.Now;
				case "week":
				case "wöchentlich":
					return parsedDate.AddDays(7) >= DateTime.Now;
				case "month":
				case "monatlich":
					return parsedDate.AddMonths(1) >= DateTime.Now;
				case "year":
				case "jährlich":
					return parsedDate.AddYears(1) >= DateTime.Now;
				default:
					return false;
			}
		}

		/// <summary>
		/// Relies on VerarbeiteResponse having already added the fetched features to
		/// artikel.ArtikelAttribute and filled the manufacturer name.
		/// </summary>
		private void SendToWawi(DatabaseConnector wawi, Artikel artikel)
		{
			// The article and description rows are written only when the article id is found; the
			// manufacturer and attribute steps below run either way.
			if (TArtikel.GetById(wawi, artikel.WawiId) is { } update)
			{
				var beschreibung = TArtikelBeschreibung.GetFirstByArtikelId(wawi, update.Id) ?? TArtikelBeschreibung.Build(update.Id);

				beschreibung.Name = artikel.Name;

				update.HAN = artikel.Mpn;
				update.Barcode = artikel.Ean;
				update.Mod = DateTime.Now;

				TArtikel.Save(wawi, update);
				TArtikelBeschreibung.Save(wawi, beschreibung);

				TLog.ArticleChanged(wawi, Shop, artikel, "(Katalogdaten)");
			}

			if (artikel.Hersteller?.Name.HasContent() == true)
			{
				// A manufacturer row is added only when no row has this name, so repeated runs
				// create no duplicates.
				if (!Hersteller.ExistsByName(wawi, artikel.Hersteller.Name))
				{
					var hersteller = Hersteller.Build(artikel.Hersteller.Name);
					Hersteller.Save(wawi, hersteller);
				}
			}


			foreach (var attribut in artikel.ArtikelAttribute)
			{
				// Titles are cut to their first 44 characters, and the cut title is written back
				// to the list entry and used as the attribute name for the lookup and for new
				// rows. A 50-character title keeps characters 1 to 44.
				attribut.Titel = attribut.Titel.Length > 44 ? attribut.Titel.Substring(0, 44) : attribut.Titel;

				var dbAttribut = new TAttribut();
				try
				{
					dbAttribut = wawi.Select<TAttribut>()
						.Where(TAttribut.Columns.Artikel, artikel.WawiId)
						.Where(TAttribut.Columns.Name, attribut.Titel)
						.ExecuteFirst();
				}
				catch (Exception ex)
				{
					Log.Warning(ex.Message);
				}

				// No attribute with this name exists yet: first store the text, then read it back by
				// the id that Save gave it.
				if (dbAttribut == null)
				{
					//nicht gefunden

					//suche Wert
					var newTextAttr = new TTextattr
					{
						Value = attribut.Wert
					};
					wawi.Save(newTextAttr);

					var value = new TTextattr();
					try
					{
						value = wawi.Select<TTextattr>()
							.Where(TTextattr.Columns.ID, newTextAttr.Id)
							.ExecuteFirst();
					}
					catch (Exception ex)
					{
						Log.Warning(ex.Message);
					}

					if (value != null)
					{
						// gefunden
						wawi.Save(new TAttribut
						{
							Artikel = artikel.WawiId,
							Name = attribut.Titel,
							Text = value.Id
						});
					}
				}
				else
				{
					//gefunden.

					var textAttribut = new TTextattr();
					try
					{
						// For an existing attribute, its text row is overwritten in place; if that
						// row is not found, a new text row is created and the attribute is pointed
						// at it.
						textAttribut = wawi.Select<TTextattr>()
							.Where(TTextattr.Columns.ID, dbAttribut.Text)
							.ExecuteFirst();
					}
					catch (Exception ex)
					{
						Log.Warning(ex.Message);
					}

					if (textAttribut != null)
					{
						//text attribut gefunden 
						textAttribut.Value = attribut.Wert;
						wawi.Save(textAttribut);
					}
					else
					{
						var newTextAttr = new TTextattr
						{
							Value = attribut.Wert
						};
						wawi.Save(newTextAttr);


						var value = new TTextattr();
						try
						{
							value = wawi.Select<TTextattr>()
								.Where(TTextattr.Columns.ID, newTextAttr.Id)
								.ExecuteFirst();
						}
						catch (Exception ex)
						{
							Log.Warning(ex.Message);
						}

						if (value != null)
						{
							// gefunden
							dbAttribut.Text = value.Id;
							dbAttribut.String = 0;

							wawi.Save(dbAttribut);
						}
					}
				}
			}
		}

		/// <summary>
		/// Merges the response into the in-memory article and stamps the fetch date; SendToWawi
		/// runs afterwards to write the merged data.
		/// </summary>
		private static void VerarbeiteResponse(DatabaseConnector wawi, Artikel artikel, CodecheckResponse codecheckResponse)
		{
			// Only an empty manufacturer name is replaced, and a null name in the response becomes
			// an empty string.
			if (artikel.Hersteller.Name.IsNullOrEmpty())
			{
				Log.Info("got new hersteller data for {0}: {1}", artikel.Name, codecheckResponse.Result.Hersteller);
				artikel.Hersteller.Name = codecheckResponse.Result.Hersteller ?? string.Empty;
			}

			foreach (var feature in codecheckResponse.Result.ProductFeature)
			{
				Log.Info("got new attribute data for {0}: {1}", artikel.Name, feature.Key + ": " + feature.Value);
				var artikelAttribut = new ArtikelAttribut
				{
					Titel = feature.Key,
					Wert = feature.Value
				};

				try
				{
					// A feature is added only when no entry has the same title and value. The same
					// title with another value therefore adds a second entry, and because
					// SendToWawi writes entries in list order, the later value ends up in that
					// title's text row.
					if (!artikel.ArtikelAttribute.Exists(x => x.Titel == artikelAttribut.Titel && x.Wert == artikelAttribut.Wert))
					{
						artikel.ArtikelAttribute.Add(artikelAttribut);
					}
				}
				catch (Exception e)
				{
					Log.Verbose(e);
				}
			}

			// Stamps today's date under AttributLastUse, so HasProduktDatenblatt skips this
			// article until the update interval has passed.
			var attribut = TArtikelAttribute.GetByArtikelIdName(wawi, artikel.WawiId, AttributLastUse) ?? TArtikelAttribute.Build(artikel.WawiId, AttributLastUse);
			attribut.Value = DateTime.Now.ToString("dd.MM.yyyy");
			TArtikelAttribute.Save(wawi, attribut);
		}

		private CodecheckResponse Request(string ean)
		{
			// Sends an HTTP GET search for the EAN and wraps the response body; its Success value
			// decides in Apply whether anything is stored.
			return new CodecheckResponse(HttpUtils.Get($"http://www.codecheck.info/product.search?q={ean}"));
		}
	}
}
