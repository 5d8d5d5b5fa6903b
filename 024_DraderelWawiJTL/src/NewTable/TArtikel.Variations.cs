/*
 * Builds the variation children (Vakos) of a shop article from the Wawi database. AddChildren
 * picks one of three paths: stored child articles, Vakos generated from the article's own property
 * values, or configurable articles. The generation path gathers each active property's values into
 * a list of lists, turns them into VakoArtikel objects with summed surcharges, and merges them
 * into artikel.VakoArtikel by VakoHash. The instance overload of AddVariationsEigenschaften fills
 * one existing Vako from the first generated Vako whose properties it matches, so
 * artikel.VakoArtikel must be populated before it runs.
 */
namespace Draderel.Wawi.JTL.NewTable
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Draderel.Common;
	using Draderel.Common.Database;
	using Draderel.Common.Database.Unicorn;
	using Draderel.Common.Enums;
	using Draderel.Common.Interface;
	using Draderel.Common.Logging;
	using Draderel.Common.Settings;
	using Draderel.Utils;

	public partial class TArtikel : WawiTable
	{
		/// <summary>
		/// Enriches one Vako in place: it reloads each of its property values from Wawi, copies
		/// prices, categories and stock data from a matching Vako in artikel.VakoArtikel, and
		/// finally marks every value it has as active.
		/// </summary>
		private void AddVariationsEigenschaften(DatabaseConnector unicorn, DatabaseConnector wawi, UShop shop, Artikel artikel, VakoArtikel vako)
		{
			// Iterates over a copy, so a change to vako.Eigenschaften during the loop cannot break
			// the enumeration.
			foreach (var eigenschaft in new List<WertEigenschaft>(vako.Eigenschaften))
			{
				if (eigenschaft.Wert == null)
				{
					continue;
				}

				var wawiEigenschaft = TEigenschaft.GetById(wawi, eigenschaft.WawiId, false);
				if (wawiEigenschaft == null)
				{
					continue;
				}
				EigenschaftBase eigenschaftBase = wawiEigenschaft.Convert(wawi);

				if (eigenschaftBase is WertEigenschaft)
				{
					var wawiEigenschaftWert = TEigenschaftwert.GetById(wawi, eigenschaft.Wert.WawiId);

					if (wawiEigenschaftWert == null)
					{
						continue;
					}

					var wert = wawiEigenschaftWert.ConvertWithImage(unicorn, wawi, shop, eigenschaftBase, null);

					// Per-value stock applies only when this row varies stock by variation and
					// does not allow negative stock; otherwise the article's total stock is used.
					wert.Lagerbestand = (LagerVariation && !LagerKleinerNull) ? wawiEigenschaftWert.Lagerbestand : artikel.Lagerbestand;
				}
			}

			// find matching vako
			try
			{
				// Takes the first candidate whose every property name and value also occurs in
				// vako. A candidate with no properties therefore matches at once.
				VakoArtikel woot = null;
				foreach (VakoArtikel va in artikel.VakoArtikel)
				{
					bool isMatchingVako = true;
					foreach (WertEigenschaft we in va.Eigenschaften)
					{
						var we_name = we.Name;
						var we_value = we.Wert.Wert;
						// Compares by name and value text, not by Wawi id.
						var matchWe = vako.Eigenschaften.Any(we2 => we2.Name == we_name && we2.Wert.Wert == we_value);
						if (matchWe == false)
						{
							isMatchingVako = false;
							break;
						}
					}
					if (isMatchingVako == true)
					{
						woot = va;
						break;
					}
				}

				// if we found the matching Vako copy the relevant infos
				if (woot != null)
				{
					vako.LagerbestandWawi = woot.LagerbestandWawi;

					vako.Kategorien = woot.Kategorien;

					vako.Preis = woot.Preis;
					vako.OriginalWaehrung = woot.OriginalWaehrung;
					vako.PreisReduziert = woot.PreisReduziert;

					vako.SonderpreisDatum = woot.SonderpreisDatum;
					vako.SonderpreisStart = woot.SonderpreisStart;
					vako.SonderpreisEnde = woot.SonderpreisEnde;

					vako.EigenschaftenNamen = woot.EigenschaftenNamen;
					vako.VakoArtikel = woot.VakoArtikel;

					// Artikelbestand variieren
					vako.LagerAktiv = woot.LagerAktiv;

					vako.Name = woot.Name;

					vako.PreisUvp = woot.PreisUvp;

					vako.ArtikelPuffer = woot.ArtikelPuffer;
					vako.GlobalPuffer = woot.GlobalPuffer;

					try
					{
						// An existing timestamp is kept. Otherwise the stock-in date is taken and
						// replaced by the stock-out date when that one is later; for example,
						// stock-in on the 3rd and stock-out on the 5th yields the 5th.
						if (!vako.LagerbestandLetzteAenderung.HasValue)
						{
							vako.LagerbestandLetzteAenderung = TWarenLagerEingang.GetLastChangedDateByArtikel(wawi, vako.WawiId);
							var letzteAenderungWarenlagerAusgang = TWarenLagerAusgang.GetLastChangedDateByArtikel(wawi, vako.WawiId);
							if (letzteAenderungWarenlagerAusgang.HasValue && letzteAenderungWarenlagerAusgang > vako.LagerbestandLetzteAenderung)
							{
								vako.LagerbestandLetzteAenderung = letzteAenderungWarenlagerAusgang;
							}
						}
					}
					catch (Exception ex)
					{
						// A failed date lookup is logged but leaves the values already copied in
						// place.
						Log.Warning(ex);
					}

				}
			}
			catch (Exception ex)
			{
				// Any failure while matching or copying, such as a property without a value, is
				// logged as a warning rather than thrown, so vako may stay partly filled.
				Log.Warning(ex);
			}

			// Runs even when no match was found or matching failed.
			foreach (var eigenschaft in vako.Eigenschaften)
			{
				if (eigenschaft.Wert != null)
				{
					eigenschaft.Wert.Aktiv = true;
				}
			}
		}

		public void AddChildren(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages, Dictionary<long, Artikel> knownArtikel, Artikel artikel, HashSet<Features> supportedFeatures, ShopSettings shopSettings, int maxPictures, Land steuerRelevantesLand)
		{
			// check ob artikel varianten hat?
			if (TEigenschaft.ExistsAnyByArtikelId(wawi, artikel.WawiId))
			{
				// Stored child articles take precedence over generating Vakos from the property
				// values.
				if (TArtikel.ExistsAnyByVaterArtikelId(wawi, artikel.WawiId))
				{
					AddVakos(wawi, unicorn, shop, supportedLanguages, knownArtikel, artikel, supportedFeatures, maxPictures, steuerRelevantesLand, shopSettings);
				}
				else
				{
					// Calls the static overload, which generates the Vakos itself rather than
					// filling a single existing one.
					AddVariationsEigenschaften(unicorn, wawi, shop, artikel, supportedFeatures);
				}
			}
			else if (shopSettings.KonfigartikelMode == ShopSettings.KonfigartikelModeEnum.Vakos && DateTime.Now < DateTime.ParseExact("2020-06-30 23:59:59", "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture))
			{
				// Reached only when the article has no properties and the shop is set to Vako mode
				// while the clock check in the condition above still holds.
				AddKonfigartikel(wawi, unicorn, shop, artikel, supportedFeatures, shopSettings);
			}
		}

		/// <summary>
		/// Collects the active properties of the article and generates one Vako per value
		/// combination through GenerateVakosFromVariation.
		/// </summary>
		private static void AddVariationsEigenschaften(DatabaseConnector unicorn, DatabaseConnector wawi, UShop shop, Artikel artikel, HashSet<Features> supportedFeatures)
		{
			var artikelRow = TArtikel.GetById(wawi, artikel.WawiId, false);
			if (artikelRow == null)
			{
				// Without the Wawi row the stock flags are unknown, so nothing is generated.
				return;
			}

			List<TEigenschaft> eigenschaftenlist = TEigenschaft.GetAktiveByArtikelId(wawi, artikel.WawiId);

			List<List<Eigenschaftswert>> eigenschaftenWerte = new List<List<Eigenschaftswert>>();

			foreach (var wawiEigenschaft in eigenschaftenlist)
			{
				EigenschaftBase eigenschaftBase = wawiEigenschaft.Convert(wawi);

				if (eigenschaftBase is FreitextEigenschaft freitextEigenschaft)
				{
					// Free-text properties add no values, so they take no part in the
					// combinations.
					artikel.FreitextEigenschaften.Add(freitextEigenschaft);
				}
				else if (eigenschaftBase is WertEigenschaft wawiWertEigenschaft)
				{
					List<Eigenschaftswert> wertList = new List<Eigenschaftswert>();

					var wawiEigenschaftswerte = TEigenschaftwert.GetAktiveByEigenschaftId(wawi, wawiWertEigenschaft.WawiId);
					if (wawiEigenschaftswerte != null)
					{
						foreach (var wawiEigenschaftswert_IN in wawiEigenschaftswerte)
						{
							Eigenschaftswert wert = wawiEigenschaftswert_IN.ConvertWithImage(unicorn, wawi, shop, eigenschaftBase, null);

							wert.Lagerbestand = (artikelRow.LagerVariation && !artikelRow.LagerKleinerNull) ? wawiEigenschaftswert_IN.Lagerbestand : artikel.Lagerbestand;

							wertList.Add(wert);
						}

						// A value list is added only when the lookup returned a list, so the
						// entries of eigenschaftenWerte follow the order of the value properties
						// that had one.
						eigenschaftenWerte.Add(wertList);

						// Names are deduplicated by Name, so calling this again does not add the
						// same property twice.
						if (artikel.EigenschaftenNamen.All(x => x.Name != eigenschaftBase.Name))
						{
							artikel.EigenschaftenNamen.Add(eigenschaftBase);
						}
					}
				}
			}

			var result = GenerateVakosFromVariation(unicorn, wawi, shop, artikel, eigenschaftenWerte, supportedFeatures);
			if (result == null)
			{
				return;
			}

			foreach (var vakoArtikel in result)
			{
				// A Vako with a new hash is appended; one whose hash is already present replaces
				// the old entry at the same position, keeping the list order.
				if (artikel.VakoArtikel.All(x => x.VakoHash != vakoArtikel.VakoHash))
				{
					artikel.VakoArtikel.Add(vakoArtikel);
				}
				else
				{
					var foundVako = artikel.VakoArtikel.First(vako => vako.VakoHash.Equals(vakoArtikel.VakoHash));
					int index = artikel.VakoArtikel.IndexOf(foundVako);
					if (index != -1)
					{
						artikel.VakoArtikel[index] = vakoArtikel;
					}
				}
			}
		}

		 /// <summary>
		 /// Like the static overload but skips free-text properties, takes the stock flags from
		 /// this instance, and appends the result without checking hashes.
		 /// </summary>
		 private void AddMinimumVariationsEigenschaften(DatabaseConnector unicorn, DatabaseConnector wawi, UShop shop, Artikel artikel)
		 {
		 	var eigenschaftenlist = TEigenschaft.GetAktiveByArtikelId(wawi, artikel.WawiId);

		 	var eigenschaftenWerte = new List<List<Eigenschaftswert>>();

		 	foreach (var wawiEigenschaft in eigenschaftenlist)
		 	{
		 		EigenschaftBase eigenschaftBase = wawiEigenschaft.Convert(wawi);

		 		if (eigenschaftBase is WertEigenschaft wawiWertEigenschaft)
		 		{
		 			var wertList = new List<Eigenschaftswert>();

		 			var wawiEigenschaftswerte = TEigenschaftwert.GetAktiveByEigenschaftId(wawi, wawiWertEigenschaft.WawiId);
		 			if (wawiEigenschaftswerte != null)
		 			{
		 				foreach (var wawiEigenschaftswert_IN in wawiEigenschaftswerte)
		 				{
		 					Eigenschaftswert wert = wawiEigenschaftswert_IN.ConvertWithImage(unicorn, wawi, shop, eigenschaftBase, null);

		 					wert.Lagerbestand = (LagerVariation && !LagerKleinerNull) ? wawiEigenschaftswert_IN.Lagerbestand : artikel.Lagerbestand;

		 					wertList.Add(wert);
		 				}

		 				eigenschaftenWerte.Add(wertList);

		 				if (artikel.EigenschaftenNamen.All(x => x.Name != eigenschaftBase.Name))
		 				{
		 					artikel.EigenschaftenNamen.Add(eigenschaftBase);
		 				}
		 			}
		 		}
		 	}

		 	// Each call appends again, so repeated calls on the same article produce duplicate
		 	// Vakos.
		 	artikel.VakoArtikel.AddRange(GenerateMinimumVakosFromVariation(wawi, unicorn, shop, artikel, eigenschaftenWerte));

		 }

		/// <summary>
		/// euklid combinations enumeration of euklid vectors
		/// Artikel with Eigenschaften
		/// Erstellt einen cartesisches Produkt für den Artikel mit Preisaufschlägen
		/// </summary>

		/// <param name="wawi"></param>
		/// <param name="unicorn"></param>
		/// <param name="shop"></param>
		/// <param name="artikel"></param>
		/// <param name="eigenschaftWerte"></param>
		private static List<VakoArtikel> GenerateMinimumVakosFromVariation(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Artikel artikel, List<List<Eigenschaftswert>> eigenschaftWerte)
		{
			var vakos = new List<VakoArtikel>();

			// An article without properties has no variations, so it returns an empty list.
			if (artikel.EigenschaftenNamen.Count == 0)
			{
				return vakos;
			}

			// Names and value lists are paired by index, so their counts must match.
			if (artikel.EigenschaftenNamen.Count != eigenschaftWerte.Count)
			{
				throw new ArgumentException($"Eigenschaften count ({artikel.EigenschaftenNamen.Count}) must be equals to EigenschaftWerte count ({eigenschaftWerte.Count})");
			}

			// The count returned by Combinations is checked before any Vako is built; above 10000
			// the article is rejected with an exception.
			var maxCount = eigenschaftWerte.Combinations();
			if (maxCount > 10000)
			{
				throw new NotSupportedException($"Artikel has to many variations({maxCount })");
			}

			var shopSettings = ShopSettings.Load(unicorn, shop);
			var inheritAttributeToParent = shopSettings.InheritAttributeToParent;
			var noUvp = shopSettings.NoUvp;

			// Hat Artikel nur 1 Eigenschaft muss das cartesische Produkt nicht generiert warden
			// Jeder Eigenschaftswert wird ein Vako
			if (artikel.EigenschaftenNamen.Count == 1)
			{
				// With one property each value is one Vako, so the cartesian product is skipped.
				var wertList = eigenschaftWerte[0];

				// set original prices
				if (artikel.OriginalPreis == null)
				{
					// The original prices are set only once; a later call reuses them instead of
					// adding surcharges again to prices that already include them.
					artikel.OriginalPreis = artikel.Preis;
				}

				if (artikel.OriginalPreisReduziert == null)
				{
					artikel.OriginalPreisReduziert = artikel.PreisReduziert;
				}

				decimal originalPreis = artikel.OriginalPreis.Value;
				decimal originalPreisReduziert = artikel.OriginalPreisReduziert.Value;

				foreach (var extraWert in wertList)
				{
					// The surcharge is added to the original price and negatives are clamped;
					// original 20 with surcharge -25 gives 0.
					decimal preis = Math.Max(originalPreis + extraWert.Aufpreis, 0);
					// A reduced price of zero or less means there is no reduction, so it stays
					// unchanged instead of receiving the surcharge.
					decimal preisReduziert = originalPreisReduziert > 0 ? Math.Max(originalPreisReduziert + extraWert.Aufpreis, 0) : originalPreisReduziert;

					VakoArtikel vako = new VakoArtikel(artikel, new List<WertEigenschaft> { new WertEigenschaft(artikel.EigenschaftenNamen[0], extraWert) }, inheritAttributeToParent);
					vako.Preis = preis;
					vako.PreisReduziert = preisReduziert;

					vako.OriginalPreis = preis;
					vako.OriginalPreisReduziert = preisReduziert;

					vako.OriginalStaffelPreise = artikel.OriginalStaffelPreise;

					vako.MwSt = artikel.MwSt;

					vako.PreisUvp = artikel.PreisUvp;
					vako.OriginalWaehrung = artikel.OriginalWaehrung;

					if (noUvp)
					{
						// The shop's no-RRP setting overrides the inherited RRP with 0.
						vako.PreisUvp = 0;
					}

					vakos.Add(vako);
				}

				return vakos;
			}

			// With several properties every combination of one value per property becomes a Vako.
			var cartesianProduct = eigenschaftWerte.CartesianProduct();

			foreach (var extraWerte in cartesianProduct)
			{
				// Eigenschaften Sammeln
				var wertEigenschaften = new List<WertEigenschaft>();
				// A reduced price is adjusted only when the base article has one above zero.
				bool isPreisReduzierExisting = artikel.PreisReduziert > 0;

				// set shop/mandantenpreis
				decimal preisNetto = artikel.Preis;
				decimal preisReduziert = artikel.PreisReduziert;

				VakoArtikel vako;

				for (int i = 0; i < extraWerte.Count; i++)
				{
					var extraWert = extraWerte[i];

					preisNetto += extraWert.Aufpreis;

					if (isPreisReduzierExisting)
					{
						preisReduziert += extraWert.Aufpreis;
					}

					// Value i is paired with property name i, which relies on both lists being in
					// the same order.
					wertEigenschaften.Add(new WertEigenschaft(artikel.EigenschaftenNamen[i], extraWert));
				}

				// Vako erstellen
				vako = new VakoArtikel(artikel, wertEigenschaften, inheritAttributeToParent);
				// Negative sums are clamped to 0, as in the single-property branch.
				vako.Preis = (preisNetto >= 0) ? preisNetto : 0;
				vako.PreisReduziert = (preisReduziert >= 0) ? preisReduziert : 0;
				// anm. sparpreisbrutto und mwst werden für artikel == vako erst später gesetzt

				vako.OriginalWaehrung = artikel.OriginalWaehrung;

				vakos.Add(vako);
			}

			return vakos;
		}
	}
}
