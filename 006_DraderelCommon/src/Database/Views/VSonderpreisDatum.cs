using System;
using Draderel.Common.Database.Unicorn;

namespace Draderel.Common.Database.Views
{
    /// <summary>
    /// Row of the view draderel_vSonderpreisDatum: the rows of tArtikel whose special price starts
    /// or ends, with the columns of tArtikel.
    /// </summary>
    [Serializable]
    public sealed class VSonderpreisDatum : UnicornTable
    {
        private static readonly UArtikel Layout = new UArtikel();

        public VSonderpreisDatum() : base(typeof(UArtikel.Columns))
        {
        }

        public override string TableName => "draderel_vSonderpreisDatum";

        public override bool AllowCaching => false;

        protected override void RegisterColumns()
        {
            for (var i = 0; i < ColumnCount; i++)
            {
                RegisterColumn(i, Layout.GetColumnName(i));
            }
        }

        /// <summary>
        /// The row as a row of tArtikel.
        /// </summary>
        public UArtikel ToUArtikel()
        {
            var uArtikel = new UArtikel();
            for (var i = 0; i < ColumnCount; i++)
            {
                uArtikel[i] = this[i];
            }
            return uArtikel;
        }
    }
}
