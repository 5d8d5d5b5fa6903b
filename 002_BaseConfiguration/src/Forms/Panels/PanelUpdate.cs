/*
 * Each time the panel becomes visible, it plays a timed progress animation on a background worker.
 * When the animation ends, the panel starts Updaten.exe from the environment path and ends this
 * process if that file exists. Otherwise it swaps the progress controls for manual-update
 * instructions, shows a warning and opens the support page. The Next button stays disabled until
 * the animation finishes, then marks this step's checklist entry and moves on to the finished
 * panel.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace BaseConfiguration.Forms.Panels
{
    public partial class PanelUpdate : PanelBase
    {
        private const string UrlManuellesUpdate =
            "https://portal.support.example/support/solutions/articles/26000026593-wie-spiele-ich-ein-update-ein-#manuell";

        /// <summary>
        /// A single worker is reused across every visibility change, so its handlers are rewired on
        /// each show rather than added once.
        /// </summary>
        private readonly BackgroundWorker _checkForUpdateBgw = new BackgroundWorker();


        /// <summary>
        /// Position of this step in the main form's checklist, used when Next marks it checked.
        /// </summary>
        public override int _checkBoxListIndex => 5;

        public static string PanelName => typeof(PanelUpdate).Name;

        public PanelUpdate()
        {
            // If building the controls fails, the error goes to the console and a message names
            // this panel; the panel is still created.
            try
            {
                InitializeComponent();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                ExceptionUtils.DoCatched(() =>
                {
                    MessageBox.Show(string.Format(Properties.Resources.Es_gab_ein_Problem_beim_Erzeugen_von,
                        nameof(PanelUpdate)));
                }, false);
            }
        }


        #region VisibleChanged

        public override void Panel_VisibleChanged(object sender, EventArgs e)
        {
            base.Panel_VisibleChanged(sender, e);
            if (Visible)
            {
                lblManuellUpdaten.Visible = false;
                linkLabelUpdate.Visible = false;
                linkLabelUpdate.Enabled = false;
                // Next stays disabled until RunWorkerCompleted enables it.
                btnNext.Enabled = false;

                // Removing before adding leaves exactly one subscription per event, so handlers do
                // not pile up and fire several times when the panel is shown again.
                _checkForUpdateBgw.DoWork -= checkForUpdateBgw_DoWork;
                _checkForUpdateBgw.ProgressChanged -= checkForUpdateBgw_ProgressChanged;
                _checkForUpdateBgw.RunWorkerCompleted -= checkForUpdateBgw_RunWorkerCompleted;
                _checkForUpdateBgw.DoWork += checkForUpdateBgw_DoWork;
                _checkForUpdateBgw.ProgressChanged += checkForUpdateBgw_ProgressChanged;
                _checkForUpdateBgw.RunWorkerCompleted += checkForUpdateBgw_RunWorkerCompleted;
                _checkForUpdateBgw.WorkerReportsProgress = true;
                // Starting a busy worker throws, so a re-show during a running animation lets the
                // current run continue.
                if (!_checkForUpdateBgw.IsBusy)
                    _checkForUpdateBgw.RunWorkerAsync();
            }
        }

        #region Background fake update check

        private void checkForUpdateBgw_DoWork(object sender, DoWorkEventArgs e)
        {
            var steps = 50;
            // The loop runs 51 times with a 0.1 s pause each, about 5.1 s in all. Integer division
            // gives, for example, i=25 → 50% and i=50 → 100%.
            for (var i = 0; i <= steps; i++)
            {
                Thread.Sleep(100);
                var progressPercentage = i * 100 / steps;
                _checkForUpdateBgw.ReportProgress(progressPercentage, i);
            }
        }

        private void checkForUpdateBgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The worker raises this on the thread that called RunWorkerAsync, here the UI thread,
            // so controls can be set directly.
            pbSearchUpdate.Value = e.ProgressPercentage;
            lblPbInfo.Text = string.Format(Properties.Resources.Progress_x_Percent, e.ProgressPercentage);
        }

        private void checkForUpdateBgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            btnNext.Enabled = true;
            var updateExePath = Path.Combine(UnicornEnvironment.EnvironmentPath, "Updaten.exe");

            if (File.Exists(updateExePath))
            {
                Process.Start(updateExePath);
                try
                {
                    // Kill ends the process at once without closing forms; Environment.Exit is the
                    // fallback if Kill throws.
                    Process.GetCurrentProcess().Kill();
                }
                catch
                {
                    Environment.Exit(0);
                }
            }
            else
            {
                pbSearchUpdate.Visible = false;
                lblPbInfo.Visible = false;
                lblDesc.Visible = false;

                lblManuellUpdaten.Visible = true;
                linkLabelUpdate.Visible = true;
                linkLabelUpdate.Enabled = true;

                MessageBox.Show(this,
                    Properties.Resources.Bitte_Updaten_laut_Doku,
                    Properties.Resources.unicorn_2_updaten, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
                // The message box is modal, so the page opens only after the user confirms it.
                Process.Start(UrlManuellesUpdate);
            }
        }

        #endregion

        #endregion


        #region BtnNext Click

        public override void BtnNext_Click(object sender, EventArgs e)
        {
            mainForm.SetCheckboxState(_checkBoxListIndex, CheckState.Checked);
            mainForm.SwitchPanel(PanelFinished.PanelName);
        }

        #endregion


        private void linkLabelUpdate_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(UrlManuellesUpdate);
        }
    }
}
