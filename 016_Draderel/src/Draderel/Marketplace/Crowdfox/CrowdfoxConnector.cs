/*
 * Connects a shop to a marketplace that exchanges orders, order confirmations and shipping notices
 * as CSV files on an FTP server. Each licence and shop gets its own folder tree, with order,
 * confirmation and shipping subfolders. OnCreate sets the root of that tree, and every later FTP
 * call works beneath it. Reading Bestellungen downloads and parses every file in the order folder
 * and turns each CSV row into an order with one item. Confirmations, cancellations and shipments
 * each upload a single-row CSV. The four-argument ValidateCredentials can create the folder tree
 * and send a setup mail before it checks the tree again.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Shops;
using Draderel.Licence;
using Draderel.Marketplace.Enums;
using Draderel.Utils;
using Draderel.Common.Enums;
using Exceptions = Draderel.Common.Exceptions;
using MappingObject = Draderel.Common.Interface.MappingObject;
using VersandDienstleister = Draderel.Common.Interface.VersandDienstleister;

namespace Draderel.Marketplace.Crowdfox
{
    /// <summary>
    /// Registered with the order and shipping features only. All traffic goes through the static
    /// FTP settings below, so every instance shares one server, port and login.
    /// </summary>
    public class CrowdfoxConnector : BatchMarketplaceConnector
    {
        /// <summary>
        /// Static and settable through Server, so changing it affects every connector instance in
        /// the process.
        /// </summary>
        private static string server = "ftp.software-vendor.example";
        private static long port = 21;
        /// <summary>The FTP server that the orders are read from and the files are sent to; a setting points it elsewhere.</summary>
        public static string Server { get => server; set => server = value; }
        /// <summary>
        /// Shares the same static backing field with all instances, like Server.
        /// </summary>
        public static long Port { get => port; set => port = value; }
        private static string user = "<FTP_USER>";
        private static string pass = "<FTP_PASSWORD>";
        /// <summary>
        /// Passed to every FTP list, upload and directory-creation call in this class. The
        /// multi-file download call does not receive it.
        /// </summary>
        private static bool passiveMode = true;
        /// <summary>
        /// The three subfolder names are combined with ftpDirectory, or with the path built in
        /// ValidateCredentials, and must match on both sides for the folders to be found.
        /// </summary>
        private const string orderDir = "order";
        private const string confirmationDir = "confirmation";
        private const string shippingDir = "shipping";

        /// <summary>
        /// Maps carriers to the text written in the carrier column of the shipping CSV. Any carrier
        /// not listed here is written as "Sonstiger" in CreateShippingCsv.
        /// </summary>
        private static readonly Dictionary<Common.Interface.VersandDienstleister, string> AllowedLogistiker = new Dictionary<Common.Interface.VersandDienstleister, string>
        {
            {VersandDienstleister.Dhl, "DHL"},
            {VersandDienstleister.Hermes, "Hermes"},
            {VersandDienstleister.Dpd, "DPD"},
            {VersandDienstleister.Gls, "GLS"}
        };
        
        /// <summary>
        /// The name and the two feature flags go to the base connector. Setup happens in OnCreate,
        /// not here.
        /// </summary>
        public CrowdfoxConnector(UShop shop) : base(shop, "Crowdfox", Common.Enums.Features.Bestellung, Common.Enums.Features.Versand)
        {

        }

        /// <summary>
        /// Stays empty until OnCreate runs. Until then, Path.Combine with an empty first part
        /// yields just the subfolder name, and ValidateCredentials(ShopSettings) returns true
        /// without contacting the server.
        /// </summary>
        private string ftpDirectory = string.Empty;
        /// <summary>
        /// Can be null if the settings conversion yields nothing. The order reader therefore reads
        /// it with a null-conditional and treats a missing value as false.
        /// </summary>
        private CrowdfoxShopSettings _shopSettings;

        #region Shop einrichten

        public override void OnCreate()
        {
            // The base must run first, because ShopSettings, LicenceKey and Shop are read right
            // after it.
            base.OnCreate();
            _shopSettings = ShopSettings.To<CrowdfoxShopSettings>();
            
            // The root is the MD5 hash of the licence key, followed by the shop id. The
            // four-argument ValidateCredentials builds the same path from its first two arguments,
            // so both must hash and join identically or the two will point at different folders.
            ftpDirectory = Path.Combine(HashUtils.CalculateMd5Hash(LicenceKey), Shop.Id.ToString());
        }

        public override OrderBestätigung OrderBestätigungsMethode => OrderBestätigung.LagerbestandVerfuegbar;

        #endregion

        #region Artikel

        /// <summary>
        /// Article upload, update and deletion all throw NotImplementedException, so article jobs
        /// must not be routed to this connector.
        /// </summary>
        public override void AddArtikel(List<ResultTask<Common.Artikel>> artikelList)
        {
            throw new NotImplementedException();
        }

        public override void SetArtikel(List<ResultTask<Common.Artikel>> artikelList)
        {
            throw new NotImplementedException();
        }

        public override void DeleteArtikel(Common.Artikel artikel, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
            throw new NotImplementedException();
        }

        #endregion

        #region Bestellung

        /// <summary>
        /// Every read of this property makes a full FTP round trip. Failures are logged as warnings
        /// and never thrown. An early error ends processing and returns the orders built so far,
        /// which may be none.
        /// </summary>
        public override List<Common.Interface.Bestellung> Bestellungen
        {
            get
            {
                var result = new List<Common.Interface.Bestellung>();
                try
                {
                    var orderFtpDirectory = Path.Combine(this.ftpDirectory, orderDir);
                    Log.ReleaseVerbose("Check {0} for new orders", orderFtpDirectory);
                    List<string> orderUrls = null;
                    try
                    {
                        // A listing failure leaves orderUrls null. The download and conversion
                        // below are then skipped, and an empty list is returned.
                        orderUrls = Ftp.List(server, user, pass, port, passiveMode, orderFtpDirectory);
                    }
                    catch (Exception ex)
                    {
                        Log.Warning(ex, Shop);
                    }
                    
                    if (orderUrls != null)
                    {
                        var parsedCsv = new List<CrowdfoxOrdersCsv>();
                        // The callback runs once per downloaded file. Rows from all files are
                        // collected first and converted to orders only after every download has
                        // finished.
                        Ftp.DownloadMultipleFiles(server, user, pass, port, orderUrls, orderFtpDirectory, (filename, orderFileStream) =>
                        {
                            if (orderFileStream == null) return;

                            var useMultiQuantity = _shopSettings?.UseMultiQuantity ?? false;
                            try
                            {
                                using (var reader = new StreamReader(orderFileStream, Encoding.UTF8))
                                {
                                    // If parsing throws, AddRange never runs, so nothing from that
                                    // file is added, even rows that came before the failing one.
                                    parsedCsv.AddRange(ParseCrowdfoxCsv(reader, useMultiQuantity));
                                }
                            }
                            catch (Exception e)
                            {
                                // With multi-quantity off, every parse error is logged. With it
                                // on, an error is logged only when its message is non-empty and
                                // does not contain "not exist"; other errors pass silently.
                                if (!useMultiQuantity || e.Message.HasContent() && !e.Message.Contains("not exist"))
                                {
                                    Log.Error(e, Shop);
                                }
                            }
                        });

                        // Every parsed row becomes its own order holding exactly one item. Two
                        // rows with the same order number therefore produce two orders with the
                        // same ShopId.
                        foreach (var bestellung in parsedCsv)
                        {
                            var newOrder = new Common.Interface.Bestellung();
                            newOrder.ShopId = bestellung.OrderNumber;
                            newOrder.Shop = Shop.Convert();
                            // The order date is the time of reading, not a date from the file.
                            newOrder.Bestelldatum = DateTime.Now;
                            newOrder.Zahlungsart = Zahlungsart.Überweisung;
                            // Whether the order counts as paid comes from the shop setting, not
                            // from the file.
                            newOrder.Bezahlt = ShopSettings.ZahlungUebernehmen;
                            newOrder.BestellStatus = Common.Enums.Status.Offen;
                            // Starts at zero and is replaced only if the shipping column parses
                            // below.
                            newOrder.Versandkosten = Decimal.Zero;

                            // The billing customer is a fixed record, the same for every order.
                            // The buyer's data from the row goes only into the delivery address.
                            newOrder.Kunde = new Kunde
                            {
                                Firma = "Crowdfox GmbH",
                                Vorname = "Max",
                                Nachname = "Mustermann",
                                Zhd = "Buchhaltung",
                                Email = "accounting@marketplace-partner.example",
                                UStId = "DE000000000",
                                Telefon = "0000 - 000 000 00",

                                Adresse = new Adresse
                                {
                                    Straße = "Musterstraße",
                                    Hausnummer = "1",
                                    PLZ = "00000",
                                    Ort = "Musterstadt",
                                    Land = Land.DE
                                }
                            };
                            // Double quotes left over from the CSV are stripped from each field.
                            // The country is set to DE regardless of the row.
                            newOrder.Lieferanschrift = new Anschrift
                            {
                                Vorname = bestellung.FirstName.Replace("\"", string.Empty),
                                Nachname = bestellung.LastName.Replace("\"", string.Empty),
                                Zhd = bestellung.Additional.Replace("\"", string.Empty),
                                Email = bestellung.Email.Replace("\"", string.Empty),
                                Telefon = bestellung.Phone.Replace("\"", string.Empty),
                                Adresse = new Adresse
                                {
                                    Straße = bestellung.Street.Replace("\"", string.Empty),
                                    Hausnummer = bestellung.StreetNo.Replace("\"", string.Empty),
                                    PLZ = bestellung.Postal.Replace("\"", string.Empty),
                                    Ort = bestellung.City.Replace("\"", string.Empty),
                                    Land = Land.DE
                                }
                            };
                            try
                            {
                                if (bestellung.Shippingcost.HasContent())
                                {
                                    decimal versandkosten;
                                    // Parsed with en-US rules, so "4.95" becomes 4.95. A value
                                    // that fails to parse leaves the shipping cost at zero.
                                    if (decimal.TryParse(bestellung.Shippingcost, NumberStyles.Any, new CultureInfo("en-US"), out versandkosten))
                                    {
                                        newOrder.Versandkosten = versandkosten;
                                    }
                                }
                               
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex, Shop);
                            }

                            // A quantity or price that does not convert throws at this point.
                            // Because this is outside the inner catches, the outer catch ends the
                            // loop, and only orders added earlier are returned.
                            var artikel = new Common.Artikel
                            {
                                ShopId = bestellung.SKU.Replace("\"", string.Empty),
                                ArtikelNummer = bestellung.SKU.Replace("\"", string.Empty),
                                Name = bestellung.ProductName.Replace("\"", string.Empty),
                                Hersteller = new Hersteller(bestellung.ManufacturerName.Replace("\"", string.Empty)),
                                Menge = Convert.ToInt32(bestellung.Quantity.Replace("\"", string.Empty)),
                                Preis = Convert.ToDecimal(bestellung.Price.Replace("\"", string.Empty).Replace(",", ".") , CultureInfo.InvariantCulture),
                                GesamtPreis = Convert.ToDecimal(bestellung.Price.Replace("\"", string.Empty).Replace(",", "."), CultureInfo.InvariantCulture)
                            };

                            try
                            {
                                // For example, quantity 3 at 12.50 gives 37.50. A quantity of 0 or
                                // 1 keeps the unit price as the total.
                                if (artikel.Menge > 1)
                                    artikel.GesamtPreis = artikel.Preis * artikel.Menge;
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex, Shop);
                            }

                            // The SKU is first tried as a variant. When the lookup returns true,
                            // the variant wrapper is attached to the item. Otherwise the item
                            // itself is matched by its shop id.
                            var vakoArtikel = new VakoArtikel(artikel, ShopSettings.InheritAttributeToParent)
                            {
                                ShopId = artikel.ShopId
                            };

                            if (UVariant.UpdateFromShopIdAndParent(Unicorn, Shop, vakoArtikel))
                            {
                                artikel.VakoArtikel.Add(vakoArtikel);
                            }
                            else
                            {
                                UArtikel.UpdateFromShopId(Unicorn, Shop, artikel);
                            }

                            newOrder.Artikel.Add(artikel);

                            try
                            {
                                // The order total is the item total plus shipping, for example
                                // 37.50 + 4.95 = 42.45. This works because each order holds only
                                // this one item.
                                newOrder.Gesamtkosten = (artikel.GesamtPreis + newOrder.Versandkosten);
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex, Shop);
                            }


                            try
                            {
                                if (bestellung.AccountNumber.HasContent())
                                {
                                    // The marketplace account number has no field of its own and
                                    // is kept as a merchant remark.
                                    newOrder.Händlerbemerkung = $"AccountNumber: {bestellung.AccountNumber}";
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex, Shop);
                            }
                            result.Add(newOrder);
                        }  
                    }
                    
                }
                catch (Exception exception)
                {
                    Log.Warning(exception, Shop);
                }

                return result;
            }
        }
        
        /// <summary>
        /// Uploads a two-line CSV: a header, then one row with the marketplace order number, an
        /// empty account column, 1 or 0 for accept or refuse, and the external order number.
        /// Exactly one of the two callbacks runs: onSuccess after a successful upload, onError
        /// after a failed upload or an exception.
        /// </summary>
        private void CreateConfirmation(Common.Interface.Bestellung bestellung, bool freigabe, Action<Common.Interface.Bestellung> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
            try
            {
                // Semicolons are removed because they separate the CSV columns. The external
                // number is the stored order number when present, otherwise the numeric WawiId.
                var wawiId = bestellung.WawiAuftragsNummer.HasContent() ? bestellung.WawiAuftragsNummer.Replace(";", string.Empty) : bestellung.WawiId.ToString();
                var order_confirmation = freigabe ? "1" : "0";
                var shopId = bestellung.ShopId.Replace(";", string.Empty);

                var builder = new StringBuilder();
                builder.AppendLine("orderIdentNumber;accountNumber;orderConfirmation;externalOrderNr");
                builder.AppendLine(shopId + ";;" + order_confirmation + ";" + wawiId);

                var confirmationFtpDirectory = Path.Combine(this.ftpDirectory, confirmationDir);

                var isOkay = true;
                // ASCII encoding writes any non-ASCII character as a question mark.
                using (var stream = new MemoryStream(Encoding.ASCII.GetBytes(builder.ToString())))
                {
                    // The file name is built from the current time down to milliseconds, so
                    // confirmations uploaded at different moments do not overwrite each other.
                    if(!Ftp.Upload(server, user, pass, port, passiveMode, $"{DateTime.Now:yyyy-MM-dd_hh-mm-ss-fff}.csv", stream, confirmationFtpDirectory))
                    {
                        isOkay = false;
                    }
                }

                if (isOkay)
                {
                    onSuccess(bestellung);
                }
                else
                {
                    onError(new Exceptions.ItemError("Could not upload confirmation csv", true).ToList());
                }

            }
            catch (Exception exception)
            {
                Log.Warning(exception, Shop);
                onError(new Exceptions.ItemError(exception.Message, true).ToList());
            }
        }
        
        /// <summary>
        /// Confirming an order always uploads an accepting confirmation (1).
        /// </summary>
        public override void SetAuftragsbestätigung(BestellungsInfo info, Action<Common.Interface.Bestellung> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
            CreateConfirmation(info.Bestellung, true, onSuccess, onError);
        }

        /// <summary>
        /// The stored order is looked up by WawiId, then by shop id. Only an order that is found
        /// and not yet confirmed gets a refusing confirmation (0), and success is then reported
        /// with an empty string. Otherwise the method returns without calling either callback.
        /// </summary>
        public override void SetStorno(Storno storno, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
            var order = UBestellung.GetByWawiId(Unicorn, Shop, storno.Bestellung) ?? UBestellung.GetByShopId(Unicorn, Shop, storno.Bestellung);

            if (order != null && !order.OrderConfirmation)
            {
                CreateConfirmation(storno.Bestellung, false, onSuc =>
                {
                    onSuccess("");
                }, onError);
            }
        }

        /// <summary>
        /// Returns without calling either callback when there is no delivery note, or when the
        /// first note has no shipment info. Only that first shipment is sent.
        /// </summary>
        public override void SetVersendet(BestellVersandInfo info, Action<VersandInfo> onSuccess, Action<List<Exceptions.ItemError>> onError)
        {
            try
            {
                if (info.LieferscheinVersandInfos.Count <= 0) return;
                if (info.LieferscheinVersandInfos[0].VersandInfos.Count <= 0) return;

                var csv = CreateShippingCsv(info);

                var shippingFtpDirectory = Path.Combine(this.ftpDirectory, shippingDir);

                var isOk = true;
                using (var stream = new MemoryStream(Encoding.ASCII.GetBytes(csv)))
                {
                    // The file is named after the marketplace order number, so repeated shipment
                    // reports for the same order use the same file name. Unlike the CSV fields,
                    // this name is not stripped of semicolons.
                    if (!Ftp.Upload(server, user, pass, port, passiveMode, $"{info.Bestellung.ShopId}.csv", stream, shippingFtpDirectory))
                    {
                        isOk = false;
                    }
                }

                if (isOk)
                {
                    onSuccess(null);
                }
                else
                {
                    onError(new Exceptions.ItemError("Could not upload shipping csv", true).ToList());
                }
            }
            catch (Exception exception)
            {
                Log.Warning(exception, Shop);
                onError(new Exceptions.ItemError(exception.Message, true).ToList());
            }
        }
        
        /// <summary>
        /// Builds a header plus one data row from the first shipment of the first delivery note. If
        /// building the row throws, the error is logged and a header-only CSV is returned and
        /// uploaded. For example, order "A1" with no stored order number, WawiId 17, DHL and no
        /// tracking number gives "A1;;17;DHL;unbekannt".
        /// </summary>
        private string CreateShippingCsv(BestellVersandInfo info)
        {
            var builder = new StringBuilder();
            builder.AppendLine("orderIdentNumber;accountNumber;externalOrderNr;carrier;trackingNumber");
            var versandinfo = info.LieferscheinVersandInfos[0].VersandInfos[0];

            try
            {
                var versandDienstleister = versandinfo.TryMapVersandDienstleister();
                
                var shopId = info.Bestellung.ShopId.Replace(";", string.Empty);
                // An empty or missing tracking number is written as "unbekannt" so the column is
                // never blank.
                var trackingNummer = (versandinfo.TrackingNummer != null && versandinfo.TrackingNummer.HasContent() ? versandinfo.TrackingNummer.Replace(";", string.Empty) : "unbekannt");
                var wawiId = info.Bestellung.WawiAuftragsNummer.HasContent() ? info.Bestellung.WawiAuftragsNummer.Replace(";", string.Empty) : info.Bestellung.WawiId.ToString();
                // Carriers missing from AllowedLogistiker are written as "Sonstiger".
                var logistiker = AllowedLogistiker.ContainsKey(versandDienstleister) ? AllowedLogistiker[versandDienstleister]?.Replace(";", string.Empty) : "Sonstiger";

                builder.AppendLine(shopId + ";;" + wawiId + ";" + logistiker + ";" + trackingNummer);
            }
            catch (Exception exc)
            {
                Log.Warning(exc, Shop);
            }

            return builder.ToString();
        }
		#endregion

		/// <summary>
		/// Category upload throws NotImplementedException.
		/// </summary>
		public override void AddKategorie(Common.Interface.Kategorie kategorie, Action<string> onSuccess, Action<List<Exceptions.ItemError>> onError)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// No shipping classes are offered, so callers always get an empty list.
		/// </summary>
		public override List<string> VersandKlassen => new List<string>();

        /// <summary>
        /// Static and public, so it can parse a stream without a connector instance. The flag only
        /// chooses which column map fills the list. Exceptions from the mapping reach the caller.
        /// </summary>
        public static List<CrowdfoxOrdersCsv> ParseCrowdfoxCsv(StreamReader reader, bool useMultiQuantity = false)
        {
            var list = new List<CrowdfoxOrdersCsv>();

            if (useMultiQuantity)
            {
                Csv.MapCsv<CrowdfoxOrdersCsv, CrowdfoxCsvMapMultiQuantity>(ref list, reader);
            }
            else
            {
                Csv.MapCsv<CrowdfoxOrdersCsv, CrowdfoxCsvMap>(ref list, reader);
            }

            return list;
        }

        /// <summary>
        /// Before OnCreate, when no folder is known yet, this returns true. After that, the
        /// credentials count as valid only if the shop's confirmation folder can be listed.
        /// </summary>
        public override bool ValidateCredentials(ShopSettings shopSettingsToValidate)
        {
            if (ftpDirectory.IsNullOrEmpty()) return true;

            try
            {
                Ftp.List(server, user, pass, port, passiveMode, Path.Combine(ftpDirectory, confirmationDir));
                return true;
            }
            catch (Exception exception)
            {
                Log.Warning(exception, Shop);
                return false;
            }
        }

        /// <summary>
        /// param1 is hashed into the account folder, param2 names the shop subfolder, param3 is the
        /// login text quoted in the mail, and param4 asks for the folders to be created. Without
        /// param2 the method always returns false.
        /// </summary>
        public override bool ValidateCredentials(dynamic param1, dynamic param2 = null, dynamic param3 = null, dynamic param4 = null)
        {
            if (param2 == null) return false;

            string kundenNr = HashUtils.CalculateMd5Hash(param1.ToString());
            string pathLicenceShop = Path.Combine(kundenNr, param2.ToString());

            try
            {
                // If the confirmation folder can already be listed, the tree exists and nothing is
                // created or mailed.
                Ftp.List(server, user, pass, port, passiveMode, Path.Combine(pathLicenceShop, confirmationDir));
                return true;
            }
            catch
            {
                //OK
            }

            // Creation is attempted only when param4 is true. In every other case, the failed
            // listing above means false.
            if (param4 == null || param4 == false)
                return false;

            try
            {
                // Makes sure the account folder and then the shop folder exist. Each is listed
                // first and created only if the listing throws, in both branches.
                Ftp.List(server, user, pass, port, passiveMode, kundenNr);
                try
                {
                    Ftp.List(server, user, pass, port, passiveMode, pathLicenceShop);
                }
                catch
                {
                    Ftp.CreateDirRecursively(server, user, pass, port, passiveMode, pathLicenceShop);
                }
            }
            catch
            {
                Ftp.CreateDirRecursively(server, user, pass, port, passiveMode, kundenNr);
                try
                {
                    Ftp.List(server, user, pass, port, passiveMode, pathLicenceShop);
                }
                catch
                {
                    Ftp.CreateDirRecursively(server, user, pass, port, passiveMode, pathLicenceShop);
                }
            }

            var check = true;

            // All three subfolders are attempted even if one fails. The setup mail is sent only if
            // all three were created.
            if (!Ftp.CreateDirRecursively(server, user, pass, port, passiveMode, Path.Combine(pathLicenceShop, orderDir)))
            {
                check = false;
            }

            if (!Ftp.CreateDirRecursively(server, user, pass, port, passiveMode, Path.Combine(pathLicenceShop, confirmationDir)))
            {
                check = false;
            }

            if (!Ftp.CreateDirRecursively(server, user, pass, port, passiveMode, Path.Combine(pathLicenceShop, shippingDir)))
            {
                check = false;
            }

            if (check)
            {
                try
                {
                    var mailPlain = string.Empty;
                    var mailHtml = string.Empty;

                    try
                    {
                        // Reads the merchant's licence data inside DoWith. If that throws, the
                        // error is ignored and the mail below is still sent, with empty bodies.
                        DatabaseConnector.DoWith(licence =>
                        {
                            var builder = new StringBuilder();
                            // The plain-text body. The HTML body below carries the same content,
                            // line for line.
                            builder.AppendLine("FTP Freischaltung / Änderung // unicorn 2");
                            builder.AppendLine(string.Empty);
                            builder.AppendLine(string.Empty);
                            builder.AppendLine("Wichtig: Falls bereits Logindaten zu diesem Händler hinterlegt sind, diese bitte mit den nachfolgende aktualisieren!");
                            builder.AppendLine(string.Empty);
                            builder.AppendLine("Händlerdaten (in unicorn 2 hinterlegt):");
                            builder.AppendLine(string.Empty);
                            builder.AppendLine("Firma: " + Lic.GetFirma(licence));
                            builder.AppendLine("Inhaber: " + Lic.GetInhaber(licence));
                            builder.AppendLine("E-Mail: " + Lic.GetEMail(licence));
                            builder.AppendLine(string.Empty);
                            builder.AppendLine("führt seinen Crowdfox Shop in unicorn als: " + Shop.Name);
                            builder.AppendLine("gibt als Crowdfox Login an: " + (param3?.ToString()));
                            builder.AppendLine(string.Empty);
                            builder.AppendLine(string.Empty);
                            builder.AppendLine("FTP Daten:");
                            builder.AppendLine(string.Empty);
                            builder.AppendLine("FTP-Host: " + server);
                            builder.AppendLine(string.Format("FTP-Port: {0}", port));
                            builder.AppendLine("FTP-Benutzer: " + user);
                            builder.AppendLine("FTP-Passwort: " + pass);
                            builder.AppendLine("FTP-Passiv Mode: " + (passiveMode ? "AN" : "AUS"));
                            builder.AppendLine("Datei Format: CSV");
                            // Backslashes are turned into forward slashes so the folders display
                            // in FTP path form whatever separator Path.Combine used.
                            builder.AppendLine("FTP-Ordner Bestellung: " + Path.Combine(pathLicenceShop, orderDir).Replace("\\", "/"));
                            builder.AppendLine("FTP-Ordner Bestätigung : " + Path.Combine(pathLicenceShop, confirmationDir).Replace("\\", "/"));
                            builder.AppendLine("FTP-Ordner Versandlisten : " + Path.Combine(pathLicenceShop, shippingDir).Replace("\\", "/"));
                            builder.AppendLine(string.Empty);
                            builder.AppendLine(string.Empty);
                            builder.AppendLine("!!! DIESE DATEN AUF KEINEN FALL IM KLARTEXT AN DEN KUNDEN WEITERLEITEN !!!");
                            builder.AppendLine(string.Empty);
                            builder.AppendLine("Den Händler bitte nach erfolgreicher FTP Freischaltung per Mail informieren.");
                            builder.AppendLine(string.Empty);
                            builder.AppendLine("Bei Rückfragen oder nicht Identifizierbarkeit bitte an den Kunden unter " + Lic.GetEMail(licence) + " wenden.");
                            mailPlain = builder.ToString();

                            var builderHtml = new StringBuilder();
                            builderHtml.AppendLine("FTP Freischaltung // unicorn 2<br><br>");
                            builderHtml.AppendLine("<b>Wichtig: Falls bereits Logindaten zu diesem Händler hinterlegt sind, diese bitte mit den nachfolgende aktualisieren!</b><br><br>");
                            builderHtml.AppendLine("Händlerdaten (in unicorn 2 hinterlegt):<br><br>");
                            // Values from the licence, the shop and param3 are HTML-encoded, so "A
                            // & B" appears as "A &amp; B".
                            builderHtml.AppendLine("Firma: " + HtmlText(Lic.GetFirma(licence)) + "<br>");
                            builderHtml.AppendLine("Inhaber: " + HtmlText(Lic.GetInhaber(licence)) + "<br>");
                            builderHtml.AppendLine("E-Mail: " + HtmlText(Lic.GetEMail(licence)) + "<br><br>");
                            builderHtml.AppendLine("führt seinen Crowdfox Shop in unicorn als: " + HtmlText(Shop.Name) + "<br>");
                            // The cast to object makes this a statically bound call. Without it,
                            // the dynamic argument would bind HtmlText at run time.
                            builderHtml.AppendLine("gibt als Crowdfox Login an: " + HtmlText((object)(param3?.ToString())) + "<br><br><br>");
                            builderHtml.AppendLine("FTP Daten:<br><br>");
                            builderHtml.AppendLine("FTP-Host: " + server + "<br>");
                            builderHtml.AppendLine(string.Format("FTP-Port: {0}<br>", port));
                            builderHtml.AppendLine("FTP-Benutzer: " + user + "<br>");
                            builderHtml.AppendLine("FTP-Passwort: " + pass + "<br>");
                            builderHtml.AppendLine("FTP-Passiv Mode: " + (passiveMode ? "AN" : "AUS") + "<br>");
                            builderHtml.AppendLine("Datei Format: CSV<br>");
                            builderHtml.AppendLine("FTP-Ordner Bestellung: " + Path.Combine(pathLicenceShop, orderDir).Replace("\\", "/") + "<br>");
                            builderHtml.AppendLine("FTP-Ordner Bestätigung : " + Path.Combine(pathLicenceShop, confirmationDir).Replace("\\", "/") + "<br>");
                            builderHtml.AppendLine("FTP-Ordner Versandlisten : " + Path.Combine(pathLicenceShop, shippingDir).Replace("\\", "/") + "<br><br><br>");
                            builderHtml.AppendLine("<b>!!! DIESE DATEN AUF KEINEN FALL IM KLARTEXT AN DEN KUNDEN WEITERLEITEN !!!</b><br><br>");
                            builderHtml.AppendLine("Den Händler nach erfolgreicher Freischaltung bitte per Mail informieren.<br><br>");
                            builderHtml.AppendLine("Bei Rückfragen oder nicht Identifizierbarkeit bitte an den Kunden unter " + HtmlText(Lic.GetEMail(licence)) + " wenden.");
                            mailHtml = builderHtml.ToString();
                        }, new LicenceLogin());
                    }
                    catch
                    {
                        //Ignore
                    }

                    // The recipient list is fixed in the code and does not depend on the shop or
                    // licence.
                    var recipients = new List<string>();
                    recipients.Add("merchants@marketplace-partner.example");
                    recipients.Add("security@software-vendor.example");
                    var mailer = new Mailer
                    {
                        from = "noreply@software-vendor.example",
                        to = recipients,
                        subject = "FTP Freischaltung // unicorn 2",
                        textHtml = mailHtml,
                        textPlain = mailPlain,
                        server = "mail.software-vendor.example",
                        port = 587,
                        login = "<SMTP_LOGIN>",
                        pass = "<SMTP_PASSWORD>"
                    };
                    // Any failure while sending is swallowed by the catch below and does not
                    // change the result.
                    mailer.Send();
                }
                catch
                {
                    //Ignore Mail error
                }
            }

            // Calls itself again with param4 false, so the result is whether the confirmation
            // folder can now be listed. The recursion stops there, because param4 false returns at
            // the second check.
            return ValidateCredentials(param1, param2, param3, false);
        }

        /// <summary>
        /// Convert.ToString turns null into an empty string, so null values appear as empty text in
        /// the HTML mail.
        /// </summary>
        private static string HtmlText(object value)
        {
            return WebUtility.HtmlEncode(Convert.ToString(value));
        }

        /// <summary>
        /// This and the two methods below return new empty lists, so no base, article or category
        /// fields are declared for this connector.
        /// </summary>
        public override List<ArtikelBaseFields> AssertBase()
        {
            return new List<ArtikelBaseFields>();
        }

        public override List<ArtikelFields> AssertArtikel()
        {
            return new List<ArtikelFields>();
        }

        public override List<KategorieFields> AssertKategorien()
        {
            return new List<KategorieFields>();
        }
    }
}
