/*
 * Sends delete, shop-assignment and product-text requests to the Wawi database by packing
 * arguments into a name-to-value dictionary and handing it to DatabaseConnector.ExecuteProcedure
 * under a fixed stored-procedure name. The methods share no state, so they can be called in any
 * order. The single-id and id-list overloads differ only in the parameter key and the procedure
 * they call. The shop methods stop before any database call when the shop id is zero or negative.
 */
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Settings.Access;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Wawi.JTL.Procedures
{
    /// <summary>
    ///     Alle Funktionen fuer Unicorn.
    /// </summary>
    public static class Unicorn
    {
        #region database procedure (Draderel.Common.Database.Unicorn)

        /// <summary>
        /// Passes the id as kId to the non-valid delete procedure for one record.
        /// </summary>
        public static void DeleteNonValid(DatabaseConnector wawi, long id)
        {
            var inParams = new Dictionary<string, object>
            {
                {"kId", id}
            };

            wawi.ExecuteProcedure("draderel_spDelNonValidWithRetry", inParams);
        }

        /// <summary>
        /// The list travels unchanged as one string parameter, kIdList, so the caller must build it
        /// in the form the procedure expects.
        /// </summary>
        public static void DeleteNonValid(DatabaseConnector wawi, string idList)
        {
            var inParams = new Dictionary<string, object>
            {
                {"kIdList", idList}
            };

            wawi.ExecuteProcedure("draderel_spDelNonValidMultiWithRetry", inParams);
        }


        /// <summary>
        /// Uses kWawiId and the changed-record delete procedure, not the non-valid one.
        /// </summary>
        public static void Delete(DatabaseConnector wawi, long wawiId)
        {
            var inParams = new Dictionary<string, object>
            {
                {"kWawiId", wawiId}
            };

            wawi.ExecuteProcedure("draderel_spDelChangedWithRetry", inParams);
        }

        /// <summary>
        /// Takes the whole id list as one string under kWawiIdList.
        /// </summary>
        public static void Delete(DatabaseConnector wawi, string wawiIdList)
        {
            var inParams = new Dictionary<string, object>
            {
                {"kWawiIdList", wawiIdList}
            };

            wawi.ExecuteProcedure("draderel_spDelChangedMultiWithRetry", inParams);
        }

        public static void SetArticleShopInactive(DatabaseConnector wawi, long wawiShop, long wawiId, long benutzer = 1)
        {
        }

        public static void SetArticleShopActive(DatabaseConnector wawi, long wawiShop, long wawiId, long benutzer = 1)
        {
        }

        public static void SetAllArticleShopInactive(DatabaseConnector wawi, long wawiShop, long benutzer = 1)
        {
        }

        public static void SetAllArticleShopActive(DatabaseConnector wawi, long wawiShop, long benutzer = 1)
        {
        }

        public static void SetAllArticleUnicornShopActive(DatabaseConnector wawi)
        {
        }

        public static void SetAllArticleUnicornShopInactive(DatabaseConnector wawi)
        {
        }

        public static void AddKategorieShop(DatabaseConnector wawi, long wawiShop)
        {
            // A zero or negative shop id is not a stored key, so the call returns without touching
            // the database; for example, wawiShop = 0 returns at once.
            if (wawiShop <= 0)
            {
                return;
            }

            var inParams = new Dictionary<string, object>
            {
                {"kShopId", wawiShop}
            };

            wawi.ExecuteProcedure("draderel_spAddKategorieShop", inParams);
        }

        /// <summary>
        /// Uses the same guard and the same kShopId key as AddKategorieShop, but calls the article
        /// procedure.
        /// </summary>
        public static void AddArtikelShop(DatabaseConnector wawi, long wawiShop)
        {
            if (wawiShop <= 0)
            {
                return;
            }

            var inParams = new Dictionary<string, object>
            {
                {"kShopId", wawiShop}
            };

            wawi.ExecuteProcedure("draderel_spAddArtikelShop", inParams);
        }

        /// <summary>
        /// Sends the shop id to draderel_spRemoveShopFromFather, again only for ids above zero.
        /// </summary>
        public static void RemoveShopFromFather(DatabaseConnector wawi, long wawiShop)
        {
            if (wawiShop <= 0)
            {
                return;
            }

            var inParams = new Dictionary<string, object>
            {
                {"kShopId", wawiShop}
            };

            wawi.ExecuteProcedure("draderel_spRemoveShopFromFather", inParams);
        }

        public static void CreateShopBackgroundTaskSingle(DatabaseConnector wawi, JTLAccess jtlAccess, int deactivationLimit, int activationLimit)
        {
        }

        public static bool CreateShopBackgroundTask(DatabaseConnector wawi, JTLAccess jtlAccess, int deactivationLimit, int activationLimit, int intervallInMinutes = 15)
        {
            return true;
        }

        public static bool DropShopBackgroundTask(DatabaseConnector wawi)
        {
            return true;
        }

        /// <summary>
        /// Sends the database ids of the article, language and shop together with the platform
        /// number, text type and text to a procedure that inserts or updates the entry.
        /// </summary>
        public static void AddOrUpdateProductText(
            DatabaseConnector wawi,
            Common.Artikel artikel,
            Sprache sprache,
            int kPlattform,
            WawiShop wawiShop,
            ArtikelBeschreibungType artikelBeschreibungType,
            string text
        )
        {



            // Reads WawiId from artikel, sprache and wawiShop, so a null for any of them throws
            // NullReferenceException before the database is called. The enum value goes into the
            // dictionary as the enum itself, and ExecuteProcedure decides how it is converted.
            var inParams = new Dictionary<string, object>()
            {
                ["kWawiArtId"] = artikel.WawiId,
                ["kSprache"] = sprache.WawiId,
                ["kPlattform"] = kPlattform,
                ["kShopId"] = wawiShop.WawiId,
                ["nArtikelBeschreibungType"] = artikelBeschreibungType,
                ["cText"] = text
            };

            wawi.ExecuteProcedure("draderel_spAddOrUpdateProductText", inParams);
        }




        #endregion
    }
}
