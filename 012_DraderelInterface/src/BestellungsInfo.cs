/*
 * Serializable result record that ties a success flag to one Bestellung.
 */
using System;

namespace Draderel.Interface
{
    [Serializable]
    public class BestellungsInfo : MappingObject
    {
        /// <summary>
        /// WawiId reads and writes straight through to the wrapped order, so that order must be set
        /// for either accessor to work.
        /// </summary>
        public override long WawiId { get { return Bestellung.WawiId; } set { Bestellung.WawiId = value; } }

        public Bestellung Bestellung { get; private set; }
        public Boolean Success { get; set; }

        public BestellungsInfo(Bestellung bestellung)
        {
            Bestellung = bestellung;
        }
    }
}
