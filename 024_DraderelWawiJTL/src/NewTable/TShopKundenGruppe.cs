/*
 * Maps tShopKundenGruppe, which assigns customer groups to web shops, with an nStandard row
 * marking a shop's default group, and keeps that assignment consistent. SetGroupsToShop adds every
 * group from TKundenGruppe.GetAll through SetSpecificGroupToShop. SetSpecificGroupToShop skips
 * existing pairs and, when it inserts a default group, clears the flag on the shop's other rows.
 * DeleteGroupFromShop never removes a shop's last row, and it promotes the first remaining row to
 * default when no default is left.
 */
using System;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Common.Utils;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TShopKundenGruppe : WawiTable
    {
        public enum Columns
        {
            WebShop = 0,
            KundenGruppe,
            Standard,
            ShopKundengruppe
        }

        public TShopKundenGruppe() : base(typeof(Columns))
        {
        }

        public override string TableName => "tShopKundenGruppe";

        public int WebShop
        {
            get => GetValue<int>((int) Columns.WebShop);
            set => this[(int) Columns.WebShop] = value;
        }

        public int KundenGruppe
        {
            get => GetValue<int>((int) Columns.KundenGruppe);
            set => this[(int) Columns.KundenGruppe] = value;
        }

        public bool Standard
        {
            get => DecodeIntBool((int) Columns.Standard);
            set => this[(int) Columns.Standard] = value;
        }

        public int ShopKundengruppe
        {
            get => GetValue<int>((int) Columns.ShopKundengruppe);
            set => this[(int) Columns.ShopKundengruppe] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((byte) Columns.WebShop, "kWebShop");
            RegisterColumn((byte) Columns.KundenGruppe, "kKundenGruppe");
            RegisterColumn((byte) Columns.Standard, "nStandard");
            RegisterColumn((byte) Columns.ShopKundengruppe, "kShopKundengruppe");
        }

        public static void SetGroupsToShop(DatabaseConnector wawi, TShop tShop)
        {
            if (tShop == null)
                return;

            // Groups are processed one at a time; a failing group is logged, and the rest are
            // still assigned.
            List<TKundenGruppe> tKundenGruppen = TKundenGruppe.GetAll(wawi);
            foreach (TKundenGruppe tKundenGruppe in tKundenGruppen)
                try
                {
                    SetSpecificGroupToShop(wawi, tShop, tKundenGruppe.Id);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                }
        }

        /// <summary>
        /// Returns the current maximum kShopKundengruppe plus one, read past the cache so that
        /// recent inserts count; for example, a maximum of 41 gives 42. On any exception it logs
        /// and returns 0.
        /// </summary>
        public static long GetNextFreeID(DatabaseConnector wawi)
        {
            try
            {
                return wawi.AggregateFunction<TShopKundenGruppe>()
                    .WithoutCache()
                    .Max(Columns.ShopKundengruppe)
                    .Execute() + 1;
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
            return 0;
        }

        public static void SetSpecificGroupToShop(DatabaseConnector wawi, TShop tShop, long tKundenGruppeId)
        {
            try
            {
                TKundenGruppe tkdGroup = TKundenGruppe.GetById(wawi, tKundenGruppeId);
                // An unknown group id adds nothing.
                if (tkdGroup == null)
                    return;

                // An existing shop/group pair is left untouched, which makes repeated calls
                // idempotent.
                if (wawi.Select<TShopKundenGruppe>()
                        .Where(Columns.WebShop, tShop.Id)
                        .Where(Columns.KundenGruppe, tkdGroup.Id)
                        .ExecuteFirst() != null)
                    return;

                // The row object is used only for its table name and Standard flag; the insert
                // itself goes through the raw statement below, which sets kWebShop, kKundenGruppe
                // and nStandard.
                TShopKundenGruppe ttt = new TShopKundenGruppe
                {
                    WebShop = Convert.ToInt32(tShop.Id),
                    KundenGruppe = Convert.ToInt32(tkdGroup.Id),
                    Standard = tkdGroup.Standard == 1
                };

                string query = $"INSERT INTO {ttt.TableName} (kWebShop, kKundenGruppe, nStandard) VALUES " +
                               $"({tShop.Id}, {tkdGroup.Id}, {(tkdGroup.Standard == 1 ? "1" : "0")})";
                wawi.Execute(query);

                // When the new row is the default, the flag is cleared on the shop's other default
                // rows so that the shop keeps a single default. For example, adding default group
                // 5 to a shop whose group 2 was the default leaves only group 5 with nStandard =
                // 1.
                if (ttt.Standard)
                    wawi.Execute(
                        $"UPDATE {ttt.TableName} SET nStandard = 0 WHERE kWebShop = {tShop.Id} AND nStandard = 1 AND " +
                        $"kKundenGruppe != {tkdGroup.Id}");
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }

        public static void DeleteAllKundengruppen(DatabaseConnector wawi, TShop tShop)
        {
            // Errors are handled by DoCatched at verbose log level rather than thrown.
            ExceptionUtils.DoCatched(() =>
            {
                wawi.Delete<TShopKundenGruppe>()
                    .Where(Columns.WebShop, tShop.Id)
                    .Execute();
            }, false, Log.LogLevel.Verbose);
        }

        public static void DeleteAllGroupsFromShopInsteadOf(DatabaseConnector wawi, TShop tShop, List<long> kdGroupWawiIdToExclude)
        {
            List<TShopKundenGruppe> lstt = wawi.Select<TShopKundenGruppe>()
                .Where(Columns.WebShop, tShop.Id)
                .Execute();
            // Returns early when every row of the shop is excluded. Example: 3 rows with 2 of
            // them excluded continue, 2 rows with both excluded do not.
            if (lstt.FindAll(t => !kdGroupWawiIdToExclude.Contains(t.KundenGruppe)).Count < 1)
                return;

            // Each non-excluded group is removed through DeleteGroupFromShop, so the last-row
            // guard and default promotion apply to each deletion. For example, with groups 1, 2
            // and 3 and group 1 excluded, groups 2 and 3 are deleted in turn.
            foreach (TShopKundenGruppe tShopKundenGruppe in lstt)
            {
                if (kdGroupWawiIdToExclude.Contains(tShopKundenGruppe.KundenGruppe))
                    continue;

                DeleteGroupFromShop(wawi, tShop, tShopKundenGruppe.KundenGruppe);
            }
        }

        public static void DeleteGroupFromShop(DatabaseConnector wawi, TShop tShop, long kdGroupWawiId)
        {
            try
            {
                // A shop with one row or none keeps it, so this method never leaves a shop without
                // a customer group.
                if (wawi.Select<TShopKundenGruppe>()
                    .Where(Columns.WebShop, tShop.Id)
                    .Execute().Count <= 1)
                    return;

                ExceptionUtils.DoCatched(() =>
                {
                    wawi.Delete<TShopKundenGruppe>()
                        .Where(Columns.WebShop, tShop.Id)
                        .Where(Columns.KundenGruppe, kdGroupWawiId)
                        .Execute();
                }, false, Log.LogLevel.Verbose);

                // If the deleted row was the default, no default remains, and the first row
                // returned for the shop is promoted.
                if (wawi.Select<TShopKundenGruppe>()
                        .Where(Columns.WebShop, tShop.Id)
                        .Where(Columns.Standard, true)
                        .ExecuteFirst() == null)
                {
                    TShopKundenGruppe tShopKundenGruppe = wawi.Select<TShopKundenGruppe>()
                        .Where(Columns.WebShop, tShop.Id)
                        .ExecuteFirst();
                    if (tShopKundenGruppe != null)
                    {
                        tShopKundenGruppe.Standard = true;
                        // The update is keyed on both columns because rows are matched here by the
                        // shop/group pair.
                        wawi.Update(tShopKundenGruppe)
                            .Where(Columns.WebShop, tShopKundenGruppe.WebShop)
                            .Where(Columns.KundenGruppe, tShopKundenGruppe.KundenGruppe)
                            .Execute();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }
    }
}
