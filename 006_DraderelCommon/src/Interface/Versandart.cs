/*
 * A shipping method record with name, own-method flag, main method number, active flag and
 * priority.
 */
using System;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class Versandart: WawiObject
    {
        public string Name { get; set; }
        public bool EigeneVersandart { get; set; }
        public int MainVersandart { get; set; }
        public bool Aktiv { get; set; }
        public int Priorität { get; set; }
    }
}
