using System;
using System.Collections.Generic;
using System.Linq;

namespace Draderel
{
    /// <summary>
    /// A value that may be missing. Create(null) gives an empty option; Map only runs on a value.
    /// </summary>
    public struct Option<T>
    {
        private readonly T _value;

        private Option(T value)
        {
            _value = value;
            HasValue = true;
        }

        public bool HasValue { get; }

        public static Option<T> None => default(Option<T>);

        public static Option<T> Create(T value)
        {
            return value == null ? None : new Option<T>(value);
        }

        public Option<TOut> Map<TOut>(Func<T, TOut> map)
        {
            return HasValue ? Option<TOut>.Create(map(_value)) : Option<TOut>.None;
        }

        /// <summary>
        /// The value, or the fallback when there is none.
        /// </summary>
        public T Get(T fallback = default(T))
        {
            return HasValue ? _value : fallback;
        }

        public override string ToString()
        {
            return HasValue ? "Some(" + _value + ")" : "None";
        }
    }

    public static class OptionExtensions
    {
        /// <summary>
        /// The first item, or an empty option.
        /// </summary>
        public static Option<T> FirstOption<T>(this IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                return Option<T>.Create(item);
            }
            return Option<T>.None;
        }

        /// <summary>
        /// One option for each item of the contained sequence (none when there is no sequence).
        /// </summary>
        public static IEnumerable<Option<T>> Unflatten<T>(this Option<T[]> option)
        {
            return option.HasValue ? option.Get().Select(Option<T>.Create) : Enumerable.Empty<Option<T>>();
        }

        /// <summary>
        /// Reads each value as a member name of the enum (ignoring case and surrounding spaces);
        /// values that name none become empty options.
        /// </summary>
        public static IEnumerable<Option<TEnum>> ParseEnum<TIn, TEnum>(this IEnumerable<Option<TIn>> options) where TEnum : struct
        {
            foreach (var option in options)
            {
                if (option.HasValue && Enum.TryParse(option.Get()?.ToString().Trim(), true, out TEnum value) && Enum.IsDefined(typeof(TEnum), value))
                {
                    yield return Option<TEnum>.Create(value);
                }
                else
                {
                    yield return Option<TEnum>.None;
                }
            }
        }

        /// <summary>
        /// The values of the options that have one.
        /// </summary>
        public static IEnumerable<T> Flatten<T>(this IEnumerable<Option<T>> options)
        {
            return options.Where(o => o.HasValue).Select(o => o.Get());
        }

        public static HashSet<T> ToOwnHashSet<T>(this IEnumerable<T> items)
        {
            return new HashSet<T>(items);
        }
    }
}
