/*
 * Compares a shop's live catalogue with the database and reports, and optionally removes, articles
 * and images whose database state disagrees with the shop. Main opens one database connection and
 * checks either the shop whose id is the first argument or every active shop. CheckShop passes
 * each shop that has article sync enabled to TaskDetectGhosts, prints the per-category counts, and
 * asks on the console before listing details and again before deleting. MainOld does the
 * comparison itself: it streams the shop's articles through a callback, classifies each article
 * and image against the database, and tallies errors by reason. When the second argument is
 * DELETE, it also removes the flagged items from the shop and the database.
 */
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Marketplace;
using Draderel.Scheduler.Tasks;
using Draderel.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Draderel.Common;
using Draderel;

namespace ShopComparer
{
    /// <summary>
    /// Compare what's in the DB with what's on the shop
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // One connection is shared by every shop check and is disposed when all checks finish,
            // including after a single-shop run.
            using (var unicorn = new DatabaseConnector(new UnicornLogin()))
            {
                // The active shop list is fetched before the arguments are read, but only the
                // all-shops branch below uses it.
                var shops = UShop.GetActiveShops(unicorn, false);

                // An empty argument list or a non-numeric first argument does not yield Some<int>,
                // so the else branch checks every active shop instead.
                var shopId = Option<string>.First(args).ParseInt32();
                if (shopId is Some<int>)
                {
                    // A given id is looked up directly, so it is not limited to active shops.
                    var shop = UShop.GetShop(unicorn, shopId.Get());
                    if (shop != null)
                        CheckShop(unicorn, shop);
                    else
                        Log.Verbose("Shop with id {0} does not exist!", shopId.Get());
                }
                else
                {
                    foreach (var shop in shops)
                        CheckShop(unicorn, shop);
                }
            }
        }

        /// <summary>
        /// Each section below prints a total and then one line per error reason with its count. The
        /// result is then used twice: once for the optional detail listing and once for the
        /// optional delete.
        /// </summary>
        private static void CheckShop(DatabaseConnector unicorn, UShop shop)
        {
            var settings = ShopSettings.Load(unicorn, shop);
            // Shops that do not sync articles are skipped before any comparison work is done.
            if (!settings.SyncArtikel)
                return;

            var result = TaskDetectGhosts.CheckShop(unicorn, shop, settings);

            Log.Verbose("");
            Log.Verbose("---Artikel---");
            Log.Verbose($"Count: {result.ArtikelCount}");
            foreach (var e in result.ArtikelErrorCount)
                Log.Verbose($"{e.Key}: {e.Value}");

            Log.Verbose("");
            Log.Verbose("---ArtikelBild---");
            Log.Verbose($"Count: {result.ArtikelBildCount}");
            foreach (var e in result.ArtikelBildErrorCount)
                Log.Verbose($"{e.Key}: {e.Value}");

            Log.Verbose("");
            Log.Verbose("---UArtikelBild---");
            Log.Verbose($"Count: {result.UArtikelBildCount}");
            foreach (var e in result.UArtikelBildErrorCount)
                Log.Verbose($"{e.Key}: {e.Value}");

            Log.Verbose("");
            Log.Verbose("Show? y/n");
            // A null from ReadLine at end of input becomes an empty string and counts as no. Any
            // answer containing a lowercase y counts as yes, so "yes" works but "Y" does not.
            if ((Console.ReadLine() ?? "").Contains("y"))
            {
                foreach (var e in result.ArtikelErrors)
                {
                    var artikel = e.Key;
                    var error = e.Value;
                    Log.Verbose("{0}: {1}", artikel, error);
                }
                foreach (var e in result.ArtikelBildErrors)
                {
                    var artikel = e.Key.Item1;
                    var artikelBild = e.Key.Item2;
                    var error = e.Value;
                    Log.Verbose("{0}/{1}: {2}", artikel, artikelBild, error);
                }
                foreach (var e in result.UArtikelBildErrors)
                {
                    var artikel = e.Key.Item1;
                    // The second key item is converted to an ArtikelBild before printing, unlike
                    // the ArtikelBild errors above, whose key already holds one.
                    var artikelBild = e.Key.Item2.ToSubArtikel<ArtikelBild>();
                    var error = e.Value;
                    Log.Verbose("{0}/{1}: {2}", artikel, artikelBild, error);
                }
            }

            Log.Verbose("");
            Log.Verbose("Delete? y/n");
            // Deletion is asked for separately, so it can be confirmed without first listing the
            // details.
            if ((Console.ReadLine() ?? "").Contains("y"))
                TaskDetectGhosts.Delete(unicorn, shop, result);
        }

        /// <summary>
        /// Expects the shop id as the first argument and, optionally, the exact text DELETE as the
        /// second. Every message goes to both the console and errors.log.
        /// </summary>
        public static void MainOld(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("ShopComparer [ShopId]");
                return;
            }

            var delete = false;
            if (args.Length > 1)
                delete = Equals(args[1], "DELETE");

            var artikelCount = 0L;
            var artikelBildCount = 0L;
            var artikelErrors = new Dictionary<string, long>();
            var artikelBildErrors = new Dictionary<string, long>();

            using (var writer = new StreamWriter("errors.log"))
            {
                // Flushing after each line keeps errors.log complete up to the last message, even
                // if the run stops partway.
                Action<string> log = msg =>
                {
                    Console.WriteLine(msg);
                    writer.WriteLine(msg);
                    writer.Flush();
                };

                DatabaseConnector.DoWith(unicorn =>
                {
                    // An id that fails to parse becomes -1 and is looked up like any other id.
                    var shop = UShop.GetShop(unicorn, args[0].CatchParseErrors<long>(long.Parse, -1));
                    if (shop != null)
                    {
                        log("Using " + shop);
                        var connector = MarketplaceConnectors.Create(shop);
                        connector.OnCreate();

                        connector.GetArtikel(artikel =>
                        {
                            var deleted = false;

                            artikelCount++;

                            // Progress is logged every 100 articles, for example at counts 100,
                            // 200 and 300.
                            if (artikelCount % 100 == 0)
                                log("Count: " + artikelCount);

                            string error = null;
                            // The return value tells whether the shop article was found in the
                            // database.
                            var isArtikel = UArtikel.UpdateFromShopId(unicorn, shop, artikel);
                            if (isArtikel)
                            {
                                // Flags the Artikel unless its status is Marketplaced (not
                                // retried after the marketplace's answer), or Uploaded without a
                                // pending Del action. The key is
                                // status/action, so counts group by that pair.
                                if ((artikel.Status != StatusValue.Marketplaced && artikel.Status != StatusValue.Uploaded) || artikel.Status != StatusValue.Marketplaced && artikel.Action == ActionValue.Del)
                                    error = artikel.Status + "/" + artikel.Action;
                            }
                            else
                            {
                                // An article the shop has but the database cannot match is counted
                                // under "missing".
                                error = "missing";
                            }
                            if (error != null)
                            {
                                log("{0} is not uploaded in database ({1})".F(artikel, error));
                                // Errors are tallied per reason string. Two articles that are both
                                // Uploaded/Del add 2 under the key "Uploaded/Del".
                                artikelErrors[error] = artikelErrors.Get(error, 0) + 1;

                                if (delete)
                                {
                                    try
                                    {
                                        connector.DeleteeArtikel(artikel,
                                            s => { log("Deleted {0} from shop".F(artikel)); },
                                            e => { log("Could not delete {0} from shop: {1}".F(artikel, e.ToArray().Implode("; "))); });

                                        // The database row is removed once the shop call returns,
                                        // whatever its callbacks reported. Only an exception skips
                                        // this step and leaves deleted false.
                                        UArtikel.Delete(unicorn, shop, artikel);
                                        deleted = true;
                                    }
                                    catch (Exception ex)
                                    {
                                        log("Could not delete {0}: {1}".F(artikel, ex.Message));
                                    }
                                }
                            }

                            // Images are checked even when their article was just deleted, so each
                            // image is still counted and classified.
                            foreach (var artikelBild in artikel.ArtikelBilder)
                            {
                                error = null;

                                artikelBildCount++;

                                // The first lookup matches the image together with its article.
                                // The second lookup matches the image alone, so an image that is
                                // found only without its article counts as "not mapped correctly".
                                if (UArtikel.UpdateFromShopId(unicorn, shop, artikel, artikelBild))
                                {
                                    // Uses the same status rule as for articles. For example,
                                    // Uploaded with no Del action is accepted, while Uploaded/Del
                                    // is counted under the key "Uploaded/Del".
                                    if ((artikelBild.Status != StatusValue.Marketplaced && artikelBild.Status != StatusValue.Uploaded) || artikelBild.Status != StatusValue.Marketplaced && artikelBild.Action == ActionValue.Del)
                                        error = artikelBild.Status + "/" + artikelBild.Action;
                                }
                                else if (UArtikel.UpdateFromShopId(unicorn, shop, artikelBild))
                                {
                                    error = "not mapped correctly";
                                }
                                else
                                {
                                    error = "missing";
                                }
                                if (error != null)
                                {
                                    log("{0} is not uploaded in database ({1})".F(artikelBild, error));
                                    artikelBildErrors[error] = artikelBildErrors.Get(error, 0) + 1;

                                    try
                                    {
                                        if (delete)
                                        {
                                            // When the whole article was already removed from the
                                            // shop, the per-image shop delete is skipped. The
                                            // image's database row is still removed below.
                                            if (!deleted)
                                                connector.DeleteeArtikelBild(artikel, artikelBild,
                                                    s => { log("Deleted {0} from shop".F(artikel)); },
                                                    e => { log("Could not delete {0} from shop: {1}".F(artikel, e.ToArray().Implode("; "))); });

                                            UArtikel.DeleteWithShopId(unicorn, shop, artikelBild);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        log("Could not delete {0}: {1}".F(artikelBild, ex.Message));
                                    }
                                }
                            }
                        }, false);
                    }
                    else
                    {
                        log("Shop " + args[0] + " not found");
                    }
                }, new UnicornLogin());

                // The summary is written after the database work ends, so the counts cover every
                // article the connector returned.
                log("");
                log("---Artikel---");
                log("{0}: {1}".F("Count", artikelCount));
                foreach (var err in artikelErrors)
                    log("{0}: {1}".F(err.Key, err.Value));

                log("");
                log("---ArtikelBild---");
                log("{0}: {1}".F("Count", artikelBildCount));
                foreach (var err in artikelBildErrors)
                    log("{0}: {1}".F(err.Key, err.Value));
            }

            // Waits for a line on the console before the program exits.
            Console.ReadLine();
        }
    }
}
