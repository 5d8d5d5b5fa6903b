/*
 * Starts the app: adds TLS 1.2 to the allowed protocols, applies the Office 2013 DevExpress skin,
 * sets WinForms rendering defaults, then runs the message loop under LogisticanContext.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using System;
using System.Net;
using Draderel.Common.Logging;
using Draderel.Logistican;
using Draderel.Wawi;

namespace Logistican
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            //needed for HTTPS connections (will not work otherwise)
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
            SkinManager.EnableFormSkins();
            UserLookAndFeel.Default.SetSkinStyle("Office 2013");
            System.Windows.Forms.Application.EnableVisualStyles();
            // This has to run before any window is created, or WinForms throws
            // InvalidOperationException.
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            System.Windows.Forms.Application.Run(new LogisticanContext());
        }
    }
}
