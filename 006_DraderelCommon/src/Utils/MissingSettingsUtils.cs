using System;
using System.Linq;
using System.Reflection;
using Draderel.Common.Logging;
using Draderel.Common.Settings;
using Draderel.Utils;

namespace Draderel.Common.Utils
{
    /// <summary>
    /// Makes the stored application settings complete: each setting not stored yet is stored with the
    /// default its getter gives, so every program reads the same values (the core service and the
    /// updater call it on start).
    /// </summary>
    public static class MissingSettingsUtils
    {
        public static void Check()
        {
            var settings = ApplicationSettings.Load();
            var stored = settings.GetData()?.Get("Settings");
            var before = stored?.Count ?? 0;

            var properties = typeof(ApplicationSettings)
                .GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0
                            && p.GetCustomAttributes(typeof(Newtonsoft.Json.JsonIgnoreAttribute), true).Length == 0);

            foreach (var property in properties)
            {
                if (stored != null && stored.ContainsKey(property.Name))
                    continue;
                try
                {
                    // The getter gives the default of a setting that is not stored; the setter stores it.
                    property.SetValue(settings, property.GetValue(settings));
                }
                catch (Exception ex)
                {
                    Log.Verbose(ex);
                }
            }

            var after = settings.GetData()?.Get("Settings")?.Count ?? 0;
            if (after == before)
                return;

            Log.Info("Stored {0} missing settings with their defaults", after - before);
            ApplicationSettings.Save(settings, nameof(MissingSettingsUtils));
        }
    }
}
