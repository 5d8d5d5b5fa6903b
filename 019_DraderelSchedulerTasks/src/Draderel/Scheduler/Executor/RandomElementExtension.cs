using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Draderel.Scheduler.Executor
{
    public static class RandomElementExtension
    {
        /// <summary>
        /// A random element of the sequence, or the default when it is empty. The sequence is shared
        /// by several threads, so the caller must hold the locker that guards it.
        /// </summary>
        public static T RandomElement<T>(this IEnumerable<T> source, object locker, Random random)
        {
            if (!Monitor.IsEntered(locker))
                throw new MultiThreadAccessException("RandomElement called without holding the lock of the sequence");

            var elements = source.ToList();
            if (elements.Count == 0)
                return default;

            return elements[random.Next(elements.Count)];
        }
    }
}
