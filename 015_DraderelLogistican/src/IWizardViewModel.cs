/*
 * Wizard contract: guarded back, forward and close steps around a current page that can signal its
 * completion.
 */
namespace Draderel.Logistican
{
    public interface IWizardViewModel
    {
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
}
