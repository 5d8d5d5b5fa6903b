/*
 * Reads the draderel_vArtikelQuick change view through VChangeCache.GetAll and keeps only each
 * article's WawiId. It replaces the view's status with an action chosen from the current stock,
 * which VLagerbestandEx looks up for each article.
 */
using System;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.Views
{
    [Serializable]
    public class VArtikelQuick : VChangeCache
    {
        public override bool AllowCaching
        {
            get
            {
                return false;
            }
        }

        public override string TableName
        {
            get { return "draderel_vArtikelQuick"; }
        }

        public static Dictionary<Artikel, ActionValue> GetAll(DatabaseConnector wawi)
        {
            Dictionary<Artikel, ActionValue> result = new Dictionary<Artikel, ActionValue>();

            foreach (KeyValuePair<Artikel, ActionValue> kvp in GetAll<VArtikelQuick, Artikel>(wawi))
            {
                Artikel currentArtikel = new Artikel() { WawiId = kvp.Key.WawiId };

                // If the stock lookup throws, 99 remains; that is above 5, so the article gets
                // ForceInsert.
                decimal bestand = 99; //Dummy-Wert für Exception-Handling

                try
                {
                    bestand = VLagerbestandEx.GetLagerbestand(wawi, currentArtikel);
                }
                catch (Exception ex)
                {
                    Log.ReleaseVerbose(ex);
                }

                // Stock of 5 or less, e.g. 3 or 5, gives Config, and 6 or more gives ForceInsert.
                // The status from the view, kvp.Value, is not used.
                ActionValue preferredAction = (bestand <= 5) ? ActionValue.Config : ActionValue.ForceInsert;

                result.Add(currentArtikel, preferredAction);
            }

            return result;
        }
    }
}
