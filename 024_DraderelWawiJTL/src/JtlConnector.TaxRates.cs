/*
 * Picks the tax entry that occurs most often in a list. SelectBestSteuer counts each Steuer in a
 * dictionary and keeps the keys whose count equals the highest count. It returns the first of
 * those keys, or null when the list is empty.
 */
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Wawi.JTL
{
    public partial class JtlConnector
    {
        #region TaxRates
        protected Steuer SelectBestSteuer(List<Steuer> steuerSatzCollection)
        {
            if (steuerSatzCollection.Count == 0)
            {
                return null;
            }
            var steuerCount = new Dictionary<Steuer, int>();
            foreach (var item in steuerSatzCollection)
            {
                if (steuerCount.ContainsKey(item))
                {
                    steuerCount[item]++;
                }
                else
                {
                    steuerCount.Add(item, 1);
                }
            }
            // Example: [A, B, A] gives the counts A=2 and B=1, so only A passes the filter and A
            // is returned.
            var result = steuerCount.Where(x => x.Value == steuerCount.Max(v => v.Value))
                .Select(x => x.Key);
            return result.FirstOrDefault();
        }
        #endregion
    }
}
