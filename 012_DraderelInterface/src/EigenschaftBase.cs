/*
 * Serializable named property type that orders by the WawiObject base comparison first and by Name
 * second.
 */
using System;

namespace Draderel.Interface
{
    [Serializable]
    public class EigenschaftBase : WawiObject, IComparable<EigenschaftBase>
    {
        public String Name { get; set; }

        public override int CompareTo(object obj)
        {
            // Falls back to the base object comparison only when the typed comparison returns 0.
            int result = CompareTo(obj as EigenschaftBase);
            if (result == 0) result = base.CompareTo(obj);
            return result;
        }

        public int CompareTo(EigenschaftBase other)
        {
            int result = base.CompareTo(other as WawiObject);
            if (result == 0) return String.Compare(Name, other.Name);
            return result;
        }
    }
}
