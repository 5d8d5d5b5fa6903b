/*
 * Runs the game only when the command line contains a "startgame" argument; otherwise it shows a
 * message and then a console form as a modal dialog. The unhandled-exception handler is registered
 * first, so that crashes in either path are reported through the Raygun client. When the licence
 * database holds an e-mail, those reports also carry customer details.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Draderel.Common.Database;
using Draderel.Common.Database.Licence;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using Draderel.Licence;
using Draderel.Utils;
using static Draderel.Common.Raygun;

namespace EasterEgg
{
  internal static class Program
  {
    /// <summary>
    ///   The main entry point for the application.
    /// </summary>
    [STAThread]
    private static void Main()
    {
      AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

      // Contains compares whole arguments exactly, so a value such as "-startgame" would not
      // match.
      if (Environment.GetCommandLineArgs().Contains("startgame"))
      {
        var gameObject = new GameObject();
        gameObject.Run();
      }
      else
      {
        MessageBox.Show("EasterEgg can't be started manually.\r\nYou have to find out a proper way!");
        var formConsole = new FormConsole();
        formConsole.ShowDialog();
      }
    }

    private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
    {
      // Any failure while reading licence data is swallowed here, so the crash report below is
      // still sent.
      try
      {
        DatabaseConnector.DoWith(connector =>
                                 {
                                   // User details are replaced only when an e-mail is present;
                                   // otherwise the report goes out with whatever UserInfo the
                                   // client already holds.
                                   if (connector.GetEMail().HasContent())
                                   {
                                     Client.UserInfo = new Mindscape.Raygun4Net.Messages.RaygunIdentifierMessage(connector.GetEMail());
                                     Client.UserInfo.IsAnonymous = false;
                                     Client.UserInfo.FullName = $"{connector.GetFirma()} ({connector.GetInhaber()}), KdNr: {connector.GetKdNr()}";
                                     Client.UserInfo.Identifier = connector.GetLicence();
                                     Client.UserInfo.Email = connector.GetEMail();
                                   }
                                 },
                                 new LicenceLogin());
      }
      catch
      {
      }

      ExceptionUtils.DoCatched(() =>
                               {
                                 // ExceptionObject is typed as object, so the as-cast gives null
                                 // when a non-Exception value was thrown.
                                 Client.Send(e.ExceptionObject as Exception);
                               });
    }
  }
}
