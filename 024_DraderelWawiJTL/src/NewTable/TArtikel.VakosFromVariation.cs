/*
 * Builds the variation child articles (VakoArtikel) for one parent article from its property names
 * and the matching lists of property values. A single property gives one child per value. Several
 * properties give one child per combination from the Cartesian product: prices are summed from
 * each value's surcharge, stock is the minimum, and EAN and article number are merged across
 * values. Shop settings are loaded once per call and decide which codes, manufacturer and UVP are
 * blanked and how the stock policy is worked out. Each child then goes through the same rules for
 * base price, EAN conversion, stock overrides, activity and customer category before it is added.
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
		/// Precondition: eigenschaftWerte[i] holds the values of EigenschaftenNamen[i], so both
		/// lists must have the same length or an ArgumentException is thrown. More than 10000
		/// combinations throws NotSupportedException before any database access. With no properties
		/// an empty list is returned. Example: 3 colours × 4 sizes give 12 children.
		/// </summary>
		private static List<VakoArtikel> GenerateVakosFromVariation(DatabaseConnector unicorn, DatabaseConnector wawi, UShop shop, Artikel artikel, List<List<Eigenschaftswert>> eigenschaftWerte, HashSet<Features> supportedFeatures) {
			if (artikel.EigenschaftenNamen.Count != eigenschaftWerte.Count) throw new ArgumentException($"Eigenschaften count ({artikel.EigenschaftenNamen.Count}) must be equals to EigenschaftWerte count ({eigenschaftWerte.Count})");
			long combinations = eigenschaftWerte.Combinations();
			if (combinations > 10000) throw new NotSupportedException("Artikel has to many variations(" + combinations + ")");

			List<VakoArtikel> result = new List<VakoArtikel>();
			if (artikel.EigenschaftenNamen.Count == 0) return result;

			// The loaded row is only used as a null check that gates the StockPolicyWawi
			// assignment; if it is null, each child keeps whatever its constructor set.
			TArtikel tartikel = TArtikel.GetById(wawi, artikel.WawiId);

			ShopSettings settings = ShopSettings.Load(unicorn, shop);
			var useParents = settings.InheritAttributeToParent;
			var noIsbn = settings.NoIsbn;
			var noEan = settings.NoEan;
			var noHan = settings.NoHan;
			var noHersteller = settings.NoHersteller;
			var noUVP = settings.NoUvp;
			var considerStockpolicy = settings.ConsiderStockPolicy;
			var stockpolicyDefaultStock = settings.NoStockPolicyDefaultStock;
			if (artikel.EigenschaftenNamen.Count == 1) {
				foreach (Eigenschaftswert ew in eigenschaftWerte[0]) {
					List<WertEigenschaft> wertEigenschafts = new List<WertEigenschaft>() { new WertEigenschaft(artikel.EigenschaftenNamen[0], ew) };
					// The ??= style assignment writes Preis into the parent's OriginalPreis when
					// that is null, so the parent is mutated once and later values read the stored
					// figure. Example: Preis 20, OriginalPreis null gives OriginalPreis 20 and
					// preisBase 20.
					decimal preisBase = artikel.OriginalPreis ?? (artikel.OriginalPreis = artikel.Preis).Value;
					decimal preisReduziertBase = artikel.OriginalPreisReduziert ?? (artikel.OriginalPreisReduziert = artikel.PreisReduziert).Value;

					// The surcharge is applied only when the base is positive and the sum stays
					// positive, otherwise 0. Example: base 20 with Aufpreis -5 gives 15, with -25
					// gives 0, and base 0 with +5 gives 0. Stock is the lower of parent and value
					// stock.
					VakoArtikel va = new VakoArtikel(artikel, wertEigenschafts, useParents) {
						Name = artikel.Name,
						LastCheck = artikel.LastCheck,
						LastChange = artikel.LastChange,

						ArtikelNummer = ew.ArtNr ?? artikel.ArtikelNummer,
						Preis = preisBase > 0 && (preisBase + ew.Aufpreis > 0) ? preisBase + ew.Aufpreis : 0,
						OriginalWaehrung = artikel.OriginalWaehrung,
						Isbn = noIsbn ? string.Empty : artikel.Isbn,
						Ean = noEan ? string.Empty : ew.Ean,
						Mpn = noHan ? string.Empty : artikel.Mpn,
						Asin = artikel.Asin,
						PreisReduziert = preisReduziertBase > 0 && (preisReduziertBase + ew.Aufpreis) > 0 ? preisReduziertBase + ew.Aufpreis : 0,
						Grundpreis = artikel.Grundpreis,

						LagerbestandWawi = Math.Min(artikel.LagerbestandWawi, ew.Lagerbestand),
						Lieferzeit = artikel.Lieferzeit,
						VersandKlasse = artikel.VersandKlasse,
						VersandKlasseString = artikel.VersandKlasseString,
						Hersteller = (noHersteller ? new Hersteller() : artikel.Hersteller),
						Shops = artikel.Shops,
						FunktionsAttribute = artikel.FunktionsAttribute,

						OriginalPreis = (preisBase > 0 && (preisBase + ew.Aufpreis) > 0 ? preisBase + ew.Aufpreis : 0),
						OriginalPreisReduziert = (preisReduziertBase > 0 && (preisReduziertBase + ew.Aufpreis) > 0 ? preisReduziertBase + ew.Aufpreis : 0),
						OriginalStaffelPreise = artikel.OriginalStaffelPreise,

						HatDropshippingLieferant = artikel.HatDropshippingLieferant,
						EkNetto = artikel.EkNetto,
						MwSt = artikel.MwSt,

						Lieferstatus = artikel.Lieferstatus,
						Lager = artikel.Lager,

						Menge = artikel.Menge,

						ArtikelPuffer = artikel.ArtikelPuffer,
						LagerAktiv = artikel.LagerAktiv,
						PreisUvp = artikel.PreisUvp,
						GlobalPuffer = artikel.GlobalPuffer,
					};
					// A true nobaseprice attribute on either the parent or the child clears the
					// base price.
					if ((artikel.FunktionsAttribute != null && artikel.FunktionsAttribute.ContainsKey("nobaseprice") && TextUtils.DecodeBool(artikel.FunktionsAttribute["nobaseprice"])) ||
					    (va.FunktionsAttribute != null && va.FunktionsAttribute.ContainsKey("nobaseprice") && TextUtils.DecodeBool(va.FunktionsAttribute["nobaseprice"]))) {
						va.Grundpreis = null;
					}

					// Takes the later of the last inbound and outbound stock dates. If the inbound
					// date is null, the lifted comparison is false, so an outbound date alone is
					// not taken. Lookup failures are only logged, and the child is still built.
					try {
						if (va.LagerbestandLetzteAenderung == null) {
							va.LagerbestandLetzteAenderung = TWarenLagerEingang.GetLastChangedDateByArtikel(wawi, va.WawiId);
							DateTime? lastChangedDateByArtikel = TWarenLagerAusgang.GetLastChangedDateByArtikel(wawi, va.WawiId);
							if (lastChangedDateByArtikel != null && lastChangedDateByArtikel > va.LagerbestandLetzteAenderung)
								va.LagerbestandLetzteAenderung = lastChangedDateByArtikel;
						}
					} catch (Exception ex) {
						Log.Warning(ex);
					}

					// new decimal() is zero, so UVP is sent as 0 rather than left unset.
					if (noUVP) {
						va.PreisUvp = new decimal();
					}
					// This replaces the codes set in the initializer with the product's codes
					// whenever they are not suppressed; an empty product EAN keeps the value's
					// own EAN.
					if (!noIsbn) {
						va.Isbn = artikel.Isbn;
					}
					if (!noEan && artikel.Ean.HasContent()) {
						va.Ean = artikel.Ean;
					}
					if (!noHan) {
						va.Mpn = artikel.Mpn;
					}

					// Conversion runs after the codes are final, so it works on the parent's EAN
					// whenever that replaced the value's EAN.
					if (supportedFeatures.Contains(Features.AutoEan13Convert)) {
						AutoConvertEan13(va);
					}
					if (supportedFeatures.Contains(Features.AutoEan14Convert)) {
						AutoConvertEan14(va);
					}

					// The database is only asked for shop assignments when the parent supplied
					// none.
					if (va.Shops == null || va.Shops.Count == 0) {
						va.Shops = TArtikelShop.GetShopsByArtikel(wawi, va);
					}

					va.KundenGruppen.AddRange(artikel.KundenGruppen);
					va.Kategorien.AddRange(artikel.Kategorien);
					va.EigenschaftenNamen.AddRange(artikel.EigenschaftenNamen);
					// Names are sorted ordinally, so the child's name order can differ from the
					// index order used to pair names with values.
					if (va.EigenschaftenNamen.Count > 1) {
						va.EigenschaftenNamen.Sort((x, y) => string.CompareOrdinal(x.Name, y.Name));
					}

					if (tartikel != null) {
						// True only when the parent has a stock policy and overselling is either
						// ignored by the settings or not allowed for this article. Example: policy
						// on, considered, overselling allowed gives false.
						va.StockPolicyWawi = artikel.StockPolicy && (!considerStockpolicy || !TShopUeberverkaeufeMoeglich.IsUeberverkaufErlaubt(wawi, (int) artikel.WawiId, (int) settings.ArticleDetailsFromShop));
					}

					va.MultiAktiv.ValueWawi = artikel.Aktiv;

					// Without a stock policy, a stock that floors to 0 (for example 0.7) is
					// replaced by the configured default stock.
					if (!artikel.StockPolicy && (long) Math.Floor(va.Lagerbestand) == 0) {
						va.LagerbestandWawi = (stockpolicyDefaultStock);
					}
					// Overwriting Stock by FunktionsAttribute
					string fakeBestandAttribute = artikel.FunktionsAttribute?.Get("fakebestand");
					// Runs after the default-stock step, so a parsable fakebestand always wins and
					// also forces the stock policy on.
					if (fakeBestandAttribute != null && decimal.TryParse(fakeBestandAttribute, out decimal fakeBestand)) {
						va.LagerbestandWawi = fakeBestand;
						va.StockPolicyWawi = true;
					}

					// Reads the parent's StockPolicy, not the child's, so the stock policy forced
					// by fakebestand does not affect this deactivation.
					if (artikel.StockPolicy && va.Lagerbestand <= 0 && !supportedFeatures.Contains(Features.SetNullstockProductsToNotPurchasable)) {
						va.MultiAktiv.ValueFinal = false;
					}

					string kundenkategorie = artikel.FunktionsAttribute?.Get("kundenkategorie");
					if (kundenkategorie.HasContent()) {
						// Input is lowercased and trimmed, so " B2B " maps to B2B. Any unknown
						// text, including "b2b, b2c" with a space, falls back to B2C. Without the
						// attribute the category is left unchanged.
						switch (kundenkategorie.ToLower().Trim()) {
						case "all":
						case "alle":
						case "0":
						case "b2b,b2c,c2c":
							va.KundenKategorie = KundenKategorie.Alle;
							break;
						case "b2b":
							va.KundenKategorie = KundenKategorie.B2B;
							break;
						case "b2c":
							va.KundenKategorie = KundenKategorie.B2C;
							break;
						case "c2c":
							va.KundenKategorie = KundenKategorie.C2C;
							break;
						case "d2c":
							va.KundenKategorie = KundenKategorie.D2C;
							break;
						default:
							va.KundenKategorie = KundenKategorie.B2C;
							break;
						}
					}

					result.Add(va);
				}
			} else {
				// Each combination holds one value per property in property order, which is why
				// currentVariation[i] is paired with EigenschaftenNamen[i].
				foreach (List<Eigenschaftswert> currentVariation in eigenschaftWerte.CartesianProduct()) {
					List<WertEigenschaft> wertEigenschaften = new List<WertEigenschaft>();
					string eans = null;
					string artikelnummer = null;
					// Starts at int.MaxValue so the first value sets the minimum. Each value's
					// stock is truncated to int before comparing.
					int minStock = int.MaxValue;
					// Surcharges are added to the reduced price only when the parent has one;
					// otherwise it stays at the parent's value and is clamped to 0 below.
					bool preisReduziertVorhanden = artikel.PreisReduziert > 0;
					decimal preis = artikel.Preis;
					decimal preisReduziert = artikel.PreisReduziert;

					for (int i = 0; i < currentVariation.Count; i++) {
						Eigenschaftswert ew = currentVariation[i];
						minStock = Math.Min(minStock, (int) currentVariation[i].Lagerbestand);
						// Unlike the single-property path, this starts from Preis, not
						// OriginalPreis, and a zero base still takes surcharges. Example: 30 + 5 -
						// 2 gives 33, and a negative total is clamped to 0.
						preis += ew.Aufpreis;

						if (preisReduziertVorhanden) {
							preisReduziert += ew.Aufpreis;
						}

						// A shared EAN survives only while values agree. A mismatch resets it to
						// null, and the next value starts over. Example: A, B, B ends as "B".
						if (eans == null) {
							eans = ew.Ean;
						} else if (!eans.Equals(ew.Ean)) {
							eans = null;
						}

						// Differing numbers are appended, and each comparison is against the
						// accumulated string. Example: "10", "20", "20" gives "1020" and then
						// "102020".
						if (artikelnummer == null) {
							artikelnummer = ew.ArtNr;
						} else if (!artikelnummer.Equals(ew.ArtNr)) {
							artikelnummer += ew.ArtNr;
						}

						wertEigenschaften.Add(new WertEigenschaft(artikel.EigenschaftenNamen[i], ew));
					}

					// The parent EAN takes precedence over the merged one. Manufacturer, shops,
					// customer groups and other inherited fields are not set here and are filled
					// in the block further down.
					VakoArtikel va = new VakoArtikel(artikel, wertEigenschaften, useParents) {
						Name = artikel.Name,
						LastCheck = artikel.LastCheck,
						LastChange = artikel.LastChange,

						Isbn = noIsbn ? string.Empty : artikel.Isbn,
						Mpn = noHan ? string.Empty : artikel.Mpn,
						Asin = artikel.Asin,
						Grundpreis = artikel.Grundpreis,
						Lieferzeit = artikel.Lieferzeit,

						Preis = (preis >= 0 ? preis : 0),
						OriginalWaehrung = artikel.OriginalWaehrung,
						PreisReduziert = (preisReduziert >= 0 ? preisReduziert : 0),

						ArtikelNummer = artikelnummer ?? artikel.ArtikelNummer,
						Ean = noEan ? string.Empty : artikel.Ean ?? eans,
						LagerbestandWawi = minStock,

						VersandKlasse = artikel.VersandKlasse,
						VersandKlasseString = artikel.VersandKlasseString,

						Menge = artikel.Menge,

						ArtikelPuffer = artikel.ArtikelPuffer,
						LagerAktiv = artikel.LagerAktiv,
						PreisUvp = artikel.PreisUvp,
						GlobalPuffer = artikel.GlobalPuffer,
					};

					if ((artikel.FunktionsAttribute != null && artikel.FunktionsAttribute.ContainsKey("nobaseprice") && TextUtils.DecodeBool(artikel.FunktionsAttribute["nobaseprice"])) ||
					    (va.FunktionsAttribute != null && va.FunktionsAttribute.ContainsKey("nobaseprice") && TextUtils.DecodeBool(va.FunktionsAttribute["nobaseprice"]))) {
						va.Grundpreis = null;
					}

					if (supportedFeatures.Contains(Features.AutoEan13Convert)) {
						AutoConvertEan13(va);
					}

					if (supportedFeatures.Contains(Features.AutoEan14Convert)) {
						AutoConvertEan14(va);
					}

					if (noUVP) {
						va.PreisUvp = new decimal();
					}

					// Categories are appended here, so the later fill for empty categories applies
					// only if the parent had none.
					va.Kategorien.AddRange(artikel.Kategorien);

					va.EigenschaftenNamen.AddRange(artikel.EigenschaftenNamen);
					if (va.EigenschaftenNamen.Count > 1) {
						va.EigenschaftenNamen.Sort((x, y) => string.CompareOrdinal(x.Name, y.Name));
					}

					if (tartikel != null) {
						va.StockPolicyWawi = artikel.StockPolicy && (!considerStockpolicy || !TShopUeberverkaeufeMoeglich.IsUeberverkaufErlaubt(wawi, (int) artikel.WawiId, (int) settings.ArticleDetailsFromShop));
					}

					va.MultiAktiv.ValueWawi = artikel.Aktiv;

					if (!artikel.StockPolicy && (long) Math.Floor(va.Lagerbestand) == 0) {
						va.LagerbestandWawi = (stockpolicyDefaultStock);
					}

					// Overwriting Stock by FunktionsAttribute
					string fakeBestandAttribute = artikel.FunktionsAttribute?.Get("fakebestand");
					if (fakeBestandAttribute != null && decimal.TryParse(fakeBestandAttribute, out decimal fakeBestand)) {
						va.LagerbestandWawi = fakeBestand;
						va.StockPolicyWawi = true;
					}

					if (artikel.StockPolicy && va.Lagerbestand <= 0 && !supportedFeatures.Contains(Features.SetNullstockProductsToNotPurchasable)) {
						va.MultiAktiv.ValueFinal = false;
					}

					string kundenkategorie = artikel.FunktionsAttribute?.Get("kundenkategorie");
					if (kundenkategorie.HasContent()) {
						switch (kundenkategorie.ToLower().Trim()) {
						case "all":
						case "alle":
						case "0":
						case "b2b,b2c,c2c":
							va.KundenKategorie = KundenKategorie.Alle;
							break;
						case "b2b":
							va.KundenKategorie = KundenKategorie.B2B;
							break;
						case "b2c":
							va.KundenKategorie = KundenKategorie.B2C;
							break;
						case "c2c":
							va.KundenKategorie = KundenKategorie.C2C;
							break;
						case "d2c":
							va.KundenKategorie = KundenKategorie.D2C;
							break;
						default:
							va.KundenKategorie = KundenKategorie.B2C;
							break;
						}
					}

					// this part is for some cross overs way back in the past some shops, ... has populated parses via lazy os and some shops / databases not
					// so this if, else check for nulls and create if needed a empty object were before a null object

					try {
						// Fills fields the child lacks from the parent. An exception is only
						// logged, and the child is still added with whatever was set so far.
						if (noHersteller) {
							va.Hersteller = new Hersteller();
						} else {
							// JL has a hersteller field directly inside the tartikel or tvariationartikel
							// Main importer has a similar field, but other importer have a field declared as a foreign key (tartikel/tvariationartikel)
							// So we populate the fields by ourself
							if (va.Hersteller == null) {
								va.Hersteller = new Hersteller();
							}

							// Fields are copied into the child's own Hersteller instance instead
							// of sharing the parent's object.
							if (va.Hersteller.Name.IsNullOrEmpty() && artikel.Hersteller != null) {
								va.Hersteller.Name = artikel.Hersteller.Name;
								va.Hersteller.Beschreibung = artikel.Hersteller.Beschreibung;
								va.Hersteller.Homepage = artikel.Hersteller.Homepage;
							}
						}

						if (va.KundenGruppen == null) {
							va.KundenGruppen = new List<Kundengruppe>();
						}

						if (va.KundenGruppen.Count == 0 && artikel.KundenGruppen != null && artikel.KundenGruppen.Count > 0) {
							va.KundenGruppen.AddRange(artikel.KundenGruppen);
						}

						if (va.Shops == null) {
							va.Shops = new List<WawiShop>();
						}

						if (va.Shops.Count == 0 && artikel.Shops != null && artikel.Shops.Count > 0) {
							va.Shops.AddRange(artikel.Shops);
						}

						// Queries the database only when neither the child nor the parent provided
						// any shops.
						if (va.Shops == null || va.Shops.Count == 0) {
							va.Shops = TArtikelShop.GetShopsByArtikel(wawi, va);
						}

						if (artikel.HatDropshippingLieferant) {
							va.HatDropshippingLieferant = true;
						}

						if (va.EkNetto <= 0 && artikel.EkNetto > 0) {
							va.EkNetto = artikel.EkNetto;
						}

						if (va.Kategorien == null) {
							va.Kategorien = new List<Kategorie>();
						}

						if (va.Kategorien.Count == 0 && artikel.Kategorien != null && artikel.Kategorien.Count > 0) {
							va.Kategorien.AddRange(artikel.Kategorien);
						}

						if (va.Lieferstatus.IsNullOrEmpty() && artikel.Lieferstatus.HasContent()) {
							va.Lieferstatus = artikel.Lieferstatus;
						}

						if (va.Lager == null) {
							va.Lager = new List<int>();
						}

						if (va.Lager.Count == 0 && artikel.Lager != null && artikel.Lager.Count > 0) {
							va.Lager.AddRange(artikel.Lager);
						}

						// Shipping class and its text are copied together so they stay consistent.
						if (va.VersandKlasse <= 0 && artikel.VersandKlasse > 0) {
							va.VersandKlasse = artikel.VersandKlasse;
							va.VersandKlasseString = artikel.VersandKlasseString;
						}
					} catch (Exception ex) {
						Log.Warning(ex);
					}
					result.Add(va);
				}
			}

			// Children are in value order for one property and in product order for several
			// properties.
			return result;
		}
	}

}
