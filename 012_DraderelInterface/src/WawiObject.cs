/*
 * Base for objects identified by WawiId. Equality, hashing, ordering and ToString all derive from
 * that id, and the DotLiquid Drop base makes instances usable in templates.
 */
using System;
using DotLiquid;

namespace Draderel.Interface
{
	[Serializable]
	public class WawiObject : Drop, Initializable<WawiObject>, IComparable, IComparable<WawiObject>
	{
		public virtual long WawiId { get; set; }

		public void Init(WawiObject wawiObject)
		{
			if (wawiObject != null)
				WawiId = wawiObject.WawiId;
			else
				WawiId = -1;
		}

		public override bool Equals(object obj)
		{
			var wawiObject = obj as WawiObject;
			// Equality compares the id cast to int and ignores the runtime type, so two different
			// subclasses with the same id are equal.
			return wawiObject != null && GetHashCode() == wawiObject.GetHashCode();
		}

		public override int GetHashCode()
		{
			return (int)WawiId;
		}

		public virtual int CompareTo(object obj)
		{
			return CompareTo(obj as WawiObject);
		}

		public int CompareTo(WawiObject other)
		{
			// A null other sorts before this object, and so does any non-WawiObject passed to
			// CompareTo(object).
			if (other != null)
			{
				if (WawiId < other.WawiId)
					return -1;

				if (WawiId > other.WawiId)
					return 1;
			}
			else return 1;

			return 0;
		}

		public override string ToString()
		{
			return string.Format("{0}({1})", GetType().Name, WawiId);
		}
	}
}
