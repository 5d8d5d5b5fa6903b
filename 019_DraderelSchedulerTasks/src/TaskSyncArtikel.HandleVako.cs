/*
 * Pushes one variation (vako) to the connected marketplace and records the outcome in the Unicorn
 * tables. HandleVako first replaces a ShopId that carries the Uni2Raw- prefix with the stored shop
 * id. It then branches on the shared _syncType: QuickDelete goes straight to Delete, while every
 * other kind passes through FilterInactive, detail loading, addons, modifiers and Assert before
 * Next sends LazyAdd to Add and the rest kinds to Set. Add, Set and Delete each hand a success and
 * an error callback to the marketplace connector. Success marks UVariant rows, and in emulated
 * mode UArtikel rows, while the add and set error callbacks record errors and may move
 * ShopSettings.ShopSuppressUntil forward.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Marketplace.DeepL;
using Draderel.Utils;
using Draderel.Wawi.JTL;
using Draderel.Wawi.JTL.NewTable;
using TArtikelShop = Draderel.Wawi.JTL.Table.TArtikelShop;
using VakoArtikel = Draderel.Common.Interface.VakoArtikel;

namespace Draderel.Scheduler.Tasks
{
	public partial class TaskSyncArtikel : TaskArtikel
	{
		/// <summary>
		/// Handles one variation. It returns early on null input, on direct-upload marketplaces,
		/// and on LazyAdd when the stored action is no longer needed. The real work runs inside
		/// callbacks, so the closing SetJob and log run once FilterInactive returns.
		/// </summary>
		private void HandleVako(VakoArtikel vako)
		{
			if (vako == null)
			{
				Log.Warning("Could not handle vako, vakoobject was null", Shop);
				return;
			}

			//Direkt vako
			if (marketplace.Supports(Features.UseDirektVakoUpload))
			{
				// With direct vako upload nothing is sent from here; the variation is only marked
				// successful in UVariant.
				Log.Info("Handle vako not needet anymore, because marketplace features direkt vako!", Shop);

				UVariant.Success(Unicorn, Shop, vako);

				return;
			}

			//Emulated Vako
			if (marketplace.Supports(Features.UseEmulatedVakoUpload) && !marketplace.Supports(Features.UseOriginalVako))
			{
				try
				{
					// A prefixed ShopId is replaced by the ShopArtId of the UArtikel row found for
					// this variation, so the rest of the method works with the stored id. Any
					// exception, including one from a null ShopId, is swallowed and leaves ShopId
					// unchanged.
					if (vako.ShopId.Contains("Uni2Raw-") || vako.ShopId.Contains("Uni2Raw-"))
					{
						var uArtikel = UArtikel.GetFromWawiId(Unicorn, Shop, vako);
						if (uArtikel != null)
						{
							vako.ShopId = uArtikel.ShopArtId;
						}
					}
				}
				catch { }
			} //Original Vako
			else
			{
				try
				{
					// This branch runs whenever emulated upload is unsupported or UseOriginalVako
					// is supported, and it looks the id up in UVariant instead of UArtikel.
					if (vako.ShopId.Contains("Uni2Raw-") || vako.ShopId.Contains("Uni2Raw-"))
					{
						var uVariant = UVariant.GetFromWawiId(Unicorn, Shop, vako);
						if (uVariant != null)
						{
							vako.ShopId = uVariant.ShopArtId;
						}
					}
				}
				catch { }
			}


            // The Assert callback further down also reassigns this local, because the lambda
            // captures it.
            string jobMessage = $"{nameof(HandleVako)}({vako})";

            Log.Verbose(jobMessage);
			SetJob(jobMessage);

			// QuickDelete skips filtering, detail loading and validation entirely, and deletes the
			// vako as it was passed in.
			if (_syncType == SyncType.QuickDelete)
			{
				Delete(vako);
				return;
			}

			//check if action is needet
			if (_syncType == SyncType.LazyAdd)
			{
				// LazyAdd checks the stored Add action in the table that matches the upload mode:
				// UArtikel for emulated uploads, UVariant otherwise. If the action is no longer
				// needed, the method exits before any details are loaded.
				if (marketplace.Supports(Features.UseEmulatedVakoUpload) && !marketplace.Supports(Features.UseOriginalVako))
				{
					if (UArtikel.ActionNotNeedetAnymore(Unicorn, Shop, vako, ActionValue.Add))
					{
						Log.ReleaseVerbose("HandleVako().syncType == LazyAdd => not needet anymore");
                        Log.Verbose($"~{nameof(HandleVako)}({vako})");
                        return;
					}
				} else
				if (UVariant.ActionNotNeededAnymore(Unicorn, Shop, vako, ActionValue.Add))
				{
					Log.ReleaseVerbose("HandleVako().syncType == LazyAdd => not needet anymore");
                    Log.Verbose($"~{nameof(HandleVako)}({vako})");
                    return;
				}
			}

			// FilterInactive gets two callbacks: this lambda for an active variation and
			// HandleInactiveVako for an inactive one.
			FilterInactive(vako, activeVako =>
			{
				Log.Transaction("active => {0}", vako);

                SetJob($"{Shop.Marketplace}: Load VakoDetails for {activeVako} on {_syncType}");

                // Fills activeVako from Wawi using the marketplace's languages, features, picture
                // limit and tax country. The new empty dictionary means no previously loaded
                // Artikel objects are supplied.
                TArtikel.LoadVakoDetails(Wawi,
					Unicorn,
					Shop,
					marketplace.AllowedLanguages,
					new Dictionary<long, Common.Artikel>(),
					activeVako,
					marketplace.SupportedFeatures,
					ShopSettings,
					marketplace.MaxPicturesOnMarketplace,
					marketplace.SteuerRelevantesLand);

				// Addons run after loading so they act on the filled variation.
				ApplyAddons(activeVako, false);

				// A DeepLConnector marketplace gets no upload. The Wawi shop entry is removed,
				// ShopId becomes the Wawi id, and both shop objects are suppressed for one day
				// (1440 minutes). The UVariant row is then marked successful with no action and
				// deleted. Modifiers and Assert are skipped.
				if (marketplace is DeepLConnector)
				{
					try
					{
						// A failure while removing the Wawi shop entry is only logged, so the rest
						// of this branch still runs.
						DatabaseConnector.DoWithWawi(Unicorn, Shop, wawi =>
						{
							TArtikelShop.DeleteArtikel(wawi,
								ShopSettings.ShopInsteadOfTrigger,
								activeVako.WawiId);
						});

					}
					catch (Exception ex)
					{
						Log.Warning(ex, Shop);
					}

					activeVako.ShopId = activeVako.WawiId.ToString();
					marketplace.Shop.SuppressMinutes = (int)TimeSpan.FromDays(1).TotalMinutes;
					Shop.SuppressMinutes = (int)TimeSpan.FromDays(1).TotalMinutes;

					UVariant.Success(Unicorn, Shop, activeVako, ActionValue.None);
					UVariant.Delete(Unicorn, Shop, activeVako);
					return;
				}

				// Modifiers come after addons and just before validation, and only for non-DeepL
				// marketplaces.
				ApplyModifier(activeVako, false);


				// Assert hands the validated variation to this callback. The error check inside it
				// uses the outer vako argument, not valid.
				Assert(Unicorn, activeVako, valid =>
				{
					Log.Verbose("valid => {0}", valid);
					// When errors are not handled, processing of this variation ends here with a
					// job message, and Next is never called.
					if (!ErrorsHandled(Unicorn, Shop, vako))
					{
						jobMessage = $"{valid} has unhandled errors";
                        Log.Verbose(jobMessage);
						SetJob(jobMessage);
						return;
					}

					switch (_syncType)
					{
						case SyncType.LazyAdd:
							//check missing cat on main-vako
							if (marketplace.Supports(Features.SetCategoryOnArticle) && valid.Kategorien.Count > 0)
							{
								// Here Next(valid) is not called directly. It is wrapped in a
								// CountDownAction created with 0, and CheckKategorien arms that
								// action after passing every category to CheckKategorie.
								CheckKategorien(valid, new CountDownAction(0, () => Next(valid)));
								return;
							}

							Next(valid);
							return;

						case SyncType.LazyRest:
							Next(valid);
							return;

						case SyncType.QuickRest:
							Next(valid);
							return;

						case SyncType.QuickRestPrio:
							Next(valid);
							return;

						default:
							// QuickDelete never reaches this switch because it returned before
							// FilterInactive, so only an unknown sync type lands here.
							throw new ArgumentOutOfRangeException();
					}
				});
			}, HandleInactiveVako);

			SetJob($"finished {nameof(HandleVako)}({vako})");
            Log.Verbose($"~{nameof(HandleVako)}({vako})");
        }

		/// <summary>
		/// Checks the interrupt flag first, then routes by _syncType: LazyAdd adds, the three rest
		/// kinds update through Set, and QuickDelete or any other value does nothing.
		/// </summary>
		private void Next(VakoArtikel vako)
		{
			CheckForInterruptFlag();

            string jobMessage = $"Next({vako})";

			Log.Verbose(jobMessage);
			SetJob(jobMessage);

			switch (_syncType)
			{
				case SyncType.LazyAdd:
					Add(vako);
					return;
				case SyncType.QuickRestPrio:
				case SyncType.QuickRest:
				case SyncType.LazyRest:
					Set(vako);
					return;
				case SyncType.QuickDelete:
					//ignore
					return;
				default:
					return;
			}
		}

		private void HandleInactiveVako(VakoArtikel vako)
		{
			Log.Verbose($"inactive => {vako}");
			SetJob($"inactive => {vako}");

			// Records an Inactive action for the variation in UVariant instead of uploading it.
			UVariant.CheckAction(Unicorn, Shop, vako, ActionValue.Inactive, false, true);
		}

		/// <summary>
		/// Uploads a new variation through AdddVako. For RestoreGtin marketplaces the Uni2Raw-
		/// prefix is stripped before the call and restored in the error callback. On success, a
		/// non-null shop id from the connector replaces ShopId; a null one leaves the stripped id
		/// in place.
		/// </summary>
		private void Add(VakoArtikel vako)
		{
			if (marketplace.Supports(Features.RestoreGtin))
			{
				vako.ShopId = vako.ShopId.Replace("Uni2Raw-", string.Empty);
			}
			
			CheckNoStockPolicyDefaultStock(vako);

			marketplace.AdddVako(vako.Parent,
				vako,
				shopId =>
				{
					if (shopId != null)
					{
						vako.ShopId = shopId;
					}

					Log.Info("Successfully addet Vako {0}", vako);
					SetJob($"Successfully addet Vako {vako}");

					UVariant.Success(Unicorn, Shop, vako);

					// C# gives && precedence over ||, so this reads UseEmulatedVakoUpload ||
					// (UseEmulatedVakoChildUpload && ForceEmulatedVakos).
					if (marketplace.Supports(Features.UseEmulatedVakoUpload) || marketplace.Supports(Features.UseEmulatedVakoChildUpload) && ShopSettings.ForceEmulatedVakos)
					{
						try
						{
							// A parent whose UArtikel row is not yet uploaded gets the placeholder
							// ShopId "emulatedVakoChilds" and is marked as a successful Add. The
							// Unicorn hash is included unless the connector handles hashes itself.
							var uArtikel = UArtikel.GetFromWawiId(Unicorn, Shop, vako.Parent);
							if (uArtikel != null && !uArtikel.IsUploaded())
							{
								vako.Parent.ShopId = "emulatedVakoChilds";

								var md5 = string.Empty;
								if (!marketplace.Supports(Features.Md5HashesHandledInConnector))
								{
									md5 = HashUtils.CalculateUnicornHash(vako.Parent);
								}

								UArtikel.Success(Unicorn,
									Shop,
									vako.Parent,
									md5,
									ActionValue.Add,
									true,
                                    $"{nameof(TaskSyncArtikel)}.{nameof(Add)}().{nameof(MarketplaceConnector.AdddVako)}().OnSuccess().VakoParent");
							}
						}
						catch (Exception ex)
						{
							Log.Warning(ex.Message, Shop);
						}

						try
						{
							// The variation's own UArtikel row is fetched or created, then marked
							// as a successful Add if it is not uploaded yet. Each block has its
							// own try, so a failure on the parent still lets this one run. The
							// hash is computed from vako.Parent.
							var uArtikel = UArtikel.GetOrCreate(Unicorn, Shop, vako);
							if (uArtikel != null && !uArtikel.IsUploaded())
							{
								var md5 = string.Empty;
								if (!marketplace.Supports(Features.Md5HashesHandledInConnector))
								{
									md5 = HashUtils.CalculateUnicornHash(vako.Parent);
								}

								UArtikel.Success(Unicorn, Shop, vako, md5, ActionValue.Add, true, $"{nameof(TaskSyncArtikel)}.{nameof(Add)}().{nameof(MarketplaceConnector.AdddVako)}().OnSuccess().Vako");
							}
						}
						catch (Exception ex)
						{
							Log.Warning(ex.Message, Shop);
						}
					}
				},
				errors =>
				{
					if (marketplace.Supports(Features.RestoreGtin) && !vako.ShopId.Contains("Uni2Raw-"))
					{
						vako.ShopId = $"Uni2Raw-{vako.ShopId}";
					}

					UVariant.Error(Unicorn, Shop, vako, errors);
					SetJob($"Errors on adding Vako {vako}: {errors.AsString()}");
					Log.Verbose("Errors on adding Vako {0}: {1}", vako, errors.AsString());

					//handle errors
					try
					{
                        var jobName = $"{nameof(TaskSyncArtikel)}.{nameof(Add)}(VakoArtikel)";

                        // Every matching limit check overwrites ShopSuppressUntil and saves the
                        // settings, so the last match wins. For example, errors carrying both
                        // QuarterHourApiLimitReached and WeeklyApiLimitReached end at now plus
                        // 10080 minutes, not 15.
                        if (errors.Any(e => e.Code == ItemError.Sonstiges.Kommunikation.QuarterHourApiLimitReached.Code))
						{
							var minutes = 15;
							ShopSettings.ShopSuppressUntil = DateTime.Now.AddMinutes(minutes);
                            SettingsConnector.SaveSettings(Unicorn, jobName, Shop, ShopSettings, true);
						}

						if (errors.Any(e => e.Code == ItemError.Sonstiges.Kommunikation.ApiLimitReached.Code))
						{
							// One day converts to 1440 minutes.
							var minutes = (int)TimeSpan.FromDays(1).TotalMinutes;
							ShopSettings.ShopSuppressUntil = DateTime.Now.AddMinutes(minutes);
                            SettingsConnector.SaveSettings(Unicorn, jobName, Shop, ShopSettings, true);
						}

						if (errors.Any(e => e.Code == ItemError.Sonstiges.Kommunikation.DailyApiLimitReached.Code))
						{
							var minutes = (int)TimeSpan.FromDays(1).TotalMinutes;
							ShopSettings.ShopSuppressUntil = DateTime.Now.AddMinutes(minutes);
                            SettingsConnector.SaveSettings(Unicorn, jobName, Shop, ShopSettings, true);
						}

						if (errors.Any(e => e.Code == ItemError.Sonstiges.Kommunikation.WeeklyApiLimitReached.Code))
						{
							// Seven days convert to 10080 minutes.
							var minutes = (int)TimeSpan.FromDays(7).TotalMinutes;
							ShopSettings.ShopSuppressUntil = DateTime.Now.AddMinutes(minutes);
                            SettingsConnector.SaveSettings(Unicorn, jobName, Shop, ShopSettings, true);
                        }

						if (errors.Any(e => e.Code == ItemError.Sonstiges.Kommunikation.MonthlyApiLimitReached.Code))
						{
							var minutes = (int)TimeSpan.FromDays(217).TotalMinutes;
							ShopSettings.ShopSuppressUntil = DateTime.Now.AddMinutes(minutes);
                            SettingsConnector.SaveSettings(Unicorn, jobName, Shop, ShopSettings, true);
                        }
					}
					catch (Exception ex)
					{
						Log.Warning(ex, Shop);
					}
				});
		}

		/// <summary>
		/// Updates an existing variation through SettVako, loading its pictures first. The handling
		/// of the RestoreGtin prefix matches Add.
		/// </summary>
		private void Set(VakoArtikel vako)
		{
			if (marketplace.Supports(Features.RestoreGtin))
			{
				vako.ShopId = vako.ShopId.Replace("Uni2Raw-", string.Empty);
			}

			LoadVakoBilder(vako);

			CheckNoStockPolicyDefaultStock(vako);

			marketplace.SettVako(vako.Parent,
				vako,
				shopId =>
				{
					if (shopId != null)
					{
						// A returned shop id of "deleted" ends the success callback at once, so no
						// UVariant or UArtikel row is touched.
						if (shopId.Equals("deleted"))
						{
							return;
						}

						vako.ShopId = shopId;
					}

					UVariant.Success(Unicorn, Shop, vako);

					Log.Info("Successfully set Vako {0}", vako);
					SetJob($"Successfully set Vako {vako}");

					//check artikel
					try
					{
						// Unlike in Add, the parent check runs for every marketplace, not only in
						// emulated mode, and it records a Mod action.
						var uArtikel = UArtikel.GetFromWawiId(Unicorn, Shop, vako.Parent);
						if (uArtikel != null && !uArtikel.IsUploaded())
						{
							vako.Parent.ShopId = "emulatedVakoChilds";

							var md5 = string.Empty;
							if (!marketplace.Supports(Features.Md5HashesHandledInConnector))
							{
								md5 = HashUtils.CalculateUnicornHash(vako.Parent);
							}

							UArtikel.Success(Unicorn,
								Shop,
								vako.Parent,
								md5,
								ActionValue.Mod,
								true,
								$"{nameof(TaskSyncArtikel)}.{nameof(Set)}().{nameof(MarketplaceConnector.SettVako)}().VakoParent");
						}
					}
					catch (Exception ex)
					{
						Log.Warning(ex.Message, Shop);
					}

					if (marketplace.Supports(Features.UseEmulatedVakoUpload) || marketplace.Supports(Features.UseEmulatedVakoChildUpload) && ShopSettings.ForceEmulatedVakos)
					{
						try
						{
							var uArtikel = UArtikel.GetOrCreate(Unicorn, Shop, vako);
							// Here the variation's row is marked successful whenever it exists,
							// even if it was already uploaded, and the action recorded is Mod.
							if (uArtikel != null)
                            {
                                var md5 = string.Empty;
                                if (!marketplace.Supports(Features.Md5HashesHandledInConnector))
                                {
                                    md5 = HashUtils.CalculateUnicornHash(vako.Parent);
                                }

                                UArtikel.Success(Unicorn, Shop, vako, md5, ActionValue.Mod, true, $"{nameof(TaskSyncArtikel)}.{nameof(Set)}().{nameof(MarketplaceConnector.SettVako)}().Vako");
							}
						}
						catch (Exception ex)
						{
							Log.Warning(ex.Message, Shop);
						}
					}
				},
				errors =>
				{
					// Whether any error is VariantNotFound is passed to UVariant.Error as a
					// separate flag.
					var notFound = errors.Any(error => error.Code == ItemError.Artikel.Varianten.VariantNotFound.Code);
					if (marketplace.Supports(Features.RestoreGtin) && !vako.ShopId.Contains("Uni2Raw-"))
					{
						vako.ShopId = $"Uni2Raw-{vako.ShopId}";
					}

					UVariant.Error(Unicorn, Shop, vako, errors, notFound);
					SetJob($"Errors on adding Vako {vako}: {errors.AsString()}");
					Log.Verbose("Errors on adding Vako {0}: {1}", vako, errors.AsString());

					//handle errors
					try
					{
                        var jobName = $"{nameof(TaskSyncArtikel)}.{nameof(Set)}(VakoArtikel)";

                        if (errors.Any(e => e.Code == ItemError.Sonstiges.Kommunikation.QuarterHourApiLimitReached.Code))
						{
							var minutes = 15;
							ShopSettings.ShopSuppressUntil = DateTime.Now.AddMinutes(minutes);
                            SettingsConnector.SaveSettings(Unicorn, jobName, Shop, ShopSettings, true);
						}

						if (errors.Any(e => e.Code == ItemError.Sonstiges.Kommunikation.ApiLimitReached.Code))
						{
							var minutes = (int)TimeSpan.FromDays(1).TotalMinutes;
							ShopSettings.ShopSuppressUntil = DateTime.Now.AddMinutes(minutes);
                            SettingsConnector.SaveSettings(Unicorn, jobName, Shop, ShopSettings, true);
						}

						if (errors.Any(e => e.Code == ItemError.Sonstiges.Kommunikation.DailyApiLimitReached.Code))
						{
							var minutes = (int)TimeSpan.FromDays(1).TotalMinutes;
							ShopSettings.ShopSuppressUntil = DateTime.Now.AddMinutes(minutes);
                            SettingsConnector.SaveSettings(Unicorn, jobName, Shop, ShopSettings, true);
						}

						if (errors.Any(e => e.Code == ItemError.Sonstiges.Kommunikation.WeeklyApiLimitReached.Code))
						{
							var minutes = (int)TimeSpan.FromDays(7).TotalMinutes;
							ShopSettings.ShopSuppressUntil = DateTime.Now.AddMinutes(minutes);
                            SettingsConnector.SaveSettings(Unicorn, jobName, Shop, ShopSettings, true);
                        }

						if (errors.Any(e => e.Code == ItemError.Sonstiges.Kommunikation.MonthlyApiLimitReached.Code))
						{
							var minutes = (int)TimeSpan.FromDays(217).TotalMinutes;
							ShopSettings.ShopSuppressUntil = DateTime.Now.AddMinutes(minutes);
                            SettingsConnector.SaveSettings(Unicorn, jobName, Shop, ShopSettings, true);
                        }
					}
					catch (Exception ex)
					{
						Log.Warning(ex, Shop);
					}
				});
		}

		/// <summary>
		/// Removes the variation through DeleteeVako. Failures go to CouldNotDelete, and success
		/// clears the tracking rows.
		/// </summary>
		private void Delete(VakoArtikel vako)
		{
			if (marketplace.Supports(Features.RestoreGtin))
			{
				vako.ShopId = vako.ShopId.Replace("Uni2Raw-", string.Empty);
			}

			marketplace.DeleteeVako(vako.Parent,
				vako,
				_ =>
				{
					UVariant.Delete(Unicorn, Shop, vako);

					// In emulated mode the variation's UArtikel row is deleted when
					// ShopInsteadOfTrigger is zero or more. Otherwise the row is kept and marked
					// successful with no action, suppressed.
					if (marketplace.Supports(Features.UseEmulatedVakoUpload) || marketplace.Supports(Features.UseEmulatedVakoChildUpload) && ShopSettings.ForceEmulatedVakos)
					{
						if (ShopSettings.ShopInsteadOfTrigger >= 0)
						{
							UArtikel.Delete(Unicorn, Shop, vako);
						}
						else
						{
							UArtikel.Success(Unicorn, Shop, vako, string.Empty, ActionValue.None, suppress: true, $"{nameof(TaskSyncArtikel)}.{nameof(Delete)}().{nameof(MarketplaceConnector.DeleteeVako)}().OnSuccess()");
						}
					}

					//delete ref dummy vako
					if (UVariant.Count(Unicorn, Shop, vako.Parent, StatusValue.NotFound, StatusValue.NeedsDelete) == 0)
					{
						// Runs only when UVariant.Count for the parent with the NotFound and
						// NeedsDelete statuses returns zero.
						UVariant.Delete(Unicorn, Shop, vako.Parent);
					}

					Log.Info("Successfully deleted Vako {0}", vako);
					SetJob($"Successfully deleted Vako {vako}");
				},
				error => CouldNotDelete(vako, error));
		}

		/// <summary>
		/// Passes each category to CheckKategorie with the same CountDownAction. Before each one it
		/// checks the interrupt flag and throttles the CPU.
		/// </summary>
		private void CheckKategorien(Common.Artikel artikel, CountDownAction countDownAction)
		{
			string jobMessage = $"CheckKategorien({artikel})";

			Log.Verbose(jobMessage);
			SetJob(jobMessage);

			foreach (var kategorie in artikel.Kategorien)
			{
				CheckForInterruptFlag();
				ProcessUtilsSettings.CheckAndThrottleCPU();
				CheckKategorie(kategorie, countDownAction);
			}

			jobMessage = "finished " + jobMessage;
			Log.Verbose(jobMessage);
			SetJob(jobMessage);

			// Arming comes only after the loop. With no categories only this step runs, though
			// HandleVako calls this method only when Kategorien.Count is above zero.
			countDownAction.Arm();
		}
	}
}
