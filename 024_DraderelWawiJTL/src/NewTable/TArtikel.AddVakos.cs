/*
 * Builds the variation children ("vakos") of a parent Artikel from the active wawi rows whose
 * VaterArtikel is the parent's WawiId, read in Sort order. AddMinimumVakos fills only stock, tax,
 * prices and special prices for each child. AddVakos hands each child to UpdateVako for a full
 * article update and property-value mapping, then deduplicates the children by VakoHash and
 * WawiId. Both entry points switch to TArtikel2.AddVakos when the database version is below
 * JtlConnector.MinVersion, and both throw when more than 10,000 active children exist. The
 * parent's EigenschaftenNamen list is merged by name and sorted ordinally, and UpdateVako copies
 * it into every child.
 */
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
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable {
	public partial class TArtikel : WawiTable {
		/// <summary>
		/// Appends one lightweight VakoArtikel per active child to artikel.VakoArtikel; most
		/// per-field failures are logged as warnings and leave that field unchanged instead of
		/// aborting the child.
		/// </summary>
		public static void AddMinimumVakos(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages, Dictionary<long, Artikel> knownArtikel, Artikel artikel, HashSet<Features> supportedFeatures, ShopSettings shopSettings, Land steuerRelevantesLand) {
			// Older databases take the TArtikel2 path, which is not passed steuerRelevantesLand;
			// nothing below runs in that case.
			if (TVersion.GetVersion(wawi, shop) < JtlConnector.MinVersion) {
				TArtikel2.AddVakos(wawi, unicorn, shop, supportedLanguages, knownArtikel, artikel, supportedFeatures, shopSettings);
				return;
			}

			// Union keeps the existing languages first and adds only new ones, so calling this
			// twice does not duplicate entries.
			artikel.SupportedLanguages = artikel.SupportedLanguages.Union(supportedLanguages).ToList();

			long count = wawi.AggregateFunction<TArtikel>()
				.Count(Columns.ID)
				.Where(Columns.VaterArtikel, artikel.WawiId)
				.Where(Columns.Aktiv, "Y")
				.Execute();

			// The guard runs before any child is loaded, so a parent with 10,001 active children
			// fails without changing artikel.VakoArtikel.
			if (count > 10_000) {
				throw new NotSupportedException("Artikel has to many vakos(" + count + ")");
			}

			foreach (TArtikel tArtikelKind in wawi.Select<TArtikel>()
				.Where(Columns.VaterArtikel, artikel.WawiId)
				.Where(Columns.Aktiv, "Y")
				.OrderBy(Columns.Sort)
				.Execute()) {
				VakoArtikel vakoArtikel = new VakoArtikel(artikel, shopSettings.InheritAttributeToParent) {WawiId = (int) tArtikelKind.Id};
				vakoArtikel.LagerbestandWawi = VLagerbestandEx.GetLagerbestand(wawi, vakoArtikel);
				try {
					// A stock-change date that is already set is kept; otherwise the goods-in date
					// is used and replaced by the goods-out date when that one is later.
					if (!vakoArtikel.LagerbestandLetzteAenderung.HasValue) {
						vakoArtikel.LagerbestandLetzteAenderung = TWarenLagerEingang.GetLastChangedDateByArtikel(wawi, vakoArtikel.WawiId);

						DateTime? lastChangedDateLagerausgang = TWarenLagerAusgang.GetLastChangedDateByArtikel(wawi, vakoArtikel.WawiId);
						if (lastChangedDateLagerausgang.HasValue && lastChangedDateLagerausgang > vakoArtikel.LagerbestandLetzteAenderung) {
							vakoArtikel.LagerbestandLetzteAenderung = lastChangedDateLagerausgang;
						}
					}
				} catch (Exception ex) {
					Log.Warning(ex);
				}
				// The tax is resolved from the child's own Steuerklasse, and the local value is
				// reused for the reduced price below even if assigning MwSt fails.
				Steuer steuer = GetSteuerWithFallbackDe(shop, shopSettings, steuerRelevantesLand, tArtikelKind.Steuerklasse);
				try {
					vakoArtikel.MwSt = steuer;
				} catch (Exception ex) {
					Log.Warning("Problem on adding mwst");
					Log.Warning(ex);
				}
				try {
					// This gross price stays only when GetBruttoPreisNachRabatt further down
					// throws; on success that call overwrites it.
					vakoArtikel.Preis = Steuer.CalcBrutto(tArtikelKind.VKNetto, vakoArtikel.MwSt);
				} catch (Exception ex) {
					Log.Warning("Problem on adding preis");
					Log.Warning(ex);
				}
				try {
					TWaehrung waehrungDefault = TWaehrung.GetDefault(wawi);
					if (waehrungDefault != null) {
						vakoArtikel.OriginalWaehrung = WaehrungsUtil.MapFromIso(waehrungDefault.EAMapping);
					}
				} catch (Exception ex) {
					Log.Warning(ex);
				}
				try {
					long kundengruppe = shopSettings.PreisAusKundengruppe;
					long? kundengruppeId = TKundenGruppe.GetOrStandard(wawi, kundengruppe)?.Id;
					if (kundengruppeId != null) {
						// Negative stock is clamped to zero before the special-price lookup, so a
						// stock of -3 is passed as 0.
						decimal verkaufsschluss = Math.Max(0, VLagerbestandEx.GetLagerbestand(wawi, vakoArtikel));
						TArtikelSonderpreis sonderpreis = TArtikelSonderpreis.GetValidByArtikelIdLagerbestand(wawi, vakoArtikel.WawiId, verkaufsschluss, (int) shopSettings.ArticleDetailsFromShop, kundengruppeId.Value);
						if (sonderpreis != null) {
							decimal? netttoPreis = TSonderpreise.GetNetttoPreis(wawi, sonderpreis.Id, (int) shopSettings.ArticleDetailsFromShop, kundengruppeId.Value);
							if (netttoPreis != null) {
								vakoArtikel.SonderpreisDatum = null;
								// SonderpreisDatum is cleared before a new value is computed, and
								// a net special price below 0.01 (for example 0.005) gives a
								// reduced price of 0 instead of a gross conversion.
								vakoArtikel.PreisReduziert = netttoPreis >= 0.01m ? CalcBrutto(netttoPreis.Value, steuer) : 0m;
								try {
									if (sonderpreis.IstDatum) {
										// The end date is moved to the last second of that day, so
										// an end at midnight becomes 23:59:59 on the same day.
										vakoArtikel.SonderpreisDatum = sonderpreis.Ende?.AddDays(1).AddSeconds(-1);
										vakoArtikel.SonderpreisStart = sonderpreis.Start ?? DateTime.Now;
										// A missing start falls back to now, and a missing end to
										// one second before the same time tomorrow.
										vakoArtikel.SonderpreisEnde = sonderpreis.Ende ?? DateTime.Now.AddDays(1).AddSeconds(-1);
									}
								} catch (Exception ex) {
									Log.Warning(ex);
								}
							}
						}
					}
				} catch (Exception ex) {
					Log.Warning("Problem on adding reduced");
					Log.Warning(ex);
				}
				try {
					vakoArtikel.StaffelPreise = TPreise.GetStaffelpreise(wawi, unicorn, shop, vakoArtikel, Convert.ToInt32(shopSettings.ArticleDetailsFromShop));
				} catch (Exception ex) {
					Log.Warning("Problem on adding staffelpreis");
					Log.Warning(ex);
				}
				try {
					vakoArtikel.Preis = TPreise.GetBruttoPreisNachRabatt(wawi, shopSettings, vakoArtikel);
				} catch (Exception ex) {
					Log.Warning("Problem on set preise");
					Log.Warning(ex);
				}
				// The parent's properties are merged by name inside the child loop, so this only
				// happens when at least one active child exists, and later passes normally add
				// nothing new.
				foreach (TEigenschaft eigenschaft in TEigenschaft.GetAktiveByArtikelId(wawi, artikel.WawiId)) {
					EigenschaftBase name = eigenschaft.Convert(wawi);
					if (artikel.EigenschaftenNamen.All(x => x.Name != name.Name)) {
						artikel.EigenschaftenNamen.Add(name);
					}
				}

				if (artikel.EigenschaftenNamen.Count > 1) {
					artikel.EigenschaftenNamen.Sort((x, y) => string.Compare(x.Name, y.Name, StringComparison.Ordinal));
				}
				artikel.VakoArtikel.Add(vakoArtikel);
			}
		}

		/// <summary>
		/// Builds fully populated children through UpdateVako and reconciles them with children
		/// already in artikel.VakoArtikel.
		/// </summary>
		public static void AddVakos(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages, Dictionary<long, Artikel> knownArtikel, Artikel artikel, HashSet<Features> supportedFeatures, int maxPictures, Land steuerRelevantesLand, ShopSettings shopSettings) {
			if (TVersion.GetVersion(wawi, shop) < JtlConnector.MinVersion) {
				TArtikel2.AddVakos(wawi, unicorn, shop, supportedLanguages, knownArtikel, artikel, supportedFeatures, shopSettings);
				return;
			}
			long count = wawi.AggregateFunction<TArtikel>()
				.Count(Columns.ID)
				.Where(Columns.VaterArtikel, artikel.WawiId)
				.Where(Columns.Aktiv, "Y")
				.Execute();

			if (count > 10_000) {
				throw new NotSupportedException("Artikel has to many vakos(" + count + ")");
			}

			// The parent's property names are merged before the loop because UpdateVako copies and
			// reads this list for every child.
			foreach (TEigenschaft eigenschaft in TEigenschaft.GetAktiveByArtikelId(wawi, artikel.WawiId)) {
				EigenschaftBase name = eigenschaft.Convert(wawi);
				if (artikel.EigenschaftenNamen.All(x => x.Name != name.Name)) {
					artikel.EigenschaftenNamen.Add(name);
				}
			}

			if (artikel.EigenschaftenNamen.Count > 1) {
				artikel.EigenschaftenNamen.Sort((x, y) => string.Compare(x.Name, y.Name, StringComparison.Ordinal));
			}
			
			foreach (TArtikel tArtikelKind in wawi.Select<TArtikel>()
				.Where(Columns.VaterArtikel, artikel.WawiId)
				.Where(Columns.Aktiv, "Y")
				.OrderBy(Columns.Sort)
				.Execute()) {
				VakoArtikel vakoArtikel = new VakoArtikel(artikel, shopSettings.InheritAttributeToParent) {WawiId = (int) tArtikelKind.Id};
				UpdateVako(wawi, unicorn, shop, supportedLanguages, knownArtikel, artikel, vakoArtikel, tArtikelKind, supportedFeatures, maxPictures, steuerRelevantesLand);
				// A child whose VakoHash matches an existing entry replaces that entry in place,
				// keeping its position; otherwise it is appended.
				if (!artikel.VakoArtikel.Any(vako => vako.VakoHash.Equals(vakoArtikel.VakoHash))) {
					artikel.VakoArtikel.Add(vakoArtikel);
				} else {
					VakoArtikel singleOrDefault = artikel.VakoArtikel.First(vako => vako.VakoHash.Equals(vakoArtikel.VakoHash));
					int i = artikel.VakoArtikel.IndexOf(singleOrDefault);
					if (i != -1) {
						artikel.VakoArtikel[i] = vakoArtikel;
					}
				}
			}
			try {
				// Cleanup runs only when at least one child has a positive WawiId; children with a
				// negative WawiId are then dropped, while a WawiId of 0 is kept.
				if (artikel.VakoArtikel.Any(vako => vako.WawiId > 0)) {
					artikel.VakoArtikel.RemoveAll(vako => vako.WawiId < 0);
					List<VakoArtikel> vakosToAdd = new List<VakoArtikel>();
					foreach (VakoArtikel vakoArtikel in artikel.VakoArtikel) {
						// For every WawiId that occurs more than once, the entry with the highest
						// Score is remembered once.
						if (artikel.VakoArtikel.Count(vako => vako.WawiId == vakoArtikel.WawiId) > 1) {
							VakoArtikel bleibtÜbrig = artikel.VakoArtikel.Where(vako => vako.WawiId == vakoArtikel.WawiId).MaxBy(x => x.Score);
							if (bleibtÜbrig != null && !vakosToAdd.Any(toa => toa.WawiId == bleibtÜbrig.WawiId)) {
								vakosToAdd.Add(bleibtÜbrig);
							}
						}
					}

					// Removing all entries with that WawiId and re-adding the survivor leaves
					// exactly one per id, and moves the survivors to the end of the list.
					foreach (VakoArtikel vakoArtikelToAdd in vakosToAdd) {
						artikel.VakoArtikel.RemoveAll(vako => vako.WawiId == vakoArtikelToAdd.WawiId);
						artikel.VakoArtikel.Add(vakoArtikelToAdd);
					}
				}
			} catch (Exception ex) {
				Log.Warning(ex);
			}
		}

		/// <summary>
		/// Fills one child from its wawi row: it inherits the parent's categories and property
		/// names, gets its own article data through UpdateArtikel, and then receives the concrete
		/// property values of its combination, both default and per language.
		/// </summary>
		private static void UpdateVako(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, List<Sprache> supportedLanguages, Dictionary<long, Artikel> knownArtikel, Artikel artikel, VakoArtikel vakoArtikel, TArtikel tArtikelKind, HashSet<Features> supportedFeatures, int maxPictures, Land steuerRelevantesLand) {
			if (vakoArtikel.Kategorien == null) {
				vakoArtikel.Kategorien = new List<Kategorie>();
			}
			// The parent's categories are appended to whatever the child already holds, not
			// substituted for it.
			vakoArtikel.Kategorien.AddRange(artikel.Kategorien);
			if (vakoArtikel.EigenschaftenNamen == null) {
				vakoArtikel.EigenschaftenNamen = new List<EigenschaftBase>();
			}
			vakoArtikel.EigenschaftenNamen.AddRange(artikel.EigenschaftenNamen);
			if (vakoArtikel.EigenschaftenNamen.Count > 1) {
				vakoArtikel.EigenschaftenNamen.Sort((x, y) => string.CompareOrdinal(x.Name, y.Name));
			}
			if (vakoArtikel.EigenschaftenMultiLanguage == null) {
				vakoArtikel.EigenschaftenMultiLanguage = new Dictionary<Sprache, List<WertEigenschaft>>();
			}
			// The child's own fields are loaded before the property values, and the values are
			// looked up through the child's EigenschaftKombi.
			tArtikelKind.UpdateArtikel(wawi, unicorn, shop, supportedLanguages, knownArtikel, vakoArtikel, supportedFeatures, maxPictures, steuerRelevantesLand, true);
			List<TEigenschaftKombiWert> allEigenschaften = TEigenschaftKombiWert.GetByEigenschaftKombiId(wawi, tArtikelKind.EigenschaftKombi);
			
			foreach (EigenschaftBase eigenschaftBase in artikel.EigenschaftenNamen) {
				// Free-text properties have no combination value, so they are copied from the
				// parent unchanged.
				if (eigenschaftBase is FreitextEigenschaft fe) {
					vakoArtikel.FreitextEigenschaften.Add(fe);
					continue;
				}

				if (eigenschaftBase is WertEigenschaft) {
					// The first combination value whose Eigenschaft equals the property's WawiId
					// is used; a property missing from the combination adds nothing to the child.
					TEigenschaftKombiWert eigenschaft = allEigenschaften.FirstOrDefault(x => x.Eigenschaft == eigenschaftBase.WawiId);
					if (eigenschaft != null) {
						TEigenschaftwert tEigenschaftWert = TEigenschaftwert.GetById(wawi, eigenschaft.EigenschaftWert);
						if (tEigenschaftWert != null) {
							Eigenschaftswert eigenschaftswert = tEigenschaftWert.ConvertWithImage(unicorn, wawi, shop, eigenschaftBase);
							if (eigenschaftswert.Wert != null) {
								WertEigenschaft wertEigenschaftAdd = new WertEigenschaft(eigenschaftBase, eigenschaftswert);
								// Values are unique by name, so a second value for the same
								// property name is ignored.
								if (vakoArtikel.Eigenschaften.All(we => we.Name != wertEigenschaftAdd.Name)) {
									vakoArtikel.Eigenschaften.Add(wertEigenschaftAdd);
								}
							}
						}

						if (artikel.SupportedLanguages != null) {
							foreach (Sprache sprache in artikel.SupportedLanguages) {
								// Every supported language gets a list, even if no localized value
								// is found for it.
								if (!vakoArtikel.EigenschaftenMultiLanguage.ContainsKey(sprache)) {
									vakoArtikel.EigenschaftenMultiLanguage[sprache] = new List<WertEigenschaft>();
								}
								EigenschaftBase eigenschaftBaseLocalized = new EigenschaftBase(eigenschaftBase, sprache);
								Sprache tSpracheUsed = TSpracheUsed.GetByIso(wawi, sprache);
								// A localized value is added only when the language is known to
								// TSpracheUsed and a non-empty translated property name exists;
								// otherwise that language gets no entry for this property.
								if (eigenschaftBaseLocalized != null && tSpracheUsed != null && tEigenschaftWert != null) {
									string nameByIds = TEigenschaftSprache.GetNameByIds(wawi, eigenschaftBaseLocalized.WawiId, tSpracheUsed.WawiId);
									if (nameByIds != null && nameByIds.HasContent()) {
										eigenschaftBaseLocalized.Name = nameByIds;
										Eigenschaftswert localizedEigenschaftswert = tEigenschaftWert.ConvertWithImage(unicorn, wawi, shop, eigenschaftBaseLocalized, sprache);
										if (localizedEigenschaftswert.Wert != null) {
											WertEigenschaft wertEigenschaftAdd = new WertEigenschaft(eigenschaftBaseLocalized, localizedEigenschaftswert);
											if (vakoArtikel.EigenschaftenMultiLanguage[sprache].All(we => we.Name != wertEigenschaftAdd.Name)) {
												vakoArtikel.EigenschaftenMultiLanguage[sprache].Add(wertEigenschaftAdd);
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// Sorting by name ordinally matches the order used for EigenschaftenNamen above.
			if (vakoArtikel.Eigenschaften.Count > 1) {
				vakoArtikel.Eigenschaften.Sort((x, y) => String.CompareOrdinal(x.Name, y.Name));
			}
		}
	}
}
