using System;
using System.Drawing;
using System.Windows.Forms;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Installer.ViewModels;

namespace Draderel.Installer.Views
{
    /// <summary>
    /// Where the database runs: on this machine (a SQL Server Express set up on the next page) or
    /// on a SQL Server of the network, whose address and sa password are given here and tried
    /// before the installer goes on.
    /// </summary>
    public class ucDatabaseChosePage : BaseWizardPage
    {
        private readonly RadioButton rbLokal;
        private readonly RadioButton rbServer;
        private readonly DevExpress.XtraEditors.TextEdit txtHost;
        private readonly DevExpress.XtraEditors.TextEdit txtSaPass;
        private readonly Label lblResult;

        public ucDatabaseChosePage()
        {
            AddFrame(Translator.GetText("txtDatabaseLocation"));
            rbLokal = new RadioButton { AutoSize = true, Location = new Point(306, 60), Text = Translator.GetText("txtDatabaseLokal"), Checked = true };
            rbServer = new RadioButton { AutoSize = true, Location = new Point(306, 88), Text = Translator.GetText("txtDatabaseServer") };
            Controls.Add(rbLokal);
            Controls.Add(rbServer);
            AddLabel(Translator.GetText("txtHost") + ":", 326, 125);
            txtHost = AddTextEdit(430, 122, 250);
            AddLabel(Translator.GetText("txtSaPasswort") + ":", 326, 155);
            txtSaPass = AddTextEdit(430, 152, 250);
            txtSaPass.Properties.UseSystemPasswordChar = true;
            lblResult = AddLabel(string.Empty, 306, 190);
            lblResult.ForeColor = Color.Red;
            rbServer.CheckedChanged += (s, e) => txtHost.Enabled = txtSaPass.Enabled = rbServer.Checked;
            txtHost.Enabled = txtSaPass.Enabled = false;

            var nextButton = AddButton(Translator.GetText("txtNext"), 747, 355);
            nextButton.Click += (s, e) => Choose();
        }

        private void Choose()
        {
            lblResult.Text = string.Empty;
            if (rbLokal.Checked)
            {
                Settings.Location = DatabaseLocations.Lokal;
                WizardViewModel.PageCompleted();
                return;
            }

            Settings.Location = DatabaseLocations.Server;
            Settings.DBHost = txtHost.Text.Trim();
            Settings.DBSaPass = txtSaPass.Text;
            string error;
            if (TryConnect(out error))
            {
                WizardViewModel.PageCompleted();
            }
            else
            {
                lblResult.Text = Translator.GetText("txtConnectionFailed") + ": " + error;
            }
        }

        /// <summary>
        /// Logs in to the server as sa with the values in Settings; the reason on failure.
        /// </summary>
        public static bool TryConnect(out string error)
        {
            error = null;
            try
            {
                using (var master = new DatabaseConnector(Settings.MasterLogin))
                {
                    master.Execute("SELECT @@version");
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.Warning("Could not connect to {0}: {1}", Settings.DBHost, ex.Message);
                error = ex.Message;
                return false;
            }
        }
    }
}
