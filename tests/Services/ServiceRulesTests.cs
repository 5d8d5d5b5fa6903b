using System;
using System.Reflection;
using Backend.Tests.Common;
using Draderel.Common;
using Draderel.Common.Settings;
using Draderel.Scheduler;
using Xunit;

namespace Backend.Tests.Services
{
    /// <summary>
    /// The deletion, order and stock services on the SQL Server stand-in with the licence inactive (the licence
    /// server refuses every key): each one's modify-worker timer finds the services not allowed to run and stops
    /// its own work.
    /// </summary>
    [Collection(SqlStandInCollection.Name)]
    public class ServiceRulesTests
    {
        private readonly SqlStandIn _server;

        public ServiceRulesTests(SqlStandIn server)
        {
            _server = server;
        }

        [Theory]
        [InlineData(typeof(global::DeletionService.DeletionService))]
        [InlineData(typeof(global::OrderService.OrderService))]
        [InlineData(typeof(global::StockService.StockService))]
        public void A_service_without_an_active_licence_stops_its_own_work(Type serviceType)
        {
            bool madeLicenceTable = false;
            using (var master = _server.Connect("master"))
            {
                try { master.Execute("CREATE DATABASE LICENCE"); } catch (Exception) { }
            }
            using (var licence = _server.Connect("LICENCE"))
            using (var unicorn = _server.Connect())
            {
                // Other tests of this stand-in may have made them: the licence table is dropped again only if made here.
                try { unicorn.Execute("CREATE TABLE tEinstellungen (kId INT PRIMARY KEY, cGroup VARCHAR(255) NULL, cKey VARCHAR(255) NULL, cValue TEXT NULL)"); } catch (Exception) { }
                try
                {
                    licence.Execute("CREATE TABLE tLicence (id INT PRIMARY KEY, cLicenceKey VARCHAR(255) NULL, cKdNr VARCHAR(255) NULL, cInhaber VARCHAR(255) NULL, cFirma VARCHAR(255) NULL, cEMail VARCHAR(255) NULL, bActive VARCHAR(255) NULL, bTrial VARCHAR(255) NULL, bStartup VARCHAR(255) NULL, cMarketplace VARCHAR(255) NULL, bBrandfree VARCHAR(255) NULL, bMultishop VARCHAR(255) NULL, bTextSpinning VARCHAR(255) NULL, ckomBASSerial VARCHAR(255) NULL, bKatalogdaten VARCHAR(255) NULL, bEANVerwaltung VARCHAR(255) NULL, bBenachrichtigung VARCHAR(255) NULL, bPreisanpassung VARCHAR(255) NULL, cInactiveReason VARCHAR(255) NULL, dLastValidate VARCHAR(255) NULL, kSyncFailure VARCHAR(255) NULL, kPruefsumme VARCHAR(255) NULL)");
                    madeLicenceTable = true;
                }
                catch (Exception) { }
                try
                {
                    SettingsConnector.RefreshAppSettingsCache();
                    var service = (ServiceExpander)Activator.CreateInstance(serviceType);
                    Assert.False(ServiceExpander.LicenceActive);
                    Assert.False(ApplicationSettings.Load(unicorn).OtherServicesAllowedToRun);

                    serviceType.GetMethod("DoModifyWorker", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, null);

                    Assert.True((bool)typeof(ServiceExpander).GetField("AwaitingStop", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(service));
                }
                finally
                {
                    if (madeLicenceTable)
                    {
                        licence.Execute("DROP TABLE tLicence");
                    }
                }
            }
        }
    }
}
