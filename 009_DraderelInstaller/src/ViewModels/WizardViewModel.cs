using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;
using Draderel.Common.Logging;

namespace Draderel.Installer.ViewModels
{
    /// <summary>
    /// Walks the installer's steps in order over the view's documents (the pages were added in
    /// the same order as the steps), leaving out the steps that say Skip. Closing asks first,
    /// unless the finish page closes the installer itself.
    /// </summary>
    public class WizardViewModel : IWizardViewModel
    {
        private readonly List<IWizardPageViewModel> pages;
        private readonly WindowsUIView view;
        private readonly Form form;
        private int index;

        public WizardViewModel(IWizardPageViewModel[] pages, WindowsUIView view, Form form)
        {
            this.pages = pages.ToList();
            this.view = view;
            this.form = form;
        }

        public IWizardPageViewModel CurrentPage => pages[index];

        public int CurrentIndex => index;

        public void PageCompleted()
        {
            var page = CurrentPage as WizardPageViewModel;
            if (page != null)
            {
                page.Completed = true;
            }
            Next();
        }

        public bool CanPrev() => CurrentPage.CanReturn && PrevIndex() >= 0 && pages[PrevIndex()].CanReturn;

        public void Prev()
        {
            if (!CanPrev()) return;
            index = PrevIndex();
            Show();
        }

        public bool CanNext() => CurrentPage.IsComplete && HasNextPage();

        public bool ShowNext() => HasNextPage();

        public void Next()
        {
            if (!CanNext()) return;
            index = NextIndex();
            Show();
        }

        public bool HasNextPage() => NextIndex() < pages.Count;

        public bool CanClose() => true;

        /// <summary>
        /// isClosing: the user asks to leave, so the installer asks before it closes; false: the
        /// installer is done and closes at once.
        /// </summary>
        public void Close(bool isClosing)
        {
            if (isClosing && MessageBox.Show(form, Translator.GetText("txtReallyExit"), form.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }
            Log.Info("Installer closed on step {0}", index);
            form.Close();
        }

        private int NextIndex()
        {
            int next = index + 1;
            while (next < pages.Count && ((pages[next] as WizardPageViewModel)?.Skip ?? false)) next++;
            return next;
        }

        private int PrevIndex()
        {
            int prev = index - 1;
            while (prev >= 0 && ((pages[prev] as WizardPageViewModel)?.Skip ?? false)) prev--;
            return prev;
        }

        private void Show()
        {
            if (index < view.Documents.Count) view.Controller.Activate(view.Documents[index]);
        }
    }
}
