namespace Draderel.Wawi.JTL.NewTable
{
    public sealed partial class TRechnungPosition
    {
        /// <summary>
        /// Column lengths of the invoice position's texts, as the order position
        /// (TAuftragPosition) cuts the same columns.
        /// </summary>
        private static class Limit
        {
            public const int ArtNr = 95;
            public const int Name = 250;
            public const int Einheit = 250;
        }
    }
}
