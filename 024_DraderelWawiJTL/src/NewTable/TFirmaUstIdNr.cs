/*
 * Stores per-country cUStId values for a company in tFirmaUStIdNr and picks which one applies to a
 * delivery country. GetByFirmaLandIso is the basic cached lookup by company and country.
 * GetOssKonform builds on it: it consults the company's tax zones and the Wawi version to decide
 * between the company-country value and the delivery-country value. GetBeforeOSS is a separate raw
 * SQL query that joins the tax-zone tables.
 */
using Draderel.Common.Database;
using System;
using System.Linq;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Wawi.JTL.Table;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TFirmaUstIdNr : WawiTable
    {
        public TFirmaUstIdNr() : base(typeof(Columns))
        {
        }

        public override string TableName
        {
            get { return "tFirmaUStIdNr"; }
        }

        /// <summary>
        /// ID is index 0 and maps to kFirmaUStIdNr. Firma, LandISO and UstId follow in the order
        /// RegisterColumns binds them.
        /// </summary>
        private enum Columns
        {
            ID,
            Firma,
            LandISO,
            UstId
        }

        public int Firma
        {
            get { return GetValue<int>((int)Columns.Firma); }
            set { this[(int)Columns.Firma] = value; }
        }

        public string LandISO
        {
            get { return (string)this[(int)Columns.LandISO]; }
            set { this[(int)Columns.LandISO] = value; }
        }

        public string UstId
        {
            get { return (string)this[(int)Columns.UstId]; }
            set { this[(int)Columns.UstId] = value; }
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kFirmaUStIdNr");
            RegisterColumn((int)Columns.Firma, "kFirma");
            RegisterColumn((int)Columns.LandISO, "cLandISO");
            RegisterColumn((int)Columns.UstId, "cUStId");
        }

        /// <summary>
        /// Filters on kFirma and cLandISO and returns the first match through
        /// TableObject.CachedExecuteFirst, so repeated calls with equal arguments may be answered
        /// from cache. Returns null when no row matches.
        /// </summary>
        public static TFirmaUstIdNr GetByFirmaLandIso(DatabaseConnector wawi, long firmaId, string sLandIso)
        {
            var query = wawi.Select<TFirmaUstIdNr>()
                .Where(Columns.Firma, firmaId, false)
                .Where(Columns.LandISO, sLandIso, false);

            return TableObject.CachedExecuteFirst<TFirmaUstIdNr>(wawi, query);
        }

        /// <summary>
        /// Builds the statement as text. firmaId is a long, so it is inlined as a number. Single
        /// quotes in the country code are doubled before it is placed inside the quoted literals.
        /// Only tFirmaUStIdNr.cUStId is selected, and a row qualifies only when it belongs to the
        /// company, carries the delivery country as cLandISO, and that country is listed in one of
        /// the company's tax zones.
        /// </summary>
        public static TFirmaUstIdNr GetBeforeOSS(DatabaseConnector wawi, long firmaId, string sLieferlandIso)
        {
            var landIso = sLieferlandIso?.Replace("'", "''");
            return wawi.Select<TFirmaUstIdNr>()
                .Raw("SELECT tFirmaUStIdNr.cUStId FROM tFirmaUStIdNr "
                        + $"JOIN tSteuerzone ON tSteuerzone.kfirma = {firmaId} "
                        + "JOIN tSteuerzoneLand ON tSteuerzone.kSteuerzone = tSteuerzoneLand.kSteuerzone " +
                        "WHERE tSteuerzoneLand.cISO = '" + landIso + "' " +
                        "AND tFirmaUStIdNr.cLandISO = '" + landIso + "' " +
                        $"AND tFirmaUStIdNr.kFirma = {firmaId}")
                .ExecuteFirst();
        }

        /// <summary>
        /// Returns null when no lookup finds a row, or when any step throws. Exceptions are logged
        /// as a warning together with the shop and are not rethrown. Every non-null result is
        /// returned before a later step could fail.
        /// </summary>
        public static TFirmaUstIdNr GetOssKonform(DatabaseConnector wawi, long firmaId, UShop uShop, string sLieferlandIso)
        {
            TFirmaUstIdNr ustNr = null;

            try
            {
                var steuerzonenIds = TSteuerzone.GetAllSteuerzonenForFirma(wawi, firmaId);
                // Stays false in three cases: the company has no tax zones, the delivery country
                // is in none of them, or the zone cannot be loaded. All three lead straight to the
                // delivery-country lookup.
                var ustIdFromFirmaLand = false;

                if (steuerzonenIds.Count > 0)
                {
                    var ssteuerzonenId = TSteuerzoneLand.GetSteuerzone(wawi, sLieferlandIso, steuerzonenIds);
                    if (ssteuerzonenId > 0)
                    {
                        var steuerzone = TSteuerzone.GetFromId(wawi, ssteuerzonenId);
                        if (steuerzone != null)
                        {
                            if (TVersion.GetVersion(wawi, uShop) < new Version("1.6.45.1"))
                            {
                                ustIdFromFirmaLand = steuerzone.UStIdAusFirmenland;
                            }
                            else
                            {
                                // Only UstIdB2C = 2 selects the delivery-country value; 1, 0 and
                                // any other number select the company-country value. For example,
                                // a zone with UstIdB2C 2 skips straight to the lookup with
                                // sLieferlandIso.
                                switch (steuerzone.UstIdB2C)
                                {
                                    case 1:
                                        ustIdFromFirmaLand = true;
                                        break;
                                    case 2:
                                        ustIdFromFirmaLand = false;
                                        break;
                                    case 0:
                                    default:
                                        ustIdFromFirmaLand = true;
                                        break;
                                }
                            }
                        }
                    }
                }

                if (ustIdFromFirmaLand)
                {
                    // Tries the company's own country first, with "DE" passed to GetLandIso as its
                    // third argument. If that misses, it tries "DE" itself. Only when both miss
                    // does control fall through to the delivery-country lookup.
                    var firmaLand = TFirma.GetLandIso(wawi, (int)firmaId, "DE");
                    ustNr = GetByFirmaLandIso(wawi, firmaId, firmaLand);
                    if (ustNr == null)
                    {
                        ustNr = GetByFirmaLandIso(wawi, firmaId, "DE");
                    }

                    if (ustNr != null)
                    {
                        return ustNr;
                    }
                }

                // Reached when the tax zone does not call for the company-country value, or when
                // neither company-country lookup found a row.
                ustNr = GetByFirmaLandIso(wawi, firmaId, sLieferlandIso);
            }
            catch (Exception e)
            {
                Log.Warning(e, uShop);
            }

            return ustNr;
        }
    }
}
