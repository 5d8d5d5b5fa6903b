/*
 * Reads image bytes from the tBild table by id. GetBildById selects only the Bild column for the
 * given kBild and goes through the base cache, whose lifetime this class sets to 15 seconds.
 * VorschauBild is mapped but is not loaded by that query.
 */
using System;
using Draderel.Common.Database;

namespace Draderel.Wawi.JTL.NewTable
{
    [Serializable]
    public sealed class TBildContent : WawiTable
    {
        private enum Columns
        {
            Id = 0,
            Bild,
            VorschauBild
        }

        /// <summary>
        /// Cached entries for this class live 15 seconds, overriding the base lifetime.
        /// </summary>
        public override TimeSpan CacheLifetime => TimeSpan.FromSeconds(15);

        public TBildContent() : base(typeof(Columns))
        {
        }

        public override string TableName => "tBild";

        public byte[] Bild
        {
            get => (byte[]) this[(int) Columns.Bild];
            set => this[(int) Columns.Bild] = value;
        }

        public byte[] VorschauBild
        {
            get => (byte[]) this[(int) Columns.VorschauBild];
            set => this[(int) Columns.VorschauBild] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((byte) Columns.Id, "kBild");
            RegisterColumn((byte) Columns.Bild, "bBild");
            RegisterColumn((byte) Columns.VorschauBild, "bVorschauBild");
        }

        public static byte[] GetBildById(DatabaseConnector wawi, int id)
        {
            SelectAction<TBildContent> selectAction = wawi.Select<TBildContent>()
                .ExplicitColumns(Columns.Bild)
                .Where(Columns.Id, id);

            TBildContent bildContent = CachedExecuteFirst(wawi, selectAction);
            // Returns null when no row has the id; the preview column stays unset because
            // ExplicitColumns restricted the select.
            return bildContent?.Bild;
        }
    }
}
