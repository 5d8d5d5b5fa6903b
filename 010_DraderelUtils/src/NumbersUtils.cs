namespace Draderel.Utils
{
    /// <summary>
    /// Stellt Funktionen und Methoden für numerische Aktivitäten zur Verfügung
    /// </summary>
    public class NumbersUtils
    {
        /// <summary>
        /// Methode zur Überprüfung einer EAN	 (Prüfsumme!)
        /// </summary>
        public static bool CheckEan(string ean)
        {
            // Empty input is never a valid code.
            if (!TextUtils.HasContent(ean))
            {
                return false;
            }

            // GS1: Ausnahme für Internalsymbolnumbers = beginnen mit 2 >= Diese müssen nicht geprüft werden!
            if (ean.StartsWith("2"))
            {
                return false;
            }

            // 'nur' Ziffern extrachieren - sonst kann es zum Abbruch kommen!

            string cleanEan = ChecksumUtils.ExtractNumbers(ean);
            switch (cleanEan.Length)
            {
                case 8: // EAN-8
                    // The checksum builder's result is compared against the last digit within a
                    // tolerance of 0.0001.
                    return MathUtils.IsApproximatelyEqual(ChecksumUtils.BuildEan8Checksum(cleanEan.Substring(0, 7)), char.GetNumericValue(cleanEan[7]), 0.0001);
                case 12: // UPC-A
                    return MathUtils.IsApproximatelyEqual(ChecksumUtils.BuildUpc12Checksum(cleanEan.Substring(0, 11)), char.GetNumericValue(cleanEan[11]), 0.0001);
                case 13: // EAN-13
                    return MathUtils.IsApproximatelyEqual(ChecksumUtils.BuildEan13Checksum(cleanEan.Substring(0, 12)), char.GetNumericValue(cleanEan[12]), 0.0001);
                case 14: // EAN-14
                    return MathUtils.IsApproximatelyEqual(ChecksumUtils.BuildEan14Checksum(cleanEan.Substring(0, 13)), char.GetNumericValue(cleanEan[13]), 0.0001);
                default:
                    return false;
            }
        }

        /// <summary>
        /// Methode zur Überprüfung einer ISBN (Prüfsumme!)
        /// </summary>
        public static bool CheckIsbn(string isbn)
        {
            if (!TextUtils.HasContent(isbn))
            {
                return false;
            }

            // X is kept so that an ISBN-10 check character X can match.
            string cleanISBN = ChecksumUtils.ExtractNumbersAndX(isbn).ToUpper();
            // A 13-character value that fails the check goes on to the 10-length test, which it
            // cannot pass.
            if (cleanISBN.Length == 13)
            {
                if (ChecksumUtils.BuildIsbn13Checksum(cleanISBN.Substring(0, 12)).Equals(cleanISBN[12].ToString()))
                {
                    return true;
                }
            }

            if (cleanISBN.Length == 10)
            {
                return ChecksumUtils.BuildIsbn10Checksum(cleanISBN.Substring(0, 9)).Equals(cleanISBN[9].ToString());
            }

            return false;
        }
    }
}
