using Draderel.Common.Database;
using Draderel.Common.Enums;

namespace Draderel.Common
{
    /// <summary> The salutation of a customer, told from the first name where the ERP's order leaves it open. </summary>
    public static class Sex
    {
        /// <summary>
        /// The gender a first name stands for. The sources hold no list of first names to tell it from, so every
        /// name gives <see cref="Geschlecht.Neutral"/>: the order keeps a neutral salutation.
        /// </summary>
        public static Geschlecht GetSex(DatabaseConnector unicorn, string vorname)
        {
            return Geschlecht.Neutral;
        }
    }
}
