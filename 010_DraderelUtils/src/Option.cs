using System;

namespace Draderel.Utils
{
    /// <summary>
    /// A value that may be missing. Null counts as missing, so Create(null) gives an empty option.
    /// </summary>
    [Serializable]
    public struct Option<T>
    {
        private readonly T _value;

        public bool HasValue { get; }

        private Option(T value)
        {
            _value = value;
            HasValue = value != null;
        }

        public static Option<T> Create(T value)
        {
            return new Option<T>(value);
        }

        public static Option<T> None => new Option<T>();

        /// <summary>
        /// Converts the value; an empty option stays empty, and so does a null result.
        /// </summary>
        public Option<TResult> Map<TResult>(Func<T, TResult> map)
        {
            return HasValue ? Option<TResult>.Create(map(_value)) : Option<TResult>.None;
        }

        /// <summary>
        /// Runs the action with the value when there is one; returns the option itself.
        /// </summary>
        public Option<T> Apply(Action<T> action)
        {
            if (HasValue)
            {
                action(_value);
            }
            return this;
        }

        public T GetOrDefault(T defaultValue)
        {
            return HasValue ? _value : defaultValue;
        }

        public override string ToString()
        {
            return HasValue ? _value.ToString() : "None";
        }
    }
}
