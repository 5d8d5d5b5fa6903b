using System;
using Draderel.Updater;
using Xunit;

namespace Backend.Tests.Tools
{
    public class UpdaterTests
    {
        [Fact]
        public void VersionManager_compares_the_installed_version_by_its_numbers()
        {
            // Version is static. The old value is restored so that other tests see it unchanged.
            var before = VersionManager.Version;
            try
            {
                VersionManager.Version = new Version("2.1.0.7");
                Assert.True(VersionManager.IsVersionHeigherOrEqual(new Version("2.1.0.7")));
                Assert.True(VersionManager.IsVersionHeigherOrEqual(new Version("2.0.4.1")));
                Assert.False(VersionManager.IsVersionHeigherOrEqual(new Version("2.1.0.14")));
            }
            finally
            {
                VersionManager.Version = before;
            }
        }
    }
}
