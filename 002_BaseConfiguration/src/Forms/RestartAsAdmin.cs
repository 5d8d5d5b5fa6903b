/*
 * Tells the user that administrator rights are missing; closing the window in any way starts this
 * same executable again with the runas verb, in the current directory.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using BaseConfiguration.Properties;

namespace BaseConfiguration.Forms{
    public partial class RestartAsAdmin : Form{

        public RestartAsAdmin() {
            try{
                InitializeComponent();

            }catch( Exception e ){
                Console.WriteLine(e);
                ExceptionUtils.DoCatched(() => {
                    MessageBox.Show(string.Format(Resources.Es_gab_ein_Problem_beim_Erzeugen_von, nameof(RestartAsAdmin)));
                }, false, Log.LogLevel.Error);
            }
        }

        private void BtnRestart_Click( object sender, EventArgs e ){
            // Only closes the form; the relaunch happens in the FormClosing handler.
            this.Close();
        }

        private void RestartAsAdmin_FormClosing( object sender, FormClosingEventArgs e ){
            ProcessStartInfo proc = new ProcessStartInfo {
                UseShellExecute = true,
                WorkingDirectory = Environment.CurrentDirectory,
                FileName = Application.ExecutablePath,
                Verb = "runas"
            };

            try{
                // A failed or declined elevated start is only logged, and the form still closes.
                Process.Start(proc);
            } catch(Exception exception) {
                Console.WriteLine(exception);
            }
        }
    }
}
