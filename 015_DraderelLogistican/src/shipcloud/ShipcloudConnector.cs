/*
 * Connects a shop to the shipcloud REST API to check an API key, list carriers, create shipping
 * labels and request pickups. OnCreate must run first: it loads the shop's shipcloud settings and
 * stores the API key that every GET and POST helper sends. Public operations report through
 * onSuccess and onError callbacks rather than return values, and treat any response body
 * containing "error" as a failure. CreateLabel maps a LabelInfo into the Create, Package, Address
 * and DeclaredValue types, posts it, and writes the returned shipment id back into the LabelInfo,
 * which RequestPickup later sends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Draderel.Common;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exceptions;
using Draderel.Common.Exchange;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;
using Draderel.Common.Settings.Shops;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace Draderel.Logistican.shipcloud
{
	public class ShipcloudConnector : LogisticanConnector
	{
        /// <summary>
        /// Per instance; holds the key last set by OnCreate or by a successful
        /// CheckCredentials.
        /// </summary>
        private string apiKey = string.Empty;
        private const string APIURL = "api.shipcloud.io";
        private const string APIVERSION = "v1";
        /// <summary>
        /// Sent as the Affiliate-ID header, but only when shipments are created.
        /// </summary>
        private const string AFFILIATEID = "YOUR_AFFILIATE_ID";
	    /// <summary>
	    /// Both stay null until OnCreate runs; GetAllowedVersandarten returns an empty list in that
	    /// case.
	    /// </summary>
	    private ShipcloudShopSettings _shopSettings;
        private ShipcloudAccess _access;

        /// <summary>
        /// Only registers the Cron feature with the base connector; settings are read later in
        /// OnCreate.
        /// </summary>
        public ShipcloudConnector(UShop shop)
            : base(shop, Enums.Features.Cron)
        {
        }

        /// <summary>
        /// Calls the base first, then converts the shop settings and their Access part into the
        /// shipcloud types.
        /// </summary>
        public override void OnCreate()
        {
            base.OnCreate();
            _shopSettings = ShopSettings.To<ShipcloudShopSettings>();
            _access = ShopSettings.Access.To<ShipcloudAccess>();
            apiKey = _access.ApiKey;
        }

	    /// <summary>
	    /// Returns the configured shipping-method ids, or an empty list when the settings or the
	    /// list are null or reading them throws, in which case a warning is logged.
	    /// </summary>
	    public override List<long> GetAllowedVersandarten()
	    {
	        try
	        {
	            if (_shopSettings == null) return new List<long> { };
                return _shopSettings.AllowedVersandarten ?? new List<long> { };
            }
	        catch (Exception ex)
	        {
	            Log.Warning("ShipcloudConnector.GetAllowedVersandarten():\r\n" + ex.Message.WithFallbackNoExcMsg(), Shop);
	            return new List<long> { };
	        }
	    } 

        /// <summary>
        /// Fixed list that makes no API call, unlike GetCarriers.
        /// </summary>
        public override List<ILogistiker> SupportedLogistikers()
        {
            return new List<ILogistiker>
            {
                new Common.Exchange.Logistiker.DHL(),
                new Common.Exchange.Logistiker.UPS(),
                new Common.Exchange.Logistiker.DPD(),
                new Common.Exchange.Logistiker.Hermes(),
                new Common.Exchange.Logistiker.GLS(),
                new Common.Exchange.Logistiker.FedEx(),
                new Common.Exchange.Logistiker.DeutschePost(),
                new Common.Exchange.Logistiker.ILoxx(),
                new Common.Exchange.Logistiker.Packeta(),
                new Common.Exchange.Logistiker.ParcelOne(),
                new Common.Exchange.Logistiker.CargoInternational(),
                new Common.Exchange.Logistiker.TNT(),
                new Common.Exchange.Logistiker.Liefery(),
                new Common.Exchange.Logistiker.DHLExpress(),
            };
        }

        /// <summary>
        /// Tests a key by making it the active apiKey and calling GetCarriers. The key is kept only
        /// if at least one known carrier comes back; otherwise the previous key is restored.
        /// </summary>
        public override bool CheckCredentials(object credentials)
        {
            if (credentials == null) return false;
            string tmp = apiKey;
            apiKey = (string)credentials;
            bool success = false;

            try
            {
                // GetCarriers calls its callbacks synchronously, so success is already set when it
                // is checked below.
                GetCarriers(suc =>
                {
                    success = suc.Count > 0;
                }, err =>
                {
                    success = false;
                });
                
                // An error body, a failed download or no matching carrier all leave success false.
                if (success) return true;

                // Restoring here and in the catch keeps a rejected key from replacing the working
                // one.
                apiKey = tmp;
                return false;
            }
            catch
            {
                apiKey = tmp;
                return false;
            }
        }

        /// <summary>
        /// Fetches the account's carriers and maps each one to a known ILogistiker. A failed
        /// download gives an empty string, which deserializes to null, so success is reported with
        /// an empty list.
        /// </summary>
        public override void GetCarriers(Action<List<ILogistiker>> onSuccess, Action<List<ItemError>> onError)
        {
            try
            {
                List<ILogistiker> res = new List<ILogistiker>();
                string ret = RequestGet("carriers", string.Empty);

                // Any body that contains the text "error" counts as a failure, and the whole body
                // becomes the error message.
                if (ret.Contains("error"))
                {
                    onError(new ItemError(ret).ToList());
                }
                else
                {
                    // Candidates are all logisticians known to the shop, not just
                    // SupportedLogistikers.
                    List<ILogistiker> logistikers = LogistikerUtils.GetAllLogistiker(Shop);
                    dynamic jObject = Newtonsoft.Json.JsonConvert.DeserializeObject(ret);

                    if (jObject != null)
                    {
                        // A malformed carrier element is logged and skipped without stopping the
                        // loop.
                        foreach (var carrier in jObject)
                        {
                            try
                            {
                                string code = carrier.name;
                                string name = carrier.display_name;

                                // A carrier matches when IsLogistiker accepts either its code or
                                // its display name; an empty value is not tried.
                                foreach (ILogistiker logistiker in logistikers
                                    .Where(logistiker =>
                                        code.HasContent() && logistiker.IsLogistiker(code) ||
                                        name.HasContent() && logistiker.IsLogistiker(name)))
                                {
                                    // Adds only the first match not already present by Name, then
                                    // breaks, so each carrier adds at most one entry and no Name
                                    // repeats.
                                    if (!res.Any(log =>
                                        log != null && log.Name.HasContent() && log.Name.Equals(logistiker.Name)))
                                    {
                                        res.Add(logistiker);
                                        break;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Log.Warning(ex);
                            }
                        }
                    }

                    onSuccess(res);
                }
            }
            catch (Exception ex)
            {
                onError(new ItemError(ex.ToString()).ToList());
            }
        }

	    /// <summary>
	    /// Without a day, nothing is sent and labelInfo is passed straight to onSuccess. Otherwise
	    /// the carrier comes from the logistician name, so "DHL Express" becomes dhl_express, and
	    /// the shipment id that CreateLabel stored in ShopId is sent.
	    /// </summary>
	    public override void RequestPickup(DateTime? day, LabelInfo labelInfo, Action<LabelInfo> onSuccess,
	        Action<List<ItemError>> onError)
	    {
	        try
	        {
	            if (day == null)
	            {
	                onSuccess(labelInfo);
	                return;
	            }
	            // A name with no matching Carrier member makes Enum.Parse throw, and the catch
	            // reports it through onError.
	            var pickup = new Pickup
	            {
                    carrier = (Carrier)Enum.Parse(typeof(Carrier), labelInfo.Logistiker.Name.ToLower().Replace(" ", "_")),
                    pickup_date = day ?? DateTime.Today.AddDays(1),
                    shipments = new List<Shipment> { new Shipment { id = labelInfo.ShopId } }
                };

                string ret = RequestPost("pickup_requests", pickup);

                if (ret.Contains("error"))
	            {
                    Log.Warning("Error on RequestPickup for shipcloud: {0}", ret);
	                onError(new ItemError(ret).ToList());
	                return;
	            }

	            onSuccess(labelInfo);
	        }
	        catch (Exception ex)
	        {
	            Log.Warning("Error on RequestPickup for shipcloud: {0}", ex.ToString());
                onError(new ItemError(ex.ToString()).ToList());
	        }
	    }

	    /// <summary>
	    /// Builds and posts a shipment, then copies the returned id, carrier_tracking_no and
	    /// label_url into labelInfo.
	    /// </summary>
	    public override void CreateLabel(LabelInfo labelInfo, Action<LabelInfo> onSuccess, Action<List<ItemError>> onError)
        {
	        try
	        {
	            // Express or IsExpress selects express; otherwise IsVormittagsZustellung selects
	            // guaranteed_until_noon; otherwise standard is used.
	            var create = new Create
	            {
	                carrier = (Carrier) Enum.Parse(typeof (Carrier), labelInfo.Logistiker.Name.ToLower().Replace(" ", "_")),
	                create_shipping_label = true,
	                reference_number = labelInfo.ReferenzNummer,
	                service = labelInfo.Express || labelInfo.IsExpress ? Service.express : labelInfo.IsVormittagsZustellung ? Service.guaranteed_until_noon : Service.standard
            };

                // Only DHL Express and UPS shipments get a contents description.
                if (create.carrier == Carrier.dhl_express || create.carrier == Carrier.ups)
                {
                    if (labelInfo.Articles != null && labelInfo.Articles.Count > 0)
                    {
                        StringBuilder descriptionBuilder = new StringBuilder();

                        foreach (LabelArticle la in labelInfo.Articles)
                        {
                            if (la.Artikel != null)
                            {
                                descriptionBuilder.Append($"{la.AmountInParcel}x {la.Artikel.Name}, ");
                            }
                        }

                        // For example, 2x Shirt and 1x Cap build "2x Shirt, 1x Cap, ", which is
                        // trimmed to "2x Shirt, 1x Cap" and then cut with a limit of 35.
                        create.description = System.StringExtensions.Cut(descriptionBuilder.ToString().Trim().TrimEnd(',').Trim(), 35);
                    }

                    // Falls back to a fixed text when there are no articles or none of them has an
                    // Artikel.
                    if (create.description == null || !create.description.HasContent())
                    {
                        create.description = "Warensendung / Online-Order";
                    }
                }

                // Spaces, dashes, underscores, colons and dots are stripped from the shop's IBAN
                // and BIC before sending.
                if (labelInfo.IsNachnahme)
                {
                    create.additional_services = new[]
                    {
                        new Additional_services()
                        {
                            name = "cash_on_delivery",
                            properties = new Properties()
                            {
                                amount = labelInfo.NachnahmeWert,
                                currency = labelInfo.NachnahmeWaehrung.ToIso(),
                                bank_account_holder = _shopSettings.NnInhaber,
                                bank_name = _shopSettings.NnBank,
                                bank_account_number = _shopSettings.NnIban.Remove(new [] { " ", "-", "_", ":", "." }),
                                bank_code = _shopSettings.NnBic.Remove(new [] { " ", "-", "_", ":", "." })
                            }
                        }
                    };
                }

                Parcel parcel = null;

                // Uses the first parcel marked Chosen.
                foreach (Parcel par in labelInfo.Parcels)
                {
                    if (par.Chosen)
                    {
                        parcel = par;
                        break;
                    }
                }

	            // Without a chosen parcel the request is never sent.
	            if (parcel == null)
	            {
	                onError(new ItemError("Parcel must be specified").ToList());
	                return;
	            }

                // Weight is labelInfo.Weight divided by 1000, so 2500 becomes 2.5.
                create.package = new Package
                {
                    height = parcel.Height,
                    length = parcel.Length,
                    width = parcel.With,
                    weight = Convert.ToDouble(labelInfo.Weight) / 1000
                };

                // Declares a value only outside the playground, for goods worth more than 500, and
                // only for DHL or UPS when the shop lists that carrier in
                // LogistikerWithUserManagedAccounts.
                if (!ShopSettings.UsePlayground && labelInfo.Warenwert > 500)
                {
                    ShipcloudShopSettings settings = ShopSettings.To<ShipcloudShopSettings>();
                    bool use = false;
	                if (create.carrier == Carrier.dhl && settings.LogistikerWithUserManagedAccounts.Contains("DHL")) use = true;
	                if (create.carrier == Carrier.ups && settings.LogistikerWithUserManagedAccounts.Contains("UPS")) use = true;

                    if (use)
                    {
                        create.package.declared_value = new DeclaredValue
                        {
                            amount = labelInfo.Warenwert,
                            currency = labelInfo.Währung.ToIso()
                        };
                    }
                }

                // Company is passed to TextUtils.Cut with a limit of 30.
                create.to = new Address
                {
                    city = labelInfo.Lieferanschrift.Adresse.Ort,
                    company = TextUtils.Cut(labelInfo.Lieferanschrift.Firma, 30),
                    country = labelInfo.Lieferanschrift.Adresse.Land.Iso2,
                    first_name = labelInfo.Lieferanschrift.Vorname,
                    last_name = labelInfo.Lieferanschrift.Nachname,
                    street = labelInfo.Lieferanschrift.Adresse.Straße,
                    street_no = labelInfo.Lieferanschrift.Adresse.Hausnummer,
                    zip_code = labelInfo.Lieferanschrift.Adresse.PLZ,
                    phone = labelInfo.Lieferanschrift.Telefon.WithFallback(labelInfo.Lieferanschrift.Mobil),
                    email = labelInfo.Lieferanschrift.Email
                };

                // Matches "packstation" in any letter case and sends the address note (Anmerkung)
                // as care_of.
                if (labelInfo.Lieferanschrift.Adresse.Straße.ToLower().Contains("packstation"))
                {
                    create.to.care_of = labelInfo.Lieferanschrift.Adresse.Anmerkung;
                }

                // A two-character Bundesland is sent as it is, and longer ones are converted. If
                // the conversion yields nothing, that is only logged and the shipment is still
                // posted without a state.
                if (labelInfo.Lieferanschrift.Adresse.Bundesland.HasContent())
                {
                    if (labelInfo.Lieferanschrift.Adresse.Bundesland.Length == 2)
                    {
                        create.to.state = labelInfo.Lieferanschrift.Adresse.Bundesland;
                    }
                    else
                    {
                        create.to.state = Land.BundeslandToIso3166Alpha2(labelInfo.Lieferanschrift.Adresse.Bundesland);
                    }

                    if (create.to.state == null || !create.to.state.HasContent())
                    {
                        Log.Warning("shipcloud requires the state (Bundesland) to be a 2 characters string, like \"HE\" for \"Hessen\". \"" + labelInfo.Lieferanschrift.Adresse.Bundesland + "\" is too long and not allowed!");
                    }
                }

                // The third argument adds the Affiliate-ID header and TLS 1.2; pickup requests are
                // posted without them.
                var ret = RequestPost("shipments", create, true);

	            if (ret.Contains("error"))
	            {
	                onError(new ItemError(ret).ToList());
	                return;
	            }

	            // ShopId takes the shipment id, which RequestPickup later sends.
	            dynamic jObject = Newtonsoft.Json.JsonConvert.DeserializeObject(ret);
	            labelInfo.ShopId = jObject.id;
	            labelInfo.TrackingId = jObject.carrier_tracking_no;
	            labelInfo.LabelUrl = jObject.label_url;

                onSuccess(labelInfo);
	        }
	        catch (Exception ex)
	        {
	            // Any exception becomes a single error carrying the full exception text.
	            onError(new ItemError(ex.ToString()).ToList());
	        }
        }

        #region "Hilfsmethoden"
        private string RequestGet(string group, string id)
        {
            string url = string.IsNullOrEmpty(id) ? $"https://{APIURL}/{APIVERSION}/{@group}" : $"https://{APIURL}/{APIVERSION}/{@group}/{id}";
	        return DownloadString(url);
        }

        /// <summary>
        /// Without sendAffiliate only the URL, body and apiKey go to HttpUtils.Post. With it,
        /// Encoding.Default, a JSON content type, the Affiliate-ID header and TLS 1.2 are passed
        /// too.
        /// </summary>
        private string RequestPost(string group, object parameter, bool sendAffiliate = false)
        {
            string url = $"https://{APIURL}/{APIVERSION}/{group}";

            if (sendAffiliate)
            {
                return HttpUtils.Post(url, parameter, apiKey, string.Empty, Encoding.Default, "application/json", new Dictionary<string, string>
                {
                    { "Affiliate-ID", AFFILIATEID }
                }, SecurityProtocolLevel.Tls12);
            }
            else
            {
                return HttpUtils.Post(url, parameter, apiKey);
            }
        }

        /// <summary>
        /// Any download failure is logged and returns an empty string, which contains no "error"
        /// text.
        /// </summary>
        private string DownloadString(string url)
        {
            using (var client = new System.Net.WebClient { Proxy = ProxyUtils.DefaultProxy })
            {

                // The apiKey is sent as the user name with an empty password.
                client.Credentials = new System.Net.NetworkCredential(apiKey, string.Empty);
                try
                {
                    return client.DownloadString(url);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                    return string.Empty;
                }
            }
        }
        #endregion
    }
}
