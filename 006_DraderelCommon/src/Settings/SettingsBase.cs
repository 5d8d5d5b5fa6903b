/*
 * Holds settings as named groups of string-to-string pairs and converts them to and from typed
 * values. One group, "Settings", is also reached through a second field, which the scalar getters
 * and setters use. The mapping getters and setters work on whole groups. Numbers and dates are
 * written as text in a fixed form: doubles as hundredths and dates as the integer from TimeUtils.
 * The getters undo that form and fall back to defaults when parsing fails. Derived classes build
 * typed properties on these helpers and gate writes with IsAllowed, which checks the running
 * program's name.
 */
using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Draderel.Common.Logging;
using Draderel.Utils;

namespace Draderel.Common.Settings
{
    public class SettingsBase
    {
        /// <summary>
        /// Lowercased name of the entry assembly, or null when the process has no entry assembly,
        /// because of the null-conditional call.
        /// </summary>
        static readonly string EntryAssemblyName = Assembly.GetEntryAssembly()?.GetName().Name.ToLower();
        /// <summary>
        /// These are matched as substrings of the entry name, not as whole names.
        /// </summary>
        static readonly List<string> AllowedAssemblyNames = new List<string> { "Draderel", "Installer", "LicenceChanger" };

        /// <summary>
        /// Maps each group name to its key/value pairs. With Newtonsoft defaults this private field
        /// has no attribute and stays out of JSON, while _settings is written under "settings".
        /// </summary>
        Dictionary<string, Dictionary<string, string>> _mappings;
        [JsonProperty("settings")]
        Dictionary<string, string> _settings;

        [JsonIgnore]
        public string Hash { get; set; }

        [JsonIgnore]
        public int HashWhenLoaded { get; set; }

        protected SettingsBase()
        {
            // Starts with no groups, and SetData then points _settings at whatever the "Settings"
            // lookup yields.
            this.SetData(new Dictionary<string, Dictionary<string, string>>());
        }

        #region Base
        /// <summary>
        /// A null group throws. A missing group, or a key absent from its group, gives null.
        /// </summary>
        public string GetValue(string group = "Settings", string key = null)
        {
            if (group == null)
            {
                throw new ArgumentNullException("group");
            }
            if (!_mappings.TryGetValue(group, out var mapping))
            {
                return null;
            }
            if (string.IsNullOrEmpty(key))
            {
                return group;
            }
            if (!mapping.TryGetValue(key, out var value))
            {
                return null;
            }
            return value;
        }

        public void SetData(Dictionary<string, Dictionary<string, string>> mapping)
        {
            _mappings = mapping;
            // Keeps the two fields in step. _settings becomes the "Settings" group of the new
            // data, so replacing the whole data also replaces the scalar settings.
            SetData(mapping.Get("Settings"));
        }

        public void SetData(Dictionary<string, string> setting)
        {
            _settings = setting;
        }

        public Dictionary<string, Dictionary<string, string>> GetData()
        {
            return _mappings;
        }

        public T To<T>() where T : SettingsBase, new()
        {
            // The new object gets the same dictionary references, so changes made through either
            // object are seen by the other.
            return new T { _settings = _settings, _mappings = _mappings };
        }
        #endregion

        #region Settings
        protected string GetSetting(string key, string defaultValue)
        {
            return GetSetting(key, defaultValue, false);
        }

        protected string GetSetting(string key, bool encrypted = false)
        {
            return GetSetting(key, null, encrypted);
        }

        protected string GetSetting(string key, string defaultValue, bool encrypted)
        {
            if (!_settings.TryGetValue(key, out string value))
            {
                return defaultValue;
            }
            if (encrypted)
            {
                // Decryption runs only on a stored value. A missing key returns defaultValue
                // without touching Crypter, and a null result also falls back to defaultValue.
                value = Crypter.Decrypt(value);
            }
            return value ?? defaultValue;
        }

        protected Dictionary<String, String> GetSettings()
        {
            return _settings;
        }

        protected void SetSetting(string key, object value, bool encrypted = false)
        {
            // Doubles and dates are turned into integers first. Example: 12.34 becomes
            // Convert.ToInt32(1234.0) = 1234 and is stored as "1234". Convert.ToInt32 rounds to
            // the nearest integer and throws OverflowException when the hundredfold value leaves
            // the Int32 range.
            int? intValue = null;
            if (value is double)
            {
                intValue = Convert.ToInt32((double)value * 100);
            }
            else if (value is DateTime)
            {
                intValue = TimeUtils.DateTimeToUnix((DateTime)value);
            }
            string setting;
            // A null value stores a null string under the key, whereas RemoveSetting drops the
            // key.
            if (intValue.HasValue) { setting = intValue.ToString(); }
            else if (value != null) { setting = value.ToString(); }
            else { setting = null; }
            // Encryption applies after the conversion, so an encrypted double holds the encrypted
            // hundredths string.
            if (encrypted)
            {
                _settings[key] = Crypter.Encrypt(setting);
            }
            else
            {
                _settings[key] = setting;
            }
        }

        protected void RemoveSetting(string key)
        {
            _settings.Remove(key);
        }

        protected bool GetBoolSetting(string key, bool defaultValue = false)
        {
            if (!_settings.TryGetValue(key, out string value))
            {
                return defaultValue;
            }
            // Text that bool.Parse rejects, such as "yes", yields defaultValue.
            return TextUtils.CatchParseErrors(value, bool.Parse, defaultValue);
        }

        protected bool? GetBoolSetting(string key, bool? defaultValue)
        {
            if (!_settings.TryGetValue(key, out string value))
            {
                return defaultValue;
            }
            return TextUtils.CatchParseErrors(value, x => (bool?)bool.Parse(x), defaultValue);
        }

        protected List<Object> GetListSetting(string key)
        {
            List<object> retVal = new List<object>();
            try
            {
                string data = this.GetSetting(key);
                if (data != null)
                {
                    // An ArgumentNullException is swallowed and any other error is logged. In both
                    // cases the result is the empty list.
                    retVal = Serializer.DeserializeAllSimple<List<object>>(data);
                }
            }
            catch (ArgumentNullException)
            {
                // Doesn't matter if null. Best to simply return the empty list as a default
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
            return retVal;
        }

        protected List<Object> GetListSetting(string key, List<Object> defaultValue)
        {
            List<object> retVal = new List<object>();
            try
            {
                string data = this.GetSetting(key);
                // Unlike the overload above, an empty string also selects defaultValue. An error
                // other than ArgumentNullException is logged and returns an empty list rather than
                // defaultValue.
                if (!string.IsNullOrEmpty(data))
                {
                    retVal = Serializer.DeserializeAllSimple<List<object>>(data);
                }
                else
                {
                    retVal = defaultValue;
                }
            }
            catch (ArgumentNullException)
            {
                retVal = defaultValue;
            }
            catch (Exception e)
            {
                Log.Warning(e);
            }
            return retVal;
        }

        protected void SetListSetting(string key, List<Object> value)
        {
            // The list is stored as a plain setting, so GetListSetting reads it back through
            // GetSetting.
            string settingValue = Serializer.SerializeAllSimple(value);
            this.SetSetting(key, settingValue);
        }

        protected T GetCustomSetting<T>(string key) where T : class
        {
            string s = this.GetSetting(key);
            // A missing key gives null without calling the deserializer.
            if (s == null) return null;
            return Serializer.DeserializeObject<T>(s);

        }

        protected void SetCustomSetting<T>(string key, T value)
        {
            this.SetSetting(key, Serializer.SerializeObject(value));
        }

        protected long GetIntSetting(string key)
        {
            return GetIntSetting(key, 0);
        }

        protected long GetIntSetting(string key, int defaultValue)
        {
            // Text that long.Parse rejects returns defaultValue.
            return TextUtils.CatchParseErrors<long>(_settings.Get(key), long.Parse, defaultValue);
        }

        protected double GetDoubleSetting(string key, double defaultValue)
        {
            var valueString = _settings.Get(key);
            if (valueString.HasContent())
            {
                // Text with a comma or dot is read as a plain double, and other text is read as
                // hundredths, matching SetSetting. Example: "1234" gives 1234 / 100 = 12.34, while
                // "12.5" gives 12.5. double.Parse follows the current culture, so how "12,5" reads
                // depends on that culture.
                if (valueString.Contains(",") || valueString.Contains("."))
                {
                    return TextUtils.CatchParseErrors(valueString, double.Parse, defaultValue);
                }
            }
            // defaultValue also passes through hundredths: 1.5 becomes 150 and then 1.5 again, so
            // it is rounded to two places.
            return TextUtils.CatchParseErrors<long>(valueString, long.Parse, Convert.ToInt64(defaultValue * 100)) / 100d;
        }

        protected double GetDoubleSetting(string key)
        {
            var valueString = _settings.Get(key);
            if (valueString.HasContent())
            {
                if (valueString.Contains(",") || valueString.Contains("."))
                {
                    return TextUtils.CatchParseErrors(valueString, double.Parse, 0d);
                }
            }
            // Same reading as the overload above, with 0 as the fallback.
            return TextUtils.CatchParseErrors(valueString, long.Parse, 0L) / 100d;
        }

        protected DateTime? GetDateTimeSettingsNullable(string key)
        {
            var value = this.GetSetting(key);
            if (value.IsNullOrEmpty())
            {
                return null;
            }
            try
            {
                // Integer text is read in the TimeUtils form written by SetSetting. Other text
                // goes to DateTime.Parse, and text that also fails that gives the current time.
                return TimeUtils.UnixToDateTime(Convert.ToInt32(value));
            }
            catch
            {
                return TextUtils.CatchParseErrors(value, DateTime.Parse, DateTime.Now);
            }
        }

        protected DateTime GetDateTimeSettings(string key, DateTime defaultValue)
        {
            var value = this.GetSetting(key);
            if (value.IsNullOrEmpty())
            {
                return defaultValue;
            }
            try
            {
                return TimeUtils.UnixToDateTime(Convert.ToInt32(value));
            }
            catch
            {
                // Here a value that fails both readings gives defaultValue instead of the current
                // time.
                return TextUtils.CatchParseErrors(value, DateTime.Parse, defaultValue);
            }
        }

        protected T GetEnumSetting<T>(string key) where T : struct
        {
            // A decoding failure falls back to default(T), the enum's zero value.
            return TextUtils.DecodeEnum(_settings.Get(key), default(T));
        }
        #endregion

        #region Mappings
        protected Dictionary<long, bool> GetIbMapping(string key)
        {
            // Keys that fail parsing become 0, and values that fail parsing become false.
            return GetMapping(key).Convert(skey => TextUtils.CatchParseErrors(skey, long.Parse, 0L), 
                                           dvalue => TextUtils.CatchParseErrors(dvalue, bool.Parse, false));
        }

        protected Dictionary<long, long> GetIiMapping(string key)
        {
            return GetMapping(key).Convert(skey => TextUtils.CatchParseErrors(skey, long.Parse, 0L), 
                                           dvalue => TextUtils.CatchParseErrors(dvalue, long.Parse, 0L));
        }

        protected Dictionary<long, string> GetIsMapping(string key)
        {
            // Only keys are parsed, and a key that fails parsing becomes 0.
            return GetMapping(key).Convert(skey => TextUtils.CatchParseErrors(skey, long.Parse, 0L), 
                                           dvalue => dvalue.ToString() as string);
        }

        protected Dictionary<string, long> GetSiMapping(string key)
        {
            return GetMapping(key).Convert(skey => skey.ToString(),
                                           dvalue => TextUtils.CatchParseErrors(dvalue, long.Parse, 0L));
        }

        protected Dictionary<string, double> GetSdMapping(string key)
        {
            return GetMapping(key).Convert(skey => skey.ToString(),
                                           dvalue =>
                                           {
                                               if (dvalue.HasContent())
                                               {
                                                   if (dvalue.Contains(",") || dvalue.Contains("."))
                                                   {
                                                       return TextUtils.CatchParseErrors(dvalue, double.Parse, 0d);
                                                   }
                                               }
                                               // Values follow the same comma-or-dot rule as
                                               // GetDoubleSetting, with 0 for unreadable text.
                                               return TextUtils.CatchParseErrors(dvalue, long.Parse, 0L) / 100d;
                                           });
        }

        protected Dictionary<string, string> GetMapping(string key)
        {
            return _mappings.Get(key);
        }

        protected void SetMapping<TKey, TValue>(string key, Dictionary<TKey, TValue> value)
        {
            // Keys and values are turned to text with TextUtils.ToString, and the result replaces
            // the whole group under key.
            _mappings.Set(key, value.Convert(TextUtils.ToString<TKey>, TextUtils.ToString<TValue>));
        }

        protected void SetMapping(string key, Dictionary<string, string> value)
        {
            _mappings.Set(key, value);
        }
        #endregion

        #region GuiOnlySetters
        protected bool IsGuiSetterOnly(string key)
        {
            return false;
        }
        #endregion

        #region Assembly Related
        protected bool IsAllowed()
        {
            try
            {
                // Substring match, ignoring case, on the lowercased entry name, so "DraderelTools"
                // also counts as allowed.
                return AllowedAssemblyNames.Exists(x => EntryAssemblyName.Contains(x, StringComparison.OrdinalIgnoreCase));
            }
            catch { }
            // Any exception in the check, including one from a null entry name, ends here and
            // allows the write.
            return true;
        }
        #endregion
    }
}
