/*
 * Final wizard step: its button marks the last list entry as done, tries to start the main
 * application elevated from the environment path, and then ends this configuration process.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using BaseConfiguration.Properties;

namespace BaseConfiguration.Forms.Panels{
    public partial class PanelFinished : PanelBase{

        public PanelFinished() {
            try {
                InitializeComponent();
            }catch( Exception e ){
                Console.WriteLine(e);
                ExceptionUtils.DoCatched(() => {
                    MessageBox.Show(string.Format(Resources.Es_gab_ein_Problem_beim_Erzeugen_von, nameof(PanelFinished)));
                }, false, Log.LogLevel.Error);
            }
        }

        /// <summary>
        /// Index 6 is the last entry of the main form's step list.
        /// </summary>
        public override int _checkBoxListIndex{get { return 6; } }
        /// <summary>
        /// Returns the type name, which equals the Name set in the designer, so SwitchPanel can
        /// find this panel by it.
        /// </summary>
        public static string PanelName{ get { return typeof(PanelFinished).Name; } }
        /// <summary>
        /// Starts the main application elevated if Draderel.exe exists in the environment path,
        /// otherwise tells the user; after the start or the message, this process is ended.
        /// </summary>
        public override void BtnNext_Click( object sender, EventArgs e ){
            this.mainForm.SetCheckboxState(this._checkBoxListIndex, CheckState.Checked);

            string payload = Path.Combine(Draderel.Utils.UnicornEnvironment.EnvironmentPath, @"Draderel.exe");
            if( File.Exists(payload) ){
                Process restart = new Process {
                    StartInfo = {
                        FileName = payload,
                        UseShellExecute = true,
                        Verb = @"runas"
                    }
                };

                try{
                    // Start throws Win32Exception when the elevation prompt is declined or the
                    // file cannot run; the exception is only logged, and the process still ends
                    // below.
                    restart.Start();
                }catch( Win32Exception ex ){
                    Console.WriteLine(ex);
                }
            }else{
                MessageBox.Show(this, Resources.PanelFinished_BtnNext_Click_,
                                Resources.unicorn_2_Oberfläche, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            try{
                // If killing the own process throws, Environment.Exit ends it with code 0 instead.
                Process.GetCurrentProcess().Kill();
            }catch{
                Environment.Exit(0);
            }
        }
    }
}
