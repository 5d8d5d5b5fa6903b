namespace Draderel.Installer.ViewModels
{
    /// <summary>
    /// The installer's wizard as its pages see it (the same shape as the label wizard's
    /// Draderel.Logistican.IWizardViewModel, which lives in a program this one cannot reference).
    /// </summary>
    public interface IWizardViewModel
    {
        /// <summary>
        /// Marks the shown page complete and moves on to the next page.
        /// </summary>
        void PageCompleted();

        bool CanPrev();
        void Prev();

        bool CanNext();
        bool ShowNext();
        void Next();

        bool HasNextPage();

        IWizardPageViewModel CurrentPage { get; }

        bool CanClose();
        void Close(bool isClosing);
    }

    public interface IWizardPageViewModel
    {
        bool IsComplete { get; }

        bool CanReturn { get; }
    }
}
