/*
 * Builds one VakoArtikel for each active child article of a parent article and offers cascading
 * article lookups. LoadVakos reads the children ordered by Sort and copies the parent's property
 * values into each one, along with its per-language values. It then fills in descriptions, media,
 * stock, special price, tax, prices, identifiers, base price and dimensions, and passes the
 * finished object to the onVako callback. GetArtikel tries EAN, id, article number or HAN, name
 * and manufacturer in turn, widening the result set at each step. It can stop as soon as exactly
 * one article matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using Draderel.Utils;
using Draderel.Common.Database;
using Draderel.Common;
using Draderel.Common.Interface;
using Log = Draderel.Common.Logging.Log;

using Draderel.Common.Database.Unicorn;
using Draderel.Wawi.JTL.Table;
using Draderel.Common.Settings;
using Draderel.Common.Enums;
using Draderel.Common.Utils;

namespace Draderel.Wawi.JTL.NewTable
{
	public partial class TArtikel : WawiTable
	{
		public static void LoadVakos(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Artikel artikel, Action<VakoArtikel> onVako, HashSet<Features> supportedFeatures, ShopSettings shopSettings, Land steuerRelevantesLand, List<Sprache> supportedLanguages)
		{
			// On databases older than JtlConnector.MinVersion, the whole load is handed to
			// TArtikel2.LoadVakos and none of the code below runs.
			if (TVersion.GetVersion(wawi, shop) < JtlConnector.MinVersion)
			{
				TArtikel2.LoadVakos(wawi, unicorn, shop, artikel, onVako, supportedFeatures, shopSettings, supportedLanguages);
				return;
			}

			// Only children that point to the parent through VaterArtikel and have Aktiv equal to
			// "Y" are read; the Sort order decides the order of onVako calls.
			List<TArtikel> vakos = wawi.Select<TArtikel>()
				.Where(Columns.VaterArtikel, artikel.WawiId, false)
				.Where(Columns.Aktiv, "Y", false)
				.OrderBy(Columns.Sort)
				.Execute();
			// With no active children the method returns before loading settings, so onVako is
			// never called.
			if (vakos.Count == 0)
			{
				return;
			}

			ApplicationSettings.Load(unicorn);

			// This number comes from shopSettings.ArticleDetailsFromShop and is passed unchanged
			// to the description, image and graduated-price loaders.
			int exportArtikelBilderMaxZoom = Convert.ToInt32(shopSettings.ArticleDetailsFromShop);

			foreach (TArtikel vako in vakos)
			{
				VakoArtikel vakoArtikel = new VakoArtikel(artikel, shopSettings.InheritAttributeToParent)
				{
					WawiId = vako.Id
				};

				// These are the child's combination values, one per property, looked up by the
				// child's EigenschaftKombi id.
				List<TEigenschaftKombiWert> eigWerte = TEigenschaftKombiWert.GetByEigenschaftKombiId(wawi, vako.EigenschaftKombi);

				// Free-text properties are copied as they are; value properties take the child's
				// concrete value, matched by property WawiId.
				foreach (EigenschaftBase eigenschaftBase in artikel.EigenschaftenNamen)
				{
					if (eigenschaftBase is FreitextEigenschaft freitext)
					{
						vakoArtikel.FreitextEigenschaften.Add(freitext);
					}
					else if (eigenschaftBase is WertEigenschaft)
					{
						TEigenschaftKombiWert wert = eigWerte.FirstOrDefault(x => x.Eigenschaft == eigenschaftBase.WawiId);
						if (wert != null)
						{
							TEigenschaftwert eigenschaftswert = TEigenschaftwert.GetById(wawi, wert.EigenschaftWert);

							if (eigenschaftswert != null)
							{
								Eigenschaftswert eigenschaftswertVako = eigenschaftswert.ConvertWithImage(unicorn, wawi, shop, eigenschaftBase);
								// A converted value whose Wert is null is dropped. The All check
								// keeps at most one property per Name in the list.
								if (eigenschaftswertVako.Wert != null)
								{
									WertEigenschaft wertEigenschaftAdd = new WertEigenschaft(eigenschaftBase, eigenschaftswertVako);
									if (vakoArtikel.Eigenschaften.All(we =>
										we.Name != wertEigenschaftAdd.Name))
									{
										vakoArtikel.Eigenschaften.Add(wertEigenschaftAdd);
									}
								}
							}

							// The per-language values are built even when the default-language
							// value above was dropped, as long as the raw value row exists.
							if (artikel.SupportedLanguages != null)
							{
								foreach (Sprache iso in artikel.SupportedLanguages)
								{
									// Each language gets an entry in EigenschaftenMultiLanguage
									// even if no localized value is added to it later.
									if (!vakoArtikel.EigenschaftenMultiLanguage.ContainsKey(iso))
									{
										vakoArtikel.EigenschaftenMultiLanguage[iso] = new List<WertEigenschaft>();
									}

									EigenschaftBase eigenschaftBaseAdd = new EigenschaftBase(eigenschaftBase, iso);
									Sprache sprache = TSpracheUsed.GetByIso(wawi, iso);
									if (eigenschaftBaseAdd != null && sprache != null)
									{
										string name = TEigenschaftSprache.GetNameByIds(wawi, eigenschaftBaseAdd.WawiId, sprache.WawiId);

										// Without a localized property name for this language, no
										// value is added for it; there is no fallback to the
										// default name.
										if (eigenschaftswert != null && name != null && name.HasContent())
										{
											eigenschaftBaseAdd.Name = name;
											Eigenschaftswert eigenschaftswertAdd = eigenschaftswert.ConvertWithImage(unicorn, wawi, shop, eigenschaftBaseAdd, iso);
											if (eigenschaftswertAdd.Wert != null)
											{
												WertEigenschaft wertEigenschaftAdd = new WertEigenschaft(eigenschaftBaseAdd, eigenschaftswertAdd);
												if (vakoArtikel.EigenschaftenMultiLanguage[iso].All(we =>
													we.Name != wertEigenschaftAdd.Name))
												{
													vakoArtikel.EigenschaftenMultiLanguage[iso].Add(wertEigenschaftAdd);
												}
											}
										}
									}
								}
							}
						}
					}
				}

				// The trailing true and the zoom value are passed through to the description
				// loader for the child.
				TArtikelBeschreibung.UpdateBeschreibung(wawi, vakoArtikel, supportedLanguages, exportArtikelBilderMaxZoom, true);

				if (shopSettings.SwitchKurzBeschreibungToBeschreibung)
				{
					SwitchKurzBeschreibungToBeschreibung(vakoArtikel);
				}

				// MediaFiles
				TMedienDatei.AddMedienDateien(wawi, unicorn, shop, vakoArtikel);

				// Images
				TArtikelbildPlattform.AddImages(unicorn, wawi, shop, vakoArtikel, exportArtikelBilderMaxZoom);

				vakoArtikel.LagerbestandWawi = VLagerbestandEx.GetLagerbestand(wawi, vakoArtikel);

				try
				{
					// The stock change date is only derived when it is not already set, and it
					// takes the later of the last inbound and last outbound dates. A failure here
					// is logged and the rest of the child still loads.
					if (!vakoArtikel.LagerbestandLetzteAenderung.HasValue)
					{
						vakoArtikel.LagerbestandLetzteAenderung = TWarenLagerEingang.GetLastChangedDateByArtikel(wawi, vakoArtikel.WawiId);

						DateTime? wareLagerAusgangErrelat = TWarenLagerAusgang.GetLastChangedDateByArtikel(wawi, vakoArtikel.WawiId);
						if (wareLagerAusgangErrelat.HasValue && wareLagerAusgangErrelat > vakoArtikel.LagerbestandLetzteAenderung)
						{
							vakoArtikel.LagerbestandLetzteAenderung = wareLagerAusgangErrelat;
						}
					}
				}
				catch (Exception ex)
				{
					Log.Warning(ex);
				}

				// The child's own tax class is resolved here; the same Steuer object is used for
				// the special price and the regular price.
				Steuer steuerklasse = GetSteuerWithFallbackDe(shop, shopSettings, steuerRelevantesLand, vako.Steuerklasse);

				try
				{
					long kundengruppe = shopSettings.PreisAusKundengruppe;

					// The price customer group comes from the settings; if GetOrStandard finds
					// nothing, no special price is applied.
					long? groupId = TKundenGruppe.GetOrStandard(wawi, kundengruppe)?.Id;
					if (groupId != null)
					{
						// Negative stock is clamped to 0 before the special price validity lookup.
						decimal lagerbestand = Math.Max(0, VLagerbestandEx.GetLagerbestand(wawi, vakoArtikel));
						TArtikelSonderpreis artikelSonderpreis = TArtikelSonderpreis.GetValidByArtikelIdLagerbestand(wawi, vakoArtikel.WawiId, lagerbestand, (int)shopSettings.ArticleDetailsFromShop, groupId.Value);

						if (artikelSonderpreis != null)
						{
							decimal? nettoPreis = TSonderpreise.GetNetttoPreis(wawi, artikelSonderpreis.Id, (int)shopSettings.ArticleDetailsFromShop, groupId.Value);

							if (nettoPreis.HasValue)
							{
								vakoArtikel.SonderpreisDatum = null;
								// A net special price below 0.01 gives a reduced price of 0;
								// otherwise it is converted to gross with the child's tax class.
								vakoArtikel.PreisReduziert = nettoPreis >= 0.01M ? CalcBrutto(nettoPreis.Value, steuerklasse) : 0;
								try
								{
									if (artikelSonderpreis.IstDatum)
									{
										// Adding one day and subtracting one second turns an end
										// at midnight into 23:59:59 of that same day. A missing
										// start becomes now, and a missing end becomes one day
										// from now minus one second.
										vakoArtikel.SonderpreisDatum = artikelSonderpreis.Ende?.AddDays(1).AddSeconds(-1);
										vakoArtikel.SonderpreisStart = artikelSonderpreis.Start ?? DateTime.Now;
										vakoArtikel.SonderpreisEnde = artikelSonderpreis.Ende ?? DateTime.Now.AddDays(1).AddSeconds(-1);
									}
								}
								catch (Exception ex)
								{
									Log.Warning(ex);
								}
							}
						}
					}
				}
				catch (Exception ex)
				{
					// Any failure in the special price block is logged, leaving whatever price
					// fields were set before the failure.
					Log.Warning("Problem on adding reduced");
					Log.Warning(ex);
				}

				if (!shopSettings.NoTaric)
				{
					vakoArtikel.Taric = vako.Taric;
				}

				if (!shopSettings.NoHerkunftsland)
				{
					vakoArtikel.Herkunftsland = vako.Herkunftsland;
				}

				vakoArtikel.MultiAktiv.ValueWawi = vako.Aktiv;
				vakoArtikel.MwSt = steuerklasse;
				// The regular price is the child's VKNetto converted to gross with the tax class
				// set just above.
				vakoArtikel.Preis = Steuer.CalcBrutto(vako.VKNetto, vakoArtikel.MwSt);
				try
				{
					TWaehrung waehrung = TWaehrung.GetDefault(wawi);
					if (waehrung != null)
					{
						// OriginalWaehrung is set from the ISO mapping of the default currency;
						// failures are only logged.
						vakoArtikel.OriginalWaehrung = WaehrungsUtil.MapFromIso(waehrung.EAMapping);
					}
				}
				catch (Exception ex)
				{
					Log.Warning(ex);
				}
				// The UVP is copied unless the parent has a keinuvp function attribute whose value
				// is anything other than "nein" (case-insensitive).
				if (artikel.FunktionsAttribute == null || !artikel.FunktionsAttribute.ContainsKey("keinuvp") || artikel.FunktionsAttribute["keinuvp"].ToLower().Equals("nein"))
				{
					vakoArtikel.PreisUvp = vako.UVP;
				}

				// NoUvp overrides the previous step and forces the UVP to 0.
				if (shopSettings != null && shopSettings.NoUvp)
				{
					vakoArtikel.PreisUvp = 0;
				}

				// Graduated prices are queried with a temporary Artikel that carries only the
				// child's id.
				vakoArtikel.StaffelPreise = TPreise.GetStaffelpreise(wawi, unicorn, shop, new Artikel { WawiId = vako.Id }, exportArtikelBilderMaxZoom);

				if (!shopSettings.NoIsbn)
				{
					// ISBN, EAN and MPN are copied from the parent, each only when its No-flag in
					// the settings is off.
					vakoArtikel.Isbn = artikel.Isbn;
				}

				if (!shopSettings.NoEan)
				{
					vakoArtikel.Ean = artikel.Ean;
				}

				if (!shopSettings.NoHan)
				{
					vakoArtikel.Mpn = artikel.Mpn;
				}

				if (supportedFeatures.Contains(Features.EanAutoConvert13))
				{
					AutoConvertEan13(artikel);
				}

				if (supportedFeatures.Contains(Features.EanAutoConvert14))
				{
					AutoConvertEan14(artikel);
				}

				vakoArtikel.Asin = artikel.Asin;

				if (vako != null)
				{
					vakoArtikel.Bearbeitungszeit = vako.Bearbeitungszeit;
					vakoArtikel.Beschaffungszeit = vako.LiefertageWennAusverkauft;
				}

				TMassEinheit massEinheit = TMassEinheit.GetById(wawi, vako.MassEinheit);
				// A base price is only built when the VPE flag is set and the measure unit has a
				// DisplayCode.
				vakoArtikel.Grundpreis = (vako.VPE && massEinheit?.DisplayCode != null) ? Grundpreis.Create(massEinheit.DisplayCode, (float)vako.VPEWert, (float)vako.GrundpreisMenge) : null;

				// A true nobaseprice function attribute on either the parent or the child removes
				// the base price.
				if (artikel.FunktionsAttribute != null && artikel.FunktionsAttribute.ContainsKey("nobaseprice") && artikel.FunktionsAttribute["nobaseprice"].DecodeBool() ||
					vakoArtikel.FunktionsAttribute != null && vakoArtikel.FunktionsAttribute.ContainsKey("nobaseprice") && vakoArtikel.FunktionsAttribute["nobaseprice"].DecodeBool())
				{
					vakoArtikel.Grundpreis = null;
				}

				// A separate base price unit replaces the base price only when both units reduce
				// to the same reference unit.
				if (vakoArtikel.Grundpreis != null && vako.GrundPreisEinheit > 0)
				{
					TMassEinheit customUnit = TMassEinheit.GetById(wawi, vako.GrundPreisEinheit);

					if (customUnit != null && vako.MassEinheit != vako.GrundPreisEinheit && customUnit.DisplayCode.HasContent())
					{
						// Quantities are converted through the reference factors. With MassMenge
						// 500, a measure unit factor of 1 and a custom unit factor of 1000,
						// unitCount = 500 * 1 / 1000 = 0.5.
						double unitCount = (double)vako.MassMenge;
						long parent1 = (massEinheit.BezugsMassEinheit > 0) ? massEinheit.BezugsMassEinheit : massEinheit.Id;
						long parent2 = (customUnit.BezugsMassEinheit > 0) ? customUnit.BezugsMassEinheit : customUnit.Id;
						if (parent1 == parent2)
						{
							if (massEinheit.BezugsMassEinheit > 0)
							{
								unitCount = (double)vako.MassMenge * (double)massEinheit.BezugsMassEinheitFaktor;
							}

							if (customUnit.BezugsMassEinheit > 0)
							{
								unitCount = unitCount / (double)customUnit.BezugsMassEinheitFaktor;
							}

							Grundpreis gp = Grundpreis.Create(customUnit.DisplayCode, unitCount, (float)vako.GrundpreisMenge);
							// If Grundpreis.Create returns null, the base price from the measure
							// unit is kept.
							if (gp != null)
							{
								vakoArtikel.Grundpreis = gp;
							}
						}
					}
				}

				// Each dimension is converted in its own DoCatched call, so the three conversions
				// are handled separately.
				ExceptionUtils.DoCatched(() =>
				{
					vakoArtikel.Breite = Convert.ToSingle(vako.Breite);
				});

				ExceptionUtils.DoCatched(() =>
				{
					vakoArtikel.Hoehe = Convert.ToSingle(vako.Hoehe);
				});

				ExceptionUtils.DoCatched(() =>
				{
					vakoArtikel.Laenge = Convert.ToSingle(vako.Laenge);
				});

				vakoArtikel.LastCheck = vako.TimeStamp;
				vakoArtikel.LastChange = vako.Mod;
				// StockPolicyWawi is true when stock policy is ignored by the settings, or when
				// overselling is not allowed for the parent article.
				vakoArtikel.StockPolicyWawi = !shopSettings.ConsiderStockPolicy || !TShopUeberverkaeufeMoeglich.IsUeberverkaufErlaubt(wawi, (int)artikel.WawiId, (int)shopSettings.ArticleDetailsFromShop);
				// If the target does not support the Stock feature, an active child is exported as
				// inactive when a stock policy applies and stock is 0 or less.
				if (!supportedFeatures.Contains(Features.Stock))
				{
					vakoArtikel.MultiAktiv.ValueWawi = vako.Aktiv && (!vakoArtikel.StockPolicy || !(vakoArtikel.Lagerbestand <= 0));
				}

				// The callback receives each child only after all of its fields are set.
				onVako(vakoArtikel);
			}
		}

		public static List<VakoArtikel> GenerateVakosFromParent(UShop shop, List<Sprache> supportedLanguages, HashSet<Features> supportedFeatures, ShopSettings shopSettings, Artikel parent)
		{
			return new List<VakoArtikel>();
		}

		/// <summary>
		/// Each search step narrows or widens standardArtikels. With returnOnSingleResult, the
		/// method stops as soon as exactly one article is left.
		/// </summary>
		public static List<Artikel> GetArtikel(DatabaseConnector wawi, DatabaseConnector unicorn, UShop uShop, Artikel artikel, bool addParent = true, bool returnOnSingleResult = true)
		{
			if (artikel == null)
			{
				return new List<Artikel>();
			}

			List<Artikel> standardArtikels = new List<Artikel>();

			try
			{
				// EAN matches are checked first and deduplicated with Distinct before any other
				// criterion is tried.
				if (artikel.Ean.HasContent())
				{
					standardArtikels.AddRange(GetArtikelByEan(wawi, unicorn, uShop, artikel.Ean, addParent).Distinct());
					if (standardArtikels.Count == 1 && returnOnSingleResult)
					{
						return standardArtikels;
					}
				}

				// When a WawiId is given, the id results replace the EAN results instead of being
				// merged with them.
				if (artikel.WawiId > 0)
				{
					standardArtikels = GetArtikelByWawiId(wawi, unicorn, uShop, artikel.WawiId, addParent);
				}
				// A single match at this point is returned whatever the value of
				// returnOnSingleResult.
				if (standardArtikels.Count == 1)
				{
					return standardArtikels;
				}


				if (standardArtikels.Count == 1 && returnOnSingleResult)
				{
					return standardArtikels;
				}

				if (artikel.ArtikelNummer.HasContent())
				{
					// HAN is searched with the same text only when the article number gives no
					// hit.
					List<Artikel> artNrArtikel = GetArtikelByArtNr(wawi, unicorn, uShop, artikel.ArtikelNummer, addParent, null);
					if (artNrArtikel.Count == 0)
					{
						artNrArtikel = GetArtikelByHAN(wawi, unicorn, uShop, artikel.ArtikelNummer, addParent, null);
					}

					// Union merges the new matches without repeating articles already found.
					standardArtikels = standardArtikels.Union(artNrArtikel.Distinct()).ToList();
					if (standardArtikels.Count == 1 && returnOnSingleResult)
					{
						return standardArtikels;
					}
				}

				if (artikel.Name.HasContent())
				{
					// The current result list is passed into the name search together with
					// explicitName.
					List<Artikel> nameArtikel = GetArtikelByName(wawi, unicorn, uShop, artikel.Name, standardArtikels, addParent: addParent, explicitName: true);
					standardArtikels = standardArtikels.Union(nameArtikel.Distinct()).ToList();
					if (standardArtikels.Count == 1 && returnOnSingleResult)
					{
						return standardArtikels;
					}
				}

				if (artikel.Hersteller != null && artikel.Hersteller.Name.HasContent())
				{
					// The manufacturer search also receives the results gathered so far.
					List<Artikel> herstellerArtikel = GetArtikelByHersteller(wawi, unicorn, uShop, artikel.Hersteller.Name, addParent, standardArtikels);
					standardArtikels = standardArtikels.Union(herstellerArtikel.Distinct()).ToList();
					if (standardArtikels.Count == 1 && returnOnSingleResult)
					{
						return standardArtikels;
					}
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex);
			}

			return standardArtikels;
		}

		public static List<Artikel> GetArtikelByEan(DatabaseConnector wawi, DatabaseConnector unicorn, UShop uShop, string ean, bool addParent = true)
		{
			List<Artikel> standardArtikels = new List<Artikel>();
			try
			{
				List<VStandardArtikel> standard = VStandardArtikel.GetFromEan(wawi, ean);
				// If the exact EAN finds nothing and starts with "0", one leading zero is removed
				// and the lookup is repeated; for example "04012345678901" is retried as
				// "4012345678901".
				if (standard.Count == 0 && ean.StartsWith("0"))
				{
					standard = VStandardArtikel.GetFromEan(wawi, ean.Substring(1));
				}

				standardArtikels.AddRange(standard.Select(x => x.ToArtikel(addParent)));
			}
			catch (Exception ex)
			{
				Log.Warning(ex);
			}

			return standardArtikels;

		}


		/// <summary>
		/// A failure with AccessException is retried once with retry set to false; on the second
		/// failure it is logged and an empty list is returned.
		/// </summary>
		public static List<Artikel> GetArtikelByWawiId(DatabaseConnector wawi, DatabaseConnector unicorn, UShop uShop, long wawiId, bool addParent = true, bool retry = true)
		{
			List<Artikel> standardArtikels = new List<Artikel>();

			try
			{
				List<VStandardArtikel> standard = VStandardArtikel.GetFromWawiIdMultiple(wawi, wawiId);

				standardArtikels.AddRange(standard.Select(x => x.ToArtikel(addParent)));
			}
			catch (AccessException ex)
			{
				if (retry)
				{
					return GetArtikelByWawiId(wawi, unicorn, uShop, wawiId, addParent, false);
				}
				else
				{
					Log.Warning(ex);
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex);
			}

			return standardArtikels;
		}
	}
}
