/*
 * Sends one signed, encrypted action call to the catalogue portal's api.php and returns the
 * decoded answer. BuildParameters derives a one-time key pair from a random nonce and the API key,
 * and encrypts the action with its URL-encoded parameters. Send posts these fields and checks that
 * the returned key matches a hash of the second key plus the API key. Only after that check does
 * it deserialize the full Answer and URL-decode its text fields. The API key, URL and HTTP method
 * sit in static fields that every constructor call overwrites, so all instances use the values of
 * the latest construction.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Draderel.Addon.Katalogdaten.unicornEAN.Response;
using Draderel.Common;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Utils;
using Crypter = Draderel.Common.Crypter;

namespace Draderel.Addon.Katalogdaten.unicornEAN.Communication
{
    public class Request
    {
        /// <summary>
        /// Static like the two fields below: each new Request replaces the value for every
        /// instance.
        /// </summary>
        private static string REQUEST_METHOD = "POST";
        private static string MD5_ADD;
        private static string URL;

        /// <summary>
        /// Set to false when the response cannot be read as an AnswerState; nothing in this class
        /// sets it back to true.
        /// </summary>
        public bool serverIsValid = true;

        /// <summary>
        /// Only ever set to true in this class, so once one response has passed, later Send calls
        /// on the same instance skip the validity gate.
        /// </summary>
        public bool answerIsValid;

        public Request(string apikey, string url, string method)
        {
            // The API key is not posted as such; it is the secret appended before hashing in both
            // directions.
            MD5_ADD = apikey;

            URL = url + "/api.php";

            // Normalised to upper case, e.g. "post" becomes "POST".
            REQUEST_METHOD = method.ToUpper();
        }

        /// <summary>
        /// Builds the three posted fields. api_key1 is the MD5 of a random nonce, api_key2 is the
        /// MD5 of api_key1 followed by the API key, and data is the encrypted string
        /// "action=…&amp;key=value…". Send later expects the answer key to be MD5(api_key2 + API
        /// key).
        /// </summary>
        private static Dictionary<string, object> BuildParameters(string action,
            Dictionary<string, string> parameterDic)
        {
            var dic = new Dictionary<string, object>();

            var randKey1 = HashUtils.CalculateMd5Hash(NextNonce().ToString());

            var randKey2 = HashUtils.CalculateMd5Hash(randKey1 + MD5_ADD);

            dic["api_key1"] = randKey1;

            dic["api_key2"] = randKey2;

            var parameters = new StringBuilder();

            parameters.Append("action=" + action);

            foreach (var item in parameterDic)
            {
                // Pairs with an empty key or value are left out, so callers can pass fields such
                // as a missing MPN without them being sent.
                if (!item.Key.HasContent(false) || !item.Value.HasContent(false)) continue;

                var key = item.Key;
                var value = item.Value;

                // URL-encoding turns & and = inside keys and values into escapes, so they cannot
                // split a pair once joined.
                key = HtmlUtils.FixEncode(HttpUtility.UrlEncode(HtmlUtils.StripControlCharacters(key), Encoding.Default));
                value = HtmlUtils.FixEncode(HttpUtility.UrlEncode(HtmlUtils.StripControlCharacters(value), Encoding.Default));

                parameters.Append("&" + key + "=" + value);
            }

            dic["data"] = Crypter.Encrypt(parameters.ToString());

            return dic;
        }

        /// <summary>
        /// Returns a uniformly random integer from 100000000 to 999999998 by rejection sampling.
        /// range is 899999999, and limit (3599999996) is the largest multiple of range not above
        /// uint.MaxValue. Draws at or above limit are repeated, so value % range has no bias.
        /// </summary>
        private static int NextNonce()
        {
            const uint min = 100000000;
            const uint range = 999999999 - min;
            var limit = uint.MaxValue - uint.MaxValue % range;
            var bytes = new byte[4];
            using (var rng = RandomNumberGenerator.Create())
            {
                uint value;
                do
                {
                    rng.GetBytes(bytes);
                    value = BitConverter.ToUInt32(bytes, 0);
                } while (value >= limit);

                return (int) (min + value % range);
            }
        }

        public Answer Send(string action, Dictionary<string, string> parameterDic)
        {
            var paramsString = string.Empty;

            var parameters = BuildParameters(action, parameterDic);
            // Each field gets a leading &, so the body starts with one, e.g.
            // "&api_key1=…&api_key2=…&data=…"; values are not encoded again here.
            foreach (var item in parameters)
                paramsString += "&" + item.Key + "=" + item.Value;

            var responseString = new MyWebRequest(URL, REQUEST_METHOD, paramsString).GetResponse();

            try
            {
                if (responseString.HasContent(false))
                {
                    var response = Newtonsoft.Json.JsonConvert.DeserializeObject<AnswerState>(responseString);
                    // The portal proves it knows the API key by returning MD5(api_key2 + API key);
                    // only a matching key together with state 100 marks the answer valid.
                    if (response.key.Equals(HashUtils.CalculateMd5Hash(parameters["api_key2"] + MD5_ADD)))
                    {
                        if (response.state == 100)
                        {
                            answerIsValid = true;
                        }

                        if (response.state == 100)
                        {
                            answerIsValid = true;
                        }
                    }

                    // State 102 is checked whatever the key and logged as failed authentication.
                    if (response.state == 102)
                    {
                        Log.Warning("EANPortal Authentification is not valid.");
                        return null;
                    }
                }
            }
            catch (Exception)
            {
                // A body that is not valid JSON for AnswerState lands here; on a fresh instance
                // this also leads to the null return below.
                serverIsValid = false;
            }


            if (!answerIsValid) return null;

            Answer ret = null;
            try
            {
                // The same text is read a second time, now including the answer payload.
                ret = Newtonsoft.Json.JsonConvert.DeserializeObject<Answer>(responseString);

                Log.Verbose(responseString);

                if (ret != null)
                    if (ret.answer != null)
                    {
                        // Text fields arrive URL-encoded and are decoded in place; Id is left as
                        // sent, and Attribute is decoded again per pair by the connector.
                        var a = ret.answer;

                        if (a.Attribute != null)
                            a.Attribute = HttpUtility.UrlDecode(a.Attribute);

                        if (a.EAN != null)
                            a.EAN = HttpUtility.UrlDecode(a.EAN);

                        if (a.Hersteller != null)
                            a.Hersteller = HttpUtility.UrlDecode(a.Hersteller);

                        if (a.Kategorie != null)
                            a.Kategorie = HttpUtility.UrlDecode(a.Kategorie);

                        if (a.Kurzbeschreibung != null)
                            a.Kurzbeschreibung = HttpUtility.UrlDecode(a.Kurzbeschreibung);

                        if (a.Langbeschreibung != null)
                            a.Langbeschreibung = HttpUtility.UrlDecode(a.Langbeschreibung);

                        if (a.MPN != null)
                            a.MPN = HttpUtility.UrlDecode(a.MPN);

                        if (a.PortalID != null)
                            a.PortalID = HttpUtility.UrlDecode(a.PortalID);

                        if (a.PortalName != null)
                            a.PortalName = HttpUtility.UrlDecode(a.PortalName);

                        if (a.Produktbezeichnung != null)
                            a.Produktbezeichnung = HttpUtility.UrlDecode(a.Produktbezeichnung);
                    }
            }
            catch (Exception ex)
            {
                // The failure is logged with the action and raw response, and whatever ret holds
                // by then is returned, possibly only partly decoded.
                Log.Warning("Could not get api answer");
                Log.Warning("method: " + action);
                Log.Warning("response: " + responseString);
                Log.Warning(ex);
            }

            return ret;
        }
    }
}
