using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking2010.Views.WindowsUI;

namespace Draderel.Logistican
{
    /// <summary>
    /// One step of the label wizard. A step is complete once its page has moved on, and every
    /// step but the first may be returned from.
    /// </summary>
    public class WizardPageViewModel : IWizardPageViewModel
    {
        public WizardPageViewModel(bool canReturn)
        {
            CanReturn = canReturn;
        }

        public bool IsComplete { get; set; }

        public bool CanReturn { get; private set; }
    }

    /// <summary>
    /// Walks the pages of a page group in order: Next shows the following document, Prev the one
    /// before, Close closes the form that holds the view.
    /// </summary>
    public class WizardViewModel : IWizardViewModel
    {
        private readonly List<IWizardPageViewModel> pages;
        private readonly WindowsUIView view;
        private readonly PageGroup pageGroup;
        private readonly Form owner;
        private int index;

        public WizardViewModel(IEnumerable<IWizardPageViewModel> pages, WindowsUIView view, PageGroup pageGroup, Form owner)
        {
            this.pages = pages.ToList();
            this.view = view;
            this.pageGroup = pageGroup;
            this.owner = owner;
        }

        public IWizardPageViewModel CurrentPage => pages[index];

        public int CurrentIndex => index;

        public void PageCompleted()
        {
            var page = CurrentPage as WizardPageViewModel;
            if (page != null) page.IsComplete = true;
        }

        public bool CanPrev() => index > 0 && CurrentPage.CanReturn;

        public void Prev()
        {
            if (!CanPrev()) return;
            index--;
            Show();
        }

        public bool CanNext() => HasNextPage() && CurrentPage.IsComplete;

        public bool ShowNext() => HasNextPage();

        public void Next()
        {
            if (!CanNext()) return;
            index++;
            Show();
        }

        public bool HasNextPage() => index < pages.Count - 1;

        public bool CanClose() => true;

        public void Close(bool isClosing)
        {
            if (!isClosing) owner.Close();
        }

        private void Show()
        {
            if (index < pageGroup.Items.Count) view.Controller.Activate(pageGroup.Items[index]);
        }
    }
}
