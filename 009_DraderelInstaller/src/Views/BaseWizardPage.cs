using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using DevExpress.XtraEditors;
using Draderel.Installer.ViewModels;

namespace Draderel.Installer.Views
{
    /// <summary>
    /// Base of the installer's pages: a page receives the wizard as its navigation parameter when
    /// the view shows it. The helpers lay a page out like the designed ones: the orange picture
    /// panel on the left, a bold heading and the controls to its right.
    /// </summary>
    public class BaseWizardPage : XtraUserControl, ISupportNavigation
    {
        private IWizardViewModel wizardViewModel;

        protected IWizardPageViewModel PageViewModel => WizardViewModel?.CurrentPage;

        protected IWizardViewModel WizardViewModel => wizardViewModel;

        void ISupportNavigation.OnNavigatedTo(INavigationArgs args)
        {
            wizardViewModel = args.Parameter as IWizardViewModel;
            OnNavigatedTo();
        }

        void ISupportNavigation.OnNavigatedFrom(INavigationArgs args)
        {
        }

        /// <summary>
        /// Called each time the page is shown, after the wizard is known.
        /// </summary>
        protected virtual void OnNavigatedTo()
        {
        }

        protected void AddFrame(string heading)
        {
            Size = new Size(860, 400);
            Controls.Add(new Panel
            {
                BackColor = Color.FromArgb(246, 146, 30),
                BackgroundImage = Properties.Resources.Install,
                Location = new Point(12, 12),
                Size = new Size(253, 371)
            });
            Controls.Add(new Label
            {
                AutoSize = true,
                Font = new Font("Segoe UI Semibold", 15.75F, FontStyle.Bold),
                Location = new Point(304, 12),
                Text = heading
            });
        }

        protected Label AddLabel(string text, int x, int y)
        {
            var label = new Label { AutoSize = true, Location = new Point(x, y), Text = text };
            Controls.Add(label);
            return label;
        }

        protected SimpleButton AddButton(string text, int x, int y)
        {
            var button = new SimpleButton { Location = new Point(x, y), Size = new Size(110, 28), Text = text };
            Controls.Add(button);
            return button;
        }

        protected TextEdit AddTextEdit(int x, int y, int width)
        {
            var edit = new TextEdit { Location = new Point(x, y), Size = new Size(width, 20) };
            Controls.Add(edit);
            return edit;
        }
    }
}
