using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Installer.Views
{
    /// <summary>
    /// Sets up the SQL Server on this machine: downloads the SQL Server Express set-up and starts
    /// it (when no server runs yet), then takes the local instance and its sa password, which are
    /// tried before the installer goes on.
    /// </summary>
    public class ucDatabaseLokalDownloadPage : BaseWizardPage
    {
        private const string SqlExpressSetupUrl = "https://go.microsoft.com/fwlink/?linkid=866658";

        private readonly DevExpress.XtraEditors.TextEdit txtHost;
        private readonly DevExpress.XtraEditors.TextEdit txtSaPass;
        private readonly DevExpress.XtraEditors.ProgressBarControl pbDownload;
        private readonly Label lblResult;
        private readonly BackgroundWorker downloadWorker = new BackgroundWorker { WorkerReportsProgress = true };

        public ucDatabaseLokalDownloadPage()
        {
            AddFrame(Translator.GetText("txtDatabaseLogin"));
            var downloadButton = AddButton(Translator.GetText("txtDatabaseDownload"), 306, 60);
            downloadButton.Size = new Size(250, 28);
            pbDownload = new DevExpress.XtraEditors.ProgressBarControl { Location = new Point(570, 64), Size = new Size(270, 20) };
            Controls.Add(pbDownload);
            AddLabel(Translator.GetText("txtHost") + ":", 306, 115);
            txtHost = AddTextEdit(430, 112, 250);
            txtHost.Text = "localhost";
            AddLabel(Translator.GetText("txtSaPasswort") + ":", 306, 145);
            txtSaPass = AddTextEdit(430, 142, 250);
            txtSaPass.Properties.UseSystemPasswordChar = true;
            lblResult = AddLabel(string.Empty, 306, 180);
            lblResult.ForeColor = Color.Red;

            downloadWorker.DoWork += (s, e) =>
            {
                var setup = Path.Combine(UnicornEnvironment.LocalPath, "SQLServerExpressSetup.exe");
                Directory.CreateDirectory(UnicornEnvironment.LocalPath);
                using (var client = new WebClient())
                {
                    client.DownloadProgressChanged += (o, a) => downloadWorker.ReportProgress(a.ProgressPercentage);
                    client.DownloadFileTaskAsync(SqlExpressSetupUrl, setup).Wait();
                }
                e.Result = setup;
            };
            downloadWorker.ProgressChanged += (s, e) => pbDownload.EditValue = e.ProgressPercentage;
            downloadWorker.RunWorkerCompleted += (s, e) =>
            {
                downloadButton.Enabled = true;
                if (e.Error != null)
                {
                    Log.Warning(e.Error);
                    lblResult.Text = e.Error.GetBaseException().Message;
                    return;
                }
                try
                {
                    Process.Start((string)e.Result);
                }
                catch (Exception ex)
                {
                    Log.Warning(ex);
                    lblResult.Text = ex.Message;
                }
            };
            downloadButton.Click += (s, e) =>
            {
                downloadButton.Enabled = false;
                lblResult.Text = string.Empty;
                downloadWorker.RunWorkerAsync();
            };

            var nextButton = AddButton(Translator.GetText("txtNext"), 747, 355);
            nextButton.Click += (s, e) =>
            {
                Settings.DBHost = txtHost.Text.Trim();
                Settings.DBSaPass = txtSaPass.Text;
                string error;
                if (ucDatabaseChosePage.TryConnect(out error))
                {
                    WizardViewModel.PageCompleted();
                }
                else
                {
                    lblResult.Text = Translator.GetText("txtConnectionFailed") + ": " + error;
                }
            };
        }
    }
}
