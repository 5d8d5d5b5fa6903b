/*
 * For every shop, or only the one in ExplicitUShopId, collects the articles still waiting for the
 * marketplace to finish an asynchronous upload and asks the shop's marketplace connector for each
 * one's result. Waiting articles are those carrying ASYNC_UPLOAD_CODE plus those flagged
 * ApiDataCreated. When a result arrives, the success or error callbacks store it, and the
 * article's request id, suppress timestamp, flag and waiting code are cleared. Without a result,
 * the article's checks are suppressed for one hour through a stored option. Progress is written as
 * job text through SetJob, and errors are logged per article so the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Scheduler.Executor;
using Draderel.Utils;

namespace Draderel.Scheduler.Tasks
{
    public class TaskAsyncUploadResult : Task
    {
        private const string CurrentTaskName = nameof(TaskAsyncUploadResult);
        /// <summary>
        /// This code both selects the waiting articles and is removed from their error codes once a
        /// result has been handled.
        /// </summary>
        private static readonly long ASYNC_UPLOAD_CODE = ItemError.Sonstiges.WaitingForLastDataIntegration.Code;
        private static readonly Type CurrentTaskType = typeof(TaskAsyncUploadResult);

        /// <summary>
        /// When set, DoWork processes only this shop; the private getter means only this class
        /// reads it.
        /// </summary>
        public long? ExplicitUShopId { private get; set; }

        public TaskAsyncUploadResult()
        {
            this.TaskIdentifierName = CurrentTaskName;
        }

        /// <summary>
        /// Stores a progress text for the task; any failure is only logged, so progress reporting
        /// never stops the check loop.
        /// </summary>
        private void SetJob(DatabaseConnector unicorn, UShop shop, string job)
        {
            try
            {
                UTask.SetJob(unicorn, shop, CurrentTaskType, CurrentTaskName, -1, lastExecutor, job);
            }
            catch (Exception ex)
            {
                Log.Warning("Could not save task job {0} to database", job);
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Removes the task record using an empty UShop and the same -1 argument that SetJob uses;
        /// failures are only logged.
        /// </summary>
        public override void DeleteJob()
        {
            try
            {
                Log.Warning("TaskUploadEan.DeleteJob wurde aufgerufen, obwohl Mira meint das passiert nie.");

                using (DatabaseConnector unicorn = new DatabaseConnector(UnicornLogin))
                {
                    UTask.Delete(unicorn, new UShop(), CurrentTaskType, CurrentTaskName, -1);
                }
            }
            catch (Exception ex)
            {
                Log.Warning("Could not delete task from database");
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// One database connection is opened here and shared by every shop processed in this run;
        /// the method returns 0 on every path.
        /// </summary>
        protected override int DoWork()
        {
            ExceptionUtils.DoCatched(new Action(() => Log.Method()), useLog: true, logLevel: Log.LogLevel.Error);
            try
            {
                using (DatabaseConnector unicorn = new DatabaseConnector(UnicornLogin))
                {
                    if (ExplicitUShopId != null)
                    {
                        UShop shop = UShop.GetShop(unicorn, ExplicitUShopId.Value);
                        DoWorkShop(unicorn, shop);
                    }
                    else
                    {
                        foreach (UShop shop in UShop.GetShops(unicorn))
                        {
                            DoWorkShop(unicorn, shop);
                        }
                    }
                }
            }
            catch (ArgumentException)
            {
                // can be thrown, when connection of database connetor could not be established and "HandleErrors" is false
            }
            catch (ThreadAbortException)
            {
                // Cancels the automatic rethrow of the thread abort, so the method still reaches
                // its return 0.
                Thread.ResetAbort();
            }
            catch (Exception ex)
            {
                Log.Error("Outer error during product data creation");
                Log.Error(ex);
            }
            return 0;
        }

        public override void OnCreate()
        {
            Log.Verbose("TaskAsyncUploadResult.OnCreate()");
        }

        public override void OnDestroy()
        {
            Log.Verbose("TaskAsyncUploadResult.OnDestroy()");
        }

        private void DoWorkShop(DatabaseConnector unicorn, UShop uShop)
        {
            // A shop is skipped when it is inactive, when article sync is off, or when the current
            // time is outside its lazy time spans.
            ShopSettings shopSettings = ShopSettings.Load(unicorn, uShop);

            if (!shopSettings.ShopAktiv) { return; }
            if (!shopSettings.SyncArtikel) { return; }

            if (!TimeUtils.IsInRange(shopSettings.LazyTimeSpans))
            {
                Log.ReleaseVerbose("TaskAsyncUploadResult was suppressed for shop " + uShop.Name + ", because of runtime settings");
                return;
            }

            try
            {
                MarketplaceConnector marketplaceConnector = MarketplaceConnectors.Create(uShop);
                // Connectors without this feature are left alone, so their articles keep their
                // waiting state.
                if (!marketplaceConnector.Supports(Features.DownloadAsyncResultProcessed))
                {
                    return;
                }

                // The two lists are merged below, de-duplicated on the pair WawiArtId and
                // SubWawiArtId; for example, coded (10,0) and flagged (10,0),(11,2) give two
                // entries.
                List<UArtikel> waitingForVerification = UArtikel.GetAllByItemError(unicorn, uShop, ASYNC_UPLOAD_CODE);
                List<UArtikel> uArtikelList = UArtikel.WithFlag(unicorn, uShop, ArtikelFlag.ApiDataCreated);

                foreach (UArtikel verification in uArtikelList)
                {
                    if (!waitingForVerification.Any(uA => uA.WawiArtId == verification.WawiArtId && uA.SubWawiArtId == verification.SubWawiArtId))
                    {
                        waitingForVerification.Add(verification);
                    }
                }

                // The count is taken after merging, so it is the total used in every "n / max" job
                // text.
                int countMax = waitingForVerification.Count;
                SetJob(unicorn, uShop, $"Found {countMax} uArtikel to check");

                // The connector is only initialized when there is at least one article to check.
                if (countMax > 0) { marketplaceConnector.OnCreate(); }

                // Ordering on a bool puts false first, so articles without Option2 content come
                // first, then those with content ordered by their Option2 text.
                IOrderedEnumerable<UArtikel> uArtikelSortedList = waitingForVerification.OrderBy(uA => uA?.Option2 != null && uA.Option2.HasContent()).ThenBy(uA => uA?.Option2 != null && uA.Option2.HasContent() ? uA.Option2 : null);

                int count = 0;

                foreach (UArtikel uArtikel in uArtikelSortedList)
                {
                    try
                    {
                        // The pre-increment makes the first text read "1 / N"; the callbacks
                        // capture count and report the same number.
                        SetJob(unicorn, uShop, $"Check uArtikel {++count} / {countMax}");

                        Artikel artikel = uArtikel.ToArtikel(null);
                        string requestId = UArtikel.GetOption(unicorn, uShop, artikel, UArtikel.OptionNumber.AsyncUploadRequestId);
                        if (requestId.HasContent())
                        {
                            // Removes backslashes and quote characters so a JSON-quoted id such as
                            // "\"abc\"" becomes abc for logging.
                            requestId = requestId.Replace("\\", string.Empty).Replace("\"", string.Empty).Trim();
                        }
                        // On an article's first check, its start time is stored as LastProcess or
                        // now; the duration shown after a result is computed from it.
                        if (!UArtikel.GetOption(unicorn, uShop, artikel, UArtikel.OptionNumber.AsyncUploadTimestamp).HasContent())
                        {
                            artikel.Option2 = uArtikel.LastProcess ?? DateTime.Now;
                            UArtikel.SetOption(unicorn, uShop, artikel, UArtikel.OptionNumber.AsyncUploadTimestamp, uArtikel.LastProcess ?? DateTime.Now);
                        }

                        string asyncSuppressTimestraing = UArtikel.GetOption(unicorn, uShop, artikel, UArtikel.OptionNumber.AsyncUploadSuppressTimestamp);
                        // dont' search for a result if a result is already supressed for the next hour.
                        if (asyncSuppressTimestraing.HasContent())
                        {
                            // The suppress time is stored as JSON; a value that fails to parse
                            // throws into the per-article catch, so that article is skipped this
                            // run.
                            DateTime asyncSuppressed = JsonConvert.DeserializeObject<DateTime>(asyncSuppressTimestraing);
                            if (asyncSuppressed > DateTime.Now)
                            {
                                Log.Info($"{CurrentTaskName}:\r\n{uShop}:\r\n{artikel}\r\nSkip searching for async result this time, because result is suppressed till {asyncSuppressed:dd.MM.yyyy HH:mm:ss}");
                                continue;
                            }
                        }

                        // Waits 500 ms before every marketplace query that is not skipped.
                        Thread.Sleep(500);

                        // Set only by the success callback; it decides below whether error codes
                        // and messages are cleared.
                        bool callWasSuccessfull = false;
                        // A true return means a result was handled through one of the callbacks;
                        // false means no result yet and leads to the one-hour suppression. The
                        // error callback stores errors only if some remain after duplicates are
                        // removed.
                        if (marketplaceConnector.HandleAsyncResult(artikel, (string onSuccess) =>
                        {
                            SetJob(unicorn, uShop, $"uArtikel {count} / {countMax} was SUCCESSFULL");
                            Log.Info($"{CurrentTaskName}:\r\n{uShop}:\r\n{artikel}\r\nResult was:\r\nSuccessfull!");
                            UArtikel.Success(unicorn, uShop, artikel, uArtikel.HashArtikel);
                            callWasSuccessfull = true;
                        }, (List<ItemError> onError) =>
                        {
                            SetJob(unicorn, uShop, $"uArtikel {count} / {countMax} was FAILED");

                            List<ItemError> errorList = ItemError.ClearDuplicates(onError);
                            if (errorList.Count > 0)
                            {
                                Log.Warning($"{CurrentTaskName}:\r\n{uShop}:\r\n{artikel}\r\nResult was:\r\n{errorList.AsString()}", uShop);
                                UArtikel.Error(unicorn, uShop, artikel, errorList);
                            }
                        }))
                        {
                            try
                            {
                                // Replaces the stored start time with a duration text, e.g. start
                                // 10:00:00 and now 11:30:15 give "Processing time: 1h 30m 15s,
                                // RequestId: …".
                                string asyncStartTimestamp = UArtikel.GetOption(unicorn, uShop, artikel, UArtikel.OptionNumber.AsyncUploadTimestamp);
                                if (asyncStartTimestamp.HasContent())
                                {
                                    DateTime timestamp = JsonConvert.DeserializeObject<DateTime>(asyncStartTimestamp);
                                    if (timestamp != DateTime.Now)
                                    {
                                        TimeSpan diff = DateTime.Now - timestamp;
                                        string uploadDurationMs = $"Processing time: {diff:h'h 'm'm 's's'}, RequestId: {requestId}";
                                        SetJob(unicorn, uShop, $"uArtikel {count} / {countMax} got result in {uploadDurationMs}");
                                        UArtikel.SetOption(unicorn, uShop, artikel, UArtikel.OptionNumber.AsyncUploadTimestamp, uploadDurationMs);
                                        uArtikel.Option2 = uploadDurationMs;
                                    }
                                }
                            }
                            catch (Exception tm)
                            {
                                // A failure while computing the duration is only logged and does
                                // not stop the clean-up below.
                                Log.Warning(tm);
                            }

                            try
                            {
                                if (callWasSuccessfull)
                                {
                                    // After an error result the errors stored by the callback stay
                                    // in place; only a success clears them.
                                    UArtikel.ClearErrorCodesAndMessages(unicorn, uShop, artikel);
                                }
                            }
                            catch (Exception em)
                            {
                                Log.Warning(em, uShop);
                            }

                            // Both options are cleared whatever the result was, so a later upload
                            // starts without an old request id or suppression.
                            UArtikel.SetOption(unicorn, uShop, artikel, UArtikel.OptionNumber.AsyncUploadRequestId, null);
                            UArtikel.SetOption(unicorn, uShop, artikel, UArtikel.OptionNumber.AsyncUploadSuppressTimestamp, null);

                            uArtikel.Option1 = string.Empty;
                            uArtikel.Option3 = string.Empty;

                            // With the flag cleared and the code removed below, the article no
                            // longer appears in either source list on the next run.
                            UArtikel.ClearFlag(unicorn, uShop, artikel, ArtikelFlag.ApiDataCreated);

                            // Looks up the article's stored record by its ids so the waiting
                            // message and code are removed from that record; if none is found, the
                            // in-memory uArtikel is changed and saved instead.
                            UArtikel uasCuo = UArtikel.GetByWawiId(unicorn, uShop.Id, uArtikel.WawiArtId, uArtikel.SubWawiArtId, "Artikel");
                            if (uasCuo != null)
                            {
                                uasCuo.Message = uasCuo.Message?.Replace("Es wird darauf gewartet, dass der Marktplatz die übermittelten Daten einspielt. Dieser Vorgang kann bis zu 24h dauern.", string.Empty);

                                if (uasCuo.ErrorCodes?.Contains(ASYNC_UPLOAD_CODE) ?? false)
                                {
                                    // RemoveAt with IndexOf removes only the first occurrence of
                                    // the code.
                                    uasCuo.ErrorCodes.RemoveAt(uasCuo.ErrorCodes.IndexOf(ASYNC_UPLOAD_CODE));
                                }
                                unicorn.Save(uasCuo);
                            }
                            else
                            {
                                uArtikel.Message = uArtikel.Message?.Replace("Es wird darauf gewartet, dass der Marktplatz die übermittelten Daten einspielt. Dieser Vorgang kann bis zu 24h dauern.", string.Empty);

                                if (uArtikel.ErrorCodes?.Contains(ASYNC_UPLOAD_CODE) ?? false)
                                {
                                    uArtikel.ErrorCodes.RemoveAt(uArtikel.ErrorCodes.IndexOf(ASYNC_UPLOAD_CODE));
                                }
                                unicorn.Save(uArtikel);
                            }
                        }
                        else
                        {
                            // supress for the next hour
                            artikel.Option3 = DateTime.Now.AddHours(1);
                            // The stored time makes the check near the top of the loop skip this
                            // article until an hour has passed.
                            UArtikel.SetOption(unicorn, uShop, artikel, UArtikel.OptionNumber.AsyncUploadSuppressTimestamp, DateTime.Now.AddHours(1));
                        }
                    }
                    catch (Exception ex)
                    {
                        // An error on one article is logged and the loop moves on to the next
                        // article.
                        Log.Warning(ex);
                    }
                }
            }
            catch (ArgumentException)
            {
                // can be thrown, when connection of database connetor could not be established and "HandleErrors" is false
            }
            catch (Exception ex)
            {
                // Reached for failures outside the per-article loop, such as creating the
                // connector or loading the lists; the remaining shops are still processed by
                // DoWork.
                Log.Error("Inner error during product data creation");
                Log.Error(ex);
            }
        }
    }
}
