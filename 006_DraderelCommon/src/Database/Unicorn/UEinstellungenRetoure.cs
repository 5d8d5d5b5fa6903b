using System;
using System.Diagnostics;
using Draderel.Common.Logging;
using Draderel.Common.Settings;

namespace Draderel.Common.Database.Unicorn
{
    /// <summary>
    /// the table with own settings
    /// </summary>
#if !DEBUG
    [DebuggerNonUserCode]
#endif
    [Serializable]
    public sealed class UEinstellungenRetoure : UnicornTable
    {
        private const string KeyUEinstellungenRetoure = "RetourenTrackingPoolNextFreeNumber";

        public UEinstellungenRetoure() : base(typeof(Columns))
        {
        }

        public override string TableName => "tEinstellungenRetoure";
        public override bool AllowCaching => false;

        private int ShopId
        {
            set => this[Columns.ShopId] = value;
        }

        private string Key
        {
            get => (string)this[Columns.Key];
            set => this[Columns.Key] = value;
        }

        public string Value
        {
            get => (string)this[Columns.Value];
            set => this[Columns.Value] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.ShopId, "kShopId");
            RegisterColumn((int)Columns.Key, "cKey");
            RegisterColumn((int)Columns.Value, "cValue");
        }

        private static readonly object _johnLock = new object();

        public static long GetNextFreeNumber(DatabaseConnector unicorn, UShop uShop, ShopSettings shopSettings)
        {
            try
            {
                UEinstellungenRetoure retourenEinstellung;
                lock (_johnLock)
                {
                    retourenEinstellung = unicorn.Select<UEinstellungenRetoure>()
                                                .WithoutCache()
                                                .Where(Columns.ShopId, uShop.Id, false)
                                                .Where(Columns.Key, KeyUEinstellungenRetoure, false)
                                                .ExecuteFirst();
                }

                if (retourenEinstellung != null && long.TryParse(retourenEinstellung.Value, out long nextFreeNumber))
                {
                    return nextFreeNumber;
                }

                // init the value on first read
                SetNextFreeNumber(unicorn, uShop, shopSettings.RetourenTrackingPoolNextFreeNumber, shopSettings);
                return shopSettings.RetourenTrackingPoolNextFreeNumber;
            }
            catch (Exception exception)
            {
                Log.Warning(exception, uShop);
            }

            return -1;
        }

        public static bool SetNextFreeNumber(DatabaseConnector unicorn,
            UShop uShop, long nextFreeNumber, ShopSettings shopSettings)
        {
            try
            {
                lock (_johnLock)
                {
                    var retourenEinstellung = unicorn.Select<UEinstellungenRetoure>()
                                                     .WithoutCache()
                                                     .Where(Columns.ShopId, uShop.Id, false)
                                                     .Where(Columns.Key, KeyUEinstellungenRetoure, false)
                                                     .ExecuteFirst();

                    if (retourenEinstellung != null)
                    {
                        retourenEinstellung.Value = nextFreeNumber.ToString();
                        unicorn.Update(retourenEinstellung).Execute();
                    }
                    else
                    {
                        retourenEinstellung = new UEinstellungenRetoure
                        {
                            ShopId = Convert.ToInt32(uShop.Id),
                            Key = KeyUEinstellungenRetoure,
                            Value = nextFreeNumber.ToString()
                        };

                        unicorn.Insert(retourenEinstellung);
                    }
                }

                // for backup only
                shopSettings.RetourenTrackingPoolNextFreeNumber = nextFreeNumber;
                SettingsConnector.SaveSettings(unicorn, nameof(UEinstellungenRetoure), uShop, shopSettings, true);

                return true;
            }
            catch (Exception exception)
            {
                Log.Warning(exception, uShop);
            }

            return false;
        }

        public enum Columns
        {
            ID,
            ShopId,
            Key,
            Value
        }
    }
}
