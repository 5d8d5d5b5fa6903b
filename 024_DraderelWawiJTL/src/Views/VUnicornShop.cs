/*
 * Maps the view draderel_vUnicornShop to a shop id and a name. Unlike VRMRetoure or
 * VUnicornArtikelShop, it does not override CacheLifetime.
 */
using System;
using Draderel.Common.Database;
using Draderel.Wawi.JTL.NewTable;

namespace Draderel.Wawi.JTL.Views
{
    [Serializable]
    public class VUnicornShop : WawiTable
    {
        #region FIELDS

        public enum Columns
        {
            Shop,
            Name
        }

        #endregion

        #region CONSTRUCTOR

        public VUnicornShop() : base(typeof (Columns))
        {
        }

        #endregion

        #region PROPERTIES

        public override string TableName => "draderel_vUnicornShop";

        public long Shop => GetValue<long>((int) Columns.Shop);

        /// <summary>
        /// Cast straight from the indexer instead of using GetValue, so a value that is neither a
        /// string nor null makes the cast throw.
        /// </summary>
        public string Name => (string) this[(int) Columns.Name];

        #endregion

        #region METHODS

        protected override void RegisterColumns()
        {
            RegisterColumn((int) Columns.Shop, "kShop");
            RegisterColumn((int) Columns.Name, "cName");
        }

        #endregion
    }
}
