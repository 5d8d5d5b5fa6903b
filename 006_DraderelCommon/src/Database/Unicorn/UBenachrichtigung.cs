/*
 * Records shipment notifications in tBenachrichtigung: marketplace, shop, order ids, order date,
 * logistics partner, ident code, send date, and the e-mail and SMS values passed in. GetByValues
 * looks up a row by order and shipment identity, while Save writes a row built from a Sending. The
 * properties are write-only wrappers over the base indexer, keyed by Columns ordinals, so rows
 * loaded here are read only through the base class.
 */
using System;
using Draderel.Common.Exchange;

namespace Draderel.Common.Database.Unicorn
{
    [Serializable]
    public sealed class UBenachrichtigung : UnicornTable
    {
        public UBenachrichtigung() : base(typeof(Columns))
        {
        }

        public override string TableName { get { return "tBenachrichtigung"; } }

        private string Marketplace { set { this[(int)Columns.Marketplace] = value; } }
        private int ShopId { set { this[(int)Columns.ShopId] = value; } }
        private string WawiOrderId { set { this[(int)Columns.WawiOrderId] = value; } }
        private string MarketplaceOrderId { set { this[(int)Columns.MarketplaceOrderId] = value; } }
        private DateTime? OrderDate { set { this[(int)Columns.OrderDate] = value; } }
        private string Logistiker { set { this[(int)Columns.Logistiker] = value; } }
        private string IdentCode { set { this[(int)Columns.IdentCode] = value; } }
        private string SMS { set { this[(int)Columns.SMS] = value; } }
        private string EMail { set { this[(int)Columns.EMail] = value; } }
        private DateTime? SendDate { set { this[(int)Columns.SendDate] = value; } }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.Marketplace, "cMarketplace");
            RegisterColumn((int)Columns.ShopId, "kShopId");
            RegisterColumn((int)Columns.WawiOrderId, "cWawiOrderId");
            RegisterColumn((int)Columns.MarketplaceOrderId, "cMarketplaceOrderId");
            RegisterColumn((int)Columns.OrderDate, "dOrderDate");
            RegisterColumn((int)Columns.Logistiker, "cLogistiker");
            RegisterColumn((int)Columns.IdentCode, "cIdentCode");
            RegisterColumn((int)Columns.SMS, "cSMS");
            RegisterColumn((int)Columns.EMail, "cEMail");
            RegisterColumn((int)Columns.SendDate, "dSendDate");
        }


        /// <summary>
        /// Marketplace, ShopId and WawiOrderId come from the order, and the logistics partner and
        /// ident code come from the arguments. All five must match, and the first matching row is
        /// returned.
        /// </summary>
        public static UBenachrichtigung GetByValues(DatabaseConnector unicorn,UBestellung uBestellung, string sLogistiker, string sIdentCode)
        {
            return  unicorn.Select<UBenachrichtigung>()
                .Where(Columns.Marketplace, uBestellung.Marketplace, false)
                .Where(Columns.ShopId, uBestellung.ShopId, false)
                .Where(Columns.WawiOrderId, uBestellung.WawiOrderId, false)
                .Where(Columns.Logistiker, sLogistiker, false)
                .Where(Columns.IdentCode, sIdentCode, false)
                .ExecuteFirst();
        }

        public static void Save(DatabaseConnector unicorn, UShop shop, Sending sending, string email, string sms)
        {
            // Unlike UArtikelbeschreibung.Save, this builds a fresh instance every time without
            // looking up an existing row, so repeated calls for the same shipment each hand a
            // separate object to unicorn.Save. Order and shipment fields come from sending, while
            // EMail and SMS come from the parameters.
            var result = new UBenachrichtigung()
            {
                Marketplace = sending.Marketplace,
                ShopId = sending.ShopId,
                WawiOrderId = sending.WawiOrderId,
                MarketplaceOrderId = sending.MarketplaceOrderId,
                OrderDate = sending.OrderDate,
                Logistiker = sending.Logistikparter,
                IdentCode = sending.IdentCode,
                SendDate = sending.SendDate,
                EMail = email,
                SMS = sms
            };

            unicorn.Save(result);
        }

        /// <summary>
        /// The integer value of each member is the index used by both RegisterColumns and the
        /// setters, mapping ID through SendDate one-to-one onto the registered column names.
        /// </summary>
        public enum Columns
        {
            ID,
            Marketplace,
            ShopId,
            WawiOrderId,
            MarketplaceOrderId,
            OrderDate,
            Logistiker,
            IdentCode,
            SMS,
            EMail,
            SendDate
        }
    }
}
