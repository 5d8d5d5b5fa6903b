/*
 * Watches each shop's merchandise-system (Wawi) database version and its marketplace and Wawi
 * credentials, and deactivates a shop after repeated failures and reactivates it once its checks
 * pass again. Each check keeps a failure counter and a "was active before" flag in the shop's
 * ShopSettings. The counter starts a streak, fires an action at fixed counts (an updater run, then
 * deactivation with a GUI notification and a warning mail) and returns to zero on success. The
 * public-facing entry points skip all work while LicenceActive is false and run their per-shop
 * logic through ForEachShop. Each pass ends by saving the ShopSettings through
 * SettingsConnector.SaveSettings, which is how the counters carry over to the next run.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Licence;
using Draderel.Marketplace.Api;
using Draderel.Scheduler;
using Draderel.Utils;
using Version = System.Version;

namespace Draderel.Core.Service
{
    public partial class CoreService : ServiceExpander
    {
        /// <summary>
        /// Runs the version check inside a Wawi connection opened with the shop's JtlAccess. It
        /// counts consecutive failed checks while the shop is active: at the 2nd failure it may
        /// start the updater, and at the 6th it deactivates the shop. Once deactivated, the early
        /// return on an inactive shop freezes the counter at 6. The next passing check then sees a
        /// non-zero count, resets it and reactivates the shop if both credential checks also pass.
        /// </summary>
        private void CheckWawiVersion(DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings)
        {
            // Any exception from opening the connection or from the callback is only logged, and
            // in that case the settings are not saved.
            try
            {
                DatabaseConnector.DoWith(wawi =>
                {
                    if (Wawi.JTL.Table.TVersion.CheckWawiVersion(wawi))
                    {
                        // A passing check with no open failure streak changes nothing, so it
                        // returns without writing the settings.
                        if (shopSettings.WawiVersionFailureCount == 0)
                        {
                            return;
                        }
                        shopSettings.WawiVersionFailureCount = 0;
                        // The && chain short-circuits, so the credential checks only run for a
                        // shop that this version path may reactivate. A shop that was already
                        // inactive before the streak began stays inactive.
                        if (!shopSettings.ShopAktiv && shopSettings.VersionFailureShopWasActiveBefore && CheckMarketCredentials(shop, shopSettings) && CheckWawiCredentials(shopSettings))
                        {
                            shopSettings.ShopAktiv = true;
                        }
                        SettingsConnector.SaveSettings(unicorn, "CoreService.CheckWawiVersions()", shop, shopSettings);
                        return;
                    }

                    // A failing check on an inactive shop neither counts nor saves. This keeps a
                    // shop that was disabled elsewhere from collecting a streak here.
                    if (!shopSettings.ShopAktiv)
                    {
                        return;
                    }
                    if (shopSettings.WawiVersionFailureCount == 0)
                    {
                        // ShopAktiv is true at this point because of the return above, so this
                        // records the shop's state at the start of a new failure streak. Later
                        // failures in the same streak leave it alone.
                        shopSettings.VersionFailureShopWasActiveBefore = shopSettings.ShopAktiv;
                    }

                    ++shopSettings.WawiVersionFailureCount;
                    if (shopSettings.VersionFailureShopWasActiveBefore)
                    {
                        // Work is done only at failures 2 and 6. Every other failing pass just
                        // bumps the counter and saves it.
                        if (shopSettings.WawiVersionFailureCount == 2 || shopSettings.WawiVersionFailureCount == 6)
                        {
                            // Random.Next(1, 120) excludes 120, so this blocks the calling thread
                            // for 1 to 119 whole seconds before querying the version data.
                            Thread.Sleep((new Random()).Next(1, 120) * 1000);
                            Version minUniVersion = null;
                            Version maxUniVersion = null;
                            Wawi.JTL.Views.VUnhandledWawiVersionUpdate unhandledWawiUpdate = null;
                            // The version lookup has its own catch, so a lookup failure still lets
                            // the deactivation at count 6 go ahead. In that case the mail gets
                            // null for the unhandled update and the maximum version.
                            try
                            {
                                var wawiVersion = Wawi.JTL.Table.TVersion.GetVersion(wawi, shop);
                                unhandledWawiUpdate = Wawi.JTL.Views.VUnhandledWawiVersionUpdate.GetUnhandled(wawi);
                                if (wawiVersion != null)
                                {
                                    // The installed Wawi version is mapped to a pair of versions
                                    // of this service. "minVersion" is the lowest release that
                                    // supports that Wawi version, as the comparison below uses it.
                                    var uniVersions = VersionUtils.GetUnicornVersion(wawiVersion);
                                    if (uniVersions != null)
                                    {
                                        minUniVersion = uniVersions.Get("minVersion");
                                        maxUniVersion = uniVersions.Get("maxVersion");
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                Log.Warning(e);
                            }

                            if (shopSettings.WawiVersionFailureCount == 2)
                            {
                                // The updater starts only when the database reports an unhandled
                                // Wawi update and the running Standardversion is older than the
                                // required minimum. For example, with minVersion 2.5 and
                                // Standardversion 2.3 it runs, and with 2.5 against 2.5 it does
                                // not.
                                if (unhandledWawiUpdate != null && minUniVersion != null && VersionUtils.Standardversion < minUniVersion)
                                {
                                    UnicornEnvironment.RunLocalTemp(true, "Updater.exe");
                                }
                            }

                            else if (shopSettings.WawiVersionFailureCount == 6)
                            {
                                // Deactivation comes before the notification and the mail, and the
                                // save below persists ShopAktiv = false together with the counter
                                // value 6.
                                shopSettings.ShopAktiv = false;

                                ApplicationSettings.SetGuiNotification(string.Format("Shop {0}(Marktplatz: {1}) wurde deaktivert,\r\nda die Wawi Version unpassend ist.", shop.Name, shop.Marketplace));

                                Mailer.FertigeMails.SendWawiZuAltMail(ApplicationSettings.Load().MailWarningMail, CoreService.LicenceMail,
                                    shop.Marketplace.ToString(), shop.Name, unhandledWawiUpdate?.Version, unhandledWawiUpdate?.InstallationDate,
                                    VersionUtils.Standardversion.ToString(), maxUniVersion?.ToString());
                            }
                        }
                    }
                    
                    // Reached on every failing pass of an active shop, so the incremented counter
                    // is saved even when no action fired.
                    SettingsConnector.SaveSettings(unicorn, "CoreService.CheckWawiVersions()", shop, shopSettings);
                }, shopSettings.JtlAccess);
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Entry point for the API-based version check. It does nothing while the licence is
        /// inactive, and otherwise runs the per-shop overload for every shop under the label
        /// "CheckWawiVersion".
        /// </summary>
        private void CheckWawiApiVersion()
        {
            if (!LicenceActive)
            {
                return;
            }
            ForEachShop("CheckWawiVersion", (unicorn, shop, shopSettings) => CheckWawiApiVersion(unicorn, shop, shopSettings));
        }

        /// <summary>
        /// Decides between two paths. A shop that this check itself deactivated (inactive, flag
        /// set, count at least 8) is only watched for recovery. Any other shop is compared against
        /// an unhandled Wawi update. A mismatch on an active shop builds a streak: the updater may
        /// run at count 2 and deactivation happens at count 8. Every path that does not throw ends
        /// by saving the settings.
        /// </summary>
        private void CheckWawiApiVersion(DatabaseConnector unicorn, UShop shop, ShopSettings shopSettings)
        {
            try
            {
                // This random 1 to 119 second pause runs for every shop on every call before any
                // database access, so a pass over many shops can take minutes.
                Thread.Sleep((new Random()).Next(1, 120) * 1000);
                Version minUniVersion = null;
                Version maxUniVersion = null;
                Wawi.JTL.Views.VUnhandledWawiVersionUpdate unhandledWawiUpdate = null;

                // With the shop off after 8 failures, the counter no longer moves: the mismatch
                // branch below requires ShopAktiv. Recovery therefore depends only on the
                // supported range catching up.
                if (!shopSettings.ShopAktiv && shopSettings.APIVersionFailureShopWasActiveBefore && shopSettings.APIWawiVersionFailureCount >= 8)
                {
                    try
                    {
                        // The recovery path reads only the installed version and not the
                        // unhandled-update row. It uses DoWith with JtlAccess, whereas the other
                        // path uses DoWithWawi.
                        DatabaseConnector.DoWith(wawi =>
                        {
                            var wawiVersion = Wawi.JTL.Table.TVersion.GetVersion(wawi, shop);

                            if (wawiVersion != null)
                            {
                                var uniVersions = VersionUtils.GetUnicornVersion(wawiVersion);
                                if (uniVersions != null)
                                {
                                    minUniVersion = uniVersions.Get("minVersion");
                                    maxUniVersion = uniVersions.Get("maxVersion");
                                }
                            }
                        }, shopSettings.JtlAccess);
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }

                    // Recovery needs both range bounds and a running Standardversion at or above
                    // minVersion. The upper bound is not compared with anything here.
                    if (minUniVersion != null && maxUniVersion != null && minUniVersion <= VersionUtils.Standardversion)
                    {
                        try
                        {
                            // Marks the pending Wawi update as handled before reactivation, so the
                            // mismatch branch does not pick it up again on the next pass.
                            DatabaseConnector.DoWithWawi(unicorn, shop, Wawi.JTL.Views.VUnhandledWawiVersionUpdate.SetHandled);
                        }
                        catch (Exception e)
                        {
                            Log.Warning(e);
                        }

                        // Reactivation also needs both credential checks to pass. The counter is
                        // reset either way, which takes the shop out of the recovery branch. A
                        // shop that stays inactive then falls into the else path, and there a
                        // mismatch is ignored because ShopAktiv is false.
                        if (shopSettings.APIWawiVersionFailureCount > 0 && shopSettings.APIVersionFailureShopWasActiveBefore &&
                            CheckMarketCredentials(shop, shopSettings) && CheckWawiCredentials(shopSettings))
                        {
                            shopSettings.ShopAktiv = true;
                        }
                        shopSettings.APIWawiVersionFailureCount = 0;
                    }
                }
                else
                {

                    try
                    {
                        Version wawiVersion = null;
                        // The installed version and the unhandled update are read in one
                        // connection. Either can stay null if the lookup finds nothing or throws.
                        DatabaseConnector.DoWithWawi(unicorn, shop, wawi =>
                        {
                            wawiVersion = Wawi.JTL.Table.TVersion.GetVersion(wawi, shop);
                            unhandledWawiUpdate = Wawi.JTL.Views.VUnhandledWawiVersionUpdate.GetUnhandled(wawi);
                        });

                        // The version range is only resolved when an unhandled update exists.
                        // Without one, nothing below changes the settings and they are saved
                        // unchanged.
                        if (unhandledWawiUpdate != null && wawiVersion != null)
                        {
                            var uniVersions = VersionUtils.GetUnicornVersion(wawiVersion);
                            if (uniVersions != null)
                            {
                                minUniVersion = uniVersions.Get("minVersion");
                                maxUniVersion = uniVersions.Get("maxVersion");
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                    }

                    // All three values must be present to judge the update. A missing bound leaves
                    // the counter and the shop state as they were.
                    if (unhandledWawiUpdate != null && minUniVersion != null && maxUniVersion != null)
                    {
                        Log.Info("Find wawi update to version {0} (installed on {1}) for shop {2}", unhandledWawiUpdate.Version,
                            unhandledWawiUpdate.InstallationDate.ToString("dd.MM.yyyy HH:mm:ss"), shop);

                        Log.Info("Now check if unicorn 2 (version {0}) is ready for this wawi version", VersionUtils.Standardversion);
                        // Example: with minVersion 2.4 and Standardversion 2.4 the update counts
                        // as supported. It is marked handled, and any open streak is closed.
                        if (minUniVersion <= VersionUtils.Standardversion)
                        {
                            Log.Info("Good news! unicorn 2 version: {0} is ready for wawi version: {1}", VersionUtils.Standardversion, unhandledWawiUpdate.Version);

                            try
                            {
                                DatabaseConnector.DoWithWawi(unicorn, shop, Wawi.JTL.Views.VUnhandledWawiVersionUpdate.SetHandled);
                            }
                            catch (Exception e)
                            {
                                Log.Warning(e);
                            }

                            // The count > 0 test limits reactivation to shops that are recovering
                            // from a streak on this path. A successful check with no streak leaves
                            // ShopAktiv alone.
                            if (shopSettings.APIWawiVersionFailureCount > 0 && shopSettings.APIVersionFailureShopWasActiveBefore && 
                                CheckMarketCredentials(shop, shopSettings) && CheckWawiCredentials(shopSettings))
                            {
                                shopSettings.ShopAktiv = true;
                            }
                            shopSettings.APIWawiVersionFailureCount = 0;
                        }

                        else if (shopSettings.ShopAktiv)
                        {
                            if (shopSettings.APIWawiVersionFailureCount == 0)
                            {
                                shopSettings.APIVersionFailureShopWasActiveBefore = shopSettings.ShopAktiv;
                            }

                            ++shopSettings.APIWawiVersionFailureCount;
                            // Counts 1, 3 to 7, and 9 and above only increment. Count 2 may start
                            // the updater, and count 8 deactivates the shop. From then on the
                            // recovery branch applies, because the shop is off, the flag is set
                            // and the count is at least 8.
                            if (shopSettings.APIWawiVersionFailureCount == 2)
                            {
                                // Unlike the first version check, the streak flag is tested here
                                // for each action separately. minUniVersion is non-null because of
                                // the enclosing condition.
                                if (shopSettings.APIVersionFailureShopWasActiveBefore && VersionUtils.Standardversion < minUniVersion)
                                {
                                    UnicornEnvironment.RunLocalTemp(true, "Updater.exe");
                                }
                            }

                            else if (shopSettings.APIWawiVersionFailureCount == 8 && shopSettings.APIVersionFailureShopWasActiveBefore)
                            {
                                shopSettings.ShopAktiv = false;

                                ApplicationSettings.SetGuiNotification(string.Format("Shop {0}(Marktplatz: {1}) wurde deaktivert,\r\nda die Wawi Version unpassend ist.", shop.Name, shop.Marketplace));

                                Mailer.FertigeMails.SendWawiZuAltMail(ApplicationSettings.Load().MailWarningMail, CoreService.LicenceMail,
                                    shop.Marketplace.ToString(), shop.Name, unhandledWawiUpdate?.Version, unhandledWawiUpdate?.InstallationDate,
                                    VersionUtils.Standardversion.ToString(), maxUniVersion.ToString());
                            }
                        }
                    }
                }

                // The context label passed here differs from the method name and only identifies
                // the caller to SaveSettings.
                SettingsConnector.SaveSettings(unicorn, "CoreService.UnhandledWawiUpdate()", shop, shopSettings);
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
        }

        /// <summary>
        /// Checks each shop's marketplace login and runs a streak of up to 12 failures. After 12 it
        /// may deactivate the shop, shows a GUI notification and mails a German warning with fix-up
        /// instructions. A later success resets the counter and reactivates the shop if the Wawi
        /// credentials and Wawi version also pass.
        /// </summary>
        private void CheckMarketCredentials()
        {
            if (!LicenceActive)
            {
                return;
            }

            // Application settings are loaded once, before the loop, on their own connection. If
            // loading fails, the value stays null, which means deactivation is allowed and the
            // mail goes to LicenceMail.
            ApplicationSettings appSettingsTemp = null;

            try
            {
                using (var unicorn = new DatabaseConnector(UnicornLogin))
                {
                    appSettingsTemp = ApplicationSettings.Load(unicorn);
                }
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }

            ForEachShop("CheckMarketCredentials", (unicorn, shop, shopSettings) =>
            {
                try
                {
                    if (CheckMarketCredentials(shop, shopSettings))
                    {
                        if (shopSettings.MarketCredentialFailureCount > 0)
                        {
                            // CredentialFailureShopWasActiveBefore is the same flag used by
                            // CheckCredentials, so a streak started by either credential check
                            // decides whether a shop may come back on here.
                            if (shopSettings.CredentialFailureShopWasActiveBefore && CheckWawiCredentials(shopSettings) && CheckWawiVersion(unicorn, shopSettings))
                            {
                                shopSettings.ShopAktiv = true;
                            }
                        }
                        // The reset happens on every success. This ends the streak even when the
                        // shop is not switched back on.
                        shopSettings.MarketCredentialFailureCount = 0;
                    }
                    else if (shopSettings.ShopAktiv)
                    {
                        if (shopSettings.MarketCredentialFailureCount == 0)
                        {
                            shopSettings.CredentialFailureShopWasActiveBefore = shopSettings.ShopAktiv;
                        }

                        ++shopSettings.MarketCredentialFailureCount;
                        // The actions fire only at exactly 12. If the shop stays active because
                        // the flag below forbids deactivation, the counter keeps rising past 12
                        // and the notification and mail are not repeated. If the shop is turned
                        // off, later failures leave the counter at 12 because ShopAktiv is false.
                        if (shopSettings.MarketCredentialFailureCount == 12 && shopSettings.CredentialFailureShopWasActiveBefore)
                        {
                            // Eine Deaktivierung des Shops wird nur dann durchgeführt, wenn das Flag gesetzt ist.                                 
                            if (appSettingsTemp == null || appSettingsTemp.AllowShopInactiveOnWrongCredentials)
                            {
                                shopSettings.ShopAktiv = false;
                            }

                            ApplicationSettings.SetGuiNotification(string.Format("Shop {0}(Marktplatz: {1}) wurde deaktivert,\r\nda wiederholt keine Verbindung zum Marktplatz hergestellt werden konnte.",
                                shop.Name, shop.Marketplace));

                            // The plain-text body contains the salutation and the closing lines.
                            // The HTML body below leaves them out, because the salutation is
                            // passed to GenerateHtmlFromTemplate separately.
                            string textPlain = string.Empty;
                            {
                                var textPlainBuilder = new System.Text.StringBuilder();
                                textPlainBuilder.AppendLine("Sehr geehrter Anwender, sehr geehrte Anwenderin,");
                                textPlainBuilder.AppendLine(string.Format(string.Empty));
                                textPlainBuilder.AppendLine("wir möchten Sie hiermit informieren, dass unicorn 2 innerhalb der letzten 6 Stunden");
                                textPlainBuilder.AppendLine("für den nachfolgenden Marktplatzshop keine Verbindung zum Marktplatz herstellen konnte:");
                                textPlainBuilder.AppendLine(string.Format(string.Empty));
                                textPlainBuilder.AppendLine(string.Format("Marktplatz: {0}, Shop: {1}", shop.Marketplace, shop.Name));
                                textPlainBuilder.AppendLine(string.Format(string.Empty));
                                textPlainBuilder.AppendLine("Um den betroffenen Marktplatzshop weiterhin mit unicorn 2 abgleichen zu können,");
                                textPlainBuilder.AppendLine("öffnen Sie die unicorn 2 Konfigurationsoberfläche, wählen den betroffenen Marktplatzshop links");
                                textPlainBuilder.AppendLine("im Menü aus, klicken oben auf \"Marktplatz Zugang\" und geben die korrekten Marktplatz Zugangsdaten ein.");
                                textPlainBuilder.AppendLine(string.Format(string.Empty));

                                textPlainBuilder.AppendLine("Hinweis: Bitte prüfen Sie auch Ihre Internetverbindung,");
                                textPlainBuilder.AppendLine("bzw. Firewalleinstellungen im Router, Windows, etc. Evtl. benötigte Freigaben für die Firewall");
                                textPlainBuilder.AppendLine("finden Sie unter help.vendor.example/firewall");
                                textPlainBuilder.AppendLine(string.Format(string.Empty));
                                textPlainBuilder.AppendLine("Mit freundlichen Grüßen");
                                textPlainBuilder.AppendLine("und den besten Wünschen,");
                                textPlainBuilder.AppendLine(string.Format(string.Empty));
                                textPlainBuilder.AppendLine("Beispielfirma");

                                textPlain = textPlainBuilder.ToString();
                            }

                            string bodyHtml = string.Empty;
                            {
                                var htmlBuilder = new System.Text.StringBuilder();

                                htmlBuilder.AppendLine("wir möchten Sie hiermit informieren, dass unicorn 2 innerhalb der letzten 6 Stunden für den nachfolgenden Marktplatzshop keine Verbindung zum Marktplatz herstellen konnte:<br><br>");
                                htmlBuilder.AppendLine(string.Format("Marktplatz: {0}, Shop: {1}<br><br>", shop.Marketplace, shop.Name));
                                htmlBuilder.AppendLine("Um den betroffenen Marktplatzshop weiterhin mit unicorn 2 abgleichen zu können, öffnen Sie die unicorn 2 Konfigurationsoberfläche, wählen den betroffenen Marktplatzshop links im Menü aus, klicken oben auf \"Marktplatz Zugang\" und geben die korrekten Marktplatz Zugangsdaten ein.<br><br>");
                                htmlBuilder.AppendLine("Hinweis: Bitte prüfen Sie auch Ihre Internetverbindung, bzw. Firewalleinstellungen im Router, Windows, etc.<br>");
                                htmlBuilder.AppendLine("Evtl. benötigte Freigaben für die Firewall finden Sie unter <a href=\"http://help.vendor.example/firewall\">help.vendor.example/firewall</a>");

                                bodyHtml = htmlBuilder.ToString();
                            }

                            var emails = new List<string>();

                            if (appSettingsTemp != null)
                            {
                                if (appSettingsTemp.MailWarningMail.Contains(";"))
                                {
                                    var mails = appSettingsTemp.MailWarningMail.Split(';');
                                    foreach (var m in mails)
                                    {
                                        if (m.Contains("@"))
                                        {
                                            emails.Add(m.Replace(";", string.Empty).Trim());
                                        }
                                    }
                                }
                                else if (appSettingsTemp.MailWarningMail.Trim().HasContent() && appSettingsTemp.MailWarningMail.Contains("@"))
                                {
                                    emails.Add(appSettingsTemp.MailWarningMail);
                                }
                                else
                                {
                                    emails.Add(LicenceMail);
                                }
                            }
                            else
                            {
                                emails.Add(LicenceMail);
                            }


                            // The list can only be empty in the split case when no piece contains
                            // '@'. No mail is sent then, but the settings are still saved.
                            if (emails.Count > 0)
                            {
                                // Only the recipients, the subject and the plain text vary per
                                // shop. The sender and the mail server settings are fixed values.
                                var mailer = new Mailer
                                {
                                    from = @"noreply@vendor.example",
                                    to = emails,
                                    subject = string.Format("unicorn 2 - Zugangsdaten falsch für Marktplatz: {0}, Shop: {1}", shop.Marketplace, shop.Name),
                                    textPlain = textPlain,
                                    server = "mailout.vendor.example",
                                    port = 587,
                                    login = "<SMTP_LOGIN>",
                                    pass = "<SMTP_PASSWORD>"
                                };

                                mailer.GenerateHtmlFromTemplate("Sehr geehrter Anwender, sehr geehrte Anwenderin,", bodyHtml);
                                mailer.Send();
                            }
                        }
                    }
                    // The settings are saved after every outcome, so counters and flags persist
                    // between runs. An exception anywhere in this shop's block is logged and skips
                    // the save for that shop only.
                    SettingsConnector.SaveSettings(unicorn, "CoreService.CheckMarketCredentials()", shop, shopSettings);
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }
            });
        }

        /// <summary>
        /// Same streak logic as CheckMarketCredentials, but for the Wawi database credentials. It
        /// uses WawiCredentialFailureCount and shares CredentialFailureShopWasActiveBefore with the
        /// marketplace check. On recovery it needs the marketplace credentials and the Wawi version
        /// to pass before reactivating the shop.
        /// </summary>
        private void CheckCredentials()
        {
            if (!LicenceActive)
            {
                return;
            }

            // Loaded once for all shops. A null result allows deactivation and sends the mail to
            // LicenceMail, as in CheckMarketCredentials.
            ApplicationSettings appSettingsTemp = null;

            try
            {
                using (var unicorn = new DatabaseConnector(UnicornLogin))
                {
                    appSettingsTemp = ApplicationSettings.Load(unicorn);
                }
            }
            catch (Exception ex)
            {
                Log.Verbose(ex);
            }

            ForEachShop("CheckWawiCredentials", (unicorn, shop, shopSettings) =>
            {
                try
                {
                    if (CheckWawiCredentials(shopSettings))
                    {
                        if (shopSettings.WawiCredentialFailureCount > 0)
                        {
                            // The marketplace credentials are checked here as well, so a shop with
                            // both credential sets broken stays off until both work again.
                            if (shopSettings.CredentialFailureShopWasActiveBefore && CheckMarketCredentials(shop, shopSettings) && CheckWawiVersion(unicorn, shopSettings))
                            {
                                shopSettings.ShopAktiv = true;
                            }
                        }
                        // Resetting only this counter leaves any open marketplace streak
                        // untouched.
                        shopSettings.WawiCredentialFailureCount = 0;
                    }
                    else if (shopSettings.ShopAktiv)
                    {
                        if (shopSettings.WawiCredentialFailureCount == 0)
                        {
                            shopSettings.CredentialFailureShopWasActiveBefore = shopSettings.ShopAktiv;
                        }

                        ++shopSettings.WawiCredentialFailureCount;
                        // Exactly the 12th consecutive failure, counted while the shop is active,
                        // triggers the notification and the mail. Later failures add no further
                        // mails.
                        if (shopSettings.WawiCredentialFailureCount == 12 && shopSettings.CredentialFailureShopWasActiveBefore)
                        {
                            // Eine Deaktivierung des Shops wird nur dann durchgeführt, wenn das Flag gesetzt ist.                                 
                            if (appSettingsTemp == null || appSettingsTemp.AllowShopInactiveOnWrongCredentials)
                            {
                                shopSettings.ShopAktiv = false;
                            }

                            ApplicationSettings.SetGuiNotification(string.Format("Shop {0}(Marktplatz: {1}) wurde deaktivert,\r\nda wiederholt keine Verbindung zur Wawi hergestellt werden konnte.",
                                shop.Name, shop.Marketplace));

                            // The text differs from the marketplace mail in naming the Wawi
                            // database and the "Wawi Zugang" screen, and in suggesting to ask the
                            // database host about outages.
                            string textPlain = string.Empty;
                            {
                                var textPlainBuilder = new System.Text.StringBuilder();
                                textPlainBuilder.AppendLine("Sehr geehrter Anwender, sehr geehrte Anwenderin,");
                                textPlainBuilder.AppendLine(string.Format(string.Empty));
                                textPlainBuilder.AppendLine("wir möchten Sie hiermit informieren, dass unicorn 2 innerhalb der letzten 6 Stunden");
                                textPlainBuilder.AppendLine("für den nachfolgenden Marktplatzshop keine Verbindung zur Wawi Datenbank herstellen konnte:");
                                textPlainBuilder.AppendLine(string.Format(string.Empty));
                                textPlainBuilder.AppendLine(string.Format("Marktplatz: {0}, Shop: {1}", shop.Marketplace, shop.Name));
                                textPlainBuilder.AppendLine(string.Format(string.Empty));
                                textPlainBuilder.AppendLine("Um den betroffenen Marktplatzshop weiterhin mit unicorn 2 abgleichen zu können,");
                                textPlainBuilder.AppendLine("öffnen Sie die unicorn 2 Konfigurationsoberfläche, wählen den betroffenen Marktplatzshop links");
                                textPlainBuilder.AppendLine("im Menü aus, klicken oben auf \"Wawi Zugang\" und geben die korrekten Wawi Datenbank Zugangsdaten ein.");
                                textPlainBuilder.AppendLine(string.Format(string.Empty));
                                textPlainBuilder.AppendLine("Hinweis: Wenn die Wawi Datenbank gehostet sein sollte, prüfen Sie bitte auch Ihre Internetverbindung,");
                                textPlainBuilder.AppendLine("bzw. fragen Sie bei Ihrem Hoster nach ob es innerhalb der letzten 6 Stunden bekannte Probleme");
                                textPlainBuilder.AppendLine("gegeben hat und leiten Sie ihm ggf. diese E-Mail weiter.");
                                textPlainBuilder.AppendLine(string.Format(string.Empty));
                                textPlainBuilder.AppendLine("Mit freundlichen Grüßen");
                                textPlainBuilder.AppendLine("und den besten Wünschen,");
                                textPlainBuilder.AppendLine(string.Format(string.Empty));
                                textPlainBuilder.AppendLine("Beispielfirma");

                                textPlain = textPlainBuilder.ToString();
                            }

                            string bodyHtml = string.Empty;
                            {
                                var htmlBuilder = new System.Text.StringBuilder();

                                htmlBuilder.AppendLine("wir möchten Sie hiermit informieren, dass unicorn 2 innerhalb der letzten 6 Stunden für den nachfolgenden Marktplatzshop keine Verbindung zur Wawi Datenbank herstellen konnte:<br><br>");
                                htmlBuilder.AppendLine(string.Format("Marktplatz: {0}, Shop: {1}<br><br>", shop.Marketplace, shop.Name));
                                htmlBuilder.AppendLine("Um den betroffenen Marktplatzshop weiterhin mit unicorn 2 abgleichen zu können, öffnen Sie die unicorn 2 Konfigurationsoberfläche, wählen den betroffenen Marktplatzshop links im Menü aus, klicken oben auf \"Wawi Zugang\" und geben die korrekten Wawi Datenbank Zugangsdaten ein.<br><br>");
                                htmlBuilder.AppendLine("Hinweis: Wenn die Wawi Datenbank gehostet sein sollte, prüfen Sie bitte auch Ihre Internetverbindung, bzw. fragen Sie bei Ihrem Hoster nach ob es innerhalb der letzten 6 Stunden bekannte Probleme gegeben hat und leiten Sie ihm ggf. diese E-Mail weiter.");

                                bodyHtml = htmlBuilder.ToString();
                            }


                            // Same recipient selection as in CheckMarketCredentials: split on ';'
                            // and keep the pieces with '@', or use a single value with '@', or
                            // fall back to LicenceMail.
                            var emails = new List<string>();

                            if (appSettingsTemp != null)
                            {
                                if (appSettingsTemp.MailWarningMail.Contains(";"))
                                {
                                    var mails = appSettingsTemp.MailWarningMail.Split(';');
                                    foreach (var m in mails)
                                    {
                                        if (m.Contains("@"))
                                        {
                                            emails.Add(m.Replace(";", string.Empty).Trim());
                                        }
                                    }
                                }
                                else if (appSettingsTemp.MailWarningMail.Trim().HasContent() && appSettingsTemp.MailWarningMail.Contains("@"))
                                {
                                    emails.Add(appSettingsTemp.MailWarningMail);
                                }
                                else
                                {
                                    emails.Add(LicenceMail);
                                }
                            }
                            else
                            {
                                emails.Add(LicenceMail);
                            }


                            if (emails.Count > 0)
                            {
                                var mailer = new Mailer
                                {
                                    from = @"noreply@vendor.example",
                                    to = emails,
                                    subject = string.Format("unicorn 2 - Datenbank-Zugangsdaten falsch für Wawi: {0}, Shop: {1}", shop.Marketplace, shop.Name),
                                    textPlain = textPlain,
                                    server = "mailout.vendor.example",
                                    port = 587,
                                    login = "<SMTP_LOGIN>",
                                    pass = "<SMTP_PASSWORD>"
                                };

                                // The salutation goes in separately from bodyHtml, which starts
                                // directly with the message text.
                                mailer.GenerateHtmlFromTemplate(
                                    "Sehr geehrter Anwender, sehr geehrte Anwenderin,",
                                    bodyHtml);
                                mailer.Send();
                            }
                        }
                    }
                    // Like the marketplace check, this saves after each branch, so the counter and
                    // the shared flag survive until the next run.
                    SettingsConnector.SaveSettings(unicorn, "CoreService.CheckWawiCredentials()", shop, shopSettings);
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }
            });
        }
    }
}
