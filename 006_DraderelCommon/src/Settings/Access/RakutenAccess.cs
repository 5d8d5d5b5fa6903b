/*
 * Keeps a pool of API keys as setting names. A null or empty value marks a key usable, and a
 * timestamp records when it was last marked exhausted.
 */
using Draderel.Common.Exceptions;

namespace Draderel.Common.Settings.Access
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  public class RakutenAccess : MarketAccess
    {
        public List<string> Keys => GetSettings().Keys.ToList();

    public void Add(string key)
    {
      SetSetting(key, null, false);
    }

    public void Remove(string key)
    {
      RemoveSetting(key);
    }

    public void SetValid(string key, bool valid)
    {
      SetSetting(key, valid ? null : DateTime.Now.ToString(), false);
    }

    public string GetValidKey()
    {
      foreach (var setting in GetSettings())
      {
        if (setting.Value == null)
          return setting.Key;

        if (setting.Value == string.Empty)
          return setting.Key;

        // A value that does not parse as a date also counts as usable. A key marked 25 hours ago
        // is reset to null and returned, one marked 2 hours ago is skipped, and if every key is
        // skipped an ItemException is thrown.
        try
        {
          var exceptionDate = DateTime.Parse(setting.Value);
          var difference = DateTime.Now - exceptionDate;
          if (difference.TotalHours > 24)
          {
            SetValid(setting.Key, true);
            return setting.Key;
          }
        }
        catch (FormatException)
        {
          return setting.Key;
        }
      }

      throw new ItemException(ItemError.Sonstiges.Authentifizierung.ApiKeyExhaustedToday);
    }
  }
}
