using System;
using Draderel.Common.Database;
using Draderel.Common.Logging;

namespace Draderel.Wawi.JTL.Table
{
    /// <summary>
    /// Die Klasse steht für die Tabelle tWorkerInfo.
    /// Diese speichert die verschiedenen Infos zu den Tasks
    /// der JTL Wawi.
    /// </summary>
    [Serializable]
    public sealed class TWorkerInfo : WawiTable
    {
        /// <summary>
        /// The wait in seconds: a worker counts as running only if it started within this many
        /// seconds, and the same value is what gets returned.
        /// </summary>
        private const int WaitTime = 15;
        #region Enums

        /// <summary>
        /// die vordefinierten Spalten der Tabelle
        /// </summary>
        private enum Columns
        {
            /// <summary>
            /// The enum order is the column index order for the three PID/Start/Ende/Option groups.
            /// </summary>
            EbayPID,
            EbayStart,
            EbayEnde,
            EbayOption,
            AmazonPID,
            AmazonStart,
            AmazonEnde,
            AmazonOption,
            ShopPID,
            ShopStart,
            ShopEnde,
            ShopOption
        }

        #endregion

        #region Constructors

        /// <summary>
        /// initialisiert eine neue Instanz der TWorkerInfo-Klasse
        /// </summary>
        public TWorkerInfo()
            : base(typeof(Columns))
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gibt den Namen der Tabelle an
        /// </summary>
        public override string TableName => "tWorkerInfo";

        /// <summary>
        /// Bestimmt ob es eine ID Spalte gibt oder nicht.
        /// False: immer!
        /// </summary>
        public override bool HasId => false;

        /// <summary>
        /// PID des eBay Tasks
        /// </summary>
        public int EbayPID => GetValue<int>((int)Columns.EbayPID);

        /// <summary>
        /// The Start/Ende columns may be NULL; a worker missing either value is never treated as
        /// running.
        /// </summary>
        public DateTime? EbayStart => GetValueOrNull<DateTime>((int)Columns.EbayStart);

        public DateTime? EbayEnde => GetValueOrNull<DateTime>((int)Columns.EbayEnde);

        /// <summary>
        /// Option für den Ebay Task
        /// </summary>
        public int EbayOption => GetValue<int>((int)Columns.EbayOption);

        /// <summary>
        /// PID des Amazon Tasks
        /// </summary>
        public int AmazonPID => GetValue<int>((int)Columns.AmazonPID);

        public DateTime? AmazonStart => GetValueOrNull<DateTime>((int)Columns.AmazonStart);

        public DateTime? AmazonEnde => GetValueOrNull<DateTime>((int)Columns.AmazonEnde);

        /// <summary>
        /// Option für den Amazon Task
        /// </summary>
        public int AmazonOption => GetValue<int>((int)Columns.AmazonOption);

        /// <summary>
        /// PID des Webshop Tasks
        /// </summary>
        public int ShopPID => GetValue<int>((int)Columns.ShopPID);

        public DateTime? ShopStart => GetValueOrNull<DateTime>((int)Columns.ShopStart);

        public DateTime? ShopEnde => GetValueOrNull<DateTime>((int)Columns.ShopEnde);

        /// <summary>
        /// Option für den Webshop Task
        /// </summary>
        public int ShopOption => GetValue<int>((int)Columns.ShopOption);
        #endregion

        #region Methods

        /// <summary>
        /// registriert alle in diese Klasse vorhandenen Spalten
        /// </summary>
        protected override void RegisterColumns()
        {
            // The registrations are grouped per worker and follow the enum order.
            RegisterColumn((int)Columns.EbayPID, "nEbayPID");
            RegisterColumn((int)Columns.EbayStart, "dEbayStart");
            RegisterColumn((int)Columns.EbayEnde, "dEbayEnde");
            RegisterColumn((int)Columns.EbayOption, "nEbayOption");

            RegisterColumn((int)Columns.AmazonPID, "nAmazonPID");
            RegisterColumn((int)Columns.AmazonStart, "dAmazonStart");
            RegisterColumn((int)Columns.AmazonEnde, "dAmazonEnde");
            RegisterColumn((int)Columns.AmazonOption, "nAmazonOption");

            RegisterColumn((int)Columns.ShopPID, "nShopPID");
            RegisterColumn((int)Columns.ShopStart, "dShopStart");
            RegisterColumn((int)Columns.ShopEnde, "dShopEnde");
            RegisterColumn((int)Columns.ShopOption, "nShopOption");
        }
        #endregion

        #region static methods

        /// <summary>
        /// Funktion zur prüfung ob wir lange genug warten vorm Auftragsimport
        /// </summary>
        /// <param name="wawi">Datenbankverbindung</param>
        /// <returns>Gibt an wie lange wir wie der Auftragsimport starten</returns>
        public static int GetWaitTime(DatabaseConnector wawi)
        {
            //Lese notwendige Infos aus
            var tWorkerInfo = wawi.Select<TWorkerInfo>()
                .WithoutCache()
                .ExecuteFirst();
            // With no row in tWorkerInfo, the import does not wait.
            if (tWorkerInfo == null)
                return 0;

            // The worker counts as running when its last start is after its last end and less than
            // WaitTime seconds old. Example: started 10 s ago, ended 1 min ago, so wait 15 s.
            if (tWorkerInfo.AmazonStart.HasValue &&
                tWorkerInfo.AmazonEnde.HasValue &&
                tWorkerInfo.AmazonStart.Value > tWorkerInfo.AmazonEnde.Value &&
                tWorkerInfo.AmazonStart.Value > DateTime.Now.AddSeconds(-WaitTime))
            {
                Log.Info("Wait {0} for amazon worker (PID: {1})", WaitTime, tWorkerInfo.AmazonPID);
                return WaitTime;
            }

            // The checks run in the order Amazon, eBay, shop; the first running worker decides,
            // and only it is logged.
            if (tWorkerInfo.EbayStart.HasValue && 
                tWorkerInfo.EbayEnde.HasValue &&
                tWorkerInfo.EbayStart.Value > tWorkerInfo.EbayEnde.Value && 
                tWorkerInfo.EbayStart.Value > DateTime.Now.AddSeconds(-WaitTime))
            {
                Log.Info("Wait {0} for ebay worker (PID: {1})", WaitTime, tWorkerInfo.EbayPID);
                return WaitTime;
            }

            if (tWorkerInfo.ShopStart.HasValue && 
                tWorkerInfo.ShopEnde.HasValue &&
                tWorkerInfo.ShopStart.Value > tWorkerInfo.ShopEnde.Value && 
                tWorkerInfo.ShopStart.Value > DateTime.Now.AddSeconds(-WaitTime))
            {
                Log.Info("Wait {0} for shop worker (PID: {1})", WaitTime, tWorkerInfo.ShopPID);
                return WaitTime;
            }

            // 0 means nothing found blocks the import right now.
            return 0;
        }


        #endregion
    }
}
