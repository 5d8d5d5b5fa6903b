using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using DevExpress.XtraEditors;

namespace Draderel.Logistican.Views
{
    /// <summary>
    /// Base of the label wizard's pages: a page receives the wizard as its navigation parameter
    /// when the view shows it, and reaches the wizard and its current page through it.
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
    }
}
