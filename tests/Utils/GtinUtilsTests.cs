using Draderel.Utils;
using Xunit;

namespace Backend.Tests.Utils
{
    public class GtinUtilsTests
    {
        /// <summary>
        /// The second code differs from the first only in its last digit, the check digit. The
        /// 11-digit code and the empty code also fail, the empty one without throwing.
        /// </summary>
        [Theory]
        [InlineData("4006381333931", true)]
        [InlineData("4006381333932", false)]
        [InlineData("40063813339", false)]
        [InlineData("", false)]
        public void IsValidGtin_checks_length_and_check_digit(string code, bool valid)
        {
            Assert.Equal(valid, GtinUtils.IsValidGtin(code));
        }

        [Fact]
        public void IsValidGtin_with_country_refuses_an_unassigned_prefix()
        {
            // 4006381333931 starts with 400 (Germany); 1406381333932 has a valid check digit but
            // starts with 140, which no country holds.
            Assert.True(GtinUtils.IsValidGtin("4006381333931", true));
            Assert.False(GtinUtils.IsValidGtin("1406381333932", true));
        }
    }
}
