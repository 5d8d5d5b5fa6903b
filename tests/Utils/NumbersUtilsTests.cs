using Draderel.Utils;
using Xunit;

namespace Backend.Tests.Utils
{
    public class NumbersUtilsTests
    {
        [Theory]
        [InlineData("4006381333931", true)]   // EAN-13
        [InlineData("4006 3813 3393 1", true)] // spaces are dropped before the check
        [InlineData("96385074", true)]        // EAN-8
        [InlineData("036000291452", true)]    // UPC-12
        [InlineData("4006381333932", false)]  // wrong check digit
        [InlineData("12345", false)]          // no EAN length
        public void CheckEan_accepts_only_a_right_check_digit(string ean, bool valid)
        {
            Assert.Equal(valid, NumbersUtils.CheckEan(ean));
        }

        [Theory]
        [InlineData("978-3-16-148410-0", true)] // ISBN-13
        [InlineData("3-86680-192-0", true)]     // ISBN-10
        [InlineData("0-8044-2957-X", true)]     // ISBN-10 ending in X
        [InlineData("3-86680-192-1", false)]
        public void CheckIsbn_checks_both_lengths(string isbn, bool valid)
        {
            Assert.Equal(valid, NumbersUtils.CheckIsbn(isbn));
        }
    }
}
