/*
 * Runs one article synchronisation pass for a shop, between the Wawi database and a marketplace
 * connector, with addon connectors running alongside. OnCreate builds the Jtl and marketplace
 * connectors, raises the shared ArticleSyncActive counter and starts the addons. DoWork maps the
 * sync type to one or two actions and hands each to Check. Check walks the scheduled articles and
 * then the scheduled variation items through callbacks from the Jtl connector. OnDestroy stops the
 * addons, lowers the counter and releases the licence connection and the marketplace. The jtl,
 * marketplace and addons fields are filled in OnCreate and read by the later steps, so OnCreate
 * must run before DoWork; most steps catch and log their own exceptions so one failure does not
 * stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Draderel.Addon;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Marketplace.DeepL;
using Draderel.Utils;
using Draderel.Wawi.JTL;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Scheduler.Tasks
{
	public partial class TaskSyncArtikel : TaskArtikel
	{
		/// <summary>
		/// Used in the task identifier and in the OnCreate log lines.
		/// </summary>
		private const string CurrentTaskName = "TaskSyncArtikel";

		/// <summary>
		/// Set by CreateJtlConnector and stays null if JtlConnector.Create threw. The Jtl fetches
		/// in the Check passes then throw, and Check logs the error.
		/// </summary>
		private JtlConnector jtl;
		/// <summary>
		/// Set by CreateMarcetplaceConnector and stays null if MarketplaceConnectors.Create threw.
		/// Later calls on it then throw and are logged by the catches in
		/// CreateMarcetplaceConnector, Check and DoWork; OnDestroy skips it through the
		/// null-conditional call.
		/// </summary>
		private MarketplaceConnector marketplace;
		private List<AddonConnector> addons;

		private Template template;

		/// <summary>
		/// Chooses the actions in DoWork, whether HandleRest deletes categories, and the last
		/// argument of the variation fetch.
		/// </summary>
		private readonly SyncType _syncType;

		/// <summary>
		/// When set, it is passed to both Jtl fetches, and its suppress and manual deletion entries
		/// are cleared before each pass. It also makes HandleRest skip the category deletion.
		/// </summary>
		public Common.Artikel CustomArtikel { get; set; }

		/// <summary>
		/// Chains to the split constructor with a ModuloSplit built from 1 and 0, the values the
		/// logs show as mod and id.
		/// </summary>
		public TaskSyncArtikel(SyncType syncType, UShop shop, ShopSettings shopSettings, ApplicationSettings applicationSettings)
			: this(syncType, shop, shopSettings, applicationSettings, new ModuloSplit(1, 0))
		{
		}

		/// <summary>
		/// Only read in CreateJtlConnector, to get the licence e-mail as a fallback mail recipient;
		/// OnDestroy disposes it.
		/// </summary>
		private readonly DatabaseConnector _licence = new DatabaseConnector(new Common.Database.Licence.LicenceLogin());

		public TaskSyncArtikel(SyncType syncType, UShop shop, ShopSettings shopSettings, ApplicationSettings applicationSettings, ModuloSplit split)
			: base(shop, shopSettings, applicationSettings, split)
		{
			// Combines the shop id, split and sync type, so tasks for the same shop with a
			// different split or sync type get different identifiers.
			TaskIdentifierName = $"{CurrentTaskName}.shop={shop.Id}.split={split}.syncType={syncType}";

			Log.Verbose("ctor " + TaskIdentifierName);

			_syncType = syncType;
			Group = shop;
		}

		/// <summary>
		/// Each stage has its own try, so a failure in the base setup, the settings or the addons
		/// is logged and the following stages still run.
		/// </summary>
		public override void OnCreate()
		{
			Log.Verbose($"Started OnCreate() of {CurrentTaskName} with syncType = {_syncType},\r\nmoduloSplit = (mod: {Split.Modulo} / id: {Split.Id}) for shop {Shop}");

			try
			{
				base.OnCreate();
			}
			catch (Exception e)
			{
				Log.Error("Error on creating base (TaskArtikel)");
				Log.Error(e);
			}

			CreateJtlConnector();

			CreateMarcetplaceConnector();

			try
			{
				// Raised once per task here and lowered in OnDestroy, which lowers it only while
				// the stored value is above zero.
				ApplicationSettings.ArticleSyncActive++;

				// Copies the application-wide RemoveTransparency value into this shop's settings
				// for the run.
				ShopSettings.RemoveTransparency = ApplicationSettings.RemoveTransparency;

				ApplicationSettings.Save(ApplicationSettings, nameof(Worker) + "::" + nameof(TaskSyncArtikel), false);
			}
			catch (Exception e)
			{
				Log.Error("Error on processing application settings");
				Log.Error(e);
			}

			try
			{
				addons = AddonConnector.GetAllAddons(Shop, ShopSettings);
			}
			catch (Exception e)
			{
				Log.Error("Error on getting marketplace addons");
				Log.Error(e);
			}

			try
			{
				// When GetAllAddons threw, addons is null. This loop then fails and its error is
				// logged, and OnDestroy skips the missing list.
				foreach (AddonConnector addon in addons)
				{
					try
					{
						addon.OnCreate(Wawi, Unicorn);
					}
					catch (Exception e)
					{
						// A blank addon name is logged as "unknown".
						var name = addon.Name;
						if (string.IsNullOrWhiteSpace(name))
						{
							name = "unknown";
						}

						Log.Error("Error on creating addonConnector: " + name);
						Log.Error(e);
					}
				}
			}
			catch (Exception e)
			{
				Log.Error("Error on looping through addons");
				Log.Error(e);
			}

			Log.Verbose($"Finished OnCreate() of {CurrentTaskName} with syncType = {_syncType}, moduloSplit = (mod: {Split.Modulo} / id: {Split.Id}) for shop {Shop}");
		}

		/// <summary>
		/// The three steps are guarded separately. If creation throws, marketplace stays null, and
		/// the next two steps fail with a logged error instead of stopping OnCreate.
		/// </summary>
		private void CreateMarcetplaceConnector()
		{
			try
			{
				marketplace = Marketplace.MarketplaceConnectors.Create(Shop);
				marketplace.OnCreate();
			}
			catch (Exception e)
			{
				Log.Error("Error on creating marketplace connector");
				Log.Error(e);
			}

			try
			{
				// Copies the marketplace's SuppressMinutes onto the shop object.
				Shop.SuppressMinutes = marketplace.SuppressMinutes;
			}
			catch (Exception e)
			{
				Log.Error("Error on creating suppressMinutes");
				Log.Error(e);
			}

			try
			{
				marketplace.CheckUploadedArticleCount();
			}
			catch (Exception e)
			{
				Log.Error("Error on checking marketplace uploaded article count");
				Log.Error(e);
			}
		}

		/// <summary>
		/// If creating the connector throws but the Wawi version check passes, the error is only
		/// logged. If the version check fails, the shop is deactivated and saved, a GUI notice is
		/// set and a warning mail is sent.
		/// </summary>
		private void CreateJtlConnector()
		{
			try
			{
				jtl = JtlConnector.Create(Wawi, Shop);
			}
			catch (Exception e)
			{
				if (TVersion.CheckWawiVersion(Wawi))
				{
					Log.Error("Error on creating jtlConnector");
					Log.Error(e);
					return;
				}

				try
				{
					Log.Warning("Wawi Version is wrong!");

					ShopSettings.ShopAktiv = false;
					ShopSettings.Save(Unicorn, Shop, ShopSettings, nameof(Worker) + "::" + nameof(TaskSyncArtikel), true);
					ApplicationSettings.SetGuiNotification(string.Format("Shop {0}(Marktplatz: {1}) wurde deaktivert,\r\nda die Wawi Version unpassend ist.", Shop.Name, Shop.Marketplace));

					// Loaded fresh from Unicorn to read the warning mail address.
					var appSettings = ApplicationSettings.Load(Unicorn);
					var userMail = string.Empty;
					try
					{
						// The licence e-mail is the recipient of last resort. Any read failure,
						// including a database error, leaves it empty.
						var licence = _licence.Select<ULicence>().ExecuteFirst();
						if (!(licence is null))
						{
							userMail = Crypter.Decrypt(licence.EMail);
						}
					}
					catch (ThreadAbortException)
					{
						// Thread.ResetAbort cancels the pending abort, so the deactivation mail is
						// still prepared.
						Thread.ResetAbort();
					}
					catch (DatabaseException)
					{
						userMail = string.Empty;
					}
					catch (Exception)
					{
						userMail = string.Empty;
					}

					var plain = string.Format(MailPlainTemplate, Shop.Marketplace, ShopSettings.ShopName);

					var html = string.Format(MailHtmlTemplate, Shop.Marketplace, ShopSettings.ShopName);

					var mails = new List<string>();
					// With semicolons, each part containing "@" is trimmed and kept. For example,
					// two addresses followed by a trailing ";" give two recipients, and the empty
					// last part is dropped.
					if (appSettings.MailWarningMail.Contains(";"))
					{
						foreach (var split in appSettings.MailWarningMail.Split(';'))
						{
							if (split.Contains("@"))
							{
								mails.Add(split.Replace(";", string.Empty).Trim());
							}
						}
					}
					else if (appSettings.MailWarningMail.Trim().HasContent() &&
					         appSettings.MailWarningMail.Contains("@"))
					{
						mails.Add(appSettings.MailWarningMail);
					}
					else
					{
						// Falls back to the licence e-mail, which is empty when it could not be
						// read.
						mails.Add(userMail);
					}

					// The list can be empty only on the semicolon path, when no part contains "@";
					// the other two branches always add one entry.
					if (mails.Count > 0)
					{
						var mailer = new Mailer
						{
							@from = "noreply@contoso.example",
							to = mails,
							subject = "unicorn 2 - Wawi Version unpassend (zu alt / zu neu): " + Shop.Marketplace + ", Shop: " + ShopSettings.ShopName,
							textPlain = plain,
							server = "mailout.contoso.example",
							port = 587,
							login = "<SMTP_LOGIN>",
							pass = "<SMTP_PASSWORD>"
						};
						// The greeting is passed separately from the HTML body, which is why the
						// HTML template has no greeting of its own.
						mailer.GenerateHtmlFromTemplate("Sehr geehrter Anwender, sehr geehrte Anwenderin,", html);
						mailer.Send();
					}
				}
				catch (Exception ex)
				{
					// Any failure while deactivating or mailing is logged as a warning and not
					// rethrown.
					Log.Warning(ex);
				}
			}
		}

		/// <summary>
		/// The placeholders take the marketplace and the shop name, filled in CreateJtlConnector.
		/// </summary>
		private const string MailPlainTemplate = "Sehr geehrter Anwender, sehr geehrte Anwenderin,\r\n\r\n" + "wir möchten Sie hiermit informieren, dass unicorn 2 den nachfolgenden Shop deaktiviert hat,\r\n" + "da die Wawi Version zu alt, bzw. zu neu für unicorn 2 ist:\r\n" + "\r\n" + "Marktplatz: {0}, Shop: {1}\r\n" + "\r\n" + "Um den betroffenen Marktplatzshop weiterhin mit unicorn 2 abgleichen zu können,\r\n" + "öffnen Sie die unicorn 2 Konfigurationsoberfläche und wählen den betroffenen Marktplatzshop links\r\n" + "im Menü aus, um nähere Informationen zum updaten, bzw. downgraden der Wawi zu erhalten.\r\n" + "\r\n" +
		                                   "Hinweis: Wenn die Wawi Datenbank gehostet sein sollte, prüfen Sie bitte auch Ihre Internetverbindung,\r\n" +
		                                   "bzw. fragen Sie bei Ihrem Hoster nach ob es innerhalb der letzten 6 Stunden bekannte Probleme\r\n" +
		                                   "gegeben hat und leiten Sie ihm ggf. diese E-Mail weiter.\r\n\r\n" + "Mit freundlichen Grüßen\r\nund den besten Wünschen,\r\n\r\ncontoso";

		private const string MailHtmlTemplate = "wir möchten Sie hiermit informieren, dass unicorn 2 den nachfolgenden Shop deaktiviert hat, da die Wawi Version zu alt, bzw. zu neu für unicorn 2 ist:<br><br>\r\n" + "Marktplatz: {0}, Shop: {1}<br><br>\r\n" + "Um den betroffenen Marktplatzshop weiterhin mit unicorn 2 abgleichen zu können, öffnen Sie die unicorn 2 Konfigurationsoberfläche und wählen den betroffenen Marktplatzshop links im Menü aus, um nähere Informationen zum updaten, bzw. downgraden der Wawi zu erhalten.<br><br>\r\n" + "Hinweis: Wenn die Wawi Datenbank gehostet sein sollte, prüfen Sie bitte auch Ihre Internetverbindung, bzw. fragen Sie bei Ihrem Hoster nach ob es innerhalb der letzten 6 Stunden bekannte Probleme gegeben hat und leiten Sie ihm ggf. diese E-Mail weiter.";

		/// <summary>
		/// Returns the number of items finished across all passes, or -1 when the Wawi version
		/// check fails. Other exceptions are logged and the partial count is returned, while thread
		/// interrupts and aborts are rethrown before SetJob("finished").
		/// </summary>
		protected override int DoWork()
		{
			var done = 0;

			try
			{
				Log.Method();

				if (!TVersion.CheckWawiVersion(Wawi))
				{
					return -1;
				}

				Log.Verbose("Getting Artikel from wawi");

				switch (_syncType)
				{
					case SyncType.Full:
						// Only a full sync passes this flag; it is true when the marketplace does
						// not support FilterUnreleasedArts. The other sync types use the overload
						// that passes false.
						var filterUnreleased = !marketplace.Supports(Features.FilterUnreleasedArts);
						done += Check(ActionValue.Full, filterUnreleased);
						break;
					case SyncType.Price:
						done += Check(ActionValue.Price);
						break;
					case SyncType.Stock:
						// A stock sync runs two passes, and their counts are added.
						done += Check(ActionValue.UpdateStock);
						done += Check(ActionValue.UpdateSoldStock);
						break;
					case SyncType.Images:
						done += Check(ActionValue.UpdatePictures);
						break;
					case SyncType.Meta:
						done += Check(ActionValue.UpdateMeta);
						break;
					// The kinds the services start: each works the articles scheduled with its action.
					case SyncType.LazyAdd:
						done += Check(ActionValue.Add);
						break;
					case SyncType.LazyRest:
						done += Check(ActionValue.Mod);
						break;
					case SyncType.QuickRest:
						done += Check(ActionValue.ModQuick);
						break;
					case SyncType.QuickRestPrio:
						done += Check(ActionValue.ModQuickPrio);
						break;
					case SyncType.QuickDelete:
						done += Check(ActionValue.Del);
						break;
					default:
						// An unknown sync type lands in the general catch below, so it is logged
						// and DoWork returns 0.
						throw new ArgumentOutOfRangeException();
				}

				// HandleRest and Finish run only when the chosen passes did not throw past Check.
				HandleRest();

				CheckForInterruptFlag();

				Log.Verbose(nameof(marketplace.Finish) + "()");
				marketplace.Finish();
			}
			catch (ThreadInterruptedException)
			{
				throw;
			}
			catch (ThreadAbortException)
			{
				throw;
			}
			catch (Exception e)
			{
				Log.Error(e);
			}

			SetJob("finished");

			Log.Verbose("Returning {0}", done);

			return done;
		}

		private int Check(ActionValue action)
		{
			return Check(action, false);
		}

		/// <summary>
		/// Runs the article pass, then the variation pass, flushing the marketplace after each. Any
		/// exception is logged and not rethrown, and the sum up to that point is returned.
		/// </summary>
		private int Check(ActionValue action, bool filterUnreleased)
		{
			var done = 0;

			Log.Method();

			try
			{
				done += CheckScheduledArtikel(action, filterUnreleased);
				marketplace.Flush();

				done += CheckScheduledVakos(action, filterUnreleased);
				marketplace.Flush();

				marketplace.Flush();
			}
			catch (Exception e)
			{
				Log.Error(e);
			}

			SetJob("finished check");

			return done;
		}

		/// <summary>
		/// Counts the articles passed to OnArtikelFinished. The Jtl connector calls back once per
		/// scheduled article, once per inactive article, and on fetch errors;
		/// MaxPicturesOnMarketplace and SteuerRelevantesLand come from the marketplace.
		/// </summary>
		private int CheckScheduledArtikel(ActionValue action, bool filterUnreleased)
		{
			var count = 0;

			SetJob("check scheduled artikel");

			// entferne suppress von einem CustomArtikel
			try
			{
				// Clears a suppress mark and manual deletion entry for CustomArtikel on both its
				// article and variation record, so it is processed even if it was held back.
				// CheckScheduledVakos repeats this.
				if (!(CustomArtikel is null))
				{
					var artikel = UArtikel.GetFromWawiId(Unicorn, Shop, CustomArtikel);
					if (!(artikel is null))
					{
						UArtikel.RemoveSuppress(Unicorn, artikel, Shop);
						UDeletionQueue.DeleteManually(Unicorn, Shop, artikel);
					}

					var vako = UVariant.GetFromWawiId(Unicorn, Shop, CustomArtikel);
					if (!(vako is null))
					{
						UVariant.RemoveSuppress(Unicorn, vako, Shop);
						UDeletionQueue.DeleteManually(Unicorn, Shop, vako);
					}
				}
			}
			catch (Exception e)
			{
				Log.Warning(e, Shop);
			}

			jtl.GetArtikel(Wawi, Unicorn, marketplace.AllowedLanguages, marketplace.SupportedFeatures, filterUnreleased, Split, action, CustomArtikel, (artikel) =>
			{
				ProcessUtilsSettings.CheckAndThrottleCPU();
				CheckForInterruptFlag();

				var log = $"{Shop.Marketplace}: Found article {artikel} for {action}";
				SetJob(log);
				var inProgressSet = false;

				try
				{
					// An article already in progress is counted as finished without any work.
					if (UArtikel.IsArtikelInProgress(Unicorn, Shop, artikel))
					{
						log = $"{Shop.Marketplace}.{action}: {artikel} already in progress";
						Log.Info(log);
						SetJob(log);

						// notify the marketplace connector, that everything is fine with this artikel
						count++;
						marketplace.OnArtikelFinished();
						Log.Verbose("OnArtikelFinished()", artikel);
						CheckForInterruptFlag();
					}
					else
					{
						// The in-progress mark is removed again when this article is left, also
						// after an early return or an exception.
						UArtikel.SetArtikelInProgress(Unicorn, Shop, artikel);
						inProgressSet = true;

						var handledEmulated = false;

						if (artikel.Emulated)
						{
							// handle emulated artikel
							var processEmulated = true;

							// && binds tighter than ||, so this reads (SupportsSome(VakoOnly) or
							// (EmulatedVakoWithoutVakoParent and ForceEmulatedVakos)) and not
							// NoVakoChildListing. For example, a VakoOnly marketplace with
							// NoVakoChildListing false skips the emulated handling and goes on to
							// HandleArtikel.
							if ((marketplace.SupportsSome(Features.VakoOnly) || marketplace.Supports(Features.EmulatedVakoWithoutVakoParent) && ShopSettings.ForceEmulatedVakos) && !ShopSettings.NoVakoChildListing)
							{
								processEmulated = false;
							}

							if (processEmulated)
							{
								// The prefix is added only once, so a ShopId that already has it
								// is not prefixed again.
								if (!(artikel.ShopId).StartsWith("Emulated-"))
								{
									artikel.ShopId = "Emulated-" + artikel.ShopId;
								}

								// The emulated article is recorded as a success with
								// ActionValue.None, without HandleArtikel.
								UArtikel.Success(Unicorn, Shop, artikel, string.Empty, ActionValue.None, true, "TaskSyncArtikel.CheckScheduledArtikel().Emulated");

								log = $"{Shop.Marketplace}: Handled {action} {artikel} (emulated)";
								Log.Info(log);
								SetJob(log);

								handledEmulated = true;
							}
						}

						if (!handledEmulated)
						{
							// get over vakos
							if (artikel.IsVakoParent)
							{
								// A variation parent is rejected when the marketplace takes only
								// children. The early return skips the count and OnArtikelFinished;
								// the in-progress mark is still removed. DeepL is exempt because
								// it translates the parent text.
								if (marketplace.Supports(Features.VakoOnly) && ShopSettings.ForceEmulatedVakos && !(marketplace is DeepLConnector))
								{
									// An early return here also skips the per-article flush below.
									UArtikel.Error(Unicorn, Shop, artikel, ItemError.Artikel.Varianten.VariantParentNotAllowed.ToList());
									return;
								}

								if (marketplace.Supports(Features.EmulatedVakoWithoutVakoParent) && ShopSettings.ForceEmulatedVakos && !(marketplace is DeepLConnector))
								{
									UArtikel.Error(Unicorn, Shop, artikel, ItemError.Artikel.Varianten.VariantParentNotAllowed.ToList());
									return;
								}
							}

							// handle article
							HandleArtikel(artikel, action);

							log = $"{Shop.Marketplace}: Handled {action} {artikel}";
							Log.Info(log);
							SetJob(log);
						}

						// The mark is removed and the flag cleared before counting, so the finally
						// block does not remove it a second time.
						UArtikel.RemoveArtikelInProgress(Unicorn, Shop, artikel);
						inProgressSet = false;

						// notify the marketplace connector, that everything is fine with this artikel
						count++;
						marketplace.OnArtikelFinished();
						Log.Verbose("OnArtikelFinished()", artikel);
						CheckForInterruptFlag();
					}
				}
				catch (ThreadInterruptedException)
				{
					throw;
				}
				catch (Exception exc)
				{
					Log.Error("Could not handle {0}", artikel);
					Log.Error(exc);
				}
				finally
				{
					// Runs only when the removal above was not reached, meaning after an early
					// return or an exception.
					if (inProgressSet)
					{
						try
						{
							UArtikel.RemoveArtikelInProgress(Unicorn, Shop, artikel);
						}
						catch (Exception removeExc)
						{
							Log.Error(removeExc);
						}
					}
				}

				// flush marketplace, if the marketplace should flush after every artikel
				if (marketplace.Supports(Features.FlushEveryArtikel))
				{
					marketplace.Flush();
				}
			}
			, (inactiveArtikel) =>
			{
				ProcessUtilsSettings.CheckAndThrottleCPU();
				CheckForInterruptFlag();

				// handle inactive artikel
				HandleInactiveArtikel(inactiveArtikel);
			}, (e) =>
				{
					CheckForInterruptFlag();
					Log.Error("Error on fetching artikel");
					Log.Error(e);
				}, marketplace.MaxPicturesOnMarketplace, marketplace.SteuerRelevantesLand);

			SetJob("finished check scheduled artikel");

			return count;
		}

		/// <summary>
		/// Skipped entirely, returning 0, when the marketplace handles variation items directly.
		/// Unlike the article pass, it sets no in-progress mark. The last fetch argument is true
		/// only for a full sync.
		/// </summary>
		private int CheckScheduledVakos(ActionValue action, bool filterUnreleased)
		{
			var count = 0;

			SetJob("check scheduled vakos");

			if (marketplace.Supports(Features.DirectVakoHandlingWithoutEmulatedParent))
			{
				SetJob("finished check scheduled vakos, because marketplace features direct vako!");
				return count;
			}

			// entferne suppress von einem CustomArtikel
			try
			{
				if (!(CustomArtikel is null))
				{
					var artikel = UArtikel.GetFromWawiId(Unicorn, Shop, CustomArtikel);
					if (!(artikel is null))
					{
						UArtikel.RemoveSuppress(Unicorn, artikel, Shop);
						UDeletionQueue.DeleteManually(Unicorn, Shop, artikel);
					}

					var vako = UVariant.GetFromWawiId(Unicorn, Shop, CustomArtikel);
					if (!(vako is null))
					{
						UVariant.RemoveSuppress(Unicorn, vako, Shop);
						UDeletionQueue.DeleteManually(Unicorn, Shop, vako);
					}
				}
			}
			catch (Exception e)
			{
				Log.Warning(e, Shop);
			}

			jtl.GetVakoArtikel(Wawi, Unicorn, marketplace.AllowedLanguages, marketplace.SupportedFeatures, filterUnreleased, Split, action, CustomArtikel, (vako) =>
			{
				ProcessUtilsSettings.CheckAndThrottleCPU();
				CheckForInterruptFlag();

				try
				{
					HandleVako(vako);

					var log = $"Handled {vako}";
					Log.Verbose(log);
					SetJob(log);

					// notify the marketplace connector, that everything is fine with this artikel
					count++;
					marketplace.OnArtikelFinished();
					Log.Verbose("OnArtikelFinished()", vako);
					CheckForInterruptFlag();
				}
				catch (ThreadInterruptedException)
				{
					throw;
				}
				catch (Exception exc)
				{
					Log.Error("Could not handle {0}", vako);
					Log.Error(exc);
				}

				// flush marketplace, if the marketplace should flush after every artikel
				if (marketplace.Supports(Features.FlushEveryArtikel))
				{
					marketplace.Flush();
				}
			}, (inactiveArtikel) =>
			{
				ProcessUtilsSettings.CheckAndThrottleCPU();
				CheckForInterruptFlag();

				// handle inactive artikel
				HandleInactiveArtikel(inactiveArtikel);
			}, (e) =>
				{
					Log.Error("Error on fetching artikel");
					Log.Error(e);
					CheckForInterruptFlag();
				}, marketplace.MaxPicturesOnMarketplace, marketplace.SteuerRelevantesLand, _syncType == SyncType.Full);

			SetJob("finished check scheduled vakos");

			return count;
		}

		/// <summary>
		/// Stops the addons first, then lowers the counter, disposes the licence connection and the
		/// marketplace, and calls the base last. A missing addon list is treated as empty.
		/// </summary>
		public override void OnDestroy()
		{
			foreach (var addon in addons ?? new List<AddonConnector>())
			{
				try
				{
					addon.OnDestroy(Wawi, Unicorn);
				}
				catch (Exception e)
				{
					Log.Error(e);
				}
			}

			// Reloaded from Unicorn, so the decrement applies to the stored value rather than the
			// in-memory one raised in OnCreate.
			var appSettings = ApplicationSettings.Load(Unicorn);
			// The guard keeps the stored counter from going below zero.
			if (appSettings.ArticleSyncActive > 0)
			{
				appSettings.ArticleSyncActive -= 1;
				ApplicationSettings.Save(Unicorn, appSettings, nameof(Worker) + "::" + nameof(TaskSyncArtikel), true);

				SettingsConnector.SaveSettings(Unicorn, nameof(Worker) + "::" + nameof(TaskSyncArtikel), appSettings, false);
			}

			_licence.Dispose();

			marketplace?.OnDestroy();

			base.OnDestroy();
		}

		private void CouldNotDelete(Common.Artikel artikel, List<ItemError> errors)
		{
			// Only this overload clears duplicate errors before logging and storing them.
			var error = ItemError.ClearDuplicates(errors);
			Log.Warning("{0} Could not delete {1}: {2}", Shop, Shop.Marketplace, artikel, error.AsString());

			UArtikel.Error(Unicorn, Shop, artikel, error);
		}

		private void CouldNotDelete(Common.Artikel artikel, MappingObject subObject, List<ItemError> errors)
		{
			Log.Warning("{0} Could not delete {1}: {2}", Shop, Shop.Marketplace, subObject, errors.AsString());

			UArtikel.Error(Unicorn, Shop, artikel, subObject, errors, false);
		}

		private void CouldNotDelete(Kategorie kategorie, List<ItemError> errors)
		{
			Log.Warning("{0} Could not delete {1}: {2}", Shop, Shop.Marketplace, kategorie, errors.AsString());

			UKategorie.Error(Unicorn, Shop, kategorie, errors, false);
		}

		private void CouldNotDelete(VakoArtikel vako, List<ItemError> errors)
		{
			Log.Warning("{0} Could not delete {1}: {2}", Shop, Shop.Marketplace, vako, errors.AsString());

			UVariant.Error(Unicorn, Shop, vako, errors, false);
		}

		/// <summary>
		/// This overload only logs. The typed overloads also store the errors on the matching
		/// article, category or variation record.
		/// </summary>
		private void CouldNotDelete(object obj, List<ItemError> errors)
		{
			Log.Warning("{0} Could not delete {1}: {2}", Shop, Shop.Marketplace, obj, errors.AsString());
		}

		/// <summary>
		/// Deletes uploaded categories only on a full sync without CustomArtikel, and only when the
		/// marketplace supports DeleteUploadedKategories.
		/// </summary>
		private void HandleRest()
		{
			if (CustomArtikel is null && _syncType == SyncType.Full)
			{
				if (marketplace.Supports(Features.DeleteUploadedKategories))
				{
					CheckDeletedKategorien(Wawi);
				}
			}
		}
	}
}
