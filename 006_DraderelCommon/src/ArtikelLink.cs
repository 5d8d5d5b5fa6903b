using System;
using Draderel.Common.Interface;

namespace Draderel.Common
{
    /// <summary>
    /// A named URL belonging to an article, with its mapping ids inherited from MappingObject.
    /// </summary>
    [Serializable]
    public class ArtikelLink : MappingObject
    {
        public string Name { get; set; }
        public string Url { get; set; }
    }
}
