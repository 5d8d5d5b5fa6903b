/*
 * Starts the installer in one of two modes and holds the static settings that both modes share.
 * Main installs global exception logging, requires administrator rights, and on a first UI launch
 * extracts the language archive and restarts itself with an added "noextract" argument. It then
 * shows the MainForm wizard when there are no arguments or when "lang=" or "noressourcescheck" is
 * given; any other arguments run a console install that parses "-name value" pairs into
 * Settings.arguments before HostingInstaller starts. Settings keeps the database, path and licence
 * values as process-wide static properties, and ShowConsoleError ends a failed console run with
 * exit code -1.
 */
using Draderel.Common.Logging;
using Draderel.Utils;
using Mindscape.Raygun4Net;
using System;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.IO;
using System.Net.Sockets;
using ICSharpCode.SharpZipLib.Zip;
using System.Collections.Generic;
using Draderel.Common.Database;
using Draderel.Common.Database.Unicorn;
using System.Linq;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;

namespace Draderel.Installer
{
    public static class Program
    {
        #region Attributes (2)

        /// <summary>
        /// Assigned from Settings.Debug in Main; when true, Main replaces the real arguments with a
        /// fixed console argument set.
        /// </summary>
        private static bool debug = false;

        /// <summary>
        /// Standard Win32 ShowWindow commands: 0 hides the console window and 5 shows it.
        /// </summary>
        private const int SW_HIDE = 0;
        private const int SW_SHOW = 5;

        #endregion Attributes

        /// <summary>
        /// Unpacks every entry of zipFile under path, keeping the folder structure stored in the
        /// entry names.
        /// </summary>
        public static void Extract(String zipFile, string path)
        {
            // extract main zip-archive
            try
            {
                // Opening or iterating the archive throws into the outer catch, which logs at Info
                // level and returns without rethrowing.
                ZipInputStream zipFileStream = Zip.Open(zipFile);
                ZipEntry entry;
                while ((entry = zipFileStream.GetNextEntry()) != null)
                {
                    try
                    {
                        // Path.GetDirectoryName returns an empty string for an entry at the
                        // archive root, so Path.Combine then yields path itself; entries for which
                        // it returns null are skipped.
                        string directory = Path.GetDirectoryName(entry.Name);
                        if (directory != null)
                        {
                            System.IO.Directory.CreateDirectory(Path.Combine(path, directory));
                            // Directory entries have already been handled by the CreateDirectory
                            // call above, so only file entries need their bytes written.
                            if (entry.IsFile)
                            {
                                Zip.ExtractFile(zipFileStream, Path.Combine(path, entry.Name));
                                Log.Verbose("Extracted file {0}", entry.Name);
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // A failure on one entry is logged and the loop moves on, so one bad file
                        // does not stop the rest of the archive from being extracted.
                        Log.Warning("Could not extract file {0}: {1}", entry.Name, e.Message);
                    }
                }
                Log.Info("Extracted archive {0}", zipFile);
            }
            catch (Exception e)
            {
                Log.Info("Could not extract archive {0}: {1}", zipFile, e.Message);
            }
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // Joined once so later checks for "noextract" and "lang=" can match anywhere in the
            // command line.
            string inputArgs = string.Join(" ", args);

            // Covers exceptions raised on the Windows Forms UI thread; they are logged with
            // message, stack trace and full text, and nothing is reported or rethrown.
            System.Windows.Forms.Application.ThreadException += (s, eo) =>
            {
                Exception exc = eo.Exception;
                Log.Error("Unhandled exception in installer ui");
                Log.Error(exc.Message);
                Log.Error(exc.StackTrace);
                Log.Error(exc.ToString());

            };

            // Covers exceptions that escape every other handler in the process.
            AppDomain.CurrentDomain.UnhandledException += (s, eo) =>
            {
                var sockEx = eo.ExceptionObject as SocketException;
                // Socket errors are logged only as a warning, together with the connectivity
                // information the helper returns, and the handler returns before anything is sent
                // to the error-reporting client.
                if (sockEx != null)
                {
                    var internetInfo = Draderel.Common.Utils.ExceptionUtils.UnhandledExceptionHelper.TryPingGoogle(sockEx);
                    Log.Warning("Installer UserInterface", internetInfo);
                    return;
                }

                var exc = eo.ExceptionObject as Exception;
                Log.Error("Unhandled Exception in AppDomain");
                if (exc != null)
                {
                    Log.Error(exc);
                }
                else
                {
                    Log.Error(eo.ToString());
                }

                try
                {
                    // Before the report is sent, identity fields from the licence are copied into
                    // the reporting client's user info, but only when the licence holds an e-mail
                    // address.
                    DatabaseConnector.DoWith(licence =>
                    {
                        //Den Raygun-Nutzer-Namen setzen
                        if (Draderel.Licence.Lic.GetEMail(licence).HasContent())
                        {
                            Draderel.Common.Raygun.Client.UserInfo = new Mindscape.Raygun4Net.Messages.RaygunIdentifierMessage(Draderel.Licence.Lic.GetEMail(licence));
                            Draderel.Common.Raygun.Client.UserInfo.IsAnonymous = false;
                            Draderel.Common.Raygun.Client.UserInfo.FullName = String.Format("{0} ({1}), KdNr: {2}",
                                                                            Licence.Lic.GetFirma(licence),
                                                                            Licence.Lic.GetInhaber(licence),
                                                                            Licence.Lic.GetKdNr(licence));
                            Draderel.Common.Raygun.Client.UserInfo.Identifier = Licence.Lic.GetLicence(licence);
                            Draderel.Common.Raygun.Client.UserInfo.Email = Licence.Lic.GetEMail(licence);
                        }

                    }, new Draderel.Common.Database.Licence.LicenceLogin());
                }
                catch
                {

                }

                // Sends the exception; when ExceptionObject is not an Exception, the cast yields
                // null and null is what gets passed on.
                Draderel.Common.Utils.ExceptionUtils.DoCatched(() => Draderel.Common.Raygun.Client.Send(eo.ExceptionObject as Exception));
            };

            //check if process is running as administrator
            try
            {
                // Without administrator rights the installer shows a message and ends with exit
                // code 0. If the check itself throws, the exception is only logged and startup
                // continues.
                if (!AdminUtils.IsAdministrator())
                {
                    MessageBoxUnicorn.Show(true, "Bitte starten Sie die Installation von unicorn 2\r\nmit Adminrechten (Rechtsklick -> \"Als Administrator ausführen\")");
                    Environment.Exit(0);
                }
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }

            try
            {
                //Create the lang-directory if required
                if (!inputArgs.Contains("noextract"))
                {
                    // First UI launch: the language files are unpacked before any translated text
                    // is needed, and then the process restarts itself so the wizard runs in a
                    // fresh instance.
                    if (args.Length == 0 || inputArgs.Contains("lang="))
                    {
                        //UI mode
                        HideConsoleWindow();

                        // Skin and visual-style setup has to happen before the extractor form is
                        // created so that the form uses it.
                        DevExpress.Skins.SkinManager.EnableFormSkins();
                        DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle("Office 2013");
                        System.Windows.Forms.Application.EnableVisualStyles();
                        System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);

                        FormExtractor extract = new FormExtractor(Path.Combine(UnicornEnvironment.LocalPath, "lang-install.zip"));
                        extract.Show();
                        // Gives the extractor form a short delay to display before extraction
                        // begins.
                        System.Threading.Thread.Sleep(250);
                        extract.StartExtract(UnicornEnvironment.LocalPath);
                        // Blocks this thread until the extractor sets its finished flag, so the
                        // restart happens only after extraction has ended.
                        do
                        {
                            //wait until finished
                        } while (!extract.finished);

                        ProcessStartInfo startInfo = new ProcessStartInfo()
                        {
                            CreateNoWindow = false,
                            UseShellExecute = false,
                            FileName = System.Windows.Forms.Application.ExecutablePath,
                            WindowStyle = ProcessWindowStyle.Normal,
                        };
                        // Example: when started with no arguments, inputArgs is empty, so the
                        // child receives " noextract"; the child strips that argument again and,
                        // with no arguments left, goes into UI mode.
                        startInfo.Arguments = String.Concat(inputArgs, " noextract");
                        Process.Start(startInfo);
                        Environment.Exit(0);
                    }
                    else
                    {
                        //Kommandozeile
                        Extract(Path.Combine(UnicornEnvironment.LocalPath, "lang-install.zip"), UnicornEnvironment.LocalPath);
                    }

                }
                else
                {
                    // Removes the marker added by the restart so that it does not count as a
                    // console argument; with no other arguments the array becomes empty and the UI
                    // branch is taken.
                    args = args.Where(s => !s.ContainsAny(false, "noextract")).ToArray();
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message);
                Log.Error(ex.StackTrace);
                Log.Error(ex.ToString());
            }
            #region DEBUG
            debug = Settings.Debug;
            // Before logging, the value after "-sapw" is replaced by "***" up to the next ", -" or
            // the end. Example: "-instance A, -sapw xyz" is logged as "-instance A, -sapw ***".
            Log.Info("Starting with the arguments " + Regex.Replace(args.Implode(", "), @"(-sapw)(.*?)(?=, -|$)", "$1 ***"));

            if (debug)
            {
                args = new List<string>()
                {
                    "-instance localhost\\UNI2HOST2",
                    "-sapw test1234",
                    @"-location C:\Program Files (x86)\marcos software\unicorn 2"                  
                }.ToArray();
            }
            #endregion
            // UI mode is chosen by the absence of arguments, by "lang=", or by "noressourcescheck"
            // matched in any letter case; every other argument set goes to the console installer.
            if (args.Length == 0 || string.Join(string.Empty, args).Contains("lang=") || string.Join(string.Empty, args).ToLower().Contains("noressourcescheck")) //UI
            {
                if (string.Join(string.Empty, args).Contains("lang="))
                {
                    // All arguments are concatenated and "lang=" is removed, so a single argument
                    // "lang=de" gives the language "de".
                    string cultureDef = string.Join(string.Empty, args);
                    Settings.Language = cultureDef.Replace("lang=", string.Empty);
                    Translator.Change(cultureDef.Replace("lang=", string.Empty));
                }
                else
                {
                    // Without "lang=", the two-letter code of the installed Windows UI culture is
                    // mapped to a supported language by Translator.GetLanguage.
                    var twoLetter = System.Globalization.CultureInfo.InstalledUICulture.TwoLetterISOLanguageName;
                    var language = Translator.GetLanguage(twoLetter);
                    Settings.Language = language;
                    Translator.Change(language);
                }

                Log.Info("Installer Language: {0}", Settings.Language);

                // UI mode has no use for the console window, so it is hidden before the form
                // appears.
                HideConsoleWindow();

                try
                {
                    DevExpress.Skins.SkinManager.EnableFormSkins();
                    DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle("Office 2013");

                    System.Windows.Forms.Application.EnableVisualStyles();
                    System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
                }
                catch
                {

                }

                // Passing false to MainForm skips the resource check that its constructor would
                // otherwise run before the wizard opens.
                if (args.Length != 0 && string.Join(string.Empty, args).ToLower().Contains("noressourcescheck"))
                {
                    System.Windows.Forms.Application.Run(new MainForm(false));
                }
                else
                {
                    System.Windows.Forms.Application.Run(new MainForm(true));
                }

            }
            else //console
            {
                // Creates a console when the process has none, so that the console install's
                // output and prompts are visible.
                ShowConsoleWindow();
                Log.Info("unicorn 2 hosting installation");
                Log.Info("Show Console Window");
                //Define availiable parameters
                //defaults
                Settings.StopOnError = true;

                // Names of the accepted console switches; arguments are matched against them by
                // prefix.
                List<string> parameters = new List<string>();
                parameters.Add("help");
                parameters.Add("stopOnError");
                parameters.Add("instance");
                parameters.Add("sapw");
                parameters.Add("location");

                //get parameter from args!
                Settings.arguments = new Dictionary<string, string>();
                foreach (string parameter in parameters)
                {
                    // The arguments are joined with spaces and split on "-", and each chunk that
                    // starts with a name is stored without the name and trimmed. Example:
                    // "-instance HOST -sapw pw" gives instance="HOST" and sapw="pw". A hyphen
                    // inside a value also splits it, and a switch given twice makes Dictionary.Add
                    // throw.
                    foreach (string x in args.Implode(" ").Split(new string[] { "-" }, StringSplitOptions.None))
                    {
                        // Replace removes every occurrence of the name in the chunk, not only the
                        // leading one.
                        if (x.StartsWith(parameter))
                            Settings.arguments.Add(parameter, x.Replace(parameter, string.Empty).Trim());
                    }
                }

                //Check parameter

                //stopOnError - optional - true/false - default true
                if (Settings.arguments.ContainsKey("stopOnError"))
                {
                    // Only the exact lowercase text "true" enables stopping; any other value, such
                    // as "True", sets it to false.
                    Settings.StopOnError = Settings.arguments["stopOnError"].Equals("true");
                }

                // After printing the usage text, ShowConsoleError exits the process with code -1.
                if (Settings.arguments.ContainsKey("help"))
                {
                    Console.WriteLine("possible parameter for a hosting installation:");
                    Console.WriteLine(string.Empty);
                    Console.WriteLine(string.Empty);
                    Console.WriteLine("parameter          e.g. value                optional / required");
                    Console.WriteLine(string.Empty);
                    Console.WriteLine("-stopOnError       true | false              optional           ");
                    Console.WriteLine("-instance          localhost\\DRADEREL1                  required");
                    Console.WriteLine("-sapw              secretDBSAPass                       required");
                    Console.WriteLine("-location          C:\\Program\\unicorn 2                 required");
                    Console.WriteLine(string.Empty);
                    Console.WriteLine(string.Empty);
                    Console.WriteLine("application's exit codes:");
                    Console.WriteLine(string.Empty);
                    Console.WriteLine("-1                 failed  - installation was NOT successfully.");
                    Console.WriteLine(" 1                 success - installation was successfully.");

                    Settings.ShowConsoleError();
                    Console.ReadLine();
                    return;
                }

                Console.WriteLine("unicorn 2 hosting installation");
                Console.WriteLine(string.Empty);
                foreach (KeyValuePair<string, string> parameter in Settings.arguments)
                {
                    // Only parameters that have a non-empty value are echoed, so a switch given
                    // without a value is not shown.
                    if (!string.IsNullOrEmpty(parameter.Value))
                        Console.WriteLine(parameter.Key + ": " + parameter.Value);
                }
                Console.WriteLine(string.Empty);

                //required 
                string[] requiredParameters = new string[] { "instance", "sapw", "location" };
                // Starts at the number of required parameters and drops by one for each one
                // present with a value. Example: with instance and location given but no sapw, it
                // stays at 1 and the run fails.
                var count = requiredParameters.Length;

                foreach (string parameter in requiredParameters)
                {
                    string value;

                    if (Settings.arguments.TryGetValue(parameter, out value) && !string.IsNullOrEmpty(value))
                    {
                        count--;
                    }
                    else
                    {
                        string msg = "=> parameter " + parameter + " is missing!";
                        Console.WriteLine(msg);
                        Log.Warning(msg);
                    }
                }
                // A missing parameter ends the process through ShowConsoleError with exit code -1,
                // so HostingInstaller is never reached.
                if (count > 0)
                {
                    Settings.ShowConsoleError();
                    return;
                }
                Console.WriteLine("got all required parameters");
                Log.Info("got all required parameters");
                Console.WriteLine(string.Empty);

                HostingInstaller installer = new HostingInstaller();
                installer.start();
            }

        }

        /// <summary>
        /// Returns the two SQL resources separated by a blank line, with the draderel script first.
        /// </summary>
        public static string getSQL()
        {

            string ret = string.Empty;

            ret += Draderel.Installer.Properties.Resources.draderel;
            // The blank line keeps the last line of the first script separate from the first line
            // of the second.
            ret += "\r\n\r\n";
            ret += Draderel.Installer.Properties.Resources.licence;

            return ret;
        }

        /// <summary>
        /// In .NET Framework, this attribute lets the catch below receive corrupted-state
        /// exceptions from the native window calls, which the runtime otherwise does not deliver to
        /// managed catch blocks.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]//  Windows 7 or vista
        public static void ShowConsoleWindow()
        {
            try
            {
                // GetConsoleWindow returns zero when the process has no console attached; in that
                // case a new one is allocated instead of showing an existing one.
                IntPtr handle = NativeMethods.GetConsoleWindow();

                if (handle == IntPtr.Zero)
                {
                    NativeMethods.AllocConsole();
                }
                else
                {
                    NativeMethods.ShowWindow(handle, SW_SHOW);
                }
            }
            catch
            {
            }
        }

        [HandleProcessCorruptedStateExceptions]
        public static void HideConsoleWindow()
        {
            try
            {
                // Passes the handle without a zero check; any exception from the native call is
                // swallowed by the empty catch.
                var handle = NativeMethods.GetConsoleWindow();
                NativeMethods.ShowWindow(handle, SW_HIDE);
            }
            catch
            {

            }
        }

    }

    /// <summary>
    /// Process-wide static state shared by the wizard pages and the console installer; values
    /// persist until they are overwritten, and unset strings stay null.
    /// </summary>
    public static class Settings
    {
        #region Attributes (5)
        #region Properties (44)

        public static string Location { get; set; }

        public static bool Debug
        {
            get
            {
                // Constant false, so Program.debug is always false when taken from here.
                return false;
            }
        }

        public static string TempDBHost { get; set; }

        public static string TempDBSaPass { get; set; }

        public static string DBHost { get; set; }

        public static string DBUsername { get; set; }

        public static string DBUserPass { get; set; }

        public static string DBSaPass { get; set; }

        /// <summary>
        /// Builds a new login object on each read from the current DBSaPass and DBHost, so later
        /// changes to those properties are picked up.
        /// </summary>
        public static Draderel.Common.Database.ILogin MasterLogin
        {
            get
            {
                return new Draderel.Common.Database.MasterLogin()
                {
                    Password = DBSaPass,
                    Instance = DBHost
                };
            }
        }

        /// <summary>
        /// Same credentials as MasterLogin, bound to the DRADEREL database.
        /// </summary>
        public static Draderel.Common.Database.ILogin UnicornMasterLogin
        {
            get
            {
                return new Draderel.Common.Database.MasterLogin()
                {
                    Password = DBSaPass,
                    Instance = DBHost,
                    Database = "DRADEREL",
                };
            }
        }

        /// <summary>
        /// Same credentials as MasterLogin, bound to the LICENCE database.
        /// </summary>
        public static Draderel.Common.Database.ILogin LicenceMasterLogin
        {
            get
            {
                return new Draderel.Common.Database.MasterLogin()
                {
                    Password = DBSaPass,
                    Instance = DBHost,
                    Database = "LICENCE",
                };
            }
        }

        public static string InstallPath
        {
            get
            {
                // Plain string concatenation with no separator added. Example: BasePath "C:\Apps\"
                // and InstanceFolder "X" give "C:\Apps\X"; a null part counts as an empty string.
                return BasePath + InstanceFolder;
            }
        }

        public static string BasePath { get; set; }

        public static string InstanceFolder { get; set; }

        public static string LicenceStep { get; set; }

        public static bool LicenceValid { get; set; }

        public static string Language { get; set; }

        public static string Token { get; set; }

        public static string MSSQLVersion { get; set; }

        public static string Architektur { get; set; }


        //Properties for the console
        public static Dictionary<string, string> arguments { get; set; }

        /// <summary>
        /// Set to true by the console branch before arguments are parsed, so it defaults to true
        /// unless "-stopOnError" is given with a value other than "true".
        /// </summary>
        public static bool StopOnError { get; set; }


        #endregion Properties
        #endregion Attributes

        public static void ShowConsoleError()
        {
            // Ends the console run with no FAILURE line printed.
            ShowConsoleError(string.Empty);
        }

        public static void ShowConsoleError(string message)
        {
            Console.WriteLine(string.Empty);
            if (!string.IsNullOrEmpty(message))
                Console.WriteLine("FAILURE: {0}", message);

            Console.WriteLine(string.Empty);
            Console.WriteLine("press any key to abort installation and close console.");
            // Waits for a line of input only when StopOnError is true, so the console stays
            // visible until the user responds; otherwise the process exits at once.
            if (StopOnError)
                Console.ReadLine();

            // Exit code -1 means the installation failed, as listed in the console help text.
            Environment.Exit(-1);
        }
    }
}
