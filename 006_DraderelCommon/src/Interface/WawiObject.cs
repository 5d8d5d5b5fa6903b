/*
 * Base for objects identified by a single numeric WawiId. Init copies the id from another
 * instance, or sets -1 for null. Equality, hashing and ordering are all derived from that id
 * alone.
 */
using System;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class WawiObject : Initializable<WawiObject>, IComparable, IComparable<WawiObject>
    {
        public virtual long WawiId { get; set; }

        public void Init(WawiObject wawiObject)
        {
            if (wawiObject != null)
            {
                this.WawiId = wawiObject.WawiId;
            }
            else
            {
                this.WawiId = -1;
            }
        }

        public override bool Equals(Object obj)
        {
            WawiObject wo = obj as WawiObject;

            // Equality goes through GetHashCode, so instances of different WawiObject subclasses
            // with the same id count as equal.
            return wo != null && GetHashCode() == wo.GetHashCode();
        }

        public override int GetHashCode()
        {
            return (int)WawiId;
        }

        /// <summary>
        /// Anything that is not a WawiObject becomes null and so sorts before this instance, with 1
        /// returned.
        /// </summary>
        public virtual int CompareTo(object obj)
        {
            return CompareTo(obj as WawiObject);
        }

        public int CompareTo(WawiObject other)
        {
            if (other != null)
            {
                if (this.WawiId < other.WawiId)
                    return -1;
                else if (this.WawiId > other.WawiId)
                    return 1;
            }
            else
                return 1;

            return 0;
        }

        public override string ToString()
        {
            // Yields text such as "WawiShop(42)".
            return String.Format("{0}({1})", GetType().Name, WawiId);
        }
    }
}
