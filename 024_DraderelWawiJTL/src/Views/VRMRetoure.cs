/*
 * Reads return records from the view draderel_vRMRetoure, where each row is tied to an order
 * through kBestellung and to a shop through kShop. GetReouren lists the returns of one order.
 * GetAllUnhandledForShopId lists a shop's returns created since a given time whose RMRetoure id is
 * not yet recorded through URetoure on the Unicorn side. EnrichBestellRetourInfo then copies a
 * row's id, number and creation time into a BestellRetourInfo.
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
    public class VRMRetoure : WawiTable
    {
        #region FIELDS

        private enum Columns
        {
            Bestellung,
            RMRetoure,
            RetoureNr,
            Erstellt,
            Shop
        }

        #endregion

        #region CONSTRUCTOR

        public VRMRetoure() : base(typeof (Columns))
        {
        }

        #endregion

        #region PROPERTIES

        public override TimeSpan CacheLifetime => TimeSpan.FromMinutes(5);

        public override string TableName => "draderel_vRMRetoure";

        public long Bestellung => GetValue<long>((int) Columns.Bestellung);

        public long RMRetoure => GetValue<long>((int) Columns.RMRetoure);

        public string RetoureNr => GetValue<string>((int) Columns.RetoureNr);

        /// <summary>
        /// Read with a direct cast of the indexer instead of GetValue, so a null value makes the
        /// unboxing cast throw.
        /// </summary>
        public DateTime Erstellt => (DateTime) this[(int) Columns.Erstellt];

        public long Shop => GetValue<long>((int) Columns.Shop);

        #endregion

        #region METHODS

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.Bestellung, "kBestellung");
            RegisterColumn((int) Columns.RMRetoure, "kRMRetoure");
            RegisterColumn((int) Columns.RetoureNr, "cRetoureNr");
            RegisterColumn((int) Columns.Erstellt, "dErstellt");
            RegisterColumn((int) Columns.Shop, "kShop");
        }

        /// <summary>
        /// Throws ArgumentNullException for a null order, otherwise returns all rows whose
        /// kBestellung equals the order's WawiId.
        /// </summary>
        public static List<VRMRetoure> GetReouren(DatabaseConnector wawi, Bestellung bestellung)
        {
            if (bestellung == null) throw new ArgumentNullException("bestellung");
            var result = wawi.Select<VRMRetoure>().Where(Columns.Bestellung, bestellung.WawiId).Execute();
            return result;
        }

        /// <summary>
        /// All returns since getSince are checked, newest first.
        /// </summary>
        public static List<VRMRetoure> GetAllUnhandledForShopId(DatabaseConnector unicorn, DatabaseConnector wawi,
            long wawiShopId, long unicornShopId, DateTime getSince)
        {
            var result = new List<VRMRetoure>();
            try
            {
                // The ids already handled for the Unicorn shop go into a HashSet, so each row
                // below is checked in constant time.
                var alreadyHandled = new HashSet<long>(URetoure.GetForUnicornShopId(unicorn, unicornShopId));

                // Optimierung: Suchzeitraum eingrenzen
                var allRetouren = wawi.Select<VRMRetoure>()
                                        .Where(Columns.Shop, wawiShopId)
                                        .Where(Columns.Erstellt, ">=", getSince)
                                        .OrderByDesc(Columns.Erstellt)
                                        .Execute();

                foreach (var vrmRetoure in allRetouren)
                {
                    // Example: handled ids {10, 12} and rows with RMRetoure 12, 11, 10 (newest
                    // first) leave only 11, and the descending creation order is kept.
                    if (alreadyHandled.Contains(vrmRetoure.RMRetoure)) continue;
                    result.Add(vrmRetoure);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged as a warning and not rethrown, and the list built so far
                // is returned.
                Log.Warning(ex);
            }

            return result;
        }

        public void EnrichBestellRetourInfo(BestellRetourInfo bestellRetourInfo)
        {
            // Only the id, number and creation time are copied; Bestellung and Shop are not.
            bestellRetourInfo.RMRetoure = RMRetoure;
            bestellRetourInfo.RetoureNr = RetoureNr;
            bestellRetourInfo.Erstellt = Erstellt;
        }

        #endregion
    }
}
