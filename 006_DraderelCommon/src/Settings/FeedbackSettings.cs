using System.Collections.Generic;
using System.Linq;

namespace Draderel.Common.Settings
{
    public class FeedbackSettings : SettingsBase
    {
        /// <summary>
        /// Get a list of all feedback keynames
        /// </summary>
        public List<string> Keys => GetSettings().Keys.ToList();
        
        /// <summary>
        /// Add a new feedbackname
        /// </summary>
        /// <param name="key"></param>
        public void Add(string key)
        {
            // A feedback name is stored as a key with a null value; only the key list is read
            // back.
            SetSetting(key, null);
        }

        /// <summary>
        /// Remove a feedback
        /// </summary>
        /// <param name="key"></param>
        public void Remove(string key)
        {
            RemoveSetting(key);
        }
    }
}
