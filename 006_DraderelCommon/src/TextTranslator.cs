/*
 * Holds per-language UI texts read from XML files and applies one language to registered Windows
 * Forms controls by reflection. The static constructor loads every file in the language folder
 * beside the executing assembly, and LoadLanguage(Stream) can add more languages later. Forms
 * register their root controls with AddControl, and SelectLanguage then walks each control tree,
 * setting the named properties of every control and tool strip item whose Name has entries. Texts
 * are applied only when SelectLanguage runs, so a control registered afterwards stays untranslated
 * until the next call.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;

namespace Draderel.Common
{
    public static class TextTranslator
    {
        /// <summary>
        /// Code of the active language: SelectLanguage is the only place that changes it, and only
        /// to a code that has been loaded.
        /// </summary>
        private static string language = "en";

        /// <summary>
        /// Maps language code to control Name to texts, and one control can have several entries,
        /// one per property.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, List<ControlText>>> dictionary;
        /// <summary>
        /// Root controls registered for translation, which stay in the list because no code shown
        /// here removes them.
        /// </summary>
        private static readonly List<Control> controls;

        static TextTranslator()
        {
            dictionary = new Dictionary<string, Dictionary<string, List<ControlText>>>();
            controls = new List<Control>();

            string appPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

            if (appPath == null)
                return;

            string languageDirectory = Path.Combine(appPath, "language\\");

            if (Directory.Exists(languageDirectory) == false)
                return;

            // Every file in the folder is parsed whatever its extension, and a file that fails to
            // parse adds nothing.
            foreach (string file in Directory.GetFiles(languageDirectory))
                LoadLanguage(file);
        }

        public static void AddControl(Control c)
        {
            controls.Add(c);
        }

        public static void LoadLanguage(Stream languageStream)
        {
            if (languageStream != null)
            {
                LoadLanguage(XmlReader.Create(languageStream));
            }
        }

        private static void LoadLanguage(string langFile)
        {
            if (string.IsNullOrEmpty(langFile))
                return;

            LoadLanguage(XmlReader.Create(langFile));
        }

        private static void LoadLanguage(XmlReader reader)
        {
            string languageCode = string.Empty;
            Dictionary<string, List<ControlText>> langDictionary = new Dictionary<string, List<ControlText>>();
            
            try
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        if (reader.Name == "text")
                        {
                            // Attributes are read by position, not by name, so the first two
                            // attributes of each text element must come in the order the
                            // ControlText constructor takes them.
                            ControlText ct = new ControlText(reader.GetAttribute(0), reader.GetAttribute(1));
                            // Steps to the node after the start tag, which for <text
                            // ...>Save</text> is the text node holding "Save".
                            reader.Read();
                            ct.Text = reader.Value;
                            if (langDictionary.ContainsKey(ct.ControlName))
                                langDictionary[ct.ControlName].Add(ct);
                            else
                                langDictionary.Add(ct.ControlName, new List<ControlText> { ct });
                        }
                        else if (reader.Name == "dictionary")
                            languageCode = reader.GetAttribute(0);
                    }
                }
                // A code that is already loaded makes Add throw, and the catch swallows that, so
                // the first file loaded for a code is kept and later ones are dropped.
                if (languageCode != null)
                    dictionary.Add(languageCode, langDictionary);
                reader.Dispose();
            } catch { }
        }

        public static void SelectLanguage(string lang)
        {
            // An unknown code is ignored, and the current language and control texts stay as they
            // were.
            if (dictionary.ContainsKey(lang))
            {
                language = lang;

                foreach (Control control in controls)
                {
                    AssignText(control);
                }
            }
        }

        private static void AssignText(Control c)
        {
            PropertyInfo pi = null;

			// Texts are matched by control Name, so controls with the same Name in different
			// registered trees receive the same texts.
			if (dictionary.TryGetValue(language, out Dictionary<string, List<ControlText>> langDictionary) && langDictionary.TryGetValue(c.Name, out List<ControlText> controlTexts))
			{
                foreach (var ct in controlTexts)
                {
                    pi = c.GetType().GetProperty(ct.Property);

                    // The text is passed to SetValue as a string, so the named property must
                    // accept a string or reflection throws.
                    if (pi != null)
                        pi.SetValue(c, ct.Text, null);
                }
            }

            // Recursion into the children lets one registered form translate its nested panels,
            // boxes and fields.
            if (c.Controls.Count > 0)
            {
                foreach (Control cc in c.Controls)
                {
                    try
                    {
                        pi = cc.GetType().GetProperty("Controls");
                    }
                    catch
                    {
                        AssignText(cc);
                    }

                    if (pi != null)
                        AssignText(cc);
                }
            }

            // Tool strip items are not in Controls, so menus and tool strips are reached through
            // their Items collection, and only direct items are set, not those in drop-down
            // submenus.
            pi = c.GetType().GetProperty("Items");

            if (pi != null && pi.PropertyType == typeof(ToolStripItemCollection))
            {
                foreach (ToolStripItem tsi in (ToolStripItemCollection)pi.GetValue(c, null))
                {
					if (dictionary.TryGetValue(language, out langDictionary) && langDictionary.TryGetValue(tsi.Name, out controlTexts))
					{
                        foreach (var ct in controlTexts)
                        {
                            pi = tsi.GetType().GetProperty(ct.Property);

                            if (pi != null)
                                pi.SetValue(tsi, ct.Text, null);
                        }
                    }
                }
            }
        }
    }
}
