/*
 * Watches a shop's configured folder and its "invoice" and "refund" subfolders for PDFs. It
 * uploads each PDF to the marketplace as an invoice or refund document, and can start a pass that
 * pulls marketplace invoices into the Wawi. DoWork queues the PDFs already present and creates
 * FileSystemWatchers whose events push more paths onto two shared concurrent bags. It starts one
 * polling worker per existing folder, which resolves each path to an order, uploads it, and then
 * deletes the file or moves it to an "invalid" folder. Every loop runs while _watchersAllowedToRun
 * holds: at most five minutes after OnCreate, which must precede DoWork, or until OnDestroy.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Timers;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Scheduler.Executor;
using Draderel.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;
using Task = System.Threading.Tasks.Task;

namespace Draderel.Scheduler.Tasks
{
    /// <summary>
    /// Scheduler task for one shop, optionally limited to one ModuloSplit. Members such as Unicorn,
    /// Wawi, MarketplaceConnector, Log and lastExecutor are inherited and used here without being
    /// set.
    /// </summary>
    public class TaskSyncBestellungFiles : SyncTask
    {
        /// <summary>
        /// Prefix of TaskIdentifierName, so for shop id 7 without a split the identifier reads
        /// "TaskSyncBestellungFiles.shop=7".
        /// </summary>
        private const string CurrentTaskName = "TaskSyncBestellungFiles";
        /// <summary>
        /// Run length of one DoWork pass. OnCreate adds it to the current time to set _timeToKill,
        /// so a task created at 10:00 ends its loops at 10:05.
        /// </summary>
        private readonly TimeSpan _lifeTime = TimeSpan.FromMinutes(5);
        /// <summary>
        /// DoWork fills this with up to four watchers: base and "invoice" folder for invoices, base
        /// and "refund" folder for refunds. KillAllWatchers removes each watcher that disposes
        /// without an exception.
        /// </summary>
        private List<FileSystemWatcher> _watchers;
        /// <summary>
        /// Deadline for all loops of a run. OnDestroy sets it to the current time, so every loop
        /// ends on its next check.
        /// </summary>
        private DateTime _timeToKill;
        /// <summary>
        /// Keeps the DoWork wait loop and the polling workers alive. Example: with a watcher
        /// created and _timeToKill at 10:05, it is true at 10:04 and false from 10:05 on. It is
        /// also false once both flags are cleared, e.g. after KillAllWatchers resets
        /// _watcherRunning when no download thread was started.
        /// </summary>
        private bool _watchersAllowedToRun => (_invoiceDownloadRunning || _watcherRunning) && DateTime.Now < _timeToKill;
        private ShopSettings _shopSettings;
        /// <summary>
        /// Used both for the initial Directory.GetFiles scan and as each watcher's Filter, so only
        /// files matching *.pdf ever reach the bags.
        /// </summary>
        private const string _dataTypeFilter = "*.pdf";
        /// <summary>
        /// Shared queue of invoice file paths. Watcher events, the initial scan and the invoice
        /// workers all add to it, and every invoice worker takes from it. A ConcurrentBag keeps no
        /// order, and the same path can be present several times.
        /// </summary>
        private ConcurrentBag<string> _invoiceTodoList;
        /// <summary>
        /// Same role for refund paths: fed by OnRefund and the refund scan, read by the CheckRefund
        /// workers.
        /// </summary>
        private ConcurrentBag<string> _refundToDoList;
        /// <summary>
        /// Thread that runs CheckInvoiceDownload. KillAllWatchers hands it to DestroyThread, which
        /// returns at once while it is null.
        /// </summary>
        private System.Threading.Thread threadInvoiceDownload;
        
        /// <summary>
        /// Set by CreateWatcher and cleared by KillAllWatchers; one of the two flags that keep
        /// _watchersAllowedToRun true.
        /// </summary>
        private bool _watcherRunning;
        /// <summary>
        /// Set in DoWork just before the invoice download thread starts. It keeps
        /// _watchersAllowedToRun true until the deadline even when no watcher exists.
        /// </summary>
        private bool _invoiceDownloadRunning;

        /// <summary>
        /// The settings passed here only supply JtlAccess to the base constructor. The
        /// _shopSettings used later are loaded again in OnCreate.
        /// </summary>
        public TaskSyncBestellungFiles(Common.Database.Unicorn.UShop shop, ShopSettings shopSettings) : base(shop, shopSettings.JtlAccess, null)
        {
            TaskIdentifierName = $"{CurrentTaskName}.shop={shop.Id}";
        }

        /// <summary>
        /// Variant for a split task. The split is appended to the identifier, so tasks for the same
        /// shop with different splits get distinct names.
        /// </summary>
        public TaskSyncBestellungFiles(Common.Database.Unicorn.UShop shop, ShopSettings shopSettings, ModuloSplit split) : base(shop, shopSettings.JtlAccess, split)
        {
            TaskIdentifierName = $"{CurrentTaskName}.shop={shop.Id}.split={split}";
        }

        /// <summary>
        /// Resets per-run state: a fresh watcher list, empty bags, a deadline of now plus five
        /// minutes, and the shop settings loaded from Unicorn for the connector's shop. If loading
        /// yields null, DoWork stops early and records that as the task status.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();
            _watchers = new List<FileSystemWatcher>();
            _timeToKill = DateTime.Now.Add(_lifeTime);

            _invoiceTodoList = new ConcurrentBag<string>();
            _refundToDoList = new ConcurrentBag<string>();

            _shopSettings = ShopSettings.Load(Unicorn, MarketplaceConnector.Shop);
        }

        /// <summary>
        /// Stops everything this task started, then sleeps five seconds. That spans several of the
        /// workers' one-second sleeps, so they can see the closed deadline and leave their loops
        /// before teardown continues.
        /// </summary>
        public override void OnDestroy()
        {
            try
            {
                // The deadline moves first, so workers and the DoWork wait loop end even if
                // disposing the watchers throws; that exception is only logged.
                _timeToKill = DateTime.Now;
                KillAllWatchers();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            //killen lassen
            Thread.Sleep(5000);
        }

        /// <summary>
        /// Writes a status text to this shop's task record through UTask.SetJob, with lastExecutor
        /// as executor. Failures are logged and swallowed, so the many status writes from the
        /// workers cannot break their loops. It is called from several threads at once.
        /// </summary>
        public void SetJob(string job)
        {
            try
            {
                UTask.SetJob(Unicorn, MarketplaceConnector.Shop, GetType(), null, 0, lastExecutor, job);
            }
            catch (Exception ex)
            {
                Log.Warning("Could not save task job {0} to database", job);
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Removes this task's record for the shop; like SetJob, it logs and swallows any failure.
        /// </summary>
        public override void DeleteJob()
        {
            try
            {
                UTask.Delete(Unicorn, MarketplaceConnector.Shop, GetType(), null, 0);
            }
            catch (Exception ex)
            {
                Log.Warning("Could not delete task from database");
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Builds a watcher that routes both Created and Changed to handler but leaves it disabled;
        /// DoWork enables all watchers together later. Returns null when construction throws, for
        /// example for a path that cannot be watched, and callers report that. One new file can
        /// raise Created followed by Changed, so a path may be queued more than once. The workers
        /// skip entries whose file is already gone.
        /// </summary>
        private FileSystemWatcher CreateWatcher(string path, string filter, FileSystemEventHandler handler)
        {
            try
            {
                var watcher = new FileSystemWatcher(path);
                watcher.Changed += handler;
                watcher.Created += handler;

                // FileName catches new or renamed PDFs and LastWrite catches rewrites of existing
                // ones. IncludeSubdirectories stays off, so files moved into the "invalid"
                // subfolder raise no further events here.
                watcher.NotifyFilter = NotifyFilters.LastWrite | //last content write
                                       NotifyFilters.LastAccess | //last access
                                       NotifyFilters.FileName |   //file name
                                       NotifyFilters.DirectoryName; //folder name

                watcher.Path = path;
                watcher.Filter = filter;
                // The larger buffer holds more pending notifications. When it still overflows, the
                // Error handler below only logs the exception and the lost paths are not queued.
                watcher.InternalBufferSize = 65536;

                // Watcher errors are only logged. The empty inner catch keeps a logging failure
                // from escaping on the watcher's event thread.
                watcher.Error += (sender, args) => {
                    try
                    {
                        Log.Warning(args.GetException());
                    }
                    catch (Exception)
                    {
                    }
                };

                // Set at creation rather than when events are enabled. CheckInvoice and
                // CheckRefund start right after each watcher is made, and their while check needs
                // the flag already true. If creation fails and nothing else set a flag, the worker
                // for that folder exits immediately.
                _watcherRunning = true;

                return watcher;
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            return null;
        }

        /// <summary>
        /// Disposes each watcher and drops those that disposed cleanly from the list. It then
        /// clears _watcherRunning and stops the invoice download thread. It runs at the end of
        /// DoWork and again from OnDestroy; the second call normally finds an empty list and a
        /// thread DestroyThread skips.
        /// </summary>
        private void KillAllWatchers()
        {
            if (_watchers != null)
            {
                // Removals are collected first because removing from a List while a foreach
                // enumerates it throws InvalidOperationException.
                var removals = new List<FileSystemWatcher>();
                Log.Info($"time to say goodbye to {_watchers.Count} taskSyncBestellungFiles._watchers");
                foreach (var watcher in _watchers)
                {
                    if (KillWatcher(watcher))
                    {
                        removals.Add(watcher);
                    }
                }

                foreach (var removal in removals)
                {
                    _watchers.Remove(removal);
                }
            }
            else
            {
                Log.Info("taskSyncBestellungFiles._watchers was null, so there is no watcher to kill");
            }

            _watcherRunning = false;

            // CoreParameter.Seconds(5) is passed as msToLive, the join time in milliseconds.
            DestroyThread(threadInvoiceDownload, CoreParameter.Seconds(5));
        }

        /// <summary>
        /// Returns at once for a null thread, the calling thread itself, or a thread that is not
        /// alive. Otherwise it joins for up to msToLive milliseconds, then calls Interrupt and
        /// Abort. Any exception is logged instead of thrown.
        /// </summary>
        public void DestroyThread(Thread thread, double msToLive = 10000)
        {
            if (thread == null)
                return;

            if (thread == Thread.CurrentThread)
                return;

            if (!thread.IsAlive)
                return;

            try
            {
                if (thread.ThreadState != ThreadState.Unstarted)
                {
                    thread.Join((int)msToLive); //kindly ask running thread to please stop
                }

                thread.Interrupt();
                thread.Abort(); //kill the thread if it doesnt want to stop

            }
            catch (ThreadAbortException ex)
            {
                Log.Warning(ex);
                // ResetAbort cancels an abort aimed at the current thread, so the caller continues
                // after logging.
                Thread.ResetAbort();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Starts the thread unless it is null or already in the Running state, logging s or
        /// "thread" as its name. On ThreadStartException it spins briefly and calls Start once
        /// more; an exception from that second call propagates to the caller.
        /// </summary>
        protected void StartThread(System.Threading.Thread thread, string s = null)
        {
            if (thread == null)
                return;

            if (thread.ThreadState == System.Threading.ThreadState.Running)
                return;

            Log.Info("TaskSyncBestellungFiles: Starting thread " + (s ?? "thread"));
            try
            {
                thread.Start();
            }
            catch (ThreadStartException)
            {
                //because thread might still be running
                Thread.SpinWait(100);
                thread.Start();
            }
        }

        /// <summary>
        /// Disables events and detaches OnInvoice or OnRefund when the path string contains
        /// "invoice" or "refund", then disposes the watcher and records a status line. The match is
        /// a plain substring test on the full path, so base-folder watchers usually match neither;
        /// disposing still ends their events. Returns false only when a step throws, which keeps
        /// that watcher in KillAllWatchers' list.
        /// </summary>
        private bool KillWatcher(FileSystemWatcher watcher)
        {
            try
            {
                watcher.EnableRaisingEvents = false;
                if (watcher.Path.Contains("invoice"))
                {
                    watcher.Changed -= OnInvoice;
                    watcher.Created -= OnInvoice;
                }

                if (watcher.Path.Contains("refund"))
                {
                    watcher.Changed -= OnRefund;
                    watcher.Created -= OnRefund;
                }

                watcher.Dispose();

                var msg = $"Stopped watcher (path: {watcher.Path}) for {MarketplaceConnector.Shop}";
                Log.Info(msg);
                SetJob(msg);

                return true;
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            return false;
        }

        /// <summary>
        /// Performs one run and returns how many watchers were enabled, or 0 when nothing applies.
        /// For each existing folder it queues the PDFs already there, creates a watcher, and starts
        /// that folder's worker. After both regions it enables all watchers, optionally starts the
        /// download thread, and spins until _watchersAllowedToRun turns false. It then disposes the
        /// watchers and calls Flush and Finish on the connector. A ThreadAbortException is reset
        /// and yields 0 without Flush and Finish.
        /// </summary>
        protected override int DoWork()
        {
            var watcherCount = 0;
            try
            {
                // Without any of the four file features there is nothing to watch or download, so
                // the reason is recorded and 0 is returned.
                if (!MarketplaceConnector.Supports(Features.InvoiceUpload) && !MarketplaceConnector.Supports(Features.RefundUpload) &&
                    !MarketplaceConnector.Supports(Features.UploadDirectRechnung) &&
                    !MarketplaceConnector.Supports(Features.DownloadDirektRechnungLink))
                {
                    var message = $"This shop ({MarketplaceConnector.Shop}) doesnt support file up- or downloads";
                    Log.ReleaseVerbose(message);
                    SetJob(message);

                    return watcherCount;
                }

                if (_shopSettings == null)
                {
                    var message = $"This shop ({MarketplaceConnector.Shop}) hasnt loadet shopsettings properly";
                    Log.ReleaseVerbose(message);
                    SetJob(message);

                    return watcherCount;
                }

                #region Invoices -> Wawi

                if (MarketplaceConnector.Supports(Features.InvoiceUpload))
                {
                    // Invoices are watched only when the settings enable InvoiceUpload and
                    // FileWatcherPatch has content. The base folder and its "invoice" subfolder
                    // are handled independently, and dirOk records whether at least one of them
                    // exists.
                    if (_shopSettings.InvoiceUpload && _shopSettings.FileWatcherPatch.HasContent())
                    {
                        var dirOk = false;

                        //erstmal für direkt ordner:
                        var directoryDirect = _shopSettings.FileWatcherPatch;

                        //dann ein "/invoice" unterordner:
                        var directoryInvoice = Path.Combine(directoryDirect, "invoice");

                        // Existing PDFs are queued through Task.Run, so some adds may land after
                        // the worker has started; its one-second polling picks them up on a later
                        // pass.
                        if (System.IO.Directory.Exists(directoryDirect))
                        {
                            dirOk = true;

                            try
                            {
                                // GetFiles with only a pattern searches the top folder alone, so
                                // PDFs in subfolders are not queued by this scan. When refund
                                // upload is enabled too, base-folder PDFs are also queued on the
                                // refund bag and watched by a refund watcher.
                                var files = System.IO.Directory.GetFiles(directoryDirect, _dataTypeFilter);

                                foreach (var fileFullPath in files)
                                {
                                    Task.Run(() => {
                                        _invoiceTodoList.Add(fileFullPath);
                                    });
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex, MarketplaceConnector.Shop);
                            }

                            // A failed watcher is only reported. The worker below still starts and
                            // processes the scanned files, provided _watchersAllowedToRun is
                            // already true.
                            var watcher = CreateWatcher(directoryDirect, _dataTypeFilter, OnInvoice);
                            if (watcher == null)
                            {
                                const string message = "Could not create invoice watcher";
                                Log.Warning(message);
                                SetJob(message);
                            }
                            else
                            {
                                _watchers.Add(watcher);
                                var message = $"Created invoice watcher for {MarketplaceConnector.Shop} on path {directoryDirect} (filter: {_dataTypeFilter})";
                                Log.Info(message);
                                SetJob(message);
                            }

                            // Starts a worker that only processes files directly in this folder,
                            // so files of the subfolder are left to the subfolder's worker.
                            CheckInvoice(directoryDirect);
                        }

                        // The "invoice" subfolder gets its own scan, watcher and worker. Both
                        // invoice workers share _invoiceTodoList, and each puts back paths that
                        // belong to the other's folder.
                        if (System.IO.Directory.Exists(directoryInvoice))
                        {
                            dirOk = true;

                            try
                            {
                                var files = System.IO.Directory.GetFiles(directoryInvoice, _dataTypeFilter);

                                foreach (var fileFullPath in files)
                                {
                                    Task.Run(() => {
                                        _invoiceTodoList.Add(fileFullPath);
                                    });
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex, MarketplaceConnector.Shop);
                            }

                            var watcher = CreateWatcher(directoryInvoice, _dataTypeFilter, OnInvoice);
                            if (watcher == null)
                            {
                                const string message = "Could not create invoice watcher";
                                Log.Warning(message);
                                SetJob(message);
                            }
                            else
                            {
                                _watchers.Add(watcher);
                                var message = $"Created invoice watcher for {MarketplaceConnector.Shop} on path {directoryInvoice} (filter: {_dataTypeFilter})";
                                Log.Info(message);
                                SetJob(message);
                            }

                            CheckInvoice(directoryInvoice);
                        }

                        // A warning is recorded only when neither folder exists; one absent folder
                        // alone passes silently.
                        if (!dirOk)
                        {
                            var message = $"The directories ({directoryDirect} and also {directoryInvoice} ) to monitor for invoices doenst exist (or they are not accessible) for shop {MarketplaceConnector.Shop}";
                            Log.Warning(message);
                            SetJob(message);
                        }
                    }
                }
                else
                {
                    var message = $"This marketplace ({MarketplaceConnector.Shop.Marketplace}) doenst support invoice upload";
                    Log.ReleaseVerbose(message);
                    SetJob(message);
                }

                #endregion
                #region Refunds -> Wawi

                if (MarketplaceConnector.Supports(Features.RefundUpload))
                {
                    // Mirrors the invoice region with RefundUpload, OnRefund, _refundToDoList and
                    // CheckRefund. Here directoryInvoice holds the path of the "refund" subfolder.
                    if (_shopSettings.RefundUpload && _shopSettings.FileWatcherPatch.HasContent())
                    {
                        var dirOk = false;

                        //erstmal für direkt ordner:
                        var directoryDirect = _shopSettings.FileWatcherPatch;

                        //dann ein "/refund" unterordner:
                        var directoryInvoice = Path.Combine(directoryDirect, "refund");

                        if (System.IO.Directory.Exists(directoryDirect))
                        {
                            dirOk = true;

                            try
                            {
                                var files = System.IO.Directory.GetFiles(directoryDirect, _dataTypeFilter);

                                foreach (var fileFullPath in files)
                                {
                                    Task.Run(() => {
                                        _refundToDoList.Add(fileFullPath);
                                    });
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex, MarketplaceConnector.Shop);
                            }

                            var watcher = CreateWatcher(directoryDirect, _dataTypeFilter, OnRefund);
                            if (watcher == null)
                            {
                                const string message = "Could not create refund watcher";
                                Log.Warning(message);
                                SetJob(message);
                            }
                            else
                            {
                                _watchers.Add(watcher);
                                var message = $"Created refund watcher for {MarketplaceConnector.Shop} on path {directoryDirect} (filter: {_dataTypeFilter})";
                                Log.Info(message);
                                SetJob(message);
                            }

                            CheckRefund(directoryDirect);
                        }

                        if (System.IO.Directory.Exists(directoryInvoice))
                        {
                            dirOk = true;

                            try
                            {
                                var files = System.IO.Directory.GetFiles(directoryInvoice, _dataTypeFilter);

                                foreach (var fileFullPath in files)
                                {
                                    Task.Run(() => {
                                        _refundToDoList.Add(fileFullPath);
                                    });
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex, MarketplaceConnector.Shop);
                            }

                            var watcher = CreateWatcher(directoryInvoice, _dataTypeFilter, OnRefund);
                            if (watcher == null)
                            {
                                const string message = "Could not create refund watcher";
                                Log.Warning(message);
                                SetJob(message);
                            }
                            else
                            {
                                _watchers.Add(watcher);
                                var message = $"Created refund watcher for {MarketplaceConnector.Shop} on path {directoryInvoice} (filter: {_dataTypeFilter})";
                                Log.Info(message);
                                SetJob(message);
                            }

                            CheckRefund(directoryInvoice);
                        }

                        // As for invoices, the warning appears only when neither refund folder
                        // exists.
                        if (!dirOk)
                        {
                            var message = $"The directories ({directoryDirect} AND {directoryInvoice}) to monitor for refunds doenst exist (or they are not accessible) for shop {MarketplaceConnector.Shop}";
                            Log.Warning(message);
                            SetJob(message);
                        }
                    }
                }
                else
                {
                    var message = $"This marketplace ({MarketplaceConnector.Shop.Marketplace}) doenst support refund upload";
                    Log.ReleaseVerbose(message);
                    SetJob(message);
                }

                #endregion

                // Watchers are enabled only here, after both regions, so no event reaches a bag
                // before that folder's scan and worker are in place. watcherCount counts exactly
                // these enabled watchers and becomes DoWork's result.
                foreach (var watcher in _watchers)
                {
                    watcher.EnableRaisingEvents = true;
                    watcherCount++;
                    var message = $"Started watcher (path: {watcher.Path}) for {MarketplaceConnector.Shop}";
                    Log.Info(message);
                    SetJob(message);
                }

                // The download thread starts only when the connector supports UploadDirectRechnung
                // or DownloadDirektRechnungLink and either RechnungInWawiErzeugen or
                // RechnungsFileHerunterladen is set. _invoiceDownloadRunning is set before
                // starting, so the wait loop below stays active even without watchers.
                if (MarketplaceConnector.Supports(Features.UploadDirectRechnung) || MarketplaceConnector.Supports(Features.DownloadDirektRechnungLink))
                {
                    if (_shopSettings.RechnungInWawiErzeugen || _shopSettings.RechnungsFileHerunterladen)
                    {
                        threadInvoiceDownload = new System.Threading.Thread(CheckInvoiceDownload);
                        _invoiceDownloadRunning = true;
                        StartThread(threadInvoiceDownload, "Check invoice download");
                    }
                }

                //do_work
                do
                {

                } while (_watchersAllowedToRun);

                // Reached once _watchersAllowedToRun is false, by the deadline or by OnDestroy.
                // Until then the empty loop above holds DoWork on this thread, while watcher
                // events and workers do the processing.
                KillAllWatchers();

                MarketplaceConnector.Flush();
                MarketplaceConnector.Finish();
            }
            catch (ThreadAbortException)
            {
                Thread.ResetAbort();
                return 0;
            }
            return watcherCount;
        }

        /// <summary>
        /// Hier werden Bestellungen auf {@link Draderel.Common.Database.Unicorn.UBestellung.GetCheckInvoiceDownload()} getestet
        /// und für diese dann die rechnung (könnten auch mehrere sein) aus der wawi gezogen und an den datengeber geschickt
        /// </summary>
        private void CheckInvoiceDownload()
        {
            // The work is passed to Task.Run, so threadInvoiceDownload itself ends right after
            // scheduling it and the task runs on independently. This catch sees only scheduling
            // exceptions; each order's failures are caught inside the loop.
            try
            {
                System.Threading.Tasks.Task.Run(() => {
                    // The day counts 31 and 365 go to the two Unicorn queries. alreadyImportedIds
                    // is passed unchanged to every DownloaddInvoices call.
                    var age = 31; //tage bestellung ist bis dato alt gewesen
                    var bestellungs = UBestellung.GetCheckInvoiceDownload(Unicorn, MarketplaceConnector.Shop, age);
                    var alreadyImportedIds = URechnung.GetAlreadyImportedInvoiceIds(Unicorn, MarketplaceConnector.Shop, 365);
                    if (bestellungs != null)
                    {
                        foreach (var uBestellung in bestellungs)
                        {
                            try
                            {
                                // DownloaddInvoices reports through two callbacks, one with the
                                // downloaded invoices and one with errors. On success the order is
                                // converted, given the invoices and written to the Wawi through
                                // TRechnung.CreateRechnung. Only when that returns true is the
                                // order's check-invoice-download flag set to false, so a failed
                                // order keeps its flag.
                                MarketplaceConnector.DownloaddInvoices(uBestellung, alreadyImportedIds, rechnungen =>
                                {
                                    // A null or empty list changes nothing and leaves the order's
                                    // flag as it was.
                                    if (rechnungen != null && rechnungen.Count > 0)
                                    {
                                        var bestellung = uBestellung.ToBestellung(Unicorn);
                                        bestellung.Rechnungen = rechnungen;

                                        var rSuccess = TRechnung.CreateRechnung(Wawi, Unicorn, bestellung, this.MarketplaceConnector.Shop);
                                        if (rSuccess)
                                        {
                                            UBestellung.SetCheckInvoiceDownload(
                                                Unicorn, MarketplaceConnector.Shop, bestellung, false);
                                        }


                                        if (!rSuccess)
                                        {
                                            Log.ReleaseVerbose(
                                                $"Rechnungserzeugung {rechnungen} for shop {MarketplaceConnector.Shop} was NOT successfull");
                                        }
                                    }
                                }, errors =>
                                {
                                    if (errors != null && errors.Count > 0)
                                    {
                                        // A list holding just MissingActionCall is not logged. Any
                                        // other list is logged, including one where
                                        // MissingActionCall appears next to further errors.
                                        if (errors.Count != 1 || errors[0] != ItemError.Sonstiges.MissingActionCall)
                                        {
                                            Log.Warning(
                                                $"Could not download invoices for {uBestellung}: {errors.AsString()}");
                                        }
                                    }
                                });
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex, MarketplaceConnector.Shop);
                            }
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                Log.Warning(ex, MarketplaceConnector.Shop);
            }
        }

        /// <summary>
        /// Watcher event handler. The add runs on the thread pool, so the watcher's event thread
        /// only schedules it. Paths are queued unchecked, and the worker filters them.
        /// </summary>
        private void OnInvoice(object source, FileSystemEventArgs e)
        {
            Task.Run(() => {
                _invoiceTodoList.Add(e.FullPath);
            });
        }

        /// <summary>
        /// Refund counterpart of OnInvoice, feeding _refundToDoList.
        /// </summary>
        private void OnRefund(object source, FileSystemEventArgs e)
        {
            Task.Run(() => {
                _refundToDoList.Add(e.FullPath);
            });
        }

        /// <summary>
        /// Starts a background worker for one folder and returns at once; the task is not awaited.
        /// Each pass sleeps one second and then takes a single path, so one worker handles at most
        /// about 300 paths in a five-minute run, re-queued ones included. A path is skipped when
        /// empty or gone from disk, and put back when it lies in another folder or is locked.
        /// Otherwise it is resolved and uploaded. Exceptions of a pass are logged, and the loop
        /// continues.
        /// </summary>
        private void CheckInvoice(string invoiceWatcherPath)
        {
            var invoices = Task.Run(() => {
                while (_watchersAllowedToRun)
                {
                    try
                    {
                        Thread.Sleep(1000);
                        SetJob("Check invoice");
                        // TryTake returns false on an empty bag, and the pass then ends after its
                        // sleep and status write.
                        if (_invoiceTodoList.TryTake(out var filePath))
                        {
                            if (filePath == null || filePath.IsNullOrEmpty())
                                continue;

                            SetJob("Found invoice: " + filePath);

                            // Duplicate entries from repeated watcher events end here once the
                            // first upload has deleted or moved the file.
                            if (!System.IO.File.Exists(filePath))
                                continue;

                            // Example: for C:\files\invoice\R100.pdf, GetDirectoryName yields
                            // C:\files\invoice, so the worker for that folder continues and the
                            // worker for C:\files puts the path back. Trailing separators are
                            // trimmed on both sides and case is ignored, so C:\Files\ equals
                            // C:\files.
                            if (!string.Equals(Path.GetDirectoryName(filePath)?.TrimEnd('\\', '/'), invoiceWatcherPath.TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase))
                            {
                                _invoiceTodoList.Add(filePath);
                                continue;
                            }

                            //locked?
                            if (FileUtils.IsLocked(filePath))
                            {
                                //dann eben nächstes mal
                                _invoiceTodoList.Add(filePath);
                                // A file FileUtils.IsLocked reports as locked goes back into the
                                // bag and is tried again on a later pass.
                                continue;
                            }

                            // Example: C:\files\R100.pdf gives invoice number R100. A file named
                            // just ".pdf" yields an empty name, which is logged and dropped
                            // without re-queueing.
                            var rechnungsnummer = Path.GetFileNameWithoutExtension(filePath);
                            if (!rechnungsnummer.HasContent())
                            {
                                Log.Warning(filePath + " seems not valid!", MarketplaceConnector.Shop);
                                continue;
                            }

                            // Both lookups use the invoice number. A Wawi order id of zero or
                            // below drops the path without re-queueing; the file stays in place
                            // until a new watcher event or the next run's scan queues it again.
                            var wawiRechnung = TRechnung.GetAuftragByRechnungsNr(Wawi, rechnungsnummer);
                            var rechnungsDatum = TRechnung.GetDatumByRechnungsNr(Wawi, rechnungsnummer);
                            if (wawiRechnung <= 0)
                            {
                                Log.Warning("Found no valid invoice in wawi for " + filePath + " (parsed invoicenumber: " + rechnungsnummer, MarketplaceConnector.Shop);
                                continue;
                            }

                            // Maps the Wawi order id to this shop's Unicorn order. A null result
                            // drops the path in the same way.
                            var uOrder = UBestellung.GetByWawiId(Unicorn, MarketplaceConnector.Shop, new Bestellung()
                            {
                                WawiId = wawiRechnung
                            });
                            if (uOrder == null)
                            {
                                Log.Warning("Found no unicorn order for " + filePath + " (parsed invoicenumber: " + rechnungsnummer, MarketplaceConnector.Shop);
                                continue;
                            }

                            var msg = $"Found invoice {rechnungsnummer} for order {uOrder.MarketplaceOrderId} on {MarketplaceConnector.Shop}";
                            Log.ReleaseVerbose(msg);
                            SetJob(msg);

                            // The upload request carries the marketplace order id as ShopId plus
                            // one Artikel per Unicorn ShopArtId. Each add runs inside
                            // ExceptionUtils.DoCatched.
                            var bestellung = new Bestellung()
                            {
                                ShopId = uOrder.MarketplaceOrderId
                                //ggf hier artikel und shopArtId rein packen für den Fall, dass es bei shopseitiger artikelzuordnung hapert
                                //csv gibt da ohnehin zeilenweise aus. bei rest muss man halt eine bestellung zusammen bauen
                            };
                            try
                            {
                                if (uOrder.ShopArtIds != null)
                                {
                                    //der vollständigkeit halber legen wir hier schonmal artikel an

                                    foreach (var uBestellungShopArtId in uOrder.ShopArtIds)
                                    {
                                        ExceptionUtils.DoCatched(() =>
                                        {
                                            bestellung.Artikel.Add(new Artikel()
                                            {
                                                ShopId = uBestellungShopArtId
                                            });
                                        });
                                    }
                                }

                                bestellung.Rechnungsnummer = rechnungsnummer;
                                // Uses the current time when the Wawi returns no date for this
                                // invoice number.
                                bestellung.RechnungsDatum = rechnungsDatum ?? DateTime.Now;
                                // The whole PDF is read into memory. A read failure reaches the
                                // outer catch of this block, which logs it and clears the
                                // document.
                                bestellung.RechnungsDokument = System.IO.File.ReadAllBytes(filePath);

                                var bestellInfo = new BestellungsInfo(bestellung);

                                msg = $"Upload invoice {rechnungsnummer} for order {uOrder.MarketplaceOrderId} on {MarketplaceConnector.Shop}";
                                Log.ReleaseVerbose(msg);
                                SetJob(msg);

                                try
                                {
                                    // The CPU check runs before every single upload call, not once
                                    // per pass.
                                    ProcessUtilsSettings.CheckAndThrottleCPU();
                                    // On success the PDF is deleted and the upload is logged in
                                    // the Wawi via TLog. In the error callback, an error code
                                    // equal to OrderStateAlreadySet or InvoiceAlreadyUploadet
                                    // counts as done and gets the same delete and log. Any other
                                    // error list moves the PDF into an "invalid" subfolder of this
                                    // worker's folder.
                                    MarketplaceConnector.UploaddInvoice(bestellInfo, ignore =>
                                    {
                                        try
                                        {
                                            Log.Info($"Successfully uploaded invoice {rechnungsnummer} for order {uOrder.MarketplaceOrderId} to {MarketplaceConnector.Shop}"
                                                , MarketplaceConnector.Shop);
                                            System.IO.File.Delete(filePath);
                                            TLog.OrderInvoiceUploaded(Wawi, MarketplaceConnector.Shop, bestellung);
                                        }
                                        catch (Exception ex)
                                        {
                                            Log.Warning(ex.Message, MarketplaceConnector.Shop);
                                        }
                                    }, errors =>
                                   {
                                        //wenn rechnung schon in Zusammenhang mit Verschickbar_ melden für Status löschen reicht
                                        if (errors.Any(error => error.Code == ItemError.Bestellungen.OrderStateAlreadySet.Code) ||
                                            errors.Any(error => error.Code == ItemError.Bestellungen.InvoiceAlreadyUploadet.Code))
                                       {
                                           try
                                           {
                                               System.IO.File.Delete(filePath);

                                               TLog.OrderInvoiceUploaded(Wawi, MarketplaceConnector.Shop,
                                                   bestellung);
                                           }
                                           catch (Exception ex)
                                           {
                                               Log.Warning(ex.Message, MarketplaceConnector.Shop);
                                           }
                                       }
                                       else
                                       {
                                           try
                                           {
                                               // Example: a rejected C:\files\invoice\R100.pdf ends
                                               // as C:\files\invoice\invalid\R100.pdf next to
                                               // R100-ERROR-REPORT.txt. AppendAllText adds the
                                               // error text on every failure instead of overwriting
                                               // it.
                                               var errorDirectory = Path.Combine(invoiceWatcherPath, "invalid");
                                               DirectoryUtils.CreateIfNotExists(errorDirectory, true);

                                               var fileName = Path.GetFileName(filePath);
                                               if (fileName.IsNullOrEmpty())
                                               {
                                                   fileName = Guid.NewGuid().ToString();
                                               }
                                               // File.Move throws when "invalid" already holds a
                                               // file of that name; the catch logs it and the PDF
                                               // stays in the watched folder.
                                               System.IO.File.Move(filePath, Path.Combine(errorDirectory, fileName));

                                               System.IO.File.AppendAllText(
                                                   Path.Combine(errorDirectory,
                                                       Path.GetFileNameWithoutExtension(filePath)+ "-ERROR-REPORT.txt"),
                                                   errors.AsString() +Environment.NewLine);

                                               Log.Warning($"Could not upload invoice for {bestellInfo.Bestellung}: {errors.AsString()}", MarketplaceConnector.Shop);
                                           }
                                           catch (Exception ex)
                                           {
                                               Log.Warning(ex, MarketplaceConnector.Shop);
                                           }
                                       }
                                    });
                                }
                                catch (Exception ex)
                                {
                                    Log.Warning(ex, MarketplaceConnector.Shop);
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex, MarketplaceConnector.Shop);
                                // Reached for failures before the upload call, such as reading the
                                // file. The path is not re-queued.
                                bestellung.RechnungsDokument = null;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Catches anything else thrown in the pass, so the worker keeps looping
                        // until _watchersAllowedToRun turns false.
                        Log.Warning(ex, MarketplaceConnector.Shop);
                    }
                }
            });
        }

        /// <summary>
        /// Refund counterpart of CheckInvoice, reading _refundToDoList with the same polling,
        /// folder check, lock retry and upload handling. The file name is the refund number.
        /// TGutschrift supplies the refund with its invoice id and creation date, and
        /// TRechnung.GetAuftragById turns that invoice id into the Wawi order id. File.Exists
        /// returns false for null or empty paths, so such entries are skipped too.
        /// </summary>
        private void CheckRefund(string refundWatcherPath)
        {
            var refunds = Task.Run(() => {
                while (_watchersAllowedToRun)
                {
                    try
                    {
                        Thread.Sleep(1000);
                        SetJob("Check refund");
                        if (_refundToDoList.TryTake(out var filePath))
                        {
                            SetJob("Found refund: " + filePath);

                            if (!System.IO.File.Exists(filePath))
                                continue;

                            if (!string.Equals(Path.GetDirectoryName(filePath)?.TrimEnd('\\', '/'), refundWatcherPath.TrimEnd('\\', '/'), StringComparison.OrdinalIgnoreCase))
                            {
                                _refundToDoList.Add(filePath);
                                continue;
                            }


                            //locked?
                            if (FileUtils.IsLocked(filePath))
                            {
                                //dann eben nächstes mal
                                _refundToDoList.Add(filePath);
                                continue;
                            }

                            // Example: C:\files\refund\G55.pdf gives refund number G55, and an
                            // empty name is logged and dropped.
                            var gutschriftsnummer = Path.GetFileNameWithoutExtension(filePath);
                            if (!gutschriftsnummer.HasContent())
                            {
                                Log.Warning(filePath + " seems not valid!", MarketplaceConnector.Shop);
                                continue;
                            }

                            // A null refund, or one whose invoice id is zero or below, drops the
                            // path without re-queueing.
                            var wawiGutschrift = TGutschrift.GetByGutschriftNr(Wawi, gutschriftsnummer);
                            if (wawiGutschrift == null || wawiGutschrift.Rechnung <= 0)
                            {
                                Log.Warning("Found no valid refund in wawi for " + filePath + " (parsed refundnumber: " + gutschriftsnummer, MarketplaceConnector.Shop);
                                continue;
                            }

                            // A Wawi order id of zero or below for that invoice id drops the path
                            // as well.
                            var wawiRechnung = TRechnung.GetAuftragById(Wawi, wawiGutschrift.Rechnung);
                            if (wawiRechnung <= 0)
                            {
                                Log.Warning("Found no valid invoice in wawi for " + filePath + " (parsed refundnumber: " + gutschriftsnummer, MarketplaceConnector.Shop);
                                continue;
                            }

                            // The Unicorn order is looked up by the Wawi order id exactly as in
                            // CheckInvoice.
                            var uOrder = UBestellung.GetByWawiId(Unicorn, MarketplaceConnector.Shop, new Bestellung()
                            {
                                WawiId = wawiRechnung
                            });
                            if (uOrder == null)
                            {
                                Log.Warning("Found no unicorn order for " + filePath + " (parsed refundnumber: " + gutschriftsnummer, MarketplaceConnector.Shop);
                                continue;
                            }

                            var msg = $"Found refund {gutschriftsnummer} for order {uOrder.MarketplaceOrderId} on {MarketplaceConnector.Shop}";
                            Log.ReleaseVerbose(msg);
                            SetJob(msg);

                            var bestellung = new Bestellung()
                            {
                                ShopId = uOrder.MarketplaceOrderId
                            };
                            try
                            {
                                bestellung.Gutschriftssnummer = gutschriftsnummer;
                                // Uses the current time when the Wawi refund has no Erstellt
                                // value.
                                bestellung.GutschriftsDatum = wawiGutschrift.Erstellt ?? DateTime.Now;
                                bestellung.GutschriftDokument = System.IO.File.ReadAllBytes(filePath);

                                var bestellInfo = new BestellungsInfo(bestellung);

                                msg = $"Upload refund {gutschriftsnummer} for order {uOrder.MarketplaceOrderId} on {MarketplaceConnector.Shop}";
                                Log.ReleaseVerbose(msg);
                                SetJob(msg);

                                try
                                {
                                    ProcessUtilsSettings.CheckAndThrottleCPU();
                                    // On success the PDF is deleted and TLog.OrderRefundUploaded
                                    // records it. In the error callback, OrderStateAlreadySet or
                                    // RefundAlreadyUploadet are handled the same way. Other errors
                                    // move the PDF to "invalid" under this worker's folder, with
                                    // the errors appended to a report file beside it.
                                    MarketplaceConnector.UploadRefund(bestellInfo, ignore =>
                                    {
                                        try
                                        {
                                            Log.Info($"Successfully uploaded refund {gutschriftsnummer} for order {uOrder.MarketplaceOrderId} to {MarketplaceConnector.Shop}"
                                                , MarketplaceConnector.Shop);
                                            System.IO.File.Delete(filePath);
                                            TLog.OrderRefundUploaded(Wawi, MarketplaceConnector.Shop, bestellung);
                                        }
                                        catch (Exception ex)
                                        {
                                            Log.Warning(ex.Message, MarketplaceConnector.Shop);
                                        }
                                    }, errors =>
                                    {
                                        //wenn rechnung schon in Zusammenhang mit Verschickbar_ melden für Status löschen reicht
                                        if (errors.Any(error => error.Code == ItemError.Bestellungen.OrderStateAlreadySet.Code) ||
                                            errors.Any(error => error.Code == ItemError.Bestellungen.RefundAlreadyUploadet.Code))
                                        {
                                            try
                                            {
                                                System.IO.File.Delete(filePath);

                                                TLog.OrderRefundUploaded(Wawi, MarketplaceConnector.Shop,
                                                    bestellung);
                                            }
                                            catch (Exception ex)
                                            {
                                                Log.Warning(ex.Message, MarketplaceConnector.Shop);
                                            }
                                        }
                                        else
                                        {
                                            try
                                            {
                                                // Example: a rejected C:\files\refund\G55.pdf
                                                // becomes C:\files\refund\invalid\G55.pdf with
                                                // G55-ERROR-REPORT.txt next to it. If a file of that
                                                // name already exists there, Move throws and the PDF
                                                // stays where it was.
                                                var errorDirectory = Path.Combine(refundWatcherPath, "invalid");
                                                DirectoryUtils.CreateIfNotExists(errorDirectory, true);

                                                var fileName = Path.GetFileName(filePath);
                                                if (fileName.IsNullOrEmpty())
                                                {
                                                    fileName = Guid.NewGuid().ToString();
                                                }
                                                System.IO.File.Move(filePath, Path.Combine(errorDirectory, fileName));

                                                System.IO.File.AppendAllText(
                                                    Path.Combine(errorDirectory,
                                                        Path.GetFileNameWithoutExtension(filePath) + "-ERROR-REPORT.txt"),
                                                    errors.AsString() + Environment.NewLine);

                                                Log.Warning($"Could not upload invoice for {bestellInfo.Bestellung}: {errors.AsString()}", MarketplaceConnector.Shop);
                                            }
                                            catch (Exception ex)
                                            {
                                                Log.Warning(ex, MarketplaceConnector.Shop);
                                            }
                                        }
                                    });
                                }
                                catch (Exception ex)
                                {
                                    Log.Warning(ex, MarketplaceConnector.Shop);
                                }
                            }
                            catch (Exception ex)
                            {
                                // Failures before the upload call, such as a read error, are
                                // logged and the path is not re-queued.
                                Log.Warning(ex, MarketplaceConnector.Shop);
                                bestellung.RechnungsDokument = null;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any other exception of the pass is logged, and the worker continues with
                        // its next one-second cycle.
                        Log.Warning(ex, MarketplaceConnector.Shop);
                    }
                }
            });
        }
    }
}
