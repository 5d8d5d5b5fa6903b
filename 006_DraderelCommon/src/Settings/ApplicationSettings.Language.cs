namespace Draderel.Common.Settings
{
    public partial class ApplicationSettings
    {
        /// <summary>
        /// The language the installation was set up in (two letters, e.g. "de"); the installer
        /// stores the one its wizard ran in.
        /// </summary>
        public string Language
        {
            get => GetSetting("Language");
            set => SetSetting("Language", value);
        }
    }
}
