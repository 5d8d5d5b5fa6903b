/*
 * Fills a shop-facing article object from this Wawi article row and its related Wawi tables,
 * applying shop, application and marketplace settings loaded through the second connection. The
 * steps run in a fixed order: narrow the languages, then categories, base price, descriptions,
 * identifiers, shipping class, tax, stock, prices, manufacturer, attributes, delivery time,
 * dropshipping, warehouses and the remaining fields, and finally the discounted price and
 * activity. Almost every step has its own try/catch that logs a warning, so a failed lookup leaves
 * that field as it was and the later steps still run. Later steps read what earlier ones wrote on
 * the article: function attributes drive delivery-time additions, base-price suppression, fake
 * stock and customer category, and MwSt feeds the price calculations.
 */
namespace Draderel.Wawi.JTL.NewTable
{
	using System;
	using System.Linq;
	using System.Collections.Generic;
	using Draderel.Common;
	using Draderel.Common.Database;
	using Draderel.Common.Database.Unicorn;
	using Draderel.Common.Enums;
	using Draderel.Common.Exchange;
	using Draderel.Common.Logging;
	using Draderel.Common.Settings;
	using Draderel.Utils;
	using Draderel.Wawi.JTL.Table;
	using Draderel.Wawi.CYLATRO.NewTable;

	public partial class TArtikel : WawiTable
	{
		/// <summary>
		/// Mutates the passed article in place and returns nothing. supportedLanguages may be null,
		/// and the list is rebuilt locally, so the caller's list is never modified.
		/// filterArtikelList decides whether the dropshipping and warehouse lookups run at all.
		/// isVako is passed on only to the description update.
		/// </summary>
		public void AddBasicProperties(DatabaseConnector wawi, DatabaseConnector unicorn, UShop shop, Artikel artikel,
			List<Common.Interface.Sprache> supportedLanguages, HashSet<Features> supportedFeatures, int maxPictures,
			List<FilterArtikel> filterArtikelList, Common.Interface.Land steuerRelevantesLand, bool isVako = false)
		{
			try
			{
				artikel.WawiId = Id;
				artikel.ArtikelPuffer = Puffer;
				artikel.Bearbeitungszeit = Bearbeitungszeit;
				artikel.Beschaffungszeit = LiefertageWennAusverkauft;

				artikel.MaxArtikelBilderCount = maxPictures;
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding first basic properties");
				Log.Warning(ex);
			}

			// One settings object per shop is loaded here and reused by every step below, so its
			// flags (NoUvp, NoEan, NoHtml and so on) switch individual fields off consistently.
			var settings = ShopSettings.Load(unicorn, shop);

			if (supportedLanguages == null)
			{
				supportedLanguages = new List<Common.Interface.Sprache>();
			}

			// Except is a set operation, so besides removing disallowed languages it also drops
			// duplicates from the list.
			supportedLanguages = supportedLanguages.Except(settings.DisallowedLanguages).ToList();

			// If every language was disallowed, the Wawi's standard language is used so
			// descriptions and attributes still get at least one language.
			if (supportedLanguages.Count == 0)
			{
				supportedLanguages.Add(TSpracheUsed.GetStandard(wawi));
			}

			if (supportedLanguages.Count == 0)
			{
				var deutsch = Common.Interface.Sprache.Deutsch;
				deutsch.Standard = true;
				supportedLanguages.Add(deutsch);
			}

			try
			{
				// Guarantees that at least one language is marked standard. If none is, the first
				// entry is promoted, which mutates that Sprache object.
				if (!supportedLanguages.Any(sprache => { return sprache.Standard; }))
				{
					supportedLanguages.First().Standard = true;
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex);
			}

			try
			{
				TKategorie.AddKategorien(wawi, unicorn, artikel, shop, settings);
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding categories");
				Log.Warning(ex);
			}

			var applicationSettings = ApplicationSettings.Load(unicorn);
			var marketplaceSettings = MarketplaceSettings.Load(unicorn, shop.Marketplace);

			artikel.GlobalPuffer = applicationSettings.GlobalPuffer;

			// Stays null unless the article is sold by packaging unit (VPE), has a measuring unit
			// and that unit has a display code; a null base price is what gets assigned at the
			// end.
			Common.Interface.Grundpreis grundPreis = null;

			try
			{
				if (VPE && MassEinheit > 0)
				{
					var massEinheit = TMassEinheit.GetById(wawi, MassEinheit);

					grundPreis = (VPE && massEinheit != null && massEinheit.DisplayCode.HasContent())
						? Common.Interface.Grundpreis.Create(massEinheit.DisplayCode, (double)MassMenge, (float)GrundpreisMenge)
						: null;

					// Conversion to a different base-price unit is tried only when one is set,
					// differs from the measuring unit and has a display code; otherwise the
					// unconverted base price from above is kept.
					if (grundPreis != null && GrundPreisEinheit > 0)
					{
						var grundPreisEinheit = TMassEinheit.GetById(wawi, GrundPreisEinheit);

						if (grundPreisEinheit != null &&
						    MassEinheit != GrundPreisEinheit &&
						    grundPreisEinheit.DisplayCode.HasContent())
						{
							var convertTo = (double)MassMenge;
							// Each unit is reduced to its reference unit when it has one, so units
							// are comparable only when they share the same reference, for example
							// two units that both refer to the same base unit.
							var id = massEinheit.BezugsMassEinheit > 0
								? massEinheit.BezugsMassEinheit
								: massEinheit.Id;
							var grundPreisEinheitId = grundPreisEinheit.BezugsMassEinheit > 0
								? grundPreisEinheit.BezugsMassEinheit
								: grundPreisEinheit.Id;

							// Converts the amount through the shared reference unit: MassMenge
							// times the measuring unit's factor, divided by the base-price unit's
							// factor. Example: MassMenge 250, factor 2 and factor 1000 give 250 *
							// 2 / 1000 = 0.5.
							if (id == grundPreisEinheitId)
							{
								if (massEinheit.BezugsMassEinheit > 0)
								{
									convertTo *= (double)massEinheit.BezugsMassEinheitFaktor;
								}

								if (grundPreisEinheit.BezugsMassEinheit > 0)
								{
									convertTo /= (double)grundPreisEinheit.BezugsMassEinheitFaktor;
								}

								var convertedGrundPreis = Common.Interface.Grundpreis.Create(grundPreisEinheit.DisplayCode, convertTo, (float)GrundpreisMenge);

								// If Create returns null for the converted values, the unconverted
								// base price is kept.
								if (convertedGrundPreis != null)
								{
									grundPreis = convertedGrundPreis;
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding grundpreis");
				Log.Warning(ex);
			}

			try
			{
				TArtikelBeschreibung.UpdateBeschreibung(wawi, artikel, supportedLanguages,
					Convert.ToInt32(settings.ArticleDetailsFromShop), isVako);
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on update beschreibung");
				Log.Warning(ex);
			}

			// Runs after the description update, because it rearranges the descriptions that step
			// has just filled.
			if (settings.SwitchKurzBeschreibungToBeschreibung)
			{
				SwitchKurzBeschreibungToBeschreibung(artikel);
			}

			try
			{
				artikel.LastCheck = TimeStamp;
				artikel.LastChange = Mod;
				artikel.Shops = TArtikelShop.GetShopsByArtikel(wawi, artikel);
				artikel.ArtikelNummer = ArtNr;

				// Taric and country of origin are only copied when the shop settings do not
				// suppress them; otherwise the article keeps whatever it had.
				if (!settings.NoTaric)
					artikel.Taric = Taric;
				if (!settings.NoHerkunftsland)
					artikel.Herkunftsland = Herkunftsland;
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding second basic properties");
				Log.Warning(ex);
			}

			int shippingClass;

			try
			{
				// Shipping class 0 or negative is lifted to 1, so the name lookup and the
				// delivery-time mapping below always get a class of at least 1.
				shippingClass = Math.Max(Versandklasse, 1);
				artikel.VersandKlasse = shippingClass;
				artikel.VersandKlasseString = TVersandklasse.GetNameFromId(wawi, shippingClass);
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding basic properties versandklasse");
				Log.Warning(ex);
			}

			// The tax rate is computed once here and later used both for MwSt and for the gross
			// reduced price.
			var taxClass = GetSteuerWithFallbackDe(shop, settings, steuerRelevantesLand, Steuerklasse);
			TLieferStatus tLieferStatus = null;

			try
			{
				var idStandard = TSpracheUsed.GetIdStandard(wawi);
				// Falls back to an empty delivery status when none exists for the standard
				// language. The name-based steps further down then find no content and skip the
				// mapping.
				tLieferStatus = TLieferStatus.Get(wawi, LieferStatus, idStandard) ?? new TLieferStatus();
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on getting tLieferstatus");
				Log.Warning(ex);
			}

			// Read once and reused below for the zero-stock delivery-time rule; negative stock is
			// stored as 0 on the article.
			var stockLevel = VLagerbestandEx.GetLagerbestand(wawi, artikel);

			try
			{
				artikel.LagerbestandWawi = stockLevel > 0 ? stockLevel : 0;
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding lagerbestand");
				Log.Warning(ex);
			}

			try
			{
				// Only filled when the article has no date yet. It takes the later of the last
				// stock receipt and the last stock issue date.
				if (artikel.LagerbestandLetzteAenderung == null)
				{
					artikel.LagerbestandLetzteAenderung = TWarenLagerEingang.GetLastChangedDateByArtikel(wawi, artikel.WawiId);
					var date = TWarenLagerAusgang.GetLastChangedDateByArtikel(wawi, artikel.WawiId);

					if (date != null && date > artikel.LagerbestandLetzteAenderung)
					{
						artikel.LagerbestandLetzteAenderung = date;
					}
				}
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding lagerbestand datum der letzten aenderung");
				Log.Warning(ex);
			}

			try
			{
				artikel.MwSt = taxClass;
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding mwst");
				Log.Warning(ex);
			}

			try
			{
				// Preliminary gross price from net price and MwSt; it is replaced near the end by
				// the price after discounts.
				artikel.Preis = Common.Interface.Steuer.CalcBrutto(VKNetto, artikel.MwSt);
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding preis");
				Log.Warning(ex);
			}

			try
			{
				var tWaehrung = TWaehrung.GetDefault(wawi);

				if (tWaehrung != null)
				{
					artikel.OriginalWaehrung = Common.Interface.WaehrungsUtil.MapFromIso(tWaehrung.EAMapping);
					artikel.EAMapping = tWaehrung.EAMapping;
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex);
			}

			try
			{
				artikel.PreisUvp = UVP;
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding uvp");
				Log.Warning(ex);
			}

			// Applied after the copy, so NoUvp wins even when UVP is set.
			if (settings.NoUvp)
			{
				artikel.PreisUvp = 0;
			}

			try
			{
				var kundenGruppeId = settings.PreisAusKundengruppe;
				// The special price is looked up for the customer group chosen in the settings or
				// the standard group. Without a group id, no special price is set.
				var tKundenGruppe = TKundenGruppe.GetOrStandard(wawi, kundenGruppeId);
				var id = tKundenGruppe?.Id;

				if (id != null)
				{
					// Stock is clamped at 0, so a negative stock does not change the special-price
					// lookup.
					var lagerbestand = Math.Max(0, VLagerbestandEx.GetLagerbestand(wawi, artikel));
					var tArtikelSonderpreis =
						TArtikelSonderpreis.GetValidByArtikelIdLagerbestand(wawi, artikel.WawiId,
							lagerbestand, (int)settings.ArticleDetailsFromShop, (long)id);

					if (tArtikelSonderpreis != null)
					{
						var discountPrice = TSonderpreise.GetNetttoPreis(wawi, tArtikelSonderpreis.Id,
							(int)settings.ArticleDetailsFromShop, (long)id);

						if (discountPrice != null)
						{
							artikel.SonderpreisDatum = null;
							// Net discount prices below 0.01 count as no reduced price and are
							// stored as 0; otherwise the net value is converted to gross with the
							// same tax rate as the normal price.
							artikel.PreisReduziert = discountPrice >= 0.01m
								? CalcBrutto(discountPrice.Value, taxClass)
								: 0;

							try
							{
								if (tArtikelSonderpreis.IstDatum)
								{
									// The end date is moved to the last second of its day, for
									// example midnight becomes 23:59:59 the same day, so the whole
									// end day is included. A missing start defaults to now, and a
									// missing end to one day from now minus a second.
									artikel.SonderpreisDatum = tArtikelSonderpreis.Ende?.AddDays(1).AddSeconds(-1);
									artikel.SonderpreisStart = tArtikelSonderpreis.Start ?? DateTime.Now;
									artikel.SonderpreisEnde = tArtikelSonderpreis.Ende ?? DateTime.Now.AddDays(1).AddSeconds(-1);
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
				Log.Warning("Problem on adding reduced");
				Log.Warning(ex);
			}

			try
			{
				artikel.StaffelPreise =
					TPreise.GetStaffelpreise(wawi, unicorn, shop, artikel,
						Convert.ToInt32(settings.ArticleDetailsFromShop));
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding staffelpreis");
				Log.Warning(ex);
			}

			if (settings.NoHersteller)
			{
				// With manufacturers disabled, an empty manufacturer object is set instead of
				// null.
				artikel.Hersteller = new Common.Interface.Hersteller();
			}
			else
			{
				try
				{
					artikel.Hersteller = THersteller.GetHersteller(wawi, Hersteller);
				}
				catch (Exception ex)
				{
					Log.Warning("Problem on adding hersteller");
					Log.Warning(ex);
				}
			}

			try
			{
				artikel.Bearbeitungszeit = Bearbeitungszeit;
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding bearbeitungszeit");
				Log.Warning(ex);
			}

			try
			{
				artikel.Beschaffungszeit = LiefertageWennAusverkauft;
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding beschaffungszeit");
				Log.Warning(ex);
			}

			try
			{
				// The Wawi stock policy becomes false only when the settings say to consider it
				// and overselling is allowed for this article in this shop; in every other case
				// stock is managed.
				artikel.StockPolicyWawi = !(settings.ConsiderStockPolicy &&
				                            TShopUeberverkaeufeMoeglich.IsUeberverkaufErlaubt(wawi, (int)artikel.WawiId, (int)settings.ArticleDetailsFromShop));
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding stockpolicy from lageraktiv and lagerkleinernull");
				Log.Warning(ex);
			}

			try
			{
				TArtikelAttribut.AddAttribute(wawi, unicorn, artikel, supportedLanguages, settings);
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding attribute");
				Log.Warning(ex);
			}

			try
			{
				artikel.FunktionsAttribute =
					TArtikelAttribut.GetAttributes(wawi, shop.Marketplace, artikel.WawiId);
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding funktionsattribute");
				Log.Warning(ex);
			}

			try
			{
				artikel.FunktionsAttributeMultiLanguage = TArtikelAttribut.GetAttributesByLanguage(wawi, shop.Marketplace, artikel.WawiId);
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding funktionsattribute multilanguage");
				Log.Warning(ex);
			}

			try
			{
				// Throws if the delivery status lookup above failed and left it null. The catch
				// then logs it and no name or mapped delivery time is set.
				artikel.Lieferstatus = tLieferStatus.Name;
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding lieferstatusname");
				Log.Warning(ex);
			}

			try
			{
				// Delivery time is built up additively in the following steps. It starts with the
				// days mapped to the status name, 0 when unmapped. Example: mapping 2,
				// processingtime attribute 1, Bearbeitungszeit 1 and stock 0 with 5 days when sold
				// out give 9 before the remaining additions.
				if (tLieferStatus.Name.HasContent())
				{
					var lieferzeitMapping = applicationSettings.Lieferzeit;
					artikel.Lieferzeit = (int)lieferzeitMapping.Get(tLieferStatus.Name, 0);
				}
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding lieferzeitmapping");
				Log.Warning(ex);
			}

			try
			{
				var processingTimeStr = artikel.FunktionsAttribute?.Get("processingtime");

				// Non-numeric attribute values are ignored by TryParse; negative numbers are still
				// added here, unlike the later deliverytimeaddition attribute.
				if (processingTimeStr != null && int.TryParse(processingTimeStr, out var processingTime))
				{
					artikel.Lieferzeit += processingTime;
				}
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding processingtime");
				Log.Warning(ex);
			}

			try
			{
				artikel.Lieferzeit += Convert.ToInt32(artikel.Bearbeitungszeit);
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding bearbeitungszeit");
				Log.Warning(ex);
			}

			try
			{
				// Uses the stock read earlier, so sold-out articles always get the restocking days
				// on top.
				if (stockLevel <= 0)
				{
					artikel.Lieferzeit += LiefertageWennAusverkauft;
				}
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding delivery time on low stock");
				Log.Warning(ex);
			}

			try
			{
				if (applicationSettings.IncreaseDeliveryTimeOnLowStock)
				{
					var threshold = applicationSettings.LowStockIncreaseThreshold;

					// Compares local stock, not the overall stock, with the threshold; at or below
					// it, the standard supplier's minimum delivery time is added when one exists.
					if (VLagerbestandEx.GetLokalerBestand(wawi, artikel) <= threshold)
					{
						var minLieferzeit = TLiefartikel.GetStandardMinLieferzeit(wawi, artikel.WawiId);

						if (minLieferzeit != null)
						{
							artikel.Lieferzeit += minLieferzeit.Value;
						}
					}
				}
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding delivery time on low stock");
				Log.Warning(ex);
			}

			try
			{
				var addDeliveryTimeStr = artikel.FunktionsAttribute?.Get("deliverytimeaddition");

				if (addDeliveryTimeStr != null && int.TryParse(addDeliveryTimeStr, out var addDeliveryTimeAmt))
				{
					// Only positive values are added; zero and negative attribute values are
					// ignored.
					if (addDeliveryTimeAmt > 0)
					{
						artikel.Lieferzeit += addDeliveryTimeAmt;
					}
				}
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding fktrattr deliverytimeaddition");
				Log.Warning(ex);
			}

			try
			{
				if (settings.DeliveryTimeShopAddition > 0)
				{
					try
					{
						artikel.Lieferzeit += (int)settings.DeliveryTimeShopAddition;
					}
					catch (Exception)
					{
					}
				}
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding shop deliverytime addition");
				Log.Warning(ex);
			}

			try
			{
				long addDeliveryTimeAmt;

				// A shop-level mapping from shipping class to extra days replaces the marketplace
				// mapping completely as soon as it has any entry. Classes missing from the chosen
				// mapping add 0.
				if (settings.VersandKlassenLieferzeitAddMapping.Count > 0)
				{
					addDeliveryTimeAmt =
						settings.VersandKlassenLieferzeitAddMapping.Get(artikel.VersandKlasse, 0L);
				}
				else
				{
					addDeliveryTimeAmt =
						marketplaceSettings.VersandKlassenLieferzeitAddMapping.Get(artikel.VersandKlasse, 0L);
				}

				if (addDeliveryTimeAmt > 0)
				{
					try
					{
						artikel.Lieferzeit += (int)addDeliveryTimeAmt;
					}
					catch (Exception)
					{
					}
				}
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding shop deliverytime addition by shippingClass");
				Log.Warning(ex);
			}

			try
			{
				// The supplier lookup only runs when the filter list asks for dropshipping; a null
				// list or one without that filter type sets false.
				if (filterArtikelList != null)
				{
					if (filterArtikelList.Any(filter => { return filter.Type == FilterArtikel.Dropshipping; }))
					{
						artikel.HatDropshippingLieferant =
							TLiefartikel.ExistsDropshippingLieferant(wawi, artikel.WawiId, artikel.StockPolicy);
					}
					else
					{
						artikel.HatDropshippingLieferant = false;
					}
				}
				else
				{
					artikel.HatDropshippingLieferant = false;
				}
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding dropshipping");
				Log.Warning(ex);
			}

			try
			{
				// Variation children without their own dropshipping supplier take the value the
				// parent holds at this point, so the parent has to be filled before its children.
				if (!artikel.HatDropshippingLieferant &&
				    artikel is Common.Interface.VakoArtikel &&
				    artikel.Parent != null)
				{
					artikel.HatDropshippingLieferant = artikel.Parent.HatDropshippingLieferant;
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex);
			}

			if (artikel.Lager == null)
				artikel.Lager = new List<int>();

			try
			{
				if (filterArtikelList != null)
				{
					// Collects the ids of warehouses where the article has stock in a storage
					// location. Ids already in the list are skipped, and a warehouse with zero or
					// negative stock is not added.
					if (filterArtikelList.Any(filter => { return filter.Type == FilterArtikel.Lager; }))
					{
						var warenLagerPlatzArtikel =
							TWarenLagerPlatzArtikel.GetIdsByArtikelId(wawi, artikel.WawiId).ToList();

						if (warenLagerPlatzArtikel != null && warenLagerPlatzArtikel.Count > 0)
						{
							var warenLagerIdList =
								TWarenLagerPlatz.GetWarenLagerIdsByIds(wawi, warenLagerPlatzArtikel);

							foreach (int warenLagerId in warenLagerIdList)
							{
								try
								{
									if (artikel.Lager.Contains(warenLagerId))
										continue;

									var lagerbestand = VLagerbestandProLager.GetLagerbestand(wawi, artikel, warenLagerId);

									if (lagerbestand > 0)
									{
										artikel.Lager.Add(warenLagerId);
									}
								}
								catch (Exception ex)
								{
									// A failure for one warehouse is logged verbosely and the loop
									// continues with the next id.
									Log.ReleaseVerbose(ex);
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on adding warenlagerplatzartikel");
				Log.Warning(ex);
			}

			try
			{
				artikel.EkNetto = EKNetto;
				artikel.LagerAktiv = LagerAktiv;
				if (!settings.NoMindestbestellmenge)
					artikel.MindestBestellMenge = (double)Mindestbestellmaenge;
				if (!settings.NoAbnahmeintervall)
					artikel.Staffelung = (double)Abnahmeintervall;
				artikel.Grundpreis = grundPreis;

				// A truthy nobaseprice function attribute removes the base price computed above.
				if (artikel.FunktionsAttribute != null &&
				    artikel.FunktionsAttribute.ContainsKey("nobaseprice") &&
				    artikel.FunktionsAttribute["nobaseprice"].DecodeBool())
				{
					artikel.Grundpreis = null;
				}

				artikel.Homepage = TopArtikel;

				if (!settings.NoEan)
				{
					// With UseUpcInsteadEan the EAN field carries the UPC, or an empty string when
					// UPC is also disabled; with NoEan the field is left as it was.
					if (settings.UseUpcInsteadEan)
					{
						if (!settings.NoUpc)
						{
							artikel.Ean = UPC;
						}
						else
						{
							artikel.Ean = string.Empty;
						}
					}
					else
					{
						artikel.Ean = Barcode;
					}
				}

				// Runs after the EAN is set, so conversion works on the value chosen above, and
				// only for marketplaces that declare the feature.
				if (supportedFeatures.Contains(Features.EanExtend13))
					AutoConvertEan13(artikel);

				if (supportedFeatures.Contains(Features.EanExtend14))
					AutoConvertEan14(artikel);

				if (!settings.NoIsbn)
					artikel.Isbn = ISBN;

				if (!settings.NoHan)
					artikel.Mpn = HAN;

				artikel.Asin = ASIN;

				if (settings.NoHtml)
				{
					try
					{
						artikel.Beschreibung = artikel.Beschreibung.StripHtml();
						artikel.KurzBeschreibung = artikel.KurzBeschreibung.StripHtml();
					}
					catch (Exception ex)
					{
						Log.Warning(ex, shop);
					}
				}

				// The backslashes make the colons literal in the format string instead of
				// culture-specific time separators.
				artikel.Anmerkung =
					$"kArtikel:{this.Id}   letztes Update: {DateTime.Now:dd.MM.yyyy HH\\:mm\\:ss}";
				artikel.WawiAnmerkung = this.Anmerkung;
				artikel.Suchbegriffe = Suchbegriffe;
				artikel.ArtikelGewicht = (float)ArtGewicht;
				artikel.VersandGewicht = (float)Gewicht;

				// Each dimension has its own empty catch, so a failing cast leaves that one
				// dimension unchanged without stopping the others or the release date.
				try
				{
					artikel.Breite = (float)this.Breite;
				}
				catch (Exception)
				{
				}

				try
				{
					artikel.Hoehe = (float)this.Hoehe;
				}
				catch (Exception)
				{
				}

				try
				{
					artikel.Laenge = (float)this.Laenge;
				}
				catch (Exception)
				{
				}

				if (applicationSettings.CheckArticleReleaseDate && !settings.NoErscheinungsdatum)
				{
					artikel.ErscheinungsDatum = Erscheinungsdatum;
				}
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on fourth basic properties");
				Log.Warning(ex);
			}

			try
			{
				// Overwrites the earlier gross price. It needs MwSt, the special prices and the
				// other price fields already on the article, so it must stay after those steps.
				artikel.Preis = TPreise.GetBruttoPreisNachRabatt(wawi, settings, artikel);
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on set preise");
				Log.Warning(ex);
			}

			try
			{
				artikel.MultiAktiv.ValueWawi = Aktiv;

				// Records the reason text for a product inactive in the Wawi; the activity value
				// itself is stored on the line above.
				if (!Aktiv)
				{
					artikel.InactiveReason = "Inaktiv in JTL - Wawi";
				}

				// Without stock management, a stock that floors to zero, for example 0.7, is
				// replaced by the default stock configured for the shop.
				if (!artikel.StockPolicy && (long)Math.Floor(artikel.Lagerbestand) == 0)
				{
					artikel.LagerbestandWawi = (decimal)settings.NoStockPolicyDefaultStock;
				}

				var fakeBestand = artikel.FunktionsAttribute?.Get("fakebestand");

				// A numeric fakebestand attribute overrides the stock and forces stock management
				// on. It comes before the next check, so a fake stock of 0 can still deactivate
				// the article.
				if (fakeBestand != null && decimal.TryParse(fakeBestand, out var fakeBestandDecimal))
				{
					artikel.LagerbestandWawi = fakeBestandDecimal;
					artikel.StockPolicyWawi = true;
				}

				// Only the final activity value is cleared, so the Wawi activity stays as read
				// while the article is taken offline for marketplaces that cannot handle zero
				// stock.
				if (artikel.StockPolicy && artikel.Lagerbestand <= 0 && !supportedFeatures.Contains(Features.SupportsStockConfigZero))
				{
					artikel.MultiAktiv.ValueFinal = false;
					artikel.InactiveReason =
						"Bestandsverwaltung aktiv und Bestand <= 0 und Marktplatz unterstützt keine Bestandsverwaltung <= 0";
				}

				var kkTmp = artikel.FunktionsAttribute?.Get("kundenkategorie");

				if (kkTmp.HasContent())
				{
					// The value is lowercased and trimmed before matching. The listed spellings
					// and the combined value mean all categories, and any unrecognised value falls
					// back to B2C; without the attribute, the category is left unchanged.
					switch (kkTmp.ToLower().Trim())
					{
						case "alle":
						case "all":
						case "0":
						case "b2b,b2c,c2c":
							artikel.KundenKategorie = Common.Interface.KundenKategorie.Alle;
							break;
						case "b2b":
							artikel.KundenKategorie = Common.Interface.KundenKategorie.B2B;
							break;
						case "c2c":
							artikel.KundenKategorie = Common.Interface.KundenKategorie.C2C;
							break;
						case "d2c":
							artikel.KundenKategorie = Common.Interface.KundenKategorie.D2C;
							break;
						case "b2c":
						default:
							artikel.KundenKategorie = Common.Interface.KundenKategorie.B2C;
							break;
					}
				}
			}
			catch (Exception ex)
			{
				Log.Warning("Problem on last add basic properties");
				Log.Warning(ex);
			}
		}
	}
}
