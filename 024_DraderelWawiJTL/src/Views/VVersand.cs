/*
 * Shipping change feed, read uncached from draderel_vVersand through VChangeCache.GetAll. Insert
 * adds a change-cache row for one shipping WawiId.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.Views
{
    [Serializable]
    public class VVersand : VChangeCache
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
            get { return "draderel_vVersand"; }
        }

        public static Dictionary<VersandInfo, ActionValue> GetAll(DatabaseConnector wawi)
        {
            return GetAll<VVersand, VersandInfo>(wawi);
        }

        public static void Insert(DatabaseConnector wawi, long wawiId)
        {
            // The new row gets status Add, type Versand and the current local time as its creation
            // date; its Id is not set here.
            TChangeCache table = new TChangeCache()
            {
                Status = ActionValue.Add,
                Type = TChangeCache.TypeValue.Versand,
                WawiId = wawiId,
                Erstelldatum = DateTime.Now
            };

            wawi.Insert(table);
        }
    }
}
