/*
 * Builds customer numbers and undoes the database rows written for an order when its import has to
 * be reverted. GetKundenummer asks the Wawi procedure for the next customer number and, if it
 * returns nothing, keeps its own counter row in the running-numbers table. RollUp receives a
 * dictionary of row ids, each keyed by the name of the table or step that wrote it. It deletes
 * those rows in a fixed order: orders, order data, payments, positions, attributes, orders again,
 * addresses, bank data and the customer, then the raw tBestellung row. Finally it writes an order
 * rollup log entry.
 */
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Wawi.JTL.NewTable;
using Draderel.Wawi.JTL.Procedures;
using Draderel.Wawi.JTL.Table;
using System;
using System.Collections.Generic;
using Draderel.Wawi.CYLATRO.NewTable;
using TAdresse = Draderel.Wawi.JTL.NewTable.TAdresse;
using TInetzahlungsinfo = Draderel.Wawi.JTL.NewTable.TInetzahlungsinfo;
using TKontodaten = Draderel.Wawi.JTL.NewTable.TKontodaten;
using TKunde = Draderel.Wawi.JTL.NewTable.TKunde;
using TLaufendeNummern = Draderel.Wawi.JTL.NewTable.TLaufendeNummern;

namespace Draderel.Wawi.JTL
{
    public partial class JtlConnector
    {
        #region sub funcs

        /// <summary>
        /// returns the next kundennummer, falling back to the tlaufendenummern table
        /// </summary>
        private static string GetKundenummer(DatabaseConnector wawi, TBenutzer tBenutzer)
        {
            // The procedure's result is taken as final whenever HasContent accepts it, so the
            // counter table below is read only when the procedure gives no usable number.
            string customerNumber = Procedures.Wawi.GetNextNummer(wawi, "Kunde", tBenutzer.Firma);
            if (customerNumber.HasContent())
            {
                return customerNumber;
            }

            // The lookup is by the name "Kunde" and the user's company, so each company keeps its
            // own customer counter.
            TLaufendeNummern laufendeNummern = TLaufendeNummern.GetByNameFirmaOr0(wawi, "Kunde", tBenutzer.Firma);
            if (laufendeNummern != null)
            {
                // The returned number is the counter's value before the increment, with prefix and
                // suffix added. For example, Prefix "K", Nummer 100 and Suffix "-A" give "K100-A",
                // and the stored counter becomes 101.
                customerNumber = laufendeNummern.Prefix + laufendeNummern.Nummer + laufendeNummern.Suffix;
                laufendeNummern.Nummer++;
                // The incremented counter must be written back, or the next call would hand out
                // the same number again.
                wawi.Update(laufendeNummern).Execute();
            }
            else
            {
                // With no counter row yet, one is created for column cKundenNr of table tkunde,
                // starting at 1.
                laufendeNummern = new TLaufendeNummern
                {
                    Name = "Kunde",
                    Nummer = 1,
                    Firma = tBenutzer.Firma,
                    Table = "tkunde",
                    Column = "cKundenNr"
                };
                // No prefix or suffix is set on the new row, so this call returns the number built
                // around 1. The row is inserted already incremented to 2, so the next call
                // continues from there.
                customerNumber = laufendeNummern.Prefix + laufendeNummern.Nummer + laufendeNummern.Suffix;
                laufendeNummern.Nummer++;
                wawi.Insert(laufendeNummern);
            }
            return customerNumber;
        }

        /// <summary>
        /// Jtlden rollup funcion
        /// </summary>
        private void RollUp(DatabaseConnector wawi, Dictionary<string, long> rollupDic, Bestellung bestellung, long kBenutzer, string reason = "")
        {
            // Reused as the out target of each TryGetValue lookup, so it holds only the id found
            // by the most recent successful lookup.
            long rollupId;

            // A null or empty dictionary means nothing was recorded, so no rows are deleted,
            // nothing is logged and no rollup log entry is written, even when bestellung is given.
            if (rollupDic == null || rollupDic.Count == 0)
            {
                return;
            }

            Log.Info("Start rollup process");

            // Keys appear in pairs, one starting with "TBestellung" and one with "TAuftrag". Both
            // keys of a pair lead to the same delete, so either key triggers it. Every step is
            // wrapped in an ExceptionUtils call, with the arguments false and
            // LogLevel.Transaction.
            if (rollupDic.TryGetValue("TBestellung", out rollupId))
            {
                // This is the first attempt to delete the order through the Wawi procedure. It
                // runs before the order's dependent rows are removed, and the same deletion is
                // attempted again further down.
                ExceptionUtils.DoCatched(() => { Procedures.Wawi.AuftragLoeschen(wawi, rollupId, (int)kBenutzer, -1, reason); }, false, Log.LogLevel.Transaction);
            }
            if (rollupDic.TryGetValue("TAuftrag", out rollupId))
            {
                ExceptionUtils.DoCatched(() => { Procedures.Wawi.AuftragLoeschen(wawi, rollupId, (int)kBenutzer, -1, reason); }, false, Log.LogLevel.Transaction);
            }

            if (rollupDic.TryGetValue("TBestellungEckDaten", out rollupId))
            {
                // Both eckdaten keys delete from TAuftragEckdaten, whichever name the key carries.
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TAuftragEckdaten>(wawi, rollupId), false, Log.LogLevel.Transaction);
            }
            if (rollupDic.TryGetValue("TAuftragEckDaten", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TAuftragEckdaten>(wawi, rollupId), false, Log.LogLevel.Transaction);
            }

            // Payment rows are removed next: first the internet payment info, then the TZahlung
            // row, each by its own recorded id.
            if (rollupDic.TryGetValue("TInetzahlungsinfo", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TInetzahlungsinfo>(wawi, rollupId), false, Log.LogLevel.Transaction);
            }
            if (rollupDic.TryGetValue("TZahlung", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TZahlung>(wawi, rollupId), false, Log.LogLevel.Transaction);
            }

            // Shipping and coupon positions are removed through the position-delete procedure
            // rather than a direct table delete.
            if (rollupDic.TryGetValue("TBestellposVersand", out rollupId))
            {
                ExceptionUtils.DoCatched(() => { Procedures.Wawi.AuftragPositionLoeschen(wawi, rollupId); }, false, Log.LogLevel.Transaction);
            }
            if (rollupDic.TryGetValue("TAuftragPositionVersand", out rollupId))
            {
                ExceptionUtils.DoCatched(() => { Procedures.Wawi.AuftragPositionLoeschen(wawi, rollupId); }, false, Log.LogLevel.Transaction);
            }
            if (rollupDic.TryGetValue("TBestellposCoupon", out rollupId))
            {
                ExceptionUtils.DoCatched(() => { Procedures.Wawi.AuftragPositionLoeschen(wawi, rollupId); }, false, Log.LogLevel.Transaction);
            }
            if (rollupDic.TryGetValue("TAuftragPositionCoupon", out rollupId))
            {
                ExceptionUtils.DoCatched(() => { Procedures.Wawi.AuftragPositionLoeschen(wawi, rollupId); }, false, Log.LogLevel.Transaction);
            }

            // This key is the only attribute key that deletes from TBestellungAttribute. Every
            // other attribute key below deletes from TAuftragAttribut.
            if (rollupDic.TryGetValue("TBestellungAttribute", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TBestellungAttribute>(wawi, rollupId), false, Log.LogLevel.Transaction);
            }
            if (rollupDic.TryGetValue("TAuftragAttribut", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TAuftragAttribut>(wawi, rollupId), false, Log.LogLevel.Transaction);
            }
            // The shop id, original mail, address, address change, currency, total cost and import
            // date attributes each have their own key, because each step records its own attribute
            // row id.
            if (rollupDic.TryGetValue("TBestellungShopIdAttribute", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TAuftragAttribut>(wawi, rollupId), false, Log.LogLevel.Transaction);
            }
            if (rollupDic.TryGetValue("TAuftragShopIdAttribute", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TAuftragAttribut>(wawi, rollupId), false, Log.LogLevel.Transaction);
            }

            if (rollupDic.TryGetValue("TBestellungAttributeOriginalReMail", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TAuftragAttribut>(wawi, rollupId), false, Log.LogLevel.Transaction);
            }
            if (rollupDic.TryGetValue("TAuftragAttributeOriginalReMail", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TAuftragAttribut>(wawi, rollupId), false, Log.LogLevel.Transaction);
            }
            if (rollupDic.TryGetValue("TBestellungAttributeOriginalLiMail", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TAuftragAttribut>(wawi, rollupId), false, Log.LogLevel.Transaction);
            }
            if (rollupDic.TryGetValue("TAuftragAttributeOriginalLiMail", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TAuftragAttribut>(wawi, rollupId), false, Log.LogLevel.Transaction);
            }
            if (rollupDic.TryGetValue("TBestellungAttributeOriginalAdresse", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TAuftragAttribut>(wawi, rollupId), false, Log.LogLevel.Transaction);
            }
            if (rollupDic.TryGetValue("TAuftragAttributeOriginalAdresse", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TAuftragAttribut>(wawi, rollupId), false, Log.LogLevel.Transaction);
            }
            if (rollupDic.TryGetValue("TBestellungAttributAddressChanges", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TAuftragAttribut>(wawi, rollupId), false, Log.LogLevel.Transaction);
            }
            if (rollupDic.TryGetValue("TAuftragAttributAddressChanges", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TAuftragAttribut>(wawi, rollupId), false, Log.LogLevel.Transaction);
            }
            if (rollupDic.TryGetValue("TBestellungAttributOriginalWaehrung", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TAuftragAttribut>(wawi, rollupId), false, Log.LogLevel.Transaction);
            }
            if (rollupDic.TryGetValue("TAuftragAttributOriginalWaehrung", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TAuftragAttribut>(wawi, rollupId), false, Log.LogLevel.Transaction);
            }
            if (rollupDic.TryGetValue("TBestellungAttributOriginalGesamtkosten", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TAuftragAttribut>(wawi, rollupId), false, Log.LogLevel.Transaction);
            }
            if (rollupDic.TryGetValue("TAuftragAttributOriginalGesamtkosten", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TAuftragAttribut>(wawi, rollupId), false, Log.LogLevel.Transaction);
            }
            if (rollupDic.TryGetValue("TBestellungAttributBestellungImportdatumAttribut", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TAuftragAttribut>(wawi, rollupId), false, Log.LogLevel.Transaction);
            }
            if (rollupDic.TryGetValue("TAuftragAttributBestellungImportdatumAttribut", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TAuftragAttribut>(wawi, rollupId), false, Log.LogLevel.Transaction);
            }

            // The order deletion runs a second time, now after its positions and attributes have
            // been handled, using the same user id and reason as the first attempt.
            if (rollupDic.ContainsKey("TBestellung"))
            {
                ExceptionUtils.DoCatched(() => { Procedures.Wawi.AuftragLoeschen(wawi, rollupDic["TBestellung"], (int)kBenutzer, -1, reason); }, false, Log.LogLevel.Transaction);
            }
            if (rollupDic.ContainsKey("TAuftrag"))
            {
                ExceptionUtils.DoCatched(() => { Procedures.Wawi.AuftragLoeschen(wawi, rollupDic["TAuftrag"], (int)kBenutzer, -1, reason); }, false, Log.LogLevel.Transaction);
            }

            // The key is only a trigger here; the id stored under it is not used. The order's
            // addresses are deleted by the TBestellung id. This call is not wrapped in an
            // ExceptionUtils call, so an exception from it leaves RollUp.
            if (rollupDic.TryGetValue("TLieferadresse", out rollupId) && rollupDic.TryGetValue("TBestellung", out long orderId))
            {
                TAuftragAdresse.DeleteByAuftragId(wawi, orderId);
            }
            // Each address id is deleted twice: first directly from the TAdresse table, then
            // through the address-delete procedure, which is given a TAdresse that carries only
            // the id.
            if (rollupDic.TryGetValue("TAdresse", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TAdresse>(wawi, rollupId), false, Log.LogLevel.Transaction);
                ExceptionUtils.DoCatched(() => { Procedures.Wawi.AdresseDelete(wawi, new TAdresse { Id = rollupId }); }, false, Log.LogLevel.Transaction);
            }
            if (rollupDic.TryGetValue("TAdresse.Lieferadresse", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TAdresse>(wawi, rollupId), false, Log.LogLevel.Transaction);
                ExceptionUtils.DoCatched(() => { Procedures.Wawi.AdresseDelete(wawi, new TAdresse { Id = rollupId }); }, false, Log.LogLevel.Transaction);
            }
            if (rollupDic.TryGetValue("TAdresse.Rechnungsadresse", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TAdresse>(wawi, rollupId), false, Log.LogLevel.Transaction);
                ExceptionUtils.DoCatched(() => { Procedures.Wawi.AdresseDelete(wawi, new TAdresse { Id = rollupId }); }, false, Log.LogLevel.Transaction);
            }
            // This does the same as the delivery-address branch: it deletes all address rows of
            // the TBestellung order. If both keys are present, the order's addresses are deleted
            // twice.
            if (rollupDic.TryGetValue("TRechnungsadresse", out rollupId) && rollupDic.TryGetValue("TBestellung", out long anotheOrderId))
            {
                TAuftragAdresse.DeleteByAuftragId(wawi, anotheOrderId);
            }

            // Bank data is removed before the customer record, which is deleted last among the
            // recorded ids.
            if (rollupDic.TryGetValue("TKontodaten", out rollupId))
            {
                ExceptionUtils.DoCatchedWithResultFlags(() => TableObject.Delete<TKontodaten>(wawi, rollupId), false, Log.LogLevel.Transaction);
            }

            if (rollupDic.TryGetValue("TKunde", out rollupId))
            {
                // The customer procedure takes a TKunde object, so one is built from the bare id.
                ExceptionUtils.DoCatched(() => { Procedures.Wawi.KundeDelete(wawi, TableObject.Build<TKunde>(rollupId)); }, false, Log.LogLevel.Transaction);
            }

            // This last cleanup uses a plain try/catch: any exception is logged as a warning, and
            // the rollup log entry is still written afterwards.
            try
            {
                if (rollupDic.ContainsKey("TBestellung"))
                {
                    // The raw tBestellung delete runs only if a TAuftrag with the recorded order
                    // id still exists, that is, if the earlier procedure deletions did not remove
                    // it.
                    TAuftrag auftrag = TAuftrag.GetById(wawi, rollupDic["TBestellung"]);
                    if (auftrag != null)
                    {
                        // This batch sets CONTEXT_INFO for the session before deleting the
                        // tBestellung row. The id is placed into the SQL text from auftrag.Id,
                        // which is a value read from the database.
                        wawi.Execute($"SET CONTEXT_INFO 0x5104; DELETE FROM tBestellung WHERE kBestellung = {auftrag.Id};");
                    }
                }
            }
            catch (Exception exp)
            {
                Log.Warning(exp);
            }


            // The rollup is logged against the connector's Shop and the order's shop id only when
            // an order object was passed in. Callers that pass null get deletions without this log
            // entry.
            if (bestellung != null)
            {
                TLog.OrderRollup(wawi, Shop, bestellung.ShopId, reason);
            }

            // Reached only when no exception escaped the address deletions by order id, since
            // those two calls are not wrapped.
            Log.Info("Finished rollup process");
        }
        #endregion
    }
}
