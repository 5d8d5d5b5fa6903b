/*
 * A wizard page reports whether it is complete and whether returning is allowed.
 */
namespace Draderel.Logistican
{
    public interface IWizardPageViewModel
    {
        bool IsComplete
        {
            get;
        }

        bool CanReturn
        {
            get;
        }
    }
}
