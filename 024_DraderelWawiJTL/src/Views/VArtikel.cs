/*
 * Article change feed. It reads the draderel_vArtikel view without cache through the shared
 * VChangeCache.GetAll and yields one action per article WawiId; rows without a positive WawiId are
 * purged there.
 */
using System;
using System.Collections.Generic;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Interface;

namespace Draderel.Wawi.JTL.Views
{
    [Serializable]
    public class VArtikel : VChangeCache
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
            get { return "draderel_vArtikel"; }
        }

        public static Dictionary<Artikel, ActionValue> GetAll(DatabaseConnector wawi)
        {
            return GetAll<VArtikel, Artikel>(wawi);
        }
    }
}
