/*
 * Reconciles order state for one shop between the JTL Wawi database, the local Unicorn order
 * records and the marketplace connector. DoWork runs up to five phases in a fixed order. First it
 * cleans up local orders whose Wawi order is gone or has no positions, then pushes paid states to
 * the marketplace, then exchanges cancellations in both directions, then sends feedback texts, and
 * last transmits returns. The OnlyRetour and OnlyCancellations flags narrow a run to the return or
 * the cancellation phase, and with neither flag set all phases run. OnCreate and OnDestroy raise
 * and lower a shared OrderSyncActive counter in the application settings, while SetJob records
 * progress text between steps. The result is the count built up by success callbacks and handled
 * items, or 0 when the task is skipped or aborted, or -1 when the Wawi version check fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Licence;
using Draderel.Scheduler.Executor;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Procedures;
using Draderel.Wawi.JTL.Table;
using Draderel.Wawi.JTL.Views;
using Draderel.Wawi.CYLATRO.NewTable;
using THintergrundDienst = Draderel.Wawi.JTL.NewTable.THintergrundDienst;
using WawiProcedures = Draderel.Wawi.JTL.Procedures.Wawi;

namespace Draderel.Scheduler.Tasks
{
	public class TaskSyncBestellungRest : SyncTask
	{
		private const string CurrentTaskName = "TaskSyncBestellungRest";

		/// <summary>
		/// Age limit for returns: together with the merchant's RetourenStartdate it sets both the
		/// earliest date queried and the cutoff for skipping rows in the return phase.
		/// </summary>
		private const int MAXIMUM_RETURN_AGE_IN_MONTHS = 3;

		/// <summary>
		/// Loaded in OnCreate; if DoWork runs while it is still null, the platform type fix runs as
		/// though FixPlattformTyp were set.
		/// </summary>
		private ApplicationSettings appSettings;

		private bool onlyRetour, onlyCancellations;

		// Each pass is a job of its own: its flag is part of the identifier.
		public bool OnlyRetour { private get => onlyRetour; set { onlyRetour = value; TaskIdentifierName += $".{nameof(OnlyRetour)}={value}"; } }

		/// <summary>
		/// Each assignment appends to TaskIdentifierName, so setting true on a shop task gives for
		/// example "TaskSyncBestellungRest.shop=5.OnlyCancellations=True"; a second assignment
		/// appends a second suffix.
		/// </summary>
		public bool OnlyCancellations { private get => onlyCancellations; set { onlyCancellations = value; TaskIdentifierName += $".{nameof(OnlyCancellations)}={value}"; } }

		public TaskSyncBestellungRest(UShop shop, ShopSettings shopSettings)
			: base(shop, shopSettings.JtlAccess)
		{
			// Without a split the identifier only carries the shop id; the overload below adds the
			// split, so tasks for different splits of one shop get distinct names.
			TaskIdentifierName = $"{CurrentTaskName}.shop={shop.Id}";
		}

		public TaskSyncBestellungRest(UShop shop, ShopSettings shopSettings, ModuloSplit split)
			: base(shop, shopSettings.JtlAccess, split)
		{
			TaskIdentifierName = $"{CurrentTaskName}.shop={shop.Id}.split={split}";
		}

		public override void OnCreate()
		{
			base.OnCreate();
			// Raises OrderSyncActive by one, treating zero or a negative value as zero, so 0
			// becomes 1, -2 becomes 1 and 2 becomes 3; OnDestroy reverses this.
			appSettings = ApplicationSettings.Load(Unicorn);
			appSettings.OrderSyncActive = (appSettings.OrderSyncActive > 0 ? (appSettings.OrderSyncActive + 1) : 1);
			ApplicationSettings.Save(appSettings, "Worker::TaskSyncBestellungRest");
		}

		public override void OnDestroy()
		{
			// Waits five seconds before lowering the counter; the decrement never goes below zero,
			// so 1 becomes 0 and 0 stays 0.
			Thread.Sleep(5000);
			ApplicationSettings applicationSettings = ApplicationSettings.Load(Unicorn);
			applicationSettings.OrderSyncActive = ((applicationSettings.OrderSyncActive > 0) ? (applicationSettings.OrderSyncActive - 1) : 0);
			ApplicationSettings.Save(applicationSettings, "Worker::TaskSyncBestellungRest");
		}

		public void SetJob(string job)
		{
			try
			{
				// Stores the job text for this task type and shop together with the last executor;
				// a database failure is logged as a warning and never reaches the caller, so
				// progress reporting cannot stop a run.
				UTask.SetJob(Unicorn, MarketplaceConnector.Shop, GetType(), null, 0, lastExecutor, job);
			}
			catch (Exception ex)
			{
				Log.Warning("Could not save task job {0} to database", job);
				Log.Warning(ex);
			}
		}

		public override void DeleteJob()
		{
			try
			{
				// Removes the task record using the same shop, type and trailing arguments that
				// SetJob writes with; failures are only logged.
				UTask.Delete(Unicorn, MarketplaceConnector.Shop, GetType(), null, 0);
			}
			catch (Exception ex)
			{
				Log.Warning("Could not delete task from database");
				Log.Warning(ex);
			}
		}

		protected override int DoWork()
		{
			// Connectors that report this feature skip the whole sync and return 0 without any
			// further work.
			if (MarketplaceConnector.Supports(Features.WKS_SHOP_INFORMATION_AGB_URL))
			{
				return 0;
			}
			UShop shop = MarketplaceConnector.Shop;
			try
			{
				SetJob($"Process {"TaskSyncBestellungRest"} for shop {shop}");
				Log.Method();
				CheckForInterruptFlag();
				// Licence and e-mail are read once here and are only used when marketplace
				// cancellations are written into the Wawi.
				string lic = Lic.GetLicence(Licence);
				string eMail = Lic.GetEMail(Licence);
				ShopSettings shopSettings = ShopSettings.Load(Unicorn, shop);
				// An unsupported Wawi version ends the run with -1 before any data is changed.
				if (!TVersion.CheckWawiVersion(Wawi))
				{
					return -1;
				}
				if (appSettings == null || appSettings.FixPlattformTyp)
				{
					SetJob($"Fix plattform type for shop {shop} so cancellations from jtl wawi are possible");
					TPlattform.FixPlattformTyp(Wawi);
				}
				// Number of days in the last three calendar months, which varies with the date. On
				// 15 May the span runs from 15 Feb, giving 28 + 31 + 30 = 89 days in a non-leap
				// year. It bounds the cleanup, cancellation and feedback queries.
				int days = (int)(DateTime.Today - DateTime.Today.AddMonths(-3)).TotalDays;
				SetJob($"Check wawi worker state for shop {shop}");
				// When the Wawi background service is enabled for this shop, the task waits out
				// the worker wait time, capped at 45 seconds and polled every 2.5 seconds with an
				// interrupt check. A reported 120 seconds thus becomes 45, about 18 sleeps.
				if (THintergrundDienst.IsEnabled(Wawi, shop))
				{
					int waitTime = TWorkerInfo.GetWaitTime(Wawi);
					if (waitTime > 0)
					{
						waitTime = Math.Min(waitTime, 45);
						DateTime dateTime = DateTime.Now.AddSeconds(waitTime);
						SetJob($"Wait till {dateTime} for shop {shop}");
						while (DateTime.Now < dateTime)
						{
							Thread.Sleep(2500);
							CheckForInterruptFlag();
						}
					}
				}
				// Loaded before the flags are checked, but only the cleanup loop below reads this
				// list; the feedback phase reuses the variable for a different query.
				List<UBestellung> notFinished = UBestellung.GetNotFinished(Unicorn, shop, days);
				if (!OnlyRetour && !OnlyCancellations)
				{
					// Cleanup: each unfinished local order is matched to its Wawi order. Orders
					// with positions are left alone. An order missing in the Wawi only loses its
					// local record, and an order without positions is deleted in the Wawi and
					// locally so it can be imported again.
					foreach (UBestellung uBestellung in notFinished)
					{
						try
						{
							TAuftrag tAuftrag = TAuftrag.GetById(Wawi, uBestellung.WawiOrderId, allowSoftDeleted: false);
							if (tAuftrag == null)
							{
								// When the original id no longer resolves, the merge log supplies
								// the id the order was merged into; 0 or less means no merge was
								// found and the order counts as missing.
								int newWawiOrderId = TAuftragMergeLog.GetNewWawiOrderId(Wawi, uBestellung.WawiOrderId);
								if (newWawiOrderId > 0)
								{
									tAuftrag = TAuftrag.GetById(Wawi, newWawiOrderId, allowSoftDeleted: false);
								}
							}
							if (tAuftrag == null)
							{
								try
								{
									Unicorn.Delete(uBestellung).Execute();
								}
								catch (Exception ex)
								{
									Log.Warning(ex);
								}
								Log.Info("Deleted bestellung without bestellpos for enabling reimport.");
							}
							else
							{
								// Any position at all means nothing is deleted for this order.
								if (TAuftragPosition.ExistsAnyByBestellungId(Wawi, tAuftrag.Id))
								{
									continue;
								}
								try
								{
									// Deletion in the Wawi is attempted first; if it throws, the
									// local record is still removed.
									WawiProcedures.AuftragLoeschen(Wawi, tAuftrag.Id, 1, -1, "Deleted bestellung without bestellpos for enabling reimport.");
								}
								catch (Exception ex)
								{
									Log.Warning(ex.Message, shop);
								}
								try
								{
									Unicorn.Delete(uBestellung).Execute();
								}
								catch (Exception ex)
								{
									Log.Warning(ex);
								}
								Log.Info("Deleted bestellung without bestellpos for enabling reimport.");
							}
						}
						catch (Exception ex)
						{
							// Any other failure for one order is logged and the loop moves on to
							// the next order.
							Log.Warning(ex, shop);
						}
					}
					try
					{
						Log.Info("Update merged orders");
						// Runs once after the cleanup loop; a failure here is logged and the later
						// phases still run.
						TAuftragMergeLog.UpdateWawiIdOfMergedOrders(Unicorn);
					}
					catch (Exception ex)
					{
						Log.Warning(ex, shop);
					}
				}
				// Shared by every phase and by the callbacks below, which increment it when the
				// connector reports success; it becomes the return value.
				int count = 0;
				if (!OnlyRetour && !OnlyCancellations)
				{
					// Paid phase: paid orders read from the Wawi are sent to the marketplace one
					// by one, with CPU throttling before each order.
					List<BestellungsInfo> bezahlt = JtlConnector.GetBezahlt(Wawi, Unicorn);
					int paidCount = bezahlt.Count;
					Log.ReleaseVerbose($"Got {paidCount} paid Bestellungen from wawi");
					SetJob($"Got {paidCount} paid Bestellungen from wawi for shop {shop}");
					foreach (BestellungsInfo info in bezahlt)
					{
						ProcessUtilsSettings.CheckAndThrottleCPU();
						Bestellung bestellung = info.Bestellung;
						try
						{
							// On success the order is counted and marked paid locally with a log
							// entry tagged 1. The error callback treats already paid or state
							// already set as done and marks the order paid with tag 2, but does
							// not count it. Other errors are only logged.
							MarketplaceConnector.SettBezahlt(info, delegate
							{
								count++;
								try
								{
									UBestellung.SetPaid(Unicorn, shop, bestellung, true);
									TLog.OrderSetPaid(Wawi, shop, bestellung, "[task::setPaid(wa->mp), 1]");
								}
								catch (Exception ex)
								{
									Log.Warning(ex.Message);
								}
							}, delegate(List<ItemError> errors)
							{
								if (errors.Any((ItemError x) => x.Code == ItemError.Bestellungen.OrderStateAlreadySet.Code || x.Code == ItemError.Bestellungen.OrderAlreadyPaid.Code))
								{
									UBestellung.SetPaid(Unicorn, shop, bestellung, true);
									TLog.OrderSetPaid(Wawi, shop, bestellung, "[task::setPaid(wa->mp), 2]");
								}
								else
								{
									Log.Warning("Could not set {0} Paid: {1}", bestellung, errors.AsString());
								}
							});
						}
						catch (Exception ex)
						{
							Log.Warning(ex, shop);
						}
					}
					Log.ReleaseVerbose($"Finished {paidCount} paid Bestellungen from marketplace");
					SetJob($"Finished {paidCount} paid Bestellungen from marketplace for shop {shop}");
					CheckForInterruptFlag();
				}
				int handled = 0;
				// Runs for a full pass or a cancellations-only pass; if both flags are set, this
				// phase and the return phase both run.
				if (OnlyCancellations || (!OnlyRetour && !OnlyCancellations))
				{
					// Uses the longer of the shop's order period and the three-month span, so a
					// 30-day setting against 89 days gives 89.
					int stornoDays = Math.Max((int)shopSettings.BestellungZeitraum, days);
					bool dontSendStorno = shopSettings.DontSendStorno;
					List<Storno> stornos = JtlConnector.GetStorno(Wawi, Unicorn, stornoDays);
					int stornoCount = stornos.Count;
					Log.ReleaseVerbose($"Got {stornoCount} canceled Bestellungen from wawi");
					SetJob($"Got {stornoCount} canceled Bestellungen from wawi for shop {shop}");
					foreach (Storno storno in stornos)
					{
						ProcessUtilsSettings.CheckAndThrottleCPU();
						Bestellung bestellung = storno.Bestellung;
						try
						{
							// With DontSendStorno the marketplace is not contacted: the order is
							// counted and only marked canceled locally.
							if (dontSendStorno)
							{
								count++;
								try
								{
									UBestellung.SetCanceled(Unicorn, shop, bestellung, true);
								}
								catch (Exception ex)
								{
									Log.Warning(ex.Message);
								}
								continue;
							}
							// Success counts the order and marks it canceled locally; already
							// cancelled or state already set errors mark it canceled without
							// counting it.
							MarketplaceConnector.SettStorno(storno, delegate
							{
								count++;
								try
								{
									UBestellung.SetCanceled(Unicorn, shop, bestellung, true);
								}
								catch (Exception ex)
								{
									Log.Warning(ex.Message);
								}
							}, delegate(List<ItemError> errors)
							{
								if (errors.Any((ItemError x) => x.Code == ItemError.Bestellungen.OrderAlreadyCancelled.Code || x.Code == ItemError.Bestellungen.OrderStateAlreadySet.Code))
								{
									UBestellung.SetCanceled(Unicorn, shop, bestellung, true);
								}
								else
								{
									// Other errors trigger one retry with the articles rebuilt
									// from the marketplace article ids stored with the local
									// order.
									Log.Warning("Could not set {0} Storno: {1} - now TRY AGAIN with shopArtIds from database", bestellung, errors.AsString());
									try
									{
										UBestellung storedBestellung = UBestellung.GetByShopId(Unicorn, shop, bestellung);
										// Without stored ids no retry happens, and the warning
										// above is the only trace.
										if (storedBestellung?.ShopArtIds != null && storedBestellung.ShopArtIds.Count > 0)
										{
											// The order's article list is replaced by one article
											// per stored id with quantity 1, discarding the
											// quantities read from the Wawi.
											bestellung.Artikel.Clear();
											bestellung.Artikel.AddRange(from shopArtId in storedBestellung.ShopArtIds
												select new Artikel
												{
													ShopId = shopArtId,
													Menge = 1m
												});
											// The retry applies the same success and already-done
											// rules as the first attempt, and its own errors are
											// only logged with no further retry.
											MarketplaceConnector.SettStorno(storno, delegate
											{
												count++;
												try
												{
													UBestellung.SetCanceled(Unicorn, shop, bestellung, true);
												}
												catch (Exception ex)
												{
													Log.Warning(ex.Message);
												}
											}, delegate(List<ItemError> errorsInner)
											{
												if (errorsInner.Any((ItemError x) => x.Code == ItemError.Bestellungen.OrderAlreadyCancelled.Code || x.Code == ItemError.Bestellungen.OrderStateAlreadySet.Code))
												{
													UBestellung.SetCanceled(Unicorn, shop, bestellung, true);
												}
												else
												{
													Log.Warning("Could not set {0} Storno: {1}", bestellung, errorsInner.AsString());
												}
											}, throwNotImplementedException: true);
										}
									}
									catch (Exception ex)
									{
										Log.Warning(ex);
									}
								}
							}, throwNotImplementedException: true);
						}
						catch (Exception ex)
						{
							Log.Warning(ex, shop);
						}
						// Reached for every cancellation except the DontSendStorno branch, whose
						// continue skips this progress update.
						SetJob($"Handled {++handled} / {stornoCount}  canceled Bestellungen from wawi for shop {shop}");
					}
					Log.ReleaseVerbose($"Finished {stornoCount} canceled Bestellungen from wawi");
					SetJob($"Finished {stornoCount} canceled Bestellungen from wawi for shop {shop}");
					CheckForInterruptFlag();
					// Second direction: cancellations reported by the marketplace over the same
					// period are written into the Wawi; handled is reset so progress counts only
					// this list.
					stornos = MarketplaceConnector.GetStorno(stornoDays);
					stornoCount = stornos.Count;
					handled = 0;
					Log.ReleaseVerbose($"Got {stornoCount} canceled Bestellungen from marketplace");
					SetJob($"Got {stornoCount} canceled Bestellungen from marketplace for shop {shop}");
					foreach (Storno marketplaceStorno in stornos)
					{
						ProcessUtilsSettings.CheckAndThrottleCPU();
						try
						{
							// Counted before the Wawi call, so a cancellation whose write throws
							// is still included in the result.
							count++;
							JtlConnector.SetStorno(Wawi, Unicorn, marketplaceStorno, lic, eMail);
						}
						catch (Exception ex)
						{
							Log.Warning(ex, shop);
						}
						SetJob($"Handled {++handled} / {stornoCount} canceled Bestellungen from marketplace for shop {shop}");
					}
					Log.ReleaseVerbose($"Finished {stornoCount} canceled Bestellungen from marketplace");
					SetJob($"Finished {stornoCount} canceled Bestellungen from marketplace for shop {shop}");
					CheckForInterruptFlag();
				}
				// Feedback phase: runs only in a full pass with feedback enabled and at least one
				// text configured.
				if (!OnlyRetour && !OnlyCancellations && shopSettings.FeedbackEnabled)
				{
					FeedbackSettings feedbackSettings = shopSettings.FeedbackSettings.To<FeedbackSettings>();
					if (feedbackSettings != null && feedbackSettings.Keys.Count > 0)
					{
						List<string> feedbackTexts = feedbackSettings.Keys;
						if (feedbackTexts.Count > 1)
						{
							feedbackTexts.Shuffle();
						}
						// Reuses the notFinished variable for orders waiting for feedback within
						// the same day span.
						notFinished = UBestellung.GetFeedback(Unicorn, shop, days);
						int feedbackCount = notFinished.Count;
						Log.ReleaseVerbose($"Got {feedbackCount} Bestellungen waiting for feedback");
						SetJob($"Got {feedbackCount} Bestellungen waiting for feedback for shop {shop}");
						int feedbackIndex = 0;
						foreach (UBestellung feedbackBestellung in notFinished)
						{
							ProcessUtilsSettings.CheckAndThrottleCPU();
							string feedbackText;
							try
							{
								// Texts are handed out from the shuffled list in order; the
								// fallback German thank-you text is used only if the lookup
								// throws.
								feedbackText = feedbackTexts[feedbackIndex++];
							}
							catch (Exception)
							{
								feedbackText = "Vielen Dank für Ihren Einkauf.";
							}
							// The index wraps and the list is reshuffled once the index reaches
							// Count - 1. With three texts, orders get the first two texts of one
							// shuffle, then the first two of the next. With one text, that text is
							// reused for every order.
							if (feedbackIndex >= feedbackTexts.Count - 1)
							{
								feedbackIndex = 0;
								if (feedbackTexts.Count > 1)
								{
									feedbackTexts.Shuffle();
								}
							}
							try
							{
								// A minimal order is built from the stored record: marketplace and
								// Wawi ids, the customer's marketplace number or an empty string,
								// and the stored article ids without quantities.
								Kunde kunde = new Kunde
								{
									MarktplatzKundennummer = feedbackBestellung.KdNrMarketplace.WithFallbackStringEmpty()
								};
								Bestellung bestellung = new Bestellung
								{
									ShopId = feedbackBestellung.MarketplaceOrderId,
									WawiId = feedbackBestellung.WawiOrderId,
									Kunde = kunde
								};
								if (feedbackBestellung.ShopArtIds != null)
								{
									bestellung.Artikel.AddRange(from shopArtId in feedbackBestellung.ShopArtIds
										select new Artikel
										{
											ShopId = shopArtId
										});
								}
								// Success counts the order and marks feedback done; state already
								// set marks it done without counting it, and other errors are only
								// logged.
								MarketplaceConnector.SettFeedback(bestellung, feedbackText, delegate
								{
									count++;
									UBestellung.SetFeedback(Unicorn, shop, bestellung, true);
								}, delegate(List<ItemError> errors)
								{
									if (errors.Any((ItemError x) => x.Code == ItemError.Bestellungen.OrderStateAlreadySet.Code))
									{
										UBestellung.SetFeedback(Unicorn, shop, bestellung, true);
									}
									else
									{
										Log.Warning("Could not set feedback for {0}: {1}", bestellung, errors.AsString());
									}
								});
							}
							catch (Exception ex)
							{
								Log.Warning(ex, shop);
							}
						}
						Log.ReleaseVerbose($"Finished {feedbackCount} Bestellungen waiting for feedback");
						SetJob($"Finished {feedbackCount} Bestellungen waiting for feedback for shop {shop}");
					}
				}
				// Return phase: runs in a full pass or a returns-only pass, and only when the
				// connector supports returns.
				if (OnlyRetour || (!OnlyRetour && !OnlyCancellations))
				{
					CheckForInterruptFlag();
					if (MarketplaceConnector.Supports(Features.RETURNS))
					{
						bool returnsInformationOnMarketplace = shopSettings.RetourenAnMPUebertragen;
						DateTime? retourenStartdate = shopSettings.RetourenStartdate;
						// The query starts at the later of three months ago and the merchant's
						// return start date. A start date one month back moves the start there,
						// while one a year back is ignored.
						DateTime oldestAllowed = DateTime.Now.AddMonths(-MAXIMUM_RETURN_AGE_IN_MONTHS);
						DateTime startDate = oldestAllowed;
						if (retourenStartdate.HasValue && retourenStartdate.Value > oldestAllowed)
						{
							startDate = retourenStartdate.Value;
						}
						List<VRMRetoureAuftrag> allUnhandledForShopId = VRMRetoureAuftrag.GetAllUnhandledForShopId(Unicorn, Wawi, shopSettings.OrderAsShop, shop.Id, startDate);
						int retourenCount = allUnhandledForShopId.Count;
						handled = 0;
						SetJob($"Got {retourenCount} Retouren from wawi for shop {shop}");
						foreach (VRMRetoureAuftrag retoureAuftrag in allUnhandledForShopId)
						{
							long auftrag = retoureAuftrag.Auftrag;
							long rMRetoure = retoureAuftrag.RMRetoure;
							// Each row is checked again against both limits; a return older than
							// the merchant's start date or the three-month limit is skipped with a
							// warning.
							if (retourenStartdate.HasValue && retoureAuftrag.Erstellt < retourenStartdate.Value)
							{
								Log.Warning($"Skip Retoure {rMRetoure}, because its too old and synchronisation for returns was activated by the merchant on {retourenStartdate.Value:dd.MM.yyyy HH:mm:ss}, so its only allowed for returnings after this datetime!", shop);
								continue;
							}
							if (retoureAuftrag.Erstellt < oldestAllowed)
							{
								Log.Warning($"Skip Retoure {rMRetoure}, because its too old. unicorn will only synchronize Retoure that are newer than {MAXIMUM_RETURN_AGE_IN_MONTHS} months! Retoure that are older than 3 month can only be submitted from the merchant manually in the marketplace backend (merchant backend)!", shop);
								continue;
							}
							try
							{
								// The local order is looked up by the return's Wawi order id; the
								// return is skipped when the order is missing or cannot be
								// converted.
								UBestellung storedBestellung = UBestellung.GetByWawiId(Unicorn, shop, new Bestellung
								{
									WawiId = auftrag
								});
								if (storedBestellung == null)
								{
									Log.Warning($"Could not find any order in unicorn database for wawiId {auftrag}", shop);
									continue;
								}
								Bestellung retourBestellung = storedBestellung.ToBestellung(Unicorn);
								if (retourBestellung == null)
								{
									Log.Warning($"Could not convert uBestellung to bestellung for wawiId {auftrag}", shop);
									continue;
								}
								BestellRetourInfo bestellRetourInfo = new BestellRetourInfo(retourBestellung);
								if (bestellRetourInfo == null)
								{
									Log.Warning($"Could not convert bestellung to bestellRetourInfo for wawiId {auftrag}", shop);
									continue;
								}
								retoureAuftrag.EnrichBestellRetourInfo(bestellRetourInfo);
								// Merchant-handled positions, including shipping costs, supply the
								// order's articles; an order with none is skipped and nothing is
								// sent.
								List<(int, decimal)> positionen = TAuftragPosition.GetArtikelIdAnzahlByBestellungId(Wawi, retourBestellung.WawiId, onlyMerchantHandled: true, withShippingCosts: true);
								if (positionen.Count == 0)
								{
									Log.Warning($"Could not find any bestellpos for {retourBestellung}", shop);
									continue;
								}
								foreach (var position in positionen)
								{
									int artikelId = position.Item1;
									decimal anzahl = position.Item2;
									try
									{
										// The cast truncates the decimal quantity, so 2.5 becomes
										// 2.
										long quantity = (long)anzahl;
										TArtikel tArtikel = TArtikel.GetById(Wawi, artikelId);
										if (tArtikel == null)
										{
											continue;
										}
										Artikel artikel = tArtikel.CreateArtikel(Wawi, Unicorn, shop, new List<Sprache>
										{
											Sprache.Deutsch
										}, new HashSet<Features>(), 1, MarketplaceConnector.SteuerRelevantesLand);
										// For a bill of materials, each component becomes a child
										// article carrying its component quantity; components not
										// found in the Wawi are left out.
										if (tArtikel.Stueckliste > 0)
										{
											foreach (TStueckliste stuecklistenPosition in TStueckliste.GetByStuecklisteId(Wawi, tArtikel.Stueckliste))
											{
												TArtikel kindTArtikel = TArtikel.GetById(Wawi, stuecklistenPosition.Artikel);
												if (kindTArtikel != null)
												{
													Artikel kindArtikel = kindTArtikel.CreateArtikel(Wawi, Unicorn, shop, new List<Sprache>
													{
														Sprache.Deutsch
													}, new HashSet<Features>(), 1, MarketplaceConnector.SteuerRelevantesLand);
													if (kindArtikel != null)
													{
														kindArtikel.Menge = stuecklistenPosition.Anzahl;
														artikel.Stücklistenkinder.Add(kindArtikel);
													}
												}
											}
										}
										// When the article is known in Unicorn, its stored
										// marketplace article id is set as the article's ShopId.
										UArtikel uArtikel = UArtikel.GetFromWawiId(Unicorn, shop, artikel);
										if (uArtikel != null)
										{
											artikel.ShopId = uArtikel.ShopArtId;
										}
										artikel.Menge = quantity;
										retourBestellung.Artikel.Add(artikel);
									}
									catch (Exception ex)
									{
										Log.Warning(ex, shop);
									}
								}
								// The return's own positions are read separately; a return without
								// positions is skipped and nothing is sent.
								List<VLvRetourePosition> retourePositionen = VLvRetourePosition.GetByRetoureId(Wawi, rMRetoure);
								if (retourePositionen.Count == 0)
								{
									Log.Warning($"Retoure {rMRetoure} for wawiId {auftrag} got no positions!", shop);
									continue;
								}
								foreach (VLvRetourePosition retourePosition in retourePositionen)
								{
									try
									{
										Artikel positionArtikel = retourePosition.ToArtikel(Wawi);
										if (positionArtikel == null)
										{
											Log.Warning("Could not generate artikel from retourenposition", shop);
											continue;
										}
										RetourenArtikel retourenArtikel = new RetourenArtikel(positionArtikel);
										if (retourenArtikel == null)
										{
											Log.Warning("Could not generate retourenArtikel from artikel", shop);
											continue;
										}
										retourenArtikel.Status = retourePosition.Status;
										retourenArtikel.LieferscheinNr = retourePosition.LieferscheinNr;
										retourenArtikel.TageSeitVersand = retourePosition.TageSeitVersand;
										retourenArtikel.Anzahl = retourePosition.Anzahl;
										retourenArtikel.AnzahlLieferschein = retourePosition.AnzahlLieferschein;
										retourenArtikel.VersendetAm = retourePosition.Versendet;
										retourenArtikel.Gutgeschrieben = retourePosition.Gutgeschrieben;
										retourenArtikel.ZustandString = retourePosition.ZustandString;
										retourenArtikel.Zustand = retourePosition.Zustand;
										retourenArtikel.ZustandKommentar = retourePosition.ZustandKommentar;
										retourenArtikel.Grund = retourePosition.Grund;
										retourenArtikel.GrundKommentar = retourePosition.GrundKommentar;
										try
										{
											// An empty condition text is filled from the condition
											// name for language 1; a failed lookup leaves it empty
											// and is only logged.
											if (retourenArtikel.ZustandString.IsNullOrEmpty() && retourenArtikel.Zustand > 0)
											{
												TZustandSprache tZustandSprache = TZustandSprache.Get(Wawi, retourenArtikel.Zustand, 1L);
												if (tZustandSprache != null && tZustandSprache.Name.HasContent())
												{
													retourenArtikel.ZustandString = tZustandSprache.Name;
												}
											}
										}
										catch (Exception ex)
										{
											Log.Warning(ex);
										}
										// Matches the first order article with the same Wawi id.
										// Convert.ToInt64 rounds to the nearest whole number with
										// ties to even, so 2.5 adds 2 and 3.5 adds 4. Positions
										// without a match are not added to the return info.
										Artikel originalArtikel = retourBestellung.Artikel.Find((Artikel x) => x.WawiId == retourenArtikel.Artikel.WawiId);
										if (originalArtikel == null)
										{
											Log.Warning("Could not find retourenArtikel in original bestellung", shop);
											continue;
										}
										originalArtikel.MengeReturned += Convert.ToInt64(retourenArtikel.Anzahl);
										bestellRetourInfo.Artikel.Add(retourenArtikel);
									}
									catch (Exception ex)
									{
										Log.Warning(ex, shop);
									}
								}
								// When return transmission is enabled the info goes to the
								// marketplace, and both success and state already set count the
								// return and record its id in URetoure. Otherwise the id is
								// recorded and counted without contacting the marketplace.
								if (returnsInformationOnMarketplace)
								{
									MarketplaceConnector.SettReturned(bestellRetourInfo, delegate
									{
										count++;
										URetoure.Insert(Unicorn, shop.Id, bestellRetourInfo.RMRetoure);
									}, delegate(List<ItemError> errors)
									{
										if (errors.Any((ItemError x) => x.Code == ItemError.Bestellungen.OrderStateAlreadySet.Code))
										{
											count++;
											URetoure.Insert(Unicorn, shop.Id, bestellRetourInfo.RMRetoure);
										}
										else
										{
											Log.Warning($"Could not set retoure for {bestellRetourInfo}: {errors.AsString()}", shop);
										}
									});
								}
								else
								{
									count++;
									URetoure.Insert(Unicorn, shop.Id, bestellRetourInfo.RMRetoure);
									Log.Info($"Retourenübertragung wurde für diesen Shop ({shop}) vom Händler nicht aktiviert, überspringe daher die Retoure {bestellRetourInfo}");
								}
							}
							catch (Exception ex)
							{
								Log.Warning(ex, shop);
							}
							// Updated only for returns that reach the end of the loop body; every
							// skip above uses continue and bypasses this line.
							SetJob($"Handled {++handled} / {retourenCount} Retouren from Wawi for shop {shop}");
						}
						Log.ReleaseVerbose($"Finished {retourenCount} Retouren from Wawi for shop {shop}");
						SetJob($"Finished {retourenCount} Retouren from Wawi for shop {shop}");
					}
				}
				CheckForInterruptFlag();
				// Flush and then Finish run on the connector after all phases, including runs
				// where the flags skipped some phases.
				MarketplaceConnector.Flush();
				MarketplaceConnector.Finish();
				return count;
			}
			catch (ThreadAbortException)
			{
				// A thread abort is cancelled here and the run reports 0 instead of the partial
				// count; any other exception that escapes the phases leaves DoWork.
				Thread.ResetAbort();
				return 0;
			}
		}
	}
}
