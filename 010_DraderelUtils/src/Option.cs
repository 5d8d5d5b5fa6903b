using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Draderel.Utils
{
    /// <summary>
    /// A value that may be missing: either <see cref="Some{T}"/> holding a value or <see cref="None{T}"/>.
    /// Map/TryMap carry a present value on, Apply runs an action on it, Handle runs an action when it is missing.
    /// </summary>
    public abstract class Option<T>
    {
        public static Option<T> Create(T value)
        {
            return value == null ? (Option<T>)new None<T>() : new Some<T>(value);
        }

        public static Option<T> First(IEnumerable<T> values)
        {
            return values == null ? new None<T>() : values.FirstOption();
        }

        public abstract bool HasValue { get; }

        public abstract T Get();

        public T GetOrDefault(T defaultValue)
        {
            return HasValue ? Get() : defaultValue;
        }

        public Option<TResult> Map<TResult>(Func<T, TResult> map)
        {
            return HasValue ? Option<TResult>.Create(map(Get())) : new None<TResult>();
        }

        public Option<TResult> Map<TResult>(Func<T, Option<TResult>> map)
        {
            return HasValue ? map(Get()) ?? new None<TResult>() : new None<TResult>();
        }

        /// <summary>Like Map, but a failing map gives None instead of throwing.</summary>
        public Option<TResult> TryMap<TResult>(Func<T, TResult> map)
        {
            if (!HasValue)
                return new None<TResult>();
            try
            {
                return Option<TResult>.Create(map(Get()));
            }
            catch (Exception)
            {
                return new None<TResult>();
            }
        }

        public Option<T> Apply(Action<T> action)
        {
            if (HasValue)
                action(Get());
            return this;
        }

        public Option<T> Handle(Action onNone)
        {
            if (!HasValue)
                onNone();
            return this;
        }
    }

    public sealed class Some<T> : Option<T>
    {
        private readonly T _value;

        public Some(T value)
        {
            _value = value;
        }

        public override bool HasValue => true;

        public override T Get()
        {
            return _value;
        }

        public override string ToString()
        {
            return Convert.ToString(_value, CultureInfo.InvariantCulture);
        }
    }

    public sealed class None<T> : Option<T>
    {
        public override bool HasValue => false;

        public override T Get()
        {
            throw new InvalidOperationException("Option<" + typeof(T).Name + "> has no value");
        }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    public static class OptionExtensions
    {
        public static Option<T> FirstOption<T>(this IEnumerable<T> values)
        {
            foreach (var value in values)
                return Option<T>.Create(value);
            return new None<T>();
        }

        public static Option<int> ParseInt32(this Option<string> value)
        {
            return value.Map(s => int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i)
                ? (Option<int>)new Some<int>(i)
                : new None<int>());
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
                    yield return new None<TEnum>();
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

        /// <summary>
        /// The value read as a number; a decimal comma counts as a point.
        /// </summary>
        public static Option<decimal> ParseDecimal(this Option<string> value)
        {
            return value.Map(s => decimal.TryParse(s?.Trim().Replace(',', '.'), NumberStyles.Number, CultureInfo.InvariantCulture, out var d)
                ? (Option<decimal>)new Some<decimal>(d)
                : new None<decimal>());
        }
    }
}
