using System;
using System.Linq;

namespace Draderel.Utils
{
    /// <summary> Number helpers: comparisons with a tolerance, prices and percentages. </summary>
    public static partial class MathUtils
    {
        /// <summary> True when the two values differ by no more than epsilon. </summary>
        public static bool IsApproximatelyEqual(double a, double b, double epsilon = 0.0001)
        {
            return Math.Abs(a - b) <= epsilon;
        }

        /// <summary> True when the two values differ by no more than epsilon. </summary>
        public static bool IsApproximatelyEqual(this decimal a, decimal b, decimal epsilon = 0.0001m)
        {
            return Math.Abs(a - b) <= epsilon;
        }

        /// <summary> The smallest of the values above zero; zero where none is. </summary>
        public static decimal MinGreaterZero(params decimal[] values)
        {
            var positive = values.Where(v => v > 0).ToArray();
            return positive.Length == 0 ? 0 : positive.Min();
        }

        /// <summary> The smallest of the values above zero; zero where none is. </summary>
        public static int MinGreaterZero(params int[] values)
        {
            var positive = values.Where(v => v > 0).ToArray();
            return positive.Length == 0 ? 0 : positive.Min();
        }

        /// <summary> By how many percent the second value lies below the first (0 where the first is 0). </summary>
        public static decimal GetPercentageDifference(decimal original, decimal changed)
        {
            return original == 0 ? 0 : (original - changed) / original * 100m;
        }

        /// <summary> Rounds a Swiss franc amount to the nearest five Rappen (0.05). </summary>
        public static decimal Rappenrundung(decimal amount)
        {
            return Math.Round(amount * 20m, MidpointRounding.AwayFromZero) / 20m;
        }
    }
}
