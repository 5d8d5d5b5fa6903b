/*
 * Pushes shipping state for one shop from the wawi to a marketplace. A run reads shipment lists
 * from the wawi in three passes, reports each order to the marketplace as shipped or in logistics,
 * and records the outcome in the Unicorn database. OnCreate loads shopSettings and raises the
 * shared OrderSyncActive counter, DoWork performs the run, and OnDestroy lowers the counter again.
 * Marketplace calls take success and error callbacks that write send flags, shipment rows and
 * return tracking numbers back to Unicorn and the wawi. Return tracking numbers the wawi lacks are
 * taken from a pool and released again after an unrecognised marketplace error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Licence;
using Draderel.Marketplace;
using Draderel.Marketplace.Enums;
using Draderel.Scheduler.Executor;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;
using System.Threading;
using Draderel.Marketplace.OttoMarket;
using TVersand = Draderel.Wawi.JTL.NewTable.TVersand;
using THintergrundDienst = Draderel.Wawi.JTL.NewTable.THintergrundDienst;

namespace Draderel.Scheduler.Tasks
{
    /// <summary>
    /// Scheduled sync task bound to one shop, and optionally to one ModuloSplit, that reports
    /// shipped and in-logistics orders to the marketplace through MarketplaceConnector.
    /// </summary>
    public sealed class TaskSyncBestellungSent : SyncTask
    {
        /// <summary>
        /// Filled only in OnCreate from Unicorn, not from the constructor argument. It stays null
        /// if the connector has no shop or loading throws, and every null check below then skips
        /// the partial-shipment rules and the old-return-number cleanup.
        /// </summary>
        ShopSettings shopSettings = null;
        
        private const string CurrentTaskName = "TaskSyncBestellungSent";
        private static readonly Type CurrentTaskType = typeof(TaskSyncBestellungSent);

        /// <summary>
        /// Milliseconds OnDestroy sleeps before lowering the OrderSyncActive counter, so a finished
        /// task still counts as active for five more seconds.
        /// </summary>
        private const int INVOICE_WAIT_TIME_BEFORE_DOWNLOAD = 5000; // in ms

        string _licenceKey;
        /// <summary>
        /// Lazily fetched and cached. A null or empty result is not cached, so the next access asks
        /// Lic again.
        /// </summary>
        string LicenceKey
        {
            get
            {
                if (String.IsNullOrEmpty(_licenceKey))
                    _licenceKey = Lic.GetLicence(Licence);

                return _licenceKey;
            }
        }

        string _licenceMail;
        /// <summary>
        /// Cached the same way as LicenceKey: an empty value triggers a new lookup on each access.
        /// Both values are only read when a cancelled order is passed to JtlConnector.SetStorno.
        /// </summary>
        string LicenceMail
        {
            get
            {
                if (String.IsNullOrEmpty(_licenceMail))
                    _licenceMail = Lic.GetEMail(Licence);

                return _licenceMail;
            }
        }


        /// <summary>
        /// The shopSettings argument only supplies JtlAccess to the base class. For shop id 5 the
        /// identifier becomes "TaskSyncBestellungSent.shop=5".
        /// </summary>
        public TaskSyncBestellungSent(UShop shop, ShopSettings shopSettings)
            : base(shop, shopSettings.JtlAccess, null)
        {
            TaskIdentifierName = string.Format("{0}.shop={1}", CurrentTaskName, shop.Id);
        }

        /// <summary>
        /// Same as the first constructor, but the split is passed to the base class and appended to
        /// the identifier as ".split=" followed by the split's string form.
        /// </summary>
        public TaskSyncBestellungSent(UShop shop, ShopSettings shopSettings, ModuloSplit split)
            : base(shop, shopSettings.JtlAccess, split)
        {
            TaskIdentifierName = string.Format("{0}.shop={1}.split={2}", CurrentTaskName, shop.Id, split);
        }


        /// <summary>
        /// Marks one more order sync as running in the shared application settings, then loads the
        /// shop settings the later steps depend on.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();

            var settings = ApplicationSettings.Load(Unicorn);

            // A counter at zero or below is reset to 1 instead of being incremented, so a negative
            // value left behind cannot keep it below one. For example, -2 becomes 1 and 3 becomes
            // 4.
            if (settings.OrderSyncActive <= 0)
                settings.OrderSyncActive = 1;
            else
                settings.OrderSyncActive = settings.OrderSyncActive + 1;

            // The save is done before the settings load, so the counter is raised even if loading
            // shopSettings fails.
            ApplicationSettings.Save(settings, "Worker::TaskSyncBestellungSent", true);

            // A failure here is only logged. The task still runs with shopSettings null.
            try
            {
                if (MarketplaceConnector?.Shop != null)
                {
                    shopSettings = ShopSettings.Load(Unicorn, MarketplaceConnector.Shop);
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Counterpart to OnCreate: waits INVOICE_WAIT_TIME_BEFORE_DOWNLOAD, then lowers the
        /// OrderSyncActive counter.
        /// </summary>
        public override void OnDestroy()
        {
            System.Threading.Thread.Sleep(INVOICE_WAIT_TIME_BEFORE_DOWNLOAD);

            var settings = ApplicationSettings.Load(Unicorn);

            // Clamped at zero: 0 or a negative value is stored as 0, while 3 becomes 2.
            if (settings.OrderSyncActive <= 0)
                settings.OrderSyncActive = 0;
            else
                settings.OrderSyncActive = settings.OrderSyncActive - 1;

            ApplicationSettings.Save(settings, "Worker::TaskSyncBestellungSent", true);
        }

        /// <summary>
        /// Stores a progress text for this task type and shop in the Unicorn task table. Errors are
        /// logged and swallowed, so status updates never stop the sync.
        /// </summary>
        public void SetJob(string job)
        {
            try
            {
                // Uses the connector's shop, not a constructor argument, so the connector must be
                // set before any SetJob call.
                UTask.SetJob(Unicorn, MarketplaceConnector.Shop, CurrentTaskType, null, 0, lastExecutor, job);
            }
            catch (Exception exc)
            {
                Log.Warning("Could not save task job {0} to database", job);
                Log.Warning(exc);
            }
        }

        /// <summary>
        /// Removes this task's Unicorn task entry for the shop; like SetJob, failures are only
        /// logged.
        /// </summary>
        public override void DeleteJob()
        {
            try
            {
                UTask.Delete(Unicorn, MarketplaceConnector.Shop, CurrentTaskType, null, 0);
            }
            catch (Exception exc)
            {
                Log.Warning("Could not delete task from database");
                Log.Warning(exc);
            }
        }

        /// <summary>
        /// Runs the three passes in a fixed order after cleanup and a wait for the wawi background
        /// worker, and returns the total number of orders the marketplace accepted. It returns 0
        /// without work when the marketplace marks orders itself, and -1 when the wawi version
        /// check fails.
        /// </summary>
        protected override int DoWork()
        {
            // With this feature the marketplace side already marks orders directly, so nothing is
            // pushed and no job text is written.
            if (MarketplaceConnector.Supports(Features.BestellungIstBereitsDirektMarkiert))
            {
                return 0;
            }

            try
            {
                var shop = MarketplaceConnector.Shop;

                SetJob("Process " + CurrentTaskName + " for shop " + shop);
                Log.Method();

                CheckForInterruptFlag();
                // Stops before any wawi query when the wawi version is not accepted; -1
                // distinguishes this from a run with zero shipments.
                if (!TVersion.CheckWawiVersion(Wawi))
                    return -1;

                // May block for up to 45 seconds while checking the interrupt flag, so an
                // interrupt can end the run here.
                CheckWawiWorkerStateAndWait();

                // Return number cleanup runs before the passes so that pool entries freed here are
                // available when CallSetVersendet asks for a free id.
                SetJob("Clean up temp blocked retour no from unicorn pool for shop " + shop);
                DoCleanupTempBlockedRetourNo();
                DoCleanupOldRetourNo();

                SetJob("Check sent orders for shop " + shop);

                // Order matters: shipped orders first, then orders only in logistics, then orders
                // whose tracking number was added later. Each pass makes its own GetVersand query
                // and stops at an interrupt check when it ends.
                var sentTrackingCountSpedMit = DoBestellungenMitPaket();
                var sentTrackingCountLogistics = DoBestellungenUpdateLogistics();
                var sentTrackingCountNachtrag = DoTrackingNachtragen();
                

                // Flushes and finishes only after all three passes. Both calls are skipped when a
                // pass throws, because only ThreadAbortException is caught.
                MarketplaceConnector.Flush();
                MarketplaceConnector.Finish();

                // For example, 4 shipped, 2 in logistics and 1 added tracking give 7.
                return sentTrackingCountSpedMit + sentTrackingCountNachtrag + sentTrackingCountLogistics;
            }
            catch (ThreadAbortException)
            {
                // Cancels the pending thread abort so the worker thread keeps running; the aborted
                // run reports 0 and skips Flush and Finish.
                Thread.ResetAbort();
                return 0;
            }
        }

        /// <summary>
        /// Only for marketplaces that track returns: removes old temporarily blocked return numbers
        /// for this shop from the Unicorn pool. Errors are logged with the shop and do not stop
        /// DoWork.
        /// </summary>
        private void DoCleanupTempBlockedRetourNo()
        {
            try
            {
                if (MarketplaceConnector.Supports(Features.RetourenNachverfolgung))
                {
                    URetoureNoUsed.DeleteOldTempBlocked(Unicorn, MarketplaceConnector.Shop.Id);
                }
            }
            catch (Exception ex)
            {
                Log.Warning("TaskSyncBestellungSent.DoCleanupTempBlockedRetourNo(): " + ex.Message.WithFallbackNoExcMsg(), MarketplaceConnector.Shop);
            }
        }

        /// <summary>
        /// Deletes old used return numbers from the pool, passing 42 to URetoureNoUsed.DeleteOld.
        /// It runs only for an OttoMarket shop whose marketplace supports both listed features and
        /// whose pool carrier setting is exactly "DHL".
        /// </summary>
        private void DoCleanupOldRetourNo()
        {
            try
            {
                // The null and HasContent checks come before Equals, so a missing setting skips
                // the cleanup instead of throwing.
                if (   MarketplaceConnector.Supports(Features.RetourenNachverfolgung)
                    && MarketplaceConnector.Supports(Features.LastschriftMarkierenZuruckerstattung)
                    && MarketplaceConnector.Shop.Marketplace == Marketplaces.OttoMarket
                    && shopSettings != null
                    && shopSettings.RetourenTrackingPoolCarrier != null
                    && shopSettings.RetourenTrackingPoolCarrier.HasContent()
                    && shopSettings.RetourenTrackingPoolCarrier.Equals("DHL")
                )
                {
                    URetoureNoUsed.DeleteOld(Unicorn, MarketplaceConnector.Shop.Id, 42);
                }
            }
            catch (Exception ex)
            {
                // On a NullReferenceException, the log line is extended with one text per object
                // found null, so the warning shows which reference was missing.
                var nullDebug = string.Empty;
                if (ex.GetType() == typeof(NullReferenceException))
                {
                    //NullReferenceException
                    if (MarketplaceConnector == null) { nullDebug += "\r\n" + "MarketplaceConnector is null"; }
                    if (shopSettings == null) { nullDebug += "\r\n" + "shopSettings is null"; }
                    if (shopSettings?.RetourenTrackingPoolCarrier == null) { nullDebug += "\r\n" + "RetourenTrackingPoolCarrier is null"; }
                    if (Unicorn == null) { nullDebug += "\r\n" + "Unicorn is null"; }
                    if (MarketplaceConnector?.Shop == null) { nullDebug += "\r\n" + "Shop is null"; }
                    if (MarketplaceConnector?.Shop?.Id == null) { nullDebug += "\r\n" + "Id is null"; }
                }
                // Uses null-conditional access because MarketplaceConnector itself may be the null
                // reference that caused the exception.
                Log.Warning("TaskSyncBestellungSent.DoCleanupOldRetourNo(): " + ex.Message.WithFallbackNoExcMsg() + nullDebug, MarketplaceConnector?.Shop);
            }
        }

        /// <summary>
        /// First pass: takes the orders the wawi lists as shipped and hands each to
        /// HandleTrackingVersandInfo, counting those the marketplace accepted as sent. This
        /// GetVersand call passes true as the third argument and false as the last one.
        /// </summary>
        private int DoBestellungenMitPaket()
        {
            var shop = MarketplaceConnector.Shop;

            Int32 zugestellteBestellungen = 0;

            // Returns, per order, its delivery notes with their shipments; the return-tracking
            // feature flag and the tax-relevant country of the marketplace are passed through.
            List<BestellVersandInfo> bestellVersandInfos = JtlConnector.GetVersand(Wawi, Unicorn, true, MarketplaceConnector.Supports(Features.RetourenNachverfolgung), MarketplaceConnector.SteuerRelevantesLand, false);

            Int32 sum = bestellVersandInfos.Count;

            Log.ReleaseVerbose(string.Format("Got {0} {1}", sum, "shipped Bestellungen from wawi"));
            SetJob(string.Format("Got {0} {1} for shop {2}", sum, "shipped Bestellungen from wawi", shop));

            foreach (BestellVersandInfo bestellVersandInfo in bestellVersandInfos)
            {
                try
                {
                    // Partial-shipment rules apply only with loaded shopSettings and only to
                    // incomplete orders. OnlySetCompleteVersendetOrders skips the order for this
                    // run; otherwise AlwaysSetAsCompleteVersendet reports it as complete. With
                    // null shopSettings every order goes through unchanged.
                    if (shopSettings != null)
                    {
                        if (bestellVersandInfo.Complete == false)
                        {
                            if (shopSettings.OnlySetCompleteVersendetOrders == true)
                            {
                                Log.ReleaseVerbose($"Order {bestellVersandInfo.Bestellung} was only partially sent and shopSettings only allowes to sync full sent orders => so skip [set send] request now!", shop);
                                continue;
                            }
                            else if (shopSettings.AlwaysSetAsCompleteVersendet == true)
                            {
                                bestellVersandInfo.Complete = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception while applying the rules is only logged, and the order is still
                    // reported with its Complete flag as it stood.
                    Log.Warning(ex, shop);
                }

                // Counted only when CallSetVersendet's success callback ran. Orders only moved to
                // logistics are not counted.
                if (HandleTrackingVersandInfo(bestellVersandInfo))
                {
                    zugestellteBestellungen++;

                    // Orders accepted as sent are flagged in Unicorn for an invoice check when the
                    // marketplace has invoice data or AGB; DoCatched logs a failure without
                    // stopping the loop.
                    if (MarketplaceConnector.Supports(Features.RechnungsdatenVorhanden) || MarketplaceConnector.Supports(Features.AGBVorhanden))
                    {
                        ExceptionUtils.DoCatched(() => 
                            UBestellung.SetCheckInvoiceDownload(Unicorn, shop, bestellVersandInfo.Bestellung, true),
                            logVerbose: Log.LogLevel.ReleaseVerbose
                        );
                    }
                }
            }

            Log.ReleaseVerbose(string.Format("Finished {0} {1}", zugestellteBestellungen, "shipped Bestellungen from wawi"));
            SetJob(string.Format("Finished {0} {1} for shop {2}", zugestellteBestellungen, "shipped Bestellungen from wawi", shop));

            CheckForInterruptFlag();

            return zugestellteBestellungen;
        }

        /// <summary>
        /// Second pass: the same loop as DoBestellungenMitPaket, but over the GetVersand list with
        /// false as the third argument, and each order goes straight to CallInLogistics.
        /// </summary>
        private int DoBestellungenUpdateLogistics()
        {
            var shop = MarketplaceConnector.Shop;

            int zugestellteBestellungen = 0;

            // Differs from the first pass only in the third argument, false instead of true.
            List<BestellVersandInfo> bestellVersandInfos = JtlConnector.GetVersand(Wawi, Unicorn, false, MarketplaceConnector.Supports(Features.RetourenNachverfolgung), MarketplaceConnector.SteuerRelevantesLand, false);

            Int32 sum = bestellVersandInfos.Count;

            Log.ReleaseVerbose(string.Format("Got {0} {1}", sum, "Bestellungen in logistics from wawi"));
            SetJob(string.Format("Got {0} {1} for shop {2}", sum, "Bestellungen in logistics from wawi", shop));

            foreach (BestellVersandInfo bestellVersandInfo in bestellVersandInfos)
            {
                try
                {
                    if (shopSettings != null)
                    {
                        if (bestellVersandInfo.Complete == false)
                        {
                            if (shopSettings.OnlySetCompleteVersendetOrders == true)
                            {
                                Log.ReleaseVerbose($"Order {bestellVersandInfo.Bestellung} was only partially sent and shopSettings only allowes to sync full sent orders => so skip [set send] request now!", shop);
                                continue;
                            }
                            else if (shopSettings.AlwaysSetAsCompleteVersendet == true)
                            {
                                bestellVersandInfo.Complete = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, shop);
                }

                // True also when Unicorn already marks the order as in logistics, so such orders
                // are counted again on every run.
                if (CallInLogistics(bestellVersandInfo))
                {
                    zugestellteBestellungen++;

                    if (MarketplaceConnector.Supports(Features.RechnungsdatenVorhanden) || MarketplaceConnector.Supports(Features.AGBVorhanden))
                    {
                        ExceptionUtils.DoCatched(() => 
                            UBestellung.SetCheckInvoiceDownload(Unicorn, shop, bestellVersandInfo.Bestellung, true),
                            logVerbose: Log.LogLevel.ReleaseVerbose
                        );
                    }
                }
            }

            Log.ReleaseVerbose(string.Format("Finished {0} {1}", zugestellteBestellungen, "Bestellungen in logistics from wawi"));
            SetJob(string.Format("Finished {0} {1} for shop {2}", zugestellteBestellungen, "Bestellungen in logistics from wawi", shop));

            CheckForInterruptFlag();

            return zugestellteBestellungen;
        }

        /// <summary>
        /// Third pass, for orders whose tracking number was added later: the same loop, with true
        /// as both the third and last GetVersand arguments, and each order goes to
        /// HandleTrackingNachtragen.
        /// </summary>
        private int DoTrackingNachtragen()
        {
            var shop = MarketplaceConnector.Shop;

            int zugestellteBestellungen = 0;

            List<BestellVersandInfo> bestellVersandInfos = JtlConnector.GetVersand(Wawi, Unicorn, true, MarketplaceConnector.Supports(Features.RetourenNachverfolgung), MarketplaceConnector.SteuerRelevantesLand, true);

            Int32 sum = bestellVersandInfos.Count;

            Log.ReleaseVerbose(string.Format("Got {0} {1}", sum, "Bestellungen set tracking afterwards from wawi"));
            SetJob(string.Format("Got {0} {1} for shop {2}", sum, "Bestellungen set tracking afterwards from wawi", shop));

            foreach (BestellVersandInfo bestellVersandInfo in bestellVersandInfos)
            {
                try
                {
                    if (shopSettings != null)
                    {
                        if (bestellVersandInfo.Complete == false)
                        {
                            if (shopSettings.OnlySetCompleteVersendetOrders == true)
                            {
                                Log.ReleaseVerbose($"Order {bestellVersandInfo.Bestellung} was only partially sent and shopSettings only allowes to sync full sent orders => so skip [set send] request now!", shop);
                                continue;
                            }
                            else if (shopSettings.AlwaysSetAsCompleteVersendet == true)
                            {
                                bestellVersandInfo.Complete = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Log.Warning(ex, shop);
                }

                // Orders without any tracking number return false here and are neither counted nor
                // flagged for invoice download.
                if (HandleTrackingNachtragen(bestellVersandInfo))
                {
                    zugestellteBestellungen++;

                    if (MarketplaceConnector.Supports(Features.RechnungsdatenVorhanden) || MarketplaceConnector.Supports(Features.AGBVorhanden))
                    {
                        ExceptionUtils.DoCatched(() => 
                            UBestellung.SetCheckInvoiceDownload(Unicorn, shop, bestellVersandInfo.Bestellung, true),
                            logVerbose: Log.LogLevel.ReleaseVerbose
                        );
                    }
                }
            }

            Log.ReleaseVerbose(string.Format("Finished {0} {1}", zugestellteBestellungen, "Bestellungen set tracking afterwards from wawi"));
            SetJob(string.Format("Finished {0} {1} for shop {2}", zugestellteBestellungen, "Bestellungen set tracking afterwards from wawi", shop));

            CheckForInterruptFlag();

            return zugestellteBestellungen;
        }

        /// <summary>
        /// Decides whether an order counts as shipped, and returns true only when the marketplace
        /// accepted it as sent. An order that fails the check is reported as in logistics instead,
        /// and the result is then false.
        /// </summary>
        private Boolean HandleTrackingVersandInfo(BestellVersandInfo bestellVersandInfo)
        {
            var shop = MarketplaceConnector.Shop;
            Boolean versendetResult = false;

            try
            {
                // Throttling happens once per order, before any marketplace call.
                ProcessUtilsSettings.CheckAndThrottleCPU();

                //Bestellung hat versandte Lieferscheine?
                var setAsShipped = false;
                var trackingIdFound = false;
                // All shipments of all delivery notes of the order, examined in delivery note
                // order.
                var vis = bestellVersandInfo.LieferscheinVersandInfos.SelectMany(lvi => lvi.VersandInfos);
                foreach (var vi in vis)
                {
                    // The shipment after the first one with a tracking number ends the loop; the
                    // one with the number has already set setAsShipped.
                    if (trackingIdFound)
                        break;

                    //when this order contains a mapped tracking id, then we set it as shipped, even if it is maybe from a not versendet lieferschein
                    if (TextUtils.HasContent(vi.TrackingNummer, false))
                        trackingIdFound = true;

                    // Without a tracking number so far, a shipment that requires one only counts
                    // with a ship date that is not in the future. Example: a first shipment that
                    // requires tracking and has no date is skipped; a second that does not require
                    // tracking still sets setAsShipped, with trackingIdFound staying false.
                    if (!trackingIdFound && vi.TrackingIDPflicht)
                    {
                        if (vi.Versanddatum == null || vi.Versanddatum > DateTime.Now)
                            continue;
                    }

                    setAsShipped = true;
                }


                // The order confirmation is sent before the shipment, and its result does not stop
                // the shipment call.
                if (setAsShipped)
                {
                    CallSetAuftragsbestätigung(bestellVersandInfo);
                    versendetResult = CallSetVersendet(bestellVersandInfo, trackingIdFound);
                }
                else
                {
                    // Its result is ignored, so an order moved to logistics here still makes this
                    // method return false.
                    CallInLogistics(bestellVersandInfo);
                    Log.ReleaseVerbose(
                        $"Order {bestellVersandInfo.Bestellung} was sent, but hasn't yet a required tracking id",
                        shop);
                }
            }
            catch (Exception x)
            {
                Log.Warning(x, shop);
                versendetResult = false;
            }

            return versendetResult;
        }


        /// <summary>
        /// Reports the order as in logistics unless Unicorn already records it so. Returns true
        /// when it was already recorded, or when the success callback ran before SetInLogistics
        /// returned, since the flag is read after the call.
        /// </summary>
        private Boolean CallInLogistics(BestellVersandInfo bestellVersandInfo)
        {
            UShop shop = MarketplaceConnector.Shop;

            var inLogisticsHadSuccess = false;

            var bestellung = bestellVersandInfo.Bestellung;

            try
            {
                // The Unicorn flag keeps later runs from sending the same order to logistics
                // again.
                if (!UBestellung.GetInLogistics(Unicorn, shop, bestellung))
                {
                    MarketplaceConnector.SetInLogistics(bestellVersandInfo,
                        vi => //OnSuccess
                        {
                            inLogisticsHadSuccess = true;
                            UBestellung.SetInLogistics(Unicorn, shop, bestellung, true);
                        },
                        errors => //OnError
                        {
                            // These error codes mean the marketplace already has the state, so the
                            // order is marked in Unicorn to stop retries; the method still returns
                            // false for this call.
                            if (errors.Any(err =>
                                    err.Code == ItemError.Logistican.AlreadyInLogistics.Code ||
                                    err.Code == ItemError.Logistican.TrackingAlreadySet.Code))
                            {
                                UBestellung.SetInLogistics(Unicorn, shop, bestellung, true);
                            }
                            else
                            {
                                Log.Warning($"Could not set {bestellung} InLogistics: {errors.AsString()}", shop);
                            }
                        });
                }
                else
                {
                    // An order already marked counts as success without any marketplace call.
                    inLogisticsHadSuccess = true;
                }
            }
            catch (Exception x)
            {
                Log.Warning(x, shop);
                inLogisticsHadSuccess = false;
            }

            return inLogisticsHadSuccess;
        }

        /// <summary>
        /// Sends confirmation and shipment only when at least one shipment of any delivery note has
        /// a non-blank tracking number; the shipment is then always reported with trackingIdFound
        /// true.
        /// </summary>
        private Boolean HandleTrackingNachtragen(BestellVersandInfo bestellVersandInfo)
        {
            if (!bestellVersandInfo.LieferscheinVersandInfos.Any(lvi => lvi.VersandInfos.Any(vi => !String.IsNullOrWhiteSpace(vi.TrackingNummer))))
                return false;

            CallSetAuftragsbestätigung(bestellVersandInfo);
            return CallSetVersendet(bestellVersandInfo, true);
        }

        /// <summary>
        /// Fills missing return tracking numbers from the pool if needed, then reports the order as
        /// sent. Returns true only when the success callback ran before SettVersendet returned.
        /// Callbacks update Unicorn and the wawi for success, already-sent, cancelled and other
        /// errors.
        /// </summary>
        private Boolean CallSetVersendet(BestellVersandInfo bestellVersandInfo, bool trackingIdFound)
        {
            var shop = MarketplaceConnector.Shop;
            var setVersendetHadSuccess = false;

            var bestellung = bestellVersandInfo.Bestellung;

            Log.ReleaseVerbose(string.Format("SettVersendet({0})", bestellung));
            SetJob(string.Format("SettVersendet({0})", bestellung));

            try
            {
                // Pool filling only for marketplaces that track returns; an exception is logged
                // and the order is still reported, possibly without return numbers.
                if (MarketplaceConnector.Supports(Features.RetourenNachverfolgung))
                {
                    foreach (var lvi in bestellVersandInfo.LieferscheinVersandInfos)
                    {
                        foreach (var vi in lvi.VersandInfos)
                        {
                            if (vi.RetourenTrackingNummer.IsNullOrEmpty())
                            {
                                var mappedCarrier = vi.TryMapVersandDienstleister();
                                // Shipments by a forwarding carrier are left without a return
                                // number.
                                if (VersandInfo.SpeditionsVersandDienstleister.Contains(mappedCarrier))
                                {
                                    Log.Info("The marketplace needs a retour tracking id, but not for forwader carrier. So unicorn doesn't need to get one from the pool.");
                                }
                                else
                                {
                                    Log.Info("The marketplace needs a retour tracking id, but this shipment hasn't one in wawi, so unicorn will now try to add one from the pool.");
                                    // The outbound tracking number and mapped carrier are passed
                                    // to the pool lookup together with the shop settings.
                                    var retourTracking = FallbackRetourTracking.GetFreeId(Unicorn, MarketplaceConnector.Shop, shopSettings, vi.TrackingNummer, mappedCarrier);
                                    // The pool result is used only when it has both a set carrier
                                    // and a non-empty id; RetourenIdCameFromUnicorn marks it for
                                    // writing back to the wawi after success.
                                    if (retourTracking.Carrier != VersandInfo.UnsetVersandDienstleister && retourTracking.Id.HasContent())
                                    {
                                        vi.RetourVersanddienstleiter = retourTracking.Carrier;
                                        vi.RetourenTrackingNummer = retourTracking.Id;
                                        vi.RetourenIdCameFromUnicorn = true;
                                        Log.Info($"Successfully got retour tracking id from pool: {retourTracking} (Carrier: {retourTracking.Carrier})");
                                    }
                                    else
                                    {
                                        Log.Warning("unicorn doesn't got a retour tracking id from the pool and also wawi hasn't one for this shipment!", MarketplaceConnector.Shop);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception x)
            {
                Log.Warning("Exception on adding retourTrackingId in TaskSyncBestellungSent.CallSetVersendet():" + x.Message.WithFallbackNoExcMsg(), MarketplaceConnector.Shop);
            }

            // The success callback may get one confirmed shipment or null; null stores every
            // shipment of the order.
            MarketplaceConnector.SettVersendet(bestellVersandInfo,
                sucVersandInfo =>
                {
                    setVersendetHadSuccess = true;

                    try
                    {
                        // Storing shipment rows comes before the send flag, so a failure here
                        // falls to the catch below.
                        if (sucVersandInfo != null)
                            UVersand.Add(Unicorn, shop, bestellung, sucVersandInfo);
                        else
                        {
                            foreach (var vi in bestellVersandInfo.LieferscheinVersandInfos.SelectMany(x => x.VersandInfos))
                            {
                                UVersand.Add(Unicorn, shop, bestellung, vi);
                            }
                        }
                        Log.ReleaseVerbose(string.Format("{0} Complete = {1}", bestellung, bestellVersandInfo.Complete));
                        SetJob(string.Format("{0} Complete = {1}", bestellung, bestellVersandInfo.Complete));
                        // The send flag is set when the marketplace needs no order confirmation or
                        // the order is complete. A partial order on a marketplace that needs
                        // confirmation stays unsent in Unicorn and is read again on a later run.
                        if (
                            !MarketplaceConnector.Supports(Features.OrderConfirmationRequired) ||
                            bestellVersandInfo.Complete == true
                        )
                        {
                            UBestellung.SetSend(Unicorn, shop, bestellung, true, trackingIdFound);
                        }
                    }
                    catch
                    {
                        // On any failure in the block above, the order is still marked as sent,
                        // even if partial, so the shipment is not reported twice.
                        UBestellung.SetSend(Unicorn, shop, bestellung, true, trackingIdFound);
                    }

                    try
                    {
                        //Only add retour tracking ids that wawi doesn't know in the pool, so that they will not be handed out to another order.
                        //Otherwise, there is a very high risk that wawi will give out retour tracking ids a second time.
                        if (MarketplaceConnector.Supports(Features.RetourenNachverfolgung))
                        {
                            foreach (var lvi in bestellVersandInfo.LieferscheinVersandInfos)
                            {
                                foreach (var vi in lvi.VersandInfos)
                                {
                                    // Every return number sent is recorded as used in the pool.
                                    // Numbers taken from the pool are also written to the wawi
                                    // shipment, so the same number is not handed to another order.
                                    if (vi.RetourenTrackingNummer.HasContent())
                                    {
                                        URetoureNoUsed.Insert(Unicorn, shop.Id, vi.RetourenTrackingNummer);

                                        if (vi.RetourenIdCameFromUnicorn)
                                        {
                                            TVersand.SetRetourenTrackingId(Wawi, new TVersand { Id = vi.WawiId }, vi.RetourenTrackingNummer);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception x)
                    {
                        Log.Warning(x);
                    }
                },
                errors =>
                {
                    // These codes mean the marketplace already has the order as sent or locked.
                    // The order is marked sent and return numbers are recorded as on success, but
                    // the method still returns false.
                    if (errors.Any(err =>
                        err.Code == ItemError.Bestellungen.OrderAlreadySent.Code ||
                        err.Code == ItemError.Bestellungen.OrderIsntEditable.Code ||
                        err.Code == ItemError.Bestellungen.OrderStateAlreadySet.Code ||
                        err.Code == ItemError.Logistican.TrackingAlreadySet.Code
                    ))
                    {
                        UBestellung.SetSend(Unicorn, shop, bestellung, true, trackingIdFound);

                        try
                        {
                            if (MarketplaceConnector.Supports(Features.RetourenNachverfolgung))
                            {
                                foreach (var lvi in bestellVersandInfo.LieferscheinVersandInfos)
                                {
                                    foreach (var vi in lvi.VersandInfos)
                                    {
                                        if (vi.RetourenTrackingNummer.HasContent())
                                        {
                                            URetoureNoUsed.Insert(Unicorn, shop.Id, vi.RetourenTrackingNummer);

                                            if (vi.RetourenIdCameFromUnicorn)
                                            {
                                                TVersand.SetRetourenTrackingId(Wawi, new TVersand { Id = vi.WawiId }, vi.RetourenTrackingNummer);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception x)
                        {
                            Log.Warning(x);
                        }
                    }
                    else if (errors.Any(err =>
                        err.Code == ItemError.Bestellungen.OrderAlreadyCancelled.Code ||
                        err.Code == ItemError.Bestellungen.SentNotPossibleBecauseOrderCancelled.Code ||
                        err.Message.Contains("cancelled")
                    ))
                    {
                        // The order was cancelled on the marketplace side, so a storno with the
                        // logistician reason is written to the wawi through JtlConnector using the
                        // cached licence values.
                        try
                        {
                            var storno = new Storno(bestellung, StornoReason.Logistician_WawiStornoReason);
                            JtlConnector.SetStorno(Wawi, Unicorn, storno, LicenceKey, LicenceMail);
                        }
                        catch (Exception x)
                        {
                            Log.Warning(x);
                        }
                    }
                    else //remove retour tracking ids from pool again, because of unknown error, so that it will be available for a new try
                    {
                        // Any other error: temporary pool blocks for this order's return numbers
                        // are removed, and numbers that came from the pool are cleared from the
                        // wawi, so the next run can draw them again.
                        try
                        {
                            if (MarketplaceConnector.Supports(Features.RetourenNachverfolgung))
                            {
                                foreach (var lvi in bestellVersandInfo.LieferscheinVersandInfos)
                                {
                                    foreach (var vi in lvi.VersandInfos)
                                    {
                                        if (vi.RetourenTrackingNummer.HasContent())
                                        {
                                            // Releases each return number on the shipment,
                                            // including ones that came from the wawi.
                                            URetoureNoUsed.DeleteSpecificTempBlocked(Unicorn, shop.Id, vi.RetourenTrackingNummer);
                                        }

                                        if (vi.RetourenIdCameFromUnicorn)
                                        {
                                            TVersand.DeleteRetourenTrackingIdByLieferscheinId(Wawi, vi.WawiId);

                                            // After deleting by id, the shipment is reloaded and
                                            // its return number is set to an empty string if it
                                            // still exists.
                                            var versand = TVersand.GetById(Wawi, vi.WawiId);
                                            if (versand != null)
                                                TVersand.SetRetourenTrackingId(Wawi, versand, String.Empty);
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception x)
                        {
                            Log.Warning(x);
                        }
                        Log.Warning(string.Format("Could not set {0} Send: {1}", bestellung, errors.AsString()), shop);
                    }
                });
            // False when the success callback has not run, including the already-sent and
            // cancelled cases.
            return setVersendetHadSuccess;
        }

        /// <summary>
        /// Sends the dealer's order confirmation when the marketplace needs one and does not take
        /// over confirmation itself. Success is stored in Unicorn. Marketplace errors are ignored,
        /// so the shipment call that follows always runs.
        /// </summary>
        private Boolean CallSetAuftragsbestätigung(BestellungsInfo bestellungsInfo)
        {
            // Returns true without a call when no confirmation is needed or the marketplace
            // confirms orders itself.
            if (!MarketplaceConnector.Supports(Features.OrderConfirmationRequired) || MarketplaceConnector.OrderBestätigungsMethode == OrderBestätigung.FloServerÜbernimmt)
                return true;

            var shop = MarketplaceConnector.Shop;
            var setAuftragsbestätigungHadSuccess = false;

            var bestellung = bestellungsInfo.Bestellung;

            try
            {
                Log.ReleaseVerbose(string.Format("SettAuftragsbestätigunDurchHändler({0})", bestellung));
                SetJob(string.Format("SettAuftragsbestätigunDurchHändler({0})", bestellung));

                // As with the other calls, the result reflects only a success callback that ran
                // before this call returned.
                MarketplaceConnector.SettAuftragsbestätigung(
                    bestellungsInfo,
                    sucBestellung =>
                    {
                        UBestellung.SetOrderConfirmation(Unicorn, shop, bestellung, true);
                        setAuftragsbestätigungHadSuccess = true;
                    },
                    err => { }
                );
            }
            catch (Exception x)
            {
                Log.Warning(x);
                setAuftragsbestätigungHadSuccess = false;
            }

            return setAuftragsbestätigungHadSuccess;
        }

        /// <summary>
        /// When the wawi background worker is enabled for the shop, waits as long as TWorkerInfo
        /// reports, in seconds, but no longer than 45 seconds.
        /// </summary>
        private void CheckWawiWorkerStateAndWait()
        {
            var shop = MarketplaceConnector.Shop;

            SetJob(string.Format("Check wawi worker state for shop {0}", shop));
            if (THintergrundDienst.IsEnabled(Wawi, shop))
            {
                int iTime = TWorkerInfo.GetWaitTime(Wawi);
                if (iTime > 0)
                {
                    // Example: a reported 120 seconds is capped at 45, and 10 stays 10. Zero or
                    // negative values skip the wait entirely.
                    var iMaxWaitTime = Math.Min(iTime, 45);

                    DateTime dtTimeToWait = DateTime.Now.AddSeconds(iMaxWaitTime);
                    SetJob(string.Format("Wait till {0} for shop {1}", dtTimeToWait, shop));
                    // Sleeps in 2.5 second steps and checks the interrupt flag after each one, so
                    // a 45 second wait takes about 18 steps and can be broken off early.
                    while (DateTime.Now < dtTimeToWait)
                    {
                        Thread.Sleep(2500);
                        CheckForInterruptFlag();
                    }
                }
            }
        }
    }   //Class TaskSyncBestellungSent
}   //Namespaces
