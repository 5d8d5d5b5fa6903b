using System.Collections.Generic;
using System.Resources;
using Backend.Tests.Common;
using Draderel.Core.Service;
using Xunit;

namespace Backend.Tests.Services
{
    /// <summary>
    /// The SQL scripts the core service runs on start (its resources) against the SQL Server stand-in,
    /// with the calls the other parts make of what they create.
    /// </summary>
    [Collection(SqlStandInCollection.Name)]
    public class CoreSqlScriptsTests
    {
        private static readonly ResourceManager Resources =
            new ResourceManager("Draderel.Core.Properties.Resources", typeof(TaskSchedulerUtils).Assembly);

        private readonly SqlStandIn _server;

        public CoreSqlScriptsTests(SqlStandIn server)
        {
            _server = server;
        }

        [Fact]
        public void The_wawi_script_queues_each_change_once_and_removes_changes_by_id_list()
        {
            using (var master = _server.Connect("master"))
            {
                master.Execute("CREATE DATABASE CORESQLWAWI");
            }
            using (var wawi = _server.Connect("CORESQLWAWI"))
            {
                // The core runs it on every start: a second run leaves what the first made.
                wawi.Execute(Resources.GetString("wawi"));
                wawi.Execute(Resources.GetString("wawi"));

                wawi.Execute("EXEC draderel_spAddChangedWithRetry @cStatus = 'Add', @cType = 'Versand', @kWawiId = 5");
                wawi.Execute("EXEC draderel_spAddChangedWithRetry @cStatus = 'Add', @cType = 'Versand', @kWawiId = 5");
                wawi.Execute("EXEC draderel_spAddChangedWithRetry @cStatus = 'Add', @cType = 'Versand', @kWawiId = 15");
                Assert.Equal(2, wawi.Execute("SELECT COUNT(*) FROM draderel_tChangeCache", -1));

                // The call of 024's Procedures.Unicorn.Delete(wawi, "4,5,6"): removes id 5, not 15.
                wawi.ExecuteProcedure("draderel_spDelChangedMultiWithRetry", new Dictionary<string, object> { { "kWawiIdList", "4,5,6" } });
                Assert.Equal(15, wawi.Execute("SELECT kWawiId FROM draderel_tChangeCache", -1));
            }
        }
    }
}
