/*
 * Pairs export flags with last-export timestamps and holds return-condition mappings, invoice and
 * title options, and a request-logging cutoff. Flags and the mapping check IsAllowed before
 * writing; the three DateTime setters write unconditionally.
 */
using System;
using System.Collections.Generic;

namespace Draderel.Common.Settings.Shops
{
    public class OttoMarketShopSettings : ShopSettings
    {
        public bool ExportBrands
        {
            get { return GetBoolSetting("ExportBrands"); }
            set 
            {
                if (!IsAllowed()) return;

                SetSetting("ExportBrands", value, false); 
            }
        }
        public DateTime LastExportBrands
        {
            // Fallback is one month before the moment of reading, recomputed on each call.
            get { return GetDateTimeSettings("LastExportBrands", DateTime.Now.AddMonths(-1)); }
            set { SetSetting("LastExportBrands", value, false); }
        }
        public bool ExportPortalCategoriesAndAttributes
        {
            get { return GetBoolSetting("ExportPortalCategoriesAndAttributes"); }
            set
            {
                if (!IsAllowed()) return;

                SetSetting("ExportPortalCategoriesAndAttributes", value, false); 
            }
        }
        public DateTime LastExportPortalCategoriesAndAttributes
        {
            get { return GetDateTimeSettings("LastExportPortalCategoriesAndAttributes", DateTime.Now.AddMonths(-1)); }
            set { SetSetting("LastExportPortalCategoriesAndAttributes", value, false); }
        }
        public Dictionary<long, string> RetourenZustandMappings
        {
            // Long-keyed map read through GetIsMapping; a denied write leaves the map as it was.
            get { return GetIsMapping("RetourenZustandMappings"); }
            set 
            {
                if (!IsAllowed()) return;

                SetMapping("RetourenZustandMappings", value); 
            }
        }
        public bool SetPrioHighAttributsAsMandatory
        {
            get { return GetBoolSetting("SetPrioHighAttributsAsMandatory"); }
            set 
            {
                if (!IsAllowed()) return;

                SetSetting("SetPrioHighAttributsAsMandatory", value, false); 
            }
        }
        public bool DisallowWawiInvoiceCreation
        {
            // Passes true as fallback, unlike the one-argument reads of this flag in other classes
            // here.
            get { return GetBoolSetting("DisallowWawiInvoiceCreation", true); }
            set {
                if (!IsAllowed()) return;

                SetSetting("DisallowWawiInvoiceCreation", value, false);
            }
        }
        public bool UseWawiOrderPositionTitles
        {
            get { return GetBoolSetting("UseWawiOrderPositionTitles"); }
            set { if (IsAllowed()) SetSetting("UseWawiOrderPositionTitles", value, false); }
        }
        public DateTime LogRequestsTill
        {
            // Fallback is ten years before now, so the fallback cutoff always lies in the past.
            get { return GetDateTimeSettings("LogRequestsTill", DateTime.Now.AddYears(-10)); }
            set { SetSetting("LogRequestsTill", value, false); }
        }
    }
}
