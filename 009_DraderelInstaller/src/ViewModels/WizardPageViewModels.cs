namespace Draderel.Installer.ViewModels
{
    /// <summary>
    /// A step of the installer: complete once its page has done its work. A step may be left out
    /// (Skip) when the choices made before make it needless.
    /// </summary>
    public abstract class WizardPageViewModel : IWizardPageViewModel
    {
        /// <summary>
        /// Set when the page reports its work done (IWizardViewModel.PageCompleted).
        /// </summary>
        public bool Completed { get; set; }

        public virtual bool IsComplete => Completed;

        public virtual bool CanReturn => true;

        public virtual bool Skip => false;
    }

    public class StartPageViewModel : WizardPageViewModel
    {
        public override bool CanReturn => false;
    }

    public class EulaPageViewModel : WizardPageViewModel
    {
        public bool Accepted { get; set; }

        public override bool IsComplete => Accepted;
    }

    public class DatabaseChosePageViewModel : WizardPageViewModel
    {
    }

    /// <summary>
    /// The local SQL Server's set-up; needed only when the database is to run on this machine.
    /// </summary>
    public class DatabaseLokalDownloadPageViewModel : WizardPageViewModel
    {
        public override bool Skip => Settings.Location != DatabaseLocations.Lokal;
    }

    /// <summary>
    /// The values Settings.Location takes: the database on this machine, on a server of the
    /// network, or at a hosting provider (the console installation).
    /// </summary>
    public static class DatabaseLocations
    {
        public const string Lokal = "Lokal";
        public const string Server = "Server";
        public const string Hosting = "Hosting";
    }

    public class DatabaseInitPageViewModel : WizardPageViewModel
    {
        /// <summary>
        /// Set when databases, user and tables are done; the user cannot go back behind it.
        /// </summary>
        public bool Finished { get; set; }

        public override bool IsComplete => Finished;

        public override bool CanReturn => !Finished;
    }

    public class InstallPageViewModel : WizardPageViewModel
    {
        public override bool CanReturn => !Completed;
    }

    public class LicenceChosePageViewModel : WizardPageViewModel
    {
    }

    /// <summary>
    /// The key check; left out when a trial was chosen.
    /// </summary>
    public class CheckLicencePageViewModel : WizardPageViewModel
    {
        public override bool Skip => Settings.LicenceStep == LicenceSteps.Trial;

        public override bool IsComplete => Settings.LicenceValid;
    }

    /// <summary>
    /// The values Settings.LicenceStep takes.
    /// </summary>
    public static class LicenceSteps
    {
        public const string Key = "Key";
        public const string Trial = "Trial";
    }

    public class UpdatePageViewModel : WizardPageViewModel
    {
        public bool UpdatesSearched { get; set; }

        public bool UpdatesInstalled { get; set; }

        public override bool IsComplete => UpdatesSearched && UpdatesInstalled;

        public override bool CanReturn => false;
    }

    public class FinishPageViewModel : WizardPageViewModel
    {
        public override bool CanReturn => false;
    }
}
