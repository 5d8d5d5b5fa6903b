/*
 * Prepares logistics exports and runs each active shop's logistics connector, using two databases:
 * unicorn, opened with the default UnicornLogin, and the shop's wawi database, opened inside it
 * with the shop's own access data. SetExportForWorkplace creates the export directories and widens
 * their access rights. For shops that consider the workstation, it creates export templates in the
 * wawi database once and links them to the shipping methods or logistics entries of allowed
 * providers, picking old or new tables by wawi version. DoWork loops over the active shops, and
 * HandleLogistican passes each recent shipment to a connector, turning reported errors into label
 * error texts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Logistican;
using Draderel.Scheduler.Executor;
using Draderel.Utils;
using Draderel.Wawi.JTL;
using NewTable = Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Table;
using Draderel.Wawi.JTL.Views;

namespace Draderel.Logistican
{
    public class TaskCheckLogistican : Task
    {
        private const string CurrentTaskName = "TaskCheckLogistican";

        /// <summary>
        /// Static and separate from DoWork. A failure in the directory step is logged as a warning
        /// and does not stop the template step that follows.
        /// </summary>
        public static void SetExportForWorkplace()
        {
            try
            {
                // GetDirectoryName returns null for a null or root path. That case is turned into
                // an ArgumentException naming the source property, which the catch below logs.
                var adressExportDirectory = Path.GetDirectoryName(TAdressExportVorlage.WawiExportPfad);
                var wmsExportDirectory = Path.GetDirectoryName(TExportVorlage.WmsExportPfad);
                if (adressExportDirectory == null)
                {
                    throw new ArgumentException("TAdressExportVorlage.WawiExportPfad");
                }
                if (wmsExportDirectory == null)
                {
                    throw new ArgumentException("TExportVorlage.WmsExportPfad");
                }
                // CreateDirectory also creates any missing parent folders; the Exists check only
                // skips the call when the folder is already there.
                if (!Directory.Exists(adressExportDirectory))
                {
                    Directory.CreateDirectory(adressExportDirectory);
                }
                if (!Directory.Exists(wmsExportDirectory))
                {
                    Directory.CreateDirectory(wmsExportDirectory);
                }
                // Rights are set only after both folders exist. A failure here is caught and
                // logged like a missing path.
                DirectoryUtils.GrandFullAccessToEveryone(adressExportDirectory);
                DirectoryUtils.GrandFullAccessToEveryone(wmsExportDirectory);
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
            try
            {
                // One outer unicorn connection serves all active shops. Each shop then opens its
                // own nested wawi connection.
                DatabaseConnector.DoWith(delegate (DatabaseConnector unicorn)
                {
                    foreach (var uShop in UShop.GetActiveLogistican(unicorn))
                    {
                        var shopSettings = ShopSettings.Load(unicorn, uShop);
                        // Shops without this setting get no templates and are skipped completely.
                        if (shopSettings.LogisticanConsiderWorkstation)
                        {
                            // A local wawi address gets the host of the unicorn login instead. For
                            // example, a unicorn instance "SRV\SQL1" gives "SRV", so
                            // "localhost\WAWI" becomes "SRV\WAWI". The test lowercases the text,
                            // but Replace matches only the lowercase spellings.
                            if (shopSettings.JtlAccess.Instance.ToLower().Contains("localhost") || shopSettings.JtlAccess.Instance.ToLower().Contains("127.0.0.1"))
                            {
                                var instance = new UnicornLogin().Instance;
                                if (instance.Contains("\\"))
                                {
                                    // Keeps only the text before the first backslash, so just the
                                    // host is put into the shop's address.
                                    instance = instance.Substring(0, instance.IndexOf("\\"));
                                }
                                shopSettings.JtlAccess.Instance = shopSettings.JtlAccess.Instance.Replace("localhost", instance);
                                shopSettings.JtlAccess.Instance = shopSettings.JtlAccess.Instance.Replace("127.0.0.1", instance);
                            }
                            // Exceptions inside this block are logged per shop, so one failing
                            // shop does not end the loop over the others.
                            DatabaseConnector.DoWith(delegate (DatabaseConnector wawi)
                            {
                                try
                                {
                                    // Wawi versions below JtlConnector.MinVersion use the
                                    // TAdressExportVorlage and TExportVorlage tables; newer ones
                                    // use NewTable.TVersandExportVorlage. Both branches act only
                                    // when no template exists yet, so repeated runs add no second
                                    // template.
                                    if (TVersion.GetVersion(wawi, uShop) < JtlConnector.MinVersion)
                                    {
                                        if (!TAdressExportVorlage.VorlageExists(wawi))
                                        {
                                            var adressExportVorlageId = TAdressExportVorlage.AddVorlage(wawi);
                                            // Resolves the shop's configured names to provider
                                            // objects and drops names that resolve to null. Later
                                            // matching compares provider Name values, not the
                                            // configured strings.
                                            var allowedLogistiker = new List<ILogistiker>();
                                            foreach (var warehouseUser in shopSettings.LogisticanAllowedLogistiker)
                                            {
                                                var logistiker = LogistikerUtils.GetLogistiker(uShop, warehouseUser);
                                                if (logistiker != null)
                                                {
                                                    allowedLogistiker.Add(logistiker);
                                                }
                                            }
                                            // For each logistics entry with an allowed provider,
                                            // every shipping method whose Logistik column holds
                                            // that entry's id gets the new address template id.
                                            // The id is converted to int for that column.
                                            foreach (var tLogistik in wawi.Select<TLogistik>().Execute())
                                            {
                                                var logistiker = LogistikerUtils.GetLogistiker(uShop, tLogistik.Name);
                                                if (logistiker != null && allowedLogistiker.Any(p => p.Name.Equals(logistiker.Name)))
                                                {
                                                    foreach (var tVersandart in wawi.Select<TVersandart>().Where(TVersandart.Columns.Logistik, tLogistik.Id, false).Execute())
                                                    {
                                                        tVersandart.AdressExportVorlage = Convert.ToInt32(adressExportVorlageId);
                                                        wawi.Save(tVersandart);
                                                    }
                                                }
                                            }
                                            // The second template goes on the logistics entries
                                            // themselves. The allowed list is built again in the
                                            // same way before it is used.
                                            var exportVorlageId = TExportVorlage.AddVorlage(wawi);
                                            var allowedLogistiker2 = new List<ILogistiker>();
                                            foreach (var warehouseUser in shopSettings.LogisticanAllowedLogistiker)
                                            {
                                                var logistiker = LogistikerUtils.GetLogistiker(uShop, warehouseUser);
                                                if (logistiker != null)
                                                {
                                                    allowedLogistiker2.Add(logistiker);
                                                }
                                            }
                                            foreach (var tLogistik in wawi.Select<TLogistik>().Execute())
                                            {
                                                var logistiker = LogistikerUtils.GetLogistiker(uShop, tLogistik.Name);
                                                if (logistiker != null && allowedLogistiker2.Any(p => p.Name.Equals(logistiker.Name)))
                                                {
                                                    tLogistik.ExportVorlage = Convert.ToInt32(exportVorlageId);
                                                    wawi.Save(tLogistik);
                                                    // Called after the save and given only the entry's
                                                    // id.
                                                    TExportVorlage.SetWmsExportXmlSetting(tLogistik.Id);
                                                }
                                            }
                                        }
                                    }
                                    else if (!NewTable.TVersandExportVorlage.VorlageExists(wawi))
                                    {
                                        // Newer versions: each shipping method resolves its
                                        // provider itself. Matching methods get the shipment data
                                        // template id.
                                        var versandExportVorlageId = NewTable.TVersandExportVorlage.AddVorlage(wawi);
                                        var allowedLogistiker = new List<ILogistiker>();
                                        foreach (var warehouseUser in shopSettings.LogisticanAllowedLogistiker)
                                        {
                                            var logistiker = LogistikerUtils.GetLogistiker(uShop, warehouseUser);
                                            if (logistiker != null)
                                            {
                                                allowedLogistiker.Add(logistiker);
                                            }
                                        }
                                        foreach (var tversandart in wawi.Select<NewTable.TVersandart>().Execute())
                                        {
                                            var logistiker = tversandart.GetLogistiker(uShop);
                                            if (logistiker != null && allowedLogistiker.Any(p => p.Name.Equals(logistiker.Name)))
                                            {
                                                tversandart.VersanddatenExportVorlage = Convert.ToInt32(versandExportVorlageId);
                                                wawi.Save(tversandart);
                                            }
                                        }
                                    }
                                }
                                catch (Exception e)
                                {
                                    Log.Warning(e);
                                }
                            }, shopSettings.JtlAccess);
                        }
                    }
                }, new UnicornLogin());
            }
            catch (ThreadAbortException)
            {
                // A caught ThreadAbortException is raised again at the end of the catch unless
                // ResetAbort is called. Resetting lets the method return normally, while an
                // interrupt is simply swallowed.
                Thread.ResetAbort();
            }
            catch (ThreadInterruptedException)
            {

            }
            catch (DatabaseException e)
            {
                // DatabaseException is caught ahead of the general catch, so connection failures
                // log as errors and everything else logs through Wtf.
                Log.Error("Could not connect to unicorn database");
                Log.Error(e);
            }
            catch (Exception e)
            {
                Log.Wtf("Could not connect to unicorn/licence database");
                Log.Wtf(e);
            }
        }

        /// <summary>
        /// Returns 0 whether the run succeeded, was aborted or failed; failures show up only in the
        /// log.
        /// </summary>
        protected override int DoWork()
        {
            try
            {
                // Shops are handled one after another on one unicorn connection. HandleLogistican
                // catches its own non-thread exceptions, so one shop failing does not stop the
                // rest.
                DatabaseConnector.DoWith(delegate (DatabaseConnector unicorn)
                {
                    foreach (var uShop in UShop.GetActiveLogistican(unicorn))
                    {
                        Log.ReleaseVerbose("Handle logistican {0}", uShop.Name);
                        HandleLogistican(unicorn, uShop);
                    }
                }, new UnicornLogin());
            }
            catch (ThreadAbortException)
            {
                // HandleLogistican rethrows abort and interrupt, so they land here and end the
                // whole shop loop. The abort is reset so the thread can return 0 normally.
                Thread.ResetAbort();
                return 0;
            }
            catch (ThreadInterruptedException)
            {
                return 0;
            }
            catch (DatabaseException e)
            {
                Log.Error("Could not connect to unicorn database");
                Log.Error(e);
            }
            catch (Exception e)
            {
                Log.Wtf("Could not connect to unicorn/licence database");
                Log.Wtf(e);
            }
            return 0;
        }

        public override void OnCreate()
        {
            Log.Verbose("TaskCheckLogistican.OnCreate()");
        }

        public override void OnDestroy()
        {
            Log.Verbose("TaskCheckLogistican.OnDestroy()");
        }

        /// <summary>
        /// Handles one shop per call. It rewrites a local address as SetExportForWorkplace does,
        /// but without checking the workstation setting, then runs a newly created connector over
        /// recent shipments.
        /// </summary>
        private void HandleLogistican(DatabaseConnector unicorn, UShop shop)
        {
            try
            {
                var shopSettings = ShopSettings.Load(unicorn, shop);
                if (shopSettings.JtlAccess.Instance.ToLower().Contains("localhost") || shopSettings.JtlAccess.Instance.ToLower().Contains("127.0.0.1"))
                {
                    var instance = new UnicornLogin().Instance;
                    if (instance.Contains("\\"))
                    {
                        instance = instance.Substring(0, instance.IndexOf("\\"));
                    }
                    Log.ReleaseVerbose("logistican is local, unicorn instance is: {0}", instance);
                    shopSettings.JtlAccess.Instance = shopSettings.JtlAccess.Instance.Replace("localhost", instance);
                    shopSettings.JtlAccess.Instance = shopSettings.JtlAccess.Instance.Replace("127.0.0.1", instance);
                    Log.ReleaseVerbose("jtlaccess instance is: {0}", shopSettings.JtlAccess.Instance);
                }
                DatabaseConnector.DoWith(delegate (DatabaseConnector wawi)
                {
                    // A new connector is created and its OnCreate called for each shop on every
                    // run.
                    var logisticanConnector = LogisticanConnectors.Create(shop);
                    logisticanConnector.OnCreate();
                    try
                    {
                        // Window in minutes handed to GetOfLastMinutes. Shipments outside it are
                        // not looked at in this run.
                        var minutes = 10;
                        foreach (var tversand in NewTable.TVersand.GetOfLastMinutes(wawi, minutes))
                        {
                            var versandInfo = tversand.ToVersandInfo(wawi);
                            // Checked for each shipment after it is converted and before the
                            // connector gets it, so a stop request takes effect between shipments.
                            CheckForInterruptFlag();
                            // The first callback runs on success and removes the shipment's
                            // VChangeCache entry. The second gets a list of errors to turn into
                            // label texts.
                            logisticanConnector.DoWork(versandInfo, delegate (object o)
                            {
                                VChangeCache.Delete(wawi, versandInfo);
                            }, delegate (List<ItemError> errors)
                            {
                                // Each known error writes a fixed German text for the order's
                                // WawiId, and errors no check matches fall back to their own
                                // Message. When several errors arrive, SetError is called once for
                                // each.
                                foreach (var itemError in errors)
                                {
                                    // Reset for each error, so the fallback below applies only to
                                    // an error that matched none of the checks.
                                    var errorSet = false;
                                    if (itemError == ItemError.Logistican.BestellungNotFound)
                                    {
                                        ULabel.SetError(unicorn, shop, versandInfo.WawiId, "Die Bestellung wurde nicht gefunden.");
                                        errorSet = true;
                                    }
                                    if (itemError == ItemError.Logistican.LabelAlreadyInProcess)
                                    {
                                        // Leaves the whole callback: the remaining errors are not
                                        // handled and the VChangeCache entry stays for this
                                        // shipment.
                                        return;
                                    }
                                    if (itemError == ItemError.Logistican.LieferadresseNotFound)
                                    {
                                        ULabel.SetError(unicorn, shop, versandInfo.WawiId, "Die Lieferadresse wurde nicht gefunden.");
                                        errorSet = true;
                                    }
                                    if (itemError == ItemError.Logistican.LieferscheinNotFound)
                                    {
                                        ULabel.SetError(unicorn, shop, versandInfo.WawiId, "Der Lieferschein wurde nicht gefunden.");
                                        errorSet = true;
                                    }
                                    if (itemError == ItemError.Logistican.LogistikerNotAllowed)
                                    {
                                        ULabel.SetError(unicorn, shop, versandInfo.WawiId, "Der Logistiker ist für diesen Connector nicht freigeschaltet.");
                                        errorSet = true;
                                    }
                                    if (itemError == ItemError.Logistican.LogistikerNotFound)
                                    {
                                        ULabel.SetError(unicorn, shop, versandInfo.WawiId, "Der Logistiker wird von unicorn 2 nicht unterstützt.");
                                        errorSet = true;
                                    }
                                    if (itemError == ItemError.Logistican.LogistikerNotSupported)
                                    {
                                        ULabel.SetError(unicorn, shop, versandInfo.WawiId, "Der Logistiker wird von diesem Connector nicht unterstützt.");
                                        errorSet = true;
                                    }
                                    if (itemError == ItemError.Logistican.UnknownLogisticanError)
                                    {
                                        // This case passes a null text instead of a message.
                                        ULabel.SetError(unicorn, shop, versandInfo.WawiId, null);
                                        errorSet = true;
                                    }
                                    if (itemError == ItemError.Logistican.VersandArtNotFound)
                                    {
                                        ULabel.SetError(unicorn, shop, versandInfo.WawiId, "Die Versandart wurde nicht gefunden.");
                                        errorSet = true;
                                    }
                                    if (itemError == ItemError.Logistican.VersandNotFound)
                                    {
                                        ULabel.SetError(unicorn, shop, versandInfo.WawiId, "Der Versand wurde nicht gefunden.");
                                        errorSet = true;
                                    }
                                    if (itemError == ItemError.Logistican.ParcelNotFound)
                                    {
                                        ULabel.SetError(unicorn, shop, versandInfo.WawiId, "Es wurde keine Paketgröße definiert.");
                                        errorSet = true;
                                    }
                                    if (itemError == ItemError.Logistican.WrongWorkstation)
                                    {
                                        // Removes the in-process mark instead of setting an error.
                                        // It then leaves the callback and keeps the cache entry,
                                        // as the in-process case does.
                                        ULabel.RemoveInProcess(unicorn, shop, versandInfo.WawiId, null);
                                        return;
                                    }
                                    if (!errorSet)
                                    {
                                        ULabel.SetError(unicorn, shop, versandInfo.WawiId, itemError.Message);
                                    }
                                }
                                // Reached only when no error returned early. The cache entry is
                                // then removed, just as on success.
                                VChangeCache.Delete(wawi, versandInfo);
                            });
                        }
                    }
                    catch (Exception e)
                    {
                        // Any exception while listing, converting or handing over shipments ends
                        // this shop's run with a warning. Shipments not yet reached are handled
                        // only if a later run still finds them inside the window.
                        Log.Warning(e);
                    }
                }, shopSettings.JtlAccess);
            }
            catch (ThreadAbortException)
            {
                // Rethrown so DoWork handles abort and interrupt and stops processing further
                // shops. Catching them here keeps them out of the general catch below.
                throw;
            }
            catch (ThreadInterruptedException)
            {
                throw;
            }
            catch (DatabaseException e)
            {
                Log.Error("Could not connect to unicorn database");
                Log.Error(e);
            }
            catch (Exception e)
            {
                Log.Wtf("Could not connect to unicorn/licence database");
                Log.Wtf(e);
            }
        }
    }
}
