/*
 * Static settings shared across the uninstaller: Program sets InstallPath and Instanz at startup,
 * while the flags and count hold uninstall options and Language holds a language value.
 */
namespace Draderel.TempUninstaller
{
    public static class Settings
    {
        #region Properties

        public static bool UninstallRegistry { get; set; }
        public static bool UninstallDBTables { get; set;}
        public static bool UninstallDBInstance { get; set; }
        public static bool ClickedUninstall { get; set; }
        public static int OptionsCount { get; set; }

        public static string InstallPath { get; set; }
        public static string Instanz { get; set; }

        public static string Language { get; set; }

        #endregion Properties
    }
}
