using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using Draderel.Common.Logging;

namespace Draderel.Addon.Katalogdaten.codecheck
{
    #region CodecheckResponse

    /// <summary>
    /// Reads the product page that the codecheck.info product search answers with: the product
    /// details stand as label/value pairs (table rows or a definition list); the maker is the pair
    /// labelled "Hersteller" (or "Marke"), all other pairs are product features.
    /// </summary>
    public class CodecheckResponse
    {
        #region Constants

        /// <summary>
        /// A label may stand in a th or a td cell. The lazy groups keep each match inside one row.
        /// </summary>
        private static readonly Regex TableRow = new Regex(
            @"<tr[^>]*>\s*<t[hd][^>]*>(?<key>.*?)</t[hd]>\s*<td[^>]*>(?<value>.*?)</td>\s*</tr>",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private static readonly Regex DefinitionItem = new Regex(
            @"<dt[^>]*>(?<key>.*?)</dt>\s*<dd[^>]*>(?<value>.*?)</dd>",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>
        /// Tags become spaces rather than nothing, so "&lt;b&gt;Bio&lt;/b&gt;&lt;br&gt;Vegan" stays
        /// "Bio Vegan" and does not become "BioVegan".
        /// </summary>
        private static readonly Regex Tag = new Regex(@"<[^>]+>", RegexOptions.Singleline);

        private static readonly Regex Space = new Regex(@"\s+");

        #endregion

        #region Constructors

        public CodecheckResponse(string response)
        {
            // Stays NoData for an empty page, a parse error, or a page without a usable pair.
            Success = SuccessValue.NoData;

            if (string.IsNullOrWhiteSpace(response))
            {
                return;
            }

            var product = new CodecheckProduct();

            try
            {
                // Table rows are read before the definition list and the first value seen wins, so
                // a table entry beats a list entry with the same label.
                foreach (var regex in new[] { TableRow, DefinitionItem })
                {
                    foreach (Match match in regex.Matches(response))
                    {
                        // "Hersteller:" and "Hersteller" count as the same label.
                        var key = Clean(match.Groups["key"].Value).TrimEnd(':').Trim();
                        var value = Clean(match.Groups["value"].Value);

                        if (key.Length == 0 || value.Length == 0)
                        {
                            continue;
                        }

                        if (key.Equals("Hersteller", StringComparison.OrdinalIgnoreCase)
                            || key.Equals("Marke", StringComparison.OrdinalIgnoreCase))
                        {
                            // A later "Marke" never replaces an earlier "Hersteller", and a later
                            // "Hersteller" never replaces an earlier "Marke".
                            if (product.Hersteller == null)
                            {
                                product.Hersteller = value;
                            }

                            continue;
                        }

                        // Labels are compared case-sensitively. A repeated label keeps its first
                        // value.
                        if (!product.ProductFeature.ContainsKey(key))
                        {
                            product.ProductFeature.Add(key, value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Whatever was read before the error is dropped.
                Log.Warning(ex.Message);
                return;
            }

            if (product.Hersteller == null && product.ProductFeature.Count == 0)
            {
                return;
            }

            Success = SuccessValue.Success;
            Result = product;
        }

        #endregion

        #region Properties

        public SuccessValue Success { get; private set; }

        public CodecheckProduct Result { get; private set; }

        #endregion

        #region Methods

        private static string Clean(string html)
        {
            // Tags are removed before decoding, so an encoded "&lt;b&gt;" stays as text. Runs of
            // whitespace then become one space: " A &amp;\n <i>B</i> " gives "A & B".
            return Space.Replace(WebUtility.HtmlDecode(Tag.Replace(html, " ")), " ").Trim();
        }

        #endregion
    }

    #endregion

    #region CodecheckProduct

    public class CodecheckProduct
    {
        #region Properties

        public string Hersteller { get; set; }

        public Dictionary<string, string> ProductFeature { get; } = new Dictionary<string, string>();

        #endregion
    }

    #endregion
}
