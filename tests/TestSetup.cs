using System;
using System.Reflection;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: TestFramework("Backend.Tests.TestSetup", "Backend.Tests")]
// The parts keep process-wide state (database caches, connector caches, settings): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Backend.Tests
{
    /// <summary>
    /// The programs find their instance's database login in the registry, written by the configuration tool; for the
    /// tests it is written here, before any test touches the logging (which reads it), whatever order the tests run
    /// in. It points at a port of this machine where nothing listens, so the logging's database writes fail; the
    /// tests that need a database start the SQL Server stand-in and point the login at it. The log keeps the
    /// connection it makes on first use, and a refused connection is tried again until the login's connection
    /// timeout: its timeout is made short, so that each write fails within a second and no job waits on it.
    /// </summary>
    public class TestSetup : XunitTestFramework
    {
        public TestSetup(IMessageSink messageSink) : base(messageSink)
        {
            new UnicornLogin(true) { Instance = "127.0.0.1,1", User = "sa", Password = "none" };
            typeof(DatabaseProvider).GetField("UnicornConnectorLazy", BindingFlags.NonPublic | BindingFlags.Static)
                .SetValue(null, new Lazy<DatabaseConnector>(() => new DatabaseConnector(new UnicornLogin { ConnectionTimeout = 1 })));
        }
    }
}
