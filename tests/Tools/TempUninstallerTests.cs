using System;
using Draderel.Common;
using Draderel.TempUninstaller;
using Xunit;

namespace Backend.Tests.Tools
{
    public class TempUninstallerTests
    {
        [Fact]
        public void Uninstall_removes_the_registry_entries_of_the_chosen_instance_only()
        {
            // The Guid suffixes keep these keys apart from real instances and from earlier runs.
            var instance = "Uninstall" + Guid.NewGuid().ToString("N");
            var other = "Keep" + Guid.NewGuid().ToString("N");
            RegistryAccess.Get(instance, true)["InstallPath"] = @"C:\Apps\" + instance;
            RegistryAccess.Get(other, true)["InstallPath"] = @"C:\Apps\" + other;
            try
            {
                // Only the registry removal is switched on, so no database is touched.
                Settings.Instanz = instance;
                Settings.UninstallRegistry = true;
                Settings.UninstallDBTables = false;
                Settings.UninstallDBInstance = false;

                Assert.Empty(MainForm.Run());
                Assert.False(RegistryAccess.SubkeyExists(instance));
                Assert.True(RegistryAccess.SubkeyExists(other));
            }
            finally
            {
                // The chosen instance is removed by the test itself, so only the kept one needs
                // cleaning up.
                RegistryAccess.DeleteInstanz(other);
            }
        }
    }
}
