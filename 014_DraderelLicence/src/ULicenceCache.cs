/*
 * Pairs a ULicence record with a settable DateTime named LifeTime.
 */
using System;

namespace Draderel.Licence
{
    public class ULicenceCache
    {
        public DateTime LifeTime { set; get; }
        public Common.Database.Licence.ULicence ULicence { set; get; }
    }
}
