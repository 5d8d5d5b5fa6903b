/*
 * Customer-group change feed. It reads the draderel_vKundengruppe view uncached through
 * VChangeCache.GetAll, giving one action per customer group WawiId and purging rows whose WawiId
 * isn't positive.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.Views
{
    [Serializable]
    public class VKundengruppe : VChangeCache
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
            get { return "draderel_vKundengruppe"; }
        }

        public static Dictionary<Kundengruppe, ActionValue> GetAll(DatabaseConnector wawi)
        {
            return GetAll<VKundengruppe, Kundengruppe>(wawi);
        }
    }
}
