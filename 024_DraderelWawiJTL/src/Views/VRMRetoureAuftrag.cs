/*
 * Reads return records from the view draderel_vRMRetoureAuftrag. It has the same shape as
 * VRMRetoure, except that each row is tied to an order through kAuftrag instead of kBestellung.
 * GetReouren finds one order's returns, and GetAllUnhandledForShopId finds a shop's recent returns
 * not yet recorded through URetoure. EnrichBestellRetourInfo copies a row into a
 * BestellRetourInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Wawi.JTL.Views
{
    [Serializable]
    public class VRMRetoureAuftrag : WawiTable
    {
        #region FIELDS

        private enum Columns
        {
            Auftrag,
            RMRetoure,
            RetoureNr,
            Erstellt,
            Shop
        }

        #endregion

        #region CONSTRUCTOR

        public VRMRetoureAuftrag() : base(typeof (Columns))
        {
        }

        #endregion

        #region PROPERTIES

        public override TimeSpan CacheLifetime => TimeSpan.FromMinutes(5);

        public override string TableName => "draderel_vRMRetoureAuftrag";

        public long Auftrag => GetValue<long>((int) Columns.Auftrag);

        public long RMRetoure => GetValue<long>((int) Columns.RMRetoure);

        public string RetoureNr => GetValue<string>((int) Columns.RetoureNr);

        /// <summary>
        /// Uses a direct unboxing cast rather than GetValue, so a null creation time throws here.
        /// </summary>
        public DateTime Erstellt => (DateTime) this[(int) Columns.Erstellt];

        public long Shop => GetValue<long>((int) Columns.Shop);

        #endregion

        #region METHODS

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.Auftrag, "kAuftrag");
            RegisterColumn((int) Columns.RMRetoure, "kRMRetoure");
            RegisterColumn((int) Columns.RetoureNr, "cRetoureNr");
            RegisterColumn((int) Columns.Erstellt, "dErstellt");
            RegisterColumn((int) Columns.Shop, "kShop");
        }

        /// <summary>
        /// A null order throws ArgumentNullException; otherwise the order's WawiId is matched
        /// against the kAuftrag column.
        /// </summary>
        public static List<VRMRetoureAuftrag> GetReouren(DatabaseConnector wawi, Bestellung bestellung)
        {
            if (bestellung == null) throw new ArgumentNullException("bestellung");
            var result = wawi.Select<VRMRetoureAuftrag>().Where(Columns.Auftrag, bestellung.WawiId).Execute();
            return result;
        }

        public static List<VRMRetoureAuftrag> GetAllUnhandledForShopId(DatabaseConnector unicorn, DatabaseConnector wawi,
            long wawiShopId, long unicornShopId, DateTime getSince)
        {
            var result = new List<VRMRetoureAuftrag>();
            try
            {
                // The handled set comes from the same URetoure call as in VRMRetoure, so a return
                // id recorded once is skipped by both views.
                var alreadyHandled = new HashSet<long>(URetoure.GetForUnicornShopId(unicorn, unicornShopId));

                // Optimierung: Suchzeitraum eingrenzen
                var allRetouren = wawi.Select<VRMRetoureAuftrag>()
                                        .Where(Columns.Shop, wawiShopId)
                                        .Where(Columns.Erstellt, ">=", getSince)
                                        .OrderByDesc(Columns.Erstellt)
                                        .Execute();

                // Rows arrive newest first from OrderByDesc, and filtering keeps that order.
                // Example: handled {7} and rows 9, 7, 5 give 9, 5.
                foreach (var vrmRetoure in allRetouren)
                {
                    if (alreadyHandled.Contains(vrmRetoure.RMRetoure)) continue;
                    result.Add(vrmRetoure);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from either database are logged as warnings and not rethrown, and the
                // list built so far is returned.
                Log.Warning(ex);
            }

            return result;
        }

        /// <summary>
        /// Copies the id, number and creation time; Auftrag and Shop stay out of the info object.
        /// </summary>
        public void EnrichBestellRetourInfo(BestellRetourInfo bestellRetourInfo)
        {
            bestellRetourInfo.RMRetoure = RMRetoure;
            bestellRetourInfo.RetoureNr = RetoureNr;
            bestellRetourInfo.Erstellt = Erstellt;
        }

        #endregion
    }
}
