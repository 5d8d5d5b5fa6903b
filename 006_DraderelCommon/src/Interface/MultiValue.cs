/*
 * Layers a reference-type value over five sources and returns the first non-null one, in the order
 * final, user, filter, attribute lookup, Wawi default. Source names that layer using the same
 * checks. The attribute layer calls the lookup delegate on each access rather than storing a
 * result.
 */
using System;
using static Draderel.Common.Interface.ValueSource;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class MultiValue<T> where T : class
    {
        /// <summary>
        /// The shorter constructors all call the main one; with neither a default nor a lookup,
        /// Value stays null until some layer is set.
        /// </summary>
        public MultiValue() : this(null, () => null)
        {
        }

        public MultiValue(T defaultValue) : this(defaultValue, () => null)
        {
        }

        public MultiValue(Func<T> lookUp) : this(null, lookUp)
        {
        }

        public MultiValue(T defaultValue, Func<T> lookUp = null)
        {
            ValueWawi = defaultValue;
            _lookUp = lookUp ?? (() => null);
        }

        public ValueSource Source
        {
            get
            {
                if (ValueFinal != null)
                {
                    return Final;
                }
                else if (ValueUser != null)
                {
                    return User;
                }
                else if (ValueFilter != null)
                {
                    return Filter;
                }
                else if (ValueAttribut != null)
                {
                    return Attribut;
                }
                else
                {
                    return Wawi;
                }
            }
        }

        public T Value
        {
            get
            {
                // ValueWawi may itself be null here, so Value can be null while Source still
                // reports Wawi.
                return ValueFinal ??
                    (ValueUser ??
                    (ValueFilter ??
                    (ValueAttribut ??
                    ValueWawi)));
            }
        }

        public T ValueWawi { get; set; }

        public T ValueAttribut { get { return _lookUp.Invoke(); } }
        public T ValueFilter { get; set; }
        public T ValueUser { get; set; }

        public T ValueFinal { get; set; }

        private readonly Func<T> _lookUp;
    }
}
