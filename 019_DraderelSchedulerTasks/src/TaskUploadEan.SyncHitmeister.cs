/*
 * Uploads articles that are flagged for upload, and their variants, to a marketplace as CSV data
 * through the marketplace connector, and keeps the database flags in step with what was sent.
 * SyncHitmeister logs in and builds a list of CSV entries. For each accepted entry it pages in the
 * flagged articles, marks invalid ones and resets their flags, then prepares the rest on parallel
 * tasks, each with its own database connections. The prepared articles are handed to
 * CreateCsvGateway, whose upload callback writes request hashes and updates flags. The same pass
 * then runs for sub-variants. A stop flag shared by the callbacks and catch blocks blocks flag
 * updates once a CSV limit is reported, and outdated variants are cleaned up after the loop.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Enums;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Marketplace;
using Draderel.Marketplace.Hitmeister;
using Draderel.Scheduler.Executor;
using Draderel.Utils;
using Draderel.Wawi.JTL;
using Draderel.Wawi.JTL.Table;
using SystemCustomExtensions = System.CustomExtensions;
using NewTArtikel = Draderel.Wawi.JTL.NewTable.TArtikel;
using static System.StringExtensions;

// ReSharper disable once CheckNamespace

namespace Draderel.Scheduler.Tasks
{
    public partial class TaskUploadEan : Executor.Task
    {
        #region Hitmeister

        /// <summary>
        /// With an empty akeyNumberPath the work list is the default explicit article list plus the
        /// connector's CSV files; with a path it is only the explicit list loaded from that path.
        /// Progress is written through SetJob against this.unicorn, and "Finished task" is set only
        /// when the method runs to its end, not on the early login return.
        /// </summary>
        private void SyncHitmeister(string akeyNumberPath = "")
        {
            this.SetJob(this.unicorn, this.uShop, "Start SyncHitmeister");
            this.SetJob(this.unicorn, this.uShop, "Check for Login");

            // A null result from Login means no login data for this shop, so the method returns
            // before any query, upload or cleanup runs.
            if (this.uShop.Login(this.hitmeisterConnector) == null)
            {
                this.SetJob(this.unicorn, this.uShop, "No Login Data");
                return;
            }

            this.SetJob(this.unicorn, this.uShop, "Load CSV List");

            // The initial empty list is replaced in both branches below; the list returned by
            // LoadExplicitHitmeisterArticleList is then extended in place by the connector's
            // files.
            var csvList = new List<string>();
            if (string.IsNullOrEmpty(akeyNumberPath))
            {
                csvList = TaskUploadEan.LoadExplicitHitmeisterArticleList();
                csvList.AddRange(this.hitmeisterConnector.GetCsvFiles());
            }
            else
            {
                csvList = TaskUploadEan.LoadExplicitHitmeisterArticleList(akeyNumberPath);
            }

            // The count shown here leaves out the explicit list file and entries without a .csv
            // suffix, while counter1Amount below counts every entry. With the entries explicit
            // file, a.csv and notes.txt, the message says 1 but the progress text later shows "x /
            // 3".
            this.SetJob(
                this.unicorn,
                this.uShop,
                string.Format(
                    "Checking {0} valid files for CSV",
                    csvList.Count(
                        q =>
                            q.EndsWith(".csv", StringComparison.InvariantCultureIgnoreCase) &&
                            !q.Equals(TaskUploadEan.explicitArticleListFile))));

            // counter1 counts entries taken into the loop and feeds the article progress text;
            // counter2 counts finished article uploads and feeds the variant progress text and the
            // "Remove upload flag" message. Both totals are the full csvList count, including
            // skipped entries.
            var counter1 = 0;
            var counter1Amount = csvList.Count();
            var counter2 = 0;
            var counter2Amount = csvList.Count();
            // Captured by the upload and error callbacks and by the catch blocks, and kept across
            // loop iterations. Once true, later upload callbacks return before updating any flags.
            var stopBecauseCsvLimitReached = false;
            // Set at the end of each iteration whatever the upload outcome, so it only records
            // that at least one entry reached that point.
            var wasCsvUploaded = false;
            foreach (var csv in csvList)
            {
                // The explicit list file is accepted even without a .csv suffix; any other entry
                // must end in .csv, compared case-insensitively, or it is skipped without
                // counting.
                if (!csv.Equals(TaskUploadEan.explicitArticleListFile) &&
                    !csv.EndsWith(
                         ".csv",
                         StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }

                // The number of processed entries is capped by maximumImageCount. With a cap of 2
                // and five CSV entries, only the first two run a pass; with a cap of 0 none do,
                // and only the cleanup after the loop can run.
                if (counter1 >= this.maximumImageCount)
                {
                    break;
                }

                counter1++;

                // Each accepted entry runs one full pass below: query flagged articles, filter
                // them, prepare and upload the articles, then prepare and upload their
                // sub-variants.
                this.SetJob(this.unicorn, this.uShop, string.Format("Read explicit article {0} / {1}", counter1, counter1Amount));
                    
                this.SetJob(this.unicorn, this.uShop, "Load flaged articles");

                // Rebuilt for every entry, so each pass sees the database flags as earlier passes
                // and their callbacks left them.
                var uArtikelList = new List<UArtikel>();
                // Outside the Intern and LocalDev environments, or whenever the shop model's type
                // is the marketplace shop type, articles are selected by the column
                // ShopFlag.GetMarketplaceColumn returns for this shop's type. Otherwise the
                // generic UploadFlag column is used. Both branches also require UploadAfter to be
                // at or before this task's StartTime, so rows pushed into the future are left out
                // of this run.
                if ((UApplication.Environment != EnvironmentEnum.Intern && UApplication.Environment != EnvironmentEnum.LocalDev) || this.uShop.Model.ShopType.EqualsWithNull(ShopType.Hitmeister))
                {
                    // The count is taken first so that the loop below knows how many pages of
                    // 20000 rows to fetch with the same filter.
                    var uArtikelListRawCount = this.unicorn.Select<UArtikel>()
                                               .Where(ShopFlag.GetMarketplaceColumn(this.uShop.Type), true, false)
                                               .Where(UArtikel.Columns.UploadAfter, this.StartTime, AttributeFilter.Compare.LessOrEqual, SqlFilter.LinkType.Auto).ExecuteCount();

                    var skip = 0;

                    // Each round fetches the next 20000 rows. For a count of 45000 the skips are
                    // 0, 20000 and 40000, giving three queries; a count of 0 runs none and leaves
                    // the list empty.
                    while (skip < uArtikelListRawCount)
                    {
                        uArtikelList.AddRange(this.unicorn.Select<UArtikel>()
                                              .Where(ShopFlag.GetMarketplaceColumn(this.uShop.Type), true, false)
                                              .Where(UArtikel.Columns.UploadAfter, this.StartTime, AttributeFilter.Compare.LessOrEqual, SqlFilter.LinkType.Auto).Skip(skip).Take(20000).ExecuteList());

                        skip += 20000;
                    }
                }
                else
                {
                    var uArtikelListRawCount = this.unicorn.Select<UArtikel>()
                                               .Where(UArtikel.Columns.UploadFlag, (int)DatabaseBoolean.True)
                                               .Where(UArtikel.Columns.UploadAfter, this.StartTime, AttributeFilter.Compare.LessOrEqual, SqlFilter.LinkType.Auto).ExecuteCount();

                    // Same paging as above, but filtered on UploadFlag equal to the database true
                    // value instead of the marketplace column.
                    var skip = 0;

                    while (skip < uArtikelListRawCount)
                    {
                        uArtikelList.AddRange(this.unicorn.Select<UArtikel>()
                                              .Where(UArtikel.Columns.UploadFlag, (int)DatabaseBoolean.True)
                                              .Where(UArtikel.Columns.UploadAfter, this.StartTime, AttributeFilter.Compare.LessOrEqual, SqlFilter.LinkType.Auto).Skip(skip).Take(20000).ExecuteList());

                        skip += 20000;
                    }
                }

                this.SetJob(this.unicorn, this.uShop, "Remove not available flaged articles");

                // Collects articles to drop from this pass. The checks below decide per article:
                // articles without variant parents, or with more than one, stay valid without
                // further checks. Only the single-parent case is examined.
                var invalidArtikel = new List<UArtikel>();
                foreach (var uArtikel in uArtikelList)
                {
                    // Articles with no variant parent keys are kept as valid and go on to
                    // preparation unchanged.
                    if (!uArtikel.UVariantVaterKeys.Any())
                    {
                        continue;
                    }

                    try
                    {
                        if (uArtikel.UVariantVaterKeys.Any())
                        {
                            // With more than one variant parent key the article is kept as valid;
                            // only exactly one parent is checked against status and stock.
                            if (uArtikel.UVariantVaterKeys.Count != 1)
                            {
                                continue;
                            }

                            // A deactivated parent is kept only if the article has sub-variant
                            // parent keys, or if the explicit list is non-empty and contains its
                            // WawiArtId. Otherwise the article becomes invalid at once. An empty
                            // explicit list therefore drops every deactivated parent without sub
                            // keys.
                            if (uArtikel.UVariantVaterKeys[0].PublishStatus.EqualsWithNull(PublishStatus.Deactivated))
                            {
                                if (uArtikel.SubUVariantVaterKeys.Count > 0)
                                {
                                    continue;
                                }

                                if (!this.explicitList.Any() || !this.explicitList.Contains(uArtikel.WawiArtId))
                                {
                                    invalidArtikel.Add(uArtikel);
                                    continue;
                                }
                            }

                            // A missing WawiQuantity makes the article invalid and ends its
                            // checks.
                            if (!uArtikel.UVariantVaterKeys[0].WawiQuantity.HasValue)
                            {
                                invalidArtikel.Add(uArtikel);
                                continue;
                            }

                            // A quantity below 1, for example 0, marks the article invalid but
                            // does not stop the checks. The listing status test below can add the
                            // same article again; Except later still removes it.
                            if (uArtikel.UVariantVaterKeys[0].WawiQuantity < 1)
                            {
                                invalidArtikel.Add(uArtikel);
                            }

                            // Any marketplace variant of the parent with a null, empty or
                            // whitespace ListingStatus also marks the article invalid.
                            if (uArtikel.UVariantVaterKeys[0].UMarketplaceVariants.Any(
                                q => string.IsNullOrWhiteSpace(q.ListingStatus)))
                            {
                                invalidArtikel.Add(uArtikel);
                            }
                        }
                        else
                        {
                            invalidArtikel.Add(uArtikel);
                        }
                    }
                    catch (Exception e)
                    {
                        invalidArtikel.Add(uArtikel);
                        continue;
                    }
                }

                this.SetJob(this.unicorn, this.uShop, "Update flag on flaged stable articles in DB");

                // Flag changes for invalid articles run only when there is at least one; the
                // per-article ReplaceFlag step runs only outside the Intern and LocalDev
                // environments, while the bulk upload flag update below runs in every environment.
                if (invalidArtikel.Any())
                {
                    if (UApplication.Environment != EnvironmentEnum.Intern && UApplication.Environment != EnvironmentEnum.LocalDev)
                    {
                        // Calls UArtikel.ReplaceFlag once per invalid article with
                        // ArtikelFlag.Delete and ArtikelFlag.Reset on the shared this.unicorn
                        // connection.
                        invalidArtikel.ExecuteAction(
                            artikel =>
                                UArtikel.ReplaceFlag(this.unicorn, this.uShop, artikel, ArtikelFlag.Delete, ArtikelFlag.Reset));
                    }

                    // Only the Uuid of each invalid article is needed for the bulk marketplace
                    // variant update; duplicates from the checks above stay in this array.
                    var guids = invalidArtikel.Select(a => a.Uuid).ToArray();

                    var updated = 0;
                    // Sends the Uuids in batches of 20000. For 25000 Uuids there are two calls,
                    // with 20000 and 5000. A failed batch is reported through SetJob and the loop
                    // continues with the next batch.
                    while (updated < guids.Length)
                    {
                        if (!UMarketplaceVariant.ReplaceUploadFlagByVar2(
                            this.unicorn,
                            this.uShop,
                            this.uMarketplace,
                            guids.Skip(updated).Take(20000).ToArray(),
                            string.Empty))
                        {
                            this.SetJob(this.unicorn, this.uShop, "Failed to update upload flag on invalid ean");
                        }

                        updated += 20000;
                    }
                }

                // Except compares with the equality UArtikel defines (reference equality unless it
                // overrides Equals) and also removes duplicate entries from the result.
                var validArtikelList = uArtikelList.Except(invalidArtikel).ToList();

                // The task bag collects one preparation task per valid article. artikelListPre is
                // a concurrent bag because those tasks add to it in parallel, so the order of
                // prepared articles does not follow validArtikelList.
                var taskList = new ConcurrentBag<System.Threading.Tasks.Task>();
                // Incremented by the worker tasks and used only in the progress text.
                var uArtikelListCount = 0;
                var uArtikelListAmount = validArtikelList.Count;
                var artikelListPre = new ConcurrentBag<Artikel>();

                // UseNewWawiTables chooses between the TArtikel2 and NewTArtikel loaders. Only the
                // NewTArtikel path passes MaxPicturesOnMarketplace to CreateArtikel; both pass the
                // connector's AllowedLanguages.
                if (!this.shopSettings.UseNewWawiTables)
                {
                    validArtikelList.ForEach(
                        uArtikel => taskList.Add(
                            System.Threading.Tasks.Task.Run(
                                () =>
                                {
                                    try
                                    {
                                        // Each task opens and disposes its own DatabaseConnector
                                        // pair from UnicornLogin and JtlAccess instead of using
                                        // the shared this.unicorn.
                                        using (var unicorn = new DatabaseConnector(UnicornLogin))
                                        {
                                            using (var wawi = new DatabaseConnector(this.shopSettings.JtlAccess))
                                            {
                                                this.SetJob(unicorn, this.uShop, $"Create artikelListPre {counter1} / {counter1Amount}, Artikel {uArtikelListCount++} / {uArtikelListAmount}");

                                                var artikel = TArtikel2.GetById(
                                                    wawi,
                                                    uArtikel.WawiArtId,
                                                    false);

                                                // An article missing from the wawi database is
                                                // skipped silently and simply does not appear in the
                                                // upload.
                                                if (artikel == null)
                                                {
                                                    return;
                                                }

                                                var preparedUArtikel = TaskUploadEan.CreateArtikel(
                                                    wawi,
                                                    unicorn,
                                                    this.uShop,
                                                    artikel, this.hitmeisterConnector.AllowedLanguages);

                                                // A null result from CreateArtikel also drops the
                                                // article from this upload without any log entry.
                                                if (preparedUArtikel == null)
                                                {
                                                    return;
                                                }

                                                // Images are prepared with maximumImageCount before
                                                // the article is added, so every article in the bag
                                                // has passed through PrepareImages.
                                                TaskUploadEan.PrepareImages(
                                                    wawi,
                                                    this.shopSettings,
                                                    this.licenceKey,
                                                    preparedUArtikel,
                                                    this.uShop,
                                                    this.appSettings,
                                                    this.maximumImageCount);

                                                artikelListPre.Add(preparedUArtikel);
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Log.Verbose(e);
                                    }
                                })));
                }
                else
                {
                    validArtikelList.ForEach(
                        uArtikel => taskList.Add(
                            System.Threading.Tasks.Task.Run(
                                () =>
                                {
                                    try
                                    {
                                        using (var unicorn = new DatabaseConnector(UnicornLogin))
                                        {
                                            using (var wawi = new DatabaseConnector(this.shopSettings.JtlAccess))
                                            {
                                                // Same per-task flow as the branch above, with
                                                // NewTArtikel and the extra picture limit argument.
                                                this.SetJob(unicorn, this.uShop, $"Create artikelListPre {counter1} / {counter1Amount}, Artikel {uArtikelListCount++} / {uArtikelListAmount}");

                                                var artikel = NewTArtikel.GetById(
                                                    wawi,
                                                    uArtikel.WawiArtId,
                                                    false);

                                                if (artikel == null)
                                                {
                                                    return;
                                                }

                                                var preparedUArtikel = TaskUploadEan.CreateArtikel(
                                                    wawi,
                                                    unicorn,
                                                    this.uShop,
                                                    artikel,
                                                    this.hitmeisterConnector.MaxPicturesOnMarketplace,
                                                    this.hitmeisterConnector.AllowedLanguages);

                                                if (preparedUArtikel == null)
                                                {
                                                    return;
                                                }

                                                TaskUploadEan.PrepareImages(
                                                    wawi,
                                                    this.shopSettings,
                                                    this.licenceKey,
                                                    preparedUArtikel,
                                                    this.uShop,
                                                    this.appSettings,
                                                    this.maximumImageCount);

                                                artikelListPre.Add(preparedUArtikel);
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Log.Verbose(e);
                                    }
                                })));
                }

                // Blocks until every preparation task has finished, so artikelListPre is complete
                // before it is read. Because each task catches its own exceptions, this normally
                // returns without an AggregateException.
                System.Threading.Tasks.Task.WaitAll(taskList.ToArray());

                // Sleep(0) yields the rest of the current time slice to other ready threads before
                // the upload starts.
                Thread.Sleep(0);

                try
                {
                    // No CSV is built when nothing was prepared, for example when every article
                    // was invalid or failed to load.
                    if (artikelListPre.Any())
                    {
                        var artikelList = artikelListPre.ToList();
                        // Passed to the connector by name and read back in onUploaded, where its
                        // long keys and string values are written as request hashes.
                        var lineListForURequestHash = new Dictionary<long, string>();

                        // CreateCsvGateway builds and uploads the CSV for the prepared list, with
                        // the limit set by maximumFileSize. It reports each upload through
                        // onUploaded with the url and reports errors through onErrorOccured.
                        // Exceptions it throws are handled by the catch below.
                        this.hitmeisterConnector.CreateCsvGateway(
                            this.licenceKey,
                            artikelList,
                            this.ExplicitArticle,
                            this.maximumFileSize,
                            lineListForURequestHash: lineListForURequestHash,
                            appSettings: this.appSettings,
                            onUploaded: url =>
                            {
                                try
                                {
                                    // Hashes are stored only when shopSettings exists and
                                    // EnableRequestHash is on, each as a PUT of "ProductData"
                                    // keyed by the dictionary key.
                                    if (this.shopSettings != null && this.shopSettings.EnableRequestHash)
                                    {
                                        foreach (var pair in lineListForURequestHash)
                                        {
                                            URequestHash.InsertOrUpdateHash(this.unicorn, this.uShop, pair.Key, HttpMethod.Put,"ProductData",pair.Value);
                                        }
                                    }

                                    // Cleared even when hashing is off, so pairs already handled
                                    // are not written again on a later callback for the same
                                    // dictionary.
                                    lineListForURequestHash.Clear();
                                }
                                catch (Exception e)
                                {
                                    Log.Warning(e, this.uShop);
                                }

                                // Runs in its own try so that a failure in the explicit article
                                // handling does not skip the success log and flag updates below.
                                try
                                {
                                    if (this.ExplicitArticle != null)
                                    {
                                        this.OnUploadedExplicitArticle(url);
                                    }
                                }
                                catch (Exception e)
                                {
                                    Log.Warning(e.Message, this.uShop);
                                }

                                string message = "Successfully uploaded CSV to marketplace: " + url;

                                Log.Info(message);

                                this.SetJob(
                                    this.unicorn,
                                    this.uShop,
                                    message);

                                // After a daily limit error, or an exception that set the flag,
                                // this returns before touching flags, so the uploaded articles
                                // keep their current flags.
                                if (stopBecauseCsvLimitReached)
                                {
                                    return;
                                }

                                this.SetJob(
                                    this.unicorn,
                                    this.uShop,
                                    string.Format("Remove upload flag {0}", counter1));

                                // Resets the upload flag on every article in the prepared list,
                                // not only on the articles in the uploaded file, and passes
                                // DateTime.Now plus one hour. This runs on the shared this.unicorn
                                // connection.
                                artikelList.ForEach(
                                    artikel => UArtikel.ReplaceFlag(
                                        this.unicorn,
                                        this.uShop,
                                        artikel,
                                        ArtikelFlag.Reset,
                                        ArtikelFlag.Upload,
                                        DateTime.Now.AddHours(1)));
                            },
                            uShop: this.uShop,
                            onErrorOccured: errorList =>
                            {
                                // The daily CSV limit error is not logged; it only sets the stop
                                // flag. Every other error is logged as a warning and shown in the
                                // job status.
                                foreach (var item in errorList)
                                {
                                    if (item.Equals(ItemError.Sonstiges.Kommunikation.DailyCSVLimitReached))
                                    {
                                        stopBecauseCsvLimitReached = true;
                                        continue;
                                    }

                                    var message = "Error occured on uploading CSV to marketplace: " + item.Message;

                                    Log.Warning(
                                        message,
                                        this.uShop);

                                    this.SetJob(
                                        this.unicorn,
                                        this.uShop,
                                        message);
                                }
                            });
                    }
                }
                catch (Exception e)
                {
                    Log.Info(e, this.appSettings);
                    stopBecauseCsvLimitReached = e.Message.Equals("DailyCSVLimitReached")
                                                 || e.Message.Equals(
                                                     "OneFileCSVLimitReached");
                }

                // Counts completed article uploads; the variant progress text and "Remove upload
                // flag" message use it.
                counter2++;

                // Built from the full uArtikelList, not validArtikelList, so sub-variants of
                // articles dropped above are still prepared. An article qualifies when any of its
                // variant parents has sub-variants, but only the first parent's
                // SubUVariantVaterKeys are taken.
                var uVariantList = uArtikelList.Where(q => q.UVariantVaterKeys.Any(p => p.SubUVariantVaterKeys.Any())).SelectMany(uArtikel => uArtikel.UVariantVaterKeys[0].SubUVariantVaterKeys).ToList();

                var variantTaskList = new ConcurrentBag<System.Threading.Tasks.Task>();
                var uVariantListCount = 0;
                var uVariantListAmount = uVariantList.Count;
                // Kept apart from artikelListPre, so variants go out in their own CSV upload after
                // the article upload.
                var variantListPre = new ConcurrentBag<Artikel>();

                if (!this.shopSettings.UseNewWawiTables)
                {
                    uVariantList.ForEach(
                        uVariant => variantTaskList.Add(
                            System.Threading.Tasks.Task.Run(
                                () =>
                                {
                                    try
                                    {
                                        using (var unicorn = new DatabaseConnector(UnicornLogin))
                                        {
                                            using (var wawi = new DatabaseConnector(this.shopSettings.JtlAccess))
                                            {
                                                this.SetJob(unicorn, this.uShop, $"Create variantListPre {counter2} / {counter2Amount}, Artikel {uVariantListCount++} / {uVariantListAmount}");

                                                // Picks the most specific id that is set:
                                                // SubWawiArtId if positive, else SubSubWawiArtId if
                                                // positive, else WawiArtId. With SubWawiArtId 0 and
                                                // SubSubWawiArtId 42, article 42 is loaded.
                                                var variant = TArtikel2.GetById(
                                                    wawi,
                                                    uVariant.SubWawiArtId > 0
                                                        ? uVariant.SubWawiArtId
                                                        : (uVariant.SubSubWawiArtId > 0
                                                            ? uVariant.SubSubWawiArtId
                                                            : uVariant.WawiArtId),
                                                    false);

                                                // A variant missing from the wawi database is
                                                // skipped silently, like a missing article above.
                                                if (variant == null)
                                                {
                                                    return;
                                                }

                                                var preparedUArtikel = TaskUploadEan.CreateArtikel(
                                                    wawi,
                                                    unicorn,
                                                    this.uShop,
                                                    variant, this.hitmeisterConnector.AllowedLanguages);

                                                if (preparedUArtikel == null)
                                                {
                                                    return;
                                                }

                                                TaskUploadEan.PrepareImages(
                                                    wawi,
                                                    this.shopSettings,
                                                    this.licenceKey,
                                                    preparedUArtikel,
                                                    this.uShop,
                                                    this.appSettings,
                                                    this.maximumImageCount);

                                                variantListPre.Add(preparedUArtikel);
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Log.Verbose(e);
                                    }
                                })));
                }
                else
                {
                    uVariantList.ForEach(
                        uVariant => variantTaskList.Add(
                            System.Threading.Tasks.Task.Run(
                                () =>
                                {
                                    try
                                    {
                                        using (var unicorn = new DatabaseConnector(UnicornLogin))
                                        {
                                            using (var wawi = new DatabaseConnector(this.shopSettings.JtlAccess))
                                            {
                                                // Same per-variant flow as the branch above, using
                                                // NewTArtikel and the picture limit argument.
                                                this.SetJob(unicorn, this.uShop, $"Create variantListPre {counter2} / {counter2Amount}, Artikel {uVariantListCount++} / {uVariantListAmount}");

                                                var variant = NewTArtikel.GetById(
                                                    wawi,
                                                    uVariant.SubWawiArtId > 0
                                                        ? uVariant.SubWawiArtId
                                                        : (uVariant.SubSubWawiArtId > 0
                                                            ? uVariant.SubSubWawiArtId
                                                            : uVariant.WawiArtId),
                                                    false);

                                                if (variant == null)
                                                {
                                                    return;
                                                }

                                                var preparedUArtikel = TaskUploadEan.CreateArtikel(
                                                    wawi,
                                                    unicorn,
                                                    this.uShop,
                                                    variant,
                                                    this.hitmeisterConnector.MaxPicturesOnMarketplace,
                                                    this.hitmeisterConnector.AllowedLanguages);

                                                if (preparedUArtikel == null)
                                                {
                                                    return;
                                                }

                                                TaskUploadEan.PrepareImages(
                                                    wawi,
                                                    this.shopSettings,
                                                    this.licenceKey,
                                                    preparedUArtikel,
                                                    this.uShop,
                                                    this.appSettings,
                                                    this.maximumImageCount);

                                                variantListPre.Add(preparedUArtikel);
                                            }
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Log.Verbose(e);
                                    }
                                })));
                }

                // Waits for all variant preparation tasks before variantListPre is read; each task
                // catches its own exceptions.
                System.Threading.Tasks.Task.WaitAll(variantTaskList.ToArray());

                Thread.Sleep(0);

                try
                {
                    if (variantListPre.Any())
                    {
                        var artikelList = variantListPre.ToList();
                        var lineListForURequestHash = new Dictionary<long, string>();

                        // Uploads the variants with the same gateway settings as the article
                        // upload; the callbacks mirror those above except for how flags are reset.
                        this.hitmeisterConnector.CreateCsvGateway(
                            this.licenceKey,
                            artikelList,
                            this.ExplicitArticle,
                            this.maximumFileSize,
                            lineListForURequestHash: lineListForURequestHash,
                            appSettings: this.appSettings,
                            onUploaded: url =>
                            {
                                try
                                {
                                    if (this.shopSettings != null && this.shopSettings.EnableRequestHash)
                                    {
                                        foreach (var pair in lineListForURequestHash)
                                        {
                                            URequestHash.InsertOrUpdateHash(this.unicorn, this.uShop, pair.Key, HttpMethod.Put,"ProductData",pair.Value);
                                        }
                                    }

                                    lineListForURequestHash.Clear();
                                }
                                catch (Exception e)
                                {
                                    Log.Warning(e, this.uShop);
                                }

                                try
                                {
                                    if (this.ExplicitArticle != null)
                                    {
                                        this.OnUploadedExplicitArticle(url);
                                    }
                                }
                                catch (Exception e)
                                {
                                    Log.Warning(e.Message, this.uShop);
                                }

                                string message = "Successfully uploaded CSV to marketplace: " + url;

                                Log.Info(message);

                                this.SetJob(
                                    this.unicorn,
                                    this.uShop,
                                    message);

                                // Same early return as the article callback: after a limit is
                                // reported, variant flags are left unchanged.
                                if (stopBecauseCsvLimitReached)
                                {
                                    return;
                                }

                                this.SetJob(
                                    this.unicorn,
                                    this.uShop,
                                    string.Format("Remove upload flag {0}", counter2));

                                // Each uploaded variant is traced back to its UVariant row for
                                // this shop. The lookups mirror the id choice made when loading:
                                // SubWawiArtId, then SubSubWawiArtId, then WawiArtId.
                                foreach (var artikel in artikelList)
                                {
                                    try
                                    {
                                        UVariant uVariant = null;

                                        var variantCandidates = this.unicorn.Select<UVariant>()
                                                                .Where(UVariant.Columns.ShopId, this.uShop.Id, false)
                                                                .Where(UVariant.Columns.SubWawiArtId, artikel.WawiId, false).Execute();
                                        // The sub and sub-sub lookups accept only a unique match.
                                        // If two rows share the SubWawiArtId the result is
                                        // ambiguous and the next lookup is tried.
                                        if (variantCandidates.Count == 1)
                                        {
                                            uVariant = variantCandidates[0];
                                        }

                                        if (uVariant == null)
                                        {
                                            variantCandidates = this.unicorn.Select<UVariant>()
                                                                .Where(UVariant.Columns.ShopId, this.uShop.Id, false)
                                                                .Where(UVariant.Columns.SubSubWawiArtId, artikel.WawiId, false).Execute();
                                            if (variantCandidates.Count == 1)
                                            {
                                                uVariant = variantCandidates[0];
                                            }
                                        }

                                        if (uVariant == null)
                                        {
                                            variantCandidates = this.unicorn.Select<UVariant>()
                                                                .Where(UVariant.Columns.ShopId, this.uShop.Id, false)
                                                                .Where(UVariant.Columns.WawiArtId, artikel.WawiId, false).Execute();
                                            // The last lookup by WawiArtId takes the first of any
                                            // number of matches instead of requiring a unique one.
                                            if (variantCandidates.Count > 0)
                                            {
                                                uVariant = variantCandidates[0];
                                            }
                                        }

                                        // A variant with no matching row in any lookup keeps its
                                        // flags; the loop moves on to the next article.
                                        if (uVariant == null)
                                        {
                                            continue;
                                        }

                                        // The inner try keeps one failing flag update from
                                        // aborting the rest; the outer try covers the lookup
                                        // queries.
                                        try
                                        {
                                            // Resets the variant's upload flag through the row
                                            // converted by ToVakoArtikel, passing DateTime.Now
                                            // plus one hour as the article reset does.
                                            UVariant.ReplaceFlag(
                                                this.unicorn,
                                                this.uShop,
                                                uVariant.ToVakoArtikel(artikel),
                                                UVariant.Flag.Reset,
                                                UVariant.Flag.Upload,
                                                DateTime.Now.AddHours(1));
                                        }
                                        catch (Exception e)
                                        {
                                            Log.Warning(e.Message, this.uShop);
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        Log.Warning(e.Message, this.uShop);
                                    }
                                }
                            },
                            uShop: this.uShop,
                            onErrorOccured: errorList =>
                            {
                                // Same error handling as the article upload: the daily limit only
                                // sets the stop flag, and other errors are logged and shown.
                                foreach (var item in errorList)
                                {
                                    if (item.Equals(ItemError.Sonstiges.Kommunikation.DailyCSVLimitReached))
                                    {
                                        stopBecauseCsvLimitReached = true;
                                        continue;
                                    }

                                    var message = "Error occured on uploading CSV to marketplace: " + item.Message;

                                    Log.Warning(
                                        message,
                                        this.uShop);

                                    this.SetJob(
                                        this.unicorn,
                                        this.uShop,
                                        message);
                                }
                            });
                    }
                }
                catch (Exception e)
                {
                    // As above, the stop flag ends up true only for the two limit messages and
                    // false for any other exception.
                    Log.Info(e, this.appSettings);
                    stopBecauseCsvLimitReached = e.Message.Equals("DailyCSVLimitReached")
                                                 || e.Message.Equals(
                                                     "OneFileCSVLimitReached");
                }

                // Set even if both uploads failed or had nothing to send, so it only tells the
                // cleanup below that a pass completed.
                wasCsvUploaded = true;

                this.SetJob(
                    this.unicorn,
                    this.uShop,
                    $"Cleanup marketplace variants {counter1} / {counter1Amount}");

                // Yields the time slice between entries; the next entry re-queries the database
                // from scratch.
                Thread.Sleep(0);
            }

            // Cleanup runs after at least one completed pass, or whenever the shop's type is the
            // marketplace shop type, even if no entry was processed.
            if (wasCsvUploaded || uShop.ShopType.Value == ShopType.Hitmeister)
            {
                try
                {
                    // Cleanup also requires CleanupHitmeisterVariants. GetOutDatedArticle receives
                    // uploadedVariantList, and any exception is logged as a warning so the final
                    // status is still set.
                    if (this.shopSettings.CleanupHitmeisterVariants)
                    {
                        this.hitmeisterConnector.GetOutDatedArticle(this.uShop, uploadedVariantList);
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e, this.appSettings);
                }
            }

            // Reached after the loop and cleanup whatever their outcome; only the missing login
            // path returns without this status.
            this.SetJob(this.unicorn, this.uShop, "Finished task");
        }

        #endregion

    }
}
