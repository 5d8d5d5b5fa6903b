/*
 * Category change feed. It reads the draderel_vKategorie view uncached through
 * VChangeCache.GetAll, giving one action per category WawiId and purging rows whose WawiId isn't
 * positive.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.Views
{
    [Serializable]
    public class VKategorie : VChangeCache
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
            get { return "draderel_vKategorie"; }
        }

        public static Dictionary<Kategorie, ActionValue> GetAll(DatabaseConnector wawi)
        {
            return GetAll<VKategorie, Kategorie>(wawi);
        }
    }
}
