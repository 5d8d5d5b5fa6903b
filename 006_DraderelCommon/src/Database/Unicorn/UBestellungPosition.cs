/*
 * Maps rows of the order-position table to typed properties and offers static helpers that
 * validate their arguments, then delete, insert or update, or fetch positions scoped to a shop.
 * Every static method collects all argument problems first and logs them as one warning instead of
 * throwing. Any exception inside is caught and logged the same way, so callers never see a failure
 * except as a null result or a row that did not change. TABLE_NAME and COLUMN_NAME let static code
 * build raw SQL from the names registered on a shared instance.
 */
using System;
using System.Text;
using MySql.Data.MySqlClient;
using Protocol = Draderel.Common.Logging.Log;


namespace Draderel.Common.Database.Unicorn
{
    [Serializable]
    public class UBestellungPosition : UnicornTable
    {
        /// <summary>
        /// The Columns enum is handed to the base type, and each member is used as an integer index
        /// into the row through (int) casts. Each member needs a matching RegisterColumn call
        /// below.
        /// </summary>
        public UBestellungPosition() : base(typeof(Columns)) { }

        public enum Columns
        {
            ID,
            ShopId,
            MarketplaceOrderId,
            WawiOrderId,
            MarketplaceBestellposId,
            WawiBestellposId,
            AmountInWawi,
            AmountInUnicornGeneratedInvoice,
            PricePerUnitNet,
        }

        #region Naming methods for 'static context'
        /// <summary>
        /// Used as the method prefix in argument warnings. The catch blocks write the class name as
        /// a literal instead.
        /// </summary>
        private const string CS_CLASS = "UBestellungPosition";


        /// <summary>
        /// Created on the first call to TABLE_NAME or COLUMN_NAME and then reused by both, so
        /// static code can read names without building a row each time.
        /// </summary>
        private static UBestellungPosition tableObject = null;

        public static string TABLE_NAME()
        {
            if (tableObject == null)
            {
                tableObject = new UBestellungPosition();
            }
            return tableObject.TableName;
        }

        /// <summary>
        /// Returns the database name registered for the member, for example Columns.ShopId gives
        /// "kShopId".
        /// </summary>
        public static string COLUMN_NAME(Columns column)
        {
            if (tableObject == null)
            {
                tableObject = new UBestellungPosition();
            }
            return tableObject.GetColumnName(column);
        }
        #endregion

        #region DatabaseMapping
        public override string TableName { get { return "tBestellungPosition"; } }
        public long ShopId { get { return GetValue<long>((int)Columns.ShopId); } set { this[(int)Columns.ShopId] = value; } }
        /// <summary>
        /// Non-null values pass through Cut(100) before they are stored. Null is stored as null.
        /// The same applies to MarketplaceBestellposId below.
        /// </summary>
        public string MarketplaceOrderId { get { return (string)this[(int)Columns.MarketplaceOrderId]; } set { this[(int)Columns.MarketplaceOrderId] = value != null ? value.Cut(100) : null; } }
        public long WawiOrderId { get { return GetValue<long>((int)Columns.WawiOrderId); } set { this[(int)Columns.WawiOrderId] = value; } }
        public string MarketplaceBestellposId { get { return (string)this[(int)Columns.MarketplaceBestellposId]; } set { this[(int)Columns.MarketplaceBestellposId] = value != null ? value.Cut(100) : null; } }
        public long WawiBestellposId { get { return GetValue<long>((int)Columns.WawiBestellposId); } set { this[(int)Columns.WawiBestellposId] = value; } }
        /// <summary>
        /// The three amount setters are private, so within this type only InsertOrUpdate writes
        /// them.
        /// </summary>
        public decimal AmountInWawi { get { return GetValue<decimal>((int)Columns.AmountInWawi); } private set { this[(int)Columns.AmountInWawi] = value; } }
        public decimal AmountInUnicornGeneratedInvoice { get { return GetValue<decimal>((int)Columns.AmountInUnicornGeneratedInvoice); } private set { this[(int)Columns.AmountInUnicornGeneratedInvoice] = value; } }
        public decimal PricePerUnitNet { get { return GetValue<decimal>((int)Columns.PricePerUnitNet); } private set { this[(int)Columns.PricePerUnitNet] = value; } }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.ShopId, "kShopId");
            RegisterColumn((int)Columns.MarketplaceOrderId, "cMarketplaceOrderId");
            RegisterColumn((int)Columns.WawiOrderId, "kWawiOrderId");
            RegisterColumn((int)Columns.MarketplaceBestellposId, "cMarketplaceBestellposId");
            RegisterColumn((int)Columns.WawiBestellposId, "kWawiBestellposId");
            RegisterColumn((int)Columns.AmountInWawi, "fAmountInWawi");
            RegisterColumn((int)Columns.AmountInUnicornGeneratedInvoice, "fAmountInUnicornGeneratedInvoice");
            RegisterColumn((int)Columns.PricePerUnitNet, "fPricePerUnitNet");
        }
        #endregion

        /// <summary>
        /// Removes every position row of the given shop with one raw DELETE. With a null connector
        /// or shop it only logs and returns.
        /// </summary>
        public static void DeleteAllForShop(DatabaseConnector unicorn, UShop uShop)
        {
            try
            {
                // All checks run before returning, so a single warning lists every bad parameter
                // at once.
                StringBuilder argumentErrors = new StringBuilder();
                if (unicorn == null) { argumentErrors.AppendLine("Parameter unicorn was null"); }
                if (uShop == null) { argumentErrors.AppendLine("Parameter uShop was null"); }

                if (argumentErrors.Length > 0)
                {
                    Protocol.Warning($"{CS_CLASS}.{nameof(DeleteAllForShop)}():\r\n{argumentErrors}", uShop);
                    return;
                }
                // Table and column names come from the registrations, so the statement follows any
                // rename made in RegisterColumns.
                string query = $"DELETE FROM {TABLE_NAME()} WHERE {COLUMN_NAME(Columns.ShopId)} = {uShop.Id}";

                unicorn.Execute(query);
            }
            catch (Exception ex) { Protocol.Warning($"UBestellungPosition.DeleteAllForShop():\r\n{ex.Message.WithFallbackNoExcMsg()}", uShop); }
        }

        /// <summary>
        /// Removes the positions of one marketplace order within one shop. A null or empty order id
        /// is rejected, so this never falls back to deleting by shop alone.
        /// </summary>
        public static void DeleteAllForBestellung(DatabaseConnector unicorn, UShop uShop, string marketplaceOrderId)
        {
            try
            {
                StringBuilder argumentErrors = new StringBuilder();
                if (unicorn == null) { argumentErrors.AppendLine("Parameter unicorn was null"); }
                if (uShop == null) { argumentErrors.AppendLine("Parameter uShop was null"); }
                if (marketplaceOrderId.IsNullOrEmpty()) { argumentErrors.AppendLine("Parameter marketplaceOrderId was null or empty"); }

                if (argumentErrors.Length > 0)
                {
                    Protocol.Warning($"{CS_CLASS}.{nameof(DeleteAllForBestellung)}():\r\n{argumentErrors}", uShop);
                    return;
                }

                // The order id is text, so it is escaped with MySqlHelper.EscapeString and wrapped
                // in single quotes before it is placed in the statement.
                string query = "DELETE FROM " + TABLE_NAME() + " WHERE " + COLUMN_NAME(Columns.MarketplaceOrderId) + " = '" + MySqlHelper.EscapeString(marketplaceOrderId) + "'";
                if (uShop != null)
                {
                    query += $" AND {COLUMN_NAME(Columns.ShopId)} = {uShop.Id}";
                }

                unicorn.Execute(query);
            }
            catch (Exception ex) { Protocol.Warning($"UBestellungPosition.DeleteAllForBestellung():\r\n{ex.Message.WithFallbackNoExcMsg()}", uShop); }
        }

        /// <summary>
        /// Upserts one position. The amount for the generated invoice and the net unit price are
        /// optional. When either is null, an existing row keeps its stored value.
        /// </summary>
        public static void InsertOrUpdate(DatabaseConnector unicorn,
                                          UShop uShop,
                                          string marketplaceOrderId,
                                          long wawiOrderId,
                                          string marketplaceBestellposId,
                                          long wawiBestellposId,
                                          decimal amountInWawi,
                                          decimal? amountUnicornGeneratedInvoice,
                                          decimal? pricePerUnitNet)
        {
            try
            {
                StringBuilder argumentErrors = new StringBuilder();
                if (unicorn == null) { argumentErrors.AppendLine("Parameter unicorn was null"); }
                if (uShop == null) { argumentErrors.AppendLine("Parameter uShop was null"); }
                if (marketplaceOrderId.IsNullOrEmpty()) { argumentErrors.AppendLine("Parameter marketplaceOrderId was null or empty"); }
                if (wawiOrderId <= 0) { argumentErrors.AppendLine("Parameter wawiOrderId was <= 0"); }
                if (marketplaceBestellposId.IsNullOrEmpty()) { argumentErrors.AppendLine("Parameter marketplaceBestellposId was null or empty"); }
                if (wawiBestellposId <= 0) { argumentErrors.AppendLine("Parameter wawiBestellposId was <= 0"); }
                // Amounts below 0.01 are rejected, so 0.005 or 0 is refused and 0.01 is accepted.
                if (amountInWawi < 0.01m) { argumentErrors.AppendLine("Parameter amountInWawi was < 0.01"); }

                if (argumentErrors.Length > 0)
                {
                    Protocol.Warning($"{CS_CLASS}.{nameof(InsertOrUpdate)}():\r\n{argumentErrors}", uShop);
                    return;
                }

                // The row is matched on shop, marketplace order, Wawi order and marketplace
                // position, but not on the Wawi position. A changed Wawi position id therefore
                // overwrites the stored one instead of adding a row.
                // GetFromMarketplaceBestellposId uses the same four keys.
                UBestellungPosition bestellung = unicorn.Select<UBestellungPosition>().WithoutCache()
                    .Where(Columns.ShopId, uShop.Id)
                    .Where(Columns.MarketplaceOrderId, marketplaceOrderId)
                    .Where(Columns.WawiOrderId, wawiOrderId)
                    .Where(Columns.MarketplaceBestellposId, marketplaceBestellposId)
                    .ExecuteFirst();

                bool update = bestellung != null;

                if (!update)
                {
                    bestellung = new UBestellungPosition();
                    // Only a new row defaults a missing invoice amount to 0. Passing null on an
                    // update leaves the stored amount untouched.
                    bestellung.AmountInUnicornGeneratedInvoice = amountUnicornGeneratedInvoice ?? 0.0m;
                }

                // If filling a field throws, this inner catch logs and returns before anything is
                // written, so a half-filled row is never saved.
                try
                {
                    bestellung.ShopId = uShop.Id;
                    bestellung.MarketplaceOrderId = marketplaceOrderId;
                    bestellung.WawiOrderId = wawiOrderId;
                    bestellung.MarketplaceBestellposId = marketplaceBestellposId;
                    bestellung.WawiBestellposId = wawiBestellposId;
                    bestellung.AmountInWawi = amountInWawi;

                    if (amountUnicornGeneratedInvoice.HasValue) { bestellung.AmountInUnicornGeneratedInvoice = amountUnicornGeneratedInvoice.Value; }
                    // Without a price, a new row leaves PricePerUnitNet unset, and an existing row
                    // keeps its current price.
                    if (pricePerUnitNet.HasValue) { bestellung.PricePerUnitNet = pricePerUnitNet.Value; }
                }
                catch (Exception ex)
                {
                    Protocol.Warning($"UBestellungPosition.InsertOrUpdate():\r\nSomething went wront an filling variables for uBestellungPosition:{ex.Message.WithFallbackNoExcMsg()}", uShop);
                    return;
                }
                // Whether the lookup found a row decides between an UPDATE of that row and an
                // INSERT of the new object.
                if (update)
                {
                    unicorn.Update(bestellung).Execute();
                }
                else
                {
                    unicorn.Insert(bestellung);
                }

            }
            catch (Exception ex) { Protocol.Warning($"UBestellungPosition.InsertOrUpdate():\r\n{ex.Message.WithFallbackNoExcMsg()}", uShop); }
        }

        /// <summary>
        /// Returns the position matching the same four keys that InsertOrUpdate uses for its
        /// lookup. It returns null for invalid arguments or when no row matches.
        /// </summary>
        public static UBestellungPosition GetFromMarketplaceBestellposId(DatabaseConnector unicorn, UShop uShop, string marketplaceOrderId, long wawiOrderId, string marketplaceBestellposId)
        {
            try
            {
                StringBuilder argumentErrors = new StringBuilder();
                if (unicorn == null) { argumentErrors.AppendLine("Parameter unicorn was null"); }
                if (uShop == null) { argumentErrors.AppendLine("Parameter uShop was null"); }
                if (marketplaceOrderId.IsNullOrEmpty()) { argumentErrors.AppendLine("Parameter marketplaceOrderId was null or empty"); }
                if (wawiOrderId <= 0) { argumentErrors.AppendLine("Parameter wawiOrderId was <= 0"); }
                if (marketplaceBestellposId.IsNullOrEmpty()) { argumentErrors.AppendLine("Parameter marketplaceBestellposId was null or empty"); }

                if (argumentErrors.Length > 0)
                {
                    Protocol.Warning($"{CS_CLASS}.{nameof(GetFromMarketplaceBestellposId)}():\r\n{argumentErrors}", uShop);
                    return null;
                }

                return unicorn.Select<UBestellungPosition>().WithoutCache()
                                        .Where(Columns.ShopId, uShop.Id)
                                        .Where(Columns.MarketplaceOrderId, marketplaceOrderId)
                                        .Where(Columns.WawiOrderId, wawiOrderId)
                                        .Where(Columns.MarketplaceBestellposId, marketplaceBestellposId)
                                        .ExecuteFirst();
            }
            catch (Exception ex) { Protocol.Warning($"UBestellungPosition.GetFromMarketplaceBestellposId():\r\n{ex.Message.WithFallbackNoExcMsg()}", uShop); }

            // Reached only after an exception was logged, so a failed query also looks like "not
            // found" to the caller.
            return null;
        }
    }
}
