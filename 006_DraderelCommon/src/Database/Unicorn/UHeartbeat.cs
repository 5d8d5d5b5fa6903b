using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Draderel.Common.Logging;

namespace Draderel.Common.Database.Unicorn
{
    /// <summary>
    /// Represents a Record from the table tHeartbeat
    /// </summary>
#if !DEBUG
    [DebuggerNonUserCode()]
#endif
    [Serializable()]
    public class UHeartbeat : UnicornTable
    {
        public UHeartbeat() : base(typeof(Columns))
        {
        }

        public override string TableName => "tHeartbeat";

        public string ServiceName
        {
            get => (string)this[Columns.ServiceName];
            set => this[Columns.ServiceName] = value;
        }

        public DateTime Timestamp
        {
            get => (DateTime)this[Columns.Timestamp];
            set => this[Columns.Timestamp] = value;
        }

        public bool Uploaded
        {
            get => this[Columns.Uploaded] as bool? ?? false;
            set => this[Columns.Uploaded] = value;
        }

        protected override void RegisterColumns()
        {
            RegisterColumn((int)Columns.ID, "kId");
            RegisterColumn((int)Columns.ServiceName, "cServiceName");
            RegisterColumn((int)Columns.Timestamp, "dTimestamp");
            RegisterColumn((int)Columns.Uploaded, "bUploaded");
        }

        private static readonly List<string> allowedServiceNames = new List<string>
        {
              "CoreService",
              "UpdateService",
              "OrderService",
              "StockService",
              "DeletionService",
              "WawiService",
              "RessourcesService"
        };

        public static void SetOnline(string serviceName)
        {
            try
            {
                if (!allowedServiceNames.Contains(serviceName))
                {
                    return;
                }

                DatabaseConnector.DoWithUnicorn(delegate (DatabaseConnector unicorn)
                {
                    var serviceHeartbeat = new UHeartbeat
                    {
                        ServiceName = serviceName.WithFallback("unknown", false),
                        Timestamp = DateTime.Now,
                        Uploaded = false
                    };
                    unicorn.Insert(serviceHeartbeat);
                });
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }
        }

        public static void SetUploadet(List<UHeartbeat> uHeartbeatList)
        {
            if (uHeartbeatList == null || uHeartbeatList.Count == 0)
            {
                return;
            }

            try
            {
                DatabaseConnector.DoWithUnicorn(delegate (DatabaseConnector unicorn)
                {
                    foreach (var uHeartbeat in uHeartbeatList)
                    {
                        uHeartbeat.Uploaded = true;
                        unicorn.Update(uHeartbeat).Execute();
                    }
                });
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }
        }

        public static List<UHeartbeat> GetUHeartbeatList(int timeSpanInMinutes)
        {
            var list = new List<UHeartbeat>();
            try
            {
                DatabaseConnector.DoWithUnicorn(delegate (DatabaseConnector unicorn)
                {
                    list = unicorn.Select<UHeartbeat>().Where(Columns.Uploaded, false, false).WhereRaw($" AND dTimestamp >= DATEADD(minute,-{timeSpanInMinutes}, GETDATE())", false).Execute();
                });
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }
            return list ?? new List<UHeartbeat>();
        }

        public static List<HeartbeatUploadBatchEntity> ConvertListToHeartbeatUploadBatchEntity(List<UHeartbeat> uHeartbeatList)
        {
            var heartbeatEntityList = new List<HeartbeatUploadBatchEntity>();
            try
            {
                foreach (var serviceName in allowedServiceNames)
                {
                    heartbeatEntityList.Add(new HeartbeatUploadBatchEntity(serviceName));
                }

                foreach (var uHeartbeat in uHeartbeatList)
                {
                    var heartbeatEntity = heartbeatEntityList.FirstOrDefault(e => e.ServiceName == uHeartbeat.ServiceName);
                    if (heartbeatEntity != null)
                    {
                        heartbeatEntity.Online = 1;
                    }
                }
            }
            catch (Exception exception)
            {
                Log.Warning(exception);
            }
            return heartbeatEntityList;
        }

        public static void Clear()
        {
            try
            {
                var loginData = new MasterLogin();
                var unicornLogin = new Unicorn.UnicornLogin();
                loginData.Password = new Licence.LicenceLogin().Password;

                loginData.Database = unicornLogin.Database;
                loginData.Instance = unicornLogin.Instance;

                DatabaseConnector.DoWith(unicorn =>
                {
                    unicorn.Execute($"DELETE FROM {new UHeartbeat().TableName} WHERE bUploaded = 1 OR dTimestamp < DATEADD(day,-1, GETDATE())");
                }, loginData);
            }
            catch (Exception exception)
            {
                if (!string.IsNullOrEmpty(exception.Message) && exception.Message.ToLower().Contains("timeout"))
                {
                    try
                    {
                        var loginData = new MasterLogin();
                        var unicornLogin = new Unicorn.UnicornLogin();
                        loginData.Password = new Licence.LicenceLogin().Password;

                        loginData.Database = unicornLogin.Database;
                        loginData.Instance = unicornLogin.Instance;

                        DatabaseConnector.DoWith(unicorn =>
                        {
                            unicorn.Execute($"TRUNCATE TABLE {new UHeartbeat().TableName}");
                        }, loginData);

                        return;
                    }
                    catch (Exception e)
                    {
                        Log.Warning(e);
                        return;
                    }
                }

                Log.Warning(exception);
            }
        }

        public enum Columns
        {
            ID,
            ServiceName,
            Timestamp,
            Uploaded
        }
    }

    public class HeartbeatUploadBatchEntity
    {
        public string ServiceName;
        public int Online;

        public HeartbeatUploadBatchEntity(string serviceName)
        {
            ServiceName = serviceName;
            Online = 0;
        }
    }
}
