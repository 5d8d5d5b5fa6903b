/*
 * Sends a delivery-day text message to a customer for one shipment. Send loads the shop's sender
 * name and gateway key, plus the company name and web address. It then fills the ordered template
 * list through generateText, which asks generateTrackingLink for a shortened tracking link, and
 * picks the first result that fits a length tier. Before sending, ReserveSMS must obtain an id
 * from the service at Url; after the gateway accepts the message, UpdateSMS reports the gateway's
 * message id against that id. ReserveSMS and UpdateSMS share one request envelope: a random key
 * from NextKeyNumber, its salted hash, and an encrypted form-encoded payload.
 */
using Draderel.Addon.de.smstrade.gateway;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Exchange;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Settings.Access;
using Draderel.Common.Utils;
using Draderel.Licence;
using Draderel.Utils;
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Addon.Benachrichtigungen.Carrier
{
/// <summary>
/// The class holds no instance state. ApiKey is a static field that Send overwrites from the shop
/// settings on every call, before the gateway uses it. Msgtexte runs from the most detailed
/// template to the barest, and the selection loops in Send depend on that order, so inserting a
/// template changes which text wins for a given length. Md5add salts both the request hash and the
/// expected response key, and Auth is sent as the authentification field in every payload.
/// </summary>
public	static class SMS
    {        
        /// <summary>
        /// SmsTrade API key
        /// </summary>
        private static string ApiKey = "YOUR_SMSTRADE_API_KEY";

        /// <summary>
        /// Draderel SMS url
        /// </summary>
        private const string Url = "http://storage.sms-service.example/api.php";

        /// <summary>
        /// Draderel SMS additionhash
        /// </summary>
        private const string Md5add = "YOUR_MD5_ADDITION";

        /// <summary>
        /// Draderel SMS authentification
        /// </summary>
        private const string Auth = "YOUR_SMS_AUTHENTIFICATION";

        /// <summary>
        /// Available sms texts
        /// </summary>
        private static readonly List<string> Msgtexte = new List<string>()
        {
            "[%ANREDE%],\r\n\r\nIhre Bestellung [%BESTELLNR%] [%BESTELLDATUM%] [%PLATTFORM%] wird Ihnen voraussichtlich im Laufe des heutigen Tages [%UHRZEIT%] [%LOGISTIKER%] zugestellt.\r\n[%TRACKING%]\r\n\r\nMit freundlichen Gruessen\r\n\r\n[%FIRMA%]\r\n[%URL%]",
            "[%ANREDE%],\r\n\r\nIhre Bestellung [%BESTELLNR%] [%BESTELLDATUM%] [%PLATTFORM%] wird Ihnen voraussichtlich im Laufe des heutigen Tages [%UHRZEIT%] [%LOGISTIKER%] zugestellt.\r\n[%TRACKING%]\r\n\r\nMit freundlichen Gruessen\r\n\r\n[%FIRMA%]",
            "[%ANREDE%],\r\n\r\nIhre Bestellung [%BESTELLDATUM%] [%PLATTFORM%] wird Ihnen voraussichtlich im Laufe des heutigen Tages [%UHRZEIT%] [%LOGISTIKER%] zugestellt.\r\n[%TRACKING%]\r\n\r\nMit freundlichen Gruessen\r\n\r\n[%FIRMA%]\r\n[%URL%]",
            "[%ANREDE%],\r\n\r\nIhre Bestellung [%BESTELLDATUM%] [%PLATTFORM%] wird Ihnen voraussichtlich im Laufe des heutigen Tages [%UHRZEIT%] [%LOGISTIKER%] zugestellt.\r\n[%TRACKING%]\r\n\r\nMit freundlichen Gruessen\r\n\r\n[%FIRMA%]",
            "[%ANREDE%],\r\n\r\nIhre Bestellung [%BESTELLDATUM%] [%PLATTFORM%] wird Ihnen voraussichtlich im Laufe des heutigen Tages [%UHRZEIT%] [%LOGISTIKER%] zugestellt.\r\n[%TRACKING%]",
            "[%ANREDE%],\r\n\r\nIhre Bestellung wird Ihnen voraussichtlich im Laufe des heutigen Tages [%UHRZEIT%] [%LOGISTIKER%] zugestellt.\r\n[%TRACKING%]",
            "[%ANREDE%],\r\n\r\nIhre Bestellung wird Ihnen voraussichtlich im Laufe des heutigen Tages [%LOGISTIKER%] zugestellt.\r\n[%TRACKING%]\r\n\r\nMit freundlichen Gruessen\r\n\r\n[%FIRMA%]\r\n[%URL%]",
            "[%ANREDE%],\r\n\r\nIhre Bestellung [%BESTELLNR%] [%BESTELLDATUM%] [%PLATTFORM%] wird Ihnen voraussichtlich im Laufe des heutigen Tages [%UHRZEIT%] zugestellt.\r\n[%TRACKING%]\r\n\r\nMit freundlichen Gruessen\r\n\r\n[%FIRMA%]\r\n[%URL%]",
            "[%ANREDE%],\r\n\r\nIhre Bestellung [%BESTELLNR%] [%BESTELLDATUM%] [%PLATTFORM%] wird Ihnen voraussichtlich im Laufe des heutigen Tages [%UHRZEIT%] zugestellt.\r\n[%TRACKING%]\r\n\r\nMit freundlichen Gruessen\r\n\r\n[%FIRMA%]",
            "[%ANREDE%],\r\n\r\nIhre Bestellung [%BESTELLDATUM%] [%PLATTFORM%] wird Ihnen voraussichtlich im Laufe des heutigen Tages [%UHRZEIT%] zugestellt.\r\n[%TRACKING%]\r\n\r\nMit freundlichen Gruessen\r\n\r\n[%FIRMA%]\r\n[%URL%]",
            "[%ANREDE%],\r\n\r\nIhre Bestellung [%BESTELLDATUM%] [%PLATTFORM%] wird Ihnen voraussichtlich im Laufe des heutigen Tages [%UHRZEIT%] zugestellt.\r\n[%TRACKING%]\r\n\r\nMit freundlichen Gruessen\r\n\r\n[%FIRMA%]",
            "[%ANREDE%],\r\n\r\nIhre Bestellung [%BESTELLDATUM%] [%PLATTFORM%] wird Ihnen voraussichtlich im Laufe des heutigen Tages [%UHRZEIT%] zugestellt.\r\n[%TRACKING%]",
            "[%ANREDE%],\r\n\r\nIhre Bestellung wird Ihnen voraussichtlich im Laufe des heutigen Tages [%UHRZEIT%] zugestellt.\r\n[%TRACKING%]",
            "[%ANREDE%],\r\n\r\nIhre Bestellung wird Ihnen voraussichtlich im Laufe des heutigen Tages zugestellt.\r\n[%TRACKING%]\r\n\r\nMit freundlichen Gruessen\r\n\r\n[%FIRMA%]\r\n[%URL%]",
            "[%ANREDE%],\r\n\r\nIhre Bestellung [%BESTELLNR%] [%BESTELLDATUM%] [%PLATTFORM%] wird Ihnen voraussichtlich im Laufe des heutigen Tages [%UHRZEIT%] zugestellt.\r\n\r\nMit freundlichen Gruessen\r\n\r\n[%FIRMA%]\r\n[%URL%]",
            "[%ANREDE%],\r\n\r\nIhre Bestellung [%BESTELLNR%] [%BESTELLDATUM%] [%PLATTFORM%] wird Ihnen voraussichtlich im Laufe des heutigen Tages zugestellt.\r\n\r\nMit freundlichen Gruessen\r\n\r\n[%FIRMA%]\r\n[%URL%]",
            "[%ANREDE%],\r\n\r\nIhre Bestellung [%BESTELLDATUM%] [%PLATTFORM%] wird Ihnen voraussichtlich im Laufe des heutigen Tages zugestellt.\r\n\r\nMit freundlichen Gruessen\r\n\r\n[%FIRMA%]\r\n[%URL%]",
            "[%ANREDE%],\r\n\r\nIhre Bestellung [%BESTELLDATUM%] wird Ihnen voraussichtlich im Laufe des heutigen Tages zugestellt.\r\n\r\nMit freundlichen Gruessen\r\n\r\n[%FIRMA%]\r\n[%URL%]",
            "[%ANREDE%],\r\n\r\nIhre Bestellung [%BESTELLDATUM%] [%PLATTFORM%] wird Ihnen voraussichtlich im Laufe des heutigen Tages zugestellt.\r\n\r\nMit freundlichen Gruessen\r\n\r\n[%FIRMA%]",
            "[%ANREDE%],\r\n\r\nIhre Bestellung [%PLATTFORM%] wird Ihnen voraussichtlich im Laufe des heutigen Tages zugestellt.\r\n\r\nMit freundlichen Gruessen\r\n\r\n[%FIRMA%]",
            "[%ANREDE%],\r\n\r\nIhre Bestellung wird Ihnen voraussichtlich im Laufe des heutigen Tages zugestellt.\r\n\r\nMit freundlichen Gruessen\r\n\r\n[%FIRMA%]",
            "[%ANREDE%],\r\n\r\nIhre Bestellung wird Ihnen voraussichtlich im Laufe des heutigen Tages zugestellt.",
            "Ihre Bestellung wird Ihnen voraussichtlich im Laufe des heutigen Tages zugestellt.\r\n\r\nMit freundlichen Gruessen\r\n\r\n[%FIRMA%]",
            "Ihre Bestellung wird Ihnen voraussichtlich im Laufe des heutigen Tages zugestellt."      
        };

        /// <summary>
        /// Sendet eine SMS
        /// </summary>
        /// <param name="sending"></param>        
        /// <param name="shop"></param>
        public static bool Send(Sending sending, UShop shop)
        {
            // Default sender. The company name replaces it later only when this exact value is
            // still in place after the settings are read.
            var fromText = "Unicorn 2";
            var firmaName = String.Empty;
            var firmaUrl = String.Empty;
            var text = String.Empty;
            JTLAccess jtlAccess = null;

            // The outer connection is the add-on database and the inner one the merchandise
            // database, opened with the access data from the shop settings. The lambda writes its
            // results into the captured locals above.
            DatabaseConnector.DoWith(unicorn =>
                DatabaseConnector.DoWith(wawi =>
                {
                    // Load JTL-Shop settings
                    var settings = ShopSettings.Load(unicorn, shop);
                    // A null sender setting keeps the default. An empty string is kept as it is,
                    // and it also disables the company-name fallback below because it no longer
                    // equals the default.
                    fromText = settings.BenachrichtigungSmsAbsender ?? fromText;
                    ApiKey = settings.SMSTradeApiKey;

                    jtlAccess = ShopSettings.Load(unicorn, shop).JtlAccess;
                    // The company row is matched by the Company id of the access data. When no row
                    // is found, name and web address stay empty, and the FIRMA and URL
                    // placeholders are blanked in every template.
                    var firma = wawi.Select<TFirma>().Where(TFirma.Columns.ID, jtlAccess.Company).ExecuteFirst();
                    if (firma != null)
                    {
                        firmaName = firma.Name;
                        firmaUrl = firma.WWW;
                    }
                },ShopSettings.Load(unicorn, shop).JtlAccess),
            new UnicornLogin());

            // The company name becomes the sender only when it has 1 to 11 characters. For
            // example, a 14-character name keeps the default sender.
            if (fromText.Equals("Unicorn 2") && firmaName.Length > 0 && firmaName.Length <= 11)
            {
                fromText = firmaName;
            }

            // First pass: templates are tried in list order, and the first non-empty text under
            // 320 characters wins, so the most detailed template that fits is chosen.
            foreach (var msgtext in Msgtexte)
            {
                var msg = generateText(msgtext, sending, firmaName, firmaUrl);

                if (msg.HasContent() && msg.Length < 320)
                {
                    text = msg;
                    break;
                }
            }

            // The second and third passes repeat the scan with the looser limits 480 and 640. For
            // example, if every generated text is at least 320 characters and the first template
            // yields 450, the second pass picks it.
            if (!text.HasContent())
            {
                foreach (var msgtext in Msgtexte)
                {
                    var msg = generateText(msgtext, sending, firmaName, firmaUrl);

                    if (msg.HasContent() && msg.Length < 480)
                    {
                        text = msg;
                        break;
                    }
                }
            }

            // If no template stays under 640 characters, text remains empty and the method returns
            // false without contacting any service.
            if (!text.HasContent())
            {
                foreach (var msgtext in Msgtexte)
                {
                    var msg = generateText(msgtext, sending, firmaName, firmaUrl);

                    if (msg.HasContent() && msg.Length < 640)
                    {
                        text = msg;
                        break;
                    }
                }
            }

            if (text.HasContent())
            {
                // The reservation must come first: without an id from the service nothing is sent.
                // The customer name is joined from salutation, first name and last name with
                // single spaces.
                var smsid = ReserveSMS(sending.Kunde.Mobil, sending.Kunde.Kundennummer, $"{sending.Kunde.Anrede} {sending.Kunde.Vorname} {sending.Kunde.Nachname}");

                if (smsid.HasContent())
                {
                    // The licence key, with its hyphens removed, is passed to the gateway as the
                    // ref parameter.
                    var jtlAccessKey = DatabaseConnector.DoWith<string>(licence => Lic.GetLicence(licence),
                            new LicenceLogin()).Replace("-", String.Empty);

                    // Cut out the last six numbers
                    try
                    {
                        // If the key has fewer than six characters, Substring throws and the empty
                        // catch leaves the hyphen-free key unchanged.
                        jtlAccessKey =
                            jtlAccessKey.Substring(0, jtlAccessKey.Length - 6);
                    }
                    catch
                    {
                    }

                    // Turns off the Expect: 100-continue handshake. This is a static setting that
                    // affects service points created afterwards anywhere in the application
                    // domain.
                    ServicePointManager.Expect100Continue = false;
                    Smstrade gateway = new Smstrade();
                    gateway.CookieContainer = new CookieContainer();
                    // message_id is set to 1 and ref carries the shortened licence key; both
                    // travel with the sendSMS call below.
                    gateway.setOptionalParam("message_id", "1");
                    gateway.setOptionalParam("ref", jtlAccessKey);

                    string[] returnString = null;
                    try
                    {
                        // A gateway exception is logged as a warning and ends the send with false.
                        // The reservation made above is then never updated.
                        returnString = gateway.sendSMS(ApiKey, sending.Kunde.Mobil, text, "gold", fromText);
                    }
                    catch(Exception ex)
                    {
                        Log.Warning(ex);
                        return false;
                    }
                    // The second element of the reply is taken as the gateway's message id, and
                    // the reservation is updated only when it is present. The method still returns
                    // true once sendSMS has returned.
                    if (returnString != null && returnString.Length >= 2 && returnString[1].HasContent())
                    {
                        UpdateSMS(sending.Kunde.Mobil, smsid, returnString[1]);
                    }
                    return true;
                }
            }

            // Reached when no template fitted or the reservation returned no id.
            return false;
        }


        /// <summary>
        /// Die SMS registrieren mit dem Webservice
        /// Dort wird geprüft, ob es pro Woche zu viele SMS versandt werden
        /// </summary>
        /// <param name="sms"></param>
        /// <param name="kdnr"></param>
        /// <param name="kdname"></param>
        /// <returns></returns>
        static string ReserveSMS(string sms, string kdnr, string kdname)
        {
            // An empty return means the reservation failed. null is returned only for state 102.
            var retVal = String.Empty;
            var action = "reserveSMS";
            var checkKey = false;

            var _requestParams = new System.Collections.Generic.Dictionary<string, string>();

            // Request signature: api_key1 is the hash of a fresh random number from NextKeyNumber,
            // and api_key2 is the hash of api_key1 plus Md5add, so each request carries a new
            // pair.
            var key = HashUtils.CalculateMd5Hash(NextKeyNumber().ToString());
            var hash = HashUtils.CalculateMd5Hash(key + Md5add);

            _requestParams["api_key1"] = key;
            _requestParams["api_key2"] = hash;

            // The payload is built as a form-encoded string. Each value is cleaned with
            // DeleteBadFunctions and StripControlCharacters, URL-encoded with the system default
            // encoding and passed through FixEncode.
            var _jsonBuilder = new StringBuilder();
            _jsonBuilder.Append("action=" + action);
            _jsonBuilder.Append("&authentification=" + HtmlUtils.FixEncode(System.Web.HttpUtility.UrlEncode(
                HtmlUtils.StripControlCharacters(SQLUtils.DeleteBadFunctions(Auth)), Encoding.Default)));

            // The full licence key, hyphens included, is read through its own connection and goes
            // into the payload, whereas Send passes a trimmed form to the gateway.
            var jtlAccessKey = HtmlUtils.FixEncode(System.Web.HttpUtility.UrlEncode(
                HtmlUtils.StripControlCharacters(SQLUtils.DeleteBadFunctions(
                    DatabaseConnector.DoWith<string>(licence => Lic.GetLicence(licence),
                        new LicenceLogin()))), Encoding.Default));

            _jsonBuilder.Append("&licence=" + jtlAccessKey);
            _jsonBuilder.Append("&sms=" + HtmlUtils.FixEncode(System.Web.HttpUtility.UrlEncode(
                HtmlUtils.StripControlCharacters(SQLUtils.DeleteBadFunctions(sms)), Encoding.Default)));
            _jsonBuilder.Append("&kdnr=" + HtmlUtils.FixEncode(System.Web.HttpUtility.UrlEncode(
                HtmlUtils.StripControlCharacters(SQLUtils.DeleteBadFunctions(kdnr)), Encoding.Default)));
            _jsonBuilder.Append("&kdname=" + HtmlUtils.FixEncode(System.Web.HttpUtility.UrlEncode(
                HtmlUtils.StripControlCharacters(SQLUtils.DeleteBadFunctions(kdname)), Encoding.Default)));

            // Only the payload is encrypted and sent as data; the two keys stay in clear beside
            // it.
            _requestParams["data"] = Common.Crypter.Encrypt(_jsonBuilder.ToString());

            // Parameters are joined as &name=value, so the string starts with an ampersand. The
            // values are inserted without further encoding.
            System.String atParameters = System.String.Empty;
            foreach (System.Collections.Generic.KeyValuePair<string, string> res in _requestParams)
            {
                atParameters = atParameters + "&" + res.Key + "=" + res.Value;
            }

            var response = new global::Draderel.Common.Utils.MyWebRequest(Url, "POST", atParameters).GetResponse();

            // Check Response
            try
            {
                if (response.HasContent())
                {
                    // The response is first read as a state object. For states 100 and 101, the
                    // reply key must equal the hash of api_key2 plus Md5add, so a reply is
                    // accepted only if it matches this request's own signature.
                    var answerid = Newtonsoft.Json.JsonConvert.DeserializeObject<global::Draderel.Addon.Katalogdaten.unicornEAN.Response.AnswerState>(response);
                    if (answerid.state == 100 || answerid.state == 101)
                    {
                        if (answerid.key.Equals(HashUtils.CalculateMd5Hash(_requestParams["api_key2"] + Md5add)))
                        {
                            checkKey = true;
                        }
                    }

                    // State 102 logs a warning and returns null, which Send treats as no
                    // reservation.
                    if (answerid.state == 102)
                    {
                        Log.Warning("SMS Authentification is not valid.");
                        return null;
                    }
                }
            }
            catch
            {
            }

            // A response that is empty, fails to parse, has another state or carries a wrong key
            // leaves checkKey false, and the method returns an empty string.
            if (checkKey)
            {
                // The same response is parsed a second time as a full answer, and its URL-decoded
                // Id becomes the reservation id. A missing answer or Id also yields an empty
                // string.
                var result = Newtonsoft.Json.JsonConvert.DeserializeObject<global::Draderel.Addon.Katalogdaten.unicornEAN.Response.Answer>(response);

                if (result != null)
                {
                    var answerData = result.answer;
                    if (answerData != null)
                    {
                        if (answerData.Id != null)
                        {
                            retVal = System.Web.HttpUtility.UrlDecode(answerData.Id);
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Die SMS als versandt markieren, Status aktualisieren.
        /// </summary>
        /// <param name="sms"></param>
        /// <param name="id"></param>
        /// <param name="messageId"></param>
        static void UpdateSMS(string sms, string id, string messageId)
        {
            // Uses the same signature, payload encoding and encryption as ReserveSMS, with the
            // reservation id and the gateway's message id as its fields.
            var action = "updateSMS";

            var _requestParams = new System.Collections.Generic.Dictionary<string, string>();

            var key = HashUtils.CalculateMd5Hash(NextKeyNumber().ToString());
            var hash = HashUtils.CalculateMd5Hash(key + Md5add);

            _requestParams["api_key1"] = key;
            _requestParams["api_key2"] = hash;

            var _jsonBuilder = new StringBuilder();
            _jsonBuilder.Append("action=" + action);
            _jsonBuilder.Append("&authentification=" + HtmlUtils.FixEncode(System.Web.HttpUtility.UrlEncode(
                HtmlUtils.StripControlCharacters(SQLUtils.DeleteBadFunctions(Auth)), Encoding.Default)));
            var jtlAccessKey = HtmlUtils.FixEncode(System.Web.HttpUtility.UrlEncode(
                HtmlUtils.StripControlCharacters(SQLUtils.DeleteBadFunctions(
                    DatabaseConnector.DoWith<string>(licence => Lic.GetLicence(licence),
                        new LicenceLogin()))), Encoding.Default));

            _jsonBuilder.Append("&licence=" + jtlAccessKey);
            _jsonBuilder.Append("&sms=" + HtmlUtils.FixEncode(System.Web.HttpUtility.UrlEncode(
                HtmlUtils.StripControlCharacters(SQLUtils.DeleteBadFunctions(sms)), Encoding.Default)));
            _jsonBuilder.Append("&id=" + HtmlUtils.FixEncode(System.Web.HttpUtility.UrlEncode(
                HtmlUtils.StripControlCharacters(SQLUtils.DeleteBadFunctions(id)), Encoding.Default)));
            _jsonBuilder.Append("&messageId=" + HtmlUtils.FixEncode(System.Web.HttpUtility.UrlEncode(
                HtmlUtils.StripControlCharacters(SQLUtils.DeleteBadFunctions(messageId)), Encoding.Default)));

            _requestParams["data"] = Common.Crypter.Encrypt(_jsonBuilder.ToString());

            System.String atParameters = System.String.Empty;
            foreach (System.Collections.Generic.KeyValuePair<string, string> res in _requestParams)
            {
                atParameters = atParameters + "&" + res.Key + "=" + res.Value;
            }

            // The response is not inspected, so Send never learns whether the update succeeded.
            var response = new MyWebRequest(Url, "POST", atParameters).GetResponse();
        }

        /// <summary>
        /// Liefert eine Zufallszahl zwischen 100000000 und 999999998
        /// </summary>
        /// <returns></returns>
        private static int NextKeyNumber()
        {
            // Four random bytes from a cryptographic generator form an unsigned integer. It is
            // reduced modulo 899999999 and then shifted up by 100000000.
            var bytes = new byte[4];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(bytes);
            }
            // Example: an unsigned value of 900000000 leaves remainder 1 and gives 100000001. The
            // largest remainder, 899999998, gives 999999998, which still fits in an int.
            return 100000000 + (int)(BitConverter.ToUInt32(bytes, 0) % 899999999u);
        }

        /// <summary>
        /// Generiert einen Textvorlage
        /// </summary>
        /// <param name="text"></param>
        /// <param name="sending"></param>
        /// <param name="firmaName"></param>
        /// <param name="firmaUrl"></param>
        /// <returns></returns>
        internal static string generateText(string text, Sending sending, string firmaName, string firmaUrl)
        {
            // Anrede
            var anrede = "Sehr geehrter Kunde";
            // Gender M or W gives a salutation with the last name; any other value keeps the
            // neutral default.
            switch (sending.Kunde.Geschlecht)
            {
                case Common.Enums.Geschlecht.M:
                    anrede = "Sehr geehrter Herr " + sending.Kunde.Nachname;
                    break;
                case Common.Enums.Geschlecht.W:
                    anrede = "Sehr geehrte Frau " + sending.Kunde.Nachname;
                    break;
            }
            // The salutation is inserted first. The order number after it is replaced
            // unconditionally in parentheses, preferring the marketplace order id over the
            // internal one, so a template with that placeholder always shows the parentheses.
            text = text.Replace("[%ANREDE%]", anrede);
           
            // Bestellnummer
            text = text.Replace("[%BESTELLNR%]", "(" + ((sending.MarketplaceOrderId != null && sending.MarketplaceOrderId.HasContent()) ? sending.MarketplaceOrderId : sending.WawiOrderId) + ")");

            // Bestelldatum
            if (sending.OrderDate.HasValue && sending.OrderDate.HasContent())
            {
                // The date follows vom in day.month.year form. Without an order date, the
                // placeholder is blanked at the end.
                text = text.Replace("[%BESTELLDATUM%]", "vom " + sending.OrderDate.Value.ToString("dd.MM.yyyy"));
            }

            // Plattform
            if (sending.Marketplace != null && sending.Marketplace.HasContent())
            {
                // The marketplace name Dummy is replaced by the company name, so an empty company
                // name leaves only via.
                text = text.Replace("[%PLATTFORM%]", "via " + (sending.Marketplace.Equals("Dummy") ? firmaName : sending.Marketplace));
            }

            // Firma
            if (firmaName != null && firmaName.HasContent())
            {
                text = text.Replace("[%FIRMA%]", firmaName);   
            }

            // Url
            if (firmaUrl != null && firmaUrl.HasContent())
            {
                text = text.Replace("[%URL%]", firmaUrl);
            }

            // Uhrzeit
            if (sending.Between.HasContent())
            {
                // The delivery window is inserted after zwischen exactly as given. For example, a
                // Between value of 10-12 gives zwischen 10-12.
                text = text.Replace("[%UHRZEIT%]", $"zwischen {sending.Between}");
            }

            // Logistikpartner
            if (sending.Logistikparter.HasContent())
            {
                // The tracking placeholder is filled only when carrier, ident code and a shortened
                // link are all present. Because Send calls generateText once for each template
                // tried, the link service is called again on each of those calls whenever carrier
                // and ident code are set.
                text = text.Replace("[%LOGISTIKER%]", "mit " + sending.Logistikparter);

                if (sending.IdentCode.HasContent())
                {
                    var url = generateTrackingLink(sending.IdentCode, sending.Logistikparter);
                    if (url.HasContent())
                    {
                        text = text.Replace("[%TRACKING%]", $"Sendungsverfolgung: {url}");
                    }
                }
            }

            // Replace tags that were not set.
            text = text.Replace("[%ANREDE%]", String.Empty);
            // Placeholders that were not filled are removed, but the spaces and line breaks around
            // them stay. This is how optional data drops out of a template, and it shortens the
            // text that Send measures.
            text = text.Replace("[%BESTELLNR%]", String.Empty);
            text = text.Replace("[%BESTELLDATUM%]", String.Empty);
            text = text.Replace("[%PLATTFORM%]", String.Empty);
            text = text.Replace("[%FIRMA%]", String.Empty);
            text = text.Replace("[%URL%]", String.Empty);
            text = text.Replace("[%UHRZEIT%]", String.Empty);
            text = text.Replace("[%LOGISTIKER%]", String.Empty);
            text = text.Replace("[%TRACKING%]", String.Empty);

            return text;
        }

        /// <summary>
        /// Generiert einen Versand-Ablaufverfolgung Link
        /// </summary>
        /// <param name="trackingId"></param>
        /// <param name="logistikpartner"></param>
        /// <returns></returns>
        private static string generateTrackingLink(string trackingId, string logistikpartner)
        {
            var slug = String.Empty;
            // The carrier name is lower-cased and matched against ten known names. Any other
            // carrier yields an empty slug and therefore no link.
            switch (logistikpartner.ToLower())
            {
                case "deutsche post":
                    slug = "deutsch-post";
                    break;
                case "dhl":
                    slug = "dhl-germany";
                    break;
                case "dpd":
                    slug = "dpd-de";
                    break;
                case "fedex":
                    slug = "fedex";
                    break;
                case "gls":
                    slug = "gls";
                    break;
                case "hermes":
                    slug = "hermes-de";
                    break;
                case "österreichische post":
                    slug = "austrian-post";
                    break;
                case "schweizer post":
                    slug = "swiss-post";
                    break;
                case "tnt":
                    slug = "tnt";
                    break;
                case "ups":
                    slug = "ups";
                    break;
                default:
                    slug = String.Empty;
                    break;
            }

            if (!slug.HasContent()) return String.Empty;
            if (!trackingId.HasContent()) return String.Empty;

            // The tracking id is trimmed before it is placed in the path of the tracking address.
            var url = $"https://track.aftership.com/{slug}/{trackingId.Trim()}";
            if (!url.HasContent()) return String.Empty;

            // The hash of the current time, carrier and tracking id supplies the first six
            // characters as the short keyword, so repeated calls for the same shipment request
            // different keywords.
            var hash = HashUtils.CalculateMd5Hash($"{DateTime.Now.ToString()}{logistikpartner}{trackingId}");
            if (!hash.HasContent()) return String.Empty;

            // The shortener is asked for a short URL in simple format, and its reply body is used
            // as the link. An empty reply gives no link.
            var result =
                HttpUtils.Get(
                    $"http://short.example/yourls-api.php?signature=YOUR_SHORTENER_SIGNATURE&action=shorturl&format=simple&title=Sendungsverfolgung&keyword={hash.Substring(0, 6)}&url={url}");
            if (!result.HasContent()) return String.Empty;

            return result.Replace("http://", String.Empty).Trim();
        }
    }
}
