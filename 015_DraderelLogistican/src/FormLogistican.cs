using System;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010;
using DevExpress.XtraBars.Docking2010.Views;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using DevExpress.XtraEditors;

namespace Draderel.Logistican
{
    /// <summary>
    /// The label wizard: ViewInfo (what goes where), ViewArticle (which articles go into the
    /// parcel) and ViewWeight (the weighed grams). The pages read and fill the one LabelInfo
    /// of the wizard that is open; only one wizard is open at a time.
    /// </summary>
    public class FormLogistican : XtraForm
    {
        private static FormLogistican current;

        private readonly DocumentManager documentManager;
        private readonly WindowsUIView windowsUIView;
        private readonly PageGroup pageGroup;
        private readonly WizardViewModel wizardViewModel;
        private readonly ViewWeight viewWeight;

        /// <summary>
        /// The label the open wizard works on; set before its pages are built, because they read
        /// it in their constructors.
        /// </summary>
        public static LabelInfo LabelInfo { get; private set; }

        public FormLogistican(LabelInfo labelInfo)
        {
            LabelInfo = labelInfo;
            current = this;

            var components = new System.ComponentModel.Container();
            documentManager = new DocumentManager(components);
            windowsUIView = new WindowsUIView(components);
            pageGroup = new PageGroup(components) { Name = "pageGroup" };
            pageGroup.Properties.ShowPageHeaders = DevExpress.Utils.DefaultBoolean.True;
            windowsUIView.Caption = "Versandlabel " + labelInfo.LieferscheinNr;
            windowsUIView.ContentContainers.Add(pageGroup);
            windowsUIView.NavigationBarsShowing += (s, e) => e.Cancel = true;
            windowsUIView.NavigatedTo += (s, e) => e.Parameter = wizardViewModel;
            documentManager.View = windowsUIView;
            documentManager.ContainerControl = this;

            Text = "unicorn 2 - Versandlabel erzeugen";
            ClientSize = new System.Drawing.Size(860, 480);
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;

            viewWeight = new ViewWeight { Text = "Gewicht" };
            wizardViewModel = new WizardViewModel(new IWizardPageViewModel[]
            {
                new WizardPageViewModel(false),
                new WizardPageViewModel(true),
                new WizardPageViewModel(true)
            }, windowsUIView, pageGroup, this);
            foreach (Control page in new Control[] { new ViewInfo { Text = "Info" }, new ViewArticle { Text = "Artikel" }, viewWeight })
            {
                pageGroup.Items.Add((Document)windowsUIView.AddDocument(page));
            }
            FormClosed += (s, e) => current = null;
        }

        /// <summary>
        /// Completes the shown page and moves the open wizard on to the next one.
        /// </summary>
        public static void SkipPage()
        {
            if (current == null) return;
            current.wizardViewModel.PageCompleted();
            current.wizardViewModel.Next();
        }

        /// <summary>
        /// Shows the label's expected weight on the weight page of the open wizard.
        /// </summary>
        public static void SetShouldWeight()
        {
            current?.viewWeight.SetShouldWeight();
        }

        /// <summary>
        /// Runs the wizard for a label on its own UI thread and waits for it; true when the user
        /// finished it (WizardCompleted), false when it was closed.
        /// </summary>
        public static bool ShowWizard(LabelInfo labelInfo)
        {
            var thread = new System.Threading.Thread(() =>
            {
                using (var form = new FormLogistican(labelInfo))
                {
                    Application.Run(form);
                }
            });
            thread.SetApartmentState(System.Threading.ApartmentState.STA);
            thread.Start();
            thread.Join();
            return labelInfo.WizardCompleted;
        }
    }
}
