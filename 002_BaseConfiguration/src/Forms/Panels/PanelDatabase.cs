/*
 * Runs a wizard step that checks the SQL Server connection and then makes sure two databases exist
 * and are usable, doing the slow work on two BackgroundWorker instances so the UI thread stays
 * free. Each worker has no fixed handlers: a handler pair is attached just before RunWorkerAsync
 * and detached in its own completion handler, so each run executes only the step that started it.
 * Worker threads reach the log box and progress bar only through WriteRtbEntry, SetPbMarquee and
 * SetPbStep, which marshal onto the UI thread. Every database step opens its own DatabaseConnector
 * from GetMasterLogin and turns exceptions into a false result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;


using MySql.Data.MySqlClient;

using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Unicorn;
using Draderel.Utils;

namespace BaseConfiguration.Forms.Panels
{
    /// <summary>
    /// Wizard step that checks the database server connection before the user may continue.
    /// Becoming visible starts a check of the stored credentials on _connectionBgw. If that fails, the
    /// credential panel is shown and the same worker checks what was typed in. After either check
    /// succeeds, _databasesBgw makes sure LICENCE and then DRADEREL exist and are not suspect. btnNext is
    /// enabled only when both succeed.
    /// </summary>
    public class PanelDatabase : PanelBase
    {
        #region Constants and Fields

        /// <summary>
        /// Name of the second database handled; DoUnicornDbWork checks it only after
        /// DoLicenceDbWork has run.
        /// </summary>
        private const string DB_NAME_DRADEREL = "DRADEREL";

        /// <summary>
        /// Name of the first database handled; it is always checked before DB_NAME_DRADEREL.
        /// </summary>
        private const string DB_NAME_LICENCE = "LICENCE";

        private IContainer components;

        private Label lblHead;

        private Button btnNext;

        private RichTextBox rtbDatabase;

        private Label lblPbInfo;

        private ProgressBar pbDatabase;

        private Panel pnlSqlInformation;

        private Label lblPass;

        private Label lblUser;

        private Label lblHost;

        private Label lblInfo;

        private TextBox txbPass;

        private TextBox txbUser;

        private TextBox txbHost;

        private Button btnDbNext;

        private Label lblCredentialsInvalid;

        /// <summary>
        /// Shared by the stored-credential check and the typed-in credential check; only one
        /// handler pair may be attached at a time, or one RunWorkerAsync would run both checks.
        /// </summary>
        private readonly BackgroundWorker _connectionBgw = new BackgroundWorker();

        /// <summary>
        /// Reports progress, so the order of ReportProgress values in DoLicenceDbWork and
        /// DoUnicornDbWork sets how the bar moves.
        /// </summary>
        private readonly BackgroundWorker _databasesBgw = new BackgroundWorker();

        #endregion Constants and Fields

        #region Constructors and Destructors

        public PanelDatabase()
        {
            // If InitializeComponent throws, the error is written to the console and a message box
            // is shown, and the panel is left as far as it was built.
            try
            {
                InitializeComponent();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                Draderel.Common.Utils.ExceptionUtils.DoCatched(() => MessageBox.Show(string.Format(Properties.Resources.Es_gab_ein_Problem_beim_Erzeugen_von, "PanelDatabase")), false, Draderel.Common.Logging.Log.LogLevel.Error);
            }
        }

        #endregion Constructors and Destructors

        #region Properties

        /// <summary>
        /// Position of this step in the main form's checkbox list; BtnNext_Click marks that entry
        /// checked.
        /// </summary>
        public override int _checkBoxListIndex => 2;
        public static string PanelName => nameof(PanelDatabase);

        #endregion Properties

        #region Methods

        private void ConnectionBgw_DoWork_CheckRegistry(object sender, DoWorkEventArgs e)
        {
            // Marquee mode is used because the connection attempt gives no progress of its own.
            SetPbMarquee(true);
            // The bool stored here is cast back in ConnectionBgw_RunWorkerCompleted_CheckRegistry.
            e.Result = DoesRegistryEntryExist();
            SetPbMarquee(false);
        }
        
        private void ConnectionBgw_RunWorkerCompleted_CheckRegistry(object sender, RunWorkerCompletedEventArgs e)
        {
            // Detached first so that the next RunWorkerAsync on _connectionBgw runs only the
            // handlers attached for it.
            _connectionBgw.DoWork -= ConnectionBgw_DoWork_CheckRegistry;
            _connectionBgw.RunWorkerCompleted -= ConnectionBgw_RunWorkerCompleted_CheckRegistry;

            // connection worked
            if ((bool)e.Result)
            {
                // The bar starts at 10, below the first database progress value of 20.
                SetPbStep(10);
                _databasesBgw.DoWork += DatabasesBgw_DoWork;
                _databasesBgw.ProgressChanged += DatabasesBgw_ProgressChanged;
                _databasesBgw.RunWorkerCompleted += DatabasesBgw_RunWorkerCompleted;
                _databasesBgw.WorkerReportsProgress = true;
                _databasesBgw.RunWorkerAsync();

                return;
            }

            // The credential panel covers the area of the bar and the log, so both are hidden;
            // btnDbNext stays disabled until HandleTextChanged sees all three fields filled.
            WriteRtbEntry("Please fill out sql credential information");
            pnlSqlInformation.Visible = true;
            btnDbNext.Enabled = false;
            pbDatabase.Visible = false;
            rtbDatabase.Visible = false;
        }

        private void ConnectionBgw_DoWork_CheckManualSqlInstanceReachable(object sender, DoWorkEventArgs e)
        {
            try
            {
                // This runs on the worker thread, and the text boxes are read here, after
                // btnDbNext_Click has hidden the credential panel.
                SetPbMarquee(true);

                WriteRtbEntry("Try to connect to sql instance with user credentials");
                // The timeouts are kept short so that a wrong host fails quickly instead of
                // blocking the wizard.
                var sqlInstance = new DatabaseConnection(new MasterLogin { User = txbUser.Text.Trim(), Password = txbPass.Text.Trim(), Instance = txbHost.Text.Trim(), CommandTimeout = 5, ConnectionTimeout = 5 });
                // A plain SqlConnection is opened and closed again only to prove that the instance
                // and login are reachable.
                var dbConn = new SqlConnection(sqlInstance.GetConnectionString(false));
                try
                {
                    dbConn.Open();
                    dbConn.Close();
                    WriteRtbEntry("Connection successfully established to database");
                    e.Result = true;
                }
                catch (Exception ex)
                {
                    WriteRtbEntry($"These are not valid sql credentials or sql instance is offline ({ex.Message.WithFallback("unknown exception", false)})");
                    e.Result = false;
                }

                SetPbMarquee(false);
            }
            catch (Exception ex)
            {
                // The outer catch handles failures before Open, such as building the login or the
                // connection string, and gives the same false result as a failed open.
                WriteRtbEntry($"These are not valid sql credentials or sql instance is offline ({ex.Message.WithFallback("unknown exception", false)})");
                e.Result = false;

                SetPbMarquee(false);
            }
        }

        private void ConnectionBgw_RunWorkerCompleted_CheckManualSqlInstanceReachable(object sender, RunWorkerCompletedEventArgs e)
        {
            // Detached so that a retry from btnDbNext_Click does not run this handler twice.
            _connectionBgw.DoWork -= ConnectionBgw_DoWork_CheckManualSqlInstanceReachable;
            _connectionBgw.RunWorkerCompleted -= ConnectionBgw_RunWorkerCompleted_CheckManualSqlInstanceReachable;

            // connection worked
            if ((bool)e.Result)
            {
                SetPbStep(10);
                // Credentials are saved before _databasesBgw starts, because every later step builds its
                // login through GetMasterLogin from LicenceLogin and UnicornLogin, not from the
                // text boxes.
                SafeCredentialsToRegistry();
                _databasesBgw.DoWork += DatabasesBgw_DoWork;
                _databasesBgw.ProgressChanged += DatabasesBgw_ProgressChanged;
                _databasesBgw.RunWorkerCompleted += DatabasesBgw_RunWorkerCompleted;
                _databasesBgw.WorkerReportsProgress = true;
                _databasesBgw.RunWorkerAsync();

                return;
            }

            WriteRtbEntry("Please fill out sql credential information");
            pnlSqlInformation.Visible = true;
            btnDbNext.Enabled = false;
            // Unlike the first failure path, this also shows the red notice; HandleTextChanged
            // hides it again once all three fields have content.
            lblCredentialsInvalid.Visible = true;
            pbDatabase.Visible = false;
            rtbDatabase.Visible = false;
        }

        private void DatabasesBgw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Both database steps always run, even when the first fails, and either one failing
            // makes the result false.
            e.Result = true;

            if (DoLicenceDbWork() == false)
            {
                e.Result = false;
            }

            if (DoUnicornDbWork() == false)
            {
                e.Result = false;
            }
        }
        
        private void DatabasesBgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Values passed to ReportProgress must stay within the bar's range, which the designer
            // leaves at the default 0 to 100.
            SetPbStep(e.ProgressPercentage);
        }

        private void DatabasesBgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _databasesBgw.DoWork -= DatabasesBgw_DoWork;
            _databasesBgw.ProgressChanged -= DatabasesBgw_ProgressChanged;
            _databasesBgw.RunWorkerCompleted -= DatabasesBgw_RunWorkerCompleted;

            // On false nothing changes, so btnNext stays disabled and the log shows which step
            // failed.
            if ((bool)e.Result)
            {
                WriteRtbEntry("=====");
                WriteRtbEntry("All is fine, please continue now on the next panel");
                SetPbStep(100);
                btnNext.Enabled = true;
            }
        }

        /// <summary>
        /// Progress values for the four outcomes: exists and not suspect gives 20, 30; exists and
        /// repaired gives 20, 30, 40; exists and not repairable gives 20, 30, 40 and false; missing
        /// gives 20, then 30 whether CreateLicenceDb succeeds or not.
        /// </summary>
        private bool DoLicenceDbWork()
        {
            if (DoesLicenceDbExist())
            {
                _databasesBgw.ReportProgress(20);

                // A failed suspect check counts as suspect, so any error there leads on to a
                // repair attempt.
                if (IsLicenceDbSuspect() == false)
                {
                    _databasesBgw.ReportProgress(30);
                    return true;
                }

                _databasesBgw.ReportProgress(30);
                if (RepairLicenceDb())
                {
                    _databasesBgw.ReportProgress(40);
                    return true;
                }

                _databasesBgw.ReportProgress(40);
                return false;
            }

            _databasesBgw.ReportProgress(20);
            if (CreateLicenceDb())
            {
                _databasesBgw.ReportProgress(30);
                return true;
            }

            _databasesBgw.ReportProgress(30);
            return false;
        }

        /// <summary>
        /// Same decision tree as DoLicenceDbWork, shifted to 70, 80 and 90. For example, a healthy
        /// LICENCE and a missing DRADEREL that is then created give 20, 30, 70, 80, and the
        /// completion handler sets 100.
        /// </summary>
        private bool DoUnicornDbWork()
        {
            if (DoesDraderelDbExist())
            {
                _databasesBgw.ReportProgress(70);

                if (IsDraderelDbSuspect() == false)
                {
                    _databasesBgw.ReportProgress(80);
                    return true;
                }

                _databasesBgw.ReportProgress(80);
                if (RepairDraderelDb())
                {
                    _databasesBgw.ReportProgress(90);
                    return true;
                }

                _databasesBgw.ReportProgress(90);
                return false;
            }

            _databasesBgw.ReportProgress(70);
            if (CreateDraderelDb())
            {
                _databasesBgw.ReportProgress(80);
                return true;
            }

            _databasesBgw.ReportProgress(80);
            return false;
        }

        private bool DoesRegistryEntryExist()
        {
            try
            {
                WriteRtbEntry("Check if there is old registry entry from unicorn with sql connection information");
                using (var connector = new DatabaseConnector(GetMasterLogin()))
                {
                    WriteRtbEntry("Registry entry exists");
                    WriteRtbEntry("Try to connect to database");
                    connector.Execute("SELECT @@version");
                    WriteRtbEntry("Connection successfully established to database");
                    return true;
                }
            }
            catch (KeyNotFoundException)
            {
                WriteRtbEntry("There is no valid sql connection information in the registry");
                return false;
            }
            catch (Exception ex)
            {
                WriteRtbEntry($"There is no valid sql connection information in the registry ({ex.Message.WithFallback("unknown exception", false)})");
                return HandleException(ex);
            }
        }

        private bool DoesLicenceDbExist()
        {
            try
            {
                using (var connector = new DatabaseConnector(GetMasterLogin()))
                {
                    // The connector is disposed when DoesDbExis returns, so each existence check
                    // uses its own connection.
                    return DoesDbExis(connector, DB_NAME_LICENCE);
                }
            }
            catch (KeyNotFoundException)
            {
                return false;
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
        }

        private bool DoesDraderelDbExist()
        {
            try
            {
                using (var connector = new DatabaseConnector(GetMasterLogin()))
                {
                    return DoesDbExis(connector, DB_NAME_DRADEREL);
                }
            }
            catch (KeyNotFoundException)
            {
                return false;
            }
            catch (Exception ex)
            {
                return HandleException(ex);
            }
        }

        /// <summary>
        /// Returns true only when the query returns exactly 1; 0 or any other value means not
        /// found.
        /// </summary>
        private bool DoesDbExis(DatabaseConnector connector, string databaseName)
        {
            try
            {
                WriteRtbEntry($"Check if {databaseName} exists");
                var result = connector.Execute<int>(GenerateDbExistQuery(databaseName), 0);
                // Any nonzero result is logged as existing, while only 1 returns true.
                WriteRtbEntry($"{databaseName} does{(result == 0 ? " not" : string.Empty)} exist");

                return result == 1;
            }
            catch (KeyNotFoundException)
            {
                WriteRtbEntry($"{databaseName} does not exist");
                return false;
            }
            catch (Exception ex)
            {
                WriteRtbEntry($"{databaseName} does not exist");
                return HandleException(ex);
            }
        }

        private string GenerateDbExistQuery(string databaseName)
        {
            // The name is matched both as stored and as it looks in brackets, so "LICENCE" and
            // "[LICENCE]" both find the database.
            return $@"
            DECLARE @dbname nvarchar(128)
            SET @dbname = N'{databaseName}'

            IF(EXISTS(SELECT name FROM master.dbo.sysdatabases WHERE('[' + name + ']' = @dbname OR name = @dbname)))
                SELECT 1
            ELSE
                SELECT 0
            ";
        }

        /// <summary>
        /// Both branches return false. A message or inner message containing one of the listed
        /// words is treated as an expected connection failure and is not written to the console;
        /// any other exception is.
        /// </summary>
        private bool HandleException(Exception ex)
        {
            var timeOutIdentifier = new[] { "timeout", "gefunden", "zugegriffen", "offline", "wrong" };

            // The inner message is looked at only when the outer message is null, because
            // ContainsAny on a non-null message always gives a bool and ends the ?? chain.
            if (ex.Message?.ContainsAny(timeOutIdentifier, StringComparison.OrdinalIgnoreCase)
                ?? ex.InnerException?.Message?.ContainsAny(timeOutIdentifier, StringComparison.OrdinalIgnoreCase)
                ?? false)
            {
                return false;
            }

            Console.WriteLine(ex);

            return false;
        }

        private bool IsLicenceDbSuspect()
        {
            try
            {
                using (var connector = new DatabaseConnector(GetMasterLogin()))
                {
                    return IsDbSuspect(connector, DB_NAME_LICENCE);
                }
            }
            catch (Exception ex)
            {
                // Any error is reported as suspect, which sends DoLicenceDbWork into
                // RepairLicenceDb instead of passing the database as healthy.
                Console.WriteLine(ex);
                return true;
            }
        }

        private bool IsDraderelDbSuspect()
        {
            try
            {
                using (var connector = new DatabaseConnector(GetMasterLogin()))
                {
                    return IsDbSuspect(connector, DB_NAME_DRADEREL);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return true;
            }
        }

        private bool IsDbSuspect(DatabaseConnector connector, string databaseName)
        {
            try
            {
                WriteRtbEntry($"Check if {databaseName} is suspect");
                var result = connector.Execute<int>(GenerateDbIsSuspectQuery(databaseName), 0);
                WriteRtbEntry($"{databaseName} is {(result == 0 ? "not" : string.Empty)} suspect");

                // Only a result of exactly 1 counts as suspect.
                return result == 1;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                WriteRtbEntry($"{databaseName} is suspect");
                return true;
            }
        }

        private string GenerateDbIsSuspectQuery(string databaseName)
        {
            // Unlike the existence query, this reads sys.databases, because it needs state_desc.
            return $@"
                DECLARE @dbname nvarchar(128)
                SET @dbname = N'{databaseName}'

                IF(EXISTS(SELECT name FROM sys.databases WHERE(('[' + name + ']' = @dbname OR name = @dbname) AND state_desc='SUSPECT')))
                    SELECT 1
                ELSE
                    SELECT 0
                ";
        }

        private bool RepairLicenceDb()
        {
            try
            {
                using (var connector = new DatabaseConnector(GetMasterLogin()))
                {
                    return RepairDb(connector, DB_NAME_LICENCE);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return false;
            }
        }

        private bool RepairDraderelDb()
        {
            try
            {
                using (var connector = new DatabaseConnector(GetMasterLogin()))
                {
                    return RepairDb(connector, DB_NAME_DRADEREL);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                return false;
            }
        }

        /// <summary>
        /// Success is judged only by checking the suspect state again on the same connector after
        /// the repair script has run, not by the script finishing.
        /// </summary>
        private bool RepairDb(DatabaseConnector connector, string databaseName)
        {
            try
            {
                WriteRtbEntry($"Try to repair {databaseName}");
                connector.Execute(GenerateDbRepairQuery(databaseName));

                var suspect = IsDbSuspect(connector, databaseName);

                WriteRtbEntry($"{databaseName} {(suspect ? "could not automatically be" : "successfully")} repaired");
                return suspect == false;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                WriteRtbEntry($"{databaseName} could not automatically be repaired");
                return false;
            }
        }

        private string GenerateDbRepairQuery(string databaseName)
        {
            // The script puts the database in EMERGENCY and SINGLE_USER so that DBCC CHECKDB with
            // REPAIR_ALLOW_DATA_LOSS may run, checks it again from inside the database, then sets
            // MULTI_USER. Repair may drop damaged data.
            return $@"
                USE master;  
                ALTER DATABASE [{databaseName}] SET EMERGENCY;      
                ALTER DATABASE [{databaseName}] SET SINGLE_USER;   
                DBCC CHECKDB ([{databaseName}], REPAIR_ALLOW_DATA_LOSS) WITH NO_INFOMSGS;  
                USE [{databaseName}]; 
                DBCC CHECKDB WITH NO_INFOMSGS;  
                USE master; 
                ALTER DATABASE [{databaseName}] SET MULTI_USER;
                ";
        }

        private bool CreateLicenceDb()
        {
            return CreateDb(DB_NAME_LICENCE);
        }

        private bool CreateDraderelDb()
        {
            return CreateDb(DB_NAME_DRADEREL);
        }

        private bool CreateDb(string databaseName)
        {
            try
            {
                using (var connector = new DatabaseConnector(GetMasterLogin()))
                {
                    WriteRtbEntry($"Try to create {databaseName}");
                    connector.Execute(GenerateCreateDbQuery(databaseName));
                    // Creation is confirmed with the same existence query and connector, not taken
                    // from the CREATE statement.
                    var success = DoesDbExis(connector, databaseName);
                    WriteRtbEntry($"{databaseName} {(success ? "successfully" : "could not automatically be")} created");

                    return success;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                WriteRtbEntry($"{databaseName} could not automatically be created");
                return false;
            }
        }

        private string GenerateCreateDbQuery(string databaseName)
        {
            return $@"CREATE DATABASE [{databaseName}]";
        }

        /// <summary>
        /// Built fresh on each call from the stored logins: the password comes from LicenceLogin
        /// and the instance from UnicornLogin, both with 5 for the command and connection timeouts.
        /// </summary>
        private MasterLogin GetMasterLogin()
        {
            return new MasterLogin { ConnectionTimeout = 5, CommandTimeout = 5, Password = new LicenceLogin().Password, Instance = new UnicornLogin().Instance };
        }

        private void SafeCredentialsToRegistry()
        {
            WriteRtbEntry("Safe credentials to registry");

            // Both logins are keyed by this instance name, the same one used for the
            // InstallationPath value below.
            var instanceName = UnicornInstance.InstanceName;
            var host = txbHost.Text.Trim();
            var user = txbUser.Text.Trim();
            var pass = txbPass.Text.Trim();

            WriteRtbEntry("Host: " + host);
            WriteRtbEntry("User: " + user);
            // The password is logged only as one asterisk per character, so its length is the only
            // thing shown.
            WriteRtbEntry("Pass: " + System.Text.RegularExpressions.Regex.Replace(pass, ".", "*"));
            WriteRtbEntry("Instanz: " + instanceName);
            WriteRtbEntry("Pfad: " + UnicornEnvironment.LocalPath);

            // The two login objects take the same host, user and password, and GetMasterLogin
            // later reads from them.
            var unicornLogin = new UnicornLogin(instanceName, true) { User = user, Password = pass, Instance = host };
            var licenceLogin = new LicenceLogin(instanceName, true) { User = user, Password = pass, Instance = host };

            RegistryAccess.Get(instanceName, true)["InstallationPath"] = UnicornEnvironment.LocalPath;
        }

        public override void Panel_VisibleChanged(object sender, EventArgs e)
        {
            base.Panel_VisibleChanged(sender, e);

            // The check runs only when the panel becomes visible, not when it is hidden, and
            // btnNext is disabled first so the user cannot go on until
            // DatabasesBgw_RunWorkerCompleted enables it.
            if (Visible)
            {
                btnNext.Enabled = false;
                pnlSqlInformation.Visible = false;
                _connectionBgw.DoWork += ConnectionBgw_DoWork_CheckRegistry;
                _connectionBgw.RunWorkerCompleted += ConnectionBgw_RunWorkerCompleted_CheckRegistry;
                _connectionBgw.WorkerReportsProgress = true;
                _connectionBgw.RunWorkerAsync();
            }
        }

        private void WriteRtbEntry(string text)
        {
            // Worker threads call in here; Invoke is synchronous, so the log lines keep the order
            // in which they were written.
            if (rtbDatabase.InvokeRequired)
            {
                rtbDatabase.Invoke(new Action<string>(WriteRtbEntry), new object[] { text });
                return;
            }

            var leadingStr = string.Empty;
            // A line break is added only when the box already has text, so the first entry has no
            // blank line above it.
            if (rtbDatabase.Text.HasContent(false))
            {
                leadingStr = Environment.NewLine;
            }

            // Each line gets a timestamp with milliseconds, for example "[14:03:07.215] Check if
            // LICENCE exists".
            var str = $"[{DateTime.Now:HH:mm:ss.fff}] {text}";

            rtbDatabase.AppendText(leadingStr + str);
            rtbDatabase.ScrollToCaret();
        }

        private void SetPbMarquee(bool enabled = true)
        {
            if (pbDatabase.InvokeRequired)
            {
                pbDatabase.Invoke(new Action<bool>(SetPbMarquee), enabled);
                return;
            }

            if (enabled)
            {
                // Visual styles are turned on because the marquee animation of a WinForms
                // ProgressBar only shows with them.
                Application.EnableVisualStyles();
                pbDatabase.Style = ProgressBarStyle.Marquee;
                pbDatabase.MarqueeAnimationSpeed = 30;
            }
            else
            {
                pbDatabase.Style = ProgressBarStyle.Continuous;
                pbDatabase.MarqueeAnimationSpeed = 0;
            }
        }

        private void SetPbStep(int step)
        {
            if (pbDatabase.InvokeRequired)
            {
                pbDatabase.Invoke(new Action<int>(SetPbStep), step);
                return;
            }

            // Any running marquee is stopped first, so that a set value is visible right away.
            pbDatabase.Style = ProgressBarStyle.Continuous;
            pbDatabase.MarqueeAnimationSpeed = 0;

            // Value must lie between the bar's Minimum and Maximum, which are 0 and 100 here, or
            // the ProgressBar throws.
            pbDatabase.Value = step;
        }

        public override void BtnNext_Click(object sender, EventArgs e)
        {
            // The step is marked done before switching, so the main form's checklist shows it
            // checked when PanelTables appears.
            this.mainForm.SetCheckboxState(_checkBoxListIndex, CheckState.Checked);
            this.mainForm.SwitchPanel(PanelTables.PanelName);
        }

        /// <summary>
        /// Restores the log and progress bar that the failed check hid, then reruns the check on
        /// _connectionBgw against the entered values.
        /// </summary>
        private void btnDbNext_Click(object sender, EventArgs e)
        {
            pnlSqlInformation.Visible = false;
            pbDatabase.Visible = true;
            rtbDatabase.Visible = true;
            // These handlers are detached again in
            // ConnectionBgw_RunWorkerCompleted_CheckManualSqlInstanceReachable, so every click
            // attaches exactly one pair.
            _connectionBgw.DoWork += ConnectionBgw_DoWork_CheckManualSqlInstanceReachable;
            _connectionBgw.RunWorkerCompleted += ConnectionBgw_RunWorkerCompleted_CheckManualSqlInstanceReachable;
            _connectionBgw.WorkerReportsProgress = true;
            _connectionBgw.RunWorkerAsync();
        }

        private void txbHost_TextChanged(object sender, EventArgs e)
        {
            HandleTextChanged();
        }

        private void txbUser_TextChanged(object sender, EventArgs e)
        {
            HandleTextChanged();
        }

        private void txbPass_TextChanged(object sender, EventArgs e)
        {
            HandleTextChanged();
        }

        private void HandleTextChanged()
        {
            // All three fields need content before a check can start; emptying any one of them
            // disables btnDbNext again.
            btnDbNext.Enabled = txbHost.Text.HasContent(false) && txbUser.Text.HasContent(false) && txbPass.Text.HasContent(false);
            // The notice is hidden only once the user has filled all three fields again, not on
            // the first keystroke.
            if (lblCredentialsInvalid.Visible && btnDbNext.Enabled)
            {
                lblCredentialsInvalid.Visible = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the panel. pnlSqlInformation starts hidden and overlaps the progress bar and
        /// log, which is why the failure paths hide those two when they show it. btnNext is enabled
        /// here but disabled again each time the panel becomes visible.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(PanelDatabase));
            this.lblHead = new System.Windows.Forms.Label();
            this.btnNext = new System.Windows.Forms.Button();
            this.rtbDatabase = new System.Windows.Forms.RichTextBox();
            this.lblPbInfo = new System.Windows.Forms.Label();
            this.pbDatabase = new System.Windows.Forms.ProgressBar();
            this.pnlSqlInformation = new System.Windows.Forms.Panel();
            this.lblCredentialsInvalid = new System.Windows.Forms.Label();
            this.btnDbNext = new System.Windows.Forms.Button();
            this.lblPass = new System.Windows.Forms.Label();
            this.lblUser = new System.Windows.Forms.Label();
            this.lblHost = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.txbPass = new System.Windows.Forms.TextBox();
            this.txbUser = new System.Windows.Forms.TextBox();
            this.txbHost = new System.Windows.Forms.TextBox();
            this.pnlSqlInformation.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblHead
            // 
            this.lblHead.AutoSize = true;
            this.lblHead.Location = new System.Drawing.Point(29, 33);
            this.lblHead.Name = "lblHead";
            this.lblHead.Size = new System.Drawing.Size(60, 13);
            this.lblHead.TabIndex = 0;
            this.lblHead.Text = "Datenbank";
            // 
            // btnNext
            // 
            this.btnNext.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNext.Location = new System.Drawing.Point(468, 257);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(75, 23);
            this.btnNext.TabIndex = 1;
            this.btnNext.Text = "Weiter";
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.BtnNext_Click);
            // 
            // rtbDatabase
            // 
            this.rtbDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbDatabase.Location = new System.Drawing.Point(32, 122);
            this.rtbDatabase.Name = "rtbDatabase";
            this.rtbDatabase.Size = new System.Drawing.Size(511, 113);
            this.rtbDatabase.TabIndex = 7;
            this.rtbDatabase.Text = "";
            // 
            // lblPbInfo
            // 
            this.lblPbInfo.AutoSize = true;
            this.lblPbInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPbInfo.Location = new System.Drawing.Point(30, 93);
            this.lblPbInfo.Name = "lblPbInfo";
            this.lblPbInfo.Size = new System.Drawing.Size(14, 12);
            this.lblPbInfo.TabIndex = 6;
            this.lblPbInfo.Text = "...";
            // 
            // pbDatabase
            // 
            this.pbDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbDatabase.Location = new System.Drawing.Point(32, 67);
            this.pbDatabase.Name = "pbDatabase";
            this.pbDatabase.Size = new System.Drawing.Size(511, 23);
            this.pbDatabase.TabIndex = 5;
            // 
            // pnlSqlInformation
            // 
            this.pnlSqlInformation.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlSqlInformation.Controls.Add(this.lblCredentialsInvalid);
            this.pnlSqlInformation.Controls.Add(this.btnDbNext);
            this.pnlSqlInformation.Controls.Add(this.lblPass);
            this.pnlSqlInformation.Controls.Add(this.lblUser);
            this.pnlSqlInformation.Controls.Add(this.lblHost);
            this.pnlSqlInformation.Controls.Add(this.lblInfo);
            this.pnlSqlInformation.Controls.Add(this.txbPass);
            this.pnlSqlInformation.Controls.Add(this.txbUser);
            this.pnlSqlInformation.Controls.Add(this.txbHost);
            this.pnlSqlInformation.Location = new System.Drawing.Point(17, 67);
            this.pnlSqlInformation.Name = "pnlSqlInformation";
            this.pnlSqlInformation.Size = new System.Drawing.Size(540, 184);
            this.pnlSqlInformation.TabIndex = 8;
            this.pnlSqlInformation.Visible = false;
            // 
            // lblCredentialsInvalid
            // 
            this.lblCredentialsInvalid.AutoSize = true;
            this.lblCredentialsInvalid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCredentialsInvalid.ForeColor = System.Drawing.Color.Red;
            this.lblCredentialsInvalid.Location = new System.Drawing.Point(12, 166);
            this.lblCredentialsInvalid.Name = "lblCredentialsInvalid";
            this.lblCredentialsInvalid.Size = new System.Drawing.Size(461, 13);
            this.lblCredentialsInvalid.TabIndex = 9;
            this.lblCredentialsInvalid.Text = "Die Zugangsdaten waren nicht gültig oder die SQL Instance ist nicht erreichbar.";
            this.lblCredentialsInvalid.Visible = false;
            // 
            // btnDbNext
            // 
            this.btnDbNext.Location = new System.Drawing.Point(451, 122);
            this.btnDbNext.Name = "btnDbNext";
            this.btnDbNext.Size = new System.Drawing.Size(75, 23);
            this.btnDbNext.TabIndex = 7;
            this.btnDbNext.Text = "Weiter";
            this.btnDbNext.UseVisualStyleBackColor = true;
            this.btnDbNext.Click += new System.EventHandler(this.btnDbNext_Click);
            // 
            // lblPass
            // 
            this.lblPass.AutoSize = true;
            this.lblPass.Location = new System.Drawing.Point(12, 127);
            this.lblPass.Name = "lblPass";
            this.lblPass.Size = new System.Drawing.Size(53, 13);
            this.lblPass.TabIndex = 6;
            this.lblPass.Text = "Passwort:";
            // 
            // lblUser
            // 
            this.lblUser.AutoSize = true;
            this.lblUser.Location = new System.Drawing.Point(12, 101);
            this.lblUser.Name = "lblUser";
            this.lblUser.Size = new System.Drawing.Size(52, 13);
            this.lblUser.TabIndex = 5;
            this.lblUser.Text = "Benutzer:";
            // 
            // lblHost
            // 
            this.lblHost.AutoSize = true;
            this.lblHost.Location = new System.Drawing.Point(12, 75);
            this.lblHost.Name = "lblHost";
            this.lblHost.Size = new System.Drawing.Size(32, 13);
            this.lblHost.TabIndex = 4;
            this.lblHost.Text = "Host:";
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(12, 13);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(372, 39);
            this.lblInfo.TabIndex = 3;
            this.lblInfo.Text = resources.GetString("lblInfo.Text");
            // 
            // txbPass
            // 
            this.txbPass.Location = new System.Drawing.Point(70, 124);
            this.txbPass.Name = "txbPass";
            this.txbPass.Size = new System.Drawing.Size(249, 20);
            this.txbPass.TabIndex = 2;
            this.txbPass.TextChanged += new System.EventHandler(this.txbPass_TextChanged);
            // 
            // txbUser
            // 
            this.txbUser.Location = new System.Drawing.Point(70, 98);
            this.txbUser.Name = "txbUser";
            this.txbUser.Size = new System.Drawing.Size(249, 20);
            this.txbUser.TabIndex = 1;
            this.txbUser.TextChanged += new System.EventHandler(this.txbUser_TextChanged);
            // 
            // txbHost
            // 
            this.txbHost.Location = new System.Drawing.Point(70, 72);
            this.txbHost.Name = "txbHost";
            this.txbHost.Size = new System.Drawing.Size(249, 20);
            this.txbHost.TabIndex = 0;
            this.txbHost.TextChanged += new System.EventHandler(this.txbHost_TextChanged);
            // 
            // PanelDatabase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlSqlInformation);
            this.Controls.Add(this.rtbDatabase);
            this.Controls.Add(this.lblPbInfo);
            this.Controls.Add(this.pbDatabase);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.lblHead);
            this.Name = "PanelDatabase";
            this.Size = new System.Drawing.Size(560, 300);
            this.VisibleChanged += new System.EventHandler(this.Panel_VisibleChanged);
            this.pnlSqlInformation.ResumeLayout(false);
            this.pnlSqlInformation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Methods
    }
}
