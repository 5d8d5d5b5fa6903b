/*
 * Hosts the configuration wizard: seven step panels are created once inside panelMain, and
 * SwitchPanel shows one of them at a time by its control name. The step list on the left matches
 * the panels by index and ignores user input, so only SetCheckboxState, which panels reach through
 * their mainForm reference, changes checks, selection and the progress bar. The _lastSelectedIndex
 * field is shared: SetCheckboxState writes it and the selection handler restores it.
 */
using System;
using System.Windows.Forms;
using Draderel.Common.Logging;
using Draderel.Common.Utils;
using BaseConfiguration.Forms.Panels;
using BaseConfiguration.Properties;

namespace BaseConfiguration.Forms{
    /// <summary>
    /// This is the main form and parent of all panels.
    /// It coordinates all panels and the status checkboxlist.
    /// </summary>
    public partial class MainForm : Form{

        private string[] _args;

        public MainForm( string[] args ){
            _args = args;
            Initialize();
            SwitchPanel(PanelWelcome.PanelName);
        }

        private void Initialize() {
            try{
                // Order matters: the designer controls must exist before panels are added to
                // panelMain and before the list and bar are set up.
                InitializeComponent();
                InitializePanels();
                InitializeCheckboxes();
                InitializeProgressbars();
            }catch( Exception e ){
                Console.WriteLine(e);
                ExceptionUtils.DoCatched(() => {
                    MessageBox.Show(string.Format(Resources.Es_gab_ein_Problem_beim_Erzeugen_von, nameof(MainForm)));
                }, false, Log.LogLevel.Error);
            }
        }

        private void InitializeProgressbars(){
            // The seven steps are indexed 0 to 6, so the bar's Value equals the current step
            // index; step 3 fills half the bar, and step 6 fills all of it.
            pBarComplete.Maximum = 6;
            pBarComplete.Style = ProgressBarStyle.Continuous;
            pBarComplete.Value = 0;
        }

        private void InitializePanels(){
            CreatePanel(new PanelWelcome());
            CreatePanel(new PanelRegistry());
            CreatePanel(new PanelDatabase());
            CreatePanel(new PanelTables());
            CreatePanel(new PanelLicence());
            CreatePanel(new PanelUpdate());
            CreatePanel(new PanelFinished());
        }

        private void InitializeCheckboxes() {
            // The ItemCheck handler reverts every change, so it is detached while the boxes are
            // cleared.
            cheLiBoxSteps.ItemCheck -= cheLiBoxSteps_ItemCheck;
            try{
                for( int i = 0; i < cheLiBoxSteps.Items.Count; i++ ){
                    cheLiBoxSteps.SetItemChecked(i, false);
                }
            }catch( Exception e ){
                Console.WriteLine(e);
            }
            cheLiBoxSteps.ItemCheck += cheLiBoxSteps_ItemCheck;
        }

        private void CreatePanel<T>( T panel ) where T : PanelBase{
            if( panel == null ){
                Console.WriteLine(nameof(MainForm) + @".CreatePanel<T>() could not create a panel when its null");
                return;
            }
            try{
                // A panel is added only if no direct child has its Name yet, so a second
                // InitializePanels call adds only missing panels.
                if( panelMain.Controls.Find(panel.Name, false).Length == 0 ){
                    // The back-reference lets the panel call SetCheckboxState and SwitchPanel;
                    // each panel starts hidden until SwitchPanel shows it.
                    panel.mainForm = this;
                    panel.Dock = DockStyle.Fill;
                    panel.Visible = false;
                    panelMain.Controls.Add(panel);
                }
            }catch( Exception e ){
                Console.WriteLine(nameof(MainForm) + @".CreatePanel<T>() could not generate panel: " + panel.Name);
                Console.WriteLine(e);
            }
        }

        public void SetCheckboxState(int index, CheckState checkState) {

            // Detaching both handlers keeps this change from being reverted or having its
            // selection snapped back; they are reattached after the try, even when it fails.
            cheLiBoxSteps.ItemCheck -= cheLiBoxSteps_ItemCheck;
            cheLiBoxSteps.SelectedIndexChanged -= cheLiBoxSteps_SelectedIndexChanged;

            try{

                // Unchecked marks the current step: it becomes the remembered selection, and the
                // bar moves to its index. An index outside 0 to 6 throws here and is only logged.
                if( checkState == CheckState.Unchecked ){
                    _lastSelectedIndex = index;
                    pBarComplete.Value = index;
                    pBarComplete.Refresh();
                }

                cheLiBoxSteps.SetItemCheckState(index, checkState);
                cheLiBoxSteps.SetSelected(index, checkState == CheckState.Unchecked);

            }catch( Exception e ){
                Console.WriteLine(e);
            }

            cheLiBoxSteps.SelectedIndexChanged += cheLiBoxSteps_SelectedIndexChanged;
            cheLiBoxSteps.ItemCheck += cheLiBoxSteps_ItemCheck;

        }

        public void SwitchPanel( string panelName ){
            if( panelName.IsNullOrEmpty() ){
                Console.WriteLine(nameof(MainForm) + @".SwitchPanel() could not switch to a panel without a name");
                return;
            }
            try{
                foreach( Control control in panelMain.Controls ){
                    control.Visible = false;
                }
                Control[] target = panelMain.Controls.Find(panelName, false);
                if( target.Length == 0 ){
                    // Every panel is already hidden; a missing panel triggers one rebuild, and if
                    // it is still missing, target[0] below throws and the catch logs it.
                    InitializePanels();
                    target = panelMain.Controls.Find(panelName, false);
                    if (target.Length == 0){
                        Console.WriteLine(nameof(MainForm) + @".SwitchPanel() could not find panel: " + panelName);
                    }
                }
                if( target.Length > 1 ){
                    Console.WriteLine(nameof(MainForm) + @".SwitchPanel() found more than one panel: " + panelName);
                }
                // When names are duplicated, only the first match is shown.
                target[0].Visible = true;
            }catch( Exception e ){
                Console.WriteLine(nameof(MainForm) + @".SwitchPanel() could not switch to panel: " + panelName);
                Console.WriteLine(e);
            }
        }

        private void cheLiBoxSteps_ItemCheck(object sender, ItemCheckEventArgs e) {
            // Keeps the current value, so user clicks never change a check.
            e.NewValue = e.CurrentValue;
        }

        private int _lastSelectedIndex = -1;
        private void cheLiBoxSteps_SelectedIndexChanged(object sender, EventArgs e) {
            cheLiBoxSteps.SelectedIndexChanged -= cheLiBoxSteps_SelectedIndexChanged;
            cheLiBoxSteps.ClearSelected();
            // Setting SelectedIndex raises this event again, which is why the handler detaches
            // itself first; the initial -1 leaves nothing selected.
            cheLiBoxSteps.SelectedIndex = _lastSelectedIndex;
            cheLiBoxSteps.SelectedIndexChanged += cheLiBoxSteps_SelectedIndexChanged;
        }

    }

}
