/*
 * Maps rows of the tBestellung table to and from Bestellung order objects and keeps per-shop order
 * status flags such as sent, paid, canceled, finished and statistic. Each instance holds its
 * values by column index through the base table's indexer; the private Columns enum fixes those
 * indexes and RegisterColumns binds them to database column names, so literal property indexes,
 * enum order and registrations must stay aligned. Static finders look a row up by WawiOrderId,
 * marketplace order id or order number, and GetOrCreate chains them with a fallback to a new
 * unsaved row. The Set* methods go through that chain, change one flag, save, and some then
 * cascade to Finished. Maintenance methods merge flags across rows sharing a WawiOrderId and mark
 * paid-and-sent or canceled rows finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Draderel.Common.Enums;
using Draderel.Common.Interface;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Database.Unicorn
{
    /// <summary>
    /// One tBestellung row; the base constructor receives typeof(Columns), and that enum's member
    /// positions are the indexes every property below reads and writes.
    /// </summary>
    [Serializable]
    public sealed class UBestellung : UnicornTable
    {
        public UBestellung() : base(typeof(Columns))
        {
        }

        /// <summary>
        /// Reported as false to the base table; most finders below also call WithoutCache on their
        /// queries.
        /// </summary>
        public override bool AllowCaching
        {
            get { return false; }
        }

        public override string TableName
        {
            get { return "tBestellung"; }
        }

        /// <summary>
        /// Every bool property reads through "as bool?" and GetValueOrDefault, so a null or
        /// non-bool stored value reads as false instead of throwing.
        /// </summary>
        public bool Playground
        {
            get { return (this[1] as bool?).GetValueOrDefault(); }
            private set { this[1] = value; }
        }

        /// <summary>
        /// String properties unbox with a direct cast, so a null column gives null and any
        /// non-string value would throw InvalidCastException.
        /// </summary>
        public string Marketplace
        {
            get { return (string)this[2]; }
            private set { this[2] = value; }
        }

        /// <summary>
        /// Index 3 matches Columns.ShopId, the fourth enum member counted from ID at 0; the numeric
        /// shop key, distinct from MarketplaceOrderId.
        /// </summary>
        public int ShopId
        {
            get { return GetValue<int>(3); }
            private set { this[3] = value; }
        }

        /// <summary>
        /// Has a public setter, unlike most columns, so code outside this class can change it
        /// directly.
        /// </summary>
        public long WawiOrderId
        {
            get { return GetValue<long>(4); }
            set { this[4] = value; }
        }

        public string MarketplaceOrderId
        {
            get { return (string)this[5]; }
            private set { this[5] = value; }
        }

        /// <summary>
        /// Nullable: ToBestellung substitutes DateTime.Now when it is null, while the
        /// GetBestellungen mappings pass it on unchanged.
        /// </summary>
        public DateTime? OrderDate
        {
            get { return (DateTime?)this[6]; }
            private set { this[6] = value; }
        }

        public decimal Value
        {
            get { return GetValue<decimal>(7); }
            private set { this[7] = value; }
        }

        public bool Send
        {
            get { return (this[8] as bool?).GetValueOrDefault(); }
            private set { this[8] = value; }
        }

        public bool Paid
        {
            get { return (this[9] as bool?).GetValueOrDefault(); }
            private set { this[9] = value; }
        }

        public bool Canceled
        {
            get { return (this[10] as bool?).GetValueOrDefault(); }
            private set { this[10] = value; }
        }

        public bool Finished
        {
            get { return (this[11] as bool?).GetValueOrDefault(); }
            private set { this[11] = value; }
        }

        public bool Statistic
        {
            get { return (this[12] as bool?).GetValueOrDefault(); }
            private set { this[12] = value; }
        }

        public bool Feedback
        {
            get { return (this[13] as bool?).GetValueOrDefault(); }
            private set { this[13] = value; }
        }

        public bool OrderConfirmation
        {
            get { return (this[14] as bool?).GetValueOrDefault(); }
            private set { this[14] = value; }
        }

        public string KdNrMarketplace
        {
            get { return (string)this[15]; }
            private set { this[15] = value; }
        }

        /// <summary>
        /// Stored as one serialized string in column 16. The getter builds a new list on each read,
        /// so adding to the returned list changes nothing until the list is assigned back through
        /// the setter.
        /// </summary>
        public List<string> ShopArtIds
        {
            get
            {
                var result = new List<string>();

                // A null column or a deserialization exception both yield an empty list; the
                // exception is only logged as a warning.
                try
                {
                    var shopArtIds = (string)this[16];
                    if (shopArtIds != null)
                    {
                        result = Serializer.DeserializeObject<List<string>>(shopArtIds);
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }

                return result;
            }
            // The setter replaces the whole stored string with the serialized list.
            set { this[16] = Serializer.SerializeObject(value); }
        }

        public bool Tracking
        {
            get { return (this[17] as bool?).GetValueOrDefault(); }
            private set { this[17] = value; }
        }

        public bool InLogistics
        {
            get { return (this[18] as bool?).GetValueOrDefault(); }
            private set { this[18] = value; }
        }

        public bool Locked
        {
            get { return (this[19] as bool?).GetValueOrDefault(); }
            private set { this[19] = value; }
        }

        public string MarketplaceOrderNumber
        {
            get { return (string)this[20]; }
            private set { this[20] = value; }
        }

        public string Option1
        {
            get { return (string)this[21]; }
            private set { this[21] = value; }
        }

        public string Option2
        {
            get { return (string)this[22]; }
            private set { this[22] = value; }
        }

        /// <summary>
        /// Stored as a byte; unboxing with (byte) needs the stored object to be exactly a boxed
        /// byte, so a null or a boxed int in column 23 throws InvalidCastException.
        /// </summary>
        public CheckFlags CheckFlag
        {
            get { return (CheckFlags)(byte)this[23]; }
            set { this[23] = (byte)value; }
        }

        /// <summary>
        /// Has a public setter and is read back into Bestellung.CheckInvoiceDownload by
        /// ToBestellung.
        /// </summary>
        public bool CkeckInvoiceDownload
        {
            get { return (this[24] as bool?).GetValueOrDefault(); }
            set { this[24] = value; }
        }

        /// <summary>
        /// Binds each Columns position to its database column name. A new column needs an enum
        /// member, a registration here and a property using the same index.
        /// </summary>
        protected override void RegisterColumns()
        {
            this.RegisterColumn((int)Columns.ID, "kId");
            this.RegisterColumn((int)Columns.Playground, "bPlayground");
            this.RegisterColumn((int)Columns.Marketplace, "cMarketplace");
            this.RegisterColumn((int)Columns.ShopId, "kShopId");
            this.RegisterColumn((int)Columns.WawiOrderId, "cWawiOrderId");
            this.RegisterColumn((int)Columns.MarketplaceOrderId, "cMarketplaceOrderId");
            this.RegisterColumn((int)Columns.OrderDate, "dOrderDate");
            this.RegisterColumn((int)Columns.Value, "fValue");
            this.RegisterColumn((int)Columns.Send, "bSend");
            this.RegisterColumn((int)Columns.Paid, "bPaid");
            this.RegisterColumn((int)Columns.Canceled, "bCanceled");
            this.RegisterColumn((int)Columns.Finished, "bFinished");
            this.RegisterColumn((int)Columns.Statistic, "bStatistic");
            this.RegisterColumn((int)Columns.Feedback, "bFeedback");
            this.RegisterColumn((int)Columns.OrderConfirmation, "bOrderConfirmation");
            this.RegisterColumn((int)Columns.KdNrMarketplace, "cKdNrMarketplace");
            this.RegisterColumn((int)Columns.ShopArtIds, "cShopArtIds");
            this.RegisterColumn((int)Columns.Tracking, "bTracking");
            this.RegisterColumn((int)Columns.InLogistics, "bInLogistics");
            this.RegisterColumn((int)Columns.Locked, "bLocked");
            this.RegisterColumn((int)Columns.MarketplaceOrderNumber, "cMarketplaceOrderNumber");
            this.RegisterColumn((int)Columns.Option1, "cOption1");
            this.RegisterColumn((int)Columns.Option2, "cOption2");
            this.RegisterColumn((int)Columns.CheckFlag, "nCheckFlag");
            this.RegisterColumn((int)Columns.CkeckInvoiceDownload, "bCkeckInvoiceDownload");
        }

        /// <summary>
        /// Builds a Bestellung from this row. The row's MarketplaceOrderId goes to
        /// Bestellung.ShopId, while the shop itself is loaded separately from the numeric ShopId.
        /// Both Paid and Bezahlt receive the same Paid flag.
        /// </summary>
        public Bestellung ToBestellung(DatabaseConnector unicorn, bool withArticles = false)
        {
            var result = new Bestellung
            {
                WawiId = this.WawiOrderId,
                ShopId = this.MarketplaceOrderId,
                Bestelldatum = this.OrderDate ?? DateTime.Now,
                Gesamtkosten = this.Value,
                Paid = this.Paid,
                Bezahlt = this.Paid,
                Send = this.Send,
                Bestellnummer = this.MarketplaceOrderNumber,
                Option1 = this.Option1,
                Option2 = this.Option2,
                CheckInvoiceDownload = this.CkeckInvoiceDownload,
            };

            // Articles are rebuilt from the stored id list only, so each Artikel has nothing but
            // ShopId set.
            if (withArticles)
            {
                result.Artikel.AddRange(this.ShopArtIds.Select(x => new Artikel { ShopId = x }));
            }

            // One database lookup per call to load the shop by this row's numeric ShopId and
            // convert it.
            var shop = UShop.GetShop(unicorn, this.ShopId);
            result.Shop = shop.Convert();

            return result;
        }

        /// <summary>
        /// Returns every row of the shop with no date filter and without WithoutCache. The mapped
        /// Bestellung gets status flags and amounts, but not WawiId or Bestellnummer; Value and
        /// Gesamtkosten both take the row's Value.
        /// </summary>
        public static List<Bestellung> GetBestellungen(DatabaseConnector unicorn, UShop shop)
        {
            return unicorn.Select<UBestellung>()
                .Where(Columns.ShopId, shop.Id)
                .Execute()
                .Select(uBestellung => new Bestellung
                {
                    Bestelldatum = uBestellung.OrderDate,
                    ShopId = uBestellung.MarketplaceOrderId,
                    Value = uBestellung.Value,
                    Send = uBestellung.Send,
                    Paid = uBestellung.Paid,
                    Canceled = uBestellung.Canceled,
                    Finished = uBestellung.Finished,
                    Statistic = uBestellung.Statistic,
                    Gesamtkosten = uBestellung.Value
                }).ToList();
        }

        /// <summary>
        /// Keeps rows whose OrderDate is at least sinceDays days before the database server's
        /// GETDATE(). For example, sinceDays 30 appends "&gt;= DATEADD(day, -30, GETDATE())", and 0
        /// keeps only rows dated at or after the current server time.
        /// </summary>
        public static List<Bestellung> GetBestellungen(DatabaseConnector unicorn, UShop shop, long sinceDays, bool onlyPayedOrders = false)
        {
            // The initial empty list is always replaced by one of the two query results below.
            var uBestellungen = new List<UBestellung>();

            // The only difference between the branches is the extra Paid = true filter.
            if (onlyPayedOrders)
            {
                uBestellungen = unicorn.Select<UBestellung>()
                    .Where(Columns.ShopId, shop.Id)
                    .Where(Columns.Paid, true)
                    .WhereRaw("AND", Columns.OrderDate, $">= DATEADD(day, -{sinceDays}, GETDATE())")
                    .Execute();
            }
            else
            {
                uBestellungen = unicorn.Select<UBestellung>()
                    .Where(Columns.ShopId, shop.Id)
                    .WhereRaw("AND", Columns.OrderDate, $">= DATEADD(day, -{sinceDays}, GETDATE())")
                    .Execute();
            }

            // Same mapping as the shop-wide overload, so WawiId and Bestellnummer stay unset here
            // too.
            return uBestellungen.Select(uBestellung => new Bestellung
            {
                Bestelldatum = uBestellung.OrderDate,
                ShopId = uBestellung.MarketplaceOrderId,
                Value = uBestellung.Value,
                Send = uBestellung.Send,
                Paid = uBestellung.Paid,
                Canceled = uBestellung.Canceled,
                Finished = uBestellung.Finished,
                Statistic = uBestellung.Statistic,
                Gesamtkosten = uBestellung.Value
            }).ToList();
        }

        /// <summary>
        /// Each Set call separately loads or creates the row and saves it, so one call can mean up
        /// to three round trips. Tracking receives the same value as Send. The Finished cascade
        /// checks the passed Bestellung's Paid or Bezahlt, not the stored flag, and sets Finished
        /// true even when value is false.
        /// </summary>
        public static void SetSend(DatabaseConnector unicorn, UShop shop, Bestellung bestellung, bool value, bool withTackingId)
        {
            Set(unicorn, shop, bestellung, Columns.Send, value);

            if (withTackingId)
            {
                Set(unicorn, shop, bestellung, Columns.Tracking, value);
            }

            if (bestellung.Paid || bestellung.Bezahlt)
            {
                SetFinished(unicorn, shop, bestellung, true);
            }
        }

        /// <summary>
        /// A false value does nothing. True marks the row sent and tracked through SetSend, then
        /// finished, whether or not the order is paid.
        /// </summary>
        public static void SetReturned(DatabaseConnector unicorn, UShop shop, Bestellung bestellung, bool value)
        {
            if (value)
            {
                SetSend(unicorn, shop, bestellung, true, true);
                SetFinished(unicorn, shop, bestellung, true);
            }
        }

        /// <summary>
        /// Finished follows when the passed Bestellung reports Send, regardless of value and of the
        /// stored Send flag.
        /// </summary>
        public static void SetPaid(DatabaseConnector unicorn, UShop shop, Bestellung bestellung, bool value)
        {
            Set(unicorn, shop, bestellung, Columns.Paid, value);

            if (bestellung.Send)
            {
                SetFinished(unicorn, shop, bestellung, true);
            }
        }

        /// <summary>
        /// Canceling clears Statistic first. Finished is then set true for either value, so
        /// un-canceling with false still leaves the row finished.
        /// </summary>
        public static void SetCanceled(DatabaseConnector unicorn, UShop shop, Bestellung bestellung, bool value)
        {
            if (value)
            {
                Set(unicorn, shop, bestellung, Columns.Statistic, false);
            }

            Set(unicorn, shop, bestellung, Columns.Canceled, value);
            SetFinished(unicorn, shop, bestellung, true);
        }

        public static void SetFinished(DatabaseConnector unicorn, UShop shop, Bestellung bestellung, bool value)
        {
            Set(unicorn, shop, bestellung, Columns.Finished, value);
        }

        /// <summary>
        /// Since &amp;&amp; binds tighter than ||, the test reads ((Paid or Bezahlt) and Send) or
        /// Canceled. For example, an unpaid, unsent but canceled order still gets Finished set to
        /// true.
        /// </summary>
        public static void SetStatistic(DatabaseConnector unicorn, UShop shop, Bestellung bestellung, bool value)
        {
            Set(unicorn, shop, bestellung, Columns.Statistic, value);

            if ((bestellung.Paid || bestellung.Bezahlt) && bestellung.Send || bestellung.Canceled)
            {
                SetFinished(unicorn, shop, bestellung, true);
            }
        }

        public static void SetFeedback(DatabaseConnector unicorn, UShop shop, Bestellung bestellung, bool value)
        {
            Set(unicorn, shop, bestellung, Columns.Feedback, value);
        }

        public static void SetOrderConfirmation(DatabaseConnector unicorn, UShop shop, Bestellung bestellung, bool value)
        {
            Set(unicorn, shop, bestellung, Columns.OrderConfirmation, value);
        }

        public static void SetInLogistics(DatabaseConnector unicorn, UShop shop, Bestellung bestellung, bool value)
        {
            Set(unicorn, shop, bestellung, Columns.InLogistics, value);
        }

        public static void SetLocked(DatabaseConnector unicorn, UShop shop, Bestellung bestellung, bool value)
        {
            Set(unicorn, shop, bestellung, Columns.Locked, value);
        }

        public static void SetCheckInvoiceDownload(DatabaseConnector unicorn, UShop shop, Bestellung bestellung, bool value)
        {
            Set(unicorn, shop, bestellung, Columns.CkeckInvoiceDownload, value);
        }

        /// <summary>
        /// Shared write path for every flag setter: find or create the row, write the boxed bool at
        /// the column's index, and save. If no lookup matches, this is where a new row gets
        /// inserted.
        /// </summary>
        private static void Set(DatabaseConnector unicorn, UShop shop, Bestellung bestellung, Columns column, bool value)
        {
            var uBestellung = GetOrCreate(unicorn, shop, bestellung);
            uBestellung[(int)column] = value;
            unicorn.Save(uBestellung);
        }

        /// <summary>
        /// Open orders of one shop within the last days: not finished, not sent and not canceled,
        /// read without cache.
        /// </summary>
        public static List<UBestellung> GetUnfinished(DatabaseConnector unicorn, UShop shop, int days)
        {
            return unicorn.Select<UBestellung>()
                .WithoutCache()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Finished, false)
                .Where(Columns.Send, false)
                .Where(Columns.Canceled, false)
                .WhereRaw("AND", Columns.OrderDate, $">= DATEADD(day, -{days}, GETDATE())")
                .Execute();
        }

        /// <summary>
        /// Rows of one shop still marked for the invoice-download check, limited to the last days.
        /// </summary>
        public static List<UBestellung> GetCheckInvoiceDownload(DatabaseConnector unicorn, UShop shop, int days)
        {
            return unicorn.Select<UBestellung>()
                .WithoutCache()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.CkeckInvoiceDownload, true)
                .WhereRaw("AND", Columns.OrderDate, $">= DATEADD(day, -{days}, GETDATE())")
                .Execute();
        }

        /// <summary>
        /// Unlike GetUnfinished, this does not exclude sent or canceled rows and does not call
        /// WithoutCache.
        /// </summary>
        public static List<UBestellung> GetNotFinished(DatabaseConnector unicorn, UShop shop, int days)
        {
            return unicorn.Select<UBestellung>()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Finished, false)
                .WhereRaw("AND", Columns.OrderDate, $">= DATEADD(day, -{days}, GETDATE())")
                .Execute();
        }

        /// <summary>
        /// Same filter across every shop.
        /// </summary>
        public static List<UBestellung> GetNotFinished(DatabaseConnector unicorn, int days)
        {
            return unicorn.Select<UBestellung>()
                .Where(Columns.Finished, false)
                .WhereRaw("AND", Columns.OrderDate, $">= DATEADD(day, -{days}, GETDATE())")
                .Execute();
        }

        /// <summary>
        /// Answers from the stored InLogistics flag of any matching row, not from the passed
        /// Bestellung; false when no row exists for that WawiId in the shop.
        /// </summary>
        public static bool GetInLogistics(DatabaseConnector unicorn, UShop shop, Bestellung bestellung)
        {
            return unicorn.Select<UBestellung>()
                .WithoutCache()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.WawiOrderId, bestellung.WawiId)
                .Where(Columns.InLogistics, true)
                .ExecuteFirst() != null;
        }

        /// <summary>
        /// Returns the shop's rows that are not canceled and whose Paid flag is still false.
        /// </summary>
        public static List<UBestellung> GetBezahlt(DatabaseConnector unicorn, UShop shop)
        {
            return unicorn.Select<UBestellung>()
                .WithoutCache()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Paid, false)
                .Where(Columns.Canceled, false)
                .Execute();
        }

        /// <summary>
        /// Returns the shop's rows that are not canceled and whose Send flag is still false.
        /// </summary>
        public static List<UBestellung> GetVersand(DatabaseConnector unicorn, UShop shop)
        {
            return unicorn.Select<UBestellung>()
                .WithoutCache()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Send, false)
                .Where(Columns.Canceled, false)
                .Execute();
        }

        /// <summary>
        /// Sent, not canceled rows whose Tracking flag is still false, with no date limit.
        /// </summary>
        public static List<UBestellung> GetWithoutTracking(DatabaseConnector unicorn, UShop shop)
        {
            return unicorn.Select<UBestellung>()
                .WithoutCache()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Send, true)
                .Where(Columns.Tracking, false)
                .Where(Columns.Canceled, false)
                .Execute();
        }

        /// <summary>
        /// Sent, paid, not canceled rows still without feedback, limited to the last days.
        /// </summary>
        public static List<UBestellung> GetFeedback(DatabaseConnector unicorn, UShop shop, int days)
        {
            return unicorn.Select<UBestellung>()
                .WithoutCache()
                .Where(Columns.ShopId, shop.Id)
                .Where(Columns.Send, true)
                .Where(Columns.Paid, true)
                .Where(Columns.Canceled, false)
                .Where(Columns.Feedback, false)
                .WhereRaw("AND", Columns.OrderDate, $">= DATEADD(day, -{days}, GETDATE())")
                .Execute();
        }

        /// <summary>
        /// Writes identity and amount fields onto the found or new row but leaves the status flags
        /// of an existing row untouched. The row's shop comes from bestellung.Shop, while the
        /// lookup filters by the shop argument.
        /// </summary>
        public static void Save(DatabaseConnector unicorn, UShop shop, Bestellung bestellung)
        {
            var uBestellung = GetOrCreate(unicorn, shop, bestellung);
            uBestellung.ShopId = (int)bestellung.Shop.Id;
            uBestellung.Marketplace = bestellung.Shop.Marketplace.ToString();
            uBestellung.WawiOrderId = bestellung.WawiId;
            uBestellung.MarketplaceOrderId = bestellung.ShopId;
            uBestellung.OrderDate = bestellung.Bestelldatum;
            uBestellung.Value = bestellung.Gesamtkosten;
            uBestellung.MarketplaceOrderNumber = bestellung.Bestellnummer;
            uBestellung.Option1 = bestellung.Option1;
            uBestellung.Option2 = bestellung.Option2;
            // Writes the customer number only when it has content, so an empty one keeps the value
            // already stored.
            if (bestellung.Kunde != null && TextUtils.HasContent(bestellung.Kunde.Kundennummer))
            {
                uBestellung.KdNrMarketplace = bestellung.Kunde.Kundennummer;
            }
            // Only articles with a non-empty ShopId are collected. For example, three articles
            // with one empty id store a list of two; if none has an id, the stored list is left as
            // it was.
            var shopArtIds = new List<string>();
            foreach (Artikel artikel in bestellung.Artikel)
            {
                if (artikel.ShopId.HasContent())
                {
                    shopArtIds.Add(artikel.ShopId);
                }
            }
            if(shopArtIds.Count > 0) uBestellung.ShopArtIds = shopArtIds;
            unicorn.Save(uBestellung);
        }

        /// <summary>
        /// Lookup precedence is WawiId, then marketplace order id, then order number; the first
        /// non-null result wins. For example, WawiId 0 skips straight to the marketplace id. Create
        /// returns an unsaved row, so the caller must save it.
        /// </summary>
        public static UBestellung GetOrCreate(DatabaseConnector unicorn, UShop shop, Bestellung bestellung)
        {
            return GetByWawiId(unicorn, shop, bestellung) ??
                   GetByShopId(unicorn, shop, bestellung) ??
                   GetByOrderNumber(unicorn, shop, bestellung) ??
                   Create(unicorn, shop, bestellung);
        }

        /// <summary>
        /// Ids of zero or below return null without a query. There is no ordering here, unlike the
        /// other finders.
        /// </summary>
        public static UBestellung GetByWawiId(DatabaseConnector unicorn, UShop shop, Bestellung bestellung)
        {
            if (bestellung.WawiId <= 0)
            {
                return null;
            }

            return unicorn.Select<UBestellung>()
                .WithoutCache()
                .Where(Columns.WawiOrderId, bestellung.WawiId)
                .Where(Columns.ShopId, shop.Id)
                .ExecuteFirst();
        }
        /// <summary>
        /// Collects the distinct positive WawiOrderIds of every shop ordered on or after
        /// oldestDate, keeping first-seen order. Only that one column is loaded. On an exception
        /// the warning is logged and whatever was collected so far is returned.
        /// </summary>
        public static List<long> GetAllWawiId(DatabaseConnector unicorn, DateTime oldestDate)
        {
            var result = new List<long>();
            try
            {
                var bestellungs = unicorn.Select<UBestellung>().ExplicitColumns(Columns.WawiOrderId)
                     .Where(Columns.OrderDate, ">=", oldestDate)
                     .Execute();
                foreach (UBestellung o in bestellungs)
                {
                    // List.Contains keeps the ids unique and the > 0L test drops unset ids.
                    if (o.WawiOrderId > 0L && !result.Contains(o.WawiOrderId)) { result.Add(o.WawiOrderId); }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            return result;
        }

        /// <summary>
        /// Bestellung.ShopId holds the marketplace order id. When several rows match, OrderByDesc
        /// on ID picks the one with the highest ID.
        /// </summary>
        public static UBestellung GetByShopId(DatabaseConnector unicorn, UShop shop, Bestellung bestellung)
        {
            if (bestellung.ShopId.IsNullOrEmpty())
            {
                return null;
            }

            return unicorn.Select<UBestellung>()
                .WithoutCache()
                .Where(Columns.MarketplaceOrderId, bestellung.ShopId)
                .Where(Columns.ShopId, shop.Id)
                .OrderByDesc(Columns.ID)
                .ExecuteFirst();
        }

        /// <summary>
        /// Same lookup as GetByShopId, but it takes the raw shop id and marketplace order id, so no
        /// Bestellung or UShop object is needed.
        /// </summary>
        public static UBestellung GetByMarketplaceOrder(DatabaseConnector unicorn, long shopId, string marketOrderId)
        {
            if (marketOrderId.IsNullOrEmpty())
            {
                return null;
            }

            return unicorn.Select<UBestellung>()
                .WithoutCache()
                .Where(Columns.MarketplaceOrderId, marketOrderId)
                .Where(Columns.ShopId, shopId)
                .OrderByDesc(Columns.ID)
                .ExecuteFirst();
        }

        /// <summary>
        /// Third fallback in GetOrCreate; it also takes the highest ID when the order number
        /// repeats within the shop.
        /// </summary>
        public static UBestellung GetByOrderNumber(DatabaseConnector unicorn, UShop shop, Bestellung bestellung)
        {
            if (bestellung.Bestellnummer.IsNullOrEmpty())
            {
                return null;
            }

            return unicorn.Select<UBestellung>()
                .WithoutCache()
                .Where(Columns.MarketplaceOrderNumber, bestellung.Bestellnummer)
                .Where(Columns.ShopId, shop.Id)
                .OrderByDesc(Columns.ID)
                .ExecuteFirst();
        }

        /// <summary>
        /// Counts matching rows across all shops, with no guard for ids of zero or below.
        /// </summary>
        public static long GetCountByWawiId(DatabaseConnector unicorn, long bestellungWawiId)
        {
            return unicorn
                .AggregateFunction<UBestellung>(0L)
                .Count(Columns.ID)
                .WithoutCache()
                .Where(Columns.WawiOrderId, bestellungWawiId)
                .Execute();
        }

        /// <summary>
        /// Loads only six columns for rows of the given shop ids with OrderDate strictly after
        /// dtBuggedSince, so the other properties of the returned rows are not filled from the
        /// database.
        /// </summary>
        public static List<UBestellung> GetForHackUpdateFix2(DatabaseConnector unicorn, IEnumerable<long> dictJtlAccessesKeys, DateTime dtBuggedSince)
        {
            return unicorn.Select<UBestellung>()
                .ExplicitColumns(Columns.ID, Columns.ShopId, Columns.WawiOrderId, Columns.MarketplaceOrderId, Columns.OrderDate, Columns.Value)
                .WhereIn(Columns.ShopId, dictJtlAccessesKeys)
                .Where(Columns.OrderDate, ">", dtBuggedSince)
                .Execute();
        }

        /// <summary>
        /// Deletes exactly the row with this primary key.
        /// </summary>
        public static void DeleteForHackUpdateFix2(DatabaseConnector unicorn, long id)
        {
            unicorn.Delete<UBestellung>()
                .Where(Columns.ID, id)
                .Execute();
        }

        /// <summary>
        /// Builds a row in memory only. Paid starts true only when BestellStatus is
        /// Status.InBearbeitung, every other flag starts false and CheckFlag starts at Default;
        /// ShopId and Marketplace come from bestellung.Shop.
        /// </summary>
        public static UBestellung Create(DatabaseConnector unicorn, UShop shop, Bestellung bestellung)
        {
            return new UBestellung
            {
                ShopId = (int)bestellung.Shop.Id,
                Marketplace = bestellung.Shop.Marketplace.ToString(),
                WawiOrderId = bestellung.WawiId,
                MarketplaceOrderId = bestellung.ShopId,
                OrderDate = bestellung.Bestelldatum,
                Value = bestellung.Gesamtkosten,
                Send = false,
                Paid = bestellung.BestellStatus == Status.InBearbeitung,
                Canceled = false,
                Finished = false,
                Statistic = false,
                Feedback = false,
                OrderConfirmation = false,
                Tracking = false,
                InLogistics = false,
                MarketplaceOrderNumber = bestellung.Bestellnummer,
                Option1 = bestellung.Option1,
                Option2 = bestellung.Option2,
                CheckFlag = CheckFlags.Default,
                CkeckInvoiceDownload = false
            };
        }

        /// <summary>
        /// Finds WawiOrderIds that appear on more than one row anywhere in the table, then gives
        /// all rows of each such id the same five status flags, each flag being true if any of
        /// those rows had it.
        /// </summary>
        public static void EqualOldDuplicates(DatabaseConnector unicorn)
        {
            List<long> distinctWawiOrderIds;

            try
            {
                // The subquery returns one entry per matching row, so an id stored on three rows
                // appears three times and is processed three times. Later passes find the flags
                // already merged. Ids of zero or below are dropped.
                distinctWawiOrderIds = unicorn.Select<UBestellung>()
                    .ExplicitColumns(Columns.WawiOrderId)
                    .WhereRaw(Columns.WawiOrderId, "in (select cWawiOrderId from tBestellung group by cWawiOrderId having count(cWawiOrderId) > 1)")
                    .Execute()
                    .Select(x => x.WawiOrderId)
                    .Where(x => x > 0L)
                    .ToList();

                // Returns early when the query fails or finds no duplicates.
                if (distinctWawiOrderIds.Count == 0)
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
                return;
            }

            foreach (long wawiOrderId in distinctWawiOrderIds)
            {
                // This query has no shop filter, so rows with the same WawiOrderId are merged
                // across shops.
                var uBestellungen = unicorn.Select<UBestellung>()
                    .Where(Columns.WawiOrderId, wawiOrderId)
                    .Execute();

                if (uBestellungen.Count == 0)
                {
                    continue;
                }

                var hasSend = false;
                var hasPaid = false;
                var hasCanceled = false;
                var hasFinished = false;
                var hasStatistic = false;

                // A failure for one id is logged and the loop goes on with the next id; rows saved
                // before the failure keep their merged flags.
                try
                {
                    foreach (UBestellung uBestellung in uBestellungen)
                    {
                        if (uBestellung.Send)
                        {
                            hasSend = true;
                        }

                        if (uBestellung.Paid)
                        {
                            hasPaid = true;
                        }

                        if (uBestellung.Canceled)
                        {
                            hasCanceled = true;
                        }

                        if (uBestellung.Finished)
                        {
                            hasFinished = true;
                        }

                        if (uBestellung.Statistic)
                        {
                            hasStatistic = true;
                        }
                    }

                    // For example, if row A has Send true and row B has Paid true, both are saved
                    // with Send and Paid true. Feedback, Tracking and the other flags are not
                    // merged.
                    foreach (UBestellung uBestellung in uBestellungen)
                    {
                        uBestellung.Send = hasSend;
                        uBestellung.Paid = hasPaid;
                        uBestellung.Canceled = hasCanceled;
                        uBestellung.Finished = hasFinished;
                        uBestellung.Statistic = hasStatistic;
                        unicorn.Save(uBestellung);
                    }
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }
            }
        }

        /// <summary>
        /// Two passes over all shops with no date limit: unfinished rows that are both paid and
        /// sent, then unfinished canceled rows, are each marked finished.
        /// </summary>
        public static void SetAllOldFinished(DatabaseConnector unicorn)
        {
            try
            {
                var uBestellungen = unicorn.Select<UBestellung>()
                        .Where(Columns.Finished, false)
                        .Where(Columns.Paid, true)
                        .Where(Columns.Send, true)
                        .Execute();

                foreach (UBestellung uBestellung in uBestellungen)
                {
                    // Each row is saved inside its own try, so one failed save is logged and the
                    // rest still go ahead.
                    try
                    {
                        uBestellung.Finished = true;
                        unicorn.Save(uBestellung);
                    }
                    catch (Exception exception)
                    {
                        Log.Warning(exception);
                    }
                }

                var canceledBestellungen = unicorn.Select<UBestellung>()
                        .Where(Columns.Finished, false)
                        .Where(Columns.Canceled, true)
                        .Execute();

                foreach (UBestellung uBestellung in canceledBestellungen)
                {
                    try
                    {
                        uBestellung.Finished = true;
                        unicorn.Save(uBestellung);
                    }
                    catch (Exception exception)
                    {
                        Log.Warning(exception);
                    }
                }
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }
        }

        /// <summary>
        /// Stored through CheckFlag as a single byte. The alias members below are equal to earlier
        /// values, so a comparison cannot tell an alias from the member it equals.
        /// </summary>
        [Flags]
        public enum CheckFlags
        {
            Default = 0,
            Error = 1,
            NotChecked = 2,
            Checking = 3,
            Checked = 4,
            // Names the order check task (019) uses: no check yet, several ERP orders match, the one
            // matching ERP order is being completed, its missing positions are added.
            Unchecked = NotChecked,
            Rejected = Error,
            Orginal = Checking,
            Fixed = Checked
        }

        /// <summary>
        /// Member positions are the column indexes used by the properties and RegisterColumns,
        /// running from ID at 0 to CkeckInvoiceDownload at 24. Inserting a member mid-list would
        /// shift every later index.
        /// </summary>
        private enum Columns
        {
            ID,
            Playground,
            Marketplace,
            ShopId,
            WawiOrderId,
            MarketplaceOrderId,
            OrderDate,
            Value,
            Send,
            Paid,
            Canceled,
            Finished,
            Statistic,
            Feedback,
            OrderConfirmation,
            KdNrMarketplace,
            ShopArtIds,
            Tracking,
            InLogistics,
            Locked,
            MarketplaceOrderNumber,
            Option1,
            Option2,
            CheckFlag,
            CkeckInvoiceDownload
        }
    }
}
