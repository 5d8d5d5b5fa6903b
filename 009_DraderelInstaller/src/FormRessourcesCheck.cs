/*
 * Runs a fixed sequence of system requirement checks on a borderless, top-most form. Each row
 * shows a wait, check or fail icon and, for most rows, the measured value. StartCheck starts the
 * chain in this order: framework version, operating system, resource availability, total RAM, free
 * RAM, free fixed-disk space and core count, with each stage's finish method starting the next.
 * Slow measurements run in a BackgroundWorker whose DoWork handler calls the finish method, which
 * re-enters itself on the UI thread through Invoke before touching controls. Each stage writes its
 * own success flag, and finishCheck combines all seven into CheckSuccess.
 */
using DevExpress.XtraEditors;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Common.Utils;

namespace Draderel.Installer
{
    public class FormRessourcesCheck : Form
    {

        #region Controls

        private Label lblHead;
        private Label lblNet;
        private Label lblWindows;
        private Label lblRam;
        private Label lblFreeRam;
        private Label lblHdd;
        private Label lblCpu;
        private Label lblRessources;
        private Label lblMinimum;
        private Label lblActual;
        private Label lblNetMin;
        private Label lblNetActual;
        private Label lblWindowsMin;
        private Label lblRamMin;
        private Label lblFreeRamMin;
        private Label lblHddMin;
        private Label lblCpuMin;
        private PictureBox picNetSuccess;
        private PictureBox picWindowsSuccess;
        private PictureBox picRessourcesSuccess;
        private PictureBox picRamSuccess;
        private PictureBox picFreeRamSuccess;
        private PictureBox picHddSuccess;
        private PictureBox picCpuSuccess;
        private Label lblWindowsActual;
        private Label lblRamActual;
        private Label lblFreeRamActual;
        private Label lblHddActual;
        private Label lblCpuActual;
        private PictureBox picNetFail;
        private PictureBox picWindowsFail;
        private PictureBox picRessourcesFail;
        private PictureBox picRamFail;
        private PictureBox picFreeRamFail;
        private PictureBox picHddFail;
        private PictureBox picCpuFail;
        private PictureBox picNetWait;
        private PictureBox picWindowsWait;
        private PictureBox picRessourcesWait;
        private PictureBox picRamWait;
        private PictureBox picFreeRamWait;
        private PictureBox picHddWait;
        private PictureBox picCpuWait;
        private Label lblCheckFailed;
        #endregion

        /// <summary>
        /// Win32 window class style that asks the system to draw a drop shadow behind the window;
        /// the CreateParams override below ORs it into the class style, which gives the borderless
        /// form a visible edge.
        /// </summary>
        private const int CS_DROPSHADOW = 0x20000;
        /// <summary>
        /// WinForms reads this when the window handle is created, so the added style applies for
        /// the form's whole lifetime without further calls.
        /// </summary>
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ClassStyle |= CS_DROPSHADOW;
                return cp;
            }
        }

        #region Members

        /// <summary>
        /// Each check that can block has its own BackgroundWorker. RunWorkerAsync throws on a
        /// worker that is still busy, so each worker is started at most once per run of the chain.
        /// </summary>
        private BackgroundWorker frameworkWorker = new BackgroundWorker();
        /// <summary>
        /// Success flags stay false until their stage finishes. Each check method resets its own
        /// flag before starting, so a repeated run never reuses an old result.
        /// </summary>
        private bool frameworkSuccess = false;
        /// <summary>
        /// Lowest accepted framework version, compared with Version's &gt;= operator: 4.0 itself
        /// passes, and 3.5 fails.
        /// </summary>
        private Version frameworkMin = new Version("4.0");

        /// <summary>
        /// Set only inside finishOs. There is no worker for this stage because the OS check reads
        /// Environment.OSVersion synchronously on the UI thread.
        /// </summary>
        private bool osSuccess = false;

        private BackgroundWorker ressourcesWorker = new BackgroundWorker();
        private bool ressourcesSuccess = false;

        private BackgroundWorker ramWorker = new BackgroundWorker();
        private bool ramSuccess = false;
        /// <summary>
        /// The minimums are whole gigabytes, and cpuMin is a core count. The constructor writes
        /// them into the Min labels, replacing the designer texts, and the finish methods compare
        /// the measured doubles or ints against them.
        /// </summary>
        private long ramMin = 3;

        private BackgroundWorker freeRamWorker = new BackgroundWorker();
        private bool freeRamSuccess = false;
        private long freeRamMin = 1;

        private BackgroundWorker hddWorker = new BackgroundWorker();
        private bool hddSuccess = false;
        private long hddMin = 4;

        private BackgroundWorker cpuWorker = new BackgroundWorker();
        private bool cpuSuccess = false;
        private long cpuMin = 2;

        /// <summary>
        /// Result of the whole run. It stays false until finishCheck ANDs all seven stage flags.
        /// </summary>
        public bool CheckSuccess = false;

        /// <summary>
        /// Static, so it is shared by all instances. Any StartCheck call sets it to true, and
        /// nothing in this class resets it.
        /// </summary>
        public static bool Checked = false;

        #endregion

        public FormRessourcesCheck()
        {

            try
            {
                InitializeComponent();
                InitializeLanguage();
            }
            catch (Exception e)
            {
                Log.Warning(e);
                // If building the controls or loading the translations throws, the exception is
                // logged as a warning and Close is passed to ExceptionUtils.DoCatched. Execution
                // then continues with the handler registration below.
                ExceptionUtils.DoCatched(Close, false, Log.LogLevel.Error);
            }

            #region Framework Auswertung
            // Only DoWork is wired for every worker. Results come back because the DoWork handler
            // calls the matching finish method directly; RunWorkerCompleted is not used.
            frameworkWorker.DoWork += frameworkworker_work;
            #endregion

            #region Framework min
            // The Min labels are filled from the fields, so the displayed minimums match the
            // values the checks compare against.
            lblNetMin.Text = frameworkMin.ToString();
            #endregion

            #region Ressourcen
            ressourcesWorker.DoWork += ressourcesWorker_work;
            #endregion

            #region Ram min
            ramWorker.DoWork += ramWorker_work;

            lblRamMin.Text = string.Format("{0} GB", ramMin);
            #endregion

            #region FreeRam min
            freeRamWorker.DoWork += freeRamWorker_work;

            lblFreeRamMin.Text = string.Format("{0} GB", freeRamMin);
            #endregion

            #region Hdd min
            hddWorker.DoWork += hddWorker_work;

            lblHddMin.Text = string.Format("{0} GB", hddMin);
            #endregion

            #region Cpu min
            cpuWorker.DoWork += cpuWorker_work;

            lblCpuMin.Text = cpuMin.ToString();
            #endregion
        }

        /// <summary>
        /// Replaces the designer texts with translated strings. lblNet, lblWindows and the Min and
        /// Actual value labels keep their own texts.
        /// </summary>
        private void InitializeLanguage()
        {
            lblHead.Text = Translator.GetText("txtCheckDraderelSpecs");
            lblMinimum.Text = Translator.GetText("txtMin");
            lblActual.Text = Translator.GetText("txtActual");
            lblRessources.Text = Translator.GetText("txtRessourcesCheck");
            lblRam.Text = Translator.GetText("txtRamComplete");
            lblFreeRam.Text = Translator.GetText("txtRamFree");
            lblHdd.Text = Translator.GetText("txtHddFree");
            lblCpu.Text = Translator.GetText("txtCoreCount");
            lblCheckFailed.Text = Translator.GetText("txtCheckFailed");
        }

        #region Startup

        /// <summary>
        /// Entry point of the chain. It returns as soon as the framework worker has started, so the
        /// caller regains control while the remaining stages run and finish on the UI thread.
        /// </summary>
        public void StartCheck()
        {
            Checked = true;
            checkFramework();
        }

        private void finishCheck()
        {
            // All seven flags must be true. A stage whose finish method never ran on the UI thread
            // leaves its flag false, so the run fails.
            CheckSuccess = frameworkSuccess && osSuccess && ressourcesSuccess && ramSuccess && freeRamSuccess && hddSuccess && cpuSuccess;   
            if (CheckSuccess)
            {
                Close();
                return;
            }

            // On failure the form stays open and shows the failure message and the OK button.
            lblCheckFailed.Visible = true;
            btnOk.Visible = true;

            if (!ressourcesSuccess)
            {
                // TopMost is cleared first so the message box and the opened page are not hidden
                // behind this top-most form.
                TopMost = false;
                MessageBoxUnicorn.Show(true, Translator.GetText("txtRepairRessources"));
                // Opens the repair page with the system's default handler for web addresses.
                Process.Start("http://support.example/repairressources");
            }
        }

        #endregion

        #region Close

        /// <summary>
        /// Only reachable after a failed run, because btnOk becomes visible only in finishCheck's
        /// failure branch.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region Checks

        private void checkFramework()
        {
            // Shows the wait icon, and Refresh repaints synchronously so the icon is visible
            // before the worker starts. Every check method follows this same pattern.
            picNetWait.Visible = true;
            frameworkSuccess = false;
            Refresh();
            frameworkWorker.RunWorkerAsync();
        }

        private void finishFramework(Version version)
        {
            // This method is called from the worker thread. Invoke re-runs it on the UI thread and
            // blocks the worker until that call returns, including the synchronous OS stage and
            // the start of the next worker.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() => { finishFramework(version); }));
            }
            else
            {
                picNetWait.Visible = false;
                // For example, a measured 4.8.4084 is >= 4.0 and passes, while the 0.0 fallback
                // from a failed lookup fails.
                frameworkSuccess = version >= frameworkMin;

                picNetSuccess.Visible = frameworkSuccess;
                picNetFail.Visible = !frameworkSuccess;

                lblNetActual.Text = version.ToString();
                lblNetActual.ForeColor = frameworkSuccess ? Color.Green : Color.Red;

                if (!frameworkSuccess)
                {
                    // Failing rows are emphasized by rebuilding the three labels' fonts in bold,
                    // using the row label's font name and size. The same block appears in every
                    // finish method.
                    string fontName = lblNet.Font.Name;
                    double fontSize = lblNet.Font.Size;

                    lblNet.Font = new Font(fontName, (float)fontSize, FontStyle.Bold);
                    lblNetMin.Font = new Font(fontName, (float)fontSize, FontStyle.Bold);
                    lblNetActual.Font = new Font(fontName, (float)fontSize, FontStyle.Bold);
                }

                Refresh();
                // The OS check runs next, synchronously, while still on the UI thread.
                checkOs();
            }


        }

        /// <summary>
        /// Lazily walks every key below root\subkey depth-first and yields the data of each value
        /// named search. Values on root\subkey itself are not examined, and nothing is yielded when
        /// subkey does not exist. For each child key, the method first checks that child's own
        /// values, then recurses with regSubKey as root and the child name as subkey. Each
        /// descendant is therefore checked exactly once.
        /// </summary>
        private static IEnumerable<object> SearchRegistry(RegistryKey root, string subkey, string search)
        {
            RegistryKey regSubKey = root.OpenSubKey(subkey);

            if (regSubKey == null)
            {
                yield break;
            }

            foreach (string sub in regSubKey.GetSubKeyNames())
            {
                RegistryKey regSubKeySub = regSubKey.OpenSubKey(sub);

                if (regSubKeySub != null)
                {
                    foreach (string var in regSubKeySub.GetValueNames())
                    {
                        // Value names are compared with ==, so the match is case-sensitive.
                        if (var == search)
                        {
                            yield return regSubKeySub.GetValue(var);
                        }
                    }
                }

                foreach (var val in SearchRegistry(regSubKey, sub, search))
                {
                    yield return val;
                }
            }
        }

        private void frameworkworker_work(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread. The pause delays the result by 1.5 seconds, so the
            // wait icon stays up at least that long.
            Thread.Sleep(1500);

            // Fallback used when the query throws, for example when no Version value exists and
            // Last has no element, or when a value is not a string.
            string actual = "0.0";

            try
            {
                // Distinct values are cast to string, sorted as strings, and the last one is
                // taken, with every 'v' removed. Example: '3.5.30729.4926' and '4.8.04084' give
                // '4.8.04084', which parses as 4.8.4084.
                actual = SearchRegistry(Registry.LocalMachine, @"Software\Microsoft\NET Framework Setup\NDP", "Version").GroupBy(v => v).Select(v => (string) v.Key).OrderBy(s => s).Last().Replace("v", string.Empty);
            }
            catch
            {
            }

            finishFramework(new Version(actual));
        }

        private void checkOs()
        {
            // Unlike the other checks, this one runs entirely on the UI thread, with no worker and
            // no delay.
            picWindowsWait.Visible = true;
            this.osSuccess = false;
            this.Refresh();
            finishOs(Environment.OSVersion);
        }

        private void finishOs(OperatingSystem os)
        {
            // Default display name, kept for any platform and version combination that none of the
            // branches below matches.
            string osName = "Windows 98";

            if (os.Platform == PlatformID.Win32S)
            {
                osName = "Windows 3.1";
            }

            if (os.Platform == PlatformID.Win32Windows && os.Version.Major == 4)
            {
                switch (os.Version.Minor)
                {
                    case 0:
                        osName = "Windows 95";
                        break;
                    case 10:
                        osName = "Windows 98";
                        break;
                    case 90:
                        osName = "Windows ME";
                        break;
                }
            }

            if (os.Platform == PlatformID.Win32NT)
            {
                if (os.Version.Major == 3)
                {
                    switch (os.Version.Minor)
                    {
                        case 10:
                            osName = "Windows NT 3.1";
                            break;
                        case 50:
                            osName = "Windows NT 3.5";
                            break;
                        case 51:
                            osName = "Windows NT 3.51";
                            break;
                    }
                }

                if (os.Version.Major == 4)
                {
                    osName = "Windows NT 4.0";
                }

                if (os.Version.Major == 5)
                {
                    switch (os.Version.Minor)
                    {
                        case 0:
                            osName = "Windows 2000";
                            break;
                        case 1:
                            osName = "Windows XP";
                            break;
                        case 2:
                            osName = "Windows XP /\r\nWindows Server 2003 (R2)";
                            break;
                    }
                }

                // Acceptance depends on the major version alone, so majors 6, 7, 10 and any
                // unlisted higher major pass even when no name below matches.
                if (os.Version.Major >= 6)
                {
                    osSuccess = true;
                }

                if (os.Version.Major == 6)
                {
                    switch (os.Version.Minor)
                    {
                        case 0:
                            osName = "Windows Vista /\r\nWindows Server 2008";
                            break;
                        case 1:
                            osName = "Windows 7 /\r\nWindows Server 2008 R2";
                            break;
                        case 2:
                            // Minor 2 is labelled as both 8 and 10 because Environment.OSVersion
                            // can report 6.2 on later systems to applications that do not declare
                            // compatibility with them.
                            osName = "Windows 8 / 10 /\r\nWindows Server 2012";
                            break;
                        case 3:
                            osName = "Windows 8.1 /\r\nWindows Server 2012 R2";
                            break;
                        case 4:
                            osName = "Windows 10";
                            break;
                    }
                }

                if (os.Version.Major == 7)
                {
                    osName = "Windows 10";
                }

                if (os.Version.Major == 10)
                {
                    osName = "Windows 10";
                }
            }

            if (os.Platform == PlatformID.WinCE)
            {
                osName = "Windows CE";
            }

            // Stays 0 when ServicePack is empty or contains no digits, because TryParse fails on
            // an empty match.
            int spLevel = 0;

            if (!String.IsNullOrEmpty(os.ServicePack))
            {
                // Takes the first run of digits; for example, 'Service Pack 3' gives 3.
                Int32.TryParse(Regex.Match(os.ServicePack, @"\d+").Value, out spLevel);
            }

            // Contains also matches the 5.2 name, so Server 2003 with SP3 passes as well. Example:
            // 5.1 with 'Service Pack 2' becomes 'Windows XP SP2' and fails, while SP3 becomes
            // 'Windows XP SP3' and passes.
            if (osName.Contains("Windows XP"))
            {
                if (spLevel > 0)
                {
                    osName = string.Format("{0} SP{1}", osName, spLevel);
                }
                if (spLevel >= 3)
                {
                    osSuccess = true;
                }
            }

            picWindowsWait.Visible = false;
            picWindowsSuccess.Visible = osSuccess;
            picWindowsFail.Visible = !osSuccess;

            lblWindowsActual.Text = osName;
            lblWindowsActual.ForeColor = osSuccess ? Color.Green : Color.Red;

            if (!osSuccess)
            {
                string fontName = lblWindows.Font.Name;
                double fontSize = lblWindows.Font.Size;

                lblWindows.Font = new Font(fontName, (float)fontSize, FontStyle.Bold);
                lblWindowsMin.Font = new Font(fontName, (float)fontSize, FontStyle.Bold);
                lblWindowsActual.Font = new Font(fontName, (float)fontSize, FontStyle.Bold);
            }

            Refresh();
            // Continues the chain. checkRessources starts the next worker and returns immediately.
            checkRessources();
        }

        private void checkRessources()
        {
            picRessourcesWait.Visible = true;
            ressourcesSuccess = false;
            Refresh();
            ressourcesWorker.RunWorkerAsync();
        }

        private void finishRessources(bool available)
        {
            if (InvokeRequired)
            {
                try
                {
                    // If Invoke throws, for example once the form's handle is gone, the exception
                    // is logged and the UI branch never runs, so no further stage starts.
                    Invoke(new MethodInvoker(() => { finishRessources(available); }));
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }
            }
            else
            {
                picRessourcesWait.Visible = false;
                // This row shows only the icons; no Actual label is updated.
                ressourcesSuccess = available;

                picRessourcesSuccess.Visible = ressourcesSuccess;
                picRessourcesFail.Visible = !ressourcesSuccess;

                Refresh();
                checkRam();
            }
        }

        private void ressourcesWorker_work(object sender, DoWorkEventArgs e)
        {
            Thread.Sleep(500);
            bool success = false;

            try
            {
                // Any exception from the availability query counts as unavailable.
                success = ProcessUtils.IsAvailable();
            }
            catch
            {
            }

            finishRessources(success);
        }

        private void checkRam()
        {
            picRamWait.Visible = true;
            ramSuccess = false;
            Refresh();
            ramWorker.RunWorkerAsync();
        }

        private void finishRam(double ram)
        {
            if (InvokeRequired)
            {
                try
                {
                    Invoke(new MethodInvoker(() => { finishRam(ram); }));
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }
            }
            else
            {
                picRamWait.Visible = false;
                // The long minimum is promoted to double, so 2.9 GB fails against 3 and 3.0 GB
                // passes.
                ramSuccess = ram >= ramMin;

                picRamSuccess.Visible = ramSuccess;
                picRamFail.Visible = !ramSuccess;

                // The '#.##' format drops trailing zeros and keeps at most two decimals, so 7.871
                // shows as '7.87 GB' and 8.0 shows as '8 GB'.
                lblRamActual.Text = string.Format("{0} GB", ram.ToString("#.##"));
                lblRamActual.ForeColor = ramSuccess ? Color.Green : Color.Red;

                if (!ramSuccess)
                {
                    string fontName = lblRam.Font.Name;
                    double fontSize = lblRam.Font.Size;

                    lblRam.Font = new Font(fontName, (float)fontSize, FontStyle.Bold);
                    lblRamMin.Font = new Font(fontName, (float)fontSize, FontStyle.Bold);
                    lblRamActual.Font = new Font(fontName, (float)fontSize, FontStyle.Bold);
                }

                Refresh();
                checkFreeRam();
            }
        }

        private void ramWorker_work(object sender, DoWorkEventArgs e)
        {
            Thread.Sleep(500);
            double ram = 0D;

            try
            {
                ram = ProcessUtils.RamCompleteMB;
                // Converts megabytes to gigabytes: 8192 MB / 1024 = 8 GB. If the read throws, 0 is
                // reported and the check fails.
                ram = Convert.ToDouble(ram) / 1024;
            }
            catch
            {
            }

            finishRam(ram);
        }

        private void checkFreeRam()
        {
            picFreeRamWait.Visible = true;
            freeRamSuccess = false;
            Refresh();
            freeRamWorker.RunWorkerAsync();
        }

        private void finishFreeRam(double ram)
        {
            if (InvokeRequired)
            {
                try
                {
                    Invoke(new MethodInvoker(() => { finishFreeRam(ram); }));
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }
            }
            else
            {
                picFreeRamWait.Visible = false;
                freeRamSuccess = ram >= freeRamMin;

                picFreeRamSuccess.Visible = freeRamSuccess;
                picFreeRamFail.Visible = !freeRamSuccess;

                lblFreeRamActual.Text = string.Format("{0} GB", ram.ToString("#.##"));
                lblFreeRamActual.ForeColor = freeRamSuccess ? Color.Green : Color.Red;

                if (!freeRamSuccess)
                {
                    string fontName = lblFreeRam.Font.Name;
                    double fontSize = lblFreeRam.Font.Size;

                    lblFreeRam.Font = new Font(fontName, (float)fontSize, FontStyle.Bold);
                    lblFreeRamMin.Font = new Font(fontName, (float)fontSize, FontStyle.Bold);
                    lblFreeRamActual.Font = new Font(fontName, (float)fontSize, FontStyle.Bold);
                }

                Refresh();
                checkHdd();
            }
        }

        private void freeRamWorker_work(object sender, DoWorkEventArgs e)
        {
            Thread.Sleep(500);
            double ram = 0D;

            try
            {
                // Free memory comes from Wrapper rather than ProcessUtils, with the same MB-to-GB
                // conversion. For example, 1536 MB gives 1.5 GB, which passes the 1 GB minimum.
                ram = Wrapper.RamFreeMB;
                ram = Convert.ToDouble(ram) / 1024;
            }
            catch
            {
            }

            finishFreeRam(ram);
        }

        private void checkHdd()
        {
            picHddWait.Visible = true;
            hddSuccess = false;
            Refresh();
            hddWorker.RunWorkerAsync();
        }

        private void finishHdd(double hdd)
        {
            if (InvokeRequired)
            {
                try
                {
                    Invoke(new MethodInvoker(() => { finishHdd(hdd); }));
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }
            }
            else
            {
                picHddWait.Visible = false;
                hddSuccess = hdd >= hddMin;

                picHddSuccess.Visible = hddSuccess;
                picHddFail.Visible = !hddSuccess;

                lblHddActual.Text = string.Format("{0} GB", hdd.ToString("#.##"));
                lblHddActual.ForeColor = hddSuccess ? Color.Green : Color.Red;

                if (!hddSuccess)
                {
                    string fontName = lblHdd.Font.Name;
                    double fontSize = lblHdd.Font.Size;

                    lblHdd.Font = new Font(fontName, (float)fontSize, FontStyle.Bold);
                    lblHddMin.Font = new Font(fontName, (float)fontSize, FontStyle.Bold);
                    lblHddActual.Font = new Font(fontName, (float)fontSize, FontStyle.Bold);
                }

                Refresh();
                checkCpu();
            }
        }

        private void hddWorker_work(object sender, DoWorkEventArgs e)
        {
            Thread.Sleep(500);
            double hdd = 0D;

            try
            {
                foreach (DriveInfo drive in DriveInfo.GetDrives())
                {
                    try
                    {
                        // Only ready, fixed drives count, and their free space is summed. Two
                        // drives with 3 GB and 2 GB free therefore give 5 GB and pass the 4 GB
                        // minimum. The inner catch skips a drive that throws without losing the
                        // others.
                        if (drive.IsReady && drive.DriveType == DriveType.Fixed)
                        {
                            hdd += drive.TotalFreeSpace;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }

            // Converts bytes to gigabytes by dividing by 2^30, done in double: 10,737,418,240 free
            // bytes give 10 GB. The int divisor 1,073,741,824 fits without overflow.
            hdd /= (1024 * 1024 * 1024);
            finishHdd(hdd);
        }

        private void checkCpu()
        {
            picCpuWait.Visible = true;
            cpuSuccess = false;
            Refresh();
            cpuWorker.RunWorkerAsync();
        }

        private void finishCpu(int cores)
        {
            if (InvokeRequired)
            {
                try
                {
                    Invoke(new MethodInvoker(() => { finishCpu(cores); }));
                }
                catch (Exception e)
                {
                    Log.Warning(e);
                }
            }
            else
            {
                picCpuWait.Visible = false;
                cpuSuccess = cores >= cpuMin;

                picCpuSuccess.Visible = cpuSuccess;
                picCpuFail.Visible = !cpuSuccess;

                lblCpuActual.Text = cores.ToString();
                lblCpuActual.ForeColor = cpuSuccess ? Color.Green : Color.Red;

                if (!cpuSuccess)
                {
                    string fontName = lblCpu.Font.Name;
                    double fontSize = lblCpu.Font.Size;

                    lblCpu.Font = new Font(fontName, (float)fontSize, FontStyle.Bold);
                    lblCpuMin.Font = new Font(fontName, (float)fontSize, FontStyle.Bold);
                    lblCpuActual.Font = new Font(fontName, (float)fontSize, FontStyle.Bold);
                }

                Refresh();
                // This pause runs on the UI thread, so the form stays frozen for 750 ms with the
                // last row painted before finishCheck may close it.
                Thread.Sleep(750);
                finishCheck();
            }
        }

        private void cpuWorker_work(object sender, DoWorkEventArgs e)
        {
            Thread.Sleep(500);
            int cores = 0;

            try
            {
                // Logical processor count as reported by the runtime, so each hardware thread
                // counts as one.
                cores = Environment.ProcessorCount;
            }
            catch
            {
            }

            finishCpu(cores);
        }

        #endregion

        #region Form

        protected override void Dispose(bool disposing)
        {
            // Standard designer cleanup. components holds the designer-created components and may
            // be null.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        //
        // Fields
        //
        private IContainer components;
        /// <summary>
        /// DevExpress button that becomes visible only when the check fails. Its Click handler
        /// closes the form.
        /// </summary>
        private SimpleButton btnOk;

        //
        // Methods
        //
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRessourcesCheck));
            this.lblHead = new System.Windows.Forms.Label();
            this.lblNet = new System.Windows.Forms.Label();
            this.lblWindows = new System.Windows.Forms.Label();
            this.lblRam = new System.Windows.Forms.Label();
            this.lblFreeRam = new System.Windows.Forms.Label();
            this.lblHdd = new System.Windows.Forms.Label();
            this.lblCpu = new System.Windows.Forms.Label();
            this.lblRessources = new System.Windows.Forms.Label();
            this.lblMinimum = new System.Windows.Forms.Label();
            this.lblActual = new System.Windows.Forms.Label();
            this.lblNetMin = new System.Windows.Forms.Label();
            this.lblNetActual = new System.Windows.Forms.Label();
            this.lblWindowsMin = new System.Windows.Forms.Label();
            this.lblRamMin = new System.Windows.Forms.Label();
            this.lblFreeRamMin = new System.Windows.Forms.Label();
            this.lblHddMin = new System.Windows.Forms.Label();
            this.lblCpuMin = new System.Windows.Forms.Label();
            this.picNetSuccess = new System.Windows.Forms.PictureBox();
            this.picWindowsSuccess = new System.Windows.Forms.PictureBox();
            this.picRessourcesSuccess = new System.Windows.Forms.PictureBox();
            this.picRamSuccess = new System.Windows.Forms.PictureBox();
            this.picFreeRamSuccess = new System.Windows.Forms.PictureBox();
            this.picHddSuccess = new System.Windows.Forms.PictureBox();
            this.picCpuSuccess = new System.Windows.Forms.PictureBox();
            this.lblWindowsActual = new System.Windows.Forms.Label();
            this.lblRamActual = new System.Windows.Forms.Label();
            this.lblFreeRamActual = new System.Windows.Forms.Label();
            this.lblHddActual = new System.Windows.Forms.Label();
            this.lblCpuActual = new System.Windows.Forms.Label();
            this.picNetFail = new System.Windows.Forms.PictureBox();
            this.picWindowsFail = new System.Windows.Forms.PictureBox();
            this.picRessourcesFail = new System.Windows.Forms.PictureBox();
            this.picRamFail = new System.Windows.Forms.PictureBox();
            this.picFreeRamFail = new System.Windows.Forms.PictureBox();
            this.picHddFail = new System.Windows.Forms.PictureBox();
            this.picCpuFail = new System.Windows.Forms.PictureBox();
            this.picNetWait = new System.Windows.Forms.PictureBox();
            this.picWindowsWait = new System.Windows.Forms.PictureBox();
            this.picRessourcesWait = new System.Windows.Forms.PictureBox();
            this.picRamWait = new System.Windows.Forms.PictureBox();
            this.picFreeRamWait = new System.Windows.Forms.PictureBox();
            this.picHddWait = new System.Windows.Forms.PictureBox();
            this.picCpuWait = new System.Windows.Forms.PictureBox();
            this.lblCheckFailed = new System.Windows.Forms.Label();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.picNetSuccess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWindowsSuccess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRessourcesSuccess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRamSuccess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFreeRamSuccess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHddSuccess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCpuSuccess)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNetFail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWindowsFail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRessourcesFail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRamFail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFreeRamFail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHddFail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCpuFail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNetWait)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWindowsWait)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRessourcesWait)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRamWait)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFreeRamWait)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHddWait)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCpuWait)).BeginInit();
            this.SuspendLayout();
            // 
            // lblHead
            // 
            this.lblHead.AutoSize = true;
            this.lblHead.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHead.Location = new System.Drawing.Point(22, 22);
            this.lblHead.Name = "lblHead";
            this.lblHead.Size = new System.Drawing.Size(442, 24);
            this.lblHead.TabIndex = 0;
            this.lblHead.Text = "unicorn 2 - Systemvoraussetzungen werden geprüft";
            // 
            // lblNet
            // 
            this.lblNet.AutoSize = true;
            this.lblNet.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNet.Location = new System.Drawing.Point(93, 86);
            this.lblNet.Name = "lblNet";
            this.lblNet.Size = new System.Drawing.Size(102, 16);
            this.lblNet.TabIndex = 1;
            this.lblNet.Text = ".Net Framework";
            // 
            // lblWindows
            // 
            this.lblWindows.AutoSize = true;
            this.lblWindows.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWindows.Location = new System.Drawing.Point(93, 139);
            this.lblWindows.Name = "lblWindows";
            this.lblWindows.Size = new System.Drawing.Size(63, 16);
            this.lblWindows.TabIndex = 2;
            this.lblWindows.Text = "Windows";
            // 
            // lblRam
            // 
            this.lblRam.AutoSize = true;
            this.lblRam.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRam.Location = new System.Drawing.Point(93, 247);
            this.lblRam.Name = "lblRam";
            this.lblRam.Size = new System.Drawing.Size(152, 16);
            this.lblRam.TabIndex = 3;
            this.lblRam.Text = "Arbeitsspeicher Gesamt";
            // 
            // lblFreeRam
            // 
            this.lblFreeRam.AutoSize = true;
            this.lblFreeRam.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFreeRam.Location = new System.Drawing.Point(93, 298);
            this.lblFreeRam.Name = "lblFreeRam";
            this.lblFreeRam.Size = new System.Drawing.Size(140, 16);
            this.lblFreeRam.TabIndex = 4;
            this.lblFreeRam.Text = "Freier Arbeitsspeicher";
            // 
            // lblHdd
            // 
            this.lblHdd.AutoSize = true;
            this.lblHdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHdd.Location = new System.Drawing.Point(93, 351);
            this.lblHdd.Name = "lblHdd";
            this.lblHdd.Size = new System.Drawing.Size(164, 16);
            this.lblHdd.TabIndex = 5;
            this.lblHdd.Text = "Freier Festplattenspeicher";
            // 
            // lblCpu
            // 
            this.lblCpu.AutoSize = true;
            this.lblCpu.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCpu.Location = new System.Drawing.Point(93, 408);
            this.lblCpu.Name = "lblCpu";
            this.lblCpu.Size = new System.Drawing.Size(151, 16);
            this.lblCpu.TabIndex = 6;
            this.lblCpu.Text = "Anzahl Prozessor-Kerne";
            // 
            // lblRessources
            // 
            this.lblRessources.AutoSize = true;
            this.lblRessources.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRessources.Location = new System.Drawing.Point(93, 192);
            this.lblRessources.Name = "lblRessources";
            this.lblRessources.Size = new System.Drawing.Size(161, 16);
            this.lblRessources.TabIndex = 7;
            this.lblRessources.Text = "Ressourcenüberwachung";
            // 
            // lblMinimum
            // 
            this.lblMinimum.AutoSize = true;
            this.lblMinimum.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.lblMinimum.Location = new System.Drawing.Point(320, 60);
            this.lblMinimum.Name = "lblMinimum";
            this.lblMinimum.Size = new System.Drawing.Size(48, 13);
            this.lblMinimum.TabIndex = 8;
            this.lblMinimum.Text = "Minimum";
            // 
            // lblActual
            // 
            this.lblActual.AutoSize = true;
            this.lblActual.ForeColor = System.Drawing.SystemColors.ControlDark;
            this.lblActual.Location = new System.Drawing.Point(422, 60);
            this.lblActual.Name = "lblActual";
            this.lblActual.Size = new System.Drawing.Size(60, 13);
            this.lblActual.TabIndex = 9;
            this.lblActual.Text = "Festgestellt";
            // 
            // lblNetMin
            // 
            this.lblNetMin.AutoSize = true;
            this.lblNetMin.Location = new System.Drawing.Point(320, 88);
            this.lblNetMin.Name = "lblNetMin";
            this.lblNetMin.Size = new System.Drawing.Size(22, 13);
            this.lblNetMin.TabIndex = 10;
            this.lblNetMin.Text = "4.0";
            // 
            // lblNetActual
            // 
            this.lblNetActual.AutoSize = true;
            this.lblNetActual.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblNetActual.Location = new System.Drawing.Point(422, 88);
            this.lblNetActual.Name = "lblNetActual";
            this.lblNetActual.Size = new System.Drawing.Size(11, 13);
            this.lblNetActual.TabIndex = 11;
            this.lblNetActual.Text = "-";
            // 
            // lblWindowsMin
            // 
            this.lblWindowsMin.AutoSize = true;
            this.lblWindowsMin.Location = new System.Drawing.Point(320, 141);
            this.lblWindowsMin.Name = "lblWindowsMin";
            this.lblWindowsMin.Size = new System.Drawing.Size(91, 13);
            this.lblWindowsMin.TabIndex = 12;
            this.lblWindowsMin.Text = "Windows XP SP3";
            // 
            // lblRamMin
            // 
            this.lblRamMin.AutoSize = true;
            this.lblRamMin.Location = new System.Drawing.Point(320, 249);
            this.lblRamMin.Name = "lblRamMin";
            this.lblRamMin.Size = new System.Drawing.Size(31, 13);
            this.lblRamMin.TabIndex = 13;
            this.lblRamMin.Text = "4 GB";
            // 
            // lblFreeRamMin
            // 
            this.lblFreeRamMin.AutoSize = true;
            this.lblFreeRamMin.Location = new System.Drawing.Point(320, 300);
            this.lblFreeRamMin.Name = "lblFreeRamMin";
            this.lblFreeRamMin.Size = new System.Drawing.Size(31, 13);
            this.lblFreeRamMin.TabIndex = 14;
            this.lblFreeRamMin.Text = "1 GB";
            // 
            // lblHddMin
            // 
            this.lblHddMin.AutoSize = true;
            this.lblHddMin.Location = new System.Drawing.Point(320, 353);
            this.lblHddMin.Name = "lblHddMin";
            this.lblHddMin.Size = new System.Drawing.Size(31, 13);
            this.lblHddMin.TabIndex = 15;
            this.lblHddMin.Text = "4 GB";
            // 
            // lblCpuMin
            // 
            this.lblCpuMin.AutoSize = true;
            this.lblCpuMin.Location = new System.Drawing.Point(320, 410);
            this.lblCpuMin.Name = "lblCpuMin";
            this.lblCpuMin.Size = new System.Drawing.Size(13, 13);
            this.lblCpuMin.TabIndex = 17;
            this.lblCpuMin.Text = "2";
            // 
            // picNetSuccess
            // 
            this.picNetSuccess.Image = global::Draderel.Installer.Properties.Resources.checkSmall;
            this.picNetSuccess.Location = new System.Drawing.Point(26, 70);
            this.picNetSuccess.Name = "picNetSuccess";
            this.picNetSuccess.Size = new System.Drawing.Size(49, 48);
            this.picNetSuccess.TabIndex = 19;
            this.picNetSuccess.TabStop = false;
            this.picNetSuccess.Visible = false;
            // 
            // picWindowsSuccess
            // 
            this.picWindowsSuccess.Image = global::Draderel.Installer.Properties.Resources.checkSmall;
            this.picWindowsSuccess.Location = new System.Drawing.Point(26, 124);
            this.picWindowsSuccess.Name = "picWindowsSuccess";
            this.picWindowsSuccess.Size = new System.Drawing.Size(49, 48);
            this.picWindowsSuccess.TabIndex = 20;
            this.picWindowsSuccess.TabStop = false;
            this.picWindowsSuccess.Visible = false;
            // 
            // picRessourcesSuccess
            // 
            this.picRessourcesSuccess.Image = global::Draderel.Installer.Properties.Resources.checkSmall;
            this.picRessourcesSuccess.Location = new System.Drawing.Point(26, 178);
            this.picRessourcesSuccess.Name = "picRessourcesSuccess";
            this.picRessourcesSuccess.Size = new System.Drawing.Size(49, 48);
            this.picRessourcesSuccess.TabIndex = 21;
            this.picRessourcesSuccess.TabStop = false;
            this.picRessourcesSuccess.Visible = false;
            // 
            // picRamSuccess
            // 
            this.picRamSuccess.Image = global::Draderel.Installer.Properties.Resources.checkSmall;
            this.picRamSuccess.Location = new System.Drawing.Point(26, 232);
            this.picRamSuccess.Name = "picRamSuccess";
            this.picRamSuccess.Size = new System.Drawing.Size(49, 48);
            this.picRamSuccess.TabIndex = 22;
            this.picRamSuccess.TabStop = false;
            this.picRamSuccess.Visible = false;
            // 
            // picFreeRamSuccess
            // 
            this.picFreeRamSuccess.Image = global::Draderel.Installer.Properties.Resources.checkSmall;
            this.picFreeRamSuccess.Location = new System.Drawing.Point(26, 286);
            this.picFreeRamSuccess.Name = "picFreeRamSuccess";
            this.picFreeRamSuccess.Size = new System.Drawing.Size(49, 48);
            this.picFreeRamSuccess.TabIndex = 23;
            this.picFreeRamSuccess.TabStop = false;
            this.picFreeRamSuccess.Visible = false;
            // 
            // picHddSuccess
            // 
            this.picHddSuccess.Image = global::Draderel.Installer.Properties.Resources.checkSmall;
            this.picHddSuccess.Location = new System.Drawing.Point(26, 340);
            this.picHddSuccess.Name = "picHddSuccess";
            this.picHddSuccess.Size = new System.Drawing.Size(49, 48);
            this.picHddSuccess.TabIndex = 24;
            this.picHddSuccess.TabStop = false;
            this.picHddSuccess.Visible = false;
            // 
            // picCpuSuccess
            // 
            this.picCpuSuccess.Image = global::Draderel.Installer.Properties.Resources.checkSmall;
            this.picCpuSuccess.Location = new System.Drawing.Point(26, 394);
            this.picCpuSuccess.Name = "picCpuSuccess";
            this.picCpuSuccess.Size = new System.Drawing.Size(49, 48);
            this.picCpuSuccess.TabIndex = 25;
            this.picCpuSuccess.TabStop = false;
            this.picCpuSuccess.Visible = false;
            // 
            // lblWindowsActual
            // 
            this.lblWindowsActual.AutoSize = true;
            this.lblWindowsActual.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWindowsActual.Location = new System.Drawing.Point(422, 141);
            this.lblWindowsActual.Name = "lblWindowsActual";
            this.lblWindowsActual.Size = new System.Drawing.Size(11, 13);
            this.lblWindowsActual.TabIndex = 27;
            this.lblWindowsActual.Text = "-";
            // 
            // lblRamActual
            // 
            this.lblRamActual.AutoSize = true;
            this.lblRamActual.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblRamActual.Location = new System.Drawing.Point(422, 250);
            this.lblRamActual.Name = "lblRamActual";
            this.lblRamActual.Size = new System.Drawing.Size(11, 13);
            this.lblRamActual.TabIndex = 28;
            this.lblRamActual.Text = "-";
            // 
            // lblFreeRamActual
            // 
            this.lblFreeRamActual.AutoSize = true;
            this.lblFreeRamActual.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFreeRamActual.Location = new System.Drawing.Point(422, 300);
            this.lblFreeRamActual.Name = "lblFreeRamActual";
            this.lblFreeRamActual.Size = new System.Drawing.Size(11, 13);
            this.lblFreeRamActual.TabIndex = 29;
            this.lblFreeRamActual.Text = "-";
            // 
            // lblHddActual
            // 
            this.lblHddActual.AutoSize = true;
            this.lblHddActual.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHddActual.Location = new System.Drawing.Point(422, 353);
            this.lblHddActual.Name = "lblHddActual";
            this.lblHddActual.Size = new System.Drawing.Size(11, 13);
            this.lblHddActual.TabIndex = 30;
            this.lblHddActual.Text = "-";
            // 
            // lblCpuActual
            // 
            this.lblCpuActual.AutoSize = true;
            this.lblCpuActual.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCpuActual.Location = new System.Drawing.Point(422, 410);
            this.lblCpuActual.Name = "lblCpuActual";
            this.lblCpuActual.Size = new System.Drawing.Size(11, 13);
            this.lblCpuActual.TabIndex = 31;
            this.lblCpuActual.Text = "-";
            // 
            // picNetFail
            // 
            this.picNetFail.Image = global::Draderel.Installer.Properties.Resources.checkNoSmall;
            this.picNetFail.Location = new System.Drawing.Point(26, 70);
            this.picNetFail.Name = "picNetFail";
            this.picNetFail.Size = new System.Drawing.Size(49, 48);
            this.picNetFail.TabIndex = 33;
            this.picNetFail.TabStop = false;
            this.picNetFail.Visible = false;
            // 
            // picWindowsFail
            // 
            this.picWindowsFail.Image = global::Draderel.Installer.Properties.Resources.checkNoSmall;
            this.picWindowsFail.Location = new System.Drawing.Point(26, 124);
            this.picWindowsFail.Name = "picWindowsFail";
            this.picWindowsFail.Size = new System.Drawing.Size(49, 48);
            this.picWindowsFail.TabIndex = 34;
            this.picWindowsFail.TabStop = false;
            this.picWindowsFail.Visible = false;
            // 
            // picRessourcesFail
            // 
            this.picRessourcesFail.Image = global::Draderel.Installer.Properties.Resources.checkNoSmall;
            this.picRessourcesFail.Location = new System.Drawing.Point(26, 178);
            this.picRessourcesFail.Name = "picRessourcesFail";
            this.picRessourcesFail.Size = new System.Drawing.Size(49, 48);
            this.picRessourcesFail.TabIndex = 35;
            this.picRessourcesFail.TabStop = false;
            this.picRessourcesFail.Visible = false;
            // 
            // picRamFail
            // 
            this.picRamFail.Image = global::Draderel.Installer.Properties.Resources.checkNoSmall;
            this.picRamFail.Location = new System.Drawing.Point(26, 232);
            this.picRamFail.Name = "picRamFail";
            this.picRamFail.Size = new System.Drawing.Size(49, 48);
            this.picRamFail.TabIndex = 36;
            this.picRamFail.TabStop = false;
            this.picRamFail.Visible = false;
            // 
            // picFreeRamFail
            // 
            this.picFreeRamFail.Image = global::Draderel.Installer.Properties.Resources.checkNoSmall;
            this.picFreeRamFail.Location = new System.Drawing.Point(26, 286);
            this.picFreeRamFail.Name = "picFreeRamFail";
            this.picFreeRamFail.Size = new System.Drawing.Size(49, 48);
            this.picFreeRamFail.TabIndex = 37;
            this.picFreeRamFail.TabStop = false;
            this.picFreeRamFail.Visible = false;
            // 
            // picHddFail
            // 
            this.picHddFail.Image = global::Draderel.Installer.Properties.Resources.checkNoSmall;
            this.picHddFail.Location = new System.Drawing.Point(26, 340);
            this.picHddFail.Name = "picHddFail";
            this.picHddFail.Size = new System.Drawing.Size(49, 48);
            this.picHddFail.TabIndex = 38;
            this.picHddFail.TabStop = false;
            this.picHddFail.Visible = false;
            // 
            // picCpuFail
            // 
            this.picCpuFail.Image = global::Draderel.Installer.Properties.Resources.checkNoSmall;
            this.picCpuFail.Location = new System.Drawing.Point(26, 394);
            this.picCpuFail.Name = "picCpuFail";
            this.picCpuFail.Size = new System.Drawing.Size(49, 48);
            this.picCpuFail.TabIndex = 39;
            this.picCpuFail.TabStop = false;
            this.picCpuFail.Visible = false;
            // 
            // picNetWait
            // 
            this.picNetWait.Image = global::Draderel.Installer.Properties.Resources.wait;
            this.picNetWait.Location = new System.Drawing.Point(26, 70);
            this.picNetWait.Name = "picNetWait";
            this.picNetWait.Size = new System.Drawing.Size(49, 48);
            this.picNetWait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picNetWait.TabIndex = 41;
            this.picNetWait.TabStop = false;
            this.picNetWait.Visible = false;
            // 
            // picWindowsWait
            // 
            this.picWindowsWait.Image = global::Draderel.Installer.Properties.Resources.wait;
            this.picWindowsWait.Location = new System.Drawing.Point(26, 124);
            this.picWindowsWait.Name = "picWindowsWait";
            this.picWindowsWait.Size = new System.Drawing.Size(49, 48);
            this.picWindowsWait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picWindowsWait.TabIndex = 42;
            this.picWindowsWait.TabStop = false;
            this.picWindowsWait.Visible = false;
            // 
            // picRessourcesWait
            // 
            this.picRessourcesWait.Image = global::Draderel.Installer.Properties.Resources.wait;
            this.picRessourcesWait.Location = new System.Drawing.Point(26, 178);
            this.picRessourcesWait.Name = "picRessourcesWait";
            this.picRessourcesWait.Size = new System.Drawing.Size(49, 48);
            this.picRessourcesWait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picRessourcesWait.TabIndex = 43;
            this.picRessourcesWait.TabStop = false;
            this.picRessourcesWait.Visible = false;
            // 
            // picRamWait
            // 
            this.picRamWait.Image = global::Draderel.Installer.Properties.Resources.wait;
            this.picRamWait.Location = new System.Drawing.Point(26, 232);
            this.picRamWait.Name = "picRamWait";
            this.picRamWait.Size = new System.Drawing.Size(49, 48);
            this.picRamWait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picRamWait.TabIndex = 44;
            this.picRamWait.TabStop = false;
            this.picRamWait.Visible = false;
            // 
            // picFreeRamWait
            // 
            this.picFreeRamWait.Image = global::Draderel.Installer.Properties.Resources.wait;
            this.picFreeRamWait.Location = new System.Drawing.Point(26, 286);
            this.picFreeRamWait.Name = "picFreeRamWait";
            this.picFreeRamWait.Size = new System.Drawing.Size(49, 48);
            this.picFreeRamWait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picFreeRamWait.TabIndex = 45;
            this.picFreeRamWait.TabStop = false;
            this.picFreeRamWait.Visible = false;
            // 
            // picHddWait
            // 
            this.picHddWait.Image = global::Draderel.Installer.Properties.Resources.wait;
            this.picHddWait.Location = new System.Drawing.Point(26, 340);
            this.picHddWait.Name = "picHddWait";
            this.picHddWait.Size = new System.Drawing.Size(49, 48);
            this.picHddWait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picHddWait.TabIndex = 46;
            this.picHddWait.TabStop = false;
            this.picHddWait.Visible = false;
            // 
            // picCpuWait
            // 
            this.picCpuWait.Image = global::Draderel.Installer.Properties.Resources.wait;
            this.picCpuWait.Location = new System.Drawing.Point(26, 394);
            this.picCpuWait.Name = "picCpuWait";
            this.picCpuWait.Size = new System.Drawing.Size(49, 48);
            this.picCpuWait.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.picCpuWait.TabIndex = 47;
            this.picCpuWait.TabStop = false;
            this.picCpuWait.Visible = false;
            // 
            // lblCheckFailed
            // 
            this.lblCheckFailed.AutoSize = true;
            this.lblCheckFailed.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCheckFailed.ForeColor = System.Drawing.Color.Red;
            this.lblCheckFailed.Location = new System.Drawing.Point(23, 459);
            this.lblCheckFailed.Name = "lblCheckFailed";
            this.lblCheckFailed.Size = new System.Drawing.Size(605, 16);
            this.lblCheckFailed.TabIndex = 48;
            this.lblCheckFailed.Text = "Es wurden nicht alle Systemvoraussetzungen erfüllt - die Installation wird abgebr" +
    "ochen.";
            this.lblCheckFailed.Visible = false;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(553, 483);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 49;
            this.btnOk.Text = "OK";
            this.btnOk.Visible = false;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // FormRessourcesCheck
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(673, 518);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblCheckFailed);
            this.Controls.Add(this.picCpuWait);
            this.Controls.Add(this.picHddWait);
            this.Controls.Add(this.picFreeRamWait);
            this.Controls.Add(this.picRamWait);
            this.Controls.Add(this.picRessourcesWait);
            this.Controls.Add(this.picWindowsWait);
            this.Controls.Add(this.picNetWait);
            this.Controls.Add(this.picCpuFail);
            this.Controls.Add(this.picHddFail);
            this.Controls.Add(this.picFreeRamFail);
            this.Controls.Add(this.picRamFail);
            this.Controls.Add(this.picRessourcesFail);
            this.Controls.Add(this.picWindowsFail);
            this.Controls.Add(this.picNetFail);
            this.Controls.Add(this.lblCpuActual);
            this.Controls.Add(this.lblHddActual);
            this.Controls.Add(this.lblFreeRamActual);
            this.Controls.Add(this.lblRamActual);
            this.Controls.Add(this.lblWindowsActual);
            this.Controls.Add(this.picCpuSuccess);
            this.Controls.Add(this.picHddSuccess);
            this.Controls.Add(this.picFreeRamSuccess);
            this.Controls.Add(this.picRamSuccess);
            this.Controls.Add(this.picRessourcesSuccess);
            this.Controls.Add(this.picWindowsSuccess);
            this.Controls.Add(this.picNetSuccess);
            this.Controls.Add(this.lblCpuMin);
            this.Controls.Add(this.lblHddMin);
            this.Controls.Add(this.lblFreeRamMin);
            this.Controls.Add(this.lblRamMin);
            this.Controls.Add(this.lblWindowsMin);
            this.Controls.Add(this.lblNetActual);
            this.Controls.Add(this.lblNetMin);
            this.Controls.Add(this.lblActual);
            this.Controls.Add(this.lblMinimum);
            this.Controls.Add(this.lblRessources);
            this.Controls.Add(this.lblCpu);
            this.Controls.Add(this.lblHdd);
            this.Controls.Add(this.lblFreeRam);
            this.Controls.Add(this.lblRam);
            this.Controls.Add(this.lblWindows);
            this.Controls.Add(this.lblNet);
            this.Controls.Add(this.lblHead);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRessourcesCheck";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "unicorn 2- Ressourcen Check";
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.picNetSuccess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWindowsSuccess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRessourcesSuccess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRamSuccess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFreeRamSuccess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHddSuccess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCpuSuccess)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNetFail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWindowsFail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRessourcesFail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRamFail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFreeRamFail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHddFail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCpuFail)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picNetWait)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picWindowsWait)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRessourcesWait)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picRamWait)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picFreeRamWait)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picHddWait)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picCpuWait)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
