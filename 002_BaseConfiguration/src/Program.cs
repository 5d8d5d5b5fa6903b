/*
 * Starts the configuration application, running the main form with the command-line arguments only
 * when the process has administrator rights.
 */
using System;
using System.Windows.Forms;
using Draderel.Utils;

namespace BaseConfiguration
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            if (!AdminUtils.IsAdministrator())
            {
                new Forms.RestartAsAdmin().ShowDialog();
                // Exits once the dialog closes, so the main form never starts without admin
                // rights.
                return;
            }

            Application.Run(new Forms.MainForm(args));
        }
    }
}
