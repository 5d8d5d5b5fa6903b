/*
 * Parses the line-based text answers of an EAN lookup service into OpenEanProduct objects.
 * OpenEanResponseEan reads an answer in which a line of three dashes separates a header from a
 * body, and a line "end" stops reading. It takes the first body line, or the first header line if
 * there is no body, as the EAN. OpenEanResponse reads key=value lines from the header and the
 * first body block and turns the numeric error field into a SuccessValue. Only when that status is
 * OK does it copy the known fields into Result, HTML-decoding them and expanding the contents bit
 * mask into readable attribute texts; its parse failures are logged as warnings rather than
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Draderel.Common.Logging;

namespace Draderel.Addon.Katalogdaten.openEan
{
    #region OpenEanResponseEan

    /// <summary>
    /// Outcome of an answer that carries only the EAN as a bare line, with no key=value fields.
    /// </summary>
    public class OpenEanResponseEan
    {
        #region Methods

        /// <summary>
        /// Sorts every non-empty line into the block before or after the first separator; later
        /// separator lines do not start a new block, so everything after the first one lands in one
        /// list.
        /// </summary>
        public OpenEanResponseEan(string response)
        {
            var linesAfterSeparator = new List<string>();
            var linesBeforeSeparator = new List<string>();
            var separatorSeen = false;

            // Splitting on all three line-break styles lets Windows, old Mac and Unix endings
            // parse alike; an empty response yields one empty line, which leads to NotFound.
            string[] lines = Regex.Split(response, "\r\n|\r|\n");
            foreach (var line in lines)
            {
                if (line.Equals("---"))
                {
                    separatorSeen = true;
                    // The continue skips the status update below, so an answer made only of
                    // separator lines leaves Success at its zero value and Result null.
                    continue;
                }

                // Reading stops here before the status is recomputed, so the outcome stays what
                // the previous line produced; if end is the first line, Success keeps its zero
                // value and Result stays null.
                if (line.Equals("end")) break;

                if (line.HasContent(false) && !line.Equals("---") && !line.Equals("end"))
                {
                    if (!separatorSeen)
                        linesBeforeSeparator.Add(line);
                    else
                        linesAfterSeparator.Add(line);
                }

                {
                    // Success and Result are rebuilt after every non-separator line, so the values
                    // left are those from the last line processed. Example: A, ---, B, end gives
                    // EAN B; A, end gives EAN A.
                    if (linesAfterSeparator.Count > 0 || linesBeforeSeparator.Count > 0)
                    {
                        Success = SuccessValue.OK;
                        Result = new OpenEanProduct
                        {
                            Attribute = new List<string>(),
                            EAN = linesAfterSeparator.Count > 0 ? linesAfterSeparator[0] : linesBeforeSeparator[0]
                        };
                    }
                    else
                    {
                        Success = SuccessValue.NotFound;
                    }
                }
            }
        }

        #endregion

        #region Properties

        public SuccessValue Success { get; private set; }

        public OpenEanProduct Result { get; private set; }

        #endregion
    }

    #endregion

    #region OpenEanResponse

    /// <summary>
    /// Outcome of a key=value answer; the parameterless constructor gives an empty NotFound result
    /// for callers with nothing to parse.
    /// </summary>
    public class OpenEanResponse
    {
        #region Properties

        public SuccessValue Success { get; set; }

        public OpenEanProduct Result { get; set; }

        #endregion

        #region Constructors

        public OpenEanResponse()
        {
            Success = SuccessValue.NotFound;
        }

        public OpenEanResponse(string response)
        {
            // Only these keys are read; any other key=value line is ignored.
            var keys = new List<string>
                           {
                               "error",
                               "name",
                               "detailname",
                               "vendor",
                               "maincat",
                               "subcat",
                               "contents",
                               "descr",
                               "origin",
                               "validated",
                               "asin"
                           };

            var items = new Dictionary<string, string>();

            var actIndex = 0;
            try
            {
                string[] lines = Regex.Split(response, "\r\n|\r|\n");
                foreach (var line in lines)
                {
                    // The first separator ends the header and reading continues into the body; the
                    // second ends the loop. Example: header, ---, name=X, ---, name=Y reads only
                    // name=X.
                    if (line.Equals("---"))
                    {
                        actIndex++;
                        if (actIndex >= 2) break;
                    }

                    foreach (var hKey in keys)
                    {
                        var key = hKey + "=";
                        // A line matches by its key= prefix, and Replace removes that text
                        // wherever it occurs in the line. A key seen twice makes Add throw, which
                        // the catch below logs, with Success keeping its zero value.
                        if (line.StartsWith(key))
                            items.Add(hKey, line.Replace(key, string.Empty));
                    }
                }

                // A missing error line throws KeyNotFoundException and a non-numeric or
                // out-of-range one a format or overflow exception; both are caught below and
                // Success keeps its zero value.
                Success = (SuccessValue) Convert.ToInt16(items["error"]);
            }
            catch (Exception ex)
            {
                Log.Warning(ex.Message);
            }

            // Fields are copied only for an OK status, so Result is null for every other outcome.
            if (Success != SuccessValue.OK) return;

            Result = new OpenEanProduct {Attribute = new List<string>()};
            try
            {
                // An exception for one item ends this loop, so items not yet visited stay unset in
                // Result.
                foreach (var item in items)
                {
                    switch (item.Key)
                    {
                        case "name":
                            Result.Name = WebUtility.HtmlDecode(item.Value);
                            break;
                        case "detailname":
                            Result.Detailname = WebUtility.HtmlDecode(item.Value);
                            break;
                        case "vendor":
                            Result.Hersteller = WebUtility.HtmlDecode(item.Value);
                            if (Result.Hersteller == null) break;
                            // Only the text before the first comma is kept as the maker, e.g.
                            // "Maker, Town" becomes "Maker".
                            var pos = Result.Hersteller.IndexOf(",", StringComparison.Ordinal);
                            if (pos < 0) break;
                            Result.Hersteller = Result.Hersteller.Substring(0, pos);
                            break;
                        case "maincat":
                            Result.Kategorie = WebUtility.HtmlDecode(item.Value);
                            break;
                        case "subcat":
                            Result.SubKategorie = WebUtility.HtmlDecode(item.Value);
                            break;
                        case "descr":
                            Result.Beschreibung = WebUtility.HtmlDecode(item.Value);
                            break;
                        case "asin":
                            Result.ASIN = WebUtility.HtmlDecode(item.Value);
                            break;
                        case "contents":
                            // contents is a bit mask read from the top bit down, and each set bit
                            // adds one text. Example: 37 = 32 + 4 + 1 gives BIO, diätetisch and
                            // laktosefrei, in that order.
                            if (!item.Value.IsNullOrEmpty(false))
                            {
                                int value = Convert.ToInt16(item.Value);
                                // Bits at 128 and above have no text here: they are logged and
                                // dropped by keeping the low seven bits, so 130 is read as 2.
                                if (value >= 128)
                                {
                                    Log.Warning("OpenEanResponse neue Attribute sind verfügbar");
                                    value &= 127;
                                }
                                if (value >= 64)
                                {
                                    Result.Attribute.Add("fair gehandeltes Produkt nach FAIRTRADE™-Standard");
                                    value -= 64;
                                }

                                if (value >= 32)
                                {
                                    Result.Attribute.Add("BIO-Lebensmittel nach EU-Ökoverordnung");
                                    value -= 32;
                                }

                                if (value >= 16)
                                {
                                    Result.Attribute.Add("fruktosefrei");
                                    value -= 16;
                                }

                                if (value >= 8)
                                {
                                    Result.Attribute.Add("glutenfrei");
                                    value -= 8;
                                }

                                if (value >= 4)
                                {
                                    Result.Attribute.Add("diätetisches Lebensmittel");
                                    value -= 4;
                                }

                                if (value >= 2)
                                {
                                    Result.Attribute.Add("koffeeinfrei");
                                    value -= 2;
                                }

                                if (value >= 1)
                                    Result.Attribute.Add("laktosefrei");
                            }

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex.Message);
            }
        }

        #endregion
    }

    #endregion

    #region OpenEanProduct

    /// <summary>
    /// Product record shared by both parsers; each parser sets Attribute to an empty list before
    /// adding to it.
    /// </summary>
    public class OpenEanProduct
    {
        #region Properties

        public string EAN { get; set; }
        public string Name { get; set; }
        public string Detailname { get; set; }
        public string Hersteller { get; set; }
        public string Kategorie { get; set; }
        public string SubKategorie { get; set; }
        public string Beschreibung { get; set; }
        public string ASIN { get; set; }
        public List<string> Attribute { get; set; }

        #endregion
    }

    #endregion
}
