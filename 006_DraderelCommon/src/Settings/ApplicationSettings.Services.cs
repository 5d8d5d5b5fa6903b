using System;

namespace Draderel.Common.Settings
{
    /// <summary>
    /// Settings the services keep for themselves.
    /// </summary>
    public partial class ApplicationSettings
    {
        /// <summary>
        /// When the update service's log watch last saw a crash message (stored as "ClrProblemLastOccurance").
        /// </summary>
        public DateTime ClrProblemLastOccurance
        {
            get => GetDateTimeSettings("ClrProblemLastOccurance", DateTime.MinValue);
            set => SetSetting("ClrProblemLastOccurance", value);
        }
    }
}
