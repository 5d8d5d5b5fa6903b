/*
 * A general-purpose carrier of two values each of string, Int32, Double, Boolean and object type,
 * all freely settable; nothing in it computes or checks values.
 */
using System;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using Draderel.Utils;

namespace Draderel.Interface
{
	public class ActionInterface
	{
		public string string1 { get; set; }
		public string string2 { get; set; }

		public Int32 int1 { get; set; }
		public Int32 int2 { get; set; }

		public Double double1 { get; set; }
		public Double double2 { get; set; }

		public Boolean bool1 { get; set; }
		public Boolean bool2 { get; set; }

		public Object object1 { get; set; }
		public Object object2 { get; set; }
	}
}
