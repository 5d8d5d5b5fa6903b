using System;
using System.Linq;

namespace Draderel.Utils
{
    /// <summary>
    /// Comparisons and rounding of numbers.
    /// </summary>
    public static class MathUtils
    {
        public static bool IsApproximatelyEqual(this double a, double b, double epsilon = 0.0001)
        {
            return Math.Abs(a - b) <= epsilon;
        }

        public static bool IsApproximatelyEqual(this decimal a, decimal b, decimal epsilon = 0.0001m)
        {
            return Math.Abs(a - b) <= epsilon;
        }

        /// <summary>
        /// The smaller of the two values above zero; 0 when neither is.
        /// </summary>
        public static decimal MinGreaterZero(decimal a, decimal b)
        {
            if (a > 0 && b > 0)
            {
                return Math.Min(a, b);
            }
            return a > 0 ? a : (b > 0 ? b : 0);
        }

        public static long MinGreaterZero(long a, long b)
        {
            return (long)MinGreaterZero((decimal)a, b);
        }

        public static int MinGreaterZero(int a, int b)
        {
            return (int)MinGreaterZero((decimal)a, b);
        }

        /// <summary>
        /// How many percent b lies below (positive) or above (negative) a.
        /// </summary>
        public static decimal GetPercentageDifference(decimal a, decimal b)
        {
            return a == 0 ? 0 : (a - b) / a * 100m;
        }

        /// <summary>
        /// Swiss rounding to 5 Rappen (0.05).
        /// </summary>
        public static decimal Rappenrundung(decimal value)
        {
            return Math.Round(value * 20m, 0, MidpointRounding.AwayFromZero) / 20m;
        }
    }

    /// <summary>
    /// Check digits of EAN, UPC and ISBN numbers (GS1 modulo 10 and ISBN-10 modulo 11).
    /// </summary>
    public static class ChecksumUtils
    {
        public static string ExtractNumbers(string value)
        {
            return TextUtils.ExtractDigitsToString(value);
        }

        public static string ExtractNumbersAndX(string value)
        {
            return value == null ? string.Empty : new string(value.Where(c => char.IsDigit(c) || c == 'x' || c == 'X').ToArray());
        }

        /// <summary>
        /// GS1 check digit: from the right, digits are weighted 3, 1, 3, ...
        /// </summary>
        private static int Gs1Checksum(string digits)
        {
            var sum = 0;
            var weight = 3;
            for (var i = digits.Length - 1; i >= 0; i--)
            {
                sum += (digits[i] - '0') * weight;
                weight = weight == 3 ? 1 : 3;
            }
            return (10 - sum % 10) % 10;
        }

        public static int BuildEan8Checksum(string first7) => Gs1Checksum(first7);

        public static int BuildUpc12Checksum(string first11) => Gs1Checksum(first11);

        public static int BuildEan13Checksum(string first12) => Gs1Checksum(first12);

        public static int BuildEan14Checksum(string first13) => Gs1Checksum(first13);

        public static string BuildIsbn13Checksum(string first12) => Gs1Checksum(first12).ToString();

        /// <summary>
        /// ISBN-10 check character: weights 10..2, modulo 11, 10 written as X.
        /// </summary>
        public static string BuildIsbn10Checksum(string first9)
        {
            var sum = 0;
            for (var i = 0; i < 9; i++)
            {
                sum += (first9[i] - '0') * (10 - i);
            }
            var check = (11 - sum % 11) % 11;
            return check == 10 ? "X" : check.ToString();
        }
    }
}
