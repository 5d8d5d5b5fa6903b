/*
 * Represents rows of tPortalNeu, each linking a Marketplace, a PortalId and an Ean, with a
 * write-only Sync flag. InsertIfNotExists first looks for a row matching all three values and
 * inserts the given object only when none is found. It returns true when the row already exists or
 * the insert succeeds.
 */
using System;

namespace Draderel.Common.Database.Unicorn
{
    /// <summary>
    /// Represents the given marketplaces.
    /// </summary>
    [Serializable()]
    public sealed class UPortalNeu:UnicornTable
    {
        public enum Columns
        {
            ID,
            Marketplace,
            PortalId,
            Ean,
            Sync
        }

        public UPortalNeu() : base(typeof(Columns))
        {
        }

        public override string TableName
        {
            get { return "tPortalNeu"; }
        }

        public string Marketplace
        {
            get => (string)this[(int)Columns.Marketplace];
            set => this[(int)Columns.Marketplace] = value;
        }

        public string PortalId
        {
            get => (string)this[(int)Columns.PortalId];
            set => this[(int)Columns.PortalId] = value;
        }

        public string Ean
        {
            get => (string)this[(int)Columns.Ean];
            set => this[(int)Columns.Ean] = value;
        }

        /// <summary>
        /// Write-only: bSync can be set for the insert but cannot be read back through this class.
        /// </summary>
        public bool Sync { set => this[(int)Columns.Sync] = value; }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.Marketplace, "cMarketplace");
            RegisterColumn((int)Columns.PortalId, "cPortalId");
            RegisterColumn((int)Columns.Ean, "cEan");
            RegisterColumn((int)Columns.Sync, "bSync");
        }

        /// <summary>
        /// Matches on Marketplace, PortalId and Ean together. ID and Sync play no part, so objects
        /// differing only in Sync count as the same row.
        /// </summary>
        private static UPortalNeu GetBy(DatabaseConnector unicorn,UPortalNeu uPortalNeu)
        {
            SelectAction<UPortalNeu> action = unicorn.Select<UPortalNeu>()
                .Where(Columns.Marketplace, uPortalNeu.Marketplace)
                .Where(Columns.PortalId, uPortalNeu.PortalId)
                .Where(Columns.Ean, uPortalNeu.Ean);

            return action.ExecuteFirst();
        }

        private static bool Exists(DatabaseConnector unicorn,UPortalNeu uPortalNeu)
        {
            return GetBy(unicorn, uPortalNeu) != null;
        }

        /// <summary>
        /// Only the insert is inside the try. An exception from the existence lookup reaches the
        /// caller instead of becoming false.
        /// </summary>
        public static bool InsertIfNotExists(DatabaseConnector unicorn,UPortalNeu uPortalNeu)
        {
            if (Exists(unicorn, uPortalNeu))
            {
                return true;
            }
            try
            {
                unicorn.Insert(uPortalNeu);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
