/*
 * Lists the offer states as a string enum. StringEnumConverter makes Json.NET read and write each
 * member by its EnumMember value, so JSON carries "company_verification" rather than the member
 * name or a number.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Draderel.Marketplace.OttoMarket.Model
{
    [JsonConverter(typeof(StringEnumConverter))]
    [DataContract]
    public enum OttoMarketOfferStatusInternal
    {
        /// <summary>
        /// A JSON string matching none of these seven values fails to convert.
        /// </summary>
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
}
