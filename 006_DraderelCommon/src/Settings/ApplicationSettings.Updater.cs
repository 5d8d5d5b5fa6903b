using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Settings
{
    /// <summary>
    /// Settings the updater keeps for itself.
    /// </summary>
    public partial class ApplicationSettings
    {
        /// <summary>
        /// The numbered updates and whether each is applied, stored as "AppliedUpdates" in the form
        /// "1:True;2:False". A number never stored is missing from the dictionary.
        /// </summary>
        public Dictionary<int, bool> AppliedUpdates
        {
            get => GetSetting("AppliedUpdates", string.Empty)
                .Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries)
                .Select(x => x.Split(':'))
                .ToDictionary(x => int.Parse(x[0]), x => bool.Parse(x[1]));
            set => SetSetting("AppliedUpdates", string.Join(";", value.Select(x => x.Key + ":" + x.Value)));
        }
    }
}
