/*
 * Holds the settings of a local API plugin: four plain strings under lower-case keys, passed with
 * the bool argument false, and a name/value map flattened into numbered rows "1", "2", … that use
 * true. Each row joins one key and one value with the |$uni2$| marker.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Draderel.Common.Settings.Attributes;

namespace Draderel.Common.Settings.Access
{
    public class ApiLokalAccess : MarketAccess
    {
        public string Pluginname
        {
            get
            {
                return GetSetting("pluginName", false);
            }
            set
            {
                SetSetting("pluginName", value, false);
            }
        }

        public string LicenceKey
        {
            get
            {
                return GetSetting("licenceKey", false);
            }
            set
            {
                SetSetting("licenceKey", value, false);
            }
        }

        public string Herausgeber
        {
            get
            {
                // Stored under the key author, not under the property's name.
                return GetSetting("author", false);
            }
            set
            {
                SetSetting("author", value, false);
            }
        }

        public string Version
        {
            get
            {
                return GetSetting("version", false);
            }
            set
            {
                SetSetting("version", value, false);
            }
        }

        public Dictionary<string, string> Variables
        {
            get
            {
                Dictionary<string, string> returnValue = new Dictionary<string, string>();
                int counter = 1;
                string row;
                string[] split;
                // Reads rows 1, 2, 3 … until the first key that yields null, so a gap ends the
                // list and a missing row 1 gives an empty dictionary. Example: row 1 holding
                // color|$uni2$|red becomes the entry color → red.
                while ((row = GetSetting((counter++).ToString(), true)) != null)
                {
                    split = row.Split(new string[] { "|$uni2$|" }, StringSplitOptions.None);
                    // Only the first two parts are used, so a marker inside a key or value shifts
                    // or cuts the pair. A row without the marker throws IndexOutOfRangeException,
                    // and a repeated key makes Add throw ArgumentException.
                    returnValue.Add(split[0], split[1]);
                }

                return returnValue;
            }
            set
            {
                int counter = 1;
                // Rows are renumbered from 1 in the dictionary's enumeration order; a null
                // dictionary throws NullReferenceException here.
                foreach (KeyValuePair<string, string> consumerProperty in value)
                {
                    SetSetting((counter++).ToString(), string.Format("{0}|$uni2$|{1}", consumerProperty.Key, consumerProperty.Value), true);
                }

                // Rows left over from a longer earlier assignment are cleared.
                while (GetSetting(counter.ToString(), true) != null)
                {
                    // The cleanup stops at the first row that already reads null, which is the
                    // same stop rule the getter uses.
                    SetSetting((counter++).ToString(), null, true);
                }
            }
        }
    }
}
