/*
 * Processes one queued deletion record by asking a marketplace connector to delete an article, a
 * variant article or a category, and then removes the record from the queue. The constructor
 * stores the record and a cleanup flag. OnCreate must run before DoWork, because it builds the
 * connector that DoWork, the three Delete helpers and OnDestroy use. DoWork can first clean up the
 * whole queue, then chooses a helper by the record's Type, and finally flushes and finishes the
 * connector. Save, SetJob, DeleteJob and Delete keep this task's own status row, keyed by shop,
 * task type, task name and the record's Id, and they log failures instead of throwing.
 */
using System;
using System.Threading;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Marketplace;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Scheduler.Tasks
{
    public class TaskDeletionQueue : TaskArtikel
    {
        /// <summary>
        /// Passed with CurrentTaskName to every UTask call, so that all status writes and deletes
        /// for this task use the same key.
        /// </summary>
        private static readonly Type CurrentTaskType = typeof(TaskDeletionQueue);
        private const string CurrentTaskName = "TaskDeletionQueue";
        private MarketplaceConnector _marketplace;
        /// <summary>
        /// May be null: the constructor tolerates it through ?. and DoWork returns -1. The status
        /// methods below then throw inside their own try blocks and only log a warning.
        /// </summary>
        private readonly UDeletionQueue _uDeletionQueue;
        /// <summary>
        /// When true, DoWork calls UDeletionQueue.CleanUp before it handles this record.
        /// </summary>
        private readonly bool _doCleanup;

        public TaskDeletionQueue(UShop shop, ShopSettings shopSettings, ApplicationSettings applicationSettings, UDeletionQueue uDeletionQueue, bool doCleanup) : base(shop, shopSettings, applicationSettings, new ModuloSplit(1, 0))
        {
            Group = shop;
            _uDeletionQueue = uDeletionQueue;
            _doCleanup = doCleanup;
            Log.Verbose("Created new instance of TaskDeletionQueue");
            // For shop 5 and record 12 this gives "TaskDeletionQueue.shop=5.id=12". A null record
            // leaves the id part empty.
            TaskIdentifierName = $"{CurrentTaskName}.shop={shop.Id}.id={uDeletionQueue?.Id}";
        }

        public override void Save(DatabaseConnector unicorn, string executor, string status)
        {
            try
            {
                // Stored so that SetJob, which gets no executor argument, can write the executor
                // from the last Save. If SetJob runs before any Save, it passes whatever
                // lastExecutor holds at that point.
                lastExecutor = executor;
                // Any failure here is only logged, including a failing Convert.ToInt32 of the
                // record Id, so a status write can never stop the task.
                UTask.SetJob(unicorn, Shop, CurrentTaskType, CurrentTaskName, Convert.ToInt32(_uDeletionQueue.Id), executor, status);
            }
            catch (Exception ex)
            {
                Log.Warning("Could not save task status {0} to database", status);
                Log.Warning(ex);
            }
        }

        public void SetJob(string job)
        {
            try
            {
                // Uses the task's own Unicorn connection, while Save uses the connector it is
                // given.
                UTask.SetJob(Unicorn, Shop, CurrentTaskType, CurrentTaskName, Convert.ToInt32(_uDeletionQueue.Id), lastExecutor, job);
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
                // Same key as Save, but on the task's Unicorn connection. Delete below does the
                // same on a connector passed in.
                UTask.Delete(Unicorn, Shop, CurrentTaskType, CurrentTaskName, Convert.ToInt32(_uDeletionQueue.Id));
            }
            catch (Exception ex)
            {
                Log.Warning("Could not delete task from database");
                Log.Warning(ex);
            }
        }

        public override void Delete(DatabaseConnector uni)
        {
            try
            {
                UTask.Delete(uni, Shop, CurrentTaskType, CurrentTaskName, Convert.ToInt32(_uDeletionQueue.Id));
            }
            catch (Exception ex)
            {
                Log.Warning("Could not delete task from database");
                Log.Warning(ex);
            }
        }

        /// <summary>
        /// Each step is caught on its own so a failing base setup does not stop the connector from
        /// being built. If Create fails, _marketplace stays null, step 2 throws and is logged, and
        /// later DoWork calls on it will throw.
        /// </summary>
        public override void OnCreate()
        {
            ExceptionUtils.DoCatched(() => { Log.Verbose("Started OnCreate() of TaskDeletionQueue"); }, false, Log.LogLevel.Info);
            try
            {
                base.OnCreate();
            }
            catch (Exception ex)
            {
                Log.Error("Error on creating base (TaskArtikel)");
                Log.Error(ex);
            }

            try
            {
                _marketplace = MarketplaceConnectors.Create(Shop);
            }
            catch (Exception ex)
            {
                Log.Error("Error on creating marketplace connector (step 1)");
                Log.Error(ex);
            }
            try
            {
                _marketplace.OnCreate();
            }
            catch (Exception ex)
            {
                Log.Error("Error on creating marketplace connector (step 2)");
                Log.Error(ex);
            }
            ExceptionUtils.DoCatched(() => { Log.Verbose("Finished OnCreate() of TaskDeletionQueue"); }, false, Log.LogLevel.Info);
        }

        public override void OnDestroy()
        {
            // A connector that failed to be created is skipped, so base.OnDestroy still
            // runs.
            _marketplace?.OnDestroy();
            base.OnDestroy();
        }

        protected override int DoWork()
        {
            // Stays 0 when Type matches none of the three cases. The connector is still flushed
            // and finished in that case.
            int result = 0;
            try
            {
                Log.Method();
                if (_doCleanup)
                {
                    ExceptionUtils.DoCatched(() =>
                    {
                        // Runs before the null check below, so cleanup also happens for a task
                        // that has no record. Its failures are caught and do not stop the
                        // deletion.
                        UDeletionQueue.CleanUp(Unicorn);
                    }, false, Log.LogLevel.Info);
                }
                // Returns before the connector is touched, so Finish is not called for a null
                // record.
                if (_uDeletionQueue == null)
                    return -1;
                switch (_uDeletionQueue.Type)
                {
                    case "Artikel":
                        result = DeleteArtikel();
                        break;
                    case "VakoArtikel":
                        result = DeleteVakoArtikel();
                        break;
                    case "Kategorie":
                        result = DeleteKategorie();
                        break;
                }
                // When the connector does not support async preparations, OnArtikelFinished and
                // Flush run twice in a row before Finish.
                if (!_marketplace.Supports(Common.Enums.Features.AsyncPreparations))
                {
                    _marketplace.OnArtikelFinished();
                    _marketplace.Flush();
                    _marketplace.OnArtikelFinished();
                    _marketplace.Flush();
                }
                Log.Verbose("Finish()");
                _marketplace.Finish();
            }
            catch (ThreadInterruptedException)
            {
                // Thread interruption and abort are rethrown so the scheduler can stop the task.
                // Every other exception is only logged below.
                throw;
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // If Flush or Finish throws after a helper has returned, the helper's value is
                // still returned. For example, DeleteArtikel returns 1, Flush throws, and DoWork
                // returns 1.
                Log.Error(ex);
            }
            Log.Verbose("Returning {0}", result);
            return result;
        }

        private int DeleteArtikel()
        {
            // Without a marketplace id there is nothing to delete remotely. The record is dropped
            // and counted as done.
            if (_uDeletionQueue.MarketplaceShopId == null)
            {
                UDeletionQueue.Delete(Unicorn, _uDeletionQueue.Id);
                return 1;
            }
            Artikel artikel = new Artikel { ShopId = _uDeletionQueue.MarketplaceShopId };
            try
            {
                // Article number and EAN are looked up only for a positive WawiId. If a lookup
                // fails, it is logged and the deletion goes on with ShopId alone.
                if (_uDeletionQueue.WawiId > 0)
                {
                    artikel.WawiId = _uDeletionQueue.WawiId;
                    artikel.ArtikelNummer = TArtikel.GetArtNrById(Wawi, _uDeletionQueue.WawiId);
                    TArtikel.GetEan(Wawi, Shop, artikel, ShopSettings).Apply(ean => artikel.Ean = ean);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }
            if (_marketplace.Supports(Common.Enums.Features.DoNotAddArtikelPrefixOnDelete))
            {
                // For "Uni2Raw-123" the connector receives "123".
                if (Draderel.Utils.TextUtils.HasContent(artikel.ShopId, false))
                {
                    artikel.ShopId = artikel.ShopId.Replace("Uni2Raw-", string.Empty);
                }
            }
            try
            {
                // The success callback and the error callback both remove the queue record, so a
                // delete the connector rejects through a callback is not tried again.
                _marketplace.DeleteeArtikel(
                    artikel,
                    deleted =>
                    {
                        UDeletionQueue.Delete(Unicorn, _uDeletionQueue.Id);
                    },
                    errors =>
                    {
                        UDeletionQueue.Delete(Unicorn, _uDeletionQueue.Id);
                    });
            }
            catch
            {
                // This retry runs only when the call throws. String.Replace removes each prefix
                // wherever it occurs, so "Emulated-Artikel-42" becomes "42". A null ShopId throws
                // here and goes to the inner catch.
                try
                {
                    artikel.ShopId = artikel.ShopId.Replace("Uni2Raw-", string.Empty);
                    artikel.ShopId = artikel.ShopId.Replace("Artikel-", string.Empty);
                    artikel.ShopId = artikel.ShopId.Replace("Emulated-", string.Empty);
                    _marketplace.DeleteeArtikel(
                        artikel,
                        deleted =>
                        {
                            UDeletionQueue.Delete(Unicorn, _uDeletionQueue.Id);
                        },
                        errors =>
                        {
                            UDeletionQueue.Delete(Unicorn, _uDeletionQueue.Id);
                        });
                }
                catch (Exception ex)
                {
                    // After the second failure the record is still removed. The removal is wrapped
                    // so that its own failure cannot hide the warning logged next.
                    ExceptionUtils.DoCatched(() =>
                    {
                        UDeletionQueue.Delete(Unicorn, _uDeletionQueue.Id);
                    }, false, Log.LogLevel.Info);
                    Log.Warning(ex);
                    return 0;
                }
            }
            // 1 only means the connector call returned without throwing. It does not tell which
            // callback ran.
            return 1;
        }

        private int DeleteVakoArtikel()
        {
            if (_uDeletionQueue.MarketplaceShopId == null)
            {
                UDeletionQueue.Delete(Unicorn, _uDeletionQueue.Id);
                return 1;
            }
            VakoArtikel vakoArtikel = new VakoArtikel { ShopId = _uDeletionQueue.MarketplaceShopId };
            try
            {
                // With a variant id, the variant's own article number is used, falling back to the
                // parent's number if it is empty. A Parent carrying the parent's number and EAN is
                // also attached.
                if (_uDeletionQueue.SubWawiId > 0)
                {
                    vakoArtikel.WawiId = _uDeletionQueue.SubWawiId;
                    // Artikelnummern und EAN aus SubWawi und Parent WAWI Artikel holen:
                    string artikelnummer = TArtikel.GetArtNrById(Wawi, _uDeletionQueue.SubWawiId);
                    if (artikelnummer.HasContent())
                    {
                        vakoArtikel.ArtikelNummer = artikelnummer;
                    }
                    else
                    {
                        artikelnummer = TArtikel.GetArtNrById(Wawi, _uDeletionQueue.WawiId);
                        if (artikelnummer.HasContent())
                            vakoArtikel.ArtikelNummer = artikelnummer;
                    }

                    TArtikel.GetEan(Wawi, Shop, vakoArtikel, ShopSettings).Apply(ean => vakoArtikel.Ean = ean);
                    vakoArtikel.Parent = new Artikel { WawiId = _uDeletionQueue.WawiId, ArtikelNummer = TArtikel.GetArtNrById(Wawi, _uDeletionQueue.WawiId) };
                    TArtikel.GetEan(Wawi, Shop, vakoArtikel.Parent, ShopSettings).Apply(ean => vakoArtikel.Parent.Ean = ean);
                }
                else
                {
                    // Without a variant id, the parent WawiId fills the variant's number, id and
                    // EAN, and no Parent is set.
                    vakoArtikel.ArtikelNummer = TArtikel.GetArtNrById(Wawi, _uDeletionQueue.WawiId);
                    vakoArtikel.WawiId = _uDeletionQueue.WawiId;
                    TArtikel.GetEan(Wawi, Shop, vakoArtikel, ShopSettings).Apply(ean => vakoArtikel.Ean = ean);
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex, Shop);
            }
            if (_marketplace.Supports(Common.Enums.Features.DoNotAddArtikelPrefixOnDelete))
            {
                if (Draderel.Utils.TextUtils.HasContent(vakoArtikel.ShopId, false))
                {
                    vakoArtikel.ShopId = vakoArtikel.ShopId.Replace("Uni2Raw-", string.Empty);
                }
            }
            try
            {
                // A new, empty Artikel is passed as the first argument. Only vakoArtikel carries
                // the ids.
                _marketplace.DeleteeVako(
                    new Artikel(),
                    vakoArtikel,
                    deleted =>
                    {
                        UDeletionQueue.Delete(Unicorn, _uDeletionQueue.Id);
                    },
                    errors =>
                    {
                        UDeletionQueue.Delete(Unicorn, _uDeletionQueue.Id);
                    });
            }
            catch
            {
                try
                {
                    // The retry strips five prefixes in this order, so "Vako-Artikel-9" becomes
                    // "9".
                    vakoArtikel.ShopId = vakoArtikel.ShopId.Replace("Artikel-", string.Empty);
                    vakoArtikel.ShopId = vakoArtikel.ShopId.Replace("Uni2Raw-", string.Empty);
                    vakoArtikel.ShopId = vakoArtikel.ShopId.Replace("Emulated-", string.Empty);
                    vakoArtikel.ShopId = vakoArtikel.ShopId.Replace("Vako-", string.Empty);
                    vakoArtikel.ShopId = vakoArtikel.ShopId.Replace("Variant-", string.Empty);
                    _marketplace.DeleteeVako(
                        new Artikel(),
                        vakoArtikel,
                        deleted =>
                        {
                            UDeletionQueue.Delete(Unicorn, _uDeletionQueue.Id);
                        },
                        errors =>
                        {
                            UDeletionQueue.Delete(Unicorn, _uDeletionQueue.Id);
                        });
                }
                catch (Exception ex)
                {
                    // Unlike DeleteArtikel, this removal is not wrapped. If it throws, the
                    // exception reaches DoWork's general catch, is logged there, and DoWork
                    // returns 0.
                    UDeletionQueue.Delete(Unicorn, _uDeletionQueue.Id);
                    Log.Warning(ex);
                    return 0;
                }
            }
            return 1;
        }

        private int DeleteKategorie()
        {
            if (_uDeletionQueue.MarketplaceShopId == null)
            {
                UDeletionQueue.Delete(Unicorn, _uDeletionQueue.Id);
                return 1;
            }
            // Categories get no Wawi lookup, no prefix stripping and no retry. A thrown error
            // removes the record at once and returns 0.
            Kategorie kategorie = new Kategorie { ShopId = _uDeletionQueue.MarketplaceShopId };
            try
            {
                _marketplace.DeleteeKategorie(
                    kategorie,
                    ignore =>
                    {
                        UDeletionQueue.Delete(Unicorn, _uDeletionQueue.Id);
                    },
                    errors =>
                    {
                        UDeletionQueue.Delete(Unicorn, _uDeletionQueue.Id);
                    });
            }
            catch (Exception ex)
            {
                UDeletionQueue.Delete(Unicorn, _uDeletionQueue.Id);
                Log.Warning(ex);
                return 0;
            }
            return 1;
        }
    }
}
