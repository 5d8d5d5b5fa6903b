using System.Collections.Generic;

namespace Draderel.Common.Interface
{
    public static class WertEigenschaftExtensions
    {
        /// <summary>
        /// The properties as one text, see <see cref="WertEigenschaft.ToString(List{WertEigenschaft}, Info)"/>.
        /// </summary>
        public static string ToString(this List<WertEigenschaft> eigenschaften, Info info)
        {
            return WertEigenschaft.ToString(eigenschaften, info);
        }
    }
}
