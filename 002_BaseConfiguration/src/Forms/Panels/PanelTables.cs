/*
 * Runs the table-setup step of the configuration wizard on a BackgroundWorker. When the panel
 * becomes visible, it installs the licence and draderel SQL scripts, seeds default rows, then
 * checks both databases against their mapped types and repairs what the check reports. Script text
 * comes from Resources strings, which a line scanner cuts into single statements: each starts at a
 * CREATE or IF NOT EXISTS header and ends at a line holding ");" or "];". Every step logs through
 * WriteRtbEntry and moves the progress bar, both marshalled to the UI thread, and Next is enabled
 * only when creation and seeding report success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using BaseConfiguration.Properties;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Database.Views;
using Draderel.Common.Database.Unicorn;
using Draderel.Common.Utils;
using Draderel.Utils;

namespace BaseConfiguration.Forms.Panels
{
    /// <summary>
    /// Wizard panel that owns the worker, the log box and the progress bar for the database setup
    /// step; mainForm and the Next/visibility hooks come from PanelBase.
    /// </summary>
    public class PanelTables : PanelBase
    {
        /// <summary>
        /// Milliseconds the worker thread sleeps after setting a progress value, so each step stays
        /// on the bar for half a second before the next marquee phase.
        /// </summary>
        private const int PROGRESSBAR_WAITTIME = 500;

        /// <summary>
        /// Designer container; InitializeComponent never assigns it, so it stays null and Dispose
        /// skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Label lblHead;
        private Button btnNext;
        /// <summary>
        /// Log output: WriteRtbEntry appends one timestamped line per entry here.
        /// </summary>
        private RichTextBox rtbTables;
        private Label lblPbInfo;
        /// <summary>
        /// Progress bar with the designer default range of 0 to 100; the values set in this class
        /// run 10, 20, 30, 40, 50, 60, 70, 80, 90 and 100.
        /// </summary>
        private ProgressBar pbTables;

        /// <summary>
        /// One worker for the whole panel; its handlers are attached on each show and detached on
        /// completion, so each run has exactly one subscription.
        /// </summary>
        private readonly BackgroundWorker _createTablesBgw = new BackgroundWorker();

        /// <summary>
        /// Position of this panel in the main form's checkbox list; BtnNext_Click ticks this entry.
        /// </summary>
        public override int _checkBoxListIndex => 3;

        /// <summary>
        /// The class name serves as the key that mainForm.SwitchPanel uses to find this panel.
        /// </summary>
        public static string PanelName => typeof(PanelTables).Name;

        public PanelTables()
        {
            // A failure while building the controls does not throw out of the constructor; it is
            // written to the console and shown in a message box instead.
            try
            {
                InitializeComponent();
            }
            catch (Exception exce)
            {
                Console.WriteLine(exce);
                ExceptionUtils.DoCatched(() => MessageBox.Show(string.Format(Resources.Es_gab_ein_Problem_beim_Erzeugen_von, "PanelTables")));
            }
        }

        #region backgroundworker one

        /// <summary>
        /// Runs on the worker thread: create, then seed, then check and repair, in that fixed order
        /// because seeding and the check need the tables to exist.
        /// </summary>
        private void CreateTablesBgw_DoWork(object sender, DoWorkEventArgs e)
        {
            SetPbMarquee();

            // CreateTabels stops at its first failing script but still returns here, so FillTables
            // and CheckDbScheme run even after a failed create.
            e.Result = CreateTabels();

            // A seeding failure can turn a true result into false, but a successful seed never
            // turns a failed create back into true.
            if (!FillTables())
            {
                e.Result = false;
            }

            // The consistency check and repair never change e.Result; their problems only show up
            // in the log.
            CheckDbScheme();

            SetPbMarquee(false);
        }

        /// <summary>
        /// Both dictionaries start empty, so a check that throws reports a count of 0 and repairs
        /// nothing for that database.
        /// </summary>
        private void CheckDbScheme()
        {
            var licenceErrors = new Dictionary<Type, List<string>>();
            var unicornErrors = new Dictionary<Type, List<string>>();

            try
            {
                WriteRtbEntry("Check licence database consistency");
                using (var db = new DatabaseConnector(new LicenceLogin()))
                {
                    // Only the ULicence mapping is checked against the licence database.
                    licenceErrors = db.CheckConsistencyOf(typeof(ULicence));
                }
            }
            catch (Exception e)
            {
                WriteRtbEntry("Error on check consistency of licence db: " + e.Message);
            }

            try
            {
                WriteRtbEntry("Check unicorn database consistency");
                using (var db = new DatabaseConnector(new UnicornLogin()))
                {
                    // Every other mapped type is checked against the unicorn database, leaving out
                    // ULicence (checked above) and VWaitingTasks.
                    unicornErrors = db.CheckConsistencyExcept(typeof(ULicence), typeof(VWaitingTasks));
                }
            }
            catch (Exception e)
            {
                WriteRtbEntry("Error on check consistency of unicorn db: " + e.Message);
            }

            SetPbMarquee();
            Thread.Sleep(PROGRESSBAR_WAITTIME);

            // Count is the number of types with entries, not the number of columns; one type with
            // three missing columns counts as 1.
            WriteRtbEntry($"Found {licenceErrors.Count} missing columns on licence db");
            WriteRtbEntry($"Found {unicornErrors.Count} missing columns on unicorn db");

            // The licence database is repaired first, then the unicorn one, with a progress step
            // of 80 between them and 90 after.
            if (licenceErrors.Count > 0)
            {
                WriteRtbEntry("Now repairing licence db");
                UpdateDatabase(licenceErrors);
            }

            SetPbMarquee(false);
            SetPbStep(80);
            Thread.Sleep(PROGRESSBAR_WAITTIME);
            SetPbMarquee();

            if (unicornErrors.Count > 0)
            {
                WriteRtbEntry("Now repairing unicorn db");
                UpdateDatabase(unicornErrors);
            }

            SetPbMarquee(false);
            SetPbStep(90);
            Thread.Sleep(PROGRESSBAR_WAITTIME);
        }

        /// <summary>
        /// Each key is a mapped type and each value holds its "missing column" messages. A table
        /// that exists gets one ALTER TABLE per column, and a view that exists is dropped and its
        /// CREATE block run again. A type whose object is missing gets its whole CREATE block run.
        /// </summary>
        private void UpdateDatabase(Dictionary<Type, List<string>> unicornErrors)
        {
            // Tokens handed to RemoveStrings for each message in a value list; the remainder is
            // taken as the column name to look up in the CREATE block.
            var removations = new[] { "Column", "not found", "\"", " " };

            // The parameter holds either database's results; the login for each type is chosen
            // further down from the type's full name.
            foreach (var kv in unicornErrors)
            {
                var type = kv.Key;
                if (type == null)
                    continue;

                if (type.Name.IsNullOrEmpty())
                    continue;

                var columns = kv.Value;
                if (columns == null)
                    continue;

                // A leading 'U' on the type name maps to a 't' prefix: ULicence becomes tLicence,
                // while VWaitingTasks stays as is and is then treated as a view.
                var tableName = type.Name[0] == 'U' ? $"t{type.Name.Substring(1)}" : type.Name;
                // Any derived name starting with V or v counts as a view; names rewritten from 'U'
                // start with 't' and so never do.
                var isView = tableName.StartsWith("V", StringComparison.OrdinalIgnoreCase);

                WriteRtbEntry("Try adding missing column on " + (isView ? "view" : "table") + ": " + tableName);

                // Only the draderel, licence and view scripts are searched, so procedures and
                // triggers are never found here.
                var sqlForRepairing = GetSqlForRepairing();
                // GetSqlForRepairing is rebuilt for every type, and the resulting text is searched
                // from its first line each time.
                if (sqlForRepairing.IsNullOrEmpty())
                {
                    WriteRtbEntry("No create statement found, continue with next column");
                    continue;
                }

                // Finds the first block whose header names this object, either directly or with
                // the draderel_ prefix, matching case-insensitively. The block then collects the
                // lines after that header up to and including the first one holding ");" or "];".
                var found = false;
                var create = string.Empty;
                using (var reader = new StringReader(sqlForRepairing))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (found)
                        {
                            create += line + "\r\n";
                            // The header line itself is never tested for a terminator, so a block
                            // always runs at least to the next line that holds one.
                            if (line.Contains(");"))
                                break;
                            if (line.Contains("];"))
                                break;
                        }
                        else
                        {
                            var lineUpper = line.ToUpper();

                            if (lineUpper.Contains((@"CREATE TABLE """ + tableName + @"""").ToUpper()) ||
                                lineUpper.Contains((@"CREATE VIEW """ + tableName + @"""").ToUpper()) ||
                                lineUpper.Contains(("IF NOT EXISTS (SELECT * FROM SYSOBJECTS WITH (NOLOCK) WHERE NAME = '" + tableName + "'").ToUpper()) ||
                                lineUpper.Contains(("IF NOT EXISTS (SELECT * FROM SYSOBJECTS  WITH (NOLOCK) WHERE NAME = '" + tableName + "'").ToUpper()) ||
                                lineUpper.Contains(("IF NOT EXISTS (SELECT * FROM SYSOBJECTS WITH (NOLOCK) WHERE NAME = 'DRADEREL_" + tableName + "'").ToUpper()) ||
                                lineUpper.Contains(("IF NOT EXISTS (SELECT * FROM SYSOBJECTS  WITH (NOLOCK) WHERE NAME = 'DRADEREL_" + tableName + "'").ToUpper()))
                            {
                                found = true;
                                create = line + "\r\n";
                            }
                        }
                    }
                }

                // No header matched, so there is nothing to run for this type; an unterminated
                // block at the end of the text still counts as found.
                if (create.IsNullOrEmpty())
                {
                    WriteRtbEntry("Couldn't build query");
                    continue;
                }

                // The user comes from MasterLogin, while password, database and instance are
                // copied from the licence or unicorn login. The choice depends on whether the
                // type's namespace-qualified name contains "Licence".
                var login = new MasterLogin();
                if (kv.Key.FullName.HasContent() && kv.Key.FullName.Contains("Licence"))
                {
                    var licLogin = new LicenceLogin();
                    login.Password = licLogin.Password;
                    login.Database = licLogin.Database;
                    login.Instance = licLogin.Instance;
                }
                else
                {
                    var unicornLogin = new UnicornLogin();
                    login.Password = unicornLogin.Password;
                    login.Database = unicornLogin.Database;
                    login.Instance = unicornLogin.Instance;
                }
                
                using (var db = new DatabaseConnector(login))
                {
                    // Each entry must contain '!', because the name is the text before the first
                    // one; Distinct folds the several entries one object can have.
                    var existingTables = db.GetTableInfos().Select(x => x.Substring(0, x.IndexOf('!'))).Distinct().ToList();
                    // This is a case-sensitive match on the plain name or the name with the
                    // "draderel_" prefix.
                    if (existingTables.Contains(tableName) || existingTables.Contains("draderel_" + tableName))
                    {
                        WriteRtbEntry($"Table / view / trigger / procedure / function already exists: " + tableName.ToUpper());

                        // An existing object with an empty message list only gets this note; a
                        // view is still recreated below, and a table gets no ALTER.
                        if (kv.Value != null && kv.Value.Count == 0)
                        {
                            WriteRtbEntry("No missed column found - all is fine!");
                        }

                        // Views cannot take added columns, so the whole view is dropped and
                        // recreated from its CREATE block, under whichever name exists.
                        if (isView)
                        {
                            var viewName = existingTables.Contains(tableName) ? tableName : "draderel_" + tableName;
                            try
                            {
                                WriteRtbEntry("Recreate view " + viewName);
                                db.Execute("DROP VIEW " + viewName + ";");
                                db.Execute(@create);
                            }
                            catch (Exception e)
                            {
                                WriteRtbEntry("Error on executing query(\"" + create + "\"): (" + (e.Message).WithFallback("unknown exception") + ")");
                            }
                            // A failed drop or create is only logged, and the loop moves on to the
                            // next type.
                            continue;
                        }

                        // Each missing column becomes its own ALTER TABLE, and a failure on one
                        // column does not stop the others.
                        foreach (var column in columns)
                        {
                            var columnName = column.RemoveStrings(removations);
                            if (columnName.IsNullOrEmpty())
                                continue;

                            WriteRtbEntry("missing column found: " + columnName);
                            WriteRtbEntry("Query is " + create);
                            var columnQuery = String.Empty;
                            // The first block line containing the column name, compared
                            // case-insensitively, is used as the column definition; that can be
                            // the header line if the name appears there.
                            using (var reader = new StringReader(create))
                            {
                                string line;
                                while ((line = reader.ReadLine()) != null)
                                {
                                    WriteRtbEntry("Check line for missing column: " + line);
                                    if (line.ToUpper().Contains(columnName.ToUpper()))
                                    {
                                        WriteRtbEntry("Found column");
                                        columnQuery = "ALTER TABLE " + tableName + " ADD " + line;
                                        WriteRtbEntry("ColumnQuery is: " + columnQuery);
                                        break;
                                    }
                                }
                            }

                            if (columnQuery.IsNullOrEmpty())
                            {
                                WriteRtbEntry("ColumnQuery is empty!");
                                continue;
                            }

                            // Example: the line   "cName" NVARCHAR(50) NULL,  becomes ALTER TABLE
                            // tTask ADD "cName" NVARCHAR(50) NULL; after trimming spaces, dropping
                            // the trailing comma and adding a semicolon.
                            columnQuery = columnQuery.Trim().TrimEnd(',');
                            columnQuery += ";";

                            try
                            {
                                WriteRtbEntry("Add column " + columnName + " to table " + tableName);
                                WriteRtbEntry("Try execute: " + columnQuery);
                                db.Execute(columnQuery);
                            }
                            catch (Exception e)
                            {
                                WriteRtbEntry("Error on executing query(\"" + columnQuery + "\"): (" + (e.Message).WithFallback("unknown exception") + ")");
                            }
                        }
                    }
                    else
                    {
                        // Neither the plain nor the draderel_ name exists, so the whole CREATE
                        // block runs, and the listed columns come with it.
                        WriteRtbEntry($"Table / view / trigger / procedure / function is missing: " + tableName.ToUpper());
                        try
                        {
                            db.Execute(@create);
                        }
                        catch (Exception e)
                        {
                            WriteRtbEntry("Error on executing query(\"" + create + "\"): (" + (e.Message).WithFallback("unknown exception") + ")");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Joins the draderel, licence and view scripts with blank lines in between, so the last
        /// line of one script never merges with the first line of the next.
        /// </summary>
        public static string GetSqlForRepairing()
        {
            var queries = string.Empty;
            queries += Resources.draderel + "\r\n";
            queries += "\r\n" + Resources.licence + "\r\n";
            queries += "\r\n" + Resources.draderelView;

            return queries;
        }

        /// <summary>
        /// Seeds the rows the later wizard steps read. Every insert is guarded by IF NOT EXISTS, so
        /// a rerun adds no duplicates, and a failing insert is noted but does not stop the ones
        /// after it.
        /// </summary>
        private bool FillTables()
        {
            var success = true;

            try
            {
                using (var db = new DatabaseConnector(new LicenceLogin()))
                {
                    SetPbMarquee();

                    // Adds a tLicence row only when the table has no rows at all.
                    var query = @"
                    IF NOT EXISTS (SELECT * FROM tLicence)
                        BEGIN
                            INSERT INTO tLicence(cLicenceKey) VALUES('')
                    END";
                    if (!ExecuteQuery(db, query))
                    {
                        success = false;
                    }

                    SetPbMarquee(false);
                    SetPbStep(60);
                    Thread.Sleep(PROGRESSBAR_WAITTIME);
                }
            }
            catch (Exception e)
            {
                // A connection error on the licence database skips its seed but still lets the
                // unicorn seeds run below.
                WriteRtbEntry("Error on filling tables (DB: LICENCE): (" + (e.Message).WithFallback("unknown exception") + ")");
                success = false;
            }

            try
            {
                using (var db = new DatabaseConnector(new UnicornLogin()))
                {
                    SetPbMarquee();
                    // Each of the four settings rows in tEinstellungen is inserted only when its
                    // group and key pair is absent, so values already stored are never
                    // overwritten.
                    var query = @"
                    IF NOT EXISTS (SELECT * FROM tEinstellungen WHERE cGroup = 'Settings' AND cKey = 'LoginUser')
                        BEGIN
                            INSERT INTO tEinstellungen (cGroup, cKey, cValue) VALUES ('Settings', 'LoginUser', 'DEFAULT_LOGIN_USER_HASH')
                        END";
                    if (!ExecuteQuery(db, query))
                    {
                        success = false;
                    }

                    query = @"
                    IF NOT EXISTS (SELECT * FROM tEinstellungen WHERE cGroup = 'Settings' AND cKey = 'LoginPass')
                        BEGIN
                            INSERT INTO tEinstellungen (cGroup, cKey, cValue) VALUES ('Settings', 'LoginPass', 'DEFAULT_LOGIN_PASS_HASH')
                        END";
                    if (!ExecuteQuery(db, query))
                    {
                        success = false;
                    }

                    query = @"
                    IF NOT EXISTS (SELECT * FROM tEinstellungen WHERE cGroup = 'Settings' AND cKey = 'InitialConfigDone')
                        BEGIN
                            INSERT INTO tEinstellungen (cGroup, cKey, cValue) VALUES ('Settings', 'InitialConfigDone', 'False')
                        END";
                    if (!ExecuteQuery(db, query))
                    {
                        success = false;
                    }

                    query = @"
                    IF NOT EXISTS (SELECT * FROM tEinstellungen WHERE cGroup = 'Settings' AND cKey = 'InitialUpdateDone')
                        BEGIN
                            INSERT INTO tEinstellungen (cGroup, cKey, cValue) VALUES ('Settings', 'InitialUpdateDone', 'False')
                        END";
                    if (!ExecuteQuery(db, query))
                    {
                        success = false;
                    }

                    SetPbMarquee(false);
                    SetPbStep(70);
                    Thread.Sleep(PROGRESSBAR_WAITTIME);
                }
            }
            catch (Exception e)
            {
                WriteRtbEntry("Error on filling tables (DB: DRADEREL): (" + (e.Message).WithFallback("unknown exception") + ")");
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Runs on the UI thread once DoWork ends. The handlers are detached first, so the next
        /// show of the panel attaches them again without doubling.
        /// </summary>
        private void CreateTablesBgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            _createTablesBgw.DoWork -= CreateTablesBgw_DoWork;
            _createTablesBgw.RunWorkerCompleted -= CreateTablesBgw_RunWorkerCompleted;

            // When DoWork threw, e.Result must not be read, because it would rethrow; the error is
            // logged and Next stays disabled.
            if (e.Error != null)
            {
                WriteRtbEntry("Error on creating tables: (" + (e.Error.Message).WithFallback("unknown exception") + ")");
                return;
            }

            // A false result leaves the bar where it stopped and Next disabled, without a further
            // log line; the earlier entries name the failure.
            if ((bool)e.Result)
            {
                WriteRtbEntry("All is fine, please continue now on the next panel");
                SetPbStep(100);
                btnNext.Enabled = true;
            }
        }

        #endregion

        /// <summary>
        /// Licence tables install first. Draderel tables come next, then views, procedures and
        /// triggers, which can depend on the tables. The first failing script stops the rest.
        /// </summary>
        private bool CreateTabels()
        {
            try
            {
                // The licence connection is disposed before the unicorn connection opens, and each
                // progress step ends the marquee before the next one starts.
                using (var db = new DatabaseConnector(new LicenceLogin()))
                {
                    WriteRtbEntry("Install LICENCE tables");
                    if (!ExecuteQueries(db, Resources.licence))
                    {
                        return false;
                    }
                }

                SetPbMarquee(false);
                SetPbStep(10);
                Thread.Sleep(PROGRESSBAR_WAITTIME);
                SetPbMarquee();

                using (var db = new DatabaseConnector(new UnicornLogin()))
                {
                    WriteRtbEntry("Install DRADEREL tables");
                    if (!ExecuteQueries(db, Resources.draderel))
                    {
                        return false;
                    }

                    SetPbMarquee(false);
                    SetPbStep(20);
                    Thread.Sleep(PROGRESSBAR_WAITTIME);
                    SetPbMarquee();

                    WriteRtbEntry("Install DRADEREL views");
                    if (!ExecuteQueries(db, Resources.draderelView))
                    {
                        return false;
                    }

                    SetPbMarquee(false);
                    SetPbStep(30);
                    Thread.Sleep(PROGRESSBAR_WAITTIME);
                    SetPbMarquee();

                    WriteRtbEntry("Install DRADEREL procedures");
                    if (!ExecuteQueries(db, Resources.unicornProcedure))
                    {
                        return false;
                    }

                    SetPbMarquee(false);
                    SetPbStep(40);
                    Thread.Sleep(PROGRESSBAR_WAITTIME);
                    SetPbMarquee();

                    WriteRtbEntry("Install DRADEREL triggers");
                    if (!ExecuteQueries(db, Resources.draderelTrigger))
                    {
                        return false;
                    }

                    SetPbMarquee(false);
                    // No sleep follows step 50; FillTables restarts the marquee right away.
                    SetPbStep(50);                
                }
            }
            catch (System.Collections.Generic.KeyNotFoundException)
            {
                WriteRtbEntry("There is no valid sql connection information in the registry");
                return false;
            }
            catch (Exception e)
            {
                WriteRtbEntry("Error on creating tables: (" + (e.Message).WithFallback("unknown exception") + ")");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Cuts a script into statements and runs them in order. It returns false for a script with
        /// no content or on the first failing statement, and true when no statement header is found
        /// at all.
        /// </summary>
        private bool ExecuteQueries(DatabaseConnector connector, string rawSql)
        {
            if (!rawSql.HasContent())
            {
                WriteRtbEntry("Could not get tables from raw sql - abort!");
                return false;
            }

            var found = false;
            var create = string.Empty;
            var queries = new List<string>();
            using (var reader = new StringReader(rawSql))
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    // Lines outside a block, such as GO separators or comments, are dropped. A
                    // block left open at the end of the script is discarded without a message.
                    if (found)
                    {
                        create += line + "\r\n";
                        // The header line is never tested for a terminator, so a one-line
                        // statement keeps collecting the lines that follow until one holds ");" or
                        // "];".
                        if (line.Contains(");") || line.Contains("];"))
                        {
                            queries.Add(create);
                            create = string.Empty;
                            found = false;
                        }
                    }
                    else
                    {
                        var lineUpper = line.ToUpper();

                        if (lineUpper.Contains("CREATE TABLE") || // tables
                            lineUpper.Contains("CREATE VIEW") || // views
                            lineUpper.Contains("CREATE CLUSTERED INDEX") || // indexes
                            lineUpper.Contains("CREATE NONCLUSTERED INDEX") || // indexes
                            lineUpper.Contains("IF NOT EXISTS (SELECT * FROM SYSOBJECTS WITH (NOLOCK) WHERE NAME = '") || // procs/funcs
                            lineUpper.Contains("IF NOT EXISTS (SELECT * FROM SYSOBJECTS  WITH (NOLOCK) WHERE NAME = '")) // procs/funcs
                        {
                            found = true;
                            create = line + "\r\n";
                        }
                    }
                }
            }

            if (queries.Count == 0)
                return true;
            
            WriteRtbEntry($"Found {queries.Count} queries to execute");
            return ExecuteQueries(connector, queries);
        }

        /// <summary>
        /// Runs the statements in list order, skips blank entries and stops at the first failure,
        /// so later statements never run after an error.
        /// </summary>
        private bool ExecuteQueries(DatabaseConnector connector, List<string> queries)
        {
            foreach (var query in queries)
            {
                if (!query.HasContent())
                    continue;

                if (!ExecuteQuery(connector, query))
                {
                    WriteRtbEntry("Error on executing query (\"" + query + "\")");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A missing registry entry or a failed statement counts as failure. A create of an object
        /// that exists already (error 2714) counts as executed, so the step can run again on an
        /// installed database.
        /// </summary>
        private bool ExecuteQuery(DatabaseConnector connector, string query)
        {
            try
            {
                // Only the first 100 characters, as produced by Cut, go to the log; the full text
                // is only logged by the caller on failure.
                WriteRtbEntry("Execute: " + query.Cut(100));
                connector.Execute(query);
            }
            catch (System.Collections.Generic.KeyNotFoundException)
            {
                WriteRtbEntry("There is no valid sql connection information in the registry");
                return false;
            }
            catch (Exception e)
            {
                // Only a SqlException wrapped as the inner exception is checked; if the inner
                // exception is missing or of another type, the number is null and the query fails.
                if ((e.InnerException as System.Data.SqlClient.SqlException)?.Number != 2714)
                {
                    // The inner message is preferred and the outer message used when there is no
                    // inner exception.
                    WriteRtbEntry("Error on executing query: (" + (e.InnerException?.Message).WithFallback(e.Message) + ")");
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Every time the panel becomes visible, Next is disabled and a fresh run starts.
        /// RunWorkerAsync throws InvalidOperationException if the worker is still busy.
        /// </summary>
        public override void Panel_VisibleChanged(object sender, EventArgs e)
        {
            base.Panel_VisibleChanged(sender, e);

            if (Visible)
            {
                btnNext.Enabled = false;
                _createTablesBgw.DoWork += CreateTablesBgw_DoWork;
                _createTablesBgw.RunWorkerCompleted += CreateTablesBgw_RunWorkerCompleted;
                _createTablesBgw.WorkerReportsProgress = true;
                _createTablesBgw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Callable from any thread. Invoke blocks the worker until the UI thread has appended the
        /// line, so entries keep their order.
        /// </summary>
        private void WriteRtbEntry(string text)
        {
            if (rtbTables.InvokeRequired)
            {
                rtbTables.Invoke(new Action<string>(WriteRtbEntry), text);
                return;
            }

            // A newline is added only before entries after the first, so the box never starts with
            // an empty line.
            var linenBreak = string.Empty;
            if (rtbTables.Text.HasContent())
            {
                linenBreak = Environment.NewLine;
            }

            var formattedText = $"[{DateTime.Now:HH:mm:ss.fff}] {text}";
            rtbTables.AppendText(linenBreak + formattedText);
            rtbTables.ScrollToCaret();
        }

        /// <summary>
        /// Default true starts the marquee animation; false switches back to a continuous bar with
        /// the animation stopped. Both are marshalled like WriteRtbEntry.
        /// </summary>
        private void SetPbMarquee(bool enabled = true)
        {
            if (pbTables.InvokeRequired)
            {
                pbTables.Invoke(new Action<bool>(SetPbMarquee), enabled);
                return;
            }

            if (enabled)
            {
                // Marquee style only animates with visual styles enabled, so they are switched on
                // each time the marquee starts.
                Application.EnableVisualStyles();
                pbTables.Style = ProgressBarStyle.Marquee;
                pbTables.MarqueeAnimationSpeed = 30;
            }
            else
            {
                pbTables.Style = ProgressBarStyle.Continuous;
                pbTables.MarqueeAnimationSpeed = 0;
            }
        }

        /// <summary>
        /// Always leaves marquee mode before setting Value, so the bar shows the fixed step. Values
        /// outside the bar's 0–100 range throw ArgumentOutOfRangeException.
        /// </summary>
        private void SetPbStep(int step)
        {
            if (pbTables.InvokeRequired)
            {
                pbTables.Invoke(new Action<int>(SetPbStep), step);
                return;
            }

            pbTables.Style = ProgressBarStyle.Continuous;
            pbTables.MarqueeAnimationSpeed = 0;
            pbTables.Value = step;
        }

        #region buttonNext
        /// <summary>
        /// Ticks this panel's entry in the main form's checklist and moves on to the licence panel;
        /// the button is only enabled after a successful run.
        /// </summary>
        public override void BtnNext_Click(object sender, EventArgs e)
        {
            mainForm.SetCheckboxState(_checkBoxListIndex, CheckState.Checked);
            mainForm.SwitchPanel(PanelLicence.PanelName);
        }
        #endregion

        #region Designer
        /// <summary>
        /// Disposes the designer container when it exists; the child controls belong to Controls
        /// and are disposed by the base class.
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
        /// Builds the heading, progress bar, info label, log box and Next button. It also wires
        /// Next to BtnNext_Click and VisibleChanged to Panel_VisibleChanged, which is what starts
        /// the worker.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblHead = new System.Windows.Forms.Label();
            this.btnNext = new System.Windows.Forms.Button();
            this.rtbTables = new System.Windows.Forms.RichTextBox();
            this.lblPbInfo = new System.Windows.Forms.Label();
            this.pbTables = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lblHead
            // 
            this.lblHead.AutoSize = true;
            this.lblHead.Location = new System.Drawing.Point(29, 33);
            this.lblHead.Name = "lblHead";
            this.lblHead.Size = new System.Drawing.Size(48, 13);
            this.lblHead.TabIndex = 0;
            this.lblHead.Text = "Tabellen";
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
            // rtbTables
            // 
            this.rtbTables.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbTables.Location = new System.Drawing.Point(32, 121);
            this.rtbTables.Name = "rtbTables";
            this.rtbTables.Size = new System.Drawing.Size(511, 113);
            this.rtbTables.TabIndex = 10;
            this.rtbTables.Text = "";
            // 
            // lblPbInfo
            // 
            this.lblPbInfo.AutoSize = true;
            this.lblPbInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPbInfo.Location = new System.Drawing.Point(30, 92);
            this.lblPbInfo.Name = "lblPbInfo";
            this.lblPbInfo.Size = new System.Drawing.Size(14, 12);
            this.lblPbInfo.TabIndex = 9;
            this.lblPbInfo.Text = "...";
            // 
            // pbTables
            // 
            this.pbTables.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbTables.Location = new System.Drawing.Point(32, 66);
            this.pbTables.Name = "pbTables";
            this.pbTables.Size = new System.Drawing.Size(511, 23);
            this.pbTables.TabIndex = 8;
            // 
            // PanelTables
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rtbTables);
            this.Controls.Add(this.lblPbInfo);
            this.Controls.Add(this.pbTables);
            this.Controls.Add(this.btnNext);
            this.Controls.Add(this.lblHead);
            this.Name = "PanelTables";
            this.Size = new System.Drawing.Size(560, 300);
            this.VisibleChanged += new System.EventHandler(this.Panel_VisibleChanged);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
