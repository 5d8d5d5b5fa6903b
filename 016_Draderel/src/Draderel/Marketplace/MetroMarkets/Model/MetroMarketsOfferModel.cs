/*
 * Product status, offer status and business-model enums for offers; only the offer status is
 * written to JSON as text.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Draderel.Marketplace.MetroMarkets.Model
{
    /// <summary>
    /// Values start at 1, so a default 0 matches no member.
    /// </summary>
    public enum MetroMarketsProductStatusInternal
    {
        Published = 1,
        Incomplete = 2,
        Blacklisted = 3
    }

    /// <summary>
    /// StringEnumConverter writes the EnumMember value, so CompanyVerification goes out as
    /// company_verification, and that text reads back to the same member.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    [DataContract]
    public enum MetroMarketsOfferStatusInternal
    {
        [EnumMember(Value = "deactivated")]
        Deactivated,
        [EnumMember(Value = "active")]
        Active,
        [EnumMember(Value = "paused")]
        Paused,
        [EnumMember(Value = "company_verification")]
        CompanyVerification,
        [EnumMember(Value = "company_rejected")]
        CompanyRejected,
        [EnumMember(Value = "product_incomplete")]
        ProductIncomplete,
        [EnumMember(Value = "product_blacklisted")]
        ProductBlacklisted
    }

    public enum MetroMarketsOfferBusinessModel
    {
        All = 1,
        B2B = 2,
        B2C = 3
    }
}  
