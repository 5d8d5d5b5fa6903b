/*
 * Starts the uninstaller. It takes the install path from the first argument or from a built-in
 * default, stores the path and the instance name derived from it in Settings, applies the
 * DevExpress skin and runs MainForm. Unhandled exceptions are sent to Raygun, tagged with the
 * licence holder when a licence with an e-mail can be read.
 */
using System;
using System.Windows.Forms;
using Draderel.Common.Logging;

namespace Draderel.TempUninstaller
{
    internal static class Program
    {
        #region Methods

        [STAThread]
        private static void Main(string[] args)
        {
            // Registered first so that failures during the rest of startup also reach the handler.
            AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);
            Draderel.Common.Logging.Log.Identity("TempUninstaller");
           
            // Without an argument a built-in default is used; the chained Replace calls turn
            // placeholder tokens back into punctuation, spaces and backslashes.
            Settings.InstallPath = (args.Length > 0 ? args[0] : @"CUNI2DOPPELPUNKTUNI2UNI2BACKSLASHUNI2ProgramUNI2LEERZEICHENUNI2FilesUNI2LEERZEICHENUNI2UNI2KLAMMERAUFUNI2x86UNI2KLAMMERZUUNI2UNI2BACKSLASHUNI2marcosUNI2LEERZEICHENUNI2softwareUNI2BACKSLASHUNI2unicornUNI2LEERZEICHENUNI22UNI2BACKSLASHUNI2InstanzUNI2LEERZEICHENUNI21").Replace("UNI2UNTERSTRICHUNI2", "_").Replace("UNI2MINUSUNI2", "-").Replace("UNI2KOMMAUNI2", ",").Replace("UNI2PUNKTUNI2", ".").Replace("UNI2KLAMMERZUUNI2", ")").Replace("UNI2KLAMMERAUFUNI2", "(").Replace("UNI2DOLLARUNI2", "$").Replace("UNI2PARAGRAPHUNI2", "§").Replace("UNI2MINUSUNI2", ":").Replace("UNI2LEERZEICHENUNI2", " ").Replace("UNI2BACKSLASHUNI2", "\\").Replace("UNI2DOPPELPUNKTUNI2", ":");
            // The instance name is the text after the last backslash, e.g. "D:\Apps\Inst" gives
            // "Inst"; with no backslash LastIndexOf returns -1, so the whole path is kept.
            Settings.Instanz = Settings.InstallPath.Substring(Settings.InstallPath.LastIndexOf("\\") + 1);

            DevExpress.Skins.SkinManager.EnableFormSkins();
            DevExpress.LookAndFeel.UserLookAndFeel.Default.SetSkinStyle("Office 2013");
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm());
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // Licence lookup failures are swallowed so the exception below is still sent.
            try {
                Draderel.Common.Database.DatabaseConnector.DoWith(licence =>
                {
                    // User info is set only when the licence yields a non-empty e-mail.
                    if (Draderel.Utils.TextUtils.HasContent(Licence.Lic.GetEMail(licence), false))
                    {
                        Draderel.Common.Raygun.Client.UserInfo = new Mindscape.Raygun4Net.Messages.RaygunIdentifierMessage(Licence.Lic.GetEMail(licence));
                        Draderel.Common.Raygun.Client.UserInfo.IsAnonymous = false;
                        Draderel.Common.Raygun.Client.UserInfo.FullName = $"{Licence.Lic.GetFirma(licence)} ({Licence.Lic.GetInhaber(licence)}), KdNr: {Licence.Lic.GetKdNr(licence)}" ;
                        Draderel.Common.Raygun.Client.UserInfo.Identifier = Draderel.Licence.Lic.GetLicence(licence);
                        Draderel.Common.Raygun.Client.UserInfo.Email = Licence.Lic.GetEMail(licence);
                    }
                }, new Common.Database.Licence.LicenceLogin());
            } catch { }
            Common.Utils.ExceptionUtils.DoCatched(() =>
            {
                Draderel.Common.Raygun.Client.Send(e.ExceptionObject as Exception);
            });
        }

        #endregion Methods
    }
}
