/*
 * Typed wrappers for per-shop listing options kept in the ShopSettings store: each property reads
 * and writes one key equal to its name through the base helpers for bools, numbers, strings,
 * dates, enums, lists and id-to-string maps. Only the two id properties check IsAllowed before
 * writing; every other setter writes unconditionally. Reads convert stored values back to the
 * declared types, so stored element types must match them.
 */
using System;
using System.Collections.Generic;

namespace Draderel.Common.Settings.Shops
{
    public class EtsyShopSettings : ShopSettings
    {
        public enum HandleToManyEigenschaftenEnum
        {
            TruncateEigenschaften = 0,
            IgnoreArtikel = 1
        }

        public long EtsyUserid
        {
            get { return GetIntSetting("EtsyUserid"); }
            // Dropped without error when IsAllowed returns false, so a caller cannot assume the
            // new id was kept.
            set { if (IsAllowed()) SetSetting("EtsyUserid", value, false); }
        }
        public long EtsyShopId
        {
            get { return GetIntSetting("EtsyShopId"); }
            set { if (IsAllowed()) SetSetting("EtsyShopId", value, false); }
        }
        /// <summary>
        /// The key string keeps this exact spelling; changing it would read a different key and
        /// lose the stored value.
        /// </summary>
        public bool AlwasyDraft
        {
            get { return GetBoolSetting("AlwasyDraft"); }
            set { SetSetting("AlwasyDraft", value, false); }
        }
        public bool NoGrundpreisImTitel
        {
            get { return GetBoolSetting("NoGrundpreisImTitel"); }
            set { SetSetting("NoGrundpreisImTitel", value, false); }
        }
        public Dictionary<long, string> EtsyVersandKlassen
        {
            // Read through GetIsMapping, which yields long keys, and written back whole through
            // SetMapping.
            get { return GetIsMapping("EtsyVersandKlassen"); }
            set { SetMapping("EtsyVersandKlassen", value); }
        }
        public HandleToManyEigenschaftenEnum HandleToManyEigenschaften
        {
            get { return GetEnumSetting<HandleToManyEigenschaftenEnum>("HandleToManyEigenschaften"); }
            set { SetSetting("HandleToManyEigenschaften", value, false); }
        }
        public List<long> EtsySelfHersteller
        {
            // Each stored element is unboxed with a cast to long, which throws
            // InvalidCastException for any other boxed type such as int; the list returned is new
            // on each read.
            get { return GetListSetting("EtsySelfHersteller").ConvertAll(new Converter<object, long>(x => (long)x)); }
            // Assigning null throws here because ConvertAll is called on value.
            set { SetListSetting("EtsySelfHersteller", value.ConvertAll(new Converter<long, object>(x => (object)x))); }
        }
        public bool AcceptsCustomRequests
        {
            get { return GetBoolSetting("AcceptsCustomRequests"); }
            set { SetSetting("AcceptsCustomRequests", value, false); }
        }
        public bool NoPictureChanges
        {
            get { return GetBoolSetting("NoPictureChanges"); }
            set { SetSetting("NoPictureChanges", value, false); }
        }
        public bool DontUpdateWhoMadeIsSupply
        {
            get { return GetBoolSetting("DontUpdateWhoMadeIsSupply"); }
            set { SetSetting("DontUpdateWhoMadeIsSupply", value, false); }
        }
        public string WhenMadeFallback
        {
            get { return GetSetting("WhenMadeFallback"); }
            set { SetSetting("WhenMadeFallback", value, false); }
        }
        public string WhoMadeFallback
        {
            get { return GetSetting("WhoMadeFallback"); }
            set { SetSetting("WhoMadeFallback", value, false); }
        }
        public bool CheckExpiredListingsEveryDay
        {
            get { return GetBoolSetting("CheckExpiredListingsEveryDay"); }
            set { SetSetting("CheckExpiredListingsEveryDay", value, false); }
        }
        public DateTime CheckExpiredListingsLastCheck
        {
            // Fallback is one day before the moment of reading, recomputed on every call.
            get { return GetDateTimeSettings("CheckExpiredListingsLastCheck", DateTime.Now.AddDays(-1)); }
            set { SetSetting("CheckExpiredListingsLastCheck", value, false); }
        }
        public bool DeleteNotUnicornPictures
        {
            get { return GetBoolSetting("DeleteNotUnicornPictures"); }
            set { SetSetting("DeleteNotUnicornPictures", value, false); }
        }
        public bool GetArticleOnlyWithTitleAndSku
        {
            get { return GetBoolSetting("GetArticleOnlyWithTitleAndSku"); }
            set { SetSetting("GetArticleOnlyWithTitleAndSku", value, false); }
        }
        public bool RenewAutomatic
        {
            get { return GetBoolSetting("RenewAutomatic"); }
            set { SetSetting("RenewAutomatic", value, false); }
        }
    }
}
