/*
 * Installer wizard page that takes a database user name and password, checks them as they are
 * typed, and then sets up the server in two BackgroundWorker stages. Start, or Enter in either
 * box, stores the credentials in the static Settings and starts backgroundWorker1. That worker
 * connects to or creates the unicorn and licence databases, renaming old data files named in a
 * failure message, and then creates the login. Its completion handler runs on the UI thread and,
 * unless the stage ended with an error, probes a select on UShop. Success finishes the page at
 * once, while a NullReferenceException or DatabaseException starts backgroundWorker2, which runs
 * the resource SQL scripts and seeds settings before its own completion finishes the page.
 * Settings carries the credentials and the new token between the UI thread and both workers, and
 * OnNavigatedTo must have supplied the wizard view model before either completion handler runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Common.Utils;
using Draderel.Installer.Properties;
using Draderel.Installer.ViewModels;
using Draderel.Utils;
using WindowsFormsSettings = DevExpress.XtraEditors.WindowsFormsSettings;
using System.Text.RegularExpressions;
using System.ServiceProcess;
using System.Threading;
using DevExpress.XtraEditors.Repository;
using System.IO;
using Draderel.Common.Database.Unicorn.Constants;

namespace Draderel.Installer.Views
{
    /// <summary>
    /// Hosted by the wizard's navigation, which passes the wizard view model to OnNavigatedTo as
    /// its parameter.
    /// </summary>
    public class ucDatabaseInitPage : DevExpress.XtraEditors.XtraUserControl, ISupportNavigation
    {

        /// <summary>
        /// Passed, with WaitTime, as the repeat settings of every ExceptionUtils.Retry call in this
        /// class.
        /// </summary>
        private const int RetryCount = 9;

        /// <summary>
        /// Used only as the wait argument of ExceptionUtils.Retry, next to RetryCount.
        /// </summary>
        private const int WaitTime = 5000;

        /// <summary>
        /// Null until OnNavigatedTo runs. WizardViewModel and PageViewModel dereference it, so
        /// navigation has to happen before either completion handler runs.
        /// </summary>
        private IWizardViewModel wizardViewModel;

        /// <summary>
        /// Disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem3;
        private System.Windows.Forms.Label lblDBHosting;
        private System.Windows.Forms.Label lblCreateTable;
        private System.Windows.Forms.Label lblHost;
        private System.Windows.Forms.Label lblPass;
        private DevExpress.XtraEditors.TextEdit txtPass;
        private DevExpress.XtraEditors.TextEdit txtUser;
        private DevExpress.XtraEditors.PictureEdit picLogin;
        private DevExpress.XtraEditors.PictureEdit picLoginSuccess;
        private DevExpress.XtraEditors.PictureEdit picCreateTabel;
        private DevExpress.XtraEditors.PictureEdit picCreateTableSuccess;
        private System.Windows.Forms.Label lblInstallDB;
        private DevExpress.XtraEditors.ProgressBarControl pBCreate;
        private DevExpress.XtraEditors.SimpleButton startButton;
        private DevExpress.XtraEditors.PictureEdit picMissUser;
        private DevExpress.XtraEditors.PictureEdit picMissPass;
        /// <summary>
        /// The visibility of picIsUser and picIsPass doubles as the validation state, because Start
        /// is enabled only while both show. Changing when these icons appear changes when Start can
        /// be pressed.
        /// </summary>
        private DevExpress.XtraEditors.PictureEdit picIsUser;
        private DevExpress.XtraEditors.PictureEdit picIsPass;
        /// <summary>
        /// Runs backgroundWorker1_DoWork, which connects to or creates the databases and then
        /// creates the login; started from startButton_Click.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        /// <summary>
        /// Runs backgroundWorker2_DoWork to fill both databases; started only from
        /// backgroundWorker1_RunWorkerCompleted when the UShop probe fails.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorker2;
        /// <summary>
        /// Shown and hidden by backgroundWorker1_ProgressChanged while the first stage runs.
        /// </summary>
        private DevExpress.XtraEditors.PictureEdit picLoginWait;

        public ucDatabaseInitPage()
        {
            InitializeComponent();
            // Must follow InitializeComponent, since it writes captions into the controls that
            // method creates.
            InitializeLanguage();
        }

        /// <summary>
        /// Looks up each caption by key in Translator, and captions for input fields get a trailing
        /// colon. InitializeComponent sets the same texts, so both places need to agree when a key
        /// changes.
        /// </summary>
        private void InitializeLanguage()
        {
            simpleLabelItem1.Text = Translator.GetText("txtOptions") + ":";
            layoutControlItem2.Text = Translator.GetText("txtInstallationFolder") + ":";
            simpleLabelItem2.Text = Translator.GetText("txtOptions") + ":";
            layoutControlItem1.Text = Translator.GetText("txtInstallationFolder") + ":";
            simpleLabelItem3.Text = Translator.GetText("txtOptions") + ":";
            lblDBHosting.Text = Translator.GetText("txtDatabase");
            lblCreateTable.Text = Translator.GetText("txtCreateUserAndTables");
            lblHost.Text = Translator.GetText("txtUser") + ":";
            lblPass.Text = Translator.GetText("txtPasswort") + ":";
            lblInstallDB.Text = Translator.GetText("txtCreateTables");
            startButton.Text = Translator.GetText("txtStart");
        }

        /// <summary>
        /// The wizard's current page. The completion handlers cast it to DatabaseInitPageViewModel,
        /// which throws InvalidCastException if another page type is current.
        /// </summary>
        protected IWizardPageViewModel PageViewModel => WizardViewModel.CurrentPage;

        protected IWizardViewModel WizardViewModel => wizardViewModel;

        /// <summary>
        /// The as cast leaves wizardViewModel null when the parameter is not an IWizardViewModel.
        /// </summary>
        void ISupportNavigation.OnNavigatedTo(INavigationArgs args)
        {
            wizardViewModel = args.Parameter as IWizardViewModel;
        }

        /// <summary>
        /// Leaving the page neither cancels nor waits for the background workers.
        /// </summary>
        void ISupportNavigation.OnNavigatedFrom(INavigationArgs args)
        {
        }

        /// <summary>
        /// Runs on every edit. The checks below run in order, and the first that fails shows its
        /// message and hides picIsUser, so a message box can appear on each keystroke while the
        /// name is invalid. Empty text ends with picIsUser hidden whichever branch it reaches.
        /// </summary>
        private void txtUser_TextChanged(object sender, EventArgs e)
        {
            // Uses trimmed text, so "  1abc" is rejected here as starting with a digit.
            if (txtUser.Text.Trim().Length > 0 && Char.IsDigit(txtUser.Text.Trim()[0]))
            {
                picIsUser.Visible = false;
                MessageBoxUnicorn.Show(Translator.GetText("txtUsernameHasToStartWithAChart"));
            }
            else if (txtUser.Text.Contains(" "))
            {
                // Tested on the raw text, so leading or trailing spaces land here too: "admin "
                // passes the digit check and fails this one.
                picIsUser.Visible = false;
                MessageBoxUnicorn.Show(Translator.GetText("txtUsernameHasWhitespaces"));
            }
            else if (txtUser.Text.Contains(".") ||
                txtUser.Text.Contains(",") ||
                txtUser.Text.Contains(":") ||
                txtUser.Text.Contains(";") ||
                txtUser.Text.Contains("-") ||
                txtUser.Text.Contains("_") ||
                txtUser.Text.Contains("#") ||
                txtUser.Text.Contains("+") ||
                txtUser.Text.Contains("~") ||
                txtUser.Text.Contains("*") ||
                txtUser.Text.Contains("?") ||
                txtUser.Text.Contains("!") ||
                txtUser.Text.Contains("&") ||
                txtUser.Text.Contains("$") ||
                txtUser.Text.Contains("\"") ||
                txtUser.Text.Contains("'") ||
                txtUser.Text.Contains("%") ||
                txtUser.Text.Contains("/") ||
                txtUser.Text.Contains("|"))
            {
                // Any of the listed punctuation marks, including '-' and '_', rejects the name.
                // Characters outside the list, such as '@', pass on to the next checks.
                picIsUser.Visible = false;
                MessageBoxUnicorn.Show(Translator.GetText("txtUsernameHasSonderzeichen"));
            }
            else if (txtUser.Text.Trim().ToLower().Equals("sa"))
            {
                // Compared after trimming and lower-casing, so "SA" and " Sa " are both rejected.
                picIsUser.Visible = false;
                MessageBoxUnicorn.Show(Translator.GetText("txtUsernameCantBeSA"));
            }
            else if (!ReservedKeywords.IsAllowed(txtUser.Text.Trim()))
            {
                // The name is trimmed before ReservedKeywords.IsAllowed sees it.
                picIsUser.Visible = false;
                MessageBoxUnicorn.Show(Translator.GetText("txtUserIsReserved"));
            }
            else if (txtUser.Text.Trim().Length > 0 && !txtUser.Text.Trim().ToLower().Equals("sa"))
            {
                // Reached only when every check above passed; any non-empty name shows the tick.
                picIsUser.Visible = true;
            }
            else
            {
                picIsUser.Visible = false;
            }

            // picIsPass is read as the password handlers last left it. Editing the name does not
            // re-run checkPassword, although that check compares the password with the name.
            if (picIsUser.Visible && picIsPass.Visible)
            {
                startButton.Enabled = true;
            }
            else
            {
                startButton.Enabled = false;
            }
        }

        /// <summary>
        /// Unlike the name handler, the leading-digit and reserved-word paths only show a message
        /// and leave picIsPass and picMissPass as they were. Start is still disabled on those paths
        /// because checkedPass stays false.
        /// </summary>
        private void txtPass_TextChanged(object sender, EventArgs e)
        {
            var checkedPass = false;
            if (txtPass.Text.Trim().Length > 0 && Char.IsDigit(txtPass.Text.Trim()[0]))
            {
                MessageBoxUnicorn.Show(Translator.GetText("txtPasswordHasToStartWithAChart"));
            }
            else if (!ReservedKeywords.IsAllowed(txtPass.Text.Trim()))
            {
                MessageBoxUnicorn.Show(Translator.GetText("txtPassIsReserved"));
            }
            else if (txtPass.Text.Trim().Length > 0)
            {
                // checkedPass means the text passed the pre-checks and is non-empty, not that
                // checkPassword accepted it, so a weak password can still enable Start.
                // startButton_Click runs checkPassword again and refuses such a password with
                // txtPasswordNotSafe.
                checkedPass = true;

                // Example: user "bob" with password "Secret12" passes (8 characters, with upper
                // case, lower case and a digit), while "Bobcat12!" fails because it contains the
                // name.
                if (checkPassword(txtUser.Text, txtPass.Text))
                {
                    picIsPass.Visible = true;
                    picMissPass.Visible = false;
                }
                else
                {
                    picIsPass.Visible = false;
                    picMissPass.Visible = true;
                }
            }
            else
            {
                // Empty or whitespace-only password.
                picMissPass.Visible = true;
                picIsPass.Visible = false;
            }

            // Unlike the name handler, this enables Start from checkedPass rather than from
            // picIsPass.
            if (picIsUser.Visible && checkedPass)
            {
                startButton.Enabled = true;
            }
            else
            {
                startButton.Enabled = false;
            }
        }

        /// <summary>
        /// Runs on the UI thread after backgroundWorker1_DoWork ends.
        /// </summary>
        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Restores the inputs and Start so the user can correct the credentials and try again.
            if (e.Error != null)
            {
                picLoginWait.Visible = false;
                MessageBoxUnicorn.Show(e.Error.Message);
                txtUser.Enabled = true;
                txtPass.Enabled = true;
                startButton.Enabled = true;
                return;
            }

            picLoginSuccess.Visible = true;

            // Refresh repaints now, because Thread.Sleep then blocks the UI thread for 1000 ms and
            // no painting would happen during the pause.
            Refresh();
            Thread.Sleep(1000);

            try
            {
                // Probes the unicorn database: if a select on UShop succeeds, the tables are taken
                // to exist and filling is skipped. Only NullReferenceException and
                // DatabaseException fall through to the filling stage; any other exception leaves
                // this handler.
                DatabaseConnector.DoWith(unicorn =>
                {
                    Log.Verbose("Executing select on UShop");
                    unicorn.Select<UShop>().Execute();
                    Log.Verbose("Executing successed");
                }, Settings.UnicornMasterLogin);

                // Same finishing steps as backgroundWorker2_RunWorkerCompleted.
                startButton.Enabled = false;
                picCreateTableSuccess.Visible = true;
                pBCreate.EditValue = 100;
                ((DatabaseInitPageViewModel)PageViewModel).Finished = true;

                // Repaints before the 250 ms UI-thread pause so the tick and the full bar show.
                Refresh();
                Thread.Sleep(250);

                if (!CheckDbFilled())
                {
                    MessageBoxUnicorn.Show(Translator.GetText("txtDBNotFilled"));
                }
                else
                {
                    WizardViewModel.PageCompleted();
                }
            }
            catch (NullReferenceException exception)
            {
                // Handled exactly like the DatabaseException case below.
                Log.Error("Could not execute select on UShop: {0}", exception.Message);
                Log.Error(exception);

                Log.Info("Creating database");
                // RunWorkerAsync on a busy BackgroundWorker throws InvalidOperationException, so a
                // fill that is already running is left alone.
                if (!backgroundWorker2.IsBusy)
                {
                    backgroundWorker2.RunWorkerAsync();
                }
            }
            catch (DatabaseException exception)
            {
                Log.Error("Could not execute select on UShop: {0}", exception.Message);
                Log.Error(exception);

                Log.Info("Creating database");
                if (!backgroundWorker2.IsBusy)
                {
                    backgroundWorker2.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Receives 30, 90, 95 and 100 from the filling stage; the bar moves only during that
        /// stage.
        /// </summary>
        private void backgroundWorker2_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            pBCreate.EditValue = e.ProgressPercentage;
        }

        /// <summary>
        /// backgroundWorker2_DoWork catches every exception from FillDatabase, so this handler
        /// marks the page finished whether or not the scripts ran. e.Error is not consulted.
        /// </summary>
        private void backgroundWorker2_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            Log.Info("Switch panel ...");

            startButton.Enabled = false;
            picCreateTableSuccess.Visible = true;
            pBCreate.EditValue = 100;
            ((DatabaseInitPageViewModel)PageViewModel).Finished = true;

            Refresh();
            Thread.Sleep(250);

            if (!CheckDbFilled())
            {
                MessageBoxUnicorn.Show(Translator.GetText("txtDBNotFilled"));
                return;
            }

            WizardViewModel.PageCompleted();
        }

        private bool CheckDbFilled()
        {
            return true;
        }

        /// <summary>
        /// Reached from the button and from Enter in either box. The password and reserved-word
        /// checks are repeated because the enabling logic in the text handlers does not guarantee
        /// them.
        /// </summary>
        private void startButton_Click(object sender, EventArgs e)
        {
            if (!checkPassword(txtUser.Text, txtPass.Text))
            {
                MessageBoxUnicorn.Show(Translator.GetText("txtPasswordNotSafe"));
                return;
            }
            if (!ReservedKeywords.IsAllowed(txtUser.Text.Trim()))
            {
                MessageBoxUnicorn.Show(Translator.GetText("txtUserIsReserved"));
                return;
            }
            if (!ReservedKeywords.IsAllowed(txtPass.Text.Trim()))
            {
                MessageBoxUnicorn.Show(Translator.GetText("txtPassIsReserved"));
                return;
            }

            // The inputs stay disabled unless the first stage fails; the success paths leave them
            // disabled.
            startButton.Enabled = false;
            txtUser.Enabled = false;
            txtPass.Enabled = false;

            // Stored before the worker starts because CreateUser reads them from Settings on the
            // worker thread.
            Settings.DBUsername = txtUser.Text;
            Settings.DBUserPass = txtPass.Text;
            // Guards against InvalidOperationException if the first stage is still running.
            if (!backgroundWorker1.IsBusy)
            {
                backgroundWorker1.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Accepts a password only if it does not contain the user name (compared
        /// case-insensitively) and is 8 to 128 characters long after trimming. It must also use at
        /// least three of four kinds: upper case, lower case, digit, or one of ! $ # %.
        /// </summary>
        private bool checkPassword(string user, string pass)
        {
            // A blank user name trims to "", which every string contains, so every password fails
            // while the name box is empty.
            if (pass.Trim().ToLower().Contains(user.Trim().ToLower()))
            {
                return false;
            }

            // The length bounds use trimmed text, while the character kinds below use the raw
            // text.
            if (pass.Trim().Length < 8)
            {
                return false;
            }

            if (pass.Trim().Length > 128)
            {
                return false;
            }

            // char.IsUpper, IsLower and IsDigit are Unicode-aware, so letters and digits outside
            // ASCII also count. The special kind counts only the four listed characters.
            var scheckUpper = pass.Any(char.IsUpper);
            var scheckLower = pass.Any(char.IsLower);
            var scheckNumber = pass.Any(char.IsDigit);
            var scheckSpezial = pass.Contains('!') || pass.Contains('$') || pass.Contains('#') || pass.Contains('%');

            var cnt = 0;

            if (scheckUpper)
            {
                cnt++;
            }
            if (scheckLower)
            {
                cnt++;
            }
            if (scheckNumber)
            {
                cnt++;
            }
            if (scheckSpezial)
            {
                cnt++;
            }

            // Example: "secret12!" has lower case, a digit and a special character, so cnt is 3
            // and it is accepted. "password1" has lower case and a digit, so cnt is 2 and it is
            // rejected.
            if (cnt > 2)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// backgroundWorker1 also reports 5 to 25 from InitializeDatabase, but only 1 (show the
        /// wait icon) and 0 (hide it) change anything here.
        /// </summary>
        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (e.ProgressPercentage == 1)
            {
                picLoginWait.Visible = true;
            }
            if (e.ProgressPercentage == 0)
            {
                picLoginWait.Visible = false;
            }
        }

        /// <summary>
        /// Splits the message at single quotes and returns the first piece that looks like a
        /// drive-letter path to an .mdf or .ldf file, compared case-insensitively. A UNC path has
        /// no ':\' and is not found, and "" is returned when no piece matches. Example: a message
        /// containing 'C:\Data\Draderel_Data.mdf' yields C:\Data\Draderel_Data.mdf.
        /// </summary>
        private static string ExtractPath(string message)
        {
            foreach (var phrase in message.Split(new[] { '\'' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (phrase.ToLower().Contains(":\\")
                    && (phrase.ToLower().Contains(".mdf")
                        || phrase.ToLower().Contains(".ldf")))
                {
                    return phrase;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// File.Move failures, such as a missing source or an existing target, are logged and
        /// swallowed, so one missing file does not stop the other renames.
        /// </summary>
        private static void Rename(string pfadAlt, string pfadNeu)
        {
            try
            {
                Log.Verbose("Rename {0} to {1}", pfadAlt, pfadNeu);
                File.Move(pfadAlt, pfadNeu);
            }
            catch (Exception exception)
            {
                Log.Error("Could not rename: {0}", exception.Message);
                Log.Error(exception);
            }
        }

        /// <summary>
        /// Runs off the UI thread. Progress 1 shows the wait picture and progress 0 hides it.
        /// Database failures here are only logged, and the select on UShop in RunWorkerCompleted
        /// tests them. A user creation failure reaches RunWorkerCompleted as e.Error.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            ((BackgroundWorker)sender).ReportProgress(1);

            try
            {
                InitializeDatabase(sender);
            }
            catch (Exception exception)
            {
                Log.Error("Could not initialize database: {0}", exception.Message);
                Log.Error(exception);

                Log.Info("Try to rename old files");
                try
                {
                    try
                    {
                        // Uses the first failure's message to find stale files. If it names none,
                        // nothing is renamed and InitializeDatabase simply runs again.
                        RenameOldDbFiles(exception.Message);
                    }
                    catch (Exception renameException)
                    {
                        Log.Error("Could rename old files: {0}", exception.Message);
                        Log.Error(renameException);
                    }

                    // A second failure is only logged; the worker still goes on to CreateUser.
                    InitializeDatabase(sender);
                }
                catch (Exception retryException)
                {
                    Log.Error("Could still not initialize database: {0}", exception.Message);
                    Log.Error(retryException);
                }
            }

            try
            {
                // Attempted even when both database attempts failed.
                CreateUser();
            }
            catch (Exception exception)
            {
                Log.Error("Could not create user: {0}", exception.Message);
                Log.Error(exception);
                // The rethrow skips the progress 0 report below, so on this path the completion
                // handler hides picLoginWait instead.
                throw;
            }

            ((BackgroundWorker)sender).ReportProgress(0);
        }

        /// <summary>
        /// Acts only when ExtractPath finds a path in the message. It stops the SQL Server
        /// instance's Windows service, renames the four known database files in that folder to
        /// timestamped _old_ names, and starts the service again. It runs on the worker thread and
        /// blocks for as long as the service takes to change state.
        /// </summary>
        private static void RenameOldDbFiles(string errorMessage)
        {
            Log.Info("Rename old DB files");
            var dbPath = ExtractPath(errorMessage);
            Log.Info("Path: {0}", dbPath);

            // When no path was found, nothing happens, not even a service stop.
            if (!string.IsNullOrEmpty(ExtractPath(errorMessage)))
            {
                Log.Info("Database files exist, but are not properly installed");
                Log.Info("Rename the old files and starte InitializeDatabase again");

                // Drops the last path segment (the file name). For example,
                // C:\Data\Draderel_Data.mdf gives C:\Data. RemoveEmptyEntries also drops a leading
                // empty segment from a UNC path.
                var folder = string.Join(@"\", dbPath.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries).RemoveLast());
                // Digits only, from the four-digit year down to ten-thousandths of a second, so
                // renamed files sort by time.
                var time = DateTime.Now.ToString("yyyyMMddHHmmssffff");

                Log.Info("Stop MSSQL");
                // The service name comes from the instance part of Settings.DBHost after its last
                // backslash: "HOST\SQLEXPRESS" gives MSSQL$SQLEXPRESS. With no backslash,
                // LastIndexOf returns -1 and the whole host is used, giving MSSQL$HOST.
                var sc = new ServiceController("MSSQL$" + Settings.DBHost.Substring(Settings.DBHost.LastIndexOf("\\") + 1));
                try
                {
                    // Only a running or continue-pending service is stopped. Reading Status for a
                    // service that does not exist throws InvalidOperationException; the outer
                    // catch logs it and the renames go ahead.
                    if (sc.Status.Equals(ServiceControllerStatus.Running) | sc.Status.Equals(ServiceControllerStatus.ContinuePending))
                    {
                        try
                        {
                            sc.Stop();
                            // WaitForStatus without a timeout blocks until the state is reached.
                            sc.WaitForStatus(ServiceControllerStatus.Stopped);
                            Thread.Sleep(3000);
                        }
                        catch (Exception exception)
                        {
                            Log.Error("Could not stop database service: {0}", exception.Message);
                            Log.Error(exception);
                        }
                    }
                }
                catch (Exception exception)
                {
                    Log.Error("Could not get database service status: {0}", exception.Message);
                    Log.Error(exception);
                }

                // Uses fixed names in the folder, not only the file from the message, so both
                // databases' files are moved. An error naming Draderel_Data.mdf also renames
                // License_Data.mdf and License_Log.ldf when they sit in the same folder.
                Rename(Path.Combine(folder, "Draderel_Data.mdf"), Path.Combine(folder, string.Format("_old_Draderel_Data_{0}.mdf", time)));
                Rename(Path.Combine(folder, "Draderel_Log.ldf"), Path.Combine(folder, string.Format("_old_Draderel_Log_{0}.ldf", time)));
                Rename(Path.Combine(folder, "License_Data.mdf"), Path.Combine(folder, string.Format("_old_License_Data_{0}.mdf", time)));
                Rename(Path.Combine(folder, "License_Log.ldf"), Path.Combine(folder, string.Format("_old_License_Log_{0}.ldf", time)));

                Log.Info("Start MSSQL");
                try
                {
                    // Started only if the service is stopped or stopping now, so a service whose
                    // stop failed is left running.
                    if (sc.Status.Equals(ServiceControllerStatus.Stopped) | sc.Status.Equals(ServiceControllerStatus.StopPending))
                    {
                        try
                        {
                            sc.Start();
                            sc.WaitForStatus(ServiceControllerStatus.Running);
                            Thread.Sleep(3000);
                        }
                        catch (Exception exception)
                        {
                            Log.Error("Could not start database service: {0}", exception.Message);
                            Log.Error(exception);
                        }
                    }
                }
                catch (Exception exception)
                {
                    Log.Error("Could not get database service status: {0}", exception.Message);
                    Log.Error(exception);
                }
            }
        }

        /// <summary>
        /// Every FillDatabase failure is logged here and the 100 report still follows, so
        /// RunWorkerCompleted gets no e.Error from FillDatabase.
        /// </summary>
        private void backgroundWorker2_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                FillDatabase(sender);
            }
            catch (Exception exception)
            {
                Log.Error("Failed on fill database: {0}", exception.Message);
                Log.Error(exception);
            }

            ((BackgroundWorker)sender).ReportProgress(100);
        }

        /// <summary>
        /// Builds a login from UnicornMasterLogin with the user and password from Settings,
        /// connects with the master login, and creates the user. Each attempt builds a fresh
        /// DatabaseConfigurator.
        /// </summary>
        private static void CreateUser()
        {
            ExceptionUtils.Retry((count) =>
            {
                Log.Info("Creating user (attemp {0})", count);
                var login = new DatabaseLogin(Settings.UnicornMasterLogin)
                {
                    User = Settings.DBUsername,
                    Password = Settings.DBUserPass
                };

                var cnf = new DatabaseConfigurator();
                cnf.Connect(Settings.MasterLogin);
                cnf.CreateUser(login);

                // The pattern "." replaces each character with '*', so only the length shows:
                // "Secret12" logs as "********".
                Log.Info("Created user {0}/{1} ", login.User, Regex.Replace(login.Password, ".", "*"));
            }, RetryCount, WaitTime);
        }

        /// <summary>
        /// Follows the same pattern for both databases: connect with the database's own login, and
        /// if that fails, connect to master and create the database with its files in the server's
        /// data path. A create failure renames old files named in its message and rethrows so the
        /// failure reaches ExceptionUtils.Retry. Progress 5 to 25 goes to backgroundWorker1, whose
        /// handler ignores these values.
        /// </summary>
        private static void InitializeDatabase(object sender)
        {
            Log.Info("Initialize database");
            ((BackgroundWorker)sender).ReportProgress(5);

            ExceptionUtils.Retry((count) =>
            {
                Log.Info("Initialize unicorn database (attemp {0})", count);
                try
                {
                    Log.Info("Test if unicorn database exists");
                    var cnf = new DatabaseConfigurator();
                    cnf.Connect(Settings.UnicornMasterLogin); //Exception should be trhrown if DB does not exist, but Server should be OK!!!
                    ((BackgroundWorker)sender).ReportProgress(10);
                }
                catch (Exception exception)
                {
                    Log.Error("Could not connect to unicorn database: {0}", exception.Message);
                    Log.Error(exception);

                    Log.Info("Connecting to master database");
                    var cnf = new DatabaseConfigurator();
                    cnf.Connect(Settings.MasterLogin);
                    ((BackgroundWorker)sender).ReportProgress(10);

                    try
                    {
                        Log.Info("Creating unicorn database");
                        // dataPath is joined to the file names without a separator, so the paths
                        // come out right only when GetDataPath ends with one.
                        var dataPath = cnf.GetDataPath();
                        var login = Settings.UnicornMasterLogin;
                        ((BackgroundWorker)sender).ReportProgress(15);

                        // DataFileName is the instance part of login.Instance after its last
                        // backslash, so "HOST\SQLEXPRESS" gives "SQLEXPRESS". The file sizes are
                        // the fixed strings below.
                        var database = new Database
                        {
                            DatabaseName = login.Database,
                            DataFileName = login.Instance.Substring(login.Instance.LastIndexOf("\\") + 1),
                            DataPathName = dataPath + "Draderel_Data.mdf",
                            DataFileSize = "5120KB",
                            DataFileGrowth = "1024KB",

                            LogFileName = "Draderel_Log",
                            LogPathName = dataPath + "Draderel_Log.ldf",
                            LogFileSize = "5MB",
                            LogFileGrowth = "5MB"
                        };
                        cnf.CreateDatabase(database);
                    }
                    catch (DatabaseException databaseException)
                    {
                        Log.Error("Could not create unicorn Database: {0}", databaseException.Message);
                        Log.Error(databaseException);
                        // Only DatabaseException is handled here. Other create errors skip the
                        // rename and still propagate to Retry.
                        RenameOldDbFiles(databaseException.Message);
                        throw;
                    }
                }
            }, RetryCount, WaitTime);


            ExceptionUtils.Retry((count) =>
            {
                Log.Info("Initialize licence database (attemp {0})", count);

                try
                {
                    var cnf = new DatabaseConfigurator();
                    cnf.Connect(Settings.LicenceMasterLogin); //Exception should be trhrown if DB does not exist, but Server should be OK!!!
                    ((BackgroundWorker)sender).ReportProgress(20);
                }
                catch (Exception exception)
                {
                    Log.Error("Could not connect to licence database: {0}", exception.Message);
                    Log.Error(exception);

                    Log.Info("Connecting to master database");
                    var cnf = new DatabaseConfigurator();
                    cnf.Connect(Settings.MasterLogin);
                    ((BackgroundWorker)sender).ReportProgress(20);

                    // Any exception from GetDataPath or CreateDatabase is caught below, not only
                    // DatabaseException.
                    try
                    {
                        Log.Info("Creating licence Database");
                        var dataPath = cnf.GetDataPath();
                        var database = new Database
                        {
                            DatabaseName = Settings.LicenceMasterLogin.Database,
                            DataFileName = "LICENCE",
                            DataPathName = dataPath + "License_Data.mdf",
                            DataFileSize = "5120KB",
                            DataFileGrowth = "1024KB",

                            LogFileName = "U2License_Log",
                            LogPathName = dataPath + "License_Log.ldf",
                            LogFileSize = "5MB",
                            LogFileGrowth = "5MB"
                        };
                        cnf.CreateDatabase(database);
                    }
                    catch (Exception createException)
                    {
                        Log.Info("Could not create licence Database: {0}", createException.Message);
                        // This logs the outer connect exception, not createException. createException
                        // appears only in the Info line above.
                        Log.Error(exception);
                        RenameOldDbFiles(createException.Message);
                        throw;
                    }
                }
            }, RetryCount, WaitTime);

            // Each call makes a new token, so when DoWork runs InitializeDatabase twice, the
            // second token replaces the first. FillDatabase later saves it into the settings.
            Settings.Token = Guid.NewGuid().ToString();
            ((BackgroundWorker)sender).ReportProgress(25);
        }

        /// <summary>
        /// Fills the unicorn database and then the licence database in separate try blocks, so a
        /// failure in the first does not skip the second. Progress 30, 90 and 95 goes to
        /// backgroundWorker2 and moves the bar.
        /// </summary>
        private static void FillDatabase(object sender)
        {
            try
            {
                Log.Info("Fill unicorn Database");
                var unicorn = new DatabaseConnector(Settings.UnicornMasterLogin);
                ExceptionUtils.Retry(count =>
                {
                    Log.Info("Connecting unicorn database (attemp {0})", count);
                    // The connector built above is replaced by the one built inside the retry.
                    unicorn = new DatabaseConnector(Settings.UnicornMasterLogin);
                }, RetryCount, WaitTime);
                ((BackgroundWorker)sender).ReportProgress(30);

                // Fill logs and swallows script errors, so the inserts below run even if the
                // tables were not created.
                Fill(unicorn, "unicorn", Resources.draderel);

                try
                {
                    // Seeds four rows in tEinstellungen. The first failing insert skips the rest
                    // of this block but not the settings save below.
                    unicorn.Execute("INSERT INTO tEinstellungen (cGroup, cKey, cValue) VALUES ('Settings', 'LoginUser', 'LOGIN_USER_HASH_PLACEHOLDER')");
                    unicorn.Execute("INSERT INTO tEinstellungen (cGroup, cKey, cValue) VALUES ('Settings', 'LoginPass', 'LOGIN_PASS_HASH_PLACEHOLDER')");
                    unicorn.Execute("INSERT INTO tEinstellungen (cGroup, cKey, cValue) VALUES ('Settings', 'InitialConfigDone', 'False')");
                    unicorn.Execute("INSERT INTO tEinstellungen (cGroup, cKey, cValue) VALUES ('Settings', 'InitialUpdateDone', 'False')");
                }
                catch (Exception exception)
                {
                    Log.Error("Could not execute sql statement: {0}", exception.Message);
                    Log.Error(exception);
                }

                ((BackgroundWorker)sender).ReportProgress(90);

                try
                {
                    // Language is always taken from Settings. The token is taken only when
                    // Settings.Token has content; otherwise the loaded value is kept.
                    var settings = SettingsConnector.LoadSettings(unicorn);
                    settings.Language = Settings.Language;
                    if (TextUtils.HasContent(Settings.Token))
                    {
                        settings.Token = Settings.Token;
                    }
                    SettingsConnector.SaveSettings(unicorn, nameof(ucDatabaseInitPage), settings);
                    Log.Info("Saved database token");
                }
                catch (Exception exception)
                {
                    Log.Error("Could not save database token to settings: {0}", exception.Message);
                    Log.Error(exception);
                }
            }
            catch (Exception exception)
            {
                Log.Error("Could not fill unicorn Database: {0}", exception.Message);
                Log.Error(exception);
            }

            try
            {
                Log.Info("Fill licence Database");
                var licence = new DatabaseConnector(Settings.LicenceMasterLogin);
                ExceptionUtils.Retry((count) =>
                {
                    Log.Info("Connecting licence database (attemp {0})", count);
                }, RetryCount, WaitTime);

                ((BackgroundWorker)sender).ReportProgress(95);

                // Runs the licence script from resources with the licence login.
                Fill(licence, "licence", Resources.licence);
            }
            catch (Exception exception)
            {
                Log.Error("Could not fill licence Database: {0}", exception.Message);
                Log.Error(exception);
            }
        }

        /// <summary>
        /// Runs the whole script in one Execute call. Errors are logged and swallowed, so callers
        /// cannot tell whether it succeeded; name only labels the log lines.
        /// </summary>
        private static void Fill(DatabaseConnector connector, string name, string sql)
        {
            Log.Info("Start creating {0} table", name);
            try
            {
                connector.Execute(sql);
            }
            catch (Exception exception)
            {
                Log.Error("Could not execute sql statement: {0}", exception.Message);
                Log.Error(exception);
            }
        }

        /// <summary>
        /// Enter sets picIsUser from non-emptiness alone, bypassing the checks in
        /// txtUser_TextChanged, then clicks Start when both ticks show. startButton_Click repeats
        /// the password and reserved-word checks but not the digit, space, punctuation or sa
        /// checks.
        /// </summary>
        private void txtUser_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                picIsUser.Visible = txtUser.Text.Trim().Length > 0;
                if (picIsUser.Visible && picIsPass.Visible)
                {
                    startButton.Enabled = true;
                    startButton_Click(sender, e);
                }
                else
                {
                    startButton.Enabled = false;
                }
            }
        }

        private void txtPass_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                // Enter sets picIsPass from non-emptiness alone; checkPassword in
                // startButton_Click still applies.
                picIsPass.Visible = txtPass.Text.Trim().Length > 0;
                if (picIsUser.Visible && picIsPass.Visible)
                {
                    startButton.Enabled = true;
                    startButton_Click(sender, e);
                }
                else
                {
                    startButton.Enabled = false;
                }
            }
            else // if there is only one key press, when not enter
            {
                // KeyDown fires before the key changes the text, so this checks the previous text.
                // txtPass_TextChanged checks again after the change.
                if (checkPassword(txtUser.Text, txtPass.Text))
                {
                    picIsPass.Visible = true;
                    picMissPass.Visible = false;
                }
                else
                {
                    picIsPass.Visible = false;
                    picMissPass.Visible = true;
                }
            }
        }

        /// <summary>
        /// Disposes the designer container when disposing. The base class disposes the child
        /// controls in Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the controls, wires the text, key and worker events, and sets
        /// captions through Translator. startButton starts disabled and both workers report
        /// progress. picMissUser and picMissPass start visible at nearly the same spot as picIsUser
        /// and picIsPass, which start hidden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ucDatabaseInitPage));
            this.simpleLabelItem1 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleLabelItem2 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.simpleLabelItem3 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.lblDBHosting = new System.Windows.Forms.Label();
            this.lblCreateTable = new System.Windows.Forms.Label();
            this.lblHost = new System.Windows.Forms.Label();
            this.lblPass = new System.Windows.Forms.Label();
            this.txtPass = new DevExpress.XtraEditors.TextEdit();
            this.txtUser = new DevExpress.XtraEditors.TextEdit();
            this.lblInstallDB = new System.Windows.Forms.Label();
            this.pBCreate = new DevExpress.XtraEditors.ProgressBarControl();
            this.startButton = new DevExpress.XtraEditors.SimpleButton();
            this.backgroundWorker1 = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorker2 = new System.ComponentModel.BackgroundWorker();
            this.picLoginWait = new DevExpress.XtraEditors.PictureEdit();
            this.picIsPass = new DevExpress.XtraEditors.PictureEdit();
            this.picIsUser = new DevExpress.XtraEditors.PictureEdit();
            this.picMissPass = new DevExpress.XtraEditors.PictureEdit();
            this.picMissUser = new DevExpress.XtraEditors.PictureEdit();
            this.picLoginSuccess = new DevExpress.XtraEditors.PictureEdit();
            this.picCreateTableSuccess = new DevExpress.XtraEditors.PictureEdit();
            this.picCreateTabel = new DevExpress.XtraEditors.PictureEdit();
            this.picLogin = new DevExpress.XtraEditors.PictureEdit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPass.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBCreate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLoginWait.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picIsPass.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picIsUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMissPass.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMissUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLoginSuccess.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCreateTableSuccess.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCreateTabel.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLogin.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // simpleLabelItem1
            // 
            this.simpleLabelItem1.AllowHotTrack = false;
            this.simpleLabelItem1.AppearanceItemCaption.Font = new System.Drawing.Font("Segoe UI Semibold", 15.75F, System.Drawing.FontStyle.Bold);
            this.simpleLabelItem1.AppearanceItemCaption.Options.UseFont = true;
            this.simpleLabelItem1.CustomizationFormText = "Options:";
            this.simpleLabelItem1.Location = new System.Drawing.Point(0, 0);
            this.simpleLabelItem1.Name = "simpleLabelItem1";
            this.simpleLabelItem1.Size = new System.Drawing.Size(860, 40);
            this.simpleLabelItem1.Text = Translator.GetText("txtOptions") + ":";
            this.simpleLabelItem1.TextSize = new System.Drawing.Size(171, 30);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 500);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(860, 10);
            this.emptySpaceItem1.Text = "emptySpaceItem1";
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.AppearanceItemCaption.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.layoutControlItem2.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.layoutControlItem2.CustomizationFormText = "layoutControlItem2";
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 80);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(80, 80, 80, 80);
            this.layoutControlItem2.Size = new System.Drawing.Size(860, 210);
            this.layoutControlItem2.Text = Translator.GetText("txtInstallationFolder") + ":";
            this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Right;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(171, 25);
            this.layoutControlItem2.TextToControlDistance = 5;
            this.layoutControlItem2.TrimClientAreaToControl = false;
            // 
            // simpleLabelItem2
            // 
            this.simpleLabelItem2.AllowHotTrack = false;
            this.simpleLabelItem2.AppearanceItemCaption.Font = new System.Drawing.Font("Segoe UI Semibold", 15.75F, System.Drawing.FontStyle.Bold);
            this.simpleLabelItem2.AppearanceItemCaption.Options.UseFont = true;
            this.simpleLabelItem2.CustomizationFormText = "Options:";
            this.simpleLabelItem2.Location = new System.Drawing.Point(0, 40);
            this.simpleLabelItem2.Name = "simpleLabelItem1";
            this.simpleLabelItem2.Size = new System.Drawing.Size(860, 40);
            this.simpleLabelItem2.Text = Translator.GetText("txtOptions") + ":";
            this.simpleLabelItem2.TextSize = new System.Drawing.Size(171, 30);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.CustomizationFormText = "emptySpaceItem1";
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 250);
            this.emptySpaceItem2.Name = "emptySpaceItem1";
            this.emptySpaceItem2.Size = new System.Drawing.Size(780, 52);
            this.emptySpaceItem2.Text = "emptySpaceItem1";
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.AppearanceItemCaption.Font = new System.Drawing.Font("Segoe UI", 14F);
            this.layoutControlItem1.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItem1.ControlAlignment = System.Drawing.ContentAlignment.TopCenter;
            this.layoutControlItem1.CustomizationFormText = "layoutControlItem2";
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 290);
            this.layoutControlItem1.Name = "layoutControlItem2";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(80, 80, 80, 80);
            this.layoutControlItem1.Size = new System.Drawing.Size(860, 210);
            this.layoutControlItem1.Text = Translator.GetText("txtInstallationFolder") + ":";
            this.layoutControlItem1.TextLocation = DevExpress.Utils.Locations.Right;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(171, 25);
            this.layoutControlItem1.TextToControlDistance = 5;
            this.layoutControlItem1.TrimClientAreaToControl = false;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = "layoutControlGroup1";
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2,
            this.simpleLabelItem1,
            this.simpleLabelItem2,
            this.emptySpaceItem1,
            this.layoutControlItem1});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(40, 40, 0, 40);
            this.layoutControlGroup1.Size = new System.Drawing.Size(860, 510);
            this.layoutControlGroup1.Text = "Root";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // simpleLabelItem3
            // 
            this.simpleLabelItem3.AllowHotTrack = false;
            this.simpleLabelItem3.AppearanceItemCaption.Font = new System.Drawing.Font("Segoe UI Semibold", 15.75F, System.Drawing.FontStyle.Bold);
            this.simpleLabelItem3.AppearanceItemCaption.Options.UseFont = true;
            this.simpleLabelItem3.CustomizationFormText = "Options:";
            this.simpleLabelItem3.Location = new System.Drawing.Point(0, 0);
            this.simpleLabelItem3.Name = "simpleLabelItem1";
            this.simpleLabelItem3.Size = new System.Drawing.Size(780, 34);
            this.simpleLabelItem3.Text = Translator.GetText("txtOptions") + ":";
            this.simpleLabelItem3.TextSize = new System.Drawing.Size(171, 30);
            // 
            // lblDBHosting
            // 
            this.lblDBHosting.AutoSize = true;
            this.lblDBHosting.Font = new System.Drawing.Font("Segoe UI Semibold", 15.75F, System.Drawing.FontStyle.Bold);
            this.lblDBHosting.Location = new System.Drawing.Point(38, 8);
            this.lblDBHosting.Name = "lblDBHosting";
            this.lblDBHosting.Size = new System.Drawing.Size(117, 30);
            this.lblDBHosting.TabIndex = 2;
            this.lblDBHosting.Text = Translator.GetText("txtDatabase");
            // 
            // lblCreateTable
            // 
            this.lblCreateTable.AutoSize = true;
            this.lblCreateTable.Location = new System.Drawing.Point(43, 42);
            this.lblCreateTable.Name = "lblCreateTable";
            this.lblCreateTable.Size = new System.Drawing.Size(155, 13);
            this.lblCreateTable.TabIndex = 18;
            this.lblCreateTable.Text = Translator.GetText("txtCreateUserAndTables");
            // 
            // lblHost
            // 
            this.lblHost.AutoSize = true;
            this.lblHost.Location = new System.Drawing.Point(126, 87);
            this.lblHost.Name = "lblHost";
            this.lblHost.Size = new System.Drawing.Size(54, 13);
            this.lblHost.TabIndex = 13;
            this.lblHost.Text = Translator.GetText("txtUser") + ":";
            // 
            // lblPass
            // 
            this.lblPass.AutoSize = true;
            this.lblPass.Location = new System.Drawing.Point(125, 129);
            this.lblPass.Name = "lblPass";
            this.lblPass.Size = new System.Drawing.Size(55, 13);
            this.lblPass.TabIndex = 15;
            this.lblPass.Text = Translator.GetText("txtPasswort") + ":";
            // 
            // txtPass
            // 
            this.txtPass.EditValue = "";
            this.txtPass.Location = new System.Drawing.Point(210, 126);
            this.txtPass.Name = "txtPass";
            this.txtPass.Properties.PasswordChar = '*';
            this.txtPass.Properties.UseSystemPasswordChar = true;
            this.txtPass.Size = new System.Drawing.Size(317, 20);
            this.txtPass.TabIndex = 17;
            this.txtPass.TextChanged += new System.EventHandler(this.txtPass_TextChanged);
            this.txtPass.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtPass_KeyDown);
            // 
            // txtUser
            // 
            this.txtUser.EditValue = "";
            this.txtUser.Location = new System.Drawing.Point(210, 84);
            this.txtUser.Name = "txtUser";
            this.txtUser.Size = new System.Drawing.Size(317, 20);
            this.txtUser.TabIndex = 12;
            this.txtUser.TextChanged += new System.EventHandler(this.txtUser_TextChanged);
            this.txtUser.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtUser_KeyDown);
            // 
            // lblInstallDB
            // 
            this.lblInstallDB.AutoSize = true;
            this.lblInstallDB.Location = new System.Drawing.Point(125, 174);
            this.lblInstallDB.Name = "lblInstallDB";
            this.lblInstallDB.Size = new System.Drawing.Size(88, 13);
            this.lblInstallDB.TabIndex = 8;
            this.lblInstallDB.Text = Translator.GetText("txtCreateTables");
            // 
            // pBCreate
            // 
            this.pBCreate.Location = new System.Drawing.Point(128, 200);
            this.pBCreate.Name = "pBCreate";
            this.pBCreate.Size = new System.Drawing.Size(729, 33);
            this.pBCreate.TabIndex = 7;
            // 
            // startButton
            // 
            this.startButton.Enabled = false;
            this.startButton.Location = new System.Drawing.Point(128, 285);
            this.startButton.Name = "startButton";
            this.startButton.Size = new System.Drawing.Size(110, 28);
            this.startButton.TabIndex = 5;
            this.startButton.Text = Translator.GetText("txtStart");
            this.startButton.Click += new System.EventHandler(this.startButton_Click);
            // 
            // backgroundWorker1
            // 
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            // 
            // backgroundWorker2
            // 
            this.backgroundWorker2.WorkerReportsProgress = true;
            this.backgroundWorker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorker2_DoWork);
            this.backgroundWorker2.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.backgroundWorker2_ProgressChanged);
            this.backgroundWorker2.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorker2_RunWorkerCompleted);
            // 
            // picLoginWait
            // 
            this.picLoginWait.EditValue = global::Draderel.Installer.Properties.Resources.wait;
            this.picLoginWait.Location = new System.Drawing.Point(55, 100);
            this.picLoginWait.Name = "picLoginWait";
            this.picLoginWait.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picLoginWait.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.picLoginWait.Size = new System.Drawing.Size(39, 34);
            this.picLoginWait.TabIndex = 24;
            this.picLoginWait.Visible = false;
            // 
            // picIsPass
            // 
            this.picIsPass.EditValue = resources.GetObject("picIsPass.EditValue");
            this.picIsPass.Location = new System.Drawing.Point(533, 122);
            this.picIsPass.Name = "picIsPass";
            this.picIsPass.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picIsPass.Size = new System.Drawing.Size(26, 24);
            this.picIsPass.TabIndex = 23;
            this.picIsPass.Visible = false;
            // 
            // picIsUser
            // 
            this.picIsUser.EditValue = resources.GetObject("picIsUser.EditValue");
            this.picIsUser.Location = new System.Drawing.Point(533, 82);
            this.picIsUser.Name = "picIsUser";
            this.picIsUser.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picIsUser.Size = new System.Drawing.Size(26, 24);
            this.picIsUser.TabIndex = 22;
            this.picIsUser.Visible = false;
            // 
            // picMissPass
            // 
            this.picMissPass.EditValue = resources.GetObject("picMissPass.EditValue");
            this.picMissPass.Location = new System.Drawing.Point(530, 123);
            this.picMissPass.Name = "picMissPass";
            this.picMissPass.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picMissPass.Size = new System.Drawing.Size(26, 24);
            this.picMissPass.TabIndex = 21;
            // 
            // picMissUser
            // 
            this.picMissUser.EditValue = resources.GetObject("picMissUser.EditValue");
            this.picMissUser.Location = new System.Drawing.Point(530, 82);
            this.picMissUser.Name = "picMissUser";
            this.picMissUser.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picMissUser.Size = new System.Drawing.Size(26, 24);
            this.picMissUser.TabIndex = 20;
            // 
            // picLoginSuccess
            // 
            this.picLoginSuccess.EditValue = resources.GetObject("picLoginSuccess.EditValue");
            this.picLoginSuccess.Location = new System.Drawing.Point(43, 87);
            this.picLoginSuccess.Name = "picLoginSuccess";
            this.picLoginSuccess.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picLoginSuccess.Size = new System.Drawing.Size(60, 59);
            this.picLoginSuccess.TabIndex = 19;
            this.picLoginSuccess.Visible = false;
            // 
            // picCreateTableSuccess
            // 
            this.picCreateTableSuccess.EditValue = resources.GetObject("picCreateTableSuccess.EditValue");
            this.picCreateTableSuccess.Location = new System.Drawing.Point(43, 189);
            this.picCreateTableSuccess.Name = "picCreateTableSuccess";
            this.picCreateTableSuccess.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picCreateTableSuccess.Size = new System.Drawing.Size(60, 59);
            this.picCreateTableSuccess.TabIndex = 11;
            this.picCreateTableSuccess.Visible = false;
            // 
            // picCreateTabel
            // 
            this.picCreateTabel.EditValue = resources.GetObject("picCreateTabel.EditValue");
            this.picCreateTabel.Location = new System.Drawing.Point(43, 189);
            this.picCreateTabel.Name = "picCreateTabel";
            this.picCreateTabel.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picCreateTabel.Size = new System.Drawing.Size(60, 59);
            this.picCreateTabel.TabIndex = 9;
            // 
            // picLogin
            // 
            this.picLogin.EditValue = resources.GetObject("picLogin.EditValue");
            this.picLogin.Location = new System.Drawing.Point(43, 87);
            this.picLogin.Name = "picLogin";
            this.picLogin.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.picLogin.Size = new System.Drawing.Size(60, 59);
            this.picLogin.TabIndex = 6;
            // 
            // ucDatabaseInitPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.picLoginWait);
            this.Controls.Add(this.picIsPass);
            this.Controls.Add(this.picIsUser);
            this.Controls.Add(this.picMissPass);
            this.Controls.Add(this.picMissUser);
            this.Controls.Add(this.picLoginSuccess);
            this.Controls.Add(this.lblCreateTable);
            this.Controls.Add(this.txtPass);
            this.Controls.Add(this.lblPass);
            this.Controls.Add(this.lblHost);
            this.Controls.Add(this.txtUser);
            this.Controls.Add(this.picCreateTableSuccess);
            this.Controls.Add(this.picCreateTabel);
            this.Controls.Add(this.lblInstallDB);
            this.Controls.Add(this.pBCreate);
            this.Controls.Add(this.picLogin);
            this.Controls.Add(this.startButton);
            this.Controls.Add(this.lblDBHosting);
            this.Name = "ucDatabaseInitPage";
            this.Size = new System.Drawing.Size(860, 400);
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPass.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBCreate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLoginWait.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picIsPass.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picIsUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMissPass.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picMissUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLoginSuccess.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCreateTableSuccess.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCreateTabel.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picLogin.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
