/*
 * Resolves a struct value from five layered sources, where the highest layer that is set wins, in
 * the order final, user, filter, attribute lookup, then the Wawi default. Source reports which
 * layer Value reads from, using the same order. The attribute layer is not stored but is evaluated
 * again through the lookup delegate on every read.
 */
using System;
using System.Collections.Generic;
using static Draderel.Common.Interface.ValueSource;

namespace Draderel.Common.Interface
{
    [Serializable]
    public class MultiStructValue<T> where T : struct
    {
        public MultiStructValue(T defaultValue, Func<T?> lookUp = null)
        {
            // A missing lookup becomes one that returns null, so the attribute layer is skipped.
            _lookUp = lookUp ?? (() => null);
            ValueWawi = defaultValue;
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
                T? value = (ValueFinal ??
                    (ValueUser ??
                    (ValueFilter ??
                    (ValueAttribut ??
                    ValueWawi))));

                // ValueWawi is not nullable, so the chain always ends in a value and this never
                // falls back to default(T).
                return value.GetValueOrDefault();
            }
        }

        public T ValueWawi { get; set; }

        public T? ValueAttribut { get { return _lookUp.Invoke(); } }
        public T? ValueFilter { get; set; }
        public T? ValueUser { get; set; }

        public T? ValueFinal { get; set; }

        private readonly Func<T?> _lookUp;
    }
}
