/*
 * Runs a three-stage update sequence for an installer wizard page, each stage on its own
 * BackgroundWorker and started from the previous stage's completion handler. The start button
 * triggers a one-minute timed "search", then a wait loop that polls a database setting and running
 * processes until the update finishes or an hour passes, then an optional download that unpacks an
 * update archive over the install folder. Completion handlers run on the UI thread, update icons
 * and progress bars, set flags on the current page view model and finally report the page as
 * completed to the wizard.
 */
namespace Draderel.Installer.Views {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Threading;
    using System.Windows.Forms;
    using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
    using DevExpress.XtraEditors;
    using Draderel.Common;
    using Draderel.Common.Database;
    using Draderel.Common.Database.Unicorn;

    using Draderel.Installer.ViewModels;
    using Draderel.Installer.Properties;
    using System.IO;
    using System.IO.Compression;

    using ICSharpCode.SharpZipLib.Zip;
    using ICSharpCode.SharpZipLib.Core;
    using System.Security.Authentication;

    using Draderel.Common.Logging;
    using Draderel.Utils;

    public partial class ucUpdatePage : XtraUserControl, ISupportNavigation {
        /// <summary>
        /// Set only by OnNavigatedTo; every handler that reads PageViewModel or WizardViewModel
        /// needs this to be assigned first.
        /// </summary>
        private IWizardViewModel wizardViewModel;
        public ucUpdatePage() {
            this.InitializeComponent();
            this.InitializeLanguage();
            // The install bar is a marquee and stays stopped until Install starts the wait loop.
            this.pBUpdateInstall.Properties.Stopped = true;
        }

        private void InitializeLanguage() {
            this.lblUpdate.Text = Translator.GetText("txtUpdate");
            this.startButton.Text = Translator.GetText("txtStart");
            this.lblUpdateTime.Text = Translator.GetText("txtUpdateNotification");
            this.lblSearchUpdates.Text = Translator.GetText("txtSearchUpdates");
            this.lblInstallUpdates.Text = Translator.GetText("txtInstallUpdates");
            this.Name = Translator.GetText("txtUpdate");
        }

        protected IWizardPageViewModel PageViewModel {
            get { return this.WizardViewModel.CurrentPage; }
        }

        protected IWizardViewModel WizardViewModel {
            get { return this.wizardViewModel; }
        }

        void ISupportNavigation.OnNavigatedTo(INavigationArgs args) {
            // The "as" cast gives null for any other parameter type, and the later PageViewModel
            // reads would then throw NullReferenceException.
            this.wizardViewModel = args.Parameter as IWizardViewModel;
        }

        void ISupportNavigation.OnNavigatedFrom(INavigationArgs args) {
        }


        private void startButton_Click(object sender, EventArgs e) {
            // Nothing in this class enables the button again, so the sequence can run only once
            // per page instance.
            this.startButton.Enabled = false;
            Search();
        }

        private void Search() {
            this.picSearchWait.Visible = true;
            // The maximum matches the 60 progress reports from backgroundWorkerSearch_DoWork, one
            // for each second.
            this.pBUpdateSearch.Properties.Maximum = 60;
            this.pBUpdateSearch.EditValue = 0;
            this.backgroundWorkerSearch.RunWorkerAsync();
        }

        private void Install() {
            this.picInstallWait.Visible = true;
            this.pBUpdateInstall.Properties.Stopped = false;
            this.backgroundWorkerInstall.RunWorkerAsync();
        }
        private void ManualUpdate() {
                   this.backgroundWorkerManualUpdate.RunWorkerAsync();
        }
        private void backgroundWorkerSearch_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e) {
            this.pBUpdateSearch.EditValue = e.ProgressPercentage;
            this.pBUpdateSearch.Refresh();
        }

        /// <summary>
        /// The bar is forced to 60 even if the last report was missed. The 250 ms sleep blocks the
        /// UI thread so the finished state stays visible before Install starts the next stage.
        /// </summary>
        private void backgroundWorkerSearch_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e) {
            this.picSearchWait.Visible = false;
            this.picSearchSuccess.Visible = true;
            this.pBUpdateSearch.Properties.Maximum = 60;
            this.pBUpdateSearch.EditValue = 60;
            this.pBUpdateSearch.Refresh();
            ((UpdatePageViewModel)this.PageViewModel).UpdatesSearched = true;
            this.Refresh();
            System.Threading.Thread.Sleep(250);
            this.Install();
        }

        private void backgroundWorkerInstall_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e) {
            this.pBUpdateInstall.EditValue = e.ProgressPercentage;
            this.pBUpdateInstall.Refresh();
        }

        private void backgroundWorkerInstall_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e) {
            // The marquee keeps running here because the manual download stage still follows.
            this.picInstallWait.Visible = true;
            this.picInstallSuccess.Visible = true;
            this.pBUpdateInstall.Properties.Stopped = false;
            this.pBUpdateInstall.Refresh();
            this.Refresh();
            System.Threading.Thread.Sleep(250);
            ManualUpdate();
        }

        private void backgroundWorkerManualUpdate_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e) {
            this.pBUpdateInstall.EditValue = e.ProgressPercentage;
            this.pBUpdateInstall.Refresh();
        }

        /// <summary>
        /// All exceptions in the download stage are caught and logged, so this handler still marks
        /// updates as installed and completes the wizard page after a failed download.
        /// </summary>
        private void backgroundWorkerManualUpdate_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e) {
            this.picInstallWait.Visible = false;
            this.picInstallSuccess.Visible = true;
            this.pBUpdateInstall.Properties.Stopped = true;
            this.pBUpdateInstall.Refresh();
            ((UpdatePageViewModel)this.PageViewModel).UpdatesInstalled = true;
            this.Refresh();
            System.Threading.Thread.Sleep(250);
            this.WizardViewModel.PageCompleted();
        }

        private void backgroundWorkerManualUpdate_DoWork(object sender, DoWorkEventArgs e){
            try
            {
                // With Location "Hosting" nothing is downloaded and the worker completes at once.
                if(!(Settings.Location.Equals("Hosting"))){
                var downloadFile = "latest_update.zip";
                var downloadUrl = "https://downloads.example/draderel/" + downloadFile;

                // DownloadFile writes to this path, replacing any archive left from an earlier
                // run.
                var newFilePath = Path.Combine(UnicornEnvironment.LocalPath, downloadFile);

                using (WebClient client = new WebClient())
                {
                    client.DownloadProgressChanged += wc_DownloadProgressChanged;
                    client.DownloadFile(downloadUrl, newFilePath);
                }
                if (File.Exists(newFilePath))
                {
                    Program.Extract(newFilePath, Settings.InstallPath);
                    
                    // The copy steps expect the archive to unpack into a "latest_update" folder
                    // inside the install path.
                    string root = Path.Combine(Settings.InstallPath,"latest_update");
                    

                    //Now Create all of the directories
                    foreach (string dirPath in Directory.GetDirectories(root, "*",
                        SearchOption.AllDirectories))
                    {
                        try
                        {
                            // Paths are mapped by text replacement, e.g. with InstallPath C:\App,
                            // C:\App\latest_update\bin becomes C:\App\bin.
                            Directory.CreateDirectory(dirPath.Replace(root, Settings.InstallPath));
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex);
                        }
                    }

                    //Copy all the files & Replaces any files with the same name
                    foreach (string newPath in Directory.GetFiles(root, "*.*",
                        SearchOption.AllDirectories))
                    {
                        try
                        {
                            // Files are overwritten. A failed copy is logged and the remaining
                            // files are still copied.
                            File.Copy(newPath, newPath.Replace(root, Settings.InstallPath), true);  
                        }
                        catch (Exception ex)
                        {
                            Log.Warning(ex);
                        }
                    }
                }
                }
            }
            catch (Exception ex)
            {
                Log.Warning(ex);
            }
        }
        
        private void wc_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e) {
            // Maps the download percentage (0 to 100) onto the install progress bar.
            this.pBUpdateInstall.EditValue = e.ProgressPercentage;
            this.pBUpdateInstall.Refresh();
        }

        private void backgroundWorkerSearch_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e) {
            // No search happens here: the loop only waits 60 × 1 s and reports i, which equals the
            // bar value because the maximum is 60.
            for (int i = 1; i <= 60; i++) {
                System.Threading.Thread.Sleep(1000);
                ((System.ComponentModel.BackgroundWorker)sender).ReportProgress(i);
            }
        }

        private void backgroundWorkerInstall_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e) {
            // The flag starts true, so at least one 5-second poll always runs. The deadline stops
            // the loop after about 60 minutes, roughly 720 polls.
            bool updateInstalling = true;
            DateTime beginblocktime = DateTime.Now.AddMinutes(60);
            while(updateInstalling && beginblocktime > DateTime.Now) {
                Thread.Sleep(5000);
                try
                {
                    // Anwendungen ohne Timeouts sind scheiße, aber notwendig!
                   
                    DatabaseConnector.DoWith(
                        unicorn =>
                        {
                            try
                            {
                                // A true UpdateAvailable setting means the update is still
                                // pending, so polling continues.
                                updateInstalling = SettingsConnector.LoadSettings(unicorn).UpdateAvailable; 
                            }
                            catch (Exception ex)
                            {
                                // If the settings cannot be read, this counts as not updating, and
                                // the process check below decides the result.
                                updateInstalling = false;
                                Log.Error("Could not read application settings to get UpdateAvailable flag: {0}", ex.Message);
                                Log.Error(ex); 
                            }
                            
                        }, Settings.UnicornMasterLogin
                    );
                 }
                catch (Exception ex) //Connection Problems will accure. THAT IS NOT AN UPDATING PROBLEEEEEEEEEEEM
                {
                   // After a connection failure the flag keeps its value from the previous poll,
                   // so polling goes on while it was true.
                   Log.Error("Could not connect to Database to get UpdateAvailable flag: {0}", ex.Message);
                   Log.Error(ex); 
                }
                // When the setting reports no update, a running process named "Updater" still
                // counts as an update in progress.
                if (!updateInstalling)
                {
                    try{
                    if (Process.GetProcessesByName("Updater").Length > 0){
                        updateInstalling = true;
                        // Skips only the lowercase-name check; the loop condition is tested again
                        // as usual.
                        continue; 
                        }
                    // Checks the same process name again in lowercase.
                    if (Process.GetProcessesByName("Updater".ToLower()).Length > 0)
                        {
                            updateInstalling = true;
                        }  
                    }catch (Exception ex)
                        {
                            Log.Warning(ex);
                        }
                } 

            }
        }
    }
}
