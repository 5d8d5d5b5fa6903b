using System;
using System.Collections.Generic;
using Draderel.Common.Interface;

namespace Draderel.Licence
{
    /// <summary>
    /// Repräsentiert eine Ausnahmelizenz: bis ValidTo werden die genannten Beta-Marktplätze nicht unterdrückt
    /// </summary>
    public class AusnahmeLizenz
    {
        /// <summary>
        /// Gültig bis
        /// </summary>
        public DateTime ValidTo { get; set; }

        /// <summary>
        /// Freigegebene Marktplätze
        /// </summary>
        public List<Marketplaces> AllowedMarketplaces { get; set; } = new List<Marketplaces>();
    }
}
