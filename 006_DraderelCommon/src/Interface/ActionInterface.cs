/*
 * Holds two untyped slots each for string, int, double, bool and object, with no logic, so the
 * class itself gives no slot a fixed meaning.
 */
using System;

namespace Draderel.Common.Interface
{
    public class ActionInterface
    {
        public String string1 { get; set; }
        public String string2 { get; set; }
        public Int32 int1 { get; set; }
        public Int32 int2 { get; set; }
        public Double double1 { get; set; }
        public Double double2 { get; set; }
        public Boolean bool1 { get; set; }
        public Boolean bool2 { get; set; }
        /// <summary>
        /// Object and string slots default to null, while the number and bool slots default to 0,
        /// 0.0 and false.
        /// </summary>
        public Object object1 { get; set; }
        public Object object2 { get; set; }


    }
}
