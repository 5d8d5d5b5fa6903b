using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;

namespace Draderel.TempUninstaller
{
    /// <summary>
    /// The uninstaller's window: the options what to remove of the instance named by
    /// Settings.Instanz (registry entries, database tables, database), and the button that runs them.
    /// </summary>
    public class MainForm : DevExpress.XtraEditors.XtraForm
    {
        private readonly CheckBox _checkRegistry = new CheckBox { AutoSize = true };
        private readonly CheckBox _checkDBTables = new CheckBox { AutoSize = true };
        private readonly CheckBox _checkDBInstance = new CheckBox { AutoSize = true };
        private readonly Button _buttonUninstall = new Button { AutoSize = true };
        private readonly Button _buttonClose = new Button { AutoSize = true };
        private readonly Label _labelStatus = new Label { AutoSize = true };

        public MainForm()
        {
            // Only "de" gives German texts. Any other language, or a missing one, falls back to
            // the UI culture and gets English unless that culture is German.
            Settings.Language = Settings.Language ?? CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            bool german = Settings.Language == "de";

            Text = (german ? "Deinstallation: " : "Uninstall: ") + Settings.Instanz;
            _checkRegistry.Text = german ? "Registry-Einträge der Instanz entfernen" : "Remove the instance's registry entries";
            _checkDBTables.Text = german ? "Datenbanktabellen der Instanz entfernen" : "Remove the instance's database tables";
            _checkDBInstance.Text = german ? "Datenbank der Instanz entfernen" : "Remove the instance's database";
            _buttonUninstall.Text = german ? "Deinstallieren" : "Uninstall";
            _buttonClose.Text = german ? "Schließen" : "Close";
            // The install path stays shown until Uninstall replaces it with the result.
            _labelStatus.Text = Settings.InstallPath;

            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, Padding = new Padding(12), AutoSize = true };
            panel.Controls.AddRange(new Control[] { _checkRegistry, _checkDBTables, _checkDBInstance, _buttonUninstall, _buttonClose, _labelStatus });
            Controls.Add(panel);
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            StartPosition = FormStartPosition.CenterScreen;

            _checkRegistry.CheckedChanged += (s, e) => ReadOptions();
            _checkDBTables.CheckedChanged += (s, e) => ReadOptions();
            _checkDBInstance.CheckedChanged += (s, e) => ReadOptions();
            _buttonUninstall.Click += (s, e) => Uninstall();
            _buttonClose.Click += (s, e) => Close();
            // Called once so Settings match the unchecked boxes and the button starts disabled.
            ReadOptions();
        }

        /// <summary>
        /// Mirrors the boxes into Settings. Example: registry and tables checked give OptionsCount
        /// 2; none checked disables the button.
        /// </summary>
        private void ReadOptions()
        {
            Settings.UninstallRegistry = _checkRegistry.Checked;
            Settings.UninstallDBTables = _checkDBTables.Checked;
            Settings.UninstallDBInstance = _checkDBInstance.Checked;
            Settings.OptionsCount = new[] { Settings.UninstallRegistry, Settings.UninstallDBTables, Settings.UninstallDBInstance }.Count(x => x);
            _buttonUninstall.Enabled = Settings.OptionsCount > 0;
        }

        private void Uninstall()
        {
            Settings.ClickedUninstall = true;
            // Toggling a box afterwards runs ReadOptions, which enables the button again.
            _buttonUninstall.Enabled = false;
            var failed = Run();
            // Failed steps are listed one message per line. An empty list means every chosen step
            // went through.
            _labelStatus.Text = failed.Count == 0
                ? (Settings.Language == "de" ? "Fertig." : "Done.")
                : string.Join(Environment.NewLine, failed);
        }

        /// <summary>
        /// Runs the chosen options; the database goes first, because its login is read from the
        /// instance's registry entries. Gives the messages of the steps that failed.
        /// </summary>
        public static List<string> Run()
        {
            var failed = new List<string>();
            if (Settings.UninstallDBTables || Settings.UninstallDBInstance)
            {
                try
                {
                    using (var unicorn = new DatabaseConnector(new UnicornLogin(Settings.Instanz, true)))
                    {
                        if (Settings.UninstallDBTables)
                        {
                            // Each entry is cut at the first '!' and the names are made distinct,
                            // so a table listed several times is dropped only once.
                            foreach (var table in unicorn.GetTableInfos().Select(x => x.Split('!')[0]).Distinct())
                            {
                                // Each drop has its own try, so one failing table does not stop
                                // the rest. These failures are only logged and never reach the
                                // returned list.
                                try
                                {
                                    unicorn.Execute("DROP TABLE [" + table + "]");
                                }
                                catch (Exception ex)
                                {
                                    // Views are listed with the tables; they are not dropped as tables.
                                    Log.Warning(ex);
                                }
                            }
                        }

                        if (Settings.UninstallDBInstance)
                        {
                            // SQL Server refuses to drop the database the connection is using,
                            // hence the switch to master first.
                            unicorn.Execute("USE master; DROP DATABASE [" + UnicornLogin.DatabaseName + "]");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A failed login or database drop ends both database steps. The registry step
                    // below still runs.
                    Log.Error(ex);
                    failed.Add(ex.Message);
                }
            }

            // Kept after the database steps, since the database login needs the registry entries.
            if (Settings.UninstallRegistry)
            {
                try
                {
                    RegistryAccess.DeleteInstanz(Settings.Instanz);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                    failed.Add(ex.Message);
                }
            }

            return failed;
        }
    }
}
