/*
 * Implements the JTL connector's shipping and cancellation exchange between the JTL Wawi database
 * (`wawi`) and the unicorn database. `GetVersand` takes the orders stored in unicorn, rebuilds
 * their delivery notes, articles, warehouse quantities and parcels from the Wawi tables, and
 * returns the orders to report as shipped. `GetStorno` goes the other way: it collects orders
 * cancelled in the Wawi that unicorn has not yet marked as cancelled. `SetStorno` applies a
 * marketplace cancellation to the Wawi. If the order is already on a pick list, it cannot be
 * deleted, so the user is warned by log entry and e-mail instead. `FindArtikelKopfsByNameArtNr` is
 * a separate article search helper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Procedures;
using Draderel.Wawi.JTL.Table;
using Draderel.Wawi.JTL.Views;
using Draderel.Wawi.CYLATRO.NewTable;
using TFirma = Draderel.Wawi.JTL.NewTable.TFirma;
using TLieferschein = Draderel.Wawi.JTL.NewTable.TLieferschein;
using TLieferscheinPos = Draderel.Wawi.JTL.NewTable.TLieferscheinPos;
using TVersand = Draderel.Wawi.JTL.NewTable.TVersand;
using TWarenLager = Draderel.Wawi.JTL.NewTable.TWarenLager;

namespace Draderel.Wawi.JTL
{
	public partial class JtlConnector
	{
		public static readonly Version MinVersion = new Version("0.9.9924");

		/// <summary>
		/// Each returned `BestellVersandInfo` holds one order with its delivery notes. A note holds
		/// its articles, with per-warehouse quantities, and the parcels that still need reporting.
		/// `getOnlyWaitingTracking` switches the source to orders without tracking and disables the
		/// already-sent filter on parcels.
		/// </summary>
		public virtual List<BestellVersandInfo> GetVersand(DatabaseConnector wawi, DatabaseConnector unicorn, bool getOnlyWithParcel, bool needsRetourenTrackingIdsOnShipment, Land steuerRelevantesLand, bool getOnlyWaitingTracking = false)
		{
			ShopSettings shopSettings = ShopSettings.Load(unicorn, Shop);
			List<BestellVersandInfo> list = new List<BestellVersandInfo>();
			TFirma tFirma = TFirma.GetFromJtlAccess(wawi, shopSettings.JtlAccess);
			// Fallback warehouse used as the dictionary key whenever a delivery detail's warehouse
			// cannot be resolved. Its address comes from the company record for the shop's JTL
			// access, or it is only set to Germany when no company is found.
			WarenLager warenLager = new WarenLager
			{
				Name = "unbekannt"
			};
			warenLager.WawiId = 0L;
			if (tFirma == null)
			{
				warenLager.Land = Land.DE;
			}
			else
			{
				warenLager.Land = Land.GetLandFromIso(tFirma.LandISO);
				warenLager.AnsprechpartnerEMail = tFirma.EMail;
				warenLager.AnsprechpartnerFax = tFirma.Fax;
				warenLager.AnsprechpartnerNachname = tFirma.Name;
				warenLager.AnsprechpartnerTelefon = tFirma.Tel;
				warenLager.Ort = tFirma.Ort;
				warenLager.Plz = tFirma.PLZ;
				warenLager.Straße = tFirma.Strasse;
			}
			// Chooses the source list: unsent orders normally, or orders still lacking tracking
			// when `getOnlyWaitingTracking` is set.
			List<UBestellung> uBestellungen = (!getOnlyWaitingTracking) ? UBestellung.GetVersand(unicorn, Shop) : UBestellung.GetWithoutTracking(unicorn, Shop);
			Log.ReleaseVerbose("Got {0} not send orders for {1}", new object[]
			{
				uBestellungen.Count<UBestellung>(),
				Shop
			});
			foreach (UBestellung uBestellung in uBestellungen)
			{
				// Orders with a date older than six months before now are skipped; orders without
				// a date are always processed. For example, an order from seven months ago is
				// ignored, one from five months ago is kept.
				if (uBestellung.OrderDate == null || !(uBestellung.OrderDate < DateTime.Now.AddMonths(-6)))
				{
					Bestellung bestellung = new Bestellung();
					bestellung.WawiId = uBestellung.WawiOrderId;
					bestellung.ShopId = uBestellung.MarketplaceOrderId;
					// A missing order date is replaced by the current time, so `Bestelldatum` is
					// never empty.
					bestellung.Bestelldatum = uBestellung.OrderDate ?? DateTime.Now;
					bestellung.Gesamtkosten = uBestellung.Value;
					bestellung.Paid = uBestellung.Paid;
					bestellung.Bezahlt = uBestellung.Paid;
					bestellung.Send = uBestellung.Send;
					bestellung.Bestellnummer = uBestellung.MarketplaceOrderNumber;
					bestellung.Option1 = uBestellung.Option1;
					bestellung.Option2 = uBestellung.Option2;
					bestellung.Shop = Shop.Convert();
					bestellung.Artikel.AddRange(from x in uBestellung.ShopArtIds
					select new Artikel
					{
						ShopId = x
					});
					// If the stored Wawi order id no longer exists, it is mapped through
					// `TBestellungAlt` to a newer id. A result of 0 or less means no mapping, and
					// the order number and delivery address stay unset.
					TAuftrag tAuftrag = TAuftrag.GetById(wawi, uBestellung.WawiOrderId, false);
					if (tAuftrag == null)
					{
						int newWawiOrderId = TBestellungAlt.GetNewWawiOrderId(wawi, uBestellung.WawiOrderId);
						if (newWawiOrderId > 0)
						{
							tAuftrag = TAuftrag.GetById(wawi, newWawiOrderId, false);
						}
					}
					if (tAuftrag != null)
					{
						if (StringExtensions.HasContent(tAuftrag.AuftragsNr, false))
						{
							bestellung.WawiAuftragsNummer = tAuftrag.AuftragsNr;
						}
						TAuftragAdresse lieferadresse = TAuftragAdresse.GetLieferadresseByAuftragId(wawi, tAuftrag.Id, false);
						if (lieferadresse != null)
						{
							bestellung.Lieferanschrift = lieferadresse.ConvertKosi();
						}
					}
					BestellVersandInfo bestellVersandInfo = new BestellVersandInfo(bestellung);
					// Split orders of the Wawi order are collected first. Delivery notes, parcels
					// and the completeness check below are all evaluated per split order id.
					List<long> splitAuftragIds = new List<long>();
					foreach (TAuftrag splitAuftrag in TAuftrag.GetSplitBestellungen(wawi, bestellung.WawiId).ToList<TAuftrag>())
					{
						splitAuftragIds.Add(splitAuftrag.Id);
					}
					foreach (long auftragId in splitAuftragIds)
					{
						// When no delivery address is found here, the split order's delivery notes
						// are not read at all. The postcode obtained is passed on to each parcel's
						// `VersandInfo`.
						TAuftragAdresse lieferadresse = TAuftragAdresse.GetLieferadresseByAuftragId(wawi, bestellung.WawiId, false);
						if (lieferadresse != null)
						{
							string plz = lieferadresse.PLZ;
							List<TLieferschein> tLieferscheine = TLieferschein.GetByBestellungId(wawi, auftragId);
							if (tLieferscheine != null)
							{
								foreach (TLieferschein tLieferschein in tLieferscheine)
								{
									long liefernote_id = tLieferschein.Id;
									LieferscheinVersandInfo lieferscheinVersandInfo = tLieferschein.ToLieferscheinVersandInfo();
									List<TLieferscheinPos> tLieferscheinPositionen = TLieferscheinPos.GetByLieferscheinId(wawi, liefernote_id, false);
									Log.ReleaseVerbose("{0} {1} Got {2} delivery pos", new object[]
									{
										bestellung,
										lieferscheinVersandInfo,
										tLieferscheinPositionen.Count
									});
									foreach (TLieferscheinPos tLieferscheinPos in tLieferscheinPositionen)
									{
										// Delivery positions whose order position yields no
										// article id are skipped entirely.
										int? artikelIdById = TAuftragPosition.GetArtikelIdById(wawi, tLieferscheinPos.BestellPos, false);
										if (artikelIdById is int artikelId)
										{
											TArtikel tArtikel = TArtikel.GetById(wawi, artikelId, false);
											// If the article no longer exists in the Wawi, a bare
											// `Artikel` is built from the order position's name
											// and number, with the delivered quantity and no
											// warehouse breakdown.
											if (tArtikel == null)
											{
												Artikel artikel = new Artikel
												{
													Menge = (long)tLieferscheinPos.Anzahl
												};
												TAuftragPosition tAuftragPosition = TAuftragPosition.GetById(wawi, tLieferscheinPos.BestellPos);
												if (tAuftragPosition != null)
												{
													artikel.Name = tAuftragPosition.Name;
													artikel.ShopId = tAuftragPosition.ArtNr;
													artikel.ArtikelNummer = tAuftragPosition.ArtNr;
												}
												lieferscheinVersandInfo.Artikel.Add(artikel);
											}
											else
											{
												Artikel artikel = null;
												try
												{
													// Failures while building the article are logged,
													// and the position is then left out of the delivery
													// note.
													artikel = tArtikel.CreateMinimumArtikel(wawi, unicorn, Shop, new List<Sprache>
													{
														Sprache.Deutsch
													}, new HashSet<Features>(), 1, steuerRelevantesLand, false);
												}
												catch (Exception ex)
												{
													Log.Warning(ex, Shop);
												}
												if (artikel != null)
												{
													// The decimal delivered quantity is truncated to a
													// whole number by the cast, so 2.7 becomes 2.
													artikel.Menge = (long)tLieferscheinPos.Anzahl;
													foreach (VLieferscheinPosDetail posDetail in VLieferscheinPosDetail.GetByLieferscheinPos(wawi, tLieferscheinPos.Id))
													{
														long warenlager = posDetail.Warenlager;
														decimal anzahl = posDetail.Anzahl;
														TWarenLager tWarenLager = TWarenLager.GetById(wawi, warenlager);
														// Warehouse id 0 without a matching row falls back
														// to warehouse 1. Any other unresolved id falls back
														// to the default warehouse built above.
														if (tWarenLager == null && warenlager == 0L)
														{
															tWarenLager = TWarenLager.GetById(wawi, 1L);
														}
														WarenLager key = (tWarenLager == null) ? warenLager : tWarenLager.ConvertKosi(warenLager);
														// Quantities are summed per warehouse. Two details
														// from the same warehouse with 2 and 3 units give an
														// entry of 5.
														if (artikel.WarenLaeger.ContainsKey(key))
														{
															artikel.WarenLaeger[key] += anzahl;
														}
														else
														{
															artikel.WarenLaeger.Add(key, anzahl);
														}
													}
													lieferscheinVersandInfo.Artikel.Add(artikel);
												}
											}
										}
									}
									Log.ReleaseVerbose("{0} {1} Got {2} found artikel", new object[]
									{
										bestellung,
										lieferscheinVersandInfo,
										lieferscheinVersandInfo.Artikel.Count
									});
									List<TVersand> tVersande = TVersand.GetByLieferschein(wawi, liefernote_id, false);
									Log.ReleaseVerbose("{0} {1} Got {2} parcels", new object[]
									{
										bestellung,
										lieferscheinVersandInfo,
										tVersande.Count
									});
									foreach (TVersand tVersand in tVersande)
									{
										VersandInfo versandInfo = tVersand.ToVersandInfo(wawi, plz, auftragId, Shop);
										// Parcels already recorded in unicorn are only logged, not
										// added. In waiting-tracking mode this check is bypassed,
										// so every parcel is added.
										if (!getOnlyWaitingTracking && UVersand.Contains(unicorn, Shop, bestellung, versandInfo))
										{
											Log.ReleaseVerbose("{0} {1} {2} sent", new object[]
											{
												bestellung,
												lieferscheinVersandInfo,
												versandInfo
											});
										}
										else
										{
											lieferscheinVersandInfo.VersandInfos.Add(versandInfo);
											Log.ReleaseVerbose("{0} {1} {2} unsent", new object[]
											{
												bestellung,
												lieferscheinVersandInfo,
												versandInfo
											});
										}
									}
									bestellVersandInfo.LieferscheinVersandInfos.Add(lieferscheinVersandInfo);
								}
							}
						}
					}
					// `Complete` starts true and stays true when there are no split orders. The
					// first split order not fully shipped sets it false and ends the loop. A check
					// that throws is logged and treated as not blocking.
					bestellVersandInfo.Complete = true;
					foreach (long auftragId in splitAuftragIds)
					{
						try
						{
							if (!VBestellPosLieferInfo.IsCompleteVersendet(wawi, auftragId))
							{
								bestellVersandInfo.Complete = false;
								break;
							}
						}
						catch (Exception ex)
						{
							Log.Warning(ex, Shop);
						}
					}
					bool addedWithParcel = false;
					Log.ReleaseVerbose("{0} Got {1} delivery notes", new object[]
					{
						bestellung,
						bestellVersandInfo.LieferscheinVersandInfos.Count
					});
					// Without the parcel filter, the order is added once, on its first delivery note,
					// and an order with no delivery notes is not added at all. With the filter, it is
					// added once, on the first note that has a parcel.
					foreach (LieferscheinVersandInfo lieferscheinInfo in bestellVersandInfo.LieferscheinVersandInfos)
					{
						if (getOnlyWithParcel)
						{
							if (lieferscheinInfo.VersandInfos.Count <= 0)
							{
								continue;
							}
							list.Add(bestellVersandInfo);
							addedWithParcel = true;
							break;
						}
						else
						{
							list.Add(bestellVersandInfo);
							break;
						}
					}
					// Logs orders dropped because none of their delivery notes carried an unsent
					// parcel.
					if (getOnlyWithParcel && !addedWithParcel)
					{
						Log.ReleaseVerbose("{0} has no parcels", new object[]
						{
							bestellung
						});
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Returns one `Storno` per Wawi order cancelled within the last `days` days that unicorn
		/// knows and has not yet marked as cancelled.
		/// </summary>
		public virtual List<Storno> GetStorno(DatabaseConnector wawi, DatabaseConnector unicorn, int days)
		{
			List<Storno> list = new List<Storno>();
			foreach (TAuftrag tAuftrag in TAuftrag.GetStornoSinceDay(wawi, days))
			{
				Bestellung wawiBestellung = new Bestellung();
				wawiBestellung.WawiId = tAuftrag.Id;
				// The Wawi order is matched to unicorn via a temporary `Bestellung` that carries
				// only the Wawi id.
				UBestellung uBestellung = UBestellung.GetByWawiId(unicorn, Shop, wawiBestellung);
				if (uBestellung != null && !uBestellung.Canceled)
				{
					Bestellung bestellung = new Bestellung();
					bestellung.ShopId = uBestellung.MarketplaceOrderId;
					try
					{
						if (TextUtils.HasContent(tAuftrag.AuftragsNr, false))
						{
							bestellung.WawiAuftragsNummer = tAuftrag.AuftragsNr;
						}
					}
					catch (Exception ex)
					{
						Log.ReleaseVerbose(ex);
					}
					foreach (ValueTuple<int, decimal> artikelIdAnzahl in TAuftragPosition.GetArtikelIdAnzahlByBestellungId(wawi, tAuftrag.Id, true, false))
					{
						int artikelId = artikelIdAnzahl.Item1;
						// The decimal position quantity is truncated to a whole number by the
						// cast; 1.9 becomes 1.
						long menge = (long)artikelIdAnzahl.Item2;
						TArtikel tArtikel = TArtikel.GetById(wawi, artikelId, false);
						if (tArtikel != null)
						{
							// Articles are built in German with Germany as the tax country. The
							// shop article id is overwritten with unicorn's mapping when one
							// exists.
							Artikel artikel = tArtikel.CreateArtikel(wawi, unicorn, Shop, new List<Sprache>
							{
								Sprache.Deutsch
							}, new HashSet<Features>(), 1, Land.DE);
							UArtikel uArtikel = UArtikel.GetFromWawiId(unicorn, Shop, artikel);
							if (uArtikel != null)
							{
								artikel.ShopId = uArtikel.ShopArtId;
							}
							artikel.Menge = menge;
							bestellung.Artikel.Add(artikel);
						}
					}
					// Defaults to a customer-side cancellation. When a cancellation record with a
					// known reason is found, the date, comment, user and mapped reason replace the
					// defaults.
					Storno storno = new Storno(bestellung, StornoReason.KundenSeitigeStornierung);
					try
					{
						TAuftragStorno tAuftragStorno = TAuftragStorno.GetFromAuftrag(wawi, tAuftrag.Id);
						if (tAuftragStorno != null)
						{
							storno.Stornierungsdatum = tAuftragStorno.Storniert;
							storno.Bemerkung = tAuftragStorno.Kommentar;
							storno.StornoBenutzer = tAuftragStorno.Benutzer;
							TAuftragStornogrund tStornogrund = TAuftragStornogrund.GetById(wawi, tAuftragStorno.AuftragStornoGrund);
							if (tStornogrund != null)
							{
								storno.Reason = tStornogrund.MapToStornoReason();
							}
						}
					}
					catch (Exception ex)
					{
						Log.Warning(ex, null);
					}
					list.Add(storno);
				}
			}
			return list;
		}

		/// <summary>
		/// Does nothing unless the order exists in unicorn (looked up by shop id, then by order
		/// number), is not yet cancelled there, and the incoming status is `Storniert`.
		/// </summary>
		public virtual void SetStorno(DatabaseConnector wawi, DatabaseConnector unicorn, Storno storno, string licence, string licenceMail)
		{
			if (storno?.Bestellung == null)
			{
				return;
			}
			UBestellung uBestellung = UBestellung.GetByShopId(unicorn, Shop, storno.Bestellung) ?? UBestellung.GetByOrderNumber(unicorn, Shop, storno.Bestellung);
			if (uBestellung == null)
			{
				return;
			}
			bool canceled = uBestellung.Canceled;
			bool isStorniert = storno.Bestellung.BestellStatus == Status.Storniert;
			if (canceled || !isStorniert)
			{
				return;
			}
			try
			{
				TAuftrag tAuftrag = TAuftrag.GetById(wawi, uBestellung.WawiOrderId, false);
				// Unlike `GetVersand`, the fallback mapping here uses the merge log. A failure in
				// that lookup is logged and treated as no match.
				if (tAuftrag == null)
				{
					try
					{
						int newWawiOrderId = TAuftragMergeLog.GetNewWawiOrderId(wawi, uBestellung.WawiOrderId);
						if (newWawiOrderId > 0)
						{
							tAuftrag = TAuftrag.GetById(wawi, newWawiOrderId, false);
						}
					}
					catch (Exception ex)
					{
						Log.ReleaseVerbose(ex);
					}
				}
				if (tAuftrag != null)
				{
					// Only orders not on a pick list are annotated, deleted in the Wawi and
					// logged. Otherwise a warning is written to the Wawi log and the licence mail
					// address is notified.
					bool aufPickliste = TPicklistePos.BestellungAufPickliste(wawi, storno.Bestellung);
					if (!aufPickliste)
					{
						// Customer cancellations get a fixed text; other reasons are spelled out
						// with their reason string.
						string stornoText = (storno.Reason != StornoReason.KundenSeitigeStornierung) ? ("Stornierungsgrund: " + storno.ReasonAsString) : "Bestellung vom Kunden storniert";
						TAuftragText.CreateOrUpdateAnmerkung(wawi, tAuftrag.Id, stornoText, true);
						try
						{
							TBenutzer tBenutzer = TBenutzer.GetByLogin(wawi, "Draderel");
							// The Wawi user is resolved by login, falling back to id 1 when it is
							// missing or has no positive id.
							int benutzerId = 1;
							if (tBenutzer != null && tBenutzer.Id > 0L)
							{
								benutzerId = Convert.ToInt32(tBenutzer.Id);
							}
							Procedures.Wawi.AuftragLoeschen(wawi, tAuftrag, benutzerId, -1, stornoText);
						}
						catch (Exception ex)
						{
							Log.Warning(ex, null);
						}
						TLog.OrderChanged(wawi, Shop, storno.Bestellung, stornoText);
					}
					else
					{
						TLog.OrderChanged(wawi, Shop, storno.Bestellung, "Bestellung vom Kunden storniert, ACHTUNG: Bestellung war bereits auf Pickliste, ein Storno in der Wawi konnte daher nicht gesetzt werden!");
						string marketplaceOrderId = uBestellung.MarketplaceOrderId;
						DateTime? orderDate = uBestellung.OrderDate;
						string marketplace = uBestellung.Marketplace;
						// Builds a plain-text and an HTML version of the same notice; the HTML
						// body is wrapped by the mailer's template with the greeting line.
						StringBuilder textBuilder = new StringBuilder();
						textBuilder.AppendLine("Sehr geehrter Anwender, sehr geehrte Anwenderin,");
						textBuilder.AppendLine();
						textBuilder.AppendLine(string.Format("die Bestellung {0} vom {1} (Marktplatz: {2})", marketplaceOrderId, orderDate, marketplace));
						textBuilder.AppendLine("wurde storniert.");
						textBuilder.AppendLine("In der Wawi existiert jedoch bereits eine Pickliste, auf der diese Bestellung aufgeführt ist,");
						textBuilder.AppendLine("weshalb ein Storno daher nicht automatisch in der Wawi gesetzt werden kann.");
						textBuilder.AppendLine("Bitte achten Sie daher darauf, die stornierte Bestellung nicht auszuliefern.");
						textBuilder.AppendLine();
						textBuilder.AppendLine("Mit freundlichen Grüßen");
						textBuilder.AppendLine("und den besten Wünschen,");
						textBuilder.AppendLine();
						textBuilder.AppendLine("Beispiel Team");
						string textPlain = textBuilder.ToString();
						StringBuilder htmlBuilder = new StringBuilder();
						htmlBuilder.AppendLine(string.Format("die Bestellung {0} vom {1} (Marktplatz: {2})<br>", marketplaceOrderId, orderDate, marketplace));
						htmlBuilder.AppendLine("wurde storniert.<br>");
						htmlBuilder.AppendLine("In der Wawi existiert jedoch bereits eine Pickliste, auf der diese Bestellung aufgeführt ist, weshalb ein Storno daher nicht automatisch in der Wawi gesetzt werden kann.<br>");
						htmlBuilder.AppendLine("<b>Bitte achten Sie daher darauf, die stornierte Bestellung nicht auszuliefern.</b><br>");
						string innerHtml = htmlBuilder.ToString();
						try
						{
							Mailer mailer = new Mailer
							{
								@from = "noreply@beispiel.example",
								to = new List<string>
								{
									licenceMail
								},
								subject = "unicorn 2 - Bestellung storniert die bereits auf Pickliste war!",
								textPlain = textPlain,
								server = "mail.beispiel.example",
								port = 587,
								login = "<SMTP_LOGIN>",
								pass = "<SMTP_PASSWORD>"
							};
							mailer.GenerateHtmlFromTemplate("Sehr geehrter Anwender, sehr geehrte Anwenderin,", innerHtml);
							mailer.Send();
						}
						catch (Exception ex)
						{
							Log.Warning(ex, Shop);
						}
					}
				}
				// Reached even when no Wawi order was found, so unicorn is marked cancelled in
				// that case too. An exception earlier in the outer try skips this marking.
				ShopSettings shopSettings = ShopSettings.Load(unicorn, Shop);
				Bestellung bestellung = uBestellung.ToBestellung(unicorn, false);
				UBestellung.SetCanceled(unicorn, Shop, bestellung, true);
				// The pick list is checked again here. The JTL workflow event is raised only when
				// workflows are enabled and the configured assembly file exists.
				if (!TPicklistePos.BestellungAufPickliste(wawi, storno.Bestellung) && shopSettings.UseJTLWorkflow)
				{
					try
					{
						if (File.Exists(shopSettings.JTLWorkflowAssemblyPath))
						{
							Draderel.Wawi.JTL.Workflow.JTLWorkflow jTLWorkflow = new Draderel.Wawi.JTL.Workflow.JTLWorkflow(wawi, unicorn, Shop, shopSettings);
							jTLWorkflow.Auftrag(bestellung, Draderel.Wawi.JTL.Workflow.JTLWorkflow.AuftragEvent.AuftragStorniert);
						}
					}
					catch (Exception ex)
					{
						Log.Warning(ex, Shop);
					}
				}
				// The statistic flag is stored only when sending the cancellation statistic
				// reports success.
				if (Statistic.SendCancelled(bestellung, licence))
				{
					UBestellung.SetStatistic(unicorn, Shop, bestellung, true);
				}
			}
			catch (Exception ex)
			{
				Log.Warning(ex, Shop);
			}
		}

		/// <summary>
		/// Searches Wawi article heads by name or article number and returns minimal articles,
		/// passing the shop's filter articles from unicorn along.
		/// </summary>
		public static List<Artikel> FindArtikelKopfsByNameArtNr(DatabaseConnector unicorn, DatabaseConnector wawi, long shopId, ShopSettings shopSettings, string sSearch, HashSet<Features> supportedFeatures, Land steuerRelevantesLand, List<Sprache> allowedLanguages)
		{
			ApplicationSettings applicationSettings = ApplicationSettings.Load(unicorn);
			long? shopRestriction = null;
			long shopInsteadOfTrigger = shopSettings.ShopInsteadOfTrigger;
			// A negative `ShopInsteadOfTrigger` means no shop restriction. For example, -1 leaves
			// `shopRestriction` null, while 3 limits the search to shop 3.
			if (shopInsteadOfTrigger >= 0L)
			{
				shopRestriction = shopInsteadOfTrigger;
			}
			List<FilterArtikel> all = UFilterArtikel.Get(unicorn, shopId);
			List<long> searchResult = VStandardArtikel.FindArtikelKopfsByNameArtNr(wawi, shopRestriction, sSearch);
			return TArtikel.GetMinArtikels(wawi, applicationSettings, shopId, shopSettings, searchResult, supportedFeatures, steuerRelevantesLand, allowedLanguages, all);
		}
	}
}
