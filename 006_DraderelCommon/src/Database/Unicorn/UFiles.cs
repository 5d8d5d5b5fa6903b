/*
 * Records which files were transferred for a shop, keyed by a file type and an identifier, and
 * lets callers check for such a record before transferring again. AlreadyExist and Insert are
 * separate calls, so a caller checks first and inserts afterwards. Both log exceptions instead of
 * throwing.
 */
using System;
using Protocol = Draderel.Common.Logging.Log;

namespace Draderel.Common.Database.Unicorn
{
    [Serializable]

    public class UFiles : UnicornTable
    {
        private const string CS_CLASS = "UFiles";

        public UFiles() : base(typeof(Columns)) { }

        public enum Columns
        {
            ID,
            ShopId,
            Type,
            TransferDate,
            Identifier
        }

        public override string TableName { get { return "tFiles"; } }
        /// <summary>
        /// This property is private, so a shop id can only be set inside this type, as Insert does.
        /// </summary>
        long ShopId { get { return GetValue<long>((int)Columns.ShopId); } set { this[(int)Columns.ShopId] = value; } }
        public string Type { get { return (string)this[(int)Columns.Type]; } set { this[(int)Columns.Type] = value; } }
        public DateTime? TransferDate { get { return (DateTime?)this[(int)Columns.TransferDate]; } set { this[(int)Columns.TransferDate] = value; } }

        public string Identifier { get { return (string)this[(int)Columns.Identifier]; } set { this[(int)Columns.Identifier] = value; } }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.ShopId, "kShopId");
            RegisterColumn((int)Columns.Type, "cType");
            RegisterColumn((int)Columns.TransferDate, "dTransferDate");
            RegisterColumn((int)Columns.Identifier, "cIdentifier");
        }

        /// <summary>
        /// True when a row exists for this shop, type and identifier. The type is compared by its
        /// enum name, so renaming a FilesType member stops matching older rows. It returns false
        /// after an exception, which looks the same as "not transferred".
        /// </summary>
        public static bool AlreadyExist(DatabaseConnector unicorn, UShop uShop, FilesType type, string identifier)
        {
            try
            {
                return unicorn.Select<UFiles>().WithoutCache()
                    .Where(Columns.ShopId, uShop.Id)
                    .Where(Columns.Type, type.ToString())
                    .Where(Columns.Identifier, identifier)
                    .ExecuteFirst() != null;
            }
            catch (Exception ex) { Protocol.Warning($"UFiles.AlreadyExist():\r\n{ex.Message.WithFallbackNoExcMsg()}", uShop); }
            return false;
        }

        public static void Insert(DatabaseConnector unicorn, UShop uShop, FilesType type, string identifier)
        {
            try
            {
                // The transfer time is set to DateTime.Now, which is local time. Insert does not
                // check for an existing row, so calling it twice stores two rows.
                UFiles file = new UFiles() { ShopId = uShop.Id, Type = type.ToString(), Identifier = identifier, TransferDate = DateTime.Now };
                unicorn.Insert(file);
            }
            catch (Exception ex) { Protocol.Warning($"UFiles.Insert():\r\n{ex.Message.WithFallbackNoExcMsg()}", uShop); }
        }


    }
}
