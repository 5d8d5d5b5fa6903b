using System.Linq;

namespace Draderel.Utils
{
    /// <summary> Check digits of EAN, UPC and ISBN numbers. </summary>
    public static partial class ChecksumUtils
    {
        /// <summary> Only the digits of the code. </summary>
        public static string ExtractNumbers(string code)
        {
            return code == null ? string.Empty : new string(code.Where(char.IsDigit).ToArray());
        }

        /// <summary> Only the digits and the letters X of the code (an ISBN-10 may end in X). </summary>
        public static string ExtractNumbersAndX(string code)
        {
            return code == null ? string.Empty : new string(code.Where(c => char.IsDigit(c) || c == 'x' || c == 'X').ToArray());
        }

        /// <summary> The GS1 check digit of the digits given: weights 3 and 1, from the right, 3 first. </summary>
        private static int Gs1CheckDigit(string digits)
        {
            var sum = 0;
            for (int i = 0; i < digits.Length; i++)
            {
                var digit = digits[digits.Length - 1 - i] - '0';
                sum += digit * (i % 2 == 0 ? 3 : 1);
            }
            return (10 - sum % 10) % 10;
        }

        public static int BuildEan8Checksum(string first7) => Gs1CheckDigit(first7);

        public static int BuildUpc12Checksum(string first11) => Gs1CheckDigit(first11);

        public static int BuildEan13Checksum(string first12) => Gs1CheckDigit(first12);

        public static int BuildEan14Checksum(string first13) => Gs1CheckDigit(first13);

        /// <summary> The ISBN-13 check digit (the EAN-13 rule) as text. </summary>
        public static string BuildIsbn13Checksum(string first12) => Gs1CheckDigit(first12).ToString();

        /// <summary> The ISBN-10 check digit as text: weights 10 down to 2, modulo 11, X for 10. </summary>
        public static string BuildIsbn10Checksum(string first9)
        {
            var sum = 0;
            for (int i = 0; i < first9.Length; i++)
                sum += (first9[i] - '0') * (10 - i);
            var check = (11 - sum % 11) % 11;
            return check == 10 ? "X" : check.ToString();
        }
    }
}
