using System.Collections.Generic;

namespace Draderel.Interface
{
    /// <summary>
    /// Attribute of a Wawi property with a title, a raw value and optional per-language
    /// translations in Werte.
    /// </summary>
    [System.Serializable]
    public class ArtikelAttribut : MappingObject
    {
        /// <summary>
        /// Titel des Eigenschaftsattributes im Wawi
        /// </summary>
        public string Titel { get; set; }
        /// <summary>
        /// Wert des Eigenschaftsattributes im Wawi
        /// </summary>
        public string Wert { get; set; }
        /// <summary>
        /// Übersetzte Werte des Attributs
        /// </summary>
        public Dictionary<Sprache, string> Werte { get; set; }
        public int Tab { get; set; }
    }
}
