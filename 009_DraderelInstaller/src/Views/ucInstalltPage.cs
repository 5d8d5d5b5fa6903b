using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Draderel.Common;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Installer.Views
{
    /// <summary>
    /// Copies the programs from the installer's folder into the installation folder and writes
    /// what the services read from the registry: the database logins of the user made on the
    /// database page, and the installation path.
    /// </summary>
    public class ucInstalltPage : BaseWizardPage
    {
        private static readonly string[] ProgramFiles = { "*.exe", "*.dll", "*.config" };

        private readonly DevExpress.XtraEditors.TextEdit txtFolder;
        private readonly DevExpress.XtraEditors.ProgressBarControl pbInstall;
        private readonly DevExpress.XtraEditors.SimpleButton installButton;
        private readonly Label lblResult;
        private readonly BackgroundWorker installWorker = new BackgroundWorker { WorkerReportsProgress = true };

        public ucInstalltPage()
        {
            AddFrame(Translator.GetText("txtInstall"));
            AddLabel(Translator.GetText("txtInstallationFolder") + ":", 306, 63);
            txtFolder = AddTextEdit(430, 60, 410);
            txtFolder.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "telmevik software", "unicorn 2") + Path.DirectorySeparatorChar;
            AddLabel(Translator.GetText("txtInstallFiles"), 306, 100);
            pbInstall = new DevExpress.XtraEditors.ProgressBarControl { Location = new Point(306, 120), Size = new Size(534, 20) };
            Controls.Add(pbInstall);
            lblResult = AddLabel(string.Empty, 306, 150);
            lblResult.ForeColor = Color.Red;

            installWorker.DoWork += (s, e) => Install(installWorker);
            installWorker.ProgressChanged += (s, e) => pbInstall.EditValue = e.ProgressPercentage;
            installWorker.RunWorkerCompleted += (s, e) =>
            {
                if (e.Error != null)
                {
                    Log.Error(e.Error);
                    lblResult.Text = e.Error.Message;
                    installButton.Enabled = true;
                    return;
                }
                WizardViewModel.PageCompleted();
            };

            installButton = AddButton(Translator.GetText("txtInstall"), 747, 355);
            installButton.Click += (s, e) =>
            {
                var folder = txtFolder.Text.Trim();
                if (!folder.EndsWith(Path.DirectorySeparatorChar.ToString()) && !folder.EndsWith("\\"))
                {
                    folder += Path.DirectorySeparatorChar;
                }
                Settings.BasePath = folder;
                Settings.InstanceFolder = string.Empty;
                installButton.Enabled = false;
                lblResult.Text = string.Empty;
                installWorker.RunWorkerAsync();
            };
        }

        /// <summary>
        /// Copies each program file whose target is not the file itself (an installer started
        /// from the installation folder copies nothing), then writes the registry entries.
        /// </summary>
        private static void Install(BackgroundWorker worker)
        {
            var source = UnicornEnvironment.EnvironmentPath;
            var target = Settings.InstallPath;
            Directory.CreateDirectory(target);

            var files = ProgramFiles.SelectMany(pattern => Directory.GetFiles(source, pattern)).ToList();
            for (int i = 0; i < files.Count; i++)
            {
                var destination = Path.Combine(target, Path.GetFileName(files[i]));
                if (!string.Equals(Path.GetFullPath(files[i]), Path.GetFullPath(destination), StringComparison.OrdinalIgnoreCase))
                {
                    File.Copy(files[i], destination, true);
                }
                worker.ReportProgress((i + 1) * 90 / Math.Max(1, files.Count));
            }
            Log.Info("Copied {0} files to {1}", files.Count, target);

            var instanceName = UnicornInstance.InstanceName;
            new UnicornLogin(instanceName, true) { User = Settings.DBUsername, Password = Settings.DBUserPass, Instance = Settings.DBHost };
            new LicenceLogin(instanceName, true) { User = Settings.DBUsername, Password = Settings.DBUserPass, Instance = Settings.DBHost };
            RegistryAccess.Get(instanceName, true)["InstallationPath"] = target;
            worker.ReportProgress(100);
        }
    }
}
