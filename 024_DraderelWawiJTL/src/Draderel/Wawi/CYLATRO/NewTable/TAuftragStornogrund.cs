/*
 * Wraps the Verkauf.tAuftragStornogrund table and turns a row into a StornoReason. GetById loads a
 * row, and MapToStornoReason tries the ScxMapping text first and the AmazonMapping number second.
 * It falls back to StornoReason.FehlendHend when neither gives a listed value.
 */
using System;
using Draderel.Common.Database;
using Draderel.Common.Interface;
using Draderel.Common.Logging;

namespace Draderel.Wawi.CYLATRO.NewTable
{
    /// <inheritdoc />
    /// <summary>
    /// Stornogründe [Tabelle: Verkauf.tAuftragStornogrund]
    /// </summary>
    [Serializable]
    public sealed class TAuftragStornogrund : WawiTable
    {
        private enum Columns
        {
            ID = 0,
            Stornogrund = 1,
            AmazonMapping = 2,
            ScxMapping = 3
        }

        public TAuftragStornogrund() : base(typeof(Columns))
        {
        }

        #region Properties

        public override string TableName => "Verkauf.tAuftragStornogrund";

        public string Stornogrund
        {
            get => (string)this[(int)Columns.Stornogrund];
            set => this[(int)Columns.Stornogrund] = value;
        }

        public int AmazonMapping
        {
            get => GetValue<int>((int)Columns.AmazonMapping);
            set => this[(int)Columns.AmazonMapping] = value;
        }

        public string ScxMapping
        {
            get => (string)this[(int)Columns.ScxMapping];
            set => this[(int)Columns.ScxMapping] = value;
        }

        #endregion

        #region Methods

        /// <inheritdoc />
        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kAuftragStornogrund");
            RegisterColumn((int)Columns.Stornogrund, "cStornogrund");
            RegisterColumn((int)Columns.AmazonMapping, "nAmazonMapping");
            RegisterColumn((int)Columns.ScxMapping, "cScxMapping");
        }

        /// <summary>
        /// Returns the first row with the given id, or null after logging a warning when the query
        /// throws.
        /// </summary>
        public static TAuftragStornogrund GetById(DatabaseConnector wawi, long id)
        {
            try
            {
                return wawi.Select<TAuftragStornogrund>().Where(Columns.ID, id).ExecuteFirst();
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }

            return null;
        }

        /// <summary>
        /// A null argument throws NullReferenceException here, outside the try block of the
        /// instance method.
        /// </summary>
        public static StornoReason MapToStornoReason(TAuftragStornogrund tAuftragStornogrund)
        {
            return tAuftragStornogrund.MapToStornoReason();
        }

        /// <summary>
        /// ScxMapping wins. A row with ScxMapping "OUT_OF_STOCK" and AmazonMapping 4 gives
        /// StorniertNichtVorhanden, not StorniertLiegtAmZollamt.
        /// </summary>
        public StornoReason MapToStornoReason()
        {
            try
            {
                //check scx grund
                if (ScxMapping.HasContent())
                {
                    // The comparison is case-sensitive, so an unlisted text or one in other letter
                    // case falls through to the AmazonMapping check.
                    switch (ScxMapping)
                    {
                        case "PRICING_ERROR":
                            return StornoReason.StorniertPreisfindung;
                        case "UNDELIVERABLE_BY_CARRIER":
                            return StornoReason.StorniertNichtMehrZustellbar;
                        case "UNDELIVERABLE_TO_SHIPPING_ADDRESS":
                            return StornoReason.StorniertKeinVersandziel;
                        case "BUYER_CANCELLED":
                            return StornoReason.StorniertKaeufer;
                        case "DELAYED_INVENTORY":
                            return StornoReason.StorniertNichtAufLagerstandGeprueft;
                        case "OUT_OF_STOCK":
                            return StornoReason.StorniertNichtVorhanden;
                    }
                }

                //check amazon grund
                if (AmazonMapping != 2)
                {
                    // AmazonMapping 2 is excluded before the switch, and any code other than 0, 1,
                    // 3, 4 or 5 matches no case, so both end at FehlendHend. Codes 5 and 0 give
                    // the same reasons as PRICING_ERROR and OUT_OF_STOCK above.
                    switch (AmazonMapping)
                    {
                        case 5:
                            return StornoReason.StorniertPreisfindung;
                        case 4:
                            return StornoReason.StorniertLiegtAmZollamt;
                        case 3:
                            return StornoReason.StorniertNichtMehrZustellbar;
                        case 1:
                            return StornoReason.StorniertKaeufer;
                        case 0:
                            return StornoReason.StorniertNichtVorhanden;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception while reading the fields is logged and also ends at the FehlendHend
                // fallback.
                Log.Warning(ex);
            }

            return StornoReason.FehlendHend;
        }

        #endregion
    }
}
