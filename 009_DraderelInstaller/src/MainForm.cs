using DevExpress.Utils;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using DevExpress.XtraEditors;
using Draderel.Common;
using Draderel.Common.Database;
using Draderel.Common.Logging;
using Draderel.Installer.ViewModels;
using Draderel.Installer.Views;
using System;

namespace Draderel.Installer
{
    /// <summary>
    /// MainForm.
    /// </summary>
    /// <seealso cref="DevExpress.XtraEditors.XtraForm" />
    public partial class MainForm : XtraForm
    {
        #region Attributes (3)

        private const int CS_DROPSHADOW = 0x00020000;

        private IWizardViewModel wizardViewModel;

        public string location = string.Empty;

        #endregion Attributes

        #region Constructors (1)

        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="MainForm"/> Klasse.
        /// </summary>
        public MainForm(bool ressourcesCheck = true)
        {
            InitializeComponent();

            //init wizard popup
            wizardViewModel = new WizardViewModel(new IWizardPageViewModel[]{
                new StartPageViewModel(), //0
                new EulaPageViewModel(),
                new DatabaseChosePageViewModel(),
                new DatabaseLokalDownloadPageViewModel(),
                new DatabaseInitPageViewModel(),
                new InstallPageViewModel(),
                new LicenceChosePageViewModel(),
                new CheckLicencePageViewModel(),
                new UpdatePageViewModel(),
                new FinishPageViewModel()  //9
            }, windowsUIView1, this);
            // Pages are added in the same order as the page view models above, and the page group
            // below receives them in this order. A step that is added or moved must change both
            // lists together.
            windowsUIView1.AddDocument(new ucStartPage() { Text = "Start" });
            windowsUIView1.AddDocument(new ucEulaPage() { Text = "Eula" });
            windowsUIView1.AddDocument(new ucDatabaseChosePage() { Text = "DatenbankLocation" });
            windowsUIView1.AddDocument(new ucDatabaseLokalDownloadPage() { Text = "DatenbankLogin" });
            windowsUIView1.AddDocument(new ucDatabaseInitPage() { Text = "DatenbankCreate" });
            windowsUIView1.AddDocument(new ucInstalltPage() { Text = "Install" });
            windowsUIView1.AddDocument(new ucLicenceChosePage() { Text = "LizenzChose" });
            windowsUIView1.AddDocument(new ucCheckLicencePage() { Text = "LizenzCheck" });
            windowsUIView1.AddDocument(new ucUpdatePage() { Text = "Update" });
            windowsUIView1.AddDocument(new ucFinishPage() { Text = "Finish" });

            //add all Documents in the PageGroup
            foreach (Document document in windowsUIView1.Documents)
            {
                pageGroup.Items.Add(document);
            }

            // FormRessourcesCheck.Checked is static, so a check already passed in this process is
            // not repeated. Passing false skips the check entirely.
            if (ressourcesCheck&&!FormRessourcesCheck.Checked)
            {
                FormRessourcesCheck form = new FormRessourcesCheck();
                form.StartCheck();
                form.ShowDialog();
                if (!form.CheckSuccess)
                {
                    // A failed check ends the process with exit code 0 before the wizard is shown.
                    Environment.Exit(0);
                }
            }
        }

        /// <summary>
        /// Handles the NavigationBarsShowing event of the windowsUIView1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="NavigationBarsCancelEventArgs"/> instance containing the event data.</param>
        void windowsUIView1_NavigationBarsShowing(object sender, NavigationBarsCancelEventArgs e)
        {
            // Hides the view's built-in navigation bars, so pages change only through the back,
            // next and exit actions.
            e.Cancel = true;
        }

        /// <summary>
        /// Handles the NavigatedTo event of the windowsUIView1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="NavigationEventArgs"/> instance containing the event data.</param>
        private void windowsUIView1_NavigatedTo(object sender, NavigationEventArgs e)
        {
            // Every page receives the same wizard view model as its navigation parameter.
            e.Parameter = wizardViewModel;
        }

        /// <summary>
        /// Handles the QueryDocumentActions event of the windowsUIView1 control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="QueryDocumentActionsEventArgs"/> instance containing the event data.</param>
        private void windowsUIView1_QueryDocumentActions(object sender, QueryDocumentActionsEventArgs e)
        {
            // Image indexes 0, 1 and 2 are the backward, forward and cancel icons loaded in
            // InitializeComponent. Each action is enabled only while its Can method returns true.
            e.DocumentActions.Add(new DocumentAction(
                document => wizardViewModel.CanPrev(),
                document => wizardViewModel.Prev()) { Caption = Translator.GetText("txtBack"), Image = imageList1.Images[0] });

            e.DocumentActions.Add(new DocumentAction(
               document => wizardViewModel.CanNext(),
               document => wizardViewModel.Next()) { Caption = Translator.GetText("txtNext"), Image = imageList1.Images[1] });

            e.DocumentActions.Add(new DocumentAction(
               document => wizardViewModel.CanClose(),
               document => wizardViewModel.Close(true)) { Caption = Translator.GetText("txtExit"), Image = imageList1.Images[2] });
        }
        /// <summary>
        /// Gets the required creation parameters when the control handle is created.
        /// </summary>
        /// <value></value>
        /// <returns>A <see cref="T:System.Windows.Forms.CreateParams"></see> that contains the required creation parameters when the handle to the control is created.</returns>
        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                // Schatten unter Formular
                System.Windows.Forms.CreateParams cp = base.CreateParams;
                // Adds a drop shadow to the window class. The form has no border of its own
                // because FormBorderStyle is None.
                cp.ClassStyle |= CS_DROPSHADOW;
                return cp;
            }
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control" /> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
