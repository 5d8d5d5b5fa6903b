/*
 * Free-text property that adds a value string and a required flag to EigenschaftBase.
 */
using System;

namespace Draderel.Interface
{
    [Serializable]
    public class FreitextEigenschaft : EigenschaftBase
    {
        public String Wert { get; set; }
        public Boolean Pflicht { get; set; }
    }
}
