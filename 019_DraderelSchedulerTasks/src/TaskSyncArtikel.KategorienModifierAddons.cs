/*
 * Synchronises categories, article-to-category links and prepared article data from the Wawi to
 * the current marketplace, recording each outcome in Unicorn tables. CheckKategorie walks up a
 * category's parent chain, validates it through Assert, then adds, updates or deletes it on the
 * marketplace. CheckDeletedKategorien removes marketplace categories whose Wawi rows are gone, and
 * CheckKategorieLink does the same for one article's links. ApplyModifier and ApplyAddons rewrite
 * stock and descriptions before upload, and the shared `template` field is set as a side effect.
 * ErrorsHandled decides whether an article with stored errors is worth retrying.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Draderel.Common;
using Draderel.Common.Exceptions;
using Draderel.Common.Exchange;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Wawi.JTL;

using Draderel.Addon;
using Draderel.Utils;

using DNW = System.Net;

using Draderel.Wawi.JTL.NewTable;

using Interface = Draderel.Common.Interface;
using NewTable = Draderel.Wawi.JTL.NewTable;

namespace Draderel.Scheduler.Tasks
{
	public partial class TaskSyncArtikel : TaskArtikel
	{
		/// <summary>
		/// Recurses into OberKategorie before handling the category itself, so parents are added
		/// first and their Uploaded Unicorn record can supply ShopKatId when the child is added.
		/// Each marketplace request raises countDownAction by one, and its success or error
		/// callback lowers it once, passing true or false.
		/// </summary>
		private void CheckKategorie(Interface.Kategorie kategorie, CountDownAction countDownAction)
		{
			if (!ErrorsHandled(Unicorn, Shop, kategorie))
			{
				Log.Warning("{0} has unhandled errors", Shop, kategorie);
				return;
			}

			SetJob(string.Format("{0}: Check kategorie {1}", Shop.Marketplace, kategorie));

			CheckForInterruptFlag();
			ProcessUtilsSettings.CheckAndThrottleCPU();

			if (kategorie.OberKategorie != null)
			{
				// Clearing the parent's MultiAktiv.ValueUser happens before the recursive call, so
				// the parent is checked with that value already set.
				if (ShopSettings.RootKategorie > 0 && !kategorie.Aktiv)
				{
					kategorie.OberKategorie.MultiAktiv.ValueUser = false;
				}

				CheckKategorie(kategorie.OberKategorie, countDownAction);
			}

			if (kategorie.Aktiv)
			{
				Log.Transaction("Aktiv: kategorie {0}", kategorie);

				// Assert calls this lambda only when validation produced no errors. Filter then
				// hands the category to exactly one of the add, change or nothing-to-do callbacks.
				Assert(kategorie, valid =>
				{
					UKategorie.Filter(Unicorn, Shop, valid,
						add =>
						{
							// If the marketplace already has the category, its ShopId is adopted
							// and success is recorded instead of sending a second add.
							Interface.Kategorie kategorieShop = marketplace.GetKategorie(kategorie);
							if (kategorieShop != null)
							{
								kategorie.ShopId = kategorieShop.ShopId;
								UKategorie.Success(Unicorn, Shop, kategorie, ActionValue.None);
								return;
							}

							{
								countDownAction.CountUp();
								// Both callbacks reset missing. It is tested as soon as
								// AdddKategorie returns, so the warning is logged whenever neither
								// callback ran before that return.
								bool missing = true;

								if (add.OberKategorie != null)
								{
									// Only a parent record with status Uploaded carries a
									// marketplace id. Without one, the parent's ShopId is left
									// unchanged.
									var uKat = UKategorie.GetFromWawiId(Unicorn, Shop, add.OberKategorie, new[] { StatusValue.Uploaded });
									if (uKat != null)
									{
										add.OberKategorie.ShopId = uKat.ShopKatId;
									}
								}

								SetJob($"{Shop.Marketplace}: Add Kategorie {add}");
								marketplace.AdddKategorie(add,
									shopId =>
									{
										if (shopId != null)
										{
											kategorie.ShopId = shopId;
										}

										UKategorie.Success(Unicorn, Shop, kategorie, ActionValue.None);

										countDownAction.CountDown(true);
										missing = false;
									},
									errors =>
									{
										// If any error has the try-later code, no success or error
										// is written and only the countdown is recorded. Otherwise
										// the marketplace is asked again, because the add may have
										// failed for a category that exists after all.
										if (errors.All(x => x.Code != ItemError.Kategorien.CategoryTryLaterAgain.Code))
										{
											var kat = marketplace.GetKategorie(kategorie);
											if (kat != null)
											{
												kategorie.ShopId = kat.ShopId;
												UKategorie.Success(Unicorn, Shop, kategorie, ActionValue.None);
											}
											else
											{
												var errorCodes = new List<long>();
												foreach (var itemError in errors)
												{
													errorCodes.Add(itemError.Code);
												}

												// Passes false for the flag that the change branch
												// names retry.
												UKategorie.Error(Unicorn, Shop, kategorie, ErrorValue.AddFail, errors.AsString(), errorCodes, false);
											}
										}

										countDownAction.CountDown(false);
										missing = false;
									});
								if (missing)
								{
									Log.Warning("AdddKategorie {0} has no result", Shop, add);
								}
							}
						}, change =>
						{
							if (!UKategorie.UpdateFromWawiId(Unicorn, Shop, change))
							{
								return;
							}

							bool missing = true;
							countDownAction.CountUp();
							SetJob($"{Shop.Marketplace}: Set Kategorie {change}");
							marketplace.SettKategorie(change, shopId =>
							{
								if (shopId != null)
								{
									kategorie.ShopId = shopId;
								}

								UKategorie.Success(Unicorn, Shop, kategorie, ActionValue.None);
								countDownAction.CountDown(true);
								missing = false;
							}, errors =>
							{
								List<long> errorCodes = new List<long>();
								foreach (var itemError in errors)
								{
									errorCodes.Add(itemError.Code);
								}

								// Retry is true only when at least one error is CategoryNotFound,
								// e.g. [CategoryNotFound, other] gives true and [other] gives
								// false.
								var retry = errors.Any(x => x.Code == ItemError.Kategorien.CategoryNotFound.Code);

								UKategorie.Error(Unicorn, Shop, kategorie, ErrorValue.AddFail, errors.AsString(), errorCodes, retry);

								countDownAction.CountDown(false);
								missing = false;
							});
							if (missing)
							{
								Log.Warning("SettKategorie {0} has no result", Shop, change);
							}
						}, nothingToDo =>
						{
							SetJob($"{Shop.Marketplace}: Nothing to do on Kategorie {nothingToDo}");
						});
				});
			}
			else
			{
				Log.Transaction("Inaktiv: kategorie {0}", kategorie);

				// An inactive category is deleted only when UpdateFromWawiId returns true. The
				// errors CategoryNotFound and CategoriesNotSupported still remove the Unicorn
				// record, while any other error goes to CouldNotDelete and the record stays.
				if (UKategorie.UpdateFromWawiId(Unicorn, Shop, kategorie))
				{
					SetJob($"{Shop.Marketplace}: Delete Kategorie {kategorie}");
					marketplace.DeleteeKategorie(kategorie,
						success =>
						{
							UKategorie.Delete(Unicorn, Shop, kategorie);
						}, errors =>
						{
							if (errors.Any(error =>
								error.Code == ItemError.Kategorien.CategoryNotFound.Code ||
								error.Code == ItemError.Kategorien.CategoriesNotSupported.Code))
							{
								UKategorie.Delete(Unicorn, Shop, kategorie);
							}
							else
							{
								CouldNotDelete(kategorie, errors);
							}
						});
				}
			}

			SetJob("finished check kategorie");
		}

		private void CheckDeletedKategorien(DatabaseConnector wawi)
		{
			string jobMessage = "CheckDeletedKategorien";
			Log.Verbose(jobMessage);
			SetJob(jobMessage);
			// Each Unicorn category record is converted back and checked against the Wawi through
			// jtl.Exists. Only those missing there are deleted, using the same error rule as for
			// inactive categories.
			UKategorie.ForAll(Unicorn, Shop, uKategorie =>
			{
				var kategorie = uKategorie.ToKategorie();
				if (!jtl.Exists(wawi, kategorie))
				{
					jobMessage = $"Found deleted Kategorie: {kategorie.WawiId}";
					Log.Verbose(jobMessage);
					SetJob(jobMessage);
					marketplace.DeleteeKategorie(kategorie,
						success =>
						{
							UKategorie.Delete(Unicorn, Shop, kategorie);
						}, errors =>
						{
							if (errors.Any(error =>
								error.Code == ItemError.Kategorien.CategoryNotFound.Code ||
								error.Code == ItemError.Kategorien.CategoriesNotSupported.Code))
							{
								UKategorie.Delete(Unicorn, Shop, kategorie);
							}
							else
							{
								CouldNotDelete(kategorie, errors);
							}
						});
				}
			});
		}

		private void CheckKategorieLink(Artikel artikel)
		{
			string jobMessage = $"CheckKategorieLink from artikel {artikel}";
			Log.Verbose(jobMessage);
			SetJob(jobMessage);
			// The loop fills activeKategorien before FilterDeleted receives it, so the list must
			// be complete at that point.
			var activeKategorien = new List<Interface.Kategorie>();
			foreach (var kategorie in artikel.Kategorien)
			{
				CheckKategorieLink(artikel, kategorie, activeKategorien);
			}

			UArtikel.FilterDeleted(Unicorn, Shop, artikel, activeKategorien, delete =>
			{
				marketplace.DeleteeKategorieLink(artikel, delete,
					shopId =>
					{
						UArtikel.Delete(Unicorn, Shop, artikel, delete);
						SetJob($"Successfully deleted Kategorielink from {artikel} to {delete}");
					},
					error =>
					{
						string errorMessage = $"Could not delete Kategorielink from {artikel} to {delete}: {error.AsString()}";
						Log.Warning(errorMessage, Shop);
						SetJob(errorMessage);
					});
			});
		}

		private void CheckKategorieLink(Artikel artikel, Interface.Kategorie kategorie, List<Interface.Kategorie> activeKategorien)
		{
			if (!kategorie.Aktiv)
			{
				return;
			}
			string jobMessage = $"CheckKategorieLink from artikel {artikel}, kategorie {kategorie}";
			Log.Verbose(jobMessage);
			SetJob(jobMessage);

			Log.Transaction("Aktiv: kategorie {0}", kategorie);
			// The category is added to the active list before Assert runs, so a category that
			// fails validation still counts as active for FilterDeleted.
			activeKategorien.Add(kategorie);

			// The hash is computed once per article when the marketplace lacks complete
			// synchronization and is stored with each successful link. Otherwise an empty string
			// is stored.
			var hashNew = !marketplace.Supports(Features.SupportsCompleteSynchronization)
				? HashUtils.CalculateUnicornHash(artikel)
				: string.Empty;
			Assert(kategorie, valid =>
			{
				UArtikel.Filter(Unicorn, Shop, artikel, valid, add =>
				{
					marketplace.AdddKategorieLink(artikel, add,
						shopId =>
						{
							UArtikel.Success(Unicorn, Shop, artikel, add, hashNew, true);
							SetJob($"Successfully addet Kategorielink from {artikel} to {add}");
						}, errors =>
						{
							UArtikel.Error(Unicorn, Shop, artikel, add, errors, false);
							SetJob($"Could not add Kategorielink from {artikel} to {add}: {errors.AsString()}");
						});
				});
			});
		}

		private void Assert(Interface.Kategorie kategorie, Action<Interface.Kategorie> onAdd)
		{
			// Subcategories are loaded into the category before it is validated against the
			// marketplace's rules.
			NewTable.TKategorie.LoadSubcategories(Wawi, Unicorn, Shop, kategorie, ShopSettings);
			var errors = kategorie.Assert(marketplace.AssertKategorien());
			// Messages are joined with "; ", so errors "A" and "B" give "A; B". The codes are kept
			// alongside for UKategorie.Error.
			string error = errors.Map(e => e.Message).Implode("; ");
			var errorCodes = errors.Map<ItemError, long>(e => e.Code);

			if (errors.Count == 0)
			{
				Log.Transaction("Assert success: kategorie {0}", kategorie);
				onAdd(kategorie);
			}
			else
			{
				Log.Transaction("Assert error: kategorie {0}", kategorie);

				// On any validation error the AssertError is recorded and onAdd is never called,
				// so nothing is sent to the marketplace.
				UKategorie.Error(Unicorn, Shop, kategorie, ErrorValue.AssertError, error, errorCodes, false);
				Log.Verbose("Assert error on {0}: {1}", kategorie, error);
			}
		}

		protected void ApplyModifier(Artikel artikel, bool quick = false)
		{
			CheckForInterruptFlag();
			ProcessUtilsSettings.CheckAndThrottleCPU();

			Log.Verbose("ApplyModifier({0}, {1})", artikel, quick);
			SetJob($"ApplyModifier({artikel}, {quick})");

			// A per-article MaxMenge of 0 falls back to the shop's MaximumStock. The capped value
			// has both buffers added back, e.g. MaximumStock 50, Lagerbestand 80, GlobalPuffer 2
			// and ArtikelPuffer 3 give LagerbestandWawi 55. With MaxMenge 10, Lagerbestand 12 and
			// both buffers 0, the result is 10.
			var maxMenge = SettingsConnector.LoadSettings(Unicorn, Shop, artikel).MaxMenge;
			if (maxMenge == 0 && ShopSettings.MaximumStock > 0 && artikel.Lagerbestand > ShopSettings.MaximumStock)
			{
				artikel.LagerbestandWawi = ShopSettings.MaximumStock + artikel.GlobalPuffer + artikel.ArtikelPuffer;
			}
			if (maxMenge > 0 && artikel.Lagerbestand > maxMenge)
			{
				artikel.LagerbestandWawi = maxMenge + artikel.GlobalPuffer + artikel.ArtikelPuffer;
			}

			try
			{ 
				// A missing native tidy library leaves the description as it was and only logs a
				// warning.
				artikel.Beschreibung = HtmlUtils.TidyHtml(artikel.Beschreibung);
			}
			catch (DllNotFoundException ex)
			{
				Log.Warning(ex, Shop);
			}
			if (artikel.Beschreibungen != null && artikel.Beschreibungen.Count > 0)
			{
				// The language dictionary is rebuilt rather than edited while enumerating. Null
				// entries stay null, and entries that cannot be tidied keep their raw text.
				var beschreibungen = new Dictionary<Sprache, string>();
				foreach (var beschr in artikel.Beschreibungen)
				{
					if (beschr.Value == null)
					{
						beschreibungen.Add(beschr.Key, null);
					}
					else
					{
						try
						{
							beschreibungen.Add(beschr.Key, HtmlUtils.TidyHtml(beschr.Value));
						}
						catch (DllNotFoundException ex)
						{
							beschreibungen.Add(beschr.Key, beschr.Value);
							Log.Warning(ex, Shop);
						}
					}
				}
				artikel.Beschreibungen = beschreibungen;
			}

			var novaKinderListing = false;
			var keyNovaKinderListing = "novakochildlisting";
			// The per-article function attribute can enable the variation list even when the shop
			// setting NoVakoChildListing is off. A value that cannot be decoded is logged and
			// leaves the flag false.
			if (artikel.FunktionsAttribute.ContainsKey(keyNovaKinderListing))
			{
				try
				{
					novaKinderListing = TextUtils.DecodeBool(artikel.FunktionsAttribute[keyNovaKinderListing]);
				}
				catch (Exception e)
				{
					Log.Warning(e.Message, Shop);
				}
			}

			if (artikel.IsVako && (marketplace.Supports(Features.SupportsVakos) ||
				(marketplace.Supports(Features.SupportsNativeVakos) && ShopSettings.ForceEmulatedVakos)))
			{
				// Both paths require NoVakoChildListingDescAdd, and the list is only built for
				// variation parents on marketplaces that emulate variations.
				if ((ShopSettings.NoVakoChildListing && ShopSettings.NoVakoChildListingDescAdd) ||
					(novaKinderListing && ShopSettings.NoVakoChildListingDescAdd))
				{
					string varis = string.Empty;
					foreach (var vako in artikel.VakoArtikel)
					{
						var first = true;
						var thisVaria = string.Empty;
						foreach (var eigenschaft in vako.Eigenschaften)
						{
							try
							{
								// Properties without a name or value are skipped. The rest are
								// joined as "Name: Value | Name: Value" for each child article.
								if (eigenschaft.Name.HasContent() && eigenschaft.Wert != null && eigenschaft.Wert.Wert.HasContent())
								{
									if (!first)
									{
										thisVaria += " | ";
									}
									thisVaria += eigenschaft.Name + ": " + eigenschaft.Wert.Wert;
									first = false;
								}
							}
							catch
							{

							}
						}

						if (!thisVaria.IsNullOrEmpty())
						{
							try
							{
								// A surcharge is added only when the child is more than 0.01
								// dearer, e.g. parent 10.00 and child 12.50 append "(Aufpreis:
								// 2.50 …)" with the article's original currency.
								if (vako.FinalPreis > artikel.FinalPreis + 0.01M)
								{
									decimal priceDiff = vako.FinalPreis - artikel.FinalPreis;
									thisVaria += string.Format(" ({0}: {1:F} {2})", "Aufpreis", priceDiff, artikel.OriginalWaehrung);
								};
							}
							catch
							{
							}

							varis += "<br />" + thisVaria.Trim();
						}
					}

					try
					{
						if (varis.HasContent())
						{
							artikel.Beschreibung = "Dieser Artikel existiert in verschiedenen Variationen. <br />Bitte teilen Sie uns nach dem Kauf umgehend mit, welche Variation Sie wünschen:" + varis + "<br /><br />" + artikel.Beschreibung;
							// The German entry of the dictionary gets the same prefix only if it
							// already has content.
							if (artikel.Beschreibungen != null && artikel.Beschreibungen.ContainsKey(Sprache.Deutsch) && artikel.Beschreibungen[Sprache.Deutsch].HasContent())
							{
								artikel.Beschreibungen[Sprache.Deutsch] = "Dieser Artikel existiert in verschiedenen Variationen. <br />Bitte teilen Sie uns nach dem Kauf umgehend mit, welche Variation Sie wünschen:" + varis + "<br /><br />" + artikel.Beschreibungen[Sprache.Deutsch];
							}
						}
					}
					catch
					{

					}
				}
			}

			if ((marketplace.Supports(Features.SupportsHtml) || marketplace.Supports(Features.SupportsSimpleHtml)) && !ShopSettings.NoHtml)
			{
				// This assigns the shared template field. Allowed is true only for full HTML
				// support, and simple HTML leaves it false.
				template = UTemplate.GetTemplate(Unicorn, Shop);
				if (template != null)
				{
					template.Allowed = marketplace.Supports(Features.SupportsHtml);
					// Images are loaded before the template renders the description. The output is
					// then reduced to its body and filtered by the marketplace's tag lists, and a
					// failure keeps the previous description.
					LoadArtikelBilder(artikel);
					try
					{
						artikel.Beschreibung = HtmlUtils.StripTagsExtension(HtmlUtils.ExtractBody(template.GetDescription(artikel)), marketplace.DisallowedTags, marketplace.OnlyAllowedTags).Trim();
					}
					catch (Exception ex)
					{
						Log.Warning(ex);
					}
				}
			}
			else
			{
				// Marketplaces without HTML, or shops with NoHtml set, get plain text for the main
				// description and for every language entry.
				artikel.Beschreibung = HtmlUtils.ToPlainText(artikel.Beschreibung);
				if (artikel.Beschreibungen != null && artikel.Beschreibungen.Count > 0)
				{
					var newBeschreibungen = new Dictionary<Sprache, string>();
					foreach (var beschreibung in artikel.Beschreibungen)
					{
						newBeschreibungen[beschreibung.Key] = HtmlUtils.ToPlainText(beschreibung.Value);
					}

					if (newBeschreibungen.Count > 0 && newBeschreibungen.Count == artikel.Beschreibungen.Count)
					{
						artikel.Beschreibungen = newBeschreibungen;
					}
				}
			}
		}

		protected void ApplyAddons(Artikel artikel, bool quick = false)
		{
			// Marketplace languages and currencies are merged into the article without duplicates.
			// This runs even when there are no addons or quick mode returns early.
			foreach (var marketplaceSupportedSprache in marketplace.AllowedLanguages)
			{
				if (!artikel.SupportedLanguages.Contains(marketplaceSupportedSprache))
				{
					artikel.SupportedLanguages.Add(marketplaceSupportedSprache);
				}
			}

			foreach (var marketplaceSupportedWaehrung in marketplace.SupportedWaehrungen)
			{
				if (!artikel.SupportedWaehrungen.Contains(marketplaceSupportedWaehrung))
				{
					artikel.SupportedWaehrungen.Add(marketplaceSupportedWaehrung);
				}
			}

			if (addons.Count == 0)
			{
				return;
			}

			// In quick mode only addons flagged Quick run, and the method returns early when none
			// is flagged.
			bool anyQuick = addons.Any(x => x.Quick);
			if (quick && !anyQuick)
			{
				return;
			}

			CheckForInterruptFlag();
			ProcessUtilsSettings.CheckAndThrottleCPU();

			string jobMessage = $"ApplyAddons({artikel}, {quick})";
			Log.ReleaseVerbose(jobMessage);
			SetJob(jobMessage);
			foreach (var addon in addons)
			{
				if (quick && !addon.Quick)
				{
					continue;
				}

				// The addon named DeepL is skipped unless automatic DeepL is active or the
				// marketplace is UnicornTester.
				if (addon.Name == "DeepL" && !ShopSettings.DeepLAutomaticActive && Shop.Marketplace != Marketplaces.UnicornTester) continue;
				try
				{
					var addonName = addon.GetType().Name;
					jobMessage = $"{addonName}.Apply({artikel})";
					Log.ReleaseVerbose(jobMessage);
					SetJob(jobMessage);
					addon.Apply(Wawi, Unicorn, artikel);
					ProcessUtilsSettings.CheckAndThrottleCPU();
				}
				catch (Exception e)
				{
					// An exception from one addon is logged, and the loop continues with the next
					// addon.
					Log.Error(e);
				}
			}
		}

		/// <summary>
		/// Maps each listed error code to a check on the article's current data. True means the
		/// article may be sent again, and unlisted codes always return true. For 13012, a PreisUvp
		/// of 0 gives true, while PreisUvp 20 with Preis 25 gives false.
		/// </summary>
		private bool HandleError(Artikel artikel, long errorCode)
		{
			switch (errorCode)
			{
				case 11012: return artikel.PortalId.HasContent();
				case 13012: return artikel.PreisUvp <= 0 ? true : artikel.PreisUvp > artikel.Preis;
				case 11017: return artikel.Ean.HasContent();
				case 11020: return artikel.Kategorien.Count(k => k.Aktiv) > 0;
				case 11021: return !UArtikel.EanExists(Unicorn, Shop, artikel);
				case 11051: return artikel.ArtikelGewicht > 0;
				case 11052: return artikel.Isbn.HasContent();
			}

			return true;
		}

		private bool ErrorsHandled(DatabaseConnector unicorn, UShop shop, Artikel artikel)
		{
			CheckForInterruptFlag();
			ProcessUtilsSettings.CheckAndThrottleCPU();

			// GetOrCreate makes a record if none exists. Articles with at most two recorded errors
			// pass without checking codes.
			var uArtikel = UArtikel.GetOrCreate(unicorn, shop, artikel);
			if (uArtikel.ErrorCount <= 2L)
			{
				return true;
			}

			foreach (var errorCode in uArtikel.ErrorCodes)
			{
				// Each stored code must pass the marketplace's check first and then the local
				// HandleError. The first code that fails either check returns false.
				if (!marketplace.HandleError(artikel, errorCode))
				{
					return false;
				}

				if (!HandleError(artikel, errorCode))
				{
					return false;
				}
			}

			return true;
		}
	}
}
